namespace Dorrinex.Service.MessageGateway.Contract
{
    /// <summary>
    /// Indicates the state of a message. This enumeration is only used on messages in the inbound queue.
    /// The user of the message queue messaging system on the handler can do to whatever it sees fit and
    /// setting its own states on the MessageDescription.
    /// </summary>
    public enum MessageState
    {
        /// <summary>
        /// Dummy value, do not use.
        /// </summary>
        None,
        /// <summary>
        /// Message successfully handled.
        /// </summary>
        Success,
        /// <summary>
        /// Retry message transmission.
        /// </summary>
        Retry,
        /// <summary>
        /// Transmission not successfull for the message.
        /// </summary>
        TransmitFailure,
        /// <summary>
        /// Handling the message failed.
        /// </summary>
        HandleFailure,
        /// <summary>
        /// The message could not be unlocked.
        /// </summary>
        UnlockFailure,
        /// <summary>
        /// Header of the message is corrupt.
        /// </summary>
        HeaderCorrupt,
        /// <summary>
        /// Content of the Message is corrupt.
        /// </summary>
        ContentCorrupt
    }
}
