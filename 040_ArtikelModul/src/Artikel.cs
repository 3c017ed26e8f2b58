namespace ArtikelModul
{
	/// <summary>An article (a row of table varianten).</summary>
	public class Artikel
	{
		public readonly int ID;
		public readonly string Artikelnummer;

		public Artikel(int id, string artikelnummer)
		{
			ID = id;
			Artikelnummer = artikelnummer;
		}
	}
}
