using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Dorrinex.BusinessModel.Beratung.Base.Enums;

namespace Dorrinex.BusinessModel.Beratung.Base.FiBu
{
    /// <summary>
    /// Wertueberträger der Konteninformationen
    /// </summary>
    [XmlInclude(typeof(List<KontoData>))]
    public class KontoInfo : ICloneable
    {
        #region Private Felder

        private string _kurzBezeichnung;
        private string _bezeichnung;

        #endregion

        /// <summary>
        /// Default mit Normalwerten füllen.
        /// </summary>
        public KontoInfo()
        {
            // This is the only constructor that sets Taxonomie to empty; the two-argument one
            // leaves it null.
            this.Kontonummer = 0;
            this.Bezeichnung = string.Empty;
            this.KurzBezeichnung = string.Empty;
            this.Taxonomie = string.Empty;
        }

        /// <summary>
        /// Konto anhand der wichtigsten Derterminanten füllen
        /// </summary>
        /// <param name="kontoNummer"></param>
        /// <param name="kontoBezeichnung"></param>
        public KontoInfo(uint kontoNummer, string kontoBezeichnung)
        {
            this.Kontonummer = kontoNummer;
            this.Bezeichnung = kontoBezeichnung;
            this.KurzBezeichnung = string.Empty;
        }

        /// <summary>
        /// Konto anhand wichtigster Determinaten inklusive Taxonomie füllen
        /// </summary>
        /// <param name="kontoNummer"></param>
        /// <param name="kontoBezeichnung"></param>
        /// <param name="taxonomie"></param>
        public KontoInfo(uint kontoNummer, string kontoBezeichnung,string taxonomie)
        {
            this.Kontonummer = kontoNummer;
            this.Bezeichnung = kontoBezeichnung;
            this.KurzBezeichnung = string.Empty;
            this.Taxonomie = taxonomie;
        }

        /// <summary>
        /// Kontonummer anhand des Nummernkreises vom verwendeten Kontenrahmen
        /// </summary>
        public uint Kontonummer { get; set; }

        /// <summary>
        ///  KurzBezeichnung bzw. Suchzbezeichnung was auf dem Konto zu finden ist
        /// </summary>
        public string KurzBezeichnung 
        { 
            get => _kurzBezeichnung; 
            set
            {
                // Null assignments are ignored, so the previous text (empty after construction) is
                // kept rather than cleared.
                if (value == null) return;
                // Control character U+0015 is stored as '!', so reading the value back does not
                // return the original text.
                _kurzBezeichnung = value.Replace('\u0015', '!');
            } 
        }

        /// <summary>
        /// Volle Bezeichnung des Kontos
        /// </summary>
        public string Bezeichnung 
        { 
            get => _bezeichnung; 
            set
            {
                if (value == null) return;
                // The same null rule and the same replacement of U+0015 apply as for
                // KurzBezeichnung.
                _bezeichnung = value.Replace('\u0015', '!');
            } 
        }
        /// <summary>
        /// Zugehörige Taxonomie des Kontos
        /// </summary>
        public string Taxonomie { get; set; }

        /// <summary>
        ///  Neu 281015: Vortragskonto; DATEV schreibt auf das Vortragskonto (und nur bei SBK == Aktiv) negative = Aktiv und positiv = Passiv
        ///  InEurich: ist gegenläufig-> bezug ist immer das Konto und nicht SBK oder gguVC
        /// </summary>
        public bool Vortrag { get; set; }

        /// <summary>
        /// Art des Konto-Charakters im gegebenen Kontenrahmen
        /// </summary>
        public Kontoart Art { get; set; }


        /// <summary>
        /// Kopierschnittstelle
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Going through the setters reapplies the null guard and the character replacement,
            // which leave already-stored values unchanged.
            return new KontoInfo
            {
                Art = this.Art,
                Bezeichnung = Bezeichnung,
                Kontonummer = this.Kontonummer,
                KurzBezeichnung = this.KurzBezeichnung,
                Taxonomie = this.Taxonomie,
                Vortrag = this.Vortrag,
            };
        }

        /// <summary>
        ///  Allgemeine Default-Ausgabe
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // A null Bezeichnung is possible only if the two-argument constructor received null.
            // It counts as not empty here, which produces "123 | ".
            if (Kontonummer > 0 && Bezeichnung != string.Empty)
            {
                return $"{Kontonummer} | {Bezeichnung}";
            }

            // Account number 0 means "no account" and prints as an empty string.
            return Kontonummer > 0 ? Kontonummer.ToString() : string.Empty;
        }
    }
}
