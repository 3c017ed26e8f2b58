namespace WindowsControlLibrary
{
	/// <summary>Units the program names by their fixed number in table einheit (3 is the metre).</summary>
	public enum EinheitenKonstanten
	{
		Millimeter = 1
	}
}
