using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Dorrinex.EnterpriseManager.Foundation.Plugin;

namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    /// <summary>
    /// Eigener Datenbankeintrag: ohne Eintrag wird ein neuer angelegt, sonst wird der übergebene
    /// bei OK an Ort und Stelle geändert. Database liefert den Eintrag.
    /// </summary>
    public class AddDatabaseForm : XtraForm
    {
        private readonly TextEdit textEditCustomName = new TextEdit();
        private readonly TextEdit textEditName = new TextEdit();
        private readonly TextEdit textEditServerName = new TextEdit();
        private readonly TextEdit textEditServerPfad = new TextEdit();
        private readonly TextEdit textEditAccessPfad = new TextEdit();
        private readonly TextEdit textEditDatenPfad = new TextEdit();
        private readonly SimpleButton simpleButtonOk = new SimpleButton();

        public DatenbankInfo Database { get; private set; }

        public AddDatabaseForm(ref DatenbankInfo database)
        {
            if (database == null)
            {
                database = new DatenbankInfo { IsCustom = true };
                Text = "Datenbank hinzufügen";
            }
            else
            {
                Text = "Datenbank bearbeiten";
            }
            Database = database;

            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddRow(table, "Name", textEditCustomName, database.CustomName);
            AddRow(table, "Interner Name", textEditName, database.Name);
            AddRow(table, "Servername", textEditServerName, database.ServerName);
            AddRow(table, "Serverpfad", textEditServerPfad, database.ServerPfad);
            AddRow(table, "Accesspfad", textEditAccessPfad, database.AccessPfad);
            AddRow(table, "Datenpfad", textEditDatenPfad, database.DatenPfad);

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
            ClientSize = new Size(460, 230);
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
        /// Interner Name und Datenpfad müssen angegeben sein.
        /// </summary>
        private void ProofEnableOKButton()
        {
            simpleButtonOk.Enabled = !string.IsNullOrWhiteSpace(textEditName.Text) && !string.IsNullOrWhiteSpace(textEditDatenPfad.Text);
        }

        private void simpleButtonOk_Click(object sender, EventArgs e)
        {
            Database.CustomName = textEditCustomName.Text;
            Database.Name = textEditName.Text;
            Database.ServerName = textEditServerName.Text;
            Database.ServerPfad = textEditServerPfad.Text;
            Database.AccessPfad = textEditAccessPfad.Text;
            Database.DatenPfad = textEditDatenPfad.Text;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
