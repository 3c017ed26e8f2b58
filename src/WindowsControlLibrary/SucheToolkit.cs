using System;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Builds the WHERE conditions of the search panels.
	/// </summary>
	public static class SucheToolkit
	{
		/// <summary>
		/// A condition that is true when one of the columns matches the search term; '*' in the
		/// term stands for any text, '?' for one character, a leading '+' marks the term as exact;
		/// an empty term stands for any text, as '*'.
		/// </summary>
		public static string GetSuchString(string[] columns, string begriff)
		{
			if (begriff == "")
				begriff = "*";
			if (begriff.StartsWith("+"))
				begriff = begriff.Substring(1);
			string muster = begriff.Replace("\\", "\\\\").Replace("'", "\\'").Replace("%", "\\%").Replace("_", "\\_")
				.Replace('*', '%').Replace('?', '_');
			string cond = "";
			foreach (string col in columns)
				cond += (cond == "" ? "(" : " OR ") + col + " LIKE '" + muster + "'";
			return cond + ")";
		}

		/// <summary>The same, with the columns first and the search term last.</summary>
		public static string GetSuchString(params string[] spaltenUndBegriff)
		{
			string[] columns = new string[spaltenUndBegriff.Length - 1];
			Array.Copy(spaltenUndBegriff, columns, columns.Length);
			return GetSuchString(columns, spaltenUndBegriff[spaltenUndBegriff.Length - 1]);
		}
	}
}
