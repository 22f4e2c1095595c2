using System;

namespace Dorrinex.Service.MessageGateway.Contract
{
    /// <summary>
    /// This enumeration defines the type of rights a user can have on a given queue.
    /// </summary>
    [Flags]
    public enum ServiceOperations
    {
        /// <summary>
        /// Dummy value to indicate Access Denied. Do not use!
        /// </summary>
        None                = 0x00,

        /// <summary>
        /// Access to read a queue is given.
        /// </summary>
        ReadQueue           = 0x01,

        /// <summary>
        /// Access to write a queue is given.
        /// </summary>
        WriteQueue          = 0x02,

        /// <summary>
        /// Access to batch read a queue is given.
        /// </summary>
        BatchReadQueue      = 0x04,

        /// <summary>
        /// Access to batch write a queue is given.
        /// </summary>
        BatchWriteQueue     = 0x08,
    }   
}
