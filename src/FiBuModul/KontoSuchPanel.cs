/*
 * Searches accounts as the user types. Every change of the search box reruns SucheBeginnen, which
 * clears three lists and refills them by a prefix match on number or name. The ledger list reads
 * sachkonto within the SKR set in FiBuParameter and can be narrowed to one function. The partner
 * list and the open-item list read kunden and offene_posten. The two constructor flags switch off
 * one group, and nothing is queried until DataBase has been set.
 */
using System.Windows.Forms;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>
	/// Searches accounts by number or name: general-ledger accounts (table sachkonto), customer or
	/// supplier accounts (table kunden) and open items (table offene_posten); the rows' Tags hold
	/// the account numbers.
	/// </summary>
	public class KontoSuchPanel : SuchPanel
	{
		private readonly FenvitoTextBox tbSuche = new FenvitoTextBox();
		private readonly FenvitoListView sachKontoListView = NeueListe("Konto", "Bezeichnung");
		private readonly FenvitoListView kundenKontoListView = NeueListe("Konto", "Firma");
		private readonly FenvitoListView opListView = NeueListe("Konto", "Beleg", "Rest");
		private KontoArt kontoArt;
		private readonly bool nurPersonKonto;
		private readonly bool nurSachKonto;

		public KontoSuchPanel(KontoArt kontoArt, string suchtext, bool nurPersonKonto, bool nurSachKonto)
		{
			this.kontoArt = kontoArt;
			this.nurPersonKonto = nurPersonKonto;
			this.nurSachKonto = nurSachKonto;
			tbSuche.Dock = DockStyle.Top;
			tbSuche.Text = suchtext;
			// The handler is attached after the preset text is assigned, so the preset text does
			// not start a search by itself.
			tbSuche.TextChanged += delegate { SucheBeginnen(); };
			opListView.Dock = DockStyle.Bottom;
			Controls.Add(sachKontoListView);
			Controls.Add(kundenKontoListView);
			Controls.Add(opListView);
			// The search box is added last so that WinForms docks it first, above the bottom list
			// and the filling lists.
			Controls.Add(tbSuche);
		}

		/// <summary>
		/// Builds a single-select details list with one column, 120 pixels wide, for each caption
		/// passed in.
		/// </summary>
		private static FenvitoListView NeueListe(params string[] spalten)
		{
			FenvitoListView lv = new FenvitoListView();
			lv.View = View.Details;
			lv.FullRowSelect = true;
			lv.MultiSelect = false;
			lv.HideSelection = false;
			lv.Dock = DockStyle.Fill;
			foreach (string s in spalten)
				lv.Columns.Add(s, 120);
			return lv;
		}

		public DB_Connection DataBase
		{
			get { return dbConn; }
			set { dbConn = value; }
		}

		/// <summary>Only general-ledger accounts of this function are listed (null: all).</summary>
		public KontoFunktion Funktion { get; set; }

		/// <summary>The kind of the personal accounts listed.</summary>
		public KontoArt KontoArt
		{
			get { return kontoArt; }
			set { kontoArt = value; }
		}

		public FenvitoListView SachKontoListView { get { return sachKontoListView; } }

		public FenvitoListView KundenKontoListView { get { return kundenKontoListView; } }

		public FenvitoListView OPListView { get { return opListView; } }

		public void VorauswahlSetzen(string suchtext)
		{
			tbSuche.Text = suchtext;
		}

		public override void SuchfeldFokussieren()
		{
			tbSuche.Focus();
		}

		public override void SucheBeginnen()
		{
			// Without a connection the lists are left as they are, not cleared.
			if (dbConn == null)
				return;
			// The trailing % turns the search into a prefix match, so "84" finds 8400 and 8410. An
			// empty box lists every row.
			Parameter such = new Parameter("s", (tbSuche.Text ?? "") + "%");
			sachKontoListView.Items.Clear();
			kundenKontoListView.Items.Clear();
			opListView.Items.Clear();
			// nurPersonKonto skips the ledger accounts, and nurSachKonto skips both partner
			// queries. With both flags set, a search only empties the lists.
			if (!nurPersonKonto)
				Füllen(sachKontoListView, "SELECT Nummer, aBezeichnung FROM sachkonto WHERE SKRNummer=" + FiBuParameter.GetFibuParameter().SKR.ID
					+ (Funktion == null ? "" : " AND eFunktion=" + Funktion.ID)
					+ " AND (Nummer LIKE @s OR aBezeichnung LIKE @s) ORDER BY Nummer", such);
			if (!nurSachKonto)
			{
				// Lieferant lists suppliers, and any other KontoArt lists customers.
				GeschäftspartnerTyp typ = kontoArt == KontoArt.Lieferant ? GeschäftspartnerTyp.Lieferant : GeschäftspartnerTyp.Kunde;
				Füllen(kundenKontoListView, "SELECT Nummer, aFirm1 FROM kunden WHERE eTyp=" + typ.ID
					+ " AND (Nummer LIKE @s OR aFirm1 LIKE @s) ORDER BY Nummer", such);
				// the open items (status 1) of customers and suppliers, by document number
				using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT k.Nummer, op.aBelegNr1, op.fpRestbetragSoll-op.fpRestbetragHaben AS Rest"
					+ " FROM offene_posten op JOIN kunden k ON k.KundenID=op.KundenID WHERE op.eStatus=1"
					+ " AND (op.aBelegNr1 LIKE @s OR k.Nummer LIKE @s) ORDER BY op.aBelegNr1", such))
					while (rd.Read())
					{
						// Rest is the debit remainder minus the credit remainder, shown with two
						// decimals: Soll 100 and Haben 30 give 70.00, grouped per culture.
						ListViewItem item = new ListViewItem(new string[] { rd[0].ToString(), rd[1] as string, rd.GetDecimal("Rest").ToString("N2") });
						item.Tag = System.Convert.ToInt32(rd[0]);
						opListView.Items.Add(item);
					}
			}
		}

		private void Füllen(FenvitoListView lv, string sql, Parameter such)
		{
			using (IDataReaderEx rd = dbConn.getResultReaderEx(sql, such))
				while (rd.Read())
				{
					ListViewItem item = new ListViewItem(new string[] { rd[0].ToString(), rd[1] as string });
					// The Tag holds the account number as an int, the same value as in the first
					// column.
					item.Tag = System.Convert.ToInt32(rd[0]);
					lv.Items.Add(item);
				}
		}
	}
}
