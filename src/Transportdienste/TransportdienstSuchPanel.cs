/*
 * A search panel for carriers: a search box at the top, a virtual result list in the middle, and a
 * count label at the bottom. Every change to the search text runs SucheBeginnen again. It builds a
 * query on the Transportdienste schema over the key, matchcode and name, and the list then fills
 * its visible rows through QueryItem. UpdateListView writes an edited carrier back into its row,
 * using the same columns and Tag as QueryItem.
 */
namespace Transportdienste
{
	using System;
	using System.Windows.Forms;
	using Benutzerverwaltung;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Data;
	using Fenvito.Dal.Schema;

	/// <summary>
	/// The search panel of the carriers: lists those whose matchcode or name matches the search
	/// text (an empty text lists all).
	/// </summary>
	public class TransportdienstSuchPanel : SuchPanel
	{
		private readonly TextBox tbSuchbegriff = new TextBox();
		private readonly FenvitoLabel laResult = new FenvitoLabel();
		private readonly FenvitoVirtualListView lvErgebnis = new FenvitoVirtualListView();
		private readonly ColumnHeader chMatchcode = new ColumnHeader();
		private readonly ColumnHeader chBezeichnung = new ColumnHeader();
		/// <summary>
		/// The schema object supplies the table and column names used in the SQL and when reading
		/// rows.
		/// </summary>
		private readonly TransportdiensteTable table = Tables.Transportdienste;

		public TransportdienstSuchPanel()
		{
			chMatchcode.Text = "Matchcode";
			chBezeichnung.Text = "Bezeichnung";
			lvErgebnis.Columns.AddRange(new ColumnHeader[] { chMatchcode, chBezeichnung });
			lvErgebnis.View = View.Details;
			lvErgebnis.FullRowSelect = true;
			lvErgebnis.Dock = DockStyle.Fill;
			tbSuchbegriff.Dock = DockStyle.Top;
			laResult.Dock = DockStyle.Bottom;
			// The list is added first, so the search box and label docked to the top and bottom
			// take their space before Fill takes the rest.
			Controls.Add(lvErgebnis);
			Controls.Add(tbSuchbegriff);
			Controls.Add(laResult);
			// Without a current user, no handlers are attached, so typing runs no search.
			if (User.Current == null)
				return;
			lvErgebnis.SetColumnTypes(FenvitoColumnTypes.String, FenvitoColumnTypes.String);
			lvErgebnis.QueryItem += new QueryItemHandler(lvErgebnis_QueryItem);
			tbSuchbegriff.TextChanged += delegate { SucheBeginnen(); };
		}

		public override FenvitoListView ActiveListView
		{
			get { return lvErgebnis; }
		}

		public override void SuchfeldFokussieren()
		{
			tbSuchbegriff.Focus();
		}

		public override void SucheBeginnen()
		{
			if (User.Current == null)
				return;
			// An empty search text is replaced by "*" before the condition is built.
			string begriff = tbSuchbegriff.Text == "" ? "*" : tbSuchbegriff.Text;
			// Produces "SELECT t.<key>, t.<matchcode>, t.<name> FROM <table> t WHERE" followed by
			// the condition that SucheToolkit builds over both columns.
			string sql = "SELECT t." + table.PrimaryKey.ColumnName + ", t." + table.aMatchcode.ColumnName + ", t." + table.aBezeichnung.ColumnName
				+ " FROM " + table.TableName + " t WHERE "
				+ SucheToolkit.GetSuchString(new string[] { "t." + table.aMatchcode.ColumnName, "t." + table.aBezeichnung.ColumnName }, begriff);
			try
			{
				lvErgebnis.Init(User.Current.Datenbankverbindung, sql, table.PrimaryKey.ColumnName, 500);
				DisplayResultStatus(laResult, lvErgebnis.ItemCount);
			}
			catch (Exception ex)
			{
				// A failed search is reported through FenvitoEvents and not rethrown to the text
				// box handler.
				FenvitoEvents.Notification(ex);
			}
		}

		/// <summary>Shows the carrier in its row of the list.</summary>
		public void UpdateListView(ListViewItem item, Transportdienst dienst)
		{
			// Adds empty sub-items until there is one per column, so a fresh item with only its
			// main text gets one more for the two columns.
			while (item.SubItems.Count < lvErgebnis.Columns.Count)
				item.SubItems.Add("");
			item.SubItems[chMatchcode.Index].Text = dienst.MatchCode;
			item.SubItems[chBezeichnung.Index].Text = dienst.Bezeichnung;
			// Holds the ID in Tag, like QueryItem does, so the row stays tied to the carrier.
			item.Tag = dienst.ID;
		}

		private void lvErgebnis_QueryItem(ListViewItem lvi, DataRecordEx dr)
		{
			lvi.SubItems[chMatchcode.Index].Text = dr.GetString(table.aMatchcode.ColumnName);
			lvi.SubItems[chBezeichnung.Index].Text = dr.GetString(table.aBezeichnung.ColumnName);
			lvi.Tag = dr.GetInt32(table.PrimaryKey.ColumnName);
		}
	}
}
