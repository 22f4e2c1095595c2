namespace Dorrinex.EnterpriseManager.Plugins.DBWatch_Objects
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
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PluginUserControl));
            this.gridControlObjects = new DevExpress.XtraGrid.GridControl();
            this.gridViewObjects = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colObjectId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colClassId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colClassName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAnzClients = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAnzWatches = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAnzLocks = new DevExpress.XtraGrid.Columns.GridColumn();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barEditItemDatenbankAuswahl = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.barEditItemRefresh = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.barButtonItemRefresh = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.timerUpdateObjects = new System.Windows.Forms.Timer(this.components);
            this.gridColumnWMode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnWDepth = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnWClients = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colObjectId1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colClassId1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colClassName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAnzClients1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAnzWatches1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAnzLocks1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnLMode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnLDepth = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnLClients = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnClientName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnProcessId = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlObjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewObjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControlObjects
            // 
            this.gridControlObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlObjects.Location = new System.Drawing.Point(0, 49);
            this.gridControlObjects.MainView = this.gridViewObjects;
            this.gridControlObjects.MenuManager = this.barManager1;
            this.gridControlObjects.Name = "gridControlObjects";
            this.gridControlObjects.Size = new System.Drawing.Size(796, 301);
            this.gridControlObjects.TabIndex = 4;
            this.gridControlObjects.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewObjects});
            this.gridControlObjects.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControlObjects_KeyDown);
            // 
            // gridViewObjects
            // 
            this.gridViewObjects.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colObjectId,
            this.colClassId,
            this.colClassName,
            this.colAnzClients,
            this.colAnzWatches,
            this.colAnzLocks});
            this.gridViewObjects.GridControl = this.gridControlObjects;
            this.gridViewObjects.Name = "gridViewObjects";
            this.gridViewObjects.OptionsBehavior.Editable = false;
            this.gridViewObjects.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewObjects.OptionsCustomization.AllowGroup = false;
            this.gridViewObjects.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewObjects.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewObjects.OptionsView.ShowGroupPanel = false;
            // 
            // colObjectId
            // 
            this.colObjectId.FieldName = "ObjectID";
            this.colObjectId.Name = "colObjectId";
            this.colObjectId.Visible = true;
            this.colObjectId.VisibleIndex = 0;
            // 
            // colClassId
            // 
            this.colClassId.FieldName = "ClassID";
            this.colClassId.Name = "colClassId";
            this.colClassId.Visible = true;
            this.colClassId.VisibleIndex = 1;
            // 
            // colClassName
            // 
            this.colClassName.FieldName = "ClassName";
            this.colClassName.Name = "colClassName";
            this.colClassName.Visible = true;
            this.colClassName.VisibleIndex = 2;
            // 
            // colAnzClients
            // 
            this.colAnzClients.FieldName = "AnzClients";
            this.colAnzClients.Name = "colAnzClients";
            this.colAnzClients.Visible = true;
            this.colAnzClients.VisibleIndex = 3;
            // 
            // colAnzWatches
            // 
            this.colAnzWatches.FieldName = "AnzWatches";
            this.colAnzWatches.Name = "colAnzWatches";
            this.colAnzWatches.Visible = true;
            this.colAnzWatches.VisibleIndex = 4;
            // 
            // colAnzLocks
            // 
            this.colAnzLocks.FieldName = "AnzLocks";
            this.colAnzLocks.Name = "colAnzLocks";
            this.colAnzLocks.Visible = true;
            this.colAnzLocks.VisibleIndex = 5;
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
            this.barEditItemDatenbankAuswahl,
            this.barEditItemRefresh,
            this.barButtonItemRefresh});
            this.barManager1.MaxItemId = 3;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemButtonEdit1,
            this.repositoryItemSpinEdit1});
            // 
            // bar1
            // 
            this.bar1.BarName = "Toolbar";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemDatenbankAuswahl),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemRefresh),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRefresh)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.MultiLine = true;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "Custom 2";
            // 
            // barEditItemDatenbankAuswahl
            // 
            this.barEditItemDatenbankAuswahl.Caption = "Datenbankauswahl";
            this.barEditItemDatenbankAuswahl.Edit = this.repositoryItemButtonEdit1;
            this.barEditItemDatenbankAuswahl.EditWidth = 221;
            this.barEditItemDatenbankAuswahl.Id = 0;
            this.barEditItemDatenbankAuswahl.Name = "barEditItemDatenbankAuswahl";
            // 
            // repositoryItemButtonEdit1
            // 
            this.repositoryItemButtonEdit1.AutoHeight = false;
            this.repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
            this.repositoryItemButtonEdit1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.repositoryItemButtonEdit1.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemButtonEdit1_ButtonClick);
            this.repositoryItemButtonEdit1.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(this.repositoryItemSpinEdit1_Spin);
            // 
            // barEditItemRefresh
            // 
            this.barEditItemRefresh.Caption = "Aktualisierungsintervall (Minuten):";
            this.barEditItemRefresh.Edit = this.repositoryItemSpinEdit1;
            this.barEditItemRefresh.Id = 1;
            this.barEditItemRefresh.ImageOptions.ImageIndex = 1;
            this.barEditItemRefresh.Name = "barEditItemRefresh";
            this.barEditItemRefresh.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            this.barEditItemRefresh.EditValueChanged += new System.EventHandler(this.barEditItemRefresh_EditValueChanged);
            // 
            // repositoryItemSpinEdit1
            // 
            this.repositoryItemSpinEdit1.AutoHeight = false;
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit1.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
            this.repositoryItemSpinEdit1.IsFloatValue = false;
            this.repositoryItemSpinEdit1.Mask.EditMask = "N00";
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // barButtonItemRefresh
            // 
            this.barButtonItemRefresh.Caption = "Jetzt Aktualisieren";
            this.barButtonItemRefresh.Id = 2;
            this.barButtonItemRefresh.ImageOptions.ImageIndex = 1;
            this.barButtonItemRefresh.Name = "barButtonItemRefresh";
            this.barButtonItemRefresh.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItemRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRefresh_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(796, 49);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 350);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(796, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 49);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 301);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(796, 49);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 301);
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "ebeleg_aktion_nichtaktualisieren.png");
            this.imageCollection1.Images.SetKeyName(1, "aktualisierungmehrjahresvergleich.png");
            // 
            // timerUpdateObjects
            // 
            this.timerUpdateObjects.Tick += new System.EventHandler(this.timerUpdateObjects_Tick);
            // 
            // gridColumnWMode
            // 
            this.gridColumnWMode.Caption = "Modus";
            this.gridColumnWMode.Name = "gridColumnWMode";
            this.gridColumnWMode.Visible = true;
            this.gridColumnWMode.VisibleIndex = 0;
            // 
            // gridColumnWDepth
            // 
            this.gridColumnWDepth.Caption = "Tiefe";
            this.gridColumnWDepth.Name = "gridColumnWDepth";
            this.gridColumnWDepth.Visible = true;
            this.gridColumnWDepth.VisibleIndex = 1;
            // 
            // gridColumnWClients
            // 
            this.gridColumnWClients.Caption = "Clients";
            this.gridColumnWClients.Name = "gridColumnWClients";
            this.gridColumnWClients.Visible = true;
            this.gridColumnWClients.VisibleIndex = 2;
            // 
            // colObjectId1
            // 
            this.colObjectId1.FieldName = "ObjectId";
            this.colObjectId1.Name = "colObjectId1";
            this.colObjectId1.Visible = true;
            this.colObjectId1.VisibleIndex = 0;
            // 
            // colClassId1
            // 
            this.colClassId1.FieldName = "ClassId";
            this.colClassId1.Name = "colClassId1";
            this.colClassId1.Visible = true;
            this.colClassId1.VisibleIndex = 1;
            // 
            // colClassName1
            // 
            this.colClassName1.FieldName = "ClassName";
            this.colClassName1.Name = "colClassName1";
            this.colClassName1.Visible = true;
            this.colClassName1.VisibleIndex = 2;
            // 
            // colAnzClients1
            // 
            this.colAnzClients1.FieldName = "AnzClients";
            this.colAnzClients1.Name = "colAnzClients1";
            this.colAnzClients1.Visible = true;
            this.colAnzClients1.VisibleIndex = 3;
            // 
            // colAnzWatches1
            // 
            this.colAnzWatches1.FieldName = "AnzWatches";
            this.colAnzWatches1.Name = "colAnzWatches1";
            this.colAnzWatches1.Visible = true;
            this.colAnzWatches1.VisibleIndex = 4;
            // 
            // colAnzLocks1
            // 
            this.colAnzLocks1.FieldName = "AnzLocks";
            this.colAnzLocks1.Name = "colAnzLocks1";
            this.colAnzLocks1.Visible = true;
            this.colAnzLocks1.VisibleIndex = 5;
            // 
            // gridColumnLMode
            // 
            this.gridColumnLMode.Caption = "Modus";
            this.gridColumnLMode.Name = "gridColumnLMode";
            this.gridColumnLMode.Visible = true;
            this.gridColumnLMode.VisibleIndex = 0;
            // 
            // gridColumnLDepth
            // 
            this.gridColumnLDepth.Caption = "Tiefe";
            this.gridColumnLDepth.Name = "gridColumnLDepth";
            this.gridColumnLDepth.Visible = true;
            this.gridColumnLDepth.VisibleIndex = 1;
            // 
            // gridColumnLClients
            // 
            this.gridColumnLClients.Caption = "Clients";
            this.gridColumnLClients.Name = "gridColumnLClients";
            this.gridColumnLClients.Visible = true;
            this.gridColumnLClients.VisibleIndex = 2;
            // 
            // gridColumnClientName
            // 
            this.gridColumnClientName.Caption = "Name";
            this.gridColumnClientName.Name = "gridColumnClientName";
            this.gridColumnClientName.Visible = true;
            this.gridColumnClientName.VisibleIndex = 0;
            // 
            // gridColumnProcessId
            // 
            this.gridColumnProcessId.Caption = "ProzessID";
            this.gridColumnProcessId.Name = "gridColumnProcessId";
            this.gridColumnProcessId.Visible = true;
            this.gridColumnProcessId.VisibleIndex = 1;
            // 
            // PluginUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridControlObjects);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "PluginUserControl";
            this.Size = new System.Drawing.Size(796, 350);
            this.Load += new System.EventHandler(this.PluginUserControl_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PluginUserControl_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarEditItem barEditItemDatenbankAuswahl;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private DevExpress.XtraBars.BarEditItem barEditItemRefresh;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private System.Windows.Forms.Timer timerUpdateObjects;
        private DevExpress.XtraGrid.GridControl gridControlObjects;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewObjects;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnLMode;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnLDepth;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnLClients;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnClientName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnProcessId;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnWMode;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnWDepth;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnWClients;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemRefresh;
        private DevExpress.XtraGrid.Columns.GridColumn colObjectId1;
        private DevExpress.XtraGrid.Columns.GridColumn colClassId1;
        private DevExpress.XtraGrid.Columns.GridColumn colClassName1;
        private DevExpress.XtraGrid.Columns.GridColumn colAnzClients1;
        private DevExpress.XtraGrid.Columns.GridColumn colAnzWatches1;
        private DevExpress.XtraGrid.Columns.GridColumn colAnzLocks1;
        private DevExpress.XtraGrid.Columns.GridColumn colObjectId;
        private DevExpress.XtraGrid.Columns.GridColumn colClassId;
        private DevExpress.XtraGrid.Columns.GridColumn colClassName;
        private DevExpress.XtraGrid.Columns.GridColumn colAnzClients;
        private DevExpress.XtraGrid.Columns.GridColumn colAnzWatches;
        private DevExpress.XtraGrid.Columns.GridColumn colAnzLocks;
        private DevExpress.XtraBars.Bar bar1;
    }
}
