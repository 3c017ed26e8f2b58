/*
 * Edit form for the Leiharbeiter records, tied to a search panel whose list picks the record
 * shown. The constructor loads the contacts, appointments and Lieferanten controls by name and
 * swaps them into dummy placeholders, fills the lookup combo boxes, wires the event handlers and
 * starts with an empty mask. The field leiharbeiter holds the one record on screen, and the
 * tab…Loaded flags track which tab pages already show it. MaskenLaden fills only the visible tab,
 * while Speichern first fills every tab, then copies the whole mask back into the record.
 * LeiharbeiterLöschen needs QueryEditmode and up to two confirmations before it deletes a record.
 */
#region

using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using Betriebskalender.Betriebskalender;
using Benutzerverwaltung;
using FiBuModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.Interface;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using Fenvito.Globalization;
using CallaTia;

#endregion

namespace PersonalModul
{
	public partial class LeiharbeiterFormular : FenvitoBaseForm
	{
		/// <summary>
		/// Keeps the two cost boxes in step: a per-minute value of 0.5 becomes 30 here. Speichern
		/// stores only the per-minute box.
		/// </summary>
		private void tbLohnkosten_min_Validated(object sender, EventArgs e)
		{
			tbKostensatz.Value = tbLohnkosten_min.Value*60;
		}

		/// <summary>
		/// Inverse of the handler above: a value of 30 in tbKostensatz gives 0.5 per minute.
		/// </summary>
		private void tbKostensatz_Validated(object sender, EventArgs e)
		{
			tbLohnkosten_min.Value = tbKostensatz.Value/60;
		}

		#region Konstruktor

		/// <summary>
		/// Chains to the main constructor with the current user, no search mode and an empty search
		/// text, so the user field is already set here. Users with role "1D" are asked about every
		/// worker in the Ausgeschiedenen list as soon as the form opens.
		/// </summary>
		public LeiharbeiterFormular() : this(User.Current, false, "")
		{
			if (User.Current != null)
			{
				if (user.IsInRole("1D"))
					AusgeschiedeneLeiharbeiter();
				toolBar.Buttons.Remove(buKopieren);
			}
		}

