#region

using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

#endregion

namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    /// <summary>
    /// Dialog for a time range. Start and End are set only when OK is pressed.
    /// </summary>
    public class TimeSelectionForm : XtraForm
    {
        private System.ComponentModel.IContainer components;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private DateEdit dateEditStart;
        private DateEdit dateEditEnd;
        private TimeEdit timeEditStart;
        private TimeEdit timeEditEnd;
        private SimpleButton simpleButtonCancel;
        private SimpleButton simpleButtonOk;

        public DateTime Start { get; set; }
        public DateTime End { get; set; }

        public TimeSelectionForm(DateTime start, DateTime end)
        {
            InitializeComponent();
            dateEditStart.DateTime = start;
            timeEditStart.Time = start;
            dateEditEnd.DateTime = end;
            timeEditEnd.Time = end;
        }

        private void simpleButtonOk_Click(object sender, EventArgs e)
        {
            // The date comes from the date editor and the time of day from the time editor. For
            // example, date 29.03. with time 13:10 gives 29.03. 13:10.
            Start = dateEditStart.DateTime.Date + timeEditStart.Time.TimeOfDay;
            End = dateEditEnd.DateTime.Date + timeEditEnd.Time.TimeOfDay;

            // The comparison is strict, so an equal start and end is rejected.
            if (DateTime.Compare(Start, End) < 0)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                // DialogResult stays unset, so the form remains open for correction.
                MessageBox.Show(this, "Das Startdatum darf nicht zeitlich nach dem Enddatum liegen.",
                    "Falsche Eingabe", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            labelControl2 = new DevExpress.XtraEditors.LabelControl();
            dateEditStart = new DevExpress.XtraEditors.DateEdit();
            dateEditEnd = new DevExpress.XtraEditors.DateEdit();
            timeEditStart = new DevExpress.XtraEditors.TimeEdit();
            timeEditEnd = new DevExpress.XtraEditors.TimeEdit();
            simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            simpleButtonOk = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(dateEditStart.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dateEditStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dateEditEnd.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dateEditEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(timeEditStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(timeEditEnd.Properties)).BeginInit();
            SuspendLayout();
            // 
            // labelControl1
            // 
            labelControl1.Location = new System.Drawing.Point(12, 17);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(22, 13);
            labelControl1.TabIndex = 0;
            labelControl1.Text = "Von:";
            // 
            // labelControl2
            // 
            labelControl2.Location = new System.Drawing.Point(15, 43);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new System.Drawing.Size(17, 13);
            labelControl2.TabIndex = 1;
            labelControl2.Text = "Bis:";
            // 
            // dateEditStart
            // 
            dateEditStart.EditValue = new System.DateTime(2012, 3, 29, 11, 46, 3, 0);
            dateEditStart.Location = new System.Drawing.Point(57, 14);
            dateEditStart.Name = "dateEditStart";
            dateEditStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dateEditStart.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            dateEditStart.Size = new System.Drawing.Size(75, 20);
            dateEditStart.TabIndex = 2;
            // 
            // dateEditEnd
            // 
            dateEditEnd.EditValue = new System.DateTime(2012, 3, 29, 13, 10, 54, 0);
            dateEditEnd.Location = new System.Drawing.Point(57, 40);
            dateEditEnd.Name = "dateEditEnd";
            dateEditEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dateEditEnd.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            dateEditEnd.Size = new System.Drawing.Size(75, 20);
            dateEditEnd.TabIndex = 3;
            // 
            // timeEditStart
            // 
            timeEditStart.EditValue = new System.DateTime(2012, 3, 29, 0, 0, 0, 0);
            timeEditStart.Location = new System.Drawing.Point(138, 14);
            timeEditStart.Name = "timeEditStart";
            timeEditStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            timeEditStart.Properties.Mask.EditMask = "HH:mm";
            timeEditStart.Size = new System.Drawing.Size(75, 20);
            timeEditStart.TabIndex = 6;
            // 
            // timeEditEnd
            // 
            timeEditEnd.EditValue = new System.DateTime(2012, 3, 29, 0, 0, 0, 0);
            timeEditEnd.Location = new System.Drawing.Point(138, 40);
            timeEditEnd.Name = "timeEditEnd";
            timeEditEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            timeEditEnd.Properties.Mask.EditMask = "HH:mm";
            timeEditEnd.Size = new System.Drawing.Size(75, 20);
            timeEditEnd.TabIndex = 7;
            // 
            // simpleButtonCancel
            // 
            simpleButtonCancel.DialogResult = DialogResult.Cancel;
            simpleButtonCancel.Location = new System.Drawing.Point(138, 71);
            simpleButtonCancel.Name = "simpleButtonCancel";
            simpleButtonCancel.Size = new System.Drawing.Size(75, 23);
            simpleButtonCancel.TabIndex = 8;
            simpleButtonCancel.Text = "Abbrechen";
            // 
            // simpleButtonOk
            // 
            simpleButtonOk.Location = new System.Drawing.Point(57, 71);
            simpleButtonOk.Name = "simpleButtonOk";
            simpleButtonOk.Size = new System.Drawing.Size(75, 23);
            simpleButtonOk.TabIndex = 9;
            simpleButtonOk.Text = "OK";
            simpleButtonOk.Click += new System.EventHandler(simpleButtonOk_Click);
            // 
            // TimeSelectionForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = simpleButtonCancel;
            ClientSize = new System.Drawing.Size(225, 106);
            Controls.Add(simpleButtonOk);
            Controls.Add(simpleButtonCancel);
            Controls.Add(timeEditEnd);
            Controls.Add(timeEditStart);
            Controls.Add(dateEditEnd);
            Controls.Add(dateEditStart);
            Controls.Add(labelControl2);
            Controls.Add(labelControl1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TimeSelectionForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Zeitraum bestimmten";
            ((System.ComponentModel.ISupportInitialize)(dateEditStart.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dateEditStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dateEditEnd.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dateEditEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(timeEditStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(timeEditEnd.Properties)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
