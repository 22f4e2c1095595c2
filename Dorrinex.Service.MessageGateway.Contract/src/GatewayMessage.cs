/*
 * Holds one queued message's header as a data contract that also notifies bound views when a
 * property changes. Each setter stores into its private field and then calls the generic
 * RaisePropertyChanged with a lambda naming the property. That method pulls the name out of the
 * lambda and passes it to the string overload, which fires PropertyChanged. The Display attributes
 * choose which properties a generated view shows and in what column order, independent of
 * declaration order. DataContract has no Name and no member has an Order, so the serializer uses
 * the class name and writes members alphabetically.
 */
namespace Dorrinex.Service.MessageGateway.Contract
{
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq.Expressions;

    [DataContract]
    public class GatewayMessage : INotifyPropertyChanged
    {
        private System.Guid _messageId;
        [DataMemberAttribute]
        [Display(
    Name = "MessageId",
    AutoGenerateField = true,
    Order = 1)]
        public System.Guid MessageId
        {
            get { return _messageId; }
            // The field is written before the event fires, so handlers reading MessageId see the
            // new value; like every setter here, it fires even when the value is unchanged.
            set { _messageId = value; RaisePropertyChanged(() => MessageId); }
        }

        private string _queueName;
        [DataMemberAttribute]
        [Display(
    Name = "QueueName",
    AutoGenerateField = true,
    Order = 2)]
        public string QueueName
        {
            get { return _queueName; }
            set { _queueName = value; RaisePropertyChanged(() => QueueName); }
        }

        /// <summary>
        /// Nullable, so an absent value is null instead of Guid.Empty; AutoGenerateField false
        /// keeps it out of generated views.
        /// </summary>
        private System.Nullable<System.Guid> _originalMessageId;
        [DataMemberAttribute]
        [Display(
    Name = "OriginalMessageId",
    AutoGenerateField = false)]
        public System.Nullable<System.Guid> OriginalMessageId
        {
            get { return _originalMessageId; }
            set { _originalMessageId = value; RaisePropertyChanged(() => OriginalMessageId); }
        }

        private string _messageType;
        [DataMemberAttribute]
        [Display(
    Name = "MessageType",
    AutoGenerateField = true,
    Order = 3)]
        public string MessageType
        {
            get { return _messageType; }
            set { _messageType = value; RaisePropertyChanged(() => MessageType); }
        }

