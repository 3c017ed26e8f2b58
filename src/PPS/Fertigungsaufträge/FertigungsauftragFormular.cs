/*
 * Builds and runs the production order window of the PPS module: a search panel lists orders and
 * sub-orders, and tabs show the chosen order's master data, quantities, history, stock, numbers,
 * documents and control-station assignments. Each constructor funnels into the three-argument
 * Initialisieren. That method creates the controls, copies the stored user settings into the
 * search panel, and builds the print and new drop-down menus and two extra toolbar buttons. It
 * also hooks the search lists' selection and focus events. The order currently shown is kept in
 * aktAuftrag and handed out through Datensatz and GewählterAuftrag. Dispose releases the license
 * held in lizenz.
 */
#region Using Directives

using System;
using Benutzerverwaltung;
using FormularModul;
using WindowsControlLibrary;
using Fenvito.Dal;
using Fenvito.Globalization;

using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using PPS.Fertigungsauftrag.Druckoptionen;
using PPS.Planung;
#endregion

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Zusammenfassung für Fertigungsauftragsformular.
	/// </summary>
	public partial class FertigungsauftragFormular : FenvitoBaseForm, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.IFertigungsauftragGetter
	{
        #region Private Member

        private IContainer components;
        private WindowsControlLibrary.FenvitoTabControl tcFormular;
        private System.Windows.Forms.TabPage tabStammdaten;
        private System.Windows.Forms.TabPage tabFaktura;
        private System.Windows.Forms.TabPage tabHistory;
        private WindowsControlLibrary.FenvitoLabel laAuftragsnummer;
        private WindowsControlLibrary.FenvitoTextBox tbAuftragsnummer;
        private WindowsControlLibrary.FenvitoLabel laStatus;
        private WindowsControlLibrary.FenvitoLabel laArt;
        private WindowsControlLibrary.FenvitoLabel laTechnologie;
        private System.Windows.Forms.GroupBox gbStammdaten;
        private System.Windows.Forms.GroupBox gbMenge;
        private WindowsControlLibrary.FenvitoSplitter splitFaktura;
        private System.Windows.Forms.GroupBox gbZeitenKosten;
        private WindowsControlLibrary.FenvitoLabel laSollmenge;
        private WindowsControlLibrary.FenvitoLabel laZusatzmenge;
        private FenvitoListView lvZeitenKosten;
        private FenvitoListView lvMengen;
        private System.Windows.Forms.ColumnHeader chSollMenge;
        private System.Windows.Forms.ColumnHeader chIstMenge;
        private System.Windows.Forms.ColumnHeader chNacharbeitMenge;
        private System.Windows.Forms.ColumnHeader chAusschussMenge;
        private System.Windows.Forms.ColumnHeader chMehrarbeitMenge;
        private System.Windows.Forms.ColumnHeader chPositionMenge;
        private System.Windows.Forms.ColumnHeader chPositionZeitenKosten;
        private System.Windows.Forms.ColumnHeader chIstKosten;
        private System.Windows.Forms.ColumnHeader chSollKosten;
        private System.Windows.Forms.ColumnHeader chIstZeit;
        private System.Windows.Forms.ColumnHeader chSollZeit;
        private TreeListView lvHistory;
        private System.Windows.Forms.ColumnHeader chPositionenHistory;
        private System.Windows.Forms.ColumnHeader chBezeichnungHistory;
        private System.Windows.Forms.ColumnHeader chEreignis;
        private System.Windows.Forms.ColumnHeader chVeranlasst;
        private System.Windows.Forms.ColumnHeader chNummerMenge;
        private System.Windows.Forms.ColumnHeader chNummerZeitenKosten;
        private PPS.Planung.Technologien.TechnologiePicker ucTechnologie;
        private WindowsControlLibrary.EinheitenControl ucSollmenge;
        private WindowsControlLibrary.EinheitenControl ucZusatzmenge;
        private Benutzerverwaltung.UserPicker ucBearbeiter;
        private WindowsControlLibrary.FenvitoLabel label1;
        private System.Windows.Forms.TabPage tabLager;
        private System.Windows.Forms.ColumnHeader chStatusMenge;
        private System.Windows.Forms.ColumnHeader chStatusZeitenKosten;
        private System.Windows.Forms.GroupBox gbBG;
        private WindowsControlLibrary.EinheitenControl ucBGSeriennr;
        private LagerModul.LagerPicker ucBGLager;
        private WindowsControlLibrary.FenvitoLabel laBGLager;
        private WindowsControlLibrary.FenvitoLabel laBGSeriennr;
        private FenvitoListView lvBGLager;
        private System.Windows.Forms.ColumnHeader chBGPosNr;
        private System.Windows.Forms.ColumnHeader chBGPosBez;
        private System.Windows.Forms.ColumnHeader chBGLagermenge;
        private System.Windows.Forms.ColumnHeader chBGLager;
        private System.Windows.Forms.ColumnHeader chBGSeriennr;
        private System.Windows.Forms.ColumnHeader chBGChargennr;
        private System.Windows.Forms.ColumnHeader chIstZeitMaschine;
        private System.Windows.Forms.ColumnHeader chSollZeitMaschine;
        private WindowsControlLibrary.FenvitoTextBox tbArt;
        private WindowsControlLibrary.FenvitoTextBox tbStatus;
        private System.Windows.Forms.ColumnHeader chRüstzeitIst;
        private System.Windows.Forms.ColumnHeader chRüstzeitSoll;
        private System.Windows.Forms.ImageList imageListfortlvHistory;
        private System.Windows.Forms.ToolBarButton buFunktionen;
        private System.Windows.Forms.ToolBarButton buFertigungsAngebotAbgelaufen;
        private System.Windows.Forms.MenuItem miMaterialliste;
        private System.Windows.Forms.MenuItem miLohnschein;
        private System.Windows.Forms.MenuItem miProdDLSchein;
        private System.Windows.Forms.MenuItem miBDEListe;
        private System.Windows.Forms.MenuItem miFADrucken;
        private System.Windows.Forms.MenuItem miSammeldruck;
        private System.Windows.Forms.MenuItem miMateriallisteSD;
        private System.Windows.Forms.MenuItem miLohnscheinSD;
        private System.Windows.Forms.MenuItem miProdDLScheinSD;
        private System.Windows.Forms.MenuItem miBDEListeSD;
        private System.Windows.Forms.MenuItem miNeuLagerauftrag;
        private System.Windows.Forms.MenuItem miNeuAngebot;
        private bool isSchnellDruck;
        private System.Windows.Forms.MenuItem miLetztesDruck;
        private System.Windows.Forms.MenuItem miStandardDruck;
        private System.Collections.Hashtable htMenüKürzel;
        /// <summary>
        /// Search states passed in by the second and third constructors and handed to the search
        /// panel's SuchStatiAuswählen during initialisation; it stays null with the parameterless
        /// constructor.
        /// </summary>
        private int[] suchStatus;
        /// <summary>Set when the window is opened from another window to show orders (the constructor with search states).</summary>
        private bool anzeigen;
        /// <summary>
        /// The order the form is working on; Datensatz and GewählterAuftrag both return this
        /// reference, so it may be null before any order is chosen.
        /// </summary>
        private Fertigungsauftrag aktAuftrag;
        private FertigungsauftragSuchPanel ucSuchPanel;
        /// <summary>
        /// Cache behind aktEinrichtung; do not read it directly, because it is null until the
        /// property first loads it.
        /// </summary>
        private WindowsControlLibrary.FenvitoEinrichtung einrichtung;
        private BelegZuordnungControl ucBelegZuordnung;
        private GroupBox gbNummernFilter;
        private ComboBox cobNummernFilter;
        private FenvitoTextBox tbChargennummer;
        private FenvitoTextBox tbSeriennummer;
        private FenvitoLabel laChargennummer;
        private FenvitoLabel laSeriennummer;
        private FenvitoLabel laNummernFilter;
        private GroupBox gbNummern;
        private FenvitoListView lvNummern;
        private ColumnHeader chNummernPosition;
        private ColumnHeader chNummernBezeichnung;
        private ColumnHeader chNummernArt;
        private ColumnHeader chNummernSeriennr;
        private ColumnHeader chNummernChargennr;
        private ColumnHeader chNummernMenge;
        private ColumnHeader chNummernLager;
        private ColumnHeader chNummernZeit;
        private ColumnHeader chNummernArtikel;
        private GroupBox gbDruckstatus;
        private FenvitoCheckBox cbMaterial;
        private FenvitoCheckBox cbLohnschein;
        private FenvitoCheckBox cbDurchlauf;
        private GroupBox gbHistoryFilter;
        private ComboBox cobFilterArbeitsgang;
        private PPS.RessourcenPicker ucHistoryMaschine;
        private FenvitoLabel laHistoryMaschine;
        private FenvitoLabel laFilterPersonal;
        private FenvitoLabel laFilterArbeitsgang;
        private GroupBox gbHistory;
        private ColumnHeader chHistoryMaschine;
        private ColumnHeader chStueckzahl;
        private ColumnHeader chEingetragenAm;
        private PPS.RessourcenPicker ucFilterPersonal;
        private FenvitoLabel label3;
        private FenvitoButton buBDEKorrektur;
        private FenvitoLabel label4;
        private EinheitenControl ucMehrmenge;
        private GroupBox groupBox1;
        private FenvitoDateTimePicker zdtLieferfrist;
        private FenvitoLabel label2;
        private FenvitoDateTimePicker zdtAngebotsfrist;
        private FenvitoDateTimePicker dtWunschFertig;
        private FenvitoDateTimePicker dtWunschstart;
        private FenvitoLabel laFertiggestellt;
        private FenvitoLabel laEinsteuernBis;
        private FenvitoLabel laWunschFertig;
        private FenvitoLabel laWunschStart;
        private FenvitoDateTimePicker dtEinsteuernBis;
        private FenvitoDateTimePicker dtAngelegt;
        private FenvitoLabel laSpaetester;
        private FenvitoLabel laFruehster;
        private FenvitoLabel laEingesteuert;
        private FenvitoLabel laAngelegt;
        private FenvitoDateTimePicker dtFertiggestellt;
        private FenvitoDateTimePicker dtSpätester;
        private FenvitoDateTimePicker dtFrühester;
        private FenvitoDateTimePicker dtEingesteuert;
        private FenvitoLabel lbAngebotsLieferFrist;
        private FertigungsauftragListView lvPositionen;
        private FenvitoTextBox tbZeichnungsnummer;
        private FenvitoLabel label5;
        private GroupBox groupBox2;
        private FenvitoTabControl tcUnten;
        private TabPage tabPositionen;
        private TabPage tabMenge;
        private PPS.Planung.Technologien.MengenAuswertControl ucMengen;
        private TabPage tabDokumente;
        private GroupBox groupBox4;
        private WindowsControlLibrary.SpecialControls.DocControl docControl;
        private bool docControlGeladen;
        private bool lvBGLagerGeladen;
        private bool lvNummernGeladen;
        private bool lvHistoryGeladen;
        private ColumnHeader chSollmengeBDE;
        private ColumnHeader chIstmengeBDE;
        private ColumnHeader chAusschussBDE;
        private ColumnHeader chMehrarbeitBDE;
        private ColumnHeader chDifferenzBDE;
        private ColumnHeader chNacharbeitBDE;
        private ColumnHeader chTree;
        private FertigungsauftragDruckoptionCheckBox fertigungsauftragDruckoptionCheckBox1;
        private FenvitoSplitter fenvitoSplitter1;
        private GroupBox groupBox5;
        private GroupBox groupBox6;
        private FenvitoTextBox tbVersion;
        private FenvitoLabel label5c;
        private FenvitoLabel label5b;
        private FenvitoDateTimePicker zdtVersionVon;
        private FenvitoLabel laBez2;
        private FenvitoTextBox tbBez2;
        private FenvitoTabControl tcMehrsprachentexte;
        private TabPage tabBemerkungen;
        private TabPage tabKurztext;
        private TabPage tabLangtext;
        private MehrsprachenTextTab tabmsBemerkungen;
        private MehrsprachenTextTab tabmsKurztext;
        private TabPage tabPage6;
        private MehrsprachenTextTab tabmsLangtext;
        private TabPage tabPage2;
        private TabPage tabPage1;
        private TabPage tabPage7;
        private TabPage tabStruktur;
        private TabPage tabLagerÜ;
        private TabPage tabLagerStruktur;
        private PPS.Planung.Technologien.MengenAuswertControl ucStruktur;
        private PPS.Planung.Technologien.MengenAuswertControl ucLager;
        private PPS.Planung.Technologien.MengenAuswertControl ucLagerStruktur;
        private ColumnHeader chNummernReststücknr;
        
        /// <summary>
        /// License handle that Dispose closes and then clears, so a second Dispose call does not
        /// close it again.
        /// </summary>
        private CallaTia.Lizenz lizenz;

        /// <summary>
        /// Loaded from the user setting "FAFormularSucheBeimStart" and copied into the search panel
        /// in Initialisieren; on save the value is read back from the panel, not from this field.
        /// </summary>
        private bool sucheBeimStart;
        private FenvitoSplitter spZeiterfassung;
        private FertigungsauftragZeiterfassungPanel ucZeiterfassung;

        /// <summary>
        /// Loaded from the user setting "FAFormularAutoSuche" (default true) and pushed into the
        /// search panel in Initialisieren, like sucheBeimStart.
        /// </summary>
        private bool automatischeSuche;

        private TabPage tabLEF;
        private FenvitoListView lvLefZuordnungen;
        private ColumnHeader chLEFpos;
        private ColumnHeader chLEFarbeitsgang;
        private ColumnHeader chLEFagTyp;
        private ColumnHeader chLEFzuordnung;
        private ColumnHeader chLEFzuordnungTyp;
        private ColumnHeader chLEFstart;
        private ColumnHeader chLEFende;
        private ColumnHeader chLEFbrutto;
        private ColumnHeader chLEFnetto;
        private ColumnHeader chLEFak;
        private ColumnHeader chLEFbezeichnung;

        /// <summary>
        /// True only after the constructor that takes just search states has run; OnHilfe uses it
        /// to pick the control-station help topic instead of the base help.
        /// </summary>
        private bool leitstandManuellModus;

        private ArrayList formList = new ArrayList();

        private bool ActiveListView_GotFocus_Active = true;

        #endregion

        #region Properties

        /// <summary>
        /// Builds a .NET numeric format string from the configured number of decimal places for PPS
        /// quantities, e.g. MengenAngabenNKS_PPS = 3 gives "N3", which formats 1234.5 as 1,234.500
        /// in an English culture.
        /// </summary>
        private string anzahlNachkomma
        {
            get
            {
                return "N" + aktEinrichtung.MengenAngabenNKS_PPS;
            }
        }

        /// <summary>
        /// Loads the settings object once on first access and caches it in einrichtung; if
        /// GetEinrichtung returns null, the field stays null and every later access calls it again.
        /// </summary>
        private WindowsControlLibrary.FenvitoEinrichtung aktEinrichtung
        {
            get
            {
                if (einrichtung == null)
                {
                    return einrichtung = WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung();
                }
                else
                {
                    return einrichtung;
                }

            }
        }        
        
        /// <summary>
        /// Gives the base form the record it works on, which is the current order or null when none
        /// is selected.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get
            {
                return aktAuftrag;
            }
        }

        /// <summary>
        /// Read-only access to the chosen order for code that opened this form to pick one; it
        /// returns the same reference as Datensatz.
        /// </summary>
        public Fertigungsauftrag GewählterAuftrag 
        { 
            get 
            { 
                return aktAuftrag; 
            } 
        }
        
        #endregion

        #region Konstruktoren

        /// <summary>
        /// Opens the form without a search term or preset search states; lefModus is false here, so
        /// the search panel's start-up search may run.
        /// </summary>
        public FertigungsauftragFormular() : base(CallaTia.LizenzTyp.PPS, "50")
        {
            Initialisieren(false, null);
        }

        /// <summary>
        /// Takes the current user and its database connection if a user is logged in. suchStatus is
        /// stored before Initialisieren runs because that method passes it to the search panel.
        /// </summary>
        public FertigungsauftragFormular(bool suche, string begriff, int[] suchStatus)
            : base(CallaTia.LizenzTyp.PPS, "50")
        {
            user = User.Current;
            if (user != null)
            {
                dbConn = user.Datenbankverbindung;
            }

            this.suchStatus = suchStatus;

            Initialisieren(suche, begriff);
        }

        /// <summary>
        /// Opens the form as a picker in control-station mode, with the search already enabled and
        /// an empty term.
        /// </summary>
        public FertigungsauftragFormular(int[] suchStatus)
            : base(CallaTia.LizenzTyp.PPS, "50")
        {
            user = User.Current;
            if (user != null)
            {
                dbConn = user.Datenbankverbindung;
            }

            this.suchStatus = suchStatus;

            // With SecurityLevel 2, UpdateButtonLocation skips the base class layout, so the OK
            // and Cancel buttons stay where their bottom-left anchors keep them.
            SecurityLevel = 2;
            anzeigen = true;

            buAbbrechen.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buErweitern.Visible = false;

            // lefModus is true, so Initialisieren does not start the search-at-start; the panel is
            // switched to control-station mode only after the controls exist.
            Initialisieren(true, "", true);
            // Assigned after Initialisieren, so it is the last border style set during
            // construction and the picker window can be resized.
            FormBorderStyle = FormBorderStyle.Sizable;

            ucSuchPanel.SwitchToLeitstandEinzelfertigung();
            leitstandManuellModus = true;
        }

        #endregion

        #region Benutzer-Einstellungen

        /// <summary>
        /// Reads the three search-panel settings with defaults true, true and 0. Initialisieren
        /// copies the fields into ucSuchPanel, so the keys here must match those used when saving.
        /// </summary>
        protected override void BenutzereinstellungenLaden()
        {
            base.BenutzereinstellungenLaden();
            
            automatischeSuche = Benutzerverwaltung.User.Current.GetBoolValue(GetType(), "FAFormularAutoSuche", true);
            sucheBeimStart = Benutzerverwaltung.User.Current.GetBoolValue(GetType(), "FAFormularSucheBeimStart", true);
            lefModusRadioButton = Benutzerverwaltung.User.Current.GetIntValue(GetType(), "FAFormularLefModus", 0);
        }

        /// <summary>
        /// Writes the settings back from the live search panel rather than from the fields, so
        /// changes made by the user in the panel are kept.
        /// </summary>
        protected override void BenutzereinstellungenSpeichern()
        {
            base.BenutzereinstellungenSpeichern();

            // Skips saving entirely when the panel was never created.
            if (ucSuchPanel != null)
            {
                Benutzerverwaltung.User.Current.SetBoolValue(GetType(), "FAFormularSucheBeimStart", ucSuchPanel.SucheBeimStart);
                Benutzerverwaltung.User.Current.SetBoolValue(GetType(), "FAFormularAutoSuche", ucSuchPanel.AutomatischeSuche);
                // The control-station mode choice is stored only when the panel says its search
                // filter is to be saved; the two boolean settings are always written.
                if (ucSuchPanel.SuchfilterSpeichern)
                {
                    Benutzerverwaltung.User.Current.SetIntValue(GetType(), "FAFormularLefModus", ucSuchPanel.LefModusRadioButton);
                }
            }

        }

        #endregion

        #region Initialisierung
        /// <summary>
        /// Shorthand for normal mode: lefModus is false, so the start-up search is allowed.
        /// </summary>
        protected void Initialisieren(bool suche, string begriff)
        {
            Initialisieren(suche, begriff, false);
        }

        /// <summary>
        /// Only the picker mode set up by the third constructor uses SecurityLevel 2; every other
        /// level keeps the base button layout.
        /// </summary>
        public override void UpdateButtonLocation()
        {
            if (SecurityLevel != 2)
            {
                base.UpdateButtonLocation();
            }
        }

        /// <summary>
        /// Order matters: customizing must be registered before InitializeComponent creates the
        /// controls, and InitFenvitoBaseClass must run before the early return, so the form works
        /// even without a logged-in user.
        /// </summary>
        protected void Initialisieren(bool suche, string begriff, bool lefModus)
        {
            InitializeCustomizing(Fenvito.Dal.Schema.Tables.Fertigungsauftrag);
               
            InitializeComponent();

            // Can only be set after InitializeComponent, because ucBearbeiter is created there.
            ucBearbeiter.TextBoxWidth = 96;

            // Initiieren der Texttabs
            tabmsKurztext.User = User.Current;
            // These texts get User.Current before the null check below, so with no logged-in user
            // they receive null.
            tabmsLangtext.User = User.Current;
            tabmsBemerkungen.User = User.Current;

            InitFenvitoBaseClass(ucSuchPanel, tcFormular, suche);
            if(User.Current == null) return;

            // Uses the user field set by the constructor, not User.Current, to load each list's
            // saved sort column.
            lvZeitenKosten.Load_CustomSortColumn(user.Datenbankverbindung, false);
            lvMengen.Load_CustomSortColumn(user.Datenbankverbindung, false);

            RegisterListView(lvMengen);
            RegisterListView(lvZeitenKosten);

            // Rolle 56 = FA Korrektur
            buBDEKorrektur.Visible = User.Current.RolePermission("56", CallaTia.RoleAccess.Write);

            // Copies the values loaded by BenutzereinstellungenLaden into the panel before
            // VorauswahlSetzen and SucheBeginnenBeimStart run, so those calls see the user's
            // choices.
            ucSuchPanel.AutomatischeSuche = this.automatischeSuche;
            ucSuchPanel.SucheBeimStart = this.sucheBeimStart;
            ucSuchPanel.LefModusRadioButton = this.lefModusRadioButton;

            ucSuchPanel.VorauswahlSetzen(suche, begriff);

            // Receives null when the form was built with the parameterless constructor.
            ucSuchPanel.SuchStatiAuswählen(suchStatus);

            // In control-station mode the automatic start-up search is suppressed; the search
            // field still gets focus below.
            if (!lefModus)
            {
                ucSuchPanel.SucheBeginnenBeimStart();
            }

            ucSuchPanel.SuchfeldFokussieren();

            lvPositionen.KontextmenüAnzeigen = false;

            // All three quantity entries allow the same number of decimal places as
            // anzahlNachkomma uses for display.
            ucSollmenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            ucZusatzmenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            ucMehrmenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;

            ContextMenu contextMenuListe = new ContextMenu();

            // Alt+6, Alt+8 and Alt+0 open the three single prints directly; the BDE list and the
            // group print have no shortcut.
            miMaterialliste = new MenuItem(Sprachtools.Translate("Materialliste"), new System.EventHandler(this.miMaterialliste_Click));
            miMaterialliste.Shortcut = Shortcut.Alt6;
            
            miLohnschein = new MenuItem(Sprachtools.Translate("Lohnscheine"), new System.EventHandler(this.miLohnschein_Click));
            miLohnschein.Shortcut = Shortcut.Alt8;
            
            miProdDLSchein = new MenuItem(Sprachtools.Translate("Produktionsdurchlaufschein"), new System.EventHandler(this.miProdDLSchein_Click));
            miProdDLSchein.Shortcut = Shortcut.Alt0;

            miBDEListe = new MenuItem(Sprachtools.Translate("Fertigungsauftrag (mit AG-Übersicht,BDE-Historie)"), new System.EventHandler(this.miBDEListe_Click));

            // Neu-Buttonmenüpunkte
            miNeuAngebot = new MenuItem(Sprachtools.Translate("Angebot"), new System.EventHandler(this.miNeuAngebot_Click));
            miNeuLagerauftrag = new MenuItem(Sprachtools.Translate("Auftrag"), new System.EventHandler(this.miNeuLagerauftrag_Click));

            // drucken-button menü unterpunkte
            miFADrucken = new MenuItem(Sprachtools.Translate("Fertigungsaufträge"), new System.EventHandler(this.miFADrucken_Click));
            miMateriallisteSD = new MenuItem(Sprachtools.Translate("Materialliste"), new System.EventHandler(this.miMateriallisteSD_Click));
            miLohnscheinSD = new MenuItem(Sprachtools.Translate("Lohnscheine"), new System.EventHandler(this.miLohnscheinSD_Click));
            miProdDLScheinSD = new MenuItem(Sprachtools.Translate("Produktionsdurchlaufschein"), new System.EventHandler(this.miProdDLScheinSD_Click));
            miBDEListeSD = new MenuItem(Sprachtools.Translate("Fertigungsauftrag"), new System.EventHandler(this.miBDEListeSD_Click));
            // The group print is a submenu holding the four fast-print variants; it has no click
            // handler of its own.
            miSammeldruck = new MenuItem(
                Sprachtools.Translate("Sammeldruck (Schnelldruck inkl. aller Unteraufträge)"),
                new MenuItem[] { miMateriallisteSD, miLohnscheinSD, miProdDLScheinSD, miBDEListeSD });

            contextMenuListe.MenuItems.Add(miMaterialliste);
            contextMenuListe.MenuItems.Add(miLohnschein);
            contextMenuListe.MenuItems.Add(miProdDLSchein);
            contextMenuListe.MenuItems.Add(miBDEListe);
            contextMenuListe.MenuItems.Add(miFADrucken);
            contextMenuListe.MenuItems.Add(miSammeldruck);

            // context Menü Neu anlegen
            ContextMenu ctMenü_Neu = new ContextMenu();
            ctMenü_Neu.MenuItems.Add(miNeuLagerauftrag);
            ctMenü_Neu.MenuItems.Add(miNeuAngebot);
            
            // Both print and new become drop-down buttons whose menus are the two context menus
            // built above.
            buDrucken.Style = ToolBarButtonStyle.DropDownButton;
            buDrucken.DropDownMenu = contextMenuListe;
			buDrucken.Visible = true;

            buNeu.Style = ToolBarButtonStyle.DropDownButton;
            buNeu.DropDownMenu = ctMenü_Neu;

            // The form starts with nothing to save or discard; the Editiermodus(false) call
            // further down also puts it in read-only mode.
            buVerwerfen.Enabled = false;
            buSpeichern.Enabled = false;

            // The archive button's tooltip names F12 and is not passed through Sprachtools, unlike
            // its caption set below.
            buFunktionen = new ToolBarButton("Funktionen");
            buFunktionen.ToolTipText = "Aufträge archivieren (F12)";                
            // Takes images 8 and 7 from the history image list, so that list must hold at least
            // nine images or this throws.
            buFunktionen.ImageIndex = base.AddImageToImageList(imageListfortlvHistory.Images[8]);            
            // Inserting at 7 and then at 8 puts the offers button directly after the archive
            // button; the toolbar needs at least seven buttons already, or Insert throws.
            toolBar.Buttons.Insert(7, buFunktionen);
            buFunktionen.Text = Sprachtools.Translate("Archivieren");

            buFertigungsAngebotAbgelaufen = new ToolBarButton("Angebote");
            buFertigungsAngebotAbgelaufen.ToolTipText = "Zeigt die abgelaufenen Fertigungsangebote an";
            buFertigungsAngebotAbgelaufen.ImageIndex = base.AddImageToImageList(imageListfortlvHistory.Images[7]);
            toolBar.Buttons.Insert(8, buFertigungsAngebotAbgelaufen);


            // Only the main order list reacts to item activation. The main list and the sub-order
            // list share the selection and focus handlers, so one method serves whichever list is
            // active.
            ucSuchPanel.AufträgeListView.ItemActivate += new EventHandler(AufträgeListView_ItemActivate);
            ucSuchPanel.AufträgeListView.SelectedIndexChanged += new EventHandler(ActiveListView_SelectedIndexChanged);
            ucSuchPanel.UnteraufträgeListView.SelectedIndexChanged += new EventHandler(ActiveListView_SelectedIndexChanged);
            ucSuchPanel.AufträgeListView.GotFocus += new EventHandler(ActiveListView_GotFocus);
            ucSuchPanel.UnteraufträgeListView.GotFocus += new EventHandler(ActiveListView_GotFocus);
                        
            ucSollmenge.EinheitKategorie = WindowsControlLibrary.EinheitKategorie.Menge;
            ucZusatzmenge.EinheitKategorie = WindowsControlLibrary.EinheitKategorie.Menge;
            ucMehrmenge.EinheitKategorie = WindowsControlLibrary.EinheitKategorie.Menge;

            // The shortcut codes are keyed by the translated menu text, so a lookup must use the
            // same Text the item got at construction; the BDE list has no code.
            htMenüKürzel = new Hashtable();              

            htMenüKürzel[miMaterialliste.Text] = "ML";
            htMenüKürzel[miLohnschein.Text] = "LS";
            htMenüKürzel[miProdDLSchein.Text] = "PDS";

            // The last-used print starts as the material list until another print replaces it.
            miLetztesDruck = miMaterialliste;

            // Picks the default fast print from the PPS setup. FAD_LETZTES leaves miStandardDruck
            // null, and any value that matches none of the four constants falls through to the BDE
            // list; for example, a setting equal to FAD_LS makes the wage slip the default.
            int faSchnellDruck = PPSEinrichtung.GetEinrichtung().FaSchnellDruck;

            if (faSchnellDruck == PPSEinrichtung.FAD_LETZTES)
            {
                miStandardDruck = null;
            }
            else if (faSchnellDruck == PPSEinrichtung.FAD_LS)
            {
                miStandardDruck = miLohnschein;
            }
            else if (faSchnellDruck == PPSEinrichtung.FAD_ML)
            {
                miStandardDruck = miMaterialliste;
            }
            else if (faSchnellDruck == PPSEinrichtung.FAD_PDLS)
            {
                miStandardDruck = miProdDLSchein;
            }
            else
            {
                miStandardDruck = miBDEListe;
            }


            // The history filters choose from different resource trees: one lists machines, the
            // other personnel.
            ucHistoryMaschine.Typ = WindowsControlLibrary.SpecialControls.StrukturTyp.Maschine;
            ucFilterPersonal.Typ = WindowsControlLibrary.SpecialControls.StrukturTyp.Personal;
            

            // Buttons zeigen
            UpdateButtons();
            // Called after UpdateButtons, so the form opens in read-only mode no matter what the
            // button update enabled.
            Editiermodus(false);

            // Only the target quantity keeps its unit selector; extra and additional quantities
            // are entered without choosing a unit.
            ucMehrmenge.ShowCombobox = false;
            ucZusatzmenge.ShowCombobox = false;


            MenuItem mI = new MenuItem("Alle aufklappen");
            mI.Click += new EventHandler(lvHistoryExpand_Click);
            MenuItem mI2 = new MenuItem("Alle zuklappen");
            mI2.Click += new EventHandler(lvHistoryCollapse_Click);
            // Appends to a context menu that must already exist on lvHistory, or this throws a
            // NullReferenceException; the two captions are not translated.
            this.lvHistory.ContextMenu.MenuItems.Add(mI);
            this.lvHistory.ContextMenu.MenuItems.Add(mI2);

            this.buÄnderungen.Visible = true;

            // When the lower tab control opens on positions or on LEF, the positions list is
            // filled from aktAuftrag and the quantity, stock overview and stock structure tabs are
            // removed. With any other tab selected, all three tabs remain.
            if (tcUnten.SelectedTab == tabPositionen || tcUnten.SelectedTab == tabLEF)
            {
                this.lvPositionen.FertigungsauftragAnzeigen(this.aktAuftrag);
                this.tcUnten.TabPages.Remove(tabMenge);
                this.tcUnten.TabPages.Remove(tabLagerÜ);
                this.tcUnten.TabPages.Remove(tabLagerStruktur);
            }

            // The LEF assignments are loaded here only when that tab is the one selected at start.
            if (tcUnten.SelectedTab == tabLEF)
            {
                LefZuordnungenAnzeigen();
            }
        }

        #endregion

        #region Clean Up

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            // The license is closed before the disposing check, so it is released on both the
            // explicit and the finalizer path.
            if (lizenz != null)
            {
                CallaTia.Lizenzen.CloseLicense(lizenz);
                lizenz = null;
            }
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Hilfe

        /// <summary>
        /// Control-station mode for the search panel, loaded from "FAFormularLefModus" (default 0)
        /// and stored only when the panel saves its search filter.
        /// </summary>
        private int lefModusRadioButton;

        /// <summary>
        /// In the control-station picker the help key opens a fixed handbook topic, and only while
        /// the help button is both enabled and visible; in every other case the base form's help
        /// handling runs.
        /// </summary>
        protected override void OnHilfe()
        {
            if (leitstandManuellModus)
            {
                if (!buHilfe.Enabled || !buHilfe.Visible) return;
                WindowsControlLibrary.Base.HilfeToolkit.HilfeForm(this, WindowsControlLibrary.HandBuchTyp.Anwenderhandbuch, "leffertigungsauftrageinplanen");
            }
            else
                base.OnHilfe();
        }
        #endregion
	}
}
