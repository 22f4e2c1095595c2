namespace Dorrinex.EnterpriseManager.Host
{
    partial class DorrinexInstallationPfad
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DorrinexInstallationPfad));
            this.folderBrowserDialogDorrinexInstallation = new System.Windows.Forms.FolderBrowserDialog();
            this.buttonEditDorrinexPfad = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControlPfadeinstellung = new DevExpress.XtraEditors.LabelControl();
            this.simpleButtonOK = new DevExpress.XtraEditors.SimpleButton();
            this.buttonEditLogfilePfad = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControlLogPfad = new DevExpress.XtraEditors.LabelControl();
            this.textEditBezeichnung = new DevExpress.XtraEditors.TextEdit();
            this.labelControlBezeichnung = new DevExpress.XtraEditors.LabelControl();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditDorrinexPfad.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditLogfilePfad.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditBezeichnung.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonEditDorrinexPfad
            // 
            this.buttonEditDorrinexPfad.Location = new System.Drawing.Point(179, 35);
            this.buttonEditDorrinexPfad.Name = "buttonEditDorrinexPfad";
            this.buttonEditDorrinexPfad.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditDorrinexPfad.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEditDorrinexPfad_Properties_ButtonClick);
            this.buttonEditDorrinexPfad.Size = new System.Drawing.Size(259, 20);
            this.buttonEditDorrinexPfad.TabIndex = 3;
            this.buttonEditDorrinexPfad.EditValueChanged += new System.EventHandler(this.buttonEditDorrinexPfad_EditValueChanged);
            // 
            // labelControlPfadeinstellung
            // 
            this.labelControlPfadeinstellung.Location = new System.Drawing.Point(12, 38);
            this.labelControlPfadeinstellung.Name = "labelControlPfadeinstellung";
            this.labelControlPfadeinstellung.Size = new System.Drawing.Size(151, 13);
            this.labelControlPfadeinstellung.TabIndex = 2;
            this.labelControlPfadeinstellung.Text = "Pfad der DORRINEX-Installation:";
            // 
            // simpleButtonOK
            // 
            this.simpleButtonOK.Enabled = false;
            this.simpleButtonOK.Location = new System.Drawing.Point(272, 87);
            this.simpleButtonOK.Name = "simpleButtonOK";
            this.simpleButtonOK.Size = new System.Drawing.Size(80, 22);
            this.simpleButtonOK.TabIndex = 6;
            this.simpleButtonOK.Text = "OK";
            this.simpleButtonOK.Click += new System.EventHandler(this.simpleButtonOK_Click);
            // 
            // buttonEditLogfilePfad
            // 
            this.buttonEditLogfilePfad.Location = new System.Drawing.Point(179, 61);
            this.buttonEditLogfilePfad.Name = "buttonEditLogfilePfad";
            this.buttonEditLogfilePfad.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditLogfilePfad.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEditLogFile_Properties_ButtonClick);
            this.buttonEditLogfilePfad.Size = new System.Drawing.Size(259, 20);
            this.buttonEditLogfilePfad.TabIndex = 5;
            this.buttonEditLogfilePfad.EditValueChanged += new System.EventHandler(this.buttonEditLogfilePfad_EditValueChanged);
            // 
            // labelControlLogPfad
            // 
            this.labelControlLogPfad.Location = new System.Drawing.Point(12, 64);
            this.labelControlLogPfad.Name = "labelControlLogPfad";
            this.labelControlLogPfad.Size = new System.Drawing.Size(161, 13);
            this.labelControlLogPfad.TabIndex = 4;
            this.labelControlLogPfad.Text = "Speicherpfad zu EMT-Protokollen:";
            // 
            // textEditBezeichnung
            // 
            this.textEditBezeichnung.Location = new System.Drawing.Point(179, 9);
            this.textEditBezeichnung.Name = "textEditBezeichnung";
            this.textEditBezeichnung.Size = new System.Drawing.Size(259, 20);
            this.textEditBezeichnung.TabIndex = 1;
            this.textEditBezeichnung.EditValueChanged += new System.EventHandler(this.textEditBezeichnung_EditValueChanged);
            // 
            // labelControlBezeichnung
            // 
            this.labelControlBezeichnung.Location = new System.Drawing.Point(12, 12);
            this.labelControlBezeichnung.Name = "labelControlBezeichnung";
            this.labelControlBezeichnung.Size = new System.Drawing.Size(64, 13);
            this.labelControlBezeichnung.TabIndex = 0;
            this.labelControlBezeichnung.Text = "Bezeichnung:";
            // 
            // simpleButton1
            // 
            this.simpleButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButton1.Enabled = false;
            this.simpleButton1.Location = new System.Drawing.Point(358, 87);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(80, 22);
            this.simpleButton1.TabIndex = 7;
            this.simpleButton1.Text = "Abbrechen";
            // 
            // DorrinexInstallationPfad
            // 
            this.AcceptButton = this.simpleButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(450, 121);
            this.Controls.Add(this.simpleButton1);
            this.Controls.Add(this.labelControlLogPfad);
            this.Controls.Add(this.buttonEditLogfilePfad);
            this.Controls.Add(this.buttonEditDorrinexPfad);
            this.Controls.Add(this.labelControlPfadeinstellung);
            this.Controls.Add(this.textEditBezeichnung);
            this.Controls.Add(this.labelControlBezeichnung);
            this.Controls.Add(this.simpleButtonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DorrinexInstallationPfad";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Neue DORRINEX-Installation hinzufügen";
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditDorrinexPfad.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditLogfilePfad.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditBezeichnung.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialogDorrinexInstallation;
        private DevExpress.XtraEditors.ButtonEdit buttonEditDorrinexPfad;
        private DevExpress.XtraEditors.LabelControl labelControlPfadeinstellung;
        private DevExpress.XtraEditors.SimpleButton simpleButtonOK;
        private DevExpress.XtraEditors.ButtonEdit buttonEditLogfilePfad;
        private DevExpress.XtraEditors.LabelControl labelControlLogPfad;
        private DevExpress.XtraEditors.TextEdit textEditBezeichnung;
        private DevExpress.XtraEditors.LabelControl labelControlBezeichnung;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
    }
}
