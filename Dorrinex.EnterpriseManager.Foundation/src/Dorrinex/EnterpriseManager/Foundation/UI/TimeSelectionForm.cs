using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    /// <summary>
    /// Ein TimeSelectForm bietet dem Benutzer Eingabefelder an, in welche er ein Startdatum/-zeit und Enddatum/-zeit angeben kann.
    /// TimeSelectForm ist somit nützlich wenn man eine genaue Zeitspanne bestimmen will.
    /// </summary>
    public partial class TimeSelectionForm : XtraForm
    {
        /// <summary>
        /// Der Start des Zeitraumes
        /// </summary>
        public DateTime Start { get; set; }

        /// <summary>
        /// Das Ende des Zeitraumes
        /// </summary>
        public DateTime End { get; set; }

        /// <summary>
        /// Initialisiert das TimeSelectForm, sobald ein Zeitraum bereits angegeben ist, wird dieser auf dem Formen bereits angezeigt.
        /// Angabe des Startdatum/-zeit und das Enddatum/-zeit.
        /// </summary>
        /// <param name="start">Startdatum/-zeit</param>
        /// <param name="end">Enddatum/-zeit</param>
        public TimeSelectionForm(DateTime start, DateTime end)
        {
            // Each date and time editor pair gets the same value; OK recombines date and time from
            // the two editors.
            InitializeComponent();
            dateEditStart.DateTime = start;
            timeEditStart.Time = start;
            dateEditEnd.DateTime = end;
            timeEditEnd.Time = end;
        }

        /// <summary>
        /// Speichert den Zeitraum und schließt dann das Form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simpleButtonOk_Click(object sender, EventArgs e)
        {
            // The date comes from the date editor and the time of day from the time editor. For
            // example, a date editor showing 29.03. and a time editor showing 14:30 give 29.03.
            // 14:30.
            Start = this.dateEditStart.DateTime.Date + this.timeEditStart.Time.TimeOfDay;
            End = this.dateEditEnd.DateTime.Date + this.timeEditEnd.Time.TimeOfDay;

            // Strictly earlier only: equal start and end are rejected too. On rejection
            // DialogResult stays unset, so the dialog remains open.
            if (DateTime.Compare(Start, End) < 0)
            {
                this.DialogResult = DialogResult.OK;
            }
            else MessageBox.Show(this, "Das Startdatum darf nicht zeitlich nach dem Enddatum liegen.", "Falsche Eingabe", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
