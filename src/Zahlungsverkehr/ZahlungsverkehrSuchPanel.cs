/*
 * A search panel that lists open items for the payment window. Three drop-down lists select the
 * payment type, the transfer kind and the partner scope, and any change in them runs the search
 * again. Init must come first: it sets the database connection and the order currency, and until
 * then SucheBeginnen does nothing. Each row holds partner number, partner name, document number
 * and payment amount, with the item's ID in Tag.
 */
using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WährungsModul;

namespace Zahlungsverkehr
{
	/// <summary>
	/// The search panel of the payment orders: the open, unblocked items of one payment type and
	/// order currency, of suppliers or of all partners, with their payment amount.
	/// </summary>
	public class ZahlungsverkehrSuchPanel : SuchPanel
	{
		private readonly FenvitoComboBox cobZahlungsArt = new FenvitoComboBox();
		private readonly FenvitoComboBox cobÜberweisungsArt = new FenvitoComboBox();
		private readonly FenvitoComboBox cobGeschäftspartner = new FenvitoComboBox();
		private readonly FenvitoListView lvOP = new FenvitoListView();
		/// <summary>
		/// Set only by Init; the query uses it to limit the list to items in this currency.
		/// </summary>
		private Währung auftragswährung;

		public ZahlungsverkehrSuchPanel()
		{
			cobZahlungsArt.DropDownStyle = ComboBoxStyle.DropDownList;
			cobZahlungsArt.Items.AddRange(ZahlungsArt.GetValues());
			// Foreign transfer is preselected. The change handlers are attached only at the end of
			// the constructor, so these defaults start no search.
			cobZahlungsArt.SelectedItem = ZahlungsArt.Auslandsüberweisung;
			cobÜberweisungsArt.DropDownStyle = ComboBoxStyle.DropDownList;
			cobÜberweisungsArt.Items.AddRange(new object[] { DatensatzHelper.Allgemein, DatensatzHelper.EU_Standardüberweisung, DatensatzHelper.EUE_Überweisung });
			cobÜberweisungsArt.SelectedIndex = 0;
			cobGeschäftspartner.DropDownStyle = ComboBoxStyle.DropDownList;
			cobGeschäftspartner.Items.AddRange(new object[] { "Lieferanten", "alle Geschäftspartner" });
			cobGeschäftspartner.SelectedIndex = 0;
			lvOP.View = View.Details;
			lvOP.FullRowSelect = true;
			lvOP.HideSelection = false;
			lvOP.Columns.Add("Nummer", 70);
			lvOP.Columns.Add("Geschäftspartner", 150);
			lvOP.Columns.Add("Beleg", 80);
			lvOP.Columns.Add("Zahlungsbetrag", 100, HorizontalAlignment.Right);
			// The fourth column is declared decimal, matching the amounts written with "n2".
			lvOP.SetColumnTypes(new FenvitoColumnTypes[] { FenvitoColumnTypes.String, FenvitoColumnTypes.String, FenvitoColumnTypes.String, FenvitoColumnTypes.Decimal });
			lvOP.Dock = DockStyle.Fill;
			// Docked controls are laid out from the last one added, so the top-to-bottom order is
			// payment type, transfer kind, partner scope, and the list fills the rest.
			cobGeschäftspartner.Dock = cobÜberweisungsArt.Dock = cobZahlungsArt.Dock = DockStyle.Top;
			Controls.Add(lvOP);
			Controls.Add(cobGeschäftspartner);
			Controls.Add(cobÜberweisungsArt);
			Controls.Add(cobZahlungsArt);
			EventHandler suche = new EventHandler(Auswahl_Geändert);
			cobZahlungsArt.SelectedIndexChanged += suche;
			cobÜberweisungsArt.SelectedIndexChanged += suche;
			cobGeschäftspartner.SelectedIndexChanged += suche;
		}

		/// <summary>Connects the panel to the user's database and searches.</summary>
		public void Init(User user, Währung auftragswährung)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			this.auftragswährung = auftragswährung;
			SucheBeginnen();
		}

		public FenvitoListView OPListView { get { return lvOP; } }

		public override FenvitoListView ActiveListView { get { return lvOP; } }

		/// <summary>The payment type whose items are listed.</summary>
		public ZahlungsArt ZahlungsArt { get { return (ZahlungsArt)cobZahlungsArt.SelectedItem; } }

		/// <summary>The kind of foreign transfer (DatensatzHelper.Allgemein, …).</summary>
		public string ÜberweisungsArt { get { return (string)cobÜberweisungsArt.SelectedItem; } }

		/// <summary>0 lists suppliers only, 1 all partners.</summary>
		public int AusgewählteSpalte { get { return cobGeschäftspartner.SelectedIndex; } }

		/// <summary>The currency of the order; only items in it are listed.</summary>
		public Währung Auftragswährung { get { return auftragswährung; } }

		private void Auswahl_Geändert(object sender, EventArgs e)
		{
			SucheBeginnen();
		}

		public override void SucheBeginnen()
		{
			// Before Init there is no connection, so selection changes made earlier do nothing.
			if (dbConn == null)
				return;
			// The list holds only items whose status is not 0 and that are not blocked, in the
			// chosen payment type and currency.
			string query = "SELECT op.OPID,k.Nummer,k.aFirmBez1,op.aBelegNr1,op.fpZahlungsBetrag FROM offene_posten op"
				+ " LEFT JOIN kunden k ON k.KundenID=op.KundenID"
				+ " WHERE op.eStatus<>0 AND op.bZahlungGesperrt=0 AND op.eZahlungsart=@za AND op.WaehrungID=@w";
			// Items with no matching partner get no eTyp through the LEFT JOIN, so the supplier
			// filter drops them.
			if (AusgewählteSpalte == 0)
				query += " AND k.eTyp=" + GeschäftspartnerTyp.Lieferant.ID;
			// BeginUpdate stops the list from redrawing while it is refilled.
			lvOP.BeginUpdate();
			lvOP.Items.Clear();
			using (IDataReaderEx rd = dbConn.getResultReaderEx(query + " ORDER BY op.OPID",
				new Parameter("za", ZahlungsArt.ID), new Parameter("w", DatensatzToolkit.GetNullSafeID(auftragswährung))))
			{
				while (rd.Read())
				{
					ListViewItem item = new ListViewItem(new string[] { rd.GetString("Nummer"), rd.GetString("aFirmBez1"),
						rd.GetString("aBelegNr1"), rd.GetDecimal("fpZahlungsBetrag").ToString("n2") });
					// The window reads this ID back with (int)item.Tag to load the item.
					item.Tag = rd.GetInt32("OPID");
					lvOP.Items.Add(item);
				}
			}
			lvOP.EndUpdate();
		}
	}
}
