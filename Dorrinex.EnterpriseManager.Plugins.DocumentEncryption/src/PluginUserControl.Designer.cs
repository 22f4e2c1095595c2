namespace Dorrinex.EnterpriseManager.Plugins.DocumentEncryption
{
  partial class PluginUserControl
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Vom Komponenten-Designer generierter Code

    private void InitializeComponent()
    {
      this.panelControlButtons = new DevExpress.XtraEditors.PanelControl();
      this.simpleButtonPruefen = new DevExpress.XtraEditors.SimpleButton();
      this.simpleButtonVerschluesseln = new DevExpress.XtraEditors.SimpleButton();
      this.gridControlCategories = new DevExpress.XtraGrid.GridControl();
      this.gridViewCategories = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.colChecked = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colFileCount = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colEncryptedFileCount = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colUnencryptedFileCount = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridControlFolders = new DevExpress.XtraGrid.GridControl();
      this.gridViewFolders = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.colFolderName = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colFolderFileCount = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colFolderEncryptedFileCount = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colFolderUnencryptedFileCount = new DevExpress.XtraGrid.Columns.GridColumn();
      ((System.ComponentModel.ISupportInitialize)(this.panelControlButtons)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlCategories)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewCategories)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlFolders)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewFolders)).BeginInit();
      this.panelControlButtons.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelControlButtons
      // 
      this.panelControlButtons.Controls.Add(this.simpleButtonVerschluesseln);
      this.panelControlButtons.Controls.Add(this.simpleButtonPruefen);
      this.panelControlButtons.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelControlButtons.Name = "panelControlButtons";
      this.panelControlButtons.Size = new System.Drawing.Size(796, 40);
      // 
      // simpleButtonPruefen
      // 
      this.simpleButtonPruefen.Enabled = false;
      this.simpleButtonPruefen.Location = new System.Drawing.Point(8, 8);
      this.simpleButtonPruefen.Name = "simpleButtonPruefen";
      this.simpleButtonPruefen.Size = new System.Drawing.Size(110, 24);
      this.simpleButtonPruefen.Text = "Prüfen";
      this.simpleButtonPruefen.Click += new System.EventHandler(this.simpleButtonPruefen_Click);
      // 
      // simpleButtonVerschluesseln
      // 
      this.simpleButtonVerschluesseln.Enabled = false;
      this.simpleButtonVerschluesseln.Location = new System.Drawing.Point(126, 8);
      this.simpleButtonVerschluesseln.Name = "simpleButtonVerschluesseln";
      this.simpleButtonVerschluesseln.Size = new System.Drawing.Size(110, 24);
      this.simpleButtonVerschluesseln.Text = "Verschlüsseln";
      this.simpleButtonVerschluesseln.Click += new System.EventHandler(this.simpleButtonVerschluesseln_Click);
      // 
      // gridControlCategories
      // 
      this.gridControlCategories.Dock = System.Windows.Forms.DockStyle.Top;
      this.gridControlCategories.MainView = this.gridViewCategories;
      this.gridControlCategories.Name = "gridControlCategories";
      this.gridControlCategories.Size = new System.Drawing.Size(796, 120);
      this.gridControlCategories.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
      this.gridViewCategories});
      // 
      // gridViewCategories
      // 
      this.gridViewCategories.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
      this.colChecked,
      this.colName,
      this.colFileCount,
      this.colEncryptedFileCount,
      this.colUnencryptedFileCount});
      this.gridViewCategories.GridControl = this.gridControlCategories;
      this.gridViewCategories.Name = "gridViewCategories";
      this.gridViewCategories.OptionsView.ShowGroupPanel = false;
      // 
      // colChecked
      // 
      this.colChecked.Caption = "Auswahl";
      this.colChecked.FieldName = "Checked";
      this.colChecked.Name = "colChecked";
      this.colChecked.Visible = true;
      this.colChecked.VisibleIndex = 0;
      // 
      // colName
      // 
      this.colName.Caption = "Kategorie";
      this.colName.FieldName = "Name";
      this.colName.Name = "colName";
      this.colName.OptionsColumn.AllowEdit = false;
      this.colName.Visible = true;
      this.colName.Width = 250;
      this.colName.VisibleIndex = 1;
      // 
      // colFileCount
      // 
      this.colFileCount.Caption = "Dateien";
      this.colFileCount.FieldName = "FileCount";
      this.colFileCount.Name = "colFileCount";
      this.colFileCount.OptionsColumn.AllowEdit = false;
      this.colFileCount.Visible = true;
      this.colFileCount.VisibleIndex = 2;
      // 
      // colEncryptedFileCount
      // 
      this.colEncryptedFileCount.Caption = "Verschlüsselt";
      this.colEncryptedFileCount.FieldName = "EncryptedFileCount";
      this.colEncryptedFileCount.Name = "colEncryptedFileCount";
      this.colEncryptedFileCount.OptionsColumn.AllowEdit = false;
      this.colEncryptedFileCount.Visible = true;
      this.colEncryptedFileCount.VisibleIndex = 3;
      // 
      // colUnencryptedFileCount
      // 
      this.colUnencryptedFileCount.Caption = "Unverschlüsselt";
      this.colUnencryptedFileCount.FieldName = "UnencryptedFileCount";
      this.colUnencryptedFileCount.Name = "colUnencryptedFileCount";
      this.colUnencryptedFileCount.OptionsColumn.AllowEdit = false;
      this.colUnencryptedFileCount.Visible = true;
      this.colUnencryptedFileCount.VisibleIndex = 4;
      // 
      // gridControlFolders
      // 
      this.gridControlFolders.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gridControlFolders.MainView = this.gridViewFolders;
      this.gridControlFolders.Name = "gridControlFolders";
      this.gridControlFolders.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
      this.gridViewFolders});
      // 
      // gridViewFolders
      // 
      this.gridViewFolders.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
      this.colFolderName,
      this.colFolderFileCount,
      this.colFolderEncryptedFileCount,
      this.colFolderUnencryptedFileCount});
      this.gridViewFolders.GridControl = this.gridControlFolders;
      this.gridViewFolders.Name = "gridViewFolders";
      this.gridViewFolders.OptionsBehavior.Editable = false;
      this.gridViewFolders.OptionsView.ShowGroupPanel = false;
      // 
      // colFolderName
      // 
      this.colFolderName.Caption = "Ordner";
      this.colFolderName.FieldName = "Name";
      this.colFolderName.Name = "colFolderName";
      this.colFolderName.Visible = true;
      this.colFolderName.Width = 150;
      this.colFolderName.VisibleIndex = 0;
      // 
      // colFolderFileCount
      // 
      this.colFolderFileCount.Caption = "Dateien";
      this.colFolderFileCount.FieldName = "FileCount";
      this.colFolderFileCount.Name = "colFolderFileCount";
      this.colFolderFileCount.Visible = true;
      this.colFolderFileCount.VisibleIndex = 1;
      // 
      // colFolderEncryptedFileCount
      // 
      this.colFolderEncryptedFileCount.Caption = "Verschlüsselt";
      this.colFolderEncryptedFileCount.FieldName = "EncryptedFileCount";
      this.colFolderEncryptedFileCount.Name = "colFolderEncryptedFileCount";
      this.colFolderEncryptedFileCount.Visible = true;
      this.colFolderEncryptedFileCount.VisibleIndex = 2;
      // 
      // colFolderUnencryptedFileCount
      // 
      this.colFolderUnencryptedFileCount.Caption = "Unverschlüsselt";
      this.colFolderUnencryptedFileCount.FieldName = "UnencryptedFileCount";
      this.colFolderUnencryptedFileCount.Name = "colFolderUnencryptedFileCount";
      this.colFolderUnencryptedFileCount.Visible = true;
      this.colFolderUnencryptedFileCount.VisibleIndex = 3;
      // 
      // PluginUserControl
      // 
      this.Controls.Add(this.gridControlFolders);
      this.Controls.Add(this.gridControlCategories);
      this.Controls.Add(this.panelControlButtons);
      this.Name = "PluginUserControl";
      this.Size = new System.Drawing.Size(796, 350);
      ((System.ComponentModel.ISupportInitialize)(this.panelControlButtons)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlCategories)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewCategories)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlFolders)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewFolders)).EndInit();
      this.panelControlButtons.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    private DevExpress.XtraEditors.PanelControl panelControlButtons;
    private DevExpress.XtraEditors.SimpleButton simpleButtonPruefen;
    private DevExpress.XtraEditors.SimpleButton simpleButtonVerschluesseln;
    private DevExpress.XtraGrid.GridControl gridControlCategories;
    private DevExpress.XtraGrid.Views.Grid.GridView gridViewCategories;
    private DevExpress.XtraGrid.Columns.GridColumn colChecked;
    private DevExpress.XtraGrid.Columns.GridColumn colName;
    private DevExpress.XtraGrid.Columns.GridColumn colFileCount;
    private DevExpress.XtraGrid.Columns.GridColumn colEncryptedFileCount;
    private DevExpress.XtraGrid.Columns.GridColumn colUnencryptedFileCount;
    private DevExpress.XtraGrid.GridControl gridControlFolders;
    private DevExpress.XtraGrid.Views.Grid.GridView gridViewFolders;
    private DevExpress.XtraGrid.Columns.GridColumn colFolderName;
    private DevExpress.XtraGrid.Columns.GridColumn colFolderFileCount;
    private DevExpress.XtraGrid.Columns.GridColumn colFolderEncryptedFileCount;
    private DevExpress.XtraGrid.Columns.GridColumn colFolderUnencryptedFileCount;
  }
}
