using System;
using System.IO;
using System.Linq;
using System.Text;
using Dorrinex.EnterpriseManager.Foundation.Framework;
using Dorrinex.EnterpriseManager.Foundation.LogManager;
using Xunit;
using Application = Dorrinex.EnterpriseManager.Foundation.Framework.Application;

namespace Dorrinex.Tests.P008
{
    [Collection("Foundation")]
    public class LogfileTests
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding("iso-8859-1");
        private static readonly DateTime Yesterday = DateTime.Today.AddDays(-1);
        private static readonly DateTime LastWeek = DateTime.Today.AddDays(-7);

        private static string Section(DateTime start, params object[] entries)
        {
            var text = new StringBuilder($"[Start: Datensicherung {start:yyyy-MM-dd HH:mm:ss}]\n");
            for (int i = 0; i < entries.Length; i += 2)
            {
                text.Append($"{(DateTime)entries[i]:yyyy-MM-dd HH:mm:ss}={entries[i + 1]}\n");
            }
            return text.Append("[End: Datensicherung]\n").ToString();
        }

        /// <summary>A plug-in log folder with last week's and yesterday's runs in the history.</summary>
        private static LogfileProvider PrepareLogs()
        {
            var dir = FoundationTestSupport.NewSettings();
            var logs = Path.Combine(dir, "protokolle");
            Application.Instance.CurrentConfiguration = new Configuration("Test", dir, logs);
            Directory.CreateDirectory(Path.Combine(logs, "Datensicherung"));
            File.WriteAllText(Path.Combine(logs, "Datensicherung", "Datensicherung-Historie.log"),
                Section(LastWeek.AddHours(9), LastWeek.AddHours(9), "Kopieren")
                + Section(Yesterday.AddHours(10), Yesterday.AddHours(10), "Löschen", Yesterday.AddHours(12), "Prüfen"), Latin1);
            return Application.Instance.LogfileProvider;
        }

        private static ILogfileReader Reader(LogfileProvider provider)
        {
            return provider.CreateNewLogfileReader("Datensicherung", provider.GetTypeFromContentType(LogfileContentType.ResultLog), LogfileContentType.ResultLog);
        }

        [Fact]
        public void ResultLogIsWrittenAndReadBackInBothViewsAndEveryFilter()
        {
            var provider = PrepareLogs();
            var writer = provider.CreateNewLogfileWriter("Datensicherung", LogfileType.SQLDataUpdate, LogfileContentType.ResultLog);
            writer.WriteLine("FO-DB: Wert=5 ERFOLGREICH");
            writer.Save(null);

            var reader = Reader(provider);
            reader.ChangeView(1);
            Assert.Equal(new[] { "Alles", "1 Stunde" }, reader.GetFilters());
            Assert.Equal("FO-DB: Wert=5 ERFOLGREICH", Assert.Single(Assert.Single(reader.LogContent).Entries).Text);
            // "1 Stunde" starts at the full hour before: after midnight that lies on the day before.
            if (DateTime.Now.Hour > 0)
            {
                reader.ChangeFilter("1 Stunde", "");
                Assert.Single(reader.LogContent);
            }

            reader.ChangeView(2);
            Assert.Equal(new[] { "Alles", "Letzter Tag", "Letzte Woche", "Zeitraum angeben:" }, reader.GetFilters());
            Assert.Equal(new[] { LastWeek, Yesterday, DateTime.Today }, reader.LogContent.Select(x => x.GetDateTime().Date));
            reader.ChangeFilter("Letzter Tag", "");
            Assert.Equal(Yesterday, Assert.Single(reader.LogContent).GetDateTime().Date);
            reader.ChangeFilter("Letzte Woche", "");
            Assert.Contains(reader.LogContent, x => x.GetDateTime().Date == LastWeek);
            Assert.DoesNotContain(reader.LogContent, x => x.GetDateTime().Date == DateTime.Today);
            reader.ChangeFilter("Zeitraum angeben:", $"{Yesterday.AddHours(11)};{Yesterday.AddHours(13)}");
            Assert.Equal("Prüfen", Assert.Single(Assert.Single(reader.LogContent).Entries).Text);
        }

        [Fact]
        public void RangeWithStartAfterEndOrWithoutSectionsShowsNothing()
        {
            var reader = Reader(PrepareLogs());
            reader.ChangeView(2);
            reader.ChangeFilter("Zeitraum angeben:", $"{Yesterday.AddHours(13)};{Yesterday.AddHours(11)}");
            Assert.Empty(reader.LogContent);
            reader.ChangeFilter("Zeitraum angeben:", $"{DateTime.Today.AddDays(-30)};{DateTime.Today.AddDays(-20)}");
            Assert.Empty(reader.LogContent);
        }

        [Fact]
        public void PluginLogFilesAreListedReadClearedAndDeleted()
        {
            var provider = PrepareLogs();
            var writer = provider.CreateNewLogfileWriter("Datensicherung", LogfileType.SQLDataUpdate, LogfileContentType.ResultLog);
            writer.WriteLine("Sicherung fertig");
            writer.Save(null);

            Assert.Equal(new[] { "Datensicherung" }, provider.SelectPluginLogFolders(LogfileContentType.ResultLog));
            var files = provider.SelectLogfiles("Datensicherung", LogfileContentType.ResultLog);
            Assert.Equal(new[] { "Datensicherung-Aktuell.log", "Datensicherung-Historie.log" }, files.Select(x => x.Name));
            Assert.Contains("=Löschen", provider.ReadLogfileContent(files[1]));
            Assert.Contains("=Sicherung fertig", provider.ReadLogfileContent(files[1]));

            var type = provider.GetTypeFromContentType(LogfileContentType.ResultLog);
            provider.CreateNewLogfileWriter(files[1].FullName, type, LogfileContentType.ResultLog).Clear();
            Assert.Equal("", provider.ReadLogfileContent(files[1]));
            var deleter = provider.CreateNewLogfileWriter(files[0].FullName, type, LogfileContentType.ResultLog);
            Assert.True(deleter.AllowDelete && deleter.Delete());
            Assert.Equal(new[] { "Datensicherung-Historie.log" }, provider.SelectLogfiles("Datensicherung", LogfileContentType.ResultLog).Select(x => x.Name));
        }
    }
}
