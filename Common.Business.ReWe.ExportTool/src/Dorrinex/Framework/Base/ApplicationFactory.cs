/*
 * Progress producers call OnRaiseProgress on the single Application from ApplicationFactory, and
 * every subscriber receives the same ProgressEventArgs.
 */
using System;

namespace Dorrinex.Framework.Base
{
    /// <summary>
    /// Fortschrittsmeldung: Text, aktueller Stand und Höchstwert; MaxCount 0 schließt die Anzeige.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(string caption, string title, string text, int current, int maxCount)
        {
            Caption = caption;
            Title = title;
            Text = text;
            Current = current;
            MaxCount = maxCount;
        }

        public string Caption { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public int Current { get; set; }
        public int MaxCount { get; set; }
    }

    /// <summary>
    /// Die laufende Anwendung; wer Fortschritt anzeigt, hängt sich an RaiseProgress.
    /// </summary>
    public class Application
    {
        public event EventHandler<ProgressEventArgs> RaiseProgress;

        public void OnRaiseProgress(object sender, ProgressEventArgs e)
        {
            // The local copy keeps the call from hitting null if the last handler unsubscribes
            // between the check and the call.
            var handler = RaiseProgress;
            if (handler != null)
                handler(sender, e);
        }
    }

    public static class ApplicationFactory
    {
        /// <summary>
        /// Created once for the type, so all callers share one instance and its subscribers.
        /// </summary>
        private static readonly Application _application = new Application();

        public static Application Application
        {
            get { return _application; }
        }
    }
}
