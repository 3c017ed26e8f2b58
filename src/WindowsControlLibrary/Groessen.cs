namespace WindowsControlLibrary
{
	/// <summary>The base unit (einheit.EinheitID) of a physical quantity: time is counted in minutes.</summary>
	public enum Groessen
	{
		Zeit = 12
	}
}
