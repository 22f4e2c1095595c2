/*
 * Registers the data-move plugin with a MEF host through the exported interface and its metadata,
 * and hands the host a settings-bound user control. The host is expected to call CreateUserControl
 * before Initialize, because Initialize only builds up a control that already exists.
 * TryDestroyUserControl lets the control veto closing.
 */
using System;
using System.ComponentModel.Composition;
using Dorrinex.EnterpriseManager.Foundation.Plugin;

namespace Dorrinex.EnterpriseManager.Plugins.Datenumzug
{
    [Export(typeof(IEnterpriseManagerPlugin))]
    [ExportMetadata("Name", @"DORRINEX-Installation\Datenumzug")]
    [ExportMetadata("Type", @"Datenumzug")]
    [ExportMetadata("Level", PluginEnums.FeatureLevel.Professional)]
    [ExportMetadata("Prerequisite", PluginEnums.Prerequisites.OwnDatasource | PluginEnums.Prerequisites.RealInstalled | PluginEnums.Prerequisites.Connection | PluginEnums.Prerequisites.Datasource)]
    [ExportMetadata("Properties", PluginEnums.Properties.HasGUI)]
    [ExportMetadata("Order", 5)]
    public class Datenumzug : IEnterpriseManagerPlugin
    {
        private PluginSettings _settings;
        private const string _settingName = "Datenumzug";
        private PluginUserControl _userControl;
        public System.Windows.Forms.UserControl CreateUserControl(string view = "")
        {
            // Each call starts new settings under the fixed name and a new control that gets them
            // by reference, replacing any earlier pair.
            _settings = new PluginSettings(_settingName);
            _userControl = new PluginUserControl(ref _settings);
                
            return _userControl;
        }

        public void Initialize(string function = "")
        {
            if (_userControl != null)
            {
                _userControl.BuildUp();
            }
        }


        /// <summary>
        /// Does no work here and always returns an empty string.
        /// </summary>
        public string Execute(object[] parameters)
        {
            return string.Empty;
        }

        /// <summary>
        /// Returns null until CreateUserControl has run.
        /// </summary>
        public PluginSettings GetSettings()
        {
            return _settings;
        }

        public bool HasGUI
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns false, and keeps the control alive, only when the control refuses CanClose. With
        /// no control, or after tearing it down and disposing it, it returns true.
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
                {
                    return false;
                }
            }

            return true;
        }
    }
}
