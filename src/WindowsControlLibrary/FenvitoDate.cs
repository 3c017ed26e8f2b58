using System;

namespace WindowsControlLibrary
{
	/// <summary>A date (with time) as the masks and records hold it.</summary>
	public class FenvitoDate
	{
		private readonly DateTime date;

		public FenvitoDate(DateTime date)
		{
			this.date = date;
		}

		public DateTime Date { get { return date; } }

		/// <summary>The time of day in the long format of the culture.</summary>
		public string ToLongTimeString()
		{
			return date.ToLongTimeString();
		}

		/// <summary>The German name of the date's weekday ("Montag" ...), to be translated by the caller.</summary>
		public static string WochenTagName(DateTime datum)
		{
			return new[] { "Sonntag", "Montag", "Dienstag", "Mittwoch", "Donnerstag", "Freitag", "Samstag" }[(int)datum.DayOfWeek];
		}

		/// <summary>
		/// The first day (00:00) of the calendar week after the one datum lies in, weeks beginning
		/// on ersterWochentag.
		/// </summary>
		public static DateTime GetBeginnNächsteKalenderwoche(DateTime datum, System.Globalization.Calendar kalender, System.Globalization.CalendarWeekRule regel, DayOfWeek ersterWochentag)
		{
			int tage = ((int)kalender.GetDayOfWeek(datum) - (int)ersterWochentag + 7) % 7;
			return kalender.AddDays(datum.Date, 7 - tage);
		}

		/// <summary>The earlier of two dates.</summary>
		public static FenvitoDate Min(FenvitoDate a, FenvitoDate b)
		{
			return a.date <= b.date ? a : b;
		}

		/// <summary>An empty date (null) is neither before nor after any date.</summary>
		public static bool operator <(FenvitoDate a, DateTime b)
		{
			return (object)a != null && a.date < b;
		}

		public static bool operator >(FenvitoDate a, DateTime b)
		{
			return (object)a != null && a.date > b;
		}

		public static bool operator <(FenvitoDate a, FenvitoDate b)
		{
			return (object)a != null && (object)b != null && a.date < b.date;
		}

		public static bool operator >(FenvitoDate a, FenvitoDate b)
		{
			return (object)a != null && (object)b != null && a.date > b.date;
		}

		public static bool operator <(DateTime a, FenvitoDate b)
		{
			return (object)b != null && a < b.date;
		}

		public static bool operator >(DateTime a, FenvitoDate b)
		{
			return (object)b != null && a > b.date;
		}

		public static bool operator <=(DateTime a, FenvitoDate b)
		{
			return (object)b != null && a <= b.date;
		}

		public static bool operator <=(FenvitoDate a, FenvitoDate b)
		{
			return (object)a != null && (object)b != null && a.date <= b.date;
		}

		public static bool operator <=(FenvitoDate a, DateTime b)
		{
			return (object)a != null && a.date <= b;
		}

		public static bool operator >=(DateTime a, FenvitoDate b)
		{
			return (object)b != null && a >= b.date;
		}

		public static bool operator >=(FenvitoDate a, FenvitoDate b)
		{
			return (object)a != null && (object)b != null && a.date >= b.date;
		}

		public static bool operator >=(FenvitoDate a, DateTime b)
		{
			return (object)a != null && a.date >= b;
		}

		/// <summary>The same date and time; an empty date (null) equals only an empty one.</summary>
		public static bool operator ==(FenvitoDate a, FenvitoDate b)
		{
			return ReferenceEquals(a, b) || !ReferenceEquals(a, null) && !ReferenceEquals(b, null) && a.date == b.date;
		}

		public static bool operator !=(FenvitoDate a, FenvitoDate b)
		{
			return !(a == b);
		}

		/// <summary>Against a DateTime an empty date is DateTime.MinValue, as its conversion gives it.</summary>
		public static bool operator ==(FenvitoDate a, DateTime b)
		{
			return (DateTime)a == b;
		}

		public static bool operator !=(FenvitoDate a, DateTime b)
		{
			return (DateTime)a != b;
		}

		public static bool operator ==(DateTime a, FenvitoDate b)
		{
			return a == (DateTime)b;
		}

		public static bool operator !=(DateTime a, FenvitoDate b)
		{
			return a != (DateTime)b;
		}

		public override bool Equals(object obj)
		{
			return this == obj as FenvitoDate;
		}

		public override int GetHashCode()
		{
			return date.GetHashCode();
		}

		public static implicit operator FenvitoDate(DateTime date)
		{
			return new FenvitoDate(date);
		}

		/// <summary>The date; an empty date is DateTime.MinValue.</summary>
		public static implicit operator DateTime(FenvitoDate datum)
		{
			return datum == null ? DateTime.MinValue : datum.Date;
		}

		/// <summary>The date in the short form of the culture; an empty date gives "".</summary>
		public static string ToShortDateString(FenvitoDate datum)
		{
			return datum == null ? "" : datum.Date.ToShortDateString();
		}

		/// <summary>The date as SQL takes it: yyyy-MM-dd, with the time if it has one.</summary>
		public override string ToString()
		{
			return date.TimeOfDay == TimeSpan.Zero ? date.ToString("yyyy-MM-dd") : date.ToString("yyyy-MM-dd HH:mm:ss");
		}
	}
}
