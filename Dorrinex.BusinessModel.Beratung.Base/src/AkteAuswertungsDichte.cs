/*
 * Holds one evaluation density as an Id and a name, starting from Id -1 and an empty name.
 * Equality compares Id alone, ToString returns the name, and Clone builds a separate instance with
 * the same two values.
 */
using System;

namespace Dorrinex.BusinessModel.Beratung.Base
{
    /// <summary>
    /// Daten für eine Dichte der Auswertung
    /// </summary>
    public class AkteAuswertungsDichte : IEquatable<AkteAuswertungsDichte>, ICloneable
    {
        /// <summary>
        /// Id
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Bezeichnung
        /// </summary>
        public string Bezeichnung { get; set; }

        public AkteAuswertungsDichte()
        {
            Id = -1;
            Bezeichnung = string.Empty;
        }

        public bool Equals(AkteAuswertungsDichte other)
        {
            // Two instances with one Id but different names compare equal.
            return (Id == other.Id);
        }

        public override string ToString()
        {
            return Bezeichnung;
        }

        public object Clone()
        {
            return new AkteAuswertungsDichte()
            {
                Id = Id,
                Bezeichnung = Bezeichnung
            };
        }
    }
}
