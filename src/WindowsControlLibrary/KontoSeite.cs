namespace WindowsControlLibrary
{
	/// <summary>The side of an account a posting goes to.</summary>
	public enum KontoSeite
	{
		Soll,
		Haben
	}
}
