using System;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Builds the condition of a search field: every word of the text must stand in one of the
	/// columns ('*' is a wildcard).
	/// </summary>
	public static class SucheToolkit
	{
		public static string GetSuchString(string[] spalten, string suche)
		{
			string bedingung = "";
			foreach (string wort in suche.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string muster = "'%" + wort.Replace("\\", "\\\\").Replace("'", "''").Replace("*", "%") + "%'";
				string oder = "";
				foreach (string spalte in spalten)
					oder += (oder == "" ? "" : " OR ") + spalte + " LIKE " + muster;
				bedingung += (bedingung == "" ? "" : " AND ") + "(" + oder + ")";
			}
			return bedingung == "" ? "1=1" : "(" + bedingung + ")";
		}
	}
}
