namespace ArtikelModul
{
	/// <summary>Whether batch numbers are kept for an article (basisartikel.eChargenNrVerw).</summary>
	public enum ChargenNrVerw
	{
		Keine = 0,
		Verkauf = 1,
		LagerPlusVerkauf = 2
	}
}
