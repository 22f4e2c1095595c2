using System;
using System.Collections.Generic;

namespace Dorrinex.EnterpriseManager.Foundation.LogManager
{
    /// <summary>
    /// Eine LogSection ist ein Container für einzelne Log-Einträge. LogSection kann z.B. für eine Sicherung stehen, welcher alle einzelnen Sicherungsschritte
    /// wie Löschen, Kopieren, Verschieben, ... enthält. Eine Section selbst kann auch weitere Sections enthalten.
    /// </summary>
    public class LogSection
    {
        /// <summary>
        /// Name der Section
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Die Zeit an der die Section geschrieben wurde
        /// </summary>
        private DateTime _date;

        /// <summary>
        /// Alle Einträge, die diese Section enthält
        /// </summary>
        public List<LogEntry> Entries { get; set; }

        /// <summary>
        /// Erstelle neue Section mit Namen und Zeitpunkt, an dem sie geschrieben wurde.
        /// </summary>
        /// <param name="name">Name der Section</param>
        /// <param name="date">Zeitpunkt</param>
        public LogSection(string name, DateTime date)
        {
            // Entries is never null after construction, so parsers can append to it directly.
            Name = name;
            // The section time is fixed here and is only readable through GetDateTime. Filters
            // compare against it.
            _date = date;
            Entries = new List<LogEntry>();
        }

        /// <summary>
        /// Liefert den Zeitpunkt, an dem diese Section erstellt wurde
        /// </summary>
        /// <returns>Zeitpunkt</returns>
        public DateTime GetDateTime()
        {
            return _date;
        }
    }

}
