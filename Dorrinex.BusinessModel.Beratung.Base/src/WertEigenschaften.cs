using System;
using System.Xml.Serialization;

namespace Dorrinex.BusinessModel.Beratung.Base
{
    /// <summary>
    /// Eigenschaften der Werte in der Position
    /// </summary>
    public class WertEigenschaften : ICloneable
    {

        /// <summary>
        /// Anzahl der Dezimalstellen, die angezeigt werden sollen
        /// </summary>
        public uint Dezimalstellen { get; set; }

        /// <summary>
        /// Multiplikationsfaktor für Hervorhebung der Werte
        /// </summary>
        public Decimal Multiplikator { get; set; }

        /// <summary>
        /// Multiplikation
        /// </summary>
        [XmlIgnore]
        public bool Multiplikation { get { return Multiplikator != Decimal.Zero; } }

        /// <summary>
        /// Prozentdarstellung der Werte (the operation value / value of the first column)
        /// </summary>
        public bool Prozent { get; set; }

        /// <summary>
        /// Multiplikator 0 means no multiplication, because Multiplikation is false.
        /// </summary>
        public WertEigenschaften()
        {
            Dezimalstellen = 0;
            Multiplikator = Decimal.Zero;
            Prozent = false;
        }
        
        public object Clone()
        {
            return new WertEigenschaften
            {
                Dezimalstellen = Dezimalstellen,
                Multiplikator =  Multiplikator,
                Prozent = Prozent
            };
        }
    }
}
