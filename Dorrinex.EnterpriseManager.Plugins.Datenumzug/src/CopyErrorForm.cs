/*
 * Lists error messages in a five-column details view, one row per message, with one button that
 * closes the form.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Dorrinex.EnterpriseManager.Plugins.Datenumzug
{
    /// <summary>
    /// Formular, das die Fehlermeldungen der Prüfung bzw. des Kopierens auflistet.
    /// </summary>
    public class CopyErrorForm : DevExpress.XtraEditors.XtraForm
    {
        private ListView listViewErrors;
        private Button buttonClose;

        public CopyErrorForm(IEnumerable<ErrorMessage> errorMessages)
        {
            InitializeComponent();

            foreach (ErrorMessage error in errorMessages)
            {
                // Copy errors show as "Kopieren", every other phase as "Prüfen".
                ListViewItem item = new ListViewItem(error.Phase == ErrorMessage.ErrorPhase.Copy ? "Kopieren" : "Prüfen");
                item.SubItems.Add(error.Type.ToString());
                item.SubItems.Add(error.Name);
                item.SubItems.Add(error.Message);
                item.SubItems.Add(error.CanContinue ? "Ja" : "Nein");
                listViewErrors.Items.Add(item);
            }
        }

        /// <summary>
        /// The close button returns OK and is both Accept and Cancel button, so Enter and Esc close
        /// the form too.
        /// </summary>
        private void InitializeComponent()
        {
            this.listViewErrors = new ListView();
            this.buttonClose = new Button();
            this.SuspendLayout();
            // 
            // listViewErrors
            // 
            this.listViewErrors.Dock = DockStyle.Fill;
            this.listViewErrors.View = View.Details;
            this.listViewErrors.FullRowSelect = true;
            this.listViewErrors.Columns.Add("Phase", 70);
            this.listViewErrors.Columns.Add("Art", 100);
            this.listViewErrors.Columns.Add("Name", 200);
            this.listViewErrors.Columns.Add("Meldung", 320);
            this.listViewErrors.Columns.Add("Fortsetzbar", 80);
            // 
            // buttonClose
            // 
            this.buttonClose.Dock = DockStyle.Bottom;
            this.buttonClose.Text = "Schließen";
            this.buttonClose.DialogResult = DialogResult.OK;
            // 
            // CopyErrorForm
            // 
            this.ClientSize = new System.Drawing.Size(800, 400);
            this.Controls.Add(this.listViewErrors);
            this.Controls.Add(this.buttonClose);
            this.AcceptButton = this.buttonClose;
            this.CancelButton = this.buttonClose;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Fehlermeldungen";
            this.ResumeLayout(false);
        }
    }
}
