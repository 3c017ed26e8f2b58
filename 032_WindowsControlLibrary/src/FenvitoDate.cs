using System;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A date that may be empty (a null FenvitoDate).
	/// </summary>
	public class FenvitoDate
	{
		public readonly DateTime Date;

		public FenvitoDate(DateTime date)
		{
			Date = date;
		}

		/// <summary>The date; an empty date is DateTime.MinValue.</summary>
		public static implicit operator DateTime(FenvitoDate datum)
		{
			return datum == null ? DateTime.MinValue : datum.Date;
		}

		public override string ToString()
		{
			return Date.ToShortDateString();
		}
	}
}
