/*
 * Bundles the three choices that parametrise an evaluation: a schema, a kind and a density, each
 * of which may be null. Equals checks the three in order and stops at the first mismatch, and
 * Clone copies each part through that part's own Clone.
 */
using System;

namespace Dorrinex.BusinessModel.Beratung.Base
{
    /// <summary>
    /// Daten bzgl. Auswertungen
    /// </summary>
    public class AuswertungsParameter : IEquatable<AuswertungsParameter>, ICloneable
    {
        /// <summary>
        /// Auswertungsschema
        /// </summary>
        public AuswertungsSchemaBase AuswertungsSchema { get; set; }
        /// <summary>
        /// AkteAuswertungsArt
        /// </summary>
        public AkteAuswertungsArt AkteAuswertungsArt { get; set; }
        /// <summary>
        /// AkteAuswertungsDichte
        /// </summary>
        public AkteAuswertungsDichte AkteAuswertungsDichte { get; set; }

        public AuswertungsParameter()
        {
            AuswertungsSchema = null;
            AkteAuswertungsArt = null;
            AkteAuswertungsDichte = null;
        }

        public bool Equals(AuswertungsParameter other)
        {
            // Both null counts as equal and exactly one null as unequal; otherwise
            // AuswertungsSchemaBase.Equals decides, which compares Nummer, Mandantenspezifisch and
            // the validity range but not Id or name.
            if ((AuswertungsSchema == null && other.AuswertungsSchema != null) ||
                (AuswertungsSchema != null && other.AuswertungsSchema == null) ||
                (AuswertungsSchema != null && other.AuswertungsSchema != null && !AuswertungsSchema.Equals(other.AuswertungsSchema)))
                return false;

            // Kind and density, in the next check, compare by Id only and follow the same null
            // rules as the schema.
            if ((AkteAuswertungsArt == null && other.AkteAuswertungsArt != null) ||
                (AkteAuswertungsArt != null && other.AkteAuswertungsArt == null) ||
                (AkteAuswertungsArt != null && other.AkteAuswertungsArt != null && !AkteAuswertungsArt.Equals(other.AkteAuswertungsArt)))
                return false;

            if ((AkteAuswertungsDichte == null && other.AkteAuswertungsDichte != null) ||
                (AkteAuswertungsDichte != null && other.AkteAuswertungsDichte == null) ||
                (AkteAuswertungsDichte != null && other.AkteAuswertungsDichte != null && !AkteAuswertungsDichte.Equals(other.AkteAuswertungsDichte)))
                return false;

            return true;
        }

        public object Clone()
        {
            // Each non-null part is replaced by its own copy, so changing the clone's parts leaves
            // this instance untouched; a null part stays null.
            return new AuswertungsParameter
            {
                AuswertungsSchema = AuswertungsSchema != null ? AuswertungsSchema.Clone() as AuswertungsSchemaBase : null,
                AkteAuswertungsArt = AkteAuswertungsArt != null ? AkteAuswertungsArt.Clone() as AkteAuswertungsArt : null,
                AkteAuswertungsDichte = AkteAuswertungsDichte != null ? AkteAuswertungsDichte.Clone() as AkteAuswertungsDichte : null
            };
        }
    }
}
