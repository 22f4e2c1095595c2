namespace Dorrinex.EnterpriseManager.Plugins.Datenumzug
{
    partial class ChooseDirectoriesForm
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
        /// </summary>
        private void InitializeComponent()
        {
            this.treeListDirectories = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumnCheck = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCheckEditDirs = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.treeListColumnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.simpleButtonClose = new DevExpress.XtraEditors.SimpleButton();
            this.gridControlFiles = new DevExpress.XtraGrid.GridControl();
            this.gridViewFolderContent = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnChecked = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEditSelectContent = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnSize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.treeListDirectories)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditDirs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFolderContent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditSelectContent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeListDirectories
            // 
            this.treeListDirectories.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumnCheck,
            this.treeListColumnName});
            this.treeListDirectories.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListDirectories.Location = new System.Drawing.Point(0, 0);
            this.treeListDirectories.Name = "treeListDirectories";
            this.treeListDirectories.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEditDirs});
            this.treeListDirectories.Size = new System.Drawing.Size(279, 383);
            this.treeListDirectories.TabIndex = 0;
            this.treeListDirectories.BeforeExpand += new DevExpress.XtraTreeList.BeforeExpandEventHandler(this.treeListDirectories_BeforeExpand);
            this.treeListDirectories.BeforeCollapse += new DevExpress.XtraTreeList.BeforeCollapseEventHandler(this.treeListDirectories_BeforeCollapse);
            this.treeListDirectories.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.treeListDirectories_AfterExpand);
            this.treeListDirectories.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.treeListDirectories_CustomDrawNodeCell);
            this.treeListDirectories.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.treeListDirectories_ShowingEditor);
            this.treeListDirectories.Click += new System.EventHandler(this.treeListDirectories_Click);
            // 
            // treeListColumnCheck
            // 
            this.treeListColumnCheck.Caption = "Selektiert";
            this.treeListColumnCheck.ColumnEdit = this.repositoryItemCheckEditDirs;
            this.treeListColumnCheck.FieldName = "Selected";
            this.treeListColumnCheck.Name = "treeListColumnCheck";
            this.treeListColumnCheck.Visible = true;
            this.treeListColumnCheck.VisibleIndex = 0;
            this.treeListColumnCheck.Width = 59;
            // 
            // repositoryItemCheckEditDirs
            // 
            this.repositoryItemCheckEditDirs.AllowGrayed = true;
            this.repositoryItemCheckEditDirs.AutoHeight = false;
            this.repositoryItemCheckEditDirs.Caption = "Check";
            this.repositoryItemCheckEditDirs.Name = "repositoryItemCheckEditDirs";
            this.repositoryItemCheckEditDirs.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEditDirs_EditValueChanged);
            this.repositoryItemCheckEditDirs.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repositoryItemCheckEditDirs_EditValueChanging);
            // 
            // treeListColumnName
            // 
            this.treeListColumnName.Caption = "Name";
            this.treeListColumnName.FieldName = "Name";
            this.treeListColumnName.Name = "treeListColumnName";
            this.treeListColumnName.OptionsColumn.AllowEdit = false;
            this.treeListColumnName.Visible = true;
            this.treeListColumnName.VisibleIndex = 1;
            this.treeListColumnName.Width = 207;
            // 
            // simpleButtonClose
            // 
            this.simpleButtonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButtonClose.Location = new System.Drawing.Point(623, 389);
            this.simpleButtonClose.Name = "simpleButtonClose";
            this.simpleButtonClose.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonClose.TabIndex = 1;
            this.simpleButtonClose.Text = "Schließen";
            this.simpleButtonClose.Click += new System.EventHandler(this.simpleButtonOk_Click);
            // 
            // gridControlFiles
            // 
            this.gridControlFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlFiles.Location = new System.Drawing.Point(0, 0);
            this.gridControlFiles.MainView = this.gridViewFolderContent;
            this.gridControlFiles.Name = "gridControlFiles";
            this.gridControlFiles.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEditSelectContent});
            this.gridControlFiles.Size = new System.Drawing.Size(426, 383);
            this.gridControlFiles.TabIndex = 3;
            this.gridControlFiles.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewFolderContent});
            // 
            // gridViewFolderContent
            // 
            this.gridViewFolderContent.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnChecked,
            this.gridColumnName,
            this.gridColumnType,
            this.gridColumnSize});
            this.gridViewFolderContent.GridControl = this.gridControlFiles;
            this.gridViewFolderContent.Name = "gridViewFolderContent";
            this.gridViewFolderContent.OptionsCustomization.AllowGroup = false;
            this.gridViewFolderContent.OptionsMenu.EnableColumnMenu = false;
            this.gridViewFolderContent.OptionsView.ShowDetailButtons = false;
            this.gridViewFolderContent.OptionsView.ShowGroupPanel = false;
            this.gridViewFolderContent.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridViewFolderContent_CustomDrawCell);
            this.gridViewFolderContent.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gridViewFolderContent_ShowingEditor);
            // 
            // gridColumnChecked
            // 
            this.gridColumnChecked.Caption = "Selektiert";
            this.gridColumnChecked.ColumnEdit = this.repositoryItemCheckEditSelectContent;
            this.gridColumnChecked.FieldName = "Selected";
            this.gridColumnChecked.Name = "gridColumnChecked";
            this.gridColumnChecked.Visible = true;
            this.gridColumnChecked.VisibleIndex = 0;
            this.gridColumnChecked.Width = 98;
            // 
            // repositoryItemCheckEditSelectContent
            // 
            this.repositoryItemCheckEditSelectContent.AllowGrayed = true;
            this.repositoryItemCheckEditSelectContent.AutoHeight = false;
            this.repositoryItemCheckEditSelectContent.Caption = "Check";
            this.repositoryItemCheckEditSelectContent.Name = "repositoryItemCheckEditSelectContent";
            this.repositoryItemCheckEditSelectContent.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEditSelectContent_EditValueChanged);
            this.repositoryItemCheckEditSelectContent.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repositoryItemCheckEditSelectContent_EditValueChanging);
            // 
            // gridColumnName
            // 
            this.gridColumnName.Caption = "Name";
            this.gridColumnName.FieldName = "Name";
            this.gridColumnName.Name = "gridColumnName";
            this.gridColumnName.OptionsColumn.AllowEdit = false;
            this.gridColumnName.Visible = true;
            this.gridColumnName.VisibleIndex = 1;
            this.gridColumnName.Width = 253;
            // 
            // gridColumnType
            // 
            this.gridColumnType.Caption = "Typ";
            this.gridColumnType.FieldName = "Type";
            this.gridColumnType.Name = "gridColumnType";
            this.gridColumnType.OptionsColumn.AllowEdit = false;
            this.gridColumnType.Visible = true;
            this.gridColumnType.VisibleIndex = 2;
            this.gridColumnType.Width = 228;
            // 
            // gridColumnSize
            // 
            this.gridColumnSize.Caption = "Größe";
            this.gridColumnSize.FieldName = "Size";
            this.gridColumnSize.Name = "gridColumnSize";
            this.gridColumnSize.OptionsColumn.AllowEdit = false;
            this.gridColumnSize.Visible = true;
            this.gridColumnSize.VisibleIndex = 3;
            this.gridColumnSize.Width = 117;
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.treeListDirectories);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.gridControlFiles);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(710, 383);
            this.splitContainerControl1.SplitterPosition = 279;
            this.splitContainerControl1.TabIndex = 4;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.simpleButtonCancel.Location = new System.Drawing.Point(10, 389);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new System.Drawing.Size(93, 23);
            this.simpleButtonCancel.TabIndex = 7;
            this.simpleButtonCancel.Text = "Laden Abbrechen";
            this.simpleButtonCancel.Visible = false;
            this.simpleButtonCancel.Click += new System.EventHandler(this.simpleButtonCancel_Click);
            // 
            // ChooseDirectoriesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(710, 424);
            this.Controls.Add(this.simpleButtonCancel);
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.simpleButtonClose);
            this.Name = "ChooseDirectoriesForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Quellverzeichnisse und -Dateien auswählen";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ChooseDirectoriesForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ChooseDirectoriesForm_FormClosed);
            this.Shown += new System.EventHandler(this.ChooseDirectoriesForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.treeListDirectories)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditDirs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFolderContent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditSelectContent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraTreeList.TreeList treeListDirectories;
        private DevExpress.XtraEditors.SimpleButton simpleButtonClose;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnCheck;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnName;
        private DevExpress.XtraGrid.GridControl gridControlFiles;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewFolderContent;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnType;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSize;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnChecked;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditSelectContent;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditDirs;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
    }
}
