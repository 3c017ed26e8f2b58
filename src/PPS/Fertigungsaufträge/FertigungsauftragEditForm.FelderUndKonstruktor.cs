/*
 * Sets up the edit form for one Fertigungsauftrag and loads it into the form's controls. The
 * constructor builds the designer controls and configures list views, buttons and date pickers. It
 * stops early if there is no current user. Otherwise it stores the order, flags it as held by an
 * edit form, runs Initialisieren and then FertigungsauftragLaden(false). FertigungsauftragLaden
 * fills the controls and, on the first load only, attaches context-menu entries and event
 * handlers. It then snapshots the loaded state into FaHelpHis. The static entry point opens an
 * order as a modal dialog with saving and discarding disabled, and releases the order's edit mode
 * if anything throws.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using LagerModul;
using Benutzerverwaltung;
using CallaTia;
using Textmodul;
using PPS.Fertigungsaufträge.Enum;
using CrystalDecisions.Shared;
using PPS.Planung.Technologien;
using Fenvito.Dal;
using Fenvito.Globalization;
using Control = System.Windows.Forms.Control;
using PPS.Fertigungsauftrag.Druckoptionen;
using System.Collections;

using Fenvito.Dal;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary;


namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Zusammenfassung für FertigungsauftragEditForm.
	/// </summary>
	public partial class FertigungsauftragEditForm : FenvitoBaseForm
	{
		/// <summary>
		/// Cache behind aktPPSEinrichtung; stays null until that property is first read.
		/// </summary>
		private PPSEinrichtung ppseinrichtung;
		/// <summary>
		/// The order being edited: assigned in the constructor, returned by Datensatz, and read by
		/// every loading step.
		/// </summary>
		private Fertigungsauftrag aktAuftrag;
		private Fertigungsauftrag rootAuftrag;

		/// <summary>
		/// Replaced by a fresh instance on every FertigungsauftragLaden call before
		/// AktuellenFASichernInDummy fills it, so each load or reload starts from an empty dummy.
		/// </summary>
		FADummyFürHistoryMeldung FaHelpHis = new FADummyFürHistoryMeldung();

		private MenuItem miEinsteuern;
		private MenuItem miFertigstellen;
		private MenuItem miAussteuern;
		/// <summary>
		/// Added to funktionenMenu only on the first load, and only when the order's type is
		/// Fertigungsauftrag and its Art is not Unterauftrag.
		/// </summary>
		private MenuItem miÜberführen;
		private MenuItem miTerminübersicht;
		private MenuItem miDispoübersicht;

		private MenuItem miKalkulation;
		private MenuItem miTerminierung;
		private MenuItem miTerminieren;
		private MenuItem miPlantafelÖffnen;
		private MenuItem miTermLöschen;
		private MenuItem miDisposition;
		private MenuItem miDisponieren;
		private MenuItem miDispLöschen;
		private MenuItem miAutoDispo;
		private MenuItem miSynchMain;
		private MenuItem miSynchOhneUA;
		private MenuItem miSynchMitUA;
		private MenuItem miSynchTech;
		private MenuItem miSynchNeueTech;
		private MenuItem miVorkalkulation;
		private MenuItem miNachkalkulation;

		private MenuItem miMaterialliste;
		private MenuItem miLohnschein;
		private MenuItem miProdDLSchein;
		private MenuItem miBDEListe;
		private MenuItem miSammeldruck;
		private MenuItem miMateriallisteSD;
		private MenuItem miLohnscheinSD;
		private MenuItem miProdDLScheinSD;
		private MenuItem miBDEListeSD;
		private MenuItem miUmrechnen;
		private MenuItem miUmrechnenEinzeln;
		private MenuItem miLetztesFunktionen;
		private MenuItem miLetztesDruck;
		private MenuItem miStandardDruck;
		private MenuItem miNeuLaden;

		private Hashtable htMenüKürzel;

		private ToolBarButton buFunktionen;
		private ToolBarButton buPlanen;
		private ToolBarButton buÜbernehmen;
		/// <summary>
		/// Cache behind aktEinrichtung; null until that property is first read.
		/// </summary>
		private FenvitoEinrichtung einrichtung;
		/// <summary>
		/// Gains miÜberführen during the first load when the order qualifies; reloads never add it
		/// again.
		/// </summary>
		private ContextMenu funktionenMenu;

		private GroupBox groupBox3;
		private GroupBox groupBox1;
		private FenvitoTextBox tbStatus;
		private PPS.Planung.Technologien.TechnologiePicker ucTechnologie;
		private Benutzerverwaltung.UserPicker ucBearbeiter;
		private EinheitenControl ucSollmenge;
		private EinheitenControl ucZusatzmenge;
		private FenvitoLabel laStatus;
		private FenvitoTextBox tbArt;
		private FenvitoLabel laTechnologie;
		private FenvitoLabel label1;
		private FenvitoLabel laSollmenge;
		private FenvitoLabel laZusatzmenge;
		private FenvitoLabel laWunschStart;
		private FenvitoLabel laWunschFertig;
		private FenvitoLabel laAngelegt;
		private FenvitoLabel laEinsteuernBis;
		private FenvitoLabel laEingesteuert;
		private FenvitoLabel laFruehster;
		private FenvitoLabel laSpaetester;
		private FenvitoLabel laFertiggestellt;
		private GroupBox groupBox4;
		private GroupBox groupBox6;
		private FenvitoListView lvBGLager;
		private ColumnHeader chBGPosNr;
		private ColumnHeader chBGPosBez;
		private ColumnHeader chBGLagermenge;
		private ColumnHeader chBGLager;
		private ColumnHeader chBGSeriennr;
		private ColumnHeader chBGChargennr;
		private EinheitenControl ucBGSeriennr;
		private FenvitoLabel laBGSeriennr;
		private LagerModul.LagerPicker ucBGLager;
		private FenvitoLabel laBGLager;
		private bool langtextGeändert;
		private bool kurztextGeändert;
		private bool lvBGLagerGeladen;
		private bool lvNummernGeladen;
		private bool lvHistoryGeladen;
		private FenvitoListView lvMengen;
		private ColumnHeader chNummerMenge;
		private ColumnHeader chPositionMenge;
		private ColumnHeader chStatusMenge;
		private ColumnHeader chIstMenge;
		private ColumnHeader chSollMenge;
		private FertigungsauftragListView lvPositionen;
		private ColumnHeader chMehrarbeitMenge;
		private ColumnHeader chNacharbeitMenge;
		private ColumnHeader chAusschussMenge;
		private TabPage tabStammdaten;
		private TabPage tabFaktura;
		private TabPage tabLager;
		private FenvitoTabControl tcFormular;
		private GroupBox gbZeitenKosten;
		private FenvitoListView lvZeitenKosten;
		private ColumnHeader chNummerZeitenKosten;
		private ColumnHeader chPositionZeitenKosten;
		private ColumnHeader chStatusZeitenKosten;
		private ColumnHeader chRüstzeitIst;
		private ColumnHeader chRüstzeitSoll;
		private ColumnHeader chIstZeit;
		private ColumnHeader chSollZeit;
		private ColumnHeader chIstZeitMaschine;
		private ColumnHeader chSollZeitMaschine;
		private ColumnHeader chIstKosten;
		private ColumnHeader chSollKosten;
		private FenvitoRadioButton rbPlanung;
		private FenvitoRadioButton rbProduktion;
		private FenvitoDateTimePicker dtWunschstart;
		private FenvitoDateTimePicker dtAngelegt;
		private FenvitoDateTimePicker dtEinsteuernBis;
		private FenvitoDateTimePicker dtEingesteuert;
		private FenvitoDateTimePicker dtWunschFertig;
		private FenvitoDateTimePicker dtFrühester;
		private FenvitoDateTimePicker dtSpätester;
		private FenvitoDateTimePicker dtFertiggestellt;
		private PrintDialog printDialog1;
		private FenvitoLabel laAuftragsnummer;
		private FenvitoTextBox tbAuftragsnummer;
		private ContextMenu contextMenu1;
		private FenvitoSplitter spMengenKosten;
		private GroupBox groupBox7;
		private ComboBox cobNummernFilter;
		private FenvitoTextBox tbChargennummer;
		private FenvitoTextBox tbSeriennummer;
		private FenvitoLabel laChargennummer;
		private FenvitoLabel laSeriennummer;
		private FenvitoLabel laNummernFilter;
		private GroupBox groupBox8;
		private FenvitoListView lvNummern;
		private ColumnHeader chNummernPosition;
		private ColumnHeader chNummernArtikel;
		private ColumnHeader chNummernBezeichnung;
		private ColumnHeader chNummernArt;
		private ColumnHeader chNummernSeriennr;
		private ColumnHeader chNummernChargennr;
		private ColumnHeader chNummernMenge;
		private ColumnHeader chNummernLager;
		private ColumnHeader chNummernZeit;
		private TabPage tabZeitübersicht;
		private PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Fertigungsauftragübersicht ucZeitübersicht;
		private GroupBox groupBox11;
		private FenvitoLabel label3;
		private BelegZuordnungControl ucBelegzuordnung;
		private FenvitoDateTimePicker zdtLieferfrist;
		private FenvitoLabel label2;
		private FenvitoDateTimePicker zdtAngebotsfrist;
		private FenvitoLabel lbAngebotsLieferFrist;
		private EinheitenControl ucMehrmenge;
		private FenvitoLabel label4;
		private FenvitoLabel label5;
		private FenvitoTextBox tbZeichnungsNummer;
		private GroupBox groupBox12;
		private TabPage tabDokumente;
		private GroupBox groupBox13;
		private DocControl docControl;
		private FenvitoCheckBox cbArchiviert;

		private GroupBox groupBox14;
		private TabControl tcGanzUnten;
		private TabPage tpUnteraufträge;
		private TabPage tpMenge;
		private PPSComponentTreeView lvListeUnteraufträge;
		private MengenAuswertControl ucMengen;
		private FenvitoRadioButton rbAusBezProdmenge;
		private FenvitoRadioButton rbAusBezGutmenge;
		private ImageList imageListfortlvHistory;
		private TabPage tabHistory;
		private GroupBox groupBox5;
		private GroupBox gbHistory;

		/// <summary>
		/// Its ContextMenu must already exist when the first load runs, because the expand and
		/// collapse items are added to it directly.
		/// </summary>
		private TreeListView lvHistory;
		private ColumnHeader chTree;
		private ColumnHeader chPositionenHistory;
		private ColumnHeader chBezeichnungHistory;
		private ColumnHeader chSollmengeBDE;
		private ColumnHeader chIstmengeBDE;
		private ColumnHeader chDifferenzBDE;
		private ColumnHeader chStueckzahl;
		private ColumnHeader chEreignis;
		private ColumnHeader chVeranlasst;
		private ColumnHeader chHistoryMaschine;
		private ColumnHeader chEingetragenAm;
		private ColumnHeader chAusschussBDE;
		private ColumnHeader chMehrarbeitBDE;
		private ColumnHeader chNacharbeitBDE;
		private GroupBox gbHistoryFilter;
		private RessourcenPicker ucFilterPersonal;
		private ComboBox cobFilterArbeitsgang;
		private RessourcenPicker ucHistoryMaschine;
		private FenvitoLabel laHistoryMaschine;
		private FenvitoLabel laFilterPersonal;
		private FenvitoLabel laFilterArbeitsgang;
		private FenvitoSplitter fenvitoSplitter2;

		private GroupBox gbDruckstatus;
		private GroupBox groupBox9;
		private FenvitoCheckBox cbLohnschein;
		private FenvitoCheckBox cbDurchlauf;
		private FenvitoCheckBox cbMaterial;
		/// <summary>
		/// Its CheckedChanged handler is attached only on the first load, so reloading the order
		/// does not subscribe it a second time.
		/// </summary>
		private FertigungsauftragDruckoptionCheckBox cbDruckoption;
		private ColumnHeader chUAuftragNr;
		private ColumnHeader chUTechNr;
		private ColumnHeader chUTechBezeichnung;
		private ColumnHeader chUSoll;
		private ColumnHeader chUZusatz;
		private ColumnHeader chUIst;
		private ColumnHeader chUNacharbeit;
		private ColumnHeader chUAusschuss;
		private ColumnHeader chUFertigZum;
		private ColumnHeader chUEingesteuertAm;
		private ColumnHeader chUFertigAm;
		private ColumnHeader chUMaterialliste;
		private ColumnHeader chULohnschein;
		private ColumnHeader chUDurchlaufschein;
		private ColumnHeader chUStatus;
		private FenvitoDateTimePicker zdtVersionVon;
		private FenvitoLabel label5c;
		private FenvitoTextBox tbVersion;
		private FenvitoLabel label5b;
		private FenvitoTextBox tbBez2;
		private FenvitoLabel laBez2;
		private FenvitoLabel laDLZ;
		private GroupBox groupBox10;
		private MehrsprachenTextTab tabSprachenKurztext;
		private TabPage tabPage1;
		private MehrsprachenTextTab tabSprachenLangtext;
		private TabPage tabPage3;
		
		private TabPage tabPage2;
		private TabPage tabPage4;
		private FenvitoTextBox tbKurztext;
		private FenvitoLabel lbKurztext;
		private FenvitoButton buBDEKorrektur;
		private FenvitoSplitter fenvitoSplitter1;
		private TabPage tpStruktur;
		private TabPage tpLager;
		private TabPage tpLagerStruktur;
		private MengenAuswertControl ucStruktur;
		private MengenAuswertControl ucLager;
		private MengenAuswertControl ucLagerStruktur;
		private ColumnHeader chNummernReststücknr;
		private FenvitoLabel laDLZpro;
		private Panel panel1;
		private EinheitenControl ucEingelagert;
		private FenvitoLabel laFertigZu;
		private FenvitoLabel laMeldung;
		private FenvitoLabel fenvitoLabel1;
		private FenvitoSplitter spZeiterfassung;

		private System.ComponentModel.IContainer components;
		private FertigungsauftragZeiterfassungPanel ucZeiterfassung;


		/// <summary>
		/// Zwischengespeicherte Mausposition zum spaeteren Oeffnen des BDE-Menüs
		/// </summary>
		private Point currentMousePosition;

		/// <summary>
		/// Knöpfchen für invertierten Checkbox-Zugriff
		/// </summary>
		private bool cbArchiviert_CheckedChanged_Ignore;
		
		/// <summary>
		/// Anzahl der Nachkommastellen in Mengenangaben
		/// </summary>
		private static string anzahlNachkomma
		{
			// Builds a standard numeric format string from the configured decimal count, e.g. 3
			// gives "N3", which formats 1234.5 as 1,234.500 under an English culture. The setting
			// is read again on every access, not cached.
			get { return "N" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS; }
		}

		private FenvitoEinrichtung aktEinrichtung
		{
			get
			{
				// Lazy fetch: the first read loads the setting, and later reads return the same
				// instance for the life of the form.
				if(einrichtung == null)
					einrichtung = FenvitoEinrichtung.GetEinrichtung();
				return einrichtung;
			}
		}

		private PPSEinrichtung aktPPSEinrichtung
		{
			get
			{
				// Same lazy pattern as aktEinrichtung, for the PPS-specific settings.
				if(ppseinrichtung == null)
					ppseinrichtung = PPSEinrichtung.GetEinrichtung();
				return ppseinrichtung;
			}
		}

		/// <summary>
		/// Hands the edited order to the base form; it returns null for any base-class access that
		/// happens before the constructor assigns aktAuftrag.
		/// </summary>
		protected override IDatensatz Datensatz { get { return aktAuftrag; } }

		private bool produktionsartikelVorhanden = true;

		#region Form

		/// <summary>
		/// Order of steps: customizing, designer controls and control settings come first, then the
		/// user check, base-class initialisation, storing the order, Initialisieren and the first
		/// load.
		/// </summary>
		public FertigungsauftragEditForm(Fertigungsauftrag aktAuftrag)
			: base(LizenzTyp.PPS, "50")
		{
			// Runs before InitializeComponent and is keyed to the Fertigungsauftrag table schema.
			InitializeCustomizing(Fenvito.Dal.Schema.Tables.Fertigungsauftrag);

			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			// Turns off expanding and collapsing lvPositionen rows on double-click or Enter.
			lvPositionen.ExpandAndCollapseOnDoubleClickAndEnter = false;

			ucBearbeiter.TextBoxWidth = 96;
			ucTechnologie.NurZertifizierteAnzeigen = true;

			// Adds the trash image to the base image list and points the discard button at the
			// returned index.
			buVerwerfen.ImageIndex = base.AddImageToImageList(imageList.Images[(int)Images.Button_Trash]);

			// Without a current user the constructor ends here. The form keeps its designer
			// controls but has no order, so Datensatz stays null and nothing is loaded.
			if(User.Current == null) return;

			lvZeitenKosten.Load_CustomSortColumn(user.Datenbankverbindung, false);
			lvMengen.Load_CustomSortColumn(user.Datenbankverbindung, false);

			// Registers both list views with the base form after their custom sort columns have
			// been loaded.
			RegisterListView(lvMengen);
			RegisterListView(lvZeitenKosten);

			// Both lead-time labels start empty.
			laDLZ.Text = "";
			laDLZpro.Text = "";

			// The BDE correction button is shown only to users whose role has full access to
			// permission "56".
			buBDEKorrektur.Visible = User.Current.RolePermission("56", RoleAccess.Vollzugriff);

			// All eleven date pickers on the form get the same NÄCHSTE_STUNDE algorithm.
			dtWunschstart.Algorithmus = FenvitoDateTimePicker.NÄCHSTE_STUNDE;
			dtAngelegt.Algorithmus = FenvitoDateTimePicker.NÄCHSTE_STUNDE;
			dtEinsteuernBis.Algorithmus = FenvitoDateTimePicker.NÄCHSTE_STUNDE;
			dtEingesteuert.Algorithmus = FenvitoDateTimePicker.NÄCHSTE_STUNDE;
			dtWunschFertig.Algorithmus = FenvitoDateTimePicker.NÄCHSTE_STUNDE;
			dtFrühester.Algorithmus = FenvitoDateTimePicker.NÄCHSTE_STUNDE;
			dtSpätester.Algorithmus = FenvitoDateTimePicker.NÄCHSTE_STUNDE;
			dtFertiggestellt.Algorithmus = FenvitoDateTimePicker.NÄCHSTE_STUNDE;
			zdtLieferfrist.Algorithmus = FenvitoDateTimePicker.NÄCHSTE_STUNDE;
			zdtVersionVon.Algorithmus  = FenvitoDateTimePicker.NÄCHSTE_STUNDE;
			zdtAngebotsfrist.Algorithmus  = FenvitoDateTimePicker.NÄCHSTE_STUNDE;

			// Base initialisation with no search panel, using tcFormular as the tab control.
			InitFenvitoBaseClass((SuchPanel)null, tcFormular, false);
			// buÄnderungen is set up after the base initialisation as an enabled, visible push
			// button with an empty drop-down menu.
			buÄnderungen.Enabled = true;
			buÄnderungen.Visible = true;
			buÄnderungen.DropDownMenu = new ContextMenu();
			buÄnderungen.Style = System.Windows.Forms.ToolBarButtonStyle.PushButton;

			// The user and connection fields are set from the current user, after the early return
			// above.
			user = User.Current;
			dbConn = user.Datenbankverbindung;

			// Marks the order as held by an edit form. ShowFertigungsauftragEditFormFromWaWi
			// clears this flag again if opening the form fails.
			this.aktAuftrag = aktAuftrag;
			this.aktAuftrag.InEditFormGeladen = true;

			Initialisieren(); // Alle WaWi-Overrides vorwegnehmen

			FertigungsauftragLaden(false);//Alle Maskenelemente mit Daten versorgen
		}

		/// <summary>
		/// neuLaden is false for the constructor's first load and true for a reload. It picks the
		/// progress text and decides whether menu items and handlers are attached, so repeated
		/// reloads do not duplicate them.
		/// </summary>
		internal void FertigungsauftragLaden(bool neuLaden)
		{
			if (neuLaden)
			{
				ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Fertigungsauftrag wird aktualisiert..."));
			}
			else
			{
				ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Fertigungsauftrag wird geladen..."));
			}
			// IsLoading is set back to false only after every loading step and the dummy snapshot
			// have run.
			aktAuftrag.IsLoading = true;

			MaskenLaden();
			
			UpdateUnteraufträgeListView();

			// durch reines Neuladen sollen Listviews nicht mehrfach im Kontextmenue vorhanden sein
			if(neuLaden == false)
			{
				MenuItem mi1 = new MenuItem("Alle aufklappen");
				mi1.Click += new EventHandler(lvHistoryExpand_Click);
				MenuItem mi2 = new MenuItem("Alle zuklappen");
				mi2.Click += new EventHandler(lvHistoryCollapse_Click);

				// Only top-level production orders can be transferred: the entry is skipped for
				// other types and for orders whose Art is Unterauftrag.
				if((aktAuftrag.Fertigungsauftragtyp == FertigungsauftragTyp.Fertigungsauftrag) &&
					aktAuftrag.Art != PPS.Fertigungsaufträge.Enum.FertigungsauftragArt.Unterauftrag)
					funktionenMenu.MenuItems.Add(miÜberführen);


				lvHistory.ContextMenu.MenuItems.Add(mi1);
				lvHistory.ContextMenu.MenuItems.Add(mi2);

				cbDruckoption.ChangedEventWrapper.CheckedChanged += new EventHandler(ChangedEventWrapper_CheckedChanged);
			}

			// The snapshot is taken after MaskenLaden and UpdateUnteraufträgeListView, so the
			// dummy reflects the freshly loaded state.
			FaHelpHis = new FADummyFürHistoryMeldung();
			AktuellenFASichernInDummy();

			aktAuftrag.IsLoading = false;
			ProgressDialogAsync.DisposeProgressbar();
			// Sorting comes last, after the rows are filled, using the sort columns loaded in the
			// constructor.
			lvZeitenKosten.SortBy();
			lvMengen.SortBy();
		}

		/// <summary>
		/// Recalculates quantities from the current target and extra amounts in the unit controls.
		/// It passes NICHT_SPEICHERN together with the technology's AusschussNachProduktionsmenge
		/// flag, so aktAuftrag.Technologie must not be null.
		/// </summary>
		internal void MengenVerrechnen()
		{
			aktAuftrag.MengenVerrechnen(Fertigungsauftrag.NICHT_SPEICHERN,
										ucSollmenge.WertEinheit, ucZusatzmenge.WertEinheit,
										aktAuftrag .Technologie.AusschussNachProduktionsmenge);
		}

		#endregion

		#region Schnittstellen
		
		// Aufruf aus PPS / AFW
		public static void ShowFertigungsauftragEditFormFromWaWi(int idOderNummer, bool isDBID, System.Windows.Forms.Form owner)
		{
			// Declared outside the try block so the catch can tell whether the order was created
			// before the failure.
			Fertigungsauftrag auftrag = null;
			try
			{
				// idOderNummer is read as a database id when isDBID is true, otherwise as an order
				// number.
				auftrag = new Fertigungsauftrag(idOderNummer, isDBID);
				// Edit mode is requested before the form is built. The catch block releases it if
				// a later step throws.
				auftrag.QueryEditmode();

				// The using block disposes the form once the modal dialog has closed.
				using (FertigungsauftragEditForm afrm = new FertigungsauftragEditForm(auftrag))
				{
					//das Formular wird im Lesemodus geöffnet, daher ist die Änderung irrelevant
					//sonst kommt beim Schließen dbAllgemein.ShowExceptionMessageBox-Fehler
					afrm.aktAuftrag.Modified = false;

					// Schreibende Funktionen sperren
					afrm.buSpeichern.Enabled = false;
					// Saving and discarding are both disabled, so the dialog only shows the order.
					afrm.buVerwerfen.Enabled = false;

					// Without an owner the dialog opens unowned; otherwise it is modal to the
					// given window.
					if(owner == null)
						afrm.ShowDialog();
					else
						afrm.ShowDialog(owner);
				}
			}
			catch(Exception ex)
			{
				// If the order exists, its edit-form flag is cleared and edit mode is released
				// without a message. Only when construction itself failed is the exception text
				// shown.
				if(auftrag != null)
				{
					auftrag.InEditFormGeladen = false;
					auftrag.LeaveEditmode();
				}
				else
					System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("{0}", ex.Message));
			}
		}

		#endregion

	}
}
