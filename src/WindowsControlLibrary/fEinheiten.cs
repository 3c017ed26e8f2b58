namespace WindowsControlLibrary
{
	/// <summary>Keys of the fixed time units of table einheit (as EEinheitenID), under the name some windows use.</summary>
	public enum fEinheiten
	{
		Stunden = EEinheitenID.Stunden,
		Tage = EEinheitenID.Tage
	}
}
