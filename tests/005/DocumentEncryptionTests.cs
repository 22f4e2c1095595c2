/*
 * Tests the documentEncryption plugin on a portal tree built in a temporary folder, whose location
 * the plugin reads from the registry value Portal. The constructor writes that value and Dispose
 * restores or removes it. Tests open the plugin via the host, tick every category, and click the
 * Pruefen and Verschluesseln buttons through Ui.Bediene. A run counts as finished once Pruefen is
 * enabled again. Every modal form goes to Antworte, which collects the sources listed in error
 * forms. Results are read from the folders grid and from the files on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using Dorrinex.EnterpriseManager.Host;
using Dorrinex.EnterpriseManager.Plugins.DocumentEncryption;
using Dorrinex.Tests.P004;
using Dorrinex.Tests.P008;
using Microsoft.Win32;
using Xunit;

namespace Dorrinex.Tests.P005
{
    /// <summary>
    /// Portal: 1001 mit zwei Klartext-Dateien (eine im Unterordner) und einer .lck, 1002 mit e.pdf,
    /// deren Zieldatei ein Ordner versperrt, dazu "abc" (nicht numerisch) und 1003 ohne reports.
    /// </summary>
    [Collection("Foundation")]
    public class DocumentEncryptionTests : IDisposable
    {
        /// <summary>
        /// The value lives under HKEY_LOCAL_MACHINE, so the tests need write access to that hive.
        /// </summary>
        private const string Destinations = @"HKEY_LOCAL_MACHINE\SOFTWARE\DORRINEX\setup\Destinations";
        /// <summary>
        /// Field initializers run before the constructor overwrites the value, so this holds the
        /// earlier setting, or null if none existed.
        /// </summary>
        private readonly object _altesPortal = Registry.GetValue(Destinations, "Portal", null);
        private readonly string _basis = Path.Combine(Path.GetTempPath(), "p005-" + Guid.NewGuid().ToString("N"));
        private readonly string _portal;
        private readonly HauptFenster _fenster;
        private readonly List<string> _fehlerQuellen = new List<string>();

        public DocumentEncryptionTests()
        {
            // The registry gets _basis while the files live in its portal subfolder; the
            // missing-folder test expects _portal itself as the error source.
            _portal = Path.Combine(_basis, "portal");
            Schreibe(@"1001/reports/a.pdf", "Auswertung A");
            Schreibe(@"1001/reports/sub/b.pdf", "Auswertung B");
            Schreibe(@"1001/reports/c.pdf.lck", "schon verschlüsselt");
            Schreibe(@"1002/reports/e.pdf", "Auswertung E");
            // A directory occupies the name that the encrypted e.pdf would get, so encrypting that
            // file is expected to fail.
            Directory.CreateDirectory(Path.Combine(_portal, "1002/reports/e.pdf.lck"));
            // A non-numeric folder, and 1003 without a reports folder, are set up so that neither
            // may appear in the folder list.
            Schreibe(@"abc/reports/d.pdf", "Auswertung D");
            Directory.CreateDirectory(Path.Combine(_portal, "1003"));
            // The host is started only after this, so the plugin sees the temporary portal when it
            // opens.
            Registry.SetValue(Destinations, "Portal", _basis);
            _fenster = Ui.StarteHost(_basis);
        }

        public void Dispose()
        {
            Ui.Beende(_fenster);
            // If there was no earlier value, the test's value is deleted; passing false avoids an
            // exception when a test has already removed it.
            if (_altesPortal == null)
            {
                Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DORRINEX\setup\Destinations", true).DeleteValue("Portal", false);
            }
            else
            {
                Registry.SetValue(Destinations, "Portal", _altesPortal);
            }
            Directory.Delete(_basis, true);
        }

        private void Schreibe(string datei, string inhalt)
        {
            string pfad = Path.Combine(_portal, datei);
            // Creates the parent folders first, so paths such as 1001/reports/sub/b.pdf can be
            // written directly.
            Directory.CreateDirectory(Path.GetDirectoryName(pfad));
            File.WriteAllText(pfad, inhalt);
        }

        private List<Category> OeffneUndWaehleAus()
        {
            Ui.OeffnePlugin(_fenster, "documentEncryption");
            var kategorien = (List<Category>)FoundationTestSupport.Find<GridControl>(_fenster, "gridControlCategories").DataSource;
            // Ticking every category makes Pruefen and Verschluesseln process all of them.
            kategorien.ForEach(k => k.Checked = true);
            return kategorien;
        }

        private void Klicke(string button)
        {
            // FertigPruefen serves as the finished test because Pruefen is disabled while a run is
            // in progress.
            Ui.Bediene(() => FoundationTestSupport.Find<SimpleButton>(_fenster, button).PerformClick(), FertigPruefen, Antworte);
        }

        private bool FertigPruefen()
        {
            return FoundationTestSupport.Find<SimpleButton>(_fenster, "simpleButtonPruefen").Enabled;
        }

        /// <summary>
        /// Merkt sich die Quellen der Fehlerliste und bejaht jede Frage.
        /// </summary>
        private void Antworte(Form form)
        {
            if (form is ErrorForm)
            {
                _fehlerQuellen.AddRange(((List<ErrorMessage>)FoundationTestSupport.Find<GridControl>(form, "gridControlErrors").DataSource).Select(m => m.Source));
            }
            // Every modal form, error list or question, is answered Yes.
            form.DialogResult = DialogResult.Yes;
        }

        private string[] Ordner()
        {
            // Each row becomes "Name total/unencrypted" and the rows are sorted, for example
            // 1001\reports 3/2 for a.pdf, sub/b.pdf and c.pdf.lck.
            return ((List<Folder>)FoundationTestSupport.Find<GridControl>(_fenster, "gridControlFolders").DataSource)
                .Select(f => f.Name + " " + f.FileCount + "/" + f.UnencryptedFileCount).OrderBy(s => s).ToArray();
        }

        private string[] Dateien()
        {
            // The path relative to the portal plus the Base64 of the content, sorted, lets two
            // runs be compared byte for byte.
            return Directory.GetFiles(_portal, "*", SearchOption.AllDirectories)
                .Select(f => f.Substring(_portal.Length) + " " + Convert.ToBase64String(File.ReadAllBytes(f))).OrderBy(s => s).ToArray();
        }

        [Fact]
        public void Oeffnen_listet_die_Kategorien()
        {
            Assert.Equal(new[] { "DORRINEX OneClick PDF-Auswertungen" }, OeffneUndWaehleAus().Select(k => k.Name));
        }

        [Fact]
        public void Pruefen_zaehlt_Dateien_je_numerischem_reports_Ordner()
        {
            OeffneUndWaehleAus();
            Klicke("simpleButtonPruefen");

            // Only numeric folders that have reports are listed; 1002's blocking directory is not
            // counted as a file.
            Assert.Equal(new[] { Path.Combine("1001", "reports") + " 3/2", Path.Combine("1002", "reports") + " 1/1" }, Ordner());
            Assert.Empty(_fehlerQuellen);
        }

        [Fact]
        public void Ohne_Portal_in_der_Registry_meldet_das_Plugin_den_Fehler()
        {
            Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DORRINEX\setup\Destinations", true).DeleteValue("Portal");
            // With a finished test that is always true, Bediene returns right after opening; the
            // message box is caught by the timer while it is modal inside the action.
            List<string> meldungen = Ui.Bediene(() => Ui.OeffnePlugin(_fenster, "documentEncryption"), () => true);

            Assert.Equal(new[] { "Fehler: Portal-Pfad konnte aus Registry nicht gelesen werden!" }, meldungen);
            // After this error the plugin leaves checking disabled.
            Assert.False(FoundationTestSupport.Find<SimpleButton>(_fenster, "simpleButtonPruefen").Enabled);
        }

        [Fact]
        public void Pruefen_ohne_Portalordner_zeigt_den_Ordnerfehler()
        {
            Directory.Delete(_portal, true);
            OeffneUndWaehleAus();
            Klicke("simpleButtonPruefen");

            Assert.Equal(new[] { _portal }, _fehlerQuellen);
        }

        [Fact]
        public void Verschluesseln_ersetzt_Klartext_durch_lck_und_listet_den_Fehler()
        {
            OeffneUndWaehleAus();
            Klicke("simpleButtonPruefen");
            Klicke("simpleButtonVerschluesseln");

            // Only e.pdf fails, because of the directory that occupies its target name.
            Assert.Equal(new[] { Path.Combine(_portal, "1002/reports/e.pdf") }, _fehlerQuellen);
            Assert.False(File.Exists(Path.Combine(_portal, "1001/reports/a.pdf")));
            Assert.False(File.Exists(Path.Combine(_portal, "1001/reports/sub/b.pdf")));
            byte[] verschluesselt = File.ReadAllBytes(Path.Combine(_portal, "1001/reports/a.pdf.lck"));
            // The encrypted file is 16 bytes long and differs from the UTF-8 bytes of the
            // plaintext.
            Assert.True(verschluesselt.Length == 16 && !verschluesselt.SequenceEqual(System.Text.Encoding.UTF8.GetBytes("Auswertung A")));
            Assert.True(File.Exists(Path.Combine(_portal, "1001/reports/sub/b.pdf.lck")));
            // An existing .lck file is left untouched.
            Assert.Equal("schon verschlüsselt", File.ReadAllText(Path.Combine(_portal, "1001/reports/c.pdf.lck")));

            string[] nachErstemLauf = Dateien();
            Klicke("simpleButtonPruefen");
            Klicke("simpleButtonVerschluesseln");
            // A second run changes no file, so encryption does not repeat on files it has already
            // handled.
            Assert.Equal(nachErstemLauf, Dateien());
            // 1001 now has no plaintext left, while e.pdf in 1002 stays unencrypted.
            Assert.Equal(new[] { Path.Combine("1001", "reports") + " 3/0", Path.Combine("1002", "reports") + " 1/1" }, Ordner());
        }

        [Fact]
        public void Verlassen_waehrend_des_Verschluesselns_wird_abgelehnt()
        {
            OeffneUndWaehleAus();
            Klicke("simpleButtonPruefen");

            bool verlassen = true;
            Ui.Bediene(() =>
            {
                FoundationTestSupport.Find<SimpleButton>(_fenster, "simpleButtonVerschluesseln").PerformClick();
                // Leaving is tried right after starting encryption, while the worker is still
                // running.
                verlassen = _fenster.VerlassePlugin();
            }, FertigPruefen, Antworte);

            Assert.False(verlassen);
            // Once Bediene has waited for the run to end, leaving succeeds.
            Assert.True(_fenster.VerlassePlugin());
        }
    }
}
