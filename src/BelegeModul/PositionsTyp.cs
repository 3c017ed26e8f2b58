namespace BelegeModul
{
	/// <summary>The kinds of document positions.</summary>
	public enum PositionsTyp
	{
		Artikel = 0,
		/// <summary>A free-text position (a catalogue article without variant in a bill of materials).</summary>
		Freitext = 1,
		Text = 2,
		Überschrift = 3,
		Stückliste = 4,
		/// <summary>A line delivered on its own date (a call-off of a delivery schedule).</summary>
		Lieferung = 5,
		/// <summary>A line of an article variant.</summary>
		Artikelvariante = 6,
		/// <summary>A line of a service.</summary>
		Leistung = 7,
		/// <summary>A line of a supplier's catalogue article.</summary>
		Lieferantenartikel = 8,
		/// <summary>A line of an article supplied to the supplier for contract work.</summary>
		Beistellartikel = 9,
		/// <summary>A text line (the document import's name).</summary>
		Textposition = Text
	}
}
