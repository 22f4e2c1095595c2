/*
 * Tests the RConnect export plugin page by driving its UI. Each test gets a new throwaway
 * installation. It holds the export task catalog copied from the repository's example
 * installation, a license file and a db.cfg with two databases, and it is made the application's
 * current configuration. Oeffnen composes the plugin through MEF, creates and initializes its
 * page, and records the plugin so Dispose can close it. Konfiguration can write rconnectexport.xml
 * before a page is opened. Tests call toolbar handlers through Klick, answer the dialogs that
 * appear with scripted callbacks, and then check the tree, the property grid and the saved XML.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using Dorrinex.EnterpriseManager.Foundation.Framework;
using Dorrinex.EnterpriseManager.Foundation.Plugin;
using Dorrinex.EnterpriseManager.Plugins.SDNRConnectExport;
using Dorrinex.Tests.P006;
using Xunit;

namespace Dorrinex.Tests.P007
{
    /// <summary>
    /// Die Kanzlei-Cockpit-Konfiguration, wie der Host sie anlegt, auf einer Installation mit
    /// lizenz.ini, dem Taskkatalog aus examples/Installation und zwei Datenbanken in der db.cfg.
    /// </summary>
    [Collection("Foundation")]
    public class SDNRConnectExportTests : IDisposable
    {
        /// <summary>
        /// Root of the installation under the temp folder. The GUID suffix keeps it apart from
        /// other runs, and Dispose deletes the whole tree.
        /// </summary>
        private readonly string _inst;
        private readonly string _settings;
        private readonly string _xml;
        /// <summary>
        /// Holds every plugin Oeffnen created, so Dispose can close each page; the edit-lock test
        /// opens two pages at once.
        /// </summary>
        private readonly List<IEnterpriseManagerPlugin> _plugins = new List<IEnterpriseManagerPlugin>();

        public SDNRConnectExportTests()
        {
            _inst = Path.Combine(Path.GetTempPath(), "p007_" + Guid.NewGuid().ToString("N"));
            const string katalog = "Master/StandardProfiles/__DORRINEX__/0/0/SDN_RConnectExport";
            var repo = AppDomain.CurrentDomain.BaseDirectory;
            // The loop's only exit is finding the solution file, so that file must exist in some
            // folder above the test output folder.
            while (!File.Exists(Path.Combine(repo, "Dorrinex.sln")))
                repo = Path.GetDirectoryName(repo.TrimEnd('/'));
            Directory.CreateDirectory(Path.Combine(_inst, katalog));
            // Only the task catalog is copied. The property grid builds its rows, lists and
            // descriptions from it, and drops stored properties that the catalog lacks.
            File.Copy(Path.Combine(repo, "examples/Installation", katalog, "ExportTasks.xml"), Path.Combine(_inst, katalog, "ExportTasks.xml"));
            Directory.CreateDirectory(Path.Combine(_inst, "config"));
            _xml = Path.Combine(_inst, "config", "rconnectexport.xml");
            // KundenNr 12345 is the value the save test expects as Tenant in the written
            // configuration.
            File.WriteAllText(Path.Combine(_inst, "lizenz.ini"), "[LICENSE]\nKundenNr=12345\n");
            // Two aliases: KANZLEI resolves to /daten/kanzlei and FAKTURA to /daten/faktura. The
            // tests pick them by their Name values Kanzlei and Faktura.
            File.WriteAllText(Path.Combine(_inst, "db.cfg"),
                "[KANZLEI]\nName=Kanzlei\nAccessPfad=/daten/kanzlei\n[FAKTURA]\nName=Faktura\nAccessPfad=/daten/faktura\n");
            _settings = Dorrinex.Tests.P008.FoundationTestSupport.NewSettings();
            // Must run before any Oeffnen, because pages opened afterwards work against the
            // temporary installation. Its log folder Protokolle lies inside that installation.
            Dorrinex.EnterpriseManager.Foundation.Framework.Application.Instance.CurrentConfiguration = new Configuration("P007", _inst, Path.Combine(_inst, "Protokolle"));
        }

        public void Dispose()
        {
            // Any prompt raised while a page closes, such as the save question on a page with
            // unsaved edits, is answered No.
            foreach (var plugin in _plugins)
                Dialoge.Beantworten(() => plugin.TryDestroyUserControl(), f => DialogResult.No);
            Directory.Delete(_inst, true);
            Directory.Delete(_settings, true);
        }

        /// <summary>
        /// Each call builds a new container, so every call yields a separate plugin instance and
        /// page. Single throws if the assembly exports no plugin, or more than one, with Type
        /// metadata SDNRConnectExport.
        /// </summary>
        private PluginUserControl Oeffnen()
        {
            var container = new CompositionContainer(new AssemblyCatalog(typeof(SDNRConnectExport).Assembly));
            var plugin = container.GetExports<IEnterpriseManagerPlugin, IDictionary<string, object>>()
                .Single(e => (string)e.Metadata["Type"] == "SDNRConnectExport").Value;
            _plugins.Add(plugin);
            var control = (PluginUserControl)plugin.CreateUserControl();
            plugin.Initialize();
            return control;
        }

        /// <summary>
        /// Writes a minimal configuration with log path /protokolle and one database. Its stored
        /// path /alt/kanzlei deliberately differs from db.cfg, so the open test can show that the
        /// path shown comes from db.cfg. The database has the single task BWA with the given
        /// properties; with no arguments the property array is empty.
        /// </summary>
        private void Konfiguration(params TaskProperty[] eigenschaften)
        {
            var config = new SchedulerConfiguration
            {
                LogfilePath = "/protokolle",
                Database = new[] { new SchedulerConfigurationDatabase { dbName = "/alt/kanzlei", logicalName = "kanzlei",
                    Tasks = new[] { new Task { Name = "BWA", Properties = eigenschaften } } } }
            };
            // File.Create overwrites any earlier configuration file.
            using (var stream = File.Create(_xml))
                new XmlSerializer(typeof(SchedulerConfiguration)).Serialize(stream, config);
        }

        private static TreeList Baum(PluginUserControl page) { return Dialoge.Feld<TreeList>(page, "treeListDatabases"); }

        /// <summary>
        /// Depth-first, pre-order search that returns the first node whose record Name equals name
        /// by ordinal comparison, or null. For Datenbanken/Kanzlei/BWA, searching BWA visits
        /// Datenbanken, then Kanzlei, then BWA.
        /// </summary>
        private static TreeListNode Suche(TreeList baum, IEnumerable<TreeListNode> nodes, string name)
        {
            foreach (var node in nodes)
            {
                // A node is tested before its children, so if a parent and a child share a name,
                // the parent wins.
                var treffer = ((ISchedulerConfigNode)baum.GetDataRecordByNode(node)).Name == name ? node : Suche(baum, node.Nodes, name);
                if (treffer != null)
                    return treffer;
            }
            return null;
        }

        private static ISchedulerConfigNode Knoten(PluginUserControl page, string name)
        {
            var node = Suche(Baum(page), Baum(page).Nodes, name);
            // Returns null instead of throwing when the name is absent.
            return node == null ? null : (ISchedulerConfigNode)Baum(page).GetDataRecordByNode(node);
        }

        /// <summary>Die Knoten, die der Baum zeigt, als Pfad ("Datenbanken/Kanzlei").</summary>
        private static List<string> Gezeigt(PluginUserControl page)
        {
            var gezeigt = new List<string>();
            // Declared as null first so the lambda can call itself.
            Action<TreeNodeCollection, string> lesen = null;
            lesen = (nodes, pfad) =>
            {
                foreach (TreeNode node in nodes)
                {
                    gezeigt.Add(pfad + node.Text);
                    lesen(node.Nodes, pfad + node.Text + "/");
                }
            };
            // Reads the one TreeView that Ui.Alle finds under the tree control, so the check
            // covers the rendered text rather than the TreeList records. Paths are collected in
            // pre-order, for example Datenbanken, then Datenbanken/Kanzlei, then
            // Datenbanken/Kanzlei/BWA.
            lesen(Dorrinex.Tests.P004.Ui.Alle<TreeView>(Baum(page)).Single().Nodes, "");
            return gezeigt;
        }

        private static void Fokus(PluginUserControl page, string name)
        {
            // An unknown name sets FocusedNode to null.
            Baum(page).FocusedNode = Suche(Baum(page), Baum(page).Nodes, name);
        }

        private static List<string> Klick(PluginUserControl page, string handler, params Func<Form, DialogResult>[] antworten)
        {
            // Calls the named handler with a null sender and null args, and answers the dialogs
            // with the callbacks in order. The assertions compare the returned strings with dialog
            // titles and message texts.
            return Dialoge.Beantworten(() => Dialoge.Rufe(page, handler, null, null), antworten);
        }

        /// <summary>
        /// True while the page is in edit mode; the lock test reads it to see which page holds
        /// editing.
        /// </summary>
        private static bool Bearbeitet(PluginUserControl page) { return Dialoge.Feld<bool>(page, "_isInUpdate"); }

        private static ButtonEdit Protokollpfad(PluginUserControl page) { return Dialoge.Feld<ButtonEdit>(page, "buttonEditLogs"); }

        /// <summary>Wählt in der Datenbankauswahl der Foundation die Datenbank und drückt OK.</summary>
        private static Func<Form, DialogResult> Datenbank(string name)
        {
            return f =>
            {
                var view = Dialoge.Feld<DevExpress.XtraGrid.Views.Grid.GridView>(f, "_currentView");
                // First throws if no row of the selection grid carries that name.
                view.FocusedRowHandle = Enumerable.Range(0, view.RowCount).First(i => ((DatenbankInfo)view.GetRow(i)).Name == name);
                return DialogResult.OK;
            };
        }

        private static Func<Form, DialogResult> NeuerTask(string name)
        {
            return f =>
            {
                Dialoge.Feld<ComboBoxEdit>(f, "comboBoxEditTask").SelectedItem = name;
                return DialogResult.OK;
            };
        }

        [Fact]
        public void Oeffnen_zeigt_Datenbanken_und_Tasks_der_Konfiguration()
        {
            var leer = Oeffnen();
            // No configuration file exists yet, so the page shows only the root Datenbanken, which
            // has no children.
            Assert.Equal("Datenbanken", Assert.Single(Dialoge.Feld<SchedulerConfigNodes>(leer, "_treeNodes")).Name);
            Assert.Empty(Knoten(leer, "Datenbanken").Children);

            // The file is written only now, and the second page opened below reads it.
            Konfiguration();
            var page = Oeffnen();
            // der Alias wird über die db.cfg der Installation aufgelöst
            var db = (SchedulerDatabaseNode)Knoten(page, "Kanzlei");
            Assert.Equal("/daten/kanzlei", db.AccessPath);
            Assert.Equal("BWA", Assert.Single(db.Children).Name);
            Assert.Equal("/protokolle", Protokollpfad(page).Text);
            // Outside edit mode the log path cannot be changed.
            Assert.False(Protokollpfad(page).Enabled);

            // auch während ein anderer die Konfiguration liest (nur lesend geöffnet)
            using (File.OpenRead(_xml))
            {
                PluginUserControl gelesen = null;
                // Opening while another handle holds the file open for reading must raise no
                // dialog. Any dialog would be answered OK, but its text would still land in the
                // list.
                Assert.Empty(Dialoge.Beantworten(() => gelesen = Oeffnen(), f => DialogResult.OK));
                Assert.Equal("BWA", Assert.Single(Knoten(gelesen, "Kanzlei").Children).Name);
            }
        }

        [Fact]
        public void Bearbeiten_nur_fuer_einen_Bearbeiter_zugleich()
        {
            var erste = Oeffnen();
            var zweite = Oeffnen();
            // The first page enters edit mode without any message.
            Assert.Empty(Klick(erste, "barButtonItemEdit_ItemClick"));
            Assert.True(Bearbeitet(erste));
            Assert.True(Protokollpfad(erste).Enabled);

            var knopf = Dialoge.Feld<BarLargeButtonItem>(zweite, "barLargeButtonItemEdit");
            // The real bar button is clicked here, so its Down state can be checked afterwards. It
            // shows a message starting with Bearbeitung nicht erlaubt, and the button and page
            // stay out of edit mode.
            Assert.StartsWith("Bearbeitung nicht erlaubt", Assert.Single(Dialoge.Beantworten(() => knopf.PerformClick(), f => DialogResult.OK)));
            Assert.False(Bearbeitet(zweite));
            Assert.False(knopf.Down);

            // Clicking the edit handler again leaves edit mode and releases the lock, so the
            // second page can now edit.
            Klick(erste, "barButtonItemEdit_ItemClick");
            Assert.False(Bearbeitet(erste));
            Assert.Empty(Klick(zweite, "barButtonItemEdit_ItemClick"));
            Assert.True(Bearbeitet(zweite));
        }

        [Fact]
        public void Datenbank_hinzufuegen_Duplikat_abgelehnt_und_loeschen()
        {
            var page = Oeffnen();
            Klick(page, "barButtonItemEdit_ItemClick");
            // Adding a database first opens the selection dialog, where Datenbank picks Kanzlei.
            // The alias path from db.cfg is taken over.
            Assert.Equal(new[] { "Datenbankauswahl" }, Klick(page, "barLargeButtonItemNewDb_ItemClick", Datenbank("Kanzlei")));
            Assert.Equal("/daten/kanzlei", ((SchedulerDatabaseNode)Knoten(page, "Kanzlei")).AccessPath);

            // Adding Kanzlei again yields three dialogs: the selection, a message starting with
            // Taskduplikat answered OK, and a third answered Cancel.
            var gesehen = Klick(page, "barLargeButtonItemNewDb_ItemClick", Datenbank("Kanzlei"), f => DialogResult.OK, f => DialogResult.Cancel);
            Assert.StartsWith("Taskduplikat", gesehen[1]);
            Assert.Equal(3, gesehen.Count);
            Klick(page, "barLargeButtonItemNewDb_ItemClick", Datenbank("Faktura"));
            // Databases appear in the order they were added.
            Assert.Equal(new[] { "Datenbanken", "Datenbanken/Kanzlei", "Datenbanken/Faktura" }, Gezeigt(page));

            Fokus(page, "Kanzlei");
            // The focused database is removed along with its node.
            Klick(page, "barLargeButtonItemDeleteDb_ItemClick");
            Assert.Equal(new[] { "Datenbanken", "Datenbanken/Faktura" }, Gezeigt(page));
        }

        [Fact]
        public void Task_hinzufuegen_Duplikat_abgelehnt_und_loeschen()
        {
            Konfiguration();
            var page = Oeffnen();
            Klick(page, "barButtonItemEdit_ItemClick");
            Fokus(page, "Kanzlei");
            // Creating a task needs edit mode and a focused database. The new-task dialog's combo
            // picks the catalog task Finanzbuchhaltung, which is added after BWA.
            Assert.Equal(new[] { "Neuer Taskeintrag" }, Klick(page, "barLargeButtonItemNewTask_ItemClick", NeuerTask("Finanzbuchhaltung")));
            Assert.Equal(new[] { "Datenbanken", "Datenbanken/Kanzlei", "Datenbanken/Kanzlei/BWA", "Datenbanken/Kanzlei/Finanzbuchhaltung" }, Gezeigt(page));

            Fokus(page, "Kanzlei");
            var gesehen = Klick(page, "barLargeButtonItemNewTask_ItemClick", NeuerTask("BWA"), f => DialogResult.OK, f => DialogResult.Cancel);
            Assert.StartsWith("Taskduplikat", gesehen[1]);
            // The duplicate BWA is refused, so Kanzlei keeps two tasks.
            Assert.Equal(2, Knoten(page, "Kanzlei").Children.Count);

            Fokus(page, "BWA");
            Klick(page, "barLargeButtonItemDeleteTask_ItemClick");
            Assert.Equal(new[] { "Datenbanken", "Datenbanken/Kanzlei", "Datenbanken/Kanzlei/Finanzbuchhaltung" }, Gezeigt(page));
        }

        [Fact]
        public void Eigenschaften_als_Liste_oder_Text_mit_Beschreibung()
        {
            Konfiguration(new TaskProperty { Name = "Kanzleimandant", Value = "false" },
                new TaskProperty { Name = "AuswertungsKreisNr", Value = "2" }, new TaskProperty { Name = "Veraltet", Value = "x" });
            var page = Oeffnen();
            Fokus(page, "BWA");
            var rows = Dialoge.Feld<VGridControl>(page, "vGridControlProperties").Rows.Cast<EditorRow>().ToList();
            // Four rows in this order. They include mandant and bwaConfigFileName, which were not
            // stored, and there is no row for Veraltet.
            Assert.Equal(new[] { "mandant", "Kanzleimandant", "bwaConfigFileName", "AuswertungsKreisNr" }, rows.Select(r => r.Name));
            // mandant has no repository editor, so it is edited as plain text.
            Assert.Null(rows[0].Properties.RowEdit);
            // jede Liste bietet ihre eigenen Werte an
            Assert.Equal(new[] { "Ja", "Nein" }, Werte(rows[1]));
            Assert.Equal(new[] { "Handelsbilanz", "Steuerbilanz" }, Werte(rows[3]));
            // Stored values show as list entries: false is shown as Nein, and AuswertungsKreisNr 2
            // as Steuerbilanz.
            Assert.Equal("Nein", rows[1].Properties.Value.ToString());
            Assert.Equal("Steuerbilanz", rows[3].Properties.Value.ToString());
            // The memo shows the catalog description of the focused task.
            Assert.StartsWith("Exportiert die betriebswirtschaftlichen", Dialoge.Feld<MemoEdit>(page, "memoEditTaskInfo").Text);
            // nicht mehr im Katalog: entfällt
            Assert.DoesNotContain(((SchedulerTaskNode)Knoten(page, "BWA")).Properties, p => p.Name == "Veraltet");
        }

        private static IEnumerable<string> Werte(EditorRow row)
        {
            // Throws if the row has no lookup editor; otherwise lists the Name of each ValueItem
            // in the editor's data source.
            return ((IEnumerable<ValueItem>)((RepositoryItemLookUpEdit)row.Properties.RowEdit).DataSource).Select(v => v.Name);
        }

        [Fact]
        public void Speichern_schreibt_Datenbanken_Tasks_Eigenschaften_Pfad_und_Kundennummer()
        {
            Konfiguration(new TaskProperty { Name = "Kanzleimandant", Value = "false" });
            var page = Oeffnen();
            Klick(page, "barButtonItemEdit_ItemClick");
            Fokus(page, "BWA");
            // Possible only because the page is in edit mode; it sets a property that was not
            // stored before.
            Dialoge.Feld<VGridControl>(page, "vGridControlProperties").Rows.Cast<EditorRow>().First(r => r.Name == "mandant").Properties.Value = "4711";
            var vorher = File.ReadAllText(_xml);

            // A relative log path is refused. Save shows no dialog, ErrorText mentions absoluten,
            // and the file stays exactly as it was before.
            Protokollpfad(page).Text = "Protokolle";
            Assert.Empty(Klick(page, "barLargeButtonItemSave_ItemClick"));
            Assert.Contains("absoluten", Protokollpfad(page).ErrorText);
            Assert.Equal(vorher, File.ReadAllText(_xml));

            var logs = Path.Combine(_inst, "logs");
            Protokollpfad(page).Text = logs;
            Assert.Empty(Klick(page, "barLargeButtonItemSave_ItemClick"));
            SchedulerConfiguration config;
            using (var stream = File.OpenRead(_xml))
                config = (SchedulerConfiguration)new XmlSerializer(typeof(SchedulerConfiguration)).Deserialize(stream);
            // The saved file records the installation root, the absolute log path and the KundenNr
            // from lizenz.ini as Tenant.
            Assert.Equal(new[] { _inst, logs, "12345" }, new[] { config.DorrinexPath, config.LogfilePath, config.Tenant });
            var db = Assert.Single(config.Database);
            // logicalName becomes the display name Kanzlei, and dbName becomes the path resolved
            // from db.cfg.
            Assert.Equal(new[] { "Kanzlei", "/daten/kanzlei" }, new[] { db.logicalName, db.dbName });
            var task = Assert.Single(db.Tasks);
            Assert.Equal("BWA", task.Name);
            // Sorted, because the order of the written properties is not asserted.
            Assert.Equal(new[] { "Kanzleimandant=false", "mandant=4711" }, task.Properties.Select(p => p.Name + "=" + p.Value).OrderBy(s => s));

            // A new page reads the saved file back.
            var wieder = Oeffnen();
            Assert.Equal(logs, Protokollpfad(wieder).Text);
            Assert.Equal("BWA", Assert.Single(Knoten(wieder, "Kanzlei").Children).Name);
        }

        [Fact]
        public void Verlassen_mit_Aenderungen_fragt_nach_dem_Speichern()
        {
            var page = Oeffnen();
            Klick(page, "barButtonItemEdit_ItemClick");
            Protokollpfad(page).Text = Path.Combine(_inst, "logs");
            var plugin = _plugins[0];
            var zu = true;
            // Closing with unsaved changes asks whether to save. Cancel keeps the page open, so
            // the call returns false, and no file is written.
            Assert.StartsWith("Speichern: Möchten Sie", Assert.Single(Dialoge.Beantworten(() => zu = plugin.TryDestroyUserControl(), f => DialogResult.Cancel)));
            Assert.False(zu);
            Assert.False(File.Exists(_xml));

            // Yes closes the page and writes the configuration file.
            Dialoge.Beantworten(() => zu = plugin.TryDestroyUserControl(), f => DialogResult.Yes);
            Assert.True(zu);
            Assert.True(File.Exists(_xml));
        }
    }
}
