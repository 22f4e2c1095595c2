namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    partial class ConfigurationSuchen
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraEditors.SimpleButton simpleButtonAbbrechen;
		private DevExpress.XtraGrid.GridControl gridControlErgebnisse;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewErgebnisse;
        private DevExpress.XtraEditors.SimpleButton simpleButtonUebernehmen;
        private System.Windows.Forms.BindingSource configurationBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colBezeichnung;
        private DevExpress.XtraGrid.Columns.GridColumn colInstallationPfad;
        private DevExpress.XtraGrid.Columns.GridColumn colLastUpdate;
        private DevExpress.XtraGrid.Columns.GridColumn colLogFilePfad;
        private DevExpress.XtraGrid.Columns.GridColumn colIsActive;
        private DevExpress.XtraEditors.SimpleButton simpleButtonDelete;
        private DevExpress.XtraEditors.SimpleButton simpleButtonNew;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.simpleButtonAbbrechen = new DevExpress.XtraEditors.SimpleButton();
            this.gridControlErgebnisse = new DevExpress.XtraGrid.GridControl();
            this.configurationBindingSource = new System.Windows.Forms.BindingSource();
            this.gridViewErgebnisse = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colBezeichnung = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInstallationPfad = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastUpdate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLogFilePfad = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIsActive = new DevExpress.XtraGrid.Columns.GridColumn();
            this.simpleButtonUebernehmen = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonDelete = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonNew = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlErgebnisse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.configurationBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewErgebnisse)).BeginInit();
            this.SuspendLayout();
            // 
            // simpleButtonAbbrechen
            // 
            this.simpleButtonAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonAbbrechen.Location = new System.Drawing.Point(297, 288);
            this.simpleButtonAbbrechen.Name = "simpleButtonAbbrechen";
            this.simpleButtonAbbrechen.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonAbbrechen.TabIndex = 2;
            this.simpleButtonAbbrechen.Text = "Abbrechen";
            this.simpleButtonAbbrechen.Click += new System.EventHandler(this.simpleButtonAbbrechen_Click);
            // 
            // gridControlErgebnisse
            // 
            this.gridControlErgebnisse.DataSource = this.configurationBindingSource;
            this.gridControlErgebnisse.Location = new System.Drawing.Point(12, 12);
            this.gridControlErgebnisse.MainView = this.gridViewErgebnisse;
            this.gridControlErgebnisse.Name = "gridControlErgebnisse";
            this.gridControlErgebnisse.ShowOnlyPredefinedDetails = true;
            this.gridControlErgebnisse.Size = new System.Drawing.Size(360, 270);
            this.gridControlErgebnisse.TabIndex = 3;
            this.gridControlErgebnisse.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewErgebnisse});
            // 
            // configurationBindingSource
            // 
            this.configurationBindingSource.DataSource = typeof(Dorrinex.EnterpriseManager.Foundation.Framework.Configuration);
            // 
            // gridViewErgebnisse
            // 
            this.gridViewErgebnisse.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(251)))));
            this.gridViewErgebnisse.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewErgebnisse.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.gridViewErgebnisse.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
            this.gridViewErgebnisse.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridViewErgebnisse.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gridViewErgebnisse.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colBezeichnung,
            this.colInstallationPfad,
            this.colLastUpdate,
            this.colLogFilePfad,
            this.colIsActive});
            this.gridViewErgebnisse.GridControl = this.gridControlErgebnisse;
            this.gridViewErgebnisse.Name = "gridViewErgebnisse";
            this.gridViewErgebnisse.OptionsBehavior.Editable = false;
            this.gridViewErgebnisse.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewErgebnisse.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewErgebnisse.OptionsView.ShowAutoFilterRow = true;
            this.gridViewErgebnisse.OptionsView.ShowGroupPanel = false;
            this.gridViewErgebnisse.OptionsView.ShowIndicator = false;
            this.gridViewErgebnisse.DoubleClick += new System.EventHandler(this.gridViewErgebnisse_DoubleClick);
            // 
            // colBezeichnung
            // 
            this.colBezeichnung.FieldName = "Bezeichnung";
            this.colBezeichnung.Name = "colBezeichnung";
            this.colBezeichnung.Visible = true;
            this.colBezeichnung.VisibleIndex = 0;
            this.colBezeichnung.Width = 142;
            // 
            // colInstallationPfad
            // 
            this.colInstallationPfad.FieldName = "InstallationPfad";
            this.colInstallationPfad.Name = "colInstallationPfad";
            this.colInstallationPfad.Visible = true;
            this.colInstallationPfad.VisibleIndex = 1;
            this.colInstallationPfad.Width = 241;
            // 
            // colLastUpdate
            // 
            this.colLastUpdate.FieldName = "LastUpdate";
            this.colLastUpdate.Name = "colLastUpdate";
            // 
            // colLogFilePfad
            // 
            this.colLogFilePfad.FieldName = "LogFilePfad";
            this.colLogFilePfad.Name = "colLogFilePfad";
            // 
            // colIsActive
            // 
            this.colIsActive.FieldName = "IsActive";
            this.colIsActive.Name = "colIsActive";
            // 
            // simpleButtonUebernehmen
            // 
            this.simpleButtonUebernehmen.Location = new System.Drawing.Point(135, 288);
            this.simpleButtonUebernehmen.Name = "simpleButtonUebernehmen";
            this.simpleButtonUebernehmen.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonUebernehmen.TabIndex = 4;
            this.simpleButtonUebernehmen.Text = "Übernehmen";
            this.simpleButtonUebernehmen.Click += new System.EventHandler(this.simpleButtonSpeichern_Click);
            // 
            // simpleButtonDelete
            // 
            this.simpleButtonDelete.Location = new System.Drawing.Point(216, 288);
            this.simpleButtonDelete.Name = "simpleButtonDelete";
            this.simpleButtonDelete.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonDelete.TabIndex = 5;
            this.simpleButtonDelete.Text = "Löschen";
            this.simpleButtonDelete.Click += new System.EventHandler(this.simpleButtonDelete_Click);
            // 
            // simpleButtonNew
            // 
            this.simpleButtonNew.Location = new System.Drawing.Point(12, 288);
            this.simpleButtonNew.Name = "simpleButtonNew";
            this.simpleButtonNew.Size = new System.Drawing.Size(59, 23);
            this.simpleButtonNew.TabIndex = 6;
            this.simpleButtonNew.Text = "Neu";
            this.simpleButtonNew.Click += new System.EventHandler(this.simpleButtonNew_Click);
            // 
            // ConfigurationSuchen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.simpleButtonAbbrechen;
            this.ClientSize = new System.Drawing.Size(384, 317);
            this.Controls.Add(this.simpleButtonNew);
            this.Controls.Add(this.simpleButtonDelete);
            this.Controls.Add(this.simpleButtonUebernehmen);
            this.Controls.Add(this.gridControlErgebnisse);
            this.Controls.Add(this.simpleButtonAbbrechen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ConfigurationSuchen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Dorrinex Installation suchen";

            ((System.ComponentModel.ISupportInitialize)(this.gridControlErgebnisse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.configurationBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewErgebnisse)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
