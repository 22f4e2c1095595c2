/*
 * Three write modes numbered from one, so default zero matches none.
 */
using System.ServiceModel;

namespace Dorrinex.Service.MessageGateway.Contract
{
    public enum FileStreamWriteMode
    {
        Create = 1,
        Append = 2,
        Close = 3
    }
}
