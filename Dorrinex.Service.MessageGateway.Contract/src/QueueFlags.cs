using System;

namespace Dorrinex.Service.MessageGateway.Contract
{
    /// <summary>
    /// This enumeration defines if priority support is available for the queue.
    /// </summary>
    [Flags]
    public enum QueueFlags
    {
        /// <summary>
        /// Flag values are powers of two, so Standard | Priority gives 0x03.
        /// </summary>
        None          = 0x00,
        Standard      = 0x01,
        Priority      = 0x02,
    }   
}
