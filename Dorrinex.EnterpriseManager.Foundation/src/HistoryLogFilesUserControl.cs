/*
 * Shows log entries in a two-level grid, with day sections as master rows and their entries nested
 * beneath, and reads them on a background worker from one of two readers. The constructor and
 * SetNewReader call SetReader, which builds a reader and a global reader, sets the current/history
 * toggle and starts LoadLog(1). LoadLog runs DoWork off the UI thread, where ChangeView is called
 * and the reader to display is chosen; the completion handler then refills the filter combo and
 * rebinds the grid. The _useGlobalReader flag chosen there is shared by the filter handler and
 * printing, so all three use the same reader.
 */
namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    using Dorrinex.App.Setup.LogViewer;
    using Dorrinex.EnterpriseManager.Foundation.Framework;
    using Dorrinex.EnterpriseManager.Foundation.LogManager;
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraReports.UI;
    using Microsoft.Win32;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class HistoryLogFilesUserControl : XtraUserControl
    {
        private IContainer components;
        private BarManager barManager1;
        private Bar bar2;
        private BarCheckItem barCheckItemCurrent;
        private BarCheckItem barCheckItemHistory;
        private BarEditItem barEditItemTime;
        private RepositoryItemComboBox repositoryItemComboBoxTime;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private DevExpress.XtraGrid.GridControl gridControlLogEntries;
        private GridView gridViewSections;
        private ImageCollection imageCollection1;
        private BindingSource logSectionBindingSource;
        private GridView gridViewEntries;
        private GridColumn colName;
        private GridColumn colTime;
        private GridColumn colText;
        private BarStaticItem barStaticItemPeriod;
        private BarButtonItem barButtonItemPrint;
        /// <summary>
        /// Raised with true when LoadLog starts a read and with false when the completion handler
        /// finishes. A queued read that is chained from the completion handler raises neither, so
        /// one true is still followed by one false.
        /// </summary>
        public event EventHandler<LogfilesForm.LogProgressArgs> LogProgressChanged;
        /// <summary>
        /// Created lazily by the first LoadLog and reused afterwards, so it is null until a read
        /// has been requested.
        /// </summary>
        private BackgroundWorker _workerRead;
        /// <summary>
        /// Zero means no view is waiting. Only the latest request is kept: clicking History and
        /// then Current during one read leaves 1 here, and only view 1 is read next.
        /// </summary>
        private int _pendingView;
        /// <summary>
        /// The last custom range from TimeSelectionForm. Until one is chosen, both fields hold
        /// default(DateTime), and the dialog opens with that value.
        /// </summary>
        private DateTime _startDate;
        private DateTime _endDate;
        /// <summary>
        /// Written by DoWork on a worker thread and read on the UI thread after completion, by
        /// filter changes and by printing.
        /// </summary>
        private bool _useGlobalReader;
        private ILogfileReader _reader;
        private ILogfileReader _globalReader;
        private string _pluginName = "";

        /// <summary>
        /// InitializeComponent has to run first, because SetReader writes to the check items and
        /// the combo box that it creates.
        /// </summary>
        public HistoryLogFilesUserControl(string pluginName, LogfileContentType contentType, string fileName)
        {
            this.InitializeComponent();
            this.SetReader(pluginName, contentType, fileName);
        }

        /// <summary>
        /// Runs on a thread-pool thread. The argument is the boxed view number from LoadLog: 1 is
        /// the current log and 2 is the history.
        /// </summary>
        private void backgroundWorkerRead_DoWork(object sender, DoWorkEventArgs e)
        {
            // An exception here reaches the completion handler as its error.
            int view = Convert.ToInt32(e.Argument);
            // The own reader is always asked first. For example, an empty current log for a plugin
            // makes the grid show the global reader's view 1.
            this._reader.ChangeView(view);
            if (this._reader.LogContent.Count == 0)
            {
                // When the current reader has no entries, the view is read from the global
                // reader instead; the flag chosen here decides which reader later filter
                // changes and rebinds use.
                this._globalReader.ChangeView(view);
                this._useGlobalReader = true;
            }
            else
            {
                this._useGlobalReader = false;
            }
        }

        private void backgroundWorkerRead_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that called RunWorkerAsync, which is the UI
        /// thread here, so the controls can be touched directly.
        /// </summary>
        private void backgroundWorkerRead_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A view asked for during the read is read now instead of showing this one.
            if (this._pendingView != 0)
            {
                int view = this._pendingView;
                this._pendingView = 0;
                // The chained read starts from this handler, so the finished read's result, error
                // or cancellation is never shown. The worker is no longer busy at this point, so
                // RunWorkerAsync does not throw.
                this._workerRead.RunWorkerAsync(view);
                return;
            }
            if (e.Cancelled)
            {
                MessageBox.Show("Abgebrochen");
            }
            else if (e.Error != null)
            {
                MessageBox.Show("Fehler: " + e.Error.Message);
            }
            else
            {
                // The filter list always comes from the own reader, even when the grid shows the
                // global reader's content.
                this.repositoryItemComboBoxTime.Items.Clear();
                this.repositoryItemComboBoxTime.Items.AddRange(this._reader.GetFilters());
                // GetFilters must return at least one entry, because Items[0] throws on an empty
                // list.
                this.barEditItemTime.EditValue = this.repositoryItemComboBoxTime.Items[0];
                // BeginUpdate and BeginSort hold back repainting and re-sorting while the data
                // source is swapped. Each must be matched by its End call below, or the grid stays
                // frozen.
                this.gridControlLogEntries.BeginUpdate();
                this.gridViewSections.BeginSort();
                // Clearing the data source first makes the grid rebind even when the reader hands
                // back the same list instance.
                this.gridControlLogEntries.DataSource = null;
                if (!this._useGlobalReader)
                {
                    this.gridControlLogEntries.DataSource = this._reader.LogContent;
                }
                else
                {
                    this.gridControlLogEntries.DataSource = this._globalReader.LogContent;
                }
                this.gridControlLogEntries.RefreshDataSource();
                this.gridViewSections.EndSort();
                this.gridControlLogEntries.EndUpdate();
                this.gridViewSections.LayoutChanged();
                // Every day section is expanded so its entries are visible without clicking each
                // one open.
                for (int i = 0; i < this.gridViewSections.RowCount; i++)
                {
                    // RowCount counts visible section rows. GetVisibleRowHandle turns each visible
                    // index into the handle that ExpandMasterRow needs.
                    int rowHandle = this.gridViewSections.GetVisibleRowHandle(i);
                    this.gridViewSections.ExpandMasterRow(rowHandle);
                }
            }
            // Raised on every outcome with false, pairing with the true raised in LoadLog before
            // the read starts.
            if (this.LogProgressChanged != null)
            {
                this.LogProgressChanged(this, new LogfilesForm.LogProgressArgs(false));
            }
        }

        private void barButtonItemPrint_ItemClick(object sender, ItemClickEventArgs e)
        {
            XtraReportLog report = new XtraReportLog();
            string logName = "";
            // The toggle is hidden for a single .log file, so only the plugin name is used as the
            // title. Otherwise the title is suffixed with the selected view.
            if (this.barCheckItemCurrent.Visibility == BarItemVisibility.Always)
            {
                if (this.barCheckItemCurrent.Checked)
                {
                    logName = $"{this._pluginName} - aktuell";
                }
                else
                {
                    logName = $"{this._pluginName} - Historie";
                }
            }
            else
            {
                logName = this._pluginName;
            }
            report.SetLogName(logName);
            // The report gets the same list as the grid, chosen by the flag that DoWork set, so
            // the preview shows whichever reader's content is on screen.
            report.DataSource = this._useGlobalReader ? this._globalReader.LogContent : this._reader.LogContent;
            report.DataMember = "";
            // The printing system is read before the preview opens, so the command visibility set
            // below is already in place when the dialog shows.
            PrintingSystemBase ps = new ReportPrintTool(report).PrintingSystem;
            object mailClient = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Clients\Mail", "", "");
            // The default value under Clients\Mail names the default mail program. When it is null
            // or empty, command 28 is hidden from the preview.
            if ((mailClient == null) || string.IsNullOrEmpty(mailClient.ToString()))
            {
                if (ps.GetCommandVisibility((PrintingSystemCommand)28) != CommandVisibility.None)
                {
                    ps.SetCommandVisibility((PrintingSystemCommand)28, CommandVisibility.None);
                }
            }
            // Opens modally; the handler returns only after the preview is closed.
            report.ShowPreviewDialog();
        }

        private void barCheckItemCurrent_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The check state has already toggled when this runs. Clicking the item that is
            // already checked unchecks it, and it is checked again so one view always stays
            // selected. View 1 is the current log, view 2 the history.
            if (this.barCheckItemCurrent.Checked)
            {
                this.barCheckItemCurrent.Checked = true;
                this.barCheckItemHistory.Checked = false;
                // Only reached when History was the checked item, so clicking Current while it is
                // already shown does not reload.
                this.LoadLog(1);
            }
            else if (!this.barCheckItemHistory.Checked)
            {
                this.barCheckItemCurrent.Checked = true;
            }
        }

        /// <summary>
        /// Mirrors the Current handler with view 2. A second click on History re-checks it without
        /// a reload.
        /// </summary>
        private void barCheckItemHistory_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.barCheckItemHistory.Checked)
            {
                this.barCheckItemCurrent.Checked = false;
                this.barCheckItemHistory.Checked = true;
                this.LoadLog(2);
            }
            else if (!this.barCheckItemCurrent.Checked)
            {
                this.barCheckItemHistory.Checked = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs for every cell of the nested entry view, Time as well as Text, so the markers are
        /// tested on each column's text. For example, "FO-DB: Import ERFOLGREICH" is drawn bold and
        /// green.
        /// </summary>
        private void gridViewEntries_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if ((e.RowHandle != -2147483646) && (e.CellValue != null))
            {
                // Only the prefix is matched; the marker elsewhere in the text does not bold the
                // cell.
                if (e.CellValue.ToString().StartsWith("FO-DB: "))
                {
                    // A new Font is built from the cell's current font on each draw, so only the
                    // bold style is added and the family and size are kept.
                    e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                }
                if (e.CellValue.ToString().Contains("ERFOLGREICH"))
                {
                    e.Appearance.ForeColor = Color.Green;
                }
                // Checked after the success marker, so a text containing both markers is drawn
                // red.
                if (e.CellValue.ToString().Contains("FEHLER:"))
                {
                    e.Appearance.ForeColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// SetReader has already filled the filters and started view 1. This fill and LoadLog
        /// refill the list from the same reader, and LoadLog queues view 1 if the first read is
        /// still running.
        /// </summary>
        private void HistoryLogFilesUserControl_Load(object sender, EventArgs e)
        {
            this.repositoryItemComboBoxTime.Items.Clear();
            this.repositoryItemComboBoxTime.Items.AddRange(this._reader.GetFilters());
            this.LoadLog(1);
        }

        /// <summary>
        /// Builds the layout. gridViewSections is the main view over LogSection items, showing the
        /// Name column as "Datum". A level node ties gridViewEntries to each section's "Entries"
        /// relation, showing Time as HH:mm:ss and Text. The toolbar holds the current/history check
        /// items, the Zeitraum combo, a static period caption and the print button. The combo has
        /// text editing disabled, so only listed items can be picked.
        /// </summary>
        private void InitializeComponent()
        {
            GridLevelNode node = new GridLevelNode();
            SuperToolTip toolTip = new SuperToolTip();
            ToolTipItem item = new ToolTipItem();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(HistoryLogFilesUserControl));
            this.gridViewEntries = new GridView();
            this.colTime = new GridColumn();
            this.colText = new GridColumn();
            this.gridControlLogEntries = new DevExpress.XtraGrid.GridControl();
            this.logSectionBindingSource = new BindingSource();
            this.gridViewSections = new GridView();
            this.colName = new GridColumn();
            this.barManager1 = new BarManager();
            this.bar2 = new Bar();
            this.barCheckItemCurrent = new BarCheckItem();
            this.barCheckItemHistory = new BarCheckItem();
            this.barEditItemTime = new BarEditItem();
            this.repositoryItemComboBoxTime = new RepositoryItemComboBox();
            this.barStaticItemPeriod = new BarStaticItem();
            this.barButtonItemPrint = new BarButtonItem();
            this.barDockControlTop = new BarDockControl();
            this.barDockControlBottom = new BarDockControl();
            this.barDockControlLeft = new BarDockControl();
            this.barDockControlRight = new BarDockControl();
            this.imageCollection1 = new ImageCollection();
            this.gridViewEntries.BeginInit();
            this.gridControlLogEntries.BeginInit();
            ((ISupportInitialize)this.logSectionBindingSource).BeginInit();
            this.gridViewSections.BeginInit();
            this.barManager1.BeginInit();
            this.repositoryItemComboBoxTime.BeginInit();
            this.imageCollection1.BeginInit();
            base.SuspendLayout();
            this.gridViewEntries.Columns.AddRange(new GridColumn[] { this.colTime, this.colText });
            this.gridViewEntries.GridControl = this.gridControlLogEntries;
            this.gridViewEntries.Name = "gridViewEntries";
            this.gridViewEntries.OptionsBehavior.Editable = false;
            this.gridViewEntries.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewEntries.OptionsDetail.ShowDetailTabs = false;
            this.gridViewEntries.OptionsMenu.EnableColumnMenu = false;
            this.gridViewEntries.OptionsPrint.EnableAppearanceEvenRow = true;
            this.gridViewEntries.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewEntries.OptionsView.ShowAutoFilterRow = true;
            this.gridViewEntries.OptionsView.ShowGroupPanel = false;
            this.gridViewEntries.CustomDrawCell += new RowCellCustomDrawEventHandler(this.gridViewEntries_CustomDrawCell);
            this.colTime.Caption = "Uhrzeit";
            this.colTime.DisplayFormat.FormatString = "HH:mm:ss";
            this.colTime.DisplayFormat.FormatType = FormatType.DateTime;
            this.colTime.FieldName = "Time";
            this.colTime.Name = "colTime";
            this.colTime.Visible = true;
            this.colTime.VisibleIndex = 0;
            this.colTime.Width = 0xb5;
            this.colText.Caption = "Meldung";
            this.colText.FieldName = "Text";
            this.colText.Name = "colText";
            this.colText.Visible = true;
            this.colText.VisibleIndex = 1;
            this.colText.Width = 0x3e0;
            this.gridControlLogEntries.DataSource = this.logSectionBindingSource;
            this.gridControlLogEntries.Dock = DockStyle.Fill;
            node.LevelTemplate = this.gridViewEntries;
            node.RelationName = "Entries";
            this.gridControlLogEntries.LevelTree.Nodes.AddRange(new GridLevelNode[] { node });
            this.gridControlLogEntries.Location = new Point(0, 0x18);
            this.gridControlLogEntries.MainView = this.gridViewSections;
            this.gridControlLogEntries.MenuManager = this.barManager1;
            this.gridControlLogEntries.Name = "gridControlLogEntries";
            this.gridControlLogEntries.Size = new Size(0x27f, 0x180);
            this.gridControlLogEntries.TabIndex = 5;
            this.gridControlLogEntries.ViewCollection.AddRange(new BaseView[] { this.gridViewSections, this.gridViewEntries });
            this.logSectionBindingSource.DataSource = typeof(LogSection);
            this.gridViewSections.Columns.AddRange(new GridColumn[] { this.colName });
            this.gridViewSections.GridControl = this.gridControlLogEntries;
            this.gridViewSections.Name = "gridViewSections";
            this.gridViewSections.OptionsBehavior.Editable = false;
            this.gridViewSections.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewSections.OptionsCustomization.AllowFilter = false;
            this.gridViewSections.OptionsCustomization.AllowGroup = false;
            this.gridViewSections.OptionsDetail.ShowDetailTabs = false;
            this.gridViewSections.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridViewSections.OptionsFilter.AllowFilterEditor = false;
            this.gridViewSections.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.gridViewSections.OptionsFilter.AllowMRUFilterList = false;
            this.gridViewSections.OptionsFilter.FilterEditorUseMenuForOperandsAndOperators = false;
            this.gridViewSections.OptionsView.ShowGroupPanel = false;
            this.colName.Caption = "Datum";
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            this.barManager1.AllowCustomization = false;
            this.barManager1.AllowQuickCustomization = false;
            this.barManager1.AllowShowToolbarsPopup = false;
            this.barManager1.Bars.AddRange(new Bar[] { this.bar2 });
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Images = this.imageCollection1;
            this.barManager1.Items.AddRange(new BarItem[] { this.barCheckItemCurrent, this.barCheckItemHistory, this.barEditItemTime, this.barStaticItemPeriod, this.barButtonItemPrint });
            this.barManager1.MainMenu = this.bar2;
            this.barManager1.MaxItemId = 8;
            this.barManager1.RepositoryItems.AddRange(new RepositoryItem[] { this.repositoryItemComboBoxTime });
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = BarDockStyle.Top;
            this.bar2.LinksPersistInfo.AddRange(new LinkPersistInfo[] { new LinkPersistInfo(this.barCheckItemCurrent), new LinkPersistInfo(this.barCheckItemHistory), new LinkPersistInfo(this.barEditItemTime, true), new LinkPersistInfo(this.barStaticItemPeriod), new LinkPersistInfo(this.barButtonItemPrint, true) });
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.DisableClose = true;
            this.bar2.OptionsBar.DisableCustomization = true;
            this.bar2.OptionsBar.DrawDragBorder = false;
            this.bar2.OptionsBar.MultiLine = true;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "Main menu";
            this.barCheckItemCurrent.BindableChecked = true;
            this.barCheckItemCurrent.Caption = "Aktuell";
            this.barCheckItemCurrent.Checked = true;
            this.barCheckItemCurrent.Id = 0;
            this.barCheckItemCurrent.ImageOptions.ImageIndex = 2;
            this.barCheckItemCurrent.Name = "barCheckItemCurrent";
            this.barCheckItemCurrent.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            this.barCheckItemCurrent.ItemClick += new ItemClickEventHandler(this.barCheckItemCurrent_ItemClick);
            this.barCheckItemHistory.Caption = "Historie";
            this.barCheckItemHistory.Id = 1;
            this.barCheckItemHistory.ImageOptions.ImageIndex = 3;
            this.barCheckItemHistory.Name = "barCheckItemHistory";
            this.barCheckItemHistory.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            this.barCheckItemHistory.ItemClick += new ItemClickEventHandler(this.barCheckItemHistory_ItemClick);
            this.barEditItemTime.Caption = "Zeitraum";
            this.barEditItemTime.Edit = this.repositoryItemComboBoxTime;
            this.barEditItemTime.EditWidth = 0x72;
            this.barEditItemTime.Id = 2;
            this.barEditItemTime.Name = "barEditItemTime";
            this.barEditItemTime.PaintStyle = BarItemPaintStyle.Caption;
            this.repositoryItemComboBoxTime.AutoHeight = false;
            this.repositoryItemComboBoxTime.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.repositoryItemComboBoxTime.Name = "repositoryItemComboBoxTime";
            this.repositoryItemComboBoxTime.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.repositoryItemComboBoxTime.SelectedIndexChanged += new EventHandler(this.repositoryItemComboBoxTime_SelectedIndexChanged);
            this.barStaticItemPeriod.Id = 6;
            this.barStaticItemPeriod.Name = "barStaticItemPeriod";
            this.barStaticItemPeriod.TextAlignment = StringAlignment.Near;
            this.barButtonItemPrint.Caption = "Drucken";
            this.barButtonItemPrint.Id = 7;
            this.barButtonItemPrint.ImageOptions.ImageIndex = 4;
            this.barButtonItemPrint.Name = "barButtonItemPrint";
            this.barButtonItemPrint.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            item.Text = "Gewählten Zeitraum drucken";
            toolTip.Items.Add(item);
            this.barButtonItemPrint.SuperTip = toolTip;
            this.barButtonItemPrint.ItemClick += new ItemClickEventHandler(this.barButtonItemPrint_ItemClick);
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = DockStyle.Top;
            this.barDockControlTop.Location = new Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new Size(0x27f, 0x18);
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = DockStyle.Bottom;
            this.barDockControlBottom.Location = new Point(0, 0x198);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new Size(0x27f, 0);
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = DockStyle.Left;
            this.barDockControlLeft.Location = new Point(0, 0x18);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new Size(0, 0x180);
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = DockStyle.Right;
            this.barDockControlRight.Location = new Point(0x27f, 0x18);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new Size(0, 0x180);
            this.imageCollection1.ImageStream = (ImageCollectionStreamer) manager.GetObject("imageCollection1.ImageStream");
            this.imageCollection1.Images.SetKeyName(0, "ebeleg_aktion_nichtaktualisieren.png");
            this.imageCollection1.Images.SetKeyName(1, "Refresh.png");
            this.imageCollection1.Images.SetKeyName(2, "Protokoll.png");
            this.imageCollection1.Images.SetKeyName(3, "Protokoll-historie.png");
            this.imageCollection1.Images.SetKeyName(4, "Drucken.png");
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.gridControlLogEntries);
            base.Controls.Add(this.barDockControlLeft);
            base.Controls.Add(this.barDockControlRight);
            base.Controls.Add(this.barDockControlBottom);
            base.Controls.Add(this.barDockControlTop);
            base.Name = "HistoryLogFilesUserControl";
            base.Size = new Size(0x27f, 0x198);
            base.Load += new EventHandler(this.HistoryLogFilesUserControl_Load);
            this.gridViewEntries.EndInit();
            this.gridControlLogEntries.EndInit();
            ((ISupportInitialize)this.logSectionBindingSource).EndInit();
            this.gridViewSections.EndInit();
            this.barManager1.EndInit();
            this.repositoryItemComboBoxTime.EndInit();
            this.imageCollection1.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void LoadLog(int view)
        {
            // The filter list is refilled and the period caption cleared at once, even when the
            // read is only queued, so a custom range caption never stays next to a view it no
            // longer describes.
            this.repositoryItemComboBoxTime.Items.Clear();
            this.repositoryItemComboBoxTime.Items.AddRange(this._reader.GetFilters());
            this.barStaticItemPeriod.Caption = "";
            // The worker is created once, so reads never overlap on the readers. A view asked for
            // while it is busy is read when the running read ends.
            if (this._workerRead == null)
            {
                this._workerRead = new BackgroundWorker();
                this._workerRead.DoWork += new DoWorkEventHandler(this.backgroundWorkerRead_DoWork);
                this._workerRead.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorkerRead_RunWorkerCompleted);
                this._workerRead.WorkerReportsProgress = true;
            }
            if (!this._workerRead.IsBusy)
            {
                if (this.LogProgressChanged != null)
                {
                    this.LogProgressChanged(this, new LogfilesForm.LogProgressArgs(true));
                }
                // The view number travels as the worker argument, and DoWork converts it back with
                // Convert.ToInt32.
                this._workerRead.RunWorkerAsync(view);
            }
            else
            {
                this._pendingView = view;
            }
        }

        private void repositoryItemComboBoxTime_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The sender is the active combo editor inside the bar, not the repository item, so
            // the cast is checked before SelectedItem is read.
            ComboBoxEdit edit = sender as ComboBoxEdit;
            if (edit != null)
            {
                string param = "";
                // Items starting with "zeitraum" (case-insensitive) ask for a custom range.
                // Cancelling the dialog leaves the filter and grid unchanged.
                if (edit.SelectedItem.ToString().ToLower().StartsWith("zeitraum"))
                {
                    TimeSelectionForm form = new TimeSelectionForm(this._startDate, this._endDate);
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        // The range is passed as "start;end" using the default DateTime text.
                        // Preset filters pass an empty parameter.
                        param = $"{form.Start};{form.End}";
                        this._startDate = form.Start;
                        this._endDate = form.End;
                        this.barStaticItemPeriod.Caption = $"{this._startDate} - {this._endDate}";
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    this.barStaticItemPeriod.Caption = "";
                }
                // From here on, the steps match the rebind in the completion handler, but they run
                // synchronously on the UI thread after ChangeFilter.
                this.gridControlLogEntries.BeginUpdate();
                this.gridViewSections.BeginSort();
                // The filter goes to the same reader that DoWork selected for display.
                if (!this._useGlobalReader)
                {
                    // ChangeFilter gets the item text and the parameter. Custom ranges send
                    // "start;end", and preset items send an empty string.
                    this._reader.ChangeFilter(edit.SelectedItem.ToString(), param);
                }
                else
                {
                    this._globalReader.ChangeFilter(edit.SelectedItem.ToString(), param);
                }
                this.gridControlLogEntries.DataSource = null;
                if (!this._useGlobalReader)
                {
                    this.gridControlLogEntries.DataSource = this._reader.LogContent;
                }
                else
                {
                    this.gridControlLogEntries.DataSource = this._globalReader.LogContent;
                }
                this.gridControlLogEntries.RefreshDataSource();
                this.gridViewSections.EndSort();
                this.gridControlLogEntries.EndUpdate();
                this.gridViewEntries.LayoutChanged();
                // Rebinding collapses the master rows, so each visible section is expanded again.
                for (int i = 0; i < this.gridViewSections.RowCount; i++)
                {
                    int rowHandle = this.gridViewSections.GetVisibleRowHandle(i);
                    this.gridViewSections.ExpandMasterRow(rowHandle);
                }
            }
        }

        /// <summary>
        /// For example, pluginName "Sync" with fileName "run.log" gives "Sync\run.log" for both
        /// readers and hides the toggles. With an empty fileName, "Sync" stays as it is, and a
        /// WebAndPlugin type becomes Web.
        /// </summary>
        private void SetReader(string pluginName, LogfileContentType contentType, string fileName)
        {
            // The plugin name is stored before it is combined with the file name, so print titles
            // use the bare name.
            this._pluginName = pluginName;
            // A name ending in ".log" selects a single file, which is read by combining it onto
            // the plugin name.
            bool isSingleFile = !string.IsNullOrEmpty(fileName) && fileName.ToLower().EndsWith(".log");
            // The logfile type is derived from the content type by the application's provider.
            // Both readers below get that type and the content type together.
            LogfileType typeFromContentType = Dorrinex.EnterpriseManager.Foundation.Framework.Application.Instance.LogfileProvider.GetTypeFromContentType(contentType);
            // WebAndPlugin falls back to Web when no single .log file was given.
            if (!isSingleFile && (typeFromContentType == LogfileType.WebAndPlugin))
            {
                typeFromContentType = LogfileType.Web;
            }
            if (isSingleFile)
            {
                // The parameter itself is overwritten, so both readers and the visibility test
                // below see the combined path.
                pluginName = System.IO.Path.Combine(pluginName, fileName);
            }
            this._reader = Dorrinex.EnterpriseManager.Foundation.Framework.Application.Instance.LogfileProvider.CreateNewLogfileReader(pluginName, typeFromContentType, contentType);
            // Both readers get the same arguments and differ only in the provider that builds
            // them. DoWork needs both to be non-null.
            this._globalReader = Dorrinex.EnterpriseManager.Foundation.Framework.Application.Instance.GlobalLogfileProvider.CreateNewLogfileReader(pluginName, typeFromContentType, contentType);
            // Every new reader starts on the current view.
            this.barCheckItemCurrent.Checked = true;
            this.barCheckItemHistory.Checked = false;
            // Tested after combining, so this matches whenever a .log file was passed; single
            // files have no current and history views to toggle.
            if (pluginName.ToLower().EndsWith(".log"))
            {
                this.barCheckItemHistory.Visibility = this.barCheckItemCurrent.Visibility = BarItemVisibility.Never;
            }
            else
            {
                this.barCheckItemHistory.Visibility = this.barCheckItemCurrent.Visibility = BarItemVisibility.Always;
            }
            this.repositoryItemComboBoxTime.Items.Clear();
            // The filter list is filled from the new reader before the read starts, so the combo
            // never offers the previous reader's filters.
            this.repositoryItemComboBoxTime.Items.AddRange(this._reader.GetFilters());
            this.LoadLog(1);
        }

        /// <summary>
        /// Replaces both readers, resets to the current view and starts a new read.
        /// </summary>
        public void SetNewReader(string pluginName, LogfileContentType contentType, string fileName)
        {
            // _startDate and _endDate are kept across readers, so the next custom range dialog
            // opens with the range last chosen for the previous reader.
            this.SetReader(pluginName, contentType, fileName);
        }
    }
}
