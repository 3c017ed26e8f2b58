namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>The kind of a structure tree (the categories a picker offers).</summary>
	public enum StrukturTyp
	{
		Betriebsmittel
	}
}
