using System.Windows.Forms;
using WindowsControlLibrary;

namespace PPS.Ressourcen
{
	/// <summary>
	/// Search panel of the machine mask: a search term (number, name or match code) and the list
	/// of machines (Nummer, Bezeichnung, MatchCode, Untertyp); the rows' Tags hold the machine IDs.
	/// </summary>
	public class MaschinenSuchPanel : SuchPanel
	{
		protected readonly TextBox tbSuche = new TextBox();
		protected readonly FenvitoListView lvErgebnis = new FenvitoListView();
		protected readonly Label lbStatus = new Label();
		private string vorauswahl;

		public MaschinenSuchPanel()
		{
			lvErgebnis.View = View.Details;
			lvErgebnis.FullRowSelect = true;
			lvErgebnis.HideSelection = false;
			lvErgebnis.MultiSelect = false;
			lvErgebnis.Dock = DockStyle.Fill;
			lvErgebnis.Columns.Add("Nummer", 70);
			lvErgebnis.Columns.Add("Bezeichnung", 150);
			lvErgebnis.Columns.Add("MatchCode", 90);
			lvErgebnis.Columns.Add("Untertyp", 90);
			tbSuche.Dock = DockStyle.Top;
			tbSuche.TextChanged += delegate(object s, System.EventArgs e) { if (automatischeSuche) OnBenutzereingabe(s, e); };
			lbStatus.Dock = DockStyle.Bottom;
			Controls.Add(lvErgebnis);
			Controls.Add(tbSuche);
			Controls.Add(lbStatus);
			ListViews.Add(lvErgebnis);
		}

		public override FenvitoListView ActiveListView { get { return lvErgebnis; } }

		/// <summary>The number selected once the search has run.</summary>
		public void VorauswahlSetzen(string nummer)
		{
			vorauswahl = nummer;
		}

		public override void SuchfeldFokussieren()
		{
			tbSuche.Focus();
		}

		/// <summary>The rows' SELECT: the record's ID first, then the four columns.</summary>
		protected virtual string Abfrage
		{
			get
			{
				return "SELECT m.MaschinenID, h.aNummer, h.aBezeichnung, h.aMatchCode, st.aBezeichnung AS Untertyp FROM Maschine m"
					+ " JOIN RessourcenHeader h ON h.RessourcenHeaderID = m.RessourcenHeaderID"
					+ " LEFT JOIN StrukturTyp st ON st.StrukturTypID = m.UnterTypID"
					+ " WHERE (h.aNummer LIKE @s OR h.aBezeichnung LIKE @s OR h.aMatchCode LIKE @s) ORDER BY h.aNummer";
			}
		}

		public override void SucheBeginnen()
		{
			lvErgebnis.Items.Clear();
			DB_Connection db = dbConn ?? Benutzerverwaltung.User.Current.Datenbankverbindung;
			using (IDataReaderEx rd = db.getResultReaderEx(Abfrage, new Parameter("s", "%" + tbSuche.Text.Trim() + "%")))
				while (rd.Read())
				{
					ListViewItem item = new ListViewItem(new string[] { rd.GetString(1), rd.GetString(2), rd.GetString(3), rd.GetString(4) });
					item.Tag = rd.GetInt32(0);
					lvErgebnis.Items.Add(item);
					if (vorauswahl != null && item.Text == vorauswahl)
						item.Selected = true;
				}
			DisplayResultStatus(lbStatus, lvErgebnis.Items.Count);
		}

		/// <summary>
		/// Shows the machine's current values in its row; an item not in the list (the window's
		/// Kopieren hands a new one for the copy) stands for the machine's row.
		/// </summary>
		public void UpdateListView(ListViewItem lvi, Maschine maschine)
		{
			if (lvi.ListView == null && lvErgebnis.FindByTag(maschine.ID) != null)
				lvi = lvErgebnis.FindByTag(maschine.ID);
			while (lvi.SubItems.Count < lvErgebnis.Columns.Count)
				lvi.SubItems.Add("");
			lvi.SubItems[0].Text = maschine.Nummer;
			lvi.SubItems[1].Text = maschine.Bezeichnung;
			lvi.SubItems[2].Text = maschine.MatchCode;
			lvi.SubItems[3].Text = maschine.UnterTyp == null ? "" : maschine.UnterTyp.Bezeichnung;
			lvi.Tag = maschine.ID;
		}
	}
}
