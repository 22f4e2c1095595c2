/*
 * Builds a two-column entry dialog in code. Derived forms add caption/field rows, name their
 * required fields, and implement Uebernehmen to copy the values out. The OK button's enabled state
 * is recomputed on every text change in any added field, and once when the required fields are
 * set. OK therefore stays disabled while any required field is blank. Clicking OK runs
 * Uebernehmen, then sets DialogResult.OK and closes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    /// <summary>
    /// Gemeinsame Maske der eigenen Einträge (AddDatabaseForm, AddServerForm): je Zeile Beschriftung und Feld,
    /// OK erst, wenn die Pflichtfelder gefüllt sind; bei OK übernimmt die abgeleitete Maske die Werte.
    /// </summary>
    public abstract class EintragForm : XtraForm
    {
        private readonly TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
        private readonly SimpleButton simpleButtonOk = new SimpleButton();
        /// <summary>
        /// Empty until SetPflichtfelder is called. With no required fields, All returns true and OK
        /// is enabled.
        /// </summary>
        private TextEdit[] _pflichtfelder = new TextEdit[0];

        protected EintragForm(string text, int captionWidth, Size clientSize)
        {
            Text = text;
            // The first column has a fixed width for captions, and the second takes the remaining
            // width.
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, captionWidth));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

            SimpleButton simpleButtonAbbrechen = new SimpleButton { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            simpleButtonOk.Text = "OK";
            simpleButtonOk.Dock = DockStyle.Right;
            simpleButtonOk.Click += simpleButtonOk_Click;
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 32, Padding = new Padding(8, 4, 8, 4) };
            buttons.Controls.Add(simpleButtonOk);
            buttons.Controls.Add(simpleButtonAbbrechen);

            Controls.Add(table);
            Controls.Add(buttons);
            // Escape closes through the Cancel button's DialogResult without calling Uebernehmen.
            AcceptButton = simpleButtonOk;
            CancelButton = simpleButtonAbbrechen;
            ClientSize = clientSize;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
        }

        protected void AddRow(string caption, TextEdit edit, string value)
        {
            edit.Dock = DockStyle.Fill;
            edit.Text = value ?? "";
            // Every row refreshes the OK state, including optional fields, but the check itself
            // looks only at _pflichtfelder.
            edit.TextChanged += (s, e) => ProofEnableOKButton();
            // The label and then the field fill the two columns, so each call adds exactly one
            // row.
            table.Controls.Add(new LabelControl { Text = caption, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft });
            table.Controls.Add(edit);
        }

        /// <summary>
        /// Diese Felder müssen angegeben sein.
        /// </summary>
        protected void SetPflichtfelder(params TextEdit[] pflichtfelder)
        {
            _pflichtfelder = pflichtfelder;
            ProofEnableOKButton();
        }

        private void ProofEnableOKButton()
        {
            // Text that is only whitespace counts as empty.
            simpleButtonOk.Enabled = _pflichtfelder.All(f => !string.IsNullOrWhiteSpace(f.Text));
        }

        protected abstract void Uebernehmen();

        protected void simpleButtonOk_Click(object sender, EventArgs e)
        {
            // Uebernehmen runs first; if it throws, DialogResult is not set and the form stays
            // open.
            Uebernehmen();
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
