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

		/// <summary>The supplier with this number (kunden.Nummer of a supplier); FenvitoRecordNotFoundException when there is none.</summary>
		public static Lieferant LieferantLaden(int nummer)
		{
			string id = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("SELECT KundenID FROM kunden WHERE eTyp=@t AND Nummer=@n",
				new WindowsControlLibrary.Parameter("t", WindowsControlLibrary.GeschäftspartnerTyp.Lieferant.ID), new WindowsControlLibrary.Parameter("n", nummer));
			if (id == null)
				throw new WindowsControlLibrary.FenvitoRecordNotFoundException();
			return new Lieferant(int.Parse(id));
		}

		/// <summary>The cost centre the supplier's work is booked to (0: none).</summary>
		public int KostenStelleID { get; set; }

		/// <summary>The cost unit the supplier's work is booked to (0: none).</summary>
		public int KostenTraegerID { get; set; }
	}
}