        private string _displayName;
        [DataMemberAttribute]
        [Display(
    Name = "DisplayName",
    AutoGenerateField = true,
    Order = 4)]
        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; RaisePropertyChanged(() => DisplayName); }
        }

        /// <summary>
        /// Hidden from generated views, as are OrganizationId, MIMEType, LockedDate and
        /// SerializedMessageDescription, which is why no Display Order is given.
        /// </summary>
        private System.Guid _networkMemberId;
        [DataMemberAttribute]
        [Display(
    Name = "NetworkMemberId",
    AutoGenerateField = false)]
        public System.Guid NetworkMemberId
        {
            get { return _networkMemberId; }
            set { _networkMemberId = value; RaisePropertyChanged(() => NetworkMemberId); }
        }

        private System.Guid _organizationId;
        [DataMemberAttribute]
        [Display(
    Name = "OrganizationId",
    AutoGenerateField = false)]
        public System.Guid OrganizationId
        {
            get { return _organizationId; }
            set { _organizationId = value; RaisePropertyChanged(() => OrganizationId); }
        }

        private string _mIMEType;
        [DataMemberAttribute]
        [Display(
    Name = "MIMEType",
    AutoGenerateField = false)]
        public string MIMEType
        {
            get { return _mIMEType; }
            set { _mIMEType = value; RaisePropertyChanged(() => MIMEType); }
        }

        private string _bundle;
        [DataMemberAttribute]
        [Display(
    Name = "Bundle",
    AutoGenerateField = true,
    Order = 5)]
        public string Bundle
        {
            get { return _bundle; }
            set { _bundle = value; RaisePropertyChanged(() => Bundle); }
        }

        /// <summary>
        /// Shown columns sort by Display Order, not declaration: CreationDate 6, ProcessResult 7,
        /// ProcessedDate 8, LastProcessingAttempt 9, RetryCount 10. So ProcessResult appears before
        /// ProcessedDate although it is declared last.
        /// </summary>
        private System.Nullable<System.DateTime> _creationDate;
        [DataMemberAttribute]
        [Display(
    Name = "CreationDate",
    AutoGenerateField = true,
    Order = 6)]
        public System.Nullable<System.DateTime> CreationDate
        {
            get { return _creationDate; }
            set { _creationDate = value; RaisePropertyChanged(() => CreationDate); }
        }

        private System.Nullable<System.DateTime> _processedDate;
        [DataMemberAttribute]
        [Display(
    Name = "ProcessedDate",
    AutoGenerateField = true,
    Order = 8)]
        public System.Nullable<System.DateTime> ProcessedDate
        {
            get { return _processedDate; }
            set { _processedDate = value; RaisePropertyChanged(() => ProcessedDate); }
        }

        private System.Nullable<System.DateTime> _lockedDate;
        [DataMemberAttribute]
        [Display(
    Name = "LockedDate",
    AutoGenerateField = false)]
        public System.Nullable<System.DateTime> LockedDate
        {
            get { return _lockedDate; }
            set { _lockedDate = value; RaisePropertyChanged(() => LockedDate); }
        }

        private string _serializedMessageDescription;
        [DataMemberAttribute]
        [Display(
    Name = "SerializedMessageDescription",
    AutoGenerateField = false)]
        public string SerializedMessageDescription
        {
            get { return _serializedMessageDescription; }
            set { _serializedMessageDescription = value; RaisePropertyChanged(() => SerializedMessageDescription); }
        }

        private System.Nullable<System.Int32> _retryCount;
        /// <summary>
        /// DataMemberAttribute() with parentheses is the same attribute as above; the nullable type
        /// lets an unset count serialize as nil rather than zero.
        /// </summary>
        [DataMemberAttribute()]
        [Display(
    Name = "RetryCount",
    AutoGenerateField = true,
    Order = 10)]
        public System.Nullable<System.Int32> RetryCount
        {
            get { return _retryCount; }
            set { _retryCount = value; RaisePropertyChanged(() => RetryCount); }
        }

        private System.Nullable<System.DateTime> _lastProcessingAttempt;
        [DataMemberAttribute()]
        [Display(
    Name = "LastProcessingAttempt",
    AutoGenerateField = true,
    Order = 9)]
        public System.Nullable<System.DateTime> LastProcessingAttempt
        {
            get { return _lastProcessingAttempt; }
            set { _lastProcessingAttempt = value; RaisePropertyChanged(() => LastProcessingAttempt); }
        }

        private System.Nullable<System.Int32> _processResult;
        [DataMemberAttribute()]
        [Display(
    Name = "ProcessResult",
    AutoGenerateField = true,
    Order = 7)]
        public System.Nullable<System.Int32> ProcessResult
        {
            get { return _processResult; }
            set { _processResult = value; RaisePropertyChanged(() => ProcessResult); }
        }


        /// <summary>
        /// Null until a handler subscribes, which both helpers below account for.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Fires PropertyChanged for the given name and does nothing when no handler is attached; a
        /// misspelled name raises no error, it just matches no property.
        /// </summary>
        protected void RaisePropertyChanged(string propertyname)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyname));
            }
        }
        /// <summary>
        /// Reads the property name from a lambda such as () =&gt; MessageId, so renaming a property
        /// keeps the notification in step with it. The lambda body must be a plain member access.
        /// </summary>
        protected void RaisePropertyChanged<T>(Expression<System.Func<T>> propertyExpression)
        {
            // A lambda whose body is not a member access, such as () => _messageId.ToString(),
            // fails this cast with InvalidCastException.
            var memberExp = (MemberExpression) propertyExpression.Body;
            var pName = memberExp.Member.Name;
            RaisePropertyChanged(pName);
        }
    }

}
