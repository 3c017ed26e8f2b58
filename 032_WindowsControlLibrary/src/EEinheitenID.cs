namespace WindowsControlLibrary
{
	/// <summary>The keys of the fixed units of table einheit the code names.</summary>
	public enum EEinheitenID
	{
		Sekunden = 10,
		Minuten = 11,
		Stunden = 12,
		Tage = 13,
		Stück = 32
	}
}