		/// <summary>
		///   Konstruktor für Maske.
		/// </summary>
		/// <param name="user"></param>
		/// <param name="suche"></param>
		/// <param name="searchstring"></param>        
		public LeiharbeiterFormular(User user, bool suche, string searchstring) : base(user, LizenzTyp.WaWi_Personal,
			"32")
		{
			// Must come first, because every later step works on the designer-created controls.
			InitializeComponent();

			// Uses the same six role codes that TabPagesAnzeigeAnpassen pairs with the tab pages
			// at the end of the constructor.
			RolleBeimStartFestlegen("32", "A9",
				"AA",
				"AB",
				"AC",
				"AD",
				"AF");

			lvAusleihe.NeuItem.Text = Sprachtools.Translate("Neu");
			lvQualifikation.NeuItem.Text = Sprachtools.Translate("Neu");
			InitFenvitoBaseClass(ucSuchPanel, tcFormular, suche);

			LieferantenPickerDummy.Visible = false;
			toolBar.Buttons.Remove(buKopieren);
			linkEmail.TextBox = tbEmail;
			linkEmailPriv.TextBox = tbPrivEmail;
			linkWeb.TextBox = tbWeb;

			// The connection is taken before the SetContent calls below, which read their lookup
			// tables through it.
			dbConn = user.Datenbankverbindung;
			this.user = user;
			this.suche = suche;
			ucSuchPanel.User = user;
			ucAnschrift.User = user;
			ucKstPicker.User = user;
			ucKtrPicker.User = user;
			ucBereich.User = user;
			// The search text is set here so that SucheBeginnen near the end of the constructor
			// searches with it.
			ucSuchPanel.tbSuchText.Text = searchstring;

			/* der PopUp das UserControls Anschrift bekommt hier die combobox für die Vorwahlen mit übergeben */
			ucAnschrift.PopUp.AddVorwahlField(cobVorw);
			ucAnschrift.PopUp.AddVorwahlField(cobPrivVorw);
			ucAnschrift.PopUp.AddVorwahlField(cobFaxVorw);
			ucAnschrift.PopUp.AddVorwahlField(cobPrivFaxVorw); //das ist der faxppicker
			ucKstPicker.TextBoxVisible = true;
			ucKstPicker.Typ = KstKtrTyp.Kostenstelle;

			ucKtrPicker.TextBoxVisible = true;
			ucKtrPicker.Typ = KstKtrTyp.Kostenträger;

			// Laden des UserControls zum Abarbeiten der Kontakte
			objKontakte = ObjectSupport.ObjectLoader(Dlls.WaWi, "MarketingModul.ucKontaktControl");
			ucKontakte = (FenvitoUserControl) objKontakte;
			ObjectSupport.SwapControls(ucKontakteDummy, ucKontakte);

			kontakte = (IKontaktControl) ucKontakte;
			kontakte.TeilnehmerTyp = TeilnehmerTyp.Leiharbeiter;

			// The appointments control is loaded and placed the same way and is used through
			// ITermineControl.
			ucTermine = (FenvitoUserControl) ObjectSupport.ObjectLoader(Dlls.WaWi, "PIMModul.TermineControl");
			ObjectSupport.SwapControls(ucTermineDummy, ucTermine);
			termine = (ITermineControl) ucTermine;
			termine.TeilnehmerTyp = TeilnehmerTyp.Leiharbeiter;

			//Fülle ComboBoxen
			cobAnrede.SetContent("Anrede", dbConn, "Anrede", "AnredeID", "aAnrede");
			cobTitel.SetContent("Titel", dbConn, "Titel", "TitelID", "aTitel");
			cobAustrittsGrund.SetContent("Austrittsgrund", dbConn, "austrittsgrund", "AusGrundID", "aAustrittsGrund");
			cobFunktion.SetContent("Funktionen", dbConn, "Funktion", "FunkID", "aFunktion");
			cobPersonenGruppe.SetContent("Personengruppen", dbConn, "Personengruppe", "PersGrupID", "aPersGrup");
			cobHandyVorw.SetContent("Handyvorwahlen", dbConn, "Handy", "HandyID", "aVorwahl");
			cobPrivHandyVorw.SetContent("Handyvorwahlen", dbConn, "Handy", "HandyID", "aVorwahl");
			cobPagerVorw.SetContent("Pagervorwahlen", dbConn, "Pager", "PagerID", "aVorwahl");
			cobPrivPagerVorw.SetContent("Pagervorwahlen", dbConn, "Pager", "PagerID", "aVorwahl");
			// wenn das nicht als element aufgenommen wird fliegt das später aus dem control
			cobKostenPro.Items.AddRange(Kostensatzeinheit.GetValues());

			// Ereignisse initialisieren
			ucSuchPanel.LeiharbeiterListView.SelectedIndexChanged += LeiharbeiterListView_SelectedIndexChanged;
			ucSuchPanel.LeiharbeiterListView.ItemActivate += LeiharbeiterListView_ItemActivate;
			ucBereich.AuswahlGeändert += ucBereich_AuswahlGeändert;
			lvQualifikation.SelectedIndexChanged += QualifikationListView_SelectedIndexChanged;
			lvAusleihe.SelectedIndexChanged += AusleiheListView_SelectedIndexChanged;
			lvSchichtModell.SelectedIndexChanged += lvSchichtModell_SelectedIndexChanged;
			ChangedHandlerInstallieren(tcFormular); // Registrierung der ChangedHandler
			//----------------------------------
			ucLieferantenPicker = (BasePicker) ObjectSupport.ObjectLoader(Dlls.WaWi, "LieferantenModul.LieferantenPicker");
			if (ucLieferantenPicker == null) throw new ApplicationException("Der Lieferantenpicker konnte nicht geladen werden.");
			ObjectSupport.SwapControls(LieferantenPickerDummy, ucLieferantenPicker);
			ucLieferantenPicker.ContentChanged += ucLieferantenPicker_ContentChanged;
			ucLieferantenPicker.Validated += ucLieferantenPicker_Validated;
			ucLieferantenPicker.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			//----------------------------------
			GotFocusHandlerInstallieren(ucSuchPanel, SuchPanel_GotFocus);
			GotFocusHandlerInstallieren(QualiGroupBox, QualiGroupBox_GotFocus);
			GotFocusHandlerInstallieren(AusleiheGroupBox, AusleiheGroupBox_GotFocus);
			GotFocusHandlerInstallieren(PlanungGroupBox, PlanungGroupBox_GotFocus);
			LostFocusHandlerInstallieren(QualiGroupBox, QualiGroupBox_LostFocus);
			LostFocusHandlerInstallieren(AusleiheGroupBox, AusleiheGroupBox_LostFocus);
			LostFocusHandlerInstallieren(PlanungGroupBox, PlanungGroupBox_LostFocus);
			ucSuchPanel.cbNurAusgeschiedeneAnzeigen.CheckedChanged += NurAusgeschiedeneCheckedChanged;
			tabPagePersonal.Enter += tabPagePersonal_Enter;
			tabPageZeiterfassung.Enter += tabPageZeiterfassung_Enter;
			tabPageKontakte.Enter += tabPageKontakte_Enter;
			tabPageFakturadaten.Enter += tabPageFakturadaten_Enter;
			tabPageVertrauliches.Enter += tabPageVertrauliches_Enter;
			tabPageDokumente.Enter += tabPageDokumente_Enter;

			// The form opens with no record and an empty, protected mask, and then runs the search
			// with the text given.
			KeinLeiharbeiterAusgewählt();
			ucSuchPanel.SuchfeldFokussieren();
			ucSuchPanel.SucheBeginnen();

			DocPfad dp = new DocPfad(user);
			docControl1.Initialize("LeiharbeiterDokumente", 1, dp.Leihpersonal);

			// Order matters here. When the user also holds the New right, the second block enables
			// the expand buttons again and shows the columns, but the tab control hidden in the
			// first block stays hidden.
			if (suche && User.Current.RolePermission("32", RoleAccess.Full))
			{
				buErweitern.Enabled = false;
				ucSuchPanel.buErweitern.Enabled = false;
				SetTabControlAnzeigen(false);
				ucSuchPanel.SpaltenAusblenden();
			}
			if (User.Current.RolePermission("32", RoleAccess.New))
			{
				buErweitern.Enabled = true;
				ucSuchPanel.buErweitern.Enabled = true;
				ucSuchPanel.SpaltenEinblenden();
			}

			// Zeigt, versteckt Tabseiten abhängig von der Rollenberechtigung des Users
			TabPagesAnzeigeAnpassen(tcFormular, "A9",
				"AA",
				"AB",
				"AC",
				"AD",
				"AF",
				tabPagePersonal,
				tabPageZeiterfassung,
				tabPageFakturadaten,
				tabPageKontakte,
				tabPageVertrauliches,
				tabPageDokumente);
			// [Altlasten beseitigen: Spalten die den Rechten nicht genügen erst garnicht in das Listview laden]
			ucSuchPanel.SpaltenOhneRechtAusblenden();
		}

