/*
 * Adds no fields to a tree position; it overrides only Clone so that copies stay TaxonomiePosition
 * instances.
 */
namespace Dorrinex.BusinessModel.Beratung.Base
{
    /// <summary>
    /// Taxonomie Position
    /// </summary>
    public class TaxonomiePosition : Position
    {
        public override object Clone()
        {
            // Id is kept and Ansicht is cloned, so restyling the copy leaves this position
            // unchanged.
            return new TaxonomiePosition
            {
                Id = Id,
                ParentId = ParentId,
                Bezeichnung = Bezeichnung,
                Taxonomie = Taxonomie,
                PositionsTyp = PositionsTyp,
                Ansicht = Ansicht.Clone() as Ansicht
            };
        }
    }
}
