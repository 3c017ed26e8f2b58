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