		#endregion

		#region Properties

		/// <summary>
		///   Die Leiharbeiter Klasse
		/// </summary>
		public Leiharbeiter Leiharbeiter
		{
			// Null while no worker is selected, and again after a delete.
			get { return leiharbeiter; }
		}

		protected override IDatensatz Datensatz
		{
			// Gives the base form the current record. Speichern treats a null record as nothing to
			// save.
			get { return leiharbeiter; }
		}

		#endregion

		#region Methoden

		/// <summary>
		/// With no record, the mask is emptied and the e-mail links are detached. Otherwise only
		/// the selected tab page is filled, and only if its flag shows it is not loaded yet.
		/// editiermodus is held false while the tab is filled and restored afterwards.
		/// ResetTabPageFlags in LeiharbeiterAusgewählt and Neu clears the flags, so a new record
		/// fills its tabs afresh.
		/// </summary>
		protected override void MaskenLaden()
		{
			if (leiharbeiter == null)
			{
				LeereMaskeLaden(tcFormular);
				linkEmail.Datensatz = null;
				linkEmailPriv.Datensatz = null;
				return;
			}
			bool editing = editiermodus;
			editiermodus = false;

			// wenn es nicht der aktuelle Tabpage ist muss derjenige nichts laden
			if (tcFormular.SelectedTab == tabPageZeiterfassung && !tabZeiterfassungLoaded)
			{
				InitTabZeiterfassung();
			}

			if (tcFormular.SelectedTab == tabPageFakturadaten && !tabFakturadatenLoaded)
			{
				InitTabFakturadaten();
			}

			if (tcFormular.SelectedTab == tabPageKontakte && !tabKontakteLoaded)
			{
				InitTabKontakte();
			}
			if (tcFormular.SelectedTab == tabPageVertrauliches && !tabVertraulichesLoaded)
			{
				InitTabVertrauliches();
			}


			if (tcFormular.SelectedTab == tabPagePersonal && !tabPersonalLoaded)
			{
				InitTabPersonal();
			}
			if (tcFormular.SelectedTab == tabPageDokumente && !tabDokumenteLoaded)
			{
				InitTabDokumente();
			}
			editiermodus = editing;
		}

