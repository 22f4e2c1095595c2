/*
 * Loads every .log file from one folder into typed entry lists and exposes them to callers,
 * optionally narrowed by a date filter. ReadLogs picks the entry type and target list for each
 * file from the lower-cased start of its file name, and the entry constructors parse each line.
 * FilterAllGrids then builds a filtered copy of each list except the implementation management
 * list, and the properties pick the raw or filtered list from Filter at read time. The expected
 * order is construction, then ReadLogs, then FilterAllGrids before any filtered view is read;
 * ReadLogs never clears the lists, so a second call appends every line again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace Dorrinex.EnterpriseManager.Plugins.SDNLogViewer
{
    /// <summary>
    /// Holds every parsed log, grouped by file-name prefix, and a filtered copy of each list for
    /// the current date filter.
    /// </summary>
    public class SDNLogsBO : IDisposable
    {
        /// <summary>
        /// Each value except NoFilter selects one case in FilterGrid; NoFilter makes the list
        /// properties bypass the filtered copies altogether.
        /// </summary>
        public enum DateFilter
        {
            /// <summary>
            /// With this value the properties return the raw lists, and FilterGrid itself gives an
            /// empty list.
            /// </summary>
            NoFilter,
            /// <summary>
            /// Covers from the start of the previous full hour up to the moment of filtering.
            /// </summary>
            LastHour,
            Today,
            /// <summary>
            /// Covers from Monday of the previous week onward, with no upper bound.
            /// </summary>
            LastWeek,
            /// <summary>
            /// Uses StartDate and EndDate as an inclusive range of full timestamps.
            /// </summary>
            ChooseDate
        }

        /// <summary>
        /// Set only by the constructor and read by the public ReadLogs overload.
        /// </summary>
        private string _logPath;

        /// <summary>
        /// Each raw list is paired with a filtered one; the raw lists are created in the
        /// constructor and filled by ReadLogs, while the filtered lists are assigned only in
        /// FilterAllGrids.
        /// </summary>
        private List<TomcatLevelLogEntry> _tomcat_CatalinaEntries;
        private List<TomcatLevelLogEntry> _filteredTomcat_CatalinaEntries;
        private List<TomcatLevelLogEntry> _tomcat_LocalhostEntries;
        private List<TomcatLevelLogEntry> _filteredTomcat_LocalhostEntries;
        private List<TomcatLevelLogEntry> _tomcat_ManagerEntries;
        private List<TomcatLevelLogEntry> _filteredTomcat_ManagerEntries;
        private List<TomcatLevelLogEntry> _tomcat_HostManagerEntries;
        private List<TomcatLevelLogEntry> _filteredTomcat_HostManagerEntries;
        private List<AccessLogEntry> _tomcat_LocalhostAccessEntries;
        private List<AccessLogEntry> _filteredTomcatLocalhostAccessEntries;
        private List<PostgreLogEntry> _postgreEntries;
        private List<PostgreLogEntry> _filteredPostgreEntries;
        /// <summary>
        /// This list has no filtered counterpart and holds base entries carrying only a date and
        /// text.
        /// </summary>
        private List<SdnLogEntry> _sdnLocalImpplementationManagementEntries;
        private List<MainSdnLogEntry> _sdnLogEntries;
        private List<MainSdnLogEntry> _filteredSdnLogEntries;

        /// <summary>
        /// These prefixes are compared with StartsWith against lower-cased file names, so they must
        /// stay lower case to match anything.
        /// </summary>
        private const string _sdnLogName = "sdn";
        private const string _sdnImplementationLogName = "implementationlocalsdnmanagement";
        private const string _postgreLogName = "postgresql";
        private const string _tomcat_CatalinaLogName = "tomcat_catalina";
        private const string _tomcat_HostManagerLogName = "tomcat_host-manager";
        private const string _tomcat_LocalhostLogName = "tomcat_localhost";
        private const string _tomcat_LocalhostAccessLogName = "tomcat_localhost_access";
        private const string _tomcat_ManagerLogName = "tomcat_manager";

        /// <summary>
        /// Each list property returns the raw list when no filter is set and otherwise the filtered
        /// copy, which is null until FilterAllGrids has run.
        /// </summary>
        public List<TomcatLevelLogEntry> Tomcat_CatalinaEntries
        {
            get
            {
                // Filter is read on every access, so assigning Filter directly, without
                // FilterAllGrids, returns whatever filtered list was last built.
                if (Filter == DateFilter.NoFilter)
                    return _tomcat_CatalinaEntries;
                else
                    return _filteredTomcat_CatalinaEntries;
            }
        }

        public List<TomcatLevelLogEntry> Tomcat_LocalhostEntries
        {
            get
            {
                if (Filter == DateFilter.NoFilter)
                    return _tomcat_LocalhostEntries;
                else
                    return _filteredTomcat_LocalhostEntries;
            }
        }
        public List<TomcatLevelLogEntry> Tomcat_ManagerEntries
        {
            get
            {
                if (Filter == DateFilter.NoFilter)
                    return _tomcat_ManagerEntries;
                else
                    return _filteredTomcat_ManagerEntries;
            }
        }
        public List<TomcatLevelLogEntry> Tomcat_HostManagerEntries
        {
            get
            {
                if (Filter == DateFilter.NoFilter)
                    return _tomcat_HostManagerEntries;
                else
                    return _filteredTomcat_HostManagerEntries;
            }
        }
        public List<AccessLogEntry> Tomcat_LocalhostAccessEntries
        {
            get
            {
                if (Filter == DateFilter.NoFilter)
                    return _tomcat_LocalhostAccessEntries;
                else
                    return _filteredTomcatLocalhostAccessEntries;
            }
        }
        public List<PostgreLogEntry> PostgreEntries
        {
            get
            {
                if (Filter == DateFilter.NoFilter)
                    return _postgreEntries;
                else
                    return _filteredPostgreEntries;
            }
        }
        /// <summary>
        /// This list is never filtered and is always returned whole.
        /// </summary>
        public List<SdnLogEntry> SdnLocalImpplementationManagementEntries
        {
            get
            {
                return _sdnLocalImpplementationManagementEntries;
            }
        }
        public List<MainSdnLogEntry> SdnLogEntries
        {
            get
            {
                if (Filter == DateFilter.NoFilter)
                    return _sdnLogEntries;
                else
                    return _filteredSdnLogEntries;
            }
        }

        /// <summary>
        /// FilterAllGrids sets this, but it is also publicly settable, which changes which list the
        /// properties return without rebuilding anything.
        /// </summary>
        public DateFilter Filter { get; set; }
        /// <summary>
        /// Used only by the ChooseDate case of FilterGrid.
        /// </summary>
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        /// <summary>
        /// The filtered lists are not created here; they stay null until FilterAllGrids runs.
        /// </summary>
        public SDNLogsBO(string logFilesPath)
        {
            _tomcat_CatalinaEntries = new List<TomcatLevelLogEntry>();
            _tomcat_HostManagerEntries = new List<TomcatLevelLogEntry>();
            _tomcat_LocalhostAccessEntries = new List<AccessLogEntry>();
            _tomcat_LocalhostEntries = new List<TomcatLevelLogEntry>();
            _tomcat_ManagerEntries = new List<TomcatLevelLogEntry>();
            _sdnLogEntries = new List<MainSdnLogEntry>();
            _sdnLocalImpplementationManagementEntries = new List<SdnLogEntry>();
            _postgreEntries = new List<PostgreLogEntry>();
            _logPath = logFilesPath;
            // Both bounds start at the same instant, so ChooseDate with untouched dates matches
            // only entries stamped exactly at construction time.
            StartDate = System.DateTime.Now;
            EndDate = System.DateTime.Now;
            Filter = DateFilter.NoFilter;
        }

        /// <summary>
        /// Returns an empty string when the folder was read, otherwise the message built by the
        /// private overload.
        /// </summary>
        public string ReadLogs()
        {
            return ReadLogs(_logPath);
        }

        /// <summary>
        /// An unchanged filter is skipped, except ChooseDate, because StartDate and EndDate may
        /// have changed while the filter value stayed the same.
        /// </summary>
        public void FilterAllGrids(DateFilter filter)
        {
            // For example, calling with LastHour twice rebuilds only once, so entries read in
            // between do not reach the filtered LastHour view until another filter value is
            // applied; ChooseDate always rebuilds.
            if (Filter != filter || filter == DateFilter.ChooseDate)
            {
                Filter = filter;
                // Each filtered list is a fresh list built from the matching raw list; the raw
                // lists are left unchanged.
                _filteredTomcat_CatalinaEntries = FilterGrid<TomcatLevelLogEntry>(_tomcat_CatalinaEntries, filter);
                _filteredTomcatLocalhostAccessEntries = FilterGrid<AccessLogEntry>(_tomcat_LocalhostAccessEntries, filter);
                _filteredTomcat_HostManagerEntries = FilterGrid<TomcatLevelLogEntry>(_tomcat_HostManagerEntries, filter);
                _filteredTomcat_LocalhostEntries = FilterGrid<TomcatLevelLogEntry>(_tomcat_LocalhostEntries, filter);
                _filteredTomcat_ManagerEntries = FilterGrid<TomcatLevelLogEntry>(_tomcat_ManagerEntries, filter);
                _filteredPostgreEntries = FilterGrid<PostgreLogEntry>(_postgreEntries, filter);
                _filteredSdnLogEntries = FilterGrid<MainSdnLogEntry>(_sdnLogEntries, filter);
            }
        }

        /// <summary>
        /// NoFilter and any other unhandled value give an empty list.
        /// </summary>
        private List<T> FilterGrid<T>(List<T> sourceList, DateFilter filter) where T:SdnLogEntry
        {
            // This starting value is what comes back for NoFilter.
            List<T> entries = new List<T>();

            // Lines whose date could not be parsed carry DateTime.MinValue, so the LastHour,
            // LastWeek and Today cases always drop them, and ChooseDate drops them unless
            // StartDate is MinValue.
            switch (filter)
            {
                case DateFilter.LastHour:
                    // Captured once so the lower and upper bounds come from the same instant.
                    DateTime now = System.DateTime.Now;
                    DateTime hourBack = now.AddHours(-1);
                    // The lower bound is rounded down to the full hour: at 14:37:20 it becomes
                    // 13:00:00, so up to two hours can show.
                    hourBack = hourBack.Add(new System.TimeSpan(0, -hourBack.Minute, -hourBack.Second));
                    // The upper bound is now, so entries with timestamps later than the current
                    // time are excluded.
                    entries = sourceList.Where(entry => entry.Date >= hourBack && entry.Date <= now).ToList();
                    break;
                case DateFilter.LastWeek:
                    // Today minus its weekday number (Sunday counts as 7) minus six; on Wednesday the 10th
                    // this gives Sunday the 7th minus six, which is Monday the 1st.
                    int dayOfWeek = DateTime.Today.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)DateTime.Today.DayOfWeek;
                    // On Sunday the 14th, dayOfWeek is 7, so the date goes back to Sunday the 7th
                    // and then six more days to Monday the 1st.
                    DateTime startOfLastWeek = DateTime.Today.AddDays(dayOfWeek * (-1)).AddDays(-6);
                    // Entries from that day on match, so the whole last week is shown.
                    entries = sourceList.Where(entry => entry.Date.Date >= startOfLastWeek.Date).ToList();
                    break;
                case DateFilter.Today:
                    // Only the date part is compared, so every entry of the current calendar day
                    // matches, whatever its time.
                    DateTime today = System.DateTime.Now;
                    entries = sourceList.Where(entry => entry.Date.Date == today.Date).ToList();
                    break;
                case DateFilter.ChooseDate:
                    // Both bounds are inclusive and compare full timestamps, so EndDate must carry
                    // the wanted time of day.
                    entries = sourceList.Where(entry => entry.Date >= StartDate && entry.Date <= EndDate).ToList();
                    break;
            }

            return entries;
        }

        /// <summary>
        /// Returns an empty string on success, otherwise a user-facing message; on several read
        /// errors only the last one is kept.
        /// </summary>
        private string ReadLogs(string logFilesPath)
        {
            // Each failing branch below overwrites this value rather than appending to it.
            string errors = "";
            if (System.IO.Directory.Exists(logFilesPath))
            {
                DirectoryInfo dir = new DirectoryInfo(logFilesPath);
                // Only files directly in this folder are listed; subfolders are not searched.
                FileInfo[] fileInfos = dir.GetFiles("*.log");
                if (fileInfos.Length > 0)
                {
                    // Collected paths are deleted after reading so the deletion does not run while
                    // the files are being enumerated and read.
                    List<string> emptyFilesToDelete = new List<string>();

                    foreach (FileInfo fileInfo in fileInfos)
                    {
                        if (fileInfo.Exists)
                        {
                            // A zero-length file is never opened or read; it is only queued for
                            // deletion.
                            if (fileInfo.Length == 0)
                            {
                                emptyFilesToDelete.Add(fileInfo.FullName);
                            }
                            else
                            {
                                // The try covers the whole file, so a failure partway through
                                // keeps the entries already added from earlier lines of that file
                                // and skips the rest of it.
                                try
                                {
                                    // FileShare.ReadWrite lets the file be read while the server
                                    // still has it open for writing.
                                    using (FileStream stream = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                                    {
                                        // The files are read as Latin-1.
                                        using (StreamReader reader = new StreamReader(stream, System.Text.Encoding.GetEncoding("iso-8859-1")))
                                        {
                                            // ReadLine returns null at the end of the stream,
                                            // which ends the loop; empty lines are skipped without
                                            // creating an entry.
                                            string line = reader.ReadLine();
                                            while (line != null)
                                            {
                                                // Lines that are read but match no prefix are
                                                // dropped without notice.
                                                if (!string.IsNullOrEmpty(line))
                                                {
                                                    // The order of these prefix checks matters:
                                                    // "tomcat_localhost_access" has to be tested before
                                                    // "tomcat_localhost", which is a prefix of it. "sdn"
                                                    // is tested before
                                                    // "implementationlocalsdnmanagement", but the two do
                                                    // not overlap.
                                                    if (fileInfo.Name.ToLower().StartsWith(_tomcat_CatalinaLogName))
                                                    {
                                                        // The entry constructor parses the line itself, and
                                                        // the entry is added even when parsing found no date
                                                        // header.
                                                        TomcatLevelLogEntry logEntry = new TomcatLevelLogEntry(line);
                                                        _tomcat_CatalinaEntries.Add(logEntry);
                                                    }
                                                    else if (fileInfo.Name.ToLower().StartsWith(_tomcat_HostManagerLogName))
                                                    {
                                                        TomcatLevelLogEntry logEntry = new TomcatLevelLogEntry(line);
                                                        _tomcat_HostManagerEntries.Add(logEntry);
                                                    }
                                                    else if (fileInfo.Name.ToLower().StartsWith(_tomcat_LocalhostAccessLogName))
                                                    {
                                                        // Access log lines get their own entry type and
                                                        // list, separate from the level-based Tomcat logs.
                                                        AccessLogEntry logEntry = new AccessLogEntry(line);
                                                        _tomcat_LocalhostAccessEntries.Add(logEntry);
                                                    }
                                                    else if (fileInfo.Name.ToLower().StartsWith(_tomcat_LocalhostLogName))
                                                    {
                                                        TomcatLevelLogEntry logEntry = new TomcatLevelLogEntry(line);
                                                        _tomcat_LocalhostEntries.Add(logEntry);
                                                    }
                                                    else if (fileInfo.Name.ToLower().StartsWith(_tomcat_ManagerLogName))
                                                    {
                                                        TomcatLevelLogEntry logEntry = new TomcatLevelLogEntry(line);
                                                        _tomcat_ManagerEntries.Add(logEntry);
                                                    }
                                                    else if (fileInfo.Name.ToLower().StartsWith(_sdnLogName))
                                                    {
                                                        // MainSdnLogEntry also takes host, level and path
                                                        // out of the text after the date header.
                                                        MainSdnLogEntry logEntry = new MainSdnLogEntry(line);
                                                        _sdnLogEntries.Add(logEntry);
                                                    }
                                                    else if (fileInfo.Name.ToLower().StartsWith(_sdnImplementationLogName))
                                                    {
                                                        // Only the base parse runs here, so these entries
                                                        // keep just the date and the remaining text.
                                                        SdnLogEntry logEntry = new SdnLogEntry(line);
                                                        _sdnLocalImpplementationManagementEntries.Add(logEntry);
                                                    }
                                                    else if (fileInfo.Name.ToLower().StartsWith(_postgreLogName))
                                                    {
                                                        // Lines from files whose names start with postgresql
                                                        // are parsed as PostgreLogEntry.
                                                        PostgreLogEntry logEntry = new PostgreLogEntry(line);
                                                        _postgreEntries.Add(logEntry);
                                                    }
                                                }
                                                // Reading the next line here, after the empty-line
                                                // check, keeps empty lines from ending the loop
                                                // early.
                                                line = reader.ReadLine();
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // The message names the full path and the exception text;
                                    // reading moves on to the next file.
                                    errors = string.Format("Folgender Fehler trat beim Einlesen des Protokolls \"{0}\" auf: {1}", fileInfo.FullName, ex.Message);
                                }
                            }
                        }
                    }

                    // Empty files are deleted only after the loop over all files has finished.
                    foreach (string fileToDelete in emptyFilesToDelete)
                    {
                        try
                        {
                            // A file deleted here is gone before the next ReadLogs call, so it is
                            // not queued again.
                            System.IO.File.Delete(fileToDelete);
                        }
                        catch 
                        {
                            // ignore if empty log files cannot be deleted
                        }
                    }
                }
                else
                {
                    // Returned when the folder exists but holds no .log files; nothing is read or
                    // deleted.
                    errors = "Keine Dateien unter dem angegebenen Pfad gefunden.";
                }
            }
            else
            {
                // Returned when the folder does not exist; no list is touched.
                errors = "Der Pfad existiert nicht.";
            }
            // The caller can tell success from failure only by checking for an empty string.
            return errors;
        }

        /// <summary>
        /// Only the raw lists are released; the filtered lists keep their references.
        /// </summary>
        public void Dispose()
        {
            // Afterwards, with NoFilter set, the list properties return null, and a later ReadLogs
            // call fails on the first Add inside its try, so that failure comes back only as an
            // error message.
            _tomcat_CatalinaEntries = null;
            _tomcat_HostManagerEntries = null;
            _tomcat_LocalhostAccessEntries = null;
            _tomcat_LocalhostEntries = null;
            _tomcat_ManagerEntries = null;
            _sdnLogEntries = null;
            _sdnLocalImpplementationManagementEntries = null;
            _postgreEntries = null;
        }
    }
}
