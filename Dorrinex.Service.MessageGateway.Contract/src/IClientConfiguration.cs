/*
 * Defines the WCF service contract through which clients create, delete, update, read and list
 * ClientConfiguration records, look up queue names and ids, and set the queue watcher plugin for
 * an id1. Every operation declares ServiceFault as its fault contract, so a service failure can
 * reach callers as a typed FaultException<ServiceFault> rather than an untyped fault.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Dorrinex.ContractFoundation.Common;

namespace Dorrinex.Service.MessageGateway.Contract
{
    /// <summary>
    /// The explicit Name and Namespace fix the contract's wire identity, so renaming or moving the
    /// C# interface leaves existing clients bound; changing either value breaks them.
    /// </summary>
    [ServiceContract(Name="IClientConfiguration", Namespace="http://contracts.dorrinex.de/MessageGateway")]
    public interface IClientConfiguration
    {
        #region CreateConfiguration
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void CreateConfiguration(ClientConfiguration configuration);
        #endregion

        #region DeleteConfiguration
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void DeleteConfiguration(ClientConfiguration configuration);
        #endregion

        #region UpdateConfiguration
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void UpdateConfiguration(ClientConfiguration configuration);
        #endregion

        #region UpdateConfigurationLocalOnly
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void UpdateConfigurationLocalOnly(ClientConfiguration configuration);
        #endregion

        #region ReadConfiguration
        /// <summary>
        /// Both ids are required; unlike GetId1DefaultQueueId, there is no lookup by id1 alone.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        ClientConfiguration ReadConfiguration(Guid id1, Guid id2);


        #endregion

        #region GetConfigurations
        /// <summary>
        /// WCF serializes the IEnumerable as a whole collection, so callers receive materialized
        /// data, not a lazy sequence.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        IEnumerable<ClientConfiguration> GetConfigurations();
        #endregion

        #region GetQueueName
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        string GetQueueName(Guid id1, Guid id2, string queueName);
        #endregion

        #region GetDefaultQueueId
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        Guid GetDefaultQueueId();
        #endregion

        #region GetId1DefaultQueueId
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        Guid GetId1DefaultQueueId(Guid id1);
        #endregion

        #region GetQueueIds
        /// <summary>
        /// Queue ids come back as strings, unlike the Guid-returning default queue operations, so
        /// callers must parse them to compare.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        string[] GetQueueIds();
        #endregion

        #region SetConfigQueueWatcherPlugin
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void SetConfigQueueWatcherPlugin(Guid id1, string targetPlugin, string targetSystem, bool active);
        #endregion
    }
}