		/// <summary>
		/// Rows are read before the combo box is cleared. An empty Schichtmodell number removes the
		/// whole model from the record. With no rows, laKeinAufbau is shown. Otherwise each row
		/// becomes a Betriebskalendar item and the first one is selected. The combo box then holds
		/// Betriebskalendar objects, which Speichern casts back from SelectedItem.
		/// </summary>
		private void cobSchichtArtAusfuellung(int schichtModellID, DateTime datum)
		{
			// Combobox Schichtart wird gefüllt
			FenvitoDataTable zdt = leiharbeiter.CobSchichtArtLaden(schichtModellID, datum);
			cobSchichtArt.Items.Clear();
			if (ucSM.SchichtmodellNummer == "")
			{
				cobSchichtArt.Text = Sprachtools.Translate("");
				leiharbeiter.AktSchichtModell = null; // löschen des kompletten Schichtmodells
				return;
			}
			if (zdt.RowCount == 0)
			{
				laKeinAufbau.Visible = true;
				cobSchichtArt.Text = Sprachtools.Translate("");
				return;
			}
			foreach (FenvitoDataRow datarow in zdt)
			{
				Betriebskalendar schicht = new Betriebskalendar(true);
				schicht.BetriebskalenderID = datarow.GetInt32("BetriebskalendarID");
				schicht.Bezeichnung = datarow.GetString("aBezeichnung");
				cobSchichtArt.Items.Add(schicht);
				cobSchichtArt.DisplayMember = "Bezeichnung";
			}
			cobSchichtArt.SelectedIndex = 0;
		}

		/// <summary>
		///   Zeigt den gewählten Leiharbeiter an.
		/// </summary>
		/// <param name="LeihArbID"></param>
		private void LeiharbeiterAusgewählt(int LeihArbID)
		{
			try
			{
				// Pending edits are left and the mask emptied (as KeinLeiharbeiterAusgewählt empties
				// it; the tabs set a date only where the record has one) before the new record
				// replaces the old one.
				BearbeitenVerlassen(true);
				if (!pageflag) LeereMaskeLaden(this);
				// If this constructor throws, the field keeps the previous record while the mask
				// may already be empty.
				leiharbeiter = new Leiharbeiter(LeihArbID);
				ResetTabPageFlags();
				MaskenLaden();
				if (pageflag)
				{
					// With pageflag set, the mask is not emptied beforehand, and edit mode is
					// requested as soon as the record is loaded.
					leiharbeiter.QueryEditmode();
				}
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex, Sprachtools.Translate("Fehler beim Laden"));
			}
		}

