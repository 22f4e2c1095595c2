using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Collections.Generic;

using Dorrinex.ContractFoundation.Common;

namespace Dorrinex.Service.MessageGateway.Contract
{
    /// <summary>
    /// This interface describes the external interface for queuing a message to the Dorrinex message gateway. 
    /// </summary>
    [ServiceContract(Name = "IMessageGateway", Namespace = "http://contracts.dorrinex.example/MessageGateway")]
    public interface IMessageGateway
    {
        /// <summary>
        /// Create a new message from the given buffer.
        /// </summary>
        /// <param name="queueName">Name of the queue where the new message is to be sent.</param>
        /// <param name="description">The description of the message to be created</param>
        /// <param name="content">A byte array containing the content of the message</param>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void CreateMessage(string queueName, MessageDescription description, byte[] content);

        /// <summary>
        /// Uploads a given chunk of bytes to the given file identified by the guid parameter in a given <see cref="MessageDescription"/> object.
        /// </summary>
        /// <param name="uploadId">The unique identifier for a file stream. This guid is stored in the <see cref="MessageDescription"/> that's created
        /// as prestep of uploading.</param>
        /// <param name="buffer">The bytes to upload</param>
        /// <param name="streamPosition">The position of the bytes from the buffer to write to the file stream.</param>
        /// <param name="bytesToRead">The number of bytes to write of the given buffer.</param>
        /// <param name="writeMode">If this enum value is set to <see cref="FileStreamWriteMode.LastChunk"/> the file stream is closed after the 
        /// chunk of bytes were written into the stream.</param>
        /// <remarks>If a consumer intends to send a large file to the message gateway, it should use this method to transfer chunks of bytes. 
        /// The first chunk should be written with <see cref="FileStreamWriteMode.FirstChunk"/>. You'll need to 
        /// increment the stream position each time you send a new chunk. At least the last chunk of bytes has to be sent with <see cref="FileStreamWriteMode.LastChunk"/>.
        /// Between the streamed content of bytes, the write mode is set to <see cref="FileStreamWriteMode.Continue"/>.
        /// After the transmission, you'll have to call the method <see cref="CreateMessageFromStreamedContent"/> to create a new message out of the
        /// transmitted message. If you do not call that method after transmission, the streamed content previously sent is stored until the cleanup
        /// of the message gateway's temp folder. You may delete the file previously transferred afterwards by calling the method <see cref="DeleteMessage"/>
        /// with your queue name and the <see cref="Guid"/> of the <see cref="MessageDescription.LocalTempFileName"/>. This works since the message
        /// gateway's guid is part of that file name, indicating which queue was last used during sending of the streamed content.</remarks>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void UploadMessageStream(Guid uploadId, byte[] buffer, long streamPosition, int bytesToRead, FileStreamWriteMode writeMode);

        /// <summary>
        /// Creates a message for the given queue and the <see cref="MessageDescription"/> in the given parameter <paramref name="description"/>.
        /// </summary>
        /// <param name="queueName">The name of the queue.</param>
        /// <param name="description">A description object containing data about the streamed file.</param>
        /// <remarks>The streamed content that should match the described message is previously transmitted by calls to <see cref="UploadMessageStream"/>.
        /// </remarks>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void CreateMessageFromStreamedContent(string queueName, MessageDescription description);

        /// <summary>
        /// Downloads a message chunk.
        /// </summary>
        /// <param name="queueName">The queue id.</param>
        /// <param name="messageId">The <see cref="Guid"/> of the message.</param>
        /// <param name="streamPosition">The stream position to read.</param>
        /// <param name="bufferSize">The number of bytes to read.</param>
        /// <returns>The <see cref="MessageChunk"/> containing the streamed bytes as well as the stream position and the write mode.</returns>
        /// <remarks>The file to be streamed has to be available in the temp directory of the message gateway. You'll need to check that the last message chunk
        /// would be set to <see cref="FileStreamWriteMode.LastChunk"/>. Only then the process of downloading this certain message file is finished and the temp file
        /// gets deleted.</remarks>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        MessageChunk DownloadMessageStream(string queueName, Guid messageId, long streamPosition, int bufferSize);

        /// <summary>
        /// Deletes a given message from a given queue
        /// </summary>
        /// <param name="queueName">Name of the queue from which the message is to be deleted.</param>
        /// <param name="messageId">The unique identifier of a message which is to be deleted.</param>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void DeleteMessage(string queueName, string messageId);

        /// <summary>
        /// Read a message with a given id from a queue
        /// </summary>
        /// <param name="queueName">Name of the queue from which the data is to be read.</param>
        /// <param name="messageId">Id of the message which is to be read.</param>
        /// <param name="description">A valid MessageDescription if the operation succeded otherwise Null.</param>
        /// <param name="content">A byte array containing the content of the message if the operation succeded otherwise Null.</param>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void ReadMessage(string queueName, string messageId, out MessageDescription description, out byte[] content);

        /// <summary>
        /// Gets the current messages in a given queue
        /// </summary>
        /// <param name="queueName">Name of the queue which contains the messages.</param>
        /// <returns>A IEnumerable with the messages correspoding to the query.</returns>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        IEnumerable<MessageDescription> GetMessages(string queueName);

        /// <summary>
        /// Locks a message.
        /// </summary>
        /// <param name="queueName">Name of the queue which contains the messages.</param>
        /// <param name="messageId">Id of the message which is to be modified.</param>
        /// <returns>True if the message has been locked successfully.</returns>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        bool LockMessage(string queueName, string messageId);

        /// <summary>
        /// Unlocks a message.
        /// </summary>
        /// <param name="queueName">Name of the queue which contains the messages.</param>
        /// <param name="messageId">Id of the message which is to be modified.</param>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void UnlockMessage(string queueName, string messageId);

