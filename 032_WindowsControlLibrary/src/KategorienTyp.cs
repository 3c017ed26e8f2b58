namespace WindowsControlLibrary
{
	/// <summary>The category trees of table kategorien; a value is the root of its tree (column root).</summary>
	public enum KategorienTyp
	{
		WarenKategorien = 1,
		AufgabenKategorien = 3
	}
}
