using System;
using System.Drawing;
using System.Xml.Serialization;
using Dorrinex.BusinessModel.Beratung.Base.Enums;

namespace Dorrinex.BusinessModel.Beratung.Base
{
    /// <summary>
    /// Informationen über das Aussehen der Position
    /// </summary>
    public class Ansicht : ICloneable
    {
        /// <summary>
        /// Bezeichnung: Individuelle Bezeichnung der Position auf Anzeigen
        /// </summary>
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Bezeichnung: Individuelle Bezeichnung der Position auf dem Report
        /// </summary>
        public string BezeichnungReport { get; set; }

        /// <summary>
        /// OhneBezeichnung: Die Bezeichnung der Position wird weder angezeigt noch gedruckt.
        /// Bei der Auswertung ist die Bezeichnung immer noetig und darf nicht ausgeblendet werden.
        /// </summary>
        public bool OhneBezeichnung { get; set; }

        /// <summary>
        /// Fett
        /// </summary>
        public bool Fett { get; set; }
        /// <summary>
        /// Kursiv
        /// </summary>
        public bool Kursiv { get; set; }

        /// <summary>
        /// Without an explicit default this stays false.
        /// </summary>
        public bool ZeilenhoehePlus { get; set; }

        /// <summary>
        /// Ausrichtung
        /// </summary>
        public Ausrichtung Ausrichtung { get; set; }

        /// <summary>
        /// Hervorhebung von Veränderungen
        /// </summary>
        public HervorhebungVeraenderungen HervorhebungVeraenderungen { get; set; }

        /// <summary>
        /// Hintergrundfarbe (temporär bzw. als Standard für alle Mandanten)
        /// Sofern der Wert NULL ist, gilt die zuvor definierte Farbzuordnung oder es wird keine Farbe angewendet
        /// </summary>
        [XmlIgnore]
        public Color? Hintergrundfarbe { get; set; }

        /// <summary>
        /// Speicherung der Hintergrundfarbe
        /// </summary>
        public int HintergrundfarbeSerializable
        {
            // XmlSerializer cannot write a Color, so the colour goes through this int ARGB
            // property, and Hintergrundfarbe itself carries XmlIgnore.
            get
            {
                return GetArgb(Hintergrundfarbe);
            }
            set
            {
                // A stored 0 reads back as null, that is "no colour".
                Hintergrundfarbe = GetArgb(value);
            }
        }

        /// <summary>
        /// Vordergrundfarbe (temporär bzw. als Standard für alle Mandanten)
        /// Sofern der Wert NULL ist, gilt die zuvor definierte Farbzuordnung oder es wird keine Farbe angewendet
        /// </summary>
        [XmlIgnore]
        public Color? Vordergrundfarbe { get; set; }

        /// <summary>
        /// Speicherung der Vordergrundfarbe
        /// </summary>
        public int VordergrundfarbeSerializable
        {
            // Same int ARGB round trip as HintergrundfarbeSerializable, so the colour survives XML
            // serialization.
            get
            {
                return GetArgb(Vordergrundfarbe);
            }
            set
            {
                Vordergrundfarbe = GetArgb(value);
            }
        }

        /// <summary>
        /// Drehung des Textes im Ausdruck
        /// </summary>
        public bool Drehen { get; set; }

        /// <summary>
        /// All colours start as null, so an earlier colour assignment or none applies until one is
        /// set.
        /// </summary>
        public Ansicht()
        {
            Bezeichnung = string.Empty;
            BezeichnungReport = string.Empty;
            OhneBezeichnung = false;
            Fett = false;
            Kursiv = false;
            Hintergrundfarbe = null;
            Vordergrundfarbe = null;
            Ausrichtung = Ausrichtung.LeftCenter;
            Drehen = false;
            HervorhebungVeraenderungen = HervorhebungVeraenderungen.Keine;
        }

        public object Clone()
        {
            return new Ansicht
            {
                OhneBezeichnung = OhneBezeichnung,
                Ausrichtung = Ausrichtung,
                Bezeichnung = Bezeichnung,
                BezeichnungReport = BezeichnungReport,
                Fett = Fett,
                Kursiv = Kursiv,
                ZeilenhoehePlus = ZeilenhoehePlus,
                Hintergrundfarbe = Hintergrundfarbe,
                Vordergrundfarbe = Vordergrundfarbe,
                Drehen = Drehen,
                HervorhebungVeraenderungen = HervorhebungVeraenderungen
            };
        }

        /// <summary>
        /// Returns a new Font; the caller owns it and has to dispose it. If neither Fett nor Kursiv
        /// is set, the base font's style stays as it is.
        /// </summary>
        public Font GetFont(Font font)
        {
            var fontStyle = font.Style;
            if (Fett && Kursiv)
                fontStyle = FontStyle.Bold | FontStyle.Italic;
            else if (Fett)
                fontStyle = FontStyle.Bold;
            else if (Kursiv)
                fontStyle = FontStyle.Italic;

            return new Font(font, fontStyle);
        }

        /// <summary>
        /// 0 maps to null. Fully transparent black (ARGB 0) therefore cannot be stored as a real
        /// colour.
        /// </summary>
        public static Color? GetArgb(int argb)
        {
            Color? color = null;
            if (argb != 0)
                color = Color.FromArgb(argb);

            return color;
        }

        /// <summary>
        /// null becomes 0, the inverse of the overload above; for example Color.Red gives -65536.
        /// </summary>
        public static int GetArgb(Color? color)
        {
            if (color == null)
                return 0;

            return ((Color)color).ToArgb();
        }
    }
}
