namespace Dorrinex.Service.MessageGateway.Contract
{
    /// <summary>
    /// Defines all possible status codes that can log by the implementation
    /// </summary>
    public enum MessageStatus
    {
        /// <summary>
        /// A message that is sent as a result of a request to the queue.
        /// </summary>
        Sent,

        /// <summary>
        /// Message is received by the handler.
        /// </summary>
        Received,

        /// <summary>
        /// Successfully handled by the handler of the message 
        /// </summary>
        Handled,
        /// <summary>
        /// Indicates that the transmission of the message by the gateway to a remote host failed
        /// </summary>
        SendError,
        /// <summary>
        /// The transmission of the message to the handler failed.
        /// </summary>
        ReceiveError,
        /// <summary>
        /// No handler was found for the message received.
        /// </summary>
        NoHandlerFound,
        /// <summary>
        /// The message could not be handled correctly.
        /// </summary>
        HandleError,
        /// <summary>
        /// An attempt to delete the message failed.
        /// </summary>
        DeleteError,
        /// <summary>
        /// An internal message that is exposed might also be logged.
        /// </summary>
        GatewayStatusMessage,
        /// <summary>
        /// A message of this queue is created
        /// </summary>
        Created,
        /// <summary>
        /// No message could be create
        /// </summary>
        CreateError,
        /// <summary>
        /// A message can not be set to the given status e.g. if there is no message or an invalid queue name is given.
        /// </summary>
        StatusChangeError,
        /// <summary>
        /// A message must be sent again.
        /// </summary>
        Retry
    }
}
