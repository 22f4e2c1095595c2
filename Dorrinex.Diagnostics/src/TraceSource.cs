namespace Dorrinex.Diagnostics
{
    /// <summary>
    /// Trace-Quelle des Produkts; die Arbeit (Listener aus der Konfiguration, TraceEvent,
    /// TraceInformation) macht die TraceSource des Frameworks.
    /// </summary>
    public class TraceSource : System.Diagnostics.TraceSource
    {
        public TraceSource(string name) : base(name)
        {
        }
    }
}
