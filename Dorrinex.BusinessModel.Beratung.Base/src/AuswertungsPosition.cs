using System.Collections.Generic;
using Dorrinex.BusinessModel.Beratung.Base.Enums;


namespace Dorrinex.BusinessModel.Beratung.Base
{
    /// <summary>
    /// Position
    /// </summary>
    public class AuswertungsPosition : Position
    {
        /// <summary>
        /// Nummer
        /// </summary>
        public int Nummer { get; set; }

        /// <summary>
        /// WirtschaftsJahr
        /// </summary>
        public WirtschaftsJahrBase WirtschaftsJahr { get; set; }

        /// <summary>
        /// Auswertungsparameter (nur wenn IstBaumZuweisung = true)
        /// </summary>
        public AuswertungsParameter AuswertungsParameter { get; set; }

        /// <summary>
        /// Konten starts out as an empty list here, unlike in the base Position.
        /// </summary>
        public AuswertungsPosition()
        {
            Konten = new List<KontoBase>();
        }

        /// <summary>
        /// Erstellen einer Kopie des Objektes
        /// </summary>
        /// <returns>Kopie des Objektes</returns>
        public override object Clone()
        {
            // The copy leaves out WirtschaftsJahr, AuswertungsParameter, Konten and
            // WertEigenschaften; they keep constructor defaults, so Konten is a new empty list.
            return new AuswertungsPosition
            {
                Nummer = Nummer,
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
