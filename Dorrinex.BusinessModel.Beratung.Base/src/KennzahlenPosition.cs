/*
 * Adds a schema number and a figure number to a tree position and copies both along with the base
 * fields.
 */
using System;

namespace Dorrinex.BusinessModel.Beratung.Base
{
    public class KennzahlenPosition : Position
    {
        /// <summary>
        /// Kennzahlenschema
        /// </summary>
        public UInt64 Schema { get; set; }

        /// <summary>
        /// Kennzahl
        /// </summary>
        public UInt64 Kennzahl { get; set; }

        /// <summary>
        /// Erstellen einer Kopie des Objektes
        /// </summary>
        /// <returns>Kopie des Objektes</returns>
        public override object Clone()
        {
            // Ansicht and WertEigenschaften are cloned so the copy can be restyled independently;
            // Id stays the same, and the lists Konten, KontenPlanmandant and Werte are not carried
            // over.
            return new KennzahlenPosition
            {
                Schema = Schema,
                Kennzahl = Kennzahl,
                Taxonomie = Taxonomie,
                Id = Id,
                ParentId = ParentId,
                Bezeichnung = Bezeichnung,
                PositionsTyp = PositionsTyp,
                Ansicht = Ansicht.Clone() as Ansicht,
                WertEigenschaften = WertEigenschaften.Clone() as WertEigenschaften
            };
        }
    }
}
