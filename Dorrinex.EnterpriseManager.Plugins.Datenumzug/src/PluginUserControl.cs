/*
 * Drives a data-migration screen that copies files from a chosen source installation directory
 * into a destination directory, running validation and copying on a BackgroundWorker so the UI
 * stays responsive. Toolbar clicks pick a WorkerStartMode, EnableControls locks the inputs,
 * ResetBackgroundWorker builds a fresh worker, and DoWork calls the migration object's Validate or
 * MigrateAll with that worker. Progress comes back through ProgressChanged into the two progress
 * bars and the status labels, and RunWorkerCompleted turns the result into the next Start caption
 * and the tri-state _isValid flag. Changing a path or the database section drops validation, and
 * Reset discards the migration object when its paths no longer match the text boxes. Settings are
 * loaded in BuildUp and written back in TearDown.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Dorrinex.EnterpriseManager.Plugins.Datenumzug
{
    using Dorrinex.EnterpriseManager.Foundation.Framework;
    using Dorrinex.EnterpriseManager.Foundation.LogManager;
    using Dorrinex.EnterpriseManager.Foundation.Plugin;
    using Dorrinex.EnterpriseManager.Foundation.UI;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;

    public partial class PluginUserControl : XtraUserControl, IPluginControlNotification
    {
        /// <summary>
        /// Recreated by ResetBackgroundWorker before every run, so handlers from an earlier run
        /// never fire twice; it stays null until the first Validate or Start starts a worker.
        /// </summary>
        private BackgroundWorker _backgroundWorkerMigration;

        /// <summary>
        /// Holds paths, selected directories, counts and error messages for the migration; Reset
        /// and TearDown dispose it and set it to null. DoWork, the completion handler and
        /// simpleButtonSourceDirs_Click read it directly, so it must be set before they run.
        /// </summary>
        private MigrationBO _bo;
        /// <summary>
        /// False while DoWork runs and set back to true at the end of RunWorkerCompleted; CanClose
        /// returns it to the host.
        /// </summary>
        private bool _canClose = true;
        private PluginSettings _settings;
        private bool _guiValid;
        /// <summary>
        /// Tri-state: false means not validated or invalid, true means validated, null means
        /// validation found only errors that allow continuing. Start treats true and null alike
        /// (anything but false) and copies without validating again.
        /// </summary>
        private bool? _isValid = false;
        /// <summary>
        /// Mode of the last run, assigned inside DoWork; it stays None until the first run and is
        /// read by RunWorkerCompleted and by the next Start click.
        /// </summary>
        private WorkerStartMode _startMode;
        private ConnectUNCWithCredentials.UNCAccessWithCredentials _uncAccess;

        /// <summary>
        /// Stores the caller's settings object; the controls are filled from it later in BuildUp,
        /// not here. EnableControls(true) runs before Reset, so Reset has the last word and the
        /// source-directory button and database combo box end up disabled.
        /// </summary>
        public PluginUserControl(ref PluginSettings settings)
        {
            InitializeComponent();

            // The destination defaults to the installation path of the current configuration;
            // Reset below copes with _bo still being null at this point.
            this.buttonEditDestination.EditValue = Application.Instance.CurrentConfiguration.InstallationPfad;

            // get plugin settings
            this._settings = settings;

            // Grundzustände von GUI herstellen
            this.EnableControls(true);

            // Zustand zurücksetzen
            this.Reset();
        }

        /// <summary>
        /// Einstellungen laden
        /// </summary>
        private void LoadGUISettings()
        {
            // Each key is optional; a missing key leaves the control at its designer default.
            if (this._settings["stopServices"] != null)
            {
                bool value = false;
                // Only the first value is used; text that bool.TryParse rejects leaves value
                // false, so an unreadable entry unchecks the box. SaveGUISettings writes
                // bool.ToString() output such as True, which parses back.
                bool.TryParse(this._settings["stopServices"].GetValueAt(0), out value);
                this.checkEditPullStopService.Checked = value;
            }

            if (this._settings["overwrite"] != null)
            {
                bool value = false;
                bool.TryParse(this._settings["overwrite"].GetValueAt(0), out value);
                this.checkEditPullOverwrite.Checked = value;
            }

            if (this._settings["sourceDir"] != null)
            {
                this.buttonEditSourceRoot.Text = this._settings["sourceDir"].GetValueAt(0);
            }

            // The mail flag is read through FirstOrDefault, so a setting with no values also
            // yields false, because TryParse on null fails.
            bool sendMail = false;
            if (this._settings[PluginSettingName.SendMail] != null)
            {
                bool.TryParse(this._settings[PluginSettingName.SendMail].FirstOrDefault(), out sendMail);
            }
            // Down is the pressed state of the check-style mail button; SetBoOptions later copies
            // it onto the migration object.
            this.barLargeButtonItemMail.Down = sendMail;
        }

        /// <summary>
        /// Einstellungen speichern
        /// </summary>
        private void SaveGUISettings()
        {
            // For each key, a missing setting is created with one value and an existing one has
            // value 0 overwritten, so index 0 always holds the value that LoadGUISettings reads
            // back.
            if (this._settings["stopServices"] == null)
            {
                _settings.Add(new PluginSetting(PluginSettingType.String, "stopServices", new System.Collections.Generic.List<string> { this.checkEditPullStopService.Checked.ToString() }));
            }
            else
            {
                this._settings["stopServices"].SetValueAt(0, this.checkEditPullStopService.Checked.ToString());
            }

            if (this._settings["overwrite"] == null)
            {
                _settings.Add(new PluginSetting(PluginSettingType.String, "overwrite", new System.Collections.Generic.List<string> { this.checkEditPullOverwrite.Checked.ToString() }));
            }
            else
            {
                this._settings["overwrite"].SetValueAt(0, this.checkEditPullOverwrite.Checked.ToString());
            }

            // A blank source box leaves any stored sourceDir untouched instead of saving an empty
            // path.
            if (!string.IsNullOrWhiteSpace(this.buttonEditSourceRoot.Text))
            {
                if (this._settings["sourceDir"] == null)
                {
                    _settings.Add(new PluginSetting(PluginSettingType.String, "sourceDir", new System.Collections.Generic.List<string> { this.buttonEditSourceRoot.Text }));
                }
                else
                {
                    this._settings["sourceDir"].SetValueAt(0, this.buttonEditSourceRoot.Text);
                }
            }

            // setting lists
            if (this._settings[PluginSettingName.SendMail].Any())
            {
                this._settings[PluginSettingName.SendMail].SetValueAt(0, this.barLargeButtonItemMail.Down.ToString());
            }
            else
            {
                this._settings[PluginSettingName.SendMail].AddValue(this.barLargeButtonItemMail.Down.ToString());
            }

            this._settings.Save();
        }

        /// <summary>
        /// Steuerelemente der Benutzeroberfläche auf Standardzustand zurücksetzen
        /// </summary>
        public void Reset()
        {
            // Pfade haben sich bei BO geänder -> MigrationsBO muss neu instanziiert werden
            if (this._bo != null)
            {
                // Paths are compared case-insensitively through ToUpper, so C:\Data and c:\DATA
                // count as the same and the object is kept. A null path on the object never counts
                // as a change for that side.
                if ((this._bo.SourceDirPath != null && !this._bo.SourceDirPath.ToUpper().Equals(this.buttonEditSourceRoot.Text.ToUpper()))
                    || (this._bo.DestinationDirPath != null && !this._bo.DestinationDirPath.ToUpper().Equals(this.buttonEditDestination.Text.ToUpper())))
                {
                    // Disposing here forces a new migration object for the new paths; the listed
                    // database sections came from the old object, so the combo box is emptied as
                    // well.
                    this._bo.Dispose();
                    this._bo = null;

                    this.comboBoxEditDbSections.Properties.Items.Clear();
                }
            }

            // GUI is nicht gültig
            this._guiValid = false;

            // Migration ist nicht gültig
            this._isValid = false;

            // Counters and the phase label go back to placeholders so no figures from the previous
            // paths stay visible.
            this.labelControlFileCount.Text = "0";
            this.labelControlPhase.Text = "-";

            this.labelControlSize.Text = "0";
            this.simpleButtonShowErrorForm.Visible = false;

            // Cancel is shown only while a worker runs; the Start caption also drops any retry or
            // ignore-errors wording left by RunWorkerCompleted.
            this.barLargeButtonItemCancel.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barLargeButtonItemStart.Caption = "Starten";

            // Quellverzeichnisse nicht zugänglich
            this.simpleButtonSourceDirs.Enabled = this.comboBoxEditDbSections.Enabled = false;
            // The directory selection button and database combo stay disabled until something
            // enables them again, for example EnableControls(true) after a run completes.
            this.comboBoxEditDbSections.Visible = false;

            // Prorgess Bar Pull Phase
            this.progressBarMain.Value = 0;
            // Maximum goes back to 100 because the main bar's maximum is set to the reported item
            // count during a run.
            this.progressBarMain.Maximum = 100;

            this.progressBarDetail.Value = 0;

            // Refresh repaints synchronously, so the cleared state shows even when a long
            // operation follows on the UI thread.
            this.Refresh();
        }

        /// <summary>
        /// Recreate worker
        /// </summary>
        private void ResetBackgroundWorker()
        {
            // Handlers are detached before disposal so the old worker keeps no references to this
            // control; the new worker gets fresh handlers below.
            if (this._backgroundWorkerMigration != null)
            {
                this._backgroundWorkerMigration.DoWork -= new DoWorkEventHandler(this.backgroundWorkerMigration_DoWork);
                this._backgroundWorkerMigration.ProgressChanged -= new ProgressChangedEventHandler(this.backgroundWorkerMigration_ProgressChanged);
                this._backgroundWorkerMigration.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(this.backgroundWorkerMigration_RunWorkerCompleted);
                this._backgroundWorkerMigration.Dispose();
                this._backgroundWorkerMigration = null;
            }

            this._backgroundWorkerMigration = new BackgroundWorker();
            // Both flags must be true, otherwise ReportProgress and CancelAsync throw
            // InvalidOperationException.
            this._backgroundWorkerMigration.WorkerReportsProgress = true;
            this._backgroundWorkerMigration.WorkerSupportsCancellation = true;
            this._backgroundWorkerMigration.DoWork += new DoWorkEventHandler(this.backgroundWorkerMigration_DoWork);
            this._backgroundWorkerMigration.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorkerMigration_ProgressChanged);
            this._backgroundWorkerMigration.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorkerMigration_RunWorkerCompleted);
        }

        /// <summary>
        /// Schaltflächen aktivieren/deaktivieren
        /// </summary>
        private void EnableControls(bool enable)
        {
            // The bars are cleared only when locking for a run, so with enable true the final
            // values of the finished run stay visible.
            if (!enable)
            {
                this.progressBarMain.Value = 0;
                this.progressBarMain.Maximum = 100;

                this.progressBarDetail.Value = 0;
            }

            // Every input that changes paths or options follows enable, so nothing can be edited
            // while a worker runs.
            this.buttonEditSourceRoot.Enabled = enable;
            this.buttonEditDestination.Enabled = enable;

            this.barLargeButtonItemStart.Enabled = enable;
            this.barLargeButtonItemValidate.Enabled = enable;

            this.simpleButtonSourceDirs.Enabled = enable;

            this.simpleButtonShowErrorForm.Enabled = enable;
            this.checkEditPullOverwrite.Enabled = enable;
            this.checkEditPullStopService.Enabled = enable;

            this.comboBoxEditDbSections.Enabled = enable;

            // Mail
            this.barLargeButtonItemMail.Enabled = (Application.Instance.GlobalConfig.MailConfig.Enabled && !Application.Instance.GlobalConfig.MailConfig.SendInAllPlugins);
            // The mail button is enabled only when mail is configured and not already sent by
            // every plugin; when it is disabled, its tooltip is replaced by the activation info
            // from the global mail configuration.
            if (!this.barLargeButtonItemMail.Enabled)
            {
                this.barLargeButtonItemMail.SuperTip.Items.Clear();
                this.barLargeButtonItemMail.SuperTip.Items.Add(Application.Instance.GlobalConfig.MailConfig.ActivationInfo);
            }
        }

        /// <summary>
        /// Returns true only when no message was collected; a non-local destination (when
        /// localTarget is set) and a version mismatch are combined into one dialog and also become
        /// the destination box's error text.
        /// </summary>
        private bool CheckStand(bool localTarget)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (localTarget && !this._bo.DestinationLoginData.IsLocal)
            {
                sb.AppendLine("Das Zielverzeichnis darf nur auf dem lokalen Rechner gewählt werden.");
            }
            // The sign picks the message: positive means, by the message text, the source
            // installation is newer, negative means this machine is newer, and zero adds nothing.
            int result = this._bo.CompareTargetToSourceStand();
            if (result > 0)
            {
                sb.AppendLine("Das Plugin kann nicht verwendet werden, da die DORRINEX Software auf dem Quell-System neuer ist als auf dem Ziel-System. Bitte aktualisieren Sie die DORRINEX Software auf diesem System und starten die Migration erneut.");
            }
            else if (result < 0)
            {
                sb.AppendLine("Das Plugin kann nicht verwendet werden, da die DORRINEX Software auf diesem Computer neuer ist als auf dem Quell-System. Bitte aktualisieren Sie die DORRINEX Software auf dem Quell-System und starten die Migration erneut.");
            }
            if (sb.Length > 0)
            {
                this.buttonEditDestination.ErrorText = sb.ToString();
                MessageBox.Show(sb.ToString(), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                this.buttonEditDestination.Focus();
            }
            return sb.Length == 0;
        }

        #region IPluginControlNotification Members

        /// <inheritdoc/>
        public void BuildUp()
        {
            // This is where the controls receive their stored values; the constructor only keeps
            // the settings reference.
            this.LoadGUISettings();
        }

        /// <inheritdoc/>
        public bool CanClose()
        {
            // False from the start of DoWork until RunWorkerCompleted has finished.
            return this._canClose;
        }

        /// <inheritdoc/>
        public void TearDown()
        {
            // save settings
            this.SaveGUISettings();

            // Selected paths are saved before Dispose because they are written through the
            // migration object itself.
            if (this._bo != null)
            {
                // save migration settings
                this._bo.SaveSelectedPathsSetting();

                // clean up
                this._bo.Dispose();
                this._bo = null;
            }
        }
        #endregion

        #region Hintergrundworker

        /// <summary>
        /// Runs on a pool thread and passes the worker by ref so the migration object can report
        /// progress through it. Whatever is stored in e.Result is read as a bool by
        /// RunWorkerCompleted.
        /// </summary>
        private void backgroundWorkerMigration_DoWork(object sender, DoWorkEventArgs e)
        {
            this._canClose = false;

            BackgroundWorker bWorker = sender as BackgroundWorker;
            if (bWorker != null)
            {
                if (e.Argument is WorkerStartMode)
                {
                    _startMode = (WorkerStartMode)e.Argument;

                    switch (_startMode)
                    {
                        case WorkerStartMode.Validate:
                            e.Result = this._bo.Validate(ref bWorker);
                            break;
                        case WorkerStartMode.ValidateAndRun:
                            // The validation result goes into _isValid as well as deciding the
                            // copy, so RunWorkerCompleted can tell a failed validation from a
                            // failed copy; false skips MigrateAll and returns false.
                            this._isValid = this._bo.Validate(ref bWorker);
                            if (this._isValid == true)
                            {
                                e.Result = this._bo.MigrateAll(false, ref bWorker);
                            }
                            else
                            {
                                e.Result = false;
                            }
                            break;
                        case WorkerStartMode.Run:
                            // Run and Rerun copy unless validation is known to have failed; with
                            // _isValid false, Result stays null, so RunWorkerCompleted finds no
                            // bool and just restores the default Start state. Rerun differs only
                            // in passing true to MigrateAll.
                            if (this._isValid != false)
                            {
                                e.Result = this._bo.MigrateAll(false, ref bWorker);
                            }
                            break;
                        case WorkerStartMode.Rerun:
                            if (this._isValid != false)
                            {
                                e.Result = this._bo.MigrateAll(true, ref bWorker);
                            }
                            break;
                    }
                }
                else if (e.Argument == null)
                {
                    // A null argument copies without checking _isValid; every handler in this
                    // class passes a WorkerStartMode.
                    e.Result = this._bo.MigrateAll(false, ref bWorker);
                }
            }
        }

        /// <summary>
        /// Raised on the thread that called RunWorkerAsync, here the UI thread, so controls can be
        /// updated directly. Reports whose UserState is not a ProgressEventArgs are ignored.
        /// </summary>
        private void backgroundWorkerMigration_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ProgressEventArgs args = e.UserState as ProgressEventArgs;
            if (args != null)
            {
                ProgressBar bar = null;
                // Any bar type other than MainBar drives the detail bar.
                if (args.BarType == ProgressEventArgs.ProgressBarType.MainBar)
                {
                    bar = progressBarMain;
                }
                else
                {
                    bar = progressBarDetail;
                }

                this.labelControlPhase.Text = args.InfoText;

                // Phase text containing the word Fehler turns red; every other report resets it to
                // black.
                if (args.InfoText.Contains("Fehler"))
                {
                    this.labelControlPhase.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    this.labelControlPhase.ForeColor = System.Drawing.Color.Black;
                }

                switch (args.Type)
                {
                    case ProgressEventArgs.ProgressType.Done:
                        // indicate progress bar is done
                        if (bar != null)
                        {
                            // On Done the main bar is filled to its reported total, e.g. MaxCount
                            // 250 sets Maximum and Value to 250, and the size and file count
                            // labels take the object's figures; the detail bar works in percent
                            // and is filled to 100.
                            if (args.BarType == ProgressEventArgs.ProgressBarType.MainBar)
                            {
                                this.labelControlSize.Text = this._bo.DirSizeToCopy.ToString();
                                this.labelControlFileCount.Text = this._bo.FilesToCopy.ToString();

                                bar.Maximum = (int)args.MaxCount;
                                bar.Value = (int)args.MaxCount;
                            }
                            else
                            {
                                bar.Maximum = 100;
                                bar.Value = 100;
                            }
                        }
                        break;

                    case ProgressEventArgs.ProgressType.Error:
                        // The modal box blocks only the UI thread; the worker is not paused by it.
                        MessageBox.Show(args.InfoText, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        break;

                    case ProgressEventArgs.ProgressType.Init:
                        if (bar != null)
                        {
                            if (args.BarType == ProgressEventArgs.ProgressBarType.MainBar)
                            {
                                this.labelControlSize.Text = this._bo.DirSizeToCopy.ToString();
                                this.labelControlFileCount.Text = this._bo.FilesToCopy.ToString();

                                // The main bar's maximum follows MaxCount and is reassigned only
                                // when it differs; the detail bar is kept at a range of 0 to 100.
                                if (bar.Maximum != (int)args.MaxCount)
                                {
                                    bar.Maximum = (int)args.MaxCount;
                                }
                            }
                            else
                            {
                                if (bar.Maximum != 100)
                                {
                                    bar.Maximum = 100;
                                }
                            }
                        }
                        break;

                    case ProgressEventArgs.ProgressType.Update:
                        if (bar != null)
                        {
                            string barValue = bar.Value.ToString();
                            string[] arr = bar.Value.ToString().Split('/');
                            if (arr.Length > 1)
                            {
                                barValue = arr[1];
                            }

                            // Labels and bar change only when the reported count differs from the
                            // bar's current value, e.g. Value 40 and CurrentCount 40 skips the
                            // update.
                            if (!barValue.Equals(args.CurrentCount.ToString()))
                            {
                                if (args.BarType == ProgressEventArgs.ProgressBarType.MainBar)
                                {
                                    // The main bar's label shows remaining files: MaxCount 250 and
                                    // CurrentCount 40 display 210. Detail reports instead show the
                                    // name of the current item.
                                    this.labelControlCurrentFileCount.Text = (args.MaxCount - args.CurrentCount).ToString();
                                }
                                else
                                {
                                    this.labelControlCurrentFile.Text = args.CurrentItem;
                                }

                                // Maximum is raised to MaxCount before Value is set, because
                                // ProgressBar throws ArgumentOutOfRangeException for a value above
                                // Maximum.
                                if (args.CurrentCount > (ulong)bar.Maximum)
                                { // fängt komische Sonderfälle ab
                                    bar.Maximum = (int)args.MaxCount;
                                }

                                bar.Value = (int)args.CurrentCount;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork ends, whether it returned or threw. It decides the
        /// Start button: enabled as Starten by default, Starten, Fehler ignorieren when validation
        /// found only continuable errors, a retry caption when a copy skipped files, or disabled
        /// when a blocking error exists.
        /// </summary>
        private void backgroundWorkerMigration_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Cursor = Cursors.Default;
            // enable controls
            this.EnableControls(true);

            // indicate start button state
            bool canStart = true;
            string buttonCaption = "Starten";

            if (sender != null)
            {
                this.Cursor = Cursors.Default;
                bool migrationSuccessful = true;

                // Error is checked first because reading Result after an exception in DoWork
                // throws; a null Result (Run with _isValid false) falls through both branches.
                if (e.Error == null && e.Result is bool)
                {
                    migrationSuccessful = (bool)e.Result;

                    // GUI with error information
                    this.simpleButtonShowErrorForm.Visible = !migrationSuccessful;

                    // migration unsuccessfull
                    if (!migrationSuccessful)
                    {
                        // Only a plain Validate writes its failure into _isValid here;
                        // ValidateAndRun already set it inside DoWork.
                        if (_startMode == WorkerStartMode.Validate)
                        {
                            this._isValid = migrationSuccessful;
                        }

                        // The dialog shows all collected error messages before the Start state is
                        // decided.
                        using (CopyErrorForm dlg = new CopyErrorForm(this._bo.ErrorMessages))
                        {
                            dlg.ShowDialog(this);
                        }

                        if (this._isValid == false)
                        {
                            // After a failed validation, errors that all allow continuing switch
                            // _isValid to null, which lets the next Start copy without validating
                            // again; any blocking error disables Start until a later run
                            // completes.
                            if (_startMode == WorkerStartMode.Validate || _startMode == WorkerStartMode.ValidateAndRun)
                            {
                                var blockingErrors = this._bo.ErrorMessages.Where(err => !err.CanContinue);
                                if (blockingErrors != null)
                                {
                                    if (!blockingErrors.Any())
                                    {
                                        buttonCaption = "Starten, Fehler ignorieren";
                                        // Example: Validate returns false with two messages, both
                                        // with CanContinue true; _isValid becomes null, the
                                        // caption offers to ignore the errors, and the next click
                                        // starts WorkerStartMode.Run.
                                        this._isValid = null;
                                        // Anzeigen, dass bei einem neuen Start die bereits kopierten Dateien übersprungen werden
                                        this.labelControlSize.Text = this._bo.DirSizeToCopy.ToString();
                                        this.labelControlFileCount.Text = this._bo.FilesToCopy.ToString();
                                        this.labelControlCurrentFileCount.Text = this._bo.FilesToCopy.ToString();
                                    }
                                    else
                                    {
                                        canStart = false;
                                    }
                                }
                            }
                        }

                        // After a copying mode, any SkippedFile message switches the caption to
                        // the retry text; the next Start then sends Rerun, as chosen in
                        // barLargeButtonItemStart_ItemClick.
                        if (_startMode == WorkerStartMode.Run || _startMode == WorkerStartMode.Rerun || _startMode == WorkerStartMode.ValidateAndRun)
                        {
                            if (this._bo.ErrorMessages.Where(err => err.Type == ErrorMessage.ErrorType.SkippedFile).Any())
                            {
                                buttonCaption = "Übersprungene Dateien nochmals versuchen zu kopieren.";
                            }
                        }
                    }
                    else
                    {
                        // A successful Validate marks the migration valid so the next Start copies
                        // directly, and shows the object's current size and file count.
                        if (_startMode == WorkerStartMode.Validate)
                        {
                            // Anzeigen, dass bei einem neuen Start die bereits kopierten Dateien übersprungen werden
                            this.labelControlSize.Text = this._bo.DirSizeToCopy.ToString();
                            this.labelControlFileCount.Text = this._bo.FilesToCopy.ToString();

                            this._isValid = true;
                        }
                    }
                }
                else if (e.Error != null)
                {
                    // Exceptions from DoWork surface here as a message box; the Start button still
                    // falls back to the defaults below.
                    MessageBox.Show(e.Error.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }

            // These lines run for every outcome, so Cancel is hidden and closing is allowed again
            // even after an exception.
            this.barLargeButtonItemStart.Enabled = canStart;
            this.barLargeButtonItemStart.Caption = buttonCaption;
            this.barLargeButtonItemCancel.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this._canClose = true;
        }
        #endregion

        #region GUI Steuerung

        /// <summary>
        /// Choosing a destination through the dialog drops validation; DoValidate then runs the
        /// editor's validation, which raises its Validating event.
        /// </summary>
        private void buttonEditTarget_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog { Description = "Zielverzeichnis auswählen:" })
            {
                // disable new folder button
                dialog.ShowNewFolderButton = false;

                if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    this.buttonEditDestination.Text = dialog.SelectedPath;

                    // Pfade haben sich geänder -> MigrationsBO ist nicht mehr gültig
                    this._isValid = false;

                    this.buttonEditDestination.DoValidate();
                }
            }
        }

        /// <summary>
        /// valid starts true, so a migration object that already has a source path skips IsValid;
        /// only an empty source path calls it, and only an explicit false stops the dialog from
        /// opening.
        /// </summary>
        private void simpleButtonSourceDirs_Click(object sender, EventArgs e)
        {
            // Validate test
            bool? valid = true;

            // still not tested
            if (string.IsNullOrWhiteSpace(this._bo.SourceDirPath))
            {
                valid = IsValid();
            }

            if (valid != false)
            {
                this.Cursor = Cursors.WaitCursor;

                // The cursor is reset before ShowDialog, so the wait cursor covers only building
                // the form.
                using (ChooseDirectoriesForm dlg = new ChooseDirectoriesForm(this._bo.SelectedDirList))
                {
                    this.Cursor = Cursors.Default;
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        this._bo.SelectedDirList = dlg.Selected;

                        // File count and size are recomputed only when the selection changed; the
                        // labels are refreshed after every OK either way.
                        if (dlg.ChangedSelectedItems)
                        {
                            this._bo.ResetSelectedPaths();
                            this._bo.SetFileCountAndSize();

                            // Saving from the dialog is opt-in; TearDown also calls
                            // SaveSelectedPathsSetting on the object when the control is closed.
                            if (dlg.SaveSelection)
                            {
                                this._bo.SaveSelectedPathsSetting();
                            }
                        }

                        this.labelControlFileCount.Text = this._bo.FilesToCopy.ToString();
                        this.labelControlSize.Text = this._bo.DirSizeToCopy.ToString();
                    }
                }
            }
        }

        private void buttonEditSourceRoot_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog { Description = "Quellinstallationsverzeichnis auswählen:" })
            {
                // disable new folder button
                dialog.ShowNewFolderButton = false;

                if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    // Reset runs right after the new text is set, so the old migration object is
                    // dropped if its source path no longer matches.
                    this.buttonEditSourceRoot.Text = dialog.SelectedPath;

                    this.Reset();

                    this.buttonEditSourceRoot.DoValidate();
                }
            }
        }

        /// <summary>
        /// Copies the two option check boxes and the mail toggle onto the migration object; both
        /// Start paths call it before the worker starts, the Validate button does not.
        /// </summary>
        private void SetBoOptions()
        {
            this._bo.Overwrite = this.checkEditPullOverwrite.Checked;
            this._bo.StopDorrinexServices = this.checkEditPullStopService.Checked;
            this._bo.EMailInPluginActivated = this.barLargeButtonItemMail.Down;
        }

        private void barLargeButtonItemStart_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Anything but false (true or null) starts copying right away; false validates first
            // through ValidateAndRun.
            if (this._isValid != false)
            {
                this.Cursor = Cursors.WaitCursor;

                bool hasSkippedFiles = false;

                if (this._bo != null)
                {
                    // Skipped files from the previous run make the next start a Rerun, but only
                    // when the previous mode was Run or ValidateAndRun.
                    hasSkippedFiles = this._bo.ErrorMessages.Where(err => err.Type == ErrorMessage.ErrorType.SkippedFile).Any();

                    this.SetBoOptions();
                }

                // Kopie starten                
                // deactivate controls
                this.EnableControls(false);

                // Activate Abortion
                this.barLargeButtonItemCancel.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;

                // using new thread
                this.ResetBackgroundWorker();

                // start Worker
                this._backgroundWorkerMigration.RunWorkerAsync((_startMode == WorkerStartMode.Run || _startMode == WorkerStartMode.ValidateAndRun) && hasSkippedFiles ? WorkerStartMode.Rerun : WorkerStartMode.Run);
            }
            else
            {
                // Validierung, wenn der Benutzer nicht explizit die Validierung startet
                var valid = IsValid();
                // IsValid returns a nullable bool; only an explicit false stops here, and then no
                // worker starts and the controls stay enabled.
                if (valid != false)
                {
                    this.Cursor = Cursors.WaitCursor;
                    this.SetBoOptions();

                    // deactivate controls
                    this.EnableControls(false);

                    // Activate Abortion
                    this.barLargeButtonItemCancel.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;

                    this.ResetBackgroundWorker();

                    // start Worker<
                    this._backgroundWorkerMigration.RunWorkerAsync(WorkerStartMode.ValidateAndRun);
                }
            }
        }

        private void buttonEditTarget_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void buttonEditSourceRoot_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Reopens the error list of the last run; the button becomes visible only after a run
        /// returned false.
        /// </summary>
        private void simpleButtonShowErrorForm_Click(object sender, EventArgs e)
        {
            using (CopyErrorForm dlg = new CopyErrorForm(this._bo.ErrorMessages))
            {
                dlg.ShowDialog(this);
            }
        }

        private void barLargeButtonItemValidate_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Runs validation only: SetBoOptions is not called and Cancel is not shown, and the
            // outcome reaches _isValid in RunWorkerCompleted.
            var valid = IsValid();
            if (valid != false)
            {
                this.Cursor = Cursors.WaitCursor;
                // deactivate controls
                this.EnableControls(false);

                this.ResetBackgroundWorker();

                // start Worker<
                this._backgroundWorkerMigration.RunWorkerAsync(WorkerStartMode.Validate);
            }
        }

        private void buttonEditTarget_EditValueChanged(object sender, EventArgs e)
        {
            // Any edit of the destination, typed or chosen, resets counters and validation and may
            // drop the migration object.
            this.Reset();
        }

        private void buttonEditSourceRoot_EditValueChanged(object sender, EventArgs e)
        {
            // Same as for the destination: any change of the source path goes through Reset.
            this.Reset();
        }

        private void simpleButtonCancel_Click(object sender, EventArgs e)
        {
            if (this._backgroundWorkerMigration.IsBusy)
            {
                this._backgroundWorkerMigration.CancelAsync();
            }
        }

        private void barLargeButtonItemCancel_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // CancelAsync only sets CancellationPending on the worker, so the copy stops only if
            // the code behind DoWork checks it; IsBusy skips the call once the worker has
            // finished. The Cancel item is made visible only in the Start handler, which creates
            // the worker.
            if (this._backgroundWorkerMigration.IsBusy)
            {
                this._backgroundWorkerMigration.CancelAsync();
            }
        }

        private void comboBoxEditDbSections_SelectedIndexChanged(object sender, EventArgs e)
        {
            // validation is lost
            if (this._isValid != false && !this._bo.DatabaseSection.ToUpper().Equals(this.comboBoxEditDbSections.SelectedItem.ToString().ToUpper()))
            {
                this._isValid = false;
            }
        }

        private void barLargeButtonItemHelp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The help item is a check button: pressed expands the help panel, released collapses
            // it. The text is reassigned on every click.
            this.splitContainerControlHelp.SetPanelCollapsed(!this.barLargeButtonItemHelp.Down);
            this.memoEditHelp.Text = "Dieses Plugins soll Sie dabei unterstützen, Datenumzüge z.B.aufgrund eines Hardwarewechsels effizienter und einfacher zu gestalten."
                                    + Environment.NewLine + Environment.NewLine
                                    + "Voraussetzungen für die Durchführung des Datenumzugs:" + Environment.NewLine
                                    + "- Technisch versierter Mitarbeiter" + Environment.NewLine
                                    + "- Identische Dorrinex Softwarestände(Quell- und Zielstand)" + Environment.NewLine
                                    + "- Aktuelle Datensicherung(Quell- und Zielstand)" + Environment.NewLine
                                    + "- Administrativer Benutzer(Administrator bzw. Domänen-Admin)" + Environment.NewLine
                                    + Environment.NewLine
                                    + Environment.NewLine
                                    + "Das Plugin darf nur auf Einplatzbetriebssystemen(z.B Windows 7, Windows 10) und sogenannten All-in-One DORRINEX Installationen "
                                      + "(Installationsvariante 1, siehe Installationsanleitung.pdf)verwendet werden. Die Solritia Dalnovik Software und Service GmbH übernimmt keine Haftung für Schäden, die durch den Verlust von Daten entstehen in Verbindung mit der Nutzung dieses Plugins.";
        }

        private void barLargeButtonItemLog_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Opens the shared log viewer for this plugin's entries of the security-relevant type.
            FoundationDialogStarter.ShowLogFilesDialog("Datenumzug", LogfileContentType.SecurityRelevant, this);
        }
        #endregion

        /// <summary>
        /// Passed to RunWorkerAsync and stored in _startMode; None is only the initial field value,
        /// and no handler starts a worker with it.
        /// </summary>
        private enum WorkerStartMode
        {
            None = 0,
            Validate = 1,
            ValidateAndRun = 2,
            Run = 3,
            Rerun = 4
        }
    }
}
