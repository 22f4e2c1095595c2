/*
 * Carries filter criteria for a monitoring query: organization, optional process result, message
 * type, a date range, a count limit, queue type, a database switch and content text.
 */
namespace Dorrinex.Service.MessageGateway.Contract
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class MessageGatewayMonitoringQuery
    {
        [DataMember]
        public Guid OrganizationId { get; set; }

        /// <summary>
        /// Nullable, so a caller can leave the result unfiltered with null, as distinct from asking
        /// for 0.
        /// </summary>
        [DataMember]
        public int? ProcessResult { get; set; }

        [DataMember]
        public string MessageType { get; set; }

        /// <summary>
        /// Non-nullable dates, so a query sent without them reads as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime MessageDateFrom { get; set; }

        [DataMember]
        public DateTime MessageDateTo { get; set; }

        [DataMember]
        public int MaxCountMessage { get; set; }

        [DataMember]
        public int QueueType { get; set; }

        [DataMember]
        public bool OrganizationDb { get; set; }

        [DataMember]
        public string MessageContent { get; set; }

    }
}
