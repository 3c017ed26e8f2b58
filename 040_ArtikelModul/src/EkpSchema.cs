namespace ArtikelModul
{
	/// <summary>Which purchase price of an article a calculation takes.</summary>
	public enum EkpSchema
	{
		EkpManuell,
		ImmerLetzter,
		ImmerDurchschnitt,
		ImmerDurchschnittAllerEKP,
		ImmerEkpHauptlieferant
	}
}
