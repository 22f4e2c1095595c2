// Namensräume, die Plugins einbinden, ohne Typen daraus zu verwenden (ältere Namensräume der
// Foundation); sie müssen nur bestehen.
namespace Dorrinex.EnterpriseManager.Foundation.Framework.Base
{
    internal static class NamespaceDoc
    {
    }
}

namespace Dorrinex.EnterpriseManager.Foundation.Framework.Properties
{
    internal static class NamespaceDoc
    {
    }
}

namespace Dorrinex.EnterpriseManager.Framework
{
    internal static class NamespaceDoc
    {
    }
}

namespace Dorrinex.EnterpriseManager.LogManager
{
    internal static class NamespaceDoc
    {
    }
}

namespace Dorrinex.EnterpriseManager.UI
{
    internal static class NamespaceDoc
    {
    }
}
