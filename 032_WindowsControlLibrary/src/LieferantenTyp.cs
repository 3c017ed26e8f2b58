namespace WindowsControlLibrary
{
	/// <summary>Which business partners a supplier picker offers.</summary>
	public enum LieferantenTyp
	{
		Lieferant,
		Hersteller
	}
}
