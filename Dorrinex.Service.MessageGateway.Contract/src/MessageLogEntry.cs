/*
 * A plain log record, not a data contract; the constructor stamps CreationDate with the local
 * time.
 */
namespace Dorrinex.Service.MessageGateway.Contract
{
    using System;

    public class MessageLogEntry
    {
        public MessageLogEntry()
        {
            CreationDate = DateTime.Now;
        }

        public DateTime CreationDate { get; set; }

        public LogVerbosity EntryType { get; set; }

        public string Message {get; set;}
    }
}
