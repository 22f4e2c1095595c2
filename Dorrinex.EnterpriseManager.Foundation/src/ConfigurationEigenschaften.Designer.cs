namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    partial class ConfigurationEigenschaften
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationEigenschaften));
            this.groupBoxPfade = new System.Windows.Forms.GroupBox();
            this.textEditDbLogPath = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.simpleButtonSaveDbCfg = new DevExpress.XtraEditors.SimpleButton();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.buttonEditDbCfg = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.simpleButtonSaveLogPath = new DevExpress.XtraEditors.SimpleButton();
            this.buttonEditLogFilePath = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControlLogfilePfad = new DevExpress.XtraEditors.LabelControl();
            this.textEditInstallationsPfad = new DevExpress.XtraEditors.TextEdit();
            this.labelControlInstallationsPfad = new DevExpress.XtraEditors.LabelControl();
            this.textEditBezeichnung = new DevExpress.XtraEditors.TextEdit();
            this.labelControlBezeichnung = new DevExpress.XtraEditors.LabelControl();
            this.groupBoxDatenbanken = new System.Windows.Forms.GroupBox();
            this.gridControlDatenbanken = new DevExpress.XtraGrid.GridControl();
            this.datenbankInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridViewDatenbanken = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colCustomName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDbName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDbCfgName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colServerName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colServerPfad = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAccessPfad = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDatenPfad = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemLookUpDbCfg = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.groupBoxPfade.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditDbLogPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditDbCfg.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditLogFilePath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditInstallationsPfad.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditBezeichnung.Properties)).BeginInit();
            this.groupBoxDatenbanken.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlDatenbanken)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datenbankInfoBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDatenbanken)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpDbCfg)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxPfade
            // 
            this.groupBoxPfade.Controls.Add(this.textEditDbLogPath);
            this.groupBoxPfade.Controls.Add(this.labelControl2);
            this.groupBoxPfade.Controls.Add(this.simpleButtonSaveDbCfg);
            this.groupBoxPfade.Controls.Add(this.buttonEditDbCfg);
            this.groupBoxPfade.Controls.Add(this.labelControl1);
            this.groupBoxPfade.Controls.Add(this.simpleButtonSaveLogPath);
            this.groupBoxPfade.Controls.Add(this.buttonEditLogFilePath);
            this.groupBoxPfade.Controls.Add(this.labelControlLogfilePfad);
            this.groupBoxPfade.Controls.Add(this.textEditInstallationsPfad);
            this.groupBoxPfade.Controls.Add(this.labelControlInstallationsPfad);
            this.groupBoxPfade.Controls.Add(this.textEditBezeichnung);
            this.groupBoxPfade.Controls.Add(this.labelControlBezeichnung);
            this.groupBoxPfade.Location = new System.Drawing.Point(12, 12);
            this.groupBoxPfade.Name = "groupBoxPfade";
            this.groupBoxPfade.Size = new System.Drawing.Size(700, 147);
            this.groupBoxPfade.TabIndex = 0;
            this.groupBoxPfade.TabStop = false;
            this.groupBoxPfade.Text = "Allgemein";
            // 
            // textEditDbLogPath
            // 
            this.textEditDbLogPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textEditDbLogPath.Location = new System.Drawing.Point(132, 70);
            this.textEditDbLogPath.Name = "textEditDbLogPath";
            this.textEditDbLogPath.Properties.ReadOnly = true;
            this.textEditDbLogPath.Size = new System.Drawing.Size(562, 20);
            this.textEditDbLogPath.TabIndex = 8;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(7, 73);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(119, 13);
            this.labelControl2.TabIndex = 9;
            this.labelControl2.Text = "Datenbankprotokollpfad:";
            // 
            // simpleButtonSaveDbCfg
            // 
            this.simpleButtonSaveDbCfg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButtonSaveDbCfg.ImageIndex = 0;
            this.simpleButtonSaveDbCfg.ImageList = this.imageCollection1;
            this.simpleButtonSaveDbCfg.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonSaveDbCfg.Location = new System.Drawing.Point(648, 119);
            this.simpleButtonSaveDbCfg.Name = "simpleButtonSaveDbCfg";
            this.simpleButtonSaveDbCfg.Size = new System.Drawing.Size(45, 23);
            this.simpleButtonSaveDbCfg.TabIndex = 6;
            this.simpleButtonSaveDbCfg.Click += new System.EventHandler(this.simpleButtonSaveDbCfg_Click);
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "Speichern.png");
            // 
            // buttonEditDbCfg
            // 
            this.buttonEditDbCfg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEditDbCfg.Location = new System.Drawing.Point(132, 122);
            this.buttonEditDbCfg.Name = "buttonEditDbCfg";
            this.buttonEditDbCfg.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditDbCfg.Size = new System.Drawing.Size(510, 20);
            this.buttonEditDbCfg.TabIndex = 5;
            this.buttonEditDbCfg.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEditDbCfg_ButtonClick);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(7, 125);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(61, 13);
            this.labelControl1.TabIndex = 7;
            this.labelControl1.Text = "db.cfg-Pfad:";
            // 
            // simpleButtonSaveLogPath
            // 
            this.simpleButtonSaveLogPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButtonSaveLogPath.ImageIndex = 0;
            this.simpleButtonSaveLogPath.ImageList = this.imageCollection1;
            this.simpleButtonSaveLogPath.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButtonSaveLogPath.Location = new System.Drawing.Point(648, 93);
            this.simpleButtonSaveLogPath.Name = "simpleButtonSaveLogPath";
            this.simpleButtonSaveLogPath.Size = new System.Drawing.Size(45, 23);
            this.simpleButtonSaveLogPath.TabIndex = 4;
            this.simpleButtonSaveLogPath.Click += new System.EventHandler(this.simpleButtonSaveLogPath_Click);
            // 
            // buttonEditLogFilePath
            // 
            this.buttonEditLogFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEditLogFilePath.Location = new System.Drawing.Point(132, 96);
            this.buttonEditLogFilePath.Name = "buttonEditLogFilePath";
            this.buttonEditLogFilePath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditLogFilePath.Size = new System.Drawing.Size(510, 20);
            this.buttonEditLogFilePath.TabIndex = 3;
            this.buttonEditLogFilePath.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEditLogFilePath_ButtonClick);
            // 
            // labelControlLogfilePfad
            // 
            this.labelControlLogfilePfad.Location = new System.Drawing.Point(7, 99);
            this.labelControlLogfilePfad.Name = "labelControlLogfilePfad";
            this.labelControlLogfilePfad.Size = new System.Drawing.Size(67, 13);
            this.labelControlLogfilePfad.TabIndex = 4;
            this.labelControlLogfilePfad.Text = "Protokollpfad:";
            // 
            // textEditInstallationsPfad
            // 
            this.textEditInstallationsPfad.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textEditInstallationsPfad.Location = new System.Drawing.Point(132, 44);
            this.textEditInstallationsPfad.Name = "textEditInstallationsPfad";
            this.textEditInstallationsPfad.Properties.ReadOnly = true;
            this.textEditInstallationsPfad.Size = new System.Drawing.Size(562, 20);
            this.textEditInstallationsPfad.TabIndex = 2;
            // 
            // labelControlInstallationsPfad
            // 
            this.labelControlInstallationsPfad.Location = new System.Drawing.Point(7, 47);
            this.labelControlInstallationsPfad.Name = "labelControlInstallationsPfad";
            this.labelControlInstallationsPfad.Size = new System.Drawing.Size(84, 13);
            this.labelControlInstallationsPfad.TabIndex = 2;
            this.labelControlInstallationsPfad.Text = "Installationspfad:";
            // 
            // textEditBezeichnung
            // 
            this.textEditBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textEditBezeichnung.Location = new System.Drawing.Point(132, 18);
            this.textEditBezeichnung.Name = "textEditBezeichnung";
            this.textEditBezeichnung.Properties.ReadOnly = true;
            this.textEditBezeichnung.Size = new System.Drawing.Size(562, 20);
            this.textEditBezeichnung.TabIndex = 1;
            // 
            // labelControlBezeichnung
            // 
            this.labelControlBezeichnung.Location = new System.Drawing.Point(7, 21);
            this.labelControlBezeichnung.Name = "labelControlBezeichnung";
            this.labelControlBezeichnung.Size = new System.Drawing.Size(64, 13);
            this.labelControlBezeichnung.TabIndex = 0;
            this.labelControlBezeichnung.Text = "Bezeichnung:";
            // 
            // groupBoxDatenbanken
            // 
            this.groupBoxDatenbanken.Controls.Add(this.gridControlDatenbanken);
            this.groupBoxDatenbanken.Location = new System.Drawing.Point(12, 165);
            this.groupBoxDatenbanken.Name = "groupBoxDatenbanken";
            this.groupBoxDatenbanken.Size = new System.Drawing.Size(701, 168);
            this.groupBoxDatenbanken.TabIndex = 1;
            this.groupBoxDatenbanken.TabStop = false;
            this.groupBoxDatenbanken.Text = "Datenbanken";
            // 
            // gridControlDatenbanken
            // 
            this.gridControlDatenbanken.DataSource = this.datenbankInfoBindingSource;
            this.gridControlDatenbanken.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlDatenbanken.Location = new System.Drawing.Point(3, 17);
            this.gridControlDatenbanken.MainView = this.gridViewDatenbanken;
            this.gridControlDatenbanken.Name = "gridControlDatenbanken";
            this.gridControlDatenbanken.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemLookUpDbCfg});
            this.gridControlDatenbanken.Size = new System.Drawing.Size(695, 148);
            this.gridControlDatenbanken.TabIndex = 5;
            this.gridControlDatenbanken.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewDatenbanken});
            // 
            // datenbankInfoBindingSource
            // 
            this.datenbankInfoBindingSource.DataMember = "DatenbankInfos";
            this.datenbankInfoBindingSource.DataSource = typeof(Dorrinex.EnterpriseManager.Foundation.Framework.Configuration);
            // 
            // gridViewDatenbanken
            // 
            this.gridViewDatenbanken.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(235, 236, 251);
            this.gridViewDatenbanken.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewDatenbanken.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(225, 225, 225);
            this.gridViewDatenbanken.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
            this.gridViewDatenbanken.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridViewDatenbanken.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gridViewDatenbanken.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colCustomName,
            this.colDbName,
            this.colDbCfgName,
            this.colServerName,
            this.colServerPfad,
            this.colAccessPfad,
            this.colDatenPfad});
            this.gridViewDatenbanken.GridControl = this.gridControlDatenbanken;
            this.gridViewDatenbanken.Name = "gridViewDatenbanken";
            this.gridViewDatenbanken.OptionsBehavior.Editable = false;
            this.gridViewDatenbanken.OptionsDetail.EnableMasterViewMode = false;
            this.gridViewDatenbanken.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewDatenbanken.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewDatenbanken.OptionsView.ShowGroupPanel = false;
            this.gridViewDatenbanken.OptionsView.ShowIndicator = false;
            // 
            // colCustomName
            // 
            this.colCustomName.Caption = "Name";
            this.colCustomName.FieldName = "CustomName";
            this.colCustomName.Name = "colCustomName";
            this.colCustomName.Visible = true;
            this.colCustomName.VisibleIndex = 0;
            // 
            // colDbName
            // 
            this.colDbName.Caption = "Interner Name";
            this.colDbName.FieldName = "Name";
            this.colDbName.Name = "colDbName";
            this.colDbName.Visible = true;
            this.colDbName.VisibleIndex = 1;
            // 
            // colDbCfgName
            // 
            this.colDbCfgName.Caption = "Datenbankbezeichnung";
            this.colDbCfgName.FieldName = "DbCfgName";
            this.colDbCfgName.Name = "colDbCfgName";
            // 
            // colServerName
            // 
            this.colServerName.Caption = "Servername";
            this.colServerName.FieldName = "ServerName";
            this.colServerName.Name = "colServerName";
            this.colServerName.Visible = true;
            this.colServerName.VisibleIndex = 2;
            // 
            // colServerPfad
            // 
            this.colServerPfad.Caption = "Serverpfad";
            this.colServerPfad.FieldName = "ServerPfad";
            this.colServerPfad.Name = "colServerPfad";
            this.colServerPfad.Visible = true;
            this.colServerPfad.VisibleIndex = 3;
            // 
            // colAccessPfad
            // 
            this.colAccessPfad.Caption = "Accesspfad";
            this.colAccessPfad.FieldName = "AccessPfad";
            this.colAccessPfad.Name = "colAccessPfad";
            this.colAccessPfad.Visible = true;
            this.colAccessPfad.VisibleIndex = 4;
            // 
            // colDatenPfad
            // 
            this.colDatenPfad.Caption = "Datenpfad";
            this.colDatenPfad.FieldName = "DatenPfad";
            this.colDatenPfad.Name = "colDatenPfad";
            this.colDatenPfad.Visible = true;
            this.colDatenPfad.VisibleIndex = 5;
            // 
            // repositoryItemLookUpDbCfg
            // 
            this.repositoryItemLookUpDbCfg.AutoHeight = false;
            this.repositoryItemLookUpDbCfg.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemLookUpDbCfg.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 56, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Path", "Pfad", 35, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.repositoryItemLookUpDbCfg.DisplayMember = "Name";
            this.repositoryItemLookUpDbCfg.Name = "repositoryItemLookUpDbCfg";
            this.repositoryItemLookUpDbCfg.ValueMember = "Index";
            this.repositoryItemLookUpDbCfg.EditValueChanged += new System.EventHandler(this.repositoryItemLookUpEdit1_EditValueChanged);
            // 
            // ConfigurationEigenschaften
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(723, 341);
            this.Controls.Add(this.groupBoxDatenbanken);
            this.Controls.Add(this.groupBoxPfade);
            this.Name = "ConfigurationEigenschaften";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Eigenschaften";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ConfigurationEigenschaften_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ConfigurationEigenschaften_KeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ConfigurationEigenschaften_KeyUp);
            this.groupBoxPfade.ResumeLayout(false);
            this.groupBoxPfade.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditDbLogPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditDbCfg.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditLogFilePath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditInstallationsPfad.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditBezeichnung.Properties)).EndInit();
            this.groupBoxDatenbanken.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlDatenbanken)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datenbankInfoBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDatenbanken)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpDbCfg)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBoxPfade;
        private DevExpress.XtraEditors.LabelControl labelControlLogfilePfad;
        private DevExpress.XtraEditors.TextEdit textEditInstallationsPfad;
        private DevExpress.XtraEditors.LabelControl labelControlInstallationsPfad;
        private DevExpress.XtraEditors.TextEdit textEditBezeichnung;
        private DevExpress.XtraEditors.LabelControl labelControlBezeichnung;
        private System.Windows.Forms.GroupBox groupBoxDatenbanken;
        private DevExpress.XtraGrid.GridControl gridControlDatenbanken;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewDatenbanken;
        private System.Windows.Forms.BindingSource datenbankInfoBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colDbName;
        private DevExpress.XtraGrid.Columns.GridColumn colServerName;
        private DevExpress.XtraGrid.Columns.GridColumn colServerPfad;
        private DevExpress.XtraGrid.Columns.GridColumn colAccessPfad;
        private DevExpress.XtraEditors.ButtonEdit buttonEditLogFilePath;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSaveLogPath;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraGrid.Columns.GridColumn colDatenPfad;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSaveDbCfg;
        private DevExpress.XtraEditors.ButtonEdit buttonEditDbCfg;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpDbCfg;
        private DevExpress.XtraGrid.Columns.GridColumn colDbCfgName;
        private DevExpress.XtraGrid.Columns.GridColumn colCustomName;
        private DevExpress.XtraEditors.TextEdit textEditDbLogPath;
        private DevExpress.XtraEditors.LabelControl labelControl2;
    }
}
