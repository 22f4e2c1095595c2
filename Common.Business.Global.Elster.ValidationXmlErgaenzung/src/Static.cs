/*
 * Shared helpers for this assembly: a string extension that cuts text to at most a given length,
 * and one TraceSource, named after the executing assembly, that is used for error logging.
 */
using Dorrinex.Diagnostics;
using System;
using System.Linq;
using System.Reflection;

namespace Common.Business.Global.Elster.ValidationXmlErgaenzung
{
    /// <summary>
    /// Static Klasse für ValidationXmlErgaenzung
    /// </summary>
    static class Static
    {
        /// <summary>
        /// Example: "abcdef" with maxLength 3 gives "abc", and a shorter string comes back whole. A
        /// negative maxLength makes Substring throw.
        /// </summary>
        internal static string TruncateLongString(this string str, int maxLength)
        {
            return str.Substring(0, Math.Min(str.Length, maxLength));
        }

        internal static TraceSource Trace = new TraceSource(Assembly.GetExecutingAssembly().GetName().Name);
    }
}
