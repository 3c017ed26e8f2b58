namespace FormularModul
{
	/// <summary>
	/// Where a report goes (the layout variant): the preview window.
	/// </summary>
	public enum DruckusgabeTyp
	{
		Vorschau = 0
	}
}
