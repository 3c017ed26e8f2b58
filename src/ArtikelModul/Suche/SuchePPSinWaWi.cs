namespace ArtikelModul.Suche
{
	/// <summary>Which articles an article search offers: also production articles, or plain articles only.</summary>
	public enum SuchePPSinWaWi
	{
		SuchePPS,
		ArticlesOnly,
		/// <summary>Purchased articles (the materials of production).</summary>
		EKArtikel,
		/// <summary>Searches all articles, the production ones too (as SuchePPS).</summary>
		SearchAll = SuchePPS
	}
}
