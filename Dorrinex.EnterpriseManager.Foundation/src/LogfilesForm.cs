/*
 * Hosts a UserControlLogfiles in a window and shows a marquee bar beneath it while the control
 * reports that a load is running. The control receives the form's handler in its constructor and
 * raises LogProgressArgs through it; the form only toggles the bar. When both a plugin name and a
 * content type are given, the control's first folder is opened once the form is displayed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Dorrinex.EnterpriseManager.Foundation.LogManager;

namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    /// <summary>
    /// Fenster der Protokolle: zeigt UserControlLogfiles und dessen Ladefortschritt.
    /// </summary>
    public class LogfilesForm : XtraForm
    {
        /// <summary>
        /// Meldet Beginn (true) und Ende (false) eines Ladevorgangs.
        /// </summary>
        public class LogProgressArgs : EventArgs
        {
            public bool StartProgress { get; private set; }

            public LogProgressArgs(bool startProgress)
            {
                StartProgress = startProgress;
            }
        }

        /// <summary>
        /// Marquee style needs no value updates; the bar is only shown or hidden.
        /// </summary>
        private readonly ProgressBar _progressBar = new ProgressBar();
        private readonly bool _einPlugin;

        public UserControlLogfiles Logfiles { get; private set; }

        public LogfilesForm(string plugin = "", LogfileContentType contentType = LogfileContentType.None)
        {
            Text = "Protokolle";
            Size = new Size(1000, 650);
            StartPosition = FormStartPosition.CenterParent;

            _progressBar.Dock = DockStyle.Bottom;
            _progressBar.Height = 12;
            _progressBar.Style = ProgressBarStyle.Marquee;
            _progressBar.Visible = false;

            // Both conditions are required: an empty plugin or LogfileContentType.None, as with
            // the defaults, counts as the general view.
            _einPlugin = !string.IsNullOrEmpty(plugin) && contentType != LogfileContentType.None;
            Logfiles = new UserControlLogfiles(UserControlLogfiles_LogProgressChanged, plugin, contentType);
            Logfiles.Dock = DockStyle.Fill;
            Controls.Add(Logfiles);
            // WinForms docks from the end of the collection first, so the bar added last claims
            // its bottom strip before the log control fills the rest.
            Controls.Add(_progressBar);
        }

        private void UserControlLogfiles_LogProgressChanged(object sender, LogProgressArgs e)
        {
            // true shows the bar, false hides it again.
            _progressBar.Visible = e.StartProgress;
        }

        protected override void OnShown(EventArgs e)
        {
            // The base call runs first, so the Shown event has been raised before the folder is
            // opened.
            base.OnShown(e);
            // Für ein einzelnes Plugin wird dessen Ordner gleich geöffnet.
            if (_einPlugin)
            {
                Logfiles.OpenFirstFolder();
            }
        }
    }
}
