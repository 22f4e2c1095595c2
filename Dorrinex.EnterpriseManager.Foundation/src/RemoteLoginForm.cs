/*
 * A modal credential dialog for one network path. The constructor derives a default domain from
 * the path and shows the path and domain. The OK button and Enter in the password field both run
 * ValidateAndClose, which copies the edited fields into the public properties. When checking is
 * on, it then connects to the path with those credentials and tests that the directory exists
 * before closing with OK. After the dialog returns OK, callers read UserName, Password, Domain
 * and, when checked, UncAccess.
 */
#region

using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

#endregion

namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    /// <summary>
    /// Dialog that collects credentials for a network path and, if DoAccessCheck is set, proves
    /// access before it closes with OK.
    /// </summary>
    public class RemoteLoginForm : XtraForm
    {
        private System.ComponentModel.IContainer components;
        private SimpleButton simpleButtonCancel;
        private SimpleButton simpleButtonOk;
        private TextEdit textEditUserName;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private TextEdit textEditPassword;
        private LabelControl labelControl3;
        private TextEdit textEditDomain;
        private LabelControl labelControl4;
        private LabelControl labelControlPath;

        /// <summary>
        /// Read only when OK is pressed, so a value set after construction but before the dialog is
        /// shown still takes effect.
        /// </summary>
        public bool DoAccessCheck { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Domain { get; set; }

        /// <summary>
        /// Shown in labelControlPath and used unchanged as the target of both the connection and
        /// Directory.Exists; editing the domain box never alters it.
        /// </summary>
        public string UncRessource { get; set; }

        /// <summary>
        /// Set only when the access check connects and the directory exists. It is null after a
        /// failed check and never set when the check is off.
        /// </summary>
        public ConnectUNCWithCredentials.UNCAccessWithCredentials UncAccess { get; set; }

        public RemoteLoginForm(string pathOrIp, bool doCheck = true)
        {
            InitializeComponent();

            DoAccessCheck = doCheck;
            UncRessource = pathOrIp;

            // Input that begins with a slash or backslash is parsed as a UNC path, so
            // "\\server\share" gives the domain "server". Any other input, such as a bare IP, is
            // used whole as the domain. pathOrIp must not be null.
            if (pathOrIp.IndexOfAny(new[] {'/', '\\'}) == 0)
            {
                var uri = new Uri(pathOrIp);
                Domain = uri.Host ?? "";
            }
            else
            {
                Domain = pathOrIp;
            }

            labelControlPath.Text = UncRessource;
            // The box is only prefilled. ValidateAndClose reads the box, not the derived Domain,
            // so a user edit overrides the value parsed here.
            textEditDomain.Text = Domain;
        }

        private void simpleButtonOk_Click(object sender, EventArgs e)
        {
            ValidateAndClose();
        }

        /// <summary>
        /// Fields are checked in order, user name then password, stopping at the first empty one;
        /// the form stays open. The domain may be empty.
        /// </summary>
        private void ValidateAndClose()
        {
            // User name is rejected when empty or whitespace only, while the password is rejected
            // only when empty. A password of spaces passes and is stored untrimmed on the later
            // assignment.
            if (string.IsNullOrWhiteSpace(textEditUserName.Text))
            {
                textEditUserName.ErrorText = "Bitte eingeben.";
                return;
            }

            if (string.IsNullOrEmpty(textEditPassword.Text))
            {
                textEditPassword.ErrorText = "Bitte eingeben.";
                return;
            }

            UserName = textEditUserName.Text.Trim();
            Password = textEditPassword.Text;
            Domain = textEditDomain.Text.Trim();

            if (DoAccessCheck)
            {
                var uncAccessWithCredentials = new ConnectUNCWithCredentials.UNCAccessWithCredentials();

                // The connect call and the directory test run on the UI thread. The wait cursor
                // marks that pause and is reset after both the success and the failure outcomes of
                // the check.
                Cursor.Current = Cursors.WaitCursor;

                // Connect first: the share is only visible after the connection exists, so
                // checking the directory beforehand would fail.
                if (uncAccessWithCredentials.NetUseWithCredentials(UncRessource, UserName, Domain, Password))
                {
                    if (System.IO.Directory.Exists(UncRessource))
                    {
                        // The live connection is handed to the caller only on full success.
                        UncAccess = uncAccessWithCredentials;
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                    else
                    {
                        MessageBox.Show(
                            "Der Pfad existiert nicht oder ist nicht erreichbar." + Environment.NewLine +
                            "Bitte überprüfen Sie Ihre Eingabe.",
                            "Pfad nicht gefunden!",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
                        // No DialogResult is set, so the dialog stays open for another attempt;
                        // the connection of this attempt is closed.
                        uncAccessWithCredentials.Dispose();
                        UncAccess = null;
                    }
                }
                else
                {
                    // LastErrorMsg comes from this attempt's failed NetUseWithCredentials call, so
                    // the message reflects the latest credentials entered.
                    MessageBox.Show(
                        "Fehler beim Einloggen: " + uncAccessWithCredentials.LastErrorMsg,
                        "Loginfehler",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    UncAccess = null;
                }

                Cursor.Current = Cursors.Default;
            }
            else
            {
                // Without the check, OK returns the entered values unverified.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void textEditPassword_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the password field submits, the same as OK.
            if (e.KeyData == Keys.Enter)
            {
                ValidateAndClose();
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only designer components are released here; UncAccess is not disposed by the form,
            // so a connection handed out on OK stays open after the dialog is gone.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            simpleButtonOk = new DevExpress.XtraEditors.SimpleButton();
            textEditUserName = new DevExpress.XtraEditors.TextEdit();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            labelControl2 = new DevExpress.XtraEditors.LabelControl();
            textEditPassword = new DevExpress.XtraEditors.TextEdit();
            labelControl3 = new DevExpress.XtraEditors.LabelControl();
            textEditDomain = new DevExpress.XtraEditors.TextEdit();
            labelControl4 = new DevExpress.XtraEditors.LabelControl();
            labelControlPath = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(textEditUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(textEditPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(textEditDomain.Properties)).BeginInit();
            SuspendLayout();
            // 
            // simpleButtonCancel
            // 
            simpleButtonCancel.DialogResult = DialogResult.Cancel;
            simpleButtonCancel.Location = new System.Drawing.Point(261, 148);
            simpleButtonCancel.Name = "simpleButtonCancel";
            simpleButtonCancel.Size = new System.Drawing.Size(75, 23);
            simpleButtonCancel.TabIndex = 4;
            simpleButtonCancel.Text = "Abbrechen";
            // 
            // simpleButtonOk
            // 
            simpleButtonOk.Location = new System.Drawing.Point(180, 148);
            simpleButtonOk.Name = "simpleButtonOk";
            simpleButtonOk.Size = new System.Drawing.Size(75, 23);
            simpleButtonOk.TabIndex = 3;
            simpleButtonOk.Text = "OK";
            simpleButtonOk.Click += new System.EventHandler(simpleButtonOk_Click);
            // 
            // textEditUserName
            // 
            textEditUserName.Location = new System.Drawing.Point(91, 59);
            textEditUserName.Name = "textEditUserName";
            textEditUserName.Size = new System.Drawing.Size(245, 20);
            textEditUserName.TabIndex = 0;
            // 
            // labelControl1
            // 
            labelControl1.Location = new System.Drawing.Point(12, 62);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(73, 13);
            labelControl1.TabIndex = 3;
            labelControl1.Text = "Benutzername:";
            // 
            // labelControl2
            // 
            labelControl2.Location = new System.Drawing.Point(12, 88);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new System.Drawing.Size(50, 13);
            labelControl2.TabIndex = 5;
            labelControl2.Text = "Kennwort:";
            // 
            // textEditPassword
            // 
            textEditPassword.Location = new System.Drawing.Point(91, 85);
            textEditPassword.Name = "textEditPassword";
            textEditPassword.Properties.UseSystemPasswordChar = true;
            textEditPassword.Size = new System.Drawing.Size(245, 20);
            textEditPassword.TabIndex = 1;
            textEditPassword.KeyUp += new KeyEventHandler(textEditPassword_KeyUp);
            // 
            // labelControl3
            // 
            labelControl3.Location = new System.Drawing.Point(12, 114);
            labelControl3.Name = "labelControl3";
            labelControl3.Size = new System.Drawing.Size(70, 26);
            labelControl3.TabIndex = 7;
            labelControl3.Text = "Domäne/" + "\r\n" + "Rechnername:";
            // 
            // textEditDomain
            // 
            textEditDomain.Location = new System.Drawing.Point(91, 111);
            textEditDomain.Name = "textEditDomain";
            textEditDomain.Size = new System.Drawing.Size(245, 20);
            textEditDomain.TabIndex = 2;
            // 
            // labelControl4
            // 
            labelControl4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            labelControl4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl4.Location = new System.Drawing.Point(12, 12);
            labelControl4.Name = "labelControl4";
            labelControl4.Size = new System.Drawing.Size(324, 16);
            labelControl4.TabIndex = 8;
            labelControl4.Text = "Geben Sie das Kennwort ein um eine Verbindung her zu stellen mit:";
            // 
            // labelControlPath
            // 
            labelControlPath.Location = new System.Drawing.Point(12, 34);
            labelControlPath.Name = "labelControlPath";
            labelControlPath.Size = new System.Drawing.Size(22, 13);
            labelControlPath.TabIndex = 9;
            labelControlPath.Text = "Pfad";
            // 
            // RemoteLoginForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(348, 183);
            Controls.Add(labelControlPath);
            Controls.Add(labelControl4);
            Controls.Add(labelControl3);
            Controls.Add(textEditDomain);
            Controls.Add(labelControl2);
            Controls.Add(textEditPassword);
            Controls.Add(labelControl1);
            Controls.Add(textEditUserName);
            Controls.Add(simpleButtonOk);
            Controls.Add(simpleButtonCancel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "RemoteLoginForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Netzwerkkennwort eingeben";
            ((System.ComponentModel.ISupportInitialize)(textEditUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(textEditPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(textEditDomain.Properties)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
