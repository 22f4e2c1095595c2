using System.Runtime.Serialization;

namespace Dorrinex.ContractFoundation.Common
{
    /// <summary>
    /// Fehlerdetail eines Service-Aufrufs (FaultContract).
    /// </summary>
    [DataContract]
    public class ServiceFault
    {
        [DataMember]
        public string Message { get; set; }
    }

    /// <summary>
    /// Fehlerdetail einer fehlenden Berechtigung (FaultContract).
    /// </summary>
    [DataContract]
    public class AuthorizationFault
    {
        [DataMember]
        public string Message { get; set; }
    }
}
