using System;
using System.Collections.Generic;
using System.IO;
using Dorrinex.EnterpriseManager.Foundation.LogManager;

namespace Dorrinex.App.Setup.LogViewer
{
    /// <summary>
    /// Diese Klasse ist für das Lesen, Filtern von Log-Dateien verantwortlich. 
    /// </summary>
    class HistoryFileReader : ILogfileReader
    {
        /// <summary>
        /// The numeric values matter, because ChangeView casts an int id: None = 0, Current = 1,
        /// History = 2.
        /// </summary>
        public enum LogType
        {
            None,
            Current,
            History
        }

        public static string CurrentLogName => "-Aktuell.log";

        public static string HistoryLogName => "-Historie.log";

        private string _currentLogName = CurrentLogName;
        private string _historyLogName = HistoryLogName;

        private string _logDirectory = "";
        private HistoryFileReader.LogType _type;
        private string _currentLogFile = "";

        private List<LogSection> _completeLogContent;
        private List<LogSection> _filteredLogContent;
        private List<string> _currentFilters;
        private List<string> _historyFilters;

        private DateTime _startDate, _endDate;

        /// <summary>
        /// Initialisiert den HistoryFileReader
        /// </summary>
        /// <param name="directory">Das Verzeichnis, in welchem sich Log-Dateien befindet.</param>
        public HistoryFileReader(string directory, string pluginName)
        {
            _logDirectory = directory;
            // File name is the plugin name plus a fixed suffix, for example "Foo" gives
            // "Foo-Aktuell.log".
            _currentLogName = pluginName + _currentLogName;
            _historyLogName = pluginName + _historyLogName;

            // ChangeFilter matches filters by their text. Index 0 is shared by both lists and
            // means no filtering. The last history entry selects a custom period.
            _currentFilters = new List<string> { "Alles", "1 Stunde" };

            _historyFilters = new List<string> { _currentFilters[0], "Letzter Tag", "Letzte Woche", "Zeitraum angeben:" };

            _completeLogContent = new List<LogSection>();
            _filteredLogContent = new List<LogSection>();

            _startDate = DateTime.MinValue;
            _endDate = DateTime.MinValue;
        }

        /// <summary>
        /// Liefert aktuell angezeigten Log-Text zurück.
        /// </summary>
        public List<LogSection> LogContent => _filteredLogContent;

        public List<string> GetFilters()
        {
            // _type is None until ChangeView selects a log, so the history filters are returned
            // before that.
            if (_type == HistoryFileReader.LogType.Current)
            {
                return _currentFilters;
            }
            return _historyFilters;
        }

        /// <summary>
        /// Wechselt zwischen aktuellen und historischen Log
        /// </summary>
        /// <param name="view">die Id der Log-Datei</param>
        public void ChangeView(int view)
        {
            // An unknown id keeps the previous type and file but still re-reads it.
            switch ((LogType)view)
            {
                case LogType.Current:
                    _type = HistoryFileReader.LogType.Current;
                    _currentLogFile = Path.Combine(_logDirectory, _currentLogName);
                    break;
                case LogType.History:
                    _type = HistoryFileReader.LogType.History;
                    _currentLogFile = Path.Combine(_logDirectory, _historyLogName);
                    break;
                default:
                    break;
            }
            ReadLogFile();
        }

