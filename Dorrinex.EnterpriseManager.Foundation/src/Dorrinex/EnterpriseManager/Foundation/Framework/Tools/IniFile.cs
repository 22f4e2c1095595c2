/*
 * Parses an INI file once, in the constructor, into an ordered list of sections, each a
 * case-insensitive key/value dictionary, and answers lookups by scanning that list. Lines are read
 * as ISO-8859-1 and trimmed; blank lines and lines starting with ';' are dropped, and key lines
 * before the first section header are ignored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Dorrinex.EnterpriseManager.Foundation.Framework.Tools
{
    /// <summary>
    /// Liest eine INI-Datei ([Abschnitt], Schlüssel=Wert; ';' leitet Kommentare ein).
    /// Abschnitte und Schlüssel ohne Beachtung der Groß-/Kleinschreibung, in Dateireihenfolge.
    /// </summary>
    internal class IniFile
    {
        public List<KeyValuePair<string, Dictionary<string, string>>> Sections { get; private set; }

        public IniFile(string path)
        {
            Sections = new List<KeyValuePair<string, Dictionary<string, string>>>();
            Dictionary<string, string> current = null;
            foreach (var rawLine in File.ReadAllLines(path, Encoding.GetEncoding("iso-8859-1")))
            {
                var line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith(";"))
                {
                    continue;
                }
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    // The name is trimmed inside the brackets, so "[ Main ]" yields "Main". A
                    // repeated header adds a second list entry and does not merge with the first.
                    Sections.Add(new KeyValuePair<string, Dictionary<string, string>>(line.Substring(1, line.Length - 2).Trim(), current));
                }
                else if (current != null && line.IndexOf('=') > 0)
                {
                    // IndexOf > 0 above rejects an empty key, so "=x" is skipped. Only the first
                    // '=' splits, so "a=b=c" gives key a and value "b=c". A repeated key keeps its
                    // last value.
                    int eq = line.IndexOf('=');
                    current[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                }
            }
        }

        public string GetValue(string section, string key)
        {
            foreach (var entry in Sections)
            {
                string value;
                // Sections are searched in file order. If the first section with this name lacks
                // the key, later sections with the same name are still tried, and the first hit
                // wins.
                if (string.Equals(entry.Key, section, StringComparison.OrdinalIgnoreCase) && entry.Value.TryGetValue(key, out value))
                {
                    return value;
                }
            }
            return null;
        }
    }
}
