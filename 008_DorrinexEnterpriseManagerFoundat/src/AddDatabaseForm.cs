using System;
using System.Windows.Forms;
using Dorrinex.EnterpriseManager.Foundation.Plugin;
using DevExpress.XtraEditors;

namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    /// <summary>
    /// Eigenen Datenbankeintrag anlegen oder (bei übergebenem Eintrag) an Ort und Stelle bearbeiten.
    /// </summary>
    public class AddDatabaseForm : XtraForm
    {
        private readonly string[] _captions = { "Name", "Anzeigename", "Server", "Serverpfad", "Zugriffspfad", "Datenpfad" };
        private readonly TextBox[] _fields = new TextBox[6];

        public DatenbankInfo Database { get; private set; }

        public AddDatabaseForm(ref DatenbankInfo database)
        {
            Text = database == null ? "Datenbank hinzufügen" : "Datenbank bearbeiten";
            Database = database ?? new DatenbankInfo { IsCustom = true };
            string[] values = { Database.Name, Database.CustomName, Database.ServerName, Database.ServerPfad, Database.AccessPfad, Database.DatenPfad };
            ClientSize = new System.Drawing.Size(420, 40 + 28 * _fields.Length);
            for (int i = 0; i < _fields.Length; i++)
            {
                Controls.Add(new Label { Text = _captions[i], Location = new System.Drawing.Point(10, 13 + 28 * i), AutoSize = true });
                _fields[i] = new TextBox { Text = values[i] ?? "", Location = new System.Drawing.Point(110, 10 + 28 * i), Width = 300 };
                Controls.Add(_fields[i]);
            }
            var ok = new Button { Text = "OK", Location = new System.Drawing.Point(250, 10 + 28 * _fields.Length) };
            ok.Click += Ok_Click;
            var cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(335, 10 + 28 * _fields.Length) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(_fields[0].Text) || string.IsNullOrWhiteSpace(_fields[5].Text))
            {
                MessageBox.Show(this, "Bitte Name und Datenpfad angeben.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Database.Name = _fields[0].Text.Trim();
            Database.CustomName = _fields[1].Text.Trim();
            Database.ServerName = _fields[2].Text.Trim();
            Database.ServerPfad = _fields[3].Text.Trim();
            Database.AccessPfad = _fields[4].Text.Trim();
            Database.DatenPfad = _fields[5].Text.Trim();
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
