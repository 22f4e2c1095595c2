/*
 * Result codes that ValidationXmlErgaenzung.LoadXElement returns as int: one for success, the
 * others for missing XML, failed lookups, child elements that already exist, or a version that is
 * not numeric.
 */
using System;

namespace Common.Business.Global.Elster.ValidationXmlErgaenzung
{
    /// <summary>
    /// Enum Klasse für ValidationXmlErgaenzung
    /// </summary>
    public class Enums
    {
        /// <summary>
        /// LoadXElement casts these members to int, so their values follow the order they are
        /// declared in, starting at 0 for SUCCESSFULLADDED. Reordering them changes the numbers
        /// that callers receive.
        /// </summary>
        public enum ErrorCodes
        {
            SUCCESSFULLADDED,
            XMLNOTFOUND,
            NOTFOUNDELEMENT,
            IDNOTFOUND,
            FORMULARELEMENTEXISTS,
            BESCHREIBUNGSELEMENTEXISTS,
            VORDRUCKZEILEELEMENTEXISTS,
            PRÜFBEDINGUNGSELEMENTEXISTS,
            YEARISNOTINPERIOD
        }
    }
}
