using System;

namespace Dorrinex.BusinessModel.Beratung.Base
{
    /// <summary>
    /// Datenstruktur für Konten
    /// </summary>
    public class KontoBase : ICloneable
    {
        /// <summary>
        /// Id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Nummer
        /// </summary>
        public UInt64 Nummer { get; set; }

        /// <summary>
        /// Bezeichnung
        /// </summary>
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Wert kumuliert (ueber alle Perioden aufaddiert)
        /// </summary>
        public decimal WertKumuliert { get; set; }

        /// <summary>
        /// Wert fuer die Periode
        /// </summary>
        public decimal WertPeriode { get; set; }

        /// <summary>
        /// Each account gets a fresh GUID string as its Id.
        /// </summary>
        public KontoBase()
        {
            Id = Guid.NewGuid().ToString();
            Nummer = 0;
            Bezeichnung = string.Empty;
        }

        public object Clone()
        {
            // The copy receives a new Id, so it never equals the source by Id.
            return new KontoBase
            {
                Id = Guid.NewGuid().ToString(),
                Nummer = Nummer,
                Bezeichnung = Bezeichnung,
                WertKumuliert = WertKumuliert,
                WertPeriode = WertPeriode
            };
        }
    }
}
