using System;
using System.Collections.Generic;
using Dorrinex.BusinessModel.Beratung.Base.FiBu;

namespace Dorrinex.BusinessModel.Beratung.Base
{
    /// <summary>
    /// Marked for binary serialization, so every field type has to stay serializable.
    /// </summary>
    [Serializable]
    public class KontoFortschreibung
    {
        
        public KontoFortschreibung()
        {
            // By default the projection counts as a Haben projection.
            IsSollFortschreibung = false;
        }

        /// <summary>
        /// Kontonummer für die die Fortschreibung erstellt wird
        /// </summary>
        public uint KontoNr { get; set; }

        /// <summary>
        /// Gegenkonto für die die Fortschreibung erstellt wird
        /// </summary>
        public uint GegenkontoNr { get; set; }

        /// <summary>
        /// Restriktionen für die Fortschreibung
        /// </summary>
        public List<object> Restriktionen { get; set; }

        /// <summary>
        /// Gibt es die Sollfortschreibung für eine Konto?
        /// Ist es eine Habenfortschreibung
        /// </summary>
        public bool IsSollFortschreibung { get; set; }

        /// <summary>
        /// Eine Fortschreibung wurde für ein Konto erzeugt
        /// </summary>
        public bool WirdFortgeschrieben { get; set; }
        /// <summary>
        /// Startdatum der Fortschreibung
        /// </summary>
        public DateTime StartDatum { get; set; }

        /// <summary>
        /// Enddatum der Fortschreibung
        /// </summary>
        public DateTime EndDatum { get; set; }

        /// <summary>
        /// Taxonomie für Bilanz
        /// </summary>
        public string Bilanzschema { get; set; }

        /// <summary>
        /// Bezeichnung des Kontos
        /// </summary>
        public string KontoBezeichnung { get; set; }

        /// <summary>
        /// ZeilenTaxonomie des K
        /// </summary>
        public string ZeilenTaxonomie { get; set; }

        /// <summary>
        /// TaxonomieKegkonto
        /// </summary>
        public string TypischeGegenbuchungTaxonomie { get; set; }

        /// <summary>
        /// Anfangsbestand Fortschreibungswert
        /// </summary>
        public decimal? FortschreibungsWertEB { get; set; }

        /// <summary>
        /// Fortschreibungswerte der einzelnen Monate des Habenfortschreibungskontos
        /// </summary>
        public decimal?[] FortschreibungsWerteH { get; set; }

        /// <summary>
        /// Fortschreibungswerte der einzelnen Monate des Sollfortschreibungskontos
        /// </summary>
        public decimal?[] FortschreibungsWerteS { get; set; }
        /// <summary>
        /// Liste der typischen Gegenbucher des Kontos im Soll
        /// </summary>
        public List<PlanBuchungConnection> SollBuchungen { get; set; }

        /// <summary>
        /// Liste der typischen Gegenbucher des Kontos im Haben
        /// </summary>
        public List<PlanBuchungConnection> HabenBuchungen { get; set; }


        /// <summary>
        /// Without a comment the meaning is unclear, but this flag sits next to the Kontoart of
        /// KontoData and is set separately from it.
        /// </summary>
        public bool IsBestandskonto { get; set; }
    }

   
}
