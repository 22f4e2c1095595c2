namespace Dorrinex.EnterpriseManager.Plugins.SDNLogViewer
{
	partial class PluginUserControl
	{
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PluginUserControl));
			this.components = new System.ComponentModel.Container();
			this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
			this.bar1 = new DevExpress.XtraBars.Bar();
			this.barEditItemDateFilter = new DevExpress.XtraBars.BarEditItem();
			this.repositoryItemComboBoxDateFilter = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.barStaticItemPeriod = new DevExpress.XtraBars.BarStaticItem();
			this.barLargeButtonItemRefresh = new DevExpress.XtraBars.BarLargeButtonItem();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
			this.xtraScrollableControl1 = new DevExpress.XtraEditors.XtraScrollableControl();
			this.xtraTabControlLogs = new DevExpress.XtraTab.XtraTabControl();
			this.xtraTabPageTomcatOverview = new DevExpress.XtraTab.XtraTabPage();
			this.xtraTabControlTomcat = new DevExpress.XtraTab.XtraTabControl();
			this.xtraTabPageCatalina = new DevExpress.XtraTab.XtraTabPage();
			this.gridControlCatalina = new DevExpress.XtraGrid.GridControl();
			this.sDNLogsBOBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.gridViewCatalina = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colCatDate = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCatLevel = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCatText = new DevExpress.XtraGrid.Columns.GridColumn();
			this.xtraTabPageManager = new DevExpress.XtraTab.XtraTabPage();
			this.gridControlTomcatManager = new DevExpress.XtraGrid.GridControl();
			this.gridViewTomcatManager = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colMgrDate = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colMgrLevel = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colMgrText = new DevExpress.XtraGrid.Columns.GridColumn();
			this.xtraTabPageHostManager = new DevExpress.XtraTab.XtraTabPage();
			this.gridControlHostManager = new DevExpress.XtraGrid.GridControl();
			this.gridViewHostManager = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colHMgrDate = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colHMgrLevel = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colHMgrText = new DevExpress.XtraGrid.Columns.GridColumn();
			this.xtraTabPageLocalhost = new DevExpress.XtraTab.XtraTabPage();
			this.gridControlLocalhost = new DevExpress.XtraGrid.GridControl();
			this.gridViewLocalhost = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colLocalDate = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colLocalLevel = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colLocalText = new DevExpress.XtraGrid.Columns.GridColumn();
			this.xtraTabPageLocalhostAccess = new DevExpress.XtraTab.XtraTabPage();
			this.gridControlLocalhostAccess = new DevExpress.XtraGrid.GridControl();
			this.gridViewLocalhostAccess = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colLocalAccessDate = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colLocalAccessHost = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colLocalAccessStatusCode = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colLocalAccessBytesSent = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colLocalAccessText = new DevExpress.XtraGrid.Columns.GridColumn();
			this.xtraTabPageImplementationLocalSdn = new DevExpress.XtraTab.XtraTabPage();
			this.gridControlImplementationLocalSdn = new DevExpress.XtraGrid.GridControl();
			this.gridViewImplementationLocalSdn = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colImplLocalDate = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colImplLocalText = new DevExpress.XtraGrid.Columns.GridColumn();
			this.xtraTabPageSdnLog = new DevExpress.XtraTab.XtraTabPage();
			this.gridControlSdnLog = new DevExpress.XtraGrid.GridControl();
			this.gridViewSdnLog = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colDate = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colHost = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colLevel = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colPathLine = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colText = new DevExpress.XtraGrid.Columns.GridColumn();
			this.xtraTabPagePostgre = new DevExpress.XtraTab.XtraTabPage();
			this.gridControlPostgre = new DevExpress.XtraGrid.GridControl();
			this.gridViewPostgre = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colPostDate = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colPostSeverity = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colPostUser = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colPostRemoteHostName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colPostPId = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colPostText = new DevExpress.XtraGrid.Columns.GridColumn();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxDateFilter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControlLogs)).BeginInit();
			this.xtraTabControlLogs.SuspendLayout();
			this.xtraTabPageTomcatOverview.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControlTomcat)).BeginInit();
			this.xtraTabControlTomcat.SuspendLayout();
			this.xtraTabPageCatalina.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlCatalina)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sDNLogsBOBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewCatalina)).BeginInit();
			this.xtraTabPageManager.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlTomcatManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewTomcatManager)).BeginInit();
			this.xtraTabPageHostManager.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlHostManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewHostManager)).BeginInit();
			this.xtraTabPageLocalhost.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlLocalhost)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewLocalhost)).BeginInit();
			this.xtraTabPageLocalhostAccess.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlLocalhostAccess)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewLocalhostAccess)).BeginInit();
			this.xtraTabPageImplementationLocalSdn.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlImplementationLocalSdn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewImplementationLocalSdn)).BeginInit();
			this.xtraTabPageSdnLog.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlSdnLog)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewSdnLog)).BeginInit();
			this.xtraTabPagePostgre.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlPostgre)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewPostgre)).BeginInit();
			this.SuspendLayout();
			// 
			// barManager1
			// 
			this.barManager1.AllowCustomization = false;
			this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
			this.barManager1.DockControls.Add(this.barDockControlTop);
			this.barManager1.DockControls.Add(this.barDockControlBottom);
			this.barManager1.DockControls.Add(this.barDockControlLeft);
			this.barManager1.DockControls.Add(this.barDockControlRight);
			this.barManager1.Form = this;
			this.barManager1.Images = this.imageCollection1;
			this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barEditItemDateFilter,
            this.barStaticItemPeriod,
            this.barLargeButtonItemRefresh});
			this.barManager1.MaxItemId = 9;
			this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBoxDateFilter});
			// 
			// bar1
			// 
			this.bar1.BarName = "Tools";
			this.bar1.DockCol = 0;
			this.bar1.DockRow = 0;
			this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemDateFilter),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItemPeriod),
            new DevExpress.XtraBars.LinkPersistInfo(this.barLargeButtonItemRefresh)});
			this.bar1.OptionsBar.AllowQuickCustomization = false;
			this.bar1.OptionsBar.DisableClose = true;
			this.bar1.OptionsBar.DisableCustomization = true;
			this.bar1.OptionsBar.DrawDragBorder = false;
			this.bar1.OptionsBar.MultiLine = true;
			this.bar1.OptionsBar.UseWholeRow = true;
			this.bar1.Text = "Tools";
			// 
			// barEditItemDateFilter
			// 
			this.barEditItemDateFilter.Caption = "Filter:";
			this.barEditItemDateFilter.Edit = this.repositoryItemComboBoxDateFilter;
			this.barEditItemDateFilter.EditWidth = 120;
			this.barEditItemDateFilter.Id = 0;
			this.barEditItemDateFilter.Name = "barEditItemDateFilter";
			this.barEditItemDateFilter.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			// 
			// repositoryItemComboBoxDateFilter
			// 
			this.repositoryItemComboBoxDateFilter.AutoHeight = false;
			this.repositoryItemComboBoxDateFilter.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryItemComboBoxDateFilter.Items.AddRange(new object[] {
            "Alles",
            "Letzte Stunde",
            "Heute",
            "Letzte Woche",
            "Zeitraum angeben:"});
			this.repositoryItemComboBoxDateFilter.Name = "repositoryItemComboBoxDateFilter";
			this.repositoryItemComboBoxDateFilter.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.repositoryItemComboBoxDateFilter.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.repositoryItemComboBoxDateFilter_Closed);
			// 
			// barStaticItemPeriod
			// 
			this.barStaticItemPeriod.Id = 3;
			this.barStaticItemPeriod.Name = "barStaticItemPeriod";
			this.barStaticItemPeriod.TextAlignment = System.Drawing.StringAlignment.Near;
			// 
			// barLargeButtonItemRefresh
			// 
			this.barLargeButtonItemRefresh.Caption = "Aktualisieren";
			this.barLargeButtonItemRefresh.Id = 8;
			this.barLargeButtonItemRefresh.ImageOptions.ImageIndex = 0;
			this.barLargeButtonItemRefresh.Name = "barLargeButtonItemRefresh";
			this.barLargeButtonItemRefresh.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.barLargeButtonItemRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barLargeButtonItemRefresh_ItemClick);
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
			this.barDockControlTop.Manager = this.barManager1;
			this.barDockControlTop.Size = new System.Drawing.Size(820, 49);
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.barDockControlBottom.Location = new System.Drawing.Point(0, 445);
			this.barDockControlBottom.Manager = this.barManager1;
			this.barDockControlBottom.Size = new System.Drawing.Size(820, 0);
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.barDockControlLeft.Location = new System.Drawing.Point(0, 49);
			this.barDockControlLeft.Manager = this.barManager1;
			this.barDockControlLeft.Size = new System.Drawing.Size(0, 396);
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.barDockControlRight.Location = new System.Drawing.Point(820, 49);
			this.barDockControlRight.Manager = this.barManager1;
			this.barDockControlRight.Size = new System.Drawing.Size(0, 396);
			// 
			// imageCollection1
			// 
			this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
			this.imageCollection1.Images.SetKeyName(0, "Refresh.png");
			// 
			// xtraScrollableControl1
			// 
			this.xtraScrollableControl1.Location = new System.Drawing.Point(644, 230);
			this.xtraScrollableControl1.Name = "xtraScrollableControl1";
			this.xtraScrollableControl1.Size = new System.Drawing.Size(75, 23);
			this.xtraScrollableControl1.TabIndex = 4;
			// 
			// xtraTabControlLogs
			// 
			this.xtraTabControlLogs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.xtraTabControlLogs.Location = new System.Drawing.Point(0, 49);
			this.xtraTabControlLogs.Name = "xtraTabControlLogs";
			this.xtraTabControlLogs.SelectedTabPage = this.xtraTabPageTomcatOverview;
			this.xtraTabControlLogs.Size = new System.Drawing.Size(820, 396);
			this.xtraTabControlLogs.TabIndex = 5;
			this.xtraTabControlLogs.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPageTomcatOverview,
            this.xtraTabPageImplementationLocalSdn,
            this.xtraTabPageSdnLog,
            this.xtraTabPagePostgre});
			// 
			// xtraTabPageTomcatOverview
			// 
			this.xtraTabPageTomcatOverview.Controls.Add(this.xtraTabControlTomcat);
			this.xtraTabPageTomcatOverview.Name = "xtraTabPageTomcatOverview";
			this.xtraTabPageTomcatOverview.Size = new System.Drawing.Size(814, 368);
			this.xtraTabPageTomcatOverview.Text = "Tomcat-Protokolle";
			// 
			// xtraTabControlTomcat
			// 
			this.xtraTabControlTomcat.Dock = System.Windows.Forms.DockStyle.Fill;
			this.xtraTabControlTomcat.Location = new System.Drawing.Point(0, 0);
			this.xtraTabControlTomcat.Name = "xtraTabControlTomcat";
			this.xtraTabControlTomcat.SelectedTabPage = this.xtraTabPageCatalina;
			this.xtraTabControlTomcat.Size = new System.Drawing.Size(814, 368);
			this.xtraTabControlTomcat.TabIndex = 0;
			this.xtraTabControlTomcat.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPageCatalina,
            this.xtraTabPageManager,
            this.xtraTabPageHostManager,
            this.xtraTabPageLocalhost,
            this.xtraTabPageLocalhostAccess});
			// 
			// xtraTabPageCatalina
			// 
			this.xtraTabPageCatalina.Controls.Add(this.gridControlCatalina);
			this.xtraTabPageCatalina.Name = "xtraTabPageCatalina";
			this.xtraTabPageCatalina.Size = new System.Drawing.Size(808, 340);
			this.xtraTabPageCatalina.Text = "Catalina";
			// 
			// gridControlCatalina
			// 
			this.gridControlCatalina.DataMember = "Tomcat_CatalinaEntries";
			this.gridControlCatalina.DataSource = this.sDNLogsBOBindingSource;
			this.gridControlCatalina.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlCatalina.Location = new System.Drawing.Point(0, 0);
			this.gridControlCatalina.MainView = this.gridViewCatalina;
			this.gridControlCatalina.MenuManager = this.barManager1;
			this.gridControlCatalina.Name = "gridControlCatalina";
			this.gridControlCatalina.Size = new System.Drawing.Size(808, 340);
			this.gridControlCatalina.TabIndex = 0;
			this.gridControlCatalina.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewCatalina});
			this.gridControlCatalina.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl_KeyDown);
			// 
			// sDNLogsBOBindingSource
			// 
			this.sDNLogsBOBindingSource.DataSource = typeof(Dorrinex.EnterpriseManager.Plugins.SDNLogViewer.SDNLogsBO);
			// 
			// gridViewCatalina
			// 
			this.gridViewCatalina.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colCatDate,
            this.colCatLevel,
            this.colCatText});
			this.gridViewCatalina.GridControl = this.gridControlCatalina;
			this.gridViewCatalina.Name = "gridViewCatalina";
			this.gridViewCatalina.OptionsBehavior.Editable = false;
			this.gridViewCatalina.OptionsCustomization.AllowColumnMoving = false;
			this.gridViewCatalina.OptionsCustomization.AllowGroup = false;
			this.gridViewCatalina.OptionsCustomization.AllowQuickHideColumns = false;
			this.gridViewCatalina.OptionsMenu.EnableColumnMenu = false;
			this.gridViewCatalina.OptionsMenu.EnableFooterMenu = false;
			this.gridViewCatalina.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridViewCatalina.OptionsView.ShowAutoFilterRow = true;
			this.gridViewCatalina.OptionsView.ShowGroupPanel = false;
			this.gridViewCatalina.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colCatDate, DevExpress.Data.ColumnSortOrder.Descending)});
			this.gridViewCatalina.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.gridViewCatalina_CustomRowFilter);
			// 
			// colCatDate
			// 
			this.colCatDate.Caption = "Datum";
			this.colCatDate.DisplayFormat.FormatString = "dd.MM.yyyy HH:mm:ss";
			this.colCatDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.colCatDate.FieldName = "Date";
			this.colCatDate.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
			this.colCatDate.Name = "colCatDate";
			this.colCatDate.UnboundType = DevExpress.Data.UnboundColumnType.DateTime;
			this.colCatDate.Visible = true;
			this.colCatDate.VisibleIndex = 0;
			this.colCatDate.Width = 129;
			// 
			// colCatLevel
			// 
			this.colCatLevel.AppearanceCell.Options.UseTextOptions = true;
			this.colCatLevel.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.colCatLevel.FieldName = "Level";
			this.colCatLevel.Name = "colCatLevel";
			this.colCatLevel.Visible = true;
			this.colCatLevel.VisibleIndex = 1;
			this.colCatLevel.Width = 123;
			// 
			// colCatText
			// 
			this.colCatText.FieldName = "Text";
			this.colCatText.Name = "colCatText";
			this.colCatText.Visible = true;
			this.colCatText.VisibleIndex = 2;
			this.colCatText.Width = 675;
			// 
			// xtraTabPageManager
			// 
			this.xtraTabPageManager.Controls.Add(this.gridControlTomcatManager);
			this.xtraTabPageManager.Name = "xtraTabPageManager";
			this.xtraTabPageManager.Size = new System.Drawing.Size(809, 352);
			this.xtraTabPageManager.Text = "Manager";
			// 
			// gridControlTomcatManager
			// 
			this.gridControlTomcatManager.DataMember = "Tomcat_ManagerEntries";
			this.gridControlTomcatManager.DataSource = this.sDNLogsBOBindingSource;
			this.gridControlTomcatManager.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlTomcatManager.Location = new System.Drawing.Point(0, 0);
			this.gridControlTomcatManager.MainView = this.gridViewTomcatManager;
			this.gridControlTomcatManager.MenuManager = this.barManager1;
			this.gridControlTomcatManager.Name = "gridControlTomcatManager";
			this.gridControlTomcatManager.Size = new System.Drawing.Size(809, 352);
			this.gridControlTomcatManager.TabIndex = 1;
			this.gridControlTomcatManager.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewTomcatManager});
			this.gridControlTomcatManager.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl_KeyDown);
			// 
			// gridViewTomcatManager
			// 
			this.gridViewTomcatManager.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colMgrDate,
            this.colMgrLevel,
            this.colMgrText});
			this.gridViewTomcatManager.GridControl = this.gridControlTomcatManager;
			this.gridViewTomcatManager.Name = "gridViewTomcatManager";
			this.gridViewTomcatManager.OptionsBehavior.Editable = false;
			this.gridViewTomcatManager.OptionsCustomization.AllowColumnMoving = false;
			this.gridViewTomcatManager.OptionsCustomization.AllowGroup = false;
			this.gridViewTomcatManager.OptionsCustomization.AllowQuickHideColumns = false;
			this.gridViewTomcatManager.OptionsMenu.EnableColumnMenu = false;
			this.gridViewTomcatManager.OptionsMenu.EnableFooterMenu = false;
			this.gridViewTomcatManager.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridViewTomcatManager.OptionsView.ShowAutoFilterRow = true;
			this.gridViewTomcatManager.OptionsView.ShowGroupPanel = false;
			this.gridViewTomcatManager.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colMgrDate, DevExpress.Data.ColumnSortOrder.Descending)});
			this.gridViewTomcatManager.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.gridViewCatalina_CustomRowFilter);
			// 
			// colMgrDate
			// 
			this.colMgrDate.Caption = "Datum";
			this.colMgrDate.DisplayFormat.FormatString = "dd.MM.yyyy HH:mm:ss";
			this.colMgrDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.colMgrDate.FieldName = "Date";
			this.colMgrDate.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
			this.colMgrDate.Name = "colMgrDate";
			this.colMgrDate.Visible = true;
			this.colMgrDate.VisibleIndex = 0;
			this.colMgrDate.Width = 127;
			// 
			// colMgrLevel
			// 
			this.colMgrLevel.AppearanceCell.Options.UseTextOptions = true;
			this.colMgrLevel.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.colMgrLevel.FieldName = "Level";
			this.colMgrLevel.Name = "colMgrLevel";
			this.colMgrLevel.Visible = true;
			this.colMgrLevel.VisibleIndex = 1;
			this.colMgrLevel.Width = 117;
			// 
			// colMgrText
			// 
			this.colMgrText.FieldName = "Text";
			this.colMgrText.Name = "colMgrText";
			this.colMgrText.Visible = true;
			this.colMgrText.VisibleIndex = 2;
			this.colMgrText.Width = 683;
			// 
			// xtraTabPageHostManager
			// 
			this.xtraTabPageHostManager.Controls.Add(this.gridControlHostManager);
			this.xtraTabPageHostManager.Name = "xtraTabPageHostManager";
			this.xtraTabPageHostManager.Size = new System.Drawing.Size(809, 352);
			this.xtraTabPageHostManager.Text = "Host-Manager";
			// 
			// gridControlHostManager
			// 
			this.gridControlHostManager.DataMember = "Tomcat_HostManagerEntries";
			this.gridControlHostManager.DataSource = this.sDNLogsBOBindingSource;
			this.gridControlHostManager.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlHostManager.Location = new System.Drawing.Point(0, 0);
			this.gridControlHostManager.MainView = this.gridViewHostManager;
			this.gridControlHostManager.MenuManager = this.barManager1;
			this.gridControlHostManager.Name = "gridControlHostManager";
			this.gridControlHostManager.Size = new System.Drawing.Size(809, 352);
			this.gridControlHostManager.TabIndex = 1;
			this.gridControlHostManager.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewHostManager});
			this.gridControlHostManager.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl_KeyDown);
			// 
			// gridViewHostManager
			// 
			this.gridViewHostManager.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colHMgrDate,
            this.colHMgrLevel,
            this.colHMgrText});
			this.gridViewHostManager.GridControl = this.gridControlHostManager;
			this.gridViewHostManager.Name = "gridViewHostManager";
			this.gridViewHostManager.OptionsBehavior.Editable = false;
			this.gridViewHostManager.OptionsCustomization.AllowColumnMoving = false;
			this.gridViewHostManager.OptionsCustomization.AllowGroup = false;
			this.gridViewHostManager.OptionsCustomization.AllowQuickHideColumns = false;
			this.gridViewHostManager.OptionsMenu.EnableColumnMenu = false;
			this.gridViewHostManager.OptionsMenu.EnableFooterMenu = false;
			this.gridViewHostManager.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridViewHostManager.OptionsView.ShowAutoFilterRow = true;
			this.gridViewHostManager.OptionsView.ShowGroupPanel = false;
			this.gridViewHostManager.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colHMgrDate, DevExpress.Data.ColumnSortOrder.Descending)});
			this.gridViewHostManager.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.gridViewCatalina_CustomRowFilter);
			// 
			// colHMgrDate
			// 
			this.colHMgrDate.Caption = "Datum";
			this.colHMgrDate.DisplayFormat.FormatString = "dd.MM.yyyy HH:mm:ss";
			this.colHMgrDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.colHMgrDate.FieldName = "Date";
			this.colHMgrDate.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
			this.colHMgrDate.Name = "colHMgrDate";
			this.colHMgrDate.Visible = true;
			this.colHMgrDate.VisibleIndex = 0;
			this.colHMgrDate.Width = 127;
			// 
			// colHMgrLevel
			// 
			this.colHMgrLevel.AppearanceCell.Options.UseTextOptions = true;
			this.colHMgrLevel.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.colHMgrLevel.FieldName = "Level";
			this.colHMgrLevel.Name = "colHMgrLevel";
			this.colHMgrLevel.Visible = true;
			this.colHMgrLevel.VisibleIndex = 1;
			this.colHMgrLevel.Width = 121;
			// 
			// colHMgrText
			// 
			this.colHMgrText.FieldName = "Text";
			this.colHMgrText.Name = "colHMgrText";
			this.colHMgrText.Visible = true;
			this.colHMgrText.VisibleIndex = 2;
			this.colHMgrText.Width = 679;
			// 
			// xtraTabPageLocalhost
			// 
			this.xtraTabPageLocalhost.Controls.Add(this.gridControlLocalhost);
			this.xtraTabPageLocalhost.Name = "xtraTabPageLocalhost";
			this.xtraTabPageLocalhost.Size = new System.Drawing.Size(809, 352);
			this.xtraTabPageLocalhost.Text = "Localhost";
			// 
			// gridControlLocalhost
			// 
			this.gridControlLocalhost.DataMember = "Tomcat_LocalhostEntries";
			this.gridControlLocalhost.DataSource = this.sDNLogsBOBindingSource;
			this.gridControlLocalhost.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlLocalhost.Location = new System.Drawing.Point(0, 0);
			this.gridControlLocalhost.MainView = this.gridViewLocalhost;
			this.gridControlLocalhost.MenuManager = this.barManager1;
			this.gridControlLocalhost.Name = "gridControlLocalhost";
			this.gridControlLocalhost.Size = new System.Drawing.Size(809, 352);
			this.gridControlLocalhost.TabIndex = 1;
			this.gridControlLocalhost.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewLocalhost});
			this.gridControlLocalhost.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl_KeyDown);
			// 
			// gridViewLocalhost
			// 
			this.gridViewLocalhost.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colLocalDate,
            this.colLocalLevel,
            this.colLocalText});
			this.gridViewLocalhost.GridControl = this.gridControlLocalhost;
			this.gridViewLocalhost.Name = "gridViewLocalhost";
			this.gridViewLocalhost.OptionsBehavior.Editable = false;
			this.gridViewLocalhost.OptionsCustomization.AllowColumnMoving = false;
			this.gridViewLocalhost.OptionsCustomization.AllowGroup = false;
			this.gridViewLocalhost.OptionsCustomization.AllowQuickHideColumns = false;
			this.gridViewLocalhost.OptionsMenu.EnableColumnMenu = false;
			this.gridViewLocalhost.OptionsMenu.EnableFooterMenu = false;
			this.gridViewLocalhost.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridViewLocalhost.OptionsView.ShowAutoFilterRow = true;
			this.gridViewLocalhost.OptionsView.ShowGroupPanel = false;
			this.gridViewLocalhost.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colLocalDate, DevExpress.Data.ColumnSortOrder.Descending)});
			this.gridViewLocalhost.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.gridViewCatalina_CustomRowFilter);
			// 
			// colLocalDate
			// 
			this.colLocalDate.Caption = "Datum";
			this.colLocalDate.DisplayFormat.FormatString = "dd.MM.yyyy HH:mm:ss";
			this.colLocalDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.colLocalDate.FieldName = "Date";
			this.colLocalDate.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
			this.colLocalDate.Name = "colLocalDate";
			this.colLocalDate.Visible = true;
			this.colLocalDate.VisibleIndex = 0;
			this.colLocalDate.Width = 128;
			// 
			// colLocalLevel
			// 
			this.colLocalLevel.AppearanceCell.Options.UseTextOptions = true;
			this.colLocalLevel.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.colLocalLevel.FieldName = "Level";
			this.colLocalLevel.Name = "colLocalLevel";
			this.colLocalLevel.Visible = true;
			this.colLocalLevel.VisibleIndex = 1;
			this.colLocalLevel.Width = 120;
			// 
			// colLocalText
			// 
			this.colLocalText.FieldName = "Text";
			this.colLocalText.Name = "colLocalText";
			this.colLocalText.Visible = true;
			this.colLocalText.VisibleIndex = 2;
			this.colLocalText.Width = 679;
			// 
			// xtraTabPageLocalhostAccess
			// 
			this.xtraTabPageLocalhostAccess.Controls.Add(this.gridControlLocalhostAccess);
			this.xtraTabPageLocalhostAccess.Name = "xtraTabPageLocalhostAccess";
			this.xtraTabPageLocalhostAccess.Size = new System.Drawing.Size(809, 352);
			this.xtraTabPageLocalhostAccess.Text = "Localhost-Access";
			// 
			// gridControlLocalhostAccess
			// 
			this.gridControlLocalhostAccess.DataMember = "Tomcat_LocalhostAccessEntries";
			this.gridControlLocalhostAccess.DataSource = this.sDNLogsBOBindingSource;
			this.gridControlLocalhostAccess.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlLocalhostAccess.Location = new System.Drawing.Point(0, 0);
			this.gridControlLocalhostAccess.MainView = this.gridViewLocalhostAccess;
			this.gridControlLocalhostAccess.MenuManager = this.barManager1;
			this.gridControlLocalhostAccess.Name = "gridControlLocalhostAccess";
			this.gridControlLocalhostAccess.Size = new System.Drawing.Size(809, 352);
			this.gridControlLocalhostAccess.TabIndex = 1;
			this.gridControlLocalhostAccess.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewLocalhostAccess});
			this.gridControlLocalhostAccess.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl_KeyDown);
			// 
			// gridViewLocalhostAccess
			// 
			this.gridViewLocalhostAccess.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colLocalAccessDate,
            this.colLocalAccessHost,
            this.colLocalAccessStatusCode,
            this.colLocalAccessBytesSent,
            this.colLocalAccessText});
			this.gridViewLocalhostAccess.GridControl = this.gridControlLocalhostAccess;
			this.gridViewLocalhostAccess.Name = "gridViewLocalhostAccess";
			this.gridViewLocalhostAccess.OptionsBehavior.Editable = false;
			this.gridViewLocalhostAccess.OptionsCustomization.AllowColumnMoving = false;
			this.gridViewLocalhostAccess.OptionsCustomization.AllowGroup = false;
			this.gridViewLocalhostAccess.OptionsCustomization.AllowQuickHideColumns = false;
			this.gridViewLocalhostAccess.OptionsMenu.EnableColumnMenu = false;
			this.gridViewLocalhostAccess.OptionsMenu.EnableFooterMenu = false;
			this.gridViewLocalhostAccess.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridViewLocalhostAccess.OptionsView.ShowAutoFilterRow = true;
			this.gridViewLocalhostAccess.OptionsView.ShowGroupPanel = false;
			this.gridViewLocalhostAccess.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colLocalAccessDate, DevExpress.Data.ColumnSortOrder.Descending)});
			this.gridViewLocalhostAccess.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.gridViewCatalina_CustomRowFilter);
			// 
			// colLocalAccessDate
			// 
			this.colLocalAccessDate.Caption = "Datum";
			this.colLocalAccessDate.DisplayFormat.FormatString = "dd.MM.yyyy HH:mm:ss";
			this.colLocalAccessDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.colLocalAccessDate.FieldName = "Date";
			this.colLocalAccessDate.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
			this.colLocalAccessDate.Name = "colLocalAccessDate";
			this.colLocalAccessDate.Visible = true;
			this.colLocalAccessDate.VisibleIndex = 0;
			this.colLocalAccessDate.Width = 129;
			// 
			// colLocalAccessHost
			// 
			this.colLocalAccessHost.FieldName = "Host";
			this.colLocalAccessHost.Name = "colLocalAccessHost";
			this.colLocalAccessHost.Visible = true;
			this.colLocalAccessHost.VisibleIndex = 1;
			this.colLocalAccessHost.Width = 136;
			// 
			// colLocalAccessStatusCode
			// 
			this.colLocalAccessStatusCode.FieldName = "StatusCodeResponse";
			this.colLocalAccessStatusCode.Name = "colLocalAccessStatusCode";
			this.colLocalAccessStatusCode.Visible = true;
			this.colLocalAccessStatusCode.VisibleIndex = 2;
			this.colLocalAccessStatusCode.Width = 162;
			// 
			// colLocalAccessBytesSent
			// 
			this.colLocalAccessBytesSent.Caption = "Gesendete Bytes";
			this.colLocalAccessBytesSent.FieldName = "BytesSent";
			this.colLocalAccessBytesSent.Name = "colLocalAccessBytesSent";
			this.colLocalAccessBytesSent.Visible = true;
			this.colLocalAccessBytesSent.VisibleIndex = 3;
			this.colLocalAccessBytesSent.Width = 122;
			// 
			// colLocalAccessText
			// 
			this.colLocalAccessText.FieldName = "Text";
			this.colLocalAccessText.Name = "colLocalAccessText";
			this.colLocalAccessText.Visible = true;
			this.colLocalAccessText.VisibleIndex = 4;
			this.colLocalAccessText.Width = 378;
			// 
			// xtraTabPageImplementationLocalSdn
			// 
			this.xtraTabPageImplementationLocalSdn.Controls.Add(this.gridControlImplementationLocalSdn);
			this.xtraTabPageImplementationLocalSdn.Name = "xtraTabPageImplementationLocalSdn";
			this.xtraTabPageImplementationLocalSdn.Size = new System.Drawing.Size(814, 377);
			this.xtraTabPageImplementationLocalSdn.Text = "Startup-Protokoll";
			// 
			// gridControlImplementationLocalSdn
			// 
			this.gridControlImplementationLocalSdn.DataMember = "SdnLocalImpplementationManagementEntries";
			this.gridControlImplementationLocalSdn.DataSource = this.sDNLogsBOBindingSource;
			this.gridControlImplementationLocalSdn.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlImplementationLocalSdn.Location = new System.Drawing.Point(0, 0);
			this.gridControlImplementationLocalSdn.MainView = this.gridViewImplementationLocalSdn;
			this.gridControlImplementationLocalSdn.MenuManager = this.barManager1;
			this.gridControlImplementationLocalSdn.Name = "gridControlImplementationLocalSdn";
			this.gridControlImplementationLocalSdn.Size = new System.Drawing.Size(814, 377);
			this.gridControlImplementationLocalSdn.TabIndex = 2;
			this.gridControlImplementationLocalSdn.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewImplementationLocalSdn});
			this.gridControlImplementationLocalSdn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl_KeyDown);
			// 
			// gridViewImplementationLocalSdn
			// 
			this.gridViewImplementationLocalSdn.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colImplLocalDate,
            this.colImplLocalText});
			this.gridViewImplementationLocalSdn.GridControl = this.gridControlImplementationLocalSdn;
			this.gridViewImplementationLocalSdn.Name = "gridViewImplementationLocalSdn";
			this.gridViewImplementationLocalSdn.OptionsBehavior.Editable = false;
			this.gridViewImplementationLocalSdn.OptionsCustomization.AllowColumnMoving = false;
			this.gridViewImplementationLocalSdn.OptionsCustomization.AllowGroup = false;
			this.gridViewImplementationLocalSdn.OptionsCustomization.AllowQuickHideColumns = false;
			this.gridViewImplementationLocalSdn.OptionsMenu.EnableColumnMenu = false;
			this.gridViewImplementationLocalSdn.OptionsMenu.EnableFooterMenu = false;
			this.gridViewImplementationLocalSdn.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridViewImplementationLocalSdn.OptionsView.ShowAutoFilterRow = true;
			this.gridViewImplementationLocalSdn.OptionsView.ShowGroupPanel = false;
			this.gridViewImplementationLocalSdn.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colImplLocalDate, DevExpress.Data.ColumnSortOrder.Descending)});
			this.gridViewImplementationLocalSdn.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.gridViewCatalina_CustomRowFilter);
			// 
			// colImplLocalDate
			// 
			this.colImplLocalDate.Caption = "Datum";
			this.colImplLocalDate.DisplayFormat.FormatString = "dd.MM.yyyy HH:mm:ss";
			this.colImplLocalDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.colImplLocalDate.FieldName = "Date";
			this.colImplLocalDate.Name = "colImplLocalDate";
			this.colImplLocalDate.Visible = true;
			this.colImplLocalDate.VisibleIndex = 0;
			this.colImplLocalDate.Width = 129;
			// 
			// colImplLocalText
			// 
			this.colImplLocalText.FieldName = "Text";
			this.colImplLocalText.Name = "colImplLocalText";
			this.colImplLocalText.Visible = true;
			this.colImplLocalText.VisibleIndex = 1;
			this.colImplLocalText.Width = 804;
			// 
			// xtraTabPageSdnLog
			// 
			this.xtraTabPageSdnLog.Controls.Add(this.gridControlSdnLog);
			this.xtraTabPageSdnLog.Name = "xtraTabPageSdnLog";
			this.xtraTabPageSdnLog.Size = new System.Drawing.Size(814, 377);
			this.xtraTabPageSdnLog.Text = "SDN-Protokoll";
			// 
			// gridControlSdnLog
			// 
			this.gridControlSdnLog.DataMember = "SdnLogEntries";
			this.gridControlSdnLog.DataSource = this.sDNLogsBOBindingSource;
			this.gridControlSdnLog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlSdnLog.Location = new System.Drawing.Point(0, 0);
			this.gridControlSdnLog.MainView = this.gridViewSdnLog;
			this.gridControlSdnLog.MenuManager = this.barManager1;
			this.gridControlSdnLog.Name = "gridControlSdnLog";
			this.gridControlSdnLog.Size = new System.Drawing.Size(814, 377);
			this.gridControlSdnLog.TabIndex = 1;
			this.gridControlSdnLog.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewSdnLog});
			this.gridControlSdnLog.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl_KeyDown);
			// 
			// gridViewSdnLog
			// 
			this.gridViewSdnLog.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDate,
            this.colHost,
            this.colLevel,
            this.colPathLine,
            this.colText});
			this.gridViewSdnLog.GridControl = this.gridControlSdnLog;
			this.gridViewSdnLog.Name = "gridViewSdnLog";
			this.gridViewSdnLog.OptionsBehavior.Editable = false;
			this.gridViewSdnLog.OptionsCustomization.AllowColumnMoving = false;
			this.gridViewSdnLog.OptionsCustomization.AllowGroup = false;
			this.gridViewSdnLog.OptionsCustomization.AllowQuickHideColumns = false;
			this.gridViewSdnLog.OptionsMenu.EnableColumnMenu = false;
			this.gridViewSdnLog.OptionsMenu.EnableFooterMenu = false;
			this.gridViewSdnLog.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridViewSdnLog.OptionsView.ShowAutoFilterRow = true;
			this.gridViewSdnLog.OptionsView.ShowGroupPanel = false;
			this.gridViewSdnLog.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colDate, DevExpress.Data.ColumnSortOrder.Descending)});
			this.gridViewSdnLog.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.gridViewCatalina_CustomRowFilter);
			// 
			// colDate
			// 
			this.colDate.Caption = "Datum";
			this.colDate.DisplayFormat.FormatString = "dd.MM.yyyy HH:mm:ss";
			this.colDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.colDate.FieldName = "Date";
			this.colDate.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
			this.colDate.Name = "colDate";
			this.colDate.Visible = true;
			this.colDate.VisibleIndex = 0;
			this.colDate.Width = 130;
			// 
			// colHost
			// 
			this.colHost.FieldName = "Host";
			this.colHost.Name = "colHost";
			this.colHost.Visible = true;
			this.colHost.VisibleIndex = 1;
			this.colHost.Width = 148;
			// 
			// colLevel
			// 
			this.colLevel.AppearanceCell.Options.UseTextOptions = true;
			this.colLevel.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.colLevel.FieldName = "Level";
			this.colLevel.Name = "colLevel";
			this.colLevel.Visible = true;
			this.colLevel.VisibleIndex = 2;
			this.colLevel.Width = 100;
			// 
			// colPathLine
			// 
			this.colPathLine.Caption = "Pfad und Zeile";
			this.colPathLine.FieldName = "PathLine";
			this.colPathLine.Name = "colPathLine";
			this.colPathLine.Visible = true;
			this.colPathLine.VisibleIndex = 3;
			this.colPathLine.Width = 195;
			// 
			// colText
			// 
			this.colText.FieldName = "Text";
			this.colText.Name = "colText";
			this.colText.Visible = true;
			this.colText.VisibleIndex = 4;
			this.colText.Width = 360;
			// 
			// xtraTabPagePostgre
			// 
			this.xtraTabPagePostgre.Controls.Add(this.gridControlPostgre);
			this.xtraTabPagePostgre.Name = "xtraTabPagePostgre";
			this.xtraTabPagePostgre.Size = new System.Drawing.Size(814, 377);
			this.xtraTabPagePostgre.Text = "PostgrSQL-Protokoll";
			// 
			// gridControlPostgre
			// 
			this.gridControlPostgre.DataMember = "PostgreEntries";
			this.gridControlPostgre.DataSource = this.sDNLogsBOBindingSource;
			this.gridControlPostgre.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlPostgre.Location = new System.Drawing.Point(0, 0);
			this.gridControlPostgre.MainView = this.gridViewPostgre;
			this.gridControlPostgre.MenuManager = this.barManager1;
			this.gridControlPostgre.Name = "gridControlPostgre";
			this.gridControlPostgre.Size = new System.Drawing.Size(814, 377);
			this.gridControlPostgre.TabIndex = 3;
			this.gridControlPostgre.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewPostgre});
			this.gridControlPostgre.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl_KeyDown);
			// 
			// gridViewPostgre
			// 
			this.gridViewPostgre.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colPostDate,
            this.colPostSeverity,
            this.colPostUser,
            this.colPostRemoteHostName,
            this.colPostPId,
            this.colPostText});
			this.gridViewPostgre.GridControl = this.gridControlPostgre;
			this.gridViewPostgre.Name = "gridViewPostgre";
			this.gridViewPostgre.OptionsBehavior.Editable = false;
			this.gridViewPostgre.OptionsCustomization.AllowColumnMoving = false;
			this.gridViewPostgre.OptionsCustomization.AllowGroup = false;
			this.gridViewPostgre.OptionsCustomization.AllowQuickHideColumns = false;
			this.gridViewPostgre.OptionsMenu.EnableColumnMenu = false;
			this.gridViewPostgre.OptionsMenu.EnableFooterMenu = false;
			this.gridViewPostgre.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridViewPostgre.OptionsView.ShowAutoFilterRow = true;
			this.gridViewPostgre.OptionsView.ShowGroupPanel = false;
			this.gridViewPostgre.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colPostDate, DevExpress.Data.ColumnSortOrder.Descending)});
			this.gridViewPostgre.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.gridViewCatalina_CustomRowFilter);
			// 
			// colPostDate
			// 
			this.colPostDate.Caption = "Datum";
			this.colPostDate.DisplayFormat.FormatString = "dd.MM.yyyy HH:mm:ss";
			this.colPostDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.colPostDate.FieldName = "Date";
			this.colPostDate.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
			this.colPostDate.Name = "colPostDate";
			this.colPostDate.Visible = true;
			this.colPostDate.VisibleIndex = 0;
			this.colPostDate.Width = 129;
			// 
			// colPostSeverity
			// 
			this.colPostSeverity.AppearanceCell.Options.UseTextOptions = true;
			this.colPostSeverity.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.colPostSeverity.FieldName = "Severity";
			this.colPostSeverity.Name = "colPostSeverity";
			this.colPostSeverity.Visible = true;
			this.colPostSeverity.VisibleIndex = 1;
			this.colPostSeverity.Width = 82;
			// 
			// colPostUser
			// 
			this.colPostUser.FieldName = "User";
			this.colPostUser.Name = "colPostUser";
			this.colPostUser.Visible = true;
			this.colPostUser.VisibleIndex = 2;
			this.colPostUser.Width = 151;
			// 
			// colPostRemoteHostName
			// 
			this.colPostRemoteHostName.FieldName = "RemoteHostName";
			this.colPostRemoteHostName.Name = "colPostRemoteHostName";
			this.colPostRemoteHostName.Visible = true;
			this.colPostRemoteHostName.VisibleIndex = 3;
			this.colPostRemoteHostName.Width = 158;
			// 
			// colPostPId
			// 
			this.colPostPId.FieldName = "PId";
			this.colPostPId.Name = "colPostPId";
			this.colPostPId.Visible = true;
			this.colPostPId.VisibleIndex = 4;
			this.colPostPId.Width = 48;
			// 
			// colPostText
			// 
			this.colPostText.FieldName = "Text";
			this.colPostText.Name = "colPostText";
			this.colPostText.Visible = true;
			this.colPostText.VisibleIndex = 5;
			this.colPostText.Width = 365;
			// 
			// PluginUserControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(this.xtraTabControlLogs);
			this.Controls.Add(this.xtraScrollableControl1);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "PluginUserControl";
			this.Size = new System.Drawing.Size(820, 445);
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxDateFilter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControlLogs)).EndInit();
			this.xtraTabControlLogs.ResumeLayout(false);
			this.xtraTabPageTomcatOverview.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControlTomcat)).EndInit();
			this.xtraTabControlTomcat.ResumeLayout(false);
			this.xtraTabPageCatalina.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlCatalina)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sDNLogsBOBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewCatalina)).EndInit();
			this.xtraTabPageManager.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlTomcatManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewTomcatManager)).EndInit();
			this.xtraTabPageHostManager.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlHostManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewHostManager)).EndInit();
			this.xtraTabPageLocalhost.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlLocalhost)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewLocalhost)).EndInit();
			this.xtraTabPageLocalhostAccess.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlLocalhostAccess)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewLocalhostAccess)).EndInit();
			this.xtraTabPageImplementationLocalSdn.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlImplementationLocalSdn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewImplementationLocalSdn)).EndInit();
			this.xtraTabPageSdnLog.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlSdnLog)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewSdnLog)).EndInit();
			this.xtraTabPagePostgre.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlPostgre)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewPostgre)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

		#endregion
		private DevExpress.XtraBars.BarManager barManager1;
		private DevExpress.XtraBars.Bar bar1;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl1;
		private DevExpress.XtraTab.XtraTabControl xtraTabControlLogs;
		private DevExpress.XtraTab.XtraTabPage xtraTabPageTomcatOverview;
		private DevExpress.XtraTab.XtraTabPage xtraTabPageSdnLog;
		private DevExpress.XtraTab.XtraTabControl xtraTabControlTomcat;
		private DevExpress.XtraTab.XtraTabPage xtraTabPageCatalina;
		private DevExpress.XtraTab.XtraTabPage xtraTabPageHostManager;
		private DevExpress.XtraTab.XtraTabPage xtraTabPageManager;
		private DevExpress.XtraTab.XtraTabPage xtraTabPageLocalhost;
		private DevExpress.XtraTab.XtraTabPage xtraTabPageLocalhostAccess;
		private DevExpress.XtraGrid.GridControl gridControlCatalina;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewCatalina;
		private DevExpress.XtraGrid.GridControl gridControlTomcatManager;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewTomcatManager;
		private DevExpress.XtraGrid.GridControl gridControlHostManager;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewHostManager;
		private DevExpress.XtraGrid.GridControl gridControlLocalhost;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewLocalhost;
		private DevExpress.XtraGrid.GridControl gridControlLocalhostAccess;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewLocalhostAccess;
		private DevExpress.XtraGrid.GridControl gridControlSdnLog;
		private System.Windows.Forms.BindingSource sDNLogsBOBindingSource;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewSdnLog;
		private DevExpress.XtraGrid.Columns.GridColumn colDate;
		private DevExpress.XtraGrid.Columns.GridColumn colHost;
		private DevExpress.XtraGrid.Columns.GridColumn colLevel;
		private DevExpress.XtraGrid.Columns.GridColumn colPathLine;
		private DevExpress.XtraGrid.Columns.GridColumn colText;
		private DevExpress.XtraGrid.Columns.GridColumn colCatDate;
		private DevExpress.XtraGrid.Columns.GridColumn colCatLevel;
		private DevExpress.XtraGrid.Columns.GridColumn colCatText;
		private DevExpress.XtraGrid.Columns.GridColumn colMgrDate;
		private DevExpress.XtraGrid.Columns.GridColumn colMgrLevel;
		private DevExpress.XtraGrid.Columns.GridColumn colMgrText;
		private DevExpress.XtraGrid.Columns.GridColumn colHMgrDate;
		private DevExpress.XtraGrid.Columns.GridColumn colHMgrLevel;
		private DevExpress.XtraGrid.Columns.GridColumn colHMgrText;
		private DevExpress.XtraGrid.Columns.GridColumn colLocalDate;
		private DevExpress.XtraGrid.Columns.GridColumn colLocalLevel;
		private DevExpress.XtraGrid.Columns.GridColumn colLocalText;
		private DevExpress.XtraGrid.Columns.GridColumn colLocalAccessDate;
		private DevExpress.XtraGrid.Columns.GridColumn colLocalAccessHost;
		private DevExpress.XtraGrid.Columns.GridColumn colLocalAccessStatusCode;
		private DevExpress.XtraGrid.Columns.GridColumn colLocalAccessBytesSent;
		private DevExpress.XtraGrid.Columns.GridColumn colLocalAccessText;
		private DevExpress.XtraTab.XtraTabPage xtraTabPageImplementationLocalSdn;
		private DevExpress.XtraGrid.GridControl gridControlImplementationLocalSdn;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewImplementationLocalSdn;
		private DevExpress.XtraGrid.Columns.GridColumn colImplLocalDate;
		private DevExpress.XtraGrid.Columns.GridColumn colImplLocalText;
		private DevExpress.XtraTab.XtraTabPage xtraTabPagePostgre;
		private DevExpress.XtraGrid.GridControl gridControlPostgre;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewPostgre;
		private DevExpress.XtraGrid.Columns.GridColumn colPostDate;
		private DevExpress.XtraGrid.Columns.GridColumn colPostSeverity;
		private DevExpress.XtraGrid.Columns.GridColumn colPostUser;
		private DevExpress.XtraGrid.Columns.GridColumn colPostRemoteHostName;
		private DevExpress.XtraGrid.Columns.GridColumn colPostPId;
		private DevExpress.XtraGrid.Columns.GridColumn colPostText;
		private DevExpress.XtraBars.BarEditItem barEditItemDateFilter;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxDateFilter;
		private DevExpress.XtraBars.BarStaticItem barStaticItemPeriod;
		private DevExpress.Utils.ImageCollection imageCollection1;
		private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItemRefresh;
	}
}
