/*
 * Every lookup rescans the raw arguments. GetValue takes the first argument whose trimmed part
 * before the first '=' matches the name, ignoring case, and returns the trimmed rest. A repeated
 * name therefore keeps its first value, and the typed overloads only convert that text.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Common.Business.ReWe.ExportTool
{
    /// <summary>
    /// Liest die Argumente des ExportTools: Werte als "name=wert", Schalter als "name" (oder
    /// "name=true"). Groß- und Kleinschreibung der Namen zählt nicht. Ein fehlender Wert gibt 0,
    /// false, "" oder DateTime.MinValue.
    /// </summary>
    public class ArgsHelper
    {
        /// <summary>
        /// Used only for dates.
        /// </summary>
        private static readonly CultureInfo _germanCultureInfo = new CultureInfo("de-DE");
        private readonly string[] _args;

        public ArgsHelper(string[] args)
        {
            // Null arguments behave like an empty list.
            _args = args ?? new string[0];
        }

        private string GetValue(string name)
        {
            foreach (var arg in _args.Select(a => (a ?? string.Empty).Trim()))
            {
                var pos = arg.IndexOf('=');
                // pos > 0 skips arguments that start with '='. The value may contain further '='
                // characters.
                if (pos > 0 && string.Equals(arg.Substring(0, pos).Trim(), name, StringComparison.OrdinalIgnoreCase))
                    return arg.Substring(pos + 1).Trim();
            }
            return null;
        }

        public bool IsExportFromArgs(string name)
        {
            bool value;
            // A bare name counts as set, and so does a value of "1" or "true". "name=0" does not.
            return _args.Any(a => string.Equals((a ?? string.Empty).Trim(), name, StringComparison.OrdinalIgnoreCase))
                   || (GetValueFromArgs(name, out value) && value);
        }

        public bool GetValueFromArgs(string name, out string value)
        {
            value = GetValue(name);
            var found = value != null;
            value = value ?? string.Empty;
            return found;
        }

        public bool GetValueFromArgs(string name, out int value)
        {
            // A missing name passes null, so TryParse returns false with value 0.
            return int.TryParse(GetValue(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }

        public bool GetValueFromArgs(string name, out bool value)
        {
            var text = GetValue(name);
            // Only "1" or "true" count as true. "name=yes" is found but gives false.
            value = text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
            return text != null;
        }

        /// <summary>
        /// Datumsangaben deutsch, z.B. "01.01.2024".
        /// </summary>
        public bool GetValueFromArgs(string name, out DateTime value)
        {
            return DateTime.TryParse(GetValue(name), _germanCultureInfo, DateTimeStyles.None, out value);
        }
    }
}
