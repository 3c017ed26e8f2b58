namespace ArtikelModul.Rabatte
{
	/// <summary>Kind of a price break: a fixed price or a discount/surcharge from or up to a quantity.</summary>
	public enum RabattTyp
	{
		FestpreisAbMenge,
		FestpreisBisMenge,
		RabattAbMenge,
		AufschlagProzentBisMenge,
		NachlassFestAbMenge,
		AufschlagFestBisMenge
	}
}
