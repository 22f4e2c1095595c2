/*
 * Plugins report progress through a single shared provider instance; OnRaiseProgressEvent passes a
 * ProgressValueEventArgs to any handler the host has subscribed to RaiseProgressEvent, and does
 * nothing when no handler is subscribed. The arguments carry a value, a text, a maximum and,
 * optionally, what kind of thing is progressing.
 */
using System;

namespace Dorrinex.EnterpriseManager.Foundation.Plugin
{
    /// <summary>
    /// Reicht Fortschrittsmeldungen der Plugins an den Host weiter.
    /// </summary>
    public class PluginEventProvider
    {
        /// <summary>
        /// Created once when the type is initialized, so plugins and the host subscribe and raise
        /// on the same object.
        /// </summary>
        private static readonly PluginEventProvider _instance = new PluginEventProvider();

        public static PluginEventProvider Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Der Host zeigt den Fortschritt an; null als Argument blendet die Anzeige aus.
        /// </summary>
        public event EventHandler<ProgressValueEventArgs> RaiseProgressEvent;

        public void OnRaiseProgressEvent(ProgressValueEventArgs e)
        {
            // Copying the delegate to a local first means an unsubscribe between the null check
            // and the call cannot cause a null invocation.
            var handler = RaiseProgressEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }

    /// <summary>
    /// Fortschritt: Wert -1 steht für eine Anzeige ohne bekanntes Ende.
    /// </summary>
    public class ProgressValueEventArgs : EventArgs
    {
        public class ProgressInfo
        {
            public enum ProgressType
            {
                DATABASE_PROGRESS
            }

            public ProgressType Type { get; private set; }

            public string Name { get; private set; }

            public ProgressInfo(ProgressType type, string name)
            {
                Type = type;
                Name = name;
            }
        }

        public int Value { get; private set; }

        public int MaxValue { get; set; }

        public string Text { get; private set; }

        public ProgressInfo Info { get; private set; }

        public ProgressValueEventArgs(int value, string text)
        {
            Value = value;
            Text = text;
            // Defaults to 100 so the two-argument form reads as a percentage; the four-argument
            // constructor chains here first and then replaces it with maxValue.
            MaxValue = 100;
        }

        public ProgressValueEventArgs(int value, ProgressInfo info, int maxValue, string text)
            : this(value, text)
        {
            Info = info;
            MaxValue = maxValue;
        }
    }
}
