/*
 * Holds one amount booked against one account, identified by a Guid.
 */
using System;

namespace Dorrinex.BusinessModel.Beratung.Base
{
    public class BuchDetail
    {
		public Guid Id { get; set; }
		public decimal Betrag { get; set; }

		public string Konto { get; set; }
	}
}
