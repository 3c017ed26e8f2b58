using System;

namespace WindowsControlLibrary
{
	/// <summary>Builds the WHERE condition of the search panels.</summary>
	public static class SucheToolkit
	{
		/// <summary>
		/// Every word of the search text must occur in one of the columns ("*" stands for any
		/// text); a search text of only "*" matches every row.
		/// </summary>
		public static string GetSuchString(string[] columns, string search)
		{
			string cond = "";
			foreach (string word in (search ?? "").Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (word.Trim('*') == "")
					continue;
				string pattern = "'%" + word.Replace("\\", "\\\\").Replace("'", "''").Replace("%", "\\%").Replace("_", "\\_").Replace('*', '%') + "%'";
				string any = "";
				foreach (string col in columns)
					any += (any == "" ? "" : " OR ") + col.Trim() + " LIKE " + pattern;
				cond += (cond == "" ? "" : " AND ") + "(" + any + ")";
			}
			return cond == "" ? "1=1" : cond;
		}
	}
}
