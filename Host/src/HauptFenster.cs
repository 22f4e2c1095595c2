/*
 * Builds the main window of a Windows Forms host that shows one plugin control at a time next to a
 * tree of all plugins. The constructor lays out the menu, status strip, tree and panel, subscribes
 * to the shared progress event, loads the plugins by MEF from a folder and fills the tree from
 * their names. Every move away from the shown plugin goes through VerlassePlugin first, and a
 * refusal by the plugin stops it; this covers a tree selection, choosing an installation and
 * closing the window. The current installation lives in Application.Instance, and the dialogs that
 * need one force a choice first and save the application state after they close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Dorrinex.EnterpriseManager.Foundation.Framework;
using Dorrinex.EnterpriseManager.Foundation.LogManager;
using Dorrinex.EnterpriseManager.Foundation.Plugin;
using Dorrinex.EnterpriseManager.Foundation.UI;
using Application = Dorrinex.EnterpriseManager.Foundation.Framework.Application;
using PluginExport = System.Lazy<Dorrinex.EnterpriseManager.Foundation.Plugin.IEnterpriseManagerPlugin, System.Collections.Generic.IDictionary<string, object>>;

namespace Dorrinex.EnterpriseManager.Host
{
    /// <summary>
    /// Hauptfenster: links die Plugins nach ihrem Namenspfad, rechts das Control des gewählten Plugins.
    /// Das Menü öffnet die Foundation-Dialoge, die kein Plugin öffnet.
    /// </summary>
    public class HauptFenster : XtraForm
    {
        private readonly TreeView _treeViewPlugins = new TreeView();
        private readonly Panel _panelPlugin = new Panel();
        private readonly ToolStripStatusLabel _labelInstallation = new ToolStripStatusLabel();
        private readonly ToolStripStatusLabel _labelFortschritt = new ToolStripStatusLabel();
        private readonly ToolStripProgressBar _progressBar = new ToolStripProgressBar();

        /// <summary>
        /// Die per MEF gefundenen Plugins (Export IEnterpriseManagerPlugin mit Metadaten).
        /// </summary>
        public List<PluginExport> Plugins { get; private set; }

        /// <summary>
        /// Das Plugin, dessen Control gerade angezeigt wird, sonst null.
        /// </summary>
        public PluginExport AktivesPlugin { get; private set; }

        /// <summary>
        /// Without an argument the plugin assemblies are looked for in the application's base
        /// directory.
        /// </summary>
        public HauptFenster() : this(AppDomain.CurrentDomain.BaseDirectory)
        {
        }

        public HauptFenster(string pluginOrdner)
        {
            Text = "DORRINEX Enterprise Management Tool";
            Size = new Size(1100, 720);
            StartPosition = FormStartPosition.CenterScreen;

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem menuInstallation = new ToolStripMenuItem("Installation");
            menuInstallation.DropDownItems.Add("Installation wählen...", null, (s, e) => InstallationWaehlen());
            // These lambdas read Application.Instance when the menu item is clicked, not when the
            // menu is built, so they see the installation chosen by then.
            menuInstallation.DropDownItems.Add("Eigenschaften der Installation...", null, (s, e) => ZeigeDialog(() => new ConfigurationEigenschaften(Application.Instance.CurrentConfiguration)));
            menuInstallation.DropDownItems.Add(new ToolStripSeparator());
            menuInstallation.DropDownItems.Add("Beenden", null, (s, e) => Close());
            ToolStripMenuItem menuEinstellungen = new ToolStripMenuItem("Einstellungen");
            menuEinstellungen.DropDownItems.Add("Globale Einstellungen...", null, (s, e) => ZeigeDialog(() => new GlobalConfigEigenschaften(Application.Instance.GlobalConfig)));
            // The log dialog opens directly, without the installation check and the save that
            // ZeigeDialog adds.
            menuEinstellungen.DropDownItems.Add("Protokolle...", null, (s, e) => FoundationDialogStarter.ShowLogFilesDialog("", LogfileContentType.None, this));
            menuEinstellungen.DropDownItems.Add("Server...", null, (s, e) => ZeigeDialog(() => new ServerAuswahl(DatenbankauswahlAnzeigeModus.MehrDatenbankauswahl, true)));
            menuEinstellungen.DropDownItems.Add("Datenbanken...", null, (s, e) => ZeigeDialog(() => new Datenbankauswahl(DatenbankauswahlAnzeigeModus.MehrDatenbankauswahl, true)));
            menu.Items.Add(menuInstallation);
            menu.Items.Add(menuEinstellungen);

            StatusStrip status = new StatusStrip();
            _labelFortschritt.Spring = true;
            _labelFortschritt.TextAlign = ContentAlignment.MiddleLeft;
            _progressBar.Visible = false;
            status.Items.AddRange(new ToolStripItem[] { _labelInstallation, _labelFortschritt, _progressBar });

            _treeViewPlugins.Dock = DockStyle.Left;
            _treeViewPlugins.Width = 280;
            _treeViewPlugins.HideSelection = false;
            // A false result from ZeigePlugin cancels the selection, so the tree keeps
            // highlighting the plugin whose control is still shown. Folder nodes of a name path
            // carry no Tag, so selecting one leaves the active plugin and shows an empty panel.
            _treeViewPlugins.BeforeSelect += (s, e) => e.Cancel = !ZeigePlugin(e.Node.Tag as PluginExport);
            _panelPlugin.Dock = DockStyle.Fill;

            // The fill panel is added first and the menu last because Windows Forms docks the
            // last-added control first. The menu and status strip take the edges, then the tree
            // and the splitter beside it, and the panel fills what remains.
            Controls.Add(_panelPlugin);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(_treeViewPlugins);
            Controls.Add(status);
            Controls.Add(menu);
            MainMenuStrip = menu;

            // The provider is a shared instance that outlives the form, so Dispose removes this
            // handler again.
            PluginEventProvider.Instance.RaiseProgressEvent += PluginEventProvider_RaiseProgressEvent;

            // Plugins must be set before FuellePluginBaum runs, because that method walks this
            // list.
            Plugins = LadePlugins(pluginOrdner);
            FuellePluginBaum();
            ZeigeInstallation();
        }

        /// <summary>
        /// Sucht per MEF die Plugins in den Plugin-Assemblies des Ordners.
        /// </summary>
        public static List<PluginExport> LadePlugins(string ordner)
        {
            // Only assemblies whose file name matches the pattern are scanned.
            CompositionContainer container = new CompositionContainer(new DirectoryCatalog(ordner, "Dorrinex.EnterpriseManager.Plugins.*.dll"));
            // The exports are lazy: a plugin object is created only when Value is first read.
            // Sorting by PluginName, case-insensitively in the current culture, fixes the order of
            // the tree's nodes.
            return container.GetExports<IEnterpriseManagerPlugin, IDictionary<string, object>>()
                .OrderBy(PluginName, StringComparer.CurrentCultureIgnoreCase).ToList();
        }

        public static string PluginName(PluginExport plugin)
        {
            object name;
            // Without a "Name" metadata entry the type name is used, which reads Value and so
            // creates the plugin while the list is still being sorted.
            return plugin.Metadata.TryGetValue("Name", out name) ? Convert.ToString(name) : plugin.Value.GetType().Name;
        }

        /// <summary>
        /// Baut den Baum aus den Namenspfaden, z.B. "DORRINEX-Installation\Datenumzug".
        /// </summary>
        private void FuellePluginBaum()
        {
            foreach (PluginExport plugin in Plugins)
            {
                TreeNodeCollection knoten = _treeViewPlugins.Nodes;
                TreeNode node = null;
                // A name such as "DORRINEX-Installation\Datenumzug" gives a top node
                // "DORRINEX-Installation" with the child "Datenumzug". A later plugin
                // "DORRINEX-Installation\X" finds the same top node and adds its own child.
                foreach (string teil in PluginName(plugin).Split('\\'))
                {
                    // Siblings are matched only by exact, case-sensitive text.
                    node = knoten.Cast<TreeNode>().FirstOrDefault(n => n.Text == teil) ?? knoten.Add(teil);
                    knoten = node.Nodes;
                }
                // Only the last node of the path gets the plugin. If two plugins share the whole
                // path, the later one in sort order replaces the Tag.
                node.Tag = plugin;
            }
            _treeViewPlugins.ExpandAll();
        }

        /// <summary>
        /// Verlässt das aktive Plugin und zeigt das gewählte. Gibt false zurück, wenn das aktive Plugin
        /// sein Control behält.
        /// </summary>
        public bool ZeigePlugin(PluginExport plugin)
        {
            // Selecting the shown plugin again, or selecting null while none is shown, changes
            // nothing and counts as success.
            if (plugin == AktivesPlugin)
            {
                return true;
            }
            if (!VerlassePlugin())
            {
                return false;
            }
            // A null plugin just leaves the old one, which is how a folder node empties the panel.
            if (plugin != null)
            {
                UserControl control = plugin.Value.CreateUserControl();
                // A plugin may return no control and still becomes the active plugin.
                if (control != null)
                {
                    control.Dock = DockStyle.Fill;
                    _panelPlugin.Controls.Add(control);
                }
                AktivesPlugin = plugin;
                // Initialize runs only after the control sits in the panel and the plugin is
                // recorded as active.
                plugin.Value.Initialize();
            }
            return true;
        }

        /// <summary>
        /// Gibt false zurück und lässt das Control stehen, wenn das Plugin das Schließen ablehnt.
        /// </summary>
        public bool VerlassePlugin()
        {
            if (AktivesPlugin != null)
            {
                // The plugin decides; on refusal the active plugin and its control stay as they
                // are.
                if (!AktivesPlugin.Value.TryDestroyUserControl())
                {
                    return false;
                }
                // Clear removes the control from the panel but does not dispose it.
                _panelPlugin.Controls.Clear();
                AktivesPlugin = null;
            }
            return true;
        }

        /// <summary>
        /// Fragt nach der Installation (ConfigurationSuchen; "Neu" legt eine an) und macht sie zur aktuellen.
        /// </summary>
        public void InstallationWaehlen()
        {
            // If the shown plugin refuses to close, no installation dialog opens at all.
            if (!VerlassePlugin())
            {
                return;
            }
            // Ohne gewählten Knoten öffnet ein Klick das verlassene Plugin wieder.
            _treeViewPlugins.SelectedNode = null;
            using (ConfigurationSuchen dialog = new ConfigurationSuchen(Application.Instance.Configurations))
            {
                // On cancel the current installation stays as it was, and the status label below
                // is refreshed either way.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    Application.Instance.CurrentConfiguration = dialog.GetActivatedConfiguration();
                }
            }
            ZeigeInstallation();
        }

        private void ZeigeInstallation()
        {
            Configuration configuration = Application.Instance.CurrentConfiguration;
            _labelInstallation.Text = configuration == null ? "Keine Installation gewählt" : "Installation: " + configuration.Bezeichnung;
        }

        /// <summary>
        /// Die Dialoge der Installation brauchen eine aktuelle Installation.
        /// </summary>
        private void ZeigeDialog(Func<Form> dialog)
        {
            // Without an installation the user is asked for one, and if that is cancelled too, the
            // dialog is not opened.
            if (Application.Instance.CurrentConfiguration == null)
            {
                InstallationWaehlen();
                if (Application.Instance.CurrentConfiguration == null)
                {
                    return;
                }
            }
            // The dialog comes from a factory so that it is built only now, after an installation
            // exists. The installation dialog of the menu reads CurrentConfiguration in its
            // constructor argument.
            using (Form form = dialog())
            {
                // The result of the dialog is not checked, so the save below runs after OK and
                // Cancel alike.
                form.ShowDialog(this);
            }
            // Eigene Server und Datenbanken, db.cfg und Pfade bleiben so über den Neustart erhalten.
            Application.Instance.Save();
        }

        private void PluginEventProvider_RaiseProgressEvent(object sender, ProgressValueEventArgs e)
        {
            // Progress may be reported from worker threads. BeginInvoke queues the same handler on
            // the UI thread without waiting for it.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => PluginEventProvider_RaiseProgressEvent(sender, e)));
                return;
            }
            // null blendet den Fortschritt aus, -1 zeigt ihn ohne Wert.
            _progressBar.Visible = e != null;
            _labelFortschritt.Text = e == null ? "" : e.Text;
            if (e != null)
            {
                // For example, Value -1 gives a marquee bar, and MaxValue 0 with Value 150 gives
                // Maximum 100 and a full bar at 100. Maximum is set before Value because a Value
                // above the old Maximum would throw.
                _progressBar.Style = e.Value < 0 ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous;
                _progressBar.Maximum = e.MaxValue > 0 ? e.MaxValue : 100;
                _progressBar.Value = Math.Max(0, Math.Min(e.Value, _progressBar.Maximum));
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // At first display without an installation, the choice is asked for at once; a cancel
            // leaves the window open without one.
            if (Application.Instance.CurrentConfiguration == null)
            {
                InstallationWaehlen();
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing the window is cancelled if the shown plugin refuses to close.
            e.Cancel = !VerlassePlugin();
            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            PluginEventProvider.Instance.RaiseProgressEvent -= PluginEventProvider_RaiseProgressEvent;
            base.Dispose(disposing);
        }
    }
}
