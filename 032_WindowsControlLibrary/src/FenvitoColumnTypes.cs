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
		Integer,
		/// <summary>Text that may be longer than the column shows.</summary>
		FenvitoMaxText,
		/// <summary>A value whose kind is read from its text.</summary>
		Interpret,
		/// <summary>Text shown as a link to the record it names.</summary>
		HYPERLINK,
		Default,
		Time,
		Percent,
		Number,
		AlphaNumeric,
		Termin,
		Text = String,
		Int = Integer
	}
}
