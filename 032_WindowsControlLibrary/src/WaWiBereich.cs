namespace WindowsControlLibrary
{
	/// <summary>The trade area a document belongs to: purchase or sales.</summary>
	public enum WaWiBereich
	{
		Einkauf,
		Verkauf
	}
}
