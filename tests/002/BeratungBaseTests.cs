/*
 * Unit tests for the Beratung business model. They cover display texts and the XML round trip of
 * positions, Clone keeping the derived type, ordering and equality of schemas and fiscal years,
 * and the monthly and closing balances of KontoData. They also cover month lookup across two
 * calendar years, enum description texts, and the lock image chosen for a file row.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Dorrinex.BusinessModel.Beratung.Base;
using Dorrinex.BusinessModel.Beratung.Base.Common;
using Dorrinex.BusinessModel.Beratung.Base.Enums;
using Dorrinex.BusinessModel.Beratung.Base.FiBu;
using Dorrinex.Resources.ImageCollections;
using Xunit;

namespace Dorrinex.Tests.P002
{
    public class BeratungBaseTests
    {
        [Fact]
        public void Position_Texte_und_XmlRundreise()
        {
            // BezeichnungAnzeigeReport falls back to Bezeichnung while Ansicht has no own
            // Bezeichnung. Once Ansicht.Bezeichnung is set, both display texts use it.
            var position = new AuswertungsPosition { Bezeichnung = "Umsatzerlöse" };
            Assert.Equal("Umsatzerlöse", position.BezeichnungAnzeigeReport);
            position.Ansicht.Bezeichnung = "Umsatz";
            position.Ansicht.Hintergrundfarbe = Color.Red;
            Assert.Equal("Umsatz", position.BezeichnungAnzeige);
            Assert.Equal("Umsatz", position.BezeichnungAnzeigeReport);

            // The colour survives serialization as the ARGB integer in
            // HintergrundfarbeSerializable, which is what gets compared after reading back.
            var serializer = new XmlSerializer(typeof(AuswertungsPosition));
            var text = new StringWriter();
            serializer.Serialize(text, position);
            var gelesen = (AuswertungsPosition)serializer.Deserialize(new StringReader(text.ToString()));
            Assert.Equal("Umsatz", gelesen.BezeichnungAnzeige);
            Assert.Equal(Color.Red.ToArgb(), gelesen.Ansicht.HintergrundfarbeSerializable);

            // OhneBezeichnung empties the report text even though a display text is set.
            gelesen.Ansicht.OhneBezeichnung = true;
            Assert.Equal("", gelesen.BezeichnungAnzeigeReport);
        }

        [Fact]
        public void Clone_behaelt_Typ_und_Ansicht()
        {
            var kennzahl = new KennzahlenPosition { Schema = 3, Kennzahl = 42, Taxonomie = "ci" };
            kennzahl.Ansicht.OhneBezeichnung = true;
            kennzahl.Ansicht.Ausrichtung = Ausrichtung.LeftBottom;
            kennzahl.WertEigenschaften.Dezimalstellen = 2;

            // IsType fails unless Clone returns a KennzahlenPosition. The ulong and uint literals
            // match the property types, because object equality of boxed values needs the same
            // type.
            var kopie = Assert.IsType<KennzahlenPosition>(kennzahl.Clone());
            Assert.Equal(new object[] { 3UL, 42UL, "ci", true, Ausrichtung.LeftBottom, 2U },
                new object[] { kopie.Schema, kopie.Kennzahl, kopie.Taxonomie, kopie.Ansicht.OhneBezeichnung, kopie.Ansicht.Ausrichtung, kopie.WertEigenschaften.Dezimalstellen });

            var referenz = new ReferenzPosition { AuswertungId = "BWA-1", PositionId = "P-7", Bezeichnung = "Umsatz lt. BWA" };
            var referenzKopie = Assert.IsType<ReferenzPosition>(referenz.Clone());
            Assert.Equal(new[] { "BWA-1", "P-7", "Umsatz lt. BWA" }, new[] { referenzKopie.AuswertungId, referenzKopie.PositionId, referenzKopie.Bezeichnung });
        }

        [Fact]
        public void Schemata_und_Wirtschaftsjahre_sortieren()
        {
            var kurz = new AuswertungsSchemaBase { Nummer = 12, Bezeichnung = "Kurz", AuswertungsTyp = AuswertungsTyp.BWA, Mandantenspezifisch = true };
            var standard = new AuswertungsSchemaBase { Nummer = 100, Bezeichnung = "Standard", AuswertungsTyp = AuswertungsTyp.BWA };
            // Sorting puts standard (Nummer 100) before kurz (Nummer 12, Mandantenspezifisch), so
            // the order is not by number alone.
            var liste = new[] { kurz, standard }.OrderBy(s => s).ToList();
            Assert.Equal(new[] { standard, kurz }, liste);
            Assert.Equal("[BWA] M12-Kurz", kurz.ToString());
            Assert.True(kurz.Equals((AuswertungsSchemaBase)kurz.Clone()));

            var jahr = new WirtschaftsJahrBase { Beginn = new DateTime(2023, 7, 1), Ende = new DateTime(2024, 6, 30) };
            // The year moved forward by AddYear(1) sorts first, so later fiscal years come first.
            // Applying AddYear(1) and then AddYear(-1) yields a year equal to the original.
            var jahre = new[] { jahr, jahr.AddYear(1) }.OrderBy(j => j).ToList();
            Assert.Equal(new DateTime(2024, 7, 1), jahre[0].Beginn);
            Assert.True(jahr.Equals(jahr.AddYear(1).AddYear(-1)));
        }

        /// <summary>
        /// Builds an account with opening balance AB 100, with debit and credit month values spread
        /// over beginn to ende by GenerateYearValue.
        /// </summary>
        private static KontoData Konto(Kontoart art, decimal?[] soll, decimal?[] haben, DateTime beginn, DateTime ende)
        {
            return new KontoData
            {
                Art = art,
                AB = 100,
                MonatlicheWerteSoll = YearValues.GenerateYearValue(beginn, ende, soll),
                MonatlicheWerteHaben = YearValues.GenerateYearValue(beginn, ende, haben)
            };
        }

        [Fact]
        public void Bestandskonto_fuehrt_laufenden_Saldo()
        {
            // Trace: 100 + 10 − 5 = 105 in the first month, then 105 + 20 + 0 = 125 in the second.
            // The null third month carries 125, which is also the closing balance Eb.
            var konto = Konto(Kontoart.Bestandskonto, new decimal?[] { 10, 20, null }, new decimal?[] { -5, 0, null }, new DateTime(2023, 1, 1), new DateTime(2023, 3, 31));
            Assert.Equal(new decimal?[] { 105, 125, 125 }, konto.MonatlicheSalden.MonthlyValues);
            Assert.Equal(125, konto.Eb);

            // Werte erst für einen Teil des Zeitraums: die übrigen Monate führen den Saldo fort.
            var teiljahr = Konto(Kontoart.Bestandskonto, new decimal?[] { 10, 20 }, new decimal?[] { -5, 0 }, new DateTime(2023, 1, 1), new DateTime(2023, 3, 31));
            Assert.Equal(new decimal?[] { 105, 125, 125 }, teiljahr.MonatlicheSalden.MonthlyValues);
        }

        [Fact]
        public void Salden_folgen_nachgetragenen_Werten()
        {
            var beginn = new DateTime(2023, 1, 1);
            var ende = new DateTime(2023, 3, 31);
            // Without any credit values the Erfolgskonto reports Eb 0, although debit values are
            // set. Assigning MonatlicheWerteHaben later recomputes it to 10 + 20 − 5 = 25.
            var konto = new KontoData { Art = Kontoart.Erfolgskonto, MonatlicheWerteSoll = YearValues.GenerateYearValue(beginn, ende, new decimal?[] { 10, 20, null }) };
            Assert.Equal(0, konto.Eb);
            konto.MonatlicheWerteHaben = YearValues.GenerateYearValue(beginn, ende, new decimal?[] { null, -5, null });
            Assert.Equal(25, konto.Eb);

            var bestand = Konto(Kontoart.Bestandskonto, new decimal?[] { 10, 20, null }, new decimal?[] { -5, 0, null }, beginn, ende);
            Assert.Equal(125, bestand.Eb);
            // Changing AB afterwards shifts the closing balance by the same amount: 125 becomes
            // 225.
            bestand.AB = 200;
            Assert.Equal(225, bestand.Eb);
        }

        [Fact]
        public void Anderes_Konto_summiert_Monate_auch_ohne_Habenwert()
        {
            // For an Erfolgskonto each month stands alone and AB is not added. The months give 10,
            // then 20 − 5 = 15, then 0 for the all-null third month, and Eb is their sum, 25.
            var konto = Konto(Kontoart.Erfolgskonto, new decimal?[] { 10, 20, null }, new decimal?[] { null, -5, null }, new DateTime(2023, 1, 1), new DateTime(2023, 3, 31));
            Assert.Equal(new decimal?[] { 10, 15, 0 }, konto.MonatlicheSalden.MonthlyValues);
            Assert.Equal(25, konto.Eb);
        }

        [Fact]
        public void Wirtschaftsjahr_ueber_zwei_Kalenderjahre_findet_Monatswert()
        {
            // The twelve values follow the fiscal year from its first month. The sixth month, the
            // last of the first calendar year, gets 6 and the seventh, in the next calendar year,
            // gets 7. Year names both calendar years.
            var werte = YearValues.GenerateYearValue(new DateTime(2023, 7, 1), new DateTime(2024, 6, 30), new decimal?[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 });
            Assert.Equal(6, werte.GetValueByDate(new DateTime(2023, 12, 15)));
            Assert.Equal(7, werte.GetValueByDate(new DateTime(2024, 1, 15)));
            Assert.Equal(12, werte.GetValueByDate(new DateTime(2024, 6, 15)));
            Assert.Equal("2023/2024", werte.Year);
        }

        [Fact]
        public void Enum_Texte_fuer_Listen()
        {
            // GetList yields the entries as their description texts, in the order asserted here.
            Assert.Equal(new[] { "Keine Hervorhebung", "Hervorhebung bei negativer Veränderung", "Hervorhebung bei positiver Veränderung" },
                EnumVerwaltung.GetList(typeof(HervorhebungVeraenderungen)).Select(e => e.ToString()));
            Assert.Equal("GuV Konto", EnumVerwaltung.GetDescription(Kontoart.GuVkonto));
            // The description lookup finds Steuerkonto from the lower-case text "steuerkonto".
            Assert.Equal(Kontoart.Steuerkonto, EnumVerwaltung.GetEnumEntryByDescription(typeof(Kontoart), "steuerkonto"));
            Assert.Equal("Kopfzeile", ReportEigenschaften.KopfZeile.GetDescription());
        }

        [Fact]
        public void Dateizeile_zeigt_Schloss_nach_Schreibschutz()
        {
            // A temporary file with a unique name; the displayed Name drops its extension.
            var pfad = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dorx");
            File.WriteAllText(pfad, "x");
            var datei = new FileInfo(pfad);
            try
            {
                var zeile = new FileInfoDataSource(datei);
                var liste = new ResourceImageCollection { ImageSize = new Size(16, 16), ListKey = "Images16" };
                Assert.Equal(Path.GetFileNameWithoutExtension(pfad), zeile.Name);
                // Assert.Same checks that LockedImage is the very image instance from the 16-pixel
                // collection. Which image it is depends on whether the file is read-only when the
                // property is read.
                Assert.Same(liste.Images[1579], zeile.LockedImage);
                datei.IsReadOnly = true;
                Assert.Same(liste.Images[506], zeile.LockedImage);
            }
            finally
            {
                // The read-only flag is cleared first, because deleting a read-only file through
                // FileInfo.Delete fails.
                datei.IsReadOnly = false;
                datei.Delete();
            }
        }
    }
}
