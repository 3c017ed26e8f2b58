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
			return (string)DbTools.ValueToDBValue(value);
		}
	}
}
