namespace FormularModul
{
	/// <summary>
	/// The module a print layout belongs to (its first key; the asset module's layouts are
	/// module 101, as its dialogs pass it as a number).
	/// </summary>
	public enum ModulNummer
	{
		AnlagenBuchhaltung = 101
	}
}
