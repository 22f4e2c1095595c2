/*
 * Parses an access-log line: the base class takes the bracketed date off the front, then the
 * remainder is matched for a bracketed IPv4-style host, a quoted request text, a status code and a
 * byte count.
 */
using System.Text.RegularExpressions;

namespace Dorrinex.EnterpriseManager.Plugins.SDNLogViewer
{
    public class AccessLogEntry : SdnLogEntry
    {
        /// <summary>
        /// Status and bytes each accept a dash; a dash fails TryParse, so that property is left at
        /// 0.
        /// </summary>
        public const string HostStatusBytesRegex = @"\[(?<host>[0-9]*\.[0-9]*\.[0-9]*\.[0-9]*)\]\s\""(?<text>.*)\""\s(?<status>[0-9]+|-)\s(?<bytes>[0-9]+|-)";
        public string Host { get; set; }
        public int StatusCodeResponse { get; set; }
        public long BytesSent { get; set; }

        private Regex _hostStatusBytes = new Regex(HostStatusBytesRegex, RegexOptions.IgnoreCase);

        public AccessLogEntry(System.DateTime date, string text, string host, int statusCode, long bytesSent)
            : base(date, text)
        {
            Host = host;
            StatusCodeResponse = statusCode;
            BytesSent = bytesSent;
        }

        public AccessLogEntry(string line)
            : base(line)
        {
            Match matchHostStatusBytes = _hostStatusBytes.Match(Text);
            if (matchHostStatusBytes.Groups[0].Success)
            {
                Host = matchHostStatusBytes.Groups["host"].Value.Trim();

                int parsedStatus = 0;
                int.TryParse(matchHostStatusBytes.Groups["status"].Value.Trim(), out parsedStatus);
                StatusCodeResponse = parsedStatus;

                long parsedBytes = 0;
                long.TryParse(matchHostStatusBytes.Groups["bytes"].Value.Trim(), out parsedBytes);
                BytesSent = parsedBytes;

                // Text becomes just the quoted part, e.g. a remainder whose quoted part is GET /x
                // followed by 200 and a dash leaves Text GET /x, status 200 and bytes 0.
                Text = matchHostStatusBytes.Groups["text"].Value.Trim();
            }
        }
    }
}
