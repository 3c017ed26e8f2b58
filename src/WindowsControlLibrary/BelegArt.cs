namespace WindowsControlLibrary
{
	/// <summary>
	/// Kinds of payment and posting documents kept in table einkaufbeleg (column BelegTyp) that
	/// must be posted before a fiscal year is closed.
	/// </summary>
	public enum BelegArt
	{
		DTAUS = 30,
		MahnlaufEingang = 31,
		Quittung = 32,
		SachBuchung = 33
	}
}
