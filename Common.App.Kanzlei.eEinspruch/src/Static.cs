using Dorrinex.Diagnostics;
using System.Reflection;

namespace Common.App.Kanzlei.eEinspruch
{
    /// <summary>
    /// Static Klasse für eEinspruch: Trace-Quelle.
    /// </summary>
    internal static class Static
    {
        internal static TraceSource Trace = new TraceSource(Assembly.GetExecutingAssembly().GetName().Name);
    }
}
