/*
 * Holds one planned booking: amount, date, account and counter account, text, voucher number, a
 * booking circle and optional detail lines.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Dorrinex.BusinessModel.Beratung.Base.FiBu;

namespace Dorrinex.BusinessModel.Beratung.Base
{
	/// <summary>
	/// Planbuchungsentity
	/// </summary>
	public class PlanBuchung
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
	    public PlanBuchung()
	    {
	        // Buchungsschluessel is excluded from XML, so an instance created by deserialization
	        // keeps this default of 4.
	        Buchungsschluessel = 4;
	    }

		public Guid ID { get; set; }
		public decimal Betrag { get; set; }
		public DateTime Datum { get; set; }
		public string Konto { get; set; }
		public string GegenKonto { get; set; }
		public string Text { get; set; }
		public string Belegnummer { get; set; }
		public UInt32 Buchungskreis { get; set; }
        public List<BuchDetail> Details { get; set; }
	    [XmlIgnore]
        public int Buchungsschluessel { get; set; }
	}
}
