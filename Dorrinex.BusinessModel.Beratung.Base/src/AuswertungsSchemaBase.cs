/*
 * Describes an evaluation schema by number, name, type, a client-specific flag and a validity
 * range. Equality rests on number, flag and range. Ordering and display go through formatted
 * strings: CompareTo compares the output of GetSortString ordinally, and ToString and
 * ToShortString build labels from the same fields.
 */
using Dorrinex.BusinessModel.Beratung.Base.Enums;
using System;

namespace Dorrinex.BusinessModel.Beratung.Base
{
    /// <summary>
    /// Basisdaten fuer ein Auswertungsschema
    /// </summary>
    public class AuswertungsSchemaBase : IComparable, IEquatable<AuswertungsSchemaBase>, ICloneable
    {   
        /// <summary>
        /// Id
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Number
        /// </summary>
        public int Nummer { get; set; }
        /// <summary>
        /// Name
        /// </summary>
        public string Bezeichnung { get; set; }
        /// <summary>
        /// Typ des Auswertungsschemas
        /// </summary>
        public AuswertungsTyp AuswertungsTyp { get; set; }
        /// <summary>
        /// Mandantenspezifisches Auswertungsschema
        /// </summary>
        public bool Mandantenspezifisch { get; set; }
        /// <summary>
        /// Von
        /// </summary>
        public DateTime GueltigkeitVon { get; set; }
        /// <summary>
        /// Bis
        /// </summary>
        public DateTime? GueltigkeitBis { get; set; }

        public AuswertungsSchemaBase()
        {
            Id = -1;
            Nummer = -1;
            Bezeichnung = string.Empty;
            AuswertungsTyp = AuswertungsTyp.Unbestimmt;
            Mandantenspezifisch = false;
            GueltigkeitVon = DateTime.MinValue;
            GueltigkeitBis = null;
        }

        /// <summary>
        /// Vergleicht das Objekt mit einem anderen Objekt auf Gleichheit.
        /// </summary>
        /// <param name="other">Ein anderes Objekt zum Vergleich</param>
        /// <returns>true, wenn das aktuelle Objekt gleich dem other-Parameter ist, andernfalls false.</returns>
        public bool Equals(AuswertungsSchemaBase other)
        {
            if (other == null)
                return false;

            // Id, Bezeichnung and AuswertungsTyp are not compared, so a schema that is renamed or
            // given a new Id still equals its former state.
            if (!Nummer.Equals(other.Nummer))
                return false;

            if (!Mandantenspezifisch.Equals(other.Mandantenspezifisch))
                return false;

            // DateTime.Equals compares ticks, so the same day with a different time of day counts
            // as unequal.
            if (!GueltigkeitVon.Equals(other.GueltigkeitVon))
                return false;

            var vonBis = GueltigkeitBis;
            var vonBisOther = other.GueltigkeitBis;
            // Two open-ended ranges, both null, match; an open end never matches a set end.
            if ((!vonBis.HasValue && vonBisOther.HasValue) ||
                (vonBis.HasValue && !vonBisOther.HasValue) ||
                (vonBis.HasValue && vonBisOther.HasValue && (vonBis.Value != vonBisOther.Value)))
                return false;

            return true;
        }

        public override string ToString()
        {
            var mandant = Mandantenspezifisch ? "M" : string.Empty;

            // The type comes in brackets, then M if the schema is client-specific, then number and
            // name; Nummer 42 with name Foo, client-specific, gives "[type] M42-Foo".
            return string.Format("[{2}] {3}{0}-{1}", Nummer, Bezeichnung, AuswertungsTyp, mandant);
        }

        public object Clone()
        {
            return new AuswertungsSchemaBase
            {
                Id = Id,
                Nummer = Nummer,
                Bezeichnung = Bezeichnung,
                AuswertungsTyp = AuswertungsTyp,
                Mandantenspezifisch = Mandantenspezifisch,
                GueltigkeitVon = GueltigkeitVon,
                GueltigkeitBis = GueltigkeitBis
            };
        }

        public string ToShortString()
        {
            var ms = Mandantenspezifisch ? "M" : string.Empty;
            return $"{ms}{Nummer} - {Bezeichnung}";
        }

        public string GetSortString()
        {
            var mandant = Mandantenspezifisch ? "M" : string.Empty;

            // Nummer is padded to eight digits so the ordinal comparison orders numbers
            // numerically within one type and flag: 42 becomes 00000042 and sorts before 00000100,
            // whereas unpadded 42 would sort after 100.
            return string.Format("[{2}] {3}{0:00000000}-{1}", Nummer, Bezeichnung, AuswertungsTyp, mandant);
        }

        public int CompareTo(object obj)
        {
            // Ordinal order groups by the type text first; within one type, entries without M sort
            // before client-specific ones because digits come before M.
            return string.CompareOrdinal(GetSortString(), ((AuswertungsSchemaBase)obj).GetSortString());
        }
    }
}
