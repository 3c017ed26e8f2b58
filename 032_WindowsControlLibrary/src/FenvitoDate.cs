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

		/// <summary>The date as the database writes it ("yyyy-MM-dd"); callers put it into SQL text.</summary>
		public override string ToString()
		{
			return Date.ToString("yyyy-MM-dd");
		}
	}
}
