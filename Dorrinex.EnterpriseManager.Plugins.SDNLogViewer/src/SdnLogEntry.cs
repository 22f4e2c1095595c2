/*
 * Base parser for the log entry types: it reads a bracketed date in the line into Date and leaves
 * the text after the bracket in Text, which the subclasses parse further.
 */
using System.Text.RegularExpressions;

namespace Dorrinex.EnterpriseManager.Plugins.SDNLogViewer
{
    public class SdnLogEntry
    {
        public const string DateRegex = @"\[(?<date>[0-9]*-[0-9]*-[0-9]*\s[0-9]*:[0-9]*:[0-9]*(\s[A-Z]*)*)\](?<text>.*)";
        public System.DateTime Date { get; set; }
        public string Text { get; set; }

        private Regex _dateText = new Regex(DateRegex, RegexOptions.IgnoreCase);
        
        public SdnLogEntry(System.DateTime date, string text)
        {
            Date = date;
            Text = text;
        }
        
        public SdnLogEntry(string line) 
        {
            // Defaults that remain when the line has no bracketed date or the date cannot be
            // parsed.
            Date = System.DateTime.MinValue;
            Text = string.Empty;

            Match matchLine = _dateText.Match(line);
            if (matchLine.Groups[0].Success)
            {
                System.DateTime parsedDate;
                // Zone abbreviations are replaced by hour offsets that DateTime.TryParse can read,
                // e.g. a trailing CEST becomes +2 and MEZ becomes +1.
                if (System.DateTime.TryParse(matchLine.Groups["date"].Value.Replace("CEST", "+2").Replace("MESZ", "+2").Replace("CET", "+1").Replace("MEZ", "+1"), out parsedDate))
                {
                    Date = parsedDate;
                }
                if (matchLine.Groups.Count > 2 && matchLine.Groups["text"] != null)
                {
                    Text = matchLine.Groups["text"].Value.Trim();
                }
            }
        }
    }
}
