namespace WindowsControlLibrary
{
	/// <summary>The kinds of category trees.</summary>
	public enum KategorienTyp
	{
		WarenKategorien
	}
}
