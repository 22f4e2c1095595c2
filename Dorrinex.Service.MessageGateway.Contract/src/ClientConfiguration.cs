/*
 * Holds one client's settings as a serializable data contract. Every member uses Order 1, so
 * DataContractSerializer writes them alphabetically by name within that group. Because the class
 * implements IExtensibleDataObject, elements a sender includes that this class lacks are kept
 * rather than dropped.
 */
namespace Dorrinex.Service.MessageGateway.Contract
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Name = "ClientConfiguration", Namespace = "http://contracts.example/MessageGateway")]
    public class ClientConfiguration: IExtensibleDataObject
    {
        [DataMember(Order=1)]
        public string Name { get; set; }

        [DataMember(Order=1)]
        public string ClientType { get; set; }

        [DataMember(Order=1)]
        public Guid Id1{ get; set; }

        [DataMember(Order=1)]
        public Guid Id2 { get; set; }

        [DataMember(Order=1)]
        public string Url { get; set; }

        [DataMember(Order=1)]
        public string HandlerConfiguration { get; set; }

        [DataMember(Order=1)]
        public string ApplicationData { get; set; }

        [DataMember(Order=1)]
        public Operation PortalOperation { get; set; }

        [DataMember(Order=1)]
        public Guid QueueId { get; set; }

        [DataMember(Order=1)]
        public bool IsDefault { get; set; }

        [DataMember(Order=1)]
        public bool IsId1Default { get; set; }

        [DataMember(Order=1)]
        public Guid OrganizationId { get; set; }

        [DataMember(Order = 1)]
        public string ActivationKey { get; set; }

        /// <summary>
        /// Not a DataMember: the serializer fills and reads it through IExtensibleDataObject, which
        /// is what lets unknown elements survive a read and re-write.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }
    
}
