using System;
using GeschäftspartnerModul;

namespace LieferantenModul
{
	/// <summary>
	/// A supplier: a business partner (table kunden) loaded by its key.
	/// </summary>
	public class Lieferant : Geschäftspartner
	{
		public Lieferant(int id) : base(id)
		{
		}

		/// <summary>The cost centre the supplier's work is booked to (0: none).</summary>
		public int KostenStelleID { get; set; }

		/// <summary>The cost unit the supplier's work is booked to (0: none).</summary>
		public int KostenTraegerID { get; set; }
	}
}
