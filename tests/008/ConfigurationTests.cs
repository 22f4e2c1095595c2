/*
 * Exercises the application's configuration layer through its WinForms dialogs: installation
 * registration, global log and mail settings, data path and server selection, and per-plugin
 * settings. Every test starts from a settings folder made by NewSettings. It fills dialog controls
 * found by name, presses buttons with Click and catches message boxes with CloseMessageBoxes. It
 * then checks Application.Instance, often after Application.Restart, so only values that were
 * persisted count. The mail test starts a local aiosmtpd server on a free port and reads the
 * delivered message from its mailbox folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Dorrinex.EnterpriseManager.Foundation.Framework;
using Dorrinex.EnterpriseManager.Foundation.Plugin;
using Dorrinex.EnterpriseManager.Foundation.UI;
using Dorrinex.EnterpriseManager.Host;
using Xunit;
using Application = Dorrinex.EnterpriseManager.Foundation.Framework.Application;
using static Dorrinex.Tests.P008.FoundationTestSupport;

namespace Dorrinex.Tests.P008
{
    using Configuration = Dorrinex.EnterpriseManager.Foundation.Framework.Configuration;

    /// <summary>
    /// Shares the Foundation collection with the export tests, so xUnit runs them one at a time
    /// against the shared Application.Instance.
    /// </summary>
    [Collection("Foundation")]
    public class ConfigurationTests
    {
        /// <summary>
        /// The dialog starts from the default log path. ButtonEdit derives from TextEdit, so
        /// Find&lt;TextEdit&gt; reaches the folder field.
        /// </summary>
        private static DorrinexInstallationPfad PathDialog(string name, string installation)
        {
            var dialog = new DorrinexInstallationPfad(Application.GetDefaultLogFilePath());
            Find<TextEdit>(dialog, "textEditBezeichnung").Text = name;
            Find<TextEdit>(dialog, "buttonEditDorrinexPfad").Text = installation;
            return dialog;
        }

        [Fact]
        public void NewInstallationWithItsDatabasesIsCurrentAfterARestart()
        {
            var dir = NewSettings();
            // letter case counts on this file system: the folder is found as typed
            var installation = Path.Combine(dir, "Kanzlei-Nord");
            Directory.CreateDirectory(installation);
            // Two sections on srv01. KANZLEI has a Name key and MANDANTEN has none, and the
            // expected names Kanzlei and MANDANTEN show that the section name is used when Name is
            // missing.
            File.WriteAllText(Path.Combine(installation, "db.cfg"),
                "[KANZLEI]\nName=Kanzlei\nServer=srv01\nServerPfad=D:\\Daten\\Kanzlei\n\n[MANDANTEN]\nServer=srv01\nServerPfad=D:\\Daten\\Mandanten\n");

            using (var dialog = PathDialog("Kanzlei Nord", installation))
            {
                // A valid, unused name and an existing folder pass without any message box.
                Assert.Empty(CloseMessageBoxes(() => Click(dialog, "simpleButtonOK")));
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                // as ConfigurationSuchen's "Neu" takes the dialog's result
                var configuration = new Configuration(dialog.Bezeichnung, dialog.GetInstallationsPfad(), dialog.GetLogPfad());
                Application.Instance.Configurations.Add(configuration);
                Application.Instance.CurrentConfiguration = configuration;
            }
            Assert.True(Directory.Exists(Application.GetDefaultLogFilePath()));

            // After the restart, the current configuration must return with its name, folder and
            // log path, and with its databases read from db.cfg.
            Application.Restart();
            var current = Application.Instance.CurrentConfiguration;
            Assert.Equal("Kanzlei Nord", current.Bezeichnung);
            Assert.Equal(installation, current.InstallationPfad);
            Assert.Equal(Application.GetDefaultLogFilePath(), current.LogFilePfad);
            Assert.Equal(new[] { "Kanzlei", "MANDANTEN" }, current.DatenbankInfos.Select(x => x.Name));
            Assert.Equal("D:\\Daten\\Mandanten", current.DatenbankInfos[1].AccessPfad);
            // Both sections name srv01, so exactly one server entry results.
            Assert.Equal("srv01", Assert.Single(Application.Instance.AllServerInfos).Name);
        }

        [Fact]
        public void InstallationDialogRefusesAMissingFolderAndANameInUse()
        {
            var dir = NewSettings();
            // With this entry in place, kanzlei nord below differs only in letter case and is
            // still refused as a duplicate.
            Application.Instance.Configurations.Add(new Configuration("Kanzlei Nord", dir, dir));

            using (var dialog = PathDialog("Kanzlei Süd", Path.Combine(dir, "fehlt")))
            {
                Assert.Equal(new[] { "Pfad nicht gefunden!" }, CloseMessageBoxes(() => Click(dialog, "simpleButtonOK")));
                // DialogResult stays None when the OK click is refused.
                Assert.Equal(DialogResult.None, dialog.DialogResult);
            }
            using (var dialog = PathDialog("kanzlei nord", dir))
            {
                Assert.Equal(new[] { "doppelter Konfigurationseintrag" }, CloseMessageBoxes(() => Click(dialog, "simpleButtonOK")));
                Assert.Equal(DialogResult.None, dialog.DialogResult);
            }
        }

        private static GlobalConfigEigenschaften GlobalDialog()
        {
            // Extended mode is switched on before each global dialog is created, and it is never
            // switched off again here.
            Application.Instance.ModeManager.ExtendedMode = true;
            return new GlobalConfigEigenschaften(Application.Instance.GlobalConfig);
        }

        [Fact]
        public void GlobalLogPathAndMailSettingsSurviveARestartAndTheTestMailIsSent()
        {
            var dir = NewSettings();
            using (var dialog = GlobalDialog())
            {
                Find<TextEdit>(dialog, "buttonEditLogFilePath").Text = dir;
                Find<CheckEdit>(dialog, "checkEditEnableMail").Checked = true;
                Find<TextEdit>(dialog, "memoEditMailRecipients").Text = "x@y.de;z@y.de";
                Find<TextEdit>(dialog, "textEditMailSender").Text = "a@b.de";
                Find<TextEdit>(dialog, "textEditMailserver").Text = "127.0.0.1";
                Find<CheckEdit>(dialog, "checkEditMailSsl").Checked = true;
                Find<TextEdit>(dialog, "textEditMailPort").Text = "465";
                Find<TextEdit>(dialog, "textEditMailPassword").Text = "geheim";
                Click(dialog, "simpleButtonSave");
            }

            Application.Restart();
            var config = Application.Instance.GlobalConfig;
            // The folder entered becomes the parent of the stored log path: entering dir stores
            // dir/Protokolle_Global.
            Assert.Equal(Path.Combine(dir, "Protokolle_Global"), config.LogFilePfad);
            // The port reads back as the number 465, and the password is compared after
            // decryption.
            Assert.Equal(new object[] { true, "x@y.de;z@y.de", "a@b.de", "127.0.0.1", true, 465, "geheim" },
                new object[] { config.MailConfig.Enabled, config.MailConfig.Recipients, config.MailConfig.Sender, config.MailConfig.Host, config.MailConfig.Tls, config.MailConfig.Port, config.MailConfig.GetDecryptedPassword() });
            // The plain password must not appear in the settings file.
            Assert.DoesNotContain("geheim", File.ReadAllText(Path.Combine(dir, "Einstellungen.xml")));

            var port = FreePort();
            var mails = Path.Combine(dir, "mails");
            // Requires python3 with aiosmtpd at /usr/bin. The Mailbox handler stores each received
            // mail as a file under mails/new.
            using (var smtp = Process.Start(new ProcessStartInfo("/usr/bin/python3", $"-m aiosmtpd -n -l 127.0.0.1:{port} -c aiosmtpd.handlers.Mailbox {mails}") { UseShellExecute = false }))
            using (var dialog = GlobalDialog())
            {
                try
                {
                    // the stored TLS port stays when the settings are opened again
                    Assert.Equal("465", Find<TextEdit>(dialog, "textEditMailPort").Text);
                    // Switches off TLS and points the port at the local plain server, saving
                    // before the test mail is sent.
                    Find<CheckEdit>(dialog, "checkEditMailSsl").Checked = false;
                    Find<TextEdit>(dialog, "textEditMailPort").Text = port.ToString();
                    Click(dialog, "simpleButtonSave");
                    WaitForPort(port);
                    // Sending the test mail must raise no message box.
                    Assert.Empty(CloseMessageBoxes(() => Click(dialog, "simpleButtonMailTest")));
                    // Single requires exactly one delivered mail.
                    var mail = File.ReadAllText(Directory.GetFiles(Path.Combine(mails, "new")).Single());
                    Assert.Contains("Subject: EMT: Enterprise Management Tool Test-E-Mail", mail);
                    Assert.Contains("z@y.de", mail);
                }
                finally
                {
                    // Kill runs in finally, so the server does not outlive a failed assertion.
                    smtp.Kill();
                }
            }
        }

        private static int FreePort()
        {
            // Port 0 lets the system choose a free loopback port, which is read and then released
            // for the SMTP server.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static void WaitForPort(int port)
        {
            // Tries up to 100 times, 100 ms apart, about ten seconds in all. After the last try it
            // returns without error, so a server that never listens shows up as a failing mail
            // test.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        [Fact]
        public void AMailFieldFilledInAfterAFailedSaveIsSaved()
        {
            NewSettings();
            using (var dialog = GlobalDialog())
            {
                Find<CheckEdit>(dialog, "checkEditEnableMail").Checked = true;
                Find<TextEdit>(dialog, "memoEditMailRecipients").Text = "x@y.de";
                Find<TextEdit>(dialog, "textEditMailserver").Text = "127.0.0.1";
                Click(dialog, "simpleButtonSave");
                // With mail enabled and no sender, the save is refused: the sender field gets an
                // ErrorText and GlobalConfig still has mail disabled.
                Assert.NotEmpty(Find<TextEdit>(dialog, "textEditMailSender").ErrorText);
                Assert.False(Application.Instance.GlobalConfig.MailConfig.Enabled);

                Find<TextEdit>(dialog, "textEditMailSender").Text = "a@b.de";
                // The second save, now with a sender, must succeed even though the first one
                // failed.
                Click(dialog, "simpleButtonSave");
            }
            Assert.Equal("a@b.de", Application.Instance.GlobalConfig.MailConfig.Sender);
        }

        /// <summary>An installation with two databases on srv01 and one on srv02, made the current one.</summary>
        private static void InstallationOnTwoServers()
        {
            var dir = NewSettings();
            File.WriteAllText(Path.Combine(dir, "db.cfg"),
                "[KANZLEI]\nServer=srv01\nServerPfad=D:\\Daten\\Kanzlei\n\n[ARCHIV]\nServer=srv01\nServerPfad=D:\\Daten\\Archiv\n\n[MANDANTEN]\nServer=srv02\nServerPfad=D:\\Daten\\Mandanten\n");
            // The settings folder serves as both the installation folder and the log folder.
            Application.Instance.CurrentConfiguration = new Configuration("Kanzlei", dir, dir);
        }

        private static void PumpUntil(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            // Processes pending window messages every 10 ms until the condition holds, and fails
            // the test after ten seconds.
            while (!condition())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(10), "timeout");
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        [Fact]
        public void DataPathSelectionKeepsATickedPathAndSelectsAllOnlyOfTheShownServer()
        {
            InstallationOnTwoServers();
            // This same collection object is checked after both dialogs, so the dialogs must
            // change it in place.
            var paths = Application.Instance.GlobalConfig.SelektierteDatenPfade;
            using (var dialog = new Datenbankauswahl(DatenbankauswahlAnzeigeModus.MehrDatenpfadAuswahl, true, "srv01"))
            {
                dialog.Show();
                System.Windows.Forms.Application.DoEvents();
                // a click on the "Selektiert" box of the path D:\Daten\Kanzlei, the first one ticked
                var grid = Dorrinex.Tests.P004.Ui.Alle<DataGridView>(dialog).Single();
                // Column 1 holds the path, and column 0 the tick box.
                int row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == @"D:\Daten\Kanzlei").Index;
                grid.CurrentCell = grid.Rows[row].Cells[0];
                // Calls the grid's protected OnCellMouseClick by reflection, as a left click at
                // 5,5 inside the tick box cell of that row.
                typeof(DataGridView).GetMethod("OnCellMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(0, row, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
                PumpUntil(() => true.Equals(grid.Rows[row].Cells[0].Value));
                Click(dialog, "simpleButtonSchliessen");
            }
            // The ticked path is stored in lowercase.
            Assert.Equal(new[] { @"d:\daten\kanzlei" }, paths);

            // "Alle Auswählen" takes the paths the grid shows, not those of srv02
            using (var dialog = new Datenbankauswahl(DatenbankauswahlAnzeigeModus.MehrDatenpfadAuswahl, true, "srv01"))
            {
                dialog.Show();
                Find<CheckEdit>(dialog, "checkEditCheckAll").Checked = true;
                Click(dialog, "simpleButtonSchliessen");
            }
            // Sorted, because the order in which the paths are stored is not asserted.
            Assert.Equal(new[] { @"d:\daten\archiv", @"d:\daten\kanzlei" }, paths.OrderBy(x => x));
        }

        [Fact]
        public void ServerSelectionWithoutOwnEntriesOffersNoEditAndSelectsOnlyTheShownServers()
        {
            InstallationOnTwoServers();
            // A custom server that db.cfg does not list.
            Application.Instance.GlobalConfig.ServerInfos.Add(new ServerInfo { Name = "srv09", Address = "10.0.0.9", IsCustom = true });
            using (var dialog = new ServerAuswahl(DatenbankauswahlAnzeigeModus.MehrDatenbankauswahl, false))
            {
                dialog.Show();
                var view = (DevExpress.XtraGrid.Views.Grid.GridView)Find<DevExpress.XtraGrid.GridControl>(dialog, "gridControlServerauswahl").MainView;
                view.FocusedRowHandle = view.LocateByValue("Name", "srv02");
                // srv02 comes from db.cfg rather than a custom entry, so editing stays disabled
                // while it is focused.
                Assert.False(Find<SimpleButton>(dialog, "simpleButtonEditCustom").Enabled);

                Find<CheckEdit>(dialog, "checkEditCheckAll").Checked = true;
                Click(dialog, "simpleButtonSchliessen");
            }
            // Check all activates only srv01 and srv02; srv09 stays inactive.
            Assert.Equal(new[] { "srv01", "srv02" }, Application.Instance.AllServerInfos.Where(x => x.IsActivated).Select(x => x.Name));
        }

        [Fact]
        public void PluginSettingsAreSavedUnderThePluginName()
        {
            NewSettings();
            var settings = new PluginSettings("Datenumzug");
            // A key that was never added reads as null.
            Assert.Null(settings["sourceDir"]);
            settings.Add(new PluginSetting(PluginSettingType.String, "sourceDir", new System.Collections.Generic.List<string> { @"D:\Alt" }));
            // The SendMail entry exists without being added first.
            settings[PluginSettingName.SendMail].AddValue(true.ToString());
            settings.Save();

            // A new instance for the same plugin name reads back what Save wrote.
            var reread = new PluginSettings("Datenumzug");
            Assert.Equal(@"D:\Alt", reread["sourceDir"].GetValueAt(0));
            Assert.Equal("True", reread[PluginSettingName.SendMail].FirstOrDefault());
            // Settings are kept per plugin name, so another plugin does not see sourceDir.
            Assert.Null(new PluginSettings("SDNLogViewer")["sourceDir"]);
        }
    }
}
