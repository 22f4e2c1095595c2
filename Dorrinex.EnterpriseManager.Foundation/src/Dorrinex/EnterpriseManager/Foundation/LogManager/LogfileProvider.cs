/*
 * Maps each log content type to a base directory and builds listings, readers and writers for the
 * per-plugin folders beneath it. The constructor fills LogfileDirectories once, and every other
 * method resolves paths through GetDirectory. GetDirectory returns "" for an unmapped type, so an
 * empty log path makes listings return null or empty, and writers then fall back to paths relative
 * to the working directory. FileEncoding is shared with LogfileWriter, so reading and writing use
 * the same ISO-8859-1 encoding.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Dorrinex.App.Setup.LogViewer;

namespace Dorrinex.EnterpriseManager.Foundation.LogManager
{
    /// <summary>
    /// Die Protokolle unter einem Protokollpfad: je Plugin ein Ordner &lt;Pfad&gt;\&lt;Plugin&gt; mit
    /// &lt;Plugin&gt;-Aktuell.log (letzter Lauf) und &lt;Plugin&gt;-Historie.log (alle Läufe).
    /// SQLite-Protokolle liegen im Datenbank-Protokollpfad, wenn einer gesetzt ist.
    /// </summary>
    public class LogfileProvider
    {
        internal static readonly Encoding FileEncoding = Encoding.GetEncoding("iso-8859-1");

        public IDictionary<LogfileContentType, string> LogfileDirectories { get; private set; }

        public LogfileProvider(string logPath, string databaseLogPath)
        {
            LogfileDirectories = new Dictionary<LogfileContentType, string>();
            // With no log path, no type gets an entry, so GetDirectory returns "" for all of them.
            if (string.IsNullOrEmpty(logPath))
            {
                return;
            }
            foreach (LogfileContentType contentType in Enum.GetValues(typeof(LogfileContentType)))
            {
                if (contentType != LogfileContentType.None)
                {
                    // Only SQLite is redirected, and only when databaseLogPath is non-empty. For
                    // example, logPath C:\Logs and databaseLogPath D:\Db give SQLite → D:\Db,
                    // while ResultLog, SageReport and SecurityRelevant → C:\Logs.
                    LogfileDirectories[contentType] = contentType == LogfileContentType.SQLite && !string.IsNullOrEmpty(databaseLogPath) ? databaseLogPath : logPath;
                }
            }
        }

        public LogfileType GetTypeFromContentType(LogfileContentType contentType)
        {
            // ResultLog → SQLDataUpdate, SageReport → Nitgen, SQLite → WebAndPlugin. None and
            // SecurityRelevant both fall through to the default, Web.
            switch (contentType)
            {
                case LogfileContentType.ResultLog:
                    return LogfileType.SQLDataUpdate;
                case LogfileContentType.SageReport:
                    return LogfileType.Nitgen;
                case LogfileContentType.SQLite:
                    return LogfileType.WebAndPlugin;
                default:
                    return LogfileType.Web;
            }
        }

        private string GetDirectory(LogfileContentType contentType)
        {
            string directory;
            return LogfileDirectories.TryGetValue(contentType, out directory) ? directory : "";
        }

        /// <summary>
        /// Die Plugin-Ordner unter dem Pfad dieses Inhalts; null, wenn es den Pfad nicht gibt.
        /// </summary>
        public List<string> SelectPluginLogFolders(LogfileContentType contentType)
        {
            string directory = GetDirectory(contentType);
            if (directory.Length == 0 || !Directory.Exists(directory))
            {
                return null;
            }
            // Returns folder names only, not full paths, sorted with the default culture-sensitive
            // string comparison.
            return Directory.GetDirectories(directory).Select(Path.GetFileName).OrderBy(x => x).ToList();
        }

        /// <summary>
        /// Die Protokolldateien im Ordner des Plugins.
        /// </summary>
        public List<LogfileInfo> SelectLogfiles(string plugin, LogfileContentType contentType)
        {
            string directory = GetDirectory(contentType);
            // A missing plugin folder yields an empty list, unlike SelectPluginLogFolders, which
            // returns null for a missing base path.
            if (directory.Length == 0 || !Directory.Exists(Path.Combine(directory, plugin)))
            {
                return new List<LogfileInfo>();
            }
            // Lists only files directly in the folder, sorted by name; the creation and write
            // times are local times.
            return new DirectoryInfo(Path.Combine(directory, plugin)).GetFiles()
                .OrderBy(x => x.Name)
                .Select(x => new LogfileInfo { Name = x.Name, FullName = x.FullName, CreateDate = x.CreationTime, ModificationDate = x.LastWriteTime })
                .ToList();
        }

        public string ReadLogfileContent(LogfileInfo logfile)
        {
            // A null entry, or a file deleted since it was listed, gives "" instead of an
            // exception.
            if (logfile == null || !File.Exists(logfile.FullName))
            {
                return "";
            }
            return File.ReadAllText(logfile.FullName, FileEncoding);
        }

        /// <summary>
        /// Ein Schreiber für das Protokoll des Plugins (bzw. des Vorgangs) pathOrTitle, oder für
        /// die Datei, wenn ein absoluter Pfad übergeben wird.
        /// </summary>
        public ILogfileWriter CreateNewLogfileWriter(string pathOrTitle, LogfileType type, LogfileContentType contentType)
        {
            // A rooted path selects the single-file writer, which appends each section, and its
            // title becomes the file name without extension.
            if (Path.IsPathRooted(pathOrTitle))
            {
                return new LogfileWriter(pathOrTitle);
            }
            // Otherwise pathOrTitle is both the plugin folder and the file-name prefix. For
            // example, "Backup" under C:\Logs writes into C:\Logs\Backup\Backup plus the
            // current-log and history-log suffixes.
            return new LogfileWriter(Path.Combine(GetDirectory(contentType), pathOrTitle), pathOrTitle);
        }

        /// <summary>
        /// Ein Leser für das Protokoll des Plugins, oder für "&lt;Plugin&gt;\&lt;Datei&gt;.log" das
        /// Protokoll, zu dem diese Datei gehört.
        /// </summary>
        public ILogfileReader CreateNewLogfileReader(string plugin, LogfileType type, LogfileContentType contentType)
        {
            string directory = Path.Combine(GetDirectory(contentType), plugin);
            string name = plugin;
            // A name ending in ".log", in any case, is read as Plugin\File.log. The folder becomes
            // that file's directory, and the file name loses its first matching suffix to give the
            // log's base name.
            if (plugin.ToLower().EndsWith(".log"))
            {
                directory = Path.GetDirectoryName(directory);
                name = Path.GetFileName(plugin);
                // The current-log and history-log suffixes are tried before the bare ".log", and
                // only the first match is cut off.
                foreach (var suffix in new[] { HistoryFileReader.CurrentLogName, HistoryFileReader.HistoryLogName, ".log" })
                {
                    if (name.EndsWith(suffix, StringComparison.OrdinalIgnoreCase))
                    {
                        name = name.Substring(0, name.Length - suffix.Length);
                        break;
                    }
                }
            }
            return new HistoryFileReader(directory, name);
        }
    }
}
