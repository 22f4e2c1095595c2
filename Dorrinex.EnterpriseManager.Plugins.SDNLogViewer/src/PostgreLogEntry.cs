/*
 * Parses a PostgreSQL log line: after the base class strips the date, the remainder is matched for
 * a bracketed user@name pair, an optional dotted host, a PID and a severity word, and Text is cut
 * down to the message after them. Each field keeps its default when the pattern does not match.
 */
using System.Text.RegularExpressions;

namespace Dorrinex.EnterpriseManager.Plugins.SDNLogViewer
{
    public class PostgreLogEntry : SdnLogEntry
    {
        /// <summary>
        /// The host group may be empty, yet the single spaces before and after it and the two
        /// spaces after the colon must still be present for a match.
        /// </summary>
        public const string UserHostPIdRegex = @"\[(?<user>[a-z]*@[a-z]*)\s(?<host>([0-9]*\.[0-9]*\.[0-9]*\.[0-9]*)?)\sPID=(?<pid>[0-9]*)\](?<severity>[A-Z]*):\s\s(?<text>.*)";
        public enum EntrySeverity
        {
            None,
            Info,
            Anweisung,
            Warnung,
            Fehler,
            Log,
            Fatal,
            Panic
        }
        public EntrySeverity Severity { get; set; }
        public string User { get; set; }
        public string RemoteHostName { get; set; }
        public int PId { get; set; }

        private Regex _userHostPId = new Regex(UserHostPIdRegex, RegexOptions.IgnoreCase);

        public PostgreLogEntry(System.DateTime date, string text, EntrySeverity severity, string user, string remoteHostName, int pid)
            : base(date, text)
        {
            Severity = severity;
            User = user;
            RemoteHostName = remoteHostName;
            PId = pid;
        }

        public PostgreLogEntry(string line)
            : base(line)
        {
            Match matchUserHostPid = _userHostPId.Match(Text);
            if (matchUserHostPid.Groups[0].Success)
            {
                User = matchUserHostPid.Groups["user"].Value.Trim();
                RemoteHostName = matchUserHostPid.Groups["host"].Value.Trim();

                int parsedPid = 0;
                int.TryParse(matchUserHostPid.Groups["pid"].Value.Trim(), out parsedPid);
                PId = parsedPid;

                EntrySeverity parsedSeverity;
                // Case-insensitive, so LOG or FATAL map to Log and Fatal; an unknown word leaves
                // Severity at None, the enum's default value.
                if (System.Enum.TryParse<EntrySeverity>(matchUserHostPid.Groups["severity"].Value.Trim(), true, out parsedSeverity))
                {
                    Severity = parsedSeverity;
                }
                Text = matchUserHostPid.Groups["text"].Value.Trim();
            }
        }
    }
}
