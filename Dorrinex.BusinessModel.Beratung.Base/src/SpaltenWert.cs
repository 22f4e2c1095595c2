using System.Collections.Generic;


namespace Dorrinex.BusinessModel.Beratung.Base
{
    /// <summary>
    /// Definiert einen Wert, der in einer Spalte steht
    /// </summary>
    public class SpaltenWert
    {
        /// <summary>
        /// Spaltenid
        /// </summary>
        public string SpaltenId { get; set; }

        /// <summary>
        /// Zahlenwert
        /// </summary>
        public decimal Wert { get; set; }

        /// <summary>
        /// Kann Wert berechnet werden? Falls z.B. das KR-System nicht geladen wurde, kann der Wert einer Position nicht berechnet werden.
        /// </summary>
        public bool BerechnungMoeglich { get; set; }

        /// <summary>
        /// Konten, die zuweisungs- oder berechnungsbedingt im Wert eingeflossen sind.
        /// </summary>
        public List<KontoBase> Konten { get; set; }
    }
}
