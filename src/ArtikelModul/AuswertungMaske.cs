/*
 * Every filter control reports its change to updateData. updateData either only sets mussNeuLaden
 * while isLoading holds, or rebuilds the list through UpdateLvBelege. UpdateLvBelege reads rows
 * from the generator that getBelegPositionGenerator builds out of the filter properties, lets
 * lvBelege_QueryItem fill one item per row, and counts the rows and totals their value in anzahl
 * and summe for UpdateZusammenfassung. OnLoad ends the deferral and replays at most one pending
 * reload. The category filters stay hidden until buErweit toggles them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Benutzerverwaltung;
using BelegeModul;
using Fenvito.Globalization;
using GeschäftspartnerModul;
using ProjektModul;
using StücklistenModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace ArtikelModul
{
	/// <summary>
	/// The evaluation mask of an article: the document lines of the article (or of a bill of
	/// materials) filtered by document kind, period, project, partner, categories and open lines,
	/// with their count and value in the summary. The lines come from the mask's
	/// BelegPositionGenerator; a subclass chooses the generator and adds its columns in
	/// lvBelege_QueryItem. The list is loaded once the mask is shown; changes before that only
	/// mark it for reloading.
	/// </summary>
	public class AuswertungMaske : UserControl
	{
		protected GroupBox gbAnzeigeoptionen = new GroupBox();
		protected GroupBox gbPositionen = new GroupBox();
		protected GroupBox gbZusammenfassung = new GroupBox();
		protected Panel panelMain = new Panel();
		protected Panel panelZus = new Panel();
		protected Panel panelLv = new Panel();
		protected FenvitoLabel lbBezeichnung = new FenvitoLabel();
		protected FenvitoLabel lbProjekt = new FenvitoLabel();
		protected FenvitoLabel lbLieferant = new FenvitoLabel();
		protected FenvitoLabel lbLieferantenKat = new FenvitoLabel();
		protected FenvitoLabel laArtikelkategorie = new FenvitoLabel();
		protected FenvitoLabel laSumme = new FenvitoLabel();
		protected FenvitoButton buErweit = new FenvitoButton();
		protected ComboBox cobBelegArt = new ComboBox();
		protected FenvitoDatePicker dateVon = new FenvitoDatePicker();
		protected FenvitoDatePicker dateBis = new FenvitoDatePicker();
		protected ArtikelPicker ucArtikel = new ArtikelPicker();
		protected StücklistenPicker ucStückliste = new StücklistenPicker();
		protected GeschäftspartnerPicker ucGeschäftspartner = new GeschäftspartnerPicker();
		protected ProjektePicker ucProjekt = new ProjektePicker();
		protected KategorienPicker ucGruppe = new KategorienPicker();
		protected KategorienPicker ucArtGruppe = new KategorienPicker();
		protected FenvitoCheckBox cbOffeneBelege = new FenvitoCheckBox();
		protected CheckBox cbStückliste = new CheckBox();
		protected FenvitoListView lvBelege = new FenvitoListView();
		protected ColumnHeader chBeleg = new ColumnHeader();
		protected ColumnHeader chDatum = new ColumnHeader();
		protected ColumnHeader chPartner = new ColumnHeader();
		protected ColumnHeader chPos = new ColumnHeader();
		protected ColumnHeader chArtNr = new ColumnHeader();
		protected ColumnHeader chBez = new ColumnHeader();
		protected ColumnHeader chMenge = new ColumnHeader();
		protected ColumnHeader chEinzelpreis = new ColumnHeader();
		protected ColumnHeader chGesamtpreis = new ColumnHeader();
		protected ColumnHeader chStlNummer = new ColumnHeader();
		protected ColumnHeader chSTLPOS = new ColumnHeader();
		protected ColumnHeader chSTLEinzelpreis = new ColumnHeader();
		protected ColumnHeader chSTLGesamtpreis = new ColumnHeader();

		/// <summary>Purchase or sales documents are evaluated.</summary>
		protected EinkaufVerkauf bereich;
		/// <summary>An article is evaluated (else a bill of materials).</summary>
		protected bool isArtikel;
		/// <summary>The extended filters (categories) are shown.</summary>
		protected bool extended;
		/// <summary>The mask is not shown yet: the list is not loaded.</summary>
		protected bool isLoading = true;
		/// <summary>A filter changed while the list could not be loaded.</summary>
		protected bool mussNeuLaden;

		/// <summary>
		/// The variant set through Variante; anzahl and summe are reset and filled by each
		/// UpdateLvBelege and shown by UpdateZusammenfassung.
		/// </summary>
		private Artikel variante;
		private int anzahl;
		private decimal summe;

		/// <param name="einkauf">Purchase documents (else sales documents) are evaluated.</param>
		public AuswertungMaske(bool einkauf)
		{
			bereich = einkauf ? EinkaufVerkauf.Einkauf : EinkaufVerkauf.Verkauf;

			cobBelegArt.DropDownStyle = ComboBoxStyle.DropDownList;
			// The Undefiniert entry comes first and is preselected below; the other entries depend
			// on whether purchase or sales documents are evaluated.
			cobBelegArt.Items.Add(new BelegTypWrapper(BelegTyp.Undefiniert));
			if (einkauf)
			{
				cobBelegArt.Items.Add(new BelegTypWrapper(BelegTyp.Bestellung));
				cobBelegArt.Items.Add(new BelegTypWrapper(BelegTyp.Eingangsrechnung));
			}
			else
			{
				cobBelegArt.Items.Add(new BelegTypWrapper(BelegTyp.Angebot));
				cobBelegArt.Items.Add(new BelegTypWrapper(BelegTyp.Auftrag));
				cobBelegArt.Items.Add(new BelegTypWrapper(BelegTyp.Lieferung));
				cobBelegArt.Items.Add(new BelegTypWrapper(BelegTyp.Ausgangsrechnung));
			}
			// This is set before the handlers are wired further down, so it starts no load. It
			// also makes sure the cast on SelectedItem in getBelegPositionGenerator always finds
			// an item.
			cobBelegArt.SelectedIndex = 0;
			cobBelegArt.Location = new Point(112, 24);
			// Empty dates are allowed; DateVon and DateBis then return DateTime.MinValue.
			dateVon.AllowEmpty = true;
			dateVon.Location = new Point(272, 24);
			dateVon.Size = new Size(100, 21);
			dateBis.AllowEmpty = true;
			dateBis.Location = new Point(392, 24);
			dateBis.Size = new Size(100, 21);
			lbBezeichnung.Text = Sprachtools.Translate("Belegart");
			lbBezeichnung.Location = new Point(8, 24);
			ucArtikel.Location = new Point(512, 24);
			// The bill-of-materials field sits at the article field's position and starts hidden.
			ucStückliste.Location = new Point(512, 24);
			ucStückliste.Visible = false;
			lbLieferant.Text = Sprachtools.Translate(einkauf ? "Lieferant" : "Kunde");
			lbLieferant.Location = new Point(8, 88);
			ucGeschäftspartner.Location = new Point(112, 88);
			lbProjekt.Text = Sprachtools.Translate("Projekt");
			ucProjekt.Size = new Size(264, 21);
			cbOffeneBelege.Text = Sprachtools.Translate("nur offene Belege");
			cbStückliste.Text = Sprachtools.Translate("Stücklisten");
			cbStückliste.Location = new Point(304, 82);
			laArtikelkategorie.Text = Sprachtools.Translate("Artikelkategorie");
			lbLieferantenKat.Text = Sprachtools.Translate(einkauf ? "Lieferantenkategorie" : "Kundenkategorie");
			ucArtGruppe.KategorienTyp = KategorienTyp.WarenKategorien;
			// The partner category list follows the area: supplier categories for purchase,
			// customer categories for sales.
			ucGruppe.KategorienTyp = einkauf ? KategorienTyp.LieferantenKategorien : KategorienTyp.KundenKategorien;
			ucArtGruppe.User = User.Current;
			ucGruppe.User = User.Current;
			buErweit.Text = Sprachtools.Translate("Erweitern");
			buErweit.Location = new Point(856, 24);

			gbAnzeigeoptionen.Text = Sprachtools.Translate("Anzeigeoptionen");
			gbAnzeigeoptionen.Dock = DockStyle.Top;
			gbAnzeigeoptionen.Size = new Size(960, 116);
			gbAnzeigeoptionen.Controls.AddRange(new Control[] { lbBezeichnung, cobBelegArt, dateVon, dateBis, ucArtikel, ucStückliste,
				lbLieferant, ucGeschäftspartner, lbProjekt, ucProjekt, cbOffeneBelege, cbStückliste, laArtikelkategorie, ucArtGruppe,
				lbLieferantenKat, ucGruppe, buErweit });

			lvBelege.View = View.Details;
			lvBelege.FullRowSelect = true;
			lvBelege.Dock = DockStyle.Fill;
			// Columns are added in this order, and their Index values address the subitems in
			// lvBelege_QueryItem.
			SpalteAnlegen(chBeleg, "Beleg", 100);
			SpalteAnlegen(chDatum, "Datum", 80);
			SpalteAnlegen(chPartner, einkauf ? "Lieferant" : "Kunde", 160);
			SpalteAnlegen(chPos, "Pos.", 40);
			SpalteAnlegen(chArtNr, "Artikelnummer", 100);
			SpalteAnlegen(chBez, "Bezeichnung", 160);
			SpalteAnlegen(chMenge, "Menge", 60);
			SpalteAnlegen(chEinzelpreis, "Einzelpreis", 80);
			SpalteAnlegen(chGesamtpreis, "Gesamtpreis", 80);
			SpalteAnlegen(chStlNummer, "Stückliste", 80);
			SpalteAnlegen(chSTLPOS, "STL-Pos.", 60);
			SpalteAnlegen(chSTLEinzelpreis, "STL-Einzelpreis", 80);
			SpalteAnlegen(chSTLGesamtpreis, "STL-Gesamtpreis", 80);
			panelLv.Dock = DockStyle.Fill;
			panelLv.Controls.Add(lvBelege);
			gbZusammenfassung.Text = Sprachtools.Translate("Zusammenfassung");
			gbZusammenfassung.Dock = DockStyle.Fill;
			laSumme.Location = new Point(8, 24);
			laSumme.AutoSize = true;
			gbZusammenfassung.Controls.Add(laSumme);
			panelZus.Dock = DockStyle.Bottom;
			panelZus.Height = 64;
			panelZus.Controls.Add(gbZusammenfassung);
			panelMain.Dock = DockStyle.Fill;
			panelMain.Controls.Add(panelLv);
			panelMain.Controls.Add(panelZus);
			gbPositionen.Text = Sprachtools.Translate("Positionen");
			gbPositionen.Dock = DockStyle.Fill;
			gbPositionen.Controls.Add(panelMain);
			// The Fill-docked group is added before the Top-docked options. WinForms docks the
			// last-added control first, so the options take the top strip and the list group fills
			// the rest. panelMain adds panelLv before panelZus for the same reason.
			Controls.Add(gbPositionen);
			Controls.Add(gbAnzeigeoptionen);

			cobBelegArt.SelectedIndexChanged += new EventHandler(updateData);
			dateVon.ContentChanged += new EventHandler(updateData);
			dateBis.ContentChanged += new EventHandler(updateData);
			ucGeschäftspartner.AuswahlGeändert += new EventHandler(updateData);
			ucProjekt.AuswahlGeändert += new EventHandler(updateData);
			ucGruppe.AuswahlGeändert += new EventHandler(updateData);
			ucArtGruppe.AuswahlGeändert += new EventHandler(updateData);
			ucStückliste.AuswahlGeändert += new EventHandler(updateData);
			cbOffeneBelege.CheckedChanged += new EventHandler(updateData);
			cbStückliste.CheckedChanged += new EventHandler(updateData);
			buErweit.Click += new EventHandler(buErweit_Click);

			// The category filters start hidden; buErweit_Click shows them and grows the options
			// group.
			foreach (Control c in new Control[] { laArtikelkategorie, ucArtGruppe, lbLieferantenKat, ucGruppe })
				c.Visible = false;
		}

		private void SpalteAnlegen(ColumnHeader spalte, string text, int breite)
		{
			spalte.Text = Sprachtools.Translate(text);
			spalte.Width = breite;
			lvBelege.Columns.Add(spalte);
		}

		#region Filter
		/// <summary>The article variant evaluated.</summary>
		protected virtual Artikel Variante
		{
			get { return variante; }
			set
			{
				variante = value;
				// Setting the variant also puts it into the article field, which sets the field's
				// text to the article number and raises its AuswahlGeändert.
				ucArtikel.Artikel = value;
			}
		}

		/// <summary>The article evaluated: the variant, else the one in the article field.</summary>
		protected Artikel Artikel
		{
			// A set variant wins over whatever the article field holds; with neither set, null is
			// passed on to the generator.
			get { return Variante ?? ucArtikel.Artikel; }
		}

		protected Stückliste Stückliste
		{
			get { return ucStückliste.Stückliste; }
		}

		protected Projekt Projekt
		{
			get { return ucProjekt.Projekt; }
		}

		protected Geschäftspartner Geschäftspartner
		{
			get { return ucGeschäftspartner.Geschäftspartner; }
		}

		/// <summary>The chosen partner category, 0 for any.</summary>
		protected int GeschäftspartnerGruppe
		{
			get { return ucGruppe.KategorienID; }
		}

		/// <summary>The chosen article category, 0 for any.</summary>
		protected int ArtikelGruppe
		{
			get { return ucArtGruppe.KategorienID; }
		}

		/// <summary>First day of the period; MinValue when the field is empty.</summary>
		protected DateTime DateVon
		{
			// FenvitoValue null means the field is empty; otherwise .Date cuts off the time of
			// day.
			get { return dateVon.FenvitoValue == null ? DateTime.MinValue : dateVon.Value.Date; }
		}

		/// <summary>Last day of the period; MinValue when the field is empty.</summary>
		protected DateTime DateBis
		{
			get { return dateBis.FenvitoValue == null ? DateTime.MinValue : dateBis.Value.Date; }
		}
		#endregion

		#region Laden
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// isLoading is cleared before the replay, because updateData would otherwise only set
			// mussNeuLaden again. For example, three filter changes made before the mask is shown
			// lead to a single reload here.
			isLoading = false;
			if (mussNeuLaden)
				updateData(this, EventArgs.Empty);
		}

		/// <summary>The query of the lines for the current filters.</summary>
		protected virtual BelegPositionGenerator getBelegPositionGenerator()
		{
			// The filters are read at call time, so each reload uses the current field values. The
			// arguments after isArtikel are fixed here, and a subclass can override the whole
			// query.
			return new BelegPositionGenerator(bereich, Projekt, ((BelegTypWrapper)cobBelegArt.SelectedItem).BelegTyp, DateVon, DateBis,
				GeschäftspartnerGruppe, ArtikelGruppe, Artikel, null, Stückliste, Geschäftspartner, cbOffeneBelege.Checked,
				cbStückliste.Checked, false, isArtikel, false, 0, new int[0], false);
		}

		/// <summary>A filter changed: reloads the list (or marks it for reloading while the mask is not shown).</summary>
		protected virtual void updateData(object sender, EventArgs e)
		{
			if (isLoading)
			{
				// While the mask is not shown, a change only marks the list.
				mussNeuLaden = true;
				return;
			}
			mussNeuLaden = false;
			UpdateLvBelege(false);
		}

		/// <summary>Fills the list from the generator's lines and updates the summary.</summary>
		/// <param name="auswahlBehalten">The document selected before stays selected.</param>
		protected void UpdateLvBelege(bool auswahlBehalten)
		{
			// The Tag holds the line's BelegID. Equals compares the boxed values, so after the
			// reload every line of the previously selected document is selected again.
			object ausgewählt = auswahlBehalten && lvBelege.SelectedItems.Count > 0 ? lvBelege.SelectedItems[0].Tag : null;
			anzahl = 0;
			summe = 0;
			// Redrawing is suspended while the list is rebuilt; the finally block restores it even
			// if reading throws.
			lvBelege.BeginUpdate();
			try
			{
				lvBelege.Items.Clear();
				using (DataReaderEx rd = getBelegPositionGenerator().Lesen(User.Current))
				{
					while (rd.Read())
					{
						// One string slot per column, so lvBelege_QueryItem can write any column
						// by its Index, including columns a subclass adds.
						ListViewItem lvi = new ListViewItem(new string[lvBelege.Columns.Count]);
						lvBelege_QueryItem(lvi, rd);
						lvBelege.Items.Add(lvi);
						if (ausgewählt != null && ausgewählt.Equals(lvi.Tag))
							lvi.Selected = true;
						anzahl++;
						// The total adds fpGesamtpreis of every row read, whatever the item shows.
						// For example, rows of 10.00 and 5.50 give 2 lines with a value of 15.50.
						summe += rd.GetDecimal("fpGesamtpreis");
					}
				}
			}
			finally
			{
				lvBelege.EndUpdate();
			}
			// This is only reached when reading succeeded; if an exception propagates, the old
			// summary text stays.
			UpdateZusammenfassung();
		}

		/// <summary>Shows one line: its document, partner, position, article, quantity and prices.</summary>
		protected virtual void lvBelege_QueryItem(ListViewItem lvi, DataRecordEx rd)
		{
			lvi.Tag = rd.GetInt32("BelegID");
			// The document kind's short code comes before the document number.
			lvi.SubItems[chBeleg.Index].Text = BelegeToolkit.BelegTypKurzzeichen((BelegTyp)rd.GetInt32("BelegTyp")) + rd.GetString("BelegNummer");
			FenvitoDate datum = rd.GetFenvitoDate("dateErstellt");
			lvi.SubItems[chDatum.Index].Text = datum == null ? "" : datum.Date.ToShortDateString();
			lvi.SubItems[chPartner.Index].Text = rd.GetString("aLieferantenBez");
			lvi.SubItems[chPos.Index].Text = rd.GetString("aBelegPositionsnummer");
			lvi.SubItems[chArtNr.Index].Text = rd.GetString("aArtikelNummer");
			lvi.SubItems[chBez.Index].Text = rd.GetString("aBez1");
			// The quantity shows up to four decimals without trailing zeros, so 2.5000 shows as
			// 2.5 in the current culture's format.
			lvi.SubItems[chMenge.Index].Text = rd.GetDecimal("fpMenge").ToString("0.####");
			lvi.SubItems[chEinzelpreis.Index].Text = rd.GetDecimal("fpEinzelpreis").ToString("N2");
			lvi.SubItems[chGesamtpreis.Index].Text = rd.GetDecimal("fpGesamtpreis").ToString("N2");
			// The bill-of-materials key is shown only while that option is checked; otherwise its
			// column stays empty.
			if (cbStückliste.Checked)
				lvi.SubItems[chStlNummer.Index].Text = rd.GetString("StuecklisteID");
		}

		/// <summary>Shows the number of lines and their total value.</summary>
		public virtual void UpdateZusammenfassung()
		{
			laSumme.Text = Sprachtools.Translate("{0} Positionen, Gesamtwert {1}", anzahl, summe.ToString("N2"));
		}

		/// <summary>Shows or hides the extended filters (the categories).</summary>
		protected virtual void buErweit_Click(object sender, EventArgs e)
		{
			extended = !extended;
			// The options group gains 60 pixels for the category row while the extended filters
			// are shown.
			gbAnzeigeoptionen.Height = extended ? 176 : 116;
			buErweit.Text = Sprachtools.Translate(extended ? "Verringern" : "Erweitern");
			foreach (Control c in new Control[] { laArtikelkategorie, ucArtGruppe, lbLieferantenKat, ucGruppe })
				c.Visible = extended;
		}
		#endregion
	}
}
