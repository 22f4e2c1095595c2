/*
 * Shows the log files in grids inside the plugin host. BuildUp looks up the log directory in
 * sdn\sdn.conf under the installation path, builds an SDNLogsBO that reads the logs, and sets it
 * as the data source of the single BindingSource; every grid reads its own list from it through
 * its DataMember. Closing the toolbar combo box applies a date filter on the BO and refreshes the
 * grids. The refresh button resets the filter and runs BuildUp again. TearDown disposes the BO.
 */
using Dorrinex.EnterpriseManager.Foundation.Framework;
using Dorrinex.EnterpriseManager.Foundation.Plugin;
using Dorrinex.EnterpriseManager.Foundation.UI;
using DevExpress.XtraEditors.Controls;
using System;
using System.IO;
using System.Windows.Forms;

namespace Dorrinex.EnterpriseManager.Plugins.SDNLogViewer
{
	public partial class PluginUserControl : DevExpress.XtraEditors.XtraUserControl, IPluginControlNotification
	{
		private string _logFilesPath = "";

		/// <summary>
		/// Holds the parsed logs and the current date filter. It is created in BuildUp only after
		/// the path checks pass, and any previous instance is disposed first.
		/// </summary>
		private SDNLogsBO _bo;

        /// <summary>
        /// Returned by CanClose. It is false while BuildUp runs, so the host is told not to close
        /// the control while logs are being read.
        /// </summary>
        private bool _canClose = true;

		public PluginUserControl()
		{
            _canClose = false;

            InitializeComponent();

            // Selects the first entry, "Alles", so the filter box never starts empty.
            barEditItemDateFilter.EditValue = repositoryItemComboBoxDateFilter.Items[0];
		}

