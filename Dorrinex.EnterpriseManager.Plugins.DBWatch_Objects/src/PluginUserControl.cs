/*
 * Lets the user pick one database, connects a ServerAdminClient to that database's server and
 * shows the objects the server reports in the grid, refreshing them on a timer. Picking a database
 * runs DBAuswahl, which connects, opens the database and calls UpdateObjects; UpdateObjects starts
 * a BackgroundWorker whose DoWork fetches the list off the UI thread and whose completion handler
 * swaps it into the grid. The first completed load marks the control as started, and only then can
 * interval changes and manual refreshes (button or F5) turn the timer on. While a load runs the
 * toolbar is disabled and CanClose reports false; TearDown releases the client and the timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dorrinex.EnterpriseManager.Foundation.Plugin;
using Dorrinex.EnterpriseManager.Foundation.UI;
using Dorrinex.EnterpriseManager.Foundation.Framework;
using Dorrinex.EnterpriseManager.CLI.FastObjects;
using System.ComponentModel;

namespace Dorrinex.EnterpriseManager.Plugins.DBWatch_Objects
{
    public partial class PluginUserControl : DevExpress.XtraEditors.XtraUserControl, IPluginControlNotification
    {
        /// <summary>
        /// Kept only after DBAuswahl has both connected and opened the database; any failure, a new
        /// selection or TearDown disconnects, disposes and nulls it.
        /// </summary>
        private ServerAdminClient _serverAdminClient;
        /// <summary>
        /// Created on the first UpdateObjects call and reused; its IsBusy flag keeps two loads from
        /// overlapping.
        /// </summary>
        private BackgroundWorker  _workerLoadObjects;
        /// <summary>
        /// Replaced as a whole by each completed load rather than edited in place.
        /// </summary>
        private List<ObjectInfo> _objects;

        public DatenbankInfo DatabaseInfo { get; set; }
        public string DatabasePath {get; set;}
        /// <summary>
        /// Set to true by the first load that returns a list and never reset here; until then the
        /// refresh handlers leave the timer off.
        /// </summary>
        private bool _isStarted;
        /// <summary>
        /// False from the start of a load until its completion handler runs, whatever the load's
        /// outcome.
        /// </summary>
        private bool _canClose = true;

        public PluginUserControl()
        {
            _objects   = new List<ObjectInfo>();
            _isStarted = false;

            InitializeComponent();

            _workerLoadObjects  = null;

            InitializeGrid();

            // Changing EditValue raises EditValueChanged, which sets the timer interval to 5 × 60
            // 000 = 300 000 ms; the timer stays off because _isStarted is still false.
            barEditItemRefresh.EditValue = 5;
        }


        /// <summary>
        /// Returns true only when a database was chosen, its server connected and OpenDatabase
        /// reported no error; in that case a load has already been started. Any earlier connection
        /// is dropped first, so a failed selection leaves no connection at all.
        /// </summary>
        private bool DBAuswahl()
        {
            if (_serverAdminClient != null)
            {
                _serverAdminClient.Disconnect();
                _serverAdminClient.Dispose();
                _serverAdminClient = null;
            }

            DatabaseSelectionResult results = FoundationDialogStarter.ShowDatabaseSelectionDialog(DatenbankauswahlAnzeigeModus.EinDatenbankauswahl, true, "");

            if (results.DialogResult == DialogResult.OK)
            {
                if (results.SelectedDbs.Any())
                {
                    DatabaseInfo = results.SelectedDbs[0];
                    if (!string.IsNullOrEmpty(DatabaseInfo.ServerName))
                    {
                        // Each progress message is cleared with a null event once its blocking
                        // step has finished or failed.
                        PluginEventProvider.Instance.OnRaiseProgressEvent(new ProgressValueEventArgs(-1, "Mit Server verbinden"));

                        _serverAdminClient = new ServerAdminClient(Dorrinex.EnterpriseManager.Foundation.Framework.Application.Instance.CurrentConfiguration.InstallationPfad, DatabaseInfo.ServerName);
                        if (_serverAdminClient.Connect())
                        {
                            PluginEventProvider.Instance.OnRaiseProgressEvent(null);
                            PluginEventProvider.Instance.OnRaiseProgressEvent(new ProgressValueEventArgs(-1, "Datenbank öffnen"));

                            // Without objects.dat directly in AccessPfad, "dbkanz" is appended to
                            // AccessPfad unconditionally and to ServerPfad only if it does not
                            // already end with it, compared case-insensitively: "D:\data" becomes
                            // "D:\data\dbkanz", while "D:\data\DBKANZ" stays as it is.
                            if (!File.Exists(Path.Combine(DatabaseInfo.AccessPfad, "objects.dat")))
                            {
                                DatabaseInfo.AccessPfad = Path.Combine(DatabaseInfo.AccessPfad, "dbkanz");
                                if (!DatabaseInfo.ServerPfad.ToLower().EndsWith("dbkanz"))
                                {
                                    DatabaseInfo.ServerPfad = Path.Combine(DatabaseInfo.ServerPfad, "dbkanz");
                                }
                            }

                            DatabasePath = DatabaseInfo.ServerPfad;
                            // The returned text is the error message; null or empty means the
                            // database was opened.
                            string fehler = _serverAdminClient.OpenDatabase(DatabaseInfo.ServerPfad);

                            PluginEventProvider.Instance.OnRaiseProgressEvent(null);

                            if (string.IsNullOrEmpty(fehler))
                            {
                                // Only starts the background load, so true is returned before the
                                // grid has been filled.
                                UpdateObjects();

                                return true;
                            }
                            else
                            {
                                MessageBox.Show("Die Datenbank " + DatabasePath + " konnte nicht geöffnet werden: " + fehler, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        else
                        {
                            PluginEventProvider.Instance.OnRaiseProgressEvent(null);

                            MessageBox.Show("Es konnte keine Verbindung zum Server " + DatabaseInfo.ServerName + " hergestellt werden.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Für die gewählte Datenbank ist kein Server angegeben.", "Kein Server angegeben", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    MessageBox.Show("Bitte wählen Sie eine Datenbank.", "Keine Datenbank ausgewählt", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            // A client that failed to connect or to open the database is not kept.
            if (_serverAdminClient != null)
            {
                _serverAdminClient.Disconnect();
                _serverAdminClient.Dispose();
                _serverAdminClient = null;
            }

            return false;
        }

        private void InitializeGrid()
        {
            // Binds the empty list so the grid is already bound before the first load replaces its
            // data source.
            gridControlObjects.DataSource = _objects;
        }

        private void UpdateObjects()
        {
            if (_workerLoadObjects == null)
            {
                _workerLoadObjects = new BackgroundWorker();
                _workerLoadObjects.DoWork += new DoWorkEventHandler(workerLoadObjects_DoWork);
                _workerLoadObjects.ProgressChanged += new ProgressChangedEventHandler(workerLoadObjects_ProgressChanged);
                _workerLoadObjects.WorkerReportsProgress = true;
                _workerLoadObjects.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workerLoadObjects_RunWorkerCompleted);
            }

            // A call during a running load is dropped, not queued.
            if (!_workerLoadObjects.IsBusy)
            {
                barEditItemDatenbankAuswahl.Enabled = false;
                barEditItemRefresh.Enabled = false;
                barButtonItemRefresh.Enabled = false;
                _canClose = false;
                _workerLoadObjects.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Lets the host ask whether the control may be closed; false while a load is running.
        /// </summary>
        public bool CanClose()
        {
            return _canClose;
        }

        private void timerUpdateObjects_Tick(object sender, EventArgs e)
        {
            UpdateObjects();
        }

        private void AddContextMenu()
        {
        }

        private void KillProcess()
        {
        }

        #region IPluginControlNotification-Methoden
        public void BuildUp()
        {
        }

        /// <summary>
        /// Leaves timerUpdateObjects null, so this must be the last call that reaches the control.
        /// </summary>
        public void TearDown()
        {
            if (_serverAdminClient != null)
            {
                _serverAdminClient.Disconnect();
                _serverAdminClient.Dispose();
                _serverAdminClient = null;
            }

            timerUpdateObjects.Stop();
            timerUpdateObjects.Tick -= new EventHandler(this.timerUpdateObjects_Tick);
            timerUpdateObjects.Dispose();
            timerUpdateObjects = null;
        }
        #endregion

        #region *** EventHandler-Methoden ***
        private void gridViewDBWatch_BeforeLeaveRow(object sender, DevExpress.XtraGrid.Views.Base.RowAllowEventArgs e)
        {
        }

        private void gridViewDBWatch_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
        }

        private void barButtonItem_verbindungBeenden_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            KillProcess();
        }

        private void repositoryItemSpinEdit1_Spin(object sender, DevExpress.XtraEditors.Controls.SpinEventArgs e)
        {
            var spin = sender as DevExpress.XtraEditors.SpinEdit;
            // Cancels a downward spin when the value is 5, so the spin buttons cannot go below the
            // minimum; typed values below 5 are corrected in barEditItemRefresh_EditValueChanged.
            if (spin != null && spin.Value == 5 && !e.IsSpinUp)
            {
                e.Handled = true;
            }
        }

        private void repositoryItemButtonEdit1_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (DBAuswahl())
            {
                // The timer runs unless the interval shows "Nie"; the toolbar then shows the
                // database's CustomName.
                timerUpdateObjects.Enabled = !"Nie".Equals(barEditItemRefresh.EditValue);
                barEditItemDatenbankAuswahl.EditValue = DatabaseInfo.CustomName;
            }
        }

        /// <summary>
        /// Runs on the worker thread; without a client e.Result stays null and the completion
        /// handler leaves the grid unchanged. An exception from GetObjects reaches the completion
        /// handler as e.Error.
        /// </summary>
        private void workerLoadObjects_DoWork(object sender, DoWorkEventArgs e)
        {
            if (_serverAdminClient != null)
            {
                _workerLoadObjects.ReportProgress(30);

                List<ObjectInfo> objects = _serverAdminClient.GetObjects(true);

                _workerLoadObjects.ReportProgress(70);

                e.Result = objects;

                _workerLoadObjects.ReportProgress(100);
            }
        }

        /// <summary>
        /// Runs on the UI thread after each load, whatever its outcome.
        /// </summary>
        private void workerLoadObjects_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                MessageBox.Show("Abgebrochen");
            }
            else if (e.Error != null)
            {
                MessageBox.Show("Fehler beim Laden: " + e.Error.Message);
            }
            else
            {
                List<ObjectInfo> objectList = e.Result as List<ObjectInfo>;
                if (objectList != null)
                {
                    gridViewObjects.BeginDataUpdate();

                    // The focused ObjectID is saved before the data source changes so the same
                    // object can be refocused afterwards, e.g. if "17" was focused, the row whose
                    // ObjectID is "17" in the new list gets the focus.
                    string idCurrent = "";
                    ObjectInfo objectCurrent = gridViewObjects.GetFocusedRow() as ObjectInfo;
                    if (objectCurrent != null)
                    {
                        idCurrent = objectCurrent.ObjectID;
                    }

                    _objects = objectList;
                    gridControlObjects.DataSource = objectList;

                    gridViewObjects.EndDataUpdate();

                    if (!string.IsNullOrEmpty(idCurrent))
                    {
                        gridViewObjects.FocusedRowHandle = gridViewObjects.LocateByValue("ObjectID", idCurrent);
                    }
                    else
                    {
                        // With no previously focused object, focus goes to the first row.
                        gridViewObjects.FocusedRowHandle = 0;
                    }

                    // The first list received starts the timer and enables later restarts by the
                    // refresh handlers.
                    if (!_isStarted)
                    {
                        _isStarted = true;
                        timerUpdateObjects.Enabled = true;
                    }

                    // Shown after every load that returns an empty list, including timer
                    // refreshes.
                    if (_objects.Count == 0)
                    {
                        MessageBox.Show("Es konnten keine Datenbankobjekte gefunden werden. Die DORRINEX-Anwendung muss für diese Funktion gestartet und bei der gewählten Datenbank(" + DatabaseInfo.Name + ") angemeldet sein.", "Keine Objekte gefunden", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }
            }

            // Reached on success, error, cancellation and null result alike, so the toolbar and
            // closing are always released.
            _canClose = true;

            barEditItemDatenbankAuswahl.Enabled = true;
            barEditItemRefresh.Enabled = true;
            barButtonItemRefresh.Enabled = true;
        }

        private void workerLoadObjects_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Forwards the worker's 30/70/100 steps to the host as database progress for
            // DatabaseInfo.Name with a maximum of 100.
            ProgressValueEventArgs eventArguments = new ProgressValueEventArgs(e.ProgressPercentage, 
                                                                               new ProgressValueEventArgs.ProgressInfo(ProgressValueEventArgs.ProgressInfo.ProgressType.DATABASE_PROGRESS, 
                                                                                                                       DatabaseInfo.Name),
                                                                               100,
                                                                               "");

            eventArguments.MaxValue = 100;
            PluginEventProvider.Instance.OnRaiseProgressEvent(eventArguments);
        }

        private void barEditItemRefresh_EditValueChanged(object sender, EventArgs e)
        {
            int aktualisierungsIntervall = -1;
            // Non-numeric values such as "Nie" fail TryParse and change nothing, so the
            // reassignments below re-enter this handler harmlessly: 3 becomes 5 (300 000 ms), 0
            // stops the timer and shows "Nie", and 10 gives 600 000 ms.
            if (int.TryParse(barEditItemRefresh.EditValue.ToString(), out aktualisierungsIntervall))
            {
                // Mindestens 5 Minuten, 0 schaltet aus
                if (aktualisierungsIntervall != 0 && aktualisierungsIntervall < 5)
                {
                    barEditItemRefresh.EditValue = 5;
                    aktualisierungsIntervall = 5;
                }

                // Aktualisierung aus
                if (aktualisierungsIntervall == 0)
                {
                    timerUpdateObjects.Enabled = false; // Timer stoppen
                    barEditItemRefresh.EditValue = "Nie";
                }
                // Aktualisierung aktiviert
                else if (aktualisierungsIntervall >= 5)
                {
                    // Minutes times 60 000 ms; the product fits in an int only up to 35 791
                    // minutes.
                    timerUpdateObjects.Interval = Convert.ToInt32(barEditItemRefresh.EditValue) * 1000 * 60;

                    if (_isStarted)
                    {
                        timerUpdateObjects.Enabled = true;
                    }
                }
            }
        }

        private void PluginUserControl_Load(object sender, EventArgs e)
        {
            // The timer stays off until a database has been selected and loaded.
            timerUpdateObjects.Enabled = false;
        }

        private void barButtonItemRefresh_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Stopping and restarting the timer makes the next automatic refresh come a full
            // interval after this manual one; with the interval "Nie" or before the first load it
            // stays off.
            timerUpdateObjects.Stop();

            // Ignored if a load is already running.
            UpdateObjects();

            timerUpdateObjects.Enabled = _isStarted && !"Nie".Equals(barEditItemRefresh.EditValue);
        }

        private void gridControlObjects_KeyDown(object sender, KeyEventArgs e)
        {
            // F5 while the grid has focus refreshes exactly like the toolbar button.
            if (e.KeyData == Keys.F5)
            {
                timerUpdateObjects.Stop();

                UpdateObjects();

                timerUpdateObjects.Enabled = _isStarted && !"Nie".Equals(barEditItemRefresh.EditValue);
            }
        }

        private void PluginUserControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Same F5 refresh when the control itself receives the key.
            if (e.KeyData == Keys.F5)
            {
                timerUpdateObjects.Stop();

                UpdateObjects();

                timerUpdateObjects.Enabled = _isStarted && !"Nie".Equals(barEditItemRefresh.EditValue);
            }
        }

        #endregion
    }
}
