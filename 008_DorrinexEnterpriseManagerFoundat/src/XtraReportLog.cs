using DevExpress.XtraReports.UI;

namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    /// <summary>
    /// Druckbericht eines Protokolls (Abschnitte mit ihren Einträgen).
    /// </summary>
    public class XtraReportLog : XtraReport
    {
        public string LogName { get; private set; }

        public void SetLogName(string logName)
        {
            LogName = logName;
        }
    }
}
