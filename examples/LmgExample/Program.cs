// Beispiel: ruft LmgBo (001) für jeden Job gegen das Message Gateway aus der LmgExample.exe.config auf
// (mitgeliefert: der Stand-in unter stubs/MessageGateway). Argument: Ordner für die Sicherungen (Standard: Temp).
using System;
using System.IO;
using System.Linq;
using System.Text;
using Dorrinex.Business.Portal.LmgImportExport;
using Dorrinex.Service.MessageGateway.Contract;

namespace LmgExample
{
    static class Program
    {
        static void Main(string[] args)
        {
            var folder = args.Length > 0 ? args[0] : Path.GetTempPath();
            // Starts one minute before now so that log entries written during this run fall inside
            // the window queried at the end.
            var start = DateTime.Now.AddMinutes(-1);

            // 1. Verbindung und Client-Konfigurationen
            var lmg = new LmgBo();
            Console.WriteLine("Konfiguration: {0}, Host {1}, Port {2}", lmg.LoadedAppConfigFile, lmg.Host, lmg.Port);
            // The configurations are materialised once because section 5, the queue names and the
            // queue log query at the end enumerate them again.
            var configurations = lmg.GetConfigurations().ToList();
            foreach (var c in configurations)
            {
                Console.WriteLine("Client-Konfiguration: {0} ({1}), Queue {2}", c.Name, c.ClientType, c.QueueId);
            }

            // 2. Zugangsdaten sichern und wiederherstellen
            Console.WriteLine("Zugangsdaten: {0}", string.Join(", ", lmg.GetCredentials()));
            var credentialsZip = Path.Combine(folder, "lmg-zugangsdaten.zip");
            // The backup is written and then restored from the same file right after.
            lmg.BackupCredentials(credentialsZip);
            lmg.RestoreCredentialsFromFile(credentialsZip);
            Console.WriteLine("Zugangsdaten gesichert und wiederhergestellt: {0}", credentialsZip);

            // 3. Hauptsystem
            var mainSystemZip = Path.Combine(folder, "lmg-hauptsystem.zip");
            Console.WriteLine("Hauptsystem: {0}", lmg.GetMainSystem());
            lmg.BackupMainSystem(mainSystemZip);
            // Clearing between backup and restore makes the printout show the emptied main system
            // and then the restored one.
            lmg.ClearMainSystem();
            Console.WriteLine("Hauptsystem gelöscht: '{0}'", lmg.GetMainSystem());
            lmg.RestoreMainSystemFromFile(mainSystemZip);
            Console.WriteLine("Hauptsystem wiederhergestellt: {0}", lmg.GetMainSystem());

            // 4. Alle Einstellungen
            var allZip = Path.Combine(folder, "lmg-einstellungen.zip");
            // Follows the same pattern as the credentials, backing up all settings to one file and
            // restoring them from it at once.
            lmg.BackupAllLmgSettings(allZip);
            lmg.RestoreAllLmgSettings(allZip);
            Console.WriteLine("Alle Einstellungen gesichert und wiederhergestellt: {0}", allZip);

            // 5. Eigenschaften und Portal-Aktivierung
            Console.WriteLine("MaxMessageSize: {0}", lmg.GetIntProperty("MaxMessageSize"));
            foreach (var c in configurations)
            {
                Console.WriteLine("Portal {0}: aktiviert {1}, Domäne {2}", c.Name, lmg.IsPortalActivated(c.QueueId.ToString()), lmg.GetDomainName(c.QueueId.ToString()));
            }

            // 6. Nachrichten (9. Queue-Namen über MessageQueuePropertiesExtensions)
            var queueNames = configurations.Select(c => new MessageQueueProperties().MakeQueueName("in", c.QueueId.ToString())).ToList();
            var messages = lmg.GetMessages(queueNames).ToList();
            foreach (var m in messages)
            {
                Console.WriteLine("Nachricht {0} ({1})", m.MessageId, m.MessageType);
            }
            // Reading, retrying and cutting run only when at least one message was listed, and all
            // of them use the first listed message.
            if (messages.Count > 0)
            {
                MessageDescription description;
                byte[] content;
                lmg.ReadMessage(queueNames[0], messages[0].MessageId, out description, out content);
                // The message content is printed as UTF-8 text.
                Console.WriteLine("Gelesen: {0}", Encoding.UTF8.GetString(content));
                lmg.RetryProcessing(messages[0].MessageId, queueNames[0]);
                foreach (var entry in lmg.GetMessageLogEntries(queueNames[0], messages[0].MessageId))
                {
                    Console.WriteLine("Nachrichtenprotokoll: {0} {1}", entry.EntryType, entry.Message);
                }
                // CutMessage fills description and content again, and the second GetMessages call
                // counts the messages left afterwards.
                lmg.CutMessage(queueNames[0], messages[0].MessageId, out description, out content);
                Console.WriteLine("Ausgeschnitten: {0}, verbleibend {1}", description.MessageId, lmg.GetMessages(queueNames).Count());
            }

            // 8. Worker-Services
            lmg.DisableWorkerServices();
            Console.WriteLine("Worker-Services an: {0}", lmg.AreWorkerServicesEnabled());
            lmg.EnableWorkerServices();
            Console.WriteLine("Worker-Services an: {0}", lmg.AreWorkerServicesEnabled());

            // 7. Protokoll (9. Einträge über MessageGatewayLogEntryFactory)
            foreach (var entry in lmg.GetLogEntries(LogVerbosity.All, start))
            {
                Console.WriteLine("Protokoll: {0} {1} {2}", entry.CreationDate, entry.Status, entry.Info);
            }
            // Uses the same start as the query above, with an explicit end at the current time.
            Console.WriteLine("Protokoll bis jetzt: {0} Einträge", lmg.GetLogEntries(LogVerbosity.All, start, DateTime.Now, null).Count());
            // Restricts the log to the queues of all listed configurations, passed by their queue
            // ids.
            Console.WriteLine("Protokoll der Queues: {0} Einträge", lmg.GetLogEntriesByQueue(LogVerbosity.All, start, DateTime.Now, null, 100, configurations.Select(c => c.QueueId.ToString()).ToList()).Count());
        }
    }
}
