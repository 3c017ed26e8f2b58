/*
 * Lets the user search, view, create, edit and delete Arbeitskraft records. A search panel lists
 * the records. Selecting a list item builds a new Arbeitskraft from the item's Tag ID and stores
 * it in aktArbeitskraft. MaskenLaden then fills the tab pages from that record: only the visible
 * tab while browsing, and every tab while bearbeiten is set. The base form's toolbar drives Neu,
 * Bearbeiten, Speichern, Verwerfen and Löschen, and each of them ends with UpdateButtons, which
 * sets the buttons from the record state and the list selection. Speichern copies the controls
 * into the record through DatenAusDialog, saves it, and then inserts or updates the list row; the
 * inserting flag keeps the list's own events out while that happens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Benutzerverwaltung;
using Fenvito;
using Fenvito.Globalization;

using Betriebskalender.SchichtModell;
using FiBuModul;
using GeschäftspartnerModul;
using LieferantenModul;
using PersonalModul;
using PPS.Enumerations;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.Logging;


namespace PPS.Ressourcen
{
	/// <summary>
	/// The toolbar buttons, editiermodus, pageflag, user, Speicherabfrage and the change-handler
	/// helpers are used here but not declared here, so they come from the base form.
	/// </summary>
	public class ArbeitskraftFormular : FenvitoBaseForm
	{
		#region members

			
		
		private FenvitoTabControl tabControl2;
		private GroupBox groupBox1;
		private FenvitoLabel label7;
		private FenvitoLabel label12;
		private GroupBox groupBox6;
		private FenvitoLabel label14;
		private TabPage tabPageStammdaten;
		private TabPage tabPagePlanung;
		private TabPage tabPageFaktura;
		private WindowsControlLibrary.SpecialControls.StrukturenPicker ucUntertyp;
		private WindowsControlLibrary.SpecialControls.StrukturenPicker ucTyp;
		private FenvitoTextBox tbMatchCode;
		private FenvitoRichTextBox rtbBemerkung;
		private ArbeitskraftSuchPanel arbeitskraftSuchPanel1;
		private KostenstellePicker ucKSTPicker;
		private PersonalPicker ucPersonal;
		private FenvitoLabel label3;
		private FenvitoLabel label21;
		private LeiharbeiterPicker ucLeiharbeiter;
		private LieferantenPicker ucLieferantenPicker;
		private FenvitoComboBox cobAKArt;
		private FenvitoTextBox tbAKNummer;
		private FocusableGroupBox focusableGroupBox1;
		public EditableListView lvSchichtModell;
		private ColumnHeader chPos;
		private ColumnHeader chSchichtmodellNr;
		private ColumnHeader chName;
		private ColumnHeader chDVon;
		private ColumnHeader chDBis;
		private ColumnHeader chAnfangsschicht;
		private FenvitoLabel label1;
		private DecimalTextBox tbLohnkosten;
		private FenvitoLabel Lohnkosten;
		private GroupBox gbAltLohnsatz;
		private FenvitoListView lvAlternativeLohn;
		private ColumnHeader chArt;
		private ColumnHeader chKostensatz;
		private ColumnHeader chFaktor;
		private ColumnHeader chVerrechnung;
		private ColumnHeader chBemerkung;
		private TabPage tabPageAuftraege;
		private Auftragsverfolgung ucAuftragsverfolgung;
		private GroupBox gbArbeitskraftAuslastung;
		private Kapazitätsübersicht.Kapazitätsübersicht ucKapazitätsübersicht;
		private RessourcenPicker ucTeam;
		private OrganisationseinheitPicker ucWerkbereich;
        private GroupBox groupBox5;
		private EinheitenPicker ucfaktorlohn;

		private IContainer components;
		/// <summary>
		/// Set by Bearbeiten and cleared by Speichern, Verwerfen and KeinDatensatzAusgewählt. While
		/// it is true, MaskenLaden fills every tab, not just the visible one, and tab changes do
		/// not reload the mask.
		/// </summary>
		private bool bearbeiten;
		/// <summary>
		/// Set while this form changes the search list or the record itself. Neu, the list
		/// selection handler and the cobAKArt handler return at once while it is set.
		/// </summary>
		private bool inserting;
		/// <summary>
		/// Passed to the base form in InitForm and to PrepareButtons on every UpdateButtons call.
		/// </summary>
		private bool suche;


		/// <summary>
		/// Filled from the user setting in BenutzereinstellungenLaden and handed to the search
		/// panel in InitForm.
		/// </summary>
		private bool cbAusgeschiedenChecked;

		/// <summary>
		/// The record shown in the mask, or null when nothing is selected. Every handler that reads
		/// it checks for null, except the picker handler and LadenSchichtModell.
		/// </summary>
		private Arbeitskraft aktArbeitskraft;
		/// <summary>
		/// Set once the order tab has been filled for the current record. Every new selection
		/// resets it, so the order tab is filled at most once per selected record unless bearbeiten
		/// is set.
		/// </summary>
		private bool isLoadAufträge;

		private string währung;
		private FenvitoLabel label16;
		private FenvitoLabel label18;
		private FenvitoLabel label19;
		private FenvitoLabel label22;
		private GroupBox groupBox3;
		private FenvitoLabel label11;
		private FenvitoLabel label10;
		private FenvitoDatePicker dateLetzteÄnderung;
		private FenvitoDatePicker dateAngelegtAm;
		private FenvitoLabel label9;
		private FenvitoLabel label8;
		private FenvitoComboBox cobStatus;
		private FenvitoRichTextBox rtbBemerkungHistory;
		private FenvitoLabel laWährung;
		/// <summary>
		/// The currency short name of the current user's Mandant. It is read on first access and
		/// then cached in währung for the life of the form.
		/// </summary>
		private string währungBez
		{
			get
			{
				if (währung == null)
				{
					währung = User.Current.Mandant.Währung.Kurzbez;
				}

				return währung;
			}
		}

		private FenvitoEinrichtung einrichtung;

		/// <summary>
		/// Fetched on first access and kept in einrichtung; the first call assigns and returns in
		/// one statement.
		/// </summary>
		private FenvitoEinrichtung aktEinrichtung
		{
			get
			{
				if (einrichtung == null)
				{
					return einrichtung = FenvitoEinrichtung.GetEinrichtung();
				}

				return einrichtung;
			}
		}

		public Arbeitskraft GewählteArbeitskraft
		{
			get { return aktArbeitskraft; }
		}
		/// <summary>
		/// Passes through the records currently selected in the search panel.
		/// </summary>
		public ArrayList ArbeitskraftListe
		{
			get { return arbeitskraftSuchPanel1.GewählteArbeitskräfte(); }
		}

		#endregion


		#region constructors

		/// <summary>
		/// Unlike the other constructors, user is not set before InitForm; InitForm sets it only
		/// after its User.Current null check.
		/// </summary>
		public ArbeitskraftFormular(bool suche, string nummer)
			: base((CallaTia.LizenzTyp)0x30029, "51")
		{
			// InitAuftrag must come after InitForm, because it acts on controls and handlers that
			// InitForm creates and installs.
			InitForm(suche, nummer);

			InitAuftrag();
		}

		public ArbeitskraftFormular()
			: base((CallaTia.LizenzTyp)0x30029, "51")
		{
			user = User.Current;
			InitForm(false, null);
			InitAuftrag();
		}

		public ArbeitskraftFormular(bool zugeordnet)
			: base((CallaTia.LizenzTyp)0x30029, "51")
		{
			user = User.Current;
			// The zugeordnet flag is used as the search-mode flag.
			InitForm(zugeordnet, null);
			InitAuftrag();
		}

		private void InitAuftrag()
		{
			// Takes the order tracking and capacity views out of the change tracking that InitForm
			// installs on tabControl2.
			base.ChangedHandlerDeinstallieren(ucAuftragsverfolgung);
			base.ChangedHandlerDeinstallieren(ucKapazitätsübersicht);
			ucUntertyp.BuSuchenVisible = true;
		}


		#endregion

		#region protected methods

		protected override void BenutzereinstellungenLaden()
		{
			base.BenutzereinstellungenLaden();

			// Reads the same key that BenutzereinstellungenSpeichern writes; false if the user has
			// no saved value.
			cbAusgeschiedenChecked = User.Current.GetBoolValue(GetType(), "AKFormAuchAusgeschiede", false);
		}

		protected override void BenutzereinstellungenSpeichern()
		{
			base.BenutzereinstellungenSpeichern();

			// Saves the panel's current checkbox state, not the field, so a change made during the
			// session is kept.
			User.Current.SetBoolValue(GetType(), "AKFormAuchAusgeschiede", arbeitskraftSuchPanel1.CbAusgeschiedenChecked);
		}
		#endregion

		/// <summary>
		/// Initialisiert die Maske
		/// </summary>
		private void InitForm(bool suche, string nummer)
		{
			this.suche = suche;
			InitializeComponent();
			InitFenvitoBaseClass(arbeitskraftSuchPanel1,
								tabControl2,
								suche);
			// Without a current user, setup stops after the designer controls and base wiring, and
			// no pickers, handlers or search are configured.
			if (User.Current == null)
			{
				return;
			}

			//--- FaKtura ---
			ucfaktorlohn.FesteSuche(true, EinheitKategorie.Zeit);
			ucfaktorlohn.BezeichnungVisible = false;
			//--- Picker ---
			ucPersonal.Validating += new CancelEventHandler(ArbeitskraftFormular_PickerValidiert);
			ucLeiharbeiter.Validating += new CancelEventHandler(ArbeitskraftFormular_PickerValidiert);
			ucLieferantenPicker.Validating += new CancelEventHandler(ArbeitskraftFormular_PickerValidiert);

            // Activating an item (for example by double click) starts Bearbeiten on it.
            arbeitskraftSuchPanel1.ActiveListView.ItemActivate += new EventHandler(ArbeitskraftListView_ItemActivate);

			user = User.Current;


			lvAlternativeLohn.MultiSelect = true;

			cobAKArt.DropDownStyle = ComboBoxStyle.DropDownList;
			cobAKArt.Items.Clear();
			cobAKArt.Items.AddRange(AKArt.GetValues());
			ucTyp.User = User.Current;
			ucTyp.IsRoot = true;
			
			ucUntertyp.User = User.Current;

			ucKSTPicker.user = User.Current;
			ucKSTPicker.Typ = KstKtrTyp.Kostenstelle;

			ucPersonal.User = User.Current;

			ucTeam.User = User.Current;
			ucTeam.Typ = WindowsControlLibrary.SpecialControls.StrukturTyp.Gruppe;


			ucUntertyp.StrukturTyp = WindowsControlLibrary.SpecialControls.StrukturTyp.Arbeitskraft;
			ucTyp.StrukturTyp = WindowsControlLibrary.SpecialControls.StrukturTyp.Arbeitskraft;



			cobStatus.DropDownStyle = ComboBoxStyle.DropDownList;
			cobStatus.Items.Clear();
			cobStatus.Items.AddRange(RessourcenStatus.GetValues());
			// Reparatur and Wartung are removed, so they cannot be chosen as status for a worker.
			cobStatus.Items.Remove(RessourcenStatus.Reparatur);
			cobStatus.Items.Remove(RessourcenStatus.Wartung);

			//- Produktion Ressourcensuche-
			arbeitskraftSuchPanel1.VorauswahlSetzen(nummer);

			arbeitskraftSuchPanel1.NichtzugeordneteAnzeigen = false;

			arbeitskraftSuchPanel1.CbAusgeschiedenChecked = cbAusgeschiedenChecked;

			// The search runs before the SelectedIndexChanged handler is attached below, so
			// selection changes during this first fill do not load a record.
			arbeitskraftSuchPanel1.SucheBeginnen();
			arbeitskraftSuchPanel1.SuchfeldFokussieren();

			ChangedHandlerInstallieren(tabControl2);
			// The copy button is removed, which matches the empty Kopieren override.
			toolBar.Buttons.Remove(buKopieren);

			arbeitskraftSuchPanel1.ActiveListView.SelectedIndexChanged += new EventHandler(ArbeitskraftListView_SelectedIndexChanged);

			tabControl2.SelectedIndexChanged += new EventHandler(tabControl2_SelectedIndexChanged);

			cobAKArt.Validating += new CancelEventHandler(cobAKArt_Validating);
			// Starts with an empty, read-only mask and buttons set for "nothing selected".
			LeereMaskeLaden(tabControl2);
			UpdateButtons();
			Editiermodus(false);
			cobAKArt.Focus();

			// Print is visible but stays disabled until MaskenLaden loads the planning tab.
			buDrucken.Visible = true;
			buDrucken.Enabled = false;

			laWährung.Text = währungBez;

			// Sets the number of decimals for wage costs from the setup, for example 2 gives the
			// format "n2".
			tbLohnkosten.Format = "n" + aktEinrichtung.EinzelpreiseNKS_PPS;

			tabControl2.SelectedTab = tabPageStammdaten;

			ucWerkbereich.StrukturTyp = WindowsControlLibrary.SpecialControls.StrukturTyp.Werkbereich;



			buÄnderungen.Visible = true;


			
		}

		/// <summary>
		/// Leert die Maske, wenn kein Datensatz ausgewählt ist.
		/// </summary>
		private void KeinDatensatzAusgewählt()
		{
			BearbeitenVerlassen(true);

			// The mask is cleared only when pageflag is not set; either way the record and both
			// views are reset.
			if(!pageflag)
			{
				LeereMaskeLaden(this);
			}
			aktArbeitskraft = null;
			ucAuftragsverfolgung.Ressource = null;
			// aktArbeitskraft is null at this point, so the capacity view is initialised with no
			// record.
			ucKapazitätsübersicht.InitKapazitätsÜbersicht(aktArbeitskraft);
			bearbeiten = false;
			UpdateButtons();	//kein Datensatz ausgewählt.
			
		}

		/// <summary>
		/// Die Datensatzinstanz
		/// wird vom BaseForm benötigt
		/// um ein Löschen zu erkennen.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get { return aktArbeitskraft; }
		}
		/// <summary>
		/// Füllt die Datensatzinstanz mit Inhalt
		/// aus dem Dialog.
		/// </summary>
		private void DatenAusDialog()
		{
			// Does nothing when no record is loaded. The controls are copied one to one, with no
			// checks; validation is left to Speichern.
			if (aktArbeitskraft != null)
			{

			    aktArbeitskraft.EinheitLohn = ucfaktorlohn.Einheit;
				aktArbeitskraft.Personal = ucPersonal.Mitarbeiter;
				aktArbeitskraft.Typ = ucTyp.Struktur;
				aktArbeitskraft.UnterTyp = ucUntertyp.Struktur;
				aktArbeitskraft.BemerkungHistory = rtbBemerkungHistory.Text;
				aktArbeitskraft.Bemerkung = rtbBemerkung.Text;
				aktArbeitskraft.MatchCode = tbMatchCode.Text;
				// The status combo box is a drop-down list, so SelectedItem is one of the
				// RessourcenStatus values added in InitForm.
				aktArbeitskraft.StatusRessource = (RessourcenStatus)cobStatus.SelectedItem;
				aktArbeitskraft.Fremdpersonal = ucLeiharbeiter.Leiharbeiter;
				aktArbeitskraft.ExternerMA = ucLieferantenPicker.Lieferant;

				aktArbeitskraft.Kostenobjekt.KostenTSLohn = tbLohnkosten.Value;
				aktArbeitskraft.KST = ucKSTPicker.Kostenstelle;
				// The team picker is set to the Gruppe structure type, and its Ressource is cast
				// to ArbeitskraftGruppe.
				aktArbeitskraft.Team = (ArbeitskraftGruppe)ucTeam.Ressource;
				aktArbeitskraft.Werkbereich = (PPS.Stammdaten.Werkbereich)ucWerkbereich.Organisationseinheit;

			}
		}
		/// <summary>
		/// Öffnet den Änderungsdialog.
		/// Auch wenn der aktuelle Datensatz neu ist,
		/// so muss der Dialog nach der Speicherung
		/// noch aufgerufen werden können.
		/// </summary>
		protected override void ÄnderungsHistorie()
		{
			// With no record nothing opens. The dialog is owned by the main window and disposed
			// when it closes.
			if (aktArbeitskraft != null)
			{
				using (FenvitoBaseDialog dlg =
						new PPSHistoryAnzeigeDialog(HistoryTables.Arbeitskraft, aktArbeitskraft.ID, aktArbeitskraft.Nummer))
				{
                    dlg.ShowDialog(FenvitoBaseForm.MainWindow);
				}
			}
		}

		/// <summary>
		/// Öffnet den Änderungsübersichtsdialog
		/// </summary>
		protected override void ÄnderungsÜbersicht()
		{
			using (Form dlg = new PPSÄnderungsübersichtFormular(HistoryTables.Arbeitskraft))
			{
                dlg.ShowDialog(FenvitoBaseForm.MainWindow);
			}
		}

		/// <summary>
		/// Lädt den Dialog mit Inhalt.
		/// Daten aus Datensatzinstanz aktArbeitskraft.
		/// </summary>
		protected override void MaskenLaden()
		{
			// Editiermodus is turned off while the controls are filled so change handlers don't
			// take the loaded values for user edits. It is restored afterwards, also when an exception occurs.
			bool save = editiermodus;
			editiermodus = false;
			try
			{
				if (aktArbeitskraft != null)
				{
					// The shift list uses this title when it is printed.
					lvSchichtModell.ListenDruckTitel = "Zeitplanung für " + aktArbeitskraft.Bezeichnung;

					// Each block below runs when its tab is visible or when bearbeiten is set, so
					// browsing loads only the tab on screen.
					if (tabControl2.SelectedTab == tabPageStammdaten || bearbeiten)
					{
						ucPersonal.Mitarbeiter = aktArbeitskraft.Personal;
						// Each of the three pickers is shown only when the record has a value for
						// it; cobAKArt_SelectedIndexChanged switches visibility while editing.
						ucPersonal.Visible = ucPersonal.Mitarbeiter != null;

						ucLieferantenPicker.Lieferant = aktArbeitskraft.ExternerMA;
						ucLieferantenPicker.Visible = ucLieferantenPicker.Lieferant != null;

						ucLeiharbeiter.Leiharbeiter = aktArbeitskraft.Fremdpersonal;
						ucLeiharbeiter.Visible = ucLeiharbeiter.Leiharbeiter != null;

						tbAKNummer.Text = aktArbeitskraft.Nummer;

						// With no Typ there is no else branch, so the Typ picker keeps its
						// previous value.
						if (aktArbeitskraft.Typ != null)
						{
							ucTyp.StrukturenID = aktArbeitskraft.Typ.Root;
						}

						if (aktArbeitskraft.UnterTyp != null)
						{
							ucUntertyp.StrukturenID = aktArbeitskraft.UnterTyp.StrukturID;
						}
						else
						{
							// An ID of 0 clears the Untertyp picker when the record has none.
							ucUntertyp.StrukturenID = 0;
						}

						rtbBemerkung.Text = aktArbeitskraft.Bemerkung;
						rtbBemerkungHistory.Text = aktArbeitskraft.BemerkungHistory;
						tbMatchCode.Text = aktArbeitskraft.MatchCode;
						dateAngelegtAm.Value = aktArbeitskraft.AngelegtAm;
						dateLetzteÄnderung.FenvitoValue = aktArbeitskraft.LetzteÄnderung;
						ucTeam.Ressource = aktArbeitskraft.Team;

						cobStatus.SelectedItem = aktArbeitskraft.StatusRessource;

						cobAKArt.SelectedItem = aktArbeitskraft.ArbeitskraftArt;

						ucWerkbereich.Organisationseinheit = aktArbeitskraft.Werkbereich;


					}
					if (tabControl2.SelectedTab == tabPageFaktura || bearbeiten)
					{

						ucfaktorlohn.Einheit = aktArbeitskraft.EinheitLohn;
						// The record's KST, KTR and KostenTSLohn are refreshed from its stored
						// values before the picker and text box read them.
						aktArbeitskraft.KST = aktArbeitskraft.Kostenstelle;
						aktArbeitskraft.KTR = aktArbeitskraft.Kostenträger;
						aktArbeitskraft.Kostenobjekt.KostenTSLohn = aktArbeitskraft.Lohnkosten_min;
						ucKSTPicker.Kostenstelle = aktArbeitskraft.KST;
						tbLohnkosten.Value = aktArbeitskraft.Kostenobjekt.KostenTSLohn;
						MaskeLadenAlternativeLohnsätze();
						lvAlternativeLohn.Empty();
						if (aktArbeitskraft.AlternativeLohnkostenTabelle != null)
						{
							MaskeLadenAlternativeLohnsätze();
						}
					}
					// The && binds tighter than ||, so this reads (not yet loaded and order tab
					// visible) or bearbeiten; in edit mode the orders are filled again on every
					// call.
					if (!isLoadAufträge && tabControl2.SelectedTab == tabPageAuftraege || bearbeiten)
					{
						ucAuftragsverfolgung.Fill();
						isLoadAufträge = true;
					}

					// Printing uses the capacity view, so it is enabled only when the planning tab
					// has been loaded.
					if (tabControl2.SelectedTab == tabPagePlanung || bearbeiten)
					{
						LadenSchichtModell();
						buDrucken.Enabled = true;
						ucKapazitätsübersicht.tmpIressource = null;
						ucKapazitätsübersicht.InitKapazitätsÜbersicht(aktArbeitskraft);
					}
					else
					{
						buDrucken.Enabled = false;
					}
				}
				editiermodus = save;
			}
			catch (Exception e)
			{
				editiermodus = save;
				FenvitoEvents.Notification(e);
			}
		}

		/// <summary>
		/// Rebuilds the alternative wage list from the record's table; the list is read-only and
		/// each item's Tag holds its data row.
		/// </summary>
		private void MaskeLadenAlternativeLohnsätze()
		{
			lvAlternativeLohn.Empty();
			lvAlternativeLohn.Protected = true;
			if (aktArbeitskraft.AlternativeLohnkostenTabelle != null)
			{
				foreach (FenvitoDataRow row in aktArbeitskraft.AlternativeLohnkostenTabelle)
				{
					// chBemerkung is the last of five columns (index 4), so each item gets five
					// sub-items.
					ListViewItem lvi = new ListViewItem(new string[chBemerkung.Index + 1]);
					lvi.SubItems[chKostensatz.Index].Text = Format.NKSMinAnzeige(row.GetDecimal("fpLohnkosten"));
					lvi.SubItems[chFaktor.Index].Text = Format.NKSMinAnzeige(row.GetDecimal("fpVKFaktor"));
					lvi.SubItems[chVerrechnung.Index].Text = Format.NKSMinAnzeige(row.GetDecimal("fpVKPreis"));
					lvi.SubItems[chBemerkung.Index].Text = row.GetString("aBezeichnung").ToString();
					// An etyp of 0 shows Mehrarbeit and 1 shows Unterauslastung; any other value
					// leaves the Art column empty.
					if (row.GetInt32("etyp") == 0)
					{
						lvi.SubItems[chArt.Index].Text = "Mehrarbeit".Translate();
					}
					else if (row.GetInt32("etyp") == 1)
					{
						lvi.SubItems[chArt.Index].Text = "Unterauslastung".Translate();
					}
					lvi.Tag = row;
					lvAlternativeLohn.Items.Add(lvi);

				}
			}
		}


		/// <summary>
		/// Prüft die Datenintegrität und 
		/// aktiviert/deaktiviert die Buttons.
		/// </summary>
		protected override void UpdateButtons()
		{
			// Save and Verwerfen are enabled only while the record is new or modified; Speichern
			// and Verwerfen check these buttons before acting.
			bool changes = (aktArbeitskraft != null && (aktArbeitskraft.Modified || aktArbeitskraft.IsNew));
			buVerwerfen.Enabled = changes;
			buSpeichern.Enabled = changes;

			// With a list selection, Löschen needs a saved record and no edit mode, and Neu needs
			// a loaded record. With no selection, Neu is always enabled.
			if (arbeitskraftSuchPanel1.ActiveListView.SelectedItems.Count > 0)
			{
				buLöschen.Enabled = (aktArbeitskraft != null && !aktArbeitskraft.IsNew && !editiermodus);
				buBearbeiten.Enabled = (aktArbeitskraft != null && !editiermodus);
				buNeu.Enabled = aktArbeitskraft != null;
				buKopieren.Enabled = (aktArbeitskraft != null && !editiermodus);
			}
			else
			{
				buBearbeiten.Enabled = false;
				buLöschen.Enabled = false;
				buNeu.Enabled = true;
				buKopieren.Enabled = false;
			}
			PrepareButtons(suche);

		}
		/// <summary>
		/// Aktualisiert den ListView je nach Neuanlage eines Datensatzes
		/// oder je nach Bearbeitung eines neuen Datensatzes.
		/// </summary>
		private void UpdateListView()
		{
			// Keeps ArbeitskraftListView_SelectedIndexChanged from reloading while items are
			// inserted and re-sorted.
			inserting = true;

			// A record saved for the first time gets a new row keyed by its ID. Afterwards WasNew
			// is cleared, so the next save updates that row.
			if (aktArbeitskraft.WasNew)	//Insert in LV
			{
				ListViewItem newlvitem = new ListViewItem();
				newlvitem = arbeitskraftSuchPanel1.ActiveListView.InsertNewItem(aktArbeitskraft.ID);
				// Pads the row to the column count, so the fixed indices 0 to 3 (Nummer,
				// Bezeichnung, MatchCode, Untertyp) exist.
				while (newlvitem.SubItems.Count < arbeitskraftSuchPanel1.ActiveListView.Columns.Count)
				{
					newlvitem.SubItems.Add("");
				}
				newlvitem.SubItems[0].Text = aktArbeitskraft.Nummer;
				newlvitem.SubItems[2].Text = aktArbeitskraft.MatchCode;
				newlvitem.SubItems[1].Text = aktArbeitskraft.Bezeichnung;

				if (aktArbeitskraft.UnterTyp != null)
				{
					newlvitem.SubItems[3].Text = aktArbeitskraft.UnterTyp.Bezeichnung;
				}

				newlvitem.Tag = aktArbeitskraft.ID;
				arbeitskraftSuchPanel1.ActiveListView.SortBy(0, true);
				aktArbeitskraft.WasNew = false;
			}
			else
			{
				// If no row carries this ID, the list is left unchanged.
				ListViewItem lvitem = arbeitskraftSuchPanel1.ActiveListView.FindByTag(aktArbeitskraft.ID);
				if (lvitem != null)
				{
					while (lvitem.SubItems.Count < arbeitskraftSuchPanel1.ActiveListView.Columns.Count)
					{
						lvitem.SubItems.Add("");
					}
					lvitem.SubItems[0].Text = aktArbeitskraft.Nummer;
					lvitem.SubItems[2].Text = aktArbeitskraft.MatchCode;
					lvitem.SubItems[1].Text = aktArbeitskraft.Bezeichnung;
					if (aktArbeitskraft.UnterTyp != null)
					{
						lvitem.SubItems[3].Text = aktArbeitskraft.UnterTyp.Bezeichnung;
					}
					arbeitskraftSuchPanel1.ActiveListView.SortBy(0, true);
				}
			}
			inserting = false;
		}

		private void UpdateTreeView()
		{
		}

		/// <summary>
		/// Speicherabfrage wir geschlossen, 
		/// der aktuelle Datensatz gelöscht, 
		/// ein neuer Datensatz erzeugt, 
		/// das Fenster in den Editiermodus geschaltet.
		/// </summary>
		/// 
		protected override void Neu()
		{
			// Ignored while the list or record is being changed by this form.
			if (inserting)
			{
				return;
			}
			// Speicherabfrage gives the user the chance to save or discard pending changes; if it
			// returns false, no new record is created.
			if (Speicherabfrage() && buNeu.Enabled)
			{
				// Clears the current record before the new one is created, so the list and views
				// no longer point at the old record.
				KeinDatensatzAusgewählt();
				BearbeitenVerlassen(true);
				LeereMaskeLaden(tabControl2);
				Editiermodus(true);
				ucTyp.StrukturTyp = WindowsControlLibrary.SpecialControls.StrukturTyp.Arbeitskraft;
				ucTyp.Protected = true;
				ucPersonal.Focus();
				aktArbeitskraft = new Arbeitskraft();
				cobStatus.SelectedItem = RessourcenStatus.Frei;
				// Only the date part of the creation time is shown.
				dateAngelegtAm.Value = aktArbeitskraft.AngelegtAm.Date;
				ucWerkbereich.Organisationseinheit = aktArbeitskraft.Werkbereich;
				inserting = true;

				inserting = false;
				Editiermodus(true);
				// The number, cost centre and dates are filled from the chosen personnel or by the
				// record, so they are locked against direct input.
				tbAKNummer.Protected = true;
				ucKSTPicker.Protected = true;
				dateAngelegtAm.Protected = true;
				dateLetzteÄnderung.Protected = true;
				ucTyp.Protected = true;
				lvSchichtModell.Protected = true;
				LadenSchichtModell();
				cobAKArt.Focus();
				tabControl2.SelectedTab = tabPageStammdaten;
				ucfaktorlohn.Einheit = aktArbeitskraft.EinheitLohn;
				ucfaktorlohn.Protected = true;
				
				UpdateButtons();

			}
			// Runs whether or not a new record was created, so wage costs stay locked.
			tbLohnkosten.Protected = true;
		}
		


		/// <summary>
		/// Schaltet den Editier(Bearbeiten)modus.
		/// Wenn ein neuer Datensatz erzeugt worden ist mit Neu()
		/// und noch einmal mit Bearbeiten die Maske betreten wird
		/// fängt die Methode vorher alle Änderungen ab, die
		/// aus Neu() initialisiert wurden und entfernt sie.
		/// </summary>
		protected override void Bearbeiten()
		{
			// Nothing happens without a record or when the record is already in edit mode.
			if (aktArbeitskraft == null || aktArbeitskraft.Editiermodus)
			{
				return;
			}
			try
			{
				//Nachfragen ob der Datensatz bearbeitet werden kann, falls jemand über eine
				//Txn-Insert Lock noch an dem DS schreibt. Das macht man aber eigentlich
				//nicht in einer Txn...
				if (aktArbeitskraft.QueryEditmode())
				{
					MaskenLaden();
				}
				Editiermodus(true);
				cobAKArt.Focus();
				lvAlternativeLohn.Protected = true;
				ucKSTPicker.Protected = true;
				tbLohnkosten.Protected = true;
				dateAngelegtAm.Protected = true;
				dateLetzteÄnderung.Protected = true;
				bearbeiten = true;
				tbAKNummer.Protected = true;
				lvSchichtModell.Protected = true;
				// Called again after bearbeiten is set, so this call fills every tab, not just the
				// visible one.
				MaskenLaden();

				ucTyp.Protected = true;
				// Personnel and Typ are locked when editing an existing record; they can only be
				// set through Neu.
				ucPersonal.Protected = true;
				ucfaktorlohn.Protected = true;
				
				

			}
			catch (ApplicationException e)
			{
				FenvitoEvents.Notification(e);
			}
			UpdateButtons();
		}





		/// <summary>
		/// Validiert die Maske, speichert
		/// den Inhalt in den Datensatzinstanz,
		/// schaltet alle Felder auf Protected und 
		/// aktualisiert den ListView.
		/// </summary>
		/// <returns>Validierung i.O. = true, n.i.O. = false.</returns>
		protected override bool Speichern()
		{

			// buSpeichern.Enabled is true only for new or modified records (see UpdateButtons), so
			// unchanged records are not saved.
			if (ValidateAllControls(tabControl2) && buSpeichern.Enabled)
			{
				try
				{
					// A missing Werkbereich stops the save before anything is copied, and the form
					// stays in edit mode.
					if (ucWerkbereich.Organisationseinheit == null)
					{
						FenvitoEvents.Notification("Einer Arbeitskraft muss ein Werkbereich zugeordnet werden!".Translate());
						return false;
					}

					DatenAusDialog();
					aktArbeitskraft.Save();
					Editiermodus(true);	//zum Deaktivieren der MA-Zeilen.
					tbAKNummer.Protected = true;
					ucTyp.Protected = true;
					UpdateButtons();
					// Inserts a list row when the record was just created, otherwise updates its
					// existing row.
					UpdateListView();
					bearbeiten = false;
					return true;
				}
				catch (FenvitoDuplicateEntryException)
				{
					FenvitoEvents.Notification("Das Personal wurde bereits verwendet!\nBitte wählen Sie ein anderes Personal aus!".Translate());
					return false;
				}
				catch (ApplicationException ae)
				{
					FenvitoEvents.Notification(ae);
					return false;
				}

			}
			else
			{
				UpdateButtons();
				return false;
			}

		}
		/// <summary>
		/// Löscht alle Änderungen an der Datensatzinstanz,
		/// schaltet die Maske auf Protected,
		/// aktualisiert den ListView.
		/// Wird verwendet wenn der Benutzer auf Verwerfen 
		/// bzw. Nein bei der Speicherabfrage drückt.
		/// </summary>
		protected override void Verwerfen()
		{
			// Discards only in edit mode with pending changes; otherwise the mask simply leaves
			// edit mode and reloads.
			if (editiermodus && buVerwerfen.Enabled && aktArbeitskraft.Modified)
			{
				if (aktArbeitskraft.IsNew)
				{
					// A new record has a list entry under its ID only if one was added; that entry
					// is removed.
					arbeitskraftSuchPanel1.ActiveListView.DeleteItem(aktArbeitskraft.ID);
				}
				if (!aktArbeitskraft.IsNew)
				{
					MaskenLaden();
				}

				aktArbeitskraft.Reject();
				Editiermodus(false);
				if (aktArbeitskraft.Deleted)
				{
					arbeitskraftSuchPanel1.ActiveListView.DeleteItem(aktArbeitskraft.ID);
				}
				// A rejected new record is replaced by the list's selected item, or the mask is
				// cleared when nothing is selected.
				if (aktArbeitskraft.IsNew)
				{
					if (arbeitskraftSuchPanel1.ActiveListView.SelectedItems.Count > 0)
					{
						aktArbeitskraft = new Arbeitskraft((int)arbeitskraftSuchPanel1.ActiveListView.Items[arbeitskraftSuchPanel1.ActiveListView.SelectedIndices[0]].Tag);
						ucAuftragsverfolgung.Ressource = aktArbeitskraft;
						isLoadAufträge = false;
						MaskenLaden();
					}
					else
					{
						KeinDatensatzAusgewählt();
					}
				}
			}
			else
			{
				Editiermodus(false);
				MaskenLaden();
			}

			bearbeiten = false;
			UpdateButtons();
		}

		/// <summary>
		/// Löscht den Datensatz 
		/// falls es m&ouml;glich ist.
		/// </summary>
		protected override void Löschen()
		{
			// Deleting needs a loaded, saved record outside edit mode. The confirmation defaults
			// to No.
			if (!editiermodus && buLöschen.Enabled && aktArbeitskraft != null)
			{
				DialogResult dr = MessageBox.Show(this, "Diese Arbeitskraft wirklich löschen?".Translate(), "Achtung".Translate(),
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (dr == DialogResult.Yes)
				{
					try
					{
						aktArbeitskraft.Delete();
						// The list row is removed only after Delete succeeds; on an
						// ApplicationException the list stays as it was.
						if (arbeitskraftSuchPanel1.ActiveListView.SelectedItems.Count > 0)
						{
							arbeitskraftSuchPanel1.ActiveListView.DeleteItem(arbeitskraftSuchPanel1.ActiveListView.SelectedItems[0].Tag);
						}
					}
					catch (ApplicationException ae)
					{
						FenvitoEvents.Notification(ae);
					}
				}

			}
			UpdateButtons();
		}

		/// <summary>
		/// Noch keine Funktionalität vorhanden.
		/// Aus IFenvitoForm.
		/// </summary>
		protected override void Kopieren()
		{
		}

		
		/// <summary>
		/// Druckt die Monatsauslastung
		/// des aktiven Datensatzes.
		/// </summary>
		protected override void Drucken()
		{
			try
			{
				// Prints the monthly workload of the current record for the date chosen in the
				// capacity view. Errors are reported, not thrown.
				Kapazitätsübersicht.Kapazitätressourcenauslastung werkzeugUBersicht = new Kapazitätsübersicht.Kapazitätressourcenauslastung();
				werkzeugUBersicht.InitKapazitätMonatauslastung(aktArbeitskraft, ucKapazitätsübersicht.GetDate);			
			}
			catch (Exception e)
			{
				FenvitoEvents.Notification(e);
			}
		}



		protected void LadenSchichtModell()
		{
			// Shift models belong to the linked employee. When there is no employee, the list
			// is emptied and stays empty.
			lvSchichtModell.Empty();
			if (aktArbeitskraft.Personal == null)
			{
				return;
			}
			// Each row becomes a SchichtModellHistorySet with its SchichtModell, stored in the
			// item's Tag. Positions are numbered from 1.
			FenvitoDataTable tbl = aktArbeitskraft.Personal.DataTableLvSchichtModell();
			int i = 1;
			foreach (FenvitoDataRow row in tbl)
			{
				ListViewItem lvi = new ListViewItem(new string[chAnfangsschicht.Index + 1]);
				SchichtModellHistorySet schicht = new SchichtModellHistorySet();
				SchichtModell smstammd = new SchichtModell(true);
				smstammd.Nummer = row.GetInt32("AModellNummer").ToString();
				smstammd.Bezeichnung = row.GetString("aBezeichnung");
				smstammd.ID = row.GetInt32("SchichtModellID");
				schicht.SchichtModellHistorySetID = row.GetInt32("SchichtModellHistorySetID"); 
				schicht.SchichtModellSetID = aktArbeitskraft.SchichtModellSetID;
				schicht.Eintrittsdatum = row.GetFenvitoDate("Eintrittsdatum");
				schicht.Austrittsdatum = row.GetFenvitoDate("Austrittsdatum");
				schicht.Anfangsschicht = row.GetString("Anfangsschicht");
				schicht.AktSchichtModell = smstammd;
				lvi.Tag = schicht;
				lvi.SubItems[chPos.Index].Text = i.ToString();
				lvi.SubItems[chName.Index].Text = row.GetString("aBezeichnung");
				lvi.SubItems[chDVon.Index].Text = row.GetFenvitoDate("Eintrittsdatum").Date.ToShortDateString();
				// With no exit date the "bis" column stays empty.
				if (row.GetFenvitoDate("Austrittsdatum") != null)
				{
					lvi.SubItems[chDBis.Index].Text = "{0}".Translate(row.GetFenvitoDate("Austrittsdatum").Date.ToShortDateString());
				}
				lvi.SubItems[chSchichtmodellNr.Index].Text = row.GetString("AModellNummer");
				lvi.SubItems[chAnfangsschicht.Index].Text = row.GetString("Anfangsschicht");

				lvSchichtModell.Items.Add(lvi);
				i++;
			}
		}
		#region Events

		/// <summary>
		/// Prüft den Änderungsmodus und
		/// tauscht den Datensatz im Editiermodus.
		/// </summary>
		private void ArbeitskraftListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (inserting)
			{
				return;
			}
			// IsNew is read before Speicherabfrage, because saving or discarding there changes the
			// record.
			bool save = false;			
			if (aktArbeitskraft != null)
			{
				save = aktArbeitskraft.IsNew;
			}
			if (!Speicherabfrage())
			{
				return;
			}
			// After leaving a new record, the mask is cleared instead of loading the clicked item,
			// even if an item is selected.
			if (arbeitskraftSuchPanel1.ActiveListView.SelectedItems.Count > 0 && !save)
			{
				if (!pageflag)
				{
					Editiermodus(false);
				}
				aktArbeitskraft = new Arbeitskraft((int)arbeitskraftSuchPanel1.ActiveListView.Items[arbeitskraftSuchPanel1.ActiveListView.SelectedIndices[0]].Tag);
				ucAuftragsverfolgung.Ressource = aktArbeitskraft;
				isLoadAufträge = false;
				MaskenLaden();

				// The first entry of the changes menu is enabled only while a record is loaded.
				buÄnderungen.DropDownMenu.MenuItems[0].Enabled = true;
			}
			else
			{
				KeinDatensatzAusgewählt();

				buÄnderungen.DropDownMenu.MenuItems[0].Enabled = false;
			}
			UpdateButtons();
		}

		private void ArbeitskraftListView_ItemActivate(object sender, EventArgs e)
		{
			if (arbeitskraftSuchPanel1.ActiveListView.SelectedItems.Count > 0)
			{				
				Bearbeiten(); 
			}
		}

        /// <summary>
		/// Lädt den Dialog bei Bedarf neu.
		/// </summary>
		private void tabControl2_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Reloads on a tab change only for a saved, unmodified record outside bearbeiten, so
			// unsaved input in the controls is not overwritten.
			if (aktArbeitskraft != null && !aktArbeitskraft.IsNew && !aktArbeitskraft.Modified && !bearbeiten)
			{
				MaskenLaden();
			}
		}

		/// <summary>
		/// Blendet je nach Arbeitskraftart den passenden Picker ein.
		/// </summary>
		private void cobAKArt_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (inserting)
			{
				return;
			}
			// Visibility changes only in edit mode. Arbeitskraft shows the personnel picker and
			// Fremdpersonal shows the temporary-worker picker; other kinds leave visibility as it
			// is.
			if (editiermodus)
			{
				if ((AKArt)cobAKArt.SelectedItem == AKArt.Arbeitskraft)
				{
					ucPersonal.Visible = true;
					ucLieferantenPicker.Visible = false;
					ucLeiharbeiter.Visible = false;
				}
				else if ((AKArt)cobAKArt.SelectedItem == AKArt.Fremdpersonal)
				{
					ucPersonal.Visible = false;
					ucLieferantenPicker.Visible = false;
					ucLeiharbeiter.Visible = true;
				}
			}
		}
		/// <summary>
		/// Für die Picker-Controls für den MA und Leiharbetier.
		/// Wenn die MA-Nr des Pickers gültig ist, wird diese im dialog in AKNr-TextBox angezeigt
		/// und im Datensatz gespeichert.
		/// </summary>
		private void ArbeitskraftFormular_PickerValidiert(object sender, CancelEventArgs e)
		{
			// A picker with no value changes nothing. Otherwise the number becomes a prefix plus
			// the source number: L for temporary workers, E for suppliers, P for personnel.
			if (sender != null)
			{
				if (sender is LeiharbeiterPicker)
				{
					if ((sender as LeiharbeiterPicker).Leiharbeiter != null)
					{
						tbAKNummer.Text = "L" + (sender as LeiharbeiterPicker).Leiharbeiter.Nummer;
						// A rate per minute is taken as is; any other unit is divided by 60, for
						// example 30 gives 0.5.
						if ((sender as LeiharbeiterPicker).Leiharbeiter.KostenPro == Kostensatzeinheit.Minute)
						{
							tbLohnkosten.Value = (sender as LeiharbeiterPicker).Leiharbeiter.Kostensatz;
						}
						else
						{
							tbLohnkosten.Value = (sender as LeiharbeiterPicker).Leiharbeiter.Kostensatz / 60;
						}
					}
				}
				else if (sender is LieferantenPicker)
				{
					if (((LieferantenPicker)sender).Lieferant != null)
					{
						tbAKNummer.Text = "E" + ((Geschäftspartner)((LieferantenPicker)sender).Lieferant).Nummer;
					}
				}
				else if (sender is PersonalPicker)
				{
					if (((PersonalPicker)sender).Mitarbeiter != null)
					{
						tbAKNummer.Text = "P" + ((PersonalPicker)sender).Mitarbeiter.Nummer;
                        tbLohnkosten.Value = ((PersonalPicker)sender).Mitarbeiter.Lohnkosten_min;
                        // Personnel is written to the record at once, not only later in
                        // DatenAusDialog, before the cost centre and alternative wage rates are
                        // reloaded from it.
                        aktArbeitskraft.Personal = ((PersonalPicker)sender).Mitarbeiter;
                        ucKSTPicker.Kostenstelle = ((PersonalPicker)sender).Mitarbeiter.AktKostenstelle;
                        MaskeLadenAlternativeLohnsätze();
					}
				}

			}
		}

		private void cobAKArt_Validating(object sender, CancelEventArgs e)
		{
			if (editiermodus)
			{
				// In edit mode an empty selection cancels validation and keeps focus on the combo
				// box, so the user cannot leave it without choosing a kind.
				if (cobAKArt.SelectedIndex < 0)
				{
					cobAKArt.Focus();
					FenvitoEvents.Notification("Wählen Sie bitte eine Arbeitskraftart aus!".Translate());
					e.Cancel = true;
				}
			}
		}

		#endregion

		#region Designer

		/// <summary>
		/// Bereinigung aller verwendeten Ressourcen.
		/// </summary>
		/// <param name="disposing">true, wenn verwaltete Ressourcen gelöscht werden sollen, ansonsten false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Designer generiert.

		/// <summary>
		/// Initialisierung des Dialogs.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ArbeitskraftFormular));
			this.tabControl2 = new WindowsControlLibrary.FenvitoTabControl();
			this.tabPageStammdaten = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label11 = new WindowsControlLibrary.FenvitoLabel();
			this.label10 = new WindowsControlLibrary.FenvitoLabel();
			this.dateLetzteÄnderung = new WindowsControlLibrary.FenvitoDatePicker();
			this.dateAngelegtAm = new WindowsControlLibrary.FenvitoDatePicker();
			this.label9 = new WindowsControlLibrary.FenvitoLabel();
			this.label8 = new WindowsControlLibrary.FenvitoLabel();
			this.cobStatus = new WindowsControlLibrary.FenvitoComboBox();
			this.rtbBemerkungHistory = new WindowsControlLibrary.FenvitoRichTextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.ucWerkbereich = new PPS.OrganisationseinheitPicker();
			this.ucTeam = new PPS.RessourcenPicker();
			this.cobAKArt = new WindowsControlLibrary.FenvitoComboBox();
			this.tbAKNummer = new WindowsControlLibrary.FenvitoTextBox();
			this.label21 = new WindowsControlLibrary.FenvitoLabel();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.ucPersonal = new PersonalModul.PersonalPicker();
			this.ucUntertyp = new WindowsControlLibrary.SpecialControls.StrukturenPicker();
			this.ucTyp = new WindowsControlLibrary.SpecialControls.StrukturenPicker();
			this.label7 = new WindowsControlLibrary.FenvitoLabel();
			this.tbMatchCode = new WindowsControlLibrary.FenvitoTextBox();
			this.ucLeiharbeiter = new PersonalModul.LeiharbeiterPicker();
			this.ucLieferantenPicker = new LieferantenModul.LieferantenPicker();
			this.rtbBemerkung = new WindowsControlLibrary.FenvitoRichTextBox();
			this.label12 = new WindowsControlLibrary.FenvitoLabel();
			this.label16 = new WindowsControlLibrary.FenvitoLabel();
			this.label18 = new WindowsControlLibrary.FenvitoLabel();
			this.label19 = new WindowsControlLibrary.FenvitoLabel();
			this.label22 = new WindowsControlLibrary.FenvitoLabel();
			this.tabPagePlanung = new System.Windows.Forms.TabPage();
			this.gbArbeitskraftAuslastung = new System.Windows.Forms.GroupBox();
			this.ucKapazitätsübersicht = new PPS.Ressourcen.Kapazitätsübersicht.Kapazitätsübersicht();
			this.focusableGroupBox1 = new WindowsControlLibrary.FocusableGroupBox();
			this.lvSchichtModell = new WindowsControlLibrary.EditableListView();
			this.chPos = new System.Windows.Forms.ColumnHeader();
			this.chSchichtmodellNr = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chDVon = new System.Windows.Forms.ColumnHeader();
			this.chDBis = new System.Windows.Forms.ColumnHeader();
			this.chAnfangsschicht = new System.Windows.Forms.ColumnHeader();
			this.tabPageAuftraege = new System.Windows.Forms.TabPage();
			this.ucAuftragsverfolgung = new PPS.Ressourcen.Auftragsverfolgung();
			this.tabPageFaktura = new System.Windows.Forms.TabPage();
			this.gbAltLohnsatz = new System.Windows.Forms.GroupBox();
			this.lvAlternativeLohn = new WindowsControlLibrary.FenvitoListView();
			this.chArt = new System.Windows.Forms.ColumnHeader();
			this.chKostensatz = new System.Windows.Forms.ColumnHeader();
			this.chFaktor = new System.Windows.Forms.ColumnHeader();
			this.chVerrechnung = new System.Windows.Forms.ColumnHeader();
			this.chBemerkung = new System.Windows.Forms.ColumnHeader();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.laWährung = new WindowsControlLibrary.FenvitoLabel();
			this.ucfaktorlohn = new WindowsControlLibrary.EinheitenPicker();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.tbLohnkosten = new WindowsControlLibrary.DecimalTextBox();
			this.Lohnkosten = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.ucKSTPicker = new FiBuModul.KostenstellePicker();
			this.label14 = new WindowsControlLibrary.FenvitoLabel();
			this.arbeitskraftSuchPanel1 = new PPS.Ressourcen.ArbeitskraftSuchPanel();
			this.tabControl2.SuspendLayout();
			this.tabPageStammdaten.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabPagePlanung.SuspendLayout();
			this.gbArbeitskraftAuslastung.SuspendLayout();
			this.focusableGroupBox1.SuspendLayout();
			this.tabPageAuftraege.SuspendLayout();
			this.tabPageFaktura.SuspendLayout();
			this.gbAltLohnsatz.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolBar
			// 
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size(992, 44);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(256, 536);
			this.buAbbrechen.Name = "buAbbrechen";
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(176, 536);
			this.buOK.Name = "buOK";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(336, 536);
			this.buErweitern.Name = "buErweitern";
			// 
			// tabControl2
			// 
			this.tabControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl2.Controls.Add(this.tabPageStammdaten);
			this.tabControl2.Controls.Add(this.tabPagePlanung);
			this.tabControl2.Controls.Add(this.tabPageAuftraege);
			this.tabControl2.Controls.Add(this.tabPageFaktura);
			this.tabControl2.ControlGuid = new System.Guid("bc739671-ef5d-462c-b15f-e67b56193fd2");
			this.tabControl2.Location = new System.Drawing.Point(392, 56);
			this.tabControl2.Name = "tabControl2";
			this.tabControl2.SelectedIndex = 0;
			this.tabControl2.Size = new System.Drawing.Size(600, 504);
			this.tabControl2.TabIndex = 47;
			// 
			// tabPageStammdaten
			// 
			this.tabPageStammdaten.Controls.Add(this.groupBox3);
			this.tabPageStammdaten.Controls.Add(this.groupBox1);
			this.tabPageStammdaten.Location = new System.Drawing.Point(4, 24);
			this.tabPageStammdaten.Name = "tabPageStammdaten";
			this.tabPageStammdaten.Size = new System.Drawing.Size(592, 476);
			this.tabPageStammdaten.TabIndex = 0;
			this.tabPageStammdaten.Text = "Stammdaten";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label11);
			this.groupBox3.Controls.Add(this.label10);
			this.groupBox3.Controls.Add(this.dateLetzteÄnderung);
			this.groupBox3.Controls.Add(this.dateAngelegtAm);
			this.groupBox3.Controls.Add(this.label9);
			this.groupBox3.Controls.Add(this.label8);
			this.groupBox3.Controls.Add(this.cobStatus);
			this.groupBox3.Controls.Add(this.rtbBemerkungHistory);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox3.Location = new System.Drawing.Point(0, 352);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(592, 124);
			this.groupBox3.TabIndex = 17;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Historie";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 56);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(69, 21);
			this.label11.TabIndex = 21;
			this.label11.Text = "Bemerkung";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(392, 24);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(96, 24);
			this.label10.TabIndex = 20;
			this.label10.Text = "letzte Änderung";
			// 
			// dateLetzteÄnderung
			// 
			this.dateLetzteÄnderung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateLetzteÄnderung.Location = new System.Drawing.Point(496, 24);
			this.dateLetzteÄnderung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateLetzteÄnderung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateLetzteÄnderung.Name = "dateLetzteÄnderung";
			this.dateLetzteÄnderung.Protected = true;
			this.dateLetzteÄnderung.Size = new System.Drawing.Size(88, 20);
			this.dateLetzteÄnderung.TabIndex = 19;
			this.dateLetzteÄnderung.TabStop = false;
			// 
			// dateAngelegtAm
			// 
			this.dateAngelegtAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateAngelegtAm.Location = new System.Drawing.Point(296, 24);
			this.dateAngelegtAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateAngelegtAm.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateAngelegtAm.Name = "dateAngelegtAm";
			this.dateAngelegtAm.Protected = true;
			this.dateAngelegtAm.Size = new System.Drawing.Size(88, 20);
			this.dateAngelegtAm.TabIndex = 18;
			this.dateAngelegtAm.TabStop = false;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(216, 24);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(74, 21);
			this.label9.TabIndex = 17;
			this.label9.Text = "angelegt am";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(41, 21);
			this.label8.TabIndex = 16;
			this.label8.Text = "Status";
			// 
			// cobStatus
			// 
			this.cobStatus.Location = new System.Drawing.Point(88, 24);
			this.cobStatus.Name = "cobStatus";
			this.cobStatus.Size = new System.Drawing.Size(121, 23);
			this.cobStatus.TabIndex = 0;
			this.cobStatus.Text = "fenvitoComboBox2";
			// 
			// rtbBemerkungHistory
			// 
			this.rtbBemerkungHistory.AcceptsTab = true;
			this.rtbBemerkungHistory.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rtbBemerkungHistory.HideSelection = false;
			this.rtbBemerkungHistory.Location = new System.Drawing.Point(88, 56);
			this.rtbBemerkungHistory.Name = "rtbBemerkungHistory";
			this.rtbBemerkungHistory.Protected = false;
			this.rtbBemerkungHistory.Size = new System.Drawing.Size(496, 64);
			this.rtbBemerkungHistory.TabIndex = 1;
			this.rtbBemerkungHistory.Text = "fenvitoRichTextBox1";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.ucWerkbereich);
			this.groupBox1.Controls.Add(this.ucTeam);
			this.groupBox1.Controls.Add(this.cobAKArt);
			this.groupBox1.Controls.Add(this.tbAKNummer);
			this.groupBox1.Controls.Add(this.label21);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.ucPersonal);
			this.groupBox1.Controls.Add(this.ucUntertyp);
			this.groupBox1.Controls.Add(this.ucTyp);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.tbMatchCode);
			this.groupBox1.Controls.Add(this.ucLeiharbeiter);
			this.groupBox1.Controls.Add(this.ucLieferantenPicker);
			this.groupBox1.Controls.Add(this.rtbBemerkung);
			this.groupBox1.Controls.Add(this.label12);
			this.groupBox1.Controls.Add(this.label16);
			this.groupBox1.Controls.Add(this.label18);
			this.groupBox1.Controls.Add(this.label19);
			this.groupBox1.Controls.Add(this.label22);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(592, 352);
			this.groupBox1.TabIndex = 14;
			this.groupBox1.TabStop = false;
			// 
			// ucWerkbereich
			// 
			this.ucWerkbereich.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucWerkbereich.Location = new System.Drawing.Point(88, 152);
			this.ucWerkbereich.Name = "ucWerkbereich";
			this.ucWerkbereich.Nummer = "";
			this.ucWerkbereich.Protected = false;
			this.ucWerkbereich.Size = new System.Drawing.Size(496, 24);
			this.ucWerkbereich.TabIndex = 42;
			// 
			// ucTeam
			// 
			this.ucTeam.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucTeam.Location = new System.Drawing.Point(88, 120);
			this.ucTeam.Name = "ucTeam";
			this.ucTeam.Nummer = "";
			this.ucTeam.Protected = false;
			this.ucTeam.Ressource = null;
			this.ucTeam.RessourcenNummer = "";
			this.ucTeam.Size = new System.Drawing.Size(496, 22);
			this.ucTeam.TabIndex = 40;
			this.ucTeam.Typ = WindowsControlLibrary.SpecialControls.StrukturTyp.Gruppe;
			// 
			// cobAKArt
			// 
			this.cobAKArt.Location = new System.Drawing.Point(88, 24);
			this.cobAKArt.Name = "cobAKArt";
			this.cobAKArt.Size = new System.Drawing.Size(152, 23);
			this.cobAKArt.TabIndex = 0;
			this.cobAKArt.Text = "cobAKArt";
			this.cobAKArt.SelectedIndexChanged += new System.EventHandler(this.cobAKArt_SelectedIndexChanged);
			// 
			// tbAKNummer
			// 
			this.tbAKNummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbAKNummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAKNummer.Location = new System.Drawing.Point(88, 56);
			this.tbAKNummer.Name = "tbAKNummer";
			this.tbAKNummer.Size = new System.Drawing.Size(152, 21);
			this.tbAKNummer.TabIndex = 2;
			this.tbAKNummer.Text = "tbAKNummer";
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(264, 56);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(41, 21);
			this.label21.TabIndex = 39;
			this.label21.Text = "Kürzel";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 120);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(47, 21);
			this.label3.TabIndex = 37;
			this.label3.Text = "Gruppe";
			// 
			// ucPersonal
			// 
			this.ucPersonal.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucPersonal.Location = new System.Drawing.Point(240, 24);
			this.ucPersonal.Mitarbeiter = null;
			this.ucPersonal.Name = "ucPersonal";
			this.ucPersonal.Nummer = "";
			this.ucPersonal.Protected = false;
			this.ucPersonal.Size = new System.Drawing.Size(344, 21);
			this.ucPersonal.TabIndex = 1;
			// 
			// ucUntertyp
			// 
			this.ucUntertyp.Location = new System.Drawing.Point(344, 88);
			this.ucUntertyp.Name = "ucUntertyp";
			this.ucUntertyp.Protected = false;
			this.ucUntertyp.Size = new System.Drawing.Size(240, 20);
			this.ucUntertyp.TabIndex = 5;
			// 
			// ucTyp
			// 
			this.ucTyp.BuSuchenVisible = false;
			this.ucTyp.Location = new System.Drawing.Point(88, 88);
			this.ucTyp.Name = "ucTyp";
			this.ucTyp.Protected = false;
			this.ucTyp.Size = new System.Drawing.Size(168, 20);
			this.ucTyp.TabIndex = 4;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(264, 88);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(52, 21);
			this.label7.TabIndex = 15;
			this.label7.Text = "Untertyp";
			// 
			// tbMatchCode
			// 
			this.tbMatchCode.BackColor = System.Drawing.SystemColors.Window;
			this.tbMatchCode.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMatchCode.Location = new System.Drawing.Point(344, 56);
			this.tbMatchCode.Name = "tbMatchCode";
			this.tbMatchCode.Size = new System.Drawing.Size(240, 21);
			this.tbMatchCode.TabIndex = 3;
			this.tbMatchCode.Text = "fenvitoTextBox4";
			// 
			// ucLeiharbeiter
			// 
			this.ucLeiharbeiter.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucLeiharbeiter.Leiharbeiter = ((PersonalModul.Leiharbeiter)(null));
			this.ucLeiharbeiter.Location = new System.Drawing.Point(240, 24);
			this.ucLeiharbeiter.Name = "ucLeiharbeiter";
			this.ucLeiharbeiter.Nummer = "";
			this.ucLeiharbeiter.Protected = false;
			this.ucLeiharbeiter.Size = new System.Drawing.Size(344, 21);
			this.ucLeiharbeiter.TabIndex = 2;
			// 
			// ucLieferantenPicker
			// 
			this.ucLieferantenPicker.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucLieferantenPicker.Location = new System.Drawing.Point(240, 24);
			this.ucLieferantenPicker.Name = "ucLieferantenPicker";
			this.ucLieferantenPicker.Nummer = "";
			this.ucLieferantenPicker.Protected = false;
			this.ucLieferantenPicker.Size = new System.Drawing.Size(344, 20);
			this.ucLieferantenPicker.TabIndex = 3;
			// 
			// rtbBemerkung
			// 
			this.rtbBemerkung.AcceptsTab = true;
			this.rtbBemerkung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rtbBemerkung.HideSelection = false;
			this.rtbBemerkung.Location = new System.Drawing.Point(88, 184);
			this.rtbBemerkung.Name = "rtbBemerkung";
			this.rtbBemerkung.Protected = false;
			this.rtbBemerkung.Size = new System.Drawing.Size(496, 160);
			this.rtbBemerkung.TabIndex = 0;
			this.rtbBemerkung.Text = "fenvitoRichTextBox2";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(8, 184);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(72, 24);
			this.label12.TabIndex = 22;
			this.label12.Text = "Kurztext";
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(8, 24);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(21, 21);
			this.label16.TabIndex = 7;
			this.label16.Text = "Art";
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(8, 88);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(26, 21);
			this.label18.TabIndex = 14;
			this.label18.Text = "Typ";
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(8, 56);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(53, 21);
			this.label19.TabIndex = 13;
			this.label19.Text = "Nummer";
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(8, 152);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(75, 21);
			this.label22.TabIndex = 41;
			this.label22.Text = "Werkbereich";
			// 
			// tabPagePlanung
			// 
			this.tabPagePlanung.Controls.Add(this.gbArbeitskraftAuslastung);
			this.tabPagePlanung.Controls.Add(this.focusableGroupBox1);
			this.tabPagePlanung.Location = new System.Drawing.Point(4, 24);
			this.tabPagePlanung.Name = "tabPagePlanung";
			this.tabPagePlanung.Size = new System.Drawing.Size(592, 476);
			this.tabPagePlanung.TabIndex = 4;
			this.tabPagePlanung.Text = "Planung";
			// 
			// gbArbeitskraftAuslastung
			// 
			this.gbArbeitskraftAuslastung.Controls.Add(this.ucKapazitätsübersicht);
			this.gbArbeitskraftAuslastung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbArbeitskraftAuslastung.Location = new System.Drawing.Point(0, 104);
			this.gbArbeitskraftAuslastung.Name = "gbArbeitskraftAuslastung";
			this.gbArbeitskraftAuslastung.Size = new System.Drawing.Size(592, 372);
			this.gbArbeitskraftAuslastung.TabIndex = 2;
			this.gbArbeitskraftAuslastung.TabStop = false;
			this.gbArbeitskraftAuslastung.Text = "Arbeitskraftauslastung";
			// 
			// ucKapazitätsübersicht
			// 
			this.ucKapazitätsübersicht.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucKapazitätsübersicht.Location = new System.Drawing.Point(3, 17);
			this.ucKapazitätsübersicht.Name = "ucKapazitätsübersicht";
			this.ucKapazitätsübersicht.Size = new System.Drawing.Size(586, 352);
			this.ucKapazitätsübersicht.TabIndex = 6;
			// 
			// focusableGroupBox1
			// 
			this.focusableGroupBox1.Controls.Add(this.lvSchichtModell);
			this.focusableGroupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.focusableGroupBox1.ForeColor = System.Drawing.Color.Black;
			this.focusableGroupBox1.Location = new System.Drawing.Point(0, 0);
			this.focusableGroupBox1.Name = "focusableGroupBox1";
			this.focusableGroupBox1.Size = new System.Drawing.Size(592, 104);
			this.focusableGroupBox1.TabIndex = 1;
			this.focusableGroupBox1.TabStop = false;
			this.focusableGroupBox1.Text = "Zeitplanung";
			// 
			// lvSchichtModell
			// 
			this.lvSchichtModell.AllowColumnReorder = true;
			this.lvSchichtModell.BackColor = System.Drawing.Color.Beige;
			this.lvSchichtModell.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPos,
            this.chSchichtmodellNr,
            this.chName,
            this.chDVon,
            this.chDBis,
            this.chAnfangsschicht});
			this.lvSchichtModell.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvSchichtModell.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvSchichtModell.FullRowSelect = true;
			this.lvSchichtModell.GridLines = true;
			this.lvSchichtModell.HideSelection = false;
			this.lvSchichtModell.ItemActivateAktion = default(WindowsControlLibrary.ItemActivateAktion);
			this.lvSchichtModell.Location = new System.Drawing.Point(3, 17);
			this.lvSchichtModell.MultiSelect = true;
			this.lvSchichtModell.Name = "lvSchichtModell";
			this.lvSchichtModell.Protected = true;
			this.lvSchichtModell.Size = new System.Drawing.Size(586, 84);
			this.lvSchichtModell.TabIndex = 3;
			this.lvSchichtModell.View = System.Windows.Forms.View.Details;
			// 
			// chPos
			// 
			this.chPos.Text = "Pos.";
			this.chPos.Width = 43;
			// 
			// chSchichtmodellNr
			// 
			this.chSchichtmodellNr.Text = "Nr.";
			this.chSchichtmodellNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chSchichtmodellNr.Width = 47;
			// 
			// chName
			// 
			this.chName.Text = "Schichtmodell";
			this.chName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chName.Width = 150;
			// 
			// chDVon
			// 
			this.chDVon.Text = "ab Datum";
			this.chDVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chDVon.Width = 104;
			// 
			// chDBis
			// 
			this.chDBis.Text = "bis Datum";
			this.chDBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chDBis.Width = 100;
			// 
			// chAnfangsschicht
			// 
			this.chAnfangsschicht.Text = "Anfangsschicht";
			this.chAnfangsschicht.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chAnfangsschicht.Width = 120;
			// 
			// tabPageAuftraege
			// 
			this.tabPageAuftraege.Controls.Add(this.ucAuftragsverfolgung);
			this.tabPageAuftraege.Location = new System.Drawing.Point(4, 24);
			this.tabPageAuftraege.Name = "tabPageAuftraege";
			this.tabPageAuftraege.Size = new System.Drawing.Size(592, 476);
			this.tabPageAuftraege.TabIndex = 5;
			this.tabPageAuftraege.Text = "Aufträge";
			// 
			// ucAuftragsverfolgung
			// 
			this.ucAuftragsverfolgung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucAuftragsverfolgung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.ucAuftragsverfolgung.Location = new System.Drawing.Point(0, 0);
			this.ucAuftragsverfolgung.Name = "ucAuftragsverfolgung";
			this.ucAuftragsverfolgung.Protected = false;
			this.ucAuftragsverfolgung.Ressource = null;
			this.ucAuftragsverfolgung.Size = new System.Drawing.Size(592, 476);
			this.ucAuftragsverfolgung.TabIndex = 0;
			// 
			// tabPageFaktura
			// 
			this.tabPageFaktura.Controls.Add(this.gbAltLohnsatz);
			this.tabPageFaktura.Controls.Add(this.groupBox5);
			this.tabPageFaktura.Controls.Add(this.groupBox6);
			this.tabPageFaktura.Location = new System.Drawing.Point(4, 24);
			this.tabPageFaktura.Name = "tabPageFaktura";
			this.tabPageFaktura.Size = new System.Drawing.Size(592, 476);
			this.tabPageFaktura.TabIndex = 1;
			this.tabPageFaktura.Text = "Faktura";
			// 
			// gbAltLohnsatz
			// 
			this.gbAltLohnsatz.Controls.Add(this.lvAlternativeLohn);
			this.gbAltLohnsatz.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbAltLohnsatz.Location = new System.Drawing.Point(0, 104);
			this.gbAltLohnsatz.Name = "gbAltLohnsatz";
			this.gbAltLohnsatz.Size = new System.Drawing.Size(592, 372);
			this.gbAltLohnsatz.TabIndex = 35;
			this.gbAltLohnsatz.TabStop = false;
			this.gbAltLohnsatz.Text = "alternative Lohnsätze";
			// 
			// lvAlternativeLohn
			// 
			this.lvAlternativeLohn.AllowColumnReorder = true;
			this.lvAlternativeLohn.BackColor = System.Drawing.SystemColors.Window;
			this.lvAlternativeLohn.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArt,
            this.chKostensatz,
            this.chFaktor,
            this.chVerrechnung,
            this.chBemerkung});
			this.lvAlternativeLohn.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvAlternativeLohn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvAlternativeLohn.FullRowSelect = true;
			this.lvAlternativeLohn.GridLines = true;
			this.lvAlternativeLohn.HideSelection = false;
			this.lvAlternativeLohn.Location = new System.Drawing.Point(3, 17);
			this.lvAlternativeLohn.MultiSelect = true;
			this.lvAlternativeLohn.Name = "lvAlternativeLohn";
			this.lvAlternativeLohn.Protected = false;
			this.lvAlternativeLohn.Size = new System.Drawing.Size(586, 352);
			this.lvAlternativeLohn.TabIndex = 30;
			this.lvAlternativeLohn.View = System.Windows.Forms.View.Details;
			// 
			// chArt
			// 
			this.chArt.Text = "Art";
			this.chArt.Width = 100;
			// 
			// chKostensatz
			// 
			this.chKostensatz.Text = "Lohnkostensatz";
			this.chKostensatz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chKostensatz.Width = 100;
			// 
			// chFaktor
			// 
			this.chFaktor.Text = "VK Faktor";
			this.chFaktor.Width = 69;
			// 
			// chVerrechnung
			// 
			this.chVerrechnung.Text = "V.-satz";
			// 
			// chBemerkung
			// 
			this.chBemerkung.Text = "Bemerkung";
			this.chBemerkung.Width = 200;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.laWährung);
			this.groupBox5.Controls.Add(this.ucfaktorlohn);
			this.groupBox5.Controls.Add(this.label1);
			this.groupBox5.Controls.Add(this.tbLohnkosten);
			this.groupBox5.Controls.Add(this.Lohnkosten);
			this.groupBox5.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox5.Location = new System.Drawing.Point(0, 56);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(592, 48);
			this.groupBox5.TabIndex = 34;
			this.groupBox5.TabStop = false;
			// 
			// laWährung
			// 
			this.laWährung.BackColor = System.Drawing.SystemColors.Control;
			this.laWährung.Location = new System.Drawing.Point(184, 14);
			this.laWährung.Name = "laWährung";
			this.laWährung.Size = new System.Drawing.Size(32, 24);
			this.laWährung.TabIndex = 30;
			this.laWährung.Text = "<währung>";
			// 
			// ucfaktorlohn
			// 
			this.ucfaktorlohn.Einheit = null;
			this.ucfaktorlohn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucfaktorlohn.Location = new System.Drawing.Point(264, 16);
			this.ucfaktorlohn.Name = "ucfaktorlohn";
			this.ucfaktorlohn.Nummer = "";
			this.ucfaktorlohn.Protected = false;
			this.ucfaktorlohn.Size = new System.Drawing.Size(72, 24);
			this.ucfaktorlohn.TabIndex = 29;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(224, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(23, 21);
			this.label1.TabIndex = 27;
			this.label1.Text = "pro";
			// 
			// tbLohnkosten
			// 
			this.tbLohnkosten.BackColor = System.Drawing.SystemColors.Window;
			this.tbLohnkosten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbLohnkosten.Location = new System.Drawing.Point(104, 16);
			this.tbLohnkosten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbLohnkosten.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.tbLohnkosten.Name = "tbLohnkosten";
			this.tbLohnkosten.Size = new System.Drawing.Size(72, 21);
			this.tbLohnkosten.TabIndex = 23;
			this.tbLohnkosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// Lohnkosten
			// 
			this.Lohnkosten.Location = new System.Drawing.Point(8, 16);
			this.Lohnkosten.Name = "Lohnkosten";
			this.Lohnkosten.Size = new System.Drawing.Size(69, 21);
			this.Lohnkosten.TabIndex = 19;
			this.Lohnkosten.Text = "Lohnkosten";
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.ucKSTPicker);
			this.groupBox6.Controls.Add(this.label14);
			this.groupBox6.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox6.Location = new System.Drawing.Point(0, 0);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(592, 56);
			this.groupBox6.TabIndex = 1;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Kosten-Leistungsrechnung";
			// 
			// ucKSTPicker
			// 
			this.ucKSTPicker.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucKSTPicker.KSTNummer = "";
			this.ucKSTPicker.KSTValidieren = true;
			this.ucKSTPicker.Location = new System.Drawing.Point(104, 24);
			this.ucKSTPicker.Name = "ucKSTPicker";
			this.ucKSTPicker.Nummer = "";
			this.ucKSTPicker.Protected = false;
			this.ucKSTPicker.Size = new System.Drawing.Size(480, 20);
			this.ucKSTPicker.TabIndex = 22;
			this.ucKSTPicker.TextBoxVisible = true;
			this.ucKSTPicker.Typ = null;
			this.ucKSTPicker.user = null;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(8, 24);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(73, 21);
			this.label14.TabIndex = 19;
			this.label14.Text = "Kostenstelle";
			// 
			// arbeitskraftSuchPanel1
			// 
			this.arbeitskraftSuchPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.arbeitskraftSuchPanel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.arbeitskraftSuchPanel1.Location = new System.Drawing.Point(0, 48);
			this.arbeitskraftSuchPanel1.Name = "arbeitskraftSuchPanel1";
			this.arbeitskraftSuchPanel1.NichtzugeordneteAnzeigen = false;
			this.arbeitskraftSuchPanel1.ProtectedSperre = true;
			this.arbeitskraftSuchPanel1.Size = new System.Drawing.Size(384, 488);
			this.arbeitskraftSuchPanel1.TabIndex = 48;
			// 
			// ArbeitskraftFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(992, 565);
			this.Controls.Add(this.arbeitskraftSuchPanel1);
			this.Controls.Add(this.tabControl2);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ArbeitskraftFormular";
			this.Text = "Arbeitskräfte";
			this.Controls.SetChildIndex(this.tabControl2, 0);
			this.Controls.SetChildIndex(this.arbeitskraftSuchPanel1, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.tabControl2.ResumeLayout(false);
			this.tabPageStammdaten.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tabPagePlanung.ResumeLayout(false);
			this.gbArbeitskraftAuslastung.ResumeLayout(false);
			this.focusableGroupBox1.ResumeLayout(false);
			this.tabPageAuftraege.ResumeLayout(false);
			this.tabPageFaktura.ResumeLayout(false);
			this.gbAltLohnsatz.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion


		protected override void OnContextMenuAnpassen(FenvitoListView lv)
		{
		    // The Verwendung entry is added only to the search list's menu, and only while a
		    // record is loaded.
		    if (this.arbeitskraftSuchPanel1.ActiveListView == lv && aktArbeitskraft != null)
		    {
		        this.itemMenu.MenuItems.Add("-");
		        this.itemMenu.MenuItems.Add("Verwendung", new EventHandler(this.miVerwendung_Click));
		    }
		}

       private void miVerwendung_Click(object sender, EventArgs e)
        {
            // Opens the usage dialog modally for the current record's resource header and disposes
            // it afterwards.
            using (RessourcenVerwendungsDlg dlg = new RessourcenVerwendungsDlg(aktArbeitskraft.RessourcenHeaderID))
            {
                dlg.ShowDialog();
            }
        }
	}
}
