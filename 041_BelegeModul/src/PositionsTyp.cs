namespace BelegeModul
{
	/// <summary>The kinds of document positions.</summary>
	public enum PositionsTyp
	{
		Artikel = 0,
		/// <summary>A free-text position (a catalogue article without variant in a bill of materials).</summary>
		Freitext,
		Text,
		Überschrift,
		Stückliste
	}
}
