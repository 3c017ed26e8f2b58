namespace ArtikelModul
{
	/// <summary>Kind of an article (stored by its number): a production article is made by a technology.</summary>
	public class ArtikelTyp
	{
		public static readonly ArtikelTyp Produktionsartikel = new ArtikelTyp(1, "Produktionsartikel");

		private ArtikelTyp(int id, string bezeichnung)
		{
			ID = id;
			Bezeichnung = bezeichnung;
		}

		public int ID { get; }

		public string Bezeichnung { get; }

		public override string ToString()
		{
			return Bezeichnung;
		}
	}
}
