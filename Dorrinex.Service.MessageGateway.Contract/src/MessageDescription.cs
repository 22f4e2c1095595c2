/*
 * Describes a message as it travels between gateway parts, with every identifier, MessageId and
 * OrganizationId included, carried as text rather than as a Guid. The KnownType lets a
 * DorrinexMessageDescription be read where this base type is declared, as in
 * MessageChunk.Description.
 */
using System;
using System.Runtime.Serialization;

namespace Dorrinex.Service.MessageGateway.Contract
{
    [DataContract(Name = "MessageDescription", Namespace = "http://contracts.example/MessageGateway")]
    [KnownType(typeof(DorrinexMessageDescription))]
    public class MessageDescription : IExtensibleDataObject
    {
        [DataMember(Order=1)]
        public string MessageId { get; set; }

        [DataMember(Order=1)]
        public string OriginalMessageId { get; set; }

        [DataMember(Order=1)]
        public string MessageType { get; set; }

        [DataMember(Order=1)]
        public string Description { get; set; }

        [DataMember(Order=1)]
        public string MD5Hash { get; set; }

        [DataMember(Order=1)]
        public string OriginalUserDataXml { get; set; }

        [DataMember(Order=1)]
        public string UserDataXml { get; set; }

        [DataMember(Order=1)]
        public string NetworkMemberId { get; set; }

        [DataMember(Order=1)]
        public string OrganizationId { get; set; }

        [DataMember(Order=1)]
        public string MIMEType { get; set; }

        [DataMember(Order=1)]
        public string Bundle { get; set; }

        /// <summary>
        /// A plain DateTime, so a description that never sets it reads as DateTime.MinValue, a
        /// value the log factory also uses when no description is given.
        /// </summary>
        [DataMember(Order=1)]
        public DateTime CreationDate { get; set; }

        [DataMember(Order=1)]
        public string ReceiverNetworkMemberId { get; set; }

        /// <summary>
        /// Holds unknown elements from a sender with a richer contract, so they are written back
        /// out when this object is re-serialized.
        /// </summary>
        public ExtensionDataObject ExtensionData {get; set;}

    }
}
