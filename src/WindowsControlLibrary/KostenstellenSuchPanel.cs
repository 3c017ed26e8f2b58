using System.Windows.Forms;
using FiBuModul;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Lists the cost centres or cost units (table kostenstelle, by Typ) and, below, the accounts
	/// booked on the chosen one (table kstkontozuordnung) or all accounts; the rows' Tags hold the
	/// record IDs. It has no search field: it lists them when it is shown, with the pre-selected one
	/// selected.
	/// </summary>
	public class KostenstellenSuchPanel : SuchPanel
	{
		private readonly FocusableGroupBox kostenstelleGroupBox = new FocusableGroupBox();
		private readonly FocusableGroupBox kontoGroupBox = new FocusableGroupBox();
		private readonly FenvitoListView kostenstelleListView = new FenvitoListView();
		private readonly FenvitoListView kontenListView = new FenvitoListView();
		private readonly CheckBox alleKonten = new CheckBox();
		private string vorauswahl;

		public KostenstellenSuchPanel()
		{
			sucheBeimStart = true;
			foreach (FenvitoListView lv in new FenvitoListView[] { kostenstelleListView, kontenListView })
			{
				lv.View = View.Details;
				lv.FullRowSelect = true;
				lv.HideSelection = false;
				lv.MultiSelect = false;
				lv.Dock = DockStyle.Fill;
			}
			kostenstelleListView.Columns.Add("Nummer", 70);
			kostenstelleListView.Columns.Add("Bezeichnung", 150);
			kostenstelleListView.Columns.Add("Beschreibung", 150);
			kontenListView.Columns.Add("Konto", 70);
			kontenListView.Columns.Add("Bezeichnung", 200);
			alleKonten.Text = "Alle Konten";
			alleKonten.Dock = DockStyle.Bottom;
			alleKonten.CheckedChanged += delegate
			{
				if (kostenstelleListView.SelectedItems.Count > 0)
					KontenLaden((int)kostenstelleListView.SelectedItems[0].Tag, alleKonten.Checked);
			};
			kostenstelleGroupBox.Dock = DockStyle.Fill;
			kontoGroupBox.Dock = DockStyle.Bottom;
			// room for the accounts (all of them with "Alle Konten") below the cost centres
			kontoGroupBox.Height = 250;
			kostenstelleGroupBox.Controls.Add(kostenstelleListView);
			kontoGroupBox.Controls.Add(kontenListView);
			kontoGroupBox.Controls.Add(alleKonten);
			Controls.Add(kostenstelleGroupBox);
			Controls.Add(kontoGroupBox);
		}

		/// <summary>Cost centres or cost units; null shows nothing.</summary>
		public KstKtrTyp Typ { get; set; }

		/// <summary>At most this many rows are listed.</summary>
		public int DisplayMax { get; set; }

		public CheckBox AlleKonten { get { return alleKonten; } }

		public FenvitoListView KostenstelleListView { get { return kostenstelleListView; } }

		public FenvitoListView KontenListView { get { return kontenListView; } }

		public FocusableGroupBox KostenstelleGroupBox { get { return kostenstelleGroupBox; } }

		public FocusableGroupBox KontoGroupBox { get { return kontoGroupBox; } }

		/// <summary>The list the user works in: the accounts while they have the focus, else the cost centres.</summary>
		public override FenvitoListView ActiveListView { get { return kontenListView.Focused ? kontenListView : kostenstelleListView; } }

		/// <summary>The number the list starts at (selected once the search has run).</summary>
		public void VorauswahlSetzen(string nummer)
		{
			vorauswahl = nummer;
		}

		public override void SuchfeldFokussieren()
		{
			kostenstelleListView.Focus();
		}

		public override void SucheBeginnen()
		{
			kostenstelleListView.Items.Clear();
			if (Typ == null || dbConn == null)
				return;
			using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT KostenstelleID, Nummer, aName, aBeschreibung FROM kostenstelle WHERE eTyp=@typ ORDER BY Nummer"
				+ (DisplayMax > 0 ? " LIMIT " + DisplayMax : ""), new Parameter("typ", Typ.ID)))
				while (rd.Read())
				{
					ListViewItem item = new ListViewItem(new string[] { rd["Nummer"].ToString(), rd["aName"] as string, rd["aBeschreibung"] as string });
					item.Tag = rd.GetInt32("KostenstelleID");
					kostenstelleListView.Items.Add(item);
					if (vorauswahl != null && item.Text == vorauswahl)
						item.Selected = true;
				}
		}

		/// <summary>Lists the accounts booked on the cost centre or unit; the Tags hold the account IDs.</summary>
		public void KontenListeLaden(int kostenstelleID)
		{
			KontenLaden(kostenstelleID, false);
		}

		/// <summary>
		/// Lists the accounts booked on the cost centre or unit, or (alle: "Alle Konten" checked, the list
		/// refilled when the box changes) every ledger account of the chart in use.
		/// </summary>
		private void KontenLaden(int kostenstelleID, bool alle)
		{
			kontenListView.Items.Clear();
			using (IDataReaderEx rd = alle
				? dbConn.getResultReaderEx("SELECT SachkontoID, Nummer, aBezeichnung FROM sachkonto WHERE SKRNummer=@skr ORDER BY Nummer",
					new Parameter("skr", FiBuParameter.GetFibuParameter().SKR.ID))
				: dbConn.getResultReaderEx("SELECT s.SachkontoID, s.Nummer, s.aBezeichnung FROM kstkontozuordnung z "
				+ "JOIN sachkonto s ON s.SachkontoID=z.SachkontoID WHERE z.KostenstelleID=@id ORDER BY s.Nummer", new Parameter("id", kostenstelleID)))
				while (rd.Read())
				{
					ListViewItem item = new ListViewItem(new string[] { rd["Nummer"].ToString(), rd["aBezeichnung"] as string });
					item.Tag = rd.GetInt32("SachkontoID");
					kontenListView.Items.Add(item);
				}
		}
	}
}
