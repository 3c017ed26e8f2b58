namespace WindowsControlLibrary
{
	/// <summary>Keys (einheit.EinheitID) of the base units times are converted into (production planning counts in minutes).</summary>
	public enum Grundeinheiten
	{
		SEKUNDEN = 11,
		MINUTEN = 12
	}
}