        /// <summary>
        /// Gets the current Message Queue Properties list
        /// </summary>
        /// <returns>A <see cref="IEnumerable"/> with the <see cref="MessageQueueProperties"/> objects.</returns>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        IEnumerable<MessageQueueProperties> GetQueueProperties();

        /// <summary>
        /// Set the status of the message which is stored in the outbound queue.
        /// The status can only be set on an inbound queue. If it is set on an outbound queue of from the 
        /// ShouldSend or ShouldHandle code, on an exception is thrown by the receiveing instance.
        /// When the message has a not known status type, than on an exxception is thrown. The known state objects
        /// can be found on <see cref="MessageState"/>
        /// </summary>
        /// <param name="queueName">The queue name of the state, which must be an inbound queue.</param>
        /// <param name="messageId">The message Id of interest. Can be reterived in ShouldHandle.</param>
        /// <param name="status">The new message state.</param>
        /// <param name="statusDescription">A string value to store some additional status information within the message queue database.</param>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void SetMessageStatus(string queueName, string messageId, MessageState status, string statusDescription);

        /// <summary>
        /// Writes message log entries
        /// </summary>
        /// <param name="queueName">The queue name </param>
        /// <param name="messageId">The message id of the entry.</param>
        /// <param name="entryType">The log entry verbosity to use.</param>
        /// <param name="message">The log entry message.</param>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void WriteMessageLogEntry(string queueName, string messageId, LogVerbosity entryType, string message);

        /// <summary>
        /// Gets message log entries.
        /// </summary>
        /// <param name="queueName">The queue name.</param>
        /// <param name="messageId">The message id.</param>
        /// <returns>An <see cref="IEnumerable{MessageLogEntry}"/> collection containing the log entries.</returns>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        IEnumerable<MessageLogEntry> GetMessageLogEntries(string queueName, string messageId);

        /// <summary>
        /// Get all log entries from a given data since a given date.
        /// </summary>
        /// <param name="queueName">The queue name to retrieve the log for.</param>
        /// <param name="verbosity">The log entry verbosity filter.</param>
        /// <param name="startDate">The start date, all log entries will be read from.</param>
        /// <returns>All log entries for a given queue restricted by the verbosity and start date.</returns>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        IEnumerable<MessageGatewayLogEntry> GetLogEntries(string queueName, LogVerbosity verbosity, DateTime startDate);

        /// <summary>
        /// Writes an entry to the message gateway log
        /// </summary>
        /// <param name="queueName">The queue name of the entry source</param>
        /// <param name="messageId">The message id .</param>
        /// <param name="verbosity">The log entry verbosity to use.</param>
        /// <param name="status">The message status .</param>
        /// <param name="handlerName">The handler name.</param>
        /// <param name="info">The log entry information.</param>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        bool CreateLogEntry(string queueName, string messageId, LogVerbosity verbosity, MessageStatus status, string handlerName,  string info);

        /// <summary>
        /// Gets message queue statistics.
        /// </summary>
        /// <param name="queueName">The queue id, optional, when unset statistics are collected for all queues.</param>
        /// <returns>An enumerable with <see cref="MessageQueueStatistics"/></returns>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        IEnumerable<MessageQueueStatistics> GetQueueStatistics(string queueName);

        /// <summary>
        /// Creates a new file with a given path and filename, in the designated backup directory.
        /// </summary>
        /// <param name="queueName">The queue containing the message.</param>
        /// <param name="messageId">The id of the message.</param>
        /// <param name="backupPat">The backup path.</param>
        /// <param name="backupFileName">The backup file name.</param>
        /// <returns>True when the operation succeeded.</returns>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        bool BackupLocalMessage(string queueName, string messageId, string backupPat, string backupFileName);

        /// <summary>
        /// Creates an error message on the local message gateway queue, that includes both a user and a technical error text.
        /// </summary>
        /// <param name="faultedQueueName">The queue in which the message is created.</param>
        /// <param name="faultedMessageDescription">The description of the message to be error-checked.</param>
        /// <param name="userErrorText">The user's error text.</param>
        /// <param name="technicalErrorText">The technical error text.</param>
        /// <returns>True if the operation succeeds, false otherwise.</returns>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        bool CreateLocalErrorMessage(string faultedQueueName, MessageDescription faultedMessageDescription, string userErrorText, string technicalErrorText);

        /// <summary>
        /// Assesses whether a given <see cref="MessageDescription"/> has a large message file as
        /// message content.
        /// </summary>
        /// <param name="messageDescription">The description of the message to check.</param>
        /// <returns>True if the message content is large, false otherwise.</returns>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        bool HasLargeMessageContent(MessageDescription messageDescription);

        /// <summary>
        /// Create a new message from values given in <paramref name="description"/> using 
        /// the actual bytes of the file located at <paramref name="contentFilePath"/> as message content.
        /// </summary>
        /// <param name="queueName">Name of the queue where the new message is to be sent.</param>
        /// <param name="description">The description of the message to be created</param>
        /// <param name="contentFilePath">The file path of a file whose content should be the content of the created message</param>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void CreateMessageFromFile(string queueName, MessageDescription description, string contentFilePath);

        /// <summary>
        /// Read a message with a given id from a queue and write its content to a given filename.
        /// </summary>    
        /// <param name="queueName">Name of the queue from which the data is to be read.</param>
        /// <param name="messageId">Id of the message which is to be read.</param>
        /// <param name="contentFilePath">The file path that the file with the message content should be written to</param>
        /// <param name="description">A valid MessageDescription if the operation succeded otherwise Null.</param>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        void ReadMessageToFile(string queueName, string messageId, out MessageDescription description, string contentFilePath);
    }
}
