namespace ArtikelModul
{
	/// <summary>Where drawing numbers of an article are kept: not at all, at sale only, or in stock and at sale.</summary>
	public enum ZeichnungsNrVerw
	{
		Keine = 0,
		Verkauf = 1,
		LagerPlusVerkauf = 2
	}
}
