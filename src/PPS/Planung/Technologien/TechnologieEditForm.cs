/*
 * Edits a single Technologie record in a base-form window. The constructor passes the record to
 * InitBase, which builds the designer controls, fills the unit-category and status combos, adds
 * toolbar buttons for calculation, synchronisation and transfer, and loads the work-step tree and
 * the multilingual texts. The constructor then switches to sub-assembly mode when KopieNummer is
 * non-zero, locks fields through CheckÄnderungssperre, and sets the length of the number field for
 * new records. The field aktTechnologie is the shared state read by Änderungssperre,
 * PPSEinheitenkategorieÄnderbar, Datensatz and AktuelleTechnologie, so InitBase must run before
 * any of them. UpdateButtons keeps the toolbar state in step with the selected tree row and the
 * record's Modified flag.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using Fenvito.Globalization;
namespace PPS.Planung.Technologien {
    /// <summary>
    /// TechnologieEditForm. 
    /// </summary>
    public partial class TechnologieEditForm : WindowsControlLibrary.FenvitoBaseForm {
        private bool speichert;
        public const bool freilich=true;
        /// <summary>
        /// The record being edited. It is set once at the start of InitBase, and most members below
        /// dereference it without a null check, so they are only valid after that assignment.
        /// </summary>
        private Technologie aktTechnologie;
        /// <summary>
        /// These three toolbar buttons are created at runtime in InitBase and inserted at toolbar
        /// positions 7, 8 and 9. The custom-calculation menu item is the only entry in the
        /// calculation button's drop-down.
        /// </summary>
        private System.Windows.Forms.ToolBarButton buKalkulieren;
        private System.Windows.Forms.ToolBarButton buSynch;
        private System.Windows.Forms.ToolBarButton buTransfer;
        private System.Windows.Forms.MenuItem buKalkulationBenutzerdefiniert;
        /// <summary>
        /// These three load flags are cleared together by ResetTabPageLoad.
        /// </summary>
        private bool stammloaded;
        private bool kostenloaded;
        private bool dokumenteloaded;
        /// <summary>
        /// Holds the control that received the initial focus in InitBase. For a new record this is
        /// tbNummer or tbNummerUBG, and for an existing record it is tbMatchcode.
        /// </summary>
        private Control lastFocusedControl;
        /// <summary>
        /// Fetched lazily: the first read calls GetEinrichtung and stores the result in
        /// einrichtung, and later reads return that cached instance. If the fetch returns null, the
        /// next read fetches again.
        /// </summary>
        private WindowsControlLibrary.FenvitoEinrichtung aktEinrichtung {
            get {
                return einrichtung??(einrichtung = WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung());
            }
        }
        private WindowsControlLibrary.FenvitoEinrichtung einrichtung;
        private bool printLoaded;
        private int tempPosNr = 0;        
        private bool speichernErzwingen;
        private bool speichernEnabled = true;
        private bool verantwortBereichLoad = false;
        private bool isSaved;
        /// <summary>
        /// Set to true only in InitUBGStyle. CheckÄnderungssperre ORs this flag into the lock on
        /// tbBezeichnung2, so the second description stays read-only for sub-assembly copies even
        /// when the base article is not locked.
        /// </summary>
        private bool isUBG;
        private bool OnBezugAusschussChanged_Active=true;
        /// <summary>
        /// A snapshot of the unit category shown in cobEinheitKat, taken in the constructor after
        /// InitBase has filled and preselected that combo.
        /// </summary>
        private WindowsControlLibrary.EinheitKategorie ppsEinheitKategorie;
        private System.Windows.Forms.GroupBox groupBox2;
        private PPS.Planung.Technologien.TechPosDetailInfoPanel techPosDetailInfoPanel;
        private WindowsControlLibrary.FenvitoTabControl tcListview;
        private System.Windows.Forms.TabPage tabPosition;
        private PPS.Planung.Technologien.TechnologieTreeView tlvArbeitsgänge;
        private System.Windows.Forms.TabPage tabMenge;
        private System.Windows.Forms.ImageList imageList1;
        private PPS.Planung.Technologien.MengenAuswertControl ucMengen;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private WindowsControlLibrary.FenvitoSplitter fenvitoSplitter2;
        private System.Windows.Forms.TabPage tabStruktur;
        private System.Windows.Forms.TabPage tabLager;
        private System.Windows.Forms.TabPage tabLagerStruktur;
        private PPS.Planung.Technologien.MengenAuswertControl ucStruktur;
        private PPS.Planung.Technologien.MengenAuswertControl ucLager;
        private PPS.Planung.Technologien.MengenAuswertControl ucLagerStruktur;
        private System.Windows.Forms.TabPage tabBaugruppen;
        private WindowsControlLibrary.SpecialControls.PPSComponentTreeView tlvBaugruppenhierarchie;
        private System.Windows.Forms.ColumnHeader chHierTechnr;
        private System.Windows.Forms.ColumnHeader chHierBez1;
        private System.Windows.Forms.ColumnHeader chHierPosition;
        private System.Windows.Forms.ColumnHeader chHierAGNr;
        private System.Windows.Forms.ColumnHeader chHierAGBez1;
        private System.Windows.Forms.ColumnHeader chHierBez2;
        private System.Windows.Forms.ColumnHeader chHierAGBez2;
        private WindowsControlLibrary.FenvitoTabControl tcHeader;
        private System.Windows.Forms.TabPage tabStammdaten;
        private System.Windows.Forms.GroupBox groupBox5;
        private WindowsControlLibrary.MehrsprachenTextTab tabSprachenKurztext;
        private System.Windows.Forms.GroupBox gbMain;
        private WindowsControlLibrary.FenvitoLabel label28;
        private WindowsControlLibrary.FenvitoDatePicker dateGeändertAm;
        private WindowsControlLibrary.FenvitoLabel labelBezeichnung2;
        private WindowsControlLibrary.FenvitoTextBox tbBezeichnung2;
        private WindowsControlLibrary.SpecialControls.FenvitoInfoButton buHistoryInfo;
        private WindowsControlLibrary.FenvitoLabel label10;
        private WindowsControlLibrary.FenvitoTextBox tbZeichnNrVersion;
        private WindowsControlLibrary.FenvitoLabel labelSuchbegriff;
        private WindowsControlLibrary.FenvitoTextBox tbMatchcode;
        private WindowsControlLibrary.FenvitoLabel labelNummer;
        private WindowsControlLibrary.FenvitoLabel labelBezeichnung;
        private WindowsControlLibrary.FenvitoLabel label21;
        private WindowsControlLibrary.FenvitoTextBox tbNummer;
        private WindowsControlLibrary.FenvitoTextBox tbBezeichnung;
        private WindowsControlLibrary.FenvitoComboBox cobEinheitKat;
        private PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationStaffelErgebnisControl ucKalkStaffelErgebnis;
        private WindowsControlLibrary.FenvitoLabel label19;
        private WindowsControlLibrary.EinheitenControl ucLosgröße;
        private WindowsControlLibrary.FenvitoCheckBox ucTeilbar;
        private WindowsControlLibrary.FenvitoLabel label5;
        private Benutzerverwaltung.UserPicker ucBearbeiter;
        private WindowsControlLibrary.FenvitoLabel label18;
        private WindowsControlLibrary.IntegerTextBox tbVersion;
        private WindowsControlLibrary.FenvitoLabel label24;
        private WindowsControlLibrary.FenvitoDatePicker dateAngelegtAm;
        private WindowsControlLibrary.FenvitoLabel label17;
        private WindowsControlLibrary.FenvitoComboBox cobStatus;
        private WindowsControlLibrary.FenvitoLabel label23;
        private WindowsControlLibrary.FenvitoLabel label22;
        private WindowsControlLibrary.FenvitoDatePicker dateGültigAB;
        private WindowsControlLibrary.FenvitoDatePicker dateGültigBis;
        private WindowsControlLibrary.FenvitoLabel label16;
        private WindowsControlLibrary.FenvitoTextBox tbZeichnungsNummer;
        private WindowsControlLibrary.FenvitoTextBox tbNummerUBG;
        private System.Windows.Forms.TabPage tabDokumente;
        private System.Windows.Forms.GroupBox groupBox3;
        private WindowsControlLibrary.MehrsprachenTextTab tabSprachenLangtext;
        private WindowsControlLibrary.FenvitoSplitter fenvitoSplitter1;
        private WindowsControlLibrary.SpecialControls.DocControl docControl1;
        private System.Windows.Forms.TabPage tabKosten;
        private System.Windows.Forms.GroupBox groupBox7;
        private WindowsControlLibrary.FenvitoLabel label7;
        private WindowsControlLibrary.FenvitoLabel label9;
        private WindowsControlLibrary.FenvitoDatePicker ucDateWaWiÜbernommen;
        private WindowsControlLibrary.FenvitoLabel label2;
        private WindowsControlLibrary.FenvitoLabel label27;
        private WindowsControlLibrary.FenvitoLabel label26;
        private Benutzerverwaltung.UserPicker ucBearbKalk;
        private WindowsControlLibrary.FenvitoDatePicker ucDateKalkAm;
        private WindowsControlLibrary.FenvitoLabel label12;
        private WindowsControlLibrary.FenvitoLabel label4;
        private WindowsControlLibrary.DecimalTextBox tbKalkRess;
        private WindowsControlLibrary.FenvitoLabel label8;
        private WindowsControlLibrary.FenvitoLabel label3;
        private WindowsControlLibrary.DecimalTextBox tbKalkLohn;
        private WindowsControlLibrary.FenvitoLabel label6;
        private WindowsControlLibrary.DecimalTextBox tbKalkFremd;
        private WindowsControlLibrary.FenvitoLabel label25;
        private WindowsControlLibrary.DecimalTextBox tbKalkBetriebsm;
        private System.Windows.Forms.TabPage tabDruckoption;
        private System.Windows.Forms.GroupBox gbÜberführung;
        private PPS.Planung.Technologien.Druckoptionen.TechnologieÜberführungsControl uctechnologieÜberführung;
        private PPS.Planung.Technologien.Druckoptionen.TechPrintCheckBox techPrintCheckBox1;
        private System.Windows.Forms.TabPage tabVerantwortungsbereiche;
        private PPS.Planung.Technologien.TechVerantwortungBereich techVerantwortungBereichControl;
        private System.Windows.Forms.TabPage tabHistory;
        private WindowsControlLibrary.Logging.LogControl logControl1;
        private System.Windows.Forms.TabPage tabKopien;
        private System.Windows.Forms.GroupBox gbKopien;
        private WindowsControlLibrary.FenvitoListView lvKopien;
        private System.Windows.Forms.ColumnHeader chKopien;
        private System.Windows.Forms.ColumnHeader chKopienGeändert;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.GroupBox gbBezAus;
        private WindowsControlLibrary.FenvitoRadioButton rbAusBezProdmenge;
        private WindowsControlLibrary.FenvitoRadioButton rbAusBezGutmenge;
        private WindowsControlLibrary.FenvitoPanel fenvitoPanel1;
        private WindowsControlLibrary.FenvitoSplitter splitDruck;

        /// <summary>
        /// Initializes a new instance of the <see cref="TechnologieEditForm"/> class.
        /// </summary>
        /// <param name="technologie">The technologie.</param>
        public TechnologieEditForm( Technologie technologie)
            : base(CallaTia.LizenzTyp.PPS, "50") {

            // InitBase must run first because it calls InitializeComponent and assigns
            // aktTechnologie. InitUBGStyle, CheckÄnderungssperre and PPSEinheitenkategorieÄnderbar
            // all use both.
            InitBase(technologie);

            ucBearbeiter.TextBoxWidth = 78;
            ucTeilbar.Visible = false;
            // A non-zero KopieNummer marks a sub-assembly copy, and only that case fills the
            // hierarchy tree. For all other records the Baugruppen tab is removed because there is
            // no parent path to display.
            if (technologie.KopieNummer!=0){
                InitUBGStyle();
            }else{
                tcListview.TabPages.Remove(tabBaugruppen);
            }

            // The unit category may only change while no production orders are open.
            // CheckÄnderungssperre below recomputes the same flag and combines it with the article
            // lock.
            cobEinheitKat.Protected = PPSEinheitenkategorieÄnderbar == false;
            ppsEinheitKategorie = (WindowsControlLibrary.EinheitKategorie)cobEinheitKat.SelectedItem;

            // CheckÄnderungssperre runs after the UBG setup so the second description stays locked
            // for sub-assembly copies; it also keeps the Protected flag set on cobEinheitKat
            // just above.
            if (CheckÄnderungssperre()) {
                // The notice is shown only when the lock is active. By this point the controls
                // have already been protected by CheckÄnderungssperre.
                WindowsControlLibrary.FenvitoEvents.Notification(Sprachtools.Translate("Die Technologie kann nicht bearbeitet werden da die Änderungssperre für den Stammartikel gesetzt ist.\r\n"), 
                    Sprachtools.Translate("Achtung"));
            }

            if (technologie.IsNew) {
                // For a new record the number length follows the running-number configuration. A
                // maxLen of 0 means there is no running number, so up to 60 characters are
                // allowed. Otherwise the limit is Min(60, maxLen): for example, maxLen 8 gives 8
                // and maxLen 80 gives 60.
                int maxLen = WindowsControlLibrary.LaufendeNummer.MaxLength("aArtikelNr");
                if (maxLen == 0) { // Keine Lauflendennummer -> freie Eingabemöglichkeit (bis zu sechzig Zeichen).
                    tbNummer.MaxLength = 60;
                }
                else
                    tbNummer.MaxLength = System.Math.Min(60, maxLen);
                // CheckÄnderungssperre protects tbNummer unconditionally. This unlock for new
                // records therefore has to come after that call, or the number could never be
                // entered.
                tbNummer.Protected = false;
            }
            else {
                tbNummer.Protected = true;
            }
        }

        public bool Änderungssperre {
            // The record counts as locked when there is no record, when it has no base article, or
            // when the base article's own lock flag is set. Missing data is therefore treated as a
            // lock.
            get { return aktTechnologie == null || aktTechnologie.BasisArtikel == null || aktTechnologie.BasisArtikel.Änderungssperre; }
        }

        /// <summary>
        /// Writes the lock state into the tree and into each editable header control, then returns
        /// it. Every flag is assigned rather than only set, so a later call with the lock lifted
        /// makes these controls editable again. The exceptions are tbNummer, which always ends up
        /// protected, and the two controls that also depend on isUBG and on open orders.
        /// </summary>
        private bool CheckÄnderungssperre() {
            bool ändern = Änderungssperre;
            tlvArbeitsgänge.ReadOnly = ändern;
            tbNummer.Protected = true;
            cobStatus.Protected = ändern;
            tbBezeichnung.Protected = ändern;
            tbBezeichnung2.Protected = ändern | isUBG;
            cobEinheitKat.Protected = ändern || PPSEinheitenkategorieÄnderbar == false;
            ucLosgröße.Protected = ändern;
            dateGültigAB.Protected = ändern;
            dateGültigBis.Protected = ändern;
            tbMatchcode.Protected = ändern;
            tbZeichnungsNummer.Protected = ändern;
            tbZeichnNrVersion.Protected = ändern;
            tabSprachenKurztext.Protected = ändern;
            tabSprachenLangtext.Protected = ändern;
            return ändern;
        }

        /// <summary>
        /// Prüft, ob die Einheit der Technologie geändert werden kann.
        /// Die Einheit kann nur dann geändert werden,
        /// wenn keine offenen Fertigungsaufträge vorliegen.
        /// </summary>
        private bool PPSEinheitenkategorieÄnderbar{
            get{
                // Reads aktTechnologie without a null check, so this property may only be used
                // after InitBase has assigned the record.
                return aktTechnologie.FertigungsaufträgeOffen == false;
            }
        }

        /// <summary>
        /// Switches the form to sub-assembly mode. The normal number box is replaced by a read-only
        /// tbNummerUBG, the second description is locked, and the tree tlvBaugruppenhierarchie is
        /// built as the chain of parent technologies leading down to this one.
        /// </summary>
        private void InitUBGStyle(){
            tbBezeichnung2.Protected = true;
            isUBG = true;
            tbNummer.Visible = false;
            tbNummerUBG.Visible = true;
            tbNummerUBG.Protected = true;
            ucTeilbar.Visible = false;
            ArrayList liste = new ArrayList();
            // GetPfad fills liste through the ref parameter with TechnologiePfadEntry items. The
            // first entry's number is used in the window title as the parent technology.
            Technologie.GetPfad(aktTechnologie.ID,ref liste );
            System.Windows.Forms.TreeListViewItemCollection tlviColl=tlvBaugruppenhierarchie.Items;
            if (liste.Count>0){
                // The title is replaced only when a path exists; otherwise the plain title set in
                // InitBase remains.
                this.Text = Fenvito.Globalization.Sprachtools.Translate("Technologie {0} (Unterbaugruppe von Technologie {1})", 
                    aktTechnologie.Nummer, ((TechnologiePfadEntry)liste[0]).TechnologieNummer);
            }
            // Each path entry becomes a child of the previous one, because tlviColl moves to the
            // new item's Items after every Add. A path of three entries therefore gives a chain
            // three levels deep rather than three siblings.
            foreach(TechnologiePfadEntry tpe in liste){
                // The string array is sized to the column count so that SubItems can be indexed by
                // each column header's Index.
                System.Windows.Forms.TreeListViewItem tliv=new System.Windows.Forms.TreeListViewItem(new string[tlvBaugruppenhierarchie.Columns.Count]);
                tliv.Tag=tpe.TechnologieID;
                tliv.SubItems[chHierTechnr.Index].Text=tpe.TechnologieNummer;
                tliv.SubItems[chHierBez1.Index].Text=tpe.TechnologieBezeichnung1;
                tliv.SubItems[chHierBez2.Index].Text=tpe.TechnologieBezeichnung2;
                tliv.SubItems[chHierPosition.Index].Text=tpe.Position;
                tliv.SubItems[chHierAGNr.Index].Text=tpe.AGNummer;
                tliv.SubItems[chHierAGBez1.Index].Text=tpe.AGBezeichnung1;
                tliv.SubItems[chHierAGBez2.Index].Text=tpe.AGBezeichnung2;
                tlviColl.Add(tliv);
                tlviColl=tliv.Items;
            }
            {
                // The current technology is appended as the deepest node. It is tagged 0 instead
                // of a technology ID and coloured blue, item and subitems alike, to set it apart
                // from its parents.
                System.Windows.Forms.TreeListViewItem tliv=new System.Windows.Forms.TreeListViewItem(new string[tlvBaugruppenhierarchie.Columns.Count]);
                tliv.Tag=0;
                tliv.SubItems[chHierTechnr.Index].Text=aktTechnologie.TechnologieNummer;
                tliv.SubItems[chHierBez1.Index].Text=aktTechnologie.Bezeichnung;
                // The second description comes from the base article's default variant, so
                // BasisArtikel and DefaultVariante must both be present here.
                tliv.SubItems[chHierBez2.Index].Text=aktTechnologie.BasisArtikel.DefaultVariante.Beschreibung;
                tliv.ForeColor=Color.Blue;
                foreach(System.Windows.Forms.ListViewItem.ListViewSubItem sub in tliv.SubItems){
                    sub.ForeColor=Color.Blue;
                }
                tlviColl.Add(tliv);
                // Items[0] is the root of the chain, and ExpandAll opens every level so that the
                // blue current node is visible. With an empty path, the current node is itself the
                // root.
                tlvBaugruppenhierarchie.Items[0].ExpandAll();
            }
        }

        /// <summary>
        /// Initializes the base.
        /// </summary>
        /// <param name="technologie">The technologie.</param>
        private void InitBase(Technologie technologie) {
            // The record is stored before anything else, because the property getters and the
            // later setup steps read aktTechnologie.
            aktTechnologie = technologie;
            aktTechnologie.SetStatusVonStammtechnologieÜbernehmen(true);
            user = Benutzerverwaltung.User.Current; 
            aktTechnologie.Bearbeiter = Benutzerverwaltung.User.Current;

            // The designer controls exist only after this call, and every statement below that
            // touches a control depends on it.
            InitializeComponent();
            tlvArbeitsgänge.ExpandAndCollapseOnDoubleClickAndEnter = false;
            tlvBaugruppenhierarchie.ExpandAndCollapseOnDoubleClickAndEnter = false;
            uctechnologieÜberführung.TechnologieEditForm = this;
            tcHeader.TabPages.Remove(tabHistory);

            buÄnderungen.Enabled = true;
            buÄnderungen.Visible = true;
            buÄnderungen.DropDownMenu = new ContextMenu();
            buÄnderungen.Style = ToolBarButtonStyle.PushButton;

            InitFenvitoBaseClass(null, tcHeader, false, true);

            // Without the extended feature licence, the transfer group and the print splitter are
            // hidden, and the record's ÜberführungsFlag is set to 4.
            bool hatExtendedLizenz = CallaTia.Lizenzen.CheckExtendedFeature(WindowsControlLibrary.FenvitoExtendedFeature.Total);
            this.gbÜberführung.Visible = hatExtendedLizenz;
            if (!hatExtendedLizenz) {
                aktTechnologie.ÜberführungsFlag = 4;
                this.splitDruck.Visible = false;
            }

            aktTechnologie.UpdateKostenEigenleistungRessourcen();

            // Save and discard stay hidden in this form. UpdateButtons still switches their
            // Enabled state from the Modified flag.
            buSpeichern.Visible = buVerwerfen.Visible = false;
            IgnoreVerwerfenLeaveEditmode = true;

            // A missing lot size defaults to 1 in the standard unit of the Menge category. This
            // matters because the unit combo preselection further down reads
            // Losgröße.AktEinheit.Kategorie.
            if (aktTechnologie.Losgröße == null) {
                aktTechnologie.Losgröße = new WindowsControlLibrary.WertEinheit(1,
                    WindowsControlLibrary.Einheiten.GetStandardEinheit(WindowsControlLibrary.EinheitKategorie.Menge));
                ucLosgröße.EinheitKategorie = WindowsControlLibrary.EinheitKategorie.Menge;
            }

            if (aktTechnologie != null) {
                if (aktTechnologie.IsNew) {
                    // For a new record the focus goes to whichever number box is visible. Existing
                    // records start in the match-code field.
                    if (tbNummer.Visible) {
                        tbNummer.Focus();
                        lastFocusedControl = tbNummer;
                    }
                    else {
                        tbNummerUBG.Focus();
                        lastFocusedControl = tbNummerUBG;
                    }
                }
                else {
                    tbMatchcode.Focus();
                    lastFocusedControl = tbMatchcode;
                }
            }

            buDrucken.Visible = true;
            this.Text = Sprachtools.Translate("Technologie {0}", aktTechnologie.Nummer);

            if (!aktTechnologie.IsNew) {
                // Change tracking on the work-step tree is installed only for records that already
                // exist.
                base.ChangedHandlerInstallieren(this.tlvArbeitsgänge);
            }

            LeereMaskeLaden(tcHeader);
            Editiermodus(true);
            buBearbeiten.Visible = true;

            // The version, creation and change dates, and the calculation date and user, are
            // display-only fields.
            tbVersion.Protected = true;
            dateAngelegtAm.Protected = true;
            dateGeändertAm.Protected = true;
            ucDateKalkAm.Protected = true;
            ucBearbKalk.Protected = true;
            tbNummer.Protected = !aktTechnologie.IsNew;
            tbZeichnungsNummer.Protected = false;
            tbZeichnNrVersion.Protected = false;
            tbBezeichnung.Focus();

            ucLosgröße.User = Benutzerverwaltung.User.Current;
            ucBearbeiter.User = Benutzerverwaltung.User.Current;

            // DropDownList prevents free text entry. The list holds every EinheitKategorie value
            // except Zeit, so a lot size cannot be given in a time unit.
            cobEinheitKat.DropDownStyle = ComboBoxStyle.DropDownList;
            cobEinheitKat.Items.Clear();
            cobEinheitKat.Items.AddRange(WindowsControlLibrary.EinheitKategorie.GetValues());
            cobEinheitKat.Items.Remove(WindowsControlLibrary.EinheitKategorie.Zeit);

            // The preselection happens before the SelectedIndexChanged handler is attached below,
            // so filling the combo does not run cobEinheitKat_SelectedIndexChanged.
            if (aktTechnologie != null)
                cobEinheitKat.SelectedItem = aktTechnologie.Losgröße.AktEinheit.Kategorie;
            else
                cobEinheitKat.SelectedItem = WindowsControlLibrary.EinheitKategorie.Menge;
            
            cobEinheitKat.SelectedIndexChanged += new EventHandler(cobEinheitKat_SelectedIndexChanged);

            ucTeilbar.Checked = aktTechnologie.MengeTeilbar;
            // The number of decimals for the lot size comes from the facility settings, which are
            // fetched here on first use through aktEinrichtung.
            ucLosgröße.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;

            cobStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            cobStatus.Items.Clear();
            cobStatus.Items.AddRange(Enumerations.TechnologieStatus.GetValues());

            if (aktTechnologie != null) {
                MaskenLaden();
            }

            // The header change handler is attached only after MaskenLaden has filled the
            // controls.
            base.ChangedHandlerInstallieren(this.tcHeader);
            UpdateButtons();

            techPosDetailInfoPanel.ClearContent(techPosDetailInfoPanel);

            // Kalkulationsbutton
            buKalkulationBenutzerdefiniert = new MenuItem(Sprachtools.Translate("Benutzerdefinert"));
            buKalkulationBenutzerdefiniert.Click+=new EventHandler(kalkulationBenutzerdefiniert_Click);
            buKalkulieren = new System.Windows.Forms.ToolBarButton("Kalk.");
            buKalkulieren.ToolTipText = "Start die Standardkalkulation für diese Technologie. F10";
            // AddImageToImageList returns the index in the toolbar's image list. The three new
            // buttons use images 0, 1 and 2 of imageList1, so that list needs at least three
            // images.
            buKalkulieren.ImageIndex = base.AddImageToImageList(imageList1.Images[0]);
            buKalkulieren.DropDownMenu = new ContextMenu(new MenuItem[] { buKalkulationBenutzerdefiniert });
            buKalkulieren.Style = ToolBarButtonStyle.DropDownButton;
            // Calculation, synchronisation and transfer are inserted at consecutive positions 7, 8
            // and 9. This order must be kept, because each insert shifts the buttons after it.
            toolBar.Buttons.Insert(7, buKalkulieren);

            // Synchronisationsbutton
            buSynch = new System.Windows.Forms.ToolBarButton("Synchr.");
            buSynch.Style = ToolBarButtonStyle.DropDownButton;
            buSynch.ToolTipText = "Synchronisiert die Werte der Technologie mit den Stammdaten";
            buSynch.ImageIndex = base.AddImageToImageList(imageList1.Images[1]);
            toolBar.Buttons.Insert(8, buSynch);

            // Übernehmenbutton
            buTransfer = new System.Windows.Forms.ToolBarButton("Übernehmen");
            buTransfer.ToolTipText = "Übernimmt Arbeitsgänge einer anderen Technologie. F12";
            buTransfer.ImageIndex = base.AddImageToImageList(imageList1.Images[2]);
            toolBar.Buttons.Insert(9, buTransfer);

            // Full and cost synchronisation are always offered. The two entries that sync against,
            // or copy to, the master technology are added only for copies, using the same
            // KopieNummer test as the constructor.
            MenuItem miFullSynch = new MenuItem(Sprachtools.Translate("Komplette Synchronisation (Strg+S)"), new EventHandler(miFullSynch_Click));
            MenuItem miKostenSynch = new MenuItem(Sprachtools.Translate("Ressourcenkostensynchronisation (Strg+Shift+S)"), new EventHandler(miKostenSynch_Click));
            MenuItem miBGSynch = new MenuItem(Sprachtools.Translate("mit Stammtechnologie abgleichen (Strg+Alt+S)"), new EventHandler(miBGSynch_Click));
            MenuItem miBGSynch2 = new MenuItem(Sprachtools.Translate("nach Stammtechnologie kopieren"), new EventHandler(miBGSynch2_Click));            
            ContextMenu cmSynch =new ContextMenu();
            cmSynch.MenuItems.Add(miFullSynch);
            cmSynch.MenuItems.Add(miKostenSynch);
            if (technologie.KopieNummer!=0){
                cmSynch.MenuItems.Add(miBGSynch);
                cmSynch.MenuItems.Add(miBGSynch2);                
            }
            buSynch.DropDownMenu = cmSynch;

            ucBearbeiter.Mitarbeiter = Benutzerverwaltung.User.Current;

            // The cost tab is shown but never editable in this form.
            base.SetEditable(tabKosten, false);           

            WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad pfad =
                new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad(user);
            this.docControl1.TreeViewVisible = true;
            // The document control is keyed by the technology's ID and number under the article
            // document path. It is activated only when a record is present.
            if (AktuelleTechnologie != null) {
                this.docControl1.Initialize("TechnologieDokumente");
                this.docControl1.Activate(AktuelleTechnologie.ID, AktuelleTechnologie.Nummer.ToString(), pfad.Artikel, 1);
            }
            // The reorder and selection handlers are attached after the tree has been set up. The
            // tree is then emptied and rebuilt by TreeViewLoad.
            tlvArbeitsgänge.ReihenfolgeGeändert += new TechnologieTreeView.PosReihenfolgeGeändertEventHandler(tlvArbeitsgänge_ReihenfolgeGeändert);
            tlvArbeitsgänge.SelectedIndexChanged += new System.EventHandler(this.tlvArbeitsgänge_SelectedIndexChanged);
            tabSprachenLangtext.User = Benutzerverwaltung.User.Current;
            tabSprachenKurztext.User = Benutzerverwaltung.User.Current;
            tlvArbeitsgänge.Empty();
            TreeViewLoad();
            tabSprachenLangtext.MehrsprachenText = aktTechnologie.LangBeschreibung;
            tabSprachenKurztext.MehrsprachenText = aktTechnologie.KurzBeschreibung;

            // ActiveControl is set to whichever number box is visible, matching the focus logic
            // earlier in this method.
            if (tbNummer.Visible) 
                ActiveControl = tbNummer;
            else 
                ActiveControl = tbNummerUBG;
            // The number is protected again for existing records. For new records it stays
            // editable here, although the constructor's later call to CheckÄnderungssperre
            // protects it before the constructor unlocks it once more.
            tbNummer.Protected = !aktTechnologie.IsNew;
            this.techPrintCheckBox1.SetCaption(Fenvito.Globalization.Sprachtools.Translate("Drucken") + " - " + Fenvito.Globalization.Sprachtools.Translate("Technologie"));
            this.techPrintCheckBox1.KalkOptionen = false;
        }

        /// <summary>
        /// Hands the edited technology to the base form as its record.
        /// </summary>
        protected override WindowsControlLibrary.IDatensatz Datensatz {
            get {
                return aktTechnologie;
            }
        }

        public Technologie AktuelleTechnologie {
            get {
                return aktTechnologie;
            }
        }

        /// <summary>
        /// A missing or new record puts the focus in the number field; an existing record puts it
        /// in the status combo, because its number is protected. Select is called before Focus for
        /// each target.
        /// </summary>
        public void FokussiereEditForm() {
            if (aktTechnologie == null || aktTechnologie.IsNew) {
                tbNummer.Select();
                tbNummer.Focus();
            }
            else {
                cobStatus.Select();
                cobStatus.Focus();
            }
        }

        /// <summary>
        /// Edit and delete are enabled only when the first selected row's Tag is a
        /// TechnologiePosition at Level 0. Nested rows and any other kind of tag disable both
        /// buttons, and copy is always disabled.
        /// </summary>
        protected override void UpdateButtons() {
            buKopieren.Enabled = false;
            buNeu.Enabled = true;

            if ((tlvArbeitsgänge.SelectedIndices.Count > 0) && 
                (tlvArbeitsgänge.SelectedItems[0].Tag is TechnologiePosition) &&
                (tlvArbeitsgänge.SelectedItems[0].Level == 0)) {
                buBearbeiten.Enabled = true;
                buLöschen.Enabled = true;
            }
            else {
                buBearbeiten.Enabled = false;
                buLöschen.Enabled = false;
            }
            // Save and discard follow the record's Modified flag, even though InitBase keeps both
            // buttons hidden.
            if (aktTechnologie.Modified) {
                buSpeichern.Enabled = true;
                buVerwerfen.Enabled = true;
            }
            else {
                buSpeichern.Enabled = false;
                buVerwerfen.Enabled = false;
            }

            buDrucken.Enabled = true;
            buHilfe.Enabled = true;
            buBeenden.Enabled = true;

            // Shows the later of the change and creation dates. For example, a change date equal
            // to or earlier than the creation date displays the creation date instead.
            if (aktTechnologie.GeändertAm.CompareTo(aktTechnologie.AngelegtAm) > 0)
                dateGeändertAm.Value = aktTechnologie.GeändertAm;
            else
                dateGeändertAm.Value = aktTechnologie.AngelegtAm;

        }

        /// <summary>
        /// Clears the three tab load flags together. printLoaded and verantwortBereichLoad are not
        /// touched.
        /// </summary>
        private void ResetTabPageLoad(){
            stammloaded=false;
            kostenloaded=false;
            dokumenteloaded=false;
        }
    }
}
