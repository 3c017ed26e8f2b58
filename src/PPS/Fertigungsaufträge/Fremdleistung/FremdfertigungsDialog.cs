/*
 * Lets the user choose an external supplier for the outsourced operation of a production order
 * position, create or extend a purchase order for it, and view the goods receipts that follow. The
 * constructor hands the position to Init, which checks the operation and then takes one of two
 * paths. If an order already exists in the database, InitIfBestellungIsCreated locks the controls
 * and shows that order. Otherwise InitIfBestellungIsNotCreated groups the purchase price tiers by
 * supplier and preselects one supplier. Clicking a supplier refreshes the tier list through
 * UpdateStaffeln, which rebuilds the article combo and the variante field through InitArtikel, and
 * then the open and price request documents through UpdateOffeneBelege. Bestellen reads the marked
 * tier, the article entry, the date and the texts and passes them to FremdleistungController;
 * buBestellen's click handler is swapped between ordering and opening the order.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.BaseControls;
using Benutzerverwaltung;
using BelegeModul;
using GeschäftspartnerModul;
using EinkaufsModul;
using ArtikelModul;
using ArtikelModul.Rabatte;
using LieferantenkatalogModul;
using PPS.Planung.Arbeitsgänge;
using PPS.Fertigungsaufträge.BDE;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;

namespace PPS.Fertigungsaufträge.Fremdleistung
{
	/// <summary>
	/// Summary description for FremdfertigungsDialog.
	/// </summary>
	public class FremdfertigungsDialog : FenvitoDialog
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Connection taken from the current user when the dialog is built; used for the cache
		/// transaction, the supplier block lookup and the price request queries.
		/// </summary>
		private DB_Connection dbConn = User.Current.Datenbankverbindung;
		/// <summary>
		/// Maps each display string of cobArtikel to the article object passed to
		/// BestellungAuslösen: "" for the direct article, an Artikel for the master article, a
		/// Lieferantenkatalog for each catalog entry. InitArtikel rebuilds it.
		/// </summary>
		private System.Collections.Hashtable artikelListe = new System.Collections.Hashtable();
		/// <summary>
		/// Serves as both the combo text and the artikelListe key, so
		/// cobArtikel_SelectedIndexChanged can detect the direct article entry by comparing
		/// strings.
		/// </summary>
		private string direktartikelString = "* (Direktartikel)";
		/// <summary>
		/// Supplier ID found in the pre-calculation, or 0 if there is none; UpdateStaffeln colours
		/// the first tier green when its supplier matches this ID.
		/// </summary>
		private int lieferantAusVorkalk = 0;


		private decimal bestellteMenge;
		/// <summary>
		/// The getter recomputes the value from fap on every read, so a value assigned through the
		/// setter is replaced at the next read; the value is 0 while no Fremdleistung exists.
		/// </summary>
		public decimal BestellteMenge
		{
			get
			{
				if (fap.Fremdleistung != null) {
					bestellteMenge = fap.Fremdleistung.BestellArtikelPosition.Menge;
				} else {
					bestellteMenge = 0;
				}
				return bestellteMenge;
			}
			set
			{
				bestellteMenge = value;
			}
		}
		private decimal gemeldeteMenge;
		/// <summary>
		/// Reported quantity is good quantity plus scrap, e.g. IstMenge 40 and Ausschuss 2 give 42;
		/// the quantity in Mehrarbeit is not included.
		/// </summary>
		public decimal GemeldeteMenge
		{
			get
			{
				gemeldeteMenge = fap.IstMenge.Wert + fap.Ausschuss.Wert;
				return gemeldeteMenge;
			}
			set
			{
				gemeldeteMenge = value;
			}
		}
		private decimal ausschuss;
		public decimal Ausschuss
		{
			get
			{
				ausschuss = fap.Ausschuss.Wert;
				return ausschuss;
			}
			set
			{
				ausschuss = value;
			}
		}
		private decimal gutmenge;
		/// <summary>
		/// Good quantity including extra output, e.g. IstMenge 40 and Mehrarbeit 5 give 45.
		/// </summary>
		public decimal Gutmenge
		{
			get
			{
				gutmenge = fap.IstMenge.Wert + fap.Mehrarbeit.Wert;
				return gutmenge;
			}
			set
			{
				gutmenge = value;
			}
		}
		private decimal eingangMenge;
		/// <summary>
		/// Sums the quantities of every follow-up position (goods receipt) of the Fremdleistung,
		/// e.g. receipts of 20 and 15 give 35; the sum is 0 without a Fremdleistung.
		/// </summary>
		public decimal EingangMenge
		{
			get
			{ 
				eingangMenge = 0;
				if (fap.Fremdleistung != null) {
					foreach (FolgeArtikelPosition farPos in fap.Fremdleistung.FolgeArtikelPositionen) {
						eingangMenge += farPos.Menge;
					}
				}
				return eingangMenge;
			}
			set
			{
				eingangMenge = value;
			}
		}

		/// <summary>
		/// Holds the note and short text RTF while their checkboxes are cleared, so re-checking a
		/// box restores the text instead of leaving it empty.
		/// </summary>
		private string tempArtikelBemerkungRtf;
		private string tempKurzTextRtf;
		/// <summary>
		/// Records whether the add button must stay locked apart from the selected tab;
		/// tcBelege_SelectedIndexChanged combines this flag with the tab check.
		/// </summary>
		private bool buHinzufügenProtected;

		/// <summary>
		/// User preference for cbBezeichnung, loaded in the constructor and written back in
		/// OnClosing; it changes only when the checkbox is unlocked.
		/// </summary>
		private bool bBezeichnung;

		private System.Windows.Forms.GroupBox groupBox1;
		private ArtikelPicker ucArtikel;
		private EinheitenControl ucMenge;
		private FenvitoRichTextBox rtbNotiz;
		private Arbeitsgang aktArbeitsgang;
		private FertigungsauftragPosition fap;
		private WindowsControlLibrary.FenvitoButton buBestellen;
		private FenvitoDatePicker ucLiefertermin;
		private WindowsControlLibrary.FenvitoListView lvWareneingang;
		private ColumnHeader chWEBeleg;
		private ColumnHeader chWEMenge;
		private ColumnHeader chWEDatum;
		private WindowsControlLibrary.FenvitoTextBox tbArtikelBezeichnung;
		private System.Windows.Forms.GroupBox gbBelege;
		private System.Windows.Forms.GroupBox gbLieferanten;
		private System.Windows.Forms.GroupBox gbBestellung;
		private FenvitoRadioListView lvStaffeln;
		private ColumnHeader chMenge;
		private ColumnHeader chPreis;
		private ColumnHeader chTermin;
		private ColumnHeader chDateVon;
		private ColumnHeader chDateBis;
		private WindowsControlLibrary.FenvitoLabel laLiefertermin;
		private WindowsControlLibrary.FenvitoLabel laArtikel;
		private WindowsControlLibrary.FenvitoLabel laMenge;
		private WindowsControlLibrary.FenvitoLabel laNotiz;
		private WindowsControlLibrary.FenvitoButton buZurück;
		private WindowsControlLibrary.FenvitoButton buHinzufügen;
		private BelegeListView lvOffeneBelege;
		private FenvitoRadioListView rlvLieferanten;
		private ColumnHeader chLieferant;
		private WindowsControlLibrary.FenvitoLabel laEingang;
		private WindowsControlLibrary.FenvitoLabel laZurück;
		private WindowsControlLibrary.DecimalTextBox dtEingang;
		private WindowsControlLibrary.FenvitoLabel laBestellt;
		private WindowsControlLibrary.DecimalTextBox dtBestellt;
		private WindowsControlLibrary.FenvitoLabel laWaren;
		private WindowsControlLibrary.DecimalTextBox dtZurück;
		private WindowsControlLibrary.FenvitoLabel laWaren2;
		private WindowsControlLibrary.FenvitoLabel laMenge2;
		private WindowsControlLibrary.EinheitenControl ucZurückMenge;
		private FenvitoComboBox cobArtikel;
		private FenvitoCheckBox cbNotiz;
		private FenvitoCheckBox cbKurzText;
		private FenvitoLabel laKurzText;
		private FenvitoRichTextBox rtbKurzText;
		private ColumnHeader chPreisQuelle;
		private ColumnHeader chQuellBelegTyp;
		private ColumnHeader chPreisPro;
		private ColumnHeader chEinheit;
		private FenvitoButton buZuordnen;
		private DecimalTextBox dtAusschuss;
		private FenvitoLabel laAusschuss;
		private DecimalTextBox dtGutmenge;
		private FenvitoLabel laGutmenge;
		/// <summary>
		/// Settings object whose MengenAngabenMaxNKS sets the decimal places of the receipt
		/// quantities.
		/// </summary>
		private FenvitoEinrichtung einrichtung;

		/// <summary>
		/// Master article loaded by InitArtikel. It stays null until a load succeeds, and it
		/// filters the price request queries and is passed to ZuordnenDialog.
		/// </summary>
		private ArtikelModul.Artikel variante;
		private ColumnHeader chEinzelpreis;
		private FenvitoTabControl tcBelege;
		private System.Windows.Forms.TabPage tabOffen;
		private System.Windows.Forms.TabPage tabPreisanfragen;
		private BelegeListView lvPreisanfragen;
		private ColumnHeader chEinzelpreisAnfrage;
		private ColumnHeader chGesamtpreisAnfrage;
		private System.Windows.Forms.TabPage tabAnfragen;
		private FenvitoListView lvAnfragen;
		private ColumnHeader chABelegnummer;
		private ColumnHeader chALieferant;
		private ColumnHeader chAMenge;
		private ColumnHeader chAEinzelpreis;
		private ColumnHeader chARabatt;
		private ColumnHeader chAGesamtpreis;
		private ColumnHeader chALiefertermin;
		private ColumnHeader chAZahlungsbedingungen;
		private ColumnHeader columnHeader1;
		private FenvitoCheckBox cbBezeichnung;
		private ColumnHeader chABez;

		public FremdfertigungsDialog(FertigungsauftragPosition fap)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Returns when there is no current user, before any database or fap access.
			if (User.Current == null) return;

			// Change Dialog Texts //
			OkButton.Text = "Schließen";
			OkButton.Location = new System.Drawing.Point(280, 8);
			AbbrechenButton.Visible = false;
			
			// Init reads aktArbeitsgang and fap, so both must be set before it runs.
			this.aktArbeitsgang = fap.TechPosition.Arbeitsgang;
			this.fap = fap;
			einrichtung = FenvitoEinrichtung.GetEinrichtung();
			Init();
			// The preference is read after Init. While Init runs, the combo handler applies the
			// default false; the call on the next line then reapplies the stored value.
			bBezeichnung = User.Current.GetBoolValue(base.GetType(), "pps/fa/fl/cbBezeichnung", false);
			cobArtikel_SelectedIndexChanged(null, null);
		}

		/// <summary>
		/// Throws ApplicationException when the operation is missing, is not marked as
		/// outsourceable, or has no outsourcing assignment, so constructing the dialog fails in
		/// those cases.
		/// </summary>
		private void Init() {
			if (aktArbeitsgang == null) {
				throw new System.ApplicationException(Sprachtools.Translate("Der Arbeitsgang der Technologieposition ist nicht instanziert!"));
			}
			//wurde in der Plausib schon geprüft!
			if (!aktArbeitsgang.CanFremd) {
				throw new System.ApplicationException(Sprachtools.Translate("Der Arbeitsgang ist nicht als fremdfertigbar gekennzeichnet!"));
			}
			if (fap.TechPosition.FLTechPos == null) {
				throw new System.ApplicationException(Sprachtools.Translate("Der Arbeitsgang besitzt keine Fremdleistungszuordnung"));
			}

			/**************************************
			 * Feste Einstellungen // Setup controls
			 **************************************/
			ucArtikel.Text = fap.TechPosition.FLTechPos.ArtikelNummer;
			tbArtikelBezeichnung.Text = fap.TechPosition.FLTechPos.ArtikelBezeichnung;
			// The placeholder-filled note is kept so that cbNotiz can restore it after being
			// cleared.
			tempArtikelBemerkungRtf = ArtikelBemerkungRtf();
			// The restore text for the short text is the article remark, a blank line, then the
			// position remark; without an article remark it is only the position remark. The box
			// itself first shows only the position remark.
			if (Converter.ConvertToTextIfNot(fap.TechPosition.FLTechPos.ArtikelBemerkung) != "")
			{
				tempKurzTextRtf = Converter.ConcatRtf(Converter.ConcatRtf(Converter.ConvertToRtfIfNot(fap.TechPosition.FLTechPos.ArtikelBemerkung), Converter.ConvertTextToRtf("\r\n\r\n")), Converter.ConvertToRtfIfNot(fap.TechPosition.Bemerkung));
			}
			else
			{
				tempKurzTextRtf = Converter.ConvertToRtfIfNot(fap.TechPosition.Bemerkung);
			}

			ucArtikel.Protected = true;
			tbArtikelBezeichnung.Protected = true;

			ucMenge.WertEinheit = fap.MengeFF;
			ucMenge.Protected = true;
			ucMenge.TextboxProtected = false;

			// The return quantity starts at 0 in the same unit as the outsourcing quantity.
			ucZurückMenge.WertEinheit = new WertEinheit(0, fap.MengeFF.AktEinheit);
			ucZurückMenge.Protected = true;
			ucZurückMenge.TextboxProtected = false;

			// The array is sized to the column count; columns not assigned here keep the enum's
			// default value.
			FenvitoColumnTypes[] ct = new FenvitoColumnTypes[lvStaffeln.Columns.Count];
			ct[chMenge.Index] = FenvitoColumnTypes.Number;
			ct[chPreis.Index] = FenvitoColumnTypes.Currency;
			ct[chTermin.Index] = FenvitoColumnTypes.Number;
			ct[chDateVon.Index] = FenvitoColumnTypes.Date;
			ct[chDateBis.Index] = FenvitoColumnTypes.Date;
			lvStaffeln.SetColumnTypes(ct);

			// An order counts as existing only if it is in the database. Otherwise the
			// Fremdleistung ID is reset to 0 so that fap no longer points at an unsaved order
			// before the ordering controls are filled.
			if (fap.Fremdleistung != null && fap.Fremdleistung.ExistiertInDatenbank()) {
				InitIfBestellungIsCreated();
				OkButton.Select();
				OkButton.Focus();
			} else {
				fap.FremdleistungID = 0;
				InitIfBestellungIsNotCreated();
				buHinzufügen.Select();
				buHinzufügen.Focus();
			}

			// The price request list is typed here but filled only when its tab is selected.
			FenvitoColumnTypes[] ct2 = new FenvitoColumnTypes[this.lvAnfragen.Columns.Count];
			ct2[chABelegnummer.Index] = FenvitoColumnTypes.Numeric;
			ct2[chALieferant.Index] = FenvitoColumnTypes.String;
			ct2[chAMenge.Index] = FenvitoColumnTypes.Number;
			ct2[chAEinzelpreis.Index] = FenvitoColumnTypes.Currency;
			ct2[chARabatt.Index] = FenvitoColumnTypes.Currency;
			ct2[chAGesamtpreis.Index] = FenvitoColumnTypes.Currency;
			ct2[chALiefertermin.Index] = FenvitoColumnTypes.Date;
			ct2[chAZahlungsbedingungen.Index] = FenvitoColumnTypes.String;
			ct2[chABez.Index] = FenvitoColumnTypes.String;
			this.lvAnfragen.SetColumnTypes(ct2);
		}

		/// <summary>
		/// Fills the controls for placing a new order. The order of the calls matters because each
		/// Update method reads the supplier that was marked before it.
		/// </summary>
		private void InitIfBestellungIsNotCreated() {
			rtbNotiz.Rtf = ArtikelBemerkungRtf();
			rtbKurzText.Rtf = Converter.ConvertToRtfIfNot(fap.TechPosition.Bemerkung);
			// Both boxes are first set to checked, then to the stored preference (default true).
			// Each change runs the checkbox handler, which saves the text and clears the box when
			// a box becomes unchecked.
			cbNotiz.Checked = true;
			cbKurzText.Checked = true;

			cbNotiz.Checked = User.Current.GetBoolValue(base.GetType(), "pps/fa/fl/cbNotiz", true);
			cbKurzText.Checked = User.Current.GetBoolValue(base.GetType(), "pps/fa/fl/cbKurzText", true);

			buHinzufügen.Protected = true;
			buHinzufügenProtected = true;

			// The delivery date is the wish date, then the delivery deadline if set, then the end
			// of the scheduled operation if one exists; each later source overrides the earlier
			// one.
			if (fap.FEAuftrag.WunschFertig != null) ucLiefertermin.FenvitoValue = fap.FEAuftrag.WunschFertig;
			if (fap.FEAuftrag.LieferFrist != null) ucLiefertermin.FenvitoValue = fap.FEAuftrag.LieferFrist;
			TerminierterArbeitsgang terminierterAG = TerminierterArbeitsgang.GetTerminierteAGbyFAP(fap.ID);
			if (terminierterAG != null) ucLiefertermin.FenvitoValue = new FenvitoDate(terminierterAG.Ende);
			// A date in the past is moved to today's database date, e.g. a scheduled end of
			// yesterday becomes today.
			if (ucLiefertermin.FenvitoValue != null && ucLiefertermin.FenvitoValue.Date < User.Current.Datenbankverbindung.GetDate()) {
				ucLiefertermin.FenvitoValue = new FenvitoDate(User.Current.Datenbankverbindung.GetDate());
			}

			// Tiers valid for this position and the current quantity are grouped by supplier ID
			// into ArrayLists, keeping the tier order within each supplier.
			RabattCollection ep = ArtikelModul.Rabatte.RabattCollection.EinkaufArtikelStaffelpreise(fap.TechPosition.PosID, ucMenge.Wert);
			Hashtable lieferantenIndizes = new Hashtable();
			foreach (ArtikelModul.Rabatte.Rabatt r in ep.Rabatte) {
				if (lieferantenIndizes.ContainsKey(r.Lieferant.ID)) {
					((ArrayList)lieferantenIndizes[r.Lieferant.ID]).Add(r);
				} else {
					lieferantenIndizes.Add(r.Lieferant.ID, new ArrayList());
					((ArrayList)lieferantenIndizes[r.Lieferant.ID]).Add(r);
				}
			}
			// Throws when no tier exists, so the supplier list and the later Items[0] access never
			// work on an empty set.
			if (ep.Rabatte.Length == 0) throw new System.ApplicationException(Sprachtools.Translate("Kein gültiger Fremdleistungsanbieter für diese Menge in der Einkaufsstaffel hinterlegt!"));

			rlvLieferanten.Items.Clear();
			// Hashtable key order is not defined, so suppliers appear unsorted. Each row's Tag is
			// the supplier's tier list, and ImageIndex 0 marks the row as not chosen.
			foreach (int id in lieferantenIndizes.Keys) {
				ListViewItem li = new ListViewItem(new string[rlvLieferanten.Columns.Count]);
				li.SubItems[chLieferant.Index].Text = Geschäftspartner.GeschäftspartnerLaden(id).FirmBez1;
				li.Tag = lieferantenIndizes[id] as ArrayList;
				li.ImageIndex = 0;
				rlvLieferanten.Items.Add(li);
			}

			// Must run after the rows are added and before UpdateStaffeln, which reads the marked
			// supplier.
			LieferantAusVorkalkulationSelektieren(lieferantenIndizes);

			// UpdateStaffeln calls InitArtikel, which sets variante; UpdateOffeneBelege then uses
			// variante for the price request query.
			UpdateStaffeln();
			UpdateOffeneBelege();
			UpdateTextBoxes();
			UpdateWareneingang();

			// Preselects the first open document when any are listed.
			if (lvOffeneBelege.Items2.Count > 0) lvOffeneBelege.SelectItem(0, true);

			//// Change Bestellen Button //
			buBestellen.Click -= new EventHandler(buBestellen_Click);
			buBestellen.Click -= new EventHandler(buBestellungÖffnen_Click);
			buBestellen.Click += new EventHandler(buBestellen_Click);
			buBestellen.Text = Sprachtools.Translate("Neuer Beleg");
		}

		/// <summary>
		/// Switches the dialog to showing the existing order. The single supplier row gets the
		/// Fremdleistung as its Tag instead of a tier list, which the Update methods detect with an
		/// "is Fremdleistung" check.
		/// </summary>
		private void InitIfBestellungIsCreated() {
			cbBezeichnung.Visible = false;
			buHinzufügen.Protected = true;
			buHinzufügenProtected = true;
			buZuordnen.Protected = true;
			cobArtikel.Protected = true;
			rlvLieferanten.Items.Clear();
			ListViewItem li = new ListViewItem(new string[rlvLieferanten.Columns.Count]);
			li.SubItems[chLieferant.Index].Text = fap.Fremdleistung.BestellBeleg.LieferantenBez;
			li.ImageIndex = 1; //Selektierter Lieferant gefärbt
			li.Tag = fap.Fremdleistung; 
			rlvLieferanten.Items.Add(li);
			rlvLieferanten.Protected = true;
			rtbKurzText.Protected = true;
			rtbNotiz.Protected = true;
			cbKurzText.Visible = false;
			cbNotiz.Visible = false;
			ucLiefertermin.FenvitoValue = fap.Fremdleistung.BestellBeleg.FälligkeitsDatum;
			ucLiefertermin.Protected = true;
			ucMenge.TextboxProtected = true;

			// With a Fremdleistung present, each Update method takes its order branch: receipts
			// are listed, document lists are cleared and locked, and a single tier row is built
			// from the order position.
			UpdateWareneingang();
			UpdateTextBoxes();
			UpdateOffeneBelege();
			UpdateStaffeln();

			// Shows the single article entry of the order position.
			InitArtikel();

			//// Change Bestellen Button //
			buBestellen.Click -= new EventHandler(buBestellungÖffnen_Click);
			buBestellen.Click -= new EventHandler(buBestellen_Click);
			buBestellen.Click += new EventHandler(buBestellungÖffnen_Click);
			// The button now opens the order document, and its caption shows the document number.
			buBestellen.Text = Sprachtools.Translate("BE {0} öffnen", fap.Fremdleistung.BestellBeleg.BelegNummer);
		}

		/// <summary>
		/// Places the order. When neu is true a new document is created (-1 is passed); otherwise
		/// the position is added to the selected open document, whose Tag holds its ID. Returns
		/// true only when the controller call completes.
		/// </summary>
		private bool Bestellen(bool neu) {
			//Plausibilität
			if (rlvLieferanten.GetMarkedItem() == null) return false;
			if (ucLiefertermin.FenvitoValue == null) {
				FenvitoEvents.Notification(Sprachtools.Translate("Bitte Liefertermin wählen"));
				ucMenge.Focus();
				ucMenge.Select();
				return false;
			}
			if (lvStaffeln.GetMarkedItem() == null) {
				FenvitoEvents.Notification(Sprachtools.Translate("Bitte Preis wählen"));
				lvStaffeln.Focus();
				lvStaffeln.Select();
				return false;
			}
			if ((!neu) && lvOffeneBelege.SelectedIndices.Count == 0) {
				FenvitoEvents.Notification(Sprachtools.Translate("Bitte Beleg wählen"));
				lvOffeneBelege.Focus();
				lvOffeneBelege.Select();
				return false;
			}

			// Asks for confirmation only when the date still equals the wish date and lies more
			// than nine years after the database date, e.g. a wish date of 31.12.2099 left
			// unchanged.
			if (fap.FEAuftrag.WunschFertig != null) {
				if (ucLiefertermin.FenvitoValue.Date.Date == fap.FEAuftrag.WunschFertig.Date.Date) {
					if (ucLiefertermin.FenvitoValue.Date > User.Current.Datenbankverbindung.GetDate().AddYears(9)) {
						if (MessageBox.Show(Sprachtools.Translate("Liefertermin ist {0}.\r\nFortfahren?", ucLiefertermin.FenvitoValue.Date.ToShortDateString()), Sprachtools.Translate("Fremdleistung bestellen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
							ucMenge.Focus();
							ucMenge.Select();
							return false;
						}
					}
				}
			}

			// Checkbox preferences are saved before the order is placed, even if the order later
			// fails.
			User.Current.SetBoolValue(base.GetType(), "pps/fa/fl/cbNotiz", cbNotiz.Checked);
			User.Current.SetBoolValue(base.GetType(), "pps/fa/fl/cbKurzText", cbKurzText.Checked);

			// Data Aquisition //
			Rabatt r = lvStaffeln.GetMarkedItem().Tag as Rabatt;
			string artNr = fap.TechPosition.FLTechPos.ArtikelNummer;
			Object local = artikelListe[direktartikelString];

			foreach (string s in artikelListe.Keys) {
				if (s == cobArtikel.SelectedItem.ToString()) {
					local = artikelListe[s];
				}
			}

			// get Lieferant //
			dbConn.BeginTransaction();
			dbConn.nonquery("DELETE FROM fremdleistercache WHERE (UserID = '" + User.Current.UserID + "' OR UserID = '-1') AND aFremdleistungID = '" + SqlText(artNr) + "'");
			dbConn.nonquery("INSERT fremdleistercache (UserID, LieferantID, aFremdleistungID) VALUES ('-1', '" + r.Lieferant.ID + "', '" + SqlText(artNr) + "')");
			dbConn.nonquery("INSERT fremdleistercache (UserID, LieferantID, aFremdleistungID) VALUES ('" + User.Current.UserID + "', '" + r.Lieferant.ID + "', '" + SqlText(artNr) + "')");
			dbConn.Commit();

			// The document note is the note, a blank line, then the short text; the short text is
			// also passed on its own.
			string notizRtf = Converter.ConcatRtf(Converter.ConcatRtf(rtbNotiz.Rtf, Converter.ConvertTextToRtf("\r\n\r\n")), rtbKurzText.Rtf);
			try {
				if (neu) {
					FremdleistungController.BestellungAuslösen(r, (FenvitoDate)ucLiefertermin.FenvitoValue.Date, fap, local, notizRtf, rtbKurzText.Rtf, fap.TechPosition.FLTechPos.ArtikelBezeichnung2, ucMenge.Wert, -1, cbBezeichnung.Checked);
				} else {
					FremdleistungController.BestellungAuslösen(r, (FenvitoDate)ucLiefertermin.FenvitoValue.Date, fap, local, notizRtf, rtbKurzText.Rtf, fap.TechPosition.FLTechPos.ArtikelBezeichnung2, ucMenge.Wert, ((int)lvOffeneBelege.SelectedItems[0].Tag), cbBezeichnung.Checked);
				}
			} catch (System.ApplicationException ex) {
				FenvitoEvents.Notification(ex, Sprachtools.Translate("Fehler!"));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Reports the checked receipts back. When the textbox is editable, the entered quantity
		/// may not exceed the total quantity of the checked receipts, and IstMenge plus the entered
		/// quantity may not exceed SollMenge, e.g. Soll 100, Ist 80, entered 25 is rejected.
		/// </summary>
		private bool Zurückmelden() {
			if (!ucZurückMenge.TextboxProtected) {
				decimal markierteMenge = 0;
				foreach (ListViewItem lvi in lvWareneingang.Items) {
					if (lvi.Checked) {
						markierteMenge += ((FolgeArtikelPosition)lvi.Tag).Menge;
					}
				}
				if (ucZurückMenge.Wert > markierteMenge) {
					MessageBox.Show("Die Menge ist zu groß", "Abbruch", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}

			if (ucZurückMenge.Wert + fap.IstMenge.Wert > fap.SollMenge.Wert) {
				MessageBox.Show("Die Menge ist zu groß. Die Sollmenge wurde überschritten.", "Abbruch", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			// Dialog BDE Fremdleistung anbinden //
			try {
				dbConn.BeginTransaction();
				foreach (ListViewItem lvi in lvWareneingang.Items) {
					if (lvi.Checked) {
						FolgeArtikelPosition farPos = (FolgeArtikelPosition)lvi.Tag;
						// With the textbox locked (several receipts checked) each receipt reports
						// its full quantity; otherwise the entered quantity is used.
						decimal geAblieferteMenge = ucZurückMenge.TextboxProtected
										? farPos.Menge 
										: ucZurückMenge.Wert;
						fap.QueryEditmode();
						// The BDE dialog runs inside the open transaction. Only when it is
						// confirmed is the called-off quantity increased and the receipt position
						// saved.
						using (FLBDEDialog dlg = new FLBDEDialog(fap, geAblieferteMenge)) {
							if (dlg.ShowDialog() == DialogResult.OK) {

								((ILockableDatensatz)farPos.Beleg).QueryEditmode();

								// set gelieferte Menge //
								farPos.AbgerufeneMenge += geAblieferteMenge;
								farPos.Save();
								((ILockableDatensatz)farPos.Beleg).LeaveEditmode();
							}
						}
						fap.LeaveEditmode();
					}
				}
				dbConn.Commit();
				return true;
			} catch {
				// Any exception in the loop rolls back every update of this run, and the method
				// returns false.
				dbConn.Rollback();
				return false;
			}
		}

		/// <summary>
		/// Lists the receipts that still have a remaining quantity, e.g. 50 received minus 30
		/// already called off shows 20. Without a Fremdleistung it only locks the return button and
		/// leaves the list unchanged.
		/// </summary>
		private void UpdateWareneingang() {
			if (fap.Fremdleistung == null) {
				buZurück.Protected = true;
				return;
			}
			lvWareneingang.Items.Clear();

			foreach (FolgeArtikelPosition farPos in fap.Fremdleistung.FolgeArtikelPositionen) {
				if ((farPos.Menge - farPos.AbgerufeneMenge) > 0)
				{
					ListViewItem li = new ListViewItem(new string[lvWareneingang.Columns.Count]);
					li.SubItems[chWEBeleg.Index].Text = Sprachtools.Translate("WE {0}", farPos.Beleg.BelegNummer);
					li.SubItems[chWEMenge.Index].Text = Sprachtools.Translate("{0} {1}", (farPos.Menge - farPos.AbgerufeneMenge).ToString("n" + einrichtung.MengenAngabenMaxNKS), farPos.Einheit);
					li.SubItems[chWEDatum.Index].Text = farPos.Beleg.BelegDatum.Date.ToString("dd.MM.yyyy");
					li.Tag = farPos;
					lvWareneingang.Items.Add(li);
				}
			}
			// Returning is possible only while at least one open receipt is listed.
			buZurück.Protected = lvWareneingang.Items.Count == 0;
			// Reset because lvWareneingang_ItemCheck adjusts the value step by step and the
			// rebuilt rows start unchecked.
			ucZurückMenge.Wert = 0;
		}

		private void UpdateTextBoxes() {
			// Each value comes from a property that recomputes it from fap at the moment it is
			// read.
			dtBestellt.Value = BestellteMenge;
			dtEingang.Value = EingangMenge;
			dtZurück.Value = GemeldeteMenge;
			dtGutmenge.Value = Gutmenge;
			dtAusschuss.Value = Ausschuss;
		}

		/// <summary>
		/// Builds the tier list. With an existing order it shows one locked row taken from the
		/// order position; otherwise it shows every tier of the marked supplier.
		/// </summary>
		private void UpdateStaffeln() {
			if (fap.Fremdleistung != null) {
				chMenge.Text = Sprachtools.Translate("Menge");
				lvStaffeln.Items.Clear();
				ListViewItem li = new ListViewItem(new string[lvStaffeln.Columns.Count]);
				li.SubItems[chMenge.Index].Text = fap.Fremdleistung.BestellArtikelPosition.Menge.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
				li.SubItems[chEinheit.Index].Text = fap.MengeFF.AktEinheit.MatchCode;
				li.SubItems[chPreisPro.Index].Text = fap.Fremdleistung.BestellArtikelPosition.PreisProMenge.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);

				// Gesamtpreis //
				li.SubItems[chPreis.Index].Text = fap.Fremdleistung.BestellArtikelPosition.GesamtPreis.ToString("n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + fap.Fremdleistung.BestellArtikelPosition.Beleg.Währung.WKZ;
				// Einzelpreis //
				li.SubItems[chEinzelpreis.Index].Text = fap.Fremdleistung.BestellArtikelPosition.EinzelPreis.ToString("n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " " + fap.Fremdleistung.BestellArtikelPosition.Beleg.Währung.WKZ;

				li.ImageIndex = 1;
				li.Tag = fap.Fremdleistung;
				lvStaffeln.Items.Add(li);
				lvStaffeln.Protected = true;
				return;
			}

			// Stops when no supplier is marked and either nothing is selected or the selected row
			// holds an order.
			if (rlvLieferanten.GetMarkedItem() == null) {
				if (rlvLieferanten.SelectedItems.Count == 0 || rlvLieferanten.SelectedItems[0].Tag is Fremdleistung) {
					return;
				}
			}
			// Rows are compared as object references: if the first row already holds the
			// supplier's first tier, the list is kept, so clicking the same supplier again keeps
			// the chosen tier.
			if (lvStaffeln.Items.Count > 0 && lvStaffeln.Items[0].Tag == ((ArrayList)rlvLieferanten.GetMarkedItem().Tag)[0]) {
				return;
			}

			chMenge.Text = Sprachtools.Translate("Staffelgröße");
			lvStaffeln.Items.Clear();
			foreach (Rabatt r in (ArrayList)rlvLieferanten.GetMarkedItem().Tag) {
				ListViewItem li = new ListViewItem(new string[lvStaffeln.Columns.Count]);
				li.Tag = r;
				li.SubItems[chMenge.Index].Text = Rabatt.MengeFormat(r.Menge, r.RabattTyp) + " " + fap.MengeFF.AktEinheit.MatchCode;

				// Gesamtpreis //
				li.SubItems[chPreis.Index].Text = Rabatt.WertFormat(r.Wert * fap.MengeFF.Wert, r.RabattTyp);

				// Einzelpreis //
				li.SubItems[chEinzelpreis.Index].Text =
					Rabatt.WertFormat(r.Wert / (r.PreisPro == 0 ? 1 : r.PreisPro), r.RabattTyp);

				li.SubItems[chDateVon.Index].Text = r.DateVon == null ? "" : r.DateVon.Date.ToShortDateString();
				li.SubItems[chDateBis.Index].Text = r.DateBis == null ? "" : r.DateBis.Date.ToShortDateString();
				li.SubItems[chTermin.Index].Text = r.Lieferzeit == null ? "" : r.Lieferzeit.ToString();

				// Source values of 0 and -1 are shown as empty cells.
				if (r.PreisQuelle == 0 || r.PreisQuelle == -1) {
					li.SubItems[chPreisQuelle.Index].Text = "";
				} else {
					li.SubItems[chPreisQuelle.Index].Text = r.PreisQuelle.ToString();
				}

				if ((r.QuellBelegTyp == 0) || ((int)r.QuellBelegTyp == -1)) {
					li.SubItems[chQuellBelegTyp.Index].Text = "";
				} else {
					li.SubItems[chQuellBelegTyp.Index].Text = r.QuellBelegTyp.ToString();
				}
				li.SubItems[chEinheit.Index].Text = r.Einheit;
				li.SubItems[chPreisPro.Index].Text = r.PreisPro.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);

				li.ImageIndex = 0;
				lvStaffeln.Items.Add(li);
			}
			// The first tier is marked by default, and the article list is rebuilt for it so that
			// cobArtikel matches the marked tier's supplier.
			if (lvStaffeln.Items.Count > 0) {
				lvStaffeln.Items[0].ImageIndex = 1;
				if (((Rabatt)lvStaffeln.Items[0].Tag).Lieferant.ID == lieferantAusVorkalk) {
					lvStaffeln.Items[0].BackColor = System.Drawing.Color.GreenYellow;
				}
				InitArtikel();
			}
		}

		/// <summary>
		/// Fills the open documents and the price request documents of the marked supplier. Both
		/// lists use the supplier of the first tier in that supplier's list.
		/// </summary>
		private void UpdateOffeneBelege() {
			if (fap.Fremdleistung != null) {
				lvOffeneBelege.Items.Clear();
				lvOffeneBelege.Protected = true;
				return;
			}

			if (rlvLieferanten.GetMarkedItem() == null) {
				if (rlvLieferanten.SelectedItems.Count == 0 || rlvLieferanten.SelectedItems[0].Tag is Fremdleistung) {
					return;
				}
			}
			/********************************
			 * Offene Belege: Fremdfertigung
			 ********************************/
			string offeneBelegeSQLSearchstring;
			offeneBelegeSQLSearchstring = BelegSuche.BelegeLaden("*", null,
															Geschäftspartner.GeschäftspartnerLaden(((Rabatt)((ArrayList)rlvLieferanten.GetMarkedItem().Tag)[0]).Lieferant.ID),
															null,
															0, null, null,
															WaWiBereich.Einkauf, false, false, false, Suchart.AlleFelder,
															BelegTyp.Bestellungen | BelegTyp.Aufträge | BelegTyp.Lieferungen | BelegTyp.Lieferanten_Rechnungen,
															null, 0);
			// Appends a further condition to the generated search, limiting it to documents with
			// druckstatus 0.
			offeneBelegeSQLSearchstring += " and druckstatus=0 ";
			lvOffeneBelege.FillListView(offeneBelegeSQLSearchstring, "dateAusgang desc,BelegID", User.Current);

			// Uses 0 when InitArtikel has not loaded an article.
			int variantenID = variante != null ? variante.ID : 0;
			offeneBelegeSQLSearchstring = BelegSuche.BelegeLaden("*", null,
															Geschäftspartner.GeschäftspartnerLaden(((Rabatt)((ArrayList)rlvLieferanten.GetMarkedItem().Tag)[0]).Lieferant.ID),
															null,
															0, null, null,
															WaWiBereich.Einkauf, true, true, false, Suchart.AlleFelder,
															BelegTyp.Preisanfragen,
															null, variantenID, true, 0);
			lvPreisanfragen.FillListView(offeneBelegeSQLSearchstring, "dateAusgang desc,BelegID", User.Current);

			// Adding stays locked until a document is clicked or selected.
			buHinzufügen.Protected = true;
			buHinzufügenProtected = true;
		}

		/// <summary>
		/// Fills cobArtikel and artikelListe. With an existing order it shows one entry: a catalog
		/// article takes precedence over a master article, and the direct article is the fallback.
		/// </summary>
		private void  InitArtikel() {
			System.Collections.ArrayList msgs = new ArrayList();
			if (fap.Fremdleistung != null) {
				cobArtikel.Items.Clear();
				string bestellArtikelString = direktartikelString;
				if (fap.Fremdleistung.BestellArtikelPosition.Artikel != null) {
					bestellArtikelString = fap.Fremdleistung.BestellArtikelPosition.ArtikelNummer + " (Stammartikel)";
				}//Artikel
				if (fap.Fremdleistung.BestellArtikelPosition.Lieferantenartikel != null) {
					bestellArtikelString = fap.Fremdleistung.BestellArtikelPosition.Bestellnummer + " (Katalogartikel)";
				}//Lieferantenartikel
				cobArtikel.Items.Add(bestellArtikelString);
				cobArtikel.SelectedIndex = 0;
				return;
			}
			artikelListe.Clear();
			cobArtikel.Items.Clear();

			// For a new order the direct article always comes first. A non-empty article number
			// adds the master article and selects it; each catalog entry of the tier's supplier
			// for that article is then added.
			try {
				Rabatt rabatt = lvStaffeln.GetMarkedItem().Tag as Rabatt;
				variante = ArtikelModul.Artikel.Load(fap.TechPosition.FLTechPos.ArtikelNummer);
				Lieferantenkatalog[] lkStamm = Lieferantenkatalog.KatalogartikelLaden(rabatt.Lieferant.ID, variante.ID);

				artikelListe.Add(direktartikelString, "");
				cobArtikel.Items.Add(direktartikelString);
				cobArtikel.SelectedItem = direktartikelString;
				if (fap.TechPosition.FLTechPos.ArtikelNummer != "") {
					artikelListe.Add(fap.TechPosition.FLTechPos.ArtikelNummer + " (Stammartikel)", variante);
					cobArtikel.Items.Add(fap.TechPosition.FLTechPos.ArtikelNummer + " (Stammartikel)");
					cobArtikel.SelectedItem = fap.TechPosition.FLTechPos.ArtikelNummer + " (Stammartikel)";

					foreach (Lieferantenkatalog lkA in lkStamm) {
                        try
                        {
                            artikelListe.Add(lkA.Bestellnummer + " - " + lkA.Lieferant + "  (Katalogartikel)", lkA);
                            cobArtikel.Items.Add(lkA.Bestellnummer + " - " + lkA.Lieferant + "  (Katalogartikel)");
                            // When the FLArtikelTyp setting is on, each catalog entry is selected
                            // as it is added, so the last one stays selected.
                            if (PPSEinrichtung.GetEinrichtung().FLArtikelTyp)
                            {
                                cobArtikel.SelectedItem = lkA.Bestellnummer + " - " + lkA.Lieferant + "  (Katalogartikel)";
                            }

                        }
                          catch {
							// A second catalog entry with the same display string makes
							// Hashtable.Add throw; the message is collected once per text and
							// shown after the loop.
							string msg = "Katalogartikel mit Bestellnummer '" + lkA.Bestellnummer + "' exisitiert mehrfach.";
							bool alreadyStored = false;
							foreach (string s in msgs) {
								if (s == msg) {
									alreadyStored = true;
									break;
								}
							} if (!alreadyStored) {
								msgs.Add(msg);
							}
						}
					}
				}
			} catch {
				if (cobArtikel.Items.Count == 0) {
					artikelListe.Add(direktartikelString, "");
					cobArtikel.Items.Add(direktartikelString);
					cobArtikel.SelectedIndex = 0;
				}
			}
			if (msgs.Count > 0) {
				string fullMsg = "";
				foreach (string s in msgs) {
					if (s != null && s != "") fullMsg += s + "\r\n";
				}
				EventLogWindow evw = new EventLogWindow(fullMsg);
				evw.ShowDialog(this);
			}
		}

		/// <summary>
		/// Replaces each placeholder in the note template from the PPS settings with the
		/// RTF-escaped value, e.g. every "[FANr]" becomes the order's full number. A template
		/// without placeholders is returned as it is.
		/// </summary>
		private string ArtikelBemerkungRtf() {
			string x = PPSEinrichtung.GetEinrichtung().FLnotiz;
			if (x.IndexOf("[ZNr]") > -1) {
				x = x.Replace("[ZNr]", Converter.ConvertTextToRtfNoMarkup(fap.FEAuftrag.ZeichnungsNummer));
			}
			if (x.IndexOf("[FANr]") > -1) {
				x = x.Replace("[FANr]", Converter.ConvertTextToRtfNoMarkup(fap.FEAuftrag.VolleNummer));
			}
			if (x.IndexOf("[FAP]") > -1) {
				x = x.Replace("[FAP]", Converter.ConvertTextToRtfNoMarkup(fap.TechPosition.PositionsNummer.ToString()));
			}
			if (x.IndexOf("[TNr]") > -1) {
				x = x.Replace("[TNr]", Converter.ConvertTextToRtfNoMarkup(fap.TechPosition.Technologie.Nummer));
			}
			if (x.IndexOf("[TBez]") > -1) {
				x = x.Replace("[TBez]", Converter.ConvertTextToRtfNoMarkup(fap.TechPosition.Technologie.Bezeichnung));
			}
			if (x.IndexOf("[AGNr]") > -1) {
				x = x.Replace("[AGNr]", Converter.ConvertTextToRtfNoMarkup(fap.TechPosition.Arbeitsgang.Nummer));
			}
			if (x.IndexOf("[AGBez]") > -1) {
				x = x.Replace("[AGBez]", Converter.ConvertTextToRtfNoMarkup(fap.TechPosition.Arbeitsgang.Bezeichnung));
			}
			return x;
		}

		/// <summary>
		/// Doubles backslashes and single quotes, e.g. O'Neil becomes O''Neil; null is returned as
		/// null.
		/// </summary>
		private static string SqlText(string wert) {
			if (wert == null) return null;
			return wert.Replace("\\", "\\\\").Replace("'", "''");
		}

		/// <summary>
		/// Marks the preferred supplier. Without a pre-calculation it uses the cached supplier;
		/// with one it uses the supplier calculated for this technology position and colours it
		/// green. In either case it falls back to the first row.
		/// </summary>
		private void LieferantAusVorkalkulationSelektieren(Hashtable anbieterliste) {
			if (fap.FEAuftrag.Vorkalkulation == null) {
				int lieferantID = 0;
				string artikelNummer = fap.TechPosition.FLTechPos.ArtikelNummer;
				DB_Connection db = User.Current.Datenbankverbindung;
				using (IDataReaderEx r = db.getResultReaderEx("SELECT LieferantID FROM fremdleistercache WHERE (UserID = '" + User.Current.UserID + "' OR UserID = '-1') AND aFremdleistungID = '" + SqlText(artikelNummer) + "' ORDER BY UserID")) {
					// Rows are ordered by UserID, and the last row read wins.
					while (r.Read()) {
						lieferantID = r.GetInt32("LieferantID");
					}
				}
				foreach (ListViewItem item in rlvLieferanten.Items) {
					if (((Rabatt)((ArrayList)item.Tag)[0]).Lieferant.ID == lieferantID) {
						item.ImageIndex = 1;
						return;
					}
				}
				// Rows exist here because InitIfBestellungIsNotCreated throws earlier when there
				// are no tiers.
				rlvLieferanten.Items[0].ImageIndex = 1;
				return;
			}
			foreach (PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkAGGrundlagen kag in fap.FEAuftrag.Vorkalkulation.KalkulationsGrundlagen) {
				// Only the calculation basis of this technology position counts; the first
				// supplier row matching its outsourcing supplier is taken.
				if (kag.TechnologiePositionID != fap.TechPosID) continue;
				foreach (ListViewItem item in rlvLieferanten.Items) {
					if (kag.KalkFremdleistung != null && ((Rabatt)((ArrayList)item.Tag)[0]).Lieferant.ID == kag.KalkFremdleistung.LieferantenID) {
						item.ImageIndex = 1;
						item.BackColor = System.Drawing.Color.GreenYellow;
						lieferantAusVorkalk = kag.KalkFremdleistung.LieferantenID;
						return;
					}
				}
			}
			if (rlvLieferanten.Items.Count > 0) rlvLieferanten.Items[0].ImageIndex = 1;
			return;
		}

		#region Controlhandling

		protected override void OnClosing(CancelEventArgs e) {
			// Preferences are saved on closing only while no Fremdleistung is attached.
			if (fap.Fremdleistung == null) {
				User.Current.SetBoolValue(base.GetType(), "pps/fa/fl/cbNotiz", cbNotiz.Checked);
				User.Current.SetBoolValue(base.GetType(), "pps/fa/fl/cbKurzText", cbKurzText.Checked);
				User.Current.SetBoolValue(base.GetType(), "pps/fa/fl/cbBezeichnung", bBezeichnung);
			}
			base.OnClosing(e);
		}

		/// <summary>
		/// Compares the displayed supplier name exactly with the company names of blocked records;
		/// on a match it only shows a message, otherwise it orders into a new document and switches
		/// to the order view.
		/// </summary>
		private void buBestellen_Click(object sender, System.EventArgs e) {
			//Ist der Lieferant in den Sperrlisten
			int selIndex = rlvLieferanten.GetMarkedItem().Index;
			string selLieferantBezeichnung = rlvLieferanten.Items[selIndex].SubItems[chLieferant.Index].Text;
			bool aufSperrliste = false;
			using (WindowsControlLibrary.DataReaderEx breader = dbConn.getResultReaderEx("Select aFirm1 from Kunden where bAuftragssperre = 1")) {
				while (breader.Read()) {
					string firma = breader.GetString("aFirm1");
					if (selLieferantBezeichnung == firma) {
						aufSperrliste = true;
					}
				}
			}
			if (aufSperrliste == false) {
				if (Bestellen(true)) InitIfBestellungIsCreated();
			} else {
				MessageBox.Show("Der Lieferant " + selLieferantBezeichnung + " hat eine Bestellsperre!");
			}
		}

		/// <summary>
		/// Opens the order document modally. Afterwards the dialog switches to the locked order
		/// view if the Fremdleistung still exists in the database, or back to ordering mode with a
		/// reset ID if it does not.
		/// </summary>
		private void buBestellungÖffnen_Click(object sender, System.EventArgs e) {
			EinkaufsBelegEditFormular dlg = new EinkaufsBelegEditFormular(fap.Fremdleistung.BestellBeleg);

			dlg.Shown += new EventHandler(this.form_Shown);
			dlg.ShowDialog(this);

			if (fap.Fremdleistung.ExistiertInDatenbank()) {
                            // cbBezeichnung is set twice in each branch; the later assignment
                            // decides its visibility.
                            cbBezeichnung.Visible = true;
				buHinzufügen.Protected = true;
				buHinzufügenProtected = true;
				buZuordnen.Protected = true;
				cobArtikel.Protected = true;
				rtbNotiz.Protected = true;
				rtbKurzText.Protected = true;
				cbKurzText.Visible = false;
				cbNotiz.Visible = false;
				ucLiefertermin.Protected = true;
				ucMenge.TextboxProtected = true;
				rlvLieferanten.Protected = true;
				lvOffeneBelege.Protected = true;
				lvStaffeln.Protected = true;
                                cbBezeichnung.Visible = false;
				InitIfBestellungIsCreated();
			} else {
                            cbBezeichnung.Visible = false;
				buHinzufügen.Protected = false;
				buHinzufügenProtected = false;
				buZuordnen.Protected = false;
				cobArtikel.Protected = false;
				rtbNotiz.Protected = false;
				cbKurzText.Visible = true;
				rtbKurzText.Protected = false;
				cbNotiz.Visible = true;
				ucLiefertermin.Protected = false;
				ucMenge.TextboxProtected = false;
				rlvLieferanten.Protected = false;
				lvOffeneBelege.Protected = false;
				lvStaffeln.Protected = false;
                                cbBezeichnung.Visible = true;
				fap.FremdleistungID = 0;
				InitIfBestellungIsNotCreated();
			}
		}

		private void form_Shown(object sender, System.EventArgs e) {
			// Shows the partner's invoicing notes when the order document editor appears, if they
			// are not empty.
			if (fap.Fremdleistung.BestellBeleg.Geschäftspartner.FakturaNotizen != "") {
				FenvitoEvents.Notification(fap.Fremdleistung.BestellBeleg.Geschäftspartner.FakturaNotizen, Sprachtools.Translate("Fakturahinweis"));
			}
		}

		/// <summary>
		/// Opens the document of the receipt that was double-clicked.
		/// </summary>
		private void lvWareneingang_DoubleClick(object sender, System.EventArgs e) {
			if (lvWareneingang.SelectedItems.Count == 0) return;
			FolgeArtikelPosition farPos = (FolgeArtikelPosition)lvWareneingang.SelectedItems[0].Tag;
			using (EinkaufsBelegEditFormular dlg = new EinkaufsBelegEditFormular(farPos.Beleg)) {
				dlg.ShowDialog();
			}
		}

		/// <summary>
		/// Ignored once an order exists; otherwise it refreshes the tiers and documents for the
		/// newly marked supplier and preselects the first document.
		/// </summary>
		private void rlvLieferanten_Click(object sender, System.EventArgs e) {
			if (fap.Fremdleistung != null) return;
			UpdateStaffeln();
			UpdateOffeneBelege();
			if (lvOffeneBelege.Items2.Count > 0)  lvOffeneBelege.SelectItem(0, true);
		}

		/// <summary>
		/// Marks the clicked document with image 1 and resets the others to 0. Adding is unlocked
		/// unless the price request document tab is active.
		/// </summary>
		private void lvOffeneBelege_Click(object sender, System.EventArgs e) {
			if (lvOffeneBelege.SelectedItems.Count == 0 || lvOffeneBelege.Protected) return;

			foreach (ListViewItem item in lvOffeneBelege.Items2) {
				item.ImageIndex = 0;
			}
			lvOffeneBelege.SelectedItems[0].ImageIndex = 1;

			buHinzufügenProtected = false;
			buHinzufügen.Protected = (tcBelege.SelectedTab == tabPreisanfragen);
		}

		private void buHinzufügen_Click(object sender, System.EventArgs e) {
			if (Bestellen(false)) InitIfBestellungIsCreated();
		}

		private void buZurück_Click(object sender, System.EventArgs e) {
		}

		/// <summary>
		/// e.CurrentValue is the state before the change, so Unchecked means the row is being
		/// checked. Example with remaining quantities 20 and 15: checking both gives 35 and locks
		/// the textbox; unchecking one leaves 20 and one other checked row, so the textbox becomes
		/// editable again.
		/// </summary>
		private void lvWareneingang_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e) {
			int cntChecked = 0;
			decimal zurückMenge = ucZurückMenge.Wert;
			foreach (ListViewItem lvi in lvWareneingang.Items) {
				if (lvi.Checked && lvi.Index != e.Index) cntChecked++;
			}
			FolgeArtikelPosition farPos = (FolgeArtikelPosition)lvWareneingang.Items[e.Index].Tag;
			if (e.CurrentValue == CheckState.Unchecked) {
				zurückMenge += farPos.Menge - farPos.AbgerufeneMenge; // Item wird gecheckt
				ucZurückMenge.TextboxProtected = (cntChecked >= 1);
			} else if (e.CurrentValue == CheckState.Checked) {
				zurückMenge -= farPos.Menge - farPos.AbgerufeneMenge; // Item wird ungecheckt
				ucZurückMenge.TextboxProtected = (cntChecked > 1);
			}
			ucZurückMenge.Wert = zurückMenge;
		}

		private void lvOffeneBelege_SelectedIndexChanged(object sender, System.EventArgs e) {
			// Same rule as the click handler, applied when the selection changes from the
			// keyboard.
			if (lvOffeneBelege.SelectedItems.Count == 0 || lvOffeneBelege.Protected) return;
			buHinzufügenProtected = false;
			buHinzufügen.Protected = (tcBelege.SelectedTab == tabPreisanfragen);
		}

		/// <summary>
		/// Rebuilds the article list when a tier is clicked, unless an order exists.
		/// </summary>
		private void lvStaffeln_Click(object sender, System.EventArgs e) {
			if (fap.Fremdleistung != null) return;
			if (lvStaffeln.SelectedItems.Count == 0) return;
			InitArtikel();
		}

		/// <summary>
		/// Checking restores the saved note and unlocks the box; unchecking saves the current note,
		/// clears the box and locks it.
		/// </summary>
		private void cbNotiz_CheckedChanged(object sender, System.EventArgs e) {
			if (fap.Fremdleistung != null) return;
			if (cbNotiz.Checked) {
				rtbNotiz.Protected = false;
				rtbNotiz.Rtf = tempArtikelBemerkungRtf;
			} else {
				tempArtikelBemerkungRtf = rtbNotiz.Rtf;
				rtbNotiz.Text = "";
				rtbNotiz.Protected = true;
			}
		}

		/// <summary>
		/// Same save-and-restore pattern as for the note, using tempKurzTextRtf.
		/// </summary>
		private void cbKurzText_CheckedChanged_1(object sender, System.EventArgs e) {
			if (fap.Fremdleistung != null) return;
			if (cbKurzText.Checked) {
				rtbKurzText.Protected = false;
				rtbKurzText.Rtf = tempKurzTextRtf;
			} else {
				tempKurzTextRtf = rtbKurzText.Rtf;
				rtbKurzText.Text = "";
				rtbKurzText.Protected = true;
			}
		}

		/// <summary>
		/// Assigns an existing purchase position chosen in ZuordnenDialog; only a confirmed choice
		/// that WEZuordnen accepts switches to the order view.
		/// </summary>
		private void buZuordnen_Click(object sender, System.EventArgs e) {
			ZuordnenDialog dlg = new ZuordnenDialog(ucMenge.Wert, variante, fap.TechPosition.FLTechPos.ArtikelBezeichnung);
			dlg.ShowDialog();
			if (dlg.DialogResult == DialogResult.OK
			  && dlg.AusgewähltePosition != null
			  && FremdleistungController.WEZuordnen(dlg.AusgewähltePosition, fap, rtbNotiz.Rtf, ucMenge.Wert)) {
				InitIfBestellungIsCreated();
			}
		}


		/// <summary>
		/// The configured accept key triggers the OK button instead of the default key handling.
		/// </summary>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData) {
			if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Accept)) {
				OkButton.PerformClick();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing){
			// Disposes the designer container only on explicit disposal.
			if (disposing && components != null){
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent(){
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gbBelege = new System.Windows.Forms.GroupBox();
            this.dtAusschuss = new WindowsControlLibrary.DecimalTextBox();
            this.laAusschuss = new WindowsControlLibrary.FenvitoLabel();
            this.dtGutmenge = new WindowsControlLibrary.DecimalTextBox();
            this.laGutmenge = new WindowsControlLibrary.FenvitoLabel();
            this.lvWareneingang = new WindowsControlLibrary.FenvitoListView();
            this.chWEBeleg = new System.Windows.Forms.ColumnHeader();
            this.chWEMenge = new System.Windows.Forms.ColumnHeader();
            this.chWEDatum = new System.Windows.Forms.ColumnHeader();
            this.laWaren = new WindowsControlLibrary.FenvitoLabel();
            this.dtZurück = new WindowsControlLibrary.DecimalTextBox();
            this.laZurück = new WindowsControlLibrary.FenvitoLabel();
            this.laWaren2 = new WindowsControlLibrary.FenvitoLabel();
            this.laMenge2 = new WindowsControlLibrary.FenvitoLabel();
            this.laEingang = new WindowsControlLibrary.FenvitoLabel();
            this.dtEingang = new WindowsControlLibrary.DecimalTextBox();
            this.ucZurückMenge = new WindowsControlLibrary.EinheitenControl();
            this.buZurück = new WindowsControlLibrary.FenvitoButton();
            this.gbLieferanten = new System.Windows.Forms.GroupBox();
            this.lvStaffeln = new WindowsControlLibrary.BaseControls.FenvitoRadioListView();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chPreis = new System.Windows.Forms.ColumnHeader();
            this.chTermin = new System.Windows.Forms.ColumnHeader();
            this.chDateVon = new System.Windows.Forms.ColumnHeader();
            this.chDateBis = new System.Windows.Forms.ColumnHeader();
            this.chPreisQuelle = new System.Windows.Forms.ColumnHeader();
            this.chQuellBelegTyp = new System.Windows.Forms.ColumnHeader();
            this.chPreisPro = new System.Windows.Forms.ColumnHeader();
            this.chEinheit = new System.Windows.Forms.ColumnHeader();
            this.chEinzelpreis = new System.Windows.Forms.ColumnHeader();
            this.rlvLieferanten = new WindowsControlLibrary.BaseControls.FenvitoRadioListView();
            this.chLieferant = new System.Windows.Forms.ColumnHeader();
            this.gbBestellung = new System.Windows.Forms.GroupBox();
            this.tcBelege = new WindowsControlLibrary.FenvitoTabControl();
            this.tabOffen = new System.Windows.Forms.TabPage();
            this.tabPreisanfragen = new System.Windows.Forms.TabPage();
            this.tabAnfragen = new System.Windows.Forms.TabPage();
            this.lvAnfragen = new WindowsControlLibrary.FenvitoListView();
            this.chABelegnummer = new System.Windows.Forms.ColumnHeader();
            this.chALieferant = new System.Windows.Forms.ColumnHeader();
            this.chAMenge = new System.Windows.Forms.ColumnHeader();
            this.chAEinzelpreis = new System.Windows.Forms.ColumnHeader();
            this.chARabatt = new System.Windows.Forms.ColumnHeader();
            this.chAGesamtpreis = new System.Windows.Forms.ColumnHeader();
            this.chALiefertermin = new System.Windows.Forms.ColumnHeader();
            this.chAZahlungsbedingungen = new System.Windows.Forms.ColumnHeader();
            this.buZuordnen = new WindowsControlLibrary.FenvitoButton();
            this.cbKurzText = new WindowsControlLibrary.FenvitoCheckBox();
            this.laKurzText = new WindowsControlLibrary.FenvitoLabel();
            this.rtbKurzText = new WindowsControlLibrary.FenvitoRichTextBox();
            this.cbNotiz = new WindowsControlLibrary.FenvitoCheckBox();
            this.cobArtikel = new WindowsControlLibrary.FenvitoComboBox();
            this.laBestellt = new WindowsControlLibrary.FenvitoLabel();
            this.dtBestellt = new WindowsControlLibrary.DecimalTextBox();
            this.buHinzufügen = new WindowsControlLibrary.FenvitoButton();
            this.buBestellen = new WindowsControlLibrary.FenvitoButton();
            this.laNotiz = new WindowsControlLibrary.FenvitoLabel();
            this.rtbNotiz = new WindowsControlLibrary.FenvitoRichTextBox();
            this.laLiefertermin = new WindowsControlLibrary.FenvitoLabel();
            this.laArtikel = new WindowsControlLibrary.FenvitoLabel();
            this.laMenge = new WindowsControlLibrary.FenvitoLabel();
            this.ucLiefertermin = new WindowsControlLibrary.FenvitoDatePicker();
            this.tbArtikelBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
            this.ucMenge = new WindowsControlLibrary.EinheitenControl();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.cbBezeichnung = new WindowsControlLibrary.FenvitoCheckBox();
            this.lvOffeneBelege = new BelegeModul.BelegeListView();
            this.lvPreisanfragen = new BelegeModul.BelegeListView();
            this.chEinzelpreisAnfrage = new System.Windows.Forms.ColumnHeader();
            this.chGesamtpreisAnfrage = new System.Windows.Forms.ColumnHeader();
            this.ucArtikel = new ArtikelModul.ArtikelPicker();
            this.chABez = new System.Windows.Forms.ColumnHeader();
            this.groupBox1.SuspendLayout();
            this.gbBelege.SuspendLayout();
            this.gbLieferanten.SuspendLayout();
            this.gbBestellung.SuspendLayout();
            this.tcBelege.SuspendLayout();
            this.tabOffen.SuspendLayout();
            this.tabPreisanfragen.SuspendLayout();
            this.tabAnfragen.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.gbBelege);
            this.groupBox1.Controls.Add(this.gbLieferanten);
            this.groupBox1.Controls.Add(this.gbBestellung);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(790, 647);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // gbBelege
            // 
            this.gbBelege.Controls.Add(this.dtAusschuss);
            this.gbBelege.Controls.Add(this.laAusschuss);
            this.gbBelege.Controls.Add(this.dtGutmenge);
            this.gbBelege.Controls.Add(this.laGutmenge);
            this.gbBelege.Controls.Add(this.lvWareneingang);
            this.gbBelege.Controls.Add(this.laWaren);
            this.gbBelege.Controls.Add(this.dtZurück);
            this.gbBelege.Controls.Add(this.laZurück);
            this.gbBelege.Controls.Add(this.laWaren2);
            this.gbBelege.Controls.Add(this.laMenge2);
            this.gbBelege.Controls.Add(this.laEingang);
            this.gbBelege.Controls.Add(this.dtEingang);
            this.gbBelege.Controls.Add(this.ucZurückMenge);
            this.gbBelege.Controls.Add(this.buZurück);
            this.gbBelege.Location = new System.Drawing.Point(6, 492);
            this.gbBelege.Name = "gbBelege";
            this.gbBelege.Size = new System.Drawing.Size(778, 148);
            this.gbBelege.TabIndex = 3;
            this.gbBelege.TabStop = false;
            this.gbBelege.Text = "Zurückgemeldet";
            // 
            // dtAusschuss
            // 
            this.dtAusschuss.BackColor = System.Drawing.Color.Beige;
            this.dtAusschuss.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtAusschuss.Location = new System.Drawing.Point(648, 122);
            this.dtAusschuss.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtAusschuss.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.dtAusschuss.Name = "dtAusschuss";
            this.dtAusschuss.Protected = true;
            this.dtAusschuss.ReadOnly = true;
            this.dtAusschuss.Size = new System.Drawing.Size(88, 21);
            this.dtAusschuss.TabIndex = 1037;
            this.dtAusschuss.TabStop = false;
            this.dtAusschuss.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // laAusschuss
            // 
            this.laAusschuss.AutoSize = true;
            this.laAusschuss.Location = new System.Drawing.Point(600, 107);
            this.laAusschuss.Name = "laAusschuss";
            this.laAusschuss.Size = new System.Drawing.Size(69, 15);
            this.laAusschuss.TabIndex = 1036;
            this.laAusschuss.Text = "Ausschuss";
            this.laAusschuss.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtGutmenge
            // 
            this.dtGutmenge.BackColor = System.Drawing.Color.Beige;
            this.dtGutmenge.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtGutmenge.Location = new System.Drawing.Point(648, 86);
            this.dtGutmenge.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtGutmenge.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.dtGutmenge.Name = "dtGutmenge";
            this.dtGutmenge.Protected = true;
            this.dtGutmenge.ReadOnly = true;
            this.dtGutmenge.Size = new System.Drawing.Size(88, 21);
            this.dtGutmenge.TabIndex = 1035;
            this.dtGutmenge.TabStop = false;
            this.dtGutmenge.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // laGutmenge
            // 
            this.laGutmenge.AutoSize = true;
            this.laGutmenge.Location = new System.Drawing.Point(600, 69);
            this.laGutmenge.Name = "laGutmenge";
            this.laGutmenge.Size = new System.Drawing.Size(144, 15);
            this.laGutmenge.TabIndex = 1034;
            this.laGutmenge.Text = "Gutmenge + Mehrmenge";
            this.laGutmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvWareneingang
            // 
            this.lvWareneingang.AllowColumnReorder = true;
            this.lvWareneingang.BackColor = System.Drawing.Color.Beige;
            this.lvWareneingang.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chWEBeleg,
            this.chWEMenge,
            this.chWEDatum});
            this.lvWareneingang.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvWareneingang.FullRowSelect = true;
            this.lvWareneingang.GridLines = true;
            this.lvWareneingang.HideSelection = false;
            this.lvWareneingang.Location = new System.Drawing.Point(56, 20);
            this.lvWareneingang.Name = "lvWareneingang";
            this.lvWareneingang.Protected = true;
            this.lvWareneingang.Size = new System.Drawing.Size(536, 123);
            this.lvWareneingang.TabIndex = 1016;
            this.lvWareneingang.UseCompatibleStateImageBehavior = false;
            this.lvWareneingang.View = System.Windows.Forms.View.Details;
            this.lvWareneingang.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvWareneingang_ItemCheck);
            this.lvWareneingang.DoubleClick += new System.EventHandler(this.lvWareneingang_DoubleClick);
            // 
            // chWEBeleg
            // 
            this.chWEBeleg.Text = "Beleg";
            this.chWEBeleg.Width = 127;
            // 
            // chWEMenge
            // 
            this.chWEMenge.Text = "Menge";
            this.chWEMenge.Width = 97;
            // 
            // chWEDatum
            // 
            this.chWEDatum.Text = "Datum";
            this.chWEDatum.Width = 139;
            // 
            // laWaren
            // 
            this.laWaren.AutoSize = true;
            this.laWaren.Location = new System.Drawing.Point(6, 20);
            this.laWaren.Name = "laWaren";
            this.laWaren.Size = new System.Drawing.Size(47, 15);
            this.laWaren.TabIndex = 1029;
            this.laWaren.Text = "Waren-";
            this.laWaren.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtZurück
            // 
            this.dtZurück.BackColor = System.Drawing.Color.Beige;
            this.dtZurück.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtZurück.Location = new System.Drawing.Point(648, 46);
            this.dtZurück.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtZurück.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.dtZurück.Name = "dtZurück";
            this.dtZurück.Protected = true;
            this.dtZurück.ReadOnly = true;
            this.dtZurück.Size = new System.Drawing.Size(88, 21);
            this.dtZurück.TabIndex = 1032;
            this.dtZurück.TabStop = false;
            this.dtZurück.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // laZurück
            // 
            this.laZurück.Location = new System.Drawing.Point(600, 8);
            this.laZurück.Name = "laZurück";
            this.laZurück.Size = new System.Drawing.Size(112, 38);
            this.laZurück.TabIndex = 1030;
            this.laZurück.Text = "Zurückgemeldet (ohne Mehrmenge)";
            this.laZurück.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laWaren2
            // 
            this.laWaren2.AutoSize = true;
            this.laWaren2.Location = new System.Drawing.Point(6, 32);
            this.laWaren2.Name = "laWaren2";
            this.laWaren2.Size = new System.Drawing.Size(52, 15);
            this.laWaren2.TabIndex = 1033;
            this.laWaren2.Text = "eingang";
            this.laWaren2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laMenge2
            // 
            this.laMenge2.AutoSize = true;
            this.laMenge2.Location = new System.Drawing.Point(6, 22);
            this.laMenge2.Name = "laMenge2";
            this.laMenge2.Size = new System.Drawing.Size(44, 15);
            this.laMenge2.TabIndex = 1029;
            this.laMenge2.Text = "Menge";
            this.laMenge2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.laMenge2.Visible = false;
            // 
            // laEingang
            // 
            this.laEingang.AutoSize = true;
            this.laEingang.Location = new System.Drawing.Point(424, 96);
            this.laEingang.Name = "laEingang";
            this.laEingang.Size = new System.Drawing.Size(145, 15);
            this.laEingang.TabIndex = 1031;
            this.laEingang.Text = "Menge im Wareneingang";
            this.laEingang.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.laEingang.Visible = false;
            // 
            // dtEingang
            // 
            this.dtEingang.BackColor = System.Drawing.Color.Beige;
            this.dtEingang.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtEingang.Location = new System.Drawing.Point(469, 114);
            this.dtEingang.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtEingang.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.dtEingang.Name = "dtEingang";
            this.dtEingang.Protected = true;
            this.dtEingang.ReadOnly = true;
            this.dtEingang.Size = new System.Drawing.Size(88, 21);
            this.dtEingang.TabIndex = 1029;
            this.dtEingang.TabStop = false;
            this.dtEingang.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.dtEingang.Visible = false;
            // 
            // ucZurückMenge
            // 
            this.ucZurückMenge.ComboboxProtected = false;
            this.ucZurückMenge.EinheitenListe = null;
            this.ucZurückMenge.Location = new System.Drawing.Point(60, 24);
            this.ucZurückMenge.Name = "ucZurückMenge";
            this.ucZurückMenge.Protected = false;
            this.ucZurückMenge.Size = new System.Drawing.Size(168, 23);
            this.ucZurückMenge.TabIndex = 1029;
            this.ucZurückMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucZurückMenge.TextboxProtected = false;
            this.ucZurückMenge.TextboxProtectedSperre = false;
            this.ucZurückMenge.Visible = false;
            // 
            // buZurück
            // 
            this.buZurück.Location = new System.Drawing.Point(384, 112);
            this.buZurück.Name = "buZurück";
            this.buZurück.Size = new System.Drawing.Size(168, 23);
            this.buZurück.TabIndex = 1026;
            this.buZurück.Text = "Zurückmelden";
            this.buZurück.Click += new System.EventHandler(this.buZurück_Click);
            // 
            // gbLieferanten
            // 
            this.gbLieferanten.Controls.Add(this.lvStaffeln);
            this.gbLieferanten.Controls.Add(this.rlvLieferanten);
            this.gbLieferanten.Location = new System.Drawing.Point(6, 8);
            this.gbLieferanten.Name = "gbLieferanten";
            this.gbLieferanten.Size = new System.Drawing.Size(778, 150);
            this.gbLieferanten.TabIndex = 1;
            this.gbLieferanten.TabStop = false;
            this.gbLieferanten.Text = "Anbieterliste";
            // 
            // lvStaffeln
            // 
            this.lvStaffeln.AllowColumnReorder = true;
            this.lvStaffeln.BackColor = System.Drawing.SystemColors.Window;
            this.lvStaffeln.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMenge,
            this.chPreis,
            this.chTermin,
            this.chDateVon,
            this.chDateBis,
            this.chPreisQuelle,
            this.chQuellBelegTyp,
            this.chPreisPro,
            this.chEinheit,
            this.chEinzelpreis});
            this.lvStaffeln.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvStaffeln.FullRowSelect = true;
            this.lvStaffeln.GridLines = true;
            this.lvStaffeln.HideSelection = false;
            this.lvStaffeln.Location = new System.Drawing.Point(298, 19);
            this.lvStaffeln.Name = "lvStaffeln";
            this.lvStaffeln.Protected = false;
            this.lvStaffeln.Size = new System.Drawing.Size(472, 126);
            this.lvStaffeln.TabIndex = 2;
            this.lvStaffeln.UseCompatibleStateImageBehavior = false;
            this.lvStaffeln.View = System.Windows.Forms.View.Details;
            this.lvStaffeln.Click += new System.EventHandler(this.lvStaffeln_Click);
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            this.chMenge.Width = 81;
            // 
            // chPreis
            // 
            this.chPreis.Text = "Gesamtpreis";
            this.chPreis.Width = 87;
            // 
            // chTermin
            // 
            this.chTermin.Text = "Lieferzeit";
            this.chTermin.Width = 123;
            // 
            // chDateVon
            // 
            this.chDateVon.Text = "von";
            // 
            // chDateBis
            // 
            this.chDateBis.Text = "bis";
            // 
            // chPreisQuelle
            // 
            this.chPreisQuelle.Text = "Beleg-Nr.";
            // 
            // chQuellBelegTyp
            // 
            this.chQuellBelegTyp.Text = "Belegtyp";
            // 
            // chPreisPro
            // 
            this.chPreisPro.Text = "Preis Pro";
            // 
            // chEinheit
            // 
            this.chEinheit.Text = "Einheit";
            // 
            // chEinzelpreis
            // 
            this.chEinzelpreis.Text = "Einzelpreis";
            this.chEinzelpreis.Width = 87;
            // 
            // rlvLieferanten
            // 
            this.rlvLieferanten.AllowColumnReorder = true;
            this.rlvLieferanten.BackColor = System.Drawing.SystemColors.Window;
            this.rlvLieferanten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chLieferant});
            this.rlvLieferanten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rlvLieferanten.FullRowSelect = true;
            this.rlvLieferanten.GridLines = true;
            this.rlvLieferanten.HideSelection = false;
            this.rlvLieferanten.Location = new System.Drawing.Point(6, 19);
            this.rlvLieferanten.Name = "rlvLieferanten";
            this.rlvLieferanten.Protected = false;
            this.rlvLieferanten.Size = new System.Drawing.Size(286, 126);
            this.rlvLieferanten.TabIndex = 1;
            this.rlvLieferanten.UseCompatibleStateImageBehavior = false;
            this.rlvLieferanten.View = System.Windows.Forms.View.Details;
            this.rlvLieferanten.Click += new System.EventHandler(this.rlvLieferanten_Click);
            // 
            // chLieferant
            // 
            this.chLieferant.Text = "Lieferant";
            this.chLieferant.Width = 275;
            // 
            // gbBestellung
            // 
            this.gbBestellung.Controls.Add(this.cbBezeichnung);
            this.gbBestellung.Controls.Add(this.rtbNotiz);
            this.gbBestellung.Controls.Add(this.tcBelege);
            this.gbBestellung.Controls.Add(this.buZuordnen);
            this.gbBestellung.Controls.Add(this.cbKurzText);
            this.gbBestellung.Controls.Add(this.laKurzText);
            this.gbBestellung.Controls.Add(this.rtbKurzText);
            this.gbBestellung.Controls.Add(this.cbNotiz);
            this.gbBestellung.Controls.Add(this.cobArtikel);
            this.gbBestellung.Controls.Add(this.laBestellt);
            this.gbBestellung.Controls.Add(this.dtBestellt);
            this.gbBestellung.Controls.Add(this.buHinzufügen);
            this.gbBestellung.Controls.Add(this.buBestellen);
            this.gbBestellung.Controls.Add(this.laNotiz);
            this.gbBestellung.Controls.Add(this.laLiefertermin);
            this.gbBestellung.Controls.Add(this.laArtikel);
            this.gbBestellung.Controls.Add(this.laMenge);
            this.gbBestellung.Controls.Add(this.ucLiefertermin);
            this.gbBestellung.Controls.Add(this.tbArtikelBezeichnung);
            this.gbBestellung.Controls.Add(this.ucMenge);
            this.gbBestellung.Controls.Add(this.ucArtikel);
            this.gbBestellung.Location = new System.Drawing.Point(6, 160);
            this.gbBestellung.Name = "gbBestellung";
            this.gbBestellung.Size = new System.Drawing.Size(778, 330);
            this.gbBestellung.TabIndex = 2;
            this.gbBestellung.TabStop = false;
            this.gbBestellung.Text = "Bestellung";
            // 
            // tcBelege
            // 
            this.tcBelege.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tcBelege.ControlGuid = new System.Guid("76fe1d90-8912-45bf-8dd7-c3a493ab97bd");
            this.tcBelege.Controls.Add(this.tabOffen);
            this.tcBelege.Controls.Add(this.tabPreisanfragen);
            this.tcBelege.Controls.Add(this.tabAnfragen);
            this.tcBelege.Location = new System.Drawing.Point(49, 152);
            this.tcBelege.Name = "tcBelege";
            this.tcBelege.SelectedIndex = 0;
            this.tcBelege.Size = new System.Drawing.Size(550, 170);
            this.tcBelege.TabIndex = 1033;
            this.tcBelege.SelectedIndexChanged += new System.EventHandler(this.tcBelege_SelectedIndexChanged);
            // 
            // tabOffen
            // 
            this.tabOffen.Controls.Add(this.lvOffeneBelege);
            this.tabOffen.Location = new System.Drawing.Point(4, 24);
            this.tabOffen.Name = "tabOffen";
            this.tabOffen.Padding = new System.Windows.Forms.Padding(3);
            this.tabOffen.Size = new System.Drawing.Size(542, 142);
            this.tabOffen.TabIndex = 0;
            this.tabOffen.Text = "Offene Belege";
            this.tabOffen.UseVisualStyleBackColor = true;
            // 
            // tabPreisanfragen
            // 
            this.tabPreisanfragen.Controls.Add(this.lvPreisanfragen);
            this.tabPreisanfragen.Location = new System.Drawing.Point(4, 24);
            this.tabPreisanfragen.Name = "tabPreisanfragen";
            this.tabPreisanfragen.Padding = new System.Windows.Forms.Padding(3);
            this.tabPreisanfragen.Size = new System.Drawing.Size(542, 142);
            this.tabPreisanfragen.TabIndex = 1;
            this.tabPreisanfragen.Text = "Preisanfragen - Belege";
            this.tabPreisanfragen.UseVisualStyleBackColor = true;
            // 
            // tabAnfragen
            // 
            this.tabAnfragen.Controls.Add(this.lvAnfragen);
            this.tabAnfragen.Location = new System.Drawing.Point(4, 24);
            this.tabAnfragen.Name = "tabAnfragen";
            this.tabAnfragen.Size = new System.Drawing.Size(542, 142);
            this.tabAnfragen.TabIndex = 2;
            this.tabAnfragen.Text = "Preisanfragen - Positionen";
            this.tabAnfragen.UseVisualStyleBackColor = true;
            // 
            // lvAnfragen
            // 
            this.lvAnfragen.AllowColumnReorder = true;
            this.lvAnfragen.BackColor = System.Drawing.SystemColors.Window;
            this.lvAnfragen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chABelegnummer,
            this.chALieferant,
            this.chAMenge,
            this.chAEinzelpreis,
            this.chARabatt,
            this.chAGesamtpreis,
            this.chALiefertermin,
            this.chAZahlungsbedingungen,
            this.chABez});
            this.lvAnfragen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAnfragen.FullRowSelect = true;
            this.lvAnfragen.GridLines = true;
            this.lvAnfragen.HideSelection = false;
            this.lvAnfragen.Location = new System.Drawing.Point(3, 3);
            this.lvAnfragen.Name = "lvAnfragen";
            this.lvAnfragen.Protected = false;
            this.lvAnfragen.Size = new System.Drawing.Size(536, 136);
            this.lvAnfragen.TabIndex = 0;
            this.lvAnfragen.UseCompatibleStateImageBehavior = false;
            this.lvAnfragen.View = System.Windows.Forms.View.Details;
            this.lvAnfragen.ItemActivate += new System.EventHandler(this.lvAnfragen_ItemActivate);
            // 
            // chABelegnummer
            // 
            this.chABelegnummer.Text = "Preisanfrage";
            this.chABelegnummer.Width = 92;
            // 
            // chALieferant
            // 
            this.chALieferant.Text = "Lieferant";
            this.chALieferant.Width = 131;
            // 
            // chAMenge
            // 
            this.chAMenge.Text = "Menge";
            this.chAMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAMenge.Width = 115;
            // 
            // chAEinzelpreis
            // 
            this.chAEinzelpreis.Text = "Einzelpreis";
            this.chAEinzelpreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAEinzelpreis.Width = 92;
            // 
            // chARabatt
            // 
            this.chARabatt.Text = "Rabatt";
            this.chARabatt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chARabatt.Width = 86;
            // 
            // chAGesamtpreis
            // 
            this.chAGesamtpreis.Text = "Gesamtpreis";
            this.chAGesamtpreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAGesamtpreis.Width = 103;
            // 
            // chALiefertermin
            // 
            this.chALiefertermin.Text = "Liefertermin";
            this.chALiefertermin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chALiefertermin.Width = 80;
            // 
            // buZuordnen
            // 
            this.buZuordnen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buZuordnen.Location = new System.Drawing.Point(608, 258);
            this.buZuordnen.Name = "buZuordnen";
            this.buZuordnen.Size = new System.Drawing.Size(162, 23);
            this.buZuordnen.TabIndex = 17;
            this.buZuordnen.Text = "BE zuordnen";
            this.buZuordnen.UseVisualStyleBackColor = true;
            this.buZuordnen.Click += new System.EventHandler(this.buZuordnen_Click);
            // 
            // cbKurzText
            // 
            this.cbKurzText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbKurzText.AutoSize = true;
            this.cbKurzText.Location = new System.Drawing.Point(404, 96);
            this.cbKurzText.Name = "cbKurzText";
            this.cbKurzText.Size = new System.Drawing.Size(15, 14);
            this.cbKurzText.TabIndex = 9;
            this.cbKurzText.UseVisualStyleBackColor = true;
            this.cbKurzText.CheckedChanged += new System.EventHandler(this.cbKurzText_CheckedChanged_1);
            // 
            // laKurzText
            // 
            this.laKurzText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.laKurzText.AutoSize = true;
            this.laKurzText.Location = new System.Drawing.Point(387, 76);
            this.laKurzText.Name = "laKurzText";
            this.laKurzText.Size = new System.Drawing.Size(49, 15);
            this.laKurzText.TabIndex = 1032;
            this.laKurzText.Text = "Kurztext";
            this.laKurzText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rtbKurzText
            // 
            this.rtbKurzText.AcceptsTab = true;
            this.rtbKurzText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rtbKurzText.HideSelection = false;
            this.rtbKurzText.Location = new System.Drawing.Point(437, 76);
            this.rtbKurzText.Name = "rtbKurzText";
            this.rtbKurzText.Protected = false;
            this.rtbKurzText.Size = new System.Drawing.Size(330, 74);
            this.rtbKurzText.TabIndex = 10;
            this.rtbKurzText.TabStop = false;
            this.rtbKurzText.Text = "";
            // 
            // cbNotiz
            // 
            this.cbNotiz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbNotiz.AutoSize = true;
            this.cbNotiz.Location = new System.Drawing.Point(16, 96);
            this.cbNotiz.Name = "cbNotiz";
            this.cbNotiz.Size = new System.Drawing.Size(15, 14);
            this.cbNotiz.TabIndex = 7;
            this.cbNotiz.UseVisualStyleBackColor = true;
            this.cbNotiz.CheckedChanged += new System.EventHandler(this.cbNotiz_CheckedChanged);
            // 
            // cobArtikel
            // 
            this.cobArtikel.FormattingEnabled = true;
            this.cobArtikel.Location = new System.Drawing.Point(260, 21);
            this.cobArtikel.Name = "cobArtikel";
            this.cobArtikel.Size = new System.Drawing.Size(210, 23);
            this.cobArtikel.TabIndex = 2;
            this.cobArtikel.SelectedIndexChanged += new System.EventHandler(this.cobArtikel_SelectedIndexChanged);
            // 
            // laBestellt
            // 
            this.laBestellt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.laBestellt.AutoSize = true;
            this.laBestellt.Location = new System.Drawing.Point(608, 158);
            this.laBestellt.Name = "laBestellt";
            this.laBestellt.Size = new System.Drawing.Size(133, 15);
            this.laBestellt.TabIndex = 1028;
            this.laBestellt.Text = "Menge in Bestellungen";
            this.laBestellt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtBestellt
            // 
            this.dtBestellt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dtBestellt.BackColor = System.Drawing.Color.Beige;
            this.dtBestellt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtBestellt.Location = new System.Drawing.Point(647, 178);
            this.dtBestellt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtBestellt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.dtBestellt.Name = "dtBestellt";
            this.dtBestellt.Protected = true;
            this.dtBestellt.ReadOnly = true;
            this.dtBestellt.Size = new System.Drawing.Size(88, 21);
            this.dtBestellt.TabIndex = 1027;
            this.dtBestellt.TabStop = false;
            this.dtBestellt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // buHinzufügen
            // 
            this.buHinzufügen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buHinzufügen.Location = new System.Drawing.Point(608, 218);
            this.buHinzufügen.Name = "buHinzufügen";
            this.buHinzufügen.Size = new System.Drawing.Size(162, 23);
            this.buHinzufügen.TabIndex = 16;
            this.buHinzufügen.Text = "Hinzufügen";
            this.buHinzufügen.Click += new System.EventHandler(this.buHinzufügen_Click);
            // 
            // buBestellen
            // 
            this.buBestellen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buBestellen.Location = new System.Drawing.Point(608, 298);
            this.buBestellen.Name = "buBestellen";
            this.buBestellen.Size = new System.Drawing.Size(162, 23);
            this.buBestellen.TabIndex = 18;
            this.buBestellen.Text = "??????";
            // 
            // laNotiz
            // 
            this.laNotiz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.laNotiz.AutoSize = true;
            this.laNotiz.Location = new System.Drawing.Point(6, 76);
            this.laNotiz.Name = "laNotiz";
            this.laNotiz.Size = new System.Drawing.Size(34, 15);
            this.laNotiz.TabIndex = 1023;
            this.laNotiz.Text = "Notiz";
            this.laNotiz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rtbNotiz
            // 
            this.rtbNotiz.AcceptsTab = true;
            this.rtbNotiz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rtbNotiz.HideSelection = false;
            this.rtbNotiz.Location = new System.Drawing.Point(56, 76);
            this.rtbNotiz.Name = "rtbNotiz";
            this.rtbNotiz.Protected = false;
            this.rtbNotiz.Size = new System.Drawing.Size(325, 74);
            this.rtbNotiz.TabIndex = 8;
            this.rtbNotiz.TabStop = false;
            this.rtbNotiz.Text = "";
            // 
            // laLiefertermin
            // 
            this.laLiefertermin.AutoSize = true;
            this.laLiefertermin.Location = new System.Drawing.Point(6, 51);
            this.laLiefertermin.Name = "laLiefertermin";
            this.laLiefertermin.Size = new System.Drawing.Size(41, 15);
            this.laLiefertermin.TabIndex = 1022;
            this.laLiefertermin.Text = "Liefer.";
            this.laLiefertermin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laArtikel
            // 
            this.laArtikel.AutoSize = true;
            this.laArtikel.Location = new System.Drawing.Point(216, 24);
            this.laArtikel.Name = "laArtikel";
            this.laArtikel.Size = new System.Drawing.Size(40, 15);
            this.laArtikel.TabIndex = 1021;
            this.laArtikel.Text = "Artikel";
            this.laArtikel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laMenge
            // 
            this.laMenge.AutoSize = true;
            this.laMenge.Location = new System.Drawing.Point(6, 25);
            this.laMenge.Name = "laMenge";
            this.laMenge.Size = new System.Drawing.Size(44, 15);
            this.laMenge.TabIndex = 1020;
            this.laMenge.Text = "Menge";
            this.laMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucLiefertermin
            // 
            this.ucLiefertermin.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucLiefertermin.Location = new System.Drawing.Point(56, 49);
            this.ucLiefertermin.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucLiefertermin.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucLiefertermin.Name = "ucLiefertermin";
            this.ucLiefertermin.Size = new System.Drawing.Size(86, 24);
            this.ucLiefertermin.TabIndex = 4;
            // 
            // tbArtikelBezeichnung
            // 
            this.tbArtikelBezeichnung.Location = new System.Drawing.Point(260, 48);
            this.tbArtikelBezeichnung.Name = "tbArtikelBezeichnung";
            this.tbArtikelBezeichnung.Size = new System.Drawing.Size(508, 21);
            this.tbArtikelBezeichnung.TabIndex = 5;
            // 
            // ucMenge
            // 
            this.ucMenge.ComboboxProtected = false;
            this.ucMenge.EinheitenListe = null;
            this.ucMenge.Location = new System.Drawing.Point(56, 22);
            this.ucMenge.Name = "ucMenge";
            this.ucMenge.Protected = false;
            this.ucMenge.Size = new System.Drawing.Size(152, 23);
            this.ucMenge.TabIndex = 1;
            this.ucMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMenge.TextboxProtected = false;
            this.ucMenge.TextboxProtectedSperre = false;
            // 
            // cbBezeichnung
            // 
            this.cbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbBezeichnung.Location = new System.Drawing.Point(478, 22);
            this.cbBezeichnung.Name = "cbBezeichnung";
            this.cbBezeichnung.Size = new System.Drawing.Size(292, 22);
            this.cbBezeichnung.TabIndex = 3;
            this.cbBezeichnung.Text = "Bezeichnung aus Position in Beleg übernehmen";
            this.cbBezeichnung.UseVisualStyleBackColor = true;
            this.cbBezeichnung.CheckedChanged += new System.EventHandler(this.cbBezeichnung_CheckedChanged);
            // 
            // lvOffeneBelege
            // 
            this.lvOffeneBelege.AllowColumnReorder = true;
            this.lvOffeneBelege.BackColor = System.Drawing.SystemColors.Window;
            this.lvOffeneBelege.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvOffeneBelege.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvOffeneBelege.FullRowSelect = true;
            this.lvOffeneBelege.GridLines = true;
            this.lvOffeneBelege.HideSelection = false;
            this.lvOffeneBelege.IsVerkauf = false;
            this.lvOffeneBelege.Location = new System.Drawing.Point(3, 3);
            this.lvOffeneBelege.Name = "lvOffeneBelege";
            this.lvOffeneBelege.Protected = false;
            this.lvOffeneBelege.Size = new System.Drawing.Size(536, 136);
            this.lvOffeneBelege.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvOffeneBelege.TabIndex = 12;
            this.lvOffeneBelege.UseCompatibleStateImageBehavior = false;
            this.lvOffeneBelege.View = System.Windows.Forms.View.Details;
            this.lvOffeneBelege.SelectedIndexChanged += new System.EventHandler(this.lvOffeneBelege_SelectedIndexChanged);
            // 
            // lvPreisanfragen
            // 
            this.lvPreisanfragen.AllowColumnReorder = true;
            this.lvPreisanfragen.BackColor = System.Drawing.SystemColors.Window;
            this.lvPreisanfragen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chEinzelpreisAnfrage,
            this.chGesamtpreisAnfrage});
            this.lvPreisanfragen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPreisanfragen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPreisanfragen.FullRowSelect = true;
            this.lvPreisanfragen.GridLines = true;
            this.lvPreisanfragen.HideSelection = false;
            this.lvPreisanfragen.IsVerkauf = false;
            this.lvPreisanfragen.Location = new System.Drawing.Point(3, 3);
            this.lvPreisanfragen.Name = "lvPreisanfragen";
            this.lvPreisanfragen.Protected = false;
            this.lvPreisanfragen.Size = new System.Drawing.Size(536, 136);
            this.lvPreisanfragen.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvPreisanfragen.TabIndex = 9;
            this.lvPreisanfragen.UseCompatibleStateImageBehavior = false;
            this.lvPreisanfragen.View = System.Windows.Forms.View.Details;
            this.lvPreisanfragen.QueryItem += new WindowsControlLibrary.QueryItemHandler(this.lvPreisanfragen_QueryItem);
            // 
            // chEinzelpreisAnfrage
            // 
            this.chEinzelpreisAnfrage.Text = "Einzelpreis";
            this.chEinzelpreisAnfrage.Width = 77;
            // 
            // chGesamtpreisAnfrage
            // 
            this.chGesamtpreisAnfrage.Text = "Gesamtpreis";
            this.chGesamtpreisAnfrage.Width = 89;
            // 
            // ucArtikel
            // 
            this.ucArtikel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucArtikel.Artikel = null;
            this.ucArtikel.ArtikelNummer = "";
            this.ucArtikel.ArtikelValidieren = true;
            this.ucArtikel.BezeichnungVisible = false;
            this.ucArtikel.Location = new System.Drawing.Point(188, 92);
            this.ucArtikel.Name = "ucArtikel";
            this.ucArtikel.Size = new System.Drawing.Size(104, 24);
            this.ucArtikel.TabIndex = 1001;
            // 
            // chABez
            // 
            this.chABez.Text = "Bezeichnung";
            this.chABez.Width = 150;
            // 
            // FremdfertigungsDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(790, 687);
            this.Controls.Add(this.groupBox1);
            this.Name = "FremdfertigungsDialog";
            this.Text = "Fremdleisterauswahl & Bestellung";
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.gbBelege.ResumeLayout(false);
            this.gbBelege.PerformLayout();
            this.gbLieferanten.ResumeLayout(false);
            this.gbBestellung.ResumeLayout(false);
            this.gbBestellung.PerformLayout();
            this.tcBelege.ResumeLayout(false);
            this.tabOffen.ResumeLayout(false);
            this.tabPreisanfragen.ResumeLayout(false);
            this.tabAnfragen.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Fills the price columns of each price request row from that request's first position
		/// (the row Tag is the document ID) whose article or catalog article belongs to variante;
		/// rows are left empty while variante is null.
		/// </summary>
		private void lvPreisanfragen_QueryItem(ListViewItem lvi, DataRecordEx dr) {
			if (variante == null) {
				return;
			}
			using (IDataReaderEx r = dbConn.getResultReaderEx("SELECT bap.fpeinzelpreis, bap.fpgesamtpreis FROM bestellungartikelpositionen bap WHERE bap.BestellungID = " + (int)lvi.Tag + " AND (bap.artikelid = " + variante.ID + " OR bap.lieferantenartikelstammid IN (SELECT lieferantenartikelstammid FROM lieferantenartikelstamm WHERE variantenid = " + variante.ID + ")) LIMIT 1")) {
				if (r.Read()) {
					lvi.SubItems[chEinzelpreisAnfrage.Index].Text = r.GetDecimal("fpeinzelpreis").ToString("n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS);
					lvi.SubItems[chGesamtpreisAnfrage.Index].Text = r.GetDecimal("fpgesamtpreis").ToString("n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS);
				}
			}
		}

		private void tcBelege_SelectedIndexChanged(object sender, EventArgs e) {
			// Adding stays locked when the flag is set or when either price request tab is active.
			buHinzufügen.Protected = (buHinzufügenProtected || (tcBelege.SelectedTab == tabPreisanfragen || tcBelege.SelectedTab == tabAnfragen));
			if (tcBelege.SelectedTab == tabAnfragen) {
				lvAnfragen.Items.Clear();
				// The position list is reloaded each time its tab is opened.
				ArrayList preisanfragen = PPS.Planung.Technologien.FremdleistungPreisanfrage.GetFremdleistungPreisanfragen(fap.TechPosID);
				int variantenID = -1;
				if (variante != null) variantenID = variante.ID;
				foreach (PPS.Planung.Technologien.FremdleistungPreisanfrage fpa in preisanfragen) {
					ListViewItem lvi = new ListViewItem(new string[lvAnfragen.Columns.Count]);
					lvi.SubItems[chABelegnummer.Index].Text = fpa.BelegNummer.ToString();
					lvi.SubItems[chALieferant.Index].Text = fpa.LieferantBezeichnung;
					lvi.SubItems[chAMenge.Index].Text = fpa.Menge.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenMaxNKS) + " " + fpa.Einheit;
					lvi.SubItems[chAEinzelpreis.Index].Text = fpa.Einzelpreis.ToString("n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS);
					lvi.SubItems[chARabatt.Index].Text = fpa.Rabatt.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenMaxNKS);
					lvi.SubItems[chAGesamtpreis.Index].Text = fpa.Gesamtpreis.ToString("n" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS);
					lvi.SubItems[chALiefertermin.Index].Text = fpa.Liefertermin.ToShortDateString();
					lvi.SubItems[chAZahlungsbedingungen.Index].Text = fpa.Zahlungsbedingungen;
					lvi.SubItems[chABez.Index].Text = fpa.Bezeichnung.Trim();
					lvi.Tag = fpa;
					// IDs above 1 are compared by article ID; otherwise, including the default -1,
					// the trimmed descriptions are compared. Rows that do not match are shown in
					// gray.
					if (variantenID > 1) {
						if (fpa.ArtikelID != variantenID) lvi.ForeColor = System.Drawing.Color.Gray;
					} else {
						if (tbArtikelBezeichnung.Text.Trim() != lvi.SubItems[chABez.Index].Text) lvi.ForeColor = System.Drawing.Color.Gray;
					}
					lvAnfragen.Items.Add(lvi);
				}
			}
		}

		private void lvAnfragen_ItemActivate(object sender, EventArgs e) {
			if (lvAnfragen.SelectedItems.Count == 0) return;

			IBeleg beleg = Belege.BelegLaden(User.Current, ((PPS.Planung.Technologien.FremdleistungPreisanfrage)lvAnfragen.SelectedItems[0].Tag).BelegID);
			// Only purchase documents open in the purchase editor; other document types are
			// ignored.
			if (BelegTypen.IsEinkaufbeleg(beleg.BelegTyp)) {
				EinkaufsBelegEditFormular dlg = new EinkaufsBelegEditFormular(beleg);
				dlg.ShowDialog();
			}
		}

		/// <summary>
		/// The checkbox is locked before its value is set, so its handler does not overwrite
		/// bBezeichnung. The direct article forces it checked and leaves it locked; other entries
		/// restore the preference and unlock it.
		/// </summary>
		private void cobArtikel_SelectedIndexChanged(object sender, EventArgs e) {
			cbBezeichnung.Protected = true;
			if (cobArtikel.SelectedItem != null && ((string)cobArtikel.SelectedItem) == direktartikelString) {
				cbBezeichnung.Checked = true;
				return;
			}
			cbBezeichnung.Checked = bBezeichnung;
			cbBezeichnung.Protected = false;
		}

		private void cbBezeichnung_CheckedChanged(object sender, EventArgs e) {
			// Only changes made while the box is unlocked update the stored preference.
			if (cbBezeichnung.Protected) return;
			bBezeichnung = cbBezeichnung.Checked;
		}

	}
}
