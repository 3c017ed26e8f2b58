/*
 * Edits machine master data in a Windows Forms window: a search panel lists machines, and
 * selecting a row loads one Maschine into aktMaschine, which every other handler reads.
 * MaskenLaden fills only the controls of the visible tab, or all tabs while bearbeiten is set.
 * Speichern calls DatenAusDialog to copy the controls back into aktMaschine and then saves it.
 * Deleting takes two steps: an active machine is first decommissioned, and only a decommissioned
 * machine is really deleted. The Aufträge tab lists order positions with time records on this
 * machine; ZeiterfassungBerechnen builds the SQL, and vlvZeiterfassung_QueryItem fills each row
 * and adds its seconds to a shared total. The flags inserting, bearbeiten, isLoadAufträge and
 * IsLoading stop list updates and checkbox changes from reloading or recomputing twice.
 */
#region Using Directives
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using FormularModul;
using WindowsControlLibrary;
using Fenvito.Data;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;
using System.Collections.Generic;
using WindowsControlLibrary.BaseControls.ListViewControl;
using PPS.Planung.Technologien.Logging;
using WindowsControlLibrary.Logging;
using Betriebskalender.SchichtModell;
using PPS.Fertigungsaufträge.BDE;
using PPS.Ressourcen.Kapazitätsübersicht;
using CallaTia;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using PPS.Kalkulation;
#endregion

namespace PPS.Ressourcen
{
    /// <summary>
    /// Maschinen
    /// </summary>
    public class MaschinenFormular : FenvitoBaseForm
    {
        #region Felder
        /// <summary>
        /// The machine currently shown, or null when no search row is selected. It is replaced by
        /// MaschineLaden and Neu and cleared by KeineMaschineAusgewählt.
        /// </summary>
        private Maschine aktMaschine;

        /// <summary>
        /// Set while the search list is changed from code, so that SelectedIndexChanged does not
        /// reload or ask to save.
        /// </summary>
        private bool inserting = false;
        /// <summary>
        /// Set by Neu and Bearbeiten and cleared by Verwerfen and KeineMaschineAusgewählt. While it
        /// is true, MaskenLaden fills every tab instead of only the selected one, and a tab change
        /// does not reload.
        /// </summary>
        private bool bearbeiten = false;
        /// <summary>
        /// Search mode passed in through the constructor. InitFenvitoBaseClass and PrepareButtons
        /// in UpdateButtons receive it.
        /// </summary>
        private bool suche = false;
        /// <summary>
        /// Handshake between DatenAusDialog and Löschen: DatenAusDialog clears it and calls
        /// Löschen, and Löschen sets it when the user confirms decommissioning.
        /// </summary>
        private bool stilllegungBestätigt = false;

        /// <summary>
        /// Orders and time records are loaded once per selected machine. The flag is reset when a
        /// different machine is selected.
        /// </summary>
        private bool isLoadAufträge = false;

        /// <summary>
        /// Backing field for aktEinrichtung, which loads the settings once and then reuses them.
        /// </summary>
        private FenvitoEinrichtung einrichtung;

        /// <summary>
        /// Target unit for the BDE time values in vlvZeiterfassung_QueryItem. Each row's BDE sum is
        /// converted into this unit before it is cast to uint and formatted.
        /// </summary>
        private Einheit Sekunde = Einheiten.GetEinheitByID(11);

        #region Designer

        private FenvitoTabControl tabControl2;
        private FenvitoLabel label2;
        private FenvitoLabel label5;
        private GroupBox groupBox1;
        private FenvitoLabel label6;
        private FenvitoLabel label7;
        private GroupBox groupBox3;
        private FenvitoLabel label8;
        private FenvitoLabel label9;
        private FenvitoLabel label10;
        private FenvitoLabel label11;
        private FenvitoLabel label12;
        private GroupBox groupBox5;
        private FenvitoLabel label17;
        private FenvitoLabel label18;
        private FenvitoLabel label19;
        private FenvitoLabel labBezeichnung;
        private FenvitoLabel labSeriennummer;
        private TabPage tabPageStammdaten;
        private TabPage tabPagePlanung;
        private TabPage tabPageFaktura;
        private TabPage tabPageInfo;
        private TabPage tabPageDokumente;
        private GroupBox groupBox2;
        /// <summary>
        /// Search panel on the left. Each row's Tag in its ActiveListView holds a machine ID, and
        /// Neu, UpdateListView and Löschen find or change rows by that ID.
        /// </summary>
        private MaschinenSuchPanel maschinenSuchPanel1;
        private FenvitoRichTextBox tbBemerkung;
        private StrukturenPicker ucUnterTyp;
        private StrukturenPicker ucTyp;
        private FenvitoTextBox tbSerNum;
        private FenvitoTextBox tbNummer;
        private FenvitoTextBox tbBezeichnung;
        private FenvitoDatePicker dateAngelegtAm;
        private FenvitoDatePicker dateLetzteAenderung;
        private FenvitoTextBox tbMatchCode;
        private DecimalTextBox tbKostenMinTS;
        private DecimalTextBox tbKostenMinTA;
        private DecimalTextBox tbKostenFix;
        private FenvitoComboBox cobStatus;
        private FenvitoRichTextBox rtbBemerkungHistory;
        private IContainer components;
        /// <summary>
        /// Shift model assignments of the machine. Each row's Tag holds the SchichtModellHistorySet
        /// that LadenSchichtModell built for it.
        /// </summary>
        public EditableListView lvSchichtModell;
        private ColumnHeader chName;
        private ColumnHeader chDVon;
        private ColumnHeader chDBis;
        private ColumnHeader chAnfangsschicht;
        private ColumnHeader chPos;
        private ColumnHeader chSchichtmodellNr;
        private ImageList imageList1;
        private TabPage tabPageAuftraege;
        /// <summary>
        /// Order tracking for the current machine. It receives the machine through Ressource and is
        /// filled by Fill.
        /// </summary>
        private Auftragsverfolgung ucAuftragsverfolgung;
        private DocControl docControl;
        private GroupBox groupBox4;
        private PPS.Ressourcen.Kapazitätsübersicht.Kapazitätsübersicht ucKapazitätsÜbersicht;
        /// <summary>
        /// Created in InitForm, not in InitializeComponent. OnToolbarButtonClick compares the
        /// clicked button against this field.
        /// </summary>
        private ToolBarButton buMaschMeldung;
        /// <summary>
        /// Also created in InitForm. It starts Maschinenstundensatzrechnung, and UpdateButtons
        /// enables it only in edit mode.
        /// </summary>
        private ToolBarButton buMSSR;
        private GroupBox groupBox7;
        private MehrsprachenTextTab tabSprachenLangtext;
        private MeldungControl ucMeldungen;
        private FocusableGroupBox focusableGroupBox1;
        private OrganisationseinheitPicker ucWerkbereich;
        private FenvitoLabel label16;
        private PictureHolder ucMaschinenbild;
        private System.Windows.Forms.GroupBox groupBox8;
        private GroupBox groupBox6;
        private FiBuModul.KostenstellePicker ucKSTPicker;
        private FenvitoLabel label14;
        private FenvitoLabel label3;
        private GroupBox groupBox11;
        private FenvitoLabel label24;
        private FenvitoLabel label29;
        private FenvitoLabel label25;
        private WindowsControlLibrary.EinheitenControl ucBenutzungZeitJahr;
        private FenvitoLabel label26;
        private FenvitoLabel label27;
        private WindowsControlLibrary.EinheitenControl ucRüstzeitProTag;
        private WindowsControlLibrary.EinheitenControl ucBearbeitungszeitProTag;
        private FenvitoLabel label28;
        private WindowsControlLibrary.EinheitenControl ucFlächenbedarf;
        private FenvitoLabel label1;
        private FenvitoLabel label4;
        private FenvitoLabel label15;
        private FenvitoLabel label20;
        private FenvitoLabel label21;
        private DecimalTextBox dtbSonstKostenProJahr;
        private GroupBox groupBox9;
        private DecimalTextBox dtbSonstkostenProStundeRüsten;
        private FenvitoLabel label32;
        private FenvitoLabel label33;
        private FenvitoLabel label31;
        private DecimalTextBox dtbStromverbrauchRüsten;
        private FenvitoLabel label13;
        private GroupBox groupBox10;
        private FenvitoLabel label36;
        private DecimalTextBox dtbStromverbrauchBearbeiten;
        private FenvitoLabel label34;
        private DecimalTextBox dtbSonstkostenProStundeBearbeiten;
        private FenvitoLabel label22;
        private FenvitoLabel label23;
        private FenvitoLabel label35;
        private System.Windows.Forms.GroupBox groupBox12;
        private AnlagenBuchhaltung.AnlagenGüter.AnlagengutPicker ucAnlagegut;
        private FenvitoLabel label37;
        private DecimalTextBox dtbInstandKostenProJahr;
        private FenvitoLabel label30;
        private System.Windows.Forms.GroupBox groupBox13;
        /// <summary>
        /// Virtual list whose row query comes from ZeiterfassungBerechnen and whose cells
        /// vlvZeiterfassung_QueryItem fills one row at a time.
        /// </summary>
        private FenvitoVirtualListView vlvZeiterfassung;
        private System.Windows.Forms.ColumnHeader chFA;
        private System.Windows.Forms.ColumnHeader chStatus;
        private System.Windows.Forms.ColumnHeader chTechNr;
        private System.Windows.Forms.ColumnHeader chTechBez;
        private System.Windows.Forms.ColumnHeader chFAP;
        private System.Windows.Forms.ColumnHeader chAGNr;
        private System.Windows.Forms.ColumnHeader chAGBez;
        private System.Windows.Forms.ColumnHeader chGesamt;
        private System.Windows.Forms.ColumnHeader chBDE;
        private System.Windows.Forms.ColumnHeader chOhneBDE;
        private System.Windows.Forms.ColumnHeader chZE;
        private FenvitoCheckBox cbZeitNurEingesteuerte;
        private FenvitoCheckBox cbZeitArchAusblenden;
        private FenvitoLabel fenvitoLabel1;
        private FenvitoLabel fenvitoLabel3;
        private FenvitoDatePicker ucZeitBis;
        private FenvitoLabel fenvitoLabel2;
        private FenvitoDatePicker ucZeitVon;
        private FenvitoCheckBox cbZeitNurRüst;
        private FenvitoCheckBox cbZeitNurBearb;
        private FenvitoCheckBox cbZeitNurLaufend;
        private FenvitoLabel lbZeitSummiert;
        private Label label38;
        private FenvitoDatePicker dateStillgelegtDatum;
        /// <summary>
        /// Read by Speichern to decide whether to save. The only assignment in this class is in
        /// DatenAusDialog.
        /// </summary>
        private bool shichtWurdeGewaehlt;
        /// <summary>
        /// Lower bound of the time list in whole days. default(DateTime) means there is no lower
        /// bound. It is set only through ucZeitVon_Leave and ucZeitBis_Leave.
        /// </summary>
        private DateTime dtZeitVon;
        /// <summary>
        /// Upper bound of the time list, which counts as inclusive: the queries compare against the
        /// day after it. default(DateTime) means there is no upper bound.
        /// </summary>
        private DateTime dtZeitBis;
        /// <summary>
        /// Running sum in seconds over the time list rows filled so far. QueryItem adds to it and
        /// ZeiterfassungBerechnen resets and shows it.
        /// </summary>
        private int zeiterfassungGesamt;
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// Opens the form in search mode or not and preselects the given machine number in the
        /// search panel.
        /// </summary>
        public MaschinenFormular(bool suche, bool zugeord, string nummer)
            : base(CallaTia.LizenzTyp.PPS, "51")
        {
            // InitForm must run before InitAuftrag, because InitAuftrag removes change tracking
            // that InitForm installs.
            InitForm(suche, zugeord, nummer);
            InitAuftrag();
        }

        /// <summary>
        /// Opens the form without search mode and without a preselected number. It runs the same
        /// two setup steps.
        /// </summary>
        public MaschinenFormular() : base(CallaTia.LizenzTyp.PPS, "51")
        {
            InitForm(false, false, null);            
            InitAuftrag();
        }

        //Event im Konstruktor gemacht, damit nicht alle andere Masken beeinflusst werden
        private void InitAuftrag()
        {
            // Without a logged-in user, for example when the form is only being built for layout,
            // nothing else is set up.
            if (Benutzerverwaltung.User.Current == null) return;
            // InitForm installed change tracking on the whole tab control, which contains the
            // order tracking control. Running after it takes that control out again, so its list
            // does not mark the machine as changed.
            ChangedHandlerDeinstallieren(ucAuftragsverfolgung);
        }

