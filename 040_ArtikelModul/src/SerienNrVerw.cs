namespace ArtikelModul
{
	/// <summary>Whether serial numbers are kept for an article (basisartikel.eSerienNrVerw).</summary>
	public enum SerienNrVerw
	{
		Keine = 0,
		Verkauf = 1,
		LagerPlusVerkauf = 2
	}
}
