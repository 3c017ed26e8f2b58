namespace ArtikelModul
{
	/// <summary>Whether and where serial numbers are kept for an article (basisartikel.eSerienNrVerw).</summary>
	public enum SerienNrVerw
	{
		Keine = 0,
		Verkauf,
		LagerPlusVerkauf
	}
}
