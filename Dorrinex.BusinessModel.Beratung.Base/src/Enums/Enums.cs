using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Dorrinex.BusinessModel.Beratung.Base.Enums
{
    /// <summary>
    /// Liefert die Beschreibung (DescriptionAttribute) eines Wertes
    /// </summary>
    public static class EnumDescriptionHelper
    {

        /// <summary>
        ///     https://stackoverflow.com/questions/479410/enum-tostring-with-user-friendly-strings
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetDescription<T>(this T value)
        {
            // GetMember matches the enum name that ToString returns, so a value with no named
            // member (a combined or out-of-range number) finds no field, and the method falls back
            // to ToString.
            var fieldInfo = value.GetType().GetMember(value.ToString()).FirstOrDefault();
            // The null-conditional matters because FirstOrDefault yields null when no member
            // matches.
            var attribute = fieldInfo?.GetCustomAttribute<DescriptionAttribute>();
            // Members without a DescriptionAttribute show their identifier, so removing an
            // attribute changes the displayed text.
            return attribute == null ? value.ToString() : attribute.Description;
        }
    }

    /// <summary>
    /// Art des Konto-Charakters im gegebenen Kontenrahmen
    /// </summary>
    public enum Kontoart
    {
        /// <summary>
        /// Bestandkonto (Aktiv/Passiv), Ziel wird auf der Bilanz abgebildet
        /// </summary>
        [Common.StringValueGroups(0, "Bestandskonto")]
        Bestandskonto,
        /// <summary>
        /// Erfolgsskonto (Aufwands-/Ertragskonto), Ziel wird auf den BWA abgebildet
        /// </summary>
        [Common.StringValueGroups(1, "Erfolgskonto")]
        Erfolgskonto,
        /// <summary>
        /// wenn der Konto-Abschluss eine Sonderposition einnimmt, kann dies auch als Guv gekennzeichnet werden
        /// </summary>
        [Common.StringValueGroups(2, "GuV Konto")]
        GuVkonto,
        /// <summary>
        ///     nur Steuerkonten werden berücksichtigt (Spezial, siehe Steuer-Positionen z.B. bei Summen-Positionen)
        /// </summary>
        [Common.StringValueGroups(3, "Steuerkonto")]
        Steuerkonto,
        /// <summary>
        /// Aufwandskonto (Basisdatenvariable "Betriebsausgabekonten")
        /// </summary>
        [Common.StringValueGroups(4, "Aufwandskonto")]
        Aufwandskonto,
        /// <summary>
        /// nicht definiert, nicht zuordenbar
        /// </summary>
        [Common.StringValueGroups(5, "Undefiniert")]
        Undefiniert
    }

    /// <summary>
    /// Hervorhebung von Veränderung
    /// </summary>
    public enum HervorhebungVeraenderungen
    {
        /// <summary>
        /// keine Hervorhebung
        /// </summary>
        [Description("Keine Hervorhebung")] Keine = 0,

        /// <summary>
        /// Hervorhebung bei negative Veränderungen
        /// </summary>
        [Description("Hervorhebung bei negativer Veränderung")]
        NegativeVeraenderung = 1,

        /// <summary>
        /// Hervorhebung bei positive Veränderungen
        /// </summary>
        [Description("Hervorhebung bei positiver Veränderung")]
        PositiveVeraenderung = 2
    }

    /// <summary>
    /// Position der Überschift innerhalb der Spalte
    /// </summary>
    public enum Ausrichtung
    {
        /// <summary>
        ///Oben
        /// </summary>
        [Description("Oben")] LeftTop = 0,

        /// <summary>
        /// Mitte 
        /// </summary>
        [Description("Mitte")] LeftCenter = 1,

        /// <summary>
        ///  Unten
        /// </summary>
        [Description("Unten")] LeftBottom = 2
    }
    /// <summary>
    /// Konfigurationseigenschaften des zu erzeugenden Reports
    /// </summary>
    public enum ReportEigenschaften
    {
        /// <summary>
        /// Kopf- und Fußzeile
        /// </summary>
        [Description("Kopf- und Fußzeile")] KopfFußZeile = 0,
        /// <summary>
        /// Kopfzeile
        /// </summary>
        [Description("Kopfzeile")] KopfZeile,
        /// <summary>
        /// Fußzeile
        /// </summary>
        [Description("Fußzeile")] FußZeile,
        /// <summary>
        /// Ohne Kopf- und Fußzeile
        /// </summary>
        [Description("Ohne")] WithoutKopfFuß
    }

    /// <summary>
    /// Typ der Auswertung
    /// </summary>
    public enum AuswertungsTyp
    {
        /// <summary>
        /// keine klaren Definition
        /// </summary>
        Unbestimmt,
        /// <summary>
        /// These members have no explicit numbers, so they count up from Unbestimmt = 0; inserting
        /// or reordering members shifts every stored number after them.
        /// </summary>
        Bilanz,
        BWA,
        KFR,
        Liquidität,
        Kennzahlen,
        AufEinenBlick
    }
    /// <summary>
    /// Art der Position
    /// </summary>
    public enum PositionsTyp
    {
        /// <summary>
        /// Position
        /// </summary>
        Position,
        /// <summary>
        /// Summenposition
        /// </summary>
        Summenposition,
        /// <summary>
        /// Textposition
        /// </summary>
        Textposition
    }

    /// <summary>
    /// Wichtige Ausführungspunkte für die Steuerung von Saldenumkehr und Überschriftenregelungen in Positionen.
    /// </summary>
    public enum PositionsEigenschaftenTyp
    {
        /// <summary>
        /// Defaulttyp
        /// </summary>
        Default,

        /// <summary>
        /// Existenzgründung in Bilanz
        /// </summary>
        ExistenzgruendungText
    }
}
