/*
 * Shows vehicles in a virtual list. SucheBeginnen builds a SELECT over the vehicle table with a
 * search condition on four text columns and passes it, with the row limit, to the list. The list
 * then calls lvErgebnis_QueryItem to fill each row from its data record. Every change to the
 * search box reruns the search. Without a current user the panel only lays out its controls and
 * never queries. UpdateListView lets a caller write one vehicle into a row with the same cells and
 * tag.
 */
namespace Logistik.Fuhrpark
{
	using System;
	using System.Windows.Forms;
	using Benutzerverwaltung;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Data;
	using Fenvito.Dal.Schema;

	/// <summary>
	/// The search panel of the fleet: lists the vehicles whose licence plate, make, type or holder
	/// matches the search text (an empty text lists all), at most DisplayMax of them.
	/// </summary>
	public class FahrzeugSuchPanel : SuchPanel
	{
		private readonly TextBox tbSuchbegriff = new TextBox();
		private readonly FenvitoLabel laResult = new FenvitoLabel();
		private readonly FenvitoVirtualListView lvErgebnis = new FenvitoVirtualListView();
		private readonly ColumnHeader chKennzeichen = new ColumnHeader();
		private readonly ColumnHeader chMarke = new ColumnHeader();
		private readonly ColumnHeader chTyp = new ColumnHeader();
		private readonly ColumnHeader chHalter = new ColumnHeader();
		/// <summary>
		/// The table schema supplies the column and table names used both in the SQL and when
		/// reading records.
		/// </summary>
		private readonly FahrzeugTable fztab = Tables.Fahrzeug;
		/// <summary>
		/// Passed to Init as the row limit of each search.
		/// </summary>
		private int displayMax = 500;

		public FahrzeugSuchPanel()
		{
			chKennzeichen.Text = "Kennzeichen";
			chMarke.Text = "Marke";
			chTyp.Text = "Typ";
			chHalter.Text = "Halter";
			lvErgebnis.Columns.AddRange(new ColumnHeader[] { chKennzeichen, chMarke, chTyp, chHalter });
			lvErgebnis.View = View.Details;
			lvErgebnis.FullRowSelect = true;
			lvErgebnis.Dock = DockStyle.Fill;
			tbSuchbegriff.Dock = DockStyle.Top;
			laResult.Dock = DockStyle.Bottom;
			Controls.Add(lvErgebnis);
			Controls.Add(tbSuchbegriff);
			Controls.Add(laResult);
			// Without a logged-in user no handlers are attached, so typing never searches and no
			// rows are filled.
			if (User.Current == null)
				return;
			lvErgebnis.SetColumnTypes(FenvitoColumnTypes.String, FenvitoColumnTypes.String, FenvitoColumnTypes.String, FenvitoColumnTypes.String);
			lvErgebnis.QueryItem += new QueryItemHandler(lvErgebnis_QueryItem);
			tbSuchbegriff.TextChanged += delegate { SucheBeginnen(); };
		}

		/// <summary>The most vehicles the list shows.</summary>
		public int DisplayMax
		{
			get { return displayMax; }
			set { displayMax = value; }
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
			// An empty box is searched as "*".
			string begriff = tbSuchbegriff.Text == "" ? "*" : tbSuchbegriff.Text;
			// The ID column is selected along with the four shown ones, because Init is given it
			// as the key column and QueryItem stores it in each row's Tag.
			string sql = "SELECT f." + fztab.FahrzeugID.ColumnName + ", f." + fztab.aKennzeichen.ColumnName + ", f." + fztab.aMarke.ColumnName
				+ ", f." + fztab.aTyp.ColumnName + ", f." + fztab.aHalterName.ColumnName + " FROM " + fztab.TableName + " f WHERE "
				+ SucheToolkit.GetSuchString(new string[] { "f." + fztab.aKennzeichen.ColumnName, "f." + fztab.aMarke.ColumnName,
					"f." + fztab.aTyp.ColumnName, "f." + fztab.aHalterName.ColumnName }, begriff);
			try
			{
				// The status label then reports the count the list holds after Init; a failing
				// query is reported through the notification instead.
				lvErgebnis.Init(User.Current.Datenbankverbindung, sql, fztab.FahrzeugID.ColumnName, displayMax);
				DisplayResultStatus(laResult, lvErgebnis.ItemCount);
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}

		/// <summary>Shows the vehicle in its row of the list.</summary>
		public void UpdateListView(ListViewItem item, Fahrzeug fz)
		{
			// A new item may hold only its main text, so cells are added until every column index
			// used below exists.
			while (item.SubItems.Count < lvErgebnis.Columns.Count)
				item.SubItems.Add("");
			item.SubItems[chKennzeichen.Index].Text = fz.Kennzeichen;
			item.SubItems[chMarke.Index].Text = fz.Marke;
			item.SubItems[chTyp.Index].Text = fz.Typ;
			item.SubItems[chHalter.Index].Text = fz.HalterName;
			// Tag holds the vehicle ID as an int, the same as rows filled by QueryItem.
			item.Tag = fz.ID;
		}

		/// <summary>
		/// Called by the virtual list for each row it displays; cells are filled by column index
		/// from the record's named columns.
		/// </summary>
		private void lvErgebnis_QueryItem(ListViewItem lvi, DataRecordEx dr)
		{
			lvi.SubItems[chKennzeichen.Index].Text = dr.GetString(fztab.aKennzeichen.ColumnName);
			lvi.SubItems[chMarke.Index].Text = dr.GetString(fztab.aMarke.ColumnName);
			lvi.SubItems[chTyp.Index].Text = dr.GetString(fztab.aTyp.ColumnName);
			lvi.SubItems[chHalter.Index].Text = dr.GetString(fztab.aHalterName.ColumnName);
			lvi.Tag = dr.GetInt32(fztab.FahrzeugID.ColumnName);
		}
	}
}
