/*
 * Plugin entry point, exported through MEF with metadata that places it in the host's menu and
 * declares its prerequisites. It creates a PluginUserControl, builds it up on Initialize, and
 * disposes it only when the control agrees it can close. CreateUserControl must come before
 * Initialize, or Initialize does nothing. Execute and GetSettings return an empty string and null,
 * since all work happens in the GUI.
 */
using System.ComponentModel.Composition;
using System.Windows.Forms;

using Dorrinex.EnterpriseManager.Foundation.Plugin;

namespace Dorrinex.EnterpriseManager.Plugins.DocumentEncryption
{
  [ExportMetadata("Properties", PluginEnums.Properties.OnlyPluginManager)]
  [ExportMetadata("Level", PluginEnums.FeatureLevel.Expert)]
  [ExportMetadata("Prerequisite", PluginEnums.Prerequisites.AEMPluginMaintains
                                  | PluginEnums.Prerequisites.DBConnection
                                  | PluginEnums.Prerequisites.PluginLoginInformation )]
  [ExportMetadata("Name", @"DORRINEX-Installation\Dokumente verschlüsseln")]
  [ExportMetadata("Type", "documentEncryption")]
  [ExportMetadata("Info", "Verschlüsseln von Dokumenten der DORRINEX Software")]
  [ExportMetadata("Order", 5)]
  [Export(typeof(IEnterpriseManagerPlugin))]
  public class DocumentEncryption : IEnterpriseManagerPlugin
  {
    private PluginUserControl _userControl;

    public UserControl CreateUserControl(string view = "")
    {
      _userControl = new PluginUserControl();
      return _userControl;
    }

    public void Initialize(string function = "")
    {
      if (_userControl != null)
      {
        _userControl.BuildUp();
      }
    }

    public bool TryDestroyUserControl()
    {
      if (_userControl != null)
      {
        // If the control refuses to close, it stays alive and referenced, and false is returned to
        // the host.
        if (_userControl.CanClose())
        {
          _userControl.TearDown();
          _userControl.Dispose();
          // Clearing the field lets a later call return true without touching the disposed
          // control.
          _userControl = null;
        }
        else
        {
          return false;
        }
      }

      return true;
    }

    public string Execute(object[] parameters)
    {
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
