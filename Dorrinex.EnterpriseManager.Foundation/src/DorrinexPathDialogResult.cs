/*
 * Carries what a path dialog returns: the dialog result plus the entered name, installation path,
 * log path and UNC access.
 */
using System.Windows.Forms;

namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    public class DorrinexPathDialogResult
    {
        public DialogResult DialogResult { get; set; }

        public string Name { get; set; }

        public string InstallationPath { get; set; }

        public string LogPath { get; set; }

        public ConnectUNCWithCredentials.UNCAccessWithCredentials UncAccess { get; set; }
    }
}
