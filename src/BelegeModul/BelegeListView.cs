using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace BelegeModul
{
	/// <summary>
	/// A list of documents filled from a search query (BelegSuche); an item's Tag is the document's ID.
	/// Its own columns, the document's number and date, come before those a window adds, and are
	/// filled before the window's QueryItem handler fills its own.
	/// </summary>
	public class BelegeListView : FenvitoVirtualListView
	{
		public BelegeListView()
		{
			foreach (string spalte in new[] { "Belegnr.", "Datum" })
				Columns.Add(Sprachtools.Translate(spalte), 90);
			QueryItem += BelegSpalten;
		}

		/// <summary>Sales documents (true) or purchase documents (false).</summary>
		public bool IsVerkauf { get; set; }

		/// <summary>Lists the query's documents in the given order; the key column is BelegID.</summary>
		public void FillListView(string sql, string sortierung, User user)
		{
			if (!String.IsNullOrEmpty(sortierung))
				sql += " ORDER BY " + sortierung;
			Init(user.Datenbankverbindung, sql, "BelegID", 100);
		}

		/// <summary>Shows the query row's document number and date in the list's own columns.</summary>
		private void BelegSpalten(ListViewItem lvi, DataRecordEx rd)
		{
			lvi.SubItems[0].Text = rd.GetString("aBelegNummer");
			lvi.SubItems[1].Text = rd.GetDateTime("dateAusgang").ToShortDateString();
		}
	}
}
