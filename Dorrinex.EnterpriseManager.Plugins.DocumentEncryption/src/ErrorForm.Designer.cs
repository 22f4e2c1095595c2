namespace Dorrinex.EnterpriseManager.Plugins.DocumentEncryption
{
	partial class ErrorForm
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

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.gridControlErrors = new DevExpress.XtraGrid.GridControl();
			this.errorMessageBindingSource = new System.Windows.Forms.BindingSource();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colErrType = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colSource = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colMessage = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
			this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumnProgress = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colName1 = new DevExpress.XtraGrid.Columns.GridColumn();
			((System.ComponentModel.ISupportInitialize)(this.gridControlErrors)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorMessageBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
			this.SuspendLayout();
			// 
			// gridControlErrors
			// 
			this.gridControlErrors.DataSource = this.errorMessageBindingSource;
			this.gridControlErrors.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlErrors.Location = new System.Drawing.Point(0, 0);
			this.gridControlErrors.MainView = this.gridView1;
			this.gridControlErrors.Name = "gridControlErrors";
			this.gridControlErrors.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemProgressBar1});
			this.gridControlErrors.Size = new System.Drawing.Size(656, 440);
			this.gridControlErrors.TabIndex = 5;
			this.gridControlErrors.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1,
            this.gridView2});
			// 
			// errorMessageBindingSource
			// 
			this.errorMessageBindingSource.DataSource = typeof(Dorrinex.EnterpriseManager.Plugins.DocumentEncryption.ErrorMessage);
			// 
			// gridView1
			// 
			this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colErrType,
            this.colSource,
            this.colMessage});
			this.gridView1.GridControl = this.gridControlErrors;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsView.ShowGroupPanel = false;
			// 
			// colErrType
			// 
			this.colErrType.Caption = "Typ";
			this.colErrType.FieldName = "ErrType";
			this.colErrType.Name = "colErrType";
			this.colErrType.Visible = true;
			this.colErrType.VisibleIndex = 2;
			// 
			// colSource
			// 
			this.colSource.Caption = "Quelle";
			this.colSource.FieldName = "Source";
			this.colSource.Name = "colSource";
			this.colSource.Visible = true;
			this.colSource.VisibleIndex = 0;
			// 
			// colMessage
			// 
			this.colMessage.Caption = "Meldung";
			this.colMessage.FieldName = "Message";
			this.colMessage.Name = "colMessage";
			this.colMessage.Visible = true;
			this.colMessage.VisibleIndex = 1;
			// 
			// repositoryItemProgressBar1
			// 
			this.repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
			// 
			// gridView2
			// 
			this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnProgress,
            this.colName1});
			this.gridView2.GridControl = this.gridControlErrors;
			this.gridView2.Name = "gridView2";
			// 
			// gridColumnProgress
			// 
			this.gridColumnProgress.Caption = "gridColumn1";
			this.gridColumnProgress.ColumnEdit = this.repositoryItemProgressBar1;
			this.gridColumnProgress.Name = "gridColumnProgress";
			this.gridColumnProgress.Visible = true;
			this.gridColumnProgress.VisibleIndex = 0;
			// 
			// colName1
			// 
			this.colName1.FieldName = "Name";
			this.colName1.Name = "colName1";
			this.colName1.Visible = true;
			this.colName1.VisibleIndex = 1;
			// 
			// ErrorForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(656, 440);
			this.Controls.Add(this.gridControlErrors);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ErrorForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Fehler";
			((System.ComponentModel.ISupportInitialize)(this.gridControlErrors)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorMessageBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private DevExpress.XtraGrid.GridControl gridControlErrors;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnProgress;
		private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar1;
		private DevExpress.XtraGrid.Columns.GridColumn colName1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private System.Windows.Forms.BindingSource errorMessageBindingSource;
		private DevExpress.XtraGrid.Columns.GridColumn colErrType;
		private DevExpress.XtraGrid.Columns.GridColumn colSource;
		private DevExpress.XtraGrid.Columns.GridColumn colMessage;
	}
}
