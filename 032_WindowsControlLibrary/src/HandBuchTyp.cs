namespace WindowsControlLibrary
{
	/// <summary>The chapter of the user manual a window opens with its help (F1).</summary>
	public enum HandBuchTyp
	{
		Kein,
		FiBu_Standard,
		Kostenstellenrechnung,
		UStErklaerungPositionen
	}
}
