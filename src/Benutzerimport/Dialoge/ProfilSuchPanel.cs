/*
 * Lists import profiles in a details list and queries the profile table again on every keystroke
 * in the search box. SucheBeginnen builds the filter on name and description and fills the list
 * through the inherited connection. Each row is keyed by its ProfilID. Nothing is searched until
 * that connection is set.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace Benutzerimport.Dialoge
{
	/// <summary>
	/// The search panel of the import profiles: lists those whose name or description matches the
	/// search text ('*' for any text; an empty text lists all), each row tagged with its ProfilID.
	/// </summary>
	public class ProfilSuchPanel : SuchPanel
	{
		private readonly FenvitoTextBox tbSuchbegriff = new FenvitoTextBox();
		private readonly FenvitoListView lvErgebnis = new FenvitoListView();

		public ProfilSuchPanel()
		{
			foreach (string spalte in new string[] { "Name", "Datum", "Bearbeiter", "Beschreibung" })
				lvErgebnis.Columns.Add(Fenvito.Globalization.Sprachtools.Translate(spalte), 90);
			lvErgebnis.View = View.Details;
			lvErgebnis.FullRowSelect = true;
			lvErgebnis.HideSelection = false;
			lvErgebnis.MultiSelect = false;
			lvErgebnis.Dock = DockStyle.Fill;
			tbSuchbegriff.Dock = DockStyle.Top;
			tbSuchbegriff.TextChanged += delegate { SucheBeginnen(); };
			Controls.Add(lvErgebnis);
			Controls.Add(tbSuchbegriff);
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
			if (dbConn == null)
				return;
			// An empty box searches with "*", so every profile is listed.
			string begriff = tbSuchbegriff.Text == "" ? "*" : tbSuchbegriff.Text;
			string sql = "SELECT ProfilID, aName, DATE_FORMAT(dateDatum,'%d.%m.%Y'), aBearbeiter, aBeschreibung FROM profile WHERE "
				+ SucheToolkit.GetSuchString(new string[] { "aName", "aBeschreibung" }, begriff) + " ORDER BY aName";
			// BeginUpdate and EndUpdate stop the list from repainting while it is cleared and
			// refilled.
			lvErgebnis.BeginUpdate();
			lvErgebnis.Empty();
			foreach (IList zeile in dbConn.getmore(sql))
			{
				// Column 0 becomes the item key. Columns 1 to 4 fill subitems 0 to 3, and null is
				// shown as empty text.
				ListViewItem item = lvErgebnis.CreateNewItem(Convert.ToInt32(zeile[0]));
				for (int i = 1; i < zeile.Count; i++)
					item.SubItems[i - 1].Text = zeile[i] == null ? "" : zeile[i].ToString();
			}
			lvErgebnis.EndUpdate();
		}
	}
}
