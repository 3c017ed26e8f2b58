using Benutzerverwaltung;
using WindowsControlLibrary;

namespace ArtikelModul
{
	/// <summary>An article (table basisartikel) with its default variant (table varianten).</summary>
	public class BasisArtikel
	{
		private readonly User user;
		private readonly Artikel defaultVariante;
		private int id;
		private readonly DataRowLocker locker;
		private decimal ekMenge;
		private string ekEinheit = "";
		private decimal faktorEkZuVK;

		public BasisArtikel(User user)
		{
			this.user = user;
			defaultVariante = new Artikel(this);
		}

		/// <summary>The stored master record with how it is bought; it is locked while it is edited.</summary>
		[System.Obsolete("Artikel.Load liefert den Basisartikel mit dem Artikel.")]
		public BasisArtikel(User user, int id)
		{
			this.user = user;
			this.id = id;
			locker = new DataRowLocker(user, "BasisArtikel", "BasisArtikelID", id);
			System.Collections.IList row = user.Datenbankverbindung.getSingleRow("SELECT fpEKMenge, aEKEinheit, fpFaktorEKzuVK FROM basisartikel WHERE BasisArtikelID=" + id);
			if (row != null)
			{
				ekMenge = System.Convert.ToDecimal(row[0]);
				ekEinheit = System.Convert.ToString(row[1]);
				faktorEkZuVK = System.Convert.ToDecimal(row[2]);
			}
		}

		/// <summary>The quantity bought at once.</summary>
		public decimal EKMenge { get { return ekMenge; } }

		/// <summary>The unit it is bought in.</summary>
		public string EKEinheit { get { return ekEinheit; } }

		/// <summary>Sales units per purchase unit.</summary>
		public decimal FaktorEkZuVK { get { return faktorEkZuVK; } }

		/// <summary>Locks the stored record for editing; a new one needs no lock.</summary>
		public bool QueryEditmode()
		{
			return locker == null || locker.QueryEditmode();
		}

		public void LeaveEditmode()
		{
			if (locker != null)
				locker.LeaveEditmode();
		}

		public int ID
		{
			get { return id; }
		}

		public Artikel DefaultVariante
		{
			get { return defaultVariante; }
		}

		internal User User
		{
			get { return user; }
		}

		/// <summary>A new article gets its row first, then its default variant is written.</summary>
		public void Save()
		{
			if (id == 0)
				id = user.Datenbankverbindung.InsertValues_ID("basisartikel", new Parameter("UserID", user.UserID));
			defaultVariante.Save();
		}
	}
}
