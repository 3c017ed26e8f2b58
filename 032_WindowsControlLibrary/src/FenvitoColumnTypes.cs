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
		/// <summary>Text shown as a link to the record it names.</summary>
		HYPERLINK
	}
}
