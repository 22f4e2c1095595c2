using System.ComponentModel.DataAnnotations;

namespace Dorrinex.Service.MessageGateway.Contract
{
    /// <summary>
    /// Defines operations which can be logged in a log queue
    /// </summary>
    public enum Operation
    {
        /// <summary>
        /// A Database  for a new portal is created
        /// </summary>
        [Display(Name = "Datenbank")]
        CreateDatabase,

        /// <summary>
        /// An organization is created.
        /// </summary>
        [Display(Name = "Organisation")]
        CreateOrganization,

        /// <summary>
        /// A read operation in a certain queue
        /// </summary>
        Read,

        /// <summary>
        /// An update operation in a certain queue
        /// </summary>
        Update,

        /// <summary>
        /// A delete operation in a certain queue
        /// </summary>
        Delete,

        /// <summary>
        /// A get queue by Id operation.
        /// </summary>
        GetQueueId,

        /// <summary>
        /// Repair of a possibly corrupt queue
        /// </summary>
        Repair
    }
}
