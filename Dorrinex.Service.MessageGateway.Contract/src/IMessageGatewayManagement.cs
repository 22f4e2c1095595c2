using System;

using System.Collections.Generic;
using System.ServiceModel;

using Dorrinex.ContractFoundation.Common;

namespace Dorrinex.Service.MessageGateway.Contract
{
    /// <summary>
    /// This interface serves a management purpose to cover those requirements for managing the message
    /// gateway that do not make sense to be exposed for connected applications.
    /// </summary>
    [ServiceContract(Name = "IMessageGatewayManagement", Namespace = "http://contracts.dorrinex.example/MessageGateway")]
    public interface IMessageGatewayManagement
    {
        /// <summary>
        /// Store the login data for the managed message gateway.
        /// </summary>
        /// <param name="userName">Name of the entity the should run the message gateway</param>
        /// <param name="passWord">Password for the account which should run the message gateway</param>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void SetLogin(string userName, string passWord);

        /// <summary>
        /// Gets a value from the persisted message gateway config by its name
        /// </summary>
        /// <param name="queueId">Queue id.</param>
        /// <returns>The domain associated with the authentication service that should be used by the gateway to authenticate with SQL Server</returns>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        string GetDomainName(string queueId);
        
        /// <summary>
        /// Start the queues on the message gateway for independent processing their own messages.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void EnableWorkerServices();
        
        /// <summary>
        /// Stop the worker services on the message gateway so that no processing takes place anymore.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void DisableWorkerServices();

        /// <summary>
        /// Restarts the worker threads that located directly on the machine where the message gateway is hosted on.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void Restart();

        /// <summary>
        /// Query the current worker state on the message gateway
        /// </summary>
        /// <returns>True if the worker services are started, false otherwise.</returns>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        bool AreWorkerServicesEnabled();


        /// <summary>
        /// Checks whether a portal ssoId is activated. If not, there is no 
        /// processing done for this portal.
        /// </summary>
        /// <param name="queueId">Object to be checked for portal activation</param>
        /// <returns>True if activated, false otherwise</returns>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        bool IsPortalActivated(string queueId);

        /// <summary>
        /// Gets an integer value from the registry by a given name of the value.
        /// </summary>
        /// <param name="name">Name of the value to read.</param>
        /// <returns>Value of the parameter.</returns>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        int GetIntProperty(string name);

        /// <summary>
        /// Gets a string value from the registry by a given name of the value.
        /// </summary>
        /// <param name="name">Name of the value to read.</param>
        /// <returns>Value of the parameter.</returns>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        string GetStringProperty(string name);

        /// <summary>
        /// Get all log entries from the registry since a given date.
        /// </summary>
        /// <param name="verbosity">The log entry verbosity filter.</param>
        /// <param name="startDate">The start date, all log entries will be read from.</param>
        /// <returns>All log entries for a given queue restricted by the verbosity and start date.</returns>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        IEnumerable<MessageGatewayLogEntry> GetLogEntries(LogVerbosity verbosity, DateTime startDate);

        /// <summary>
        /// Backup the message gateway login credentials
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void BackupCredentials();

        /// <summary>
        /// Restore the message gateway login credentials
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void RestoreCredentials();

        /// <summary>
        /// Backup the login password and username to a TXT file.
        /// </summary>
        /// <returns>the content of the credentials...it's a username and a password</returns>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        IEnumerable<string> BackupCredentialsAsString();

        /// <summary>
        /// Restores the login password and username from an <seealso cref="IEnumerable{String}"/> object containing the data.
        /// </summary>
        /// <param name="credentials">Credentials as string collection</param>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void RestoreCredentialsFromString(IEnumerable<string> credentials);

        /// <summary>
        /// Gets all log entries from the registry since a given date.
        /// </summary>
        /// <param name="verbosity">The log entry verbosity filter.</param>
        /// <param name="startDate">The start date, all log entries will be read from.</param>
        /// <param name="endDate">An optional end date, that ends the timespan to read log entries from.</param>
        /// <param name="messageId">An optional message id to retrieve only messages with this pecific id.</param>
        /// <param name="limit">The number of log entries that should be returned if this given limit is greater than zero.
        /// Zero and below would throw an exception as result for this method call.</param>
        /// <returns>All log entries for a given queue restricted by the verbosity and start date.</returns>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        IEnumerable<MessageGatewayLogEntry> GetLogEntriesEx(LogVerbosity verbosity, DateTime startDate, DateTime endDate, string messageId, int limit);

        /// <summary>
        /// Gets all log entries of specified queues from the registry since a given date.
        /// </summary>
        /// <param name="verbosity">The log entry verbosity filter.</param>
        /// <param name="startDate">The start date, all log entries will be read from.</param>
        /// <param name="endDate">An optional end date, that ends the timespan to read log entries from.</param>
        /// <param name="messageId">An optional message id to retrieve only messages with this pecific id.</param>
        /// <param name="limit">An optional limit for the number of returned results.</param>
        /// <param name="queueIds">An optional list of queue ids to restrict the returned log entries. If empty all queues available</param>
        /// <returns>The requested MessageGatewayLogEntries.</returns>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        IEnumerable<MessageGatewayLogEntry> GetLogEntriesByQueue(LogVerbosity verbosity, DateTime startDate, DateTime endDate, string messageId, int limit, List<string> queueIds);
    }
}
