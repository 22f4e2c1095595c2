/*
 * Reports one queue's message count, the oldest and newest message times, and its creation time.
 * The constructor sets the two message times to null and QueueCreation to DateTime.MinValue, and
 * these values stand until they are assigned.
 */
using System;
using System.Runtime.Serialization;

namespace Dorrinex.Service.MessageGateway.Contract
{
    [DataContract(Name = "MessageQueueStatistics", Namespace = "http://contracts.example/MessageGateway")]
    public class MessageQueueStatistics
    {
        public MessageQueueStatistics()
        {
            OldestMessage = null;
            NewestMessage = null;
            QueueCreation = DateTime.MinValue;
        }

        [DataMember(Order=1)]
        public string QueueName { get; set; }

        [DataMember(Order=1)]
        public int MessageCount { get; set; }

        /// <summary>
        /// Nullable, so a queue with no messages can report no oldest or newest time instead of a
        /// fake date.
        /// </summary>
        [DataMember(Order=1)]
        public DateTime? OldestMessage { get; set; }

        [DataMember(Order=1)]
        public DateTime? NewestMessage { get; set; }

        [DataMember(Order=1)]
        public DateTime  QueueCreation { get; set; }
    }
}
