using System;

namespace Common.App.Kanzlei.eEinspruch
{
    /// <summary>
    /// Ereignis des Geschäftsobjekts an den Dialog.
    /// </summary>
    public class eEinspruchEventArgs : EventArgs
    {
        public enum EventType
        {
            /// <summary>Fehler- und Warnsymbole je Feld setzen (Daten: Feldcode -> Meldung).</summary>
            _SETSTOPICONS
        }

        public EventType Type { get; private set; }

        public eEinspruchEventArgs(EventType type)
        {
            Type = type;
        }
    }

    /// <summary>
    /// Ereignis mit Daten.
    /// </summary>
    public class eEinspruchEventSpecificArgs<T> : eEinspruchEventArgs
    {
        public T Data { get; private set; }

        public eEinspruchEventSpecificArgs(EventType type, T data) : base(type)
        {
            Data = data;
        }
    }
}
