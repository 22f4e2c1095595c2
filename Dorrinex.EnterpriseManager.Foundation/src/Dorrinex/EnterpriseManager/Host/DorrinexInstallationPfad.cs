/*
 * Collects a name, an installation folder and a log folder for a new installation, and hands them
 * to the caller through Bezeichnung, GetInstallationsPfad, GetLogPfad and UncCredentialAccess once
 * the form closes with DialogResult.OK. The three EditValueChanged handlers keep the OK button
 * enabled only while all three fields hold text. The OK handler checks in sequence: reserved name,
 * path format, optional UNC mapping and network login, folder existence, then a case-insensitive
 * duplicate check against the application's configurations. Any failure leaves the form open with
 * an error text or a message box.
 */
using Dorrinex.EnterpriseManager.Foundation.Framework;
using Dorrinex.EnterpriseManager.Foundation.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Dorrinex.EnterpriseManager.Host
{
    public partial class DorrinexInstallationPfad : XtraForm
    {
        /// <summary>
        /// Static, so all instances share it; each constructor call overwrites it, and the OK
        /// handler compares the log field against it to decide whether to create that folder.
        /// </summary>
        private static string DefaultLogfilePfad = "";

        /// <summary>
        /// Stays null unless the OK handler had to show the remote login form and that form
        /// returned OK; the caller reads it after the dialog closes.
        /// </summary>
        public ConnectUNCWithCredentials.UNCAccessWithCredentials UncCredentialAccess { get; private set; }

        public DorrinexInstallationPfad(string defaultLogfilePath)
        {
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.Dorrinex.StandardSkin).Assembly);
            DevExpress.Skins.SkinManager.EnableFormSkins();

            InitializeComponent();
            // The default must be stored before SetDefaultLogpfad reads it; setting EditValue
            // there raises EditValueChanged, which re-evaluates the OK button.
            DefaultLogfilePfad = defaultLogfilePath;
            SetDefaultLogpfad();
            textEditBezeichnung.Focus();
        }

        /// <summary>
        /// Setze den Defaultwert für Logfilepfad
        /// </summary>
        private void SetDefaultLogpfad()
        {
            buttonEditLogfilePfad.EditValue = DefaultLogfilePfad;
        }

        public string Bezeichnung
        {
            get 
            {
                // Returns the raw text without trimming; the OK handler checks this same text
                // against the reserved name and existing configurations.
                return this.textEditBezeichnung.Text;
            }
        }

        public string GetInstallationsPfad()
        {
            // Returns the field text as typed; the normalized or UNC-mapped path built in the OK
            // handler stays local and is not written back, so the caller gets the unformatted
            // input.
            return this.buttonEditDorrinexPfad.Text;
        }

        public string GetLogPfad()
        {
            return this.buttonEditLogfilePfad.Text;
        }

        private void simpleButtonOK_Click(object sender, EventArgs e)
        {
            // Stays true until a check fails; the name check and the path-format check both run
            // even if the first fails, so both error texts can show at once.
            bool validInput = true;

            // Exact, case-sensitive match against the reserved name, so a different casing passes
            // here and is only caught later if a configuration of that name exists.
            if (this.textEditBezeichnung.Text.Equals("Standard-Konfiguration"))
            {
                validInput = false;
                this.textEditBezeichnung.ErrorText = string.Format("Die Bezeichnung \"{0}\" ist intern schon für die auf diesem Rechner registrierte Installation vergeben. Bitte wählen Sie eine andere Bezeichnung.", "Standard-Konfiguration");
            }
            else
            {
                this.textEditBezeichnung.ErrorText = "";
            }            

            // Clearing the old error first lets a corrected entry lose its marker. Before
            // normalization, "C:/Dorrinex" becomes "C:\Dorrinex".
            string formatedPath = this.buttonEditDorrinexPfad.Text;
            this.buttonEditDorrinexPfad.ErrorText = "";
            formatedPath = formatedPath.Replace('/', '\\');
            // A bare drive such as "D:" becomes "D:\" so it names the drive's root.
            if (formatedPath.EndsWith(":"))
            {
                formatedPath += "\\";
            }
            try
            {
                // The prepared path is normalized, and the result replaces formatedPath. If this
                // throws, the path counts as malformed and the OK click ends without closing.
                formatedPath = AppTools.NormalizePathLower(formatedPath, true);
            }
            catch
            {
                this.buttonEditDorrinexPfad.ErrorText = string.Format("Dieser Pfad hat ein falsches Format.{0}Bitte überprüfen Sie Ihre Eingabe.", Environment.NewLine);
                validInput = false;
            }

            
            if (validInput)
            {
                // A null or empty result keeps the normalized path; otherwise the UNC form is used
                // for every later check.
                string uncPath = AppTools.GetUNCFromPath(formatedPath);

                if (!string.IsNullOrEmpty(uncPath))
                {
                    formatedPath = uncPath;
                }
                // The login probe targets the "working" subfolder, while the existence check below
                // uses the installation folder itself; only the WrongPassword response opens the
                // login form.
                if (AppTools.PathNeedsLogin(System.IO.Path.Combine(formatedPath, "working")) == AppTools.PathCheckResponse.WrongPassword)
                {
                    using (RemoteLoginForm rlf = new RemoteLoginForm(System.IO.Path.Combine(formatedPath, "working"), true))
                    {
                        if (rlf.ShowDialog() == DialogResult.OK)
                        {
                            UncCredentialAccess = rlf.UncAccess;
                        }
                        else
                        {
                            this.buttonEditDorrinexPfad.ErrorText = "Kein Zugriff auf den Pfad möglich.";
                            // Returning here skips the existence and duplicate checks and keeps
                            // the dialog open with the error on the path field.
                            return;
                        }
                    }
                }

                // wenn vorhandener Pfad gefunden wurde, dann OK möglich, sonst bleibt Dialog offen
                if (System.IO.Directory.Exists(formatedPath))
                {
                    //besteht der Defaultpfad für Logfiles noch nicht, dann erzeuge Verzeichnis
                    if (this.buttonEditLogfilePfad.Text == DefaultLogfilePfad && !System.IO.Directory.Exists(DefaultLogfilePfad))
                    {
                        // Only the untouched default log folder is created; a log path the user
                        // changed is neither checked nor created here.
                        System.IO.Directory.CreateDirectory(DefaultLogfilePfad);
                    }

                    //prüft Bezeichnung, wenn keine Überschneidung, dann Dialog mit OK schließen sonst Warnmeldung
                    if (Foundation.Framework.Application.Instance.Configurations.Cast<Configuration>().Where(conf => conf.Bezeichnung.ToLower().Equals(this.textEditBezeichnung.Text.ToLower())).FirstOrDefault() == null)
                    {
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show("Es existiert schon eine Konfiguration mit derselben Bezeichnung. Bitte wählen Sie eine andere Bezeichnung für die neu an zu legende Konfiguration.", "doppelter Konfigurationseintrag", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                else
                {
                    MessageBox.Show(string.Format("Dieser Pfad existiert nicht oder ist nicht erreichbar.{0}Bitte überprüfen Sie Ihre Eingabe.", Environment.NewLine), "Pfad nicht gefunden!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }                
            }
        }

        private void textEditBezeichnung_EditValueChanged(object sender, EventArgs e)
        {
            ProofEnableOKButton();
        }

        private void buttonEditDorrinexPfad_EditValueChanged(object sender, EventArgs e)
        {
            ProofEnableOKButton();
        }

        private void buttonEditLogfilePfad_EditValueChanged(object sender, EventArgs e)
        {
            ProofEnableOKButton();
        }

        private void ProofEnableOKButton()
        {
            // All three fields must be non-empty; whitespace counts as content, so a name of "  "
            // still enables OK.
            if (!IsEmpty(this.buttonEditLogfilePfad) && !IsEmpty(this.buttonEditDorrinexPfad) && !IsEmpty(this.textEditBezeichnung))
            {
                this.simpleButtonOK.Enabled = true;
            }
            else
            {
                this.simpleButtonOK.Enabled = false;
            }
        }

        private bool IsEmpty(TextEdit textEdit)
        {
            // Only null or empty counts as empty; no trimming is done.
            if (string.IsNullOrEmpty(textEdit.Text))
            {
                return true;
            }

            return false;
        }

        private void buttonEditDorrinexPfad_Properties_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Cancelling leaves the field unchanged; a chosen folder goes into EditValue, which
            // raises EditValueChanged and re-evaluates the OK button.
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = "Wählen Sie den Ordner einer DORRINEX-Installation aus. Sollte sich jener im Netzwerk befinden, müssen Sie ggf. das Kontextmenü verwenden und \"Öffnen\" auswählen.";
            folderBrowserDialog.ShowNewFolderButton = true;
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                this.buttonEditDorrinexPfad.EditValue= folderBrowserDialog.SelectedPath;
            }           
            folderBrowserDialog.Dispose();
        }

        private void buttonEditLogFile_Properties_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            // The chosen log folder is not checked for existence here or in the OK handler.
            folderBrowserDialog.Description = "Wählen Sie einen Ordner, in welchen EMT-Protokolle gespeichert werden sollen aus. Sollte sich jener im Netzwerk befinden, müssen Sie ggf. das Kontextmenü verwenden und \"Öffnen\" auswählen.";
            folderBrowserDialog.ShowNewFolderButton = true;
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                buttonEditLogfilePfad.EditValue = folderBrowserDialog.SelectedPath;
            }
            folderBrowserDialog.Dispose();
        }
    }
}
