namespace Dorrinex.Business.Portal.LmgImportExport
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Dorrinex.Service.MessageGateway.Contract;

    /// <summary>
    /// Client for the message gateway services.
    /// </summary>
    /// <remarks>
    /// This is mainly copied from AMS.
    /// </remarks>
    internal class LmgClient
    {
        /// <summary>
        /// Source of endpoint names, endpoint addresses and the config file path used for every
        /// channel.
        /// </summary>
        internal readonly AppConfigReader AppConfigReader;

        /// <summary>
        /// When set, this value is applied to each channel created. When null, the configured
        /// timeout is used.
        /// </summary>
        internal readonly System.TimeSpan? OperationTimeout;

        /// <summary>
        /// Null until first looked up from the endpoints.
        /// </summary>
        private string _Host;

        /// <summary>
        /// Null until first looked up. Once filled it is never null again, since a lookup always
        /// assigns a value.
        /// </summary>
        private int? _Port;

        /// <summary>
        /// Initializes a new instance of the <see cref="LmgClient"/> class.
        /// </summary>
        /// <param name="appConfigReader">
        /// The app config reader containing the Endpoints and Bindings.
        /// </param>
        /// <param name="operationTimeout">
        /// The Operation timeout.
        /// </param>
        /// <remarks>
        /// Just useable for internal unit tests.
        /// </remarks>
        internal LmgClient(AppConfigReader appConfigReader, System.TimeSpan? operationTimeout)
        {
            this.AppConfigReader = appConfigReader;
            this.OperationTimeout = operationTimeout;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LmgClient"/> class.
        /// </summary>
        /// <param name="fullPathToAppConfigFile">
        /// The full path to the program config file of the current portal executable.
        /// </param>
        public LmgClient(string fullPathToAppConfigFile)
            : this(new AppConfigReader(fullPathToAppConfigFile), null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LmgClient"/> class.
        /// </summary>
        public LmgClient()
            : this(new AppConfigReader(null), null)
        {
        }

        protected LmgChannel<T> CreateChannel<T>()
            where T : class
        {
            // Each call builds a new channel from the endpoint configured for contract T in the
            // config file this reader uses.
            LmgChannel<T> lmgChannel = new LmgChannel<T>(
                this.AppConfigReader.GetEndpointname(typeof(T), true),
                this.AppConfigReader.ConfigFileFullPath);

            // With no timeout given, the channel keeps whatever timeout its own configuration
            // provides.
            if (this.OperationTimeout != null)
            {
                lmgChannel.SetOperationTimeout(this.OperationTimeout.Value);
            }

            return lmgChannel;
        }

        public string Host
        {
            get
            {
                // Lazy lookup. The first read of either Host or Port fills both fields.
                if (this._Host == null)
                {
                    this.ReadHostAndPortFromEndpoints();
                }

                return this._Host;
            }
        }

        public int? Port
        {
            get
            {
                if (!this._Port.HasValue)
                {
                    this.ReadHostAndPortFromEndpoints();
                }

                return this._Port;
            }
        }

        /// <summary>
        /// Fills both _Host and _Port from the configured client endpoints, skipping any whose name
        /// ends with "LocalSelf" in any casing. All remaining endpoints must share one host and one
        /// port, otherwise an ApplicationException is thrown. Example: endpoints at host:8080 and
        /// host:8081 throw on the port check.
        /// </summary>
        private void ReadHostAndPortFromEndpoints()
        {
            // We read all client-endpoint addresses(they are supposed to be all the same) (except from the 
            // unit-test-endpoints)...
            var hosts =
                this.AppConfigReader.GetEndpoints()
                    .Where(ep => !ep.Name.EndsWith("LocalSelf", StringComparison.InvariantCultureIgnoreCase))
                    .Select(ep => ep.Address.Host)
                    .Distinct();

            // ...and throw an exception if we found more than one(or none).
            if (hosts.Count() > 1)
                throw new ApplicationException("Endpoints in section serviceModel/Client point to different hosts.");
            // With no usable endpoints, the host stays null, so every later read of Host runs this
            // lookup again.
            this._Host = hosts.FirstOrDefault();

            // The same with the ports.
            var ports = this.AppConfigReader.GetEndpoints()
                .Where(ep => !ep.Name.EndsWith("LocalSelf", StringComparison.InvariantCultureIgnoreCase))
                .Select(ep => ep.Address.Port)
                .Distinct();

            if (ports.Count() > 1)
                throw new ApplicationException("Endpoints in section serviceModel/Client point to different ports.");
            // ports is a sequence of int, so with no usable endpoints FirstOrDefault gives 0, not
            // null. Port then has a value of 0 and is never looked up again.
            this._Port = ports.FirstOrDefault();
        }

        /// <summary>
        /// Backups credentials.
        /// </summary>
        /// <returns>
        /// The credentials needed to read from/ write to HSM's decrypting key.
        /// </returns>
        public IEnumerable<string> BackupCredentials()
        {
            // The channel is disposed as soon as this method returns. The returned sequence must
            // therefore not depend on the channel staying open.
            using (var channel = this.CreateChannel<IMessageGatewayManagement>())
            {
                return channel.Channel.BackupCredentialsAsString();
            }
        }

        /// <summary>
        /// Restores the credentials.
        /// </summary>
        /// <param name="credentials">The credentials.</param>
        public void RestoreCredentials(IEnumerable<string> credentials)
        {
            using (var channel = this.CreateChannel<IMessageGatewayManagement>())
            {
                channel.Channel.RestoreCredentialsFromString(credentials);
            }
        }

        /// <summary>
        /// Get the value of a property as string from LMG.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>
        /// The required property.
        /// </returns>
        public string GetStringProperty(string propertyName)
        {
            using (var channel = this.CreateChannel<IMessageGatewayManagement>())
            {
                return channel.Channel.GetStringProperty(propertyName);
            }
        }

        /// <summary>
        /// Get the value of a property as int from LMG.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>
        /// The required property.
        /// </returns>
        public int GetIntProperty(string propertyName)
        {
            using (var channel = this.CreateChannel<IMessageGatewayManagement>())
            {
                return channel.Channel.GetIntProperty(propertyName);
            }
        }

        /// <summary>
        /// Gets a value whether a specific portal queue has been activated.
        /// </summary>
        /// <param name="queueId">The id of the queue to check.</param>
        /// <returns>True if the portal has been activated.</returns>
        /// <remarks>
        /// Copied from AMS and some adapted.
        /// </remarks>
        public bool IsPortalActivated(string queueId)
        {
            // Activation is read only from the gateway for this queue, not worked out from whether
            // queues hold messages.
            using (var channel = this.CreateChannel<IMessageGatewayManagement>())
            {
                // AMS's original implementation returned channel.Channel.HasFallBackMessages() ||
                // !channel.Channel.HasMessages(), wich is wrong: It returned 'true' when the LMG's queue was empty
                // while the portal system's queue was full.
                // But including !channel.Channel.HasMessages gives wrong information about activation while reading
                // messages in the portal while the queue is empty.
                return channel.Channel.IsPortalActivated(queueId);
            }
        }

        /// <summary>
        /// Gets the domain name for this flow.
        /// </summary>
        /// <param name="queueId">The queue from which retrieve the corresponding domain name.</param>
        /// <returns>The domain name associated to the provided queue</returns>
        public string GetDomainName(string queueId)
        {
            using (var channel = this.CreateChannel<IMessageGatewayManagement>())
            {
                return channel.Channel.GetDomainName(queueId);
            }
        }

        // Copied from AMS (WCF-Service-LMGClient).

        /// <summary>
        /// Read all lmg configurations.
        /// </summary>
        /// <param name="configurations">
        /// The configurations.
        /// </param>
        public void ReadLmgConfigurations(out IEnumerable<ClientConfiguration> configurations)
        {
            using (var context = this.CreateChannel<IClientConfiguration>())
            {
                // The configurations are copied into a List while the channel is still open, so
                // callers can enumerate them after it is disposed.
                configurations = new List<ClientConfiguration>(context.Channel.GetConfigurations());
            }
        }

        /// <summary>
        /// Main-system values travel as path-style commands sent through GetStringProperty, rather
        /// than through a separate setter.
        /// </summary>
        public string GetMainSystem()
        {
            return this.GetStringProperty("getgenericproperty/MainSystem");
        }

        public void SetMainSystem(string mainSystem)
        {
            // The value is appended as the last path segment. Example: "X" gives
            // "setgenericproperty/MainSystem/X".
            this.GetStringProperty(string.Format("setgenericproperty/MainSystem/{0}", mainSystem));
        }

        public void ClearMainSystem()
        {
            // A command with nothing after the final slash is used to clear the value.
            this.GetStringProperty("setgenericproperty/MainSystem/");
        }

        /// <summary>
        /// Get a list of message descriptions from certain queue
        /// </summary>
        /// <param name="queueNames">
        /// The queue name.
        /// </param>
        /// <returns>
        /// a list of messagedescription item returned
        /// </returns>
        public IEnumerable<MessageDescription> GetMessages(IEnumerable<string> queueNames)
        {
            // This is an iterator, so the channel is only opened once the result is enumerated. It
            // stays open until enumeration finishes or the enumerator is disposed. Stopping early
            // disposes it only if the caller disposes the enumerator, as foreach does.
            using (var mg = this.CreateChannel<IMessageGateway>())
            {
                foreach (var queueName in queueNames)
                {
                    // Queues are fetched one at a time over the same channel, and results are
                    // yielded in the order of queueNames.
                    var messages = mg.Channel.GetMessages(queueName);
                    foreach (var message in messages)
                    {
                        yield return message;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the message.
        /// </summary>
        /// <param name="queueName">Name of the queue.</param>
        /// <param name="messageId">The message id.</param>
        /// <param name="messageDescription">The message description.</param>
        /// <param name="content">The content.</param>
        public void ReadMessage(string queueName, string messageId, out MessageDescription messageDescription, out byte[] content)
        {
            messageDescription = null;
            content = null;

            using (var mg = this.CreateChannel<IMessageGateway>())
            {
                // Stays true if the lock call itself throws, as the lock may have been taken.
                var locked = true;
                try
                {
                    // The message is read only if the lock succeeds. If the lock fails, both out
                    // values stay null and no exception is raised.
                    locked = mg.Channel.LockMessage(queueName, messageId);
                    if (locked)
                    {
                        mg.Channel.ReadMessage(queueName, messageId, out messageDescription, out content);
                    }
                }
                catch (Exception)
                {
                    // Callers never get a partly filled description or content when the lock or
                    // read throws.
                    messageDescription = null;
                    content = null;
                    throw;
                }
                finally
                {
                    // Unlock runs on every path except a refused lock, which another consumer
                    // may hold. Any error from it is swallowed so it cannot replace an exception
                    // already in flight.
                    try
                    {
                        if (locked)
                        {
                            mg.Channel.UnlockMessage(queueName, messageId);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Moves a message out of the gateway by taking its content and deleting it there. The
        /// steps run in order: lock, read, delete only if content arrived, then unlock.
        /// </summary>
        public void CutMessage(string queueName, 
                               string messageId, 
                               out MessageDescription messageDescription, 
                               out byte[] content)
        {
            messageDescription = null;
            content = null;

            using (var mg = this.CreateChannel<IMessageGateway>())
            {
                // Note: This is identical with the method (ProcessRequestMessage) in AMS (FCS).
                // But this message will never arrive there cause the behavior of the consumer application (done in
                // main.cs -> OnProcessMessage) results in the message being processed repeatedly until LMG sets the
                // message to state FAILED. To keep processing going the method CompleteMessage(queueName, messageId)
                // would have to be called. This is not the LMG usual working pattern which is to do the steps:
                // 1. GetMessages
                // 2. LockMessage (because LockMessageById does not exist)
                // 3. DeleteMessage
                // 4. UnlockMessage
                // even though the reading part of the code works like a charm. IMHO the part with the message deletion
                // should be done by MessageGateway.ReadMessage.
                // If GetMessages finds a message that is already missing in DB this leads to a dead-lock between the
                // message-provider and message-consumer application. The message-provider is inactive cause there are
                // messages queued and the message-consumer does not remove them (ProcessRequestMessage) and does not
                // call CompleteMessage(queueName, messageId) on fail.
                var locked = mg.Channel.LockMessage(queueName, messageId);
                try
                {
                    if (locked)
                    {
                        mg.Channel.ReadMessage(queueName, messageId, out messageDescription, out content);

                        // Deleting only after content was read keeps a message from being removed
                        // without its data reaching the caller.
                        if (null != content)
                        {
                            mg.Channel.DeleteMessage(queueName, messageId);
                        }
                    }

                    // This branch is also reached when the lock fails, because content is still null
                    // then.
                    if (null == content)
                    {
                        // AMS' Note:
                        // One possible reason we got here: The database is slow or not responding and we cannot get the
                        // content for this message.
                        // we need to shield this for each item otherwise we could easily bring down multiple
                        // messages/threads and have them in error status for a while. The call to unlock message should
                        // make this error message go away and let it retry later.
                        // A message whose lock was refused is held by another consumer and keeps its state.
                        if (locked)
                        {
                            mg.Channel.SetMessageStatus(queueName, messageId, MessageState.HandleFailure, "No content");
                        }
                        // On this path a locked message is left in HandleFailure state with reason
                        // "No content" and then unlocked below.
                        throw new InvalidOperationException("The message cannot be moved.");
                    }
                }
                finally
                {
                    // Only a lock taken here is released, on every path.
                    if (locked)
                    {
                        mg.Channel.UnlockMessage(queueName, messageId);
                    }
                }
            }
        }

        /// <summary>
        /// This method takes messageId before queueName, but the service call takes queueName
        /// first. Setting Retry with an empty reason queues the message for processing again.
        /// </summary>
        public void RetryProcessing(string messageId, string queueName)
        {
            using (var mg = this.CreateChannel<IMessageGateway>())
            {
                mg.Channel.SetMessageStatus(queueName, messageId, MessageState.Retry, "");
            }
        }

        internal IEnumerable<MessageGatewayLogEntry> GetLogEntries(LogVerbosity verbosity, DateTime startDate)
        {
            using (var channel = this.CreateChannel<IMessageGatewayManagement>())
            {
                return channel.Channel.GetLogEntries(verbosity, startDate);
            }
        }

        // Copied from AMS (AMSPortal).
        internal IEnumerable<MessageLogEntry> GetMessageLogEntries(string messageId, string queueName)
        {
            using (var channel = this.CreateChannel<IMessageGateway>())
            {
                return channel.Channel.GetMessageLogEntries(queueName, messageId);
            }
        }

        // Copied from AMS (AMSPortal).
        internal bool AreWorkerServicesEnabled()
        {
            using (var channel = this.CreateChannel<IMessageGatewayManagement>())
            {
                return channel.Channel.AreWorkerServicesEnabled();
            }
        }

        // Copied from AMS (AMSPortal).
        internal void EnableWorkerServices()
        {
            using (var channel = this.CreateChannel<IMessageGatewayManagement>())
            {
                channel.Channel.EnableWorkerServices();
            }
        }

        // Copied from AMS (AMSPortal).
        internal void DisableWorkerServices()
        {
            using (var channel = this.CreateChannel<IMessageGatewayManagement>())
            {
                channel.Channel.DisableWorkerServices();
            }
        }

        /// <summary>
        /// Overload that filters logs by date range, message id, a limit and a list of queue ids,
        /// all passed to the service unchanged.
        /// </summary>
        internal IEnumerable<MessageGatewayLogEntry> GetLogEntries(LogVerbosity verbosity,
            DateTime startDate,
            DateTime endDate,
            string messageId,
            int limit,
            List<string> queueIds)
        {
            using (var channel = this.CreateChannel<IMessageGatewayManagement>())
            {
                return channel.Channel.GetLogEntriesByQueue(verbosity,
                    startDate,
                    endDate,
                    messageId,
                    limit,
                    queueIds);
            }
        }
    }
}
