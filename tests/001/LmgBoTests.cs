/*
 * Runs each LmgBo job against a live LmgGateway stub and checks the error paths. xUnit builds a
 * new instance per test, so every test gets its own gateway, and Dispose shuts it down afterwards.
 * The constructor builds LmgBo from the configuration file the stub writes. Each test first seeds
 * state directly on _gw.Service (queues, credentials, properties, configurations). It then calls
 * LmgBo and asserts either on the returned values or on the stub's state after the call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Dorrinex.Business.Portal.LmgImportExport;
using Dorrinex.Service.MessageGateway.Contract;
using Ionic.Zip;
using Stubs.MessageGateway;
using Xunit;

namespace Dorrinex.Tests.P001
{
    /// <summary>
    /// Je Job ein Test durch LmgBo gegen den laufenden MessageGateway-Stand-in, dazu die Fehlerpfade.
    /// </summary>
    public class LmgBoTests : IDisposable
    {
        /// <summary>
        /// The test instance owns this stub, and Dispose releases it, so no gateway outlives its
        /// test.
        /// </summary>
        readonly LmgGateway _gw = new LmgGateway();
        readonly LmgBo _lmg;

        public LmgBoTests()
        {
            // LmgBo reads its endpoints from the file the stub wrote and gets a 30-second timeout.
            _lmg = new LmgBo(_gw.ConfigFile, TimeSpan.FromSeconds(30));
        }

        public void Dispose()
        {
            _gw.Dispose();
        }

        /// <summary>
        /// Places backup zips in the gateway's folder rather than the working directory.
        /// </summary>
        string Zip(string name) => Path.Combine(_gw.Folder, name);

        static StoredMessage Message(string id, string content)
        {
            // A null content stays null instead of being encoded, which lets tests model a message
            // without a body. The fixed ClientNumber "10001" is what the read test checks.
            return new StoredMessage { Description = new DorrinexMessageDescription { MessageId = id, ClientNumber = "10001" }, Content = content == null ? null : Encoding.UTF8.GetBytes(content) };
        }

        [Fact]
        public void Verbindung_und_Clientkonfigurationen()
        {
            // The configuration is added after LmgBo was constructed, so GetConfigurations must
            // query the service on each call rather than read a copy taken at startup.
            _gw.Service.Configurations.Add(new ClientConfiguration { Name = "Portal A", QueueId = Guid.NewGuid() });

            Assert.Equal(_gw.ConfigFile, _lmg.LoadedAppConfigFile);
            // Host and Port are derived from the endpoint addresses in the configuration file.
            Assert.Equal("127.0.0.1", _lmg.Host);
            Assert.Equal(_gw.Port, _lmg.Port);
            Assert.Equal(new[] { "Portal A" }, _lmg.GetConfigurations().Select(c => c.Name));
        }

        [Fact]
        public void Zugangsdaten_verschluesselt_sichern_und_wiederherstellen()
        {
            _gw.Service.Credentials.AddRange(new[] { "user=lmg", "password=geheim" });
            Assert.Equal(new[] { "user=lmg", "password=geheim" }, _lmg.GetCredentials());

            _lmg.BackupCredentials(Zip("zd.zip"));
            using (var zip = ZipFile.Read(Zip("zd.zip")))
            {
                // Only the first entry is inspected, and it must use WinZip AES-256 encryption.
                Assert.Equal(EncryptionAlgorithm.WinZipAes256, zip[0].Encryption);
            }
            // Credentials are cleared first, so the assertion below can only pass if the restore
            // writes them back. The restore also leaves the worker services enabled.
            _gw.Service.Credentials.Clear();
            _lmg.RestoreCredentialsFromFile(Zip("zd.zip"));

            Assert.Equal(new[] { "user=lmg", "password=geheim" }, _gw.Service.Credentials);
            Assert.True(_gw.Service.WorkerServicesEnabled);
        }

        [Fact]
        public void Hauptsystem_setzen_loeschen_sichern_wiederherstellen()
        {
            _lmg.SetMainSystem("SRV01");
            Assert.Equal("SRV01", _lmg.GetMainSystem());
            _lmg.BackupMainSystem(Zip("hs.zip"));

            _lmg.ClearMainSystem();
            // After clearing, the main system reads as null, not as an empty string.
            Assert.Null(_lmg.GetMainSystem());

            _lmg.RestoreMainSystemFromFile(Zip("hs.zip"));
            Assert.Equal("SRV01", _lmg.GetMainSystem());
        }

        [Fact]
        public void Alle_Einstellungen_in_einem_Zip()
        {
            _gw.Service.Credentials.Add("user=lmg");
            _gw.Service.Properties["MainSystem"] = "SRV01";
            _lmg.BackupAllLmgSettings(Zip("alles.zip"));

            _gw.Service.Credentials.Clear();
            // The main system is set to a different value so that the later assertion can tell a
            // restored value from an unchanged one.
            _gw.Service.Properties["MainSystem"] = "SRV99";
            _lmg.RestoreAllLmgSettings(Zip("alles.zip"));

            Assert.Equal(new[] { "user=lmg" }, _gw.Service.Credentials);
            Assert.Equal("SRV01", _lmg.GetMainSystem());
        }

        [Fact]
        public void Eigenschaften_und_Portalaktivierung()
        {
            var queueId = Guid.NewGuid();
            _gw.Service.Configurations.Add(new ClientConfiguration { QueueId = queueId });
            _gw.Service.ActivatedPortals.Add(queueId.ToString());
            _gw.Service.DomainNames[queueId.ToString()] = "KANZLEI";
            _gw.Service.Properties["Intervall"] = "30";

            // The same property reads as int and as string, with "30" parsing to 30.
            Assert.Equal(30, _lmg.GetIntProperty("Intervall"));
            Assert.Equal("30", _lmg.GetStringProperty("Intervall"));
            Assert.True(_lmg.IsPortalActivated(queueId.ToString()));
            // An unknown queue id yields false rather than an exception.
            Assert.False(_lmg.IsPortalActivated(Guid.NewGuid().ToString()));
            Assert.Equal("KANZLEI", _lmg.GetDomainName(queueId.ToString()));
        }

        [Fact]
        public void Nachrichten_auflisten_lesen_ausschneiden_wiederholen()
        {
            _gw.Service.Queues["1_in"] = new List<StoredMessage> { Message("m1", "Inhalt 1"), Message("m2", "Inhalt 2") };
            _gw.Service.Queues["2_in"] = new List<StoredMessage> { Message("m3", "Inhalt 3") };

            // The results are concatenated in queue order and then message order: m1 and m2 from
            // 1_in, then m3 from 2_in.
            Assert.Equal(new[] { "m1", "m2", "m3" }, _lmg.GetMessages(new[] { "1_in", "2_in" }).Select(m => m.MessageId));

            MessageDescription description;
            byte[] content;
            _lmg.ReadMessage("1_in", "m2", out description, out content);
            Assert.Equal("Inhalt 2", Encoding.UTF8.GetString(content));
            Assert.Equal("10001", ((DorrinexMessageDescription)description).ClientNumber);
            // Index 1 is m2; reading it must not leave it locked.
            Assert.False(_gw.Service.Queues["1_in"][1].Locked);

            // RetryProcessing takes the message id first and the queue second, the reverse of
            // ReadMessage and CutMessage.
            _lmg.RetryProcessing("m2", "1_in");
            Assert.Equal(MessageState.Retry, _gw.Service.Queues["1_in"][1].State);

            _lmg.CutMessage("1_in", "m1", out description, out content);
            Assert.Equal("Inhalt 1", Encoding.UTF8.GetString(content));
            // Cutting removes m1 from the queue and leaves only m2.
            Assert.Equal(new[] { "m2" }, _gw.Service.Queues["1_in"].Select(m => m.Description.MessageId));
        }

        [Fact]
        public void Ausschneiden_ohne_Inhalt_markiert_die_Nachricht_als_fehlgeschlagen()
        {
            _gw.Service.Queues["1_in"] = new List<StoredMessage> { Message("m1", null) };

            MessageDescription description;
            byte[] content;
            // A message without content makes CutMessage throw. The message stays in the queue, is
            // marked HandleFailure and is unlocked.
            Assert.Throws<InvalidOperationException>(() => _lmg.CutMessage("1_in", "m1", out description, out content));

            Assert.Equal(MessageState.HandleFailure, _gw.Service.Queues["1_in"].Single().State);
            Assert.False(_gw.Service.Queues["1_in"].Single().Locked);
        }

        [Fact]
        public void Von_anderem_Verbraucher_gesperrte_Nachricht_bleibt_unberuehrt()
        {
            _gw.Service.Queues["1_in"] = new List<StoredMessage> { Message("m1", "Inhalt 1") };
            // Setting the lock simulates another consumer holding the message.
            _gw.Service.Queues["1_in"][0].Locked = true;

            MessageDescription description;
            byte[] content;
            _lmg.ReadMessage("1_in", "m1", out description, out content);
            // Reading a locked message returns null content without throwing, whereas cutting it
            // throws. Either way the message keeps its lock and its None state.
            Assert.Null(content);
            Assert.Throws<InvalidOperationException>(() => _lmg.CutMessage("1_in", "m1", out description, out content));

            var message = _gw.Service.Queues["1_in"].Single();
            Assert.True(message.Locked);
            Assert.Equal(MessageState.None, message.State);
        }

        [Fact]
        public void Protokollabfragen()
        {
            // The window starts a minute early so that entries written at once are not lost at the
            // lower bound.
            var start = DateTime.Now.AddMinutes(-1);
            _gw.Service.Queues["1_in"] = new List<StoredMessage> { Message("m1", "x") };
            _gw.Service.Queues["2_in"] = new List<StoredMessage> { Message("m2", "y") };
            _lmg.RetryProcessing("m1", "1_in");
            _lmg.RetryProcessing("m2", "2_in");
            _lmg.EnableWorkerServices();

            // The two retries plus enabling the worker services yield three Info-level entries,
            // and none at Error level.
            Assert.Equal(3, _lmg.GetLogEntries(LogVerbosity.Info, start).Count());
            Assert.Empty(_lmg.GetLogEntries(LogVerbosity.Error, start));
            Assert.Equal("m1", _lmg.GetLogEntries(LogVerbosity.All, start, DateTime.Now.AddMinutes(1), "m1").Single().MessageId);
            // The queue filter "2" selects only the entry from queue 2_in.
            Assert.Equal("2_in", _lmg.GetLogEntriesByQueue(LogVerbosity.All, start, DateTime.Now.AddMinutes(1), null, 10, new List<string> { "2" }).Single().QueueName);
            // The per-message log for m1 contains the entry written by the retry above.
            Assert.Contains(_lmg.GetMessageLogEntries("1_in", "m1"), e => e.Message.StartsWith("Retry"));
        }

        [Fact]
        public void Worker_Services_an_und_aus()
        {
            _lmg.EnableWorkerServices();
            Assert.True(_lmg.AreWorkerServicesEnabled());
            _lmg.DisableWorkerServices();
            Assert.False(_lmg.AreWorkerServicesEnabled());
        }

        [Fact]
        public void Sicherung_ohne_Zugangsdaten_wirft_NoCredentialsException()
        {
            Assert.Throws<NoCredentialsException>(() => _lmg.BackupCredentials(Zip("leer.zip")));
            // The failed backup must not leave a zip file behind.
            Assert.False(File.Exists(Zip("leer.zip")));
        }

        [Fact]
        public void Fehlerhafte_Endpunkte_in_der_Konfiguration()
        {
            // Endpoint builds one endpoint entry from name, host, path and contract; WriteConfig
            // assembles these entries into a new configuration file.
            var gw = _gw.Endpoint("LmgGateway", "127.0.0.1", "gw", "IMessageGateway");
            var mgmt = _gw.Endpoint("LmgManagement", "127.0.0.1", "mgmt", "IMessageGatewayManagement");

            // ein Vertrag doppelt
            Assert.Throws<ApplicationException>(() => new LmgBo(_gw.WriteConfig(gw, gw.Replace("LmgGateway", "LmgGateway2"))));

            // kein Endpunkt für IClientConfiguration
            var ohneCfg = new LmgBo(_gw.WriteConfig(gw, mgmt));
            // A missing IClientConfiguration endpoint does not fail at construction, only on first
            // use, and the exception message names the contract.
            Assert.Contains("IClientConfiguration", Assert.Throws<ApplicationException>(() => ohneCfg.GetConfigurations()).Message);

            // verschiedene Hosts; ein ...LocalSelf-Endpunkt zählt nicht mit
            Assert.Throws<ApplicationException>(() => new LmgBo(_gw.WriteConfig(gw, mgmt.Replace("127.0.0.1", "localhost"))).Host);
            // An endpoint whose name ends in LocalSelf is left out of the host comparison, so its
            // "localhost" does not conflict with 127.0.0.1.
            Assert.Equal("127.0.0.1", new LmgBo(_gw.WriteConfig(gw, _gw.Endpoint("MgmtLocalSelf", "localhost", "mgmt", "IMessageGatewayManagement"))).Host);
        }
    }
}
