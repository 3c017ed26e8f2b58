namespace BelegeModul
{
	/// <summary>The kinds of document positions.</summary>
	public enum PositionsTyp
	{
		Artikel = 0,
		/// <summary>A line delivered on its own date (a call-off of a delivery schedule).</summary>
		Lieferung = 5
	}
}
