/*
 * Parses a main log line: after the base class strips the date, a leading bracketed host, a level
 * word and a dotted path plus number are read into properties and cut from the start of Text.
 */
using System.Text.RegularExpressions;

namespace Dorrinex.EnterpriseManager.Plugins.SDNLogViewer
{
    public class MainSdnLogEntry : SdnLogEntry
    {
        /// <summary>
        /// Anchored at the start of the remainder; with IgnoreCase the level and path character
        /// classes match letters of either case.
        /// </summary>
        public const string LevelHostRegex = @"^\[(?<host>[a-z0-9.-]*)\]\s(?<level>[A-Z]*)\s(?<path>[a-z.]*\s[0-9]*)";
        public string Host { get; set; }
        public string Level { get; set; }
        public string PathLine { get; set; }

        private Regex _levelHost = new Regex(LevelHostRegex, RegexOptions.IgnoreCase);

        public MainSdnLogEntry(System.DateTime date, string text, string host, string level, string pathLine)
            : base(date, text)
        {
            Host = host;
            Level = level;
            PathLine = pathLine;
        }

        public MainSdnLogEntry(string line)
            : base(line)
        {
            Match matchLevelHost = _levelHost.Match(Text);
            if (matchLevelHost.Groups[0].Success)
            {
                Host = matchLevelHost.Groups["host"].Value.Trim();
                Level = matchLevelHost.Groups["level"].Value.Trim();
                PathLine = matchLevelHost.Groups["path"].Value.Trim();
                // Only the matched prefix is removed, so Text keeps the message that followed it.
                Text = Text.Remove(matchLevelHost.Groups[0].Index, matchLevelHost.Groups[0].Length).Trim();
            }
        }
    }
}
