/*
 * Parses a Tomcat line by reading the first bracketed word after the date as its logging level.
 */
using System.Text.RegularExpressions;

namespace Dorrinex.EnterpriseManager.Plugins.SDNLogViewer
{
    public class TomcatLevelLogEntry : SdnLogEntry
    {

        public const string LevelRegex = @"\[(?<level>[A-Z]*)\]";
        public enum LoggingLevel
        {
            None,
            Info,
            Warning,
            Severe
        }

        public LoggingLevel Level { get; set; }

        private Regex _level = new Regex(LevelRegex, RegexOptions.IgnoreCase);
        
        public TomcatLevelLogEntry(System.DateTime date, string text, LoggingLevel level)
            : base(date, text)
        {
            Level = level;
        }

        public TomcatLevelLogEntry(string line) 
            : base(line)
        {
            Match matchLevel = _level.Match(Text);
            LoggingLevel parsedLevel;
            // Only the first bracket is tried; a word outside the enum, such as DEBUG, leaves
            // Level at None and Text unchanged, while [SEVERE] sets Severe and is removed from
            // Text.
            if (matchLevel.Groups[0].Success && System.Enum.TryParse<LoggingLevel>(matchLevel.Groups["level"].Value.Trim(), true, out parsedLevel))
            {
                Level = parsedLevel;
                Text = Text.Remove(matchLevel.Groups[0].Index, matchLevel.Groups[0].Length).Trim();
            }
        }
    }
}
