namespace ArtikelModul.Suche
{
	/// <summary>Which articles an article search offers: also production articles, or plain articles only.</summary>
	public enum SuchePPSinWaWi
	{
		SuchePPS,
		ArticlesOnly,
		/// <summary>Searches all articles, the production ones too (as SuchePPS).</summary>
		SearchAll = SuchePPS
	}
}
