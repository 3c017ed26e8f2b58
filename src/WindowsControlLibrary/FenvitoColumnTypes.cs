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
		Time,
		Percent,
		Number,
		AlphaNumeric,
		Termin,
		/// <summary>A date with its time.</summary>
		DateTime,
		/// <summary>Text sorted without regard to case.</summary>
		Textnocase,
		/// <summary>A floating-point number.</summary>
		Double,
		FenvitoDate = Date,
		// Further names the callers use:
		STRING = String,
		TString = String,
		TEXT = String,
		Text = String,
		DECIMAL = Decimal,
		TDecimal = Decimal,
		TInteger = Integer,
		DATE = Date,
		TDate = Date,
		Datum = Date,
		Menge = Decimal,
		/// <summary>A position number like "1.2.10", sorted part by part.</summary>
		Positionsnummer = SortedString,
		Int = Integer,
		Int32 = Integer,
		Default = String,
		Numeric = Decimal,
		Currency = Decimal,
		Money = Decimal,
		/// <summary>A column sorted by what its texts hold (number, date or text).</summary>
		Intelligent = 11,
		/// <summary>A column the user cannot edit.</summary>
		Readonly = 12,
		Longs = Integer,
		Doubles = Double,
		Nummer = Integer,
		TextNumber = Integer,
		TextDate = Date,
		/// <summary>A duration (shown as a time).</summary>
		Durationformat = Time,
		/// <summary>A price (a decimal).</summary>
		DoubleEP = Decimal,
		/// <summary>A duration.</summary>
		TimeSpan = 16,
		/// <summary>A column whose values the list's owner compares itself.</summary>
		Benutzerdefiniert = 17,
		Zeitspanne = TimeSpan,
		Dezimal = Decimal,
		FenvitoText = String,
		FenvitoNumeric = Decimal,
		FenvitoDateTime = DateTime,
		/// <summary>A number with two decimal places.</summary>
		n2 = Decimal,
		/// <summary>A status text.</summary>
		Status = String,
		/// <summary>Read-only columns of the BDE correction (numbers shown as text, text).</summary>
		NumberROText = Readonly,
		TextRO = Readonly,
		SortedString = String,
		DECIMAL_NKS = Decimal,
		DECIMAL3 = Decimal,
		Numeric_Name = AlphaNumeric
	}
}
