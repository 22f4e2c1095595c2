/*
 * Demonstrates the Beratung base data model on the console, using sample data built in memory, in
 * five independent sections that Main runs in order. Each section fills model objects, calls
 * helpers such as Clone, Sort, Equals and the enum text lookups, and prints the results. Only the
 * last section touches the disk: it creates a file in the temp folder and then deletes it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using Dorrinex.BusinessModel.Beratung.Base;
using Dorrinex.BusinessModel.Beratung.Base.Common;
using Dorrinex.BusinessModel.Beratung.Base.Enums;
using Dorrinex.BusinessModel.Beratung.Base.FiBu;

namespace BeratungBaseExample
{
    /// <summary>
    /// Beispiel für Dorrinex.BusinessModel.Beratung.Base: zeigt die Aufgaben des Datenmodells an
    /// selbst erzeugten Daten (Positionen, Schemata und Wirtschaftsjahre, Kontosalden, Enum-Texte,
    /// Dateizeile mit Schloss-Symbol).
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            Positionen();
            SchemataUndWirtschaftsjahre();
            Kontosalden();
            EnumTexte();
            Dateizeile();
        }

        private static void Positionen()
        {
            Console.WriteLine("== 1. Auswertungspositionen");
            var position = new AuswertungsPosition { Nummer = 10, Bezeichnung = "Umsatzerlöse", PositionsTyp = PositionsTyp.Summenposition };
            position.Ansicht.Bezeichnung = "Umsatz";
            position.Ansicht.BezeichnungReport = "Umsatzerlöse gesamt";
            position.Ansicht.Fett = true;
            position.Ansicht.Hintergrundfarbe = Color.LightYellow;
            Console.WriteLine("Anzeige: {0}, Bericht: {1}", position.BezeichnungAnzeige, position.BezeichnungAnzeigeReport);
            // Both the base font and the font that GetFont derives from it are disposed by their
            // using blocks.
            using (var basis = new Font(FontFamily.GenericSansSerif, 9f))
            using (var schrift = position.Ansicht.GetFont(basis))
                Console.WriteLine("Schrift: {0}, Hintergrund ARGB {1}", schrift.Style, Ansicht.GetArgb(position.Ansicht.Hintergrundfarbe));

            var kennzahl = new KennzahlenPosition { Bezeichnung = "Eigenkapitalquote", Schema = 3, Kennzahl = 42, Taxonomie = "de-gaap-ci" };
            kennzahl.Ansicht.OhneBezeichnung = true;
            // Clone returns object, hence the cast. The printout shows whether the type, the
            // numbers and the Ansicht flag arrive in the copy.
            var kopie = (KennzahlenPosition)kennzahl.Clone();
            Console.WriteLine("Kopie: {0} Schema {1} Kennzahl {2}, ohne Bezeichnung: {3}", kopie.GetType().Name, kopie.Schema, kopie.Kennzahl, kopie.Ansicht.OhneBezeichnung);

            // The position is written to XML in memory and read back with the same serializer, so
            // the printed report name and background colour show what survives the round trip.
            var serializer = new XmlSerializer(typeof(AuswertungsPosition));
            var text = new StringWriter();
            serializer.Serialize(text, position);
            var gelesen = (AuswertungsPosition)serializer.Deserialize(new StringReader(text.ToString()));
            Console.WriteLine("XML ({0} Zeichen) zurückgelesen: {1}, Hintergrund {2}", text.ToString().Length, gelesen.BezeichnungAnzeigeReport, gelesen.Ansicht.Hintergrundfarbe);
        }

        private static void SchemataUndWirtschaftsjahre()
        {
            Console.WriteLine("== 2. Schemata und Wirtschaftsjahre");
            // The two schemas numbered 12 differ only in Mandantenspezifisch, so the sorted output
            // shows how that flag orders otherwise equal entries.
            var schemata = new List<AuswertungsSchemaBase>
            {
                new AuswertungsSchemaBase { Nummer = 100, Bezeichnung = "Standard", AuswertungsTyp = AuswertungsTyp.BWA },
                new AuswertungsSchemaBase { Nummer = 12, Bezeichnung = "Kurz", AuswertungsTyp = AuswertungsTyp.BWA, Mandantenspezifisch = true },
                new AuswertungsSchemaBase { Nummer = 12, Bezeichnung = "Kurz", AuswertungsTyp = AuswertungsTyp.BWA },
                new AuswertungsSchemaBase { Nummer = 1, Bezeichnung = "Bilanz", AuswertungsTyp = AuswertungsTyp.Bilanz }
            };
            // List.Sort without a comparer uses the schema's own comparison and throws
            // InvalidOperationException if the type has none.
            schemata.Sort();
            foreach (var schema in schemata) Console.WriteLine("{0}  ({1})", schema, schema.ToShortString());
            Console.WriteLine("Kopie gleich: {0}", schemata[0].Equals((AuswertungsSchemaBase)schemata[0].Clone()));

            // This is a fiscal year from July 2023 to June 2024. The list starts with it, followed
            // by the next and then the previous year, so Sort has to reorder it.
            var jahr = new WirtschaftsJahrBase { Beginn = new DateTime(2023, 7, 1), Ende = new DateTime(2024, 6, 30) };
            var jahre = new List<WirtschaftsJahrBase> { jahr, jahr.AddYear(1), jahr.AddYear(-1) };
            jahre.Sort();
            foreach (var j in jahre) Console.WriteLine("Wirtschaftsjahr{0}", j);
            // Shifting a year forward and back again builds a new object, so this tests Equals on
            // values rather than on identity.
            Console.WriteLine("Gleich trotz anderer Id: {0}", jahr.Equals(jahr.AddYear(1).AddYear(-1)));
        }

        private static void Kontosalden()
        {
            Console.WriteLine("== 3. Monatliche Kontosalden (Wirtschaftsjahr Juli bis Juni)");
            var beginn = new DateTime(2023, 7, 1);
            var ende = new DateTime(2024, 6, 30);
            // Each array has twelve entries, as many as the months from beginn to ende. Null
            // entries sit among the numbers, and the credit values are given as negatives.
            var bank = new KontoData
            {
                Kontonummer = 1200, Bezeichnung = "Bank", Art = Kontoart.Bestandskonto, AB = 100,
                MonatlicheWerteSoll = YearValues.GenerateYearValue(beginn, ende, new decimal?[] { 10, 20, null, 5, 0, 0, 40, 0, 0, 0, 0, 0 }),
                MonatlicheWerteHaben = YearValues.GenerateYearValue(beginn, ende, new decimal?[] { -5, 0, null, 0, 0, 0, -10, 0, 0, 0, 0, 0 })
            };
            var miete = new KontoData
            {
                Kontonummer = 4210, Bezeichnung = "Miete", KurzBezeichnung = "", Art = Kontoart.Erfolgskonto,
                MonatlicheWerteSoll = YearValues.GenerateYearValue(beginn, ende, new decimal?[] { 800, 800, 800, 800, 800, 800, 850, 850, 850, 850, 850, 850 }),
                MonatlicheWerteHaben = YearValues.GenerateYearValue(beginn, ende, new decimal?[] { null, -50, null, null, null, null, null, null, null, null, null, null })
            };
            foreach (var konto in new[] { bank, miete })
            {
                var salden = konto.MonatlicheSalden;
                var titel = salden.GetTitle();
                Console.WriteLine("{0} ({1}), Jahr {2}:", konto, konto.Art, salden.Year);
                for (int i = 0; i < salden.MonthlyValues.Length; i++) Console.Write(" {0} {1};", titel[i], salden.MonthlyValues[i]);
                Console.WriteLine();
                // January 2024 is the seventh month counted from July, so it is the entry at index
                // 6. There both accounts have values that differ from the month before: 40 and -10
                // for the bank, 850 against 800 for the rent.
                Console.WriteLine(" Jahreswert (Eb) {0}, Januar 2024: {1}", konto.Eb, salden.GetValueByDate(new DateTime(2024, 1, 15)));
            }
        }

        private static void EnumTexte()
        {
            Console.WriteLine("== 4. Enum-Texte für Auswahllisten");
            // GetList yields one entry per listed enum value, and GetValue<T> turns an entry back
            // into the enum value.
            foreach (var eintrag in EnumVerwaltung.GetList(typeof(HervorhebungVeraenderungen)))
                Console.WriteLine("{0} = {1}", eintrag.GetValue<HervorhebungVeraenderungen>(), eintrag);
            // Looks up the text of an enum value, then does the reverse lookup from the text "GuV
            // Konto" back to an entry.
            Console.WriteLine("Kontoart: {0}; zurück aus \"GuV Konto\": {1}", EnumVerwaltung.GetDescription(Kontoart.Erfolgskonto), EnumVerwaltung.GetEnumEntryByDescription(typeof(Kontoart), "GuV Konto"));
            Console.WriteLine("Ausrichtung: {0}; Berichtseigenschaft: {1}", Ausrichtung.LeftTop.GetDescription(), ReportEigenschaften.KopfZeile.GetDescription());
        }

        private static void Dateizeile()
        {
            Console.WriteLine("== 5. Dateizeile mit Schloss-Symbol");
            // The file name in the temp folder is fixed, and WriteAllText creates the file or
            // overwrites one left from an earlier run.
            var pfad = Path.Combine(Path.GetTempPath(), "Jahresabschluss.dorx");
            File.WriteAllText(pfad, "Beispiel");
            var datei = new FileInfo(pfad);
            var zeile = new FileInfoDataSource(datei);
            var offen = zeile.LockedImage;
            datei.IsReadOnly = true;
            // LockedImage is read again after the read-only flag is set. ReferenceEquals makes the
            // printout True only if a different image object comes back.
            var gesperrt = zeile.LockedImage;
            Console.WriteLine("{0}: Symbol {1}x{2}, schreibgeschützt anderes Symbol: {3}", zeile.Name, offen.Width, offen.Height, !ReferenceEquals(offen, gesperrt));
            // The flag must be cleared first, because deleting a read-only file throws
            // UnauthorizedAccessException.
            datei.IsReadOnly = false;
            datei.Delete();
        }
    }
}
