using System;
using System.Collections;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace ArtikelModul
{
	/// <summary>
	/// An article's master record (table basisartikel): how it is bought (purchase quantity, unit
	/// and the factor from purchase to sales unit). It is locked while it is edited.
	/// </summary>
	public class BasisArtikel
	{
		private readonly int id;
		private readonly DataRowLocker locker;
		private decimal ekMenge;
		private string ekEinheit = "";
		private decimal faktorEkZuVK;

		[Obsolete("Artikel.Load liefert den Basisartikel mit dem Artikel.")]
		public BasisArtikel(User user, int id)
		{
			this.id = id;
			locker = new DataRowLocker(user, "BasisArtikel", "BasisArtikelID", id);
			IList row = user.Datenbankverbindung.getSingleRow("SELECT fpEKMenge, aEKEinheit, fpFaktorEKzuVK FROM basisartikel WHERE BasisArtikelID=" + id);
			if (row != null)
			{
				ekMenge = row[0] is DBNull ? 0m : Convert.ToDecimal(row[0]);
				ekEinheit = Convert.ToString(row[1]);
				faktorEkZuVK = row[2] is DBNull ? 0m : Convert.ToDecimal(row[2]);
			}
		}

		public int ID { get { return id; } }

		/// <summary>The quantity bought at once.</summary>
		public decimal EKMenge { get { return ekMenge; } }

		/// <summary>The unit it is bought in.</summary>
		public string EKEinheit { get { return ekEinheit; } }

		/// <summary>Sales units per purchase unit.</summary>
		public decimal FaktorEkZuVK { get { return faktorEkZuVK; } }

		public bool QueryEditmode()
		{
			return locker.QueryEditmode();
		}

		public void LeaveEditmode()
		{
			locker.LeaveEditmode();
		}
	}
}
