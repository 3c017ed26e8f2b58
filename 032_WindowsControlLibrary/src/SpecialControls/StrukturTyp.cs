namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>The kinds of resources and structure elements a resource picker offers.</summary>
	public enum StrukturTyp
	{
		Maschine,
		Maschinengruppe,
		Werkzeug,
		Betriebsmittel
	}
}
