/*
 * Holds one shared TraceSource named after this assembly; LmgChannel logs channel close failures
 * there.
 */
using System.Diagnostics;
using System.Reflection;

namespace Dorrinex.Business.Portal.LmgImportExport
{
    static class Static
    {
        public static readonly TraceSource Trace = new TraceSource(Assembly.GetExecutingAssembly().GetName().Name);
    }
}
