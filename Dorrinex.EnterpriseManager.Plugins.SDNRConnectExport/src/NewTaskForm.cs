/*
 * Modal dialog that offers the name attributes of the task elements under the given document's
 * root in a combo box that cannot be typed into. After the dialog closes, it hands back the chosen
 * name.
 */
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Dorrinex.EnterpriseManager.Plugins.SDNRConnectExport
{
    /// <summary>
    /// Bietet die Tasks der Datei ExportTasks.xml (task/@name) zur Auswahl an; TaskName liefert
    /// nach OK den gewählten Task.
    /// </summary>
    public class NewTaskForm : XtraForm
    {
        private LabelControl labelControlTask;
        private ComboBoxEdit comboBoxEditTask;
        private SimpleButton simpleButtonOk;
        private SimpleButton simpleButtonCancel;

        /// <summary>
        /// Der gewählte Task
        /// </summary>
        public string TaskName
        {
            // Null when the list is empty, because nothing is then selected. Cancel does not clear
            // the selection, so only DialogResult tells OK from Cancel.
            get { return comboBoxEditTask.SelectedItem as string; }
        }

        /// <param name="settingsDoc">Die importierbaren SDN-Tasks, darf null sein.</param>
        public NewTaskForm(XDocument settingsDoc)
        {
            InitializeComponent();
            if (settingsDoc != null && settingsDoc.Root != null)
            {
                // Only task elements directly under the root with a non-blank name are offered.
                // Duplicates are kept, e.g. two tasks named A give two entries.
                comboBoxEditTask.Properties.Items.AddRange(settingsDoc.Root.Elements("task")
                    .Where(task => task.Attribute("name") != null && !string.IsNullOrWhiteSpace(task.Attribute("name").Value))
                    .Select(task => (object)task.Attribute("name").Value).ToArray());
            }
            // Preselects the first entry, so pressing OK without choosing still yields a name.
            if (comboBoxEditTask.Properties.Items.Count > 0)
                comboBoxEditTask.SelectedIndex = 0;
        }

        private void InitializeComponent()
        {
            labelControlTask = new LabelControl();
            comboBoxEditTask = new ComboBoxEdit();
            simpleButtonOk = new SimpleButton();
            simpleButtonCancel = new SimpleButton();
            SuspendLayout();
            // 
            // labelControlTask
            // 
            labelControlTask.Location = new System.Drawing.Point(12, 15);
            labelControlTask.Name = "labelControlTask";
            labelControlTask.Text = "Task:";
            // 
            // comboBoxEditTask
            // 
            comboBoxEditTask.Location = new System.Drawing.Point(57, 12);
            comboBoxEditTask.Name = "comboBoxEditTask";
            comboBoxEditTask.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            comboBoxEditTask.Size = new System.Drawing.Size(215, 20);
            comboBoxEditTask.TabIndex = 0;
            // 
            // simpleButtonOk
            // 
            simpleButtonOk.DialogResult = DialogResult.OK;
            simpleButtonOk.Location = new System.Drawing.Point(116, 45);
            simpleButtonOk.Name = "simpleButtonOk";
            simpleButtonOk.Size = new System.Drawing.Size(75, 23);
            simpleButtonOk.TabIndex = 1;
            simpleButtonOk.Text = "OK";
            // 
            // simpleButtonCancel
            // 
            simpleButtonCancel.DialogResult = DialogResult.Cancel;
            simpleButtonCancel.Location = new System.Drawing.Point(197, 45);
            simpleButtonCancel.Name = "simpleButtonCancel";
            simpleButtonCancel.Size = new System.Drawing.Size(75, 23);
            simpleButtonCancel.TabIndex = 2;
            simpleButtonCancel.Text = "Abbrechen";
            // 
            // NewTaskForm
            // 
            AcceptButton = simpleButtonOk;
            CancelButton = simpleButtonCancel;
            ClientSize = new System.Drawing.Size(284, 80);
            Controls.Add(labelControlTask);
            Controls.Add(comboBoxEditTask);
            Controls.Add(simpleButtonOk);
            Controls.Add(simpleButtonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "NewTaskForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Neuer Taskeintrag";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
