namespace WindowsControlLibrary
{
	/// <summary>The kinds of running numbers (the name a LaufnummerAlpha is drawn under).</summary>
	public static class NummerTyp
	{
		public const string Arbeitsgang = "Arbeitsgang";
		public const string Arbeitskraftgruppe = "Arbeitskraftgruppe";
		public const string Maschine = "Maschine";
		public const string Schichtmodell = "Schichtmodell";
		public const string Werkbereich = "Werkbereich";
	}
}
