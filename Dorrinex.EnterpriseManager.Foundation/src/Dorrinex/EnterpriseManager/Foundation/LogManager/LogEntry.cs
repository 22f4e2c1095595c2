using System;

namespace Dorrinex.EnterpriseManager.Foundation.LogManager
{

    /// <summary>
    /// Ein LogEntry ist ein einzelner Log-Eintrag mit der Uhrzeit, wann er geschrieben wurde, und mit Text.
    /// </summary>
    public class LogEntry
    {
        /// <summary>
        /// Aktueller Uhrzeit wann der Log-Eintrag geschrieben wurde.
        /// </summary>
        public string Time { get; set; }

        /// <summary>
        /// Der eigentliche Log-Text
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// The full timestamp is kept for filtering, because Time holds only the time of day as
        /// text.
        /// </summary>
        private DateTime _time;

        /// <summary>
        /// Initialisiert neuen Log-Eintrag mit Uhrzeit und Text
        /// </summary>
        /// <param name="time">Uhrzeit</param>
        /// <param name="text">Log-Text</param>
        public LogEntry(DateTime time, string text)
        {
            _time = time;
            // TimeSpan's default format gives "14:05:09", with fractions appended when present,
            // for example "14:05:09.5000000".
            Time = _time.TimeOfDay.ToString();
            Text = text;
        }

        /// <summary>
        /// Liefert den Zeitpunkt, an dem dieser Eintrag erstellt wurde.
        /// </summary>
        /// <returns></returns>
        public DateTime GetDateTime()
        {
            return _time;
        }
    }
}
