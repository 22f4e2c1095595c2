/*
 * Extends MessageDescription with customer, office, subtype, client, module and content-date
 * fields. The base lists this type as a KnownType, so it can travel where the base is declared,
 * and its base members serialize before these.
 */
namespace Dorrinex.Service.MessageGateway.Contract
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Name="DorrinexMessageDescription", Namespace = "http://contracts.example/MessageGateway")]
    public class DorrinexMessageDescription :MessageDescription
    {
        [DataMember(Order=1)]
        public string CustomerNumber { get; set; }

        [DataMember(Order=1)]
        public string OfficeNumber { get; set; }

        [DataMember(Order=1)]
        public string MessageSubtype { get; set; }

        [DataMember(Order=1)]
        public string ClientNumber { get; set; }

        [DataMember(Order=1)]
        public string Module { get; set; }

        [DataMember(Order = 1)]
        public DateTime ContentDate { get; set; }
        
    }
}
