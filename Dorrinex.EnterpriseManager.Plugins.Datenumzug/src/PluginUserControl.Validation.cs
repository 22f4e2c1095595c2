using System;
using System.IO;

namespace Dorrinex.EnterpriseManager.Plugins.Datenumzug
{
    public partial class PluginUserControl
    {
        /// <summary>
        /// Prüft die gewählten Pfade und legt für sie das MigrationBO an (ein vorhandenes gilt weiter, solange
        /// Reset es nicht verworfen hat). False bei fehlendem oder gleichem Verzeichnis oder abweichendem
        /// Softwarestand, sonst true.
        /// </summary>
        private bool? IsValid()
        {
            string source = this.buttonEditSourceRoot.Text;
            string destination = this.buttonEditDestination.Text;
            this.buttonEditSourceRoot.ErrorText = string.Empty;
            this.buttonEditDestination.ErrorText = string.Empty;
            this._guiValid = false;

            if (string.IsNullOrWhiteSpace(source) || !Directory.Exists(source))
            {
                this.buttonEditSourceRoot.ErrorText = "Das Quellverzeichnis existiert nicht.";
                return false;
            }
            if (string.IsNullOrWhiteSpace(destination) || !Directory.Exists(destination))
            {
                this.buttonEditDestination.ErrorText = "Das Zielverzeichnis existiert nicht.";
                return false;
            }
            if (Path.GetFullPath(source).TrimEnd('\\', '/').Equals(Path.GetFullPath(destination).TrimEnd('\\', '/'), StringComparison.OrdinalIgnoreCase))
            {
                this.buttonEditDestination.ErrorText = "Quell- und Zielverzeichnis dürfen nicht gleich sein.";
                return false;
            }

            if (this._bo == null)
            {
                this._bo = new MigrationBO(source, destination, this._settings);
            }
            this._guiValid = true;

            return this.CheckStand(true);
        }
    }
}
