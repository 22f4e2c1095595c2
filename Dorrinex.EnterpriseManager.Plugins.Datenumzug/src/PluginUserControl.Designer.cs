namespace Dorrinex.EnterpriseManager.Plugins.Datenumzug
{
    partial class PluginUserControl
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PluginUserControl));
            this.components = new System.ComponentModel.Container();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barLargeButtonItemValidate = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItemStart = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItemCancel = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItemHelp = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItemLog = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItemMail = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.imageCollectionStatus = new DevExpress.Utils.ImageCollection(this.components);
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.xtraTabControlMigration = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPagePull = new DevExpress.XtraTab.XtraTabPage();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.comboBoxEditDbSections = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControlDatabase = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.checkEditPullOverwrite = new DevExpress.XtraEditors.CheckEdit();
            this.buttonEditSourceRoot = new DevExpress.XtraEditors.ButtonEdit();
            this.simpleButtonSourceDirs = new DevExpress.XtraEditors.SimpleButton();
            this.labelControlPullSource = new DevExpress.XtraEditors.LabelControl();
            this.checkEditPullStopService = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.labelControlCurrentFile = new DevExpress.XtraEditors.LabelControl();
            this.labelControlCurrentFileCount = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.progressBarDetail = new System.Windows.Forms.ProgressBar();
            this.progressBarMain = new System.Windows.Forms.ProgressBar();
            this.simpleButtonShowErrorForm = new DevExpress.XtraEditors.SimpleButton();
            this.labelControlFileCount = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControlSize = new DevExpress.XtraEditors.LabelControl();
            this.labelControlPhase = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControlPhaseText = new DevExpress.XtraEditors.LabelControl();
            this.labelControlPullTarget = new DevExpress.XtraEditors.LabelControl();
            this.buttonEditDestination = new DevExpress.XtraEditors.ButtonEdit();
            this.xtraTabPagePush = new DevExpress.XtraTab.XtraTabPage();
            this.splitContainerControlHelp = new DevExpress.XtraEditors.SplitContainerControl();
            this.memoEditHelp = new DevExpress.XtraEditors.MemoEdit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlMigration)).BeginInit();
            this.xtraTabControlMigration.SuspendLayout();
            this.xtraTabPagePull.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditDbSections.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditPullOverwrite.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditSourceRoot.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditPullStopService.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditDestination.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlHelp)).BeginInit();
            this.splitContainerControlHelp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditHelp.Properties)).BeginInit();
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
            this.barManager1.Images = this.imageCollectionStatus;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barLargeButtonItemStart,
            this.barLargeButtonItemValidate,
            this.barLargeButtonItemCancel,
            this.barLargeButtonItemMail,
            this.barLargeButtonItemHelp,
            this.barLargeButtonItemLog});
            this.barManager1.MaxItemId = 10;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1,
            this.repositoryItemTextEdit2});
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barLargeButtonItemValidate),
            new DevExpress.XtraBars.LinkPersistInfo(this.barLargeButtonItemStart),
            new DevExpress.XtraBars.LinkPersistInfo(this.barLargeButtonItemCancel),
            new DevExpress.XtraBars.LinkPersistInfo(this.barLargeButtonItemHelp),
            new DevExpress.XtraBars.LinkPersistInfo(this.barLargeButtonItemLog),
            new DevExpress.XtraBars.LinkPersistInfo(this.barLargeButtonItemMail)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.MultiLine = true;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "Tools";
            // 
            // barLargeButtonItemValidate
            // 
            this.barLargeButtonItemValidate.Caption = "Prüfen";
            this.barLargeButtonItemValidate.Id = 2;
            this.barLargeButtonItemValidate.ImageOptions.ImageIndex = 1;
            this.barLargeButtonItemValidate.Name = "barLargeButtonItemValidate";
            this.barLargeButtonItemValidate.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barLargeButtonItemValidate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barLargeButtonItemValidate_ItemClick);
            // 
            // barLargeButtonItemStart
            // 
            this.barLargeButtonItemStart.Caption = "Starten";
            this.barLargeButtonItemStart.Id = 0;
            this.barLargeButtonItemStart.ImageOptions.ImageIndex = 2;
            this.barLargeButtonItemStart.Name = "barLargeButtonItemStart";
            this.barLargeButtonItemStart.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barLargeButtonItemStart.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barLargeButtonItemStart_ItemClick);
            // 
            // barLargeButtonItemCancel
            // 
            this.barLargeButtonItemCancel.Caption = "Abbrechen";
            this.barLargeButtonItemCancel.Id = 5;
            this.barLargeButtonItemCancel.ImageOptions.ImageIndex = 0;
            this.barLargeButtonItemCancel.Name = "barLargeButtonItemCancel";
            this.barLargeButtonItemCancel.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barLargeButtonItemCancel.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barLargeButtonItemCancel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barLargeButtonItemCancel_ItemClick);
            // 
            // barLargeButtonItemHelp
            // 
            this.barLargeButtonItemHelp.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barLargeButtonItemHelp.Caption = "Hilfe";
            this.barLargeButtonItemHelp.Id = 8;
            this.barLargeButtonItemHelp.ImageOptions.ImageIndex = 5;
            this.barLargeButtonItemHelp.Name = "barLargeButtonItemHelp";
            this.barLargeButtonItemHelp.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barLargeButtonItemHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barLargeButtonItemHelp_ItemClick);
            // 
            // barLargeButtonItemLog
            // 
            this.barLargeButtonItemLog.Caption = "Protokoll";
            this.barLargeButtonItemLog.Id = 9;
            this.barLargeButtonItemLog.ImageOptions.ImageIndex = 3;
            this.barLargeButtonItemLog.Name = "barLargeButtonItemLog";
            this.barLargeButtonItemLog.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barLargeButtonItemLog.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barLargeButtonItemLog_ItemClick);
            // 
            // barLargeButtonItemMail
            // 
            this.barLargeButtonItemMail.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barLargeButtonItemMail.Caption = "Benachrichtigung senden";
            this.barLargeButtonItemMail.Id = 7;
            this.barLargeButtonItemMail.ImageOptions.ImageIndex = 4;
            this.barLargeButtonItemMail.Name = "barLargeButtonItemMail";
            this.barLargeButtonItemMail.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem1.Text = "E-Mail versenden";
            superToolTip1.Items.Add(toolTipItem1);
            this.barLargeButtonItemMail.SuperTip = superToolTip1;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(818, 49);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 503);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(818, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 49);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 454);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(818, 49);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 454);
            // 
            // imageCollectionStatus
            // 
            this.imageCollectionStatus.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollectionStatus.ImageStream")));
            this.imageCollectionStatus.Images.SetKeyName(0, "Abgerechnet.png");
            this.imageCollectionStatus.Images.SetKeyName(1, "Frei.png");
            this.imageCollectionStatus.Images.SetKeyName(2, "in-bearbeitung.png");
            this.imageCollectionStatus.Images.SetKeyName(3, "Protokoll.png");
            this.imageCollectionStatus.Images.SetKeyName(4, "Email.png");
            this.imageCollectionStatus.Images.SetKeyName(5, "Info.png");
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // repositoryItemTextEdit2
            // 
            this.repositoryItemTextEdit2.AutoHeight = false;
            this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
            // 
            // xtraTabControlMigration
            // 
            this.xtraTabControlMigration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControlMigration.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControlMigration.MinimumSize = new System.Drawing.Size(749, 454);
            this.xtraTabControlMigration.Name = "xtraTabControlMigration";
            this.xtraTabControlMigration.SelectedTabPage = this.xtraTabPagePull;
            this.xtraTabControlMigration.Size = new System.Drawing.Size(813, 454);
            this.xtraTabControlMigration.TabIndex = 4;
            this.xtraTabControlMigration.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPagePull,
            this.xtraTabPagePush});
            // 
            // xtraTabPagePull
            // 
            this.xtraTabPagePull.Controls.Add(this.panelControl1);
            this.xtraTabPagePull.Controls.Add(this.groupControl1);
            this.xtraTabPagePull.Controls.Add(this.labelControlPullTarget);
            this.xtraTabPagePull.Controls.Add(this.buttonEditDestination);
            this.xtraTabPagePull.Name = "xtraTabPagePull";
            this.xtraTabPagePull.Size = new System.Drawing.Size(807, 426);
            this.xtraTabPagePull.Text = "Pull-Variante";
            // 
            // panelControl1
            // 
            this.panelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelControl1.Controls.Add(this.comboBoxEditDbSections);
            this.panelControl1.Controls.Add(this.labelControlDatabase);
            this.panelControl1.Controls.Add(this.labelControl4);
            this.panelControl1.Controls.Add(this.checkEditPullOverwrite);
            this.panelControl1.Controls.Add(this.buttonEditSourceRoot);
            this.panelControl1.Controls.Add(this.simpleButtonSourceDirs);
            this.panelControl1.Controls.Add(this.labelControlPullSource);
            this.panelControl1.Controls.Add(this.checkEditPullStopService);
            this.panelControl1.Location = new System.Drawing.Point(72, 35);
            this.panelControl1.MinimumSize = new System.Drawing.Size(509, 140);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(715, 140);
            this.panelControl1.TabIndex = 2;
            // 
            // comboBoxEditDbSections
            // 
            this.comboBoxEditDbSections.Location = new System.Drawing.Point(377, 58);
            this.comboBoxEditDbSections.MenuManager = this.barManager1;
            this.comboBoxEditDbSections.Name = "comboBoxEditDbSections";
            this.comboBoxEditDbSections.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditDbSections.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEditDbSections.Size = new System.Drawing.Size(121, 20);
            this.comboBoxEditDbSections.TabIndex = 9;
            this.comboBoxEditDbSections.Visible = false;
            this.comboBoxEditDbSections.SelectedIndexChanged += new System.EventHandler(this.comboBoxEditDbSections_SelectedIndexChanged);
            // 
            // labelControlDatabase
            // 
            this.labelControlDatabase.Location = new System.Drawing.Point(273, 60);
            this.labelControlDatabase.Name = "labelControlDatabase";
            this.labelControlDatabase.Size = new System.Drawing.Size(98, 13);
            this.labelControlDatabase.TabIndex = 8;
            this.labelControlDatabase.Text = "Datenbankselektion:";
            this.labelControlDatabase.Visible = false;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(5, 11);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(83, 13);
            this.labelControl4.TabIndex = 6;
            this.labelControl4.Text = "Direkt (über LAN)";
            // 
            // checkEditPullOverwrite
            // 
            this.checkEditPullOverwrite.Location = new System.Drawing.Point(15, 110);
            this.checkEditPullOverwrite.MenuManager = this.barManager1;
            this.checkEditPullOverwrite.Name = "checkEditPullOverwrite";
            this.checkEditPullOverwrite.Properties.Caption = "Vorhandene Dateien überschreiben";
            this.checkEditPullOverwrite.Size = new System.Drawing.Size(289, 19);
            this.checkEditPullOverwrite.TabIndex = 4;
            // 
            // buttonEditSourceRoot
            // 
            this.buttonEditSourceRoot.Location = new System.Drawing.Point(115, 27);
            this.buttonEditSourceRoot.MenuManager = this.barManager1;
            this.buttonEditSourceRoot.Name = "buttonEditSourceRoot";
            this.buttonEditSourceRoot.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditSourceRoot.Size = new System.Drawing.Size(383, 20);
            this.buttonEditSourceRoot.TabIndex = 1;
            this.buttonEditSourceRoot.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEditSourceRoot_ButtonClick);
            this.buttonEditSourceRoot.EditValueChanged += new System.EventHandler(this.buttonEditSourceRoot_EditValueChanged);
            this.buttonEditSourceRoot.Validating += new System.ComponentModel.CancelEventHandler(this.buttonEditSourceRoot_Validating);
            // 
            // simpleButtonSourceDirs
            // 
            this.simpleButtonSourceDirs.Location = new System.Drawing.Point(115, 56);
            this.simpleButtonSourceDirs.Name = "simpleButtonSourceDirs";
            this.simpleButtonSourceDirs.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonSourceDirs.TabIndex = 2;
            this.simpleButtonSourceDirs.Text = "Auswahl";
            this.simpleButtonSourceDirs.Click += new System.EventHandler(this.simpleButtonSourceDirs_Click);
            // 
            // labelControlPullSource
            // 
            this.labelControlPullSource.Location = new System.Drawing.Point(17, 30);
            this.labelControlPullSource.Name = "labelControlPullSource";
            this.labelControlPullSource.Size = new System.Drawing.Size(92, 13);
            this.labelControlPullSource.TabIndex = 2;
            this.labelControlPullSource.Text = "Quellverzeichnisse:";
            // 
            // checkEditPullStopService
            // 
            this.checkEditPullStopService.Location = new System.Drawing.Point(15, 85);
            this.checkEditPullStopService.MenuManager = this.barManager1;
            this.checkEditPullStopService.Name = "checkEditPullStopService";
            this.checkEditPullStopService.Properties.Caption = "DORRINEX Dienste und Software beenden";
            this.checkEditPullStopService.Size = new System.Drawing.Size(393, 19);
            this.checkEditPullStopService.TabIndex = 3;
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl1.Controls.Add(this.labelControlCurrentFile);
            this.groupControl1.Controls.Add(this.labelControlCurrentFileCount);
            this.groupControl1.Controls.Add(this.labelControl7);
            this.groupControl1.Controls.Add(this.progressBarDetail);
            this.groupControl1.Controls.Add(this.progressBarMain);
            this.groupControl1.Controls.Add(this.simpleButtonShowErrorForm);
            this.groupControl1.Controls.Add(this.labelControlFileCount);
            this.groupControl1.Controls.Add(this.labelControl3);
            this.groupControl1.Controls.Add(this.labelControl6);
            this.groupControl1.Controls.Add(this.labelControlSize);
            this.groupControl1.Controls.Add(this.labelControlPhase);
            this.groupControl1.Controls.Add(this.labelControl5);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Controls.Add(this.labelControlPhaseText);
            this.groupControl1.Location = new System.Drawing.Point(72, 181);
            this.groupControl1.MinimumSize = new System.Drawing.Size(653, 200);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(715, 200);
            this.groupControl1.TabIndex = 3;
            this.groupControl1.Text = "Migrationsstatus";
            // 
            // labelControlCurrentFile
            // 
            this.labelControlCurrentFile.Location = new System.Drawing.Point(504, 172);
            this.labelControlCurrentFile.MinimumSize = new System.Drawing.Size(200, 13);
            this.labelControlCurrentFile.Name = "labelControlCurrentFile";
            this.labelControlCurrentFile.Size = new System.Drawing.Size(200, 13);
            this.labelControlCurrentFile.TabIndex = 16;
            // 
            // labelControlCurrentFileCount
            // 
            this.labelControlCurrentFileCount.Location = new System.Drawing.Point(225, 98);
            this.labelControlCurrentFileCount.Name = "labelControlCurrentFileCount";
            this.labelControlCurrentFileCount.Size = new System.Drawing.Size(4, 13);
            this.labelControlCurrentFileCount.TabIndex = 15;
            this.labelControlCurrentFileCount.Text = "-";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(5, 98);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(106, 13);
            this.labelControl7.TabIndex = 14;
            this.labelControl7.Text = "Verbleibende Dateien:";
            // 
            // progressBarDetail
            // 
            this.progressBarDetail.Location = new System.Drawing.Point(5, 165);
            this.progressBarDetail.Name = "progressBarDetail";
            this.progressBarDetail.Size = new System.Drawing.Size(493, 23);
            this.progressBarDetail.TabIndex = 13;
            // 
            // progressBarMain
            // 
            this.progressBarMain.Location = new System.Drawing.Point(5, 136);
            this.progressBarMain.Name = "progressBarMain";
            this.progressBarMain.Size = new System.Drawing.Size(493, 23);
            this.progressBarMain.TabIndex = 12;
            // 
            // simpleButtonShowErrorForm
            // 
            this.simpleButtonShowErrorForm.Location = new System.Drawing.Point(504, 133);
            this.simpleButtonShowErrorForm.Name = "simpleButtonShowErrorForm";
            this.simpleButtonShowErrorForm.Size = new System.Drawing.Size(140, 23);
            this.simpleButtonShowErrorForm.TabIndex = 5;
            this.simpleButtonShowErrorForm.Text = "Fehlermeldungen anzeigen";
            this.simpleButtonShowErrorForm.Visible = false;
            this.simpleButtonShowErrorForm.Click += new System.EventHandler(this.simpleButtonShowErrorForm_Click);
            // 
            // labelControlFileCount
            // 
            this.labelControlFileCount.Location = new System.Drawing.Point(225, 60);
            this.labelControlFileCount.Name = "labelControlFileCount";
            this.labelControlFileCount.Size = new System.Drawing.Size(4, 13);
            this.labelControlFileCount.TabIndex = 9;
            this.labelControlFileCount.Text = "-";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(5, 60);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(171, 13);
            this.labelControl3.TabIndex = 8;
            this.labelControl3.Text = "Anzahl der zu kopierenden Dateien:";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(225, 117);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(4, 13);
            this.labelControl6.TabIndex = 7;
            this.labelControl6.Text = "-";
            this.labelControl6.Visible = false;
            // 
            // labelControlSize
            // 
            this.labelControlSize.Location = new System.Drawing.Point(225, 79);
            this.labelControlSize.Name = "labelControlSize";
            this.labelControlSize.Size = new System.Drawing.Size(4, 13);
            this.labelControlSize.TabIndex = 6;
            this.labelControlSize.Text = "-";
            // 
            // labelControlPhase
            // 
            this.labelControlPhase.Appearance.Options.UseTextOptions = true;
            this.labelControlPhase.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControlPhase.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControlPhase.Location = new System.Drawing.Point(93, 24);
            this.labelControlPhase.MaximumSize = new System.Drawing.Size(605, 26);
            this.labelControlPhase.Name = "labelControlPhase";
            this.labelControlPhase.Size = new System.Drawing.Size(605, 13);
            this.labelControlPhase.TabIndex = 5;
            this.labelControlPhase.Text = "-";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(5, 117);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(135, 13);
            this.labelControl5.TabIndex = 4;
            this.labelControl5.Text = "Ungefähr verbleibende Zeit:";
            this.labelControl5.Visible = false;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(5, 79);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(214, 13);
            this.labelControl1.TabIndex = 3;
            this.labelControl1.Text = "Ungefähre Größe der zu kopierenden Daten:";
            // 
            // labelControlPhaseText
            // 
            this.labelControlPhaseText.Location = new System.Drawing.Point(5, 24);
            this.labelControlPhaseText.Name = "labelControlPhaseText";
            this.labelControlPhaseText.Size = new System.Drawing.Size(82, 13);
            this.labelControlPhaseText.TabIndex = 2;
            this.labelControlPhaseText.Text = "Migrationsphase:";
            // 
            // labelControlPullTarget
            // 
            this.labelControlPullTarget.Location = new System.Drawing.Point(3, 12);
            this.labelControlPullTarget.Name = "labelControlPullTarget";
            this.labelControlPullTarget.Size = new System.Drawing.Size(73, 13);
            this.labelControlPullTarget.TabIndex = 1;
            this.labelControlPullTarget.Text = "Zielverzeichnis:";
            // 
            // buttonEditDestination
            // 
            this.buttonEditDestination.Location = new System.Drawing.Point(82, 9);
            this.buttonEditDestination.MenuManager = this.barManager1;
            this.buttonEditDestination.Name = "buttonEditDestination";
            this.buttonEditDestination.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditDestination.Size = new System.Drawing.Size(488, 20);
            this.buttonEditDestination.TabIndex = 0;
            this.buttonEditDestination.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEditTarget_ButtonClick);
            this.buttonEditDestination.EditValueChanged += new System.EventHandler(this.buttonEditTarget_EditValueChanged);
            this.buttonEditDestination.Validating += new System.ComponentModel.CancelEventHandler(this.buttonEditTarget_Validating);
            // 
            // xtraTabPagePush
            // 
            this.xtraTabPagePush.Name = "xtraTabPagePush";
            this.xtraTabPagePush.PageVisible = false;
            this.xtraTabPagePush.Size = new System.Drawing.Size(807, 426);
            this.xtraTabPagePush.Text = "Push-Variante";
            // 
            // splitContainerControlHelp
            // 
            this.splitContainerControlHelp.Collapsed = true;
            this.splitContainerControlHelp.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel2;
            this.splitContainerControlHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControlHelp.Location = new System.Drawing.Point(0, 49);
            this.splitContainerControlHelp.Name = "splitContainerControlHelp";
            this.splitContainerControlHelp.Panel1.Controls.Add(this.xtraTabControlMigration);
            this.splitContainerControlHelp.Panel1.Text = "Panel1";
            this.splitContainerControlHelp.Panel2.Controls.Add(this.memoEditHelp);
            this.splitContainerControlHelp.Panel2.Text = "Panel2";
            this.splitContainerControlHelp.Size = new System.Drawing.Size(818, 454);
            this.splitContainerControlHelp.SplitterPosition = 596;
            this.splitContainerControlHelp.TabIndex = 9;
            // 
            // memoEditHelp
            // 
            this.memoEditHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.memoEditHelp.Location = new System.Drawing.Point(0, 0);
            this.memoEditHelp.MenuManager = this.barManager1;
            this.memoEditHelp.Name = "memoEditHelp";
            this.memoEditHelp.Properties.ReadOnly = true;
            this.memoEditHelp.Size = new System.Drawing.Size(0, 0);
            this.memoEditHelp.TabIndex = 0;
            // 
            // PluginUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.splitContainerControlHelp);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "PluginUserControl";
            this.Size = new System.Drawing.Size(818, 503);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlMigration)).EndInit();
            this.xtraTabControlMigration.ResumeLayout(false);
            this.xtraTabPagePull.ResumeLayout(false);
            this.xtraTabPagePull.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditDbSections.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditPullOverwrite.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditSourceRoot.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditPullStopService.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditDestination.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlHelp)).EndInit();
            this.splitContainerControlHelp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoEditHelp.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItemStart;
        private DevExpress.Utils.ImageCollection imageCollectionStatus;
        private DevExpress.XtraTab.XtraTabControl xtraTabControlMigration;
        private DevExpress.XtraTab.XtraTabPage xtraTabPagePull;
        private DevExpress.XtraTab.XtraTabPage xtraTabPagePush;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl labelControlPullSource;
        private DevExpress.XtraEditors.CheckEdit checkEditPullStopService;
        private DevExpress.XtraEditors.LabelControl labelControlPullTarget;
        private DevExpress.XtraEditors.ButtonEdit buttonEditDestination;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSourceDirs;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.ButtonEdit buttonEditSourceRoot;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControlPhaseText;
        private DevExpress.XtraEditors.LabelControl labelControlPhase;
        private DevExpress.XtraEditors.LabelControl labelControlSize;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControlFileCount;
        private DevExpress.XtraEditors.CheckEdit checkEditPullOverwrite;
        private DevExpress.XtraEditors.SimpleButton simpleButtonShowErrorForm;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItemValidate;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private System.Windows.Forms.ProgressBar progressBarDetail;
        private System.Windows.Forms.ProgressBar progressBarMain;
        private DevExpress.XtraEditors.LabelControl labelControlCurrentFile;
        private DevExpress.XtraEditors.LabelControl labelControlCurrentFileCount;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItemCancel;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit2;
        private DevExpress.XtraEditors.LabelControl labelControlDatabase;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditDbSections;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItemMail;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItemHelp;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItemLog;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControlHelp;
        private DevExpress.XtraEditors.MemoEdit memoEditHelp;
    }
}
