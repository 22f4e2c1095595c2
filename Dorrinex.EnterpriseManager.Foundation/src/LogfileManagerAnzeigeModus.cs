/*
 * Two enum values: EinPlugin is 0 and the default, MehrPlugin is 1.
 */
namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    public enum LogfileManagerAnzeigeModus
    {
        EinPlugin,
        MehrPlugin,
    }
}
