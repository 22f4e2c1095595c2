// Stand-in für den Dorrinex MessageGateway-Dienst (LMG, lokales Message Gateway), der nicht beschafft werden kann.
// Er bedient IMessageGateway, IMessageGatewayManagement und IClientConfiguration und hält Eigenschaften,
// Zugangsdaten, Client-Konfigurationen, Nachrichten und Protokoll im Speicher. Nur die Operationen, die
// LmgClient (001) aufruft, arbeiten; alle anderen werfen NotSupportedException.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Dorrinex.Service.MessageGateway.Contract;

namespace Stubs.MessageGateway
{
    /// <summary>
    /// Eine Nachricht in einer Queue samt Sperre, Status und Nachrichtenprotokoll.
    /// </summary>
    public class StoredMessage
    {
        public MessageDescription Description;
        public byte[] Content;
        public bool Locked;
        public MessageState State;
        public string StatusDescription;
        public readonly List<MessageLogEntry> Log = new List<MessageLogEntry>();
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, IncludeExceptionDetailInFaults = true)]
    public class MessageGatewayService : IMessageGateway, IMessageGatewayManagement, IClientConfiguration
    {
        public List<string> Credentials = new List<string>();
        public readonly Dictionary<string, string> Properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<string, string> DomainNames = new Dictionary<string, string>();
        public readonly List<ClientConfiguration> Configurations = new List<ClientConfiguration>();
        /// <summary>Freigeschaltete Portale (Queue-Ids); leer, bis ein Test selbst eines einträgt.</summary>
        public readonly HashSet<string> ActivatedPortals = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<string, List<StoredMessage>> Queues = new Dictionary<string, List<StoredMessage>>();
        public readonly List<(LogVerbosity Verbosity, MessageGatewayLogEntry Entry)> Log = new List<(LogVerbosity, MessageGatewayLogEntry)>();
        public bool WorkerServicesEnabled;

        void WriteLog(LogVerbosity verbosity, MessageGatewayLogEntry entry)
        {
            Log.Add((verbosity, entry));
        }

        StoredMessage Find(string queueName, string messageId)
        {
            List<StoredMessage> queue;
            return Queues.TryGetValue(queueName, out queue) ? queue.FirstOrDefault(m => m.Description.MessageId == messageId) : null;
        }

        #region IMessageGateway
        public IEnumerable<MessageDescription> GetMessages(string queueName)
        {
            List<StoredMessage> queue;
            return Queues.TryGetValue(queueName, out queue) ? queue.Select(m => m.Description).ToArray() : new MessageDescription[0];
        }

        public bool LockMessage(string queueName, string messageId)
        {
            var message = Find(queueName, messageId);
            if (message == null || message.Locked) { return false; }
            message.Locked = true;
            return true;
        }

        public void UnlockMessage(string queueName, string messageId)
        {
            var message = Find(queueName, messageId);
            if (message != null) { message.Locked = false; }
        }

        public void ReadMessage(string queueName, string messageId, out MessageDescription description, out byte[] content)
        {
            var message = Find(queueName, messageId);
            description = message?.Description;
            content = message?.Content;
            message?.Log.Add(new MessageLogEntry { EntryType = LogVerbosity.Info, Message = "Nachricht gelesen" });
        }

        public void DeleteMessage(string queueName, string messageId)
        {
            var message = Find(queueName, messageId);
            if (message == null) { return; }
            Queues[queueName].Remove(message);
            WriteLog(LogVerbosity.Info, MessageGatewayLogEntryFactory.CreateEntry(message.Description, queueName, MessageStatus.Handled, "", "Nachricht gelöscht"));
        }

        public void SetMessageStatus(string queueName, string messageId, MessageState status, string statusDescription)
        {
            var message = Find(queueName, messageId);
            if (message == null)
            {
                throw new FaultException(string.Format("Nachricht '{0}' in Queue '{1}' nicht gefunden.", messageId, queueName));
            }
            message.State = status;
            message.StatusDescription = statusDescription;
            var failed = status != MessageState.Success && status != MessageState.Retry;
            message.Log.Add(new MessageLogEntry { EntryType = failed ? LogVerbosity.Error : LogVerbosity.Info, Message = status + ": " + statusDescription });
            WriteLog(failed ? LogVerbosity.Error : LogVerbosity.Info,
                MessageGatewayLogEntryFactory.CreateEntry(message.Description, queueName, status == MessageState.Retry ? MessageStatus.Retry : failed ? MessageStatus.HandleError : MessageStatus.Handled, "", status + ": " + statusDescription));
        }

        public IEnumerable<MessageLogEntry> GetMessageLogEntries(string queueName, string messageId)
        {
            var message = Find(queueName, messageId);
            return message == null ? new MessageLogEntry[0] : message.Log.ToArray();
        }

        public void CreateMessage(string queueName, MessageDescription description, byte[] content) => throw new NotSupportedException();
        public void UploadMessageStream(Guid uploadId, byte[] buffer, long streamPosition, int bytesToRead, FileStreamWriteMode writeMode) => throw new NotSupportedException();
        public void CreateMessageFromStreamedContent(string queueName, MessageDescription description) => throw new NotSupportedException();
        public MessageChunk DownloadMessageStream(string queueName, Guid messageId, long streamPosition, int bufferSize) => throw new NotSupportedException();
        public IEnumerable<MessageQueueProperties> GetQueueProperties() => throw new NotSupportedException();
        public void WriteMessageLogEntry(string queueName, string messageId, LogVerbosity entryType, string message) => throw new NotSupportedException();
        public IEnumerable<MessageGatewayLogEntry> GetLogEntries(string queueName, LogVerbosity verbosity, DateTime startDate) => throw new NotSupportedException();
        public bool CreateLogEntry(string queueName, string messageId, LogVerbosity verbosity, MessageStatus status, string handlerName, string info) => throw new NotSupportedException();
        public IEnumerable<MessageQueueStatistics> GetQueueStatistics(string queueName) => throw new NotSupportedException();
        public bool BackupLocalMessage(string queueName, string messageId, string backupPat, string backupFileName) => throw new NotSupportedException();
        public bool CreateLocalErrorMessage(string faultedQueueName, MessageDescription faultedMessageDescription, string userErrorText, string technicalErrorText) => throw new NotSupportedException();
        public bool HasLargeMessageContent(MessageDescription messageDescription) => throw new NotSupportedException();
        public void CreateMessageFromFile(string queueName, MessageDescription description, string contentFilePath) => throw new NotSupportedException();
        public void ReadMessageToFile(string queueName, string messageId, out MessageDescription description, string contentFilePath) => throw new NotSupportedException();
        #endregion

        #region IMessageGatewayManagement
        public IEnumerable<string> BackupCredentialsAsString()
        {
            return Credentials.ToArray();
        }

        public void RestoreCredentialsFromString(IEnumerable<string> credentials)
        {
            Credentials = new List<string>(credentials ?? new string[0]);
            WriteLog(LogVerbosity.Info, MessageGatewayLogEntryFactory.CreateEntry("Zugangsdaten wiederhergestellt"));
        }

        public bool AreWorkerServicesEnabled()
        {
            return WorkerServicesEnabled;
        }

        public void EnableWorkerServices()
        {
            WorkerServicesEnabled = true;
            WriteLog(LogVerbosity.Info, MessageGatewayLogEntryFactory.CreateEntry("Worker-Services gestartet"));
        }

        public void DisableWorkerServices()
        {
            WorkerServicesEnabled = false;
            WriteLog(LogVerbosity.Info, MessageGatewayLogEntryFactory.CreateEntry("Worker-Services angehalten"));
        }

        /// <summary>
        /// Liest eine Eigenschaft; "getgenericproperty/Name" liest, "setgenericproperty/Name/Wert" setzt
        /// (ohne Wert: löscht) und gibt den Wert zurück.
        /// </summary>
        public string GetStringProperty(string name)
        {
            var parts = name.Split(new[] { '/' }, 3);
            if (parts.Length == 3 && parts[0].Equals("setgenericproperty", StringComparison.OrdinalIgnoreCase))
            {
                if (parts[2].Length == 0) { Properties.Remove(parts[1]); }
                else { Properties[parts[1]] = parts[2]; }
                return parts[2];
            }
            if (parts.Length == 2 && parts[0].Equals("getgenericproperty", StringComparison.OrdinalIgnoreCase))
            {
                name = parts[1];
            }
            string value;
            return Properties.TryGetValue(name, out value) ? value : null;
        }

        public int GetIntProperty(string name)
        {
            string value;
            return Properties.TryGetValue(name, out value) ? int.Parse(value) : 0;
        }

        /// <summary>
        /// Die Freischaltung prüft das echte Gateway; der Ersatz meldet ein Portal nur dann als aktiviert,
        /// wenn ein Test es selbst in <see cref="ActivatedPortals"/> einträgt.
        /// </summary>
        public bool IsPortalActivated(string queueId)
        {
            return ActivatedPortals.Contains(queueId);
        }

        public string GetDomainName(string queueId)
        {
            string value;
            return DomainNames.TryGetValue(queueId, out value) ? value : null;
        }

        public IEnumerable<MessageGatewayLogEntry> GetLogEntries(LogVerbosity verbosity, DateTime startDate)
        {
            return Log.Where(l => (l.Verbosity & verbosity) != 0 && l.Entry.CreationDate >= startDate).Select(l => l.Entry).ToArray();
        }

        /// <summary>
        /// Wie GetLogEntries, zusätzlich bis endDate, nur zur Nachricht messageId (falls angegeben) und nur zu den
        /// Queues mit den Ids queueIds (null oder leer: alle).
        /// </summary>
        public IEnumerable<MessageGatewayLogEntry> GetLogEntriesByQueue(LogVerbosity verbosity, DateTime startDate, DateTime endDate, string messageId, int limit, List<string> queueIds)
        {
            return GetLogEntries(verbosity, startDate)
                .Where(e => e.CreationDate <= endDate)
                .Where(e => string.IsNullOrEmpty(messageId) || e.MessageId == messageId)
                .Where(e => queueIds == null || queueIds.Count == 0 || queueIds.Contains(new MessageQueueProperties { Name = e.QueueName ?? "" }.GetQueueId()))
                .Take(limit).ToArray();
        }

        public void SetLogin(string userName, string passWord) => throw new NotSupportedException();
        public void Restart() => throw new NotSupportedException();
        public void BackupCredentials() => throw new NotSupportedException();
        public void RestoreCredentials() => throw new NotSupportedException();
        public IEnumerable<MessageGatewayLogEntry> GetLogEntriesEx(LogVerbosity verbosity, DateTime startDate, DateTime endDate, string messageId, int limit) => throw new NotSupportedException();
        #endregion

        #region IClientConfiguration
        public IEnumerable<ClientConfiguration> GetConfigurations()
        {
            return Configurations.ToArray();
        }

        public void CreateConfiguration(ClientConfiguration configuration) => throw new NotSupportedException();
        public void DeleteConfiguration(ClientConfiguration configuration) => throw new NotSupportedException();
        public void UpdateConfiguration(ClientConfiguration configuration) => throw new NotSupportedException();
        public void UpdateConfigurationLocalOnly(ClientConfiguration configuration) => throw new NotSupportedException();
        public ClientConfiguration ReadConfiguration(Guid id1, Guid id2) => throw new NotSupportedException();
        public string GetQueueName(Guid id1, Guid id2, string queueName) => throw new NotSupportedException();
        public Guid GetDefaultQueueId() => throw new NotSupportedException();
        public Guid GetId1DefaultQueueId(Guid id1) => throw new NotSupportedException();
        public string[] GetQueueIds() => throw new NotSupportedException();
        public void SetConfigQueueWatcherPlugin(Guid id1, string targetPlugin, string targetSystem, bool active) => throw new NotSupportedException();
        #endregion
    }
}
