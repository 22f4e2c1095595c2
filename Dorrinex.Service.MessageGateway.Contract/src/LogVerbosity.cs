using System;

namespace Dorrinex.Service.MessageGateway.Contract
{
    /// <summary>
    /// This enumeration defines the verbosity of a log entry.
    /// The verbosity of a log is the same a debug built in step through on each call.
    /// Even data like the data in messages are logged.
    /// </summary>
    [Flags]
    public enum LogVerbosity : int
    {
        /// <summary>
        /// No logging.
        /// </summary>
        None = 0x00,
        /// <summary>
        /// Some debug info or the full message information or the list of operations would be logged on big detail level.
        /// </summary>
        Debug = 0x01,
        /// <summary>
        /// Progress of state logs with a little bit more up-to-datedness.
        /// </summary>
        Verbose = 0x02,
        /// <summary>
        /// Progress of state logs.
        /// </summary>
        Info = 0x04,
        /// <summary>
        /// Logs which exceptions occurred.
        /// </summary>
        Error = 0x10,
        /// <summary>
        /// Logs, when something goes fatally wrong.
        /// </summary>
        Fatal = 0x20,
        /// <summary>
        /// Corrupt messages.
        /// </summary>
        Invalid = 0x40,
        /// <summary>
        /// Error, Fatal and Info
        /// </summary>
        Standard = Error | Fatal | Info,
        /// <summary>
        /// Debug, Verbose, Error, Fatal and Info
        /// </summary>
        All = Debug | Verbose | Standard
    }
}
