namespace ArtikelModul
{
	/// <summary>Whether drawing numbers are kept for an article (basisartikel.eZeichnungsNrVerw).</summary>
	public enum ZeichnungsNrVerw
	{
		Keine = 0,
		Verkauf = 1,
		LagerPlusVerkauf = 2
	}
}
