/*
 * Drives the Enterprise Manager host in-process through its WinForms main window, dialogs and log
 * viewer. The constructor builds a throwaway installation with a db.cfg describing one database,
 * redirects Application.SettingsDirectory into the same temp folder and restarts the Application
 * singleton; Dispose restarts again and deletes the folder. Tests reach private controls and
 * handlers by reflection (Feld, Rufe) and answer modal dialogs and message boxes with WinForms
 * timers (Bei, MeldungenBestaetigen) that tick inside the modal loop, so the timers are armed
 * before the call that opens the dialog. Several tests end with Application.Restart to prove that
 * changes were persisted.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Dorrinex.EnterpriseManager.Foundation.Framework;
using Dorrinex.EnterpriseManager.Foundation.LogManager;
using Dorrinex.EnterpriseManager.Foundation.Plugin;
using Dorrinex.EnterpriseManager.Foundation.UI;
using Dorrinex.EnterpriseManager.Host;
using Xunit;
using Application = Dorrinex.EnterpriseManager.Foundation.Framework.Application;

namespace Dorrinex.Tests.Host
{
    /// <summary>
    /// Die Aufgaben des Enterprise Managers, gestartet wie im Programm: Hauptfenster, Menü, Dialoge.
    /// Modale Dialoge werden über einen Timer in ihrer eigenen Nachrichtenschleife bedient. Die globalen
    /// Einstellungen und die Test-E-Mail prüft tests/008.
    /// </summary>
    [Collection("Foundation")]
    public class HostTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per test instance. xUnit builds a new instance for every test, so tests
        /// never share an installation, settings or logs.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "emhost-" + Guid.NewGuid().ToString("N"));
        private readonly string _inst;

        public HostTests()
        {
            _inst = Path.Combine(_dir, "inst");
            Directory.CreateDirectory(Path.Combine(_inst, "working"));
            // An INI-style db.cfg with one [KANZLEI] section; the start test expects exactly one
            // database named Kanzlei from it.
            File.WriteAllText(Path.Combine(_inst, "db.cfg"), "[KANZLEI]\r\nName=Kanzlei\r\nServer=127.0.0.1\r\nServerPfad=" + Path.Combine(_dir, "daten") + "\r\n");
            // Set before Restart, so that the restarted Application works with the per-test
            // settings folder.
            Application.SettingsDirectory = Path.Combine(_dir, "settings");
            Application.Restart();
            Dorrinex.Tests.P008.FoundationTestSupport.PostToThisThread();
        }

        public void Dispose()
        {
            Application.Restart();
            // The recursive delete removes the installation, settings and log folders the test
            // created.
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void Start_NeueInstallationAnlegenUndWaehlen_PluginsOeffnenUndVerlassen()
        {
            using (HauptFenster fenster = new HauptFenster(AppDomain.CurrentDomain.BaseDirectory))
            {
                // Armed before Show, so the installation search dialog is answered from within its
                // modal loop. Inside it, the path dialog's timer is armed first, because
                // simpleButtonNew_Click opens that dialog modally and returns only after
                // NeueInstallation has confirmed it.
                Bei<ConfigurationSuchen>(suchen =>
                {
                    Bei<DorrinexInstallationPfad>(pfad => NeueInstallation(pfad, "Kanzlei", _inst));
                    Rufe(suchen, "simpleButtonNew_Click");
                    suchen.SaveAndClose();
                });
                fenster.Show();
                // DoEvents lets pending timer ticks and the window's startup work run before the
                // asserts.
                System.Windows.Forms.Application.DoEvents();

                Assert.Equal("Kanzlei", Application.Instance.CurrentConfiguration.Bezeichnung);
                Assert.Equal("Kanzlei", Application.Instance.CurrentConfiguration.DatenbankInfos.Single().Name);
                TreeView baum = Feld<TreeView>(fenster, "_treeViewPlugins");
                // Each plugin must sit in the tree at the path given by PluginName split at
                // backslashes, with the plugin itself as node Tag. For example,
                // @"DORRINEX-Installation\Dokumente verschlüsseln" is the child "Dokumente
                // verschlüsseln" of the top node "DORRINEX-Installation".
                foreach (var plugin in fenster.Plugins)
                {
                    Assert.Same(plugin, Knoten(baum.Nodes, HauptFenster.PluginName(plugin).Split('\\')).Tag);
                }
                var verschluesseln = fenster.Plugins.FirstOrDefault(p => HauptFenster.PluginName(p) == @"DORRINEX-Installation\Dokumente verschlüsseln");
                // This plugin may be missing from the loaded set; then showing and leaving it is
                // skipped.
                if (verschluesseln != null)
                {
                    // Any message box raised while the plugin opens is answered with OK.
                    using (MeldungenBestaetigen(DialogResult.OK))
                    {
                        Assert.True(fenster.ZeigePlugin(verschluesseln));
                    }
                    // Showing a plugin puts exactly one page into the panel, and leaving removes
                    // it again.
                    Assert.Single(Feld<Panel>(fenster, "_panelPlugin").Controls.Cast<Control>());
                    Assert.True(fenster.VerlassePlugin());
                    Assert.Empty(Feld<Panel>(fenster, "_panelPlugin").Controls.Cast<Control>());
                }
                fenster.Close();
            }
            // After a restart the chosen installation is still current, so the choice was written
            // to the settings folder.
            Application.Restart();
            Assert.Equal("Kanzlei", Application.Instance.CurrentConfiguration.Bezeichnung);
        }

        [Fact]
        public void PluginWechsel_NachDerSpeichernFrageOeffnetDerKlickDasGewaehltePlugin()
        {
            const string katalog = "Master/StandardProfiles/__DORRINEX__/0/0/SDN_RConnectExport";
            string repo = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the build output to the folder holding Dorrinex.sln, to copy the
            // example ExportTasks.xml from the repository. Trimming the trailing '/' makes the
            // first GetDirectoryName step go up one level instead of only dropping the slash.
            while (!File.Exists(Path.Combine(repo, "Dorrinex.sln")))
            {
                repo = Path.GetDirectoryName(repo.TrimEnd('/'));
            }
            Directory.CreateDirectory(Path.Combine(_inst, katalog));
            Directory.CreateDirectory(Path.Combine(_inst, "config"));
            File.Copy(Path.Combine(repo, "examples/Installation", katalog, "ExportTasks.xml"), Path.Combine(_inst, katalog, "ExportTasks.xml"));
            File.WriteAllText(Path.Combine(_inst, "lizenz.ini"), "[LICENSE]\nKundenNr=12345\n");
            Application.Instance.CurrentConfiguration = new Configuration("Kanzlei", _inst, "");
            using (HauptFenster fenster = new HauptFenster(AppDomain.CurrentDomain.BaseDirectory))
            {
                fenster.Show();
                TreeView baum = Feld<TreeView>(fenster, "_treeViewPlugins");
                TreeNode cockpit = Knoten(baum.Nodes, new[] { "DORRINEX-Installation", "Kanzlei Cockpit" });
                TreeNode protokolle = cockpit.NextNode;
                // The click is sent as mouse messages, so the tree raises the same events it
                // raises for a user.
                Klicke(baum, cockpit);
                Control seite = Feld<Panel>(fenster, "_panelPlugin").Controls[0];
                // Bearbeiten switches the page into editing, and the changed log path gives it an
                // unsaved change, so leaving the page asks whether to save.
                Dorrinex.Tests.P004.Ui.Alle<ToolStrip>(seite).SelectMany(t => t.Items.Cast<ToolStripItem>()).First(i => i.Text == "Bearbeiten").PerformClick();
                Feld<ButtonEdit>(seite, "buttonEditLogs").Text = Path.Combine(_dir, "logs");
                // Abbrechen behält die Seite mit ihren Änderungen, Nein öffnet das geklickte Plugin.
                foreach (DialogResult antwort in new[] { DialogResult.Cancel, DialogResult.No })
                {
                    using (MeldungenBestaetigen(antwort))
                    {
                        Klicke(baum, protokolle);
                    }
                    System.Windows.Forms.Application.DoEvents();
                    // Cancel keeps the cockpit selected and active; No moves both the selection
                    // and the active plugin to the clicked Protokolle node.
                    TreeNode gewaehlt = antwort == DialogResult.No ? protokolle : cockpit;
                    Assert.Same(gewaehlt, baum.SelectedNode);
                    Assert.Same(gewaehlt.Tag, fenster.AktivesPlugin);
                }
                // After both rounds the panel still holds a single page, so no earlier page is
                // left behind.
                Assert.Single(Feld<Panel>(fenster, "_panelPlugin").Controls.Cast<Control>());
            }
        }

        [Fact]
        public void StartErweitert_GlobaleEinstellungenZeigenDenEMailVersand()
        {
            Application.Instance.CurrentConfiguration = new Configuration("Kanzlei", _inst, "");
            bool mailSichtbar = false;
            // The main window that Program.Main shows is handled by a timer armed beforehand. It
            // opens the global settings from the menu, where an inner timer records whether the
            // mail group is visible, and then closes the window.
            Bei<HauptFenster>(fenster =>
            {
                Bei<GlobalConfigEigenschaften>(dialog => { mailSichtbar = Feld<GroupBox>(dialog, "groupBoxMail").Visible; dialog.Close(); });
                Menue(fenster, "Globale Einstellungen...");
                fenster.Close();
            });
            // Main is private and static, so it is reached by reflection; "erweitert" is the
            // argument for the extended start.
            typeof(HauptFenster).Assembly.GetType("Dorrinex.EnterpriseManager.Host.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { "erweitert" } });
            Assert.True(mailSichtbar);
        }

        [Fact]
        public void NeueInstallation_StandardKonfigurationWirdAbgelehnt()
        {
            // The path dialog is built on its own with a log folder. The name
            // Standard-Konfiguration must keep it from closing with OK and must set an error text
            // on the name field.
            using (DorrinexInstallationPfad pfad = new DorrinexInstallationPfad(Path.Combine(_dir, "logs")))
            {
                NeueInstallation(pfad, "Standard-Konfiguration", _inst);
                Assert.NotEqual(DialogResult.OK, pfad.DialogResult);
                Assert.NotEmpty(Feld<TextEdit>(pfad, "textEditBezeichnung").ErrorText);
            }
        }

        [Fact]
        public void Installationseigenschaften_ProtokollordnerUndDbCfgWerdenGespeichert()
        {
            // An installation without db.cfg; in this case the properties dialog must let a db.cfg
            // path be chosen.
            string ohneDbCfg = Path.Combine(_dir, "inst2");
            Directory.CreateDirectory(ohneDbCfg);
            Application.Instance.CurrentConfiguration = new Configuration("Kanzlei", ohneDbCfg, "");
            string cfg = Path.Combine(_dir, "eigene.cfg");
            // Its section has no Name= entry, so after the restart the database is named after the
            // section header, ARCHIV.
            File.WriteAllText(cfg, "[ARCHIV]\r\nServerPfad=" + Path.Combine(_dir, "archiv") + "\r\n");
            using (HauptFenster fenster = new HauptFenster(_dir))
            {
                Bei<ConfigurationEigenschaften>(dialog =>
                {
                    Feld<ButtonEdit>(dialog, "buttonEditLogFilePath").Text = Path.Combine(_dir, "logs");
                    Rufe(dialog, "simpleButtonSaveLogPath_Click");
                    Assert.True(Feld<ButtonEdit>(dialog, "buttonEditDbCfg").Enabled);
                    Feld<ButtonEdit>(dialog, "buttonEditDbCfg").Text = cfg;
                    Rufe(dialog, "simpleButtonSaveDbCfg_Click");
                    dialog.Close();
                });
                Menue(fenster, "Eigenschaften der Installation...");
                // Reopening the dialog shows that the grid is bound to the very objects in
                // CurrentConfiguration.DatenbankInfos.
                object zeile = null;
                Bei<ConfigurationEigenschaften>(dialog => { zeile = ((GridView)Feld<DevExpress.XtraGrid.GridControl>(dialog, "gridControlDatenbanken").MainView).GetRow(0); dialog.Close(); });
                Menue(fenster, "Eigenschaften der Installation...");
                Assert.Same(Application.Instance.CurrentConfiguration.DatenbankInfos[0], zeile);
            }
            // Saving the log path appends a Protokolle subfolder, creates it and points the
            // provider's ResultLog directory at it. For example, <_dir>/logs becomes
            // <_dir>/logs/Protokolle.
            string logs = Path.Combine(_dir, "logs", "Protokolle");
            Assert.True(Directory.Exists(logs));
            Assert.Equal(logs, Application.Instance.LogfileProvider.LogfileDirectories[LogfileContentType.ResultLog]);
            Application.Restart();
            Configuration configuration = Application.Instance.CurrentConfiguration;
            Assert.Equal(logs, configuration.LogFilePfad);
            Assert.Equal(cfg, configuration.DbCfgPfad);
            Assert.Equal("ARCHIV", configuration.DatenbankInfos.Single().Name);
        }

        /// <summary>Die Installation mit dem Protokollordner von Datenumzug, dessen letzter Lauf eine Meldung hat.</summary>
        private string DatenumzugProtokolle(string meldung)
        {
            string logs = Path.Combine(_dir, "logs");
            Application.Instance.CurrentConfiguration = new Configuration("Kanzlei", _inst, logs);
            string ordner = Path.Combine(logs, "Datenumzug");
            Directory.CreateDirectory(ordner);
            // One run header and one entry; the message becomes the entry text the tests wait for
            // in the memo.
            File.WriteAllText(Path.Combine(ordner, "Datenumzug-Aktuell.log"), "[Start: Sicherung 2024-05-06 14:00:00]\r\n2024-05-06 14:00:05=" + meldung + "\r\n");
            return ordner;
        }

        [Fact]
        public void Protokolle_AnzeigenLeerenLoeschenUndHistorieDrucken()
        {
            string ordner = DatenumzugProtokolle("FO-DB: Kopieren ERFOLGREICH");
            using (LogfilesForm form = new LogfilesForm())
            {
                form.Show();
                System.Windows.Forms.Application.DoEvents();
                TreeItemNodeLogfile plugin = form.Logfiles.TreeItemLogfiles.Single();
                Assert.Equal("Datenumzug", plugin.Name);

                var tree = Feld<DevExpress.XtraTreeList.TreeList>(form.Logfiles, "treeListLogfiles");
                // The first child node is the current log. Its content reaches the memo
                // asynchronously, so Warte pumps messages until it appears.
                tree.SetFocusedNode(tree.Nodes[0].Nodes[0]);
                MemoEdit memo = Feld<MemoEdit>(form.Logfiles, "memoEditContent");
                Warte(() => memo.Text.Contains("Kopieren ERFOLGREICH"));
                // Clearing empties the file but keeps it; deleting after the Yes confirmation
                // removes both the file and its node.
                Rufe(form.Logfiles, "barButtonItemClear_ItemClick", null, null);
                Assert.Equal("", File.ReadAllText(plugin.Children[0].Path));
                using (MeldungenBestaetigen(DialogResult.Yes))
                {
                    Rufe(form.Logfiles, "barButtonItemLoeschen_ItemClick", null, null);
                }
                Assert.False(File.Exists(plugin.Children[0].Path));
                Assert.Equal(0, tree.Nodes[0].Nodes.Count);

                // Focusing the plugin node shows the history control in the right split panel.
                // Printing opens a modal preview, which the Modal predicate picks out from the
                // other open forms.
                tree.SetFocusedNode(tree.Nodes[0]);
                var historie = Warte(() => Feld<DevExpress.XtraEditors.SplitContainerControl>(form.Logfiles, "splitContainerControl1").Panel2.Controls.OfType<HistoryLogFilesUserControl>().FirstOrDefault());
                string titel = null;
                Bei<Form>(vorschau => { titel = vorschau.Text; vorschau.Close(); }, f => f.Modal);
                Rufe(historie, "barButtonItemPrint_ItemClick", null, null);
                Assert.Equal("Protokoll Datenumzug - aktuell", titel);
            }
        }

        [Fact]
        public void Protokolle_AktualisierenLiestDieGewaehlteDateiNeu()
        {
            string datei = Path.Combine(DatenumzugProtokolle("Erster Lauf"), "Datenumzug-Aktuell.log");
            using (LogfilesForm form = new LogfilesForm())
            {
                form.Show();
                System.Windows.Forms.Application.DoEvents();
                var tree = Feld<DevExpress.XtraTreeList.TreeList>(form.Logfiles, "treeListLogfiles");
                tree.SetFocusedNode(tree.Nodes[0].Nodes[0]);
                MemoEdit memo = Feld<MemoEdit>(form.Logfiles, "memoEditContent");
                Warte(() => memo.Text.Contains("Erster Lauf"));
                // The file grows after the first read, and only the Aktualisieren button may bring
                // the new line into the memo.
                File.AppendAllText(datei, "2024-05-06 14:10:00=Zweiter Lauf\r\n");
                Dorrinex.Tests.P004.Ui.Alle<ToolStrip>(form.Logfiles).SelectMany(t => t.Items.Cast<ToolStripItem>()).Single(i => i.Text == "Aktualisieren").PerformClick();
                Warte(() => memo.Text.Contains("Zweiter Lauf"));
            }
        }

        [Fact]
        public void Protokolle_AktualisierenFindetNeueProtokolleAuchInLeeremBaum()
        {
            string logs = Path.Combine(_dir, "logs");
            Application.Instance.CurrentConfiguration = new Configuration("Kanzlei", _inst, logs);
            using (LogfilesForm form = new LogfilesForm())
            {
                form.Show();
                System.Windows.Forms.Application.DoEvents();
                // No plugin folder exists yet. Its log file appears only after the form has
                // loaded, and the refresh must add a node to the empty tree.
                Assert.Empty(form.Logfiles.TreeItemLogfiles);
                string datei = Path.Combine(logs, "Datenumzug", "Datenumzug-Aktuell.log");
                Directory.CreateDirectory(Path.GetDirectoryName(datei));
                File.WriteAllText(datei, "[Start: Sicherung 2024-05-06 14:00:00]\r\n2024-05-06 14:00:05=Erster Lauf\r\n");
                Dorrinex.Tests.P004.Ui.Alle<ToolStrip>(form.Logfiles).SelectMany(t => t.Items.Cast<ToolStripItem>()).Single(i => i.Text == "Aktualisieren").PerformClick();
                Assert.Equal("Datenumzug", form.Logfiles.TreeItemLogfiles.Single().Name);
                Assert.Equal(1, Feld<DevExpress.XtraTreeList.TreeList>(form.Logfiles, "treeListLogfiles").Nodes.Count);
            }
        }

        [Fact]
        public void Protokolle_PfeiltasteWaehrendEinLesenLaeuftZeigtDieNaechsteDatei()
        {
            string ordner = DatenumzugProtokolle("Zweiter Lauf");
            // A second file gives the plugin node two children: the current log first and the
            // history second, as the focus assert expects.
            File.WriteAllText(Path.Combine(ordner, "Datenumzug-Historie.log"), "[Start: Sicherung 2024-05-05 14:00:00]\r\n2024-05-05 14:00:05=Erster Lauf\r\n");
            using (LogfilesForm form = new LogfilesForm())
            {
                form.Show();
                System.Windows.Forms.Application.DoEvents();
                var tree = Feld<DevExpress.XtraTreeList.TreeList>(form.Logfiles, "treeListLogfiles");
                tree.SetFocusedNode(tree.Nodes[0].Nodes[0]);
                MemoEdit memo = Feld<MemoEdit>(form.Logfiles, "memoEditContent");
                Warte(() => memo.Text.Contains("Zweiter Lauf"));
                // Pfeil nach unten: das Loslassen der Taste kommt, während die Historie noch gelesen wird.
                TreeView baum = tree.Controls.OfType<TreeView>().Single();
                MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
                // Key messages go straight to the TreeView inside the tree list through
                // Control.WndProc, so no keyboard focus is needed. The release follows at once,
                // while the history is still being read.
                wndProc.Invoke(baum, new object[] { Message.Create(baum.Handle, 0x100, (IntPtr)Keys.Down, IntPtr.Zero) });
                wndProc.Invoke(baum, new object[] { Message.Create(baum.Handle, 0x101, (IntPtr)Keys.Down, IntPtr.Zero) });
                // The down key moved focus to the second child, and the memo must end up showing
                // the history's "Erster Lauf".
                Assert.Same(tree.Nodes[0].Nodes[1], tree.FocusedNode);
                Warte(() => memo.Text.Contains("Erster Lauf"));
            }
        }

        [Fact]
        public void Protokolle_AktuellGewaehltWaehrendDieHistorieGelesenWirdZeigtAktuell()
        {
            string ordner = DatenumzugProtokolle("Letzter Lauf");
            // eine lange Historie: ein Jahr lang täglich ein Lauf mit vielen Einträgen
            var historie = new System.Text.StringBuilder();
            // From 2023-05-06 up to, but excluding, 2024-05-06 spans 366 days because of 29
            // February 2024; at 300 entries a day that is 109,800 entry lines. Entry times run
            // from 14:00:00 to 14:04:59; for example, i = 125 gives 14:02:05.
            for (DateTime tag = new DateTime(2023, 5, 6); tag < new DateTime(2024, 5, 6); tag = tag.AddDays(1))
            {
                historie.Append($"[Start: Sicherung {tag:yyyy-MM-dd} 14:00:00]\r\n");
                for (int i = 0; i < 300; i++)
                {
                    historie.Append($"{tag:yyyy-MM-dd} 14:{i / 60:00}:{i % 60:00}=Datei {i} kopiert\r\n");
                }
            }
            File.WriteAllText(Path.Combine(ordner, "Datenumzug-Historie.log"), historie.ToString());
            using (LogfilesForm form = new LogfilesForm())
            {
                // Beginn und Ende jedes Lesens der Historienansicht; ihr erstes Lesen beginnt, bevor sie den Handler
                // hat: -1 heißt, alles gelesen.
                int laeufe = 0;
                form.Logfiles.LogProgressChanged += (s, e) => laeufe += e.StartProgress ? 1 : -1;
                form.Show();
                var ansicht = Warte(() => Feld<DevExpress.XtraEditors.SplitContainerControl>(form.Logfiles, "splitContainerControl1").Panel2.Controls.OfType<HistoryLogFilesUserControl>().FirstOrDefault());
                GridView abschnitte = Feld<GridView>(ansicht, "gridViewSections");
                Warte(() => laeufe == -1);
                // The view first shows the current log, which has a single section.
                Assert.Equal(1, abschnitte.RowCount);
                var knoepfe = Dorrinex.Tests.P004.Ui.Alle<ToolStrip>(ansicht).SelectMany(t => t.Items.Cast<ToolStripItem>()).ToList();
                knoepfe.Single(i => i.Text == "Historie").PerformClick();
                // Aktuell is clicked while the long history is still being read; the view must end
                // with the current section and not with the history.
                knoepfe.Single(i => i.Text == "Aktuell").PerformClick();
                // Historie and Aktuell each add one start and one end, which brings the count back
                // to -1 once both reads are done.
                Warte(() => laeufe == -1);
                Assert.Equal(1, abschnitte.RowCount);
                Assert.Equal("Letzter Lauf", ((Dorrinex.EnterpriseManager.Foundation.LogManager.LogSection)abschnitte.GetRow(0)).Entries.Single().Text);
            }
        }

        [Fact]
        public void ServerUndDatenbanken_EigeneEintraegeAnlegenBearbeitenLoeschen()
        {
            Application.Instance.CurrentConfiguration = new Configuration("Kanzlei", _inst, "");
            using (HauptFenster fenster = new HauptFenster(_dir))
            {
                // The database dialog lists the db.cfg entry first. Eintragen fills the add form's
                // text fields in order, and the edit step shows that the first field holds the
                // custom name. The new row is focused afterwards.
                Bei<Datenbankauswahl>(dialog =>
                {
                    Assert.Equal("Kanzlei", ((DatenbankInfo)Feld<GridView>(dialog, "_currentView").GetRow(0)).Name);
                    Bei<AddDatabaseForm>(neu => Eintragen(neu, "Archiv", "archiv", "", "", "", Path.Combine(_dir, "archiv")));
                    Rufe(dialog, "simpleButtonCustomDb_Click");
                    GridView view = Feld<GridView>(dialog, "_currentView");
                    DatenbankInfo archiv = (DatenbankInfo)view.GetFocusedRow();
                    Assert.Equal("archiv", archiv.Name);
                    Bei<AddDatabaseForm>(bearbeiten => Eintragen(bearbeiten, "Archiv alt"));
                    Rufe(dialog, "simpleButtonEditCustom_Click");
                    Assert.Equal("Archiv alt", archiv.CustomName);
                    dialog.Close();
                });
                Menue(fenster, "Datenbanken...");

                Bei<ServerAuswahl>(dialog =>
                {
                    // Adding a server stores it in GlobalConfig; deleting it asks for
                    // confirmation, which is answered with Yes.
                    Bei<AddServerForm>(neu => Eintragen(neu, "Zweigstelle", "srv02", "127.0.0.1"));
                    Rufe(dialog, "simpleButtonCustomServer_Click");
                    Assert.Equal("srv02", Application.Instance.GlobalConfig.ServerInfos.Single().Name);
                    using (MeldungenBestaetigen(DialogResult.Yes))
                    {
                        Rufe(dialog, "simpleButtonDeleteCustom_Click");
                    }
                    dialog.Close();
                });
                Menue(fenster, "Server...");
            }
            // After the restart only the added database, with its new custom name, is in
            // GlobalConfig, and the server list is empty again.
            Application.Restart();
            Assert.Equal("Archiv alt", Application.Instance.GlobalConfig.DatenbankInfos.Single().CustomName);
            Assert.Empty(Application.Instance.GlobalConfig.ServerInfos);
        }

        [Fact]
        public void Netzwerkpfad_FragtNachAnmeldung_AbbruchBlendetFortschrittAus()
        {
            Configuration netz = new Configuration("Netz", @"\\srv01\dorrinex", "");
            Application.Instance.Configurations.Add(netz);
            using (HauptFenster fenster = new HauptFenster(_dir))
            {
                string domain = null;
                Bei<ConfigurationSuchen>(suchen =>
                {
                    // The login timer is armed before SaveAndClose, so it is ready whenever the
                    // network path leads to the login form, and it cancels that form.
                    Bei<RemoteLoginForm>(login => { domain = Feld<TextEdit>(login, "textEditDomain").Text; login.DialogResult = DialogResult.Cancel; });
                    suchen.SaveAndClose();
                    suchen.DialogResult = DialogResult.Cancel;
                });
                fenster.InstallationWaehlen();
                // The login form prefills the domain with the server part of the UNC path. After
                // the cancel, no installation is current and the progress bar is hidden again.
                Assert.Equal("srv01", domain);
                Assert.Null(Application.Instance.CurrentConfiguration);
                Assert.False(Feld<ToolStripProgressBar>(fenster, "_progressBar").Available);
            }
        }

        // Hilfen ===================================================================================

        private static void NeueInstallation(DorrinexInstallationPfad pfad, string name, string installation)
        {
            // Fills the name and installation path of the path dialog and runs its OK handler as a
            // click would.
            Feld<TextEdit>(pfad, "textEditBezeichnung").Text = name;
            Feld<ButtonEdit>(pfad, "buttonEditDorrinexPfad").Text = installation;
            Rufe(pfad, "simpleButtonOK_Click");
        }

        /// <summary>Füllt die Felder des Dialogs der Reihe nach (ab dem ersten TextEdit) und bestätigt.</summary>
        private static void Eintragen(Form dialog, params string[] werte)
        {
            // Fields are matched by type only and filled in the order reflection returns them.
            // Fewer values leave the remaining fields untouched, and more values than TextEdit
            // fields throw ArgumentOutOfRangeException.
            var felder = dialog.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => f.FieldType == typeof(TextEdit)).ToList();
            for (int i = 0; i < werte.Length; i++)
            {
                ((TextEdit)felder[i].GetValue(dialog)).Text = werte[i];
            }
            Rufe(dialog, "simpleButtonOk_Click");
        }

        private static void Menue(HauptFenster fenster, string text)
        {
            // Searches only the items one level below the top menus. Single fails if the text is
            // missing or appears twice, and the cast fails if a top-level item is not a
            // ToolStripMenuItem.
            fenster.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>()).Single(m => m.Text == text).PerformClick();
        }

        /// <summary>Ein Mausklick (linke Taste drücken und loslassen) auf den Text des Knotens.</summary>
        private static void Klicke(TreeView baum, TreeNode node)
        {
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
            // lParam packs y into the high and x into the low 16 bits, 2 pixels inside the node
            // bounds. For example, Bounds X=19, Y=36 gives (38 << 16) | 21 = 2490389.
            IntPtr punkt = (IntPtr)((node.Bounds.Y + 2) << 16 | (node.Bounds.X + 2));
            // The press carries 1 in wParam for the held left button, and the release carries
            // zero. Both go straight to WndProc, so the tree needs no focus.
            wndProc.Invoke(baum, new object[] { Message.Create(baum.Handle, 0x201, (IntPtr)1, punkt) });
            wndProc.Invoke(baum, new object[] { Message.Create(baum.Handle, 0x202, IntPtr.Zero, punkt) });
        }

        private static TreeNode Knoten(TreeNodeCollection nodes, string[] pfad)
        {
            // Descends one level per path element. Single throws if no child or several children
            // carry the text, and an empty path fails at pfad[0].
            TreeNode node = nodes.Cast<TreeNode>().Single(n => n.Text == pfad[0]);
            return pfad.Length == 1 ? node : Knoten(node.Nodes, pfad.Skip(1).ToArray());
        }

        /// <summary>Führt die Aktion aus, sobald ein Fenster des Typs offen ist (auch in einer modalen Schleife).</summary>
        private static void Bei<T>(Action<T> aktion, Func<T, bool> passt = null) where T : Form
        {
            // A WinForms timer ticks on the UI thread, also inside the message loop of a modal
            // ShowDialog. This lets the action reach a dialog while the call that opened it is
            // still blocked.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // LastOrDefault picks the most recently opened visible match; the optional
                // predicate narrows the match further, for example to modal forms.
                T form = System.Windows.Forms.Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible && (passt == null || passt(f)));
                if (form != null)
                {
                    // The timer is disposed before the action runs, so the action fires once even
                    // if it opens another modal loop in which the timer would tick again.
                    timer.Dispose();
                    aktion(form);
                }
            };
            timer.Start();
        }

        /// <summary>Schließt jede Meldung (MessageBox) mit der Antwort, solange das Ergebnis nicht freigegeben ist.</summary>
        private static IDisposable MeldungenBestaetigen(DialogResult antwort)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Forms are found by type name. ToList takes a snapshot, because setting
                // DialogResult closes the modal box and changes OpenForms.
                foreach (Form meldung in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                {
                    meldung.DialogResult = antwort;
                }
            };
            timer.Start();
            // The timer keeps answering every 50 ms until the caller disposes it, so one using
            // block covers several boxes.
            return timer;
        }

        private static T Warte<T>(Func<T> wert)
        {
            DateTime ende = DateTime.Now.AddSeconds(10);
            T ergebnis = wert();
            // Null and false both count as not ready, so the same helper waits both for conditions
            // and for controls. DoEvents keeps the UI and its callbacks running while it polls
            // every 20 ms for at most 10 seconds.
            while ((ergebnis == null || Equals(ergebnis, false)) && DateTime.Now < ende)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(20);
                ergebnis = wert();
            }
            // A timeout fails the test here instead of returning an unusable value.
            Assert.True(ergebnis != null && !Equals(ergebnis, false));
            return ergebnis;
        }

        private static T Feld<T>(object o, string name)
        {
            // Only fields of the runtime type itself are searched, since private fields declared
            // in base classes are not returned. An unknown name ends in a NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        private static void Rufe(object o, string methode, params object[] args)
        {
            MethodInfo method = o.GetType().GetMethod(methode, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            // Without arguments a handler gets (null, EventArgs.Empty). The bar-item handlers are
            // passed (null, null) explicitly, since EventArgs.Empty fits only a second parameter
            // that accepts EventArgs.
            method.Invoke(o, args.Length > 0 ? args : new object[] { null, EventArgs.Empty });
        }
    }
}