		/// <summary>
		///   Wird aufgerufen, wenn kein Leiharbeiter ausgewählt ist.
		/// </summary>
		private void KeinLeiharbeiterAusgewählt()
		{
			// Called at startup and by Neu. It leaves edit mode, locks the document control,
			// empties the mask unless pageflag is set and drops the record.
			BearbeitenVerlassen(true);
			docControl1.Protected = true;
			if (!pageflag)
			{
				LeereMaskeLaden(this);
			}
			leiharbeiter = null;
			UpdateButtons();
		}

		/// <summary>
		///   Wird Ausgeschiedener Leiharbeiter
		/// </summary>
		private void AusgeschiedeneLeiharbeiter()
		{
			// Each confirmed candidate becomes the form's record while it goes through
			// LeiharbeiterLöschen.
			foreach (Leiharbeiter leihar in Leiharbeiter.AusgeschiedenenListe(dbConn, user))
			{
				// No is the default button, so pressing Enter skips a worker. Yes leads to the
				// confirmations inside LeiharbeiterLöschen as well.
				DialogResult result =
					MessageBox.Show(
						Sprachtools.Translate("Sind Sie sicher dass folgender Leiharbeiter ausscheidet: {0}?",
							leihar.VollName), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo,
						MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button2);
				if (result == DialogResult.Yes)
				{
					leiharbeiter = leihar;
					LeiharbeiterLöschen();
					// A candidate declined at a later question leaves its lock and the form.
					BearbeitenVerlassen(true);
					leiharbeiter = null;
				}
			}
		}

