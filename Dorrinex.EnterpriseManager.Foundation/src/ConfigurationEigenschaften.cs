/*
 * Shows one Configuration's properties in a dialog. The constructor binds the configuration's
 * database list to the grid and copies its name and paths into the editors. The browse buttons
 * only fill editor text; the two save buttons apply it. Saving the log folder forces a
 * "Protokolle" segment into the path, creates the folder if needed and hands it to the application
 * instance. Saving db.cfg prefers a UNC form of the path, writes it into Configuration, rebuilds
 * the database list and makes the grid read it again.
 */
using Dorrinex.EnterpriseManager.Foundation.Framework;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    public partial class ConfigurationEigenschaften : XtraForm
    {
        /// <summary>
        /// Log paths must contain this folder name. The test is a case-insensitive substring match,
        /// so a path such as C:\Daten\ProtokolleAlt already counts and gets nothing appended.
        /// </summary>
        private const string _logFolder = "Protokolle";

        /// <summary>
        /// Both InitializeGrid and SetInfosInTextEdits dereference this, so it must be assigned
        /// before either of them runs.
        /// </summary>
        public Configuration Configuration { get; set; }

        public ConfigurationEigenschaften(Configuration configuration)
        {
            InitializeComponent();
            Configuration = configuration;
            // InitializeComponent must come first because it creates the binding source and
            // editors that these calls fill.
            InitializeGrid();
            SetInfosInTextEdits();

        }

        private void InitializeGrid()
        {
            datenbankInfoBindingSource.DataSource = Configuration;
            // Mono drops the designer's DataMember while the data source is still a type: set it again.
            datenbankInfoBindingSource.DataMember = "DatenbankInfos";

            // The designer leaves the DbCfgName column hidden. It is shown only when at least one
            // database has a non-blank DbCfgName, and nothing here hides it again after the list
            // is rebuilt.
            if (Configuration.DatenbankInfos.Any(x => !string.IsNullOrWhiteSpace(x.DbCfgName)))
            {
                colDbCfgName.Visible = true;
            }
        }

        private void SetInfosInTextEdits()
        {
            Text = Text + " der Konfiguration " + Configuration.Bezeichnung;
            textEditBezeichnung.EditValue = Configuration.Bezeichnung;
            textEditInstallationsPfad.EditValue = Configuration.InstallationPfad;
            textEditDbLogPath.EditValue = Configuration.DatabaseLogFilePath;
            buttonEditLogFilePath.EditValue = Configuration.LogFilePfad;
            buttonEditDbCfg.EditValue = Configuration.DbCfgPfad;

            // A db.cfg path that the configuration supplied itself is locked, and its save button
            // is hidden. An empty path or one marked custom stays editable.
            if (!Configuration.CustomDbCfg && !string.IsNullOrWhiteSpace(Configuration.DbCfgPfad))
            {
                buttonEditDbCfg.Enabled = false;
                simpleButtonSaveDbCfg.Visible = false;
            }
        }

        // Events ==============================================================================
        private void ConfigurationEigenschaften_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Escape)
            {
                Close();
            }
        }

        private void ConfigurationEigenschaften_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Escape)
            {
                Close();
            }
        }

        private void ConfigurationEigenschaften_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void buttonEditLogFilePath_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
            {
                folderBrowserDialog.ShowNewFolderButton = true;
                // Starts from the current log folder. Nothing is stored until
                // simpleButtonSaveLogPath is clicked.
                folderBrowserDialog.SelectedPath = Configuration.LogFilePfad;

                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    var folder = folderBrowserDialog.SelectedPath;

                    // For example, picking D:\Logs gives D:\Logs\Protokolle, while
                    // D:\Logs\Protokolle is kept as it is.
                    if (!folder.ToLower().Contains(_logFolder.ToLower()))
                    {
                        folder = System.IO.Path.Combine(folder, _logFolder);
                    }

                    buttonEditLogFilePath.Text = folder;
                }
            }
        }

        private void simpleButtonSaveLogPath_Click(object sender, EventArgs e)
        {
            var logPath = buttonEditLogFilePath.Text;

            // The same rule is applied again because the editor text may have been typed by hand
            // rather than picked.
            if (!logPath.ToLower().Contains(_logFolder.ToLower()))
            {
                logPath = System.IO.Path.Combine(logPath, _logFolder);
            }

            var root = System.IO.Directory.GetDirectoryRoot(logPath);

            // Only a rooted path whose drive or share root exists is accepted.
            if (!string.IsNullOrEmpty(logPath) && System.IO.Path.IsPathRooted(logPath) && System.IO.Directory.Exists(root))
            {
                if (!System.IO.Directory.Exists(logPath))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(logPath);
                    }
                    catch (Exception exc)
                    {
                        MessageBox.Show(this, "Ordner konnte nicht angelegt werden." + Environment.NewLine + "\" " 
                            + exc.Message + "\"", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }

                // Checked again so that a failed CreateDirectory leaves the application's log path
                // unchanged after the error message.
                if (System.IO.Directory.Exists(logPath))
                {
                    Framework.Application.Instance.SetCurrentLogFilePath(logPath);
                }
            }
            else
            {
                MessageBox.Show(this, "Bitte einen absoluten Pfad angeben.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void simpleButtonSaveDbCfg_Click(object sender, EventArgs e)
        {
            string dbCfgPath = buttonEditDbCfg.Text;
            // When AppTools returns a non-empty UNC form, it replaces the typed path before
            // validation and storage.
            var unc = AppTools.GetUNCFromPath(dbCfgPath);

            if (!string.IsNullOrEmpty(unc))
            {
                dbCfgPath = unc;
            }

            // Accepts only an existing file whose extension is .cfg in any letter case.
            if (!string.IsNullOrEmpty(dbCfgPath)
                && System.IO.Path.HasExtension(dbCfgPath)
                && System.IO.Path.GetExtension(dbCfgPath).ToLower().Equals(".cfg")
                && System.IO.File.Exists(dbCfgPath))
            {
                Configuration.DbCfgPfad = dbCfgPath;
                // Marking the path custom keeps the db.cfg editor unlocked the next time
                // SetInfosInTextEdits shows this configuration.
                Configuration.CustomDbCfg = true;
                Configuration.CreateDatabseInfoList(true);
                // The list is refilled in place without notice: the grid reads it again.
                datenbankInfoBindingSource.ResetBindings(false);
            }
            else
            {
                MessageBox.Show(this, "Bitte geben Sie einen korrekten Pfad zur db.cfg der Konfiguration an.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void buttonEditDbCfg_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.CheckFileExists = true;
                openFileDialog.Multiselect = false;
                openFileDialog.Title = "DB.cfg auswählen";
                openFileDialog.Filter = "cfg-Datei (*.cfg)|*.cfg";
                // Browsing starts in the installation folder. The chosen file only fills the
                // editor; simpleButtonSaveDbCfg validates and stores it.
                openFileDialog.InitialDirectory = Configuration.InstallationPfad;

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    buttonEditDbCfg.Text = openFileDialog.FileName;
                }

            }
        }

        private void repositoryItemLookUpEdit1_EditValueChanged(object sender, EventArgs e)
        {
            if (sender is LookUpEdit)
            {
                gridControlDatenbanken.Refresh();
            }
        }
    }
}
