namespace WindowsControlLibrary
{
	/// <summary>The keys of the fixed units of table einheit the code names.</summary>
	public enum EEinheitenID
	{
		Sekunden = 11,
		Minuten = 12,
		Stunden = 13,
		Tage = 14,
		Stück = 32
	}
}
