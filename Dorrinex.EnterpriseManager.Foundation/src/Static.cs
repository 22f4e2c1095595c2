/*
 * Holds a single shared TraceSource, named after the executing assembly, for this assembly's
 * diagnostic tracing.
 */
using System.Diagnostics;
using System.Reflection;

namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    static class Static
    {
        internal static TraceSource Trace = new System.Diagnostics.TraceSource(Assembly.GetExecutingAssembly().GetName().Name);
    }
}
