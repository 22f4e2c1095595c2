/*
 * Drives the Datenumzug plugin inside the HauptFenster host through its private button handlers,
 * checking copying, validation, folder selection, error reporting and stored settings. MigrationBO
 * and CustomFileMover are also tested directly. Each test gets a fresh source tree and an empty
 * target under a unique temporary root, with the Foundation application restarted on a settings
 * folder there. Open must come first; Click then invokes a handler, answers every modal dialog
 * that appears and pumps messages until the migration BackgroundWorker is done, returning the
 * dialog types it saw. Private fields and handlers are reached by reflection on their names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dorrinex.EnterpriseManager.Foundation.Framework;
using Dorrinex.EnterpriseManager.Host;
using Dorrinex.EnterpriseManager.Plugins.Datenumzug;
using Xunit;
using Application = System.Windows.Forms.Application;
using Foundation = Dorrinex.EnterpriseManager.Foundation.Framework;

namespace Dorrinex.Tests.P003
{
    /// <summary>
    /// Quelle: tomain.ini, daten\ (Pflicht), dokumente\, vorlagen\, db.cfg (gesperrt); Ziel leer. Das Plugin wird
    /// im Host geöffnet, die Schaltflächen über ihre Handler bedient.
    /// </summary>
    [Collection("Foundation")]
    public class DatenumzugTests : IDisposable
    {
        /// <summary>
        /// Unique root holding the source, target, settings and log folders; Dispose deletes it
        /// recursively.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "datenumzug-" + Guid.NewGuid().ToString("N"));
        private readonly string _source;
        private readonly string _target;
        /// <summary>
        /// Set by Open. Only when it is set does Dispose leave the plugin and dispose the window.
        /// </summary>
        private HauptFenster _host;

        public DatenumzugTests()
        {
            _source = Path.Combine(_root, "quelle");
            _target = Path.Combine(_root, "ziel");
            // The ini sets Daten relative to the source. Pruefen_MeldetPfadNebenDerQuelle rewrites
            // it with absolute paths.
            Write("tomain.ini", "[Version]\nStand=26.1.0\n[Pfade]\nDaten=daten\n");
            Write("db.cfg", "Server=localhost\n");
            Write(Path.Combine("daten", "a.dat"), "A");
            Write(Path.Combine("dokumente", "b.txt"), "B");
            // The folder is created with the casing "Vorlagen", and the tests look it up under
            // that name.
            Write(Path.Combine("Vorlagen", "C.txt"), "C");
            Directory.CreateDirectory(_target);
            // Settings are pointed at the temporary root before Restart, so settings stored by the
            // plugin belong to this test's folder.
            Foundation.Application.SettingsDirectory = Path.Combine(_root, "settings");
            Foundation.Application.Restart();
            Dorrinex.Tests.P008.FoundationTestSupport.PostToThisThread();
        }

        public void Dispose()
        {
            if (_host != null)
            {
                // The plugin is left before the window is disposed.
                _host.VerlassePlugin();
                _host.Dispose();
            }
            // Restarted again before the root, including its settings folder, is deleted.
            Foundation.Application.Restart();
            Directory.Delete(_root, true);
        }

        private void Write(string relativePath, string content)
        {
            string path = Path.Combine(_source, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
        }

        private PluginUserControl Open()
        {
            // With a WindowsFormsSynchronizationContext on the test thread, the BackgroundWorker
            // delivers its events to this thread, where Click and Until pump them.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // The log folder lies under the root. Starten_FehlerImLauf blocks it by placing a file
            // where the run's log subfolder would go.
            Foundation.Application.Instance.CurrentConfiguration = new Configuration("Ziel", _target, Path.Combine(_root, "log"));
            // The host is given the directory of the test assembly, taken from its CodeBase URI.
            _host = new HauptFenster(Path.GetDirectoryName(new Uri(typeof(DatenumzugTests).Assembly.CodeBase).LocalPath));
            _host.Show();
            // Single fails unless exactly one plugin has Type "Datenumzug", and ZeigePlugin must
            // report success.
            Assert.True(_host.ZeigePlugin(_host.Plugins.Single(p => (string)p.Metadata["Type"] == "Datenumzug")));
            // The search goes through all nested controls and expects exactly one control with
            // that name.
            return (PluginUserControl)_host.Controls.Find("PluginUserControl", true).Single();
        }

        private PluginUserControl Reopen()
        {
            // Returns the control found after leaving and showing the plugin again. Tests use it
            // to check what survives reopening.
            Assert.True(_host.VerlassePlugin());
            Assert.True(_host.ZeigePlugin(_host.Plugins.Single(p => (string)p.Metadata["Type"] == "Datenumzug")));
            return (PluginUserControl)_host.Controls.Find("PluginUserControl", true).Single();
        }

        private static T Get<T>(object control, string field)
        {
            // Only non-public instance fields of the runtime type are searched. A misspelled name
            // makes GetField return null, so the call throws.
            return (T)control.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
        }

        /// <summary>
        /// Ruft den Handler auf und pumpt, bis der Worker fertig ist; modale Dialoge werden mit OK geschlossen und
        /// ihre Typen zurückgegeben.
        /// </summary>
        private static List<string> Click(PluginUserControl control, string handler, Action whileRunning = null, Action<Form> answer = null)
        {
            // Type names of the dialogs answered, in the order they were seen.
            var shown = new List<string>();
            // HashSet.Add returns false for a form already answered, so each dialog is recorded
            // and answered once even if it is still open on the next tick.
            var handled = new HashSet<Form>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                // The WinForms timer ticks only while messages are pumped, and that includes a
                // modal dialog's own loop. This is how dialogs opened synchronously inside the
                // handler still get answered.
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && handled.Add(f)).ToList())
                    {
                        shown.Add(form.GetType().Name);
                        // BeginInvoke defers the answer until the form's message loop runs it. By
                        // default the answer is DialogResult OK, which closes a modal form.
                        form.BeginInvoke(new Action(() => (answer ?? (f => f.DialogResult = DialogResult.OK))(form)));
                    }
                };
                timer.Start();
                // Handlers are called with a null sender and null event arguments.
                control.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { null, null });
                // Runs after the handler returns, for example to cancel the worker the handler
                // started.
                whileRunning?.Invoke();
                var watch = Stopwatch.StartNew();
                BackgroundWorker worker;
                // The worker field is read afresh on each pass. A null field or an idle worker
                // ends the wait, which is capped at 30 seconds.
                while ((worker = Get<BackgroundWorker>(control, "_backgroundWorkerMigration")) != null && worker.IsBusy)
                {
                    Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30), "Zeitüberschreitung");
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                // One more pump delivers messages posted as the worker finished, such as its
                // completion event.
                Application.DoEvents();
            }
            return shown;
        }

        private void SetSource(PluginUserControl control, string path)
        {
            // Tests switch the source by changing this text. Setting it to the target clears _bo.
            Get<DevExpress.XtraEditors.ButtonEdit>(control, "buttonEditSourceRoot").Text = path;
        }

        private static string Label(PluginUserControl control, string name)
        {
            return Get<Control>(control, name).Text;
        }

        [Fact]
        public void Oeffnen_ZielIstAktuelleInstallation()
        {
            var control = Open();

            // The destination field shows the target of the configuration set in Open.
            Assert.Equal(_target, Get<DevExpress.XtraEditors.ButtonEdit>(control, "buttonEditDestination").Text);
        }

        [Fact]
        public void Pruefen_ZeigtAnzahlUndGroesse_FehlendeInstallationImFehlerformular()
        {
            var control = Open();
            SetSource(control, _source);

            // Validating the complete source opens no dialog. The label reports 3 files, against
            // the five written in the constructor.
            Assert.Empty(Click(control, "barLargeButtonItemValidate_ItemClick"));
            Assert.Equal("3", Label(control, "labelControlFileCount"));
            Assert.EndsWith("MB", Label(control, "labelControlSize"));
            // Switching the source to another folder discards the validated MigrationBO and resets
            // the count.
            SetSource(control, _target);
            Assert.Null(Get<MigrationBO>(control, "_bo"));
            Assert.Equal("0", Label(control, "labelControlFileCount"));
            SetSource(control, _source);

            // Without tomain.ini, validation reports a TomainIni error that cannot be continued
            // from and marks the state invalid.
            File.Delete(Path.Combine(_source, "tomain.ini"));
            Assert.Equal(new[] { "CopyErrorForm" }, Click(control, "barLargeButtonItemValidate_ItemClick"));
            Assert.Contains(Get<MigrationBO>(control, "_bo").ErrorMessages, m => m.Type == ErrorMessage.ErrorType.TomainIni && !m.CanContinue);
            Assert.Equal(false, Get<bool?>(control, "_isValid"));
        }

        /// <summary>
        /// Öffnet das Plugin mit der Quelle; im Ziel steht dokumente\b.txt schon, und Vorlagen\C.txt ist ein Ordner
        /// (die Datei wird übersprungen).
        /// </summary>
        private PluginUserControl OpenMitBelegtemZiel(bool overwrite)
        {
            var control = Open();
            SetSource(control, _source);
            // The existing b.txt holds "alt", so the tests can tell whether it was overwritten.
            // The folder named C.txt makes copying that file fail.
            Directory.CreateDirectory(Path.Combine(_target, "dokumente"));
            File.WriteAllText(Path.Combine(_target, "dokumente", "b.txt"), "alt");
            Directory.CreateDirectory(Path.Combine(_target, "Vorlagen", "C.txt"));
            Get<DevExpress.XtraEditors.CheckEdit>(control, "checkEditPullOverwrite").Checked = overwrite;
            return control;
        }

        [Fact]
        public void Starten_KopiertOhneUeberschreiben_UndWiederholtUebersprungene()
        {
            var control = OpenMitBelegtemZiel(false);
            Click(control, "barLargeButtonItemValidate_ItemClick");

            // The skipped C.txt raises CopyErrorForm. With overwrite off, b.txt keeps "alt",
            // db.cfg is not copied, and the start button turns into the retry command.
            Assert.Equal(new[] { "CopyErrorForm" }, Click(control, "barLargeButtonItemStart_ItemClick"));
            Assert.Equal("A", File.ReadAllText(Path.Combine(_target, "daten", "a.dat")));
            Assert.Equal("alt", File.ReadAllText(Path.Combine(_target, "dokumente", "b.txt")));
            Assert.False(File.Exists(Path.Combine(_target, "db.cfg")));
            Assert.Equal(100, Get<ProgressBar>(control, "progressBarDetail").Value);
            Assert.Equal("Übersprungene Dateien nochmals versuchen zu kopieren.", Get<DevExpress.XtraBars.BarLargeButtonItem>(control, "barLargeButtonItemStart").Caption);

            // Once the blocking folder is removed, the retry copies C.txt without a dialog and the
            // caption returns to "Starten".
            Directory.Delete(Path.Combine(_target, "Vorlagen", "C.txt"));
            Assert.Empty(Click(control, "barLargeButtonItemStart_ItemClick"));
            Assert.Equal("C", File.ReadAllText(Path.Combine(_target, "Vorlagen", "C.txt")));
            Assert.Equal("Starten", Get<DevExpress.XtraBars.BarLargeButtonItem>(control, "barLargeButtonItemStart").Caption);
        }

        [Fact]
        public void Starten_FehlerImLauf_WirdGemeldet_UndPluginBleibtBedienbar()
        {
            var control = Open();
            SetSource(control, _source);
            Click(control, "barLargeButtonItemValidate_ItemClick");
            // das Protokoll des Laufs lässt sich nicht schreiben: wo sein Ordner hingehört, liegt eine Datei
            Directory.CreateDirectory(Path.Combine(_root, "log"));
            File.WriteAllText(Path.Combine(_root, "log", "Datenumzug"), "");

            // The failure appears in a MessageBoxForm. Afterwards the plugin can still be closed
            // and started again.
            Assert.Equal(new[] { "MessageBoxForm" }, Click(control, "barLargeButtonItemStart_ItemClick"));
            Assert.True(control.CanClose());
            Assert.True(Get<DevExpress.XtraBars.BarLargeButtonItem>(control, "barLargeButtonItemStart").Enabled);
        }

        [Fact]
        public void Starten_OhnePruefen_UebernimmtOptionen()
        {
            // Starting without validating still applies the overwrite option, so b.txt now holds
            // "B", while C.txt stays blocked.
            var control = OpenMitBelegtemZiel(true);

            Assert.Equal(new[] { "CopyErrorForm" }, Click(control, "barLargeButtonItemStart_ItemClick"));
            Assert.Equal("B", File.ReadAllText(Path.Combine(_target, "dokumente", "b.txt")));
            Assert.Equal("Übersprungene Dateien nochmals versuchen zu kopieren.", Get<DevExpress.XtraBars.BarLargeButtonItem>(control, "barLargeButtonItemStart").Caption);
        }

        [Fact]
        public void Pruefen_MeldetPfadNebenDerQuelle()
        {
            // The archive path begins with the source path as text but is a sibling folder, not
            // one inside the source.
            string archiv = _source + "-archiv";
            Write("tomain.ini", $"[Version]\nStand=26.1.0\n[Pfade]\nDaten={Path.Combine(_source, "daten")}\nArchiv={archiv}\n");
            var control = Open();
            SetSource(control, _source);

            Assert.Equal(new[] { "CopyErrorForm" }, Click(control, "barLargeButtonItemValidate_ItemClick"));
            // Only the archive path is reported as a TomainIni error; the absolute Daten path
            // inside the source is not.
            Assert.Equal(new[] { archiv }, Get<MigrationBO>(control, "_bo").ErrorMessages.Where(m => m.Type == ErrorMessage.ErrorType.TomainIni).Select(m => m.Name));
        }

        [Fact]
        public void Abbrechen_StopptLaufendeKopie()
        {
            // 300 extra files keep the worker copying long enough to be cancelled midway.
            for (int i = 0; i < 300; i++)
            {
                Write(Path.Combine("dokumente", $"d{i}.txt"), "D");
            }
            var control = Open();
            SetSource(control, _source);
            Click(control, "barLargeButtonItemValidate_ItemClick");

            // CancelAsync is requested right after the handler returns, while the copy is running.
            var shown = Click(control, "barLargeButtonItemStart_ItemClick", () => Get<BackgroundWorker>(control, "_backgroundWorkerMigration").CancelAsync());

            Assert.Equal(new[] { "CopyErrorForm" }, shown);
            // The source now holds 305 files, the five initial ones plus 300. Fewer than 303 in
            // the target means the copy stopped early.
            Assert.True(Directory.GetFiles(_target, "*", SearchOption.AllDirectories).Length < 303);
            Assert.True(control.CanClose());
        }

        [Fact]
        public void Auswahl_PflichtordnerBleibt_UndAuswahlWirdGespeichert()
        {
            // C.txt is replaced by 1 MiB of zero bytes, so the size label has a known value.
            File.WriteAllBytes(Path.Combine(_source, "Vorlagen", "C.txt"), new byte[1024 * 1024]);
            var control = Open();
            SetSource(control, _source);
            Click(control, "barLargeButtonItemValidate_ItemClick");

            var shown = Click(control, "simpleButtonSourceDirs_Click", null, form =>
            {
                var dialog = form as ChooseDirectoriesForm;
                if (dialog != null)
                {
                    // daten and dokumente are unticked, and ChangedSelectedItems is set through
                    // reflection so the dialog reports a change.
                    dialog.Selected.Children.Single(x => x.Name == "daten").Selected = false;
                    dialog.Selected.Children.Single(x => x.Name == "dokumente").Selected = false;
                    typeof(ChooseDirectoriesForm).GetProperty("ChangedSelectedItems").SetValue(dialog, true);
                }
                // Every other dialog is answered Yes. The assertions below expect the selection
                // dialog first and two dialogs in total.
                form.DialogResult = dialog != null ? DialogResult.OK : DialogResult.Yes;
            });

            Assert.Equal("ChooseDirectoriesForm", shown.First());
            Assert.Equal(2, shown.Count);
            // daten stays selected because it is mandatory, so a.dat and the 1 MiB C.txt remain: 2
            // files, "1 MB".
            Assert.Equal("2", Label(control, "labelControlFileCount"));
            Assert.Equal("1 MB", Label(control, "labelControlSize"));
            Assert.True(Get<MigrationBO>(control, "_bo").SelectedDirList.Children.Single(x => x.Name == "Vorlagen").Exists);
            // After reopening, validation again counts 2, so the reduced selection was stored.
            control = Reopen();
            Click(control, "barLargeButtonItemValidate_ItemClick");
            Assert.Equal("2", Label(control, "labelControlFileCount"));
        }

        /// <summary>Pumpt, bis die Bedingung gilt.</summary>
        private static void Until(Func<bool> condition)
        {
            // Pumps messages every 10 ms until the condition holds, failing after 10 seconds.
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(10), "Zeitüberschreitung");
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Application.DoEvents();
        }

        [Fact]
        public void Auswahl_MehrereOrdnerImRasterUndImBaumAnUndAbwaehlen()
        {
            // A second file in dokumente, so reselecting the folder in the tree must load both
            // rows.
            Write(Path.Combine("dokumente", "b2.txt"), "B");
            var control = Open();
            SetSource(control, _source);
            Click(control, "barLargeButtonItemValidate_ItemClick");

            Exception failure = null;
            // Read when the follow-up question is answered: true answers Cancel so the selection
            // dialog stays open, false answers Yes.
            bool offenLassen = false;
            Click(control, "simpleButtonSourceDirs_Click", null, form =>
            {
                if (!(form is ChooseDirectoriesForm))
                {
                    form.DialogResult = offenLassen ? DialogResult.Cancel : DialogResult.Yes;
                    return;
                }
                try
                {
                    Choose(form, value => offenLassen = value);
                }
                catch (Exception e)
                {
                    // schließt den Dialog: ein Fehler beendet den Test, statt in der modalen Schleife zu hängen
                    failure = e;
                    form.DialogResult = DialogResult.Cancel;
                }
            });
            // The captured failure is rethrown only after Click has returned, outside the modal
            // loop.
            if (failure != null)
                throw failure;

            var selection = Get<MigrationBO>(control, "_bo").SelectedDirList.Children;
            // dokumente was reselected in the tree and Vorlagen stays unticked. a.dat, b.txt and
            // b2.txt give 3 files.
            Assert.True(selection.Single(x => x.Name == "dokumente").Selected);
            Assert.False(selection.Single(x => x.Name == "Vorlagen").Selected);
            Assert.Equal("3", Label(control, "labelControlFileCount"));
        }

        /// <summary>
        /// Im Raster dokumente und Vorlagen ab, Schließen und in der Frage "Abbrechen" (der Dialog bleibt offen und
        /// lädt weiter), im Baum dokumente wieder an, dann Schließen.
        /// </summary>
        private static void Choose(Form form, Action<bool> offenLassen)
        {
            // Single fails unless the dialog holds exactly one tree and one grid.
            var tree = Dorrinex.Tests.P004.Ui.Alle<TreeView>(form).Single();
            var grid = Dorrinex.Tests.P004.Ui.Alle<DataGridView>(form).Single();
            // Finds the index of the grid row whose second cell holds the given name.
            Func<string, int> row = name => grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == name).Index;
            Action<string> tick = name =>
            {
                // wie ein Mausklick auf das Kästchen: die Zeile wird aktuell, dann der Klick
                int index = row(name);
                grid.CurrentCell = grid.Rows[index].Cells[0];
                typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(0, index, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
            };
            // The grid counts as idle when it has columns, contains the named row and the form's
            // cursor is back to the default.
            Func<string, bool> idle = name => grid.ColumnCount > 0 && grid.Rows.Cast<DataGridViewRow>().Any(r => (string)r.Cells[1].Value == name) && form.Cursor == Cursors.Default;

            tree.Nodes[0].Expand();
            Until(() => idle("dokumente"));
            tick("dokumente");
            // Waits until the unticked state of dokumente shows in its checkbox cell before the
            // next click.
            Until(() => idle("Vorlagen") && !(bool)grid.Rows[row("dokumente")].Cells[0].Value);
            tick("Vorlagen");
            Until(() => idle("Vorlagen") && !(bool)grid.Rows[row("Vorlagen")].Cells[0].Value);
            // Unticking Vorlagen must not tick dokumente again.
            Assert.False((bool)grid.Rows[row("dokumente")].Cells[0].Value);

            // The flag must be true while PerformClick runs, because the question appears modally
            // inside it and is answered by Click's timer.
            offenLassen(true);
            Get<DevExpress.XtraEditors.SimpleButton>(form, "simpleButtonClose").PerformClick();
            offenLassen(false);
            // Cancel in the question keeps the selection dialog open.
            Assert.True(form.Visible);

            // im Baum (die Maus kommt hinein) wird dokumente wieder gewählt und ganz geladen
            tree.Nodes[0].Expand();
            Until(() => tree.Nodes[0].Nodes.Cast<TreeNode>().Any(n => n.Text == "dokumente"));
            typeof(Control).GetMethod("OnMouseEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { EventArgs.Empty });
            var dokumente = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "dokumente");
            Assert.False(dokumente.Checked);
            dokumente.Checked = true;
            // Both files of dokumente appear in the grid once the folder has been loaded
            // completely.
            Until(() => idle("b.txt") && idle("b2.txt"));
            // This close is answered Yes, since the flag is false by now.
            Get<DevExpress.XtraEditors.SimpleButton>(form, "simpleButtonClose").PerformClick();
        }

        [Fact]
        public void Fehlermeldungen_Protokoll_Benachrichtigung()
        {
            var control = Open();
            SetSource(control, _source);
            // A free port is taken and released again, so nothing listens there when the mail is
            // sent.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var mail = Foundation.Application.Instance.GlobalConfig.MailConfig;
            // Mail is set on the shared global configuration, and the finally block turns it off
            // even when an assertion fails.
            mail.Enabled = true;
            mail.Host = "127.0.0.1";
            mail.Port = port;
            mail.Sender = "emt@example.org";
            mail.Recipients = "admin@example.org";
            try
            {
                Get<DevExpress.XtraBars.BarLargeButtonItem>(control, "barLargeButtonItemMail").Down = true;
                Click(control, "barLargeButtonItemValidate_ItemClick");
                Assert.Equal(new[] { "CopyErrorForm" }, Click(control, "barLargeButtonItemStart_ItemClick"));
            }
            finally
            {
                mail.Enabled = false;
            }

            // The failed sending is recorded as an error named "E-Mail".
            Assert.Contains(Get<MigrationBO>(control, "_bo").ErrorMessages, m => m.Name == "E-Mail");
            // After the run, the error form can be opened again and the log button opens
            // LogfilesForm.
            Assert.Equal(new[] { "CopyErrorForm" }, Click(control, "simpleButtonShowErrorForm_Click"));
            Assert.Equal(new[] { "LogfilesForm" }, Click(control, "barLargeButtonItemLog_ItemClick"));
            var provider = Foundation.Application.Instance.LogfileProvider;
            // The current log of the run is found among the security-relevant Datenumzug logs and
            // records the end of the run.
            var log = provider.SelectLogfiles("Datenumzug", Dorrinex.EnterpriseManager.Foundation.LogManager.LogfileContentType.SecurityRelevant).Single(x => x.Name == "Datenumzug-Aktuell.log");
            Assert.Contains("Datenumzug beendet", provider.ReadLogfileContent(log));
        }

        [Fact]
        public void VerlassenUndWiederOeffnen_BehaeltEinstellungen()
        {
            var control = Open();
            SetSource(control, _source);
            // Both options are turned off and mail is pressed. The first reopening checks that
            // mail stayed pressed, the second that releasing it was stored too.
            Get<DevExpress.XtraEditors.CheckEdit>(control, "checkEditPullOverwrite").Checked = false;
            Get<DevExpress.XtraEditors.CheckEdit>(control, "checkEditPullStopService").Checked = false;
            Get<DevExpress.XtraBars.BarLargeButtonItem>(control, "barLargeButtonItemMail").Down = true;
            control = Reopen();
            Assert.True(Get<DevExpress.XtraBars.BarLargeButtonItem>(control, "barLargeButtonItemMail").Down);
            Get<DevExpress.XtraBars.BarLargeButtonItem>(control, "barLargeButtonItemMail").Down = false;
            control = Reopen();

            Assert.Equal(_source, Get<DevExpress.XtraEditors.ButtonEdit>(control, "buttonEditSourceRoot").Text);
            Assert.False(Get<DevExpress.XtraEditors.CheckEdit>(control, "checkEditPullOverwrite").Checked);
            Assert.False(Get<DevExpress.XtraEditors.CheckEdit>(control, "checkEditPullStopService").Checked);
            Assert.False(Get<DevExpress.XtraBars.BarLargeButtonItem>(control, "barLargeButtonItemMail").Down);
        }

        [Fact]
        public void Kopierregeln_PflichtGesperrtUeberschreiben()
        {
            File.WriteAllText(Path.Combine(_target, "db.cfg"), "Ziel");
            Directory.CreateDirectory(Path.Combine(_target, "daten"));
            File.WriteAllText(Path.Combine(_target, "daten", "a.dat"), "alt");
            // Overwrite is on, and the whole selection is cleared before ResetSelectedPaths.
            var bo = new MigrationBO(_source, _target, null) { Overwrite = true };
            bo.SelectedDirList.Selected = false;
            bo.ResetSelectedPaths();
            BackgroundWorker worker = null;

            // A null worker is passed by reference, and MigrateAll still reports success.
            Assert.True(bo.MigrateAll(false, ref worker));

            // Even with nothing selected, daten is copied and overwrites a.dat. db.cfg keeps the
            // target's content, tomain.ini is not copied and dokumente is not created.
            Assert.Equal("A", File.ReadAllText(Path.Combine(_target, "daten", "a.dat")));
            Assert.Equal("Ziel", File.ReadAllText(Path.Combine(_target, "db.cfg")));
            Assert.False(File.Exists(Path.Combine(_target, "tomain.ini")));
            Assert.False(Directory.Exists(Path.Combine(_target, "dokumente")));
        }

        [Fact]
        public void Kopierroutine_AbbrechenLoescht_StoppFaehrtFort()
        {
            var source = new FileInfo(Path.Combine(_source, "gross.bin"));
            File.WriteAllBytes(source.FullName, new byte[3 * 1024 * 1024 + 5]);
            var target = new FileInfo(Path.Combine(_target, "gross.bin"));

            // Cancelling on the first progress report with data throws OperationCanceledException
            // and leaves no target file.
            Assert.Throws<OperationCanceledException>(() => CustomFileMover.CopyFile(source, target, CopyFileOptions.None, (s, d, st, total, done) => done > 0 ? CopyFileCallbackAction.Cancel : CopyFileCallbackAction.Continue, null));
            Assert.False(File.Exists(target.FullName));

            // Stopping with Restartable also throws, but it leaves the partial target, here 1 MiB
            // long.
            Assert.Throws<OperationCanceledException>(() => CustomFileMover.CopyFile(source, target, CopyFileOptions.Restartable, (s, d, st, total, done) => done > 0 ? CopyFileCallbackAction.Stop : CopyFileCallbackAction.Continue, null));
            Assert.Equal(1024 * 1024, new FileInfo(target.FullName).Length);
            var reported = new List<long>();
            // Copying again with Restartable goes on from there: the first progress report already
            // counts 1 MiB, and the result has the source length.
            CustomFileMover.CopyFile(source, target, CopyFileOptions.Restartable, (s, d, st, total, done) => { reported.Add(done); return CopyFileCallbackAction.Continue; }, null);
            Assert.Equal(1024 * 1024, reported.First());
            Assert.Equal(source.Length, new FileInfo(target.FullName).Length);

            // With FailIfDestinationExists the copy fails with IOException, because the target now
            // exists; the callback and last argument may be null.
            Assert.Throws<IOException>(() => CustomFileMover.CopyFile(source, target, CopyFileOptions.FailIfDestinationExists, null, null));
        }
    }
}
