using System.Windows.Forms;

namespace Dorrinex.EnterpriseManager.Foundation.Plugin
{
    /// <summary>
    /// Vertrag, über den der Host ein Plugin (MEF-Export) anspricht.
    /// </summary>
    public interface IEnterpriseManagerPlugin
    {
        UserControl CreateUserControl(string view = "");

        void Initialize(string function = "");

        string Execute(object[] parameters);

        PluginSettings GetSettings();

        bool HasGUI { get; }

        /// <summary>
        /// Liefert false, solange das Steuerelement das Schließen verweigert.
        /// </summary>
        bool TryDestroyUserControl();
    }

    /// <summary>
    /// Benachrichtigungen des Hosts an das Steuerelement eines Plugins.
    /// </summary>
    public interface IPluginControlNotification
    {
        void BuildUp();

        bool CanClose();

        void TearDown();
    }

    /// <summary>
    /// Werte der Export-Metadaten eines Plugins.
    /// </summary>
    public static class PluginEnums
    {
        public enum FeatureLevel
        {
            Default,
            Professional,
            Expert,
            Server
        }

        [System.Flags]
        public enum Prerequisites
        {
            None = 0,
            OwnDatasource = 1,
            RealInstalled = 2,
            Connection = 4,
            Datasource = 8,
            AEMPluginMaintains = 16,
            DBConnection = 32,
            PluginLoginInformation = 64,
            AdmnistratorPrerequisite = 128,
            AgencyPrerequisite = 256,
            CashGroupPrerequisite = 512,
            LeasePrerequisite = 1024,
            RequiresLogin = 2048,
            RequiresNotTestMode = 4096
        }

        public enum Properties
        {
            HasGUI,
            OnlyPluginManager,
            Provider,
            UsePlugin
        }
    }
}
