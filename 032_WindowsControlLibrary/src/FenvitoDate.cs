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

		public override string ToString()
		{
			return Date.ToShortDateString();
		}
	}
}
