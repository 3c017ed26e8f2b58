namespace FormularModul
{
	/// <summary>The modules whose print forms the form module keeps (ModulID of the forms).</summary>
	public enum ModulNummer
	{
		Personal = 12
	}
}
