/*
 * Describes a queue's name, operations, flags, direction and timing, and provides helpers that
 * split or build names of the form id, separator, short name. GetQueueId and GetQueueShortName
 * both cut at the first separator, and MakeQueueName joins the two parts back together.
 */
namespace Dorrinex.Service.MessageGateway.Contract
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Name = "MessageQueueProperties", Namespace = "http://contracts.example/MessageGateway")]
    public class MessageQueueProperties
    {
        [DataMember(Order = 1)]
        public string Name { get; set; }

        [DataMember(Order = 1)]
        public ServiceOperations ServiceOperations { get; set; }

        [DataMember(Order = 1)]
        public QueueFlags QueueFlags { get; set; }

        [DataMember(Order = 1)]
        public TimeSpan ProcessingInterval { get; set; }

        [DataMember(Order = 1)]
        public QueueDirection QueueDirection { get; set; }

        [DataMember(Order = 1)]
        public TimeSpan BoostProcessingInterval { get; set; }

        [DataMember(Order = 1)]
        public int BoostCycles { get; set; }
    }

    public static class MessageQueuePropertiesExtensions
    {
        /// <summary>
        /// A mutable public static: changing it alters how all three helpers split and join names,
        /// including names that were already built.
        /// </summary>
        public static string QueueNameSeparator = "_";

        /// <summary>
        /// Returns the text after the first separator: "7_inbox" gives "inbox", "7_in_box" gives
        /// "in_box", and a name with no separator is returned whole. A null Name throws.
        /// </summary>
        public static string GetQueueShortName(this MessageQueueProperties properties)
        {
            var indexOfQueueNameSeparator = properties.Name.IndexOf(MessageQueuePropertiesExtensions.QueueNameSeparator);
            if (indexOfQueueNameSeparator >= 0)
            {
                return properties.Name.Substring(indexOfQueueNameSeparator + MessageQueuePropertiesExtensions.QueueNameSeparator.Length);
            }
            return properties.Name;
        }

        /// <summary>
        /// Returns the text before the first separator, so "7_inbox" gives "7"; a name without a
        /// separator gives an empty string.
        /// </summary>
        public static string GetQueueId(this MessageQueueProperties properties)
        {
            var indexOfQueueNameSeparator = properties.Name.IndexOf(MessageQueuePropertiesExtensions.QueueNameSeparator);
            if (indexOfQueueNameSeparator >= 0)
            {
                return properties.Name.Substring(0, indexOfQueueNameSeparator);
            }
            return "";
        }

        public static string MakeQueueName(this MessageQueueProperties properties, string shortName, string queueId)
        {
            // A null, empty or whitespace queueId yields the short name alone, which GetQueueId
            // then reads back as empty. Otherwise "7" and "inbox" give "7_inbox", but an id
            // holding the separator, such as "7_a", reads back only as "7".
            if (string.IsNullOrWhiteSpace(queueId)) { return shortName; }

            return string.Format("{0}{1}{2}", queueId, QueueNameSeparator, shortName);
        }
    }
}
