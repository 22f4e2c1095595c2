using System;
using System.IO;

namespace Dorrinex.EnterpriseManager.Foundation.Framework
{
    /// <summary>
    /// Liest Werte aus Konfigurationsdateien der Form "schlüssel = wert" (z.B. sdn.conf);
    /// Zeilen mit '#' am Anfang sind Kommentare.
    /// </summary>
    public class ConfFileReader
    {
        private readonly string[] _lines;

        public ConfFileReader(string path)
        {
            _lines = File.ReadAllLines(path);
        }

        /// <summary>
        /// Der Wert des ersten Eintrags mit diesem Schlüssel, ohne Leerraum am Rand; "" wenn keiner.
        /// Mit ignoreWhitespaceBeforeEqSign gilt auch "schlüssel =", sonst nur "schlüssel=".
        /// </summary>
        public string GetValue(string key, bool ignoreWhitespaceBeforeEqSign)
        {
            foreach (var rawLine in _lines)
            {
                var line = rawLine.TrimStart();
                if (line.StartsWith("#") || !line.StartsWith(key))
                {
                    continue;
                }
                var rest = line.Substring(key.Length);
                if (ignoreWhitespaceBeforeEqSign)
                {
                    rest = rest.TrimStart();
                }
                if (rest.StartsWith("="))
                {
                    return rest.Substring(1).Trim();
                }
            }
            return "";
        }
    }
}
