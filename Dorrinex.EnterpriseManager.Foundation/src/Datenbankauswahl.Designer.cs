// ReSharper disable once CheckNamespace
namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    partial class Datenbankauswahl
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Gibt verwendete Ressourcen frei.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen freigegeben werden sollen.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing && _boldFont != null)
            {
                _boldFont.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Datenbankauswahl));
            this.gridControlDatenbankauswahl = new DevExpress.XtraGrid.GridControl();
            this.datenbankInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridViewDatenbankauswahl = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colIsActivated = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCustomName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDbCfgName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colServerName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colServerPfad = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAccessPfad = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDatenPfad = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridViewDataPath = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnSelected = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDatenPfad2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colServerName2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colServerPfad2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAccessPfad2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIsActivated2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIsCustom1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.simpleButtonAbbrechen = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonOk = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonCustomDb = new DevExpress.XtraEditors.SimpleButton();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.checkEditCheckAll = new DevExpress.XtraEditors.CheckEdit();
            this.simpleButtonSchliessen = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonDeleteCustom = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonEditCustom = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.colServerName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colServerPfad1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAccessPfad1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDatenPfad1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIsActivated1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIsCustom = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlDatenbankauswahl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datenbankInfoBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDatenbankauswahl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDataPath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditCheckAll.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControlDatenbankauswahl
            // 
            this.gridControlDatenbankauswahl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControlDatenbankauswahl.DataSource = this.datenbankInfoBindingSource;
            this.gridControlDatenbankauswahl.Location = new System.Drawing.Point(12, 36);
            this.gridControlDatenbankauswahl.MainView = this.gridViewDatenbankauswahl;
            this.gridControlDatenbankauswahl.Name = "gridControlDatenbankauswahl";
            this.gridControlDatenbankauswahl.Size = new System.Drawing.Size(608, 190);
            this.gridControlDatenbankauswahl.TabIndex = 2;
            this.gridControlDatenbankauswahl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewDatenbankauswahl,
            this.gridViewDataPath});
            this.gridControlDatenbankauswahl.DoubleClick += new System.EventHandler(this.gridControlDatenbankauswahl_DoubleClick);
            // 
            // datenbankInfoBindingSource
            // 
            this.datenbankInfoBindingSource.DataSource = typeof(Dorrinex.EnterpriseManager.Foundation.Plugin.DatenbankInfo);
            // 
            // gridViewDatenbankauswahl
            // 
            this.gridViewDatenbankauswahl.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(251)))));
            this.gridViewDatenbankauswahl.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewDatenbankauswahl.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(65)))), ((int)(((byte)(113)))));
            this.gridViewDatenbankauswahl.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.gridViewDatenbankauswahl.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridViewDatenbankauswahl.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gridViewDatenbankauswahl.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colIsActivated,
            this.colCustomName,
            this.colName2,
            this.colDbCfgName,
            this.colServerName,
            this.colServerPfad,
            this.colAccessPfad,
            this.colDatenPfad});
            this.gridViewDatenbankauswahl.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridViewDatenbankauswahl.GridControl = this.gridControlDatenbankauswahl;
            this.gridViewDatenbankauswahl.Name = "gridViewDatenbankauswahl";
            this.gridViewDatenbankauswahl.OptionsDetail.EnableMasterViewMode = false;
            this.gridViewDatenbankauswahl.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewDatenbankauswahl.OptionsSelection.MultiSelect = true;
            this.gridViewDatenbankauswahl.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewDatenbankauswahl.OptionsView.ShowGroupPanel = false;
            this.gridViewDatenbankauswahl.OptionsView.ShowIndicator = false;
            this.gridViewDatenbankauswahl.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView_CustomDrawCell);
            this.gridViewDatenbankauswahl.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
            this.gridViewDatenbankauswahl.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gridView_CustomColumnDisplayText);
            this.gridViewDatenbankauswahl.DoubleClick += new System.EventHandler(this.gridControlDatenbankauswahl_DoubleClick);
            // 
            // colIsActivated
            // 
            this.colIsActivated.Caption = "Ausgewählt";
            this.colIsActivated.FieldName = "IsActivated";
            this.colIsActivated.Name = "colIsActivated";
            this.colIsActivated.Visible = true;
            this.colIsActivated.VisibleIndex = 0;
            // 
            // colCustomName
            // 
            this.colCustomName.Caption = "Name";
            this.colCustomName.FieldName = "CustomName";
            this.colCustomName.Name = "colCustomName";
            this.colCustomName.OptionsColumn.AllowEdit = false;
            this.colCustomName.Visible = true;
            this.colCustomName.VisibleIndex = 1;
            // 
            // colName2
            // 
            this.colName2.Caption = "Interner Name";
            this.colName2.FieldName = "Name";
            this.colName2.Name = "colName2";
            this.colName2.OptionsColumn.AllowEdit = false;
            this.colName2.Visible = true;
            this.colName2.VisibleIndex = 2;
            // 
            // colDbCfgName
            // 
            this.colDbCfgName.Caption = "Datenbankbezeichnung";
            this.colDbCfgName.FieldName = "DbCfgName";
            this.colDbCfgName.Name = "colDbCfgName";
            this.colDbCfgName.OptionsColumn.AllowEdit = false;
            // 
            // colServerName
            // 
            this.colServerName.Caption = "Servername";
            this.colServerName.FieldName = "ServerName";
            this.colServerName.Name = "colServerName";
            this.colServerName.OptionsColumn.AllowEdit = false;
            this.colServerName.Visible = true;
            this.colServerName.VisibleIndex = 3;
            // 
            // colServerPfad
            // 
            this.colServerPfad.Caption = "Serverpfad";
            this.colServerPfad.FieldName = "ServerPfad";
            this.colServerPfad.Name = "colServerPfad";
            this.colServerPfad.OptionsColumn.AllowEdit = false;
            this.colServerPfad.Visible = true;
            this.colServerPfad.VisibleIndex = 4;
            // 
            // colAccessPfad
            // 
            this.colAccessPfad.Caption = "Accesspfad";
            this.colAccessPfad.FieldName = "AccessPfad";
            this.colAccessPfad.Name = "colAccessPfad";
            this.colAccessPfad.OptionsColumn.AllowEdit = false;
            this.colAccessPfad.Visible = true;
            this.colAccessPfad.VisibleIndex = 5;
            // 
            // colDatenPfad
            // 
            this.colDatenPfad.Caption = "Datenpfad";
            this.colDatenPfad.FieldName = "DatenPfad";
            this.colDatenPfad.Name = "colDatenPfad";
            this.colDatenPfad.OptionsColumn.AllowEdit = false;
            this.colDatenPfad.Visible = true;
            this.colDatenPfad.VisibleIndex = 6;
            // 
            // gridViewDataPath
            // 
            this.gridViewDataPath.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(251)))));
            this.gridViewDataPath.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewDataPath.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.gridViewDataPath.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
            this.gridViewDataPath.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridViewDataPath.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gridViewDataPath.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnSelected,
            this.colDatenPfad2,
            this.colServerName2,
            this.colServerPfad2,
            this.colAccessPfad2,
            this.colName1,
            this.colIsActivated2,
            this.colIsCustom1});
            this.gridViewDataPath.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridViewDataPath.GridControl = this.gridControlDatenbankauswahl;
            this.gridViewDataPath.Name = "gridViewDataPath";
            this.gridViewDataPath.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewDataPath.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewDataPath.OptionsView.ShowGroupPanel = false;
            this.gridViewDataPath.OptionsView.ShowIndicator = false;
            this.gridViewDataPath.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView_CustomDrawCell);
            this.gridViewDataPath.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
            this.gridViewDataPath.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridViewData_CustomUnboundColumnData);
            this.gridViewDataPath.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gridView_CustomColumnDisplayText);
            // 
            // gridColumnSelected
            // 
            this.gridColumnSelected.Caption = "Selektiert";
            this.gridColumnSelected.FieldName = "Selected";
            this.gridColumnSelected.Name = "gridColumnSelected";
            this.gridColumnSelected.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
            this.gridColumnSelected.Visible = true;
            this.gridColumnSelected.VisibleIndex = 0;
            // 
            // colDatenPfad2
            // 
            this.colDatenPfad2.FieldName = "DatenPfad";
            this.colDatenPfad2.Name = "colDatenPfad2";
            this.colDatenPfad2.OptionsColumn.AllowEdit = false;
            this.colDatenPfad2.Visible = true;
            this.colDatenPfad2.VisibleIndex = 1;
            // 
            // colServerName2
            // 
            this.colServerName2.FieldName = "ServerName";
            this.colServerName2.Name = "colServerName2";
            this.colServerName2.OptionsColumn.AllowEdit = false;
            this.colServerName2.Visible = true;
            this.colServerName2.VisibleIndex = 3;
            // 
            // colServerPfad2
            // 
            this.colServerPfad2.FieldName = "ServerPfad";
            this.colServerPfad2.Name = "colServerPfad2";
            // 
            // colAccessPfad2
            // 
            this.colAccessPfad2.FieldName = "AccessPfad";
            this.colAccessPfad2.Name = "colAccessPfad2";
            // 
            // colName1
            // 
            this.colName1.FieldName = "Name";
            this.colName1.Name = "colName1";
            this.colName1.OptionsColumn.AllowEdit = false;
            this.colName1.Visible = true;
            this.colName1.VisibleIndex = 2;
            // 
            // colIsActivated2
            // 
            this.colIsActivated2.FieldName = "IsActivated";
            this.colIsActivated2.Name = "colIsActivated2";
            // 
            // colIsCustom1
            // 
            this.colIsCustom1.FieldName = "IsCustom";
            this.colIsCustom1.Name = "colIsCustom1";
            // 
            // simpleButtonAbbrechen
            // 
            this.simpleButtonAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButtonAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonAbbrechen.Location = new System.Drawing.Point(540, 232);
            this.simpleButtonAbbrechen.Name = "simpleButtonAbbrechen";
            this.simpleButtonAbbrechen.Size = new System.Drawing.Size(80, 22);
            this.simpleButtonAbbrechen.TabIndex = 7;
            this.simpleButtonAbbrechen.Text = "Abbrechen";
            this.simpleButtonAbbrechen.Visible = false;
            this.simpleButtonAbbrechen.Click += new System.EventHandler(this.simpleButtonAbbrechen_Click);
            // 
            // simpleButtonOk
            // 
            this.simpleButtonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButtonOk.Location = new System.Drawing.Point(454, 232);
            this.simpleButtonOk.Name = "simpleButtonOk";
            this.simpleButtonOk.Size = new System.Drawing.Size(80, 22);
            this.simpleButtonOk.TabIndex = 6;
            this.simpleButtonOk.Text = "OK";
            this.simpleButtonOk.Visible = false;
            this.simpleButtonOk.Click += new System.EventHandler(this.simpleButtonOk_Click);
            // 
            // simpleButtonCustomDb
            // 
            this.simpleButtonCustomDb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButtonCustomDb.ImageOptions.ImageIndex = 0;
            this.simpleButtonCustomDb.ImageOptions.ImageList = this.imageCollection1;
            this.simpleButtonCustomDb.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonCustomDb.Location = new System.Drawing.Point(626, 65);
            this.simpleButtonCustomDb.Name = "simpleButtonCustomDb";
            this.simpleButtonCustomDb.Size = new System.Drawing.Size(46, 23);
            this.simpleButtonCustomDb.TabIndex = 4;
            this.simpleButtonCustomDb.ToolTip = "Eigenen Eintrag hinzufügen";
            this.simpleButtonCustomDb.Click += new System.EventHandler(this.simpleButtonCustomDb_Click);
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "ebeleg_aktion_imsteuerfallneuanlegen.png");
            this.imageCollection1.Images.SetKeyName(1, "ebeleg_aktion_nichtuebernehmen.png");
            this.imageCollection1.Images.SetKeyName(2, "Bearbeiten.png");
            // 
            // checkEditCheckAll
            // 
            this.checkEditCheckAll.Location = new System.Drawing.Point(12, 12);
            this.checkEditCheckAll.Name = "checkEditCheckAll";
            this.checkEditCheckAll.Properties.Caption = "Alle Auswählen";
            this.checkEditCheckAll.Size = new System.Drawing.Size(98, 19);
            this.checkEditCheckAll.TabIndex = 1;
            this.checkEditCheckAll.CheckedChanged += new System.EventHandler(this.checkEditCheckAll_CheckedChanged);
            // 
            // simpleButtonSchliessen
            // 
            this.simpleButtonSchliessen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButtonSchliessen.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.simpleButtonSchliessen.Location = new System.Drawing.Point(540, 232);
            this.simpleButtonSchliessen.Name = "simpleButtonSchliessen";
            this.simpleButtonSchliessen.Size = new System.Drawing.Size(80, 22);
            this.simpleButtonSchliessen.TabIndex = 7;
            this.simpleButtonSchliessen.Text = "Schließen";
            this.simpleButtonSchliessen.Visible = false;
            this.simpleButtonSchliessen.Click += new System.EventHandler(this.simpleButtonSchliessen_Click);
            // 
            // simpleButtonDeleteCustom
            // 
            this.simpleButtonDeleteCustom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButtonDeleteCustom.ImageOptions.ImageIndex = 1;
            this.simpleButtonDeleteCustom.ImageOptions.ImageList = this.imageCollection1;
            this.simpleButtonDeleteCustom.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonDeleteCustom.Location = new System.Drawing.Point(626, 94);
            this.simpleButtonDeleteCustom.Name = "simpleButtonDeleteCustom";
            this.simpleButtonDeleteCustom.Size = new System.Drawing.Size(46, 23);
            this.simpleButtonDeleteCustom.TabIndex = 5;
            this.simpleButtonDeleteCustom.ToolTip = "Eigenen Eintrag löschen";
            this.simpleButtonDeleteCustom.Click += new System.EventHandler(this.simpleButtonDeleteCustom_Click);
            // 
            // simpleButtonEditCustom
            // 
            this.simpleButtonEditCustom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButtonEditCustom.ImageOptions.ImageIndex = 2;
            this.simpleButtonEditCustom.ImageOptions.ImageList = this.imageCollection1;
            this.simpleButtonEditCustom.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonEditCustom.Location = new System.Drawing.Point(626, 36);
            this.simpleButtonEditCustom.Name = "simpleButtonEditCustom";
            this.simpleButtonEditCustom.Size = new System.Drawing.Size(46, 23);
            this.simpleButtonEditCustom.TabIndex = 3;
            this.simpleButtonEditCustom.Click += new System.EventHandler(this.simpleButtonEditCustom_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelControl1.Location = new System.Drawing.Point(12, 232);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(172, 13);
            this.labelControl1.TabIndex = 8;
            this.labelControl1.Text = "* Daten der selektierten Installation";
            // 
            // colServerName1
            // 
            this.colServerName1.FieldName = "ServerName";
            this.colServerName1.Name = "colServerName1";
            this.colServerName1.Visible = true;
            this.colServerName1.VisibleIndex = 0;
            // 
            // colServerPfad1
            // 
            this.colServerPfad1.FieldName = "ServerPfad";
            this.colServerPfad1.Name = "colServerPfad1";
            this.colServerPfad1.Visible = true;
            this.colServerPfad1.VisibleIndex = 1;
            // 
            // colAccessPfad1
            // 
            this.colAccessPfad1.FieldName = "AccessPfad";
            this.colAccessPfad1.Name = "colAccessPfad1";
            this.colAccessPfad1.Visible = true;
            this.colAccessPfad1.VisibleIndex = 2;
            // 
            // colDatenPfad1
            // 
            this.colDatenPfad1.FieldName = "DatenPfad";
            this.colDatenPfad1.Name = "colDatenPfad1";
            this.colDatenPfad1.Visible = true;
            this.colDatenPfad1.VisibleIndex = 3;
            // 
            // colName
            // 
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 4;
            // 
            // colIsActivated1
            // 
            this.colIsActivated1.FieldName = "IsActivated";
            this.colIsActivated1.Name = "colIsActivated1";
            this.colIsActivated1.Visible = true;
            this.colIsActivated1.VisibleIndex = 5;
            // 
            // colIsCustom
            // 
            this.colIsCustom.FieldName = "IsCustom";
            this.colIsCustom.Name = "colIsCustom";
            this.colIsCustom.Visible = true;
            this.colIsCustom.VisibleIndex = 6;
            // 
            // Datenbankauswahl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.simpleButtonAbbrechen;
            this.ClientSize = new System.Drawing.Size(682, 265);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.simpleButtonEditCustom);
            this.Controls.Add(this.simpleButtonDeleteCustom);
            this.Controls.Add(this.checkEditCheckAll);
            this.Controls.Add(this.simpleButtonCustomDb);
            this.Controls.Add(this.simpleButtonOk);
            this.Controls.Add(this.simpleButtonAbbrechen);
            this.Controls.Add(this.gridControlDatenbankauswahl);
            this.Controls.Add(this.simpleButtonSchliessen);
            this.Name = "Datenbankauswahl";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Datenbankauswahl";
            ((System.ComponentModel.ISupportInitialize)(this.gridControlDatenbankauswahl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datenbankInfoBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDatenbankauswahl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDataPath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditCheckAll.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraGrid.GridControl gridControlDatenbankauswahl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewDatenbankauswahl;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAbbrechen;
        private DevExpress.XtraEditors.SimpleButton simpleButtonOk;
        private System.Windows.Forms.BindingSource datenbankInfoBindingSource;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCustomDb;
        private DevExpress.XtraEditors.CheckEdit checkEditCheckAll;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSchliessen;
        private DevExpress.XtraEditors.SimpleButton simpleButtonDeleteCustom;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonEditCustom;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewDataPath;
        private DevExpress.XtraGrid.Columns.GridColumn colServerName1;
        private DevExpress.XtraGrid.Columns.GridColumn colServerPfad1;
        private DevExpress.XtraGrid.Columns.GridColumn colAccessPfad1;
        private DevExpress.XtraGrid.Columns.GridColumn colDatenPfad1;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colIsActivated1;
        private DevExpress.XtraGrid.Columns.GridColumn colIsCustom;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSelected;
        private DevExpress.XtraGrid.Columns.GridColumn colDatenPfad2;
        private DevExpress.XtraGrid.Columns.GridColumn colServerName2;
        private DevExpress.XtraGrid.Columns.GridColumn colServerPfad2;
        private DevExpress.XtraGrid.Columns.GridColumn colAccessPfad2;
        private DevExpress.XtraGrid.Columns.GridColumn colName1;
        private DevExpress.XtraGrid.Columns.GridColumn colIsActivated2;
        private DevExpress.XtraGrid.Columns.GridColumn colIsCustom1;
        private DevExpress.XtraGrid.Columns.GridColumn colServerName;
        private DevExpress.XtraGrid.Columns.GridColumn colServerPfad;
        private DevExpress.XtraGrid.Columns.GridColumn colAccessPfad;
        private DevExpress.XtraGrid.Columns.GridColumn colDatenPfad;
        private DevExpress.XtraGrid.Columns.GridColumn colName2;
        private DevExpress.XtraGrid.Columns.GridColumn colIsActivated;
        private DevExpress.XtraGrid.Columns.GridColumn colCustomName;
        private DevExpress.XtraGrid.Columns.GridColumn colDbCfgName;
    }
}
