/*
 * Searches payments and shows them on two tabs, one for unbooked and one for booked payments. Each
 * tab has a payment list above a list of the chosen payment's positions. Typing in the search box,
 * changing the search type and switching tabs each call SucheBeginnen. It builds a query from a
 * fixed eHerkunft filter, the selected tab's booked flag and one field condition, then fills that
 * tab's payment list. Each payment row keeps its ZahlungID in Tag, which is the argument the two
 * position-fill methods take. Database work is skipped while dbConn is null.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.SpecialControls;
using Fenvito.Globalization;

namespace Zahlungsverkehr
{
	/// <summary>
	/// Overrides ActiveListView, SuchfeldFokussieren, Listenwechsel and SucheBeginnen of SuchPanel.
	/// The four lists are exposed through read-only properties, so code outside the panel can reach
	/// their rows and selection.
	/// </summary>
	public class ZahlungSuchPanel : SuchPanel
	{
		/// <summary>
		/// These four texts serve twice: as the entries of cobSuchArt and as the case labels in
		/// SucheBeginnen, which compares the combo box's displayed Text against them. An entry
		/// whose text differs from these constants would select no case.
		/// </summary>
		private const String AlleFelder = "Alle Felder";
		private const String Nummer = "Nummer";		
		private const String Betrag = "Betrag";
		private const String Datum = "Datum";

		private System.Windows.Forms.GroupBox gbSuche;
		public WindowsControlLibrary.FenvitoComboBox cobSuchArt;
		public WindowsControlLibrary.FenvitoTextBox tbSuche;
		private WindowsControlLibrary.FenvitoLabel laSuche;
		private WindowsControlLibrary.FenvitoTabControl tabControl1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.TabPage tpZuVerbuchen;
		private System.Windows.Forms.GroupBox gbPositionen;
		private System.Windows.Forms.GroupBox gbZahlung;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chDatei;
		private System.Windows.Forms.ColumnHeader chZahlungsart;
		private System.Windows.Forms.ColumnHeader chKonto;
		private System.Windows.Forms.ColumnHeader chDatumErstellt;
		private System.Windows.Forms.ColumnHeader chBLZ;
		private System.Windows.Forms.ColumnHeader chDatumFällig;
		private System.Windows.Forms.ColumnHeader chBetrag;
		private WindowsControlLibrary.FenvitoListView lvPositionListView;
		private WindowsControlLibrary.FenvitoListView lvZahlungListView;
		private System.Windows.Forms.ColumnHeader chPosNummer;
		private System.Windows.Forms.ColumnHeader chPosBetrag;
		private System.Windows.Forms.ColumnHeader chFirma;
		private System.Windows.Forms.ColumnHeader chTyp;
		private System.Windows.Forms.ColumnHeader chPosKontoNr;
		private System.Windows.Forms.ColumnHeader chPosBLZ;
		private System.Windows.Forms.TabPage tpVerbuchteZahlungen;
		private System.Windows.Forms.GroupBox groupBox2;
		private WindowsControlLibrary.FenvitoListView lvVerbZahlungListView;
		private System.Windows.Forms.ColumnHeader chVNummer;
		private System.Windows.Forms.ColumnHeader chVZahlungsart;
		private System.Windows.Forms.ColumnHeader chVBetrag;
		private System.Windows.Forms.ColumnHeader chVErstellt;
		private System.Windows.Forms.ColumnHeader chVTyp;
		private System.Windows.Forms.ColumnHeader chVKonto;
		private System.Windows.Forms.ColumnHeader chVBLZ;
		private System.Windows.Forms.ColumnHeader chVFällig;
		private System.Windows.Forms.ColumnHeader chVDatei;
		private WindowsControlLibrary.FenvitoSplitter fenvitoSplitter2;
		private System.Windows.Forms.GroupBox groupBox3;
		private WindowsControlLibrary.FenvitoListView lvVerbPositionenListView;
		private System.Windows.Forms.ColumnHeader chVPosNr;
		private System.Windows.Forms.ColumnHeader chVPosBetrag;
		private System.Windows.Forms.ColumnHeader chVGeschäftspartner;
		private System.Windows.Forms.ColumnHeader chVPosKonto;
		private System.Windows.Forms.ColumnHeader chVPosBLZ;
		private System.Windows.Forms.ColumnHeader chVPosVZ;

		private enum SuchTyp
		{
			Kunden,
			Lieferanten,									
			Datum,
			Belegnr,
			AlleFelder
		}
		/// <summary>
		/// Within this class only FillZahlungListView writes its Text. It therefore keeps the count
		/// of the last unbooked search even while the booked tab is shown.
		/// </summary>
		public SuchergebnisLabel tbSearchResult;
		private WindowsControlLibrary.FenvitoSplitter splZahlungenUndZahlungspositionen;
		private System.Windows.Forms.ColumnHeader chVZweck;

		public ZahlungSuchPanel()
		{
			InitializeComponent();

			// The items are added after InitializeComponent, so the SelectedIndexChanged handler
			// is already wired when index 0 is set below. The entry order is the drop-down order,
			// with AlleFelder first as the default.
			cobSuchArt.Items.Add(AlleFelder);						
			cobSuchArt.Items.Add(Nummer);
			cobSuchArt.Items.Add(Betrag);
			cobSuchArt.Items.Add(Datum);
			// Setting SelectedIndex raises SelectedIndexChanged, which starts a search. It returns
			// at once while dbConn is still null.
			cobSuchArt.SelectedIndex = 0;

			// Several payments can be selected here at once, so code that reads this list's
			// selection has to handle more than one Tag.
			lvZahlungListView.MultiSelect = true;

			// These type arrays must match the column order added in InitializeComponent. Index 1
			// is Decimal for the position amount. Changing columns without updating the array
			// breaks sorting.
			lvPositionListView.SetColumnTypes(new FenvitoColumnTypes[] {
																	  FenvitoColumnTypes.String,
																	  FenvitoColumnTypes.Decimal,
																	  FenvitoColumnTypes.String,
																	  FenvitoColumnTypes.String,
																	  FenvitoColumnTypes.String,
																	  FenvitoColumnTypes.String});

			// Index 2 is the total amount (Decimal), and indexes 3 and 7 are the created and due
			// dates (Date), following chNummer, chZahlungsart, chBetrag, chDatumErstellt, chTyp,
			// chKonto, chBLZ, chDatumFällig, chDatei.
			lvZahlungListView.SetColumnTypes(new FenvitoColumnTypes[] {
																	 FenvitoColumnTypes.String,
																	 FenvitoColumnTypes.String,
																	 FenvitoColumnTypes.Decimal,
																	 FenvitoColumnTypes.Date,
																	 FenvitoColumnTypes.String,
																	 FenvitoColumnTypes.String,
																	 FenvitoColumnTypes.String,
																	 FenvitoColumnTypes.Date,
																	 FenvitoColumnTypes.String
																});

			// Same types as lvPositionListView, because the booked positions list has the same six
			// columns in the same order: number, amount, partner, account, BLZ, purpose.
			lvVerbPositionenListView.SetColumnTypes(new FenvitoColumnTypes[] {
																	  FenvitoColumnTypes.String,
																	  FenvitoColumnTypes.Decimal,
																	  FenvitoColumnTypes.String,
																	  FenvitoColumnTypes.String,
																	  FenvitoColumnTypes.String,
																	  FenvitoColumnTypes.String});

			// Mirrors lvZahlungListView: Decimal at index 2 for chVBetrag, and Date at indexes 3
			// and 7 for chVErstellt and chVFällig.
			lvVerbZahlungListView.SetColumnTypes(new FenvitoColumnTypes[] {
																	 FenvitoColumnTypes.String,
																	 FenvitoColumnTypes.String,
																	 FenvitoColumnTypes.Decimal,
																	 FenvitoColumnTypes.Date,
																	 FenvitoColumnTypes.String,
																	 FenvitoColumnTypes.String,
																	 FenvitoColumnTypes.String,
																	 FenvitoColumnTypes.Date,
																	 FenvitoColumnTypes.String
															 });

		}

		/// <summary>
		/// The four properties return the same control instances the fill methods write into, not
		/// copies, so a caller sees and changes the live rows.
		/// </summary>
		public FenvitoListView ZahlungListView
		{
			get
			{
				return this.lvZahlungListView;
			}
		}

		public FenvitoListView PositionListView
		{
			get
			{
				return this.lvPositionListView;
			}
		}

		public FenvitoListView VerbZahlungListView
		{
			get
			{
				return this.lvVerbZahlungListView;
			}
		}

		public FenvitoListView VerbPositionListView
		{
			get
			{
				return this.lvVerbPositionenListView;
			}
		}


		/// <summary>
		/// Only the list that currently has keyboard focus counts as active. When focus is
		/// elsewhere, for example in the search box, this returns null.
		/// </summary>
		public override FenvitoListView ActiveListView
		{
			get
			{
				// Only one control can hold keyboard focus at a time, so at most one of these four
				// checks is true and their order does not change the result.
				if (this.lvZahlungListView.Focused)
				{
					return this.lvZahlungListView;
				}
				if (this.lvPositionListView.Focused)
				{
					return this.lvPositionListView;
				}
				if (this.lvVerbPositionenListView.Focused)
				{
					return this.lvVerbPositionenListView;
				}
				if (this.lvVerbZahlungListView.Focused)
				{
					return this.lvVerbZahlungListView;
				}
				return null;
			}
		}

		public override void SuchfeldFokussieren()
		{
			tbSuche.Focus();
			// Focusing the search field also reruns the search with the current text and search
			// type.
			SucheBeginnen();			
		}

		/// <summary>
		/// Always targets the unbooked payment list, even when the booked tab is shown.
		/// </summary>
		public override void Listenwechsel()
		{
			// Focus and a first-row selection only happen when the list has rows. With an empty
			// list, focus stays where it was.
			if (ZahlungListView.Items.Count>0)
			{
				ZahlungListView.Focus();
				// Setting Selected adds the first row to the selection. With MultiSelect on, rows
				// selected earlier stay selected.
				ZahlungListView.Items[0].Selected = true;
			}
		}


		public override void SucheBeginnen()
		{
			// The combo box Text is passed as the search location, so the switch in the private
			// overload matches it against the four constants.
			SucheBeginnen(this.tbSuche.Text, cobSuchArt.Text);
		}


		/// <summary>
		/// Example: on the unbooked tab with search type Nummer and text 42, the query is "select
		/// z.* from zahlung z where z.eHerkunft=5 and z.bVerbucht=0 and". It is followed by
		/// whatever SucheToolkit.GetSuchString returns for z.LfdNummer and 42.
		/// </summary>
		private void SucheBeginnen(String search, String searchLocation)
		{
			// Without a connection the search does nothing. That covers the searches fired from
			// the constructor and from designer events before dbConn is assigned.
			if (dbConn == null)
			{
				return;
			}
			try
			{
				// The base clause always limits results to eHerkunft 5 and ends in "and", so each
				// search case below has to append exactly one condition to complete the WHERE
				// clause.
				string query = @" select z.* 
 from zahlung z 
where z.eHerkunft=" + 5 + @" and ";

				// The selected tab decides both the booked flag here and the target list further
				// down. The two checks must stay in step, or booked rows end up in the unbooked
				// list or the reverse.
				if (tabControl1.SelectedTab == tpVerbuchteZahlungen)
				{
					query += " z.bVerbucht=1 and ";
				}
				else
				{
					query += " z.bVerbucht=0 and ";
				}

				// An empty search box is turned into "*" before it goes to
				// SucheToolkit.GetSuchString, so clearing the box still runs a query over the
				// whole tab.
				if (search=="")
				{
					search = "*";
				}

				switch (searchLocation)
				{

					// The AlleFelder case passes five columns in one call, so the same search text
					// is applied to number, both dates, total amount and file name.
					case AlleFelder:
						query += (SucheToolkit.GetSuchString(new String[] {"z.LfdNummer", 
																			  "z.dateErstellt", 
																			  "z.dateFaellig", 
																			  "z.fpGesamtbetrag",
																			  "z.aDateiname"},
																  search));
						break;

					case Betrag:
						// If the text is not a decimal in the current culture, the parse exception
						// is swallowed and the raw text goes to the amount condition unchanged.
						// Only parsable input is converted to the database decimal format.
						try {search = DB_Connection.DecimalToDBDecimal(Decimal.Parse(search));}
						catch (Exception) {}
						// Example: in a comma-decimal culture, "12,50" parses and arrives here in
						// the form DecimalToDBDecimal returns, while "abc" arrives unchanged. An
						// empty box, already turned into "*", also fails to parse and stays "*".
						query += (SucheToolkit.GetSuchString(new String[] {"z.fpGesamtbetrag" }, search));
						break;

					// Unlike Betrag, the date text is passed on as typed, with no parsing or
					// conversion to a database format.
					case Datum:
						query += (SucheToolkit.GetSuchString(new String[] {"z.dateErstellt", "z.dateFaellig" }, search));
						break;
					case Nummer:
						query += (SucheToolkit.GetSuchString(new String[] {"z.LfdNummer" }, search));
						break;
				}
				
				if (tabControl1.SelectedTab == tpVerbuchteZahlungen)
				{
					FillVerbListView(VerbZahlungListView, query);
				}
				else
				{
					FillZahlungListView(this.lvZahlungListView, query);
				}
			}
			catch (ApplicationException ex)
			{
				// Only ApplicationException is shown to the user as a warning. Any other exception
				// leaves this method.
				MessageBox.Show(ex.Message, Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);				
			}
		}

		/// <summary>
		/// Adds the positions of one payment to lvPositionListView. Unlike
		/// FillVerbPositionListView, it does not clear the list first, so two calls with different
		/// ids leave both payments' positions in the view.
		/// </summary>
		public void FillZahlungPositionListView(Int32 zahlungID)
		{
			if (dbConn == null)
			{
				return;
			}
			try
			{
				// All rows are read before the list is touched, so the view is filled inside a
				// single BeginUpdate/EndUpdate pair.
				IList items = new ArrayList(1000);
				
				// zahlungID is an Int32, so the text appended to the SQL is only its digits, with
				// a leading minus sign if negative.
				using (IDataReaderEx resultReader = dbConn.getResultReaderEx("SELECT * FROM zahlungsposition WHERE ZahlungID=" + zahlungID))
				{
					while (resultReader.Read())
					{
						ListViewItem lvItem = new ListViewItem(new string[this.lvPositionListView.Columns.Count]);

						// "n2" gives two decimals with the current culture's group separator. In
						// an English culture, 1234.5 shows as "1,234.50".
						lvItem.SubItems[chPosBetrag.Index].Text = resultReader.GetDecimal("fpBetrag").ToString("n2");
						lvItem.SubItems[chPosBLZ.Index].Text = resultReader.GetString("BLZ");
						lvItem.SubItems[chPosNummer.Index].Text = resultReader.GetInt32("zahlungspositionID").ToString();
						// The four purpose lines are joined without a separator through a
						// translated "{0}{1}{2}{3}" format.
						lvItem.SubItems[chVZweck.Index].Text = Sprachtools.Translate("{0}{1}{2}{3}",resultReader.GetString("aVerwZweck1"),resultReader.GetString("aVerwZweck2"),resultReader.GetString("aVerwZweck3"),resultReader.GetString("aVerwZweck4"));
						// Both name parts are joined with nothing between them, the same way the
						// purpose lines are joined above.
						lvItem.SubItems[chFirma.Index].Text = Sprachtools.Translate("{0}{1}",resultReader.GetString("aFirmenname"),resultReader.GetString("aFirmenname2"));
						lvItem.SubItems[chPosKontoNr.Index].Text = resultReader.GetString("Kontonummer");
						// Tag holds the payment position ID. Row identity comes from Tag, not from
						// the displayed text.
						lvItem.Tag = resultReader.GetInt32("zahlungspositionID");

						items.Add(lvItem);
					}
				}

				this.lvPositionListView.BeginUpdate();
				foreach(ListViewItem item in items)
				{
					this.lvPositionListView.Items.Add(item);
				}
				this.lvPositionListView.EndUpdate();

			}
			catch (ApplicationException ex)
			{
				// An ApplicationException goes to FenvitoEvents.Notification here, not to a
				// message box as in SucheBeginnen. Any other exception leaves the method.
				FenvitoEvents.Notification(ex);				
			}
		}

		/// <summary>
		/// Has no dbConn check and no catch of its own. It is called only from SucheBeginnen, which
		/// returns early on a null connection and turns an ApplicationException into a warning box.
		/// </summary>
		private void FillZahlungListView(ListView lv, string query)
		{
			// 1000 is only the starting capacity. The ArrayList grows as needed, so the number of
			// rows is not capped.
			IList items = new ArrayList(1000);

			using (IDataReaderEx resultReader = dbConn.getResultReaderEx(query))
			{
				while (resultReader.Read())
				{
					// The payment type is resolved per row from eZahlungsart. Its Bezeichnung
					// fills the Zahlungsart column.
					ZahlungsArt zahlungsart = ZahlungsArt.GetByID(resultReader.GetInt32("eZahlungsart"));

					// Each item gets one empty subitem per column up front, so the subitems can be
					// filled by column Index in any order.
					ListViewItem lvItem = new ListViewItem(new string[lv.Columns.Count]);

					lvItem.SubItems[chBetrag.Index].Text = resultReader.GetDecimal("fpGesamtBetrag").ToString("n2");
					lvItem.SubItems[chBLZ.Index].Text = resultReader.GetString("BLZ");
					lvItem.SubItems[chNummer.Index].Text = resultReader.GetInt32("LfdNummer").ToString();
					lvItem.SubItems[chDatei.Index].Text = resultReader.GetString("aDateiname");
					lvItem.SubItems[chKonto.Index].Text = resultReader.GetString("Kontonummer");
					// Dates are shown in the current culture's short date pattern, without the
					// time of day.
					lvItem.SubItems[chDatumFällig.Index].Text = resultReader.GetDateTime("dateFaellig").ToShortDateString();
					lvItem.SubItems[chDatumErstellt.Index].Text = resultReader.GetDateTime("dateErstellt").ToShortDateString();
					// The Typ column shows the Herkunft enum name for the stored value, not a
					// localised text.
					lvItem.SubItems[chTyp.Index].Text = ((Herkunft)resultReader.GetInt32("eHerkunft")).ToString();
					lvItem.SubItems[chZahlungsart.Index].Text = zahlungsart.Bezeichnung;
                    // Tag holds ZahlungID, the value FillZahlungPositionListView and
                    // FillVerbPositionListView expect as their argument.
                    lvItem.Tag = resultReader.GetInt32("ZahlungID");

					items.Add(lvItem);
				}
			}
			lv.BeginUpdate();
			// The previous result is cleared inside the update block, so the list never shows old
			// and new rows together.
			lv.Items.Clear();
			foreach(ListViewItem item in items)
			{
				lv.Items.Add(item);
			}
			lv.EndUpdate();

            // The record count reflects the rows now in the list, after Clear and refill. Only the
            // unbooked tab's fill updates this label.
            this.tbSearchResult.Text =
                Sprachtools.Translate("Datensätze: {0}", lv.Items.Count.ToString());
		}


		/// <summary>
		/// Fills the positions list on the booked tab for one payment, replacing whatever rows it
		/// held before.
		/// </summary>
		public void FillVerbPositionListView(Int32 zahlungID)
		{
			if (dbConn == null)
			{
				return;
			}
			try
			{
				IList items = new ArrayList(1000);
				
				using (IDataReaderEx resultReader = dbConn.getResultReaderEx("SELECT * FROM zahlungsposition WHERE ZahlungID=" + zahlungID))
				{
					while (resultReader.Read())
					{
						// The subitem array is sized from lvPositionListView. That list has six
						// columns, the same count as lvVerbPositionenListView, so every column
						// Index used below exists in the item.
						ListViewItem lvItem = new ListViewItem(new string[this.lvPositionListView.Columns.Count]);

						lvItem.SubItems[chVPosBetrag.Index].Text = resultReader.GetDecimal("fpBetrag").ToString("n2");
						lvItem.SubItems[chVPosBLZ.Index].Text = resultReader.GetString("BLZ");
						lvItem.SubItems[chVPosNr.Index].Text = resultReader.GetInt32("zahlungspositionID").ToString();
						lvItem.SubItems[chVPosVZ.Index].Text = Sprachtools.Translate("{0}{1}{2}{3}",resultReader.GetString("aVerwZweck1"),resultReader.GetString("aVerwZweck2"),resultReader.GetString("aVerwZweck3"),resultReader.GetString("aVerwZweck4"));
						lvItem.SubItems[chVGeschäftspartner.Index].Text = Sprachtools.Translate("{0}{1}",resultReader.GetString("aFirmenname"),resultReader.GetString("aFirmenname2"));
						lvItem.SubItems[chVPosKonto.Index].Text = resultReader.GetString("Kontonummer");
						lvItem.Tag = resultReader.GetInt32("zahlungspositionID");

						items.Add(lvItem);
					}
				}

				this.lvVerbPositionenListView.BeginUpdate();
				// Clearing first means selecting another booked payment replaces the positions
				// instead of adding to them.
				this.lvVerbPositionenListView.Items.Clear();
				foreach(ListViewItem item in items)
				{
					this.lvVerbPositionenListView.Items.Add(item);
				}
				this.lvVerbPositionenListView.EndUpdate();

			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);				
			}
		}

		/// <summary>
		/// Same structure as FillZahlungListView, relying on SucheBeginnen in the same way for the
		/// null check and the ApplicationException handling.
		/// </summary>
		private void FillVerbListView(ListView lv, string query)
		{
			IList items = new ArrayList(1000);

			using (IDataReaderEx resultReader = dbConn.getResultReaderEx(query))
			{
				while (resultReader.Read())
				{
					// Same row mapping as FillZahlungListView, but onto the columns of the booked
					// list.
					ZahlungsArt zahlungsart = ZahlungsArt.GetByID(resultReader.GetInt32("eZahlungsart"));

					ListViewItem lvItem = new ListViewItem(new string[lv.Columns.Count]);

					lvItem.SubItems[chVBetrag.Index].Text = resultReader.GetDecimal("fpGesamtBetrag").ToString("n2");
					lvItem.SubItems[chVBLZ.Index].Text = resultReader.GetString("BLZ");
					lvItem.SubItems[chVNummer.Index].Text = resultReader.GetInt32("LfdNummer").ToString();
					lvItem.SubItems[chVDatei.Index].Text = resultReader.GetString("aDateiname");
					lvItem.SubItems[chVKonto.Index].Text = resultReader.GetString("Kontonummer");
					lvItem.SubItems[chVFällig.Index].Text = resultReader.GetDateTime("dateFaellig").ToShortDateString();
					lvItem.SubItems[chVErstellt.Index].Text = resultReader.GetDateTime("dateErstellt").ToShortDateString();
					lvItem.SubItems[chVTyp.Index].Text = ((Herkunft)resultReader.GetInt32("eHerkunft")).ToString();
					lvItem.SubItems[chVZahlungsart.Index].Text = zahlungsart.Bezeichnung;
					lvItem.Tag = resultReader.GetInt32("ZahlungID");

					items.Add(lvItem);
				}
			}
			lv.BeginUpdate();
			lv.Items.Clear();
			foreach(ListViewItem item in items)
			{
				lv.Items.Add(item);
			}
			lv.EndUpdate();
		}

		/// <summary>
		/// Every keystroke reruns the database query.
		/// </summary>
		private void tbSuche_TextChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		/// <summary>
		/// Changing the search type reruns the query with the same text.
		/// </summary>
		private void cobSuchArt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		
		private void DisplayResultStatus(int count)
		{
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary>
		/// Builds the layout: the search group is docked at the top and the tab control fills the
		/// rest. On each tab, a payment list is docked at the top with a splitter below it, and a
		/// positions list fills the remaining space. It also wires the three handlers that call
		/// SucheBeginnen, for the search text, the search type and the tab selection.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			ResourceManager resources = new System.Resources.ResourceManager(typeof(ZahlungSuchPanel));
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			this.cobSuchArt = new WindowsControlLibrary.FenvitoComboBox();
			this.tbSuche = new WindowsControlLibrary.FenvitoTextBox();
			this.laSuche = new WindowsControlLibrary.FenvitoLabel();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tabControl1 = new WindowsControlLibrary.FenvitoTabControl();
			this.tpZuVerbuchen = new System.Windows.Forms.TabPage();
			this.gbPositionen = new System.Windows.Forms.GroupBox();
			this.lvPositionListView = new WindowsControlLibrary.FenvitoListView();
			this.chPosNummer = new System.Windows.Forms.ColumnHeader();
			this.chPosBetrag = new System.Windows.Forms.ColumnHeader();
			this.chFirma = new System.Windows.Forms.ColumnHeader();
			this.chPosKontoNr = new System.Windows.Forms.ColumnHeader();
			this.chPosBLZ = new System.Windows.Forms.ColumnHeader();
			this.chVZweck = new System.Windows.Forms.ColumnHeader();
			this.splZahlungenUndZahlungspositionen = new WindowsControlLibrary.FenvitoSplitter();
			this.gbZahlung = new System.Windows.Forms.GroupBox();
			this.lvZahlungListView = new WindowsControlLibrary.FenvitoListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chZahlungsart = new System.Windows.Forms.ColumnHeader();
			this.chBetrag = new System.Windows.Forms.ColumnHeader();
			this.chDatumErstellt = new System.Windows.Forms.ColumnHeader();
			this.chTyp = new System.Windows.Forms.ColumnHeader();
			this.chKonto = new System.Windows.Forms.ColumnHeader();
			this.chBLZ = new System.Windows.Forms.ColumnHeader();
			this.chDatumFällig = new System.Windows.Forms.ColumnHeader();
			this.chDatei = new System.Windows.Forms.ColumnHeader();
			this.tpVerbuchteZahlungen = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.lvVerbPositionenListView = new WindowsControlLibrary.FenvitoListView();
			this.chVPosNr = new System.Windows.Forms.ColumnHeader();
			this.chVPosBetrag = new System.Windows.Forms.ColumnHeader();
			this.chVGeschäftspartner = new System.Windows.Forms.ColumnHeader();
			this.chVPosKonto = new System.Windows.Forms.ColumnHeader();
			this.chVPosBLZ = new System.Windows.Forms.ColumnHeader();
			this.chVPosVZ = new System.Windows.Forms.ColumnHeader();
			this.fenvitoSplitter2 = new WindowsControlLibrary.FenvitoSplitter();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lvVerbZahlungListView = new WindowsControlLibrary.FenvitoListView();
			this.chVNummer = new System.Windows.Forms.ColumnHeader();
			this.chVZahlungsart = new System.Windows.Forms.ColumnHeader();
			this.chVBetrag = new System.Windows.Forms.ColumnHeader();
			this.chVErstellt = new System.Windows.Forms.ColumnHeader();
			this.chVTyp = new System.Windows.Forms.ColumnHeader();
			this.chVKonto = new System.Windows.Forms.ColumnHeader();
			this.chVBLZ = new System.Windows.Forms.ColumnHeader();
			this.chVFällig = new System.Windows.Forms.ColumnHeader();
			this.chVDatei = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.gbSuche.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tpZuVerbuchen.SuspendLayout();
			this.gbPositionen.SuspendLayout();
			this.gbZahlung.SuspendLayout();
			this.tpVerbuchteZahlungen.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add(this.tbSearchResult);
			this.gbSuche.Controls.Add(this.cobSuchArt);
			this.gbSuche.Controls.Add(this.tbSuche);
			this.gbSuche.Controls.Add(this.laSuche);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(440, 88);
			this.gbSuche.TabIndex = 0;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			// 
			// tbSearchResult
			// 
			this.tbSearchResult.BackColor = System.Drawing.Color.Beige;
			this.tbSearchResult.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSearchResult.Location = new System.Drawing.Point(8, 64);
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new System.Drawing.Size(416, 14);
			this.tbSearchResult.TabIndex = 22;
			this.tbSearchResult.TabStop = false;
			this.tbSearchResult.Text = "";
			// 
			// cobSuchArt
			// 
			this.cobSuchArt.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchArt.Location = new System.Drawing.Point(328, 33);
			this.cobSuchArt.Name = "cobSuchArt";
			this.cobSuchArt.Protected = false;
			this.cobSuchArt.Size = new System.Drawing.Size(96, 23);
			this.cobSuchArt.TabIndex = 1;
			this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged);
			// 
			// tbSuche
			// 
			this.tbSuche.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuche.Location = new System.Drawing.Point(88, 30);
			this.tbSuche.Name = "tbSuche";
			this.tbSuche.Protected = false;
			this.tbSuche.Size = new System.Drawing.Size(224, 21);
			this.tbSuche.TabForwardHandling = true;
			this.tbSuche.TabIndex = 0;
			this.tbSuche.Text = "";
			this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
			// 
			// laSuche
			// 
			this.laSuche.Location = new System.Drawing.Point(8, 24);
			this.laSuche.Name = "laSuche";
			this.laSuche.Size = new System.Drawing.Size(100, 21);
			this.laSuche.TabIndex = 0;
			this.laSuche.Text = "Suchbegriffe";
			this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tpZuVerbuchen);
			this.tabControl1.Controls.Add(this.tpVerbuchteZahlungen);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(3, 17);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(434, 508);
			this.tabControl1.TabIndex = 7;
			this.tabControl1.TabStop = false;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tpZuVerbuchen
			// 
			this.tpZuVerbuchen.Controls.Add(this.gbPositionen);
			this.tpZuVerbuchen.Controls.Add(this.splZahlungenUndZahlungspositionen);
			this.tpZuVerbuchen.Controls.Add(this.gbZahlung);
			this.tpZuVerbuchen.Location = new System.Drawing.Point(4, 24);
			this.tpZuVerbuchen.Name = "tpZuVerbuchen";
			this.tpZuVerbuchen.Size = new System.Drawing.Size(426, 480);
			this.tpZuVerbuchen.TabIndex = 3;
			this.tpZuVerbuchen.Text = "Zahlungen zu buchen";
			// 
			// gbPositionen
			// 
			this.gbPositionen.Controls.Add(this.lvPositionListView);
			this.gbPositionen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbPositionen.Location = new System.Drawing.Point(0, 196);
			this.gbPositionen.Name = "gbPositionen";
			this.gbPositionen.Size = new System.Drawing.Size(426, 284);
			this.gbPositionen.TabIndex = 27;
			this.gbPositionen.TabStop = false;
			this.gbPositionen.Text = "Zahlungspositionen";
			// 
			// lvPositionListView
			// 
			this.lvPositionListView.AllowColumnReorder = true;
			this.lvPositionListView.AllowSorting = true;
			this.lvPositionListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvPositionListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								  this.chPosNummer,
																								  this.chPosBetrag,
																								  this.chFirma,
																								  this.chPosKontoNr,
																								  this.chPosBLZ,
																								  this.chVZweck});
			this.lvPositionListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvPositionListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPositionListView.FullRowSelect = true;
			this.lvPositionListView.GridLines = true;
			this.lvPositionListView.HideSelection = false;
			this.lvPositionListView.Location = new System.Drawing.Point(3, 17);
			this.lvPositionListView.Name = "lvPositionListView";
			this.lvPositionListView.Protected = false;
			this.lvPositionListView.Scrolled = false;
			this.lvPositionListView.Size = new System.Drawing.Size(420, 264);
			this.lvPositionListView.TabIndex = 15;
			this.lvPositionListView.View = System.Windows.Forms.View.Details;
			// 
			// chPosNummer
			// 
			this.chPosNummer.Text = "Nr.";
			this.chPosNummer.Width = 30;
			// 
			// chPosBetrag
			// 
			this.chPosBetrag.Text = "Betrag       ";
			this.chPosBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chPosBetrag.Width = 97;
			// 
			// chFirma
			// 
			this.chFirma.Text = "Geschäftspartner";
			this.chFirma.Width = 133;
			// 
			// chPosKontoNr
			// 
			this.chPosKontoNr.Text = "Kontonummer";
			this.chPosKontoNr.Width = 94;
			// 
			// chPosBLZ
			// 
			this.chPosBLZ.Text = "BLZ";
			this.chPosBLZ.Width = 96;
			// 
			// chVZweck
			// 
			this.chVZweck.Text = "Verwendungszweck";
			this.chVZweck.Width = 115;
			// 
			// splZahlungenUndZahlungspositionen
			// 
			this.splZahlungenUndZahlungspositionen.Dock = System.Windows.Forms.DockStyle.Top;
			this.splZahlungenUndZahlungspositionen.Location = new System.Drawing.Point(0, 180);
			this.splZahlungenUndZahlungspositionen.Name = "splZahlungenUndZahlungspositionen";
			this.splZahlungenUndZahlungspositionen.Size = new System.Drawing.Size(426, 16);
			this.splZahlungenUndZahlungspositionen.TabIndex = 26;
			this.splZahlungenUndZahlungspositionen.TabStop = false;
			// 
			// gbZahlung
			// 
			this.gbZahlung.Controls.Add(this.lvZahlungListView);
			this.gbZahlung.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbZahlung.Location = new System.Drawing.Point(0, 0);
			this.gbZahlung.Name = "gbZahlung";
			this.gbZahlung.Size = new System.Drawing.Size(426, 180);
			this.gbZahlung.TabIndex = 25;
			this.gbZahlung.TabStop = false;
			this.gbZahlung.Text = "Zahlungen";
			// 
			// lvZahlungListView
			// 
			this.lvZahlungListView.AllowColumnReorder = true;
			this.lvZahlungListView.AllowSorting = true;
			this.lvZahlungListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvZahlungListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								 this.chNummer,
																								 this.chZahlungsart,
																								 this.chBetrag,
																								 this.chDatumErstellt,
																								 this.chTyp,
																								 this.chKonto,
																								 this.chBLZ,
																								 this.chDatumFällig,
																								 this.chDatei});
			this.lvZahlungListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvZahlungListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvZahlungListView.FullRowSelect = true;
			this.lvZahlungListView.GridLines = true;
			this.lvZahlungListView.HideSelection = false;
			this.lvZahlungListView.Location = new System.Drawing.Point(3, 17);
			this.lvZahlungListView.Name = "lvZahlungListView";
			this.lvZahlungListView.Protected = false;
			this.lvZahlungListView.Scrolled = false;
			this.lvZahlungListView.Size = new System.Drawing.Size(420, 160);
			this.lvZahlungListView.TabIndex = 0;
			this.lvZahlungListView.View = System.Windows.Forms.View.Details;
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nr.";
			this.chNummer.Width = 30;
			// 
			// chZahlungsart
			// 
			this.chZahlungsart.Text = "Zahlungsart";
			this.chZahlungsart.Width = 89;
			// 
			// chBetrag
			// 
			this.chBetrag.Text = "Zahlungsbetrag";
			this.chBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chBetrag.Width = 100;
			// 
			// chDatumErstellt
			// 
			this.chDatumErstellt.Text = "Erstellt am";
			this.chDatumErstellt.Width = 73;
			// 
			// chTyp
			// 
			this.chTyp.Text = "Typ";
			// 
			// chKonto
			// 
			this.chKonto.Text = "Kontonummer";
			// 
			// chBLZ
			// 
			this.chBLZ.Text = "BLZ";
			this.chBLZ.Width = 100;
			// 
			// chDatumFällig
			// 
			this.chDatumFällig.Text = "Fällig am";
			this.chDatumFällig.Width = 70;
			// 
			// chDatei
			// 
			this.chDatei.Text = "Datei";
			this.chDatei.Width = 84;
			// 
			// tpVerbuchteZahlungen
			// 
			this.tpVerbuchteZahlungen.Controls.Add(this.groupBox3);
			this.tpVerbuchteZahlungen.Controls.Add(this.fenvitoSplitter2);
			this.tpVerbuchteZahlungen.Controls.Add(this.groupBox2);
			this.tpVerbuchteZahlungen.Location = new System.Drawing.Point(4, 24);
			this.tpVerbuchteZahlungen.Name = "tpVerbuchteZahlungen";
			this.tpVerbuchteZahlungen.Size = new System.Drawing.Size(426, 480);
			this.tpVerbuchteZahlungen.TabIndex = 4;
			this.tpVerbuchteZahlungen.Text = "gebuchte Zahlungen";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.lvVerbPositionenListView);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox3.Location = new System.Drawing.Point(0, 196);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(426, 284);
			this.groupBox3.TabIndex = 28;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Zahlungspositionen";
			// 
			// lvVerbPositionenListView
			// 
			this.lvVerbPositionenListView.AllowColumnReorder = true;
			this.lvVerbPositionenListView.AllowSorting = true;
			this.lvVerbPositionenListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvVerbPositionenListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									   this.chVPosNr,
																									   this.chVPosBetrag,
																									   this.chVGeschäftspartner,
																									   this.chVPosKonto,
																									   this.chVPosBLZ,
																									   this.chVPosVZ});
			this.lvVerbPositionenListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvVerbPositionenListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvVerbPositionenListView.FullRowSelect = true;
			this.lvVerbPositionenListView.GridLines = true;
			this.lvVerbPositionenListView.HideSelection = false;
			this.lvVerbPositionenListView.Location = new System.Drawing.Point(3, 17);
			this.lvVerbPositionenListView.Name = "lvVerbPositionenListView";
			this.lvVerbPositionenListView.Protected = false;
			this.lvVerbPositionenListView.Scrolled = false;
			this.lvVerbPositionenListView.Size = new System.Drawing.Size(420, 264);
			this.lvVerbPositionenListView.TabIndex = 15;
			this.lvVerbPositionenListView.View = System.Windows.Forms.View.Details;
			// 
			// chVPosNr
			// 
			this.chVPosNr.Text = "Nr.";
			this.chVPosNr.Width = 30;
			// 
			// chVPosBetrag
			// 
			this.chVPosBetrag.Text = "Betrag       ";
			this.chVPosBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chVPosBetrag.Width = 97;
			// 
			// chVGeschäftspartner
			// 
			this.chVGeschäftspartner.Text = "Geschäftspartner";
			this.chVGeschäftspartner.Width = 133;
			// 
			// chVPosKonto
			// 
			this.chVPosKonto.Text = "Kontonummer";
			this.chVPosKonto.Width = 94;
			// 
			// chVPosBLZ
			// 
			this.chVPosBLZ.Text = "BLZ";
			this.chVPosBLZ.Width = 96;
			// 
			// chVPosVZ
			// 
			this.chVPosVZ.Text = "Verwendungszweck";
			this.chVPosVZ.Width = 115;
			// 
			// fenvitoSplitter2
			// 
			this.fenvitoSplitter2.Dock = System.Windows.Forms.DockStyle.Top;
			this.fenvitoSplitter2.Location = new System.Drawing.Point(0, 180);
			this.fenvitoSplitter2.Name = "fenvitoSplitter2";
			this.fenvitoSplitter2.Size = new System.Drawing.Size(426, 16);
			this.fenvitoSplitter2.TabIndex = 27;
			this.fenvitoSplitter2.TabStop = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.lvVerbZahlungListView);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(426, 180);
			this.groupBox2.TabIndex = 26;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Zahlungen";
			// 
			// lvVerbZahlungListView
			// 
			this.lvVerbZahlungListView.AllowColumnReorder = true;
			this.lvVerbZahlungListView.AllowSorting = true;
			this.lvVerbZahlungListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvVerbZahlungListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									 this.chVNummer,
																									 this.chVZahlungsart,
																									 this.chVBetrag,
																									 this.chVErstellt,
																									 this.chVTyp,
																									 this.chVKonto,
																									 this.chVBLZ,
																									 this.chVFällig,
																									 this.chVDatei});
			this.lvVerbZahlungListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvVerbZahlungListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvVerbZahlungListView.FullRowSelect = true;
			this.lvVerbZahlungListView.GridLines = true;
			this.lvVerbZahlungListView.HideSelection = false;
			this.lvVerbZahlungListView.Location = new System.Drawing.Point(3, 17);
			this.lvVerbZahlungListView.Name = "lvVerbZahlungListView";
			this.lvVerbZahlungListView.Protected = false;
			this.lvVerbZahlungListView.Scrolled = false;
			this.lvVerbZahlungListView.Size = new System.Drawing.Size(420, 160);
			this.lvVerbZahlungListView.TabIndex = 0;
			this.lvVerbZahlungListView.View = System.Windows.Forms.View.Details;
			// 
			// chVNummer
			// 
			this.chVNummer.Text = "Nr.";
			this.chVNummer.Width = 30;
			// 
			// chVZahlungsart
			// 
			this.chVZahlungsart.Text = "Zahlungsart";
			this.chVZahlungsart.Width = 89;
			// 
			// chVBetrag
			// 
			this.chVBetrag.Text = "Zahlungsbetrag";
			this.chVBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chVBetrag.Width = 100;
			// 
			// chVErstellt
			// 
			this.chVErstellt.Text = "Erstellt am";
			this.chVErstellt.Width = 73;
			// 
			// chVTyp
			// 
			this.chVTyp.Text = "Typ";
			// 
			// chVKonto
			// 
			this.chVKonto.Text = "Kontonummer";
			// 
			// chVBLZ
			// 
			this.chVBLZ.Text = "BLZ";
			this.chVBLZ.Width = 100;
			// 
			// chVFällig
			// 
			this.chVFällig.Text = "Fällig am";
			this.chVFällig.Width = 70;
			// 
			// chVDatei
			// 
			this.chVDatei.Text = "Datei";
			this.chVDatei.Width = 84;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tabControl1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 88);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(440, 528);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			// 
			// ZahlungSuchPanel
			// 
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.gbSuche);
			this.Extended = true;
			this.Name = "ZahlungSuchPanel";
			this.Size = new System.Drawing.Size(440, 616);
			this.gbSuche.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tpZuVerbuchen.ResumeLayout(false);
			this.gbPositionen.ResumeLayout(false);
			this.gbZahlung.ResumeLayout(false);
			this.tpVerbuchteZahlungen.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Switching tabs reruns the search so the newly shown tab gets rows matching its booked
		/// flag.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the list on the newly shown tab is refilled. The payment list on the other tab
			// keeps the rows of its last search, and neither positions list is cleared here.
			SucheBeginnen();
		}
	}
}
