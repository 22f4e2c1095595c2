/*
 * Creates the SDNLogViewer plugin the way the host does, through a MEF export followed by
 * CreateUserControl and Initialize. It runs on a temporary installation whose sdn.conf names a
 * logs folder holding one file per log kind. Log lines are written from templates filled with
 * three timestamps: now, the previous week, and 30 days ago. Modal forms are answered through
 * Dialoge.Beantworten. Private fields and handlers of the control are reached by reflection, and
 * the business object is reread from the control's _bo field on each access. The tests cover grid
 * contents, the date filter, refresh, copying a cell, missing configuration and the line parsers.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Dorrinex.EnterpriseManager.Foundation.Framework;
using Dorrinex.EnterpriseManager.Foundation.Plugin;
using Dorrinex.EnterpriseManager.Plugins.SDNLogViewer;
using Xunit;

namespace Dorrinex.Tests.P006
{
    /// <summary>
    /// Der Protokollbetrachter, wie der Host ihn anlegt (MEF-Export, CreateUserControl, Initialize),
    /// auf einer Installation, deren sdn\sdn.conf auf einen Protokollordner zeigt.
    /// </summary>
    [Collection("Foundation")]
    public class SDNLogViewerTests : IDisposable
    {
        private readonly string _inst;
        private readonly string _settings;
        private readonly string _logs;
        /// <summary>
        /// Formatting and reparsing drops fractions of a second, so this equals the dates read back
        /// from log lines that hold only whole seconds.
        /// </summary>
        private readonly DateTime _jetzt = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        /// <summary>
        /// Set in the constructor to noon on the previous week's Tuesday; on a Wednesday, for
        /// example, DayOfWeek is 3, so 3 + 5 = 8 days are subtracted.
        /// </summary>
        private readonly DateTime _letzteWoche;
        /// <summary>
        /// Noon 30 days ago is older than the previous-week entry and serves as the out-of-range
        /// timestamp.
        /// </summary>
        private readonly DateTime _alt = DateTime.Today.AddDays(-30).AddHours(12);
        private IEnterpriseManagerPlugin _plugin;
        private PluginUserControl _control;

        public SDNLogViewerTests()
        {
            _inst = Path.Combine(Path.GetTempPath(), "p006_" + Guid.NewGuid().ToString("N"));
            _logs = Path.Combine(_inst, "logs");
            Directory.CreateDirectory(Path.Combine(_inst, "sdn"));
            Directory.CreateDirectory(_logs);
            // The configuration line is written with spaces around the equals sign; the
            // missing-folder test later writes it without spaces.
            File.WriteAllText(Path.Combine(_inst, "sdn", "sdn.conf"), "# SDN\nsdnlogdir = " + _logs + "\n");
            // Dienstag der letzten Woche
            // Dienstag der Vorwoche (der Sonntag zählt als siebter Tag der laufenden Woche)
            _letzteWoche = DateTime.Today.AddDays(-(DateTime.Today.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)DateTime.Today.DayOfWeek) - 5).AddHours(12);
            // In every template, {0} is filled with now, {1} with the previous week and {2} with
            // the old date.
            Log("tomcat_catalina.2024-05-03.log", "[{2}] [WARNING] Alte Warnung", "[{0}] [SEVERE] Schwerer Fehler",
                "\tat org.apache.catalina.Foo(Foo.java:12)", "[{1}] [INFO] Server gestartet");
            Log("tomcat_manager.2024-05-03.log", "[{0}] [INFO] Manager");
            Log("tomcat_host-manager.2024-05-03.log", "[{0}] [INFO] Host-Manager");
            Log("tomcat_localhost.2024-05-03.log", "[{0}] [main] Localhost");
            Log("tomcat_localhost_access_log.2024-05-03.log", "[{0}] [127.0.0.1] \"GET /sdn/index.html HTTP/1.1\" 200 5120");
            Log("sdn.log", "[{0}] [sdn-server01] INFO de.dorrinex.sdn.server.Main 123 Server gestartet");
            Log("implementationlocalsdnmanagement.log", "[{0}] Dienst wird installiert");
            Log("postgresql-2024-05-03_000000.log", "[{0}] [postgres@sdn 127.0.0.1 PID=4711]FEHLER:  Relation existiert nicht");
            // An empty log file, which reading is expected to delete.
            File.WriteAllText(Path.Combine(_logs, "sdn_leer.log"), "");
            // NewSettings returns the settings folder, which Dispose deletes.
            _settings = Dorrinex.Tests.P008.FoundationTestSupport.NewSettings();
            Dorrinex.EnterpriseManager.Foundation.Framework.Application.Instance.CurrentConfiguration = new Configuration("P006", _inst, Path.Combine(_inst, "Protokolle"));
        }

        public void Dispose()
        {
            // _plugin is set only once Oeffnen has run, so tests that never open the plugin skip
            // this step.
            if (_plugin != null)
                _plugin.TryDestroyUserControl();
            Directory.Delete(_inst, true);
            Directory.Delete(_settings, true);
        }

        private void Log(string datei, params string[] zeilen)
        {
            var f = "yyyy-MM-dd HH:mm:ss";
            // Each line goes through string.Format; lines without placeholders, such as the stack
            // line, pass through unchanged.
            File.WriteAllLines(Path.Combine(_logs, datei),
                zeilen.Select(z => string.Format(z, _jetzt.ToString(f), _letzteWoche.ToString(f), _alt.ToString(f))));
        }

        /// <summary>Legt das Plugin wie der Host an; gibt die dabei gezeigten Meldungen zurück.</summary>
        private System.Collections.Generic.List<string> Oeffnen()
        {
            // Only the plugin's own assembly is cataloged, and the export is picked by its Type
            // metadata.
            var container = new CompositionContainer(new AssemblyCatalog(typeof(SDNLogViewer).Assembly));
            _plugin = container.GetExports<IEnterpriseManagerPlugin, System.Collections.Generic.IDictionary<string, object>>()
                .Single(e => (string)e.Metadata["Type"] == "SDNLogViewer").Value;
            // Both creation steps run inside Beantworten, so any message they show is answered OK
            // and returned.
            return Dialoge.Beantworten(() =>
            {
                _control = (PluginUserControl)_plugin.CreateUserControl();
                _plugin.Initialize();
            }, f => DialogResult.OK);
        }

        private SDNLogsBO Bo { get { return Dialoge.Feld<SDNLogsBO>(_control, "_bo"); } }

        /// <summary>
        /// This tells whether the toolbar's date filter item is enabled.
        /// </summary>
        private bool FilterAktiv { get { return Dialoge.Feld<DevExpress.XtraBars.BarEditItem>(_control, "barEditItemDateFilter").Enabled; } }

        /// <summary>Wählt den Eintrag in der Filter-Auswahl der Leiste: Liste öffnen, Eintrag, Liste schließen.</summary>
        private System.Collections.Generic.List<string> Filtern(int index, params Func<Form, DialogResult>[] antworten)
        {
            // Single fails unless the control contains exactly one ComboBox.
            var auswahl = Dorrinex.Tests.P004.Ui.Alle<ComboBox>(_control).Single();
            var gesehen = Dialoge.Beantworten(() =>
            {
                auswahl.DroppedDown = true;
                auswahl.SelectedIndex = index;
                auswahl.DroppedDown = false;
            }, antworten);
            // The combo index must equal the numeric value of the business object's filter, so the
            // list order matches the enum.
            Assert.Equal((int)Bo.Filter, auswahl.SelectedIndex);
            return gesehen;
        }

        [Fact]
        public void Oeffnen_zeigt_jede_Datei_im_eigenen_Reiter_neueste_zuerst()
        {
            Assert.Empty(Oeffnen());
            Assert.True(FilterAktiv);
            var grid = Dialoge.Feld<GridControl>(_control, "gridControlCatalina");
            var view = (GridView)grid.MainView;
            // The catalina log yields four rows, with row 0 holding now and row 1 the previous
            // week, so the newest entry comes first.
            Assert.Equal(4, view.RowCount);
            Assert.Equal(_jetzt, ((TomcatLevelLogEntry)view.GetRow(0)).Date);
            Assert.Equal(_letzteWoche, ((TomcatLevelLogEntry)view.GetRow(1)).Date);
            foreach (var name in new[] { "gridControlTomcatManager", "gridControlHostManager", "gridControlLocalhost",
                "gridControlLocalhostAccess", "gridControlImplementationLocalSdn", "gridControlSdnLog", "gridControlPostgre" })
                Assert.Equal(1, ((GridView)Dialoge.Feld<GridControl>(_control, name).MainView).RowCount);
            // The entry text holds only the message, without host, level, class or line number.
            Assert.Equal("Server gestartet", Bo.SdnLogEntries[0].Text);
            // leere Protokolle räumt das Einlesen weg
            Assert.False(File.Exists(Path.Combine(_logs, "sdn_leer.log")));
        }

        [Fact]
        public void Filter_zeigt_den_gewaehlten_Zeitraum()
        {
            Oeffnen();
            var anzahl = new Func<int>(() => ((GridView)Dialoge.Feld<GridControl>(_control, "gridControlCatalina").MainView).RowCount);
            // Indexes 1 and 2 keep only the current entry, index 3 adds the previous week's entry,
            // and index 0 shows all four.
            Filtern(1);
            Assert.Equal(1, anzahl());
            Filtern(2);
            Assert.Equal(1, anzahl());
            Filtern(3);
            Assert.Equal(2, anzahl());
            Filtern(0);
            Assert.Equal(4, anzahl());

            // Zeitraum: abgebrochen bleibt der bisherige Filter
            Assert.StartsWith("Zeitraum", Assert.Single(Filtern(4, f => DialogResult.Cancel)));
            // Cancelling the date range dialog leaves the filter at NoFilter with all four rows.
            Assert.Equal(SDNLogsBO.DateFilter.NoFilter, Bo.Filter);
            Assert.Equal(4, anzahl());

            // Start nach Ende wird abgelehnt, dann ein Tag um den alten Eintrag
            var gesehen = Filtern(4, f => Zeitraum(f, _alt.AddDays(1), _alt), f => DialogResult.OK,
                f => Zeitraum(f, _alt.AddDays(-1), _alt.AddDays(1)));
            // The first answer enters a start after the end; the second form is the error message,
            // confirmed with OK; the third answer enters a two-day window around the old entry.
            Assert.StartsWith("Falsche Eingabe", gesehen[1]);
            Assert.Equal(SDNLogsBO.DateFilter.ChooseDate, Bo.Filter);
            // Only the 30-day-old entry lies in that window.
            Assert.Equal(1, anzahl());
            Assert.Equal(_alt, ((TomcatLevelLogEntry)((GridView)Dialoge.Feld<GridControl>(_control, "gridControlCatalina").MainView).GetRow(0)).Date);
        }

        /// <summary>Trägt im Zeitraum-Dialog Start und Ende ein und drückt OK.</summary>
        private static DialogResult Zeitraum(Form dialog, DateTime start, DateTime ende)
        {
            Dialoge.Feld<DateEdit>(dialog, "dateEditStart").DateTime = start;
            Dialoge.Feld<TimeEdit>(dialog, "timeEditStart").Time = start;
            Dialoge.Feld<DateEdit>(dialog, "dateEditEnd").DateTime = ende;
            Dialoge.Feld<TimeEdit>(dialog, "timeEditEnd").Time = ende;
            var ok = Dialoge.Feld<SimpleButton>(dialog, "simpleButtonOk");
            // BeginInvoke makes the OK click run after the timer handler returns, inside the
            // dialog's own message loop. Returning None keeps Beantworten from closing the dialog,
            // so the dialog can validate the input and show its message.
            dialog.BeginInvoke(new Action(ok.PerformClick));
            return DialogResult.None;
        }

        [Fact]
        public void Aktualisieren_liest_den_Ordner_neu()
        {
            Oeffnen();
            Filtern(2);
            // A second line stamped with now is added to sdn.log after a filter has been chosen.
            File.AppendAllText(Path.Combine(_logs, "sdn.log"), "[" + _jetzt.ToString("yyyy-MM-dd HH:mm:ss") + "] [sdn-server01] WARN de.dorrinex.sdn.Sync 7 Neu\n");
            // The refresh handler is called directly, with null as sender and event arguments.
            Dialoge.Rufe(_control, "barLargeButtonItemRefresh_ItemClick", null, null);
            // Refresh rereads the folder, giving two entries, and resets the filter to NoFilter,
            // shown as "Alles".
            Assert.Equal(2, Bo.SdnLogEntries.Count);
            Assert.Equal(SDNLogsBO.DateFilter.NoFilter, Bo.Filter);
            Assert.Equal("Alles", Dialoge.Feld<DevExpress.XtraBars.BarEditItem>(_control, "barEditItemDateFilter").EditValue);
        }

        [Fact]
        public void StrgC_kopiert_die_Zelle()
        {
            Oeffnen();
            var grid = Dialoge.Feld<GridControl>(_control, "gridControlSdnLog");
            ((GridView)grid.MainView).FocusedRowHandle = 0;
            // The private key handler receives the grid as sender and Ctrl+C as the key.
            Dialoge.Rufe(_control, "gridControl_KeyDown", grid, new KeyEventArgs(Keys.Control | Keys.C));
            // The clipboard must hold the display text of the focused cell in row 0, and it must
            // not be empty.
            Assert.Equal(((GridView)grid.MainView).GetFocusedDisplayText(), Clipboard.GetText());
            Assert.NotEqual("", Clipboard.GetText());
        }

        [Fact]
        public void Ohne_Konfiguration_oder_Ordner_Meldung_und_kein_Filter()
        {
            // Without sdn.conf, opening shows exactly one message and leaves the filter disabled.
            File.Delete(Path.Combine(_inst, "sdn", "sdn.conf"));
            var gesehen = Oeffnen();
            Assert.StartsWith("Protokolle nicht gefunden: Die Protokolle konnten nicht gelesen werden", Assert.Single(gesehen));
            Assert.False(FilterAktiv);
            // The control is destroyed before the second open, because Oeffnen creates a new one.
            _plugin.TryDestroyUserControl();

            // The configuration now points at a folder that does not exist, which yields a
            // different single message.
            File.WriteAllText(Path.Combine(_inst, "sdn", "sdn.conf"), "sdnlogdir=" + Path.Combine(_inst, "fehlt"));
            Assert.Contains("existiert nicht", Assert.Single(Oeffnen()));
            Assert.False(FilterAktiv);
        }

        [Fact]
        public void Parser_lesen_ihr_Zeilenformat()
        {
            // The full main-log format splits into date, host, level, the class plus line number,
            // and the text.
            var main = new MainSdnLogEntry("[2024-05-03 14:22:01] [sdn-server01] INFO de.dorrinex.sdn.server.Main 123 Server gestartet");
            Assert.Equal(new DateTime(2024, 5, 3, 14, 22, 1), main.Date);
            Assert.Equal(new[] { "sdn-server01", "INFO", "de.dorrinex.sdn.server.Main 123", "Server gestartet" },
                new[] { main.Host, main.Level, main.PathLine, main.Text });
            // ohne Zeilennummer: früher minutenlanges Zurückverfolgen der Regex
            var uhr = Stopwatch.StartNew();
            // Without a line number, parsing must finish within one second and puts everything
            // after the date into Text.
            var ohneNummer = new MainSdnLogEntry("[2024-05-03 14:22:01] [sdn-server01] INFO de.dorrinex.sdn.server.Main");
            Assert.True(uhr.ElapsedMilliseconds < 1000);
            Assert.Equal("[sdn-server01] INFO de.dorrinex.sdn.server.Main", ohneNummer.Text);

            // A time-zone suffix after the time is accepted, and the bracketed level maps to
            // Severe.
            var tomcat = new TomcatLevelLogEntry("[2024-05-03 14:22:02 MESZ] [SEVERE] Schwerer Fehler");
            Assert.Equal(TomcatLevelLogEntry.LoggingLevel.Severe, tomcat.Level);
            Assert.Equal("Schwerer Fehler", tomcat.Text);
            // A bracketed word that is not a known level gives LoggingLevel.None.
            Assert.Equal(TomcatLevelLogEntry.LoggingLevel.None, new TomcatLevelLogEntry("[2024-05-03 14:22:02] [main] Start").Level);

            // A "-" byte count parses as 0L, and the status parses as the integer 200.
            var access = new AccessLogEntry("[2024-05-03 14:22:01 CEST] [127.0.0.1] \"GET /sdn/index.html HTTP/1.1\" 200 -");
            Assert.Equal(new object[] { "127.0.0.1", "GET /sdn/index.html HTTP/1.1", 200, 0L },
                new object[] { access.Host, access.Text, access.StatusCodeResponse, access.BytesSent });

            // With nothing between the two spaces before PID, the remote host is an empty string
            // and the PID is parsed as 4712.
            var postgre = new PostgreLogEntry("[2024-05-03 14:22:01 CEST] [sdn@sdn  PID=4712]FEHLER:  Relation existiert nicht");
            Assert.Equal(new object[] { "sdn@sdn", "", 4712, PostgreLogEntry.EntrySeverity.Fehler, "Relation existiert nicht" },
                new object[] { postgre.User, postgre.RemoteHostName, postgre.PId, postgre.Severity, postgre.Text });

            // Winterzeit: CET/MEZ liegen eine Stunde vor UTC
            Assert.Equal(new DateTimeOffset(2024, 1, 3, 14, 22, 1, TimeSpan.FromHours(1)).LocalDateTime, new SdnLogEntry("[2024-01-03 14:22:01 MEZ] Start").Date);
            // Without a zone suffix, the date is taken as written.
            var sdn = new SdnLogEntry("[2024-05-03 14:22:01] Dienst wird installiert");
            Assert.Equal(new DateTime(2024, 5, 3, 14, 22, 1), sdn.Date);
            Assert.Equal("Dienst wird installiert", sdn.Text);
        }
    }
}
