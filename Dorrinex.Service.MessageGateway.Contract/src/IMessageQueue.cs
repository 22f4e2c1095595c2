using System;
using System.Collections.Generic;

namespace Dorrinex.Service.MessageGateway.Contract
{
    /// <summary>
    /// This interface describes the operation which must to be implemented on a messaging queue.
    /// </summary>
    public interface IMessageQueue
    {
        /// <summary>
        /// Create a new message from values given in <paramref name="description"/> using 
        /// the actual bytes in <paramref name="content"/> as message content.
        /// </summary>
        /// <param name="description">The description of the message to be created</param>
        /// <param name="content">A byte array containing the content of the message</param>
        void CreateMessage(MessageDescription description, byte[] content);

        /// <summary>
        /// Deletes a given message.
        /// </summary>
        /// <param name="messageId">The unique identifier of a message which is to be deleted.</param>
        void DeleteMessage(string messageId);

        /// <summary>
        /// Read a message with a given id.
        /// </summary>
        /// <param name="messageId">Id of the message which is to be read.</param>
        /// <param name="description">A valid MessageDescription if the operation succeded otherwise Null.</param>
        /// <param name="content">A byte array containing the content of the message if the operation succeded otherwise Null.</param>
        void ReadMessage(string messageId, out MessageDescription description, out byte[] content);

        /// <summary>
        /// Gets the current messages in a given queue.
        /// </summary>
        /// <returns>A IEnumerable containing the messages correspoding to the query.</returns>
        IEnumerable<MessageDescription> GetMessages();

        /// <summary>
        /// Locks a message.
        /// </summary>
        /// <param name="messageId">Id of the message which is to be modified.</param>
        /// <returns>True if the message has been locked successfully.</returns>
        bool LockMessage(string messageId);

        /// <summary>
        /// Unlocks a message.
        /// </summary>
        /// <param name="messageId">Id of the message which is to be modified.</param>
        void UnlockMessage(string messageId);
        
        /// <summary>
        /// Set the status of the message which is stored in the outbound queue.
        /// The status can only be set on an inbound queue. If it is set on an outbound queue, on an exception is thrown by the receiveing instance.
        /// When the message has a not known status type, than on an exxception is thrown. The known state objects
        /// can be found on <see cref="MessageState"/>.
        /// </summary>
        /// <param name="messageId">The message Id of interest. Can be reterived in ShouldHandle.</param>
        /// <param name="status">The new message state.</param>
        /// <param name="statusDescription">A string value to store some additional status information within the message queue database.</param>
        void SetMessageStatus(string messageId, MessageState status, string statusDescription);

        /// <summary>
        /// Writes message log entries
        /// </summary>
        /// <param name="messageId">The message id of the entry.</param>
        /// <param name="entryType">The log entry verbosity to use.</param>
        /// <param name="message">The log entry message.</param>
        void WriteMessageLogEntry(string messageId, LogVerbosity entryType, string message);

        /// <summary>
        /// Gets message log entries.
        /// </summary>
        /// <remarks>Not to be confused with <see cref="MessageGatewayLogEntry"/> entries, maintained in the
        /// same database.</remarks>
        /// <param name="messageId">The message id.</param>
        /// <returns>An <see cref="IEnumerable{MessageLogEntry}"/> collection containing the log entries.</returns>
        IEnumerable<MessageLogEntry> GetMessageLogEntries(string messageId);

        /// <summary>
        /// Gets all log entries from the registry since a given date.
        /// </summary>
        /// <param name="verbosity">The log entry verbosity filter.</param>
        /// <param name="startDate">The start date, all log entries will be read from.</param>
        /// <returns>All log entries for a given queue restricted by the verbosity and start date.</returns>
        IEnumerable<MessageGatewayLogEntry> GetLogEntries(LogVerbosity verbosity, DateTime startDate);

        /// <summary>
        /// Writes an entry to the queue log
        /// </summary>
        /// <param name="messageId">The message id that is the caller origin of this entry.</param>
        /// <param name="verbosity">The log entry verbosity.</param>
        /// <param name="status">The message status.</param>
        /// <param name="handlerName">The handler name.</param>
        /// <param name="info">The log entry information.</param>
        bool CreateLogEntry(string messageId, LogVerbosity verbosity, MessageStatus status, string handlerName,  string info);
        
        /// <summary>
        /// Gets message queue statistics.
        /// </summary>
        /// <returns>An enumerable of <see cref="MessageQueueStatistics"/>.</returns>
        IEnumerable<MessageQueueStatistics> GetQueueStatistics();

        /// <summary>
        /// Creates a backup file of a message with the given file name in the given backup path.
        /// </summary>
        /// <param name="messageId">The id of the message.</param>
        /// <param name="backupPath">The backup path.</param>
        /// <param name="backupFileName">The backup file name.</param>
        /// <returns>True when the operation succeeded.</returns>
        bool BackupLocalMessage(string messageId, string backupPath, string backupFileName);

        /// <summary>
        /// Create a new message from values given in <paramref name="description"/> using 
        /// the actual bytes of the file located at <paramref name="contentFilePath"/> as message content.
        /// </summary>
        /// <param name="description">The description of the message to be created</param>
        /// <param name="contentFilePath">The file path of a file whose content should be the content of the created message</param>
        void CreateMessageFromFile(MessageDescription description, string contentFilePath);

        /// <summary>
        /// Read a message with a given id from a queue and write its content to a given filename.
        /// </summary>    
        /// <param name="messageId">Id of the message which is to be read.</param>
        /// <param name="contentFilePath">The file path that the file with the message content should be written to</param>
        /// <param name="description">A valid MessageDescription if the operation succeded otherwise Null.</param>
        void ReadMessageToFile(string messageId, out MessageDescription description, string contentFilePath);
    }
}
