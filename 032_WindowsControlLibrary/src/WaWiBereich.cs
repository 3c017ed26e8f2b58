namespace WindowsControlLibrary
{
	/// <summary>Purchase or sales side of the merchandise management.</summary>
	public enum WaWiBereich
	{
		Einkauf,
		Verkauf
	}
}
