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

		private static readonly System.Collections.Generic.Dictionary<int, Lieferant> cache = new System.Collections.Generic.Dictionary<int, Lieferant>();

		/// <summary>While true, GetLieferant keeps each supplier it has loaded and hands it out again.</summary>
		public static bool CacheDataFromDB_Lieferanten { get; set; }

		/// <summary>The supplier with this key (kunden.KundenID), or null.</summary>
		public static Lieferant GetLieferant(int id)
		{
			Lieferant l;
			if (CacheDataFromDB_Lieferanten && cache.TryGetValue(id, out l))
				return l;
			l = new Lieferant(id);
			if (l.ID != id)
				l = null;
			if (CacheDataFromDB_Lieferanten)
				cache[id] = l;
			return l;
		}

		/// <summary>The cost centre the supplier's work is booked to (0: none).</summary>
		public int KostenStelleID { get; set; }

		/// <summary>The cost unit the supplier's work is booked to (0: none).</summary>
		public int KostenTraegerID { get; set; }
	}
}
