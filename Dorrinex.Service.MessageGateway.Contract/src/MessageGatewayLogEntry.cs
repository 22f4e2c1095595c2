/*
 * Defines the log record written for gateway events and a static factory that fills one from
 * varying amounts of context. The overloads without a description fill placeholder values:
 * ClientNumber "0", empty Module, the empty Guid's text as OrganizationId and the current local
 * time for every date. The first two also generate a new Guid as MessageId. The overload taking a
 * MessageDescription copies identity fields from it and adds client, module and content date only
 * when it is a DorrinexMessageDescription.
 */
namespace Dorrinex.Service.MessageGateway.Contract
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Name = "MessageGatewayLogEntry", Namespace = "http://contracts.example/MessageGateway")]
    public class MessageGatewayLogEntry:IExtensibleDataObject
    {
        [DataMember(Order = 1)]
        public DateTime CreationDate { get; set; }

        [DataMember(Order = 1)]
        public MessageStatus Status { get; set; }

        [DataMember(Order = 1)]
        public string HandlerName { get; set; }

        [DataMember(Order = 1)]
        public string Info { get; set; }

        [DataMember(Order = 1)]
        public string QueueName { get; set; }

        [DataMember(Order = 1)]
        public string MessageId { get; set; }

        [DataMember(Order = 1)]
        public string OrganizationId { get; set; }

        [DataMember(Order = 1)]
        public string MessageType { get; set; }

        [DataMember(Order = 1)]
        public string MessageDescription{ get; set; }

        [DataMember(Order = 1)]
        public DateTime MessageCreationDate { get; set; }

        [DataMember(Order = 1)]
        public string ClientNumber { get; set; }

        [DataMember(Order = 1)]
        public string Module { get; set; }

        [DataMember(Order = 1)]
        public DateTime ContentDate { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }

    }

    public static class MessageGatewayLogEntryFactory
    {
        /// <summary>
        /// Status is fixed to GatewayStatusMessage and MessageType is left null, unlike the last
        /// overload, which sets it to an empty string.
        /// </summary>
        public static MessageGatewayLogEntry CreateEntry(string info)
        {
            var result = new MessageGatewayLogEntry { Info = info };
            result.ClientNumber = "0";
            // DateTime.Now is read once per date, so the three values can differ by a few ticks.
            result.ContentDate = DateTime.Now;
            result.CreationDate = DateTime.Now;
            result.MessageCreationDate = DateTime.Now;
            // A new Guid per call keeps entries distinct even when many share the same text.
            result.MessageId = Guid.NewGuid().ToString();
            result.Module = "";
            result.OrganizationId = Guid.Empty.ToString();
            result.QueueName = "";
            result.Status = MessageStatus.GatewayStatusMessage;
            result.HandlerName = "";
            return result;
        }
        /// <summary>
        /// Uses the same placeholders as the text-only overload, but the caller supplies queue,
        /// message type and handler.
        /// </summary>
        public static MessageGatewayLogEntry CreateEntry(string queueName, string messageType, string handlerName, string info)
        {
            var result = new MessageGatewayLogEntry { Info = info };
            result.ClientNumber = "0";
            result.ContentDate = DateTime.Now;
            result.CreationDate = DateTime.Now;
            result.MessageCreationDate = DateTime.Now;
            result.MessageId = Guid.NewGuid().ToString();
            result.Module = "";
            result.OrganizationId = Guid.Empty.ToString();
            result.MessageType = messageType;
            result.QueueName = queueName;
            result.Status = MessageStatus.GatewayStatusMessage;
            result.HandlerName = handlerName;
            return result;
        }

        
        /// <summary>
        /// A null messageDescription gives MessageCreationDate DateTime.MinValue and empty
        /// MessageId, MessageType, MessageDescription and OrganizationId. A base-class description
        /// leaves ClientNumber and Module null and ContentDate at DateTime.MinValue, because no
        /// placeholders are set here.
        /// </summary>
        public static MessageGatewayLogEntry CreateEntry(MessageDescription messageDescription, string queueName, MessageStatus status, string handlerName, string info)
        {
            // The as cast yields null both for a null argument and for a plain MessageDescription;
            // either way the block below is skipped.
            var dorrinexMessageDescription = messageDescription as DorrinexMessageDescription;

            var result = new MessageGatewayLogEntry
            {
                CreationDate = DateTime.Now,
                Info = info,
                MessageCreationDate = messageDescription != null ? messageDescription.CreationDate : DateTime.MinValue,
                MessageId = messageDescription != null ? messageDescription.MessageId : string.Empty,
                MessageType = messageDescription != null ? messageDescription.MessageType : string.Empty,
                MessageDescription = messageDescription != null ? messageDescription.Description : string.Empty,
                OrganizationId = messageDescription != null ? messageDescription.OrganizationId : string.Empty,
                QueueName = queueName,
                Status = status,
                HandlerName = handlerName
            };

            // Only the derived type carries these values: a description with ClientNumber "17"
            // gives an entry with "17" rather than the "0" the other overloads use.
            if (dorrinexMessageDescription != null)
            {
                result.ClientNumber = dorrinexMessageDescription.ClientNumber;
                result.Module = dorrinexMessageDescription.Module;
                result.ContentDate = dorrinexMessageDescription.ContentDate;
            }

            return result;
        }
        
        /// <summary>
        /// Stores messageId as given with the caller's status, and sets MessageType to an empty
        /// string instead of leaving it null.
        /// </summary>
        public static MessageGatewayLogEntry CreateEntry(string queueName, string messageId, MessageStatus status, string handlerName, string info)
        {
            var result = new MessageGatewayLogEntry {Info = info };
            result.ClientNumber = "0";
            result.ContentDate = DateTime.Now;
            result.CreationDate = DateTime.Now;
            result.MessageCreationDate = DateTime.Now;
            result.MessageId = messageId;
            result.Module = "";
            result.OrganizationId = Guid.Empty.ToString();
            result.MessageType = "";
            result.QueueName = queueName;
            result.Status = status;
            result.HandlerName = handlerName;
            return result;
        }
    }
}
