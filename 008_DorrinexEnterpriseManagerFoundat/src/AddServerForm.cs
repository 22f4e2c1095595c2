using System;
using System.Windows.Forms;
using Dorrinex.EnterpriseManager.Foundation.Plugin;
using DevExpress.XtraEditors;

namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    /// <summary>
    /// Eigenen Servereintrag anlegen oder (bei übergebenem Eintrag) an Ort und Stelle bearbeiten.
    /// </summary>
    public class AddServerForm : XtraForm
    {
        private readonly TextBox _name, _address, _customName;

        public ServerInfo Server { get; private set; }

        public AddServerForm(ref ServerInfo server)
        {
            Text = server == null ? "Server hinzufügen" : "Server bearbeiten";
            Server = server ?? new ServerInfo { IsCustom = true };
            ClientSize = new System.Drawing.Size(420, 130);
            _name = AddField("Name", Server.Name, 0);
            _address = AddField("Adresse", Server.Address, 1);
            _customName = AddField("Anzeigename", Server.CustomName, 2);
            var ok = new Button { Text = "OK", Location = new System.Drawing.Point(250, 95) };
            ok.Click += Ok_Click;
            var cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(335, 95) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private TextBox AddField(string caption, string value, int row)
        {
            Controls.Add(new Label { Text = caption, Location = new System.Drawing.Point(10, 13 + 28 * row), AutoSize = true });
            var field = new TextBox { Text = value ?? "", Location = new System.Drawing.Point(110, 10 + 28 * row), Width = 300 };
            Controls.Add(field);
            return field;
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(_name.Text) || string.IsNullOrWhiteSpace(_address.Text))
            {
                MessageBox.Show(this, "Bitte Name und Adresse angeben.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Server.Name = _name.Text.Trim();
            Server.Address = _address.Text.Trim();
            Server.CustomName = _customName.Text.Trim();
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