		public void BuildUp()
		{
            _canClose = false;

            this.Cursor = Cursors.WaitCursor;

            // Empty means success. Each failing check below fills it, and only an empty message
            // leads to creating, reading and binding the BO.
            string failureMessage = "";
            string confPath = Path.Combine(Dorrinex.EnterpriseManager.Foundation.Framework.Application.Instance.CurrentConfiguration.InstallationPfad, "sdn\\sdn.conf");

            if (File.Exists(confPath) == false)
            {
                // Konfigurationsdatei existiert nicht.

                failureMessage
                    = string.Format("Die Konfigurationsdatei \"{0}\", welche den Protokollpfad beinhaltet, existiert nicht.", confPath);
            }

            else
            {
                try
                {
                    // Protokollpfad einlesen.

                    ConfFileReader confFileReader = new ConfFileReader(confPath);

                    _logFilesPath = confFileReader.GetValue("sdnlogdir", ignoreWhitespaceBeforeEqSign: true);

                    // A value that is null, empty or only whitespace counts as not configured.
                    if (string.IsNullOrWhiteSpace(_logFilesPath))
                    {
                        failureMessage
                            = string.Format("SDN wurde noch nicht eingerichtet bzw. es wurde kein Protokollpfad in der Datei {0} gesetzt.", confPath);
                    }

                    else if (Directory.Exists(_logFilesPath) == false)
                    {
                        // Filepath existiert nicht.

                        failureMessage
                            = string.Format("Der angegebene Protokollpfad {0} existiert nicht.", _logFilesPath);
                    }
                }
                catch (System.Exception)
                {
                    // Einlesen des Filepathes aus der Konfigurationsdatei nicht erfolgreich.

                    failureMessage
                        = string.Format("Die Konfigurationsdatei \"{0}\", welche den Protokollpfad beinhaltet, konnte nicht gelesen werden.", confPath);
                }

                if (string.IsNullOrEmpty(failureMessage))
                {
                    // Pfadangabe war erfolgreich.

                    if (_bo != null)
                        _bo.Dispose();
                    _bo = new SDNLogsBO(_logFilesPath);

                    // ReadLogs returns error text. The BO is bound only when that text is empty;
                    // otherwise the binding source keeps its previous data source.
                    failureMessage = _bo.ReadLogs();

                    if (string.IsNullOrWhiteSpace(failureMessage))
                    {
                        sDNLogsBOBindingSource.DataSource = _bo;
                    }
                }
            }
            
            if(string.IsNullOrWhiteSpace(failureMessage) == false)
            {
                MessageBox.Show("Die Protokolle konnten nicht gelesen werden, Grund: " + failureMessage, "Protokolle nicht gefunden", MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Disabled after a failure so that no filter can be chosen for logs that were not
                // read.
                barEditItemDateFilter.Enabled = false;
            }
            else
            {
                barEditItemDateFilter.Enabled = true;
            }

            this.Cursor = Cursors.Default;

            _canClose = true;
		}

        public bool CanClose()
        {
            return _canClose;
        }

		public void TearDown()
		{
			if(_bo != null)
			{
				_bo.Dispose();
			}
		}

		private void repositoryItemComboBoxDateFilter_Closed(object sender, DevExpress.XtraEditors.Controls.ClosedEventArgs e)
		{
			DevExpress.XtraEditors.ComboBoxEdit comboBox = sender as DevExpress.XtraEditors.ComboBoxEdit;

			if(e.CloseMode != DevExpress.XtraEditors.PopupCloseMode.Cancel)
			{
				if (comboBox != null)
				{
					this.Cursor = Cursors.WaitCursor;

					// SelectedIndex is cast straight to SDNLogsBO.DateFilter, so the order of the
					// combo box items must match the values of that enum.
					if (comboBox.SelectedIndex == (int) SDNLogsBO.DateFilter.ChooseDate)
					{
						// Filter "Zeitraum" wurde ausgewählt.

						using (TimeSelectionForm dateSelectForm = new TimeSelectionForm(_bo.StartDate, _bo.EndDate))
						{
							if (dateSelectForm.ShowDialog() == DialogResult.OK)
							{
								// Periode wurde Gewählt.

								_bo.StartDate = dateSelectForm.Start;
								_bo.EndDate = dateSelectForm.End;

								barStaticItemPeriod.Caption = string.Format("{0} - {1}", _bo.StartDate, _bo.EndDate);

								_bo.FilterAllGrids((SDNLogsBO.DateFilter) comboBox.SelectedIndex);

								RefreshAllGrids();
							}
							else
							{
								// Abgebrochen: der bisherige Filter bleibt.
								comboBox.SelectedIndex = (int) _bo.Filter;
							}
						}
					}

					else
					{
						// Irgendeine andere Option als der Zeitraum Filter wurde gewählt.

						barStaticItemPeriod.Caption = "";

						// Picking the same option again causes no re-filter or refresh. The period
						// option above always re-filters once the dialog returns OK.
						if (_bo.Filter != (SDNLogsBO.DateFilter) comboBox.SelectedIndex)
						{
							// Auswahl wurde geändert.

							_bo.FilterAllGrids((SDNLogsBO.DateFilter) comboBox.SelectedIndex);

							RefreshAllGrids();
						}
					}

					this.Cursor = Cursors.Default;
				}
			}
		}

		private void RefreshAllGrids()
		{
			// ResetBindings(false) reports that the list contents changed but the schema did not,
			// so the grids read the BO's filtered lists again.
			sDNLogsBOBindingSource.ResetBindings(false);

			gridViewCatalina.RefreshData();
			gridViewHostManager.RefreshData();
			gridViewLocalhost.RefreshData();
			gridViewLocalhostAccess.RefreshData();
			gridViewPostgre.RefreshData();
			gridViewSdnLog.RefreshData();
			gridViewTomcatManager.RefreshData();
		}

		private void gridViewCatalina_CustomRowFilter(object sender, DevExpress.XtraGrid.Views.Base.RowFilterEventArgs e)
		{

		}

		private void gridControl_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.C)
			{
				DevExpress.XtraGrid.GridControl gridControl = sender as DevExpress.XtraGrid.GridControl;

				if (gridControl != null)
				{
					DevExpress.XtraGrid.Views.Grid.GridView gridView = gridControl.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;

					if (gridView != null)
					{
						// Copies the focused cell's text as it is displayed, so dates come out in
						// dd.MM.yyyy HH:mm:ss form. Setting Handled stops the grid from also
						// processing Ctrl+C.
						Clipboard.SetText(gridView.GetFocusedDisplayText());

						e.Handled = true;
					}
				}
			}
		}

        private void barLargeButtonItemRefresh_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Resets the filter to the first entry and clears the period caption first, because
            // BuildUp replaces the BO with a fresh one.
            barEditItemDateFilter.EditValue = repositoryItemComboBoxDateFilter.Items[0];
            barStaticItemPeriod.Caption = "";

            BuildUp();
        }
	}
}
