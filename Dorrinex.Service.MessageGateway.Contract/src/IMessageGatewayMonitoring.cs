using System;
using System.Collections.Generic;
using System.ServiceModel;

using Dorrinex.ContractFoundation.Common;

namespace Dorrinex.Service.MessageGateway.Contract
{
    /// <summary>
    /// This interface defines an interface for searching and controlling the
    /// gateway messages. Main intent here is to allow for monitoring message
    /// delivery errors and resending failed messages.
    /// </summary>
    [ServiceContract(Name = "IMessageGatewayMonitoring", Namespace = "http://contracts.dorrinex.example/MessageGateway")]
    public interface IMessageGatewayMonitoring
    {
        /// <summary>
        /// Search message gateway log entries by options, returning a
        /// portal-specific subset (all portals if none specified, or if invalid/unauthorized
        /// portals are specified).
        /// </summary>
        /// <param name="query">Query describing the messages to find.</param>
        /// <returns>Set of paged messages matching the specified criteria.</returns>
        /// <exception cref="ServiceFault">Invalid portal is queried, or no SSO
        /// ID was specified and the user is not a Super Admin.</exception>
        /// <exception cref="AuthorizationFault">User is not authorized to query any portal.</exception>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        [FaultContract(typeof(AuthorizationFault))]
        IEnumerable<GatewayMessage> FindMessages(MessageGatewayMonitoringQuery query);

        /// <summary>
        /// Resets the indicated message by deleting the locks and the message logs. Only failed messages can be reset.
        /// </summary>
        /// <param name="messageId">Id of the message which is to be modified.</param>
        /// <param name="organizationId">ID of (current) portal which the message belongs to.</param>
        /// <exception cref="ServiceFault">Restricted Failure.</exception>
        /// <exception cref="AuthorizationFault">Portal does not exist or user is not authorized to access it.</exception>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        [FaultContract(typeof(AuthorizationFault))]
        void ResetMessage(Guid messageId, Guid organizationId);

        /// <summary>
        /// Shows detailed information of the desired error message.
        /// </summary>
        /// <param name="messageId">Id of the message which is to be displayed.</param>
        /// <param name="organizationId">ID of (current) portal which the message belongs to.</param>
        /// <returns>string with the detailed information of the error message or null if no message with the specified id was found</returns>
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        [FaultContract(typeof(AuthorizationFault))]
        string ShowMessageDetail(Guid messageId, Guid organizationId);
    }
}
