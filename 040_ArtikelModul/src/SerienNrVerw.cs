namespace ArtikelModul
{
	/// <summary>Where serial numbers of an article are kept (basisartikel.eSerienNrVerw).</summary>
	public enum SerienNrVerw
	{
		Keine,
		Verkauf,
		LagerPlusVerkauf
	}
}
