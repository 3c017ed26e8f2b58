namespace ArtikelModul
{
	/// <summary>How the purchase price of an article is found (basisartikel.eEkpSchema).</summary>
	public enum EkpSchema
	{
		EkpManuell,
		ImmerLetzter,
		ImmerDurchschnitt,
		ImmerEkpHauptlieferant,
		ImmerDurchschnittAllerEKP
	}
}