		/// <summary>
		///   Wird aufgerufen, löscht einen Leiharbeiter.
		/// </summary>
		private void LeiharbeiterLöschen()
		{
			try
			{
				// Edit mode is requested before anything else. Each return below leaves it active,
				// so callers end it with BearbeitenVerlassen.
				leiharbeiter.QueryEditmode();
				// Collects the loans of this worker that still have a remaining amount above zero.
				IList kontrolle =
					leiharbeiter.dbConn.getSingleColumn(
						"select AusleiheID from Ausleihe where LeihArbID=" + leiharbeiter.LeihArbID +
						" and fpRestmenge>0");
				// Prüfung ob noch offene Ausleihen vorhanden sind
				if (kontrolle.Count != 0)
				{
					// With open loans there are two questions. No on this first one ends the call
					// before the general question is asked.
					if (MessageBox.Show(
						Sprachtools.Translate("Sind Sie sicher dass sie diesen Leiharbeiter entlassen wollen?\nEs sind noch Ausleihen offen."),
						Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo,
						MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button2) == DialogResult.No)
					{
						return;
					}
				}
				if (
					MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass sie diesen Leiharbeiter entlassen wollen?"),
						Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					// The exit date is the mask's (as typed in edit mode) where its tab shows this
					// worker, else his stored one; without either, the database date.
					if ((tabVertraulichesLoaded ? dateAustritt.FenvitoValue : leiharbeiter.AustrittsDatum) == null)
						leiharbeiter.AustrittsDatum = new FenvitoDate(dbConn.GetDate());
					else if (tabVertraulichesLoaded)
						leiharbeiter.AustrittsDatum = dateAustritt.FenvitoValue;

					// The ID is kept because the list item is removed only after the record field
					// has been cleared.
					int LeihArbID = leiharbeiter.LeihArbID;
					BearbeitenVerlassen(true);
					leiharbeiter.Delete();
					leiharbeiter = null;
					ucSuchPanel.LeiharbeiterListView.DeleteItem(LeihArbID);
				}
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex, Sprachtools.Translate("Löschen"));
			}
		}

		/// <summary>
		///   Wird aufgerufen, wenn man neu hinzufügt
		/// </summary>
		protected override void Neu()
		{
			// While in edit mode with the qualification or loan group active, "New" adds a row to
			// that group instead of a new worker.
			if (!buNeu.Enabled || !PermSet.New) return;
			if (editiermodus && QualiGroupBox.Activated)
			{
				if (leiharbeiter != null)
				{
					QualifikationNeu();
				}
				UpdateButtons();
				return;
			}
			if (editiermodus && AusleiheGroupBox.Activated)
			{
				if (leiharbeiter != null)
				{
					AusleiheNeu();
				}
				UpdateButtons();
				return;
			}

			// Speicherabfrage returning false means the user did not let the pending changes go,
			// so no new record is started.
			if (!Speicherabfrage()) return;
			try
			{
				BearbeitenVerlassen(true);
				KeinLeiharbeiterAusgewählt();

				tcFormular.SelectedTab = tabPagePersonal; // damit zuerst der Reiter Personal geladen wird

				// [0008833: Beim Fremdpersonal ist von der Version 1 zur Version 2 eine Limitierung der Anzahl in der Demoversion verschwunden]
				const string cmdText = "SELECT COUNT(*) FROM leiharbeiter WHERE bNochAktiv=1";
				// Counts active workers. With 5 or more already active, a message is shown and the
				// form stays without a record, because KeinLeiharbeiterAusgewählt already ran. A
				// null result skips the limit.
				string count = dbConn.gettext(cmdText);
				Trace.WriteLine(count, "Neues Fremdpersonal");
				if (count != null && Convert.ToInt32(count) >= 5) 
				{
					MessageBox.Show(
						Sprachtools.Translate("Sie können in der Demo-Version nur 5 Fremdpersonal verwalten."),
						Sprachtools.Translate(" Fenvito Avenue Demo"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					return;
				}

				leiharbeiter = new Leiharbeiter();
                // inserting is true only while the new item is added to the search list and filled
                // in.
                inserting = true;

				ucSuchPanel.LeiharbeiterListView.InsertNewItem(leiharbeiter.ID);
				UpdateListViewItem();
                inserting = false;
				ResetTabPageFlags();
				Editiermodus(true); // ist wichtig da innerhalb der ComboBoxen auf Editiermodus geprüft wird
				// Unlike KeinLeiharbeiterAusgewählt, the new record leaves the document control
				// open for editing.
				docControl1.Protected = false;
				MaskenLaden();
				tbNachname.Focus();
				UpdateButtons();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex, Sprachtools.Translate("Fehler beim Erstellen"));
			}
		}

		/// <summary>
		///   Speichert den Datensatz
		/// </summary>
		protected override bool Speichern()
		{
			if (!buSpeichern.Enabled) return false;

			// With no record there is nothing to store, and the call still counts as a success.
			if (Datensatz == null) return true;
			// Every tab is filled first, so the copy below reads the record's values from tabs the
			// user never opened rather than from emptied controls.
			if (!tabZeiterfassungLoaded)
			{
				InitTabZeiterfassung();
			}
			if (!tabFakturadatenLoaded)
			{
				InitTabFakturadaten();
			}
			if (!tabKontakteLoaded)
			{
				InitTabKontakte();
			}
			if (!tabVertraulichesLoaded)
			{
				InitTabVertrauliches();
			}
			if (!tabPersonalLoaded)
			{
				InitTabPersonal();
			}
			if (!tabDokumenteLoaded)
			{
				InitTabDokumente();
			}

			if (!ValidateAllControls(this)) return false;
			try
			{
				if (leiharbeiter != null)
				{
					// The number is required here and parsed below with int.Parse, as is the
					// Lieferant personnel number.
					if (tbLeiharbeiterNummer.Text.Length == 0)
						throw new ApplicationException(Sprachtools.Translate("Bitte geben sie eine Leiharbeiternummer ein."));
					leiharbeiter.Name = tbNachname.Text;
					leiharbeiter.Vorname = tbVorname.Text;
					leiharbeiter.Anrede = cobAnrede.Text;
					leiharbeiter.PPSArbeitskraftAnlegen = cbPPS.Checked;
					// Prüfung ob Name schon vergeben
					bool prüfung = leiharbeiter.CheckLeiharbeiterNamen(leiharbeiter.Name, leiharbeiter.Vorname);
					if (!prüfung)
					{
						DialogResult result =
							MessageBox.Show(
								Sprachtools.Translate("Dieser Fremdpersonalname existiert bereits.\nMöchten Sie das Fremdpersonal trotzdem anlegen?"),
								Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question,
								MessageBoxDefaultButton.Button2);
						if (result == DialogResult.No)
						{
							tbNachname.Focus();
							tbNachname.SelectAll();
							return false;
						}
					}
					leiharbeiter.Matchcode = tbMatchcode.Text;
					leiharbeiter.Nummer = int.Parse(tbLeiharbeiterNummer.Text);
					leiharbeiter.Titel = cobTitel.Text;
					leiharbeiter.Bereich = ucBereich.Bereich;
					leiharbeiter.Funktion = cobFunktion.Text;
					leiharbeiter.Personengruppe = cobPersonenGruppe.Text;
					leiharbeiter.lieferantPersNr = int.Parse(tbLieferantPersNr.Text);
					leiharbeiter.LieferantID = ((ILieferantenPicker) ucLieferantenPicker).LieferantID;
					leiharbeiter.aktKostenstelle = ucKstPicker.Kostenstelle;
					leiharbeiter.aktKostenträger = ucKtrPicker.Kostenstelle;
					leiharbeiter.SozialversNr = tbSozialversicherungsnummer.Text;
					// The cost is always stored per minute, whatever cobKostenPro shows.
					leiharbeiter.Kostensatz = tbLohnkosten_min.Value;
					leiharbeiter.KostenPro = Kostensatzeinheit.Minute;
					// [0008876: Periodenabschluss beim Leihpersonal sollte einstellbar sein]
					if (dateEintritt.FenvitoValue != null && leiharbeiter.EintrittsDatum != null)
					{
						if (dateEintritt.FenvitoValue.Date.Month != leiharbeiter.EintrittsDatum.Date.Month ||
						    dateEintritt.FenvitoValue.Date.Year != leiharbeiter.EintrittsDatum.Date.Year)
						{
							leiharbeiter.SetPeriodenabschluss(dateEintritt.FenvitoValue);
						}
					}
					else
					{
						// Reached when either date is missing. An empty mask date is replaced with
						// the database date before the period close is set from it, so a new
						// worker always gets an entry date.
						dateEintritt.Value = dateEintritt.FenvitoValue == null ? user.Datenbankverbindung.GetDate() : dateEintritt.Value;
						leiharbeiter.SetPeriodenabschluss(dateEintritt.FenvitoValue);
					}
					leiharbeiter.EintrittsDatum = dateEintritt.FenvitoValue;
					leiharbeiter.AustrittsDatum = dateAustritt.FenvitoValue;
					leiharbeiter.AustrittsGrund = cobAustrittsGrund.Text;
					leiharbeiter.Text = tbText.Text;
					// Überprüfung der Plausibilität
					if (dateEintritt.FenvitoValue != null &&
						dateAustritt.FenvitoValue != null &&
						dateEintritt.FenvitoValue.Date > dateAustritt.FenvitoValue.Date)
					{
						throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Austrittsdatum liegt vor dem Eintrittsdatum."));
					}
					DialogResult resultEinstellen;
					// An inactive worker with no exit date, or one in the future, counts as
					// rehired. Declining throws, so nothing is saved.
					if (!leiharbeiter.NochAktiv)
						if (dateAustritt.FenvitoValue == null || dateAustritt.FenvitoValue > dbConn.GetDate().Date)
						{
							resultEinstellen =
								MessageBox.Show(
									Sprachtools.Translate("Sind Sie sicher dass Sie diesen Leiharbeiter wieder einstellen wollen?"),
									Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question,
									MessageBoxDefaultButton.Button2);
							if (resultEinstellen == DialogResult.Yes)
							{
								leiharbeiter.NochAktiv = true;
							}
							else
							{
								throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie ein anderes Austrittsdatum ein."));
							}
						}
					leiharbeiter.FaxVorw = cobFaxVorw.Text;
					leiharbeiter.Fax = tbFax.Text;
					leiharbeiter.Tel = tbTel.Text;
					leiharbeiter.Vorw = cobVorw.Text;
					leiharbeiter.HandyVorw = cobHandyVorw.Text;
					leiharbeiter.Handy = tbHandy.Text;
					leiharbeiter.PagerVorw = cobPagerVorw.Text;
					leiharbeiter.Pager = tbPager.Text;
					leiharbeiter.PrivFaxVorw = cobPrivFaxVorw.Text;
					leiharbeiter.PrivFax = tbPrivFax.Text;
					leiharbeiter.PrivTel = tbPrivTel.Text;
					leiharbeiter.PrivVorw = cobPrivVorw.Text;
					leiharbeiter.PrivHandyVorw = cobPrivHandyVorw.Text;
					leiharbeiter.PrivHandy = tbPrivHandy.Text;
					leiharbeiter.PrivPagerVorw = cobPrivPagerVorw.Text;
					leiharbeiter.PrivPager = tbPrivPager.Text;
					leiharbeiter.Email = tbEmail.Text;
					leiharbeiter.PrivEmail = tbPrivEmail.Text;
					leiharbeiter.Web = tbWeb.Text;
					leiharbeiter.ImageData = passbild.ImageData;
					leiharbeiter.MaxÜberstunden = tbÜberstunden.Value;
					leiharbeiter.AktSchichtModell = ucSM.SchichtModell;

					/* Aussuchen der Schicht in deren Kalender man dann beginnt den Schichtkalender aufzufüllen.
					 * Hier ist es von Bedeutung das zuerst das Schichtmodell gespeichert wird.
					 * Ansonsten kann es nicht in der Datenbank gefunden werden.*/
					leiharbeiter.Schicht = (Betriebskalendar) cobSchichtArt.SelectedItem;
					/* Schicht wurde gewählt
				 * mit der Variable kann dann geprüft werden ob die Schicht gewählt wurde bevor das speichern vor dem erstellen der Schichten gedrückt wird
				 * Dann ist auf der einen Seite zwar etwas gespeichert, auf der anderen erscheint aber die Auflistung der Schichten noch nicht.
				 */
					shichtWurdeGewaehlt = true;
					// A shift model without a chosen shift stops the save, shows the message and
					// switches to the time-recording tab. The method then returns false without
					// saving.
					if ((leiharbeiter.Schicht == null) && (leiharbeiter.AktSchichtModell != null))
					{
						MessageBox.Show(
							Sprachtools.Translate("Bitte wählen Sie vor dem Speichern eine Schicht mit der die Einsatzplanung angefangen wird."),
							Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
						tcFormular.SelectedTab = tabPageZeiterfassung;
						shichtWurdeGewaehlt = false;
					}
					if (shichtWurdeGewaehlt)
					{
						leiharbeiter.Save();
					}
					else
					{
						return false;
					}
					//Prüfung ob Ausscheidungsdatum aber NochAktiv Häkchen nicht rausgenommen wurde
					// (once the worker is stored as typed: its lock reloads him)
					if (leiharbeiter.NochAktiv &&
						dateAustritt.FenvitoValue != null &&
						dateAustritt.FenvitoValue.Date < dbConn.GetDate())
					{
						LeiharbeiterLöschen();
						// Dismissed, the worker is gone from the window: Speichern ends, as Löschen does.
						if (leiharbeiter == null)
							return true;
					}
				}
				// Runs only after a successful save, or when no record is present. It updates the
				// list item and disables the save and discard buttons.
				UpdateListViewItem();
				buSpeichern.Enabled = false;
				buVerwerfen.Enabled = false;
			}
			catch (ApplicationException ex)
			{
				// Every ApplicationException raised above, from the missing number check to the
				// date checks, is shown to the user here and makes the save count as failed.
				FenvitoEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
				return false;
			}
			return true;
		}

		#endregion
	}
}
