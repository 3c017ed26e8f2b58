/*
 * Builds a search panel with a search box on top, a pool list filling the middle and a detail list
 * docked at the bottom, and registers both lists with the base class. SucheBeginnen refills the
 * pool list from PoolRessourcen joined to RessourcenHeader for the current PoolTyp, tagging each
 * row with its PoolID. A number set beforehand with VorauswahlSetzen is selected when its row
 * comes back. UpdateListView later finds a row by that tag and writes a pool's current values into
 * it.
 */
using System.Windows.Forms;
using WindowsControlLibrary;

namespace PPS.Ressourcen.Pool
{
	/// <summary>
	/// Search panel of the pool mask: the pools of one kind (PoolStammListView: Nummer,
	/// Bezeichnung, MatchCode; Tags hold the pool IDs) and below them the members of the chosen
	/// pool (DetailListview, filled by the mask: Nummer, MatchCode, Bezeichnung, unit cost, setup
	/// cost, status, shift).
	/// </summary>
	public class ResPoolSuchPanel : SuchPanel
	{
		private readonly TextBox tbSuche = new TextBox();
		private readonly FocusableGroupBox poolGroupbox = new FocusableGroupBox();
		private readonly FocusableGroupBox detailGroupbox = new FocusableGroupBox();
		private readonly FenvitoListView poolStammListView = new FenvitoListView();
		private readonly FenvitoListView detailListview = new FenvitoListView();
		private string vorauswahl;

		public ResPoolSuchPanel()
		{
			foreach (FenvitoListView lv in new FenvitoListView[] { poolStammListView, detailListview })
			{
				lv.View = View.Details;
				lv.FullRowSelect = true;
				lv.HideSelection = false;
				lv.MultiSelect = false;
				lv.Dock = DockStyle.Fill;
			}
			poolStammListView.Columns.Add("Nummer", 70);
			poolStammListView.Columns.Add("Bezeichnung", 150);
			poolStammListView.Columns.Add("MatchCode", 90);
			foreach (string spalte in new string[] { "Nummer", "MatchCode", "Bezeichnung", "Kosten TS", "Kosten TA", "Status", "Schicht" })
				detailListview.Columns.Add(spalte, 80);
			tbSuche.Dock = DockStyle.Top;
			// Typing only forwards to OnBenutzereingabe while automatischeSuche is true; otherwise
			// the text waits until a search is started another way.
			tbSuche.TextChanged += delegate(object s, System.EventArgs e) { if (automatischeSuche) OnBenutzereingabe(s, e); };
			poolGroupbox.Dock = DockStyle.Fill;
			detailGroupbox.Dock = DockStyle.Bottom;
			poolGroupbox.Controls.Add(poolStammListView);
			detailGroupbox.Controls.Add(detailListview);
			// WinForms docks children in reverse order of this collection, so tbSuche takes the
			// top edge and detailGroupbox the bottom before poolGroupbox fills the rest.
			Controls.Add(poolGroupbox);
			Controls.Add(detailGroupbox);
			Controls.Add(tbSuche);
			ListViews.Add(poolStammListView);
			ListViews.Add(detailListview);
		}

		/// <summary>The kind of pools listed.</summary>
		public PoolTyp PoolTyp { get; set; }

		public FenvitoListView PoolStammListView { get { return poolStammListView; } }

		public FenvitoListView DetailListview { get { return detailListview; } }

		public FocusableGroupBox PoolGroupbox { get { return poolGroupbox; } }

		public FocusableGroupBox DetailGroupbox { get { return detailGroupbox; } }

		public override FenvitoListView ActiveListView { get { return poolStammListView; } }

		/// <summary>The number selected once the search has run.</summary>
		public void VorauswahlSetzen(string nummer)
		{
			vorauswahl = nummer;
		}

		public override void SuchfeldFokussieren()
		{
			tbSuche.Focus();
		}

		public override void SucheBeginnen()
		{
			poolStammListView.Items.Clear();
			// Without a connection of its own the panel uses the current user's.
			DB_Connection db = dbConn ?? Benutzerverwaltung.User.Current.Datenbankverbindung;
			// The trimmed text is wrapped in wildcards and matched against number, name and match
			// code; an empty box gives "%%" and lists every pool of the type.
			using (IDataReaderEx rd = db.getResultReaderEx("SELECT p.PoolID, h.aNummer, h.aBezeichnung, h.aMatchCode FROM PoolRessourcen p"
				+ " JOIN RessourcenHeader h ON h.RessourcenHeaderID = p.RessourcenHeaderID"
				+ " WHERE p.eTyp = @typ AND (h.aNummer LIKE @s OR h.aBezeichnung LIKE @s OR h.aMatchCode LIKE @s) ORDER BY h.aNummer",
				new Parameter("typ", (int)PoolTyp), new Parameter("s", "%" + tbSuche.Text.Trim() + "%")))
				while (rd.Read())
				{
					ListViewItem item = new ListViewItem(new string[] { rd.GetString(1), rd.GetString(2), rd.GetString(3) });
					item.Tag = rd.GetInt32(0);
					poolStammListView.Items.Add(item);
					// item.Text is the number column; the preselection is never cleared, so it
					// applies again on every later search.
					if (vorauswahl != null && item.Text == vorauswahl)
						item.Selected = true;
				}
		}

		/// <summary>Shows the pool's current values in its row.</summary>
		public void UpdateListView(PoolBase pool)
		{
			// Tags hold PoolIDs, so pool.ID must be one; a pool outside the current result is
			// skipped.
			ListViewItem lvi = poolStammListView.FindByTag(pool.ID);
			if (lvi == null)
				return;
			lvi.SubItems[0].Text = pool.Nummer;
			lvi.SubItems[1].Text = pool.Bezeichnung;
			lvi.SubItems[2].Text = pool.MatchCode;
		}
	}
}
