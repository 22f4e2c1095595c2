/*
 * Adds two string keys to a tree position, AuswertungId and PositionId, and carries them into
 * copies.
 */
namespace Dorrinex.BusinessModel.Beratung.Base
{
    /// <summary>
    /// Referenz Position
    /// </summary>
    public class ReferenzPosition : Position
    {
        public string AuswertungId { get; set; }
        public string PositionId { get; set; }

        /// <summary>
        /// Erstellen einer Kopie des Objektes
        /// </summary>
        /// <returns>Kopie des Objektes</returns>
        public override object Clone()
        {
            // Copies both keys and the base fields, keeping the same Id and cloning Ansicht and
            // WertEigenschaften so the copy's styling is independent.
            return new ReferenzPosition
            {
                AuswertungId = AuswertungId,
                PositionId = PositionId,
                Id = Id,
                ParentId = ParentId,
                Bezeichnung = Bezeichnung,
                Taxonomie = Taxonomie,
                PositionsTyp = PositionsTyp,
                Ansicht = Ansicht.Clone() as Ansicht,
                WertEigenschaften = WertEigenschaften.Clone() as WertEigenschaften
            };
        }
    }
}
