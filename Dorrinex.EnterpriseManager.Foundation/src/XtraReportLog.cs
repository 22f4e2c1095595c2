using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using Dorrinex.EnterpriseManager.Foundation.LogManager;

namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    /// <summary>
    /// Druckbericht eines Protokolls: der Protokollname, dann je Abschnitt sein Name (sein Zeitpunkt) mit
    /// seinen Einträgen (Uhrzeit, Text). DataSource ist die Liste der LogSection.
    /// </summary>
    public class XtraReportLog : XtraReport
    {
        public string LogName { get; private set; }

        public void SetLogName(string logName)
        {
            LogName = logName;
            DisplayName = "Protokoll " + logName;
        }

        public override IList<string> GetLines()
        {
            List<string> lines = new List<string> { DisplayName, "" };
            IEnumerable<LogSection> sections = DataSource as IEnumerable<LogSection>;
            if (sections != null)
            {
                foreach (LogSection section in sections)
                {
                    lines.Add(section.Name);
                    foreach (LogEntry entry in section.Entries)
                    {
                        lines.Add("        " + entry.Time + "   " + entry.Text);
                    }
                    lines.Add("");
                }
            }
            return lines;
        }
    }
}
