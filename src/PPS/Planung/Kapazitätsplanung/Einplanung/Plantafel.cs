/*
 * Shows a capacity planning board: a form around a PlanGround control, with a toolbar, three tabs
 * for display options, the work step and resource lists of one order, and a material overview,
 * plus view settings kept per user. Every constructor calls InitializeComponent and then Init,
 * which builds the toolbar buttons and the resource filter. The scheduling constructor also plans
 * an order through the PlanGround and then shows it. Laden passes the view mode, the filter, the
 * timeline start and the plant area to the PlanGround. The fields aktAuftrag, aktAuftragID and
 * aktBalkenObjekt tie the search, undo/redo, resource change and list methods together.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fenvito.Globalization;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;
using PPS;
using PPS.Stammdaten;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen;
using SpecialControls = WindowsControlLibrary.SpecialControls;
using PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen;
using PPS.Planung.Kapazitätsplanung.Einplanung.Controls;
using PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte;
using PPS.Planung.Technologien;
using Einst=PPS.PPSEinrichtung;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)
	/// <summary>
	/// The form's record for the base class is the scheduling order (see Datensatz). The toolbar,
	/// the PlanGround and the three tabs are all driven from this one class.
	/// </summary>
	public class Plantafel : FenvitoBaseForm
	{
		private System.Windows.Forms.GroupBox gbPlanGround;
		private PPS.Planung.Kapazitätsplanung.Einplanung.Controls.PlanGround planGround;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolBarButton buLaden;
		private System.Windows.Forms.ToolBarButton buUndo;
		private System.Windows.Forms.ToolBarButton buRedo;
		private System.Windows.Forms.ToolBarButton buFiltern;
		private System.Windows.Forms.ToolBarButton buÜbersicht;
		private System.Windows.Forms.ToolBarButton buÄndern;
		private System.Windows.Forms.ImageList ilButton;
		private System.Windows.Forms.ContextMenu ansichtMenu;
		private System.Windows.Forms.MenuItem miStundenansicht;
		private System.Windows.Forms.MenuItem miTagesansicht;
		private System.Windows.Forms.MenuItem miWochenansicht;
		private System.Windows.Forms.MenuItem miMonatsansicht;
		private System.Windows.Forms.MenuItem miJahresansicht;
		private System.Windows.Forms.RadioButton rbKomplett;
		private System.Windows.Forms.RadioButton rbEinzeln;
		private System.Windows.Forms.Button buGoto;
		private FenvitoDateTimePicker dtGoto;
		private System.Windows.Forms.CheckBox cbSchicht;
		private FenvitoButton buAnfang;
		private FenvitoButton buZurück;
		private FenvitoButton buVor;
		/// <summary>
		/// Order shown in the lists and in the material tab. It can be the same instance as
		/// einplanAuftrag, and SetAuftragUndResBelegung loads it again when aktAuftragID no longer
		/// matches its ID.
		/// </summary>
		private PPS.Fertigungsaufträge.Fertigungsauftrag aktAuftrag;
		/// <summary>
		/// Bar on the board that belongs to the current selection, or null.
		/// SetAuftragUndResBelegung uses it to preselect the matching work step row and resource
		/// row.
		/// </summary>
		private BalkenObjekt aktBalkenObjekt;
		/// <summary>
		/// ID of the current order, with 0 meaning none. It is set before aktAuftrag and can
		/// briefly differ from aktAuftrag.ID, and that difference is what triggers the reload of
		/// the material view.
		/// </summary>
		private int aktAuftragID;
		/// <summary>
		/// Set to true after a load. UpdateButtons uses it to enable undo, redo, overview, goto,
		/// navigation, shift and absence controls.
		/// </summary>
		private bool ÜbersichtGeladen;
		private FenvitoButton buEnde;
		private System.Windows.Forms.RadioButton rbJahr;
		private System.Windows.Forms.RadioButton rbDatum;
		private System.Windows.Forms.RadioButton rbAlle;
		private FenvitoDatePicker dtZeitAb;
		private System.Windows.Forms.RadioButton rbQuartal;
		private FenvitoLabel laWerkbereich;
		private OrganisationseinheitPicker ucWerkbereich;
		private FenvitoLabel fenvitoLabel1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.RadioButton rbAbwZukunft;
		private System.Windows.Forms.RadioButton rbAbwAlle;
		private System.Windows.Forms.RadioButton rbAbwKein;
		private FenvitoTabControl tabControl;
		private System.Windows.Forms.TabPage tabAnzeige;
		private System.Windows.Forms.TabPage tabPlanung;
		private System.Windows.Forms.TabPage tabMaterialübersicht;
		private System.Windows.Forms.RadioButton rbStrukturstückliste;
		private System.Windows.Forms.Button buGroßansicht;
		private System.Windows.Forms.RadioButton rbLagerstrukturübersicht;
		private System.Windows.Forms.RadioButton rbLagerübersicht;
		private System.Windows.Forms.RadioButton rbMengenstückliste;
		private MengenAuswertControl ucMengen;
		private FenvitoListView lvRessourcen;
		private FenvitoListView lvArbeitsgänge;
		private FenvitoLabel laFA_;
		private System.Windows.Forms.Button buAuswahlFinden;
		private FenvitoLabel laVonBis_;
		private FenvitoLabel laFAvon_;
		private FenvitoLabel laTech_;
		private System.Windows.Forms.ColumnHeader chRessource;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chPos;
		private System.Windows.Forms.ColumnHeader chArbeitsgangnummer;
		private System.Windows.Forms.ColumnHeader chArbeitsgang;
		private System.Windows.Forms.ColumnHeader chVon;
		private System.Windows.Forms.ColumnHeader chBis;
		private System.Windows.Forms.ColumnHeader chSollmenge;
		private System.Windows.Forms.ColumnHeader chIstmenge;
		private System.Windows.Forms.ColumnHeader chEL;
		private System.Windows.Forms.Panel panel2;
		private FenvitoLabel fenvitoLabel3;
		private FenvitoLabel fenvitoLabel2;
		private FenvitoTextBox tbFAvon;
		private FenvitoTextBox tbKunde;
		private FenvitoTextBox tbTech;
		private FenvitoTextBox tbFA;
		private FenvitoTextBox tbFAstatus;
		private FenvitoSuchButton buAuftragSuchen;
		private FenvitoTextBox tbFAbis;
		/// <summary>
		/// Set at the start of Laden(Art). tbFA_Leave loads the board first while this is still
		/// false, so that a typed order can be found on it.
		/// </summary>
		private bool geladen;
		/// <summary>
		/// Per-user resource filter presets. BenutzereinstellungenLaden reads them, Init turns them
		/// into ressourcenFilter when the setup allows per-user filters, and
		/// BenutzereinstellungenSpeichern writes them back from the filter list.
		/// </summary>
		bool presetFilterMa = true;
		bool presetFilterAK = true;

		bool presetFilterWk = true;

		// Ansicht
		DateTime zeitstrahlAb = new DateTime(0);
		/// <summary>
		/// Current view mode. It starts as week, is replaced by the stored setting and by the view
		/// menu items, and is forced to day by the scheduling constructor.
		/// </summary>
		Hilfsklassen.Anzeigemodus.Art anzeigeModus = Hilfsklassen.Anzeigemodus.Art.Woche;
		/// <summary>
		/// List of structure types handed to every LoadPlanGround call. It is only ever changed in
		/// place (Add, Clear, AddRange), so the reference the board receives stays the same.
		/// </summary>
		ArrayList ressourcenFilter = new ArrayList();
		/// <summary>
		/// Start date for the "from date" timeline option. It is stored per user, shown in
		/// dtZeitAb, and only taken over from dtZeitAb when that picker loses focus.
		/// </summary>
		DateTime AnzeigenVon = new DateTime(0);


		//alle toolbarbuttons benötigen extra behandlung, beim Initialisieren, da sonst der Tooltipp 
		//am letzten Button hängenbleibt
		bool init = true;

		/// <summary>
		/// Fertigungsauftrag für den das neue Form infos aufnehmen soll.
		/// Wird zur Übergabe aufs Dialogfenster gebraucht.
		/// </summary>
		PPS.Fertigungsaufträge.Fertigungsauftrag einplanAuftrag;
		/// <summary>
		/// Einplanungsfertigungsauftrag. Der neue FA, der eingeplant werden soll
		/// </summary>
		internal PPS.Fertigungsaufträge.Fertigungsauftrag EinplanAuftrag
		{
			get {
				return einplanAuftrag;

			}
			set {
				einplanAuftrag = value;

			}

		}


		/// <summary>
		/// Set to false only when automatic scheduling fails in the scheduling constructor.
		/// </summary>
		bool frameAnzeigen = true;

		/// <summary>
		/// Schaltet die FRame nur bei geöffneten FRames sichtbar.
		/// </summary>
		public bool FrameAnzeigen
		{
			get { return frameAnzeigen; }
		}
		/// <summary>
		/// FA zu dem die Details angezeigt werden oder null, wenn noch nichts gefunden wurde.
		/// </summary>
		public PPS.Fertigungsaufträge.Fertigungsauftrag Fertigungsauftrag
		{
			get { return aktAuftrag; }
		}


		/// <summary>
		/// Read-only variant: drag and drop, undo, redo, resource change, order search and move
		/// options are switched off.
		/// </summary>
		public Plantafel(bool OnlyRead) : base(User.Current, LizenzTyp.PPS_KpzPlanung, "53")
		{
			InitializeComponent();
			Init();
			// Init must run first, because it creates the undo, redo and change buttons that are
			// removed here again. Drag and drop is removed from the board before anything is
			// loaded.
			planGround.DragAndDropEntfernen();
			toolBar.Buttons.Remove(buRedo);
			toolBar.Buttons.Remove(buUndo);
			toolBar.Buttons.Remove(buÄndern);
			buAuftragSuchen.Enabled	= false;
			rbEinzeln.Enabled		= false;
			rbKomplett.Enabled		= false;
			// The order search button and both move-mode radio buttons are disabled above, and the
			// hosting window loses its minimize box.
			MainWindow.MinimizeBox	= false;
		}

		/// <summary>
		/// Konstruktor wird aufgerufen beim Weiterleiten an die Plantafel.
		/// </summary>
		public Plantafel() : base(User.Current, LizenzTyp.PPS_KpzPlanung, "53")
		{
			InitializeComponent();
			Init();
		}


		/// <summary>
		/// Konstruktor wird aufgerufen, wenn der Auftrag automatisch eingeplant werden soll.
		/// </summary>
		/// <param name="neuTerminieren"></param>
		/// <param name="fa"></param>
		public Plantafel(bool neuTerminieren, ref Fertigungsauftrag fa, Planungstyp pt, Materialplanungstyp mt, FenvitoDate datum, bool unteraufträgeTerminieren, bool dispositionAktualisieren, bool alteRBZverwenden) : base(User.Current, LizenzTyp.PPS_KpzPlanung, "53")
		{
			InitializeComponent();
			Init();

			// Feiertage vom aktuellen Jahr neu einlesen (wird bei Auslagerung benötigt)
			// Falls neues Jahr anzeigt, wird ein Fehler bei der Berechnung angezeigt:
			// Versuch auf undefineriertes Objekt Array zu zugreifen
			Betriebskalender.Betriebskalender.Betriebskalendar.ResetFeiertagsCache();

			// The order is kept in einplanAuftrag so that Datensatz, GetFertigungsauftrag, the
			// change handler and the material view reuse this instance. The field is handed to
			// Einplanen by ref.
			EinplanAuftrag = fa;

			// An exception during scheduling is only reported. The form then goes on, loads the
			// board and shows the order as if scheduling had succeeded.
			try
			{

				// wenn der Auftrag bereits eingeplant wurde, braucht die Einplanung
				// nicht neu durchgeführt zu werden. Die jetzigen Positionen sind die gewünschten.
				// Wird neu terminiert, so soll die Anzeige von der vorherigen Ansicht aus starten.
				// Deshalb neuTerminieren einbezogen.
				if ( !fa.Simuliert || neuTerminieren )
				{
					// A failed scheduling closes the form; FrameAnzeigen then tells the caller not
					// to show it.
					if ( !planGround.Einplanen(anzeigeModus, ref einplanAuftrag, pt, mt, datum, unteraufträgeTerminieren, dispositionAktualisieren, alteRBZverwenden) )
					{
						Close();
						frameAnzeigen = false;
						return;
					}
				}

			}
			catch ( System.Exception ex ) { FenvitoEvents.Notification(ex); }

			// After scheduling, the board opens in day view on the scheduled order.
			anzeigeModus	= Hilfsklassen.Anzeigemodus.Art.Tag;
			// Current order and its ID are set before loading, so the lists and the material view
			// start on this order.
			aktAuftrag		= fa;
			aktAuftragID	= fa.ID;

			// GotoFA runs after the load so that it searches the bars that LoadPlanGround has just
			// built. UpdateButtons then enables the controls that need a loaded board.
			Laden(anzeigeModus);
			planGround.GotoFA(fa.ID);
			UpdateButtons();
		}

		/// <summary>
		/// Reads the view settings of the current user. Each Get call takes the system setup value,
		/// or a fixed value, as its default when nothing has been stored yet.
		/// </summary>
		protected override void BenutzereinstellungenLaden()
		{
			base.BenutzereinstellungenLaden();
			// hauptsaechlich Ansichtdaten werden hier geladen
			Einst ppsEinrichtung       = Einst.GetEinrichtung();
			presetFilterMa	= User.Current.GetBoolValue(GetType(), "Pt_Filter_Masch", ppsEinrichtung.FilterMaschine);
			presetFilterAK	= User.Current.GetBoolValue(GetType(), "Pt_Filter_AK", ppsEinrichtung.FilterArbeitskraft);
			presetFilterWk	= User.Current.GetBoolValue(GetType(), "Pt_Filter_Wk", ppsEinrichtung.FilterWerkzeug);


			// Only when the setup allows per-user views do the move mode and the shift display
			// come from user settings; otherwise the setup values apply directly.
			if(ppsEinrichtung.PlantafelAnsichtNutzer)
			{
				// Only rbKomplett is set here. Checking it unchecks rbEinzeln in the shared panel,
				// and a false value leaves the designer's checked rbEinzeln as it is.
				rbKomplett.Checked	= User.Current.GetBoolValue(GetType(), "Pt_Anzeige_FAver",	ppsEinrichtung.PlantafelFAganzVerschieben);
				cbSchicht.Checked		= User.Current.GetBoolValue(GetType(), "Pt_Anzeige_Schicht",   ppsEinrichtung.PlantafelSchichtmodelle);
			}
			else
			{
				rbKomplett.Checked = ppsEinrichtung.PlantafelFAganzVerschieben;
				cbSchicht.Checked  = ppsEinrichtung.PlantafelSchichtmodelle;
			}

			// Stored mapping is 2 = hour, 1 = day, anything else = week;
			// BenutzereinstellungenSpeichern writes the same mapping back.
			int anzeigeModusInt = User.Current.GetIntValue(GetType(), "Pt_AnzeigeModus", 0);
			if(anzeigeModusInt == 2)
			{
				anzeigeModus = Hilfsklassen.Anzeigemodus.Art.Stunde;
			}
			else if(anzeigeModusInt == 1)
			{
				anzeigeModus = Hilfsklassen.Anzeigemodus.Art.Tag;
			}
			else
			{
				anzeigeModus = Hilfsklassen.Anzeigemodus.Art.Woche;
			}

			// Setting the radio buttons below fires their CheckedChanged handlers; with init
			// forced to true they return without reloading, and the previous value is restored
			// afterwards.
			bool initSave = init;
			init = true;

			// Zeit, die im Zeitstrahl angezeigt wird
			AnzeigenVon = User.Current.GetDateValue(GetType(), "Pt_ZeitstrahlAb", new DateTime(0));
			// A stored start of zero or one later than the database date falls back to one year
			// before today; the year check keeps AddYears(-1) away from the lowest representable
			// years.
			if (AnzeigenVon == new DateTime(0) || AnzeigenVon > User.Current.Datenbankverbindung.GetDate())
			{
				AnzeigenVon = User.Current.Datenbankverbindung.GetDate();
				if(AnzeigenVon.Year > 1900) // sonst Feiertag-Swap!
				    AnzeigenVon = AnzeigenVon.AddYears(-1);
			}
			// Negative stored values are clamped to 0; any value above 2 selects the one-year
			// option, matching the index 3 written by BenutzereinstellungenSpeichern.
			int ind = Math.Max(0, User.Current.GetIntValue(GetType(), "Pt_ZeitstrahlOption", 0));
			if ( ind == 0 )			rbAlle.Checked		= true;
			else if ( ind == 1 )	rbDatum.Checked		= true;
			else if ( ind == 2 )	rbQuartal.Checked	= true;
			else					rbJahr.Checked		= true;

			// Anzeige der Abwesenheiten
			ind = Math.Max(0, User.Current.GetIntValue(GetType(), "Pt_AbwesenheitOption", 0));
			// Same clamping for absences: 0 is none, 1 is future only, and any higher value means
			// all.
			if ( ind == 0 )			rbAbwKein.Checked	= true;
			else if ( ind == 1 )	rbAbwZukunft.Checked = true;
			else					rbAbwAlle.Checked	= true;

			init = initSave;
		}

		/// <summary>
		/// Writes the view state back under the same keys and with the same number mappings that
		/// BenutzereinstellungenLaden reads.
		/// </summary>
		protected override void BenutzereinstellungenSpeichern()
		{
			base.BenutzereinstellungenSpeichern();
			Einst ppsEinrichtung = Einst.GetEinrichtung();
			int anzeigeModusInt = 0;
			if(anzeigeModus == Hilfsklassen.Anzeigemodus.Art.Stunde)
			{
				anzeigeModusInt = 2;
			}
			else if(anzeigeModus == Hilfsklassen.Anzeigemodus.Art.Tag)
			{
				anzeigeModusInt = 1;
			}
			else
			{
				anzeigeModusInt = 0;
			}
			User.Current.SetIntValue(GetType(), "Pt_AnzeigeModus",  anzeigeModusInt);

			// The move mode and the shift display are only stored when per-user views are enabled,
			// which matches the read side.
			if(ppsEinrichtung.PlantafelAnsichtNutzer)
			{
				User.Current.SetBoolValue(GetType(),	"Pt_Anzeige_FAver",		 rbKomplett.Checked);
				User.Current.SetBoolValue(GetType(),	"Pt_Anzeige_Schicht",    cbSchicht.Checked);
			}
			// Filter presets are only written when per-user filters are enabled; otherwise the
			// filter list comes from the system setup in Init.
			if(ppsEinrichtung.FilterNutzer)
			{
				// Each preset flag becomes true only if the current filter list holds the matching
				// StrukturTyp; an empty list stores all three as false.
				if(ressourcenFilter != null)
				{
					presetFilterMa = false;
					presetFilterAK = false;
					presetFilterWk = false;
					foreach(object filter in ressourcenFilter)
					{
						presetFilterMa		= presetFilterMa || ((filter is SpecialControls.StrukturTyp) && (((SpecialControls.StrukturTyp)filter) == SpecialControls.StrukturTyp.Maschine));
						presetFilterAK		= presetFilterAK || ((filter is SpecialControls.StrukturTyp) && (((SpecialControls.StrukturTyp)filter) == SpecialControls.StrukturTyp.Arbeitskraft));
						presetFilterWk		= presetFilterWk || ((filter is SpecialControls.StrukturTyp) && (((SpecialControls.StrukturTyp)filter) == SpecialControls.StrukturTyp.Werkzeug));
					}

					User.Current.SetBoolValue(GetType(), "Pt_Filter_AK",		presetFilterAK);
					User.Current.SetBoolValue(GetType(), "Pt_Filter_Masch",		presetFilterMa);
					User.Current.SetBoolValue(GetType(), "Pt_Filter_Wk",		presetFilterWk);
				}
			}

			// Stores AnzeigenVon, the start last confirmed by dtZeitAb_Leave or loaded from
			// settings. Text typed into the picker without leaving it is not stored.
			User.Current.SetDateValue(GetType(), "Pt_ZeitstrahlAb", AnzeigenVon);
			// Index defaults to 3 (one year) and is overwritten by whichever option is checked,
			// mirroring the read order in BenutzereinstellungenLaden.
			int ind = 3;
			if(rbAlle.Checked)		ind = 0;
			if(rbDatum.Checked)		ind = 1;
			if(rbQuartal.Checked)	ind = 2;
			User.Current.SetIntValue(GetType(), "Pt_ZeitstrahlOption", ind);
			// Index defaults to 2 (all absences) unless "none" or "future" is checked.
			ind = 2;
			if(rbAbwKein.Checked)	ind = 0;
			if(rbAbwZukunft.Checked)ind = 1;
			User.Current.SetIntValue(GetType(), "Pt_AbwesenheitOption", ind);
		}

		/// <summary>
		/// Setup shared by all constructors. It adds the material control, swaps the base toolbar's
		/// record buttons for the board's own buttons, builds the view menu and the resource
		/// filter, and only then clears init and hooks up focus tracking.
		/// </summary>
		private void Init()
		{
			InitFenvitoBaseClass(null, null, false);

			// The material control is created here and placed at 164,4 on the material tab, to the
			// right of the four view radio buttons and the large-view button.
			ucMengen = new MengenAuswertControl();
			tabMaterialübersicht.Controls.Add(ucMengen);
			ucMengen.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
			ucMengen.Location = new Point(164, 4);
			ucMengen.Name = "ucMengen";
			ucMengen.Protected = false;
			ucMengen.Size = new Size(752, 116);
			ucMengen.TabIndex = 7;

			// The board keeps a back reference to this form; the designer code leaves it null.
			planGround.Plantafel = this;
			// The base form's new, edit, save, discard and delete buttons are removed, and the
			// board's own buttons are inserted below.
			toolBar.Buttons.Remove(buNeu);
			toolBar.Buttons.Remove(buBearbeiten);
			toolBar.Buttons.Remove(buSpeichern);
			toolBar.Buttons.Remove(buVerwerfen);
			toolBar.Buttons.Remove(buLöschen);


			// Month and year items are added without click handlers and disabled, so only hour,
			// day and week can be chosen.
			ansichtMenu		= new ContextMenu();
			miStundenansicht = new MenuItem(Sprachtools.Translate("Stundenansicht"), miStundenansicht_Click);
			ansichtMenu.MenuItems.Add(miStundenansicht);
			miTagesansicht	 = new MenuItem(Sprachtools.Translate("Tagesansicht"), miTagesansicht_Click);
			ansichtMenu.MenuItems.Add(miTagesansicht);
			miWochenansicht	 = new MenuItem(Sprachtools.Translate("Wochenansicht"), miWochenansicht_Click);
			ansichtMenu.MenuItems.Add(miWochenansicht);
			miMonatsansicht	 = new MenuItem(Sprachtools.Translate("Monatsansicht"));
			ansichtMenu.MenuItems.Add(miMonatsansicht);
			miJahresansicht  = new MenuItem(Sprachtools.Translate("Jahresansicht"));
			ansichtMenu.MenuItems.Add(miJahresansicht);
			miMonatsansicht.Enabled	= false;
			miJahresansicht.Enabled = false;

			// The load button is also a drop-down for the view menu. Its main part reloads in the
			// current mode through OnToolbarButtonClick.
			buLaden					= new ToolBarButton("Laden");
			buLaden.ToolTipText		= Sprachtools.Translate("lädt die Ressorucenplanung");
			buLaden.ImageIndex		= AddImageToImageList(ilButton.Images[0]);
			buLaden.Style			= ToolBarButtonStyle.DropDownButton;
			buLaden.DropDownMenu	= ansichtMenu;
			// Buttons go in at positions 0, 1, 2, 4, 5 and 6 of the toolbar's remaining buttons.
			toolBar.Buttons.Insert(0, buLaden);

			buUndo					= new ToolBarButton("Rückg.");
			buUndo.ToolTipText		= Sprachtools.Translate("macht die letzte Änderung bzw. das letzte Redo rückgängig");
			buUndo.ImageIndex		= AddImageToImageList(ilButton.Images[1]);
			toolBar.Buttons.Insert(1, buUndo);

			buRedo					= new ToolBarButton("Wiederh.");
			buRedo.ToolTipText		= Sprachtools.Translate("macht das letzte Undo rückgängig");
			buRedo.ImageIndex		= AddImageToImageList(ilButton.Images[2]);
			toolBar.Buttons.Insert(2, buRedo);

			buFiltern				= new ToolBarButton("Filter");
			buFiltern.ToolTipText	= Sprachtools.Translate("filtert die angezeigten Ressourcen nach selbst gewählten Kriterien");
			buFiltern.ImageIndex	= AddImageToImageList(ilButton.Images[5]);
			toolBar.Buttons.Insert(4, buFiltern);

			buÄndern					= new ToolBarButton("Res. ändern");
			buÄndern.ToolTipText		= Sprachtools.Translate("erlaubt die Zuweisung der Ressourcen des Arbeitsganges zu ändern");
			buÄndern.ImageIndex			= AddImageToImageList(imageList.Images[19]); // reload.gif
			toolBar.Buttons.Insert(5, buÄndern);

			buÜbersicht					= new ToolBarButton("FA-Übersicht");
			buÜbersicht.ToolTipText		= Sprachtools.Translate("Übersicht über eingeplante Fertigungsaufträge \n und Suche von eingeplanten Fertigungsaufträge");
			buÜbersicht.ImageIndex		= AddImageToImageList(ilButton.Images[6]);
			toolBar.Buttons.Insert(6, buÜbersicht);

			// No scheduling order by default; the scheduling constructor sets it after Init has
			// returned.
			EinplanAuftrag = null;

			// Without per-user filters the filter list comes only from the system setup; otherwise
			// the user presets are used. Because this runs in Init, the presets must already be
			// loaded by then.
			Einst ppsEinrichtung = Einst.GetEinrichtung();
			if(ppsEinrichtung.FilterNutzer == false)
			{
				if(ppsEinrichtung.FilterArbeitskraft)
				{
					ressourcenFilter.Add(SpecialControls.StrukturTyp.Arbeitskraft);
				}
				if(ppsEinrichtung.FilterMaschine)
				{
					ressourcenFilter.Add(SpecialControls.StrukturTyp.Maschine);
				}
				if(ppsEinrichtung.FilterWerkzeug)
				{
					ressourcenFilter.Add(SpecialControls.StrukturTyp.Werkzeug);
				}
			}
			else
			{
				if (presetFilterAK)
				{
					ressourcenFilter.Add(SpecialControls.StrukturTyp.Arbeitskraft);
				}
				if (presetFilterMa)
				{
					ressourcenFilter.Add(SpecialControls.StrukturTyp.Maschine);
				}
				if (presetFilterWk)
				{
					ressourcenFilter.Add(SpecialControls.StrukturTyp.Werkzeug);
				}
			}
			// The board's move mode takes the radio buttons as they stand now. Later changes
			// arrive through rbEinzeln_CheckedChanged and rbKomplett_CheckedChanged.
			planGround.AufträgeKomplettVerschieben	= rbKomplett.Checked;
			// Goto starts at the current database time, and the timeline start picker at the
			// stored start.
			dtGoto.Value = User.Current.Datenbankverbindung.GetDateTime();
			dtZeitAb.Value = AnzeigenVon;
			// Nothing is loaded yet, so ÜbersichtGeladen is false and UpdateButtons disables every
			// control that needs a loaded board.
			UpdateButtons();
			// Werkbereich-Control initialisieren
			ucWerkbereich.StrukturTyp = SpecialControls.StrukturTyp.Werkbereich;
			// Allowing an empty selection lets Laden and the undo/redo reloads pass plant area ID
			// 0.
			ucWerkbereich.AllowNullSelect			= true;
			// die Initialisierung ist fertig
			init = false;

		// 'Activated'- und 'Deactivate'-Handler anmelden
			this.Deactivate	+= new EventHandler(Plantafel_Deactivate);
			// These handlers set PlanGround.ParentWindowFocused. The dialog code in this class
			// also calls them directly around modal dialogs.
			this.Activated	+= new EventHandler(Plantafel_Activated);

		}



		/// <summary>
		/// Loads the board in the given mode with the current filter, the timeline start and the
		/// plant area, then restores absences and shift models from the option controls. Errors go
		/// to a message box. geladen is still set in that case, but ÜbersichtGeladen is not set
		/// when LoadPlanGround throws.
		/// </summary>
		private void Laden(Hilfsklassen.Anzeigemodus.Art anzeigeModus)
		{
			try
			{
				geladen						= true;
				// Runs the picker's validation before its Organisationseinheit is read, so the
				// selected plant area is taken from its number field. A picker without a selection
				// gives ID 0.
				ucWerkbereich.tbNummer_Validating(null, null);
				Werkbereich werkbereich	= (Werkbereich) ucWerkbereich.Organisationseinheit;
				int werkbereichID			= (werkbereich == null ? 0 : werkbereich.ID);
				// Passed as true here, while the undo and redo reloads pass false for the same
				// argument.
				bool hinzufügen = true;
				planGround.LoadPlanGround(anzeigeModus, ressourcenFilter, hinzufügen, ZeitstrahlAb(), werkbereichID);
				ÜbersichtGeladen = true;
				SetButtonToolTips(anzeigeModus);

				// Abwesenheiten und Schichtmodelle laden
				if (!rbAbwKein.Checked)
				{
					// Absences are created first. Past ones follow rbAbwAlle, and future ones are
					// switched on whenever any absences are shown.
					planGround.CreateAbwesenheiten(rbAbwAlle.Checked);
					planGround.LoadAbwesenheitenVergangenheit = rbAbwAlle.Checked;
					planGround.LoadAbwesenheitenZukunft		  = true;
				}
				if (cbSchicht.Checked)
				{
					// Shift breaks are created and switched on. Only this branch calls Refresh
					// explicitly after the load.
					planGround.CreateUnterbrechungen();
					planGround.LoadSchicht	= true;
					planGround.Refresh();
				}
				else
				{
					planGround.LoadSchicht	= false;
				}
			}
			catch(System.Exception ex)
			{
				// Abfangen, falls Steuerdateien fehlerhaft sind
				MessageBox.Show(Sprachtools.Translate("Es ist ein schwerer Fehler beim Laden der übersicht aufgetreten! {0}", ex.Message));
			}
		}

		/// <summary>
		/// The forward and back tooltips name the step size of the current mode. Any other mode
		/// gets empty tooltips.
		/// </summary>
		private void SetButtonToolTips(Hilfsklassen.Anzeigemodus.Art anzeigeModus)
		{
			if(anzeigeModus == Hilfsklassen.Anzeigemodus.Art.Woche)
			{
				toolTip.SetToolTip(buVor,	Sprachtools.Translate("Geht eine Woche nach vorn"));
				toolTip.SetToolTip(buZurück, Sprachtools.Translate("Geht eine Woche zurück"));
			}
			else if(anzeigeModus == Hilfsklassen.Anzeigemodus.Art.Tag)
			{
				toolTip.SetToolTip(buVor,	Sprachtools.Translate("Geht einen Tag nach vorn"));
				toolTip.SetToolTip(buZurück, Sprachtools.Translate("Geht einen Tag zurück"));
			}
			else if(anzeigeModus == Hilfsklassen.Anzeigemodus.Art.Stunde)
			{
				toolTip.SetToolTip(buVor,	Sprachtools.Translate("Geht eine Stunde nach vorn"));
				toolTip.SetToolTip(buZurück, Sprachtools.Translate("Geht eine Stunde zurück"));
			}
			else
			{
				toolTip.SetToolTip(buVor,	"");
				toolTip.SetToolTip(buZurück, "");
			}
		}

		 /// <summary>
		 /// Berechnet zur Laufzeit ab wann im Zeitstrahl die Infos dargestellt werden sollen.
		 /// </summary>
		 /// <returns></returns>
		private DateTime ZeitstrahlAb()
		{
			// A zero date means the timeline shows every position; it is only replaced when an
			// option other than "all" is checked.
			zeitstrahlAb = new DateTime(0);
			
			if ( !rbAlle.Checked)
				{
				// bei zeitstrahlAb= new DateTime(0), werden alle Positionen
				// dargestellt. Das Datum wird nach dem zeitstrahlAb der planGround
				// weitergereicht.
				
				zeitstrahlAb	= User.Current.Datenbankverbindung.GetDateTime();

				// A chosen start date only applies when it lies before now, so the timeline never
				// starts in the future.
				if ( rbDatum.Checked && dtZeitAb.Value < zeitstrahlAb )
					zeitstrahlAb = dtZeitAb.Value;

				// The year check keeps AddYears/AddMonths from going below the lowest
				// representable date.
				if ( rbJahr.Checked && zeitstrahlAb.Year > 1900)
					zeitstrahlAb = zeitstrahlAb.AddYears(-1);

				if ( rbQuartal.Checked && zeitstrahlAb.Year > 1900)
					zeitstrahlAb = zeitstrahlAb.AddMonths(-3);

				// Minutes and seconds are cut off, and outside the hour view the hour too.
				// Example: 14:37:20 becomes 14:00:00 in the hour view and 00:00:00 otherwise.
				zeitstrahlAb = zeitstrahlAb.AddMinutes(-zeitstrahlAb.Minute).AddSeconds(-zeitstrahlAb.Second);

				if (anzeigeModus != Hilfsklassen.Anzeigemodus.Art.Stunde)
					zeitstrahlAb = zeitstrahlAb.AddHours(-zeitstrahlAb.Hour);
			}

			return zeitstrahlAb;
		}


		/// <summary>
		/// Each move-mode handler acts only for the button that becomes checked, so the partner's
		/// unchecking event is ignored.
		/// </summary>
		private void rbEinzeln_CheckedChanged(object sender, System.EventArgs e)
		{
			// Einzelnes Verschieben
			if(rbEinzeln.Checked)
			{
				planGround.AufträgeKomplettVerschieben = false;
			}
		}

		private void rbKomplett_CheckedChanged(object sender, System.EventArgs e)
		{
			// Kompletter Auftrag wird verschoben
			if(rbKomplett.Checked)
			{
				planGround.AufträgeKomplettVerschieben = true;
			}
		}


		/// <summary>
		/// An empty goto picker does nothing; otherwise the board jumps to the chosen time.
		/// </summary>
		private void buGoto_Click(object sender, System.EventArgs e)
		{
			// Goto wird ausgeführt
			if(dtGoto.FenvitoValue == null)
			{
				return;
			}
			planGround.GotoZeitpunkt(dtGoto.Value);
		}

		/// <summary>
		/// cbSchicht stays disabled until the first load (see UpdateButtons). Setting its value
		/// while the user settings are loaded therefore does not touch the board.
		/// </summary>
		private void cbSchicht_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!cbSchicht.Enabled)
				return;

			// Schichtmodelle laden?
			if(cbSchicht.Checked)
			{
				planGround.CreateUnterbrechungen();
				planGround.LoadSchicht	= true;
			}
			else
			{
				planGround.LoadSchicht	= false;
			}

			planGround.Refresh();
		}

		private void buAnfang_Click(object sender, System.EventArgs e)
		{
			// Zum Start der Ressourcenplanung springen
			planGround.GotoStart();
		}

		private void buEnde_Click(object sender, System.EventArgs e)
		{
			// Zum Ende der Ressourcenplanung springen
			planGround.GotoEnd();
		}

		private void buZurück_Click(object sender, System.EventArgs e)
		{
			// Zum [nächsten Anfang vor dem letzten oder zum letzten Anfang] der Ressourcenplanung springen
			planGround.DecrementOffset();
		}

		private void buVor_Click(object sender, System.EventArgs e)
		{
			// Zum [nächsten Anfang nach dem letzten oder zum letzten Anfang] der Ressourcenplanung springen
			planGround.IncrementOffset();
		}



		/// <summary>
		/// The four timeline options reload only after Init has finished and only for the newly
		/// checked button. Each reload works out the start again in ZeitstrahlAb.
		/// </summary>
		private void rbDatum_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!init && rbDatum.Checked)
			{
				Laden();
			}
		}
		private void rbAlle_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!init && rbAlle.Checked)
			{
				Laden();
			}
		}

		private void rbJahr_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!init && rbJahr.Checked)
			{
				Laden();
			}
		}

		private void rbQuartal_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!init && rbQuartal.Checked)
			{
				Laden();
			}
		}

		/// <summary>
		/// Acts only when the date has changed. A start later than the current database time is cut
		/// back to it, kept in AnzeigenVon, and triggers a reload only if the "from date" option is
		/// checked.
		/// </summary>
		private void dtZeitAb_Leave(object sender, System.EventArgs e)
		{
			if (init) return;

			if (dtZeitAb.Value != AnzeigenVon)
			{
				if (dtZeitAb.Value > User.Current.Datenbankverbindung.GetDateTime())
					dtZeitAb.Value = User.Current.Datenbankverbindung.GetDateTime();

				AnzeigenVon = dtZeitAb.Value;
				if (rbDatum.Checked)
					Laden(anzeigeModus);
			}
		}

		/// <summary>
		/// Reload followed by a button refresh. This is used by the handlers whose reload must
		/// enable the undo, navigation and option controls.
		/// </summary>
		private void Laden()
		{
			Laden(anzeigeModus);
			ÜbersichtGeladen = true;
			UpdateButtons();
		}
		/// <summary>
		/// Each view item changes the mode before reloading, so ZeitstrahlAb and the step tooltips
		/// already use the new mode.
		/// </summary>
		private void miStundenansicht_Click(object sender, System.EventArgs e)
		{
			// Ansicht = Stunde
			anzeigeModus = Hilfsklassen.Anzeigemodus.Art.Stunde;
			Laden();
		}

		private void miTagesansicht_Click(object sender, System.EventArgs e)
		{
			// Ansicht = Tag
			anzeigeModus = Hilfsklassen.Anzeigemodus.Art.Tag;
			Laden();
		}

		private void miWochenansicht_Click(object sender, System.EventArgs e)
		{
			// Ansicht = Woche
			anzeigeModus = Hilfsklassen.Anzeigemodus.Art.Woche;
			Laden();
		}

		/// <summary>
		/// The absence options only act when enabled, so values set while loading settings before
		/// the first load leave the board alone. "None" only hides absences; it creates nothing.
		/// </summary>
		private void rbAbwKein_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!rbAbwKein.Checked || !rbAbwKein.Enabled)
				return;

			planGround.LoadAbwesenheitenVergangenheit = false;
			planGround.LoadAbwesenheitenZukunft		  = false;
			planGround.Refresh();
		}

		private void rbAbwZukunft_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!rbAbwZukunft.Checked || !rbAbwZukunft.Enabled)
				return;

			// Future-only creation passes false, just as Laden does when "all" is not checked.
			planGround.CreateAbwesenheiten(false);
			planGround.LoadAbwesenheitenVergangenheit = false;
			planGround.LoadAbwesenheitenZukunft		  = true;
			planGround.Refresh();
		}

		private void rbAbwAlle_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!rbAbwAlle.Checked || !rbAbwAlle.Enabled)
				return;

			// All absences are created again, including past ones, and both display flags are
			// switched on.
			planGround.CreateAbwesenheiten(true);
			planGround.LoadAbwesenheitenVergangenheit = true;
			planGround.LoadAbwesenheitenZukunft		  = true;
			planGround.Refresh();
		}

		private void tabControl_Resize(object sender, System.EventArgs e)
		{
			tabControl.SuspendLayout();
			// Width beyond the designed 928 pixels is split a quarter to the resource list and
			// three quarters to the work step list. Example: width 1328 gives 400 spare, 100 right
			// and 300 middle.
			int platzVerfügbar = tabControl.Width - (1000 - 72);
			// A narrower control gives a negative spare width and shrinks both lists. For example,
			// width 828 gives -100 spare: -25 for the right list and -75 for the middle list.
			int breiteRechts = platzVerfügbar / 4;
			int breiteMitte  = platzVerfügbar - breiteRechts;

			// 278 and 350 are the designer widths of the two lists, and 116 is their fixed height.
			lvRessourcen.Size = new Size(breiteRechts + 278, 116);
			lvArbeitsgänge.Size  = new Size(breiteMitte + 350, 116);

			// The resource list is moved right by the extra width given to the work step list so
			// the two never overlap.
			lvRessourcen.Location = new Point(638 + breiteMitte, 4);
			tabControl.ResumeLayout();
		}

		/// <summary>
		/// Switching tabs re-applies the current order. This is how the material view gets loaded
		/// when its tab is opened with no order loaded yet.
		/// </summary>
		private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetAuftragUndResBelegung(aktAuftragID, aktBalkenObjekt);
		}

		/// <summary>
		/// Each material view option clears the control first. MengenÜbersichtAnzeigen only fills
		/// an empty control, so this makes it load the newly chosen view.
		/// </summary>
		private void rbStrukturstückliste_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!rbStrukturstückliste.Checked) return;
			ucMengen.Clear();
			MengenÜbersichtAnzeigen(true);
		}

		private void rbMengenstückliste_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!rbMengenstückliste.Checked) return;
			ucMengen.Clear();
			MengenÜbersichtAnzeigen(true);
		}

		private void rbLagerübersicht_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!rbLagerübersicht.Checked) return;
			ucMengen.Clear();
			MengenÜbersichtAnzeigen(true);
		}

		private void rbLagerstrukturübersicht_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!rbLagerstrukturübersicht.Checked) return;
			ucMengen.Clear();
			MengenÜbersichtAnzeigen(true);
		}

		private PPS.Fertigungsaufträge.Fertigungsauftrag GetFertigungsauftrag(int auftragID)
		{
			// ID 0 means no order. The current and the scheduling order are reused so the edit
			// mode and unsaved state of those instances apply.
			if (auftragID == 0) return null;
			if (aktAuftrag != null && auftragID == aktAuftrag.ID)
				return aktAuftrag;

			if (einplanAuftrag != null && auftragID == einplanAuftrag.ID)
				return einplanAuftrag;

			// A failing load is treated like a missing order, and the undo or redo step is
			// skipped.
			try { return new Fertigungsauftrag(auftragID); }
			catch { return null; }
		}

		bool tbFA_Leave_active = true;
		/// <summary>
		/// Order number text last written into tbFA by SetAuftragUndResBelegung. It is used to
		/// restore the field after input that is unchanged or invalid.
		/// </summary>
		string volleNummer = "";

		/// <summary>
		/// Example: the field showed "A-00123" and the user types "123". Both parse to 123, so the
		/// field shows "A-00123" again and nothing is loaded.
		/// </summary>
		private void tbFA_Leave(object sender, System.EventArgs e)
		{
			if (!tbFA_Leave_active) return;

			// Only the digits of the text and of the last shown number are compared, so a change
			// in formatting alone just restores the full number.
			int alt = Parse(tbFA.Text);
			int neu = Parse(volleNummer);

			if (alt == neu)
			{
				tbFA.Text = volleNummer;
				return;
			}

			// The board is loaded first if needed, because a found order is then located on it
			// through buAuswahlFinden_Click.
			if (!geladen) Laden();
			int auftragsID = 0;

			// Clearing the field resets the display to no order; otherwise an order is only taken
			// over if it has bookings and one of the three planned statuses.
			if (tbFA.Text == "" && aktAuftragID > 0)
			{
				SetAuftragUndResBelegung(0, null);
			}
			else
			{
				// The typed digits are looked up as an order number. An ID of 0 or less, or an
				// order without bookings, leads to restoring the old text.
				auftragsID = Fertigungsauftrag.GetFertigungsauftragID(alt);
				if (auftragsID > 0 && Ressourcenbelegung.LoadRessourcenbelegung(auftragsID).Count > 0)
				{
					FertigungsauftragStatus statusID = Fertigungsauftrag.Status_DB(auftragsID);
					if (statusID == FertigungsauftragStatus.Disponiert
						|| statusID == FertigungsauftragStatus.Terminiert
						|| statusID == FertigungsauftragStatus.Eingesteuert)
					{
						SetAuftragUndResBelegung(auftragsID, null);
						// SetAuftragUndResBelegung fills the fields and lists first;
						// buAuswahlFinden_Click then positions the board on the order.
						buAuswahlFinden_Click(null, null);
						return;
					}
				}
			}

			// Input that does not lead to a valid order is replaced by the last shown number.
			tbFA.Text = volleNummer;
		}

		/// <summary>
		/// Keeps only the digits 0 to 9 and parses them; no digits or a value too large for int
		/// gives 0.
		/// </summary>
		private int Parse(string str)
		{
			int result = 0;
			string num = "";
			// Example: "A-12/3" keeps "123" and gives 123. "abc" leaves an empty string, TryParse
			// fails and the result is 0.
			for (int i = 0; i < str.Length; i++)
			{
				if (str[i] >= '0' && str[i] <= '9') num += str[i];
			}

			int.TryParse(num, out result);
			return result;
		}

		/// <summary>
		/// Opens the order search prefilled with the field's text and limited to the three planned
		/// statuses. The chosen order then becomes current, subject to the checks below.
		/// </summary>
		private void buAuftragSuchen_Click(object sender, System.EventArgs e)
		{
			bool keineErweiternmöglichkeit = true;

			string suchText = tbFA.Text;
			int[] stati = new int[] {
				FertigungsauftragStatus.Disponiert.ID,
				FertigungsauftragStatus.Eingesteuert.ID,
				FertigungsauftragStatus.Terminiert.ID };
			FertigungsauftragFormular freieSuche = new FertigungsauftragFormular(
				keineErweiternmöglichkeit, suchText, stati);

			// The board is marked unfocused while a modal dialog is open and marked focused again
			// afterwards; the other dialog calls follow the same pattern.
			Plantafel_Deactivate(null, null);
			if (freieSuche.ShowDialog() == DialogResult.OK)
			{
				// The scheduling order is always taken as the same instance; another result is
				// taken only when no order is current yet, or when it has bookings and a planned
				// status.
				if (einplanAuftrag != null && freieSuche.GewählterAuftrag != null
					&& einplanAuftrag.ID == freieSuche.GewählterAuftrag.ID)
					aktAuftrag = einplanAuftrag;
				else if (aktAuftrag == null
					|| Ressourcenbelegung.LoadRessourcenbelegung(freieSuche.GewählterAuftrag.ID).Count > 0
					&& (freieSuche.GewählterAuftrag.Status == FertigungsauftragStatus.Disponiert
						|| freieSuche.GewählterAuftrag.Status == FertigungsauftragStatus.Terminiert
						|| freieSuche.GewählterAuftrag.Status == FertigungsauftragStatus.Eingesteuert))
					aktAuftrag = freieSuche.GewählterAuftrag;

				// If no result was taken over, the previous current order is shown again, or none
				// if there was no current order.
				SetAuftragUndResBelegung(aktAuftrag == null ? 0 : aktAuftrag.ID, null);
			}

			Plantafel_Activated(null, null);
		}

		/// <summary>
		/// Handles the board's own toolbar buttons and then hands every click to the base class and
		/// refreshes the buttons. The exception is undo or redo without a target order: that
		/// returns early and skips both steps.
		/// </summary>
		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			// Button zum Undo
			if (e.Button == buUndo)
			{
				// The undo log names the order of its next step. GetFertigungsauftrag reuses the
				// current or the scheduling instance when the ID matches.
				Fertigungsauftrag targetAuftrag = GetFertigungsauftrag(UndoRedoLog.NextUndoAuftragID);
				if (targetAuftrag == null) return;

				try
				{
					// Undo, reload of the board and commit form one transaction; any failure rolls
					// the whole step back.
					User.Current.Datenbankverbindung.BeginTransaction();
					// Edit mode is requested on the order before the undo step is applied to it.
					targetAuftrag.QueryEditmode();
					UndoRedoLog.Undo(targetAuftrag);

					ucWerkbereich.tbNummer_Validating(null, null);
					Werkbereich werkbereich	= (Werkbereich) ucWerkbereich.Organisationseinheit;
					int werkbereichID		=  (werkbereich == null ? 0 : werkbereich.ID);
					// The board reloads in its own current mode, inside the same transaction as
					// the undo.
					planGround.LoadPlanGround(planGround.AnzeigeModus, ressourcenFilter, false, ZeitstrahlAb(), werkbereichID);

					User.Current.Datenbankverbindung.Commit();
				}
				catch (System.IO.FileNotFoundException ex)
				{
					// A missing file is reported with a note to contact the administrator, and the
					// transaction is rolled back.
					MessageBox.Show(Sprachtools.Translate("Zur Einrichtung des Planungspfades kontaktieren sie bitte ihren Systemadministrator! {0}", ex.Message));
					User.Current.Datenbankverbindung.Rollback();
				}
				catch(System.Exception ex)
				{
					FenvitoEvents.Notification(ex);
					User.Current.Datenbankverbindung.Rollback();
				}
				finally
				{
					// The scheduling order stays in edit mode because the form's Datensatz is that
					// order.
					if (targetAuftrag != einplanAuftrag)
						targetAuftrag.LeaveEditmode();
				}
			}
			// Button zum Redo
			else if (e.Button == buRedo)
			{
				// Redo follows the same steps as undo: fetch the order, open a transaction,
				// request edit mode, apply, reload and commit.
				Fertigungsauftrag targetAuftrag = GetFertigungsauftrag(UndoRedoLog.NextRedoAuftragID);
				if (targetAuftrag == null) return;

				try
				{
					User.Current.Datenbankverbindung.BeginTransaction();
					targetAuftrag.QueryEditmode();
					UndoRedoLog.Redo(targetAuftrag);

					ucWerkbereich.tbNummer_Validating(null, null);
					Werkbereich werkbereich	= (Werkbereich) ucWerkbereich.Organisationseinheit;
					int werkbereichID		= (werkbereich == null ? 0 : werkbereich.ID);
					planGround.LoadPlanGround(planGround.AnzeigeModus, ressourcenFilter, false, ZeitstrahlAb(), werkbereichID);

					User.Current.Datenbankverbindung.Commit();
				}
				catch (System.IO.FileNotFoundException ex)
				{
					MessageBox.Show(Sprachtools.Translate("Zur Einrichtung des Planungspfades kontaktieren sie bitte ihren Systemadministrator! {0}", ex.Message));
					User.Current.Datenbankverbindung.Rollback();
				}
				catch(System.Exception ex)
				{
					FenvitoEvents.Notification(ex);
					User.Current.Datenbankverbindung.Rollback();
				}
				finally
				{
					// Redo leaves edit mode unless the order is loaded in an edit form, unlike
					// Undo, which checks against the scheduling order.
					if (!targetAuftrag.InEditFormGeladen)
						targetAuftrag.LeaveEditmode();
				}
			}
			// Button zum Laden
			else if (e.Button == buLaden)	// Laden
			{
				// Same steps as Laden(), written out here.
				Laden(anzeigeModus);
				ÜbersichtGeladen = true;
				UpdateButtons();
			}
			// Button zum Filtern
			else if (e.Button == buFiltern)
			{
				// Cancelling the dialog leaves the filter unchanged. Either way the board is not
				// reloaded here, so a new filter shows at the next load.
				Ressourcenfilter dlg = new Ressourcenfilter(ressourcenFilter);
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					// The filter list is replaced in place because the same list instance is
					// passed to LoadPlanGround; changes show after the next load.
					ressourcenFilter.Clear();
					ressourcenFilter.AddRange(dlg.Ressourcen);
				}
			}
			// Button zum Menü der Übersicht
			else if (e.Button == buÜbersicht)
			{
				// The dialog receives the last computed timeline start.
				FASuchenDialog dialog = new FASuchenDialog();
				Plantafel_Deactivate(null, null);
				if (dialog.ShowDialog(zeitstrahlAb) == DialogResult.OK)
				{
					// Holds the bar found for the chosen order, or null, and is passed on to
					// SetAuftragUndResBelegung.
					BalkenObjekt success = null;
					// If the order is not on the board, it is loaded once more before giving up;
					// the selection is still set even when nothing was found.
					if ((success = planGround.GotoFA(dialog.SelectedID)) == null)
					{
						Laden();
						if ((success = planGround.GotoFA(dialog.SelectedID)) == null)
						{
							MessageBox.Show(Sprachtools.Translate("Es wurden keine Ressourcenplanungen zum Fertigungsauftrag gefunden."),
											Sprachtools.Translate("FA-Übersicht"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
					}
					SetAuftragUndResBelegung(dialog.SelectedID, success);
				}

				Plantafel_Activated(null, null);
			}
			else if (e.Button == buÄndern)
			{
				// The toolbar change button runs the same handler as a direct click.
				buÄndern_Click(null, null);
			}

			base.OnToolbarButtonClick(e);
			UpdateButtons();
		}

		private bool buÄndernEnabled
		{
			get
			{
				// Changing resources is allowed only for an own-work step whose start lies after
				// the current database time.
				return (lvArbeitsgänge.SelectedItems.Count > 0)
						&& (((FertigungsauftragPositionZusammenfassung)lvArbeitsgänge.SelectedItems[0].Tag).CanEigen)
						&& (lvArbeitsgänge.SelectedItems[0].SubItems[chVon.Index].Tag != null)
						&& (((DateTime)lvArbeitsgänge.SelectedItems[0].SubItems[chVon.Index].Tag) > User.Current.Datenbankverbindung.GetDateTime());
			}
		}

		/// <summary>
		/// Nothing to show without a current order. The large view opens modally for aktAuftrag,
		/// and the board's focus flag is switched off and on again around it.
		/// </summary>
		private void buGroßansicht_Click(object sender, System.EventArgs e)
		{
			if (aktAuftrag == null) return;
			Plantafel_Deactivate(null, null);
			MengenAuswertDialog dialog = new MengenAuswertDialog(aktAuftrag);
			dialog.ShowDialog(this);
			Plantafel_Activated(null, null);
		}

		/// <summary>
		/// Changes the resources and times of the selected own-work step. Inside one transaction it
		/// makes sure setup and run bookings exist, applies changed times and resources, moves the
		/// bookings, joins the undo steps into one and saves the order. Afterwards the board and
		/// the lists are rebuilt.
		/// </summary>
		private void buÄndern_Click(object sender, System.EventArgs e)
		{
			TechnologiePosition pos = null;
			if (buÄndern.Enabled && lvArbeitsgänge.SelectedItems.Count > 0)
			{
				FertigungsauftragPositionZusammenfassung fapos = (FertigungsauftragPositionZusammenfassung)lvArbeitsgänge.SelectedItems[0].Tag;
				// The selected row decides the order. The scheduling or current instance is reused
				// when its ID matches; otherwise the order is loaded.
				aktAuftragID = fapos.AuftragID;
				if (einplanAuftrag != null && einplanAuftrag.ID == aktAuftragID)
					aktAuftrag = einplanAuftrag;
				else if (aktAuftrag == null || aktAuftrag.ID != aktAuftragID)
					aktAuftrag = new Fertigungsauftrag(aktAuftragID);

				// The technology position is looked up by the row's position ID. If there is no
				// match, pos stays null and the button is disabled below.
				if (aktAuftrag != null)
				foreach (TechnologiePosition p in aktAuftrag.Technologie.Positioncollection)
				{
					if (p.ID == fapos.TechPosID)
					{
						pos = p;
						break;
					}
				}
			}

			// Without a matching own-work position the button is disabled and nothing is edited.
			if (pos == null || aktAuftrag == null || !pos.CanEigenleistung)
			{
				buÄndern.Enabled = false;
				return;
			}

			try
			{
				// Edit mode is requested before the dialog. An ApplicationException from here or
				// from the dialog is shown as a warning by the outer catch.
				aktAuftrag.QueryEditmode();
				RessourcenTauschenDialog dialog = new RessourcenTauschenDialog(aktAuftrag, pos);
				Plantafel_Deactivate(null, null);
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					try
					{
						// All booking, time and assignment changes below share this transaction.
						User.Current.Datenbankverbindung.BeginTransaction();

						// Setting the work step to null before reading it again makes the next
						// access get a fresh work step instead of a cached one.
						pos.Arbeitsgang = null;
						PPS.Planung.Arbeitsgänge.Eigenleistung el = pos.Arbeitsgang.Eigenleistung;
						// Setup and run bookings of the position are read separately, and either
						// one may be missing.
						Ressourcenbelegung rüstStd = Ressourcenbelegung.LoadRessourcenbelegung(Bearbeitungstyp.Rüst, pos.ID);
						Ressourcenbelegung transportStd = Ressourcenbelegung.LoadRessourcenbelegung(Bearbeitungstyp.Durchlauf, pos.ID);
						// A missing setup or run booking is created with zero length at the dialog
						// start. Its colour comes from the other booking, then from the order,
						// then a new light colour, with white meaning none found.
						if (rüstStd == null)
						{
							Color cteil = Color.White;
							if (transportStd != null) cteil = transportStd.Farbe;
							if (cteil == Color.White) cteil = Ressourcenbelegung.GetFarbe(aktAuftrag.ID);
							if (cteil == Color.White) cteil = PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen.FarbFactory.CreateHelleFarbe();
							rüstStd = new Ressourcenbelegung(aktAuftrag.ID, pos.ID, cteil, Bearbeitungstyp.Rüst, aktAuftrag.Fertigungsauftragtyp, aktAuftrag.Status);
							rüstStd.DateVon = dialog.StartDatum;
							// The setup booking starts no later than an existing run booking, and
							// a new run booking starts no earlier than the end of setup.
							if (transportStd != null && transportStd.DateVon < dialog.StartDatum)
								rüstStd.DateVon = transportStd.DateVon;
							rüstStd.DateBis = rüstStd.DateVon;
							rüstStd.BezeichnungBauen(aktAuftrag, pos);
							rüstStd.Save();
						}
						if (transportStd == null)
						{
							transportStd = new Ressourcenbelegung(aktAuftrag.ID, pos.ID, rüstStd.Farbe, Bearbeitungstyp.Durchlauf, aktAuftrag.Fertigungsauftragtyp, aktAuftrag.Status);
							transportStd.DateVon = dialog.StartDatum;
							if (rüstStd != null && rüstStd.DateBis > dialog.StartDatum)
								transportStd.DateVon = rüstStd.DateBis;
							transportStd.DateBis = transportStd.DateVon;
							transportStd.BezeichnungBauen(aktAuftrag, pos);
							transportStd.Save();
						}

						TechPosRessourcenBelegungZuordnung zuordRüst = null;
						// A new assignment is only built when the chosen resources differ; null
						// means "keep the current assignment" for the move below.
						if (!rüstStd.RessourcenHeaderIDsIdentisch(dialog.RessourcenHeaderIDsRüst))
						{
							zuordRüst = new TechPosRessourcenBelegungZuordnung();
							foreach (int ID in dialog.RessourcenHeaderIDsRüst)
								zuordRüst.SetTechposResHeader(pos.ID, ID, Bearbeitungstyp.Rüst);

						}

						TechPosRessourcenBelegungZuordnung zuordDurchlauf = null;
						if (!transportStd.RessourcenHeaderIDsIdentisch(dialog.RessourcenHeaderIDsDurchlauf))
						{
							zuordDurchlauf = new TechPosRessourcenBelegungZuordnung();

							foreach (int ID in dialog.RessourcenHeaderIDsDurchlauf)
								zuordDurchlauf.SetTechposResHeader(pos.ID, ID, Bearbeitungstyp.Durchlauf);
						}

						// Setup is moved when its start, resources or setup time change; run is
						// moved when any of these change, or its resources or piece times change.
						bool bemerkungGeaendert = (rüstStd.DateVon != dialog.StartDatum || zuordRüst != null);
						bemerkungGeaendert = bemerkungGeaendert || (dialog.Zeitobjekt.TA != el.Zeitobjekt.TA);
						// Example: only the start date changes. Both flags become true and both
						// bookings move, and count is 2 if the time object is unchanged.
						bool zeitverschiebung = bemerkungGeaendert || zuordDurchlauf != null;
						zeitverschiebung = zeitverschiebung || (dialog.Zeitobjekt.TSLohn != el.Zeitobjekt.TSLohn);
						zeitverschiebung = zeitverschiebung || (dialog.Zeitobjekt.TSMasch != el.Zeitobjekt.TSMasch);
						bool zeitobjektVeraendert = !el.Zeitobjekt.IsIdentical(dialog.Zeitobjekt);
						if (zeitobjektVeraendert)
						{
							// The old and new time objects are logged under the order before el
							// takes the new one, so undo can restore the previous times.
							UndoRedoLog.Log(new EigenleistungZeitobjektUndoRedo(el.Zeitobjekt, dialog.Zeitobjekt, pos.Arbeitsgang.ID), aktAuftrag.ID);
							el.Zeitobjekt = dialog.Zeitobjekt;
							el.Save();
						}

						if (bemerkungGeaendert)
						{
							// The setup booking moves to the dialog's start date and, when
							// zuordRüst is not null, to the new resources.
							planGround.RessourcenBelegungVerschieben(rüstStd, dialog.StartDatum, zuordRüst, false, true);
						}

						// The bookings are reloaded because moving the setup booking may have
						// changed them in the database; run then starts at the new setup end.
						rüstStd = Ressourcenbelegung.LoadRessourcenbelegung(Bearbeitungstyp.Rüst, pos.ID);
						transportStd = Ressourcenbelegung.LoadRessourcenbelegung(Bearbeitungstyp.Durchlauf, pos.ID);
						if (zeitverschiebung)
						{
							planGround.RessourcenBelegungVerschieben(transportStd, rüstStd.DateBis, zuordDurchlauf, false, true);
						}

						// The count is the number of undo entries logged above, so one undo
						// reverts the whole resource change.
						int count = 0;
						if (bemerkungGeaendert) count++;
						if (zeitverschiebung) count++;
						if (zeitobjektVeraendert) count++;
						UndoRedoLog.JoinUndo(count);

						aktAuftrag.Save(false, false, false); // schon Editmode
						User.Current.Datenbankverbindung.Commit();
					}
					catch (System.Exception ex)
					{
						// Any failure rolls back every change since BeginTransaction and reports
						// the abort. The board is still reloaded below.
						User.Current.Datenbankverbindung.Rollback();
						MessageBox.Show(Sprachtools.Translate("Umplanung abgebrochen! {0}", ex.Message), Sprachtools.Translate("Ressourcen ändern"),
										MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}

					// Reload and list rebuild run after both commit and rollback, so the display
					// follows the database state.
					Laden();

					lvArbeitsgänge.Tag = null;
					// The lists are rebuilt for the same order, and then the selection is searched
					// on the board again.
					SetAuftragUndResBelegung(aktAuftrag.ID, aktBalkenObjekt);
					buAuswahlFinden_Click(null, null);
				}
			}
			catch (System.ApplicationException ex)
			{
				MessageBox.Show(ex.Message, Sprachtools.Translate("Ressourcen ändern"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				Plantafel_Activated(null, null);
				// In the finally block the scheduling order keeps its edit mode; every other order
				// leaves it even if the dialog was cancelled.
				if (aktAuftrag != einplanAuftrag)
					aktAuftrag.LeaveEditmode();
			}
		}

		/// <summary>
		/// Searches the board for the selected resource and work step of the current order and
		/// remembers the bar found in aktBalkenObjekt.
		/// </summary>
		private void buAuswahlFinden_Click(object sender, System.EventArgs e)
		{
			aktBalkenObjekt = null;
			int rbID = 0;
			int rhID = 0;
			int famID = aktAuftragID;

			// List tags hold the resource header ID and the row summary, as set when the lists are
			// filled.
			if (lvRessourcen.SelectedItems.Count > 0)
				rhID = (int)lvRessourcen.SelectedItems[0].Tag;

			if (lvArbeitsgänge.SelectedItems.Count > 0)
				rbID = ((FertigungsauftragPositionZusammenfassung)lvArbeitsgänge.SelectedItems[0].Tag).RessourcenbelegungID;

			if (aktAuftrag != null)
				famID = aktAuftrag.ID;

			// The lookup goes from precise to coarse: resource plus booking, then booking, then
			// the whole order. Only the first lookup forces a reload.
			if (rbID > 0 && rhID > 0)
			{
				if ((aktBalkenObjekt = planGround.GotoRessource(rbID, rhID)) != null)
					return;

				Laden();
				SetAuftragUndResBelegung(famID, null);
				if ((aktBalkenObjekt = planGround.GotoRessource(rbID, rhID)) != null)
					return;
			}

			if (rbID > 0)
			{
				if ((aktBalkenObjekt = planGround.GotoRB(rbID)) != null)
					return;
			}

			if (famID > 0)
			{
				if ((aktBalkenObjekt = planGround.GotoFA(aktAuftragID)) != null)
					return;
			}

			// If nothing is found, find and change stay disabled until SetAuftragUndResBelegung or
			// a new row selection enables them again.
			buAuswahlFinden.Enabled = false;
			buÄndern.Enabled = false;
			MessageBox.Show(Sprachtools.Translate("Auswahl nicht gefunden."), Sprachtools.Translate("Leitstand"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		/// <summary>
		/// Überschreibt das Laden des Numpad-Eintrags wegen Keypadbug
		/// </summary>
		/// <param name="msg"></param>
		/// <param name="keyData"></param>
		/// <returns></returns>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			// The update key reloads the board; the new and save keys are swallowed because the
			// board has neither action.
			if(keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.AppRefresh))
			{
				Laden(anzeigeModus);
				ÜbersichtGeladen = true;
				UpdateButtons();
				return true;
			}
			else if (keyData == FenvitoTastenBelegung.GetKey( FenvitoKeyActions.AppNew)
					|| keyData == FenvitoTastenBelegung.GetKey( FenvitoKeyActions.AppSave))
				return false;
			else
				return base.ProcessCmdKey (ref msg, keyData);
		}

		/// <summary>
		/// Base form record handling works on the scheduling order; outside automatic scheduling
		/// this is null.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get
			{

				return einplanAuftrag;
			}
		}

		/// <summary>
		/// Overridden with an empty body, so the base form's automatic leaving of edit mode does
		/// nothing on this board.
		/// </summary>
		protected override void OnAutoLeaveEditmode()
		{
		}

		/// <summary>
		/// Zeigt die UndoRedo-buttons auf Aktivität an bzw. nicht.
		/// </summary>
		public void UpdateUndoRedoButtons()
		{
			buUndo.Enabled = ÜbersichtGeladen && UndoRedoLog.CanUndo;
			buRedo.Enabled = ÜbersichtGeladen && UndoRedoLog.CanRedo;
		}

		/// <summary>
		/// Internal entry point that rebuilds the order lists for the current order and bar, for
		/// example after bookings have changed.
		/// </summary>
		internal void UpdateListviews()
		{
			lvArbeitsgänge.Tag = null;
			SetAuftragUndResBelegung(aktAuftragID, aktBalkenObjekt);
		}

		// Flag, ob das Activate Event von Mainwindow verarbeitet werden soll
		private void Plantafel_Activated(object sender, EventArgs e)
		{
			planGround.ParentWindowFocused = true;
		}

		private void Plantafel_Deactivate(object sender, EventArgs e)
		{
			planGround.ParentWindowFocused = false;
		}

		/// <summary>
		/// Deaktiviert oder aktiviert Buttons
		/// </summary>
		protected override void UpdateButtons()
		{
			// Undo-Button
			buUndo.Enabled	= ÜbersichtGeladen && UndoRedoLog.CanUndo;
			// Redo-Button
			buRedo.Enabled	= ÜbersichtGeladen && UndoRedoLog.CanRedo;
			// Übersicht-Button
			buÜbersicht.Enabled	= ÜbersichtGeladen;
			// Goto-Button
			buGoto.Enabled = ÜbersichtGeladen;
			// Schichtmodelle, RadioButtons sowie Scrollbuttons
			cbSchicht.Enabled			= ÜbersichtGeladen;
			buAnfang.Enabled			= ÜbersichtGeladen;
			buEnde.Enabled				= ÜbersichtGeladen;
			buVor.Enabled				= ÜbersichtGeladen;
			buZurück.Enabled			= ÜbersichtGeladen;
			// Abwesenheiten
			rbAbwAlle.Enabled			= ÜbersichtGeladen;
			rbAbwZukunft.Enabled		= ÜbersichtGeladen;
			rbAbwKein.Enabled			= ÜbersichtGeladen;

			// Änderneknopf in Abhängigkeit von der Auswahl (Evtl. EL und Datum checken)
			buÄndern.Enabled = buÄndernEnabled;
		}

		// aktueller Fertigungsauftrag im Fenster Operations- & Ressourcenbelegung
		internal void SetAuftragUndResBelegung(int faID, BalkenObjekt bo)
		{
			// Shared by tab changes, order search, the overview, the selection and the resource
			// change. faID 0 clears the fields and lists.
			aktAuftragID	= faID;
			aktBalkenObjekt = bo;

			// The lists are only rebuilt when the order changes; setting the tag to null forces a
			// rebuild for the same order.
			if (lvArbeitsgänge.Tag == null || (int)lvArbeitsgänge.Tag != faID)
			{
				lvArbeitsgänge.Tag = faID;
				lvArbeitsgänge.Items.Clear();
				lvRessourcen.Items.Clear();
				// The six strings fill number, technology, start, end, customer and status. The
				// number is also kept in volleNummer for tbFA_Leave.
				string[] infos = FertigungsauftragPositionZusammenfassung.GetFABasisInformationen(faID);
				tbFA.Text = infos[0];
				tbTech.Text = infos[1];
				tbFAvon.Text = infos[2];
				tbFAbis.Text = infos[3];
				tbKunde.Text = infos[4];
				tbFAstatus.Text = infos[5];
				volleNummer = tbFA.Text;

				buAuswahlFinden.Enabled = (faID != 0);
				// For ID 0 this disables change before the early return. For other IDs the last
				// line of the method works out the state again.
				buÄndern.Enabled &= buAuswahlFinden.Enabled;
				// For ID 0 the fields are cleared by GetFABasisInformationen and the method ends
				// before selection and material view.
				if (faID == 0) return;

				// wähle die Arbeitsgänge aus
				ArrayList fapositionen = FertigungsauftragPositionZusammenfassung.GetZusammenfassungByFA(faID);
				foreach (FertigungsauftragPositionZusammenfassung fapos in fapositionen)
				{
					// Each row gets one empty subitem per column, so cells can be addressed by
					// column index even after columns are reordered.
					ListViewItem item = new ListViewItem(new string[lvArbeitsgänge.Columns.Count]);
					item.Tag = fapos;
					item.SubItems[chArbeitsgangnummer.Index].Text = fapos.AGNummer;
					item.SubItems[chArbeitsgang.Index].Text = fapos.AGBezeichnung;
					item.SubItems[chPos.Index].Text = fapos.Positionsnummer;
					// Quantities use the setup's minimum number of decimal places; for example, 2
					// gives the format "n2".
					item.SubItems[chSollmenge.Index].Text = fapos.Sollmenge.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAnzeigeMinNKS);
					item.SubItems[chIstmenge.Index].Text = fapos.Istmenge.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAnzeigeMinNKS);
					item.SubItems[chEL.Index].Text = fapos.CanEigen ? Sprachtools.Translate("EL") : Sprachtools.Translate("FL");
					// Rows split by processing type get a suffix for setup or processing; rows
					// marked NONE keep the plain name.
					if (fapos.Bearbeitungstyp != FertigungsauftragPositionZusammenfassung.NONE)
					{
						if (fapos.Bearbeitungstyp == FertigungsauftragPositionZusammenfassung.TA)
							item.SubItems[chArbeitsgang.Index].Text += " (" + Sprachtools.Translate("Rüsten") + ")";

						if (fapos.Bearbeitungstyp == FertigungsauftragPositionZusammenfassung.TS)
							item.SubItems[chArbeitsgang.Index].Text += " (" + Sprachtools.Translate("Bearbeiten") + ")";
					}

					// A zero date means unset; the planned booking time is preferred over the
					// scheduled work step time. The Tag holds the DateTime that buÄndernEnabled
					// reads.
					if (fapos.Von != new DateTime(0))
					{
						item.SubItems[chVon.Index].Text = fapos.Von.ToString();
						item.SubItems[chVon.Index].Tag = fapos.Von;
					}
					else if (fapos.VonTermAG != new DateTime(0))
					{
						item.SubItems[chVon.Index].Text = fapos.VonTermAG.ToString();
						item.SubItems[chVon.Index].Tag = fapos.VonTermAG;
					}

					if (fapos.Bis != new DateTime(0))
					{
						item.SubItems[chBis.Index].Text = fapos.Bis.ToString();
						item.SubItems[chBis.Index].Tag = fapos.Bis;
					}
					else if (fapos.BisTermAG != new DateTime(0))
					{
						item.SubItems[chBis.Index].Text = fapos.BisTermAG.ToString();
						item.SubItems[chBis.Index].Tag = fapos.BisTermAG;
					}

					// Rows that are not own work are greyed out, and buÄndernEnabled also rejects
					// them.
					if (!fapos.CanEigen)
						item.ForeColor = System.Drawing.Color.FromArgb(144, 144, 144);

					lvArbeitsgänge.Items.Add(item);
				}

			}

			// The bar's booking selects the matching work step row. Selecting it raises
			// lvArbeitsgänge_SelectedIndexChanged, which fills the resource list that the inner
			// loop then searches for the bar's resource.
			if (aktBalkenObjekt != null)
			{
				foreach (ListViewItem item in lvArbeitsgänge.Items)
				{
					if (((FertigungsauftragPositionZusammenfassung)item.Tag).RessourcenbelegungID == aktBalkenObjekt.RessourcenBelegungsID)
					{
						// ZugListenItem gefunden
						item.Selected = true;
						item.EnsureVisible();

						foreach (ListViewItem i in lvRessourcen.Items)
						{
							if ((int)i.Tag == aktBalkenObjekt.RessourcenHeaderID)
							{
								i.Selected = true;
								i.EnsureVisible();
								break;
							}
						}

						break;
					}
				}
			}

			// The material view is reloaded when the tab is open without an order or when the
			// current order no longer matches the ID.
			if ((tabControl.SelectedTab == tabMaterialübersicht && aktAuftrag == null)
				|| (aktAuftrag != null && aktAuftrag.ID != aktAuftragID))
			{
				ucMengen.Clear();
				// ID 0 drops the current order and leaves the material control empty.
				if (aktAuftragID == 0)
					aktAuftrag = null;
				else
				{
					// A progress bar is shown while the order is loaded, and it is disposed in
					// finally even if loading throws.
					ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Lade Materialübersicht..."));
					try
					{
						if (einplanAuftrag != null && aktAuftragID == einplanAuftrag.ID)
							aktAuftrag = einplanAuftrag;
						else
							aktAuftrag = new Fertigungsauftrag(aktAuftragID);
						// false avoids a second progress bar, because one is already open here.
						MengenÜbersichtAnzeigen(false);
					}
					finally
					{
						ProgressDialogAsync.DisposeProgressbar();
					}
				}
			}

			buGroßansicht.Enabled = !ucMengen.IsCleared;
			buÄndern.Enabled = buÄndernEnabled;
		}

		private void MengenÜbersichtAnzeigen(bool progressbar)
		{
			// The material view is only filled when its tab is visible and still empty, so
			// switching tabs does not reload it.
			if (tabControl.SelectedTab == tabMaterialübersicht
				&& ucMengen.IsCleared
				&& aktAuftrag != null)
			{
				// Callers that already show a progress bar pass false.
				if (progressbar) ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Lade Materialübersicht..."));
				try
				{
					if (rbStrukturstückliste.Checked)
						ucMengen.FertigungsauftragAnzeigen(aktAuftrag, PPS.Enumerations.MengenAuswertArt.StrukturStückliste);
					else if (rbMengenstückliste.Checked)
						ucMengen.FertigungsauftragAnzeigen(aktAuftrag, PPS.Enumerations.MengenAuswertArt.MengenStückliste);
					else if (rbLagerübersicht.Checked)
						ucMengen.FertigungsauftragAnzeigen(aktAuftrag, PPS.Enumerations.MengenAuswertArt.LagerÜbersicht);
					else if (rbLagerstrukturübersicht.Checked)
						ucMengen.FertigungsauftragAnzeigen(aktAuftrag, PPS.Enumerations.MengenAuswertArt.LagerStrukturÜbersicht);
				}
				finally
				{
					if (progressbar) ProgressDialogAsync.DisposeProgressbar();
				}
			}

			// The large-view button follows whether the control holds data.
			buGroßansicht.Enabled = !ucMengen.IsCleared;
		}

		/// <summary>
		/// Refills the resource list for the selected row's booking and updates the change button.
		/// With no selection the list stays empty.
		/// </summary>
		private void lvArbeitsgänge_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			lvRessourcen.Items.Clear();
			buÄndern.Enabled = buÄndernEnabled;
			if (lvArbeitsgänge.SelectedItems.Count == 0) return;

			int rbID = ((FertigungsauftragPositionZusammenfassung)lvArbeitsgänge.SelectedItems[0].Tag).RessourcenbelegungID;

			ArrayList ressZusammenfassungen = RessZusammenfassung.GetRessZusammenfassung(rbID);
			foreach (RessZusammenfassung ressZ in ressZusammenfassungen)
			{
				ListViewItem item = new ListViewItem(new string[lvRessourcen.Columns.Count]);
				// The tag holds the resource header ID, which buAuswahlFinden_Click and the bar
				// preselection compare against.
				item.Tag = ressZ.RessourcenHeaderID;
				item.SubItems[chName.Index].Text = ressZ.Bezeichnung;
				item.SubItems[chRessource.Index].Text = ressZ.Nummer;
				// Resources of any structure type other than personnel are shown in dark blue.
				if (ressZ.Strukturtyp != WindowsControlLibrary.SpecialControls.StrukturTyp.Arbeitskraft)
					item.ForeColor = System.Drawing.Color.DarkBlue;
				lvRessourcen.Items.Add(item);
			}
			// nachstehender Absatz, ohne den die liste verhunzt dargestellt wird?!?!
			// aber es passiert nichts? bzw kaum was sichtbares?
			lvRessourcen.Size = new Size(lvRessourcen.Size.Width+1, lvRessourcen.Size.Height);
			lvRessourcen.Size = new Size(lvRessourcen.Size.Width-1, lvRessourcen.Size.Height);
		}

		/// <summary>
		/// Bereinigt die vom Fenster belegten Ressourcen.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			// The designer's component container holds the image list that InitializeComponent
			// created.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Plantafel));
			this.gbPlanGround = new System.Windows.Forms.GroupBox();
			this.planGround = new PPS.Planung.Kapazitätsplanung.Einplanung.Controls.PlanGround();
			this.ilButton = new System.Windows.Forms.ImageList(this.components);
			this.rbKomplett = new System.Windows.Forms.RadioButton();
			this.rbEinzeln = new System.Windows.Forms.RadioButton();
			this.buEnde = new WindowsControlLibrary.FenvitoButton();
			this.buVor = new WindowsControlLibrary.FenvitoButton();
			this.buZurück = new WindowsControlLibrary.FenvitoButton();
			this.buAnfang = new WindowsControlLibrary.FenvitoButton();
			this.cbSchicht = new System.Windows.Forms.CheckBox();
			this.buGoto = new System.Windows.Forms.Button();
			this.dtGoto = new WindowsControlLibrary.FenvitoDateTimePicker();
			this.panel1 = new System.Windows.Forms.Panel();
			this.rbAbwZukunft = new System.Windows.Forms.RadioButton();
			this.rbAbwAlle = new System.Windows.Forms.RadioButton();
			this.rbAbwKein = new System.Windows.Forms.RadioButton();
			this.laWerkbereich = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
			this.dtZeitAb = new WindowsControlLibrary.FenvitoDatePicker();
			this.rbQuartal = new System.Windows.Forms.RadioButton();
			this.rbAlle = new System.Windows.Forms.RadioButton();
			this.rbJahr = new System.Windows.Forms.RadioButton();
			this.rbDatum = new System.Windows.Forms.RadioButton();
			this.tabControl = new WindowsControlLibrary.FenvitoTabControl();
			this.tabAnzeige = new System.Windows.Forms.TabPage();
			this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
			this.ucWerkbereich = new OrganisationseinheitPicker();
			this.fenvitoLabel3 = new WindowsControlLibrary.FenvitoLabel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.tabPlanung = new System.Windows.Forms.TabPage();
			this.buAuftragSuchen = new WindowsControlLibrary.FenvitoSuchButton();
			this.tbFAstatus = new WindowsControlLibrary.FenvitoTextBox();
			this.tbFAbis = new WindowsControlLibrary.FenvitoTextBox();
			this.tbFAvon = new WindowsControlLibrary.FenvitoTextBox();
			this.tbKunde = new WindowsControlLibrary.FenvitoTextBox();
			this.tbTech = new WindowsControlLibrary.FenvitoTextBox();
			this.tbFA = new WindowsControlLibrary.FenvitoTextBox();
			this.laVonBis_ = new WindowsControlLibrary.FenvitoLabel();
			this.laFAvon_ = new WindowsControlLibrary.FenvitoLabel();
			this.laTech_ = new WindowsControlLibrary.FenvitoLabel();
			this.laFA_ = new WindowsControlLibrary.FenvitoLabel();
			this.buAuswahlFinden = new System.Windows.Forms.Button();
			this.chRessource = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.lvRessourcen = new WindowsControlLibrary.FenvitoListView();
			this.chPos = new System.Windows.Forms.ColumnHeader();
			this.chArbeitsgangnummer = new System.Windows.Forms.ColumnHeader();
			this.chArbeitsgang = new System.Windows.Forms.ColumnHeader();
			this.chVon = new System.Windows.Forms.ColumnHeader();
			this.chBis = new System.Windows.Forms.ColumnHeader();
			this.chSollmenge = new System.Windows.Forms.ColumnHeader();
			this.chIstmenge = new System.Windows.Forms.ColumnHeader();
			this.chEL = new System.Windows.Forms.ColumnHeader();
			this.lvArbeitsgänge = new WindowsControlLibrary.FenvitoListView();
			this.tabMaterialübersicht = new System.Windows.Forms.TabPage();
			this.buGroßansicht = new System.Windows.Forms.Button();
			this.rbLagerstrukturübersicht = new System.Windows.Forms.RadioButton();
			this.rbLagerübersicht = new System.Windows.Forms.RadioButton();
			this.rbMengenstückliste = new System.Windows.Forms.RadioButton();
			this.rbStrukturstückliste = new System.Windows.Forms.RadioButton();
			this.gbPlanGround.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tabAnzeige.SuspendLayout();
			this.panel2.SuspendLayout();
			this.tabPlanung.SuspendLayout();
			this.tabMaterialübersicht.SuspendLayout();
			this.SuspendLayout();
			//
			// imageList
			//
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			this.imageList.Images.SetKeyName(5, "");
			this.imageList.Images.SetKeyName(6, "");
			this.imageList.Images.SetKeyName(7, "");
			this.imageList.Images.SetKeyName(8, "");
			this.imageList.Images.SetKeyName(9, "");
			this.imageList.Images.SetKeyName(10, "");
			this.imageList.Images.SetKeyName(11, "");
			this.imageList.Images.SetKeyName(12, "");
			this.imageList.Images.SetKeyName(13, "");
			this.imageList.Images.SetKeyName(14, "");
			this.imageList.Images.SetKeyName(15, "Info2.gif");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "Historie.gif");
			this.imageList.Images.SetKeyName(19, "reload.gif");
			this.imageList.Images.SetKeyName(20, "lkw2.gif");
			//
			// toolBar
			//
			this.toolBar.Size = new System.Drawing.Size(930, 42);
			//
			// buAbbrechen
			//
			this.buAbbrechen.Location = new System.Drawing.Point(221, 379);
			this.buAbbrechen.Size = new System.Drawing.Size(86, 25);
			//
			// buOK
			//
			this.buOK.Location = new System.Drawing.Point(125, 379);
			this.buOK.Size = new System.Drawing.Size(86, 25);
			//
			// buErweitern
			//
			this.buErweitern.Location = new System.Drawing.Point(317, 379);
			this.buErweitern.Size = new System.Drawing.Size(38, 25);
			//
			// gbPlanGround
			//
			this.gbPlanGround.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.gbPlanGround.Controls.Add(this.planGround);
			this.gbPlanGround.Location = new System.Drawing.Point(0, 200);
			this.gbPlanGround.Name = "gbPlanGround";
			this.gbPlanGround.Size = new System.Drawing.Size(930, 472);
			this.gbPlanGround.TabIndex = 4;
			this.gbPlanGround.TabStop = false;
			this.gbPlanGround.Text = "Leitstand";
			//
			// planGround
			//
			this.planGround.AnzeigeModus = PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen.Anzeigemodus.Art.Stunde;
			this.planGround.Dock = System.Windows.Forms.DockStyle.Fill;
			this.planGround.Location = new System.Drawing.Point(3, 17);
			this.planGround.Name = "planGround";
			this.planGround.ParentWindowFocused = true;
			this.planGround.Plantafel = null;
			this.planGround.Size = new System.Drawing.Size(924, 452);
			this.planGround.TabIndex = 3;
			//
			// ilButton
			//
			this.ilButton.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButton.ImageStream")));
			this.ilButton.TransparentColor = System.Drawing.Color.Transparent;
			this.ilButton.Images.SetKeyName(0, "Neu.gif");
			this.ilButton.Images.SetKeyName(1, "4.gif");
			this.ilButton.Images.SetKeyName(2, "5.gif");
			this.ilButton.Images.SetKeyName(3, "");
			this.ilButton.Images.SetKeyName(4, "");
			this.ilButton.Images.SetKeyName(5, "6.gif");
			this.ilButton.Images.SetKeyName(6, "");
			//
			// rbKomplett
			//
			this.rbKomplett.Location = new System.Drawing.Point(8, 25);
			this.rbKomplett.Name = "rbKomplett";
			this.rbKomplett.Size = new System.Drawing.Size(248, 24);
			this.rbKomplett.TabIndex = 3;
			this.rbKomplett.Text = "Fertigungsauftrag komplett verschieben";
			this.rbKomplett.CheckedChanged += new System.EventHandler(this.rbKomplett_CheckedChanged);
			//
			// rbEinzeln
			//
			this.rbEinzeln.Checked = true;
			this.rbEinzeln.Location = new System.Drawing.Point(8, 2);
			this.rbEinzeln.Name = "rbEinzeln";
			this.rbEinzeln.Size = new System.Drawing.Size(240, 24);
			this.rbEinzeln.TabIndex = 2;
			this.rbEinzeln.TabStop = true;
			this.rbEinzeln.Text = "Arbeitsgänge einzeln verschieben";
			this.rbEinzeln.CheckedChanged += new System.EventHandler(this.rbEinzeln_CheckedChanged);
			//
			// buEnde
			//
			this.buEnde.Enabled = false;
			this.buEnde.Image = ((System.Drawing.Image)(resources.GetObject("buEnde.Image")));
			this.buEnde.Location = new System.Drawing.Point(430, 88);
			this.buEnde.Name = "buEnde";
			this.buEnde.Size = new System.Drawing.Size(50, 32);
			this.buEnde.TabIndex = 11;
			this.toolTip.SetToolTip(this.buEnde, "Sprung bis zum Ende des Zeitstrahls");
			this.buEnde.Click += new System.EventHandler(this.buEnde_Click);
			//
			// buVor
			//
			this.buVor.Enabled = false;
			this.buVor.Image = ((System.Drawing.Image)(resources.GetObject("buVor.Image")));
			this.buVor.Location = new System.Drawing.Point(380, 88);
			this.buVor.Name = "buVor";
			this.buVor.Size = new System.Drawing.Size(50, 32);
			this.buVor.TabIndex = 10;
			this.buVor.Click += new System.EventHandler(this.buVor_Click);
			//
			// buZurück
			//
			this.buZurück.Enabled = false;
			this.buZurück.Image = ((System.Drawing.Image)(resources.GetObject("buZurück.Image")));
			this.buZurück.Location = new System.Drawing.Point(330, 88);
			this.buZurück.Name = "buZurück";
			this.buZurück.Size = new System.Drawing.Size(50, 32);
			this.buZurück.TabIndex = 9;
			this.buZurück.Click += new System.EventHandler(this.buZurück_Click);
			//
			// buAnfang
			//
			this.buAnfang.Enabled = false;
			this.buAnfang.Image = ((System.Drawing.Image)(resources.GetObject("buAnfang.Image")));
			this.buAnfang.Location = new System.Drawing.Point(280, 88);
			this.buAnfang.Name = "buAnfang";
			this.buAnfang.Size = new System.Drawing.Size(51, 32);
			this.buAnfang.TabIndex = 8;
			this.toolTip.SetToolTip(this.buAnfang, "Sprung bis zum Anfang des Zeitstrahls");
			this.buAnfang.Click += new System.EventHandler(this.buAnfang_Click);
			//
			// cbSchicht
			//
			this.cbSchicht.Enabled = false;
			this.cbSchicht.Location = new System.Drawing.Point(692, 29);
			this.cbSchicht.Name = "cbSchicht";
			this.cbSchicht.Size = new System.Drawing.Size(168, 20);
			this.cbSchicht.TabIndex = 18;
			this.cbSchicht.Text = "Schichtmodelle anzeigen";
			this.cbSchicht.CheckedChanged += new System.EventHandler(this.cbSchicht_CheckedChanged);
			//
			// buGoto
			//
			this.buGoto.Enabled = false;
			this.buGoto.Location = new System.Drawing.Point(280, 55);
			this.buGoto.Name = "buGoto";
			this.buGoto.Size = new System.Drawing.Size(72, 23);
			this.buGoto.TabIndex = 6;
			this.buGoto.Text = "Gehe zu....";
			this.buGoto.Click += new System.EventHandler(this.buGoto_Click);
			//
			// dtGoto
			//
			this.dtGoto.Algorithmus = 0;
			this.dtGoto.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtGoto.LeftAllign = false;
			this.dtGoto.Location = new System.Drawing.Point(360, 55);
			this.dtGoto.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dtGoto.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dtGoto.Name = "dtGoto";
			this.dtGoto.Protected = false;
			this.dtGoto.Size = new System.Drawing.Size(120, 24);
			this.dtGoto.TabIndex = 7;
			this.dtGoto.TopAllign = false;
			//
			// panel1
			//
			this.panel1.Controls.Add(this.rbAbwZukunft);
			this.panel1.Controls.Add(this.rbAbwAlle);
			this.panel1.Controls.Add(this.rbAbwKein);
			this.panel1.Location = new System.Drawing.Point(684, 50);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(232, 68);
			this.panel1.TabIndex = 19;
			//
			// rbAbwZukunft
			//
			this.rbAbwZukunft.Location = new System.Drawing.Point(8, 25);
			this.rbAbwZukunft.Name = "rbAbwZukunft";
			this.rbAbwZukunft.Size = new System.Drawing.Size(224, 20);
			this.rbAbwZukunft.TabIndex = 21;
			this.rbAbwZukunft.Text = "zukünftige Abwesenheiten anzeigen";
			this.rbAbwZukunft.CheckedChanged += new System.EventHandler(this.rbAbwZukunft_CheckedChanged);
			//
			// rbAbwAlle
			//
			this.rbAbwAlle.Location = new System.Drawing.Point(8, 48);
			this.rbAbwAlle.Name = "rbAbwAlle";
			this.rbAbwAlle.Size = new System.Drawing.Size(216, 20);
			this.rbAbwAlle.TabIndex = 22;
			this.rbAbwAlle.Text = "alle Abwesenheiten anzeigen";
			this.rbAbwAlle.CheckedChanged += new System.EventHandler(this.rbAbwAlle_CheckedChanged);
			//
			// rbAbwKein
			//
			this.rbAbwKein.Checked = true;
			this.rbAbwKein.Location = new System.Drawing.Point(8, 2);
			this.rbAbwKein.Name = "rbAbwKein";
			this.rbAbwKein.Size = new System.Drawing.Size(216, 20);
			this.rbAbwKein.TabIndex = 20;
			this.rbAbwKein.TabStop = true;
			this.rbAbwKein.Text = "alle Abwesenheiten ausblenden";
			this.rbAbwKein.CheckedChanged += new System.EventHandler(this.rbAbwKein_CheckedChanged);
			//
			// laWerkbereich
			//
			this.laWerkbereich.Location = new System.Drawing.Point(272, 4);
			this.laWerkbereich.Name = "laWerkbereich";
			this.laWerkbereich.Size = new System.Drawing.Size(128, 20);
			this.laWerkbereich.TabIndex = 19;
			this.laWerkbereich.Text = "Werkbereich";
			this.laWerkbereich.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// fenvitoLabel1
			//
			this.fenvitoLabel1.Location = new System.Drawing.Point(492, 5);
			this.fenvitoLabel1.Name = "fenvitoLabel1";
			this.fenvitoLabel1.Size = new System.Drawing.Size(128, 20);
			this.fenvitoLabel1.TabIndex = 20;
			this.fenvitoLabel1.Text = "Planungsobjekte";
			this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// dtZeitAb
			//
			this.dtZeitAb.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtZeitAb.Location = new System.Drawing.Point(566, 52);
			this.dtZeitAb.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dtZeitAb.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dtZeitAb.Name = "dtZeitAb";
			this.dtZeitAb.Size = new System.Drawing.Size(88, 24);
			this.dtZeitAb.TabIndex = 14;
			this.dtZeitAb.Leave += new System.EventHandler(this.dtZeitAb_Leave);
			//
			// rbQuartal
			//
			this.rbQuartal.Location = new System.Drawing.Point(500, 75);
			this.rbQuartal.Name = "rbQuartal";
			this.rbQuartal.Size = new System.Drawing.Size(176, 20);
			this.rbQuartal.TabIndex = 16;
			this.rbQuartal.Text = "alle, jünger als 3 Monate";
			this.rbQuartal.CheckedChanged += new System.EventHandler(this.rbQuartal_CheckedChanged);
			//
			// rbAlle
			//
			this.rbAlle.Checked = true;
			this.rbAlle.Location = new System.Drawing.Point(500, 29);
			this.rbAlle.Name = "rbAlle";
			this.rbAlle.Size = new System.Drawing.Size(168, 20);
			this.rbAlle.TabIndex = 12;
			this.rbAlle.TabStop = true;
			this.rbAlle.Text = "alle";
			this.rbAlle.CheckedChanged += new System.EventHandler(this.rbAlle_CheckedChanged);
			//
			// rbJahr
			//
			this.rbJahr.Location = new System.Drawing.Point(500, 98);
			this.rbJahr.Name = "rbJahr";
			this.rbJahr.Size = new System.Drawing.Size(152, 20);
			this.rbJahr.TabIndex = 17;
			this.rbJahr.Text = "alle, jünger als 1 Jahr";
			this.rbJahr.CheckedChanged += new System.EventHandler(this.rbJahr_CheckedChanged);
			//
			// rbDatum
			//
			this.rbDatum.Location = new System.Drawing.Point(500, 52);
			this.rbDatum.Name = "rbDatum";
			this.rbDatum.Size = new System.Drawing.Size(64, 20);
			this.rbDatum.TabIndex = 13;
			this.rbDatum.Text = "alle ab";
			this.rbDatum.CheckedChanged += new System.EventHandler(this.rbDatum_CheckedChanged);
			//
			// tabControl
			//
			this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.tabControl.ControlGuid = new System.Guid("8126d643-7db5-48ff-9786-51284ecb8c1c");
			this.tabControl.Controls.Add(this.tabAnzeige);
			this.tabControl.Controls.Add(this.tabPlanung);
			this.tabControl.Controls.Add(this.tabMaterialübersicht);
			this.tabControl.Location = new System.Drawing.Point(0, 48);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(928, 152);
			this.tabControl.TabIndex = 47;
			this.tabControl.Resize += new System.EventHandler(this.tabControl_Resize);
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
			//
			// tabAnzeige
			//
			this.tabAnzeige.Controls.Add(this.fenvitoLabel2);
			this.tabAnzeige.Controls.Add(this.ucWerkbereich);
			this.tabAnzeige.Controls.Add(this.buAnfang);
			this.tabAnzeige.Controls.Add(this.fenvitoLabel3);
			this.tabAnzeige.Controls.Add(this.cbSchicht);
			this.tabAnzeige.Controls.Add(this.rbDatum);
			this.tabAnzeige.Controls.Add(this.panel1);
			this.tabAnzeige.Controls.Add(this.panel2);
			this.tabAnzeige.Controls.Add(this.rbJahr);
			this.tabAnzeige.Controls.Add(this.laWerkbereich);
			this.tabAnzeige.Controls.Add(this.buZurück);
			this.tabAnzeige.Controls.Add(this.fenvitoLabel1);
			this.tabAnzeige.Controls.Add(this.rbAlle);
			this.tabAnzeige.Controls.Add(this.buEnde);
			this.tabAnzeige.Controls.Add(this.dtGoto);
			this.tabAnzeige.Controls.Add(this.buGoto);
			this.tabAnzeige.Controls.Add(this.rbQuartal);
			this.tabAnzeige.Controls.Add(this.dtZeitAb);
			this.tabAnzeige.Controls.Add(this.buVor);
			this.tabAnzeige.Location = new System.Drawing.Point(4, 24);
			this.tabAnzeige.Name = "tabAnzeige";
			this.tabAnzeige.Padding = new System.Windows.Forms.Padding(3);
			this.tabAnzeige.Size = new System.Drawing.Size(920, 124);
			this.tabAnzeige.TabIndex = 0;
			this.tabAnzeige.Text = "Anzeige";
			this.tabAnzeige.UseVisualStyleBackColor = true;
			//
			// fenvitoLabel2
			//
			this.fenvitoLabel2.Location = new System.Drawing.Point(682, 5);
			this.fenvitoLabel2.Name = "fenvitoLabel2";
			this.fenvitoLabel2.Size = new System.Drawing.Size(232, 20);
			this.fenvitoLabel2.TabIndex = 23;
			this.fenvitoLabel2.Text = "Schichtmodelle und Abwesenheiten";
			this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// ucWerkbereich
			//
			this.ucWerkbereich.Location = new System.Drawing.Point(280, 25);
			this.ucWerkbereich.Name = "ucWerkbereich";
			this.ucWerkbereich.Size = new System.Drawing.Size(200, 22);
			this.ucWerkbereich.TabIndex = 5;
			this.ucWerkbereich.TabStop = false;
			//
			// fenvitoLabel3
			//
			this.fenvitoLabel3.Location = new System.Drawing.Point(1, 3);
			this.fenvitoLabel3.Name = "fenvitoLabel3";
			this.fenvitoLabel3.Size = new System.Drawing.Size(248, 20);
			this.fenvitoLabel3.TabIndex = 24;
			this.fenvitoLabel3.Text = "Drag && Drop - Optionen";
			this.fenvitoLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// panel2
			//
			this.panel2.Controls.Add(this.rbKomplett);
			this.panel2.Controls.Add(this.rbEinzeln);
			this.panel2.Location = new System.Drawing.Point(8, 48);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(252, 68);
			this.panel2.TabIndex = 1;
			//
			// tabPlanung
			//
			this.tabPlanung.Controls.Add(this.buAuftragSuchen);
			this.tabPlanung.Controls.Add(this.tbFAstatus);
			this.tabPlanung.Controls.Add(this.tbFAbis);
			this.tabPlanung.Controls.Add(this.tbFAvon);
			this.tabPlanung.Controls.Add(this.tbKunde);
			this.tabPlanung.Controls.Add(this.tbTech);
			this.tabPlanung.Controls.Add(this.tbFA);
			this.tabPlanung.Controls.Add(this.laVonBis_);
			this.tabPlanung.Controls.Add(this.laFAvon_);
			this.tabPlanung.Controls.Add(this.laTech_);
			this.tabPlanung.Controls.Add(this.laFA_);
			this.tabPlanung.Controls.Add(this.buAuswahlFinden);
			this.tabPlanung.Controls.Add(this.lvRessourcen);
			this.tabPlanung.Controls.Add(this.lvArbeitsgänge);
			this.tabPlanung.Location = new System.Drawing.Point(4, 24);
			this.tabPlanung.Name = "tabPlanung";
			this.tabPlanung.Padding = new System.Windows.Forms.Padding(3);
			this.tabPlanung.Size = new System.Drawing.Size(920, 124);
			this.tabPlanung.TabIndex = 1;
			this.tabPlanung.Text = "Planung";
			this.tabPlanung.UseVisualStyleBackColor = true;
			//
			// buAuftragSuchen
			//
			this.buAuftragSuchen.Location = new System.Drawing.Point(148, 4);
			this.buAuftragSuchen.Name = "buAuftragSuchen";
			this.buAuftragSuchen.Size = new System.Drawing.Size(18, 21);
			this.buAuftragSuchen.TabIndex = 35;
			this.buAuftragSuchen.UseVisualStyleBackColor = true;
			this.buAuftragSuchen.Click += new System.EventHandler(this.buAuftragSuchen_Click);
			//
			// tbFAstatus
			//
			this.tbFAstatus.BackColor = System.Drawing.Color.Beige;
			this.tbFAstatus.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbFAstatus.Location = new System.Drawing.Point(166, 5);
			this.tbFAstatus.Name = "tbFAstatus";
			this.tbFAstatus.Protected = true;
			this.tbFAstatus.ReadOnly = true;
			this.tbFAstatus.Size = new System.Drawing.Size(112, 21);
			this.tbFAstatus.TabIndex = 34;
			this.tbFAstatus.TabStop = false;
			this.toolTip.SetToolTip(this.tbFAstatus, "Fertigungsauftrag oder -angebot");
			//
			// tbFAbis
			//
			this.tbFAbis.BackColor = System.Drawing.Color.Beige;
			this.tbFAbis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbFAbis.Location = new System.Drawing.Point(166, 68);
			this.tbFAbis.Name = "tbFAbis";
			this.tbFAbis.Protected = true;
			this.tbFAbis.ReadOnly = true;
			this.tbFAbis.Size = new System.Drawing.Size(112, 21);
			this.tbFAbis.TabIndex = 33;
			this.tbFAbis.TabStop = false;
			this.toolTip.SetToolTip(this.tbFAbis, "geplantes Ende des Fertigungsauftrags");
			//
			// tbFAvon
			//
			this.tbFAvon.BackColor = System.Drawing.Color.Beige;
			this.tbFAvon.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbFAvon.Location = new System.Drawing.Point(54, 68);
			this.tbFAvon.Name = "tbFAvon";
			this.tbFAvon.Protected = true;
			this.tbFAvon.ReadOnly = true;
			this.tbFAvon.Size = new System.Drawing.Size(112, 21);
			this.tbFAvon.TabIndex = 32;
			this.tbFAvon.TabStop = false;
			this.toolTip.SetToolTip(this.tbFAvon, "geplanter Anfang des Fertigungsauftrags");
			//
			// tbKunde
			//
			this.tbKunde.BackColor = System.Drawing.Color.Beige;
			this.tbKunde.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKunde.Location = new System.Drawing.Point(54, 47);
			this.tbKunde.Name = "tbKunde";
			this.tbKunde.Protected = true;
			this.tbKunde.ReadOnly = true;
			this.tbKunde.Size = new System.Drawing.Size(224, 21);
			this.tbKunde.TabIndex = 31;
			this.tbKunde.TabStop = false;
			this.toolTip.SetToolTip(this.tbKunde, "Kunde(n) für den Fertigungsauftrag");
			//
			// tbTech
			//
			this.tbTech.BackColor = System.Drawing.Color.Beige;
			this.tbTech.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTech.Location = new System.Drawing.Point(54, 26);
			this.tbTech.Name = "tbTech";
			this.tbTech.Protected = true;
			this.tbTech.ReadOnly = true;
			this.tbTech.Size = new System.Drawing.Size(224, 21);
			this.tbTech.TabIndex = 30;
			this.tbTech.TabStop = false;
			this.toolTip.SetToolTip(this.tbTech, "Technologienummer und -bezeichnung");
			//
			// tbFA
			//
			this.tbFA.BackColor = System.Drawing.SystemColors.Window;
			this.tbFA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbFA.Location = new System.Drawing.Point(54, 5);
			this.tbFA.Name = "tbFA";
			this.tbFA.Size = new System.Drawing.Size(94, 21);
			this.tbFA.TabIndex = 29;
			this.toolTip.SetToolTip(this.tbFA, "Fertigungsauftrag oder -angebot");
			this.tbFA.Leave += new System.EventHandler(this.tbFA_Leave);
			//
			// laVonBis_
			//
			this.laVonBis_.Location = new System.Drawing.Point(4, 69);
			this.laVonBis_.Name = "laVonBis_";
			this.laVonBis_.Size = new System.Drawing.Size(40, 20);
			this.laVonBis_.TabIndex = 23;
			this.laVonBis_.Text = "Zeit:";
			this.laVonBis_.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolTip.SetToolTip(this.laVonBis_, "Anfang und Ende des Fertigungsauftrags");
			//
			// laFAvon_
			//
			this.laFAvon_.Location = new System.Drawing.Point(4, 48);
			this.laFAvon_.Name = "laFAvon_";
			this.laFAvon_.Size = new System.Drawing.Size(52, 20);
			this.laFAvon_.TabIndex = 22;
			this.laFAvon_.Text = "Kunde:";
			this.laFAvon_.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// laTech_
			//
			this.laTech_.Location = new System.Drawing.Point(4, 27);
			this.laTech_.Name = "laTech_";
			this.laTech_.Size = new System.Drawing.Size(40, 20);
			this.laTech_.TabIndex = 21;
			this.laTech_.Text = "Tech.:";
			this.laTech_.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// laFA_
			//
			this.laFA_.Location = new System.Drawing.Point(4, 6);
			this.laFA_.Name = "laFA_";
			this.laFA_.Size = new System.Drawing.Size(40, 20);
			this.laFA_.TabIndex = 20;
			this.laFA_.Text = "FA:";
			this.laFA_.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// buAuswahlFinden
			//
			this.buAuswahlFinden.Enabled = false;
			this.buAuswahlFinden.Location = new System.Drawing.Point(54, 96);
			this.buAuswahlFinden.Name = "buAuswahlFinden";
			this.buAuswahlFinden.Size = new System.Drawing.Size(224, 24);
			this.buAuswahlFinden.TabIndex = 1;
			this.buAuswahlFinden.Text = "Arbeitsgang / Fertigungsauftrag finden";
			this.toolTip.SetToolTip(this.buAuswahlFinden, "zeigt ausgewählten Arbeitsgang in der grafischen Übersicht");
			this.buAuswahlFinden.Click += new System.EventHandler(this.buAuswahlFinden_Click);
			//
			// chRessource
			//
			this.chRessource.Text = "Ressource";
			this.chRessource.Width = 113;
			//
			// chName
			//
			this.chName.Text = "Name / Bezeichnung";
			this.chName.Width = 175;
			//
			// lvRessourcen
			//
			this.lvRessourcen.AllowColumnReorder = true;
			this.lvRessourcen.BackColor = System.Drawing.SystemColors.Window;
			this.lvRessourcen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
						this.chRessource,
						this.chName});
			this.lvRessourcen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvRessourcen.FullRowSelect = true;
			this.lvRessourcen.GridLines = true;
			this.lvRessourcen.HideSelection = false;
			this.lvRessourcen.Location = new System.Drawing.Point(638, 4);
			this.lvRessourcen.Name = "lvRessourcen";
			this.lvRessourcen.Protected = false;
			this.lvRessourcen.Size = new System.Drawing.Size(278, 116);
			this.lvRessourcen.TabIndex = 5;
			this.lvRessourcen.UseCompatibleStateImageBehavior = false;
			this.lvRessourcen.View = System.Windows.Forms.View.Details;
			//
			// chPos
			//
			this.chPos.Text = "Pos.";
			this.chPos.Width = 50;
			//
			// chArbeitsgangnummer
			//
			this.chArbeitsgangnummer.Text = "Nr.";
			this.chArbeitsgangnummer.Width = 80;
			//
			// chArbeitsgang
			//
			this.chArbeitsgang.Text = "Arbeitsgang";
			this.chArbeitsgang.Width = 200;
			//
			// chVon
			//
			this.chVon.Text = "von";
			this.chVon.Width = 100;
			//
			// chBis
			//
			this.chBis.Text = "bis";
			this.chBis.Width = 100;
			//
			// chSollmenge
			//
			this.chSollmenge.Text = "Sollmenge";
			this.chSollmenge.Width = 120;
			//
			// chIstmenge
			//
			this.chIstmenge.Text = "Istmenge";
			this.chIstmenge.Width = 120;
			//
			// chEL
			//
			this.chEL.Text = "Typ";
			this.chEL.Width = 50;
			//
			// lvArbeitsgänge
			//
			this.lvArbeitsgänge.AllowColumnReorder = true;
			this.lvArbeitsgänge.BackColor = System.Drawing.SystemColors.Window;
			this.lvArbeitsgänge.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
						this.chPos,
						this.chArbeitsgangnummer,
						this.chArbeitsgang,
						this.chVon,
						this.chBis,
						this.chSollmenge,
						this.chIstmenge,
						this.chEL});
			this.lvArbeitsgänge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvArbeitsgänge.FullRowSelect = true;
			this.lvArbeitsgänge.GridLines = true;
			this.lvArbeitsgänge.HideSelection = false;
			this.lvArbeitsgänge.Location = new System.Drawing.Point(284, 4);
			this.lvArbeitsgänge.Name = "lvArbeitsgänge";
			this.lvArbeitsgänge.Protected = false;
			this.lvArbeitsgänge.Size = new System.Drawing.Size(350, 116);
			this.lvArbeitsgänge.TabIndex = 4;
			this.lvArbeitsgänge.UseCompatibleStateImageBehavior = false;
			this.lvArbeitsgänge.View = System.Windows.Forms.View.Details;
			this.lvArbeitsgänge.SelectedIndexChanged += new System.EventHandler(this.lvArbeitsgänge_SelectedIndexChanged);
			//
			// tabMaterialübersicht
			//
			this.tabMaterialübersicht.Controls.Add(this.buGroßansicht);
			this.tabMaterialübersicht.Controls.Add(this.rbLagerstrukturübersicht);
			this.tabMaterialübersicht.Controls.Add(this.rbLagerübersicht);
			this.tabMaterialübersicht.Controls.Add(this.rbMengenstückliste);
			this.tabMaterialübersicht.Controls.Add(this.rbStrukturstückliste);
			this.tabMaterialübersicht.Location = new System.Drawing.Point(4, 24);
			this.tabMaterialübersicht.Name = "tabMaterialübersicht";
			this.tabMaterialübersicht.Size = new System.Drawing.Size(920, 124);
			this.tabMaterialübersicht.TabIndex = 2;
			this.tabMaterialübersicht.Text = "Mengenübersicht FA";
			this.tabMaterialübersicht.UseVisualStyleBackColor = true;
			//
			// buGroßansicht
			//
			this.buGroßansicht.Enabled = false;
			this.buGroßansicht.Location = new System.Drawing.Point(4, 96);
			this.buGroßansicht.Name = "buGroßansicht";
			this.buGroßansicht.Size = new System.Drawing.Size(148, 24);
			this.buGroßansicht.TabIndex = 6;
			this.buGroßansicht.Text = "Großansicht";
			this.buGroßansicht.Click += new System.EventHandler(this.buGroßansicht_Click);
			//
			// rbLagerstrukturübersicht
			//
			this.rbLagerstrukturübersicht.Location = new System.Drawing.Point(8, 68);
			this.rbLagerstrukturübersicht.Name = "rbLagerstrukturübersicht";
			this.rbLagerstrukturübersicht.Size = new System.Drawing.Size(152, 24);
			this.rbLagerstrukturübersicht.TabIndex = 5;
			this.rbLagerstrukturübersicht.Text = "Lagerstrukturübersicht";
			this.rbLagerstrukturübersicht.CheckedChanged += new System.EventHandler(this.rbLagerstrukturübersicht_CheckedChanged);
			//
			// rbLagerübersicht
			//
			this.rbLagerübersicht.Location = new System.Drawing.Point(8, 48);
			this.rbLagerübersicht.Name = "rbLagerübersicht";
			this.rbLagerübersicht.Size = new System.Drawing.Size(144, 24);
			this.rbLagerübersicht.TabIndex = 4;
			this.rbLagerübersicht.Text = "Lagerübersicht";
			this.rbLagerübersicht.CheckedChanged += new System.EventHandler(this.rbLagerübersicht_CheckedChanged);
			//
			// rbMengenstückliste
			//
			this.rbMengenstückliste.Location = new System.Drawing.Point(8, 28);
			this.rbMengenstückliste.Name = "rbMengenstückliste";
			this.rbMengenstückliste.Size = new System.Drawing.Size(144, 24);
			this.rbMengenstückliste.TabIndex = 3;
			this.rbMengenstückliste.Text = "Mengenstückliste";
			this.rbMengenstückliste.CheckedChanged += new System.EventHandler(this.rbMengenstückliste_CheckedChanged);
			//
			// rbStrukturstückliste
			//
			this.rbStrukturstückliste.Checked = true;
			this.rbStrukturstückliste.Location = new System.Drawing.Point(8, 8);
			this.rbStrukturstückliste.Name = "rbStrukturstückliste";
			this.rbStrukturstückliste.Size = new System.Drawing.Size(144, 24);
			this.rbStrukturstückliste.TabIndex = 2;
			this.rbStrukturstückliste.TabStop = true;
			this.rbStrukturstückliste.Text = "Strukturstückliste";
			this.rbStrukturstückliste.CheckedChanged += new System.EventHandler(this.rbStrukturstückliste_CheckedChanged);
			//
			// Plantafel
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(930, 677);
			this.Controls.Add(this.gbPlanGround);
			this.Controls.Add(this.tabControl);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Plantafel";
			this.Text = "Leitstand";
			this.Controls.SetChildIndex(this.tabControl, 0);
			this.Controls.SetChildIndex(this.gbPlanGround, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.gbPlanGround.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.tabAnzeige.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.tabPlanung.ResumeLayout(false);
			this.tabPlanung.PerformLayout();
			this.tabMaterialübersicht.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
