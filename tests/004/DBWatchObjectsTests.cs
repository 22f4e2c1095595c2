/*
 * Drives the DBWatch_Objects plugin through the real host, on a temporary installation whose
 * db.cfg defines three databases. Each test starts the host on that folder and opens the plugin
 * into _control. It then connects by clicking the plugin's button editor and choosing a row in the
 * Datenbankauswahl dialog, with Ui.Bediene waiting until the control reports CanClose. Results
 * come from the ObjectInfo list bound to the objects grid. The plugin's private refresh timer is
 * reached by reflection so its state can be checked and ticks fired on demand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Dorrinex.EnterpriseManager.CLI.FastObjects;
using Dorrinex.EnterpriseManager.Foundation.UI;
using Dorrinex.EnterpriseManager.Host;
using Dorrinex.EnterpriseManager.Plugins.DBWatch_Objects;
using Dorrinex.Tests.P008;
using Xunit;

namespace Dorrinex.Tests.P004
{
    /// <summary>
    /// Installation mit drei Datenbanken: DBWATCH (die Beispieldatenbank, objects.dat nur im
    /// Unterordner dbkanz), FERN (Server nicht erreichbar), LEER (ohne objects.dat).
    /// </summary>
    [Collection("Foundation")]
    public class DBWatchObjectsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own GUID-named folder,
        /// which Dispose removes.
        /// </summary>
        private readonly string _basis = Path.Combine(Path.GetTempPath(), "p004-" + Guid.NewGuid().ToString("N"));
        private readonly string _objekte;
        private readonly HauptFenster _fenster;
        private PluginUserControl _control;

        public DBWatchObjectsTests()
        {
            // The sample file goes into Daten/dbkanz while db.cfg names only Daten, so connecting
            // has to find the file in the dbkanz subfolder.
            _objekte = Path.Combine(_basis, "Daten", "dbkanz", "objects.dat");
            Directory.CreateDirectory(Path.GetDirectoryName(_objekte));
            Directory.CreateDirectory(Path.Combine(_basis, "Leer"));
            // The path is relative to the test output directory; if the sample is absent,
            // File.Copy throws and every test in the class fails in setup.
            string beispiel = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../examples/Installation/Datenbank/dbkanz/objects.dat");
            File.Copy(beispiel, _objekte);
            // FERN uses a host under the reserved .invalid domain, which never resolves, and LEER
            // points at a folder without objects.dat.
            File.WriteAllLines(Path.Combine(_basis, "db.cfg"), new[]
            {
                "[DBWATCH]", "Server=localhost", "ServerPfad=" + Path.Combine(_basis, "Daten"),
                "[FERN]", "Server=kein-server.invalid", "ServerPfad=" + Path.Combine(_basis, "Daten"),
                "[LEER]", "Server=localhost", "ServerPfad=" + Path.Combine(_basis, "Leer"),
            });
            // The host is started last because it reads the configuration from this folder, which
            // must already hold db.cfg.
            _fenster = Ui.StarteHost(_basis);
        }

        public void Dispose()
        {
            // The host is shut down and the synchronization context restored before the folder it
            // used is deleted.
            Ui.Beende(_fenster);
            Directory.Delete(_basis, true);
        }

        private void Oeffne()
        {
            // All later helpers use _control, so each test calls this first.
            _control = (PluginUserControl)Ui.OeffnePlugin(_fenster, "DBWatch_Objects");
        }

        private List<string> Verbinde(string datenbank)
        {
            // Single throws unless the plugin holds exactly one ButtonEdit; its first button opens
            // the database selection.
            ButtonEdit auswahl = Ui.Alle<ButtonEdit>(_control).Single();
            // The returned list holds the "Title: Text" of each message box, so an empty list
            // means the connection raised no message.
            return Ui.Bediene(() => auswahl.PerformClick(auswahl.Properties.Buttons[0]), _control.CanClose, form =>
            {
                // The selection dialog gets its row focused by the Name column and is confirmed;
                // any other modal form is closed with OK.
                if (form is Datenbankauswahl)
                {
                    var view = (GridView)FoundationTestSupport.Find<GridControl>(form, "gridControlDatenbankauswahl").MainView;
                    view.FocusedRowHandle = view.LocateByValue("Name", datenbank);
                    FoundationTestSupport.Click(form, "simpleButtonOk");
                }
                else
                {
                    form.DialogResult = DialogResult.OK;
                }
            });
        }

        private string[] Objekte()
        {
            // Each object becomes "ID Class clients/watches/locks", for example "1-4711 Mandant
            // 2/3/1".
            return ((List<ObjectInfo>)FoundationTestSupport.Find<GridControl>(_control, "gridControlObjects").DataSource)
                .Select(o => o.ObjectID + " " + o.ClassName + " " + o.AnzClients + "/" + o.AnzWatches + "/" + o.AnzLocks).ToArray();
        }

        private Timer Zeitgeber()
        {
            // The private field name timerUpdateObjects is looked up by reflection, so renaming it
            // in the plugin breaks these tests.
            return (Timer)typeof(PluginUserControl).GetField("timerUpdateObjects", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_control);
        }

        private void Tick()
        {
            // Calling the protected OnTick raises Tick immediately, even while the timer is
            // disabled, instead of waiting for its interval.
            typeof(Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Zeitgeber(), new object[] { EventArgs.Empty });
        }

        private void Aktualisiere(Action wie, string neueZeile)
        {
            // The row is appended before the action runs, so the grid grows only if the action
            // really rereads objects.dat.
            File.AppendAllText(_objekte, neueZeile + Environment.NewLine);
            Ui.Bediene(wie, _control.CanClose);
        }

        [Fact]
        public void Oeffnen_aus_der_Liste_des_Hosts_zeigt_die_leere_Seite()
        {
            Assert.Contains(@"DORRINEX-Installation\DBWatch Objekte", _fenster.Plugins.Select(HauptFenster.PluginName));
            Oeffne();

            Assert.Empty(Objekte());
            // Until a database is connected, the automatic refresh stays off.
            Assert.False(Zeitgeber().Enabled);
        }

        [Fact]
        public void Verbinden_listet_die_gehaltenen_Objekte_aus_dem_Unterordner_dbkanz()
        {
            Oeffne();
            Assert.Empty(Verbinde("DBWATCH"));

            // The four rows appear in the order they have in the sample file.
            Assert.Equal(new[] { "1-4711 Mandant 2/3/1", "1-4712 Mandant 1/1/0", "2-0815 Buchungsperiode 3/2/2", "3-1001 Lohnabrechnung 1/0/1" }, Objekte());
            Assert.Equal(Path.Combine(_basis, "Daten", "dbkanz"), _control.DatabaseInfo.AccessPfad);
            Assert.True(Zeitgeber().Enabled);
        }

        [Fact]
        public void Fehler_beim_Verbinden_und_Oeffnen_werden_mit_Namen_gemeldet_und_lassen_keine_Verbindung()
        {
            Oeffne();
            Verbinde("DBWATCH");

            // A failed connection yields exactly one message that names the server.
            Assert.Equal(new[] { "Fehler: Es konnte keine Verbindung zum Server kein-server.invalid hergestellt werden." }, Verbinde("FERN"));
            string leer = Path.Combine(_basis, "Leer", "dbkanz");
            // The reported path is the configured folder with dbkanz appended, followed by the
            // missing objects.dat.
            Assert.Equal(new[] { "Fehler: Die Datenbank " + leer + " konnte nicht geöffnet werden: Die Datenbankdatei " + Path.Combine(leer, "objects.dat") + " wurde nicht gefunden." }, Verbinde("LEER"));
            // After both failures, a timer tick shows no message and the grid still holds the four
            // rows from DBWATCH.
            Assert.Empty(Ui.Bediene(Tick, _control.CanClose));
            Assert.Equal(4, Objekte().Length);
        }

        [Fact]
        public void Aktualisieren_per_Knopf_F5_und_Timer_Intervall_0_schaltet_ab()
        {
            Oeffne();
            Verbinde("DBWATCH");

            // Three refresh paths each add one row: the toolbar item, F5 on the grid, and a timer
            // tick, so 4 + 3 = 7 rows.
            Aktualisiere(() => Ui.Alle<ToolStrip>(_control).SelectMany(t => t.Items.Cast<ToolStripItem>()).Single(i => i.Text == "Jetzt Aktualisieren").PerformClick(), "4-0001;50;Beleg;1;1;0");
            Aktualisiere(() => typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(FoundationTestSupport.Find<GridControl>(_control, "gridControlObjects"), new object[] { new KeyEventArgs(Keys.F5) }), "4-0002;50;Beleg;2;0;2");
            Aktualisiere(Tick, "4-0003;50;Beleg;1;0;1");
            Assert.Equal(7, Objekte().Length);

            // Eingabe ins Intervallfeld der Leiste, mit Enter bestätigt
            TextEdit intervall = Ui.Alle<TextEdit>(_control).Single(e => e.GetType() == typeof(TextEdit));
            // Typing alone changes nothing; the value is applied by the Enter key sent through the
            // protected OnKeyDown.
            Action<string> eingeben = text =>
            {
                intervall.Text = text;
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(intervall, new object[] { new KeyEventArgs(Keys.Enter) });
            };
            eingeben("3");
            // Entering 3 is expected to set the interval to 300000 ms.
            Assert.Equal(5 * 60000, Zeitgeber().Interval);
            eingeben("0");
            // Entering 0 stops the timer, and the field then shows "Nie".
            Assert.False(Zeitgeber().Enabled);
            Assert.Equal("Nie", intervall.Text);
            // F5 sent to the control itself still refreshes once (7 + 1 = 8 rows) but does not
            // restart the timer.
            Aktualisiere(() => typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_control, new object[] { new KeyEventArgs(Keys.F5) }), "4-0004;50;Beleg;1;1;0");
            Assert.Equal(8, Objekte().Length);
            Assert.False(Zeitgeber().Enabled);
        }
    }
}
