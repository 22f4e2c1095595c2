/*
 * Registers a plugin with the host through MEF export metadata, which requires a login and a mode
 * other than test mode, and manages the lifetime of a single user control. Initialize only builds
 * up a control that already exists, so CreateUserControl has to be called first.
 * TryDestroyUserControl tears the control down only when the control agrees to close.
 */
using System.Windows.Forms;
using System.ComponentModel.Composition;
using Dorrinex.EnterpriseManager.Foundation.Plugin;

namespace Dorrinex.EnterpriseManager.Plugins.SDNRConnectExport
{
    [ExportMetadata("Level", PluginEnums.FeatureLevel.Default)]
    [ExportMetadata("Properties", PluginEnums.Properties.UsePlugin)]
    [ExportMetadata("Prerequisite", PluginEnums.Prerequisites.RequiresLogin | PluginEnums.Prerequisites.RequiresNotTestMode)]

    [ExportMetadata("Name", "DORRINEX-Installation\\Kanzlei Cockpit")]
    [ExportMetadata("Type", "SDNRConnectExport")]
    [ExportMetadata("Info", "Kanzlei Cockpit Konfiguration")]

    [Export(typeof(IEnterpriseManagerPlugin))]
    public class SDNRConnectExport : IEnterpriseManagerPlugin
    {
        /// <summary>
        /// Null until CreateUserControl runs, and null again after a successful
        /// TryDestroyUserControl.
        /// </summary>
        private PluginUserControl _userControl;

        public UserControl CreateUserControl(string view = "")
        {
            _userControl = new PluginUserControl();
            return _userControl;
        }

        /// <summary>
        /// Does nothing if no control has been created yet.
        /// </summary>
        public void Initialize(string function = "")
        {
            if (_userControl != null)
            {
                _userControl.BuildUp();
            }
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

        /// <summary>
        /// Returns false and keeps the control when CanClose refuses. Returns true when there was
        /// no control, or when the control was torn down, disposed and cleared.
        /// </summary>
        public bool TryDestroyUserControl()
        {
            if (_userControl != null)
            {

                if (_userControl.CanClose())
                {
                    _userControl.TearDown();
                    _userControl.Dispose();
                    _userControl = null;
                }
                else
                    return false;
            }

            return true;
        }
    }
}