        /// <summary>
        /// Builds the controls, connects them to the base form, sets up the toolbar, loads empty
        /// pages, sets the default time range and attaches the event handlers. Steps after the user
        /// check are skipped when there is no logged-in user.
        /// </summary>
        private void InitForm(bool suche, bool zugeord, string nummer)
        {
            // UpdateButtons later passes this value to PrepareButtons.
            this.suche = suche;
            user = Benutzerverwaltung.User.Current; //nur zur Gestaltung
            // Creates every control declared above. Nothing below may touch a control before this
            // line.
            InitializeComponent();
            // Hands the search panel and the tab control to the base form, which uses them for its
            // own record handling.
            InitFenvitoBaseClass(maschinenSuchPanel1, tabControl2, suche);
            // Returns after the controls exist, so the form can still be built without a user, but
            // without data or handlers.
            if (Benutzerverwaltung.User.Current == null) return;
            // One flag per column of vlvZeiterfassung, eleven in all. The four time columns are
            // computed in QueryItem and are not sortable.
            vlvZeiterfassung.Sortable = new bool[] {true,true,true,true,true,true,true,false,false,false,false };
            // The number preselects a machine, and the search starts right away. The selection
            // handlers for the search list are attached further down, after this search has
            // started.
            maschinenSuchPanel1.VorauswahlSetzen(nummer);
            maschinenSuchPanel1.SucheBeginnen();
            maschinenSuchPanel1.SuchfeldFokussieren();

            // The Meldungen button takes its image from this form's imageList1.
            // AddImageToImageList copies it into the toolbar's image list and returns the index to
            // use.
            buMaschMeldung = new ToolBarButton("Meldungen");
            buMaschMeldung.ImageIndex = AddImageToImageList(imageList1.Images[1]);
            buMaschMeldung.ToolTipText = Sprachtools.Translate("öffnet den Maschinenmeldungsdialog");
            // MKSR opens the machine hour rate calculation. Its image comes from the same image
            // list as the Meldungen button.
            buMSSR = new ToolBarButton("MKSR");
            buMSSR.ImageIndex = AddImageToImageList(imageList1.Images[2]);
            buMSSR.ToolTipText = Sprachtools.Translate("öffnet die Maschinenkostensatzrechnung");
            // The window's own Kopieren button takes the place of the base's.
            toolBar.Buttons.Remove(buKopieren);
            // A new instance replaces the base field buKopieren. OnToolbarButtonClick, which
            // compares e.Button against this field, then handles the copy itself.
            buKopieren = new ToolBarButton("Kopieren");
            buKopieren.ToolTipText = Sprachtools.Translate("kopiert die Maschine");
            buKopieren.ImageIndex = AddImageToImageList(imageList1.Images[3]);
            // Both buttons are inserted at index 7, so MKSR ends up before Meldungen.
            toolBar.Buttons.Insert(2, buKopieren);
            toolBar.Buttons.Insert(7, buMaschMeldung);
            toolBar.Buttons.Insert(7,buMSSR);

            // Every page and both lists start empty. Data is loaded only once a machine is
            // selected.
            LeereMaskeLaden(this.tabPageStammdaten);
            LeereMaskeLaden(this.tabPagePlanung);
            LeereMaskeLaden(this.tabPageFaktura);
            LeereMaskeLaden(this.tabPageDokumente);
            LeereMaskeLaden(this.tabPageInfo);
            // The time list and the order list inside ucAuftragsverfolgung are cleared the same
            // way as the tab pages.
            LeereMaskeLaden(this.vlvZeiterfassung);
            LeereMaskeLaden(this.ucAuftragsverfolgung.LvAuftrag);
            // Uses the database server's date, not the local clock, so the default range follows
            // the server day.
            DateTime d = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate().Date;
            // Moves the date back to the first of the month. Example: the 17th gives AddDays(-16),
            // which is the 1st. The time list therefore starts at the current month by default.
            d = d.AddDays(1 - d.Day);
            // The value is set in code, so no Leave event fires for it.
            ucZeitVon.FenvitoValue = new FenvitoDate(d);
            // Called directly so dtZeitVon is taken over without the user leaving the field.
            ucZeitVon_Leave(null,null);

            // No machine is loaded yet, so UpdateButtons leaves only Neu available when no row is
            // selected.
            UpdateButtons();
            // The form starts read-only. Bearbeiten and Neu switch edit mode on later.
            Editiermodus(false);
            ucKSTPicker.TextBoxVisible = true;

            // ucTyp and ucUnterTyp both use the machine structure type. MaskenLaden gives ucTyp
            // the root of the machine's type and gives ucUnterTyp the sub-type's own structure ID.
            ucTyp.IsRoot = true;
            ucKSTPicker.user = Benutzerverwaltung.User.Current;
            ucTyp.User = Benutzerverwaltung.User.Current;
            ucUnterTyp.User = Benutzerverwaltung.User.Current;

            ucKSTPicker.Typ = FiBuModul.KstKtrTyp.Kostenstelle;
            ucTyp.StrukturTyp = StrukturTyp.PlanungMaschinen;
            ucUnterTyp.StrukturTyp = StrukturTyp.PlanungMaschinen;

            // DropDownList allows only the listed statuses. Removing Urlaub means that status
            // cannot be chosen in this window.
            cobStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            cobStatus.Items.Clear();
            cobStatus.Items.AddRange(PPS.Enumerations.RessourcenStatus.GetValues());
            cobStatus.Items.Remove(PPS.Enumerations.RessourcenStatus.Urlaub);

            // Installs change tracking for every control in the tab control. The capacity overview
            // below and the order tracking control in InitAuftrag are taken out again afterwards.
            ChangedHandlerInstallieren(tabControl2);

            ((ListView)(maschinenSuchPanel1.ActiveListView)).SelectedIndexChanged += new EventHandler(MaschinenListView_SelectedIndexChanged);
            ((ListView)(maschinenSuchPanel1.ActiveListView)).ItemActivate += new EventHandler(MaschinenListView_ItemActivate);
            // GotFocus and SelectedIndexChanged of the shift model list apply the same rule to the
            // delete button, so Löschen can act on an assignment.
            lvSchichtModell.GotFocus += new EventHandler(lvSchichtModell_GotFocus);
            ((ListView)(lvSchichtModell)).SelectedIndexChanged += new EventHandler(lvSchichtModell_SelectedIndexChanged);

            DocPfad docPfad = new DocPfad(user);
            // Sets the document storage key. InitDokumente later activates the control for the
            // selected machine's resource header ID.
            docControl.Initialize("PPSRessourcenDokumente");
            docControl.TreeViewVisible = true;
            ucUnterTyp.BuSuchenVisible = true;
            // The print button is shown but disabled. MaskenLaden enables it only while the
            // Planung tab is visible or in edit mode.
            buDrucken.Visible = true;
            buDrucken.Enabled = false;

            // The capacity overview is display only. Removing its change tracking keeps it from
            // marking the machine as modified.
            ChangedHandlerDeinstallieren(ucKapazitätsÜbersicht);

            // setting values to default_value and default_format in Designer seems to cause InvalidOperationException when application is being instantiated,
            // when the default_value is not in the range specified by the IntegerValidationEventArgs
            tbKostenFix.Format = "n" + aktEinrichtung.EinzelpreiseNKS_PPS;
            tbKostenFix.TextAlign = HorizontalAlignment.Right;
            tbKostenMinTA.Format = "n" + aktEinrichtung.EinzelpreiseNKS_PPS;
            tbKostenMinTA.TextAlign = HorizontalAlignment.Right;
            tbKostenMinTS.Format = "n" + aktEinrichtung.EinzelpreiseNKS_PPS;
            tbKostenMinTS.TextAlign = HorizontalAlignment.Right;

            // setting values to default_value and default_format in Designer seems to cause InvalidOperationException when application is being instantiated,
            // when the default_value is not in the range specified by the IntegerValidationEventArgs.
            // To prevent InvalidOperationException "Wert liegt nicht innerhalb des zulässigen Bereichs (NaN ist nicht größer gleich -1 und kleiner gleich NaN" we need to set the min_value property.
            ucBenutzungZeitJahr.MaxNachkommaStellen = aktEinrichtung.ZeitangabenNKS;
            // Time and area fields take their decimal counts from the settings, and their minimum
            // is set to 0.1.
            ucRüstzeitProTag.MaxNachkommaStellen = aktEinrichtung.ZeitangabenNKS;
            ucBearbeitungszeitProTag.MaxNachkommaStellen = aktEinrichtung.ZeitangabenNKS;
            ucFlächenbedarf.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            ucBenutzungZeitJahr.MinValue = 0.1M;
            ucRüstzeitProTag.MinValue = 0.1M;
            ucBearbeitungszeitProTag.MinValue = 0.1M;
            ucFlächenbedarf.MinValue = 0.1M;

            // setting values to default_value and default_format in Designer seems to cause InvalidOperationException when application is being instantiated,
            // when the default_value is not in the range specified by the IntegerValidationEventArgs
            dtbStromverbrauchRüsten.Format = "n" + aktEinrichtung.MengenAngabenNKS_PPS;
            dtbStromverbrauchRüsten.TextAlign = HorizontalAlignment.Right;
            dtbStromverbrauchBearbeiten.Format = "n" + aktEinrichtung.MengenAngabenNKS_PPS;
            dtbStromverbrauchBearbeiten.TextAlign = HorizontalAlignment.Right;
            dtbSonstkostenProStundeRüsten.Format = "n" + aktEinrichtung.EinzelpreiseNKS_PPS;
            dtbSonstkostenProStundeRüsten.TextAlign = HorizontalAlignment.Right;
            dtbSonstkostenProStundeBearbeiten.Format = "n" + aktEinrichtung.EinzelpreiseNKS_PPS;
            dtbSonstkostenProStundeBearbeiten.TextAlign = HorizontalAlignment.Right;
            dtbSonstKostenProJahr.Format = "n" + aktEinrichtung.EinzelpreiseNKS_PPS;
            dtbSonstKostenProJahr.TextAlign = HorizontalAlignment.Right;
            dtbInstandKostenProJahr.Format = "n" + aktEinrichtung.EinzelpreiseNKS_PPS;
            dtbInstandKostenProJahr.TextAlign = HorizontalAlignment.Right;

            // The long text tab needs the user before MaskenLaden or InitDokumente assign a text
            // to it.
            tabSprachenLangtext.User = Benutzerverwaltung.User.Current;

            // The plant area picker offers only organisational units of the plant area structure.
            // Speichern refuses to save without one.
            ucWerkbereich.StrukturTyp = StrukturTyp.PlanungWerkbereich;

            // Focus is set again because the setup above may have moved it away from the search
            // field.
            maschinenSuchPanel1.SuchfeldFokussieren();

            // Shows the button with the history functions. Its first drop-down entry is enabled
            // only while a machine is selected.
            buÄnderungen.Visible = true;

            //Menu unter Zeiterfassung
            if (Benutzerverwaltung.User.Current.RolePermission("56", CallaTia.RoleAccess.Confirmable))
            {
                // Reuses an existing context menu and creates one only if the list has none.
                if (vlvZeiterfassung.ContextMenu == null) vlvZeiterfassung.ContextMenu = new ContextMenu();
                vlvZeiterfassung.ContextMenu.MenuItems.Add(Sprachtools.Translate("Zeiterfassung abschließen"), new EventHandler(this.miZEabschließen_Click));
                vlvZeiterfassung.ContextMenu.MenuItems.Add(Sprachtools.Translate("Fertigungsauftrag öffnen"), new EventHandler(this.miFAöffnen_Click));
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Activating a search row, for example by double-clicking it, goes straight into edit mode
        /// for the machine loaded by the selection.
        /// </summary>
        private void MaschinenListView_ItemActivate(object sender, EventArgs e)
        {
            Bearbeiten();
        }

        /// <summary>
        /// Loads the machine of the selected search row, or clears the form when the selection is
        /// empty.
        /// </summary>
        private void MaschinenListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (inserting)
                return;

            // Declining the save prompt keeps the current machine and ignores the new selection.
            if (!Speicherabfrage())
                return;

            // The selection can become empty, for example when the row is deselected. The else
            // branch then clears the form.
            if (maschinenSuchPanel1.ActiveListView.SelectedItems.Count > 0)
            {
                // The Tag of a search list row holds the machine ID.
                MaschineLaden((int)maschinenSuchPanel1.ActiveListView.Items[maschinenSuchPanel1.ActiveListView.SelectedIndices[0]].Tag);
                // The order tracking control receives the machine before MaskenLaden, so its Fill
                // runs on the new machine.
                ucAuftragsverfolgung.Ressource = aktMaschine;
                // Forces the Aufträge tab to load its lists again for the new machine the next
                // time it is shown.
                isLoadAufträge = false;
                MaskenLaden();
                // Enables the first entry of the Änderungen drop-down only while a machine is
                // loaded.
                buÄnderungen.DropDownMenu.MenuItems[0].Enabled = true;
            }
            else
            {
                // Clears the form, sets aktMaschine to null and refreshes the buttons.
                KeineMaschineAusgewählt();
                buÄnderungen.DropDownMenu.MenuItems[0].Enabled = false;
            }
            // Refreshes the buttons on both paths, after aktMaschine has been replaced or cleared.
            UpdateButtons();
        }

        /// <summary>
        /// Copies every control value into aktMaschine. Speichern is the only caller. It can throw
        /// ApplicationException to stop the save.
        /// </summary>
        private void DatenAusDialog()
        {
            // Without a machine nothing is copied and shichtWurdeGewaehlt is left as it is.
            if (this.aktMaschine != null)
            {
                aktMaschine.MaschinenNummer = this.tbNummer.Text;
                aktMaschine.Bezeichnung     = this.tbBezeichnung.Text;
                aktMaschine.MatchCode       = this.tbMatchCode.Text;
                aktMaschine.Bemerkung       = this.tbBemerkung.Text;
                aktMaschine.BemerkungHistory= this.rtbBemerkungHistory.Text;
                aktMaschine.SerienNummer    = this.tbSerNum.Text;
                // Type and sub-type are taken from the pickers as structure objects, not as IDs.
                aktMaschine.Typ             = ucTyp.Struktur;
                aktMaschine.UnterTyp        = ucUnterTyp.Struktur;

                // The date is always taken over. The checks below only decide the decommission
                // flag.
                aktMaschine.DatumStillegung = dateStillgelegtDatum.FenvitoValue;
                // A decommission date before today on an active machine runs Löschen, which asks
                // whether to decommission, and sets the flag when this is confirmed.
                if (!aktMaschine.MaschineStillgelegt && dateStillgelegtDatum.FenvitoValue != null)
                {
                    // Compares whole days on the database date. Example: on the 10th, a date of
                    // the 9th starts decommissioning, and a date of the 10th does not.
                    if (dateStillgelegtDatum.FenvitoValue.Date < dbConn.GetDate().Date)
                    {
                        stilllegungBestätigt = false;
                        Löschen();
                        // Löschen is on its else branch here because the machine is not
                        // decommissioned yet. It shows the decommission prompt and sets
                        // stilllegungBestätigt when the user says yes.
                        if (stilllegungBestätigt) aktMaschine.MaschineStillgelegt = true;
                    }
                }
                // Checked again after the block above, so a machine decommissioned a moment ago is
                // also covered.
                if (aktMaschine.MaschineStillgelegt)
                {
                    // A decommissioned machine whose date is cleared or moved into the future must
                    // either be reactivated or given another date. Answering No throws, and
                    // Speichern catches it and does not save.
                    if (dateStillgelegtDatum.FenvitoValue == null || dateStillgelegtDatum.FenvitoValue.Date > dbConn.GetDate().Date)
                    {
                        // No (Button2) is the default answer, so pressing Enter does not
                        // reactivate the machine.
                        if (MessageBox.Show("Maschine wieder aktivieren?", "Achtung", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            aktMaschine.MaschineStillgelegt = false;
                        }
                        else
                        {
                            throw new ApplicationException("Geben Sie bitte ein anderes Datum ein.");
                        }
                    }
                }
                //Faktura
                ucKSTPicker.Validate();
                // Validate runs first so the cost centre picker has taken over its text before
                // Kostenstelle is read.
                aktMaschine.KST             = this.ucKSTPicker.Kostenstelle;
                // Created on demand so the cost assignments never run on null.
                if (aktMaschine.Kostenobjekt == null) aktMaschine.Kostenobjekt = new Kostenobjekt();
                // History entries compare the stored old values with the field values. They must
                // be added before the assignments below overwrite the old values.
                aktMaschine.History.AddEntry(new HistoryCheckEntry(aktMaschine.Kostenobjekt.KostenTSMasch, tbKostenMinTS.Value, "Kosten TS"));
                aktMaschine.History.AddEntry(new HistoryCheckEntry(aktMaschine.Kostenobjekt.KostenTA, tbKostenMinTA.Value, "Kosten TA"));
                aktMaschine.History.AddEntry(new HistoryCheckEntry(aktMaschine.Kostenobjekt.KostenFix, tbKostenFix.Value, "Fixe Kosten"));
                aktMaschine.Kostenobjekt.KostenTSMasch = this.tbKostenMinTS.Value;
                aktMaschine.Kostenobjekt.KostenTA      = this.tbKostenMinTA.Value;
                aktMaschine.Kostenobjekt.KostenFix     = this.tbKostenFix.Value;
                // The time and area values are taken over with their units from the unit controls.
                aktMaschine.LaufzeitTageProJahr = this.ucBenutzungZeitJahr.WertEinheit;
                aktMaschine.RüstenStundenProTag = this.ucRüstzeitProTag.WertEinheit;
                aktMaschine.BearbeitenStundenProTag = this.ucBearbeitungszeitProTag.WertEinheit;
                aktMaschine.FlächenBedarfQm = this.ucFlächenbedarf.WertEinheit;
                aktMaschine.StromRüsten = dtbStromverbrauchRüsten.Value;
                aktMaschine.StromBearbeiten = dtbStromverbrauchBearbeiten.Value;
                aktMaschine.SonstigeKostenStundeRüsten = dtbSonstkostenProStundeRüsten.Value;
                aktMaschine.SonstigeKostenStundeBearbeiten = dtbSonstkostenProStundeBearbeiten.Value;
                aktMaschine.SonstigeKostenJahr = dtbSonstKostenProJahr.Value;
                aktMaschine.InstandhaltungKostenJahr = dtbInstandKostenProJahr.Value;
                aktMaschine.AnlagenGut = ucAnlagegut.Anlagengut;
                // The selected status object is cast to the resource status type.
                aktMaschine.StatusRessource = (PPS.Enumerations.RessourcenStatus)cobStatus.SelectedItem;
                // The picker's organisational unit is cast to Werkbereich. Speichern has already
                // checked that it is not null.
                aktMaschine.Werkbereich = (PPS.Stammdaten.Werkbereich)ucWerkbereich.Organisationseinheit;
                aktMaschine.ImageData = ucMaschinenbild.ImageData;
                // Always set once a machine is present. Speichern saves only if this method ran
                // with a machine.
                shichtWurdeGewaehlt = true;

                // Maintenance data is optional. When it exists, the Meldungen control first logs
                // its changes into the machine's history and then writes its values back.
                if (aktMaschine.Wartungsdaten != null)
                {
                    ucMeldungen.LogHistory(aktMaschine.Wartungsdaten, aktMaschine.History);
                    ucMeldungen.SaveWartungValues(aktMaschine.Wartungsdaten);
                }
            }
        }

        /// <summary>
        /// Puts the form into the "no machine" state: leaves edit mode, clears the pages, drops the
        /// machine and refreshes the buttons.
        /// </summary>
        private void KeineMaschineAusgewählt()
        {
            // Leaves edit mode through the base form before the machine reference is dropped.
            BearbeitenVerlassen(true);

            // When pageflag is set, the visible controls are not cleared. The machine reference is
            // still dropped below.
            if (!pageflag)
            {
                vlvZeiterfassung.Items.Clear();
                ucAuftragsverfolgung.LvAuftrag.Items.Clear();
                LeereMaskeLaden(this.tabPageStammdaten);
                LeereMaskeLaden(this.tabPagePlanung);
                LeereMaskeLaden(this.tabPageFaktura);
                LeereMaskeLaden(this.tabPageDokumente);
                LeereMaskeLaden(this.tabPageInfo);
            }


            bearbeiten = false;
            // aktMaschine is set to null before InitKapazitätsÜbersicht, so the capacity overview
            // is started with null.
            aktMaschine = null;
            ucAuftragsverfolgung.Ressource = null;
            ucKapazitätsÜbersicht.InitKapazitätsÜbersicht(aktMaschine);
            UpdateButtons();
        }

        /// <summary>
        /// Creates a new, unsaved machine, inserts a placeholder row for it in the search list and
        /// opens all tabs for input.
        /// </summary>
        protected override void Neu()
        {
            if (inserting)
                return;

            // The save prompt runs first. A cancelled prompt, or a Neu button that UpdateButtons
            // disabled, leaves the current machine untouched.
            if (Speicherabfrage() && buNeu.Enabled)
            {
                BearbeitenVerlassen(true);

                // Clears every page at once. Each page is cleared here, not only the visible one.
                LeereMaskeLaden(this.tabControl2);
                Editiermodus(true);
                // bearbeiten is set before MaskenLaden below, so every tab is filled for the new
                // machine.
                bearbeiten = true;

                ucTyp.StrukturTyp = StrukturTyp.PlanungMaschinen;
                // The main type cannot be changed. Only the sub-type picker stays open, as in
                // Bearbeiten.
                ucTyp.Protected = true;

                this.tbNummer.Focus();
                // The new machine's ID identifies the placeholder row, which UpdateListView and
                // Verwerfen later look up or remove.
                aktMaschine = new Maschine();

                // The new row is inserted while inserting is true, so the selection change it
                // causes does not load a machine or ask to save.
                inserting = true;
                ListViewItem lvi = new ListViewItem();
                lvi = maschinenSuchPanel1.ActiveListView.InsertNewItem(aktMaschine.ID);
                // The new machine's number is written into the first column of the placeholder
                // row.
                lvi.SubItems[0].Text = aktMaschine.MaschinenNummer;
                inserting = false;

                // Stammdaten is shown first, because the number field there gets the focus.
                tabControl2.SelectedTab = tabPageStammdaten;
                MaskenLaden();
                UpdateButtons();

                // The unit selectors, the audit dates and the status are read-only for new
                // machines, just as in Bearbeiten.
                ucBenutzungZeitJahr.ComboboxProtected = true;
                ucBearbeitungszeitProTag.ComboboxProtected = true;
                ucRüstzeitProTag.ComboboxProtected = true;
                ucFlächenbedarf.ComboboxProtected = true;
                dateAngelegtAm.Protected = true;
                dateLetzteAenderung.Protected = true;
                cobStatus.Protected = true;

                ucAuftragsverfolgung.Ressource = aktMaschine;
                // The order tracking list is filled for the new machine.
                ucAuftragsverfolgung.Fill();
            }
        }

        /// <summary>
        /// Switches to edit mode for the loaded machine and fills all tabs.
        /// </summary>
        protected override void Bearbeiten()
        {

            // Does nothing without a machine or when the machine is already in edit mode.
            if(aktMaschine == null || aktMaschine.Editiermodus)
                return;
          
            try 
            {
                // When entering edit mode fetches fresh data, the mask is reloaded before the
                // fields are protected.
                if (aktMaschine.QueryEditmode())
                {
                    MaskenLaden();
                }
                // bearbeiten is set before MaskenLaden, so the following call fills every tab and
                // not only the visible one.
                bearbeiten = true;
                Editiermodus(true);
                MaskenLaden();
                // MaskenLaden runs with editiermodus switched off, so the SetEditable call inside
                // it always passes false. This call afterwards applies the real mode to the
                // Meldungen control.
                ucMeldungen.SetEditable(editiermodus);

                this.tbNummer.Focus();

                // Only the sub-type picker remains editable. The main type is locked.
                ucTyp.Protected = true;

                //Stammdaten
                dateAngelegtAm.Protected = true;
                dateLetzteAenderung.Protected = true;
                cobStatus.Protected = true;
                //Faktura
                ucBenutzungZeitJahr.ComboboxProtected = true;
                ucBearbeitungszeitProTag.ComboboxProtected = true;
                ucRüstzeitProTag.ComboboxProtected = true;
                ucFlächenbedarf.ComboboxProtected = true;

                // A decommissioned machine may still be edited. Focus goes to the date so it can
                // be changed or cleared.
                if (aktMaschine.MaschineStillgelegt)
                {
                    MessageBox.Show(Sprachtools.Translate("Bitte beachten Sie, dass die Maschine bereits stillgelegt wurde."),
                        Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    dateStillgelegtDatum.Focus();
                }
            } 
            catch(ApplicationException ex) 
            {  FenvitoEvents.Notification(ex); }
            // Runs whether or not entering edit mode failed, so the buttons always show the
            // current state.
            UpdateButtons();
        }

        /// <summary>
        /// Returns true only after aktMaschine.Save. Every failure path shows a message or
        /// refreshes the buttons and returns false.
        /// </summary>
        protected override bool Speichern()
        {
            // Validation of all tab controls comes first. A disabled save button, for example on
            // an unchanged machine, also stops the save.
            if(!ValidateAllControls(tabControl2) || !buSpeichern.Enabled)
            {
                UpdateButtons();
                return false;
            }            
            try 
            {
                // A plant area is required. Without one nothing is taken over or saved.
                if (ucWerkbereich.Organisationseinheit == null)
                {
                    FenvitoEvents.Notification(Sprachtools.Translate("Bitte Werkbereich auswählen!"));
                    return false;
                }
                // May throw ApplicationException when the user declines to reactivate a machine.
                // The catch below turns that into a message and returns false.
                DatenAusDialog();
                // The long text is saved before the machine itself.
                tabSprachenLangtext.Speichern();
                // Saves only when DatenAusDialog has taken over the data.
                if (shichtWurdeGewaehlt) aktMaschine.Save();
                else return false;
                // After saving, the buttons are refreshed and the search row shows the saved
                // values.
                UpdateButtons();
                UpdateListView();
                return true;
            } 
            catch(ApplicationException ex) 
            {
                // ApplicationException from DatenAusDialog or Save is shown as a notification, and
                // nothing else is undone.
                FenvitoEvents.Notification((Exception)ex);
                return false;
            }
        }

        /// <summary>
        /// Drops unsaved changes, leaves edit mode and reloads the controls from the machine.
        /// </summary>
        protected override void Verwerfen()
        {
            // Rejects only when something changed. A rejected new machine is also removed from the
            // search list.
            if (editiermodus && buVerwerfen.Enabled && aktMaschine.Modified)
            {
                // Reject restores the machine's stored state. For a machine that was never saved
                // it is followed by the Deleted check below.
                aktMaschine.Reject();
                Editiermodus(false);
                // Zugeordnet zu -> Anzeige wieder löschen
                if(aktMaschine.Deleted)
                    maschinenSuchPanel1.ActiveListView.DeleteItem(aktMaschine.ID);
            }
            else
                Editiermodus(false);

            // bearbeiten is cleared before MaskenLaden, so only the visible tab is reloaded.
            bearbeiten = false;
            UpdateButtons();
            MaskenLaden();
        }


        /// <summary>
        /// Handles three cases: deleting a decommissioned machine, decommissioning a machine, and
        /// deleting a shift model assignment. The toolbar, DatenAusDialog and the shift model list
        /// call it.
        /// </summary>
        protected override void Löschen()
        {
            // Holds the ID of the shift model assignment to delete. It is used only in the last
            // branch.
            int schichtModelSetHistoryID=0;
            // Real deletion happens only for a decommissioned machine outside edit mode. Any other
            // call offers to decommission instead.
            if (! editiermodus && buLöschen.Enabled && aktMaschine != null && aktMaschine.MaschineStillgelegt)
            {
                // No is the default answer for the irreversible delete.
                DialogResult r = MessageBox.Show(this, Sprachtools.Translate("Diese Maschine wirklich löschen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (r != DialogResult.Yes) return;
                try 
                {
                    // The long text is taken into the tab before Delete, so it can be deleted
                    // after the machine.
                    tabSprachenLangtext.MehrsprachenText = aktMaschine.LangBeschreibung;
                    aktMaschine.Delete();
                    // The search list row is removed by machine ID once the database delete has
                    // run.
                    maschinenSuchPanel1.ActiveListView.DeleteItem(aktMaschine.ID);
                    if(tabSprachenLangtext.MehrsprachenText!=null)
                    {
                        tabSprachenLangtext.MehrsprachenText.Delete();
                    }
                } 
                catch(ApplicationException ex) {
                    FenvitoEvents.Notification(ex);
                }
            }
            else
            {
                // This branch also runs in edit mode when DatenAusDialog calls Löschen.
                // stilllegungBestätigt is the only signal back to it.
                if (MessageBox.Show(Sprachtools.Translate("Diese Maschine wirklich stilllegen?"), Sprachtools.Translate("Achtung"),
                   MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // Without an entered date, decommissioning uses today's database date.
                    if (dateStillgelegtDatum.FenvitoValue == null)
                    {
                        // Uses the database date, cast to the date type, as the decommission date.
                        aktMaschine.DatumStillegung = (FenvitoDate)dbConn.GetDate().Date;
                    }

                    // Decommissioning is done by the machine object. The form only records the
                    // confirmation.
                    aktMaschine.MaschineStillegen();
                    stilllegungBestätigt = true;
                }
            }

            // In edit mode with the shift model list focused, this deletes the selected shift
            // model assignment instead of the machine.
            if(editiermodus && buLöschen.Enabled && lvSchichtModell.Focused  && lvSchichtModell.SelectedItems[0].Tag !=null)
            {
                 // This check follows the if/else above and is not part of it. When DatenAusDialog
                 // calls Löschen, the shift model list is normally not focused, so this part is
                 // skipped.
                 DialogResult r = MessageBox.Show(this, Sprachtools.Translate("Dieses Schichtmodell wirklich löschen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                 if (r != DialogResult.Yes) return;
                 // The row's Tag is the SchichtModellHistorySet built by LadenSchichtModell. Its
                 // ID selects the assignment to delete.
                 schichtModelSetHistoryID=(lvSchichtModell.SelectedItems[0].Tag as SchichtModellHistorySet).SchichtModellHistorySetID;
                 aktMaschine.SchichtModellLoeschen(schichtModelSetHistoryID);
                 // The list is rebuilt from the database after the delete, so positions are
                 // numbered 1, 2, 3 … again.
                 LadenSchichtModell();
            }
            UpdateButtons();
        }

        /// <summary>
        /// Prints the monthly utilization of the current machine for the date chosen in the
        /// capacity overview. Any exception is reported as a notification.
        /// </summary>
        protected override void Drucken()
        {
            try
            { 
                Kapazitätressourcenauslastung K = new Kapazitätressourcenauslastung();
                K.InitKapazitätMonatauslastung(aktMaschine, this.ucKapazitätsÜbersicht.GetDate);
            }
            catch (Exception ex) { FenvitoEvents.Notification(ex); }
        }

        /// <summary>
        /// The base form reads the current record through this property.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get    { return aktMaschine; }
        }

        /// <summary>
        /// Lets a caller that opened the form for searching read the chosen machine afterwards.
        /// </summary>
        public Maschine GewaehlteMaschine
        {
            get    { return aktMaschine; }
        }

        /// <summary>
        /// Exposes the search panel, for example to a caller that preselects or reads rows.
        /// </summary>
        public MaschinenSuchPanel SPanel
        {
            get    { return maschinenSuchPanel1; }
        }

        /// <summary>
        /// Numeric format string with the quantity decimals from the settings. Example: 3 decimals
        /// give "N3".
        /// </summary>
        private string anzahlNachkomma
        {
            get  {
                return "N" + aktEinrichtung.MengenAngabenNKS_PPS;
            }
        }

        /// <summary>
        /// Loads the settings on first access and reuses them. The formats in InitForm are the
        /// first to read them.
        /// </summary>
        private FenvitoEinrichtung aktEinrichtung
        {
            get
            {
                if (einrichtung != null)
                    return einrichtung;
                // Loaded once and then reused from the field.
                return einrichtung = FenvitoEinrichtung.GetEinrichtung();
            }
        }

        /// <summary>
        /// True when no machine is loaded or when no inspection messages come back for the current
        /// local date. It uses DateTime.Now, not the database date.
        /// </summary>
        private bool ShowInspektionsHinweis
        {
            get
            {
                if (aktMaschine != null)
                {
                    //Wenn die Maschine Meldungen vom Typ Inspektion hat, der noch nicht Abgelaufen ist,
                    //dann sollen keine Intervall HinwEnetze mehr angezeigt werden.
                    if (Meldung.GetMeldungen(PPS.Enumerations.MeldungsTyp.Inspektion, new FenvitoDate(DateTime.Now), null, aktMaschine.RessourcenHeaderID).Count > 0)
                        return false;
                    else
                        return true;
                }
                else
                    return true;
            }
        }

        /// <summary>
        /// Same rule as ShowInspektionsHinweis, but for maintenance messages.
        /// </summary>
        private bool ShowWartungsHinweis
        {
            get
            {
                if (aktMaschine != null)
                {
                    //Wenn die Maschine Meldungen vom Typ Wartung hat, der noch nicht Abgelaufen ist,
                    //dann sollen keine Intervall HinwEnetze mehr angezeigt werden.
                    if (Meldung.GetMeldungen(PPS.Enumerations.MeldungsTyp.Wartung, new FenvitoDate(DateTime.Now), null, aktMaschine.RessourcenHeaderID).Count > 0)
                        return false;
                    else
                        return true;
                }
                else
                    return true;
            }
        }

        /// <summary>
        /// Enables the delete button only for a selected shift model row with a Tag while in edit
        /// mode. Löschen then takes its assignment branch.
        /// </summary>
        private void lvSchichtModell_GotFocus(object sender, EventArgs e)
        {
            if(lvSchichtModell.SelectedItems.Count>0 && editiermodus && lvSchichtModell.SelectedItems[0].Tag !=null)
            {
                buLöschen.Enabled = true;
                return;
            }
            buLöschen.Enabled = false;
            return; 
        }

        /// <summary>
        /// Same rule as on GotFocus, so changing the selected row inside the list updates the
        /// button too.
        /// </summary>
        private void lvSchichtModell_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvSchichtModell.SelectedItems.Count > 0 && editiermodus && lvSchichtModell.SelectedItems[0].Tag != null)
            {
                buLöschen.Enabled = true;
                return;
            }
            buLöschen.Enabled = false;
            return;
        }

        /// <summary>
        /// Keeps the order tracking control at half the tab height and gives the rest to the time
        /// list group.
        /// </summary>
        private void tabControl2_Resize(object sender, EventArgs e)
        {
            // Layout is suspended while the height changes. Example: a tab control 520 pixels high
            // gives 520 / 2 + 24 = 284 pixels. With integer division, 521 also gives 284.
            tabControl2.SuspendLayout();
            // The order tracking control takes half the tab height plus 24 pixels. The time list
            // fills the rest.
            ucAuftragsverfolgung.Size = new Size(ucAuftragsverfolgung.Size.Width, tabControl2.Size.Height / 2 + 24);
            tabControl2.ResumeLayout();
        }
        #endregion

        #region AUFRUFE
        /// <summary>
        /// Loads the machine with the given ID into aktMaschine and optionally requests edit mode
        /// at once.
        /// </summary>
        private void MaschineLaden(int id)
        {
            try{
                // The previous machine leaves edit mode before it is replaced.
                BearbeitenVerlassen(false);
                // If this constructor throws, the assignment does not happen and aktMaschine keeps
                // the previously loaded machine.
                this.aktMaschine = new Maschine(id);

                this.IntervallHinweis();
                // When pageflag is set, edit mode is requested right after loading. The flag is
                // reset in every case.
                if (pageflag) aktMaschine.QueryEditmode();
            }
            catch(ApplicationException ex){
                // On failure the form stays read-only and shows the error.
                Editiermodus(false);
                FenvitoEvents.Notification(ex);
            }
            pageflag = false;
        }

        /// <summary>
        /// Handles this form's own buttons: Meldungen, MKSR, Kopieren and Löschen. Every other
        /// button goes to the base form.
        /// </summary>
        protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
        {
            if (e.Button == buMaschMeldung)
            {
                // Enters edit mode first. The message entry opens only if MaskenLaden initialized
                // the Meldungen control, which needs maintenance data.
                Bearbeiten();
                if (ucMeldungen.IsInited)
                    ucMeldungen.MeldungEingeben();
            }
            else if (e.Button == buMSSR)
                Maschinenstundensatzrechnung();
            else if (e.Button == buKopieren)
            {
                // Any answer other than Yes, including Cancel, stops the copy.
                if (MessageBox.Show(Sprachtools.Translate("Wollen sie die aktuelle Maschine kopieren?"), Sprachtools.Translate("Frage"), MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
                    return;
                if (this.aktMaschine != null)
                {
                    try
                    {
                        // A new, still unsaved machine is saved first so that the copy has a
                        // persisted source.
                        if (aktMaschine.Editiermodus && aktMaschine.IsNew)
                        {
                            // If the save fails or the later prompt is declined, no copy is made.
                            if (!Speichern()) return;
                            if (!Speicherabfrage()) return;
                        }

                        // The source leaves edit mode so that only the copy remains being edited.
                        aktMaschine.LeaveEditmode();

                        // The source is kept because Neu replaces aktMaschine with the new empty
                        // machine that receives the copy.
                        Maschine quelle = aktMaschine;
                        Neu();
                        // The source copies its values into the new machine that Neu placed in
                        // aktMaschine.
                        quelle.Copy(aktMaschine);

                        // The copy's long text is shown before the controls are filled from the
                        // copy.
                        tabSprachenLangtext.MehrsprachenText = aktMaschine.LangBeschreibung;
                        MaskenLaden();
                        UpdateButtons();
                        tbNummer.Focus();
                        // Suppresses change events while the list row for the copy is filled.
                        isLoading = true;
                        ListViewItem lvi = maschinenSuchPanel1.ActiveListView.FindByTag(aktMaschine.ID);
                        // The placeholder row made by Neu gets the copied values, so the list
                        // shows the copy's number.
                        if (lvi != null) maschinenSuchPanel1.UpdateListView(lvi, aktMaschine);
                        isLoading = false;
                    }
                    catch (Exception ex)
                    {
                        // Any exception during the copy is shown as a notification. The source has
                        // already left edit mode at this point.
                        FenvitoEvents.Notification(ex);
                    }
                }
            }
            else if (e.Button == buLöschen)
            {
                // A future decommission date is moved back to today before deleting. This lets
                // Löschen treat the machine as ready for deletion.
                if (aktMaschine.DatumStillegung != null)
                {
                    if (aktMaschine.DatumStillegung.Date > dbConn.GetDate().Date)
                    {
                        aktMaschine.DatumStillegung = (FenvitoDate)dbConn.GetDate().Date;
                    }
                }

                // Löschen decides between deleting and decommissioning, based on the machine's
                // state.
                Löschen();
            }
            else
                base.OnToolbarButtonClick(e);
        }

        /// <summary>
        /// Shows the change history of this machine's record, identified by ID and number, as a
        /// modal dialog over the main window.
        /// </summary>
        protected override void ÄnderungsHistorie()
        {
            if (aktMaschine != null)
            {
                using (PPSHistoryAnzeigeDialog histDLG = new PPSHistoryAnzeigeDialog(HistoryTables.Maschine, aktMaschine.ID, aktMaschine.MaschinenNummer))
                {
                    histDLG.ShowDialog(FenvitoBaseForm.MainWindow);
                }
            }
        }
        /// <summary>
        /// Shows the change overview for the whole machine table as a modal dialog.
        /// </summary>
        protected override void ÄnderungsÜbersicht()
        {
            using (PPSÄnderungsübersichtFormular pps = new PPSÄnderungsübersichtFormular(HistoryTables.Maschine))
            {
                pps.ShowDialog(FenvitoBaseForm.MainWindow);
            }
        }

        // Maschinenstundensatzrechnung einleiten
        private void Maschinenstundensatzrechnung()
        {
            // Unsaved changes must be saved first. Cancelling the prompt stops the calculation.
            if (this.aktMaschine.Modified && !base.SpeicherabfrageOhneVerwerfen()) return;

            //Dialog laden
            PPS.Ressourcen.Maschinen.Maschinenstundensatzrechnung.MaschinenstundensatzrechnungDaten mssrDaten = new PPS.Ressourcen.Maschinen.Maschinenstundensatzrechnung.MaschinenstundensatzrechnungDaten(this.aktMaschine);
            // Prüfen returns false when the data is not enough for the calculation. The dialog is
            // then not opened.
            if (!mssrDaten.Prüfen(this)) return;
            // The dialog works on the data object built from the current machine.
            PPS.Ressourcen.Maschinen.Maschinenstundensatzrechnung.MaschinenstundensatzrechnungFormular mssrDlg = new PPS.Ressourcen.Maschinen.Maschinenstundensatzrechnung.MaschinenstundensatzrechnungFormular(mssrDaten);
            // If the dialog is cancelled, it is disposed and nothing is taken over.
            if (mssrDlg.ShowDialog() != DialogResult.OK) { mssrDlg.Dispose(); return; }

            //KalkSätze kommen immer mit
            this.tbKostenMinTA.Value = mssrDlg.Werte.Ta;
            // TA and TS go into the cost fields. DatenAusDialog copies them into the cost object
            // when the machine is saved.
            this.tbKostenMinTS.Value = mssrDlg.Werte.Ts;

            //Die anderen Daten können optional mit übernommen werden
            if (mssrDlg.WerteÜbernehmen)
            {
                // Values without a field on this form are written straight to the machine. The
                // others go into the controls and reach the machine through DatenAusDialog.
                this.aktMaschine.NutzungsdauerKalkulatorisch = mssrDlg.Werte.NutzungsdauerKalkulatorisch;
                this.aktMaschine.NutzungsdauerBilanziell = mssrDlg.Werte.NutzungsdauerBilanziell;
                this.aktMaschine.Anschaffungsjahr = mssrDlg.Werte.Anschaffungsjahr;
                this.aktMaschine.Anschaffungskosten = mssrDlg.Werte.Anschaffungskosten;
                this.aktMaschine.Wiederbeschaffungskosten = mssrDlg.Werte.Wiederbeschaffungskosten;
                this.aktMaschine.Schrottwert = mssrDlg.Werte.Schrottwert;
                this.aktMaschine.Zinssatz = mssrDlg.Werte.Zinssatz;
                // The unit controls receive plain values, so their current units stay as they are.
                this.ucBenutzungZeitJahr.Wert = mssrDlg.Werte.Laufzeit;
                this.ucRüstzeitProTag.Wert = mssrDlg.Werte.Rüstzeit;
                this.ucBearbeitungszeitProTag.Wert = mssrDlg.Werte.Bearbeitungszeit;
                this.dtbInstandKostenProJahr.Value = mssrDlg.Werte.InstandhaltungskostenProJahr;
                this.ucFlächenbedarf.Wert = mssrDlg.Werte.Flächenbedarf;
                this.dtbSonstKostenProJahr.Value = mssrDlg.Werte.SonstigeKostenProJahr;
                this.dtbStromverbrauchRüsten.Value = mssrDlg.Werte.StromverbrauchRüsten;
                this.dtbStromverbrauchBearbeiten.Value = mssrDlg.Werte.StromverbrauchBearbeiten;
                this.dtbSonstkostenProStundeRüsten.Value = mssrDlg.Werte.SonstigeKostenProStundeRüsten;
                this.dtbSonstkostenProStundeBearbeiten.Value = mssrDlg.Werte.SonstigeKostenProStundeBearbeiten;
            }
            // The dialog is disposed on the accept path too, after all values have been read.
            mssrDlg.Dispose();

            // Marks the record as changed, so these values are saved with the next Speichern.
            this.DatensatzWurdeVerändert();
        }
        #endregion Aufrufe

        #region Laden
        /// <summary>
        /// Sets the toolbar buttons from the machine state, edit mode and search selection. Several
        /// buttons set at the top are set again by the selection check below.
        /// </summary>
        protected override void UpdateButtons() {
            // Save and discard are available only for new or modified machines.
            bool enabled = (aktMaschine != null && (aktMaschine.Modified || aktMaschine.IsNew));
            // Example: an unchanged saved machine gives enabled = false, so both save and discard
            // are disabled.
            this.buVerwerfen.Enabled   = enabled;
            this.buSpeichern.Enabled   = enabled;
            
            // Later overwritten by the selection check below.
            this.buBearbeiten.Enabled  = aktMaschine != null && ! editiermodus;
            this.buMaschMeldung.Enabled = !(aktMaschine == null);
            // MKSR writes into the cost fields, so it is available only in edit mode.
            this.buMSSR.Enabled = aktMaschine != null && editiermodus;    

            // Without a selected row nothing can be edited, deleted or copied, and only new is
            // allowed.
            if(maschinenSuchPanel1.ActiveListView.SelectedItems.Count > 0)
            {
                // A new, unsaved machine cannot be deleted. Verwerfen removes it instead.
                this.buLöschen.Enabled = aktMaschine != null && !aktMaschine.IsNew && !editiermodus;
                buBearbeiten.Enabled = aktMaschine != null && !editiermodus;
                // Neu is enabled only when a machine is loaded for the selected row.
                buNeu.Enabled = !(aktMaschine == null);
                buKopieren.Enabled = (aktMaschine != null && !editiermodus);
            }
            else {
                buBearbeiten.Enabled = false;
                buLöschen.Enabled = false;
                buNeu.Enabled = true;
                buKopieren.Enabled = false;
            }
            // Lets the base form adjust the buttons for search mode.
            PrepareButtons(suche);
        }

        /// <summary>
        /// Fills the controls from aktMaschine. Outside edit mode only the selected tab is filled.
        /// In edit mode or after Neu every tab is filled.
        /// </summary>
        protected override void MaskenLaden()
        {
            // Edit mode is switched off while the controls are filled and restored at the end.
            // Every exit path must reach the final assignment.
            bool temp = editiermodus;
            editiermodus = false;
            // Without a machine, only the time filter controls below are changed.
            if (aktMaschine != null)
            {
                // When another tab is opened first, the status is still set so that the buttons
                // can evaluate it.
                if ((cobStatus.SelectedItem == null) && tabControl2.SelectedTab != tabPageStammdaten && !bearbeiten)
                {
                    // Example: the user opens Faktura first, so the status combo box is filled
                    // even though Stammdaten is not loaded.
                    cobStatus.SelectedItem = aktMaschine.StatusRessource;
                    UpdateButtons();
                }
                //Stammdaten
                if (this.tabControl2.SelectedTab == tabPageStammdaten || bearbeiten)
                {
                    this.tbBezeichnung.Text = aktMaschine.Bezeichnung;
                    this.tbNummer.Text = aktMaschine.MaschinenNummer;
                    this.tbMatchCode.Text = aktMaschine.MatchCode;
                    this.dateAngelegtAm.Value = aktMaschine.AngelegtAm;
                    this.dateStillgelegtDatum.FenvitoValue = aktMaschine.DatumStillegung;
                    this.dateLetzteAenderung.FenvitoValue = aktMaschine.LetzteÄnderung;
                    this.tbBemerkung.Text = aktMaschine.Bemerkung;
                    this.tbSerNum.Text = aktMaschine.SerienNummer;
                    this.rtbBemerkungHistory.Text = aktMaschine.BemerkungHistory;
                    this.cobStatus.SelectedItem = aktMaschine.StatusRessource;
                    this.ucWerkbereich.Organisationseinheit = aktMaschine.Werkbereich;
                    this.ucMaschinenbild.ImageData = aktMaschine.ImageData;
                    // The type picker gets the root of the machine's type. The sub-type picker
                    // gets the sub-type's own structure ID, or 0 when there is none.
                    if (aktMaschine.Typ != null) this.ucTyp.StrukturenID = aktMaschine.Typ.Root;
                    if (aktMaschine.UnterTyp != null) ucUnterTyp.StrukturenID = aktMaschine.UnterTyp.StrukturID;
                    else ucUnterTyp.StrukturenID = 0;
                    // Buttons are refreshed after the status is set, because the controls now show
                    // the loaded machine.
                    UpdateButtons();
                }
                //Faktura
                if (this.tabControl2.SelectedTab == tabPageFaktura || bearbeiten)
                {
                    // The cost and runtime values come from the machine and its cost object.
                    this.ucKSTPicker.Kostenstelle = this.aktMaschine.KST;
                    this.tbKostenMinTS.Value      = this.aktMaschine.Kostenobjekt.KostenTSMasch;
                    this.tbKostenMinTA.Value      = this.aktMaschine.Kostenobjekt.KostenTA;
                    this.tbKostenFix.Value        = this.aktMaschine.Kostenobjekt.KostenFix;
                    ucBenutzungZeitJahr.WertEinheit = this.aktMaschine.LaufzeitTageProJahr;
                    ucRüstzeitProTag.WertEinheit = this.aktMaschine.RüstenStundenProTag;
                    ucBearbeitungszeitProTag.WertEinheit = this.aktMaschine.BearbeitenStundenProTag;
                    ucFlächenbedarf.WertEinheit = this.aktMaschine.FlächenBedarfQm;
                    dtbStromverbrauchRüsten.Value = this.aktMaschine.StromRüsten;
                    dtbStromverbrauchBearbeiten.Value = this.aktMaschine.StromBearbeiten;
                    dtbSonstkostenProStundeRüsten.Value = this.aktMaschine.SonstigeKostenStundeRüsten;
                    dtbSonstkostenProStundeBearbeiten.Value = this.aktMaschine.SonstigeKostenStundeBearbeiten;
                    dtbSonstKostenProJahr.Value = this.aktMaschine.SonstigeKostenJahr;
                    dtbInstandKostenProJahr.Value = this.aktMaschine.InstandhaltungKostenJahr;
                    // The fixed asset is shown in its picker. ucAnlagegut_AuswahlGeändert and
                    // DatenAusDialog write it back.
                    ucAnlagegut.Anlagengut = this.aktMaschine.AnlagenGut;
                }
                //Information
                if (this.tabControl2.SelectedTab == tabPageInfo || bearbeiten)
                {
                    // The Meldungen control is only initialized when maintenance data exists.
                    // OnToolbarButtonClick checks IsInited for that reason.
                    if(aktMaschine.Wartungsdaten !=null)
                    {
                        ucMeldungen.Init(this.aktMaschine);
                        // editiermodus is false here because of the switch at the top of the
                        // method, so this call always passes false. Bearbeiten applies the real
                        // mode afterwards.
                        ucMeldungen.SetEditable(editiermodus);
                    }
                }                  
                //Planung --> Schichtmodell gebündelt anzeigen in der Zeitplanung
                if( tabControl2.SelectedTab == tabPagePlanung || bearbeiten )
                {  
                    // The shift model list is rebuilt every time the Planung tab is filled.
                    LadenSchichtModell();
                }
                //Aufträge
                if ((!isLoadAufträge && this.tabControl2.SelectedTab == tabPageAuftraege) || bearbeiten)
                {
                    // Fills the order list and then the time list. isLoadAufträge prevents a
                    // second load until another machine is selected.
                    ucAuftragsverfolgung.Fill();
                    ZeiterfassungBerechnen();
                    isLoadAufträge = true;
                }
                //Dokumente
                if (this.tabControl2.SelectedTab == tabPageDokumente || bearbeiten)
                {
                    // Activates the document control for this machine and shows its long text.
                    InitDokumente();
                    tabSprachenLangtext.MehrsprachenText = aktMaschine.LangBeschreibung;
                }
                //Kapazität
                if (tabControl2.SelectedTab == tabPagePlanung || bearbeiten)
                {
                    // Print is enabled only together with the capacity overview, which gives
                    // Drucken its date.
                    this.buDrucken.Enabled = true;
                    ucKapazitätsÜbersicht.tmpIressource = null;
                    ucKapazitätsÜbersicht.InitKapazitätsÜbersicht(aktMaschine);
                }
                else
                {
                    this.buDrucken.Enabled = false;
                }
            }
            // The time filters and the time list are unprotected on every call, so they stay
            // usable outside edit mode.
            cbZeitArchAusblenden.Protected = false;
            cbZeitNurEingesteuerte.Protected = false;
            cbZeitNurLaufend.Protected = false;
            cbZeitNurBearb.Protected = false;
            cbZeitNurRüst.Protected = false;
            ucZeitVon.Protected = false;
            ucZeitBis.Protected = false;
            vlvZeiterfassung.Protected = false;
            // Restores the edit mode saved at the top of the method. This line is reached on every
            // path, because the method has no early return.
            editiermodus = temp;
        }

        /// <summary>
        /// Shows the long text and activates the document control for the current machine.
        /// </summary>
        private void InitDokumente()
        {
            tabSprachenLangtext.MehrsprachenText = aktMaschine.LangBeschreibung;
            // The document path object gives the storage location used for machine resources.
            DocPfad docPfad = new DocPfad(user);
            // The documents are tied to the resource header ID of the machine.
            docControl.Activate(aktMaschine.RessourcenHeaderID, aktMaschine.Nummer.ToString(), docPfad.PPS_Ressourcen, 1);
        }

        /// <summary>
        /// Rebuilds the shift model list from the machine's data table. Each row carries a
        /// SchichtModellHistorySet in its Tag.
        /// </summary>
        private void LadenSchichtModell()
        {
            // The list is emptied first, so each call shows exactly the rows currently stored.
            lvSchichtModell.Empty();
            WindowsControlLibrary.Data.FenvitoDataTable dt = aktMaschine.DataTablelvSchichtModell();
            int position = 1;
            foreach (WindowsControlLibrary.Data.FenvitoDataRow dtrow in dt)
            {
                // The string array is sized to the number of columns, so SubItems exist for every
                // column index used below.
                ListViewItem lviSM = new ListViewItem(new string[lvSchichtModell.Columns.Count]);
                SchichtModellHistorySet sms = new SchichtModellHistorySet();
                SchichtModell sm = new SchichtModell(true);

                sm.Nummer = dtrow.GetInt32("AModellNummer").ToString();
                sm.Bezeichnung = dtrow.GetString("aBezeichnung");
                sm.ID = dtrow.GetInt32("SchichtModellID");

                sms.SchichtModellHistorySetID = dtrow.GetInt32("SchichtModellHistorySetID");
                // The set ID comes from the machine, not from the row.
                sms.SchichtModellSetID = aktMaschine.SchichtModellSetID;
                sms.Eintrittsdatum = dtrow.GetFenvitoDate("Eintrittsdatum");
                sms.Austrittsdatum = dtrow.GetFenvitoDate("Austrittsdatum");
                sms.Anfangsschicht = dtrow.GetString("Anfangsschicht");
                sms.AktSchichtModell = sm;

                // Löschen and lvSchichtModell_ItemBearbeiten read this Tag back to find the
                // assignment.
                lviSM.Tag = sms;
                // Positions are 1-based and follow the order of the data table rows.
                lviSM.SubItems[chPos.Index].Text = position.ToString();
                lviSM.SubItems[chName.Index].Text = dtrow.GetString("aBezeichnung");
                // The start date is shown in short local format.
                lviSM.SubItems[chDVon.Index].Text = dtrow.GetFenvitoDate("Eintrittsdatum").Date.ToShortDateString();
                // The end date column stays empty for an assignment without an exit date.
                if(dtrow.GetFenvitoDate("Austrittsdatum") != null)
                lviSM.SubItems[chDBis.Index].Text = Sprachtools.Translate(("{0}"), dtrow.GetFenvitoDate("Austrittsdatum").Date.ToShortDateString());
                // The model number column shows the raw string from the row.
                lviSM.SubItems[chSchichtmodellNr.Index].Text = dtrow.GetString("AModellNummer");

                lviSM.SubItems[chAnfangsschicht.Index].Text = dtrow.GetString("Anfangsschicht"); 
                lvSchichtModell.Items.Add(lviSM);
                position++;
            }
        }

        /// <summary>
        /// Refreshes the search list row of the current machine with its saved values.
        /// </summary>
        private void UpdateListView()
        {   
            // inserting is set before the row is looked up and changed, and cleared afterwards.
            inserting = true;
            // The inserting guard keeps the row update from triggering a reload of the machine.
            ListViewItem lvi = maschinenSuchPanel1.ActiveListView.FindByTag(aktMaschine.ID);
            if (lvi != null)
            {
                maschinenSuchPanel1.UpdateListView(lvi, aktMaschine);
            }
            inserting = false;
        }
        #endregion

        #region EVENTS
        /// <summary>
        /// Loads the newly selected tab's data only for a saved, unchanged machine outside edit
        /// mode. In edit mode every tab is already filled, and reloading would overwrite the input.
        /// </summary>
        private void tabControl2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Nur auf Tabseiten aktiv
            if (aktMaschine != null && !aktMaschine.IsNew && !aktMaschine.Modified && !bearbeiten)
                MaskenLaden();
        }
        //Neu Schichtmodell zuordnen
        private void lvSchichtModell_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            // Opens the assignment dialog for this machine.
            PPS.Ressourcen.Maschinen.SchichtModellZuordnungDialog smDLG = new PPS.Ressourcen.Maschinen.SchichtModellZuordnungDialog(aktMaschine.ID);
            if(smDLG.ShowDialog() == DialogResult.OK)
            {
                SchichtModellHistorySet gewählteSchichtModellHistorySet = smDLG.GewaehlteSchichtModellHistorySet;
                // A dialog that returns OK without a set saves nothing.
                if (gewählteSchichtModellHistorySet != null)
                {
                    // The chosen set is saved to this machine's shift model set. The list is then
                    // reloaded from the database.
                    gewählteSchichtModellHistorySet.SchichtModellHistorySetSave(aktMaschine.SchichtModellSetID);
                    LadenSchichtModell();
                }
            }
        }
        //Schichtmodell löschen
        private void lvSchichtModell_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            // Delegates to Löschen, which deletes an assignment only in edit mode with the list
            // focused and a row selected.
            Löschen();
        }
        //Schichtmodell bearbeiten
        private void lvSchichtModell_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            // Keeps the edited assignment's ID across the dialog.
            int temp =0;
            // Outside edit mode, activating a row does nothing.
            if(editiermodus)
            {
               //wenn ein Schichtmodell aus der Liste gewählt wurde, soll es editieren werden
               //zusätzlich das Austrittsdatum mitgeschickt (wird in SchichtModellZuordnungDialog geholt)
               //schichtmodellHistoryID Zwischengespeichert um danach mit Update wieder den Wert zu zuweisen.
               SchichtModellHistorySet edited = (SchichtModellHistorySet)lvSchichtModell.Items[lvSchichtModell.SelectedIndices[0]].Tag;
               // The ID is kept because the dialog returns a set without it. It is put back before
               // the update so the existing record is changed.
               temp = edited.SchichtModellHistorySetID;

               // The dialog opens with the current assignment and the machine ID.
               PPS.Ressourcen.Maschinen.SchichtModellZuordnungDialog smDLG = new PPS.Ressourcen.Maschinen.SchichtModellZuordnungDialog(edited, aktMaschine.ID);
               if (smDLG.ShowDialog() == DialogResult.OK)
               {
                   SchichtModellHistorySet gewählteSchichtModellHistorySet = smDLG.GewaehlteSchichtModellHistorySet;
                   gewählteSchichtModellHistorySet.SchichtModellHistorySetID = temp;
                   // Updates the existing record under the restored ID, then rebuilds the list.
                   gewählteSchichtModellHistorySet.SchichtModellHistorySetUpdate();
                   LadenSchichtModell();
               }
            }
        }
        #endregion

        #region INTERVALL
        private void IntervallHinweis()
        {
        }
        #endregion

        #region ZEITERFASSUNG
        /// <summary>
        /// Builds the time list query for the current machine and filters, starts the virtual list,
        /// and shows the summed time. The progress bar opens at the start and is closed in finally.
        /// </summary>
        private void ZeiterfassungBerechnen()
        {
            try
            {
                // The progress bar opens before the null check. The finally block closes it on the
                // early returns as well.
                ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("lade Auftragsdaten..."));
                // The total label is cleared first, so an early return leaves it empty instead of
                // showing the previous machine's total.
                lbZeitSummiert.Text = "";
                
                if (aktMaschine == null) return;

                string sql1;
                string sql2;
                string sql3 = "";
                // Rüst and Bearbeitung filters are mutually exclusive, which the checkbox handlers
                // enforce. sql1 filters timer rows and sql2 filters BDE status rows for the same
                // time kind.
                if (cbZeitNurRüst.Checked)
                {
                    sql1 = "btarunning=1 OR tasec>0";
                    sql2 = "estatus=" + PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Rüstzeit.ID;
                }
                else if (cbZeitNurBearb.Checked)
                {
                    sql1 = "btsmaschinerunning=1 OR tsmaschsec>0";
                    sql2 = "estatus=" + PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Zeiterfassung.ID;
                }
                else
                {
                    sql1 = "btsmaschinerunning=1 OR tsmaschsec>0 OR btarunning=1 OR tasec>0";
                    sql2 = "estatus=" + PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Zeiterfassung.ID + " OR estatus=" + PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Rüstzeit.ID;
                }

                // Unless only timers without BDE are wanted, positions that have matching BDE
                // status entries on this machine within the date range are also listed.
                if (!cbZeitNurLaufend.Checked)
                    sql3 = "OR fap.positionid IN (SELECT DISTINCT positionid FROM arbeitsgangstatus WHERE maschinenid=" + aktMaschine.ID +
                        (dtZeitVon != default(DateTime) ? " AND dateeintrag >=" + DbTools.DateTimeToDBValueApostr(dtZeitVon) : "") +
                        (dtZeitBis != default(DateTime) ? " AND dateeintrag <" + DbTools.DateTimeToDBValueApostr(dtZeitBis.AddDays(1)) : "") +
                        " AND (" + sql2 + "))";

                // New, unsaved machines (ID 0) produce no query.
                if (aktMaschine == null || aktMaschine.ID == 0) return;
                
                // Selects distinct order positions of type 1 whose work step has beigenleistbar =
                // 1, and whose position has timer rows on this machine matching sql1 or BDE rows
                // from sql3. Archive and status filters are added to the position join only when
                // their checkboxes are set.
                string command = "SELECT DISTINCT fa.aauftragnummer, fa.estatus, t.atechnologienummer, t.abezeichnung AS techbez, fap.apositionsnummer,"
                    + "ag.aarbeitsgangnummer, ag.abezeichnung AS agbez, fap.positionid, fa.auftragid, fa.eart, 1 FROM fertigungsauftrag fa JOIN fertigungsauftragsposition fap ON fa.auftragid=fap.auftragid AND fap.etyp=1 "
                    + (cbZeitArchAusblenden.Checked ? "AND fa.barchiv=0 " : "")
                    + (cbZeitNurEingesteuerte.Checked ? "AND fa.estatus=" + PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Eingesteuert.ID + " " : "")
                    + "JOIN arbeitsgang ag ON ag.arbeitsgangid=fap.komponentenid AND ag.beigenleistbar=1 AND (fap.positionid IN (SELECT DISTINCT positionid "
                    + "FROM fertigungsauftragpositionzeiterfassung WHERE maschine=" + aktMaschine.ID + " AND (" + sql1 + "))" + sql3
                    + ") JOIN technologie t ON fa.originaltechnologieid = t.technologieid";

                // The total is reset before Init, because QueryItem adds to it for each row
                // filled.
                zeiterfassungGesamt = 0;
                // Starts the virtual list with the query, sorted by the order number column. Each
                // row it fills calls vlvZeiterfassung_QueryItem.
                vlvZeiterfassung.Init(Benutzerverwaltung.User.Current.Datenbankverbindung, command, "aauftragnummer", 150);
                // Shows the total that QueryItem built up while Init filled the rows. It covers
                // only items queried up to this point.
                lbZeitSummiert.Text = WertEinheit.Time2String((uint)zeiterfassungGesamt, 0, 13);
            }
            finally
            {
                // Runs on every exit, including the early returns above.
                ProgressDialogAsync.DisposeProgressbar();
            }
            
        }

        /// <summary>
        /// Fills one time list row: order and work step texts, timer seconds without BDE, BDE time,
        /// total, and the start of any running timer.
        /// </summary>
        private void vlvZeiterfassung_QueryItem(ListViewItem lvi, DataRecordEx dr)
        {
            string sql1;
            string sql2;
            int i;
            DateTime dtt;
            // "Now" is the database time, so running timers are measured against the server clock.
            DateTime datum = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
            // MaxValue marks "no running timer found". The chZE column then shows "nein".
            DateTime datumVon = DateTime.MaxValue;
            int zeit=0;

            // This must build the same filters as ZeiterfassungBerechnen. Otherwise the rows
            // listed and the times summed per row would disagree.
            if (cbZeitNurRüst.Checked)
            {
                sql1 = "btarunning=1 OR tasec>0";
                sql2 = "estatus=" + PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Rüstzeit.ID;
            }
            else if (cbZeitNurBearb.Checked)
            {
                sql1 = "btsmaschinerunning=1 OR tsmaschsec>0";
                sql2 = "estatus=" + PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Zeiterfassung.ID;
            }
            else
            {
                sql1 = "btsmaschinerunning=1 OR tsmaschsec>0 OR btarunning=1 OR tasec>0";
                sql2 = "estatus=" + PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Zeiterfassung.ID + " OR estatus=" +PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Rüstzeit.ID;
            }
            lvi.SubItems[chFA.Index].Text = Sprachtools.Translate("{0}{1}", PPS.Fertigungsaufträge.Enum.FertigungsauftragArt.GetAuftragArtKürzel(dr.GetInt32("eart")), dr.GetString("aauftragnummer"));
            // The order ID is stored in this Tag. Both context menu handlers read it.
            lvi.SubItems[chFA.Index].Tag = dr.GetInt32("auftragid");
            lvi.SubItems[chStatus.Index].Text = PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.GetByID(dr.GetInt32("estatus")).Bezeichnung_Translate;
            lvi.SubItems[chTechNr.Index].Text = dr.GetString("atechnologienummer");
            lvi.SubItems[chTechBez.Index].Text = dr.GetString("techbez");
            lvi.SubItems[chAGNr.Index].Text = dr.GetString("aarbeitsgangnummer");
            lvi.SubItems[chAGBez.Index].Text = dr.GetString("agbez");
            lvi.SubItems[chFAP.Index].Text = dr.GetString("apositionsnummer");
            // The position ID is stored in this Tag. miZEabschließen_Click uses it to fetch the
            // position.
            lvi.SubItems[chFAP.Index].Tag = dr.GetInt32("positionid");
            int summeOhneBDE = 0;
            // The offset applies only when the range end plus one day already lies in the past.
            // With no end date, or one reaching today, running timers count up to now.
            if (dtZeitBis != default(DateTime) && dtZeitBis.AddDays(1) < datum)
            {
                TimeSpan st = datum.Subtract(dtZeitBis);
                // Negative offset of the seconds between the "bis" date and now. It starts the
                // per-row sum so that a timer still running past the range end is cut back to the
                // range. Example: "bis" was 10 days ago, so the sum starts at -864000 s and a
                // timer started 12 days ago adds about +1036800 s, leaving roughly 2 days.
                summeOhneBDE = (int)(-st.Ticks/10000000);
            }
            // Reads this position's timer rows on this machine with the same sql1 as the main
            // query.
            using (IDataReaderEx drTmp = dbConn.getResultReaderEx("SELECT * FROM fertigungsauftragpositionzeiterfassung WHERE positionid=" +dr.GetInt32("positionid") + " AND maschine=" + aktMaschine.ID + " AND (" + sql1 + ")"))
            {
                // The per-row sum starts at the offset, which is 0 or negative.
                i = summeOhneBDE;
                while (drTmp.Read())
                {
                    // Setup time is skipped when only processing time is wanted.
                    if (!((CheckBox)cbZeitNurBearb).Checked)
                    {
                        if (drTmp.GetNullsafeInt("btarunning") == 1)
                        {
                            dtt = drTmp.GetDateTime("datetimestartta");
                            // Only a set start time in the past adds running time.
                            if (dtt != default(DateTime) && dtt < datum)
                            {
                                TimeSpan s = datum.Subtract(dtt);
                                // Ticks are 100 ns units, so dividing by 10,000,000 gives whole
                                // seconds. Example: 90 minutes gives 54,000,000,000 ticks, which
                                // is 5400 s.
                                i += (int)(s.Ticks / 10000000);
                                if (dtt < datumVon) datumVon = dtt;
                            }
                        }
                        // Recorded setup seconds are added whether a timer is running or not. A
                        // NULL value reads as 0.
                        i += drTmp.GetNullsafeInt("tasec");
                    }
                    // Processing time is skipped when only setup time is wanted.
                    if (!((CheckBox)cbZeitNurRüst).Checked)
                    {
                        if (drTmp.GetNullsafeInt("btsmaschinerunning") == 1)
                        {
                            dtt = drTmp.GetDateTime("datetimestarttsmaschine");
                            if (dtt != default(DateTime) && dtt < datum)
                            {
                                TimeSpan s = datum.Subtract(dtt);
                                // Same tick-to-seconds conversion for a running machine timer. The
                                // earliest running start is kept in datumVon for the
                                // "Zeiterfassung läuft" column.
                                i += (int)(s.Ticks / 10000000);
                                if (dtt < datumVon) datumVon = dtt;
                            }
                        }
                        // Recorded processing seconds are added the same way.
                        i += drTmp.GetNullsafeInt("tsmaschsec");
                    }
                }
                // A sum that stays at or below zero, for example when the negative offset
                // outweighs the recorded seconds, adds nothing. This keeps the Convert.ToUInt32
                // below from receiving a negative value.
                if (i > 0) zeit += i;
            }

            // The timer time without BDE is formatted as text.
            lvi.SubItems[chOhneBDE.Index].Text = WertEinheit.Time2String(Convert.ToUInt32(zeit), 0, 13);
            // Shows "seit" followed by the earliest running start, or "nein" when no running timer
            // was found.
            lvi.SubItems[chZE.Index].Text = (datumVon != DateTime.MaxValue ? Sprachtools.Translate("seit {0}",datumVon.ToString()) : Sprachtools.Translate("nein"));
            // Accumulator for this row's BDE times, in the Sekunde unit.
            WertEinheit zBDE = new WertEinheit(Sekunde);
            // When only timers without BDE are wanted, the BDE sum stays at its starting value.
            if (!((CheckBox)cbZeitNurLaufend).Checked)
            {
                // Uses the same date range as the main query's sql3. Example: a "bis" date of the
                // 31st gives dateeintrag before the 1st of the next month.
                using (IDataReaderEx dr2 = dbConn.getResultReaderEx("SELECT positionen, positionenwe FROM arbeitsgangstatus WHERE positionid=" + dr.GetInt32("positionid") + " AND maschinenid=" + aktMaschine.ID
                    + ((dtZeitVon != default(DateTime)) ? " AND dateeintrag >=" + DbTools.DateTimeToDBValueApostr(dtZeitVon) : "") + ((dtZeitBis != default(DateTime)) ? " AND dateeintrag <" + DbTools.DateTimeToDBValueApostr(dtZeitBis.AddDays(1)) : "")
                    + " AND (" + sql2 + ") AND positionenwe IS NOT NULL"))
                {
                    while (dr2.Read())
                    {
                        // Rows whose value cannot be read as a WertEinheit are skipped, so one bad
                        // row does not fail the whole list item.
                        try { zBDE += WE.GetWertEinheit(dr2, "positionen"); }
                        catch { }
                    }
                }
            }
            // The summed values are converted to seconds before the uint casts below. Time2String
            // receives seconds for both the BDE time and the total.
            zBDE.ConvertTo(Sekunde);
            lvi.SubItems[chBDE.Index].Text = WertEinheit.Time2String((uint)zBDE.Wert, 0, 13);
            // The total column is the BDE time plus the timer time, both in seconds.
            lvi.SubItems[chGesamt.Index].Text = WertEinheit.Time2String((uint)zBDE.Wert + (uint)zeit, 0, 13);
            // Running total across all rows that QueryItem has filled. ZeiterfassungBerechnen
            // resets it to 0 before Init and shows it afterwards.
            zeiterfassungGesamt += (int)zBDE.Wert + zeit;

            // The machine ID is stored in the total column's Tag.
            lvi.SubItems[chGesamt.Index].Tag = aktMaschine.ID;
        }
        #endregion

        // Auswahlmenü für Maschinen Typen
        private void ucUnterTyp_AuswahlGeändert(object sender, EventArgs e)
        {
            // Records the sub-type change in the machine's history and takes over the new sub-type
            // right away, before any save.
            if (aktMaschine != null && aktMaschine.UnterTyp != null)
            {
                // The history entry and the taking over of the sub-type are skipped when the
                // picker's StrukturenID is 3.
                if(ucUnterTyp.StrukturenID != 3)
                {
                    // History is switched on before the entry, so the old and new descriptions are
                    // recorded.
                    aktMaschine.History.Enabled = true;
                    aktMaschine.History.AddEntry(new HistoryCheckEntry(aktMaschine.UnterTyp.Bezeichnung, ucUnterTyp.Struktur.Bezeichnung, "Untertyp"));
                    aktMaschine.UnterTyp = ucUnterTyp.Struktur;
                }
            }            
        }
        // Auswahlmenü für Maschinen Typen
        private void ucUnterTyp_Validating(object sender, CancelEventArgs e)
        {
            // Repeats the same history entry and sub-type assignment when the picker is validated.
            if (aktMaschine != null && aktMaschine.UnterTyp != null)
            {
                if (ucUnterTyp.StrukturenID != 3)
                {
                    aktMaschine.History.Enabled = true;
                    aktMaschine.History.AddEntry(new HistoryCheckEntry(aktMaschine.UnterTyp.Bezeichnung, ucUnterTyp.Struktur.Bezeichnung, "Untertyp"));
                    aktMaschine.UnterTyp = ucUnterTyp.Struktur;
                }
            }
        }

        //context menu
        protected override void OnContextMenuAnpassen(WindowsControlLibrary.FenvitoListView lv)
        {
            // Adds a separator and the Verwendung entry only to the search list's menu, and only
            // while a machine is loaded.
            if (maschinenSuchPanel1.ActiveListView == lv && aktMaschine != null)
            {
                this.itemMenu.MenuItems.Add("-");
                this.itemMenu.MenuItems.Add("Verwendung", new System.EventHandler(this.miVerwendung_Click));
            }
        }

        //Maschinen Verwendung anzeigen mit Anzahl
        private void miVerwendung_Click(object sender, System.EventArgs e)
        {
            // Shows where the machine's resource header is used, as a modal dialog.
            using (RessourcenVerwendungsDlg dlg = new RessourcenVerwendungsDlg(aktMaschine.RessourcenHeaderID))
            {
                dlg.ShowDialog();
            }
        }


        //Zeiterfassung abschließen
        private void miZEabschließen_Click(object sender, EventArgs e)
        {
            // Activating a row in the time list also runs this handler. Nothing happens without a
            // selected row or a machine.
            if(vlvZeiterfassung.SelectedItems.Count == 0 || aktMaschine == null) return;

            ListViewItem lvi = vlvZeiterfassung.SelectedItems[0];
            PPS.Fertigungsaufträge.Fertigungsauftrag fa = null;
            // Passed to the dialog. It is true only when the order entered edit mode.
            bool asyncProgressbar = false;
            try
            {
                 // The FA column Tag holds the order ID. The position column Tag holds the
                 // position ID.
                 int auftragid = (int)vlvZeiterfassung.SelectedItems[0].SubItems[chFA.Index].Tag;
                 fa = new PPS.Fertigungsaufträge.Fertigungsauftrag(auftragid);
                 // QueryEditmode may throw. The catch then takes the order out of edit mode again.
                 fa.QueryEditmode();

                 ProgressDialogAsync.DisposeProgressbar();
                 // Marks that edit mode was obtained, which is passed to the dialog. If an
                 // exception occurs the order leaves edit mode again and the flag stays false.
                 asyncProgressbar = true;
            }
            catch (Exception)
            {
                ProgressDialogAsync.DisposeProgressbar();   
                if (fa != null)
                {
                    fa.LeaveEditmode();
                }
            }
            // Also runs when QueryEditmode failed: fa exists, and asyncProgressbar stays false for
            // the dialog.
            if (fa != null)
            {
                // The position comes from the Tag of the position column. The row's order text is
                // passed along.
                ZeiterfassungAbschließenDlg dlg = new ZeiterfassungAbschließenDlg(fa.GetPosition((int)lvi.SubItems[chFAP.Index].Tag), null, aktMaschine, lvi.SubItems[chFA.Index].Text, asyncProgressbar);
                dlg.ShowDialog(this);
                dlg.Dispose();
                // The list is recomputed after the dialog so that closed time records disappear or
                // change.
                this.ZeiterfassungBerechnen();
                // The order leaves edit mode after the list has been recomputed.
                fa.LeaveEditmode();
                ProgressDialogAsync.DisposeProgressbar();
            }
        }

        // FA öffnen
        private void miFAöffnen_Click(object sender, EventArgs e)
        {
            // Nothing happens without a selected row in the time list.
            if (vlvZeiterfassung.SelectedItems.Count == 0) return;

            PPS.Fertigungsaufträge.Fertigungsauftrag fa = null;
            try
            {
                int auftragid = (int)vlvZeiterfassung.SelectedItems[0].SubItems[chFA.Index].Tag;
                fa = new PPS.Fertigungsaufträge.Fertigungsauftrag(auftragid);
                // The order is put into edit mode before the edit form opens.
                fa.QueryEditmode();

                // The progress bar is closed before the modal edit form opens.
                ProgressDialogAsync.DisposeProgressbar();
                using (PPS.Fertigungsaufträge.FertigungsauftragEditForm dlg = new PPS.Fertigungsaufträge.FertigungsauftragEditForm(fa))
                {
                    dlg.ShowDialog(this);
                }

            }
            catch (Exception ex)
            {
                ProgressDialogAsync.DisposeProgressbar();
                if (fa != null)
                {
                    // On failure the order is released again so that it does not stay locked in
                    // edit mode.
                    fa.InEditFormGeladen = false;
                    fa.LeaveEditmode();
                }
                // Any exception while loading or showing the order is reported after the cleanup.
                FenvitoEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Writes the chosen fixed asset to the machine right away. DatenAusDialog sets it again
        /// when saving.
        /// </summary>
        private void ucAnlagegut_AuswahlGeändert(object sender, EventArgs e)
        {
            if (aktMaschine != null )
            {
                aktMaschine.AnlagenGut = ucAnlagegut.Anlagengut;
            }
        }
        //zeiterfassung erfassung ausblenden
        private void cbZeitArchAusblenden_CheckedChanged(object sender, EventArgs e)
        {
            // Recomputes the time list unless IsLoading is set, for example by the Rüst and
            // Bearbeitung handlers below.
            if(!IsLoading)ZeiterfassungBerechnen();
        }

        //nur eingesteuerte Aufträge anzeigen
        private void cbZeitNurEingesteuerte_CheckedChanged(object sender, EventArgs e)
        {
            // Recomputes the time list when the "only released orders" filter changes, with the
            // same IsLoading guard.
            if (!IsLoading) ZeiterfassungBerechnen();
        }
        //nur Zeitmeldungen anzeigen, die noch nicht durch ein BDE erfasst wurden
        private void cbZeitNurLaufend_CheckedChanged(object sender, EventArgs e)
        {
            // Recomputes the time list when the "without BDE" filter changes. That filter also
            // removes sql3 and the BDE query.
            if (!IsLoading) ZeiterfassungBerechnen();
        }
        //nur Bearbeitungszeiten anzeigen
        private void cbZeitNurBearb_CheckedChanged(object sender, EventArgs e)
        {
            // Skips changes caused by the Rüst handler, which unchecks this box while IsLoading is
            // set.
            if (IsLoading) return;
            // IsLoading blocks re-entry. Unchecking the Rüst box from here would otherwise
            // recompute a second time.
            IsLoading = true;
            if (cbZeitNurBearb.Checked)
            {
                // Unchecking the other box fires its CheckedChanged, which returns at once because
                // of IsLoading.
                cbZeitNurRüst.Checked = false;
            }
            // Recomputes once with the final state of both boxes, then releases the guard.
            ZeiterfassungBerechnen();
            IsLoading = false;
        }
        //nur Rüstzeiten anzeigen
        private void cbZeitNurRüst_CheckedChanged(object sender, EventArgs e)
        {
            // Skips changes caused by the Bearbeitung handler.
            if (IsLoading) return;
            // Same guard as for the Bearbeitung box, so that only one of the two filters is ever
            // active.
            IsLoading = true;
            if (cbZeitNurRüst.Checked)
            {
                // Unchecks the Bearbeitung box so the two filters are not active together.
                cbZeitNurBearb.Checked = false;
            }
            // Recomputes once, then releases the guard.
            ZeiterfassungBerechnen();
            IsLoading = false;
        }
        //erfasste Zeitmeldung  von
        private void ucZeitVon_Leave(object sender, EventArgs e)
        {
            // Also called directly from InitForm, where dtZeitVon takes over the first day of the
            // month.
            if (IsLoading) return;
            // Recomputes only when the stored date actually changes. Clearing the field removes
            // the lower bound.
            if (ucZeitVon.FenvitoValue == null)
            {
                // Recomputes only if there was a lower bound before.
                if (dtZeitVon != default(DateTime))
                {
                    dtZeitVon = default(DateTime);
                    ZeiterfassungBerechnen();
                }
            }
            else if (dtZeitVon != ucZeitVon.FenvitoValue.Date)
            {
                // Example: "von" set to the 20th while "bis" is the 15th moves "bis" to the 20th
                // before recomputing.
                dtZeitVon = ucZeitVon.FenvitoValue.Date;
                // A "von" date after "bis" moves "bis" up to it, so the range is never inverted.
                if (dtZeitBis != default(DateTime) && dtZeitVon > dtZeitBis)
                {
                    dtZeitBis = dtZeitVon;
                    ucZeitBis.FenvitoValue = new FenvitoDate(dtZeitBis);
                }
                ZeiterfassungBerechnen();
            }
        }

        /// <summary>
        /// Takes over the upper bound of the time range and recomputes only when it changes.
        /// </summary>
        private void ucZeitBis_Leave(object sender, EventArgs e)
        {
            if (IsLoading) return;
            // Clearing the field removes the upper bound, and the list is recomputed only if one
            // was set.
            if (ucZeitBis.FenvitoValue == null)
            {
                if (dtZeitBis != default(DateTime))
                {
                    dtZeitBis = default(DateTime);
                    ZeiterfassungBerechnen();
                }
            }
            else if (dtZeitBis != ucZeitBis.FenvitoValue.Date)
            {
                // Example: "bis" set to the 5th while "von" is the 10th moves "von" to the 5th.
                dtZeitBis = ucZeitBis.FenvitoValue.Date;
                // A "bis" date before "von" moves "von" down to it.
                if (dtZeitVon != default(DateTime) && dtZeitVon > dtZeitBis)
                {
                    dtZeitVon = dtZeitBis;
                    ucZeitVon.FenvitoValue = new FenvitoDate(dtZeitVon);
                }
                ZeiterfassungBerechnen();
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Disposes the component container, which holds imageList1, only on explicit disposal.
            // The base form then cleans up the rest.
            if( disposing )
            {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaschinenFormular));
            this.tabControl2 = new WindowsControlLibrary.FenvitoTabControl();
            this.tabPageStammdaten = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label38 = new System.Windows.Forms.Label();
            this.dateStillgelegtDatum = new WindowsControlLibrary.FenvitoDatePicker();
            this.label11 = new WindowsControlLibrary.FenvitoLabel();
            this.label10 = new WindowsControlLibrary.FenvitoLabel();
            this.dateLetzteAenderung = new WindowsControlLibrary.FenvitoDatePicker();
            this.dateAngelegtAm = new WindowsControlLibrary.FenvitoDatePicker();
            this.label9 = new WindowsControlLibrary.FenvitoLabel();
            this.label8 = new WindowsControlLibrary.FenvitoLabel();
            this.cobStatus = new WindowsControlLibrary.FenvitoComboBox();
            this.rtbBemerkungHistory = new WindowsControlLibrary.FenvitoRichTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ucMaschinenbild = new WindowsControlLibrary.PictureHolder();
            this.ucWerkbereich = new PPS.OrganisationseinheitPicker();
            this.label16 = new WindowsControlLibrary.FenvitoLabel();
            this.ucUnterTyp = new WindowsControlLibrary.SpecialControls.StrukturenPicker();
            this.ucTyp = new WindowsControlLibrary.SpecialControls.StrukturenPicker();
            this.label7 = new WindowsControlLibrary.FenvitoLabel();
            this.label6 = new WindowsControlLibrary.FenvitoLabel();
            this.labBezeichnung = new WindowsControlLibrary.FenvitoLabel();
            this.tbMatchCode = new WindowsControlLibrary.FenvitoTextBox();
            this.label5 = new WindowsControlLibrary.FenvitoLabel();
            this.tbSerNum = new WindowsControlLibrary.FenvitoTextBox();
            this.tbNummer = new WindowsControlLibrary.FenvitoTextBox();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.labSeriennummer = new WindowsControlLibrary.FenvitoLabel();
            this.tbBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
            this.tbBemerkung = new WindowsControlLibrary.FenvitoRichTextBox();
            this.label12 = new WindowsControlLibrary.FenvitoLabel();
            this.tabPagePlanung = new System.Windows.Forms.TabPage();
            this.focusableGroupBox1 = new WindowsControlLibrary.FocusableGroupBox();
            this.lvSchichtModell = new WindowsControlLibrary.EditableListView();
            this.chPos = new System.Windows.Forms.ColumnHeader();
            this.chSchichtmodellNr = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chDVon = new System.Windows.Forms.ColumnHeader();
            this.chDBis = new System.Windows.Forms.ColumnHeader();
            this.chAnfangsschicht = new System.Windows.Forms.ColumnHeader();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.ucKapazitätsÜbersicht = new PPS.Ressourcen.Kapazitätsübersicht.Kapazitätsübersicht();
            this.tabPageFaktura = new System.Windows.Forms.TabPage();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.label36 = new WindowsControlLibrary.FenvitoLabel();
            this.dtbStromverbrauchBearbeiten = new WindowsControlLibrary.DecimalTextBox();
            this.label34 = new WindowsControlLibrary.FenvitoLabel();
            this.dtbSonstkostenProStundeBearbeiten = new WindowsControlLibrary.DecimalTextBox();
            this.label22 = new WindowsControlLibrary.FenvitoLabel();
            this.label23 = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.dtbSonstkostenProStundeRüsten = new WindowsControlLibrary.DecimalTextBox();
            this.label32 = new WindowsControlLibrary.FenvitoLabel();
            this.label33 = new WindowsControlLibrary.FenvitoLabel();
            this.label31 = new WindowsControlLibrary.FenvitoLabel();
            this.dtbStromverbrauchRüsten = new WindowsControlLibrary.DecimalTextBox();
            this.label13 = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.ucAnlagegut = new AnlagenBuchhaltung.AnlagenGüter.AnlagengutPicker();
            this.label37 = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.label30 = new WindowsControlLibrary.FenvitoLabel();
            this.dtbInstandKostenProJahr = new WindowsControlLibrary.DecimalTextBox();
            this.label35 = new WindowsControlLibrary.FenvitoLabel();
            this.label24 = new WindowsControlLibrary.FenvitoLabel();
            this.dtbSonstKostenProJahr = new WindowsControlLibrary.DecimalTextBox();
            this.label29 = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.ucKSTPicker = new FiBuModul.KostenstellePicker();
            this.label14 = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.label15 = new WindowsControlLibrary.FenvitoLabel();
            this.label4 = new WindowsControlLibrary.FenvitoLabel();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.ucFlächenbedarf = new WindowsControlLibrary.EinheitenControl();
            this.label28 = new WindowsControlLibrary.FenvitoLabel();
            this.ucBearbeitungszeitProTag = new WindowsControlLibrary.EinheitenControl();
            this.ucRüstzeitProTag = new WindowsControlLibrary.EinheitenControl();
            this.label27 = new WindowsControlLibrary.FenvitoLabel();
            this.label26 = new WindowsControlLibrary.FenvitoLabel();
            this.ucBenutzungZeitJahr = new WindowsControlLibrary.EinheitenControl();
            this.label25 = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label21 = new WindowsControlLibrary.FenvitoLabel();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.label20 = new WindowsControlLibrary.FenvitoLabel();
            this.tbKostenMinTS = new WindowsControlLibrary.DecimalTextBox();
            this.tbKostenMinTA = new WindowsControlLibrary.DecimalTextBox();
            this.tbKostenFix = new WindowsControlLibrary.DecimalTextBox();
            this.label19 = new WindowsControlLibrary.FenvitoLabel();
            this.label18 = new WindowsControlLibrary.FenvitoLabel();
            this.label17 = new WindowsControlLibrary.FenvitoLabel();
            this.tabPageDokumente = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.docControl = new WindowsControlLibrary.SpecialControls.DocControl();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.tabSprachenLangtext = new WindowsControlLibrary.MehrsprachenTextTab();
            this.tabPageInfo = new System.Windows.Forms.TabPage();
            this.ucMeldungen = new PPS.Ressourcen.MeldungControl();
            this.tabPageAuftraege = new System.Windows.Forms.TabPage();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.lbZeitSummiert = new WindowsControlLibrary.FenvitoLabel();
            this.cbZeitNurLaufend = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbZeitNurRüst = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbZeitNurBearb = new WindowsControlLibrary.FenvitoCheckBox();
            this.fenvitoLabel3 = new WindowsControlLibrary.FenvitoLabel();
            this.ucZeitBis = new WindowsControlLibrary.FenvitoDatePicker();
            this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
            this.ucZeitVon = new WindowsControlLibrary.FenvitoDatePicker();
            this.cbZeitNurEingesteuerte = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbZeitArchAusblenden = new WindowsControlLibrary.FenvitoCheckBox();
            this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
            this.vlvZeiterfassung = new WindowsControlLibrary.FenvitoVirtualListView();
            this.chFA = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chTechNr = new System.Windows.Forms.ColumnHeader();
            this.chTechBez = new System.Windows.Forms.ColumnHeader();
            this.chFAP = new System.Windows.Forms.ColumnHeader();
            this.chAGNr = new System.Windows.Forms.ColumnHeader();
            this.chAGBez = new System.Windows.Forms.ColumnHeader();
            this.chGesamt = new System.Windows.Forms.ColumnHeader();
            this.chBDE = new System.Windows.Forms.ColumnHeader();
            this.chOhneBDE = new System.Windows.Forms.ColumnHeader();
            this.chZE = new System.Windows.Forms.ColumnHeader();
            this.ucAuftragsverfolgung = new PPS.Ressourcen.Auftragsverfolgung();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.maschinenSuchPanel1 = new PPS.Ressourcen.MaschinenSuchPanel();
            this.tabControl2.SuspendLayout();
            this.tabPageStammdaten.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPagePlanung.SuspendLayout();
            this.focusableGroupBox1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tabPageFaktura.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tabPageDokumente.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.tabPageInfo.SuspendLayout();
            this.tabPageAuftraege.SuspendLayout();
            this.groupBox13.SuspendLayout();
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
            this.imageList.Images.SetKeyName(8, "drucker.gif");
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
            this.toolBar.Size = new System.Drawing.Size(992, 42);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(256, 552);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(168, 552);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(344, 552);
            // 
            // tabControl2
            // 
            this.tabControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl2.ControlGuid = new System.Guid("44b61c2e-db9a-4cd0-a3ce-25d265eaf294");
            this.tabControl2.Controls.Add(this.tabPageStammdaten);
            this.tabControl2.Controls.Add(this.tabPagePlanung);
            this.tabControl2.Controls.Add(this.tabPageFaktura);
            this.tabControl2.Controls.Add(this.tabPageDokumente);
            this.tabControl2.Controls.Add(this.tabPageInfo);
            this.tabControl2.Controls.Add(this.tabPageAuftraege);
            this.tabControl2.Location = new System.Drawing.Point(392, 56);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(600, 520);
            this.tabControl2.TabIndex = 5;
            this.tabControl2.Resize += new System.EventHandler(this.tabControl2_Resize);
            this.tabControl2.SelectedIndexChanged += new System.EventHandler(this.tabControl2_SelectedIndexChanged);
            // 
            // tabPageStammdaten
            // 
            this.tabPageStammdaten.Controls.Add(this.groupBox3);
            this.tabPageStammdaten.Controls.Add(this.groupBox1);
            this.tabPageStammdaten.Location = new System.Drawing.Point(4, 24);
            this.tabPageStammdaten.Name = "tabPageStammdaten";
            this.tabPageStammdaten.Size = new System.Drawing.Size(592, 492);
            this.tabPageStammdaten.TabIndex = 0;
            this.tabPageStammdaten.Text = "Stammdaten";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label38);
            this.groupBox3.Controls.Add(this.dateStillgelegtDatum);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.dateLetzteAenderung);
            this.groupBox3.Controls.Add(this.dateAngelegtAm);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.cobStatus);
            this.groupBox3.Controls.Add(this.rtbBemerkungHistory);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(0, 328);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(592, 164);
            this.groupBox3.TabIndex = 16;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Historie";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(400, 44);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(81, 15);
            this.label38.TabIndex = 23;
            this.label38.Text = "stillgelegt am";
            // 
            // dateStillgelegtDatum
            // 
            this.dateStillgelegtDatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateStillgelegtDatum.Location = new System.Drawing.Point(496, 40);
            this.dateStillgelegtDatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateStillgelegtDatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateStillgelegtDatum.Name = "dateStillgelegtDatum";
            this.dateStillgelegtDatum.Size = new System.Drawing.Size(86, 20);
            this.dateStillgelegtDatum.TabIndex = 22;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(11, 71);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(71, 15);
            this.label11.TabIndex = 21;
            this.label11.Text = "Bemerkung";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(400, 20);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(91, 15);
            this.label10.TabIndex = 20;
            this.label10.Text = "letzte Änderung";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateLetzteAenderung
            // 
            this.dateLetzteAenderung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateLetzteAenderung.Location = new System.Drawing.Point(496, 16);
            this.dateLetzteAenderung.MaxDate = new System.DateTime(2999, 1, 1, 0, 0, 0, 0);
            this.dateLetzteAenderung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateLetzteAenderung.Name = "dateLetzteAenderung";
            this.dateLetzteAenderung.Size = new System.Drawing.Size(88, 20);
            this.dateLetzteAenderung.TabIndex = 19;
            // 
            // dateAngelegtAm
            // 
            this.dateAngelegtAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateAngelegtAm.Location = new System.Drawing.Point(296, 16);
            this.dateAngelegtAm.MaxDate = new System.DateTime(2999, 1, 1, 0, 0, 0, 0);
            this.dateAngelegtAm.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateAngelegtAm.Name = "dateAngelegtAm";
            this.dateAngelegtAm.Size = new System.Drawing.Size(88, 20);
            this.dateAngelegtAm.TabIndex = 18;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(216, 20);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(76, 15);
            this.label9.TabIndex = 17;
            this.label9.Text = "angelegt am";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 20);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(42, 15);
            this.label8.TabIndex = 16;
            this.label8.Text = "Status";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobStatus
            // 
            this.cobStatus.Location = new System.Drawing.Point(88, 16);
            this.cobStatus.Name = "cobStatus";
            this.cobStatus.Size = new System.Drawing.Size(121, 23);
            this.cobStatus.TabIndex = 0;
            // 
            // rtbBemerkungHistory
            // 
            this.rtbBemerkungHistory.AcceptsTab = true;
            this.rtbBemerkungHistory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Bottom)));
            this.rtbBemerkungHistory.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rtbBemerkungHistory.HideSelection = false;
            this.rtbBemerkungHistory.Location = new System.Drawing.Point(88, 68);
            this.rtbBemerkungHistory.Name = "rtbBemerkungHistory";
            this.rtbBemerkungHistory.Protected = false;
            this.rtbBemerkungHistory.Size = new System.Drawing.Size(496, 90);
            this.rtbBemerkungHistory.TabIndex = 1;
            this.rtbBemerkungHistory.TabStop = false;
            this.rtbBemerkungHistory.Text = "";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ucMaschinenbild);
            this.groupBox1.Controls.Add(this.ucWerkbereich);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.ucUnterTyp);
            this.groupBox1.Controls.Add(this.ucTyp);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.labBezeichnung);
            this.groupBox1.Controls.Add(this.tbMatchCode);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.tbSerNum);
            this.groupBox1.Controls.Add(this.tbNummer);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.labSeriennummer);
            this.groupBox1.Controls.Add(this.tbBezeichnung);
            this.groupBox1.Controls.Add(this.tbBemerkung);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(592, 328);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            // 
            // ucMaschinenbild
            // 
            this.ucMaschinenbild.BackColor = System.Drawing.SystemColors.Window;
            this.ucMaschinenbild.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ucMaschinenbild.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMaschinenbild.ImageData = null;
            this.ucMaschinenbild.Location = new System.Drawing.Point(432, 17);
            this.ucMaschinenbild.Name = "ucMaschinenbild";
            this.ucMaschinenbild.Protected = false;
            this.ucMaschinenbild.Size = new System.Drawing.Size(152, 184);
            this.ucMaschinenbild.TabIndex = 37;
            this.ucMaschinenbild.Title = "Bild";
            this.toolTip.SetToolTip(this.ucMaschinenbild, "Maschinenbld");
            // 
            // ucWerkbereich
            // 
            this.ucWerkbereich.Location = new System.Drawing.Point(88, 176);
            this.ucWerkbereich.Name = "ucWerkbereich";
            this.ucWerkbereich.Size = new System.Drawing.Size(336, 22);
            this.ucWerkbereich.TabIndex = 36;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(8, 180);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(76, 15);
            this.label16.TabIndex = 35;
            this.label16.Text = "Werkbereich";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucUnterTyp
            // 
            this.ucUnterTyp.Location = new System.Drawing.Point(88, 112);
            this.ucUnterTyp.Name = "ucUnterTyp";
            this.ucUnterTyp.Protected = false;
            this.ucUnterTyp.Size = new System.Drawing.Size(336, 20);
            this.ucUnterTyp.TabIndex = 3;
            this.ucUnterTyp.AuswahlGeändert += new System.EventHandler(this.ucUnterTyp_AuswahlGeändert);
            this.ucUnterTyp.Validating += new System.ComponentModel.CancelEventHandler(this.ucUnterTyp_Validating);
            // 
            // ucTyp
            // 
            this.ucTyp.Location = new System.Drawing.Point(88, 80);
            this.ucTyp.Name = "ucTyp";
            this.ucTyp.Protected = false;
            this.ucTyp.Size = new System.Drawing.Size(336, 20);
            this.ucTyp.TabIndex = 32;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 116);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(52, 15);
            this.label7.TabIndex = 15;
            this.label7.Text = "Untertyp";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 84);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(26, 15);
            this.label6.TabIndex = 14;
            this.label6.Text = "Typ";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labBezeichnung
            // 
            this.labBezeichnung.AutoSize = true;
            this.labBezeichnung.Location = new System.Drawing.Point(8, 52);
            this.labBezeichnung.Name = "labBezeichnung";
            this.labBezeichnung.Size = new System.Drawing.Size(78, 15);
            this.labBezeichnung.TabIndex = 11;
            this.labBezeichnung.Text = "Bezeichnung";
            this.labBezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMatchCode
            // 
            this.tbMatchCode.BackColor = System.Drawing.SystemColors.Window;
            this.tbMatchCode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMatchCode.Location = new System.Drawing.Point(328, 16);
            this.tbMatchCode.Name = "tbMatchCode";
            this.tbMatchCode.Size = new System.Drawing.Size(96, 21);
            this.tbMatchCode.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(248, 20);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(66, 15);
            this.label5.TabIndex = 13;
            this.label5.Text = "Matchcode";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSerNum
            // 
            this.tbSerNum.BackColor = System.Drawing.SystemColors.Window;
            this.tbSerNum.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSerNum.Location = new System.Drawing.Point(88, 144);
            this.tbSerNum.Name = "tbSerNum";
            this.tbSerNum.Size = new System.Drawing.Size(336, 21);
            this.tbSerNum.TabIndex = 4;
            // 
            // tbNummer
            // 
            this.tbNummer.BackColor = System.Drawing.SystemColors.Window;
            this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummer.Location = new System.Drawing.Point(88, 16);
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Size = new System.Drawing.Size(152, 21);
            this.tbNummer.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 15);
            this.label2.TabIndex = 7;
            this.label2.Text = "Nummer";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labSeriennummer
            // 
            this.labSeriennummer.AutoSize = true;
            this.labSeriennummer.Location = new System.Drawing.Point(8, 148);
            this.labSeriennummer.Name = "labSeriennummer";
            this.labSeriennummer.Size = new System.Drawing.Size(63, 15);
            this.labSeriennummer.TabIndex = 8;
            this.labSeriennummer.Text = "Serien-Nr.";
            this.labSeriennummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
            this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBezeichnung.Location = new System.Drawing.Point(88, 48);
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(336, 21);
            this.tbBezeichnung.TabIndex = 2;
            // 
            // tbBemerkung
            // 
            this.tbBemerkung.AcceptsTab = true;
            this.tbBemerkung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBemerkung.HideSelection = false;
            this.tbBemerkung.Location = new System.Drawing.Point(88, 208);
            this.tbBemerkung.Name = "tbBemerkung";
            this.tbBemerkung.Protected = false;
            this.tbBemerkung.Size = new System.Drawing.Size(496, 112);
            this.tbBemerkung.TabIndex = 5;
            this.tbBemerkung.TabStop = false;
            this.tbBemerkung.Text = "";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(8, 212);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(49, 15);
            this.label12.TabIndex = 22;
            this.label12.Text = "Kurztext";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPagePlanung
            // 
            this.tabPagePlanung.Controls.Add(this.focusableGroupBox1);
            this.tabPagePlanung.Controls.Add(this.groupBox4);
            this.tabPagePlanung.Location = new System.Drawing.Point(4, 24);
            this.tabPagePlanung.Name = "tabPagePlanung";
            this.tabPagePlanung.Size = new System.Drawing.Size(592, 492);
            this.tabPagePlanung.TabIndex = 4;
            this.tabPagePlanung.Text = "Planung";
            // 
            // focusableGroupBox1
            // 
            this.focusableGroupBox1.Controls.Add(this.lvSchichtModell);
            this.focusableGroupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.focusableGroupBox1.ForeColor = System.Drawing.Color.Black;
            this.focusableGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.focusableGroupBox1.Name = "focusableGroupBox1";
            this.focusableGroupBox1.Size = new System.Drawing.Size(592, 96);
            this.focusableGroupBox1.TabIndex = 3;
            this.focusableGroupBox1.TabStop = false;
            this.focusableGroupBox1.Text = "Detalierte Zeitplanung";
            // 
            // lvSchichtModell
            // 
            this.lvSchichtModell.AllowColumnReorder = true;
            this.lvSchichtModell.BackColor = System.Drawing.SystemColors.Window;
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
            this.lvSchichtModell.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.Bearbeiten;
            this.lvSchichtModell.Location = new System.Drawing.Point(3, 17);
            this.lvSchichtModell.MultiSelect = true;
            this.lvSchichtModell.Name = "lvSchichtModell";
            this.lvSchichtModell.Protected = false;
            this.lvSchichtModell.Size = new System.Drawing.Size(586, 76);
            this.lvSchichtModell.TabIndex = 2;
            this.lvSchichtModell.UseCompatibleStateImageBehavior = false;
            this.lvSchichtModell.View = System.Windows.Forms.View.Details;
            this.lvSchichtModell.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvSchichtModell_ItemHinzufügen);
            this.lvSchichtModell.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvSchichtModell_ItemLöschen);
            this.lvSchichtModell.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvSchichtModell_ItemBearbeiten);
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
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.ucKapazitätsÜbersicht);
            this.groupBox4.Location = new System.Drawing.Point(0, 96);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(592, 392);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Maschinenauslastung";
            // 
            // ucKapazitätsÜbersicht
            // 
            this.ucKapazitätsÜbersicht.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucKapazitätsÜbersicht.Location = new System.Drawing.Point(3, 17);
            this.ucKapazitätsÜbersicht.Name = "ucKapazitätsÜbersicht";
            this.ucKapazitätsÜbersicht.Size = new System.Drawing.Size(586, 372);
            this.ucKapazitätsÜbersicht.TabIndex = 3;
            // 
            // tabPageFaktura
            // 
            this.tabPageFaktura.Controls.Add(this.groupBox10);
            this.tabPageFaktura.Controls.Add(this.groupBox9);
            this.tabPageFaktura.Controls.Add(this.groupBox12);
            this.tabPageFaktura.Controls.Add(this.groupBox11);
            this.tabPageFaktura.Controls.Add(this.groupBox6);
            this.tabPageFaktura.Controls.Add(this.groupBox8);
            this.tabPageFaktura.Controls.Add(this.groupBox5);
            this.tabPageFaktura.Location = new System.Drawing.Point(4, 24);
            this.tabPageFaktura.Name = "tabPageFaktura";
            this.tabPageFaktura.Size = new System.Drawing.Size(592, 492);
            this.tabPageFaktura.TabIndex = 1;
            this.tabPageFaktura.Text = "Faktura";
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.label36);
            this.groupBox10.Controls.Add(this.dtbStromverbrauchBearbeiten);
            this.groupBox10.Controls.Add(this.label34);
            this.groupBox10.Controls.Add(this.dtbSonstkostenProStundeBearbeiten);
            this.groupBox10.Controls.Add(this.label22);
            this.groupBox10.Controls.Add(this.label23);
            this.groupBox10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox10.Location = new System.Drawing.Point(296, 272);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(296, 100);
            this.groupBox10.TabIndex = 4;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Variable Kosten beim Bearbeiten";
            // 
            // label36
            // 
            this.label36.Location = new System.Drawing.Point(8, 24);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(112, 24);
            this.label36.TabIndex = 39;
            this.label36.Text = "Ø Stromverbrauch";
            this.label36.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtbStromverbrauchBearbeiten
            // 
            this.dtbStromverbrauchBearbeiten.Location = new System.Drawing.Point(128, 24);
            this.dtbStromverbrauchBearbeiten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbStromverbrauchBearbeiten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dtbStromverbrauchBearbeiten.Name = "dtbStromverbrauchBearbeiten";
            this.dtbStromverbrauchBearbeiten.Size = new System.Drawing.Size(72, 21);
            this.dtbStromverbrauchBearbeiten.TabIndex = 11;
            this.dtbStromverbrauchBearbeiten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label34
            // 
            this.label34.Location = new System.Drawing.Point(208, 24);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(40, 24);
            this.label34.TabIndex = 44;
            this.label34.Text = "kW";
            this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtbSonstkostenProStundeBearbeiten
            // 
            this.dtbSonstkostenProStundeBearbeiten.Location = new System.Drawing.Point(128, 56);
            this.dtbSonstkostenProStundeBearbeiten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbSonstkostenProStundeBearbeiten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dtbSonstkostenProStundeBearbeiten.Name = "dtbSonstkostenProStundeBearbeiten";
            this.dtbSonstkostenProStundeBearbeiten.Size = new System.Drawing.Size(72, 21);
            this.dtbSonstkostenProStundeBearbeiten.TabIndex = 12;
            this.dtbSonstkostenProStundeBearbeiten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(8, 56);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(104, 24);
            this.label22.TabIndex = 47;
            this.label22.Text = "Sonstige Kosten";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(208, 56);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(80, 24);
            this.label23.TabIndex = 47;
            this.label23.Text = "€ pro Stunde";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.dtbSonstkostenProStundeRüsten);
            this.groupBox9.Controls.Add(this.label32);
            this.groupBox9.Controls.Add(this.label33);
            this.groupBox9.Controls.Add(this.label31);
            this.groupBox9.Controls.Add(this.dtbStromverbrauchRüsten);
            this.groupBox9.Controls.Add(this.label13);
            this.groupBox9.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox9.Location = new System.Drawing.Point(0, 272);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(296, 100);
            this.groupBox9.TabIndex = 3;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Variable Kosten beim Rüsten";
            // 
            // dtbSonstkostenProStundeRüsten
            // 
            this.dtbSonstkostenProStundeRüsten.Location = new System.Drawing.Point(128, 56);
            this.dtbSonstkostenProStundeRüsten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbSonstkostenProStundeRüsten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dtbSonstkostenProStundeRüsten.Name = "dtbSonstkostenProStundeRüsten";
            this.dtbSonstkostenProStundeRüsten.Size = new System.Drawing.Size(72, 21);
            this.dtbSonstkostenProStundeRüsten.TabIndex = 10;
            this.dtbSonstkostenProStundeRüsten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label32
            // 
            this.label32.Location = new System.Drawing.Point(208, 24);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(40, 24);
            this.label32.TabIndex = 43;
            this.label32.Text = "kW";
            this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label33
            // 
            this.label33.Location = new System.Drawing.Point(8, 56);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(96, 24);
            this.label33.TabIndex = 41;
            this.label33.Text = "Sonstige Kosten";
            this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label31
            // 
            this.label31.Location = new System.Drawing.Point(8, 24);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(112, 24);
            this.label31.TabIndex = 39;
            this.label31.Text = "Ø Stromverbrauch";
            this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtbStromverbrauchRüsten
            // 
            this.dtbStromverbrauchRüsten.Location = new System.Drawing.Point(128, 24);
            this.dtbStromverbrauchRüsten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbStromverbrauchRüsten.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dtbStromverbrauchRüsten.Name = "dtbStromverbrauchRüsten";
            this.dtbStromverbrauchRüsten.Size = new System.Drawing.Size(72, 21);
            this.dtbStromverbrauchRüsten.TabIndex = 9;
            this.dtbStromverbrauchRüsten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(208, 56);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(80, 24);
            this.label13.TabIndex = 46;
            this.label13.Text = "€ pro Stunde";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.ucAnlagegut);
            this.groupBox12.Controls.Add(this.label37);
            this.groupBox12.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox12.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.groupBox12.Location = new System.Drawing.Point(0, 372);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(592, 64);
            this.groupBox12.TabIndex = 5;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "Anlagengut";
            // 
            // ucAnlagegut
            // 
            this.ucAnlagegut.Anlagengut = null;
            this.ucAnlagegut.AnlagengutNummer = "";
            this.ucAnlagegut.Location = new System.Drawing.Point(128, 24);
            this.ucAnlagegut.Name = "ucAnlagegut";
            this.ucAnlagegut.Size = new System.Drawing.Size(456, 24);
            this.ucAnlagegut.TabIndex = 13;
            this.ucAnlagegut.AuswahlGeändert += new System.EventHandler(this.ucAnlagegut_AuswahlGeändert);
            // 
            // label37
            // 
            this.label37.Location = new System.Drawing.Point(8, 24);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(120, 24);
            this.label37.TabIndex = 47;
            this.label37.Text = "Zugew. Anlagengut";
            this.label37.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.label30);
            this.groupBox11.Controls.Add(this.dtbInstandKostenProJahr);
            this.groupBox11.Controls.Add(this.label35);
            this.groupBox11.Controls.Add(this.label24);
            this.groupBox11.Controls.Add(this.dtbSonstKostenProJahr);
            this.groupBox11.Controls.Add(this.label29);
            this.groupBox11.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox11.Location = new System.Drawing.Point(0, 216);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(592, 56);
            this.groupBox11.TabIndex = 2;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Fixe Kosten";
            // 
            // label30
            // 
            this.label30.Location = new System.Drawing.Point(504, 16);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(64, 24);
            this.label30.TabIndex = 50;
            this.label30.Text = "€ pro Jahr";
            this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtbInstandKostenProJahr
            // 
            this.dtbInstandKostenProJahr.Location = new System.Drawing.Point(424, 16);
            this.dtbInstandKostenProJahr.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbInstandKostenProJahr.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dtbInstandKostenProJahr.Name = "dtbInstandKostenProJahr";
            this.dtbInstandKostenProJahr.Size = new System.Drawing.Size(72, 21);
            this.dtbInstandKostenProJahr.TabIndex = 8;
            this.dtbInstandKostenProJahr.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label35
            // 
            this.label35.Location = new System.Drawing.Point(304, 16);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(96, 24);
            this.label35.TabIndex = 48;
            this.label35.Text = "Instandhaltungs- kosten";
            this.label35.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(8, 16);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(96, 24);
            this.label24.TabIndex = 47;
            this.label24.Text = "Sonstige Kosten";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtbSonstKostenProJahr
            // 
            this.dtbSonstKostenProJahr.Location = new System.Drawing.Point(128, 16);
            this.dtbSonstKostenProJahr.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbSonstKostenProJahr.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dtbSonstKostenProJahr.Name = "dtbSonstKostenProJahr";
            this.dtbSonstKostenProJahr.Size = new System.Drawing.Size(72, 21);
            this.dtbSonstKostenProJahr.TabIndex = 7;
            this.dtbSonstKostenProJahr.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label29
            // 
            this.label29.Location = new System.Drawing.Point(208, 16);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(80, 24);
            this.label29.TabIndex = 47;
            this.label29.Text = "€ pro Jahr";
            this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.ucKSTPicker);
            this.groupBox6.Controls.Add(this.label14);
            this.groupBox6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox6.Location = new System.Drawing.Point(0, 436);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(592, 56);
            this.groupBox6.TabIndex = 6;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Kosten - Leistungsrechnung";
            // 
            // ucKSTPicker
            // 
            this.ucKSTPicker.KSTNummer = "";
            this.ucKSTPicker.KSTValidieren = true;
            this.ucKSTPicker.Location = new System.Drawing.Point(128, 24);
            this.ucKSTPicker.Name = "ucKSTPicker";
            this.ucKSTPicker.Size = new System.Drawing.Size(456, 24);
            this.ucKSTPicker.TabIndex = 14;
            this.ucKSTPicker.TextBoxVisible = true;
            this.ucKSTPicker.Typ = null;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(8, 24);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(72, 23);
            this.label14.TabIndex = 19;
            this.label14.Text = "Kostenstelle";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.label15);
            this.groupBox8.Controls.Add(this.label4);
            this.groupBox8.Controls.Add(this.label1);
            this.groupBox8.Controls.Add(this.ucFlächenbedarf);
            this.groupBox8.Controls.Add(this.label28);
            this.groupBox8.Controls.Add(this.ucBearbeitungszeitProTag);
            this.groupBox8.Controls.Add(this.ucRüstzeitProTag);
            this.groupBox8.Controls.Add(this.label27);
            this.groupBox8.Controls.Add(this.label26);
            this.groupBox8.Controls.Add(this.ucBenutzungZeitJahr);
            this.groupBox8.Controls.Add(this.label25);
            this.groupBox8.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox8.Location = new System.Drawing.Point(0, 88);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(592, 128);
            this.groupBox8.TabIndex = 1;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Laufzeit und Flächenbedarf";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(272, 88);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(56, 24);
            this.label15.TabIndex = 41;
            this.label15.Text = "pro Tag";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(272, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 24);
            this.label4.TabIndex = 40;
            this.label4.Text = "pro Tag";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(272, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 24);
            this.label1.TabIndex = 39;
            this.label1.Text = "pro Jahr";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucFlächenbedarf
            // 
            this.ucFlächenbedarf.ComboboxProtected = false;
            this.ucFlächenbedarf.EinheitenListe = null;
            this.ucFlächenbedarf.Location = new System.Drawing.Point(432, 24);
            this.ucFlächenbedarf.Name = "ucFlächenbedarf";
            this.ucFlächenbedarf.Protected = false;
            this.ucFlächenbedarf.Size = new System.Drawing.Size(152, 24);
            this.ucFlächenbedarf.TabIndex = 6;
            this.ucFlächenbedarf.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucFlächenbedarf.TextboxProtected = false;
            this.ucFlächenbedarf.TextboxProtectedSperre = false;
            // 
            // label28
            // 
            this.label28.Location = new System.Drawing.Point(336, 24);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(96, 24);
            this.label28.TabIndex = 37;
            this.label28.Text = "Flächenbedarf";
            this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucBearbeitungszeitProTag
            // 
            this.ucBearbeitungszeitProTag.ComboboxProtected = false;
            this.ucBearbeitungszeitProTag.EinheitenListe = null;
            this.ucBearbeitungszeitProTag.Location = new System.Drawing.Point(128, 88);
            this.ucBearbeitungszeitProTag.Name = "ucBearbeitungszeitProTag";
            this.ucBearbeitungszeitProTag.Protected = false;
            this.ucBearbeitungszeitProTag.Size = new System.Drawing.Size(136, 24);
            this.ucBearbeitungszeitProTag.TabIndex = 5;
            this.ucBearbeitungszeitProTag.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucBearbeitungszeitProTag.TextboxProtected = false;
            this.ucBearbeitungszeitProTag.TextboxProtectedSperre = false;
            // 
            // ucRüstzeitProTag
            // 
            this.ucRüstzeitProTag.ComboboxProtected = false;
            this.ucRüstzeitProTag.EinheitenListe = null;
            this.ucRüstzeitProTag.Location = new System.Drawing.Point(128, 56);
            this.ucRüstzeitProTag.Name = "ucRüstzeitProTag";
            this.ucRüstzeitProTag.Protected = false;
            this.ucRüstzeitProTag.Size = new System.Drawing.Size(136, 24);
            this.ucRüstzeitProTag.TabIndex = 4;
            this.ucRüstzeitProTag.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucRüstzeitProTag.TextboxProtected = false;
            this.ucRüstzeitProTag.TextboxProtectedSperre = false;
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(8, 88);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(104, 24);
            this.label27.TabIndex = 34;
            this.label27.Text = "Ø Bearbeitungzeit";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(8, 56);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(88, 24);
            this.label26.TabIndex = 33;
            this.label26.Text = "Ø Rüstzeit";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucBenutzungZeitJahr
            // 
            this.ucBenutzungZeitJahr.ComboboxProtected = false;
            this.ucBenutzungZeitJahr.EinheitenListe = null;
            this.ucBenutzungZeitJahr.Location = new System.Drawing.Point(128, 24);
            this.ucBenutzungZeitJahr.Name = "ucBenutzungZeitJahr";
            this.ucBenutzungZeitJahr.Protected = false;
            this.ucBenutzungZeitJahr.Size = new System.Drawing.Size(136, 24);
            this.ucBenutzungZeitJahr.TabIndex = 3;
            this.ucBenutzungZeitJahr.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucBenutzungZeitJahr.TextboxProtected = false;
            this.ucBenutzungZeitJahr.TextboxProtectedSperre = false;
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(8, 24);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(80, 24);
            this.label25.TabIndex = 31;
            this.label25.Text = "Ø Laufzeit";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label21);
            this.groupBox5.Controls.Add(this.label3);
            this.groupBox5.Controls.Add(this.label20);
            this.groupBox5.Controls.Add(this.tbKostenMinTS);
            this.groupBox5.Controls.Add(this.tbKostenMinTA);
            this.groupBox5.Controls.Add(this.tbKostenFix);
            this.groupBox5.Controls.Add(this.label19);
            this.groupBox5.Controls.Add(this.label18);
            this.groupBox5.Controls.Add(this.label17);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox5.Location = new System.Drawing.Point(0, 0);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(592, 88);
            this.groupBox5.TabIndex = 0;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Maschinenkostensätze";
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(224, 48);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(80, 24);
            this.label21.TabIndex = 34;
            this.label21.Text = "€ pro Minute";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(504, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 24);
            this.label3.TabIndex = 33;
            this.label3.Text = "€ pro Einsatz";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(224, 16);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(80, 24);
            this.label20.TabIndex = 31;
            this.label20.Text = "€ pro Minute";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbKostenMinTS
            // 
            this.tbKostenMinTS.BackColor = System.Drawing.SystemColors.Window;
            this.tbKostenMinTS.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKostenMinTS.Format = "n6";
            this.tbKostenMinTS.Location = new System.Drawing.Point(152, 16);
            this.tbKostenMinTS.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbKostenMinTS.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbKostenMinTS.Name = "tbKostenMinTS";
            this.tbKostenMinTS.Size = new System.Drawing.Size(64, 21);
            this.tbKostenMinTS.TabIndex = 0;
            this.tbKostenMinTS.Value = new decimal(new int[] {
            0,
            0,
            0,
            393216});
            // 
            // tbKostenMinTA
            // 
            this.tbKostenMinTA.BackColor = System.Drawing.SystemColors.Window;
            this.tbKostenMinTA.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKostenMinTA.Format = "n6";
            this.tbKostenMinTA.Location = new System.Drawing.Point(152, 48);
            this.tbKostenMinTA.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbKostenMinTA.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbKostenMinTA.Name = "tbKostenMinTA";
            this.tbKostenMinTA.Size = new System.Drawing.Size(64, 21);
            this.tbKostenMinTA.TabIndex = 1;
            this.tbKostenMinTA.Value = new decimal(new int[] {
            0,
            0,
            0,
            393216});
            // 
            // tbKostenFix
            // 
            this.tbKostenFix.BackColor = System.Drawing.SystemColors.Window;
            this.tbKostenFix.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKostenFix.Format = "n6";
            this.tbKostenFix.Location = new System.Drawing.Point(432, 16);
            this.tbKostenFix.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbKostenFix.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbKostenFix.Name = "tbKostenFix";
            this.tbKostenFix.Size = new System.Drawing.Size(56, 21);
            this.tbKostenFix.TabIndex = 2;
            this.tbKostenFix.Value = new decimal(new int[] {
            0,
            0,
            0,
            393216});
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(8, 16);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(136, 24);
            this.label19.TabIndex = 21;
            this.label19.Text = "Kosten Bearbeiten (TS)";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(8, 48);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(120, 24);
            this.label18.TabIndex = 20;
            this.label18.Text = "Kosten Rüsten (TA)";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(336, 16);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(72, 24);
            this.label17.TabIndex = 19;
            this.label17.Text = "Fixe Kosten";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPageDokumente
            // 
            this.tabPageDokumente.Controls.Add(this.groupBox2);
            this.tabPageDokumente.Controls.Add(this.groupBox7);
            this.tabPageDokumente.Location = new System.Drawing.Point(4, 24);
            this.tabPageDokumente.Name = "tabPageDokumente";
            this.tabPageDokumente.Size = new System.Drawing.Size(592, 492);
            this.tabPageDokumente.TabIndex = 5;
            this.tabPageDokumente.Text = "Dokumente";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.docControl);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 176);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(592, 316);
            this.groupBox2.TabIndex = 18;
            this.groupBox2.TabStop = false;
            // 
            // docControl
            // 
            this.docControl.DocDataTable = null;
            this.docControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.docControl.HalfProtected = false;
            this.docControl.Location = new System.Drawing.Point(3, 17);
            this.docControl.Name = "docControl";
            this.docControl.Protected = false;
            this.docControl.Size = new System.Drawing.Size(586, 296);
            this.docControl.TabIndex = 0;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.tabSprachenLangtext);
            this.groupBox7.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox7.Location = new System.Drawing.Point(0, 0);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(592, 176);
            this.groupBox7.TabIndex = 1;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Langtext";
            // 
            // tabSprachenLangtext
            // 
            this.tabSprachenLangtext.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabSprachenLangtext.ControlGuid = new System.Guid("06813ff4-cbfc-4015-b0b1-3315f01275e7");
            this.tabSprachenLangtext.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabSprachenLangtext.ItemSize = new System.Drawing.Size(52, 18);
            this.tabSprachenLangtext.Location = new System.Drawing.Point(3, 17);
            this.tabSprachenLangtext.MehrsprachenText = null;
            this.tabSprachenLangtext.Name = "tabSprachenLangtext";
            this.tabSprachenLangtext.Protected = false;
            this.tabSprachenLangtext.SelectedIndex = 0;
            this.tabSprachenLangtext.Size = new System.Drawing.Size(586, 156);
            this.tabSprachenLangtext.TabIndex = 0;
            this.tabSprachenLangtext.Text = "MehrsprachenTextTab";
            this.tabSprachenLangtext.User = null;
            // 
            // tabPageInfo
            // 
            this.tabPageInfo.Controls.Add(this.ucMeldungen);
            this.tabPageInfo.Location = new System.Drawing.Point(4, 24);
            this.tabPageInfo.Name = "tabPageInfo";
            this.tabPageInfo.Size = new System.Drawing.Size(592, 492);
            this.tabPageInfo.TabIndex = 2;
            this.tabPageInfo.Text = "Information";
            // 
            // ucMeldungen
            // 
            this.ucMeldungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucMeldungen.Location = new System.Drawing.Point(0, 0);
            this.ucMeldungen.Name = "ucMeldungen";
            this.ucMeldungen.Size = new System.Drawing.Size(592, 492);
            this.ucMeldungen.TabIndex = 0;
            // 
            // tabPageAuftraege
            // 
            this.tabPageAuftraege.Controls.Add(this.groupBox13);
            this.tabPageAuftraege.Controls.Add(this.ucAuftragsverfolgung);
            this.tabPageAuftraege.Location = new System.Drawing.Point(4, 24);
            this.tabPageAuftraege.Name = "tabPageAuftraege";
            this.tabPageAuftraege.Size = new System.Drawing.Size(592, 492);
            this.tabPageAuftraege.TabIndex = 7;
            this.tabPageAuftraege.Text = "Aufträge";
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.lbZeitSummiert);
            this.groupBox13.Controls.Add(this.cbZeitNurLaufend);
            this.groupBox13.Controls.Add(this.cbZeitNurRüst);
            this.groupBox13.Controls.Add(this.cbZeitNurBearb);
            this.groupBox13.Controls.Add(this.fenvitoLabel3);
            this.groupBox13.Controls.Add(this.ucZeitBis);
            this.groupBox13.Controls.Add(this.fenvitoLabel2);
            this.groupBox13.Controls.Add(this.ucZeitVon);
            this.groupBox13.Controls.Add(this.cbZeitNurEingesteuerte);
            this.groupBox13.Controls.Add(this.cbZeitArchAusblenden);
            this.groupBox13.Controls.Add(this.fenvitoLabel1);
            this.groupBox13.Controls.Add(this.vlvZeiterfassung);
            this.groupBox13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox13.Location = new System.Drawing.Point(0, 272);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(592, 220);
            this.groupBox13.TabIndex = 2;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "Zeitmeldung";
            // 
            // lbZeitSummiert
            // 
            this.lbZeitSummiert.AutoSize = true;
            this.lbZeitSummiert.Location = new System.Drawing.Point(464, 44);
            this.lbZeitSummiert.Name = "lbZeitSummiert";
            this.lbZeitSummiert.Size = new System.Drawing.Size(10, 15);
            this.lbZeitSummiert.TabIndex = 13;
            this.lbZeitSummiert.Text = " ";
            this.lbZeitSummiert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbZeitNurLaufend
            // 
            this.cbZeitNurLaufend.AutoSize = true;
            this.cbZeitNurLaufend.Location = new System.Drawing.Point(368, 64);
            this.cbZeitNurLaufend.Name = "cbZeitNurLaufend";
            this.cbZeitNurLaufend.Size = new System.Drawing.Size(196, 19);
            this.cbZeitNurLaufend.TabIndex = 12;
            this.cbZeitNurLaufend.Text = "nur Zeiterfassungen ohne BDE";
            this.cbZeitNurLaufend.UseVisualStyleBackColor = true;
            this.cbZeitNurLaufend.CheckedChanged += new System.EventHandler(this.cbZeitNurLaufend_CheckedChanged);
            // 
            // cbZeitNurRüst
            // 
            this.cbZeitNurRüst.AutoSize = true;
            this.cbZeitNurRüst.Location = new System.Drawing.Point(255, 64);
            this.cbZeitNurRüst.Name = "cbZeitNurRüst";
            this.cbZeitNurRüst.Size = new System.Drawing.Size(105, 19);
            this.cbZeitNurRüst.TabIndex = 11;
            this.cbZeitNurRüst.Text = "nur Rüstzeiten";
            this.cbZeitNurRüst.UseVisualStyleBackColor = true;
            this.cbZeitNurRüst.CheckedChanged += new System.EventHandler(this.cbZeitNurRüst_CheckedChanged);
            // 
            // cbZeitNurBearb
            // 
            this.cbZeitNurBearb.AutoSize = true;
            this.cbZeitNurBearb.Location = new System.Drawing.Point(16, 64);
            this.cbZeitNurBearb.Name = "cbZeitNurBearb";
            this.cbZeitNurBearb.Size = new System.Drawing.Size(153, 19);
            this.cbZeitNurBearb.TabIndex = 6;
            this.cbZeitNurBearb.Text = "nur Bearbeitungszeiten";
            this.cbZeitNurBearb.UseVisualStyleBackColor = true;
            this.cbZeitNurBearb.CheckedChanged += new System.EventHandler(this.cbZeitNurBearb_CheckedChanged);
            // 
            // fenvitoLabel3
            // 
            this.fenvitoLabel3.AutoSize = true;
            this.fenvitoLabel3.Location = new System.Drawing.Point(464, 20);
            this.fenvitoLabel3.Name = "fenvitoLabel3";
            this.fenvitoLabel3.Size = new System.Drawing.Size(24, 15);
            this.fenvitoLabel3.TabIndex = 9;
            this.fenvitoLabel3.Text = "bis";
            this.fenvitoLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucZeitBis
            // 
            this.ucZeitBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucZeitBis.Location = new System.Drawing.Point(496, 18);
            this.ucZeitBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucZeitBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucZeitBis.Name = "ucZeitBis";
            this.ucZeitBis.Size = new System.Drawing.Size(86, 20);
            this.ucZeitBis.TabIndex = 8;
            this.ucZeitBis.Leave += new System.EventHandler(this.ucZeitBis_Leave);
            // 
            // fenvitoLabel2
            // 
            this.fenvitoLabel2.AutoSize = true;
            this.fenvitoLabel2.Location = new System.Drawing.Point(272, 20);
            this.fenvitoLabel2.Name = "fenvitoLabel2";
            this.fenvitoLabel2.Size = new System.Drawing.Size(90, 15);
            this.fenvitoLabel2.TabIndex = 7;
            this.fenvitoLabel2.Text = "Meldungen von";
            this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucZeitVon
            // 
            this.ucZeitVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucZeitVon.Location = new System.Drawing.Point(368, 18);
            this.ucZeitVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucZeitVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucZeitVon.Name = "ucZeitVon";
            this.ucZeitVon.Size = new System.Drawing.Size(86, 20);
            this.ucZeitVon.TabIndex = 7;
            this.ucZeitVon.Leave += new System.EventHandler(this.ucZeitVon_Leave);
            // 
            // cbZeitNurEingesteuerte
            // 
            this.cbZeitNurEingesteuerte.AutoSize = true;
            this.cbZeitNurEingesteuerte.Location = new System.Drawing.Point(16, 42);
            this.cbZeitNurEingesteuerte.Name = "cbZeitNurEingesteuerte";
            this.cbZeitNurEingesteuerte.Size = new System.Drawing.Size(224, 19);
            this.cbZeitNurEingesteuerte.TabIndex = 5;
            this.cbZeitNurEingesteuerte.Text = "nur eingesteuerte Aufträge anzeigen";
            this.cbZeitNurEingesteuerte.UseVisualStyleBackColor = true;
            this.cbZeitNurEingesteuerte.CheckedChanged += new System.EventHandler(this.cbZeitNurEingesteuerte_CheckedChanged);
            // 
            // cbZeitArchAusblenden
            // 
            this.cbZeitArchAusblenden.AutoSize = true;
            this.cbZeitArchAusblenden.Checked = true;
            this.cbZeitArchAusblenden.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbZeitArchAusblenden.Location = new System.Drawing.Point(16, 18);
            this.cbZeitArchAusblenden.Name = "cbZeitArchAusblenden";
            this.cbZeitArchAusblenden.Size = new System.Drawing.Size(199, 19);
            this.cbZeitArchAusblenden.TabIndex = 3;
            this.cbZeitArchAusblenden.Text = "archivierte Aufträge ausblenden";
            this.cbZeitArchAusblenden.UseVisualStyleBackColor = true;
            this.cbZeitArchAusblenden.CheckedChanged += new System.EventHandler(this.cbZeitArchAusblenden_CheckedChanged);
            // 
            // fenvitoLabel1
            // 
            this.fenvitoLabel1.AutoSize = true;
            this.fenvitoLabel1.Location = new System.Drawing.Point(272, 44);
            this.fenvitoLabel1.Name = "fenvitoLabel1";
            this.fenvitoLabel1.Size = new System.Drawing.Size(142, 15);
            this.fenvitoLabel1.TabIndex = 2;
            this.fenvitoLabel1.Text = "erfasste Zeit (summiert):";
            this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vlvZeiterfassung
            // 
            this.vlvZeiterfassung.AllowColumnReorder = true;
            this.vlvZeiterfassung.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vlvZeiterfassung.BackColor = System.Drawing.SystemColors.Window;
            this.vlvZeiterfassung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chFA,
            this.chStatus,
            this.chTechNr,
            this.chTechBez,
            this.chFAP,
            this.chAGNr,
            this.chAGBez,
            this.chGesamt,
            this.chBDE,
            this.chOhneBDE,
            this.chZE});
            this.vlvZeiterfassung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.vlvZeiterfassung.FullRowSelect = true;
            this.vlvZeiterfassung.GridLines = true;
            this.vlvZeiterfassung.HideSelection = false;
            this.vlvZeiterfassung.Location = new System.Drawing.Point(3, 88);
            this.vlvZeiterfassung.Name = "vlvZeiterfassung";
            this.vlvZeiterfassung.Protected = false;
            this.vlvZeiterfassung.Size = new System.Drawing.Size(586, 127);
            this.vlvZeiterfassung.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.vlvZeiterfassung.TabIndex = 0;
            this.vlvZeiterfassung.UseCompatibleStateImageBehavior = false;
            this.vlvZeiterfassung.View = System.Windows.Forms.View.Details;
            this.vlvZeiterfassung.QueryItem += new WindowsControlLibrary.QueryItemHandler(this.vlvZeiterfassung_QueryItem);
            this.vlvZeiterfassung.ItemActivate += new System.EventHandler(this.miZEabschließen_Click);
            // 
            // chFA
            // 
            this.chFA.Text = "Fertigungsauftrag";
            this.chFA.Width = 118;
            // 
            // chStatus
            // 
            this.chStatus.Text = "FA-Status";
            this.chStatus.Width = 118;
            // 
            // chTechNr
            // 
            this.chTechNr.Text = "Tech.-nummer";
            this.chTechNr.Width = 140;
            // 
            // chTechBez
            // 
            this.chTechBez.Text = "Tech.-bezeichnung";
            this.chTechBez.Width = 140;
            // 
            // chFAP
            // 
            this.chFAP.Text = "Position";
            // 
            // chAGNr
            // 
            this.chAGNr.Text = "Arbeitsgangnummer";
            this.chAGNr.Width = 140;
            // 
            // chAGBez
            // 
            this.chAGBez.Text = "AG-Bezeichnung";
            this.chAGBez.Width = 139;
            // 
            // chGesamt
            // 
            this.chGesamt.Text = "erfasste Zeit (gesamt)";
            this.chGesamt.Width = 139;
            // 
            // chBDE
            // 
            this.chBDE.Text = "Zeit mit BDE";
            this.chBDE.Width = 100;
            // 
            // chOhneBDE
            // 
            this.chOhneBDE.Text = "Zeit ohne BDE";
            this.chOhneBDE.Width = 98;
            // 
            // chZE
            // 
            this.chZE.Text = "Zeiterfassung läuft";
            this.chZE.Width = 117;
            // 
            // ucAuftragsverfolgung
            // 
            this.ucAuftragsverfolgung.Dock = System.Windows.Forms.DockStyle.Top;
            this.ucAuftragsverfolgung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.ucAuftragsverfolgung.Location = new System.Drawing.Point(0, 0);
            this.ucAuftragsverfolgung.Name = "ucAuftragsverfolgung";
            this.ucAuftragsverfolgung.Protected = false;
            this.ucAuftragsverfolgung.Ressource = null;
            this.ucAuftragsverfolgung.Size = new System.Drawing.Size(592, 272);
            this.ucAuftragsverfolgung.TabIndex = 1;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "bild.gif");
            this.imageList1.Images.SetKeyName(2, "1.gif");
            this.imageList1.Images.SetKeyName(3, "");
            // 
            // maschinenSuchPanel1
            // 
            this.maschinenSuchPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.maschinenSuchPanel1.AutomatischeSuche = true;
            this.maschinenSuchPanel1.Location = new System.Drawing.Point(0, 48);
            this.maschinenSuchPanel1.Name = "maschinenSuchPanel1";
            this.maschinenSuchPanel1.ProtectedSperre = true;
            this.maschinenSuchPanel1.Size = new System.Drawing.Size(384, 504);
            this.maschinenSuchPanel1.SucheBeimStart = true;
            this.maschinenSuchPanel1.TabIndex = 4;
            // 
            // MaschinenFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(992, 581);
            this.Controls.Add(this.maschinenSuchPanel1);
            this.Controls.Add(this.tabControl2);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MaschinenFormular";
            this.Text = "Maschinen";
            this.Controls.SetChildIndex(this.tabControl2, 0);
            this.Controls.SetChildIndex(this.maschinenSuchPanel1, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.tabControl2.ResumeLayout(false);
            this.tabPageStammdaten.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPagePlanung.ResumeLayout(false);
            this.focusableGroupBox1.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.tabPageFaktura.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox12.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.tabPageDokumente.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.tabPageInfo.ResumeLayout(false);
            this.tabPageAuftraege.ResumeLayout(false);
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
