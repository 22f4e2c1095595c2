/*
 * Exports a GUI plugin for the enterprise manager through MEF metadata and manages the lifetime of
 * its one PluginUserControl. The host must call CreateUserControl before Initialize, because
 * Initialize only builds up an existing control. TryDestroyUserControl tears the control down only
 * when it agrees to close.
 */
using System.ComponentModel.Composition;
using System.Windows.Forms;

using Dorrinex.EnterpriseManager.Foundation.Plugin;

namespace Dorrinex.EnterpriseManager.Plugins.DBWatch_Objects
{
    [ExportMetadata("Properties", PluginEnums.Properties.HasGUI)]
    [ExportMetadata("Level", PluginEnums.FeatureLevel.Expert)]
    [ExportMetadata("Prerequisite", PluginEnums.Prerequisites.DBConnection)]
    [ExportMetadata("Name", @"DORRINEX-Installation\DBWatch Objekte")]
    [ExportMetadata("Type", "DBWatch_Objects")]
    [ExportMetadata("Info", "Datenbankobjekte mit ihren Clients, Watches und Locks")]
    [ExportMetadata("Order", 5)]
    [Export(typeof(IEnterpriseManagerPlugin))]
    public class DBWatch_Objects : IEnterpriseManagerPlugin
    {
        private PluginUserControl _userControl;

        public UserControl CreateUserControl(string view = "")
        {
            // Each call replaces the stored control; view is not evaluated.
            _userControl = new PluginUserControl();
            return _userControl;
        }

        public void Initialize(string function = "")
        {
            // Without a prior CreateUserControl this does nothing; function is not evaluated.
            if (_userControl != null)
            {
                _userControl.BuildUp();
            }
        }

        public bool TryDestroyUserControl()
        {
            if (_userControl != null)
            {
                // A control that refuses to close stays alive and the host gets false.
                if (_userControl.CanClose())
                {
                    _userControl.TearDown();
                    _userControl.Dispose();
                    _userControl = null;
                }
                else
                {
                    return false;
                }
            }

            // Also true when no control exists, so a second call after a successful one returns
            // true as well.
            return true;
        }

        public string Execute(object[] parameters)
        {
            // Execution without GUI has no effect and returns an empty string.
            return string.Empty;
        }

        public bool HasGUI
        {
            get { return true; }
        }

        public PluginSettings GetSettings()
        {
            return null;
        }
    }
}
