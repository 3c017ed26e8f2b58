namespace WindowsControlLibrary
{
	/// <summary>
	/// How a list view column's values are shown and sorted.
	/// </summary>
	public enum FenvitoColumnTypes
	{
		Char,
		String,
		Decimal,
		Date,
		Ganzzahl
	}
}
