/*
 * Holds booked and pending plan bookings in two lists, which the constructor creates empty, plus a
 * booking status.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Dorrinex.BusinessModel.Beratung.Base.FiBu
{
  public  class PlanBuchungConnection
    {
        public PlanBuchungConnection()
        {
            Buchungssaetze=new List<PlanBuchung>();
            PendingBuchungen=new List<PlanBuchung>();
        }
        public  List<PlanBuchung> Buchungssaetze { get; set; }
        public List<PlanBuchung> PendingBuchungen { get; set; }
        /// <summary>
        /// Left out of XML, so a deserialized instance reads as Gebucht, the enum's zero value.
        /// </summary>
        [XmlIgnore]
        public BuchungsStatus BuchungsStatus { get; set; }
    }
}
