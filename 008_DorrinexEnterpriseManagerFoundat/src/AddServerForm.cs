using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Dorrinex.EnterpriseManager.Foundation.Plugin;

namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    /// <summary>
    /// Eigener Servereintrag: ohne Eintrag wird ein neuer angelegt, sonst wird der übergebene
    /// bei OK an Ort und Stelle geändert. Server liefert den Eintrag.
    /// </summary>
    public class AddServerForm : XtraForm
    {
        private readonly TextEdit textEditCustomName = new TextEdit();
        private readonly TextEdit textEditName = new TextEdit();
        private readonly TextEdit textEditAddress = new TextEdit();
        private readonly SimpleButton simpleButtonOk = new SimpleButton();

        public ServerInfo Server { get; private set; }

        public AddServerForm(ref ServerInfo server)
        {
            if (server == null)
            {
                server = new ServerInfo { IsCustom = true };
                Text = "Server hinzufügen";
            }
            else
            {
                Text = "Server bearbeiten";
            }
            Server = server;

            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddRow(table, "Bezeichnung", textEditCustomName, server.CustomName);
            AddRow(table, "Interne Bezeichnung", textEditName, server.Name);
            AddRow(table, "Adresse", textEditAddress, server.Address);

            SimpleButton simpleButtonAbbrechen = new SimpleButton { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            simpleButtonOk.Text = "OK";
            simpleButtonOk.Dock = DockStyle.Right;
            simpleButtonOk.Click += simpleButtonOk_Click;
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 32, Padding = new Padding(8, 4, 8, 4) };
            buttons.Controls.Add(simpleButtonOk);
            buttons.Controls.Add(simpleButtonAbbrechen);

            Controls.Add(table);
            Controls.Add(buttons);
            AcceptButton = simpleButtonOk;
            CancelButton = simpleButtonAbbrechen;
            ClientSize = new Size(420, 140);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ProofEnableOKButton();
        }

        private void AddRow(TableLayoutPanel table, string caption, TextEdit edit, string value)
        {
            edit.Dock = DockStyle.Fill;
            edit.Text = value ?? "";
            edit.TextChanged += (s, e) => ProofEnableOKButton();
            table.Controls.Add(new LabelControl { Text = caption, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft });
            table.Controls.Add(edit);
        }

        /// <summary>
        /// Interne Bezeichnung und Adresse müssen angegeben sein.
        /// </summary>
        private void ProofEnableOKButton()
        {
            simpleButtonOk.Enabled = !string.IsNullOrWhiteSpace(textEditName.Text) && !string.IsNullOrWhiteSpace(textEditAddress.Text);
        }

        private void simpleButtonOk_Click(object sender, EventArgs e)
        {
            Server.CustomName = textEditCustomName.Text;
            Server.Name = textEditName.Text;
            Server.Address = textEditAddress.Text;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
