using Dorrinex.Diagnostics;
using Dorrinex2.Logging;
using System.Reflection;

namespace Common.Business.ReWe.ExportTool
{
    /// <summary>
    /// Static Klasse für das ExportTool: Trace-Quelle und Laufmeldungen.
    /// </summary>
    internal static class Static
    {
        internal static TraceSource Trace = new TraceSource(Assembly.GetExecutingAssembly().GetName().Name);

        /// <summary>
        /// Laufmeldung: geht in die Trace-Quelle und in das Protokoll des Laufs.
        /// </summary>
        internal static void TraceMessage(string format, params object[] args)
        {
            Trace.TraceInformation(format, args);
            Log.Info(string.Format(format, args));
        }
    }
}
