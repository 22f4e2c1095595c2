/*
 * Runs the export tool's command-line entry point on a per-test copy of Buchhaltung.xml and a
 * local upload receiver. Tests then check the CSV files written and the files the receiver stores
 * in service, import-type and Mandant folders. Run appends shared period and upload arguments
 * after the test's own and runs under de-DE. The tests cover full runs, single steps, BWA
 * configuration, export without upload, journal-based synchronisation, error exits and the column
 * layout of open items.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using Common.Business.ReWe.ExportTool.Start;
using KanzleiCockpit;
using RConnect.Definitions;
using Xunit;

namespace Dorrinex.Tests.P011
{
    /// <summary>
    /// Die Jobs des ExportTools über den Kommandozeilenstart, auf den Beispielbüchern
    /// (examples/ReWeExportTool/Buchhaltung.xml, je Test eine Kopie) mit dem Empfänger auf 127.0.0.1.
    /// </summary>
    [Collection("RConnect.Daten")]
    public class ExportToolTests : IDisposable
    {
        /// <summary>
        /// The per-test folder holds the book copy, the output files and the receiver's "empfang"
        /// store.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "p011_" + Guid.NewGuid().ToString("N"));
        private readonly string _books;
        private readonly string _url;
        private readonly UploadEmpfaenger _receiver;

        public ExportToolTests()
        {
            Directory.CreateDirectory(_dir);
            _books = Path.Combine(_dir, "Buchhaltung.xml");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Buchhaltung.xml"), _books);
            // DatenDatei is a static setting, so every Run in this instance reads this copy; the
            // shared collection keeps tests that set it from running at once.
            ResourceConnection.DatenDatei = _books;
            // Port 0 lets the system pick a free port; the listener is stopped right away and only
            // its number goes into the URL.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            _url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            listener.Stop();
            // Uploads are stored below _dir/empfang.
            _receiver = new UploadEmpfaenger(_url, Path.Combine(_dir, "empfang"));
        }

        public void Dispose()
        {
            // The receiver is disposed before its storage folder is deleted.
            _receiver.Dispose();
            Directory.Delete(_dir, true);
        }

        private int Run(params string[] args)
        {
            // These arguments follow the test's own. A test overrides one by passing it, as the
            // journal tests do with bis=30.04.2024.
            var common = new[] { "von=01.01.2024", "bis=31.03.2024", "WjBeginn=01.01.2024", "AktBuPeriode=3", "AuswertungsKreisNr=1", "sleepTime=1",
                "uploadUrl=" + _url, "bwaOutputPath=" + _dir };
            // Die Dateien folgen der Kultur des Laufs (LANG=de_DE.UTF-8); der erste Wert eines Namens gilt.
            var culture = CultureInfo.CurrentCulture;
            // The culture is restored in finally even when Main throws.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // Main's return value is the exit code: 0 for a successful run, 1 in the error
                // test.
                return Program.Main(args.Concat(common).ToArray());
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        private string Out(string name) { return Path.Combine(_dir, name); }

        private string[] Received(string service, string importType, string mandant)
        {
            var dir = Path.Combine(_dir, "empfang", "BusinessFactDomain", service, importType, mandant);
            // A missing folder means nothing arrived and gives an empty array, so tests can assert
            // Single or a count.
            return Directory.Exists(dir) ? Directory.GetFiles(dir).Select(File.ReadAllText).ToArray() : new string[0];
        }

        private void WriteBwaConfig(string text) { File.WriteAllText(Out("bwa.cfg"), text); }

        [Fact]
        public void All_EinMandantUndAlleMandanten_JedeDateiKommtUnterDienstUndImporttypAn()
        {
            // A single semicolon-separated BWA configuration line for KER.
            WriteBwaConfig("KER;Kurzfristige Erfolgsrechnung;;1;0\n");
            Assert.Equal(0, Run("mandant=4711", "all", "bwaConfigFileName=" + Out("bwa.cfg"), "firmenDatenFileName=" + Out("firma.csv"),
                "kontoStammFileName=" + Out("konten.csv"), "buchungenFileName=" + Out("buchungen.csv"), "grusuFileName=" + Out("grusu.csv"),
                "OPsOffenFileName=" + Out("ops.csv")));
            // Each step's file arrives under its service and import type in Mandant 4711's folder;
            // group sums go to folder "0".
            Assert.StartsWith("type=Firma;mandNr=4711;needDomainDelete=1;exportVersion=1", Received("ReweFileImport", "FirmenImport", "4711").Single());
            Assert.Contains("1;01.01.2024;1800;\"Bank\";\"Bank\\; Giro\";", Received("ReweFileImport", "KontenStammImport", "4711").Single());
            Assert.Contains("KZ;10000;4400;0;\"RE-1\";\"\";1190,50;3;Rechnung%3B%20Nr.%201;", Received("ReweFileImport", "BuchungsImportRConnect", "4711").Single());
            Assert.Contains("4,9200,\"Sonstige Aufwendungen\",6000,6999,", Received("ReweFileImport", "GruppensummenImport", "0").Single());
            Assert.Equal(3, Received("ReweAccountingFileImport", "OPDataImport", "4711").Single().Split('\n').Count(l => l.StartsWith("1;")));
            // With AktBuPeriode=3, one configuration yields three BWA files.
            Assert.Equal(3, Received("ReweAccountingFileImport", "ConstBWAImport", "4711").Length);

            // Alle Mandanten: jeder Schritt je Mandant, die BWA-Konfiguration bleibt für den zweiten.
            Assert.Equal(0, Run("all", "bwaConfigFileName=" + Out("bwa.cfg")));
            var firmen = Received("ReweFileImport", "FirmenImport", "0");
            // Substring(7) drops the seven characters "mandNr=" from the second field;
            // "mandNr=4712" gives "4712".
            Assert.Equal(new[] { "4711", "4712" }, firmen.Select(f => f.Split(';')[1].Substring(7)).OrderBy(n => n));
            Assert.Contains(Received("ReweAccountingFileImport", "ConstBWAImport", "0"), f => f.Contains("1;4712;False"));
        }

        [Theory]
        [InlineData("firmenDaten", "ReweFileImport", "FirmenImport", "4711", "type=Wj;von=01.01.2024;bis=31.12.2024;aktPeriode=3;krNummer=4;krBezeichnung=SKR04;")]
        [InlineData("kontenstamm", "ReweFileImport", "KontenStammImport", "4711", ";\"Herr\";\"Schulz\";\"Peter\";\"\";\"\";\"DE\";\"\";\"40210\";\"Düsseldorf\";\"Königsallee 9\";0211 555;;")]
        [InlineData("buchungen", "ReweFileImport", "BuchungsImportRConnect", "4711", ";2;\"Muster GmbH\";0;0;0;")]
        [InlineData("grusu", "ReweFileImport", "GruppensummenImport", "0", "3,9100,\"Erlöse\",8000,8999,")]
        [InlineData("OPsOffen", "ReweAccountingFileImport", "OPDataImport", "4711", ";;;;;;;;;;0;2;0;238.00;21.03.2024;2024;2;6300;70000;")]
        public void EinzelnerSchritt_SchreibtUndSendetNurSeineDatei(string flag, string service, string importType, string mandant, string expected)
        {
            Assert.Equal(0, Run("mandant=4711", flag));
            Assert.Contains(expected, Received(service, importType, mandant).Single());
            // Exactly one file in the whole receiver tree confirms that only this step uploaded.
            Assert.Single(Directory.GetFiles(Path.Combine(_dir, "empfang"), "*", SearchOption.AllDirectories));
        }

        [Fact]
        public void Bwa_EineDateiJeKonfigurationUndPeriode()
        {
            // The "#" header line yields no configuration: two configurations times three periods
            // gives the six files asserted.
            WriteBwaConfig("# Kopf\nKER;Erfolg;Monat;1;0\nKER;Zweite;;1;1\n");
            Assert.Equal(0, Run("mandant=4711", "bwa", "bwaConfigFileName=" + Out("bwa.cfg")));
            var files = Received("ReweAccountingFileImport", "ConstBWAImport", "4711");
            Assert.Equal(6, files.Length);
            Assert.Single(files, f => f.Contains("1;01.01.2024;3") && f.Contains("2;Zweite;") && f.Contains("1;KER;1;1"));
            Assert.Contains(files, f => f.Contains("1;01.01.2024;3") && f.Contains("5;10;Umsatzerlöse;595,00;1785,50"));
        }

        [Fact]
        public void ExportOnly_SchreibtOhneUpload()
        {
            Assert.Equal(0, Run("mandant=4712", "firmenDaten", "OPsOffen", "ExportOnly", "firmenDatenFileName=" + Out("firma.csv"), "OPsOffenFileName=" + Out("ops.csv")));
            Assert.StartsWith("type=Firma;mandNr=4712;", File.ReadAllText(Out("firma.csv")));
            Assert.Contains("\"RE-100\"", File.ReadAllText(Out("ops.csv")));
            // With ExportOnly the CSV files are written, but the receiver never creates its
            // folder.
            Assert.False(Directory.Exists(Path.Combine(_dir, "empfang")));
        }

        [Fact]
        public void Abgleich_ZweiterLaufNurNeueMonate_ErzwungenAlles()
        {
            // Activates the first Mandant's journal, then does a forced full copy, which sets the
            // point the next run compares against.
            var doc = XDocument.Load(_books);
            var mandant = doc.Root.Elements("Mandant").First();
            mandant.Element("Journal").SetAttributeValue("Aktiv", true);
            doc.Save(_books);
            // bis=30.04.2024 precedes the shared bis=31.03.2024 and so applies, taking in the
            // April booking added below.
            string[] args = { "mandant=4711", "firmenDaten", "buchungen", "ExportOnly", "bis=30.04.2024",
                "firmenDatenFileName=" + Out("firma.csv"), "buchungenFileName=" + Out("buchungen.csv") };
            Assert.Equal(0, Run(args.Concat(new[] { "forcedCompleteCopy" }).ToArray()));

            doc = XDocument.Load(_books);
            doc.Root.Elements("Mandant").First().Elements("Wirtschaftsjahr").Last().Add(XElement.Parse(
                "<Buchung Nr='5' Belegdatum='2024-04-08'><Detail Konto='1800' Gegenkonto='4400' Betrag='99.00' Beleg1='K-5' Text='Kasse' /></Buchung>"));
            doc.Save(_books);
            // The unforced run exports only new booking 5 and marks needDomainDelete=0. Forcing
            // again exports bookings 1 to 5 with needDomainDelete=1.
            Assert.Equal(0, Run(args));
            Assert.Contains("needDomainDelete=0", File.ReadAllText(Out("firma.csv")));
            Assert.Equal(new[] { "5" }, File.ReadAllLines(Out("buchungen.csv")).Where(l => l.StartsWith("B;")).Select(l => l.Split(';')[1]));

            Assert.Equal(0, Run(args.Concat(new[] { "forcedCompleteCopy" }).ToArray()));
            Assert.Contains("needDomainDelete=1", File.ReadAllText(Out("firma.csv")));
            Assert.Equal(new[] { "1", "2", "3", "4", "5" }, File.ReadAllLines(Out("buchungen.csv")).Where(l => l.StartsWith("B;")).Select(l => l.Split(';')[1]));
        }

        /// <summary>Beide Mandanten mit aktivem Aktionsjournal, noch nie abgeglichen.</summary>
        private void JournaleAktiv()
        {
            // Replaces any Journal element with an empty active one as the first child of each
            // Mandant.
            var doc = XDocument.Load(_books);
            foreach (var mandant in doc.Root.Elements("Mandant"))
            {
                mandant.Elements("Journal").Remove();
                mandant.AddFirst(new XElement("Journal", new XAttribute("Aktiv", true)));
            }
            doc.Save(_books);
        }

        private string[] BuchungsNummern() { return File.ReadAllLines(Out("buchungen.csv")).Where(l => l.StartsWith("B;")).Select(l => l.Split(';')[1]).ToArray(); }

        [Fact]
        public void Abgleich_NieAbgeglichenesJournal_ErsterLaufVollkopieZweiterNurNeues()
        {
            JournaleAktiv();
            string[] args = { "mandant=4711", "firmenDaten", "buchungen", "ExportOnly", "firmenDatenFileName=" + Out("firma.csv"), "buchungenFileName=" + Out("buchungen.csv") };
            // A journal never synchronised makes the first run a full copy, and a second run with
            // no changes exports no bookings.
            Assert.Equal(0, Run(args));
            Assert.Contains("needDomainDelete=1", File.ReadAllText(Out("firma.csv")));
            Assert.Equal(new[] { "1", "2", "3", "4" }, BuchungsNummern());

            Assert.Equal(0, Run(args));
            Assert.Contains("needDomainDelete=0", File.ReadAllText(Out("firma.csv")));
            Assert.Empty(BuchungsNummern());
        }

        [Fact]
        public void Abgleich_LaufOhneJournalDesAnderenMandanten_VermerktDessenAbgleichNicht()
        {
            JournaleAktiv();
            string[] args = { "mandant=4712", "buchungen", "ExportOnly", "buchungenFileName=" + Out("buchungen.csv") };
            Assert.Equal(0, Run(args));

            // RE-101 wird nach dem Abgleich von 4712 gebucht und im Journal vermerkt; danach läuft nur 4711.
            var doc = XDocument.Load(_books);
            // A booking for 4712 is added after its first run, with a journal entry of the same
            // Guid timestamped now.
            var mandant = doc.Root.Elements("Mandant").Last();
            var guid = Guid.NewGuid();
            mandant.Element("Wirtschaftsjahr").Add(XElement.Parse("<Buchung Nr='2' Belegdatum='2024-01-30' Guid='" + guid
                + "'><Detail Konto='10000' Gegenkonto='8400' Betrag='10.00' Beleg1='RE-101' Text='x' /></Buchung>"));
            mandant.Element("Journal").Add(new XElement("Eintrag", new XAttribute("Zeit", DateTime.Now.ToString("o")),
                new XAttribute("Aktion", "atAdd"), new XAttribute("Objekt", "ojTransfer"), new XAttribute("Guid", guid)));
            doc.Save(_books);
            // This run covers only 4711 and must not mark 4712 as synchronised, so 4712's next run
            // still picks up booking 2.
            Assert.Equal(0, Run("mandant=4711", "grusu", "ExportOnly", "grusuFileName=" + Out("grusu.csv")));

            Assert.Equal(0, Run(args));
            Assert.Equal(new[] { "2" }, BuchungsNummern());
        }

        [Fact]
        public void UnbekannterMandantOderFehlendeKonfiguration_EndetMitMeldung()
        {
            // Console.Error is captured to check the messages and restored in finally.
            var error = new StringWriter();
            var old = Console.Error;
            Console.SetError(error);
            try
            {
                // An unknown Mandant and a missing configuration file both end with exit code 1.
                Assert.Equal(1, Run("mandant=999", "firmenDaten"));
                Assert.Equal(1, Run("mandant=4711", "bwa", "bwaConfigFileName=" + Out("fehlt.cfg")));
            }
            finally
            {
                Console.SetError(old);
            }
            Assert.Contains("Mandant 999 ist nicht vorhanden.", error.ToString());
            Assert.Contains(Out("fehlt.cfg"), error.ToString());
        }

        [Fact]
        public void OffenePosten_OhneKontoImJahr_BehaeltSpalten()
        {
            var doc = XDocument.Load(_books);
            // Account 19999 does not exist for this Mandant, yet every line must keep 30 fields.
            doc.Root.Elements("Mandant").Last().Element("Wirtschaftsjahr").Add(XElement.Parse(
                "<Buchung Nr='2' Belegdatum='2024-01-30'><Detail Konto='19999' Gegenkonto='8400' Betrag='10.00' Beleg1='RE-101' Text='x' OP='offen' /></Buchung>"));
            doc.Save(_books);
            Assert.Equal(0, Run("mandant=4712", "OPsOffen", "ExportOnly", "OPsOffenFileName=" + Out("ops.csv")));
            var lines = File.ReadAllLines(Out("ops.csv"));
            Assert.All(lines, l => Assert.Equal(30, l.Split(';').Length));
            // k.Parent.Parent is the Mandant element holding the account. The RE-101 line ends
            // with four empty fields and then the Guid of 4712's account 8400.
            Assert.EndsWith(";;;;" + XDocument.Load(_books).Descendants("Konto").Single(k => (string)k.Attribute("Nr") == "8400" && k.Parent.Parent.Attribute("Nr").Value == "4712").Attribute("Guid").Value,
                lines.Single(l => l.Contains("RE-101")));
        }
    }
}
