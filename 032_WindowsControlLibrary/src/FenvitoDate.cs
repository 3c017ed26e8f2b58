using System;

namespace WindowsControlLibrary
{
	/// <summary>A date that may be empty (a null FenvitoDate).</summary>
	public class FenvitoDate
	{
		public readonly DateTime Date;

		public FenvitoDate(DateTime date)
		{
			Date = date;
		}

		public static bool operator <(FenvitoDate a, DateTime b)
		{
			return a.Date < b;
		}

		public static bool operator >(FenvitoDate a, DateTime b)
		{
			return a.Date > b;
		}

		public override string ToString()
		{
			return Date.ToShortDateString();
		}
	}
}
