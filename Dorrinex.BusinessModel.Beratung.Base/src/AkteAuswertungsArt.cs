/*
 * Holds one kind of evaluation as an Id and a name, with -1 and an empty name as defaults.
 * Equality goes by Id alone, ToString yields the name, and Clone builds a new instance with both
 * values.
 */
using System;

namespace Dorrinex.BusinessModel.Beratung.Base
{
    /// <summary>
    /// Daten für Art einer Auswertung
    /// </summary>
    public class AkteAuswertungsArt : IEquatable<AkteAuswertungsArt>, ICloneable
    {
        /// <summary>
        /// Id
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Bezeichnung
        /// </summary>
        public string Bezeichnung { get; set; }

        public AkteAuswertungsArt()
        {
            Id = -1;
            Bezeichnung = string.Empty;
        }

        public bool Equals(AkteAuswertungsArt other)
        {
            // Bezeichnung takes no part in the check, so two instances with one Id but different
            // names match.
            return (Id == other.Id);
        }

        public override string ToString()
        {
            return Bezeichnung;
        }

        public object Clone()
        {
            return new AkteAuswertungsArt
            {
                Id = Id,
                Bezeichnung = Bezeichnung
            };
        }
    }
}
