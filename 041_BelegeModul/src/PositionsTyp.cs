namespace BelegeModul
{
	/// <summary>The kinds of document positions.</summary>
	public enum PositionsTyp
	{
		Artikel = 0
	}
}