        /// <summary>
        /// Diese Methode filtert den aktuell angezeigten Log-Text 
        /// nach Zeit, in welchem der Log-Eintrag vorgekommen ist.
        /// </summary>
        /// <param name="filter">der ausgewählte Filter</param>
        /// <param name="filterData">die benötigte Filterdaten</param>
        public void ChangeFilter(string filter, string filterData)
        {
            // Cleared first, so an empty log or an unmatched filter leaves the view empty.
            _filteredLogContent.Clear();
            if (_completeLogContent.Count > 0)
            {
                if (filter.Equals(_currentFilters[0]))
                {
                    _filteredLogContent.AddRange(_completeLogContent);
                    return;
                }

                if (_type == HistoryFileReader.LogType.Current)
                {
                    if (filter.Equals(_currentFilters[1]))
                    {
                        var now = DateTime.Now;
                        var earliest = now.AddHours(-1);
                        // Rounds down to the full hour, keeping milliseconds. At 14:25:40 this
                        // gives 13:25:40, then 13:00:00.
                        earliest = earliest.Add(new TimeSpan(0, -earliest.Minute, -earliest.Second));

                        // Only the first section is checked, and only when its day equals that of
                        // earliest. Matching entries go into a new section, leaving the original
                        // unchanged.
                        if (DateTime.Compare(_completeLogContent[0].GetDateTime().Date, earliest.Date) == 0)
                        {
                            var toAdd = new LogSection(_completeLogContent[0].Name, _completeLogContent[0].GetDateTime());

                            foreach (var entry in _completeLogContent[0].Entries)
                            {
                                if (DateTime.Compare(entry.GetDateTime(), earliest) >= 0 &&
                                    DateTime.Compare(entry.GetDateTime(), now) <= 0)
                                {
                                    toAdd.Entries.Add(entry);
                                }
                            }

                            // A section left without matching entries is not shown.
                            if (toAdd.Entries.Count > 0)
                            {
                                _filteredLogContent.Add(toAdd);
                                return;
                            }
                        }
                    }
                }
                else
                {
                    if (filter.Equals(_historyFilters[1]))
                    {
                        var now = DateTime.Now;
                        // This is the previous calendar day, not the last 24 hours. Sections dated
                        // that day are taken whole.
                        var day = now.AddDays(-1);
                        foreach (var section in _completeLogContent)
                        {
                            if (DateTime.Compare(day.Date, section.GetDateTime().Date) == 0)
                            {
                                _filteredLogContent.Add(section);
                            }
                        }
                        return;
                    }
                    else if (filter.Equals(_historyFilters[2]))
                    {
                        // Sunday counts as 7 (DayOfWeek gives 0). On a Wednesday (3) the last day
                        // is the Sunday three days back and the first day is the Monday before it.
                        var todayDayOfWeek = DateTime.Today.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)DateTime.Today.DayOfWeek;
                        var thisWeekLastDay = DateTime.Today.AddDays(-todayDayOfWeek);
                        var thisWeekFirstDay = thisWeekLastDay.AddDays(-6);

                        foreach (var section in _completeLogContent)
                        {
                            if (DateTime.Compare(section.GetDateTime().Date, thisWeekFirstDay.Date) >= 0 &&
                                DateTime.Compare(section.GetDateTime().Date, thisWeekLastDay.Date) <= 0)
                            {
                                _filteredLogContent.Add(section);
                            }
                        }
                        return;
                    }
                    else if (filter.Equals(_historyFilters[_historyFilters.Count - 1]))
                    {
                        // filterData is expected as "start;end". A value that fails to parse
                        // leaves MinValue.
                        var filterElements = filterData.Split(';');
                        if (filterElements.Length == 2)
                        {
                            DateTime.TryParse(filterElements[0], out _startDate);
                            DateTime.TryParse(filterElements[1], out _endDate);

                            // Start must be strictly before end; otherwise the view stays empty.
                            if (DateTime.Compare(_startDate, DateTime.MinValue) < 0 ||
                                DateTime.Compare(_endDate, DateTime.MinValue) < 0 ||
                                DateTime.Compare(_startDate, _endDate) >= 0) return;

                            foreach (var section in _completeLogContent)
                            {
                                // Sections strictly between the two boundary days are taken whole.
                                // Sections on the start or end day are cut down to entries within
                                // start..end.
                                if (DateTime.Compare(section.GetDateTime().Date, _startDate.Date) >= 0 &&
                                    DateTime.Compare(section.GetDateTime().Date, _endDate.Date) <= 0)
                                {
                                    if (DateTime.Compare(section.GetDateTime().Date, _startDate.Date) == 0 ||
                                        DateTime.Compare(section.GetDateTime().Date, _endDate.Date) == 0)
                                    {
                                        var toAdd = new LogSection(section.Name, section.GetDateTime());

                                        foreach (var entry in section.Entries)
                                        {
                                            if (DateTime.Compare(entry.GetDateTime(), _startDate) >= 0 &&
                                                DateTime.Compare(entry.GetDateTime(), _endDate) <= 0)
                                            {
                                                toAdd.Entries.Add(entry);
                                            }
                                        }

                                        // A trimmed boundary section with no entries left is
                                        // skipped.
                                        if (toAdd.Entries.Count <= 0) continue;
                                        _filteredLogContent.Add(toAdd);
                                    }
                                    else
                                    {
                                        _filteredLogContent.Add(section);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Liest die Log-Datei aus, welche zum Anzeigen ausgewählt war.
        /// </summary>
        public void ReadLogFile()
        {
            _completeLogContent.Clear();
            if (File.Exists(_currentLogFile))
            {
                // The log is decoded as ISO-8859-1, so umlauts are read as single bytes.
                TextReader tr = new StreamReader(_currentLogFile, System.Text.Encoding.GetEncoding("iso-8859-1"));
                var line = tr.ReadLine();
                // MinValue means no valid section header has been seen yet.
                DateTime lastSectionDate = DateTime.MinValue;

                LogSection lastSection = null;

                while (line != null)
                {
                    // Lines starting with "[" are section headers; all other lines belong to the
                    // latest section.
                    if (!string.IsNullOrEmpty(line))
                    {
                        // A ScopeBegin could start with a "[", a scope end always with "[End:" including these two characters
                        if (line.StartsWith("["))
                        {
                            // no date for last section found yet
                            lastSectionDate = DateTime.MinValue;
                            // one sectionline could start with "[" and stops with "]"
                            line = line.Replace("]", "");
                            // split at spaces to get the time
                            var split = line.Split(' ');
                            // if a scopename exist there are more parts than 3 
                            if (split.Length > 3)
                            {
                                // read time and date of the log
                                // if a substring containt a whitespace but is not a date or an time, there is no date or no time
                                DateTime sectionDate = DateTime.MinValue; // invalide date to test
                                DateTime sectionTime = DateTime.MinValue;  // invalide time to test
                                // The last token is parsed as the time and the one before as the
                                // date. The combined value keeps seconds and drops fractions.
                                if (DateTime.TryParse(split[split.Length - 1], out sectionTime) &&
                                    DateTime.TryParse(split[split.Length - 2], out sectionDate))
                                {
                                    // the substring contains a valide time and date
                                    // create new DateTime containing the date and the time
                                    lastSectionDate = new DateTime(sectionDate.Year, sectionDate.Month, sectionDate.Day, sectionTime.Hour, sectionTime.Minute, sectionTime.Second);
                                    
                                }
                            }
                            // Fallback: the first single token that parses as a DateTime.
                            if (DateTime.Compare(lastSectionDate, DateTime.MinValue) <= 0)
                            {
                                // Try to parse a DateTime form one part of the split array
                                foreach (var part in split)
                                {
                                    if (DateTime.TryParse(part, out lastSectionDate))
                                    {
                                        // Success!
                                        break;
                                    }
                                }
                            }
                            if (DateTime.Compare(lastSectionDate, DateTime.MinValue) <= 0)
                            {
                                // A header with no parsable date (such as a scope end "[End: ...]")
                                // starts no section; lines up to the next dated header are skipped.
                                lastSection = null;
                                line = tr.ReadLine();
                                continue;
                            }
                            // The section name is its timestamp as text, not the header text.
                            lastSection = new LogSection(lastSectionDate.ToString(),
                                lastSectionDate);
                            _completeLogContent.Add(lastSection);
                        }
                        else
                        {
                            // check if the protocol contains an "=", if true the line contains an actionname
                            var parts = line.Split('=');
                            // A ansectionname contains no "=", the date of the last section can only be parsed
                            // if there is a sectionstart found before
                            DateTime clearDate = DateTime.MinValue;
                            // An entry line needs a timestamp before the first "="; everything
                            // after it becomes the entry text.
                            if (DateTime.Compare(lastSectionDate, DateTime.MinValue) >= 0 && parts.Length >= 2 && DateTime.TryParse(parts[0], out clearDate))
                            {
                                //Es kann vorkommen, dass der Scope-Begin des letztejn Scopes mit Uhrzeit 23.59.59 geschreiben wurde,
                                //darauf folgende Aktionsangaben aber bereits auf den neun Tag zeigen. In diesem Fall müssen die Zeiten
                                //um einen Tag korregiert werden.
                                if ((DateTime.Compare(clearDate.Date, lastSectionDate.Date) != 0 && DateTime.Compare(clearDate.Date, DateTime.Today) == 0))
                                {
                                    // A time-only prefix parses with today's date. Any entry dated
                                    // today but not on its section's day is moved to the section's
                                    // day, keeping its time.
                                    clearDate = new DateTime(lastSectionDate.Year, lastSectionDate.Month, lastSectionDate.Day, clearDate.Hour, clearDate.Minute, clearDate.Second);
                                }
                                // is the parse valide
                                if (DateTime.Compare(clearDate, DateTime.MinValue) >= 0)
                                {
                                    // if the date hs the same day like the scope start create a new sublog and add to last section
                                    if (DateTime.Compare(clearDate.Date, lastSectionDate.Date) == 0)
                                    {
                                        // Entries whose day still differs from the section's day
                                        // are dropped.
                                        var subLog = new LogEntry(clearDate, line.Substring(parts[0].Length + 1));
                                        // add sublog to ast section which will be the scope id
                                        if (lastSection != null) lastSection.Entries.Add(subLog);
                                    }
                                }
                            }

                            // A line without a parsable timestamp is kept whole as an entry,
                            // stamped with the section's time.
                            if (DateTime.Compare(lastSectionDate, DateTime.MinValue) > 0 &&
                                DateTime.Compare(clearDate, DateTime.MinValue) <= 0)
                            {
                                var scopeEntry = new LogEntry(lastSectionDate, line);
                                if (lastSection != null) lastSection.Entries.Add(scopeEntry);
                            }
                        }
                    }

                    line = tr.ReadLine();
                }
                tr.Close();
            }

            // Reading resets the view to all sections, so an active filter must be applied again
            // through ChangeFilter.
            _filteredLogContent.Clear();
            _filteredLogContent.AddRange(_completeLogContent);
        }
    }
}
