using System;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace Unternehmensstruktur
{
	/// <summary>
	/// The search panel of the workplaces: lists those whose number, name, matchcode or room
	/// matches the search text ('*' for any text; an empty text lists all), each row tagged with
	/// its ArbeitsplatzID.
	/// </summary>
	public class ArbeitsplatzSuchPanel : SuchPanel
	{
		private readonly FenvitoTextBox tbSuchbegriff = new FenvitoTextBox();
		private readonly FenvitoListView lvErgebnis = new FenvitoListView();
		private readonly ColumnHeader chNummer = new ColumnHeader();
		private readonly ColumnHeader chBezeichnung = new ColumnHeader();
		private readonly ColumnHeader chRaum = new ColumnHeader();

		public ArbeitsplatzSuchPanel()
		{
			chNummer.Text = Fenvito.Globalization.Sprachtools.Translate("Nummer");
			chBezeichnung.Text = Fenvito.Globalization.Sprachtools.Translate("Bezeichnung");
			chBezeichnung.Width = 160;
			chRaum.Text = Fenvito.Globalization.Sprachtools.Translate("Raum");
			lvErgebnis.Columns.AddRange(new ColumnHeader[] { chNummer, chBezeichnung, chRaum });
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

		/// <summary>The search text (a picker hands over the number typed in it).</summary>
		public string Suchbegriff
		{
			get { return tbSuchbegriff.Text; }
			set { tbSuchbegriff.Text = value; }
		}

		public override void SuchfeldFokussieren()
		{
			tbSuchbegriff.Focus();
		}

		public override void SucheBeginnen()
		{
			if (dbConn == null)
				return;
			string begriff = tbSuchbegriff.Text == "" ? "*" : tbSuchbegriff.Text;
			string sql = "SELECT ArbeitsplatzID, Nummer, aBezeichnung, aRaum FROM Arbeitsplaetze WHERE "
				+ SucheToolkit.GetSuchString(new string[] { "Nummer", "aBezeichnung", "aMatchCode", "aRaum" }, begriff)
				+ " ORDER BY CAST(Nummer AS UNSIGNED)";
			lvErgebnis.BeginUpdate();
			lvErgebnis.Empty();
			foreach (IList zeile in dbConn.getmore(sql))
			{
				ListViewItem item = lvErgebnis.CreateNewItem(Convert.ToInt32(zeile[0]));
				for (int i = 1; i < zeile.Count; i++)
					item.SubItems[i - 1].Text = zeile[i] == null ? "" : zeile[i].ToString();
			}
			lvErgebnis.EndUpdate();
		}

		/// <summary>Shows the workplace in its row of the list.</summary>
		public void UpdateListView(ListViewItem item, Arbeitsplatz arbeitsplatz)
		{
			item.SubItems[chNummer.Index].Text = arbeitsplatz.Nummer.ToString();
			item.SubItems[chBezeichnung.Index].Text = arbeitsplatz.Bezeichnung;
			item.SubItems[chRaum.Index].Text = arbeitsplatz.Raum;
		}
	}
}
