/*
 * Exposes the log viewer as a MEF-exported host plugin that has a GUI but returns nothing from
 * Execute and no settings. CreateUserControl must come before Initialize, since Initialize only
 * builds up a control that already exists; TryDestroyUserControl then releases it.
 */
using Dorrinex.EnterpriseManager.Foundation.Plugin;
using System.ComponentModel.Composition;
using System.Windows.Forms;

namespace Dorrinex.EnterpriseManager.Plugins.SDNLogViewer
{
    [Export(typeof(IEnterpriseManagerPlugin))]
    [ExportMetadata("Name", @"DORRINEX-Installation\Kanzlei Cockpit Protokolle")]
    [ExportMetadata("Type", "SDNLogViewer")]
    [ExportMetadata("Info", "Kanzlei Cockpit Protokolle")]
    [ExportMetadata("Properties", PluginEnums.Properties.Provider)]
    [ExportMetadata("Level", PluginEnums.FeatureLevel.Server)]
    [ExportMetadata("Prerequisite", PluginEnums.Prerequisites.AdmnistratorPrerequisite | 
        PluginEnums.Prerequisites.AgencyPrerequisite | PluginEnums.Prerequisites.CashGroupPrerequisite |
        PluginEnums.Prerequisites.LeasePrerequisite)]
    public class SDNLogViewer : IEnterpriseManagerPlugin
    {
        private PluginUserControl _userControl;

        #region IEnterpriseManagerPlugin Member

        public System.Windows.Forms.UserControl CreateUserControl(string view = "")
        {
            // Each call creates a new control and stores it, and that stored instance is the one
            // Initialize and TryDestroyUserControl act on.
            _userControl = new PluginUserControl();
            return _userControl;
        }

        public void Initialize(string function = "")
        {
            if (_userControl != null)
                _userControl.BuildUp();
        }

        public string Execute(object[] parameters)
        {
            return string.Empty;
        }

        public PluginSettings GetSettings()
        {
            return null;
        }

        public bool HasGUI
        {
            get { return true; }
        }

        #endregion

        #region IEnterpriseManagerPlugin Member

        public bool TryDestroyUserControl()
        {
            if (_userControl != null)
            {
                // The control may veto closing; it is then left in place and false tells the
                // caller to keep it open.
                if (!_userControl.CanClose())
                    return false;
                _userControl.TearDown();
                _userControl.Dispose();
                _userControl = null;
            }

            // True also when no control exists, so repeated calls succeed.
            return true;
        }
        #endregion
    }
}
