namespace WindowsControlLibrary
{
	/// <summary>How a list column's text sorts.</summary>
	public enum FenvitoColumnTypes
	{
		String,
		Decimal,
		Date
	}
}
