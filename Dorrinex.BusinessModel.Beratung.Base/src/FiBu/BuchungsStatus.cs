/*
 * Lists five booking states numbered 0 to 4; a status field that is never set reads as Gebucht
 * (0).
 */
using Dorrinex.BusinessModel.Beratung.Base.Enums;
using System.Xml.Serialization;
using Dorrinex.BusinessModel.Beratung.Base.Common;

namespace Dorrinex.BusinessModel.Beratung.Base.FiBu
{
    public enum BuchungsStatus
{
    Gebucht = 0,
    MussGeloeschtwerden = 1,
    MussGebuchtWerden = 2,
    Geloescht = 3,
    Undefiniert = 4
}
}
