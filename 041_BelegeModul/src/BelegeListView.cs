using System;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace BelegeModul
{
	/// <summary>
	/// A list of documents filled from a search query (BelegSuche); an item's Tag is the document's ID.
	/// </summary>
	public class BelegeListView : FenvitoVirtualListView
	{
		/// <summary>Sales documents (true) or purchase documents (false).</summary>
		public bool IsVerkauf { get; set; }

		/// <summary>Lists the query's documents in the given order; the key column is BelegID.</summary>
		public void FillListView(string sql, string sortierung, User user)
		{
			if (!String.IsNullOrEmpty(sortierung))
				sql += " ORDER BY " + sortierung;
			Init(user.Datenbankverbindung, sql, "BelegID", 100);
		}
	}
}
