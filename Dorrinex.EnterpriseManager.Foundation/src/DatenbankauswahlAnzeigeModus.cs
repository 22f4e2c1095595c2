/*
 * Four enum values numbered 0 to 3 in order; an unset field defaults to MehrDatenbankauswahl.
 */
namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    public enum DatenbankauswahlAnzeigeModus
    {
        MehrDatenbankauswahl,
        EinDatenbankauswahl,
        EinDatenpfadauswahl,
        MehrDatenpfadAuswahl,
    }
}
