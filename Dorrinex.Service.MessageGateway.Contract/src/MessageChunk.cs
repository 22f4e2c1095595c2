namespace Dorrinex.Service.MessageGateway.Contract
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Description is typed as the base class. An DorrinexMessageDescription still passes because
    /// the base declares it as a KnownType.
    /// </summary>
    [DataContract]
    public class MessageChunk
    {
        [DataMember]
        public byte[] Buffer { get; set; }

        [DataMember]
        public long BytesToRead { get; set; }

        [DataMember]
        public long Position { get; set; }

        [DataMember]
        public long TotalLength { get; set; }

        [DataMember]
        public MessageDescription Description { get; set; }
    }
}
