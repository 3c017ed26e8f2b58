namespace WindowsControlLibrary
{
	/// <summary>The kinds of record whose running numbers LaufnummerAlpha hands out.</summary>
	public enum NummerTyp
	{
		Schichtmodell,
		Arbeitsgang,
		Arbeitskraftgruppe,
		Maschine,
		Werkbereich
	}
}
