/*
 * Drives the payment-order form for open items, here mostly foreign transfers. Selecting an open
 * item loads it into the mask, and its foreign-payment details and report records fill the fields
 * and the two report-record list views. SpeichernAuslandszahlung writes the mask back. DTAZV
 * checks the whole order, asks for the debit account and a target file, then inside one database
 * transaction writes a header record, one record per payable item and a closing record, locks each
 * paid item and shows the protocol and cover-sheet reports. The handlers share aktOP,
 * aktZahlParameter, aktZahlung, tmpOP and the editiermodus flag.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Collections;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Data;
using FormularModul;
using WindowsControlLibrary.BaseControls;
using BuchungModul;
using Fenvito.Globalization;
using FiBuModul;

namespace Zahlungsverkehr {
	/// <summary>
	/// Zahlungsverkehrsaufträge
	/// </summary>
	public partial class ZahlungsverkehrFormular : FenvitoBaseForm {
		/// <summary>
		/// Handles a selection change in the open-item list. Nothing changes unless Speicherabfrage
		/// returns true, so pending edits of the previous item are dealt with before OPs is cleared
		/// and the new item is loaded.
		/// </summary>
		private void OPListView_SelectedIndexChanged(object sender, EventArgs e) {
			if (this.Speicherabfrage()) {
				this.OPs.Clear();
				if (this.ucSuchPanel.OPListView.SelectedItems.Count > 0) {
					// Edit mode is switched off only when pageflag is false; otherwise the current
					// edit state is kept while the new item loads.
					if (this.pageflag == false) {
						this.Editiermodus(false);
					}
					// The list item's Tag holds the open item's integer ID, which OPAusgewählt
					// uses to load aktOP.
					this.OPAusgewählt((int)this.ucSuchPanel.OPListView.SelectedItems[0].Tag);
					// Only warns: for column 1 with a partner whose type is "Kunde", a message is
					// shown, but the item stays selected and loaded.
					if (((this.ucSuchPanel.AusgewählteSpalte == 1) && (this.aktOP.Geschäftspartner != null)) && (this.aktOP.Geschäftspartner.Typ.Bezeichnung == "Kunde")) {
						MessageBox.Show("Kunden und Lieferanten dürfen nicht in einem Zahlungslauf erscheinen, sonst sind Folgefehler zu befürchten.");
					}
				}
				else {
					// With no selection, KeinOPAusgewählt resets the mask instead of loading an
					// item.
					this.KeinOPAusgewählt();
				}
				// Runs in both branches, so the toolbar always reflects the new selection state.
				this.UpdateButtons();
			}
		}

		// *********************************************************************************
		// ItemActivate-Event des OPListView
		// *********************************************************************************
		private void OPListView_ItemActivate(object sender, EventArgs e) {
			// Activating an item, for example by double-click or Enter, goes straight to the edit
			// path for the selected item.
			this.Bearbeiten();
		}

		
		// *********************************************************************************
		// Checked_Change-Event der Checkbox cbSkontoEinAus1.
		// *********************************************************************************
		private void cbSkontoEinAus1_CheckedChanged(object sender, EventArgs e) {
			this.MaskeAnpassen();
		}
		
		// *********************************************************************************
		// Validated_Event der Datums-Box dateBelegdatum
		// *********************************************************************************
		private void dateBelegdatum_Validated(object sender, EventArgs e) {
			// The skonto presets need a loaded item; without one the handler does nothing.
			if (this.aktOP == null) {
				return;
			}
			// Skontoeinstellung abhängig vom Datum verwalten
			if ((this.user.Datenbankverbindung.GetDate() <= this.aktOP.DatumMitSkonto1) && (this.aktOP.SkontoBetrag1 > 0)) {
				this.cbSkontoEinAus1.Checked = true;
			}
			else {
				if ((this.user.Datenbankverbindung.GetDate() <= this.aktOP.DatumMitSkonto2) && (this.aktOP.SkontoBetrag2 > 0)) {
					this.cbSkontoEinAus2.Checked = true;
				}
				else {
					if (this.aktZahlParameter.ImmerSkontoAbzug && this.aktOP.SkontoBetrag2 > 0) {
						this.cbSkontoEinAus2.Checked = true;
					}
					else {
						if (this.aktZahlParameter.ImmerSkontoAbzug && this.aktOP.SkontoBetrag1 > 0) {
							this.cbSkontoEinAus1.Checked = true;
						}
						else {
							// Kein Skontoabzug !
							this.cbSkontoEinAus1.Checked = false;
							this.cbSkontoEinAus2.Checked = false;
						}
					}
				}
			}
			// Re-applied after the boxes change so the mask matches the chosen discount.
			this.MaskeAnpassen();
		}

		// *********************************************************************************
		// Dispose-Methode zum Aufräumen aller im Designer erzeugten Ressourcen.
		// *********************************************************************************
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		// *********************************************************************************
		// Überschreibt die Methode OnClosed der Basisklasse.
		// Gibt evtl. das aktuelle Zahlungsdatenobjekt zur Bearbeitung frei.
		// *********************************************************************************
		protected override void OnClosed(EventArgs e) {
			// aktZahlParameter can be null if the form closes before payment parameters were
			// loaded; otherwise its edit lock is released before the base close runs.
			if (aktZahlParameter != null) {
				this.aktZahlParameter.LeaveEditmode();
			}
			base.OnClosed(e);
		}
		// *********************************************************************************
		// Die Methode wird immer dann aufgerufen wenn sich die Datenbearbeitung ändert.
		// Schaltet die gesamte Maske auf bearbeitbar/nicht bearbeitbar Modus um.
		// *********************************************************************************
		protected override void Editiermodus(bool editable) {
			// The flag stored here is read by cbIstNichtZahlungspflichtig_CheckedChanged to ignore
			// checkbox changes made while the mask is read-only.
			this.editiermodus = editable;
			this.SetEditable(this, editable);
			this.UpdateButtons();
		}

		#region Datenbehandlung Fremdwährungen

		// *********************************************************************************
		// Die Methode lädt die Auslandszahlungsdaten des aktuellen Objekts in die Maske.
		// *********************************************************************************
		private void MaskenLadenAuslandszahlung() {
						
			// Auslandsüberweisung
			this.Weisungsschlüssel = aktOP.AuslandsZV.Weisungsschlüssel;
			// Requires aktOP and its AuslandsZV to be loaded; every value comes from that object.
			this.tbZusatzinfo.Text = aktOP.AuslandsZV.ZusatzInfo;
			this.cbAngabenBeschränken.Checked = aktOP.AuslandsZV.AngabenBeschränken;
			// Entgelt02 and Entgelt01 map to their radio buttons; every other value shows as
			// Entgelt00. SpeichernAuslandszahlung applies the same mapping in reverse.
			if (aktOP.AuslandsZV.Kostenverrechnung == Kostenverrechnung.Entgelt02) {
				raEntgelt_02.Checked = true;
			}
			else {
				if (aktOP.AuslandsZV.Kostenverrechnung == Kostenverrechnung.Entgelt01) {
					raEntgelt_01.Checked = true;
				}
				else {
					raEntgelt_00.Checked = true;
				}
			}
			this.tbAnsprechpartner.Text = aktOP.AuslandsZV.Ansprechpartner;
			// The checkbox is the inverse of IstZahlungspflichtig, and saving inverts it back.
			this.cbIstNichtZahlungspflichtig.Checked = !aktOP.AuslandsZV.IstZahlungspflichtig;
			this.tbBundeslandnummer.Text = aktOP.AuslandsZV.Bundesland;
			this.tbFirmennummer.Text = aktOP.AuslandsZV.Firmennummer;
			// An empty stored key is replaced by a default chosen from the selected transfer type;
			// a stored key is shown unchanged.
			if (aktOP.AuslandsZV.Zahlungsartschlüssel == "") {
				if (ucSuchPanel.ÜberweisungsArt == "EUE-Überweisung") {
					this.tbZahlungsart.Text = "11";
				}
				else {
					if (ucSuchPanel.ÜberweisungsArt == "EU-Standardüberweisung") {
						this.tbZahlungsart.Text = "15";
					}
					else {
						this.tbZahlungsart.Text = "00";
					}
				}
			}
			else {
				this.tbZahlungsart.Text = aktOP.AuslandsZV.Zahlungsartschlüssel;
			}
			// The report-record list views are refilled for the same item, so they always match
			// the loaded item.
			this.MeldedatensätzeLaden();
		}

		// *********************************************************************************
		// Die Methode lädt die Meldedatensätze des aktuellen Zahlungsvorgangs in die
		// Listviews
		// *********************************************************************************
		private void MeldedatensätzeLaden() {
			FenvitoDataTable zdt;
			ListViewItem lvItem;

			// Listviews leeren
			this.lvSonstiges.Empty();
			this.lvTransithandel.Empty();
			zdt = aktOP.AuslandsZV.Meldedatensätze;
			if (zdt.RowCount == 0) {
				return;
			}
			// Walks the table with its cursor (EOF/Next); each row goes to exactly one of the two
			// views, based on bTransithandel.
			while (!zdt.EOF) {
				if (zdt.GetBoolean("bTransithandel") == true) {
					// The string array sized to the column count creates one sub-item per column,
					// so each SubItems index taken from a column header is valid.
					lvItem = new ListViewItem(new String[lvTransithandel.Columns.Count]);
					// The running number is the view's item count before the add, so rows are
					// numbered 0, 1, 2 … within each view.
					lvItem.SubItems[this.chNummerT.Index].Text = lvTransithandel.Items.Count.ToString();
					lvItem.SubItems[this.chBezeichnungE.Index].Text = zdt.GetString("aWarenbezeichnungE");
					lvItem.SubItems[this.chBezeichnungV.Index].Text = zdt.GetString("aWarenbezeichnungV");
					// A missing due date shows as an empty cell instead of failing on the Date
					// access.
					lvItem.SubItems[this.chFällig.Index].Text = (zdt.GetFenvitoDate("dateFallig") != null) ? zdt.GetFenvitoDate("dateFallig").Date.ToShortDateString() : "";
					lvItem.SubItems[this.chKapitelNrE.Index].Text = zdt.GetString("KapitelNrE");
					lvItem.SubItems[this.chKapitelNrV.Index].Text = zdt.GetString("KapitelNrV");
					lvItem.SubItems[this.chLandE.Index].Text = zdt.GetString("aLand1");
					lvItem.SubItems[this.chPreisE.Index].Text = zdt.GetDecimal("fpBetrag").ToString("n2");
					// Only one status is shown, in this order of priority: sale to non-residents,
					// sale to residents, domestic storage, otherwise foreign storage.
					if (zdt.GetBoolean("bVerkaufAnFremde")) {
						lvItem.SubItems[this.chStatus.Index].Text = "Verkauf an Fremde".Translate();
					}
					else if (zdt.GetBoolean("bVerkaufAnAnsaessige")) {
						lvItem.SubItems[this.chStatus.Index].Text = "Verkauf an Ansässige".Translate();
					}
					else if (zdt.GetBoolean("bLagerInland")) {
						lvItem.SubItems[this.chStatus.Index].Text = "Lager Inland".Translate();
					}
					else {
						lvItem.SubItems[this.chStatus.Index].Text = "Lager Ausland".Translate();
					}
					lvItem.SubItems[this.chVerkaufsland.Index].Text = zdt.GetString("aLand2");
					lvItem.SubItems[this.chVerkaufspreis.Index].Text = zdt.GetDecimal("fpVerkaufspreis").ToString("n2");
					lvItem.SubItems[this.chAngabenT.Index].Text = zdt.GetString("aAngaben");
					// The record ID in Tag is what lvTransithandel_ItemBearbeiten reads to open
					// the record for editing.
					lvItem.Tag = zdt.GetInt32("OPMeldedatensatzID");
					lvTransithandel.Items.Add(lvItem);
				}
				else {
					lvItem = new ListViewItem(new String[lvSonstiges.Columns.Count]);
					lvItem.SubItems[this.chNummerS.Index].Text = lvSonstiges.Items.Count.ToString();

					// Da im OPMeldedatensätzen die Namen der Referenz-Tabellen nicht angezeigt werden
					// dürfen (Hansführungsgebrauchs-Anweisung zum Auwendungsdatenteil).
					lvItem.SubItems[this.chBelegart.Index].Text = Belegart.GetByID(zdt.GetInt32("eBelegart")).Bezeichnung;

					lvItem.SubItems[this.chKennzahl.Index].Text = zdt.GetString("Kennzahl");
					lvItem.SubItems[this.chGläubigerland.Index].Text = zdt.GetString("aLand1");
					lvItem.SubItems[this.chBetrag.Index].Text = zdt.GetDecimal("fpBetrag").ToString("n2");
					lvItem.SubItems[this.chAnlageland.Index].Text = zdt.GetString("aLand2");
					lvItem.SubItems[this.chAngaben.Index].Text = zdt.GetString("aAngaben");
					lvSonstiges.Items.Add(lvItem);
					lvItem.Tag = zdt.GetInt32("OPMeldedatensatzID");
				}
				zdt.Next();
			}
		}
		// *********************************************************************************
		// Die Methode speichert die Auslandszahlungsdaten des aktuellen Objekts 
		// *********************************************************************************
		private void SpeichernAuslandszahlung(OffenePosten op) {

			// Runs before the key is copied so the value taken from this.Weisungsschlüssel has
			// passed that check.
			WeisungsschlüsselPrüfung();
			// Auslandsüberweisung
			op.AuslandsZV.Weisungsschlüssel = this.Weisungsschlüssel;
			op.AuslandsZV.ZusatzInfo = this.tbZusatzinfo.Text;
			op.AuslandsZV.AngabenBeschränken = this.cbAngabenBeschränken.Checked;
			// Reverse of the mapping in MaskenLadenAuslandszahlung: a checked 02 or 01 button
			// stores that value, anything else stores Entgelt00.
			if (this.raEntgelt_02.Checked) {
				op.AuslandsZV.Kostenverrechnung = Kostenverrechnung.Entgelt02;
			}
			else {
				if (raEntgelt_01.Checked) {
					op.AuslandsZV.Kostenverrechnung = Kostenverrechnung.Entgelt01;
				}
				else {
					op.AuslandsZV.Kostenverrechnung = Kostenverrechnung.Entgelt00;
				}
			}
			this.aktOP.AuslandsZV.Ansprechpartner = this.tbAnsprechpartner.Text;
			this.aktOP.AuslandsZV.IstZahlungspflichtig = !this.cbIstNichtZahlungspflichtig.Checked;
			this.aktOP.AuslandsZV.Bundesland = this.tbBundeslandnummer.Text;
			this.aktOP.AuslandsZV.Firmennummer = this.tbFirmennummer.Text;
			// Single-digit payment-type keys are padded to two characters. Example: Value 5 with
			// text "5" is stored as "05", while 15 stays "15".
			if (tbZahlungsart.Value < 10) {
				this.aktOP.AuslandsZV.Zahlungsartschlüssel = "0" + this.tbZahlungsart.Text;
			}
			else {
				this.aktOP.AuslandsZV.Zahlungsartschlüssel = this.tbZahlungsart.Text;
			}
			// The foreign-payment data is persisted only through this Save call; the assignments
			// above only change the object.
			op.AuslandsZV.Save();
		}
		// *********************************************************************************
		// Plausibilitätsprüfung des gesammten DTAZV-Aufträgen
		// *********************************************************************************
		private bool PlausibilitätsPrüfung() {
			try {
				// A zero grand total means nothing to send, so the check stops here.
				if (this.ucZahlungsbetragGesamt.Betrag == 0) {
					throw new ApplicationException("Keine auszuführende Aufträge vorhanden!".Translate());
				}
				// For any transfer type other than "allgemeine Zahlungen" the order currency must
				// be EUR.
				if (this.ucSuchPanel.Auftragswährung.Kurzbez != "EUR" && this.ucSuchPanel.ÜberweisungsArt != "allgemeine Zahlungen") {
					throw new ApplicationException("Eine EU-/oder Eilüberweisung ist nur in Euro zulässig".Translate());
				}
				// With reporting switched on, a state number and a company number of 0 count as
				// missing.
				if (aktZahlParameter.AWVMeldung) {
					if (aktZahlParameter.Bundeslandnummer == 0 || aktZahlParameter.Firmennummer == 0) {
						throw new ApplicationException("Falls Meldedaten zu den Zahlungen an die Bundesbank weitergeleitet werden sollen\nsind die Bundesland-/und Firmennummer erforderlich.".Translate());
					}
				}
				// The per-item checks run only when reporting is on and the grand total exceeds
				// the reporting limit. Otherwise the BIC check below is skipped here, and DTAZV
				// checks it again per position.
				if (aktZahlParameter.AWVMeldung && this.ucZahlungsbetragGesamt.Betrag > this.aktZahlParameter.AWVMeldegrenze) {
					foreach (ListViewItem op in this.ucSuchPanel.OPListView.Items) {
						// Each list entry is reloaded from the database by its Tag ID, so the
						// checks see stored data, not mask contents.
						this.tmpOP = new OffenePosten(this.user, (int)op.Tag);
						// Same filter DTAZV uses for writing: matching payment type and not
						// already locked for payment.
						if (this.tmpOP.ZahlungsArt == this.ucSuchPanel.ZahlungsArt && tmpOP.ZahlungGesperrt == false) {
							if (this.tmpOP.ZahlungsBetrag > this.aktZahlParameter.AWVMeldegrenze &&
								this.tmpOP.AuslandsZV.Meldedatensätze.RowCount == 0) {
								// Items over the limit without report records need the user's
								// consent. Answering No returns false, and no file is created.
								if (MessageBox.Show(this, ("Die Auslandsüberweisung an den Geschäftspartner '{0}'\n" +
									"enthält keine Meldesätze.\n" +
									"Nach §§ 59ff. Außenwirtschaftsverordnung (AWV) muss in der Regel eine Meldung\n" +
									"an die Deutsche Bundesbank erfolgen.\n" +
									"Erstellen Sie ggf. entsprechende Meldesätze.\n\n" +
									"Soll der DTAZV-Auftrag ohne Meldeteil erstellt werden?").Translate(tmpOP.Geschäftspartner.Firmenname),
									"Meldepflicht".Translate(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
									return false;
								}
							}
							if (ucSuchPanel.ÜberweisungsArt != "allgemeine Zahlungen") {
								if (tmpOP.Bankverbindung.SWIFT == null || tmpOP.Bankverbindung.SWIFT == "") {
									throw new ApplicationException("{0}\nBank Identifier Code(BIC) der Bank des Begünstigten ist Pflicht.".Translate(tmpOP.Geschäftspartner.Firmenname));
								}
							}
						}
					}
				}
				return true;
			}
			catch (ApplicationException error) {
				FenvitoEvents.Notification(error, "DTAZV - Plausibilitätsprüfung".Translate());
				return false;
			}
		}


		// *********************************************************************************
		// Erstellt geforderten DTAZV-Datei
		// *********************************************************************************
		private void DTAZV() {
			// Prüfen ob wir Daten haben
			if (buDTAUS.Enabled == false) {
				return;
			}
			if (ucSuchPanel.ZahlungsArt != WindowsControlLibrary.ZahlungsArt.Auslandsüberweisung) {
				return;
			}
			// Plausibilitätsprüfung
			if (this.PlausibilitätsPrüfung() == false) {
				return;
			}
			try {
				// Pending edits are closed and the total refreshed before the account dialog gets
				// anzahl and the grand total.
				this.BearbeitenVerlassen(true);
				// Gesamt
				this.GesamtsummeAktualisieren();
				AuslandsZahlungVerwaltung auvw = new AuslandsZahlungVerwaltung(user, ucSuchPanel.ZahlungsArt, anzahl, ucZahlungsbetragGesamt.Betrag, ucSuchPanel.Auftragswährung);
				if (auvw.ShowDialog() == DialogResult.OK) {// Kontoeinstellungen
					// Dateinamen einstellen
					this.saveFileDialog.FileName = FILE_NAME_DTAZV;
					this.saveFileDialog.Filter = "Textdateien (*.txt)|*.txt|Alle Dateien (*.*)|*.*";
					this.saveFileDialog.RestoreDirectory = true;

					if (this.saveFileDialog.ShowDialog() == DialogResult.OK) {

						// Everything from here to Commit is one transaction; both catch blocks
						// roll it back.
						user.Datenbankverbindung.BeginTransaction();
						// Zahlung
						aktZahlung = new Zahlung(user, ucSuchPanel.ZahlungsArt);
						aktZahlung.QueryEditmode();
						aktZahlung.Firmenname = user.Mandant.Firma1;
						aktZahlung.Firmenname2 = user.Mandant.Firma2;
						// long.Parse throws OverflowException for numbers outside the long range,
						// which the first catch reports as a bank-data problem; non-numeric text
						// goes to the general catch.
						aktZahlung.BLZ = long.Parse(auvw.Bankverbindung.Bank.BLZ);
						aktZahlung.Währung = this.ucSuchPanel.Auftragswährung;
						aktZahlung.Kurs = Zahlungsverkehr.ZahlParameter.Kurs;
						aktZahlung.KontoNr = long.Parse(auvw.Bankverbindung.Kontonummer);
						// Without a separate charges account, fees are debited from the main
						// account chosen in the dialog.
						if (auvw.BankverbindungEntgelt != null) {
							aktZahlung.BLZ_A = long.Parse(auvw.BankverbindungEntgelt.Bank.BLZ);
							aktZahlung.KontoNr_A = long.Parse(auvw.BankverbindungEntgelt.Kontonummer);
						} else {
							aktZahlung.BLZ_A = long.Parse(auvw.Bankverbindung.Bank.BLZ);
							aktZahlung.KontoNr_A = long.Parse(auvw.Bankverbindung.Kontonummer);
						}
						// 25.10.2020 Währung entfällt bei EU-Standard-Überweisung. Nach Rückfrage Kunde, sei noch kein Bsp. hierfür vorhanden. Die Programmänderung ist rein gesetzlich.
						if (this.ucSuchPanel.ÜberweisungsArt == "EU-Standardüberweisung") {
							aktZahlung.Währung_A = "";
						} else {
							// Falls back to the order currency's short name when the dialog left
							// the charges-account currency empty.
							aktZahlung.Währung_A = (auvw.Währung_A != "") ? auvw.Währung_A : this.ucSuchPanel.Auftragswährung.Kurzbez;
						}
						// 04.09.2017 Neue Angabe 001 im Datensatz T: Währung des mit Entgelte und Auslagen zu belastenden Kontos. Falls angegeben nur EUR! sonst Fehleranzeige bis O.K.
						if (aktZahlung.Währung_A != "" && aktZahlung.Währung_A != "EUR" && this.ucSuchPanel.ÜberweisungsArt == "EUE-Überweisung") {
							throw new ApplicationException("Währung des mit Entgelten und Auslagen zu belastenden Kontos darf nur 'Euro' sein.".Translate());
						}
						aktZahlung.Bankname = auvw.Bankverbindung.Bank.Name;
						// A P.O. box, when present, replaces the street in the header address.
						aktZahlung.Strasse = (user.Mandant.Anschrift.Postfach != "") ? user.Mandant.Anschrift.Postfach : user.Mandant.Anschrift.Straße;
						aktZahlung.Ort = user.Mandant.Anschrift.Ort;
						aktZahlung.AWVMeldung = this.aktZahlParameter.AWVMeldung;
						aktZahlung.DatumFällig = new FenvitoDate(auvw.DatumFällig);
						// The header record is built from aktZahlung before any position is added,
						// so it carries the order data only, not the totals.
						this.Q_Datensatz = new DatensatzQ(aktZahlung, this.aktZahlParameter);

						// false overwrites an existing file; Encoding.Default writes in the
						// system's ANSI code page.
						using (StreamWriter swriter = new StreamWriter(this.saveFileDialog.FileName, false, Encoding.Default)) {
							swriter.Write(this.Q_Datensatz.Satz);
							// Positionen
							foreach (ListViewItem op in this.ucSuchPanel.OPListView.Items) {
								// Each entry is reloaded by ID; items of another payment type,
								// without bank details or already locked are skipped without a
								// message.
								this.tmpOP = new OffenePosten(this.user, (int)op.Tag);
								if (this.tmpOP.ZahlungsArt == this.ucSuchPanel.ZahlungsArt &&
									this.tmpOP.Bankverbindung != null && tmpOP.ZahlungGesperrt == false) {
									aktPosition = new Zahlungsposition(user, aktZahlung);
									aktPosition.BLZ = long.Parse(this.tmpOP.Bankverbindung.Bank.BLZ);
									aktPosition.KontoNr = long.Parse(this.tmpOP.Bankverbindung.Kontonummer);
									aktPosition.Firmenname = tmpOP.Geschäftspartner.FirmBez1;
									aktPosition.Firmenname2 = tmpOP.Geschäftspartner.FirmBez2;
									// A zero account number or bank code, or an empty partner
									// name, stops the whole run and rolls back.
									if (aktPosition.KontoNr == 0 || aktPosition.BLZ == 0 || aktPosition.Firmenname == "") {
										throw new ApplicationException("Die Geschäftspartnerdaten sind nicht exakt.".Translate());
									}
									if (this.ucSuchPanel.ÜberweisungsArt != "allgemeine Zahlungen") {
										if (this.tmpOP.Bankverbindung.SWIFT == null || this.tmpOP.Bankverbindung.SWIFT == "") {
											throw new ApplicationException("Die Bankverbindung des Geschäftspartners '{0}' ist nicht exakt .\nBank Identifier Code (BIC) ist Pflicht.".Translate(aktPosition.Firmenname));
										}
									}
									aktPosition.KundenNummer = tmpOP.KontoNr;
									aktPosition.KundenOrt = tmpOP.Geschäftspartner.Anschrift.Ort;
									// The item is put in edit mode before its lock flags are
									// changed and saved, then released again.
									tmpOP.QueryEditmode();
									opZahlungZuordnung = new OPZahlungZuordnung(user, aktPosition, tmpOP);
									// Payment and discount amounts use the foreign-currency value
									// unless the item asks for its euro equivalent; the open
									// balance ignores that flag.
									aktPosition.Betrag = this.tmpOP.WertAnzeigen(tmpOP.ZahlungsBetrag, währungsNKS, this.isFremdwährung && !tmpOP.AuslandsZV.EURO_Gegenwert);
									aktPosition.SkontoBetrag = this.tmpOP.WertAnzeigen(tmpOP.SkontoAbzug, währungsNKS, this.isFremdwährung && !tmpOP.AuslandsZV.EURO_Gegenwert);
									aktPosition.OPBetrag = this.tmpOP.WertAnzeigen(tmpOP.Restbetrag, währungsNKS, this.isFremdwährung);
									aktPosition.VZweck1 = tmpOP.VerwZweck1;
									aktPosition.VZweck2 = tmpOP.VerwZweck2;
									aktPosition.VZweck3 = tmpOP.VerwZweck3;
									aktPosition.VZweck4 = tmpOP.VerwZweck4;
									// ZahlungGesperrt = true keeps the item out of later runs,
									// because both the plausibility check and this loop require it
									// to be false.
									tmpOP.ZahlungGesperrt = true;
									tmpOP.ZVSammel = true;
									tmpOP.Save();
									tmpOP.LeaveEditmode();
									// 05.03.2021 Vorgang abbrechen bei Gutschriften.
									if (aktPosition.Betrag < 0 && ucSuchPanel.ZahlungsArt == WindowsControlLibrary.ZahlungsArt.Auslandsüberweisung) {
										swriter.Close();
										throw new ApplicationException(("Vorgang wird wegen vorhandener Gutschrift(en) abgebrochen!\r\n" + "KontoNr: " + aktPosition.KundenNummer + " / BelegNr: " + tmpOP.BelegNr1).Translate());
									}
									aktPosition.Betrag = System.Math.Abs(aktPosition.Betrag);
									// Totals grow per written position. Example: Betrag 1234.56
									// adds 1234.56 to GesamtBetrag and 1234 to
									// GesamtBetragVorkommastellen, and the count rises by one.
									aktZahlung.GesamtBetrag += aktPosition.Betrag;
									aktZahlung.GesamtBetragVorkommastellen += Decimal.Truncate(aktPosition.Betrag);
									aktZahlung.GesamtBLZ += aktPosition.BLZ;
									aktZahlung.GesamtKontoNr += aktPosition.KontoNr;
									aktZahlung.AnzahlDatensätze += 1;
									// The position record is built after the totals are updated
									// and written before the position itself is saved.
									this.T_Datensatz = new DatensatzT(aktZahlung, tmpOP, this.ucSuchPanel.ÜberweisungsArt, ucSuchPanel.Auftragswährung);
									swriter.Write(this.T_Datensatz.Satz);
									aktPosition.Save();
								}
							}
							// Z Datensatz
							aktZahlung.Herkunft = Herkunft.DTAZahlung;
							// The stored file name is the chosen path of the written file.
							aktZahlung.Dateiname = this.saveFileDialog.FileName;
							// Built after the loop, so the closing record sees the final totals,
							// record count and file name.
							this.Z_Datensatz = new DatensatzZ(aktZahlung);
							swriter.Write(this.Z_Datensatz.Satz);
						}
						// Saved after the using block closes the file, then committed; only a run
						// without exceptions reaches the commit.
						aktZahlung.Save();
						//--------
						user.Datenbankverbindung.Commit();
						//--------
						// Protokoll anzeigen
						ArrayList ParameterflistProtokoll = new ArrayList();
						ParameterflistProtokoll.Add(new FormParam("Zahlung", aktZahlung.ID));
						ParameterflistProtokoll.Add(new FormParam("Zahlungsart", aktZahlung.ZahlungsArt.ID));
						ParameterflistProtokoll.Add(new FormParam("Währung", this.ucSuchPanel.Auftragswährung.Bezeichnung));
						// Protocol preview for the committed payment, keyed by its ID, payment
						// type and order currency.
						PreviewForm prevProtokoll = new FormularModul.PreviewForm(user, 11, 1, 1, 0, ParameterflistProtokoll);
						prevProtokoll.Caption = "Zahlungsverkehr / DTAZV - Protokoll:" + aktZahlung.ZahlungsArt.Bezeichnung;
						prevProtokoll.ShowDialog();
						// Begleitzettel anzeigen
						ArrayList ParameterflistBegleitzettel = new ArrayList();
						ParameterflistBegleitzettel.Add(new FormParam("Zahlung", aktZahlung.ID));
						ParameterflistBegleitzettel.Add(new FormParam("Mandant", user.Mandant.ID));
						ParameterflistBegleitzettel.Add(new FormParam("Auftragswährung", this.ucSuchPanel.Auftragswährung.Kurzbez));
						ParameterflistBegleitzettel.Add(new FormParam("Kontowährung", aktZahlung.Währung_A));
						// The cover sheet gets only the whole-number part of the total that the
						// loop summed up.
						ParameterflistBegleitzettel.Add(new FormParam("Gesamtbetrag", aktZahlung.GesamtBetragVorkommastellen));
						ParameterflistBegleitzettel.Add(new FormParam("ZuZahlendeWährung", this.ucSuchPanel.Auftragswährung.Kurzbez));
						ParameterflistBegleitzettel.Add(new FormParam("Benutzer", user.VollName));
						ParameterflistBegleitzettel.Add(new FormParam("Teilnehmer", aktZahlParameter.Firmennummer));
						ParameterflistBegleitzettel.Add(new FormParam("AWVMeldung", aktZahlParameter.AWVMeldung));
						PreviewForm prevBegleitzettel = new FormularModul.PreviewForm(user, 11, 1, 6, 0, ParameterflistBegleitzettel);
						prevBegleitzettel.Caption = "Zahlungsverkehr / DTAZV - Begleitzettel";
						prevBegleitzettel.ShowDialog();
						// The default button is No, so confirming the run takes a deliberate
						// choice.
						DialogResult DlgR = MessageBox.Show(this, "Ist die Zahlungsbearbeitung in Ordnung?".Translate(), "Achtung".Translate(),
							MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
						if (DlgR != System.Windows.Forms.DialogResult.Yes) {
							// Without a Yes, Delete is called on the payment that was already
							// committed.
							aktZahlung.Delete();
						}
						//--------
						// Neue Suche
						ucSuchPanel.SucheBeginnen();
						this.GesamtsummeAktualisieren();
					}
				}
			}
			catch (OverflowException) {
				user.Datenbankverbindung.Rollback();
				MessageBox.Show(this, "Prüfen Sie bitte die Bankverbindungen.".Translate(), "Achtung".Translate(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			catch (Exception error) {
				user.Datenbankverbindung.Rollback();
				MessageBox.Show(this, error.Message, "Achtung".Translate(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			finally {
				// Runs on every path, including early exits from the dialogs, releasing the edit
				// locks of the payment and of the last reloaded item.
				if (aktZahlung != null) {
					aktZahlung.LeaveEditmode();
				}
				if (tmpOP != null) {
					tmpOP.LeaveEditmode();
				}
			}
		}

		#endregion

		// *********************************************************************************	
		// Aktiviert/Deaktviert Eingabefelder.
		// *********************************************************************************
		private void cbIstNichtZahlungspflichtig_CheckedChanged(object sender, EventArgs e) {
			// Changes while the mask is read-only, such as those made while loading an item, must
			// not overwrite the number fields.
			if (!editiermodus) {
				return;
			}
			// Not liable to pay: both numbers are cleared. Liable: the state and company numbers
			// from the payment parameters are filled in.
			if (this.cbIstNichtZahlungspflichtig.Checked) {
				this.tbBundeslandnummer.Text = ("").Translate();
				this.tbFirmennummer.Text = ("").Translate();
			}
			else {
				this.tbBundeslandnummer.Value = aktZahlParameter.Bundeslandnummer;
				this.tbFirmennummer.Value = aktZahlParameter.Firmennummer;
			}
		}

		// *********************************************************************************
		// Selection-Event-Methode der Kapitelnummer-ListView.
		// Aktualisiert die Buttons der Toolbar.
		// *********************************************************************************
		private void lvTransithandel_SelectedIndexChanged(object sender, EventArgs e) {
			// Toolbar buttons depend on whether a transit-trade row is selected.
			UpdateButtons();
		}

		// *********************************************************************************
		// ListViewEdit-Event f. hinzufügen/neuer Eintrag
		// *********************************************************************************
		private void lvTransithandel_ItemHinzufügen(object sender, ListViewEditEventArgs e) {
			// New records belong to the loaded item, so nothing happens without one.
			if (aktOP == null) {
				return;
			}

			// The limit of 8 counts all report records of the item, transit-trade and other ones
			// together.
			if (aktOP.AuslandsZV.Meldedatensätze.RowCount >= 8) {
				MessageBox.Show("Es dürfen maximal {0} Meldedatensätze pro Zahlung existieren!".Translate(8));
				return;
			}
			// true creates the record as a transit-trade record for the current item.
			Meldedatensatz mdts = new Meldedatensatz(aktOP.ID, true);  // Ist Transithandel!
			// A row is inserted before the dialog opens. Cancelling deletes both the record and
			// that row; OK reloads both views from the item.
			lvTransithandel.InsertNewItem(mdts.ID);
			TransithandelEditFormular tef = new TransithandelEditFormular(user, mdts);
			if (tef.ShowDialog() == DialogResult.OK) {
				this.MeldedatensätzeLaden();
			}
			else {
				mdts.Delete();
				lvTransithandel.DeleteItem(mdts.ID);
			}
		}

		// *********************************************************************************
		// ListViewEdit-Event zum Bearbeiten der ausgewählten Transithandelskapitelnummer.
		// *********************************************************************************
		private void lvTransithandel_ItemBearbeiten(object sender, ListViewEditEventArgs e) {
			// Editing needs a selected row that carries a record ID in its Tag.
			if (lvTransithandel.SelectedItems.Count == 0) {
				return;
			}
			if (lvTransithandel.SelectedItems[0].Tag == null) {
				return;
			}
			// The record is reloaded by ID; after OK both views are refilled, so every change made
			// in the dialog shows.
			Meldedatensatz mdts = new Meldedatensatz((int)lvTransithandel.SelectedItems[0].Tag);
			TransithandelEditFormular tef = new TransithandelEditFormular(user, mdts);
			if (tef.ShowDialog() == DialogResult.OK) {
				this.MeldedatensätzeLaden();
			}
		}

	}
}
