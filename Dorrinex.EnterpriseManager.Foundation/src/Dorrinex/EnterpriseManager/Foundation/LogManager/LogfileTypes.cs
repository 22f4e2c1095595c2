using System;
using System.Collections.Generic;

namespace Dorrinex.EnterpriseManager.Foundation.LogManager
{
    /// <summary>
    /// Inhalt einer Protokolldatei. None (0) steht für "kein Inhalt" und wird übersprungen.
    /// </summary>
    public enum LogfileContentType
    {
        None,
        ResultLog,
        SageReport,
        SQLite,
        SecurityRelevant
    }

    /// <summary>
    /// Art, in der ein Protokoll geschrieben wird.
    /// </summary>
    public enum LogfileType
    {
        Nitgen,
        Web,
        WebAndPlugin,
        SQLDataUpdate
    }

    public class LogfileInfo
    {
        public string Name { get; set; }

        public string FullName { get; set; }

        public DateTime CreateDate { get; set; }

        public DateTime ModificationDate { get; set; }
    }

    /// <summary>
    /// Schreibt ein Protokoll.
    /// </summary>
    public interface ILogfileWriter
    {
        /// <summary>Ob die Datei gelöscht werden darf (sonst nur geleert).</summary>
        bool AllowDelete { get; }

        bool Delete();

        void Clear();

        void WriteLine(string text);

        /// <summary>
        /// Schreibt die Zeilen als einen Abschnitt und versendet ihn mit mailConfig (null: die
        /// globalen E-Mail-Einstellungen), wenn der Versand dort eingeschaltet ist.
        /// </summary>
        void Save(EMailConfig mailConfig);
    }

    /// <summary>
    /// Liest ein Protokoll: aktuelle Ansicht (1) oder Historie (2), gefiltert nach Zeit.
    /// </summary>
    public interface ILogfileReader
    {
        List<LogSection> LogContent { get; }

        void ChangeView(int view);

        /// <summary>Die Filter der Ansicht; der erste zeigt alles.</summary>
        List<string> GetFilters();

        void ChangeFilter(string filter, string filterData);
    }
}
