namespace WindowsControlLibrary
{
	/// <summary>A supplier or a manufacturer.</summary>
	public enum LieferantenTyp
	{
		Lieferant,
		Hersteller,
		Beides
	}
}
