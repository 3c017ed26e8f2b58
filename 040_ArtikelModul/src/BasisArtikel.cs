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

		public BasisArtikel(User user)
		{
			this.user = user;
			defaultVariante = new Artikel(this);
		}

		public int ID
		{
			get { return id; }
		}

		public Artikel DefaultVariante
		{
			get { return defaultVariante; }
		}

		/// <summary>The unit production plans the article in (null: the sales unit).</summary>
		public Einheit PPSEinheit { get; set; }

		/// <summary>Sales units per production unit (1 while the article has no PPS unit).</summary>
		public decimal FaktorVkZuPPS { get; set; } = 1;

		/// <summary>A quantity in sales units, in production units.</summary>
		public decimal VkEinheitZuPpsEinheit(decimal menge)
		{
			return FaktorVkZuPPS == 0 ? menge : menge / FaktorVkZuPPS;
		}

		public FiBuModul.Kostenstelle Kostenstelle { get; set; }

		public FiBuModul.Kostenstelle Kostenträger { get; set; }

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
