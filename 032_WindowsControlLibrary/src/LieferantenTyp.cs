namespace WindowsControlLibrary
{
	/// <summary>Which partners the suppliers' mask shows.</summary>
	public enum LieferantenTyp
	{
		Lieferant,
		Hersteller
	}
}
