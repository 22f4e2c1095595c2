/*
 * Drives the eEinspruchDlg dialog on a per-test copy of a Kanzleidaten.xml data file. Each open
 * first writes the Umgebung attribute into the file and runs the example program's Einrichten on
 * it, then creates and shows the dialog. Tests fill or select controls and check error providers,
 * labels, the list of saved Einsprüche and what Speichern writes back to the XML. Checks run in
 * the background and post their results through the synchronization context. After every change,
 * Warten therefore pumps messages until the business object's CanClose(false) holds, for at most
 * 20 seconds. A WindowsFormsSynchronizationContext is installed per test, and the previous one is
 * restored in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Common.App.Kanzlei.eEinspruch;
using RConnect.Definitions.Kanzlei;
using Xunit;

namespace Dorrinex.Tests.P010
{
    /// <summary>
    /// Die Jobs des Einspruchsdialogs, eingerichtet wie im Beispiel examples/eEinspruch, auf einer Kopie von
    /// dessen Kanzleidaten.xml; die Prüfung läuft im Hintergrund und meldet sich über die Nachrichtenschleife.
    /// </summary>
    [Collection("RConnect.Daten")]
    public class eEinspruchTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own GUID-named folder, which Dispose deletes recursively.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "eEinspruch_" + Guid.NewGuid().ToString("N"));
        private readonly string _daten;
        /// <summary>
        /// Captured before the constructor replaces the context, so Dispose can put the runner's
        /// context back.
        /// </summary>
        private readonly SynchronizationContext _kontext = SynchronizationContext.Current;
        private eEinspruchDlg _dlg;

        public eEinspruchTests()
        {
            Directory.CreateDirectory(_dir);
            _daten = Path.Combine(_dir, "Kanzleidaten.xml");
            // Tests write only to this copy; the file next to the test assembly is only read.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Kanzleidaten.xml"), _daten);
            // With a WindowsFormsSynchronizationContext, results posted by background checks
            // arrive in this thread's message queue, which Warten pumps with DoEvents.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        public void Dispose()
        {
            // Schliessen waits for checks that still read the data file inside _dir, so it must
            // run before Directory.Delete.
            Schliessen();
            SynchronizationContext.SetSynchronizationContext(_kontext);
            Directory.Delete(_dir, true);
        }

        /// <summary>Schließt den Dialog, wenn seine Prüfungen fertig sind: deren Back Office liest die Datendatei.</summary>
        private void Schliessen()
        {
            // Null when the test never opened a dialog.
            if (_dlg == null)
                return;
            Warten();
            _dlg.Dispose();
        }

        /// <summary>
        /// Closing any earlier dialog first lets a test reopen and see what the previous dialog
        /// saved. Umgebung is written into the file before Einrichten reads it. The final Warten
        /// lets the opening checks fill the error providers before the caller asserts.
        /// </summary>
        private eEinspruchDlg Oeffnen(string umgebung = "Client")
        {
            Schliessen();
            var doc = XDocument.Load(_daten);
            doc.Root.SetAttributeValue("Umgebung", umgebung);
            doc.Save(_daten);
            Common.App.Kanzlei.eEinspruch.Beispiel.Program.Einrichten(_daten);
            _dlg = new eEinspruchDlg();
            _dlg.Show();
            Warten();
            return _dlg;
        }

        /// <summary>Pumpt Nachrichten, bis keine Prüfung mehr aussteht.</summary>
        private void Warten()
        {
            // Waiting ends when no check is pending or after 20 seconds. A timeout is not
            // reported, so it surfaces as a failing assertion afterwards.
            var ende = DateTime.Now.AddSeconds(20);
            do
            {
                // The do loop pumps at least once even when nothing is pending, so results already
                // queued are delivered.
                Application.DoEvents();
                Thread.Sleep(5);
            } while (!_dlg.Geschaeftsobjekt.CanClose(false) && DateTime.Now < ende);
            // One more pump delivers what the check that just finished posted.
            Application.DoEvents();
        }

        private void Setze(Control c, string text)
        {
            // Setting Text triggers the dialog's change handling, which may start a check; Warten
            // lets it finish before the caller asserts.
            c.Text = text;
            Warten();
        }

        private void Waehle(ComboBox c, object wert)
        {
            c.SelectedItem = wert;
            Warten();
        }

        /// <summary>Klickt den n-ten Knopf mit dem Text, wählt in der Objektauswahl die Zeile, deren Spalte den Wert hat; gibt die Spalte aller Zeilen.</summary>
        private string[] Auswahl(string knopf, int n, int spalte, string wert)
        {
            // Stays null if no modal form with a ListView appears during the click.
            string[] zeilen = null;
            // PerformClick enters the selection dialog's modal loop, and this timer ticks inside
            // it. The tick finds the dialog, records the column, selects matching rows and ends
            // the dialog with OK by setting DialogResult.
            using (var timer = new System.Windows.Forms.Timer { Interval = 20 })
            {
                timer.Tick += (s, e) =>
                {
                    var liste = Application.OpenForms.Cast<Form>().Where(f => f.Modal).SelectMany(f => f.Controls.OfType<ListView>()).FirstOrDefault();
                    if (liste == null)
                        return;
                    // Stopping on the first find keeps the handler from acting on a second dialog.
                    timer.Stop();
                    var items = liste.Items.Cast<ListViewItem>().ToList();
                    zeilen = items.Select(i => i.SubItems[spalte].Text).ToArray();
                    // Every row whose column text equals wert is selected and all others are
                    // deselected, so duplicate values would all be selected.
                    items.ForEach(i => i.Selected = i.SubItems[spalte].Text == wert);
                    liste.FindForm().DialogResult = DialogResult.OK;
                };
                timer.Start();
                // Buttons are matched by text in the order Knoepfe yields them; n = 1 picks the
                // second "…" button, n = 0 the first match.
                Knoepfe(_dlg).Where(b => b.Text == knopf).ElementAt(n).PerformClick();
            }
            Warten();
            return zeilen;
        }

        private static IEnumerable<Button> Knoepfe(Control c)
        {
            // Yields c's own buttons first, then recurses into each child, so a container's
            // buttons come before those of its nested children.
            return c.Controls.OfType<Button>().Concat(c.Controls.Cast<Control>().SelectMany(Knoepfe));
        }

        /// <summary>Einspruch zum Bescheid 5001 (Einkommensteuer 2022 von Dr. Hans Müller) mit Begründung.</summary>
        private eEinspruchDlg Ausgefuellt(string umgebung = "Client")
        {
            var dlg = Oeffnen(umgebung);
            // Neu(5001) fills the dialog from that Bescheid; the two text fields then add a
            // keyword and a reasoning.
            dlg.Neu(5001);
            Setze(dlg.tbSchlagwort, "Handwerkerleistungen");
            Setze(dlg.tbBegruendung, "Die Handwerkerleistungen nach § 35a EStG wurden nicht berücksichtigt.");
            Warten();
            return dlg;
        }

        [Fact]
        public void KanzleiStandortUndSachbearbeiterWaehlen()
        {
            var dlg = Oeffnen();
            // Selecting the second Kanzlei reloads the Standort list with its two locations; this
            // assignment skips Warten.
            dlg.cbKanzlei.SelectedIndex = 1;
            Assert.Equal(new[] { "Düsseldorf", "Neuss" }, dlg.cbStandort.Items.Cast<string>());
            dlg.cbStandort.SelectedIndex = 1;
            Setze(dlg.tbMitarbeiter, "2");
            // Resolves the typed number within the selected Kanzlei. The assertions show number
            // 200 both on the Einspruch and on its Mitarbeiter, and Standort index 1 stored as
            // number 2.
            dlg.MitarbeiterSetzen();
            var esp = dlg.Geschaeftsobjekt.Einspruch;
            Assert.Equal(200u, esp.KanzleiNr);
            Assert.Equal(2, esp.KanzleiStandortNr);
            Assert.Equal("Sabine Roth", dlg.lblMitarbeiter.Text);
            Assert.Equal(200u, esp.Mitarbeiter.KanzleiNr);
        }

        [Fact]
        public void NeuFuerMandantUndAusBescheid()
        {
            var dlg = Oeffnen();
            Setze(dlg.tbMandant, "10002");
            // Looks up the typed Mandant number and fills Finanzamt and Steuernummer from its
            // data.
            dlg.MandantSetzen();
            Assert.Equal("Schmitz Bau GmbH", dlg.lblMandant.Text);
            Assert.Equal("5217", dlg.cbFinanzamt.Text);
            Assert.Equal("217/0815/4711", dlg.tbSteuernummer.Text);

            // Neu from a Bescheid replaces the Mandant chosen before with the one the Bescheid
            // belongs to, and the object counts as changed.
            dlg.Neu(5001);
            Assert.Equal(eEinspruchType.Einkommensteuer, dlg.cbVerwaltungsakt.SelectedItem);
            Assert.Equal("2022", dlg.tbJahr.Text);
            Assert.Equal("03.05.2023", dlg.tbBescheiddatum.Text);
            Assert.Equal("10001", dlg.tbMandant.Text);
            Assert.Equal("Müller, Hans", dlg.lblMandant.Text);
            Assert.Equal("215/5678/1234", dlg.tbSteuernummer.Text);
            Assert.Equal("JK", dlg.lblMitarbeiter.Text);
            Assert.True(dlg.Geschaeftsobjekt.HasChanged(true));
        }

        [Fact]
        public void AndererMandantBringtSeineFinanzaemter()
        {
            var dlg = Oeffnen();
            Setze(dlg.tbMandant, "10002");
            dlg.MandantSetzen();
            // Switching back must bring the first Mandant's Finanzamt and Steuernummer, not keep
            // the second's.
            Setze(dlg.tbMandant, "10001");
            dlg.MandantSetzen();
            Assert.Equal("5215", dlg.cbFinanzamt.Text);
            Assert.Equal("215/5678/1234", dlg.tbSteuernummer.Text);
        }

        [Fact]
        public void AuswahlenBietenDieAktuelleKanzlei()
        {
            var dlg = Oeffnen();
            // Chooses a Sachbearbeiter in the first Kanzlei through the second "…" button before
            // switching Kanzlei.
            Auswahl("…", 1, 1, "Jonas Krause");
            // Nach dem Kanzleiwechsel gilt die Nummer des Sachbearbeiters in der neuen Kanzlei.
            dlg.cbKanzlei.SelectedIndex = 1;
            Assert.Equal("Sabine Roth", dlg.lblMitarbeiter.Text);
            Setze(dlg.tbMandant, "20001");
            dlg.MandantSetzen();
            // On failure, the dialog's message becomes xunit's assertion message.
            Assert.True(dlg.Speichern(false), dlg.lblMeldung.Text);
            var mitarbeiter = XDocument.Load(_daten).Descendants("Einspruch").Single().Element("Mitarbeiter");
            // The saved Mitarbeiter element carries the new Kanzlei's number 200 and Mitarbeiter
            // number 2.
            Assert.Equal(new[] { "200", "2" }, new[] { (string)mitarbeiter.Attribute("KanzleiNr"), (string)mitarbeiter.Attribute("MitarbeiterNr") });
            // The selection list now offers only the current Kanzlei's staff, read from column 1.
            Assert.Equal(new[] { "Peter Hoffmann", "Sabine Roth" }, Auswahl("…", 1, 1, "Peter Hoffmann"));
            Assert.Equal("Peter Hoffmann", dlg.lblMitarbeiter.Text);
            // The first "Aus Bescheid…" button lists Bescheide by number in column 0; picking one
            // sets the Mandant.
            Assert.Equal(new[] { "7001" }, Auswahl("Aus Bescheid…", 0, 0, "7001"));
            Assert.Equal("Rhein Logistik KG", dlg.lblMandant.Text);
        }

        [Fact]
        public void PruefungMarkiertUndLoeschtDieMarke()
        {
            var dlg = Oeffnen();
            // Checks run when the dialog opens, so a fresh dialog already carries the
            // required-date error. An impossible date sets an error, and a valid one clears it.
            Assert.Equal("Die Angabe des Bescheiddatums ist erforderlich.", dlg.epFehler.GetError(dlg.tbBescheiddatum));
            Setze(dlg.tbBescheiddatum, "31.02.2023");
            Assert.NotEqual("", dlg.epFehler.GetError(dlg.tbBescheiddatum));
            Setze(dlg.tbBescheiddatum, "03.05.2023");
            Assert.Equal("", dlg.epFehler.GetError(dlg.tbBescheiddatum));
        }

        [Fact]
        public void SpeichernErstelltElsterAuftragUndOeffnenZeigtIhn()
        {
            var culture = CultureInfo.CurrentCulture;
            // Saving runs under en-US, while the XML is checked for "03.05.2023", so the generated
            // date does not follow the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            try
            {
                var dlg = Ausgefuellt();
                Assert.Equal("", dlg.lblPruefung.Text);
                // Speichern(true) also creates the Elster order that the reopened dialog reads
                // back.
                Assert.True(dlg.Speichern(true), dlg.lblMeldung.Text);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            // Oeffnen closes the first dialog and reads the file written by Speichern.
            var reopened = Oeffnen();
            // Tab 1 holds the list of saved Einsprüche; selecting its first row and calling
            // Oeffnen loads that Einspruch.
            reopened.tabs.SelectedIndex = 1;
            reopened.lvEinsprueche.Items[0].Selected = true;
            reopened.Oeffnen();
            var esp = reopened.Geschaeftsobjekt.Einspruch;
            Assert.Equal("2", esp.Einspruchstatus);
            Assert.StartsWith("Einspruch 1: Elsterauftrag angelegt", reopened.lblStatus.Text);
            // The bytes are decoded as ISO-8859-15 before parsing, and the checks below read
            // version, recipient, phone, Steuernummer and Bescheid date from the result.
            var xml = XElement.Parse(Encoding.GetEncoding("ISO-8859-15").GetString(esp.Auftrag.VerarbAuftragData[1].Item1));
            Assert.Equal("6", (string)xml.Attribute("version"));
            Assert.Equal("Steuerberatung Berger & Partner", (string)xml.Element("Empfangsbevollmaechtigter").Element("Name"));
            Assert.Equal("+4922112345-6", (string)xml.Element("Einspruchsfuehrer").Element("Telefon"));
            Assert.Equal("5215056781234", (string)xml.Element("Steuernummer"));
            Assert.Equal("03.05.2023", (string)xml.Element("Verwaltungsakt").Element("Datum"));
            Assert.Equal(new DateTime(2022, 12, 1), esp.Auftrag.AuftragDatum);
        }

        [Fact]
        public void ListeLoeschenUndErledigt()
        {
            var dlg = Ausgefuellt();
            // Saving two Einsprüche gives list rows numbered 1 and 2.
            Assert.True(dlg.Speichern(false));
            dlg.Neu(5002);
            Assert.True(dlg.Speichern(false));
            dlg.tabs.SelectedIndex = 1;
            Assert.Equal(new[] { "1", "2" }, dlg.lvEinsprueche.Items.Cast<ListViewItem>().Select(i => i.Text));
            dlg.lvEinsprueche.Items[0].Selected = true;
            // Erledigt and Loeschen act on the selected row and return 0 here. Afterwards column 5
            // of row 0 shows "ja", and only row 1 is removed.
            Assert.Equal(0, dlg.Erledigt());
            Assert.Equal("ja", dlg.lvEinsprueche.Items[0].SubItems[5].Text);
            dlg.lvEinsprueche.Items[1].Selected = true;
            Assert.Equal(0, dlg.Loeschen());
            Assert.Equal(new[] { "1" }, dlg.lvEinsprueche.Items.Cast<ListViewItem>().Select(i => i.Text));
        }

        [Fact]
        public void Anschreiben()
        {
            var dlg = Ausgefuellt();
            // Anschreiben fails before the Einspruch is saved; after saving, it writes a text
            // letter below _dir/Anschreiben.
            Assert.False(dlg.Anschreiben());
            Assert.True(dlg.Speichern(false));
            Assert.True(dlg.Anschreiben());
            var brief = File.ReadAllText(Path.Combine(_dir, "Anschreiben", "Einspruch_100_1.txt"));
            Assert.Contains("An das Finanzamt 5215", brief);
            Assert.Contains("Handwerkerleistungen nach § 35a EStG", brief);
        }

        [Fact]
        public void ClientFuehrtMandantenIdServerNurNummer()
        {
            // Both environments run in one test on the same folder. Client gives the Einspruch a
            // MandantId of 501, and Server leaves it 0.
            foreach (var umgebung in new[] { "Client", "Server" })
            {
                var dlg = Ausgefuellt(umgebung);
                dlg.MandantSetzen();
                Warten();
                Assert.Equal(umgebung == "Client" ? 501 : 0, dlg.Geschaeftsobjekt.Einspruch.MandantId);
                Assert.Equal("", dlg.epFehler.GetError(dlg.tbMandant));
                Assert.True(dlg.Speichern(true), dlg.lblMeldung.Text);
                // Reopening in the same environment shows that the saved Einspruch 1 carries an
                // order.
                Assert.NotNull(Oeffnen(umgebung).Geschaeftsobjekt.GetEinspruch(1).Auftrag);
                // Overwriting restores the shipped data, so the Server pass starts without the
                // Client pass's saved Einspruch.
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Kanzleidaten.xml"), _daten, true);
            }
        }

        [Fact]
        public void Pruefung_FeldregelnEinesLeerenEinspruchs()
        {
            // On an empty dialog each required field carries its own message. Changing the
            // Aktenzeichentyp changes which message sits on tbSteuernummer.
            var dlg = Oeffnen();
            Assert.Equal("Mandant muss angegeben werden.", dlg.epFehler.GetError(dlg.tbMandant));
            Assert.Equal("Auswahl des Verwaltungsakts ist erforderlich.", dlg.epFehler.GetError(dlg.cbVerwaltungsakt));
            Assert.Equal("Auswahl des Zeitraums ist erforderlich.", dlg.epFehler.GetError(dlg.cbZeitraum));
            Assert.Equal("Die Eingabe des Veranlagungsjahrs ist erforderlich.", dlg.epFehler.GetError(dlg.tbJahr));
            Assert.Equal("Die Angabe der Steuernummer ist erforderlich.", dlg.epFehler.GetError(dlg.tbSteuernummer));
            Assert.Equal("Die Angabe des Finanzamts ist erforderlich.", dlg.epFehler.GetError(dlg.cbFinanzamt));
            Assert.Equal("Mindestens eine Begründung muss angegeben werden.", dlg.epFehler.GetError(dlg.tbBegruendung));
            Waehle(dlg.cbAktenzeichentyp, eEinspruchsAktenzeichentyp.einheitswert);
            Assert.Equal("Die Angabe des Einheitswertaktenzeichen ist erforderlich.", dlg.epFehler.GetError(dlg.tbSteuernummer));
            Waehle(dlg.cbAktenzeichentyp, eEinspruchsAktenzeichentyp.bedarfsbewertung);
            Assert.Equal("Die Angabe des Bedarfsbewertungsaktenzeichen ist erforderlich.", dlg.epFehler.GetError(dlg.tbSteuernummer));
        }

        [Fact]
        public void Pruefung_FeldregelnJeVerwaltungsakt()
        {
            var dlg = Ausgefuellt();
            // Concatenating both providers' texts checks that the filled form has neither an error
            // nor a warning on cbVerwaltungsakt.
            Assert.Equal("", dlg.epFehler.GetError(dlg.cbVerwaltungsakt) + dlg.epWarnung.GetError(dlg.cbVerwaltungsakt));
            // A mismatching Einspruchsführer gives a warning, not an error. Resetting to Mandanten
            // before the next choice makes the Körperschaftsteuer warning come from the type
            // alone.
            Waehle(dlg.cbEinspruchsfuehrer, eEinspruchsBeteiligte.GesamtesSteuernummernKreis);
            Assert.StartsWith("Der gewählte Einspruchsführer passt nicht", dlg.epWarnung.GetError(dlg.cbVerwaltungsakt));
            Waehle(dlg.cbEinspruchsfuehrer, eEinspruchsBeteiligte.Mandanten);
            Waehle(dlg.cbVerwaltungsakt, eEinspruchType.Körperschaftsteuer);
            Assert.StartsWith("Der gewählte Einspruchsführer passt nicht", dlg.epWarnung.GetError(dlg.cbVerwaltungsakt));
            // Each Verwaltungsakt brings its own required field, Zeitraum or Stichtag, and the
            // year 1850 is rejected as invalid.
            Waehle(dlg.cbVerwaltungsakt, eEinspruchType.Umsatzsteuer);
            Assert.Equal("Auswahl des Zeitraums ist erforderlich.", dlg.epFehler.GetError(dlg.cbZeitraum));
            Waehle(dlg.cbVerwaltungsakt, eEinspruchType.Erbschaft);
            Assert.Equal("Die Angabe des Stichtags ist erforderlich.", dlg.epFehler.GetError(dlg.tbStichtag));
            Waehle(dlg.cbVerwaltungsakt, eEinspruchType.Einkommensteuer);
            Setze(dlg.tbJahr, "1850");
            Assert.Equal("Der Wert Jahr (Veranlagungsjahr) ist ungültig.", dlg.epFehler.GetError(dlg.tbJahr));
        }

        [Fact]
        public void Pruefung_ElsterFehlerAnDenBeteiligten()
        {
            var dlg = Ausgefuellt();
            // Address errors from the Elster check appear on cbEinspruchsfuehrer as two lines.
            // Choosing Keiner reports missing contact data in lblPruefung instead.
            Waehle(dlg.cbEfAdressTyp, eEinspruchsAdressTyp.PostfachAnschrift);
            Assert.Equal("Der Wert Postfach darf nicht leer sein.\nBitte überprüfen Sie die Stammdaten des Mandanten in Bezug auf Postfach.",
                dlg.epFehler.GetError(dlg.cbEinspruchsfuehrer));
            Waehle(dlg.cbEfAdressTyp, eEinspruchsAdressTyp.Hausanschrift);
            Waehle(dlg.cbEinspruchsfuehrer, eEinspruchsBeteiligte.Keiner);
            Assert.Equal("Für private Steuern konnten keine Kontaktdaten des Steuerpflichtigen ermittelt werden.", dlg.lblPruefung.Text);
        }
    }
}
