using System;
using System.Globalization;

namespace WindowsControlLibrary
{
	/// <summary>Values written into SQL text as literals.</summary>
	public static class DBValueExtensions
	{
		/// <summary>
		/// The value as an SQL literal: NULL, a number with a decimal point, 1/0 for a flag, a
		/// quoted and escaped text, a quoted date.
		/// </summary>
		public static string ValueToDBValue(this object value)
		{
			if (value is decimal)
				return ((decimal)value).ToString(CultureInfo.InvariantCulture);
			object v = DbTools.ParameterWert(value);
			if (v == null || v is DBNull)
				return "NULL";
			if (v is bool)
				return (bool)v ? "1" : "0";
			if (v is DateTime)
				return "'" + DB_Connection.DateTimeToDBString((DateTime)v) + "'";
			if (v is string)
				return "'" + DbTools.Escape((string)v) + "'";
			return Convert.ToString(v, CultureInfo.InvariantCulture);
		}
	}
}
