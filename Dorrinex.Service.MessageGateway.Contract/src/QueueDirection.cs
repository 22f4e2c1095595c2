namespace Dorrinex.Service.MessageGateway.Contract
{
    /// <summary>
    /// Defines possible message queue directions.
    /// </summary>
    public enum QueueDirection
    {
        /// <summary>
        /// An inbound Queue knows the conventions and therefore acts as an input for the sending instance e.g. counterpart and the receiver
        /// </summary>
        Inbound,

        /// <summary>
        /// An outbound queue knows the conventions and therefore acts as an input for the sender.
        /// </summary>
        Outbound
    }
}
