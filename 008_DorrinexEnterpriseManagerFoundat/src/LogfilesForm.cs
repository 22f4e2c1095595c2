using System;
using System.Windows.Forms;
using Dorrinex.EnterpriseManager.Foundation.LogManager;
using DevExpress.XtraEditors;

namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    /// <summary>
    /// Fenster der Protokollverwaltung: die Protokolle eines Plugins oder aller Plugins.
    /// </summary>
    public class LogfilesForm : XtraForm
    {
        public class LogProgressArgs : EventArgs
        {
            public bool StartProgress { get; private set; }

            public LogProgressArgs(bool startProgress)
            {
                StartProgress = startProgress;
            }
        }

        public LogfilesForm(string plugin = "", LogfileContentType contentType = LogfileContentType.None)
        {
            Text = "Protokolle";
            Size = new System.Drawing.Size(900, 600);
            var control = new UserControlLogfiles(LogfilesForm_LogProgressChanged, plugin, contentType);
            control.Dock = DockStyle.Fill;
            Controls.Add(control);
        }

        private void LogfilesForm_LogProgressChanged(object sender, LogProgressArgs e)
        {
            Cursor = e.StartProgress ? Cursors.WaitCursor : Cursors.Default;
        }
    }
}
