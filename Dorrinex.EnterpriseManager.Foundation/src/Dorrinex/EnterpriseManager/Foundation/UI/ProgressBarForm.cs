using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.UserSkins;
using DevExpress.XtraEditors;

namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    /// <summary>
    /// Ein Fortschrittsbalken, der einen Vorgang visualisiert und parallel dazu läuft. 
    /// Sollen Vorgänge nebenläufig statfinden, wird der Aufruf am besten innerhalb eines eigenen Threads aufgerufen.
    /// </summary>
    /// <example>
    /// ProgressBarForm.ProgressDialogStarter starter = new ProgressBarForm.ProgressDialogStarter("Action name","Artikel 5 von 1000", 1000);
    /// Thread t = new Thread(starter.Start);
    /// t.Start();
    /// 
    /// for (int i = 0; i &lt;= 1000; ++i)
    /// {
    ///    starter.SetActionName("Artikel " + i + " von 1000");
    ///    // do something
    /// }
    /// starter.Stop();
    /// </example>
    public partial class ProgressBarForm : XtraForm
    {
        /// <summary>
        /// Der Parent Dialog
        /// </summary>
        public Form MainParent { get; set; }

        /// <summary>
        /// Ein Dialog, der beim Verschließen der Anwendung nicht verschlossen wird.
        /// Um sich selbst zu verschließen, benötigt der Dialog die Methode Stop()
        /// </summary>
        public bool PreventClosing { get; private set; }

        private readonly string _actionName;
        private readonly string _title;

        public ProgressBarForm(string actionName, string title)
        {
            // Registers the skin assembly and enables form skins before InitializeComponent, so
            // the "Dorrinex" skin named in the designer code is known when it is applied.
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.Dorrinex.StandardSkin).Assembly);
            DevExpress.Skins.SkinManager.EnableFormSkins();

            // Starts true; only the starter's Stop clears it, before it closes the form or leaves
            // that to the Shown handler.
            PreventClosing = true;
            _actionName = actionName;
            _title = title;
            InitializeComponent();
        }

        /// <summary>
        /// Setzt Anzeigetext auf dem Dialog, damit verschiedene Einzelaktionen von außen beschrieben werden können.
        /// </summary>
        /// <param name="actionName">Beschreibung der aktuellen Aktion</param>
        public void SetActionName(string actionName)
        {
            labelControl1.Text = actionName;
        }

        public void Counter()
        {
            
        }

        private void ProgressBarForm_Load(object sender, EventArgs e)
        {
            // Replaces the designer's placeholder label and title with the constructor values.
            labelControl1.Text = _actionName + " wird geladen, bitte warten...";
            Text = _title;

            // Benutze originale Größe 
            Size = new Size(202, 89);
        }

        private void ProgressBarForm_Shown(object sender, EventArgs e)
        {
            // If PreventClosing was already cleared when the form first appears, it closes at
            // once.
            if (!PreventClosing)
                Close();
        }

        public class ProgressDialogStarter
        {
            private volatile ProgressBarForm _dlg;
            private readonly object _sync = new object();
            private bool _stopped;
            private string _actionName;
            private string _title;
            private int _maximumProgress;

            public ProgressDialogStarter(string actionName, string title, int maximumProgress)
            {
                _title = title;
                _actionName = actionName;
                _maximumProgress = maximumProgress;
            }

            public void Start()
            {
                // Blocks the calling thread in its own message loop until the form closes. _dlg is
                // assigned before Run starts, so other threads can marshal calls to it. After an
                // earlier Stop the form starts with PreventClosing cleared and closes when shown.
                lock (_sync) _dlg = new ProgressBarForm(_actionName, _title) { PreventClosing = !_stopped };
                Application.Run(_dlg);
            }

            public void Init(Form parent)
            {
                _dlg = new ProgressBarForm(_actionName, _title);
            }

            private delegate void SetActionNameDlg(string actionName);
            public void SetActionName(string actionName)
            {
                // Stored even while no dialog exists, so a name set before Start becomes the
                // dialog's base name.
                _actionName = actionName;
                if (_dlg == null) return;
                // Calls from other threads are re-sent to the dialog's thread through Invoke,
                // which waits for completion, and re-enter this method there.
                if (_dlg.InvokeRequired)
                {
                    _dlg.Invoke(new SetActionNameDlg(SetActionName), actionName);
                    return;
                }
                _dlg.SetActionName(actionName);
            }

            private delegate void CounterDlg();
            public void Counter()
            {
                if (_dlg == null) return;
                if (_dlg.InvokeRequired)
                {
                    _dlg.Invoke(new CounterDlg(Counter));
                    return;
                }
                _dlg.Counter();
            }

            private delegate void StopDlg();

            public void Stop()
            {
                // Before Start has created the dialog, or before its window exists, the Stop is only
                // noted; the Shown handler then closes the dialog.
                lock (_sync)
                {
                    _stopped = true;
                    if (_dlg == null) return;
                    _dlg.PreventClosing = false;
                    if (!_dlg.IsHandleCreated) return;
                }
                if (_dlg.InvokeRequired)
                {
                    // Exceptions not handled here, calling methods should handle them
                    _dlg.Invoke(new StopDlg(Stop));
                    return;
                }
                // Cleared before Close so the Shown handler also closes a form that is shown
                // later.
                _dlg.PreventClosing = false;
                _dlg.Close();
            }
        }
    }
}
