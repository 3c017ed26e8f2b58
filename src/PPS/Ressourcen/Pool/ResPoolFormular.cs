/*
 * Maintains resource pools of a single type, either labor or machine, in a master-detail form: a
 * search panel on the left lists pools, and the tabs on the right show the selected one. Selecting
 * a row loads the pool through PoolManager into baseDatensatz, and MaskenLaden copies it into the
 * controls of the visible tab. Neu and Bearbeiten switch to edit mode, and Speichern copies the
 * controls back through DatenAusDialog and saves. The flags inserting, bearbeiten and editiermodus
 * are shared by all handlers; they stop programmatic control changes from being taken as user
 * edits or selections. UpdateListViews rebuilds both the member tab and the search panel's detail
 * list from the pool's MemberList, and InitForm must run before InitAuftrag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Benutzerverwaltung;


using Fenvito.Globalization;

using CallaTia;
using PPS.Enumerations;
using PPS.Stammdaten;
using PPS.Planung.Technologien.Zeitplanung;
using PPS.Ressourcen.Pool;
using PPS.Planung.Technologien;
using WindowsControlLibrary.Logging;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Ressourcen.Pool
{

    /// <summary>
    /// Zusammenfassung für ResPoolFormular.
    /// </summary>
    public class ResPoolFormular : WindowsControlLibrary.FenvitoBaseForm
    {
        /// <summary>
        /// Image index set on member-tab rows of a decommissioned machine; in imageList1 position 1
        /// carries the key Red.bmp.
        /// </summary>
        private const int ImageIndexYW = 1;
        /// <summary>
        /// Image index set on rows of the search panel's detail list, not of lvResPoolMember, for a
        /// decommissioned machine.
        /// </summary>
        private const int ImageIndexYWd = 3;
        /// <summary>
        /// Pixel sizes used by lvResPoolMember_MouseMove to turn a mouse Y position into a row
        /// index; if they differ from the list's real row and header heights, tooltips land on the
        /// wrong rows.
        /// </summary>
        private const int ITEMHEIGHT = 17;
        private const int HEADERHEIGHT = 21;

        private WindowsControlLibrary.FenvitoRichTextBox rtbBemerkung;
        private WindowsControlLibrary.FenvitoTextBox tbNummer;
        private WindowsControlLibrary.FenvitoComboBox cobStatus;
        private WindowsControlLibrary.FenvitoTabControl tabControl1;
        private System.Windows.Forms.GroupBox groupBox2;
        private WindowsControlLibrary.FenvitoLabel label9;
        private WindowsControlLibrary.FenvitoLabel label10;
        private WindowsControlLibrary.FenvitoLabel label12;
        private WindowsControlLibrary.FenvitoLabel label16;
        private WindowsControlLibrary.FenvitoLabel label11;
        private WindowsControlLibrary.FenvitoLabel label15;
        private WindowsControlLibrary.FenvitoLabel label14;
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.FenvitoTextBox tbBezeichnung;
        private WindowsControlLibrary.FenvitoTextBox tbMatchCode;
        private WindowsControlLibrary.FenvitoDatePicker dateLetzteAenderung;
        private WindowsControlLibrary.FenvitoDatePicker dateAngelegtAm;
        private System.Windows.Forms.TabPage tabPageTeam;

        /// <summary>
        /// Set by Bearbeiten and cleared only in KeinPoolAusgewaehlt; while it is true, MaskenLaden
        /// fills every tab and a tab change does not reload the mask.
        /// </summary>
        private bool bearbeiten = false; // Messagejumpsperre wird benötigt
        /// <summary>
        /// Guard flag: while it is true, Neu, the pool list selection handler and both combo
        /// handlers return without acting, so changes the form makes itself are not treated as user
        /// actions.
        /// </summary>
        private bool inserting = false;	 // Messagejumpsperre wird benötigt
        /// <summary>
        /// Search mode passed to the base class by InitFenvitoBaseClass and to PrepareButtons at
        /// the end of every UpdateButtons.
        /// </summary>
        private bool suche = false;
        /// <summary>
        /// True once the orders control has been filled for the current pool; the pool list
        /// selection handler sets it back to false for each newly selected pool.
        /// </summary>
        private bool isLoadAufträge;
        /// <summary>
        /// The pool shown in the mask, or null when none is selected; Datensatz exposes it to the
        /// base class and GewaehlterPool to other code.
        /// </summary>
        private PoolBase baseDatensatz = null;
        private ResPoolSuchPanel resPoolSuchPanel1;
        private WindowsControlLibrary.SpecialControls.StrukturenPicker ucTyp;
        private WindowsControlLibrary.FenvitoLabel label2;
        private WindowsControlLibrary.FenvitoLabel label3;
        private WindowsControlLibrary.FenvitoComboBox cobBerechnung;
        private WindowsControlLibrary.FenvitoComboBox cobEinplanen;
        private WindowsControlLibrary.FenvitoLabel label4;
        private System.Windows.Forms.TabPage tabPoolMember;
        private WindowsControlLibrary.FocusableGroupBox focusableGroupBox1;
        private WindowsControlLibrary.EditableListView lvResPoolMember;
        private System.Windows.Forms.ColumnHeader chNr;
        private System.Windows.Forms.ColumnHeader chTyp;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chPoolStatus;
        private System.Windows.Forms.ColumnHeader chAktSchicht;
        private System.Windows.Forms.ColumnHeader chMaxKapazität;
        private System.Windows.Forms.ColumnHeader chKapVerfügbar;
        private System.Windows.Forms.ColumnHeader chKostenTA;
        private System.Windows.Forms.ColumnHeader chKostenTS;
        private System.Windows.Forms.ColumnHeader chFaktor;
        private WindowsControlLibrary.FenvitoLabel label5;
        private WindowsControlLibrary.FenvitoLabel label6;
        private RessourcenPicker ucTeuersteRes;
        private RessourcenPicker ucBilligsteRes;
        private System.Windows.Forms.GroupBox gbInfo;
        private WindowsControlLibrary.FenvitoLabel label44;
        private WindowsControlLibrary.DecimalTextBox tbKostenAktMethTA;
        private WindowsControlLibrary.FenvitoLabel label46;
        private System.Windows.Forms.TabPage tabPageAufträge;
        private Auftragsverfolgung ucAuftragsverfolgung;
        private WindowsControlLibrary.SpecialControls.StrukturenPicker ucUnterTyp;
        private WindowsControlLibrary.FenvitoLabel label7;
        /// <summary>
        /// Pool type fixed at construction. It decides the title, the structure type of both
        /// pickers, the pool class Neu creates, the history table and the resource type offered
        /// when adding members.
        /// </summary>
        private PoolTyp pt;
        /// <summary>
        /// Backing field for währungBez; null means the currency has not been read yet.
        /// </summary>
        private string währung = null;

        /// <summary>
        /// The client's currency short name is read once and cached for the life of the form.
        /// </summary>
        private string währungBez
        {
            get
            {
                // If Kurzbez itself returns null, the field stays null and the value is read again
                // on the next access.
                if (währung == null)
                {
                    währung = User.Current.Mandant.Währung.Kurzbez;
                }
                return währung;
            }
        }
        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.FenvitoLabel label13;
        private WindowsControlLibrary.FenvitoLabel label43;
        private WindowsControlLibrary.DecimalTextBox tbKostenDurchTA;
        private WindowsControlLibrary.FenvitoLabel label20;
        private System.Windows.Forms.GroupBox groupBox3;
        private WindowsControlLibrary.DecimalTextBox tbKostenAktMethTS;
        private WindowsControlLibrary.DecimalTextBox tbKostenDurchTS;
        private WindowsControlLibrary.FenvitoLabel label1;
        private WindowsControlLibrary.FenvitoLabel label8;
        private WindowsControlLibrary.FenvitoLabel label17;

        /// <summary>
        /// Backing field for aktEinrichtung; null until the first access.
        /// </summary>
        private FenvitoEinrichtung einrichtung = null;

        /// <summary>
        /// The settings are fetched on first access and cached afterwards.
        /// </summary>
        private FenvitoEinrichtung aktEinrichtung
        {
            get
            {
                if (einrichtung != null)
                {
                    return einrichtung;
                }
                else
                {
                    // The assignment caches the settings and returns them in the same step.
                    return einrichtung = FenvitoEinrichtung.GetEinrichtung();
                }

            }
        }
        /// <summary>
        /// Small images for the member list rows; it is created with components, so Dispose
        /// releases it.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// History table chosen in InitForm by pool type and passed to both history dialogs.
        /// </summary>
        private HistoryTables ht;

        #region Konstruktoren
        /// <summary>
        /// Opens the form for pool type pt; suche is handed on as search mode, and nummer is
        /// preselected in the search panel before the first search runs.
        /// </summary>
        public ResPoolFormular(bool suche, string nummer, PoolTyp pt)
            : base(LizenzTyp.PPS, "51")
        {
            // user is also assigned again inside InitForm.
            this.user = Benutzerverwaltung.User.Current;
            // InitForm must come first: it runs InitializeComponent, which creates
            // ucAuftragsverfolgung, and InitAuftrag uses that control.
            InitForm(suche, nummer, pt);
            InitAuftrag();

        }

        /// <summary>
        /// Opens the form outside search mode and without a preselected number.
        /// </summary>
        public ResPoolFormular(PoolTyp pt)
            : base(LizenzTyp.PPS, "51")
        {
            this.user = Benutzerverwaltung.User.Current;
            InitForm(false, null, pt);
            InitAuftrag();
        }
        #endregion

        #region Text für PoolTyp

        /// <summary>
        /// Translated title that InitForm uses for labor pool forms; being static, it can be read
        /// without an instance.
        /// </summary>
        public static string TextArbeitskraftpools
        {
            get
            {
                return Sprachtools.Translate("Arbeitskraftpools");
            }
        }

        /// <summary>
        /// Translated title that InitForm uses for every pool type other than labor pool.
        /// </summary>
        public static string TextMaschinenpools
        {
            get
            {
                return Sprachtools.Translate("Maschinenpools");
            }
        }


        #endregion

        ///<summary>
        /// InitForm -  alle Initialisierungsaufgaben für den Konstruktor
        /// </summary>
        private void InitForm(bool suche, string nummer, PoolTyp pt)
        {

            this.suche = suche;
            user = Benutzerverwaltung.User.Current;
            this.pt = pt;

            // Creates all controls; every control access below depends on this call coming first.
            InitializeComponent();
            this.lvResPoolMember.ShowItemToolTips = true;
            // Any type other than LohnPool gets the machine pool title.
            if (pt == PoolTyp.LohnPool)
            {
                Text = ResPoolFormular.TextArbeitskraftpools;
            }
            else
            {
                Text = ResPoolFormular.TextMaschinenpools;
            }
            // The type picker is read-only on this form; only the subtype picker can be changed.
            // UpdateButtons, Neu and Bearbeiten set this again.
            ucTyp.Protected = true;
            this.ucTyp.User = Benutzerverwaltung.User.Current;
            this.ucUnterTyp.User = Benutzerverwaltung.User.Current;
            this.ucUnterTyp.BuSuchenVisible = true;
            this.ucTyp.IsRoot = true;

            // Both labels are overwritten with the client's currency short name instead of their
            // designer text.
            label1.Text = währungBez;
            label8.Text = währungBez;
            // The number of decimal places for unit prices comes from the settings; for example a
            // value of 4 gives the format "n4".
            tbKostenAktMethTS.Format = "n" + aktEinrichtung.EinzelpreiseNKS_PPS.ToString();
            tbKostenAktMethTA.Format = "n" + aktEinrichtung.EinzelpreiseNKS_PPS.ToString();
            tbKostenDurchTA.Format = "n" + aktEinrichtung.EinzelpreiseNKS_PPS.ToString();
            tbKostenDurchTS.Format = "n" + aktEinrichtung.EinzelpreiseNKS_PPS.ToString();

			// Right alignment keeps the decimal places of the four cost fields lined up.
			tbKostenAktMethTS.TextAlign = HorizontalAlignment.Right;
			tbKostenAktMethTA.TextAlign = HorizontalAlignment.Right;
			tbKostenDurchTA.TextAlign = HorizontalAlignment.Right;
			tbKostenDurchTS.TextAlign = HorizontalAlignment.Right;
			// Labor pools pick structures of type Bereich and all other pools A_Plan; the type
			// picker and the subtype picker always get the same structure type, and Neu repeats
			// this for ucTyp.
			if (pt == PoolTyp.LohnPool)
            {
                ucTyp.StrukturTyp = StrukturTyp.Bereich;
                this.ucUnterTyp.StrukturTyp = StrukturTyp.Bereich;
            }
            else
            {
                ucTyp.StrukturTyp = StrukturTyp.A_Plan;
                this.ucUnterTyp.StrukturTyp = StrukturTyp.A_Plan;
            }
            // Overrides the designer default of MaschinenPool, so the search panel lists only
            // pools of this form's type.
            this.resPoolSuchPanel1.PoolTyp = pt;

            // FenvitoBaseClass initialisieren
            // (verbindet resPoolSuchPanel1 und tabControl auf jeden Fall zu einer Sucheinheit,
            // dies darf nicht der Standard-Work-Flow der Klasse umgehen, sondern muß bei der InitFenvitoBaseClass-Funktion klassenspezifisch aufgeführt werden)
            this.InitFenvitoBaseClass(this.resPoolSuchPanel1, this.tabControl1, suche);

            // The preselection is set before SucheBeginnen, so the first search starts from it;
            // with the constructor taking only pt it receives null.
            this.resPoolSuchPanel1.VorauswahlSetzen(nummer);
            this.resPoolSuchPanel1.SucheBeginnen();
            this.resPoolSuchPanel1.SuchfeldFokussieren();


            // The form starts with an empty mask and outside edit mode.
            LeereMaskeLaden(this.tabControl1);
            UpdateButtons();
            Editiermodus(false);

            // The tab change handler is attached only after the first empty load, so that load
            // does not trigger MaskenLaden.
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);

            #region GroupboxProtected
            // SetProtected reaches only the direct children of gbInfo, such as the two resource
            // pickers; the four cost boxes sit inside groupBox1 and groupBox3, which is why Neu
            // and Bearbeiten protect them one by one.
            SetProtected(gbInfo);
            #endregion

            #region Combobox bestücken
            // At first the status combo holds every RessourcenStatus value; SetContentForCombo
            // later narrows it to the ones that suit the loaded pool.
            cobStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            cobStatus.Items.Clear();
            cobStatus.Items.AddRange(RessourcenStatus.GetValues());

            cobBerechnung.DropDownStyle = ComboBoxStyle.DropDownList;
            cobBerechnung.Items.Clear();
            cobBerechnung.Items.AddRange(PoolKostenBerechnung.GetValues());
            // The combo handlers are attached after the items are filled, so filling the lists
            // does not fire them.
            cobBerechnung.SelectedIndexChanged += new System.EventHandler(this.cobBerechnung_SelectedIndexChanged);

            cobEinplanen.DropDownStyle = ComboBoxStyle.DropDownList;
            cobEinplanen.Items.Clear();
            cobEinplanen.Items.AddRange(Planungsmethode.GetValues());
            cobEinplanen.SelectedIndexChanged += new System.EventHandler(this.cobEinplanen_SelectedIndexChanged);

            #endregion

            // inserting is set while the change handlers are installed and the list events are
            // attached, so no handler reacts during setup.
            inserting = true;
            // Hooks the base class's change tracking into the controls on all tabs; InitAuftrag
            // later takes it off the orders control again.
            ChangedHandlerInstallieren(tabControl1);
            // Selecting a pool row loads that pool, and activating a row starts editing it.
            resPoolSuchPanel1.PoolStammListView.SelectedIndexChanged += new System.EventHandler(this.PoolStammListView_SelectedIndexChanged);
            resPoolSuchPanel1.PoolStammListView.ItemActivate += new System.EventHandler(this.PoolStammListView_ItemActivate);
            // Edit, add and delete actions of the member list go to the three handlers that manage
            // pool membership.
            this.lvResPoolMember.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvResPoolMember_ItemBearbeiten);
            this.lvResPoolMember.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvResPoolMember_ItemHinzufügen);
            this.lvResPoolMember.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvResPoolMember_ItemLöschen);
            inserting = false;

            // The change menu is shown; its first entry is switched on and off by the pool list
            // selection handler.
            this.buÄnderungen.Visible = true;
            // Selects the history table by pool type; any type other than machine pool uses the
            // labor pool table.
            if (this.pt == PoolTyp.MaschinenPool)
            {
                this.ht = HistoryTables.MaschinenPool;
            }
            else
            {
                this.ht = HistoryTables.ArbeitskraftPool;
            }
        }

        /// <summary>
        /// Protects only direct children that are protectable controls; controls inside nested
        /// group boxes are not reached.
        /// </summary>
        private void SetProtected(Control container)
        {
            foreach (Control c in container.Controls)
            {

                if (c is IProtectableControl)
                {
                    IProtectableControl tb = c as IProtectableControl;
                    tb.Protected = true;
                }
            }
        }

        /// <summary>
        /// Rebuilds the status list from three common statuses plus the ones for the loaded pool's
        /// type. Neu and Bearbeiten call it before selecting a status, because a ComboBox selects
        /// nothing when SelectedItem is set to a value it does not contain.
        /// </summary>
        private void SetContentForCombo()
        {
            // Clearing also drops the current selection, so callers must select a status again
            // afterwards: Neu sets Frei, and Bearbeiten reloads the mask.
            cobStatus.Items.Clear();
            cobStatus.Items.Add(RessourcenStatus.Frei);
            cobStatus.Items.Add(RessourcenStatus.Gesperrt);
            cobStatus.Items.Add(RessourcenStatus.InProd);
            // The extra statuses depend on the loaded pool; with no record only the three common
            // statuses are offered.
            if (baseDatensatz != null && baseDatensatz.PoolTyp == PoolTyp.LohnPool)
            {
                cobStatus.Items.Add(RessourcenStatus.Urlaub);
            }
            else if (baseDatensatz != null && baseDatensatz.PoolTyp == PoolTyp.MaschinenPool)
            {
                cobStatus.Items.Add(RessourcenStatus.Reparatur);
                cobStatus.Items.Add(RessourcenStatus.Wartung);
            }
        }

        ///<summary>
        /// InitAuftrag -  alle Initialisierungsaufgaben, die von den Bestellungs- und
        /// Auftragsverfolgungsaktionen kommen
        /// </summary>
        private void InitAuftrag()
        {

            // Change tracking is detached from the order tracking control, so activity on the
            // orders tab does not mark the pool as changed.
            ChangedHandlerDeinstallieren(this.ucAuftragsverfolgung);

        }

        /// <summary>
        /// Hands the base class the current pool, or null when none is loaded.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get
            {
                return this.baseDatensatz;
            }
        }


        /// <summary>
        /// Resets the form to no pool: it leaves edit mode, drops the record, clears the mask
        /// (unless pageflag is set), clears the detail list and detaches the orders control.
        /// </summary>
        private void KeinPoolAusgewaehlt()
        {
            // Runs while baseDatensatz still refers to the previous pool.
            BearbeitenVerlassen(true);
            baseDatensatz = null;
            // The mask is cleared only when pageflag is not set; the rest of the state is reset
            // either way.
            if (!pageflag)
            {
                LeereMaskeLaden(this);
            }
            // The only place bearbeiten is set back to false.
            bearbeiten = false;
            resPoolSuchPanel1.DetailListview.Items.Clear();
            // Detaching the pool keeps the orders tab from showing data of the previously loaded
            // pool.
            this.ucAuftragsverfolgung.Ressource = null;
            UpdateButtons();
        }

        /// <summary>
        /// Fills the controls from baseDatensatz tab by tab; with no pool loaded it only saves and
        /// restores editiermodus.
        /// </summary>
        protected override void MaskenLaden()
        {
            // editiermodus is switched off while the controls are filled and restored afterwards,
            // so the combo change handlers, which react only in edit mode, do not treat loading as
            // a user change.
            bool temp = this.editiermodus;
            editiermodus = false;


            if (baseDatensatz != null)
            {
                // Only the visible tab is filled, to avoid loading every tab on each selection; in
                // edit mode all tabs are filled so that DatenAusDialog reads current values.
                if (tabControl1.SelectedTab == tabPageTeam || bearbeiten)
                {
                    // inserting blocks the combo and list handlers while the controls are being
                    // set; it is cleared again at the end of the method.
                    inserting = true;
                    tbBezeichnung.Text = baseDatensatz.Bezeichnung;
                    tbNummer.Text = baseDatensatz.Nummer;
                    tbMatchCode.Text = baseDatensatz.MatchCode;
                    rtbBemerkung.Text = baseDatensatz.Bemerkung;
                    cobStatus.SelectedItem = baseDatensatz.StatusRessource;
                    cobBerechnung.SelectedItem = baseDatensatz.KostenBerechnungsmethode;
                    cobEinplanen.SelectedItem = baseDatensatz.PlanungMethode;
                    dateAngelegtAm.Value = baseDatensatz.AngelegtAm;
                    dateLetzteAenderung.FenvitoValue = baseDatensatz.LetzteÄnderung;
                    if (baseDatensatz.Typ != null)
                    {
                        ucTyp.StrukturenID = baseDatensatz.Typ.StrukturID;
                    }
                    if (baseDatensatz.UnterTyp != null)
                    {
                        ucUnterTyp.StrukturenID = baseDatensatz.UnterTyp.StrukturID;
                    }
                    else
                    {
                        // 0 clears the subtype picker when the pool has no subtype.
                        ucUnterTyp.StrukturenID = 0;
                    }

                    // The member lists are rebuilt here as well, because the search panel's detail
                    // list shows the members whichever tab is visible.
                    InformationAnzeigen();
                    UpdateListViews();
                }
                // The member tab needs only the member lists, not the header fields.
                if (tabControl1.SelectedTab == this.tabPoolMember || bearbeiten)
                {
                    UpdateListViews();
                }

                // Orders are filled only once per selected pool, unless editing is active, because
                // the expression reads as (!isLoadAufträge && Aufträge tab) || bearbeiten.
                // isLoadAufträge is reset whenever another pool is selected.
                if (!isLoadAufträge && tabControl1.SelectedTab == this.tabPageAufträge || bearbeiten)
                {
                    this.ucAuftragsverfolgung.Fill();
                    isLoadAufträge = true;
                }
                // Refreshes the toolbar for the new record's Modified and IsNew state.
                UpdateButtons();
                // Clears the member-quantity change flag after each load, so that displaying the
                // mask is never counted as a change to the assignment.
                baseDatensatz.ZuordnMengeGeändert = false;
                inserting = false;
            }
            editiermodus = temp;
        }

        /// <summary>
        /// Shows average costs and costs under the current method in four boxes, plus the cheapest
        /// and most expensive members. The TS value is taken from the wage or the machine variant
        /// by pool type, and TA is shared; the combo handlers call this after changing a method so
        /// the display follows at once.
        /// </summary>
        private void InformationAnzeigen()
        {
            // A labor pool shows the wage TS cost; every other pool shows the machine TS cost.
            if (baseDatensatz.PoolTyp == PoolTyp.LohnPool)
            {
                tbKostenDurchTS.Value = baseDatensatz.DurchschnittlicheKosten.KostenTSLohn;
            }
            else
            {
                tbKostenDurchTS.Value = baseDatensatz.DurchschnittlicheKosten.KostenTSMasch;
            }
            tbKostenDurchTA.Value = baseDatensatz.DurchschnittlicheKosten.KostenTA;


            if (baseDatensatz.PoolTyp == PoolTyp.LohnPool)
            {
                tbKostenAktMethTS.Value = baseDatensatz.Kostenobjekt.KostenTSLohn;
            }
            else
            {
                tbKostenAktMethTS.Value = baseDatensatz.Kostenobjekt.KostenTSMasch;
            }
            tbKostenAktMethTA.Value = baseDatensatz.Kostenobjekt.KostenTA;


            // günstigste und teuerste Ressource
            ucBilligsteRes.Ressource = baseDatensatz.GünstigsteRessource;
            ucTeuersteRes.Ressource = baseDatensatz.KostenintensivsteRess;
        }

        /// <summary>
        /// DatenAusDialog - kopiert alle Daten aus dem Dialog nach <see cref="baseDatensatz"/>
        /// Wird beim Speichern aufgerufen. In einem Basisdialog würden vorher noch
        /// die einzelnen Positionen-Datensätze bearbeitet.
        /// </summary>
        private void DatenAusDialog()
        {
            // Nummer is copied back in edit mode too; there tbNummer is protected, so it simply
            // writes back the loaded value.
            baseDatensatz.Nummer = tbNummer.Text;
            baseDatensatz.Bezeichnung = tbBezeichnung.Text;
            baseDatensatz.MatchCode = tbMatchCode.Text;
            baseDatensatz.Bemerkung = rtbBemerkung.Text;
            baseDatensatz.StatusRessource = (RessourcenStatus)cobStatus.SelectedItem;
            baseDatensatz.PlanungMethode = (Planungsmethode)cobEinplanen.SelectedItem;
            baseDatensatz.KostenBerechnungsmethode = (PoolKostenBerechnung)cobBerechnung.SelectedItem;
            // The type is not copied back, since ucTyp stays protected; only the subtype can
            // change through this form.
            baseDatensatz.UnterTyp = this.ucUnterTyp.Struktur;
        }


        /// <summary>
        /// UpdateButtons - De-/aktiviert ToolbarButtons, je nachdem ob die Maske geändert
        /// wurde oder nicht.
        /// </summary>
        protected override void UpdateButtons()
        {

            // The type picker is made read-only again on every button refresh, in addition to
            // InitForm, Neu and Bearbeiten.
            ucTyp.Protected = true;

            // Save and discard are offered only for a loaded record that is changed or new.
            bool enabledChange = this.baseDatensatz != null && (this.baseDatensatz.Modified || this.baseDatensatz.IsNew);
            this.buVerwerfen.Enabled = enabledChange;
            this.buSpeichern.Enabled = enabledChange;

            // b holds the edit mode for the two assignments below.
            bool b = this.editiermodus;
            // This assignment is overwritten two lines below, so whether Bearbeiten is enabled
            // depends only on edit mode and on whether a pool is selected in the list.
            this.buBearbeiten.Enabled = this.baseDatensatz != null && !this.editiermodus;
            // Outside edit mode Löschen is enabled here; the branch below disables it again when
            // no pool row is selected.
            this.buLöschen.Enabled = !b;
            this.buBearbeiten.Enabled = !b;

            // Without a selected pool row, only Neu stays available.
            if (resPoolSuchPanel1.PoolStammListView.SelectedItems.Count > 0)
            {
                // Kopieren is enabled only with a selected row and a loaded record outside edit
                // mode; the Kopieren override itself only shows a notice.
                this.buKopieren.Enabled = this.baseDatensatz != null && !this.editiermodus;
            }
            else
            {
                this.buBearbeiten.Enabled = false;
                this.buLöschen.Enabled = false;
                this.buNeu.Enabled = true;
                this.buKopieren.Enabled = false;
            }

            // Runs last, so the base class's adjustments for search mode come after the settings
            // made above.
            PrepareButtons(suche);
        }

        /// <summary>
        /// Neu - legt einen neuen Datensatz an bzw. bereitet das entsprechende Formular darauf vor.
        /// </summary>
        protected override void Neu()
        {

            // Neu is ignored while the form is filling controls or is already creating a record.
            if (this.inserting)
                return;

            // A false result from the save prompt leaves the current pool and mask untouched.
            if (Speicherabfrage())
            {
                try
                {
                    // inserting stays set through the whole creation, so clearing the mask and
                    // setting the default combo values do not reach the selection or combo
                    // handlers.
                    inserting = true;
                    // Clears the previous selection and mask before the new record exists;
                    // KeinPoolAusgewaehlt sets baseDatensatz to null.
                    KeinPoolAusgewaehlt();
                    // The mask is cleared again here because KeinPoolAusgewaehlt skips clearing
                    // while pageflag is set.
                    LeereMaskeLaden(tabControl1);
                    // Edit mode is switched on first; the read-only settings that follow are
                    // applied after it.
                    Editiermodus(true);
                    SetProtected(gbInfo);
                    dateAngelegtAm.Protected = true;
                    dateLetzteAenderung.Protected = true;
                    if (pt == PoolTyp.LohnPool)
                    {
                        // The concrete pool class follows the form's type; the structure type of
                        // ucTyp is set to match, as in InitForm.
                        this.baseDatensatz = new Lohnpool();
                        ucTyp.StrukturTyp = StrukturTyp.Bereich;
                    }
                    else if (pt == PoolTyp.MaschinenPool)
                    {
                        this.baseDatensatz = new Maschinenpool();
                        ucTyp.StrukturTyp = StrukturTyp.A_Plan;
                    }
                    else
                    {
                        // Only wage pools and machine pools are supported; any other pool type
                        // aborts creation and is reported by the catch below.
                        throw new ApplicationException(Sprachtools.Translate("Dieses Formular kann nur Lohnpools bzw. Maschinenpools verarbeiten!"));
                    }
                    ucTyp.Protected = true;
                    tbKostenAktMethTA.Protected = true;
                    tbKostenAktMethTS.Protected = true;
                    tbKostenDurchTA.Protected = true;
                    tbKostenDurchTS.Protected = true;
                    #region Combo empty
                    // The status list depends on the pool type (vacation for wage pools, repair
                    // and maintenance for machines), so it must be filled after baseDatensatz is
                    // created.
                    SetContentForCombo();
                    // Default values for a new pool: average costing, fastest planning and status
                    // free. The combo handlers ignore these because inserting is set.
                    cobBerechnung.SelectedItem = PoolKostenBerechnung.Durchschnitt;
                    cobEinplanen.SelectedItem = Planungsmethode.schnellst;
                    cobStatus.SelectedItem = RessourcenStatus.Frei;
                    #endregion
                    tbNummer.Focus();
                    // The number box shows whatever number the new pool object starts with.
                    tbNummer.Text = baseDatensatz.Nummer;

                    // A placeholder item for the new pool is inserted into the search list under
                    // its ID; inserting stays set so that this does not fire the selection handler
                    // and load a pool. Verwerfen removes this item again if the new pool is
                    // discarded.
                    inserting = true;
                    ListViewItem newItem = new ListViewItem();

                    // The placeholder row is keyed by the new pool's ID; Verwerfen finds it by
                    // this ID with FindByTag.
                    newItem = resPoolSuchPanel1.PoolStammListView.InsertNewItem(baseDatensatz.ID);
                    newItem.SubItems[0].Text = baseDatensatz.Nummer;
                    inserting = false;
                    // A new record has IsNew set, so this enables save and discard.
                    UpdateButtons();
                }
                catch (ApplicationException)
                {
                    // For the unsupported pool type, baseDatensatz is still null here, because the
                    // exception is thrown before any pool is created.
                    FenvitoEvents.Notification(Sprachtools.Translate("Beim erzeugen eines neuen Pools ist ein Fehler aufgetreten!"));
                    Editiermodus(false);
                    inserting = false;
                }
            }

        }

        /// <summary>
        /// Bearbeiten - Starte Editiermodus im Maskentab. Setze den Datensatz auf Bearbeitungsstatus.
        /// Ändere die Toolbar
        /// </summary>		
        protected override void Bearbeiten()
        {
            // Nothing to do without a loaded pool or when it is already in edit mode.
            if (baseDatensatz == null || baseDatensatz.Editiermodus)
                return;

            try
            {
                // If the record could switch to edit mode, the mask is loaded once first; it is
                // loaded again below after the combos have been refilled, so the selected items
                // are present in the new lists.
                if (baseDatensatz.QueryEditmode())
                {
                    MaskenLaden();
                }
                // From here on MaskenLaden fills every tab, and tab changes no longer reload the
                // mask.
                this.bearbeiten = true;
                this.inserting = true;
                Editiermodus(true);
                // The number identifies a stored pool and cannot be changed in edit mode; only Neu
                // leaves it editable.
                tbNummer.Protected = true;
                SetProtected(gbInfo);
                // Clearing the status list drops its selection; the MaskenLaden call that follows
                // selects the pool's status again in the new list.
                SetContentForCombo();
                this.MaskenLaden();
                // Focus goes to the description because the number box was just protected.
                tbBezeichnung.Focus();
                ucTyp.Protected = true;
                tbKostenDurchTA.Protected = true;
                tbKostenDurchTS.Protected = true;
                tbKostenAktMethTA.Protected = true;
                tbKostenAktMethTS.Protected = true;
                dateAngelegtAm.Protected = true;
                dateLetzteAenderung.Protected = true;
                this.inserting = false;
            }
            catch (System.ApplicationException ex)
            {
                // The error is reported and inserting is cleared; UpdateButtons below runs in both
                // the success and the error case.
                FenvitoEvents.Notification(ex);
                inserting = false;
            }

            this.UpdateButtons();
        }

        /// <summary>
        /// Speichern - speichert den aktuellen Datensatz im Formular
        /// </summary>
        protected override bool Speichern()
        {
            // If any control on the tabs fails validation, nothing is saved and only the toolbar
            // is refreshed.
            if (ValidateAllControls(tabControl1))
            {
                try
                {
                    // The controls are copied into the record first, so the number check below
                    // sees what the user typed.
                    DatenAusDialog();

                    // The number is the only field checked here; an empty number stops the save
                    // before Save is called.
                    if (baseDatensatz.Nummer == "")
                    {
                        FenvitoEvents.Notification(Sprachtools.Translate("Bitte geben Sie eine Nummer ein."));
                        return false;
                    }

                    // An ApplicationException from Save is reported and makes Speichern return
                    // false; other exception types leave this method.
                    baseDatensatz.Save();


                    this.UpdateButtons();
                    // Updates the pool's row in the search list so that it shows the saved values.
                    resPoolSuchPanel1.UpdateListView(baseDatensatz);

                    return true;

                }
                catch (System.ApplicationException exc)
                {
                    FenvitoEvents.Notification(exc);
                    return false;
                }


            }
            else
            {
                this.UpdateButtons();
                return false;
            }
        }


        /// <summary>
        /// Löschen - löscht den aktuellen Datensatz im Formular
        /// </summary>
        protected override void Löschen()
        {
            // With edit mode off and the pool list active, the whole pool is deleted; in edit mode
            // with the detail list active, only the selected member is removed from the pool (see
            // below).
            if (!editiermodus && buLöschen.Enabled && baseDatensatz != null && resPoolSuchPanel1.PoolGroupbox.Activated && resPoolSuchPanel1.PoolStammListView.SelectedItems.Count > 0)
            {
                // The default button is No, so pressing Enter does not delete.
                DialogResult result = MessageBox.Show(this, Sprachtools.Translate("Diesen Pool wirklich löschen?"), Sprachtools.Translate("Achtung"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes)
                {
                    try
                    {
                        // If Delete throws, the list row and baseDatensatz stay as they were.
                        baseDatensatz.Delete();
                        // The list item is removed by the Tag of the selected item, which is the
                        // pool ID.
                        resPoolSuchPanel1.PoolStammListView.DeleteItem(resPoolSuchPanel1.PoolStammListView.SelectedItems[0].Tag);
                        baseDatensatz = null;
                        this.UpdateButtons();

                    }
                    catch (System.ApplicationException exc)
                    {
                        FenvitoEvents.Notification(exc);
                    }

                }

            }
            else if (editiermodus && buLöschen.Enabled && baseDatensatz != null && resPoolSuchPanel1.DetailGroupbox.Activated && resPoolSuchPanel1.DetailListview.SelectedItems.Count > 0)
            {
                // Second case: in edit mode, with a member selected in the detail list, only that
                // member is taken out of the pool.
                DialogResult result = MessageBox.Show(this, Sprachtools.Translate("Diesen Ressource wirklich löschen?"), Sprachtools.Translate("Achtung"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                if (result == DialogResult.Yes)
                {
                    try
                    {
                        // The detail row's Tag holds the member object that UpdateListViews stored
                        // there.
                        baseDatensatz.PoolMemberEntfernen((IRessourcenInterface)resPoolSuchPanel1.DetailListview.SelectedItems[0].Tag);
                        // Both member lists are rebuilt so the removed member disappears from each
                        // of them.
                        UpdateListViews();
                    }
                    catch (System.ApplicationException exc)
                    {
                        FenvitoEvents.Notification(exc);
                    }
                }
            }
        }

        /// <summary>
        /// Copying is always refused with a notice; no pool is created.
        /// </summary>
        protected override void Kopieren()
        {
            FenvitoEvents.Notification(Sprachtools.Translate("Teamzusammenstellungen können nicht kopiert werden!"));
        }

        /// <summary>
        /// Verwerfen - verwirft alle Änderungen am aktuellen Datensatz
        /// </summary>
        protected override void Verwerfen()
        {
            // Reads baseDatensatz.Modified without a null check, so this relies on buVerwerfen
            // being enabled only while a record is loaded, as UpdateButtons does.
            if (editiermodus && buVerwerfen.Enabled && baseDatensatz.Modified)
            {

                // IsNew is saved beforehand because Reject may reset the record's state; the saved
                // value decides afterwards whether the form is cleared.
                bool isNew = baseDatensatz.IsNew;
                if (baseDatensatz.IsNew)// neuer Pool soll verworfen werden
                {
                    // keine anderen Events bzw. Aktionen auslösen.
                    inserting = true;
                    // The placeholder item inserted by Neu is found by the new pool's ID and
                    // removed with inserting set, so no selection handler runs.
                    resPoolSuchPanel1.PoolStammListView.Items.Remove(resPoolSuchPanel1.PoolStammListView.FindByTag(baseDatensatz.ID));
                    inserting = false;
                }
                // Reject is called for new and existing pools alike; for a new pool the form is
                // then cleared below.
                baseDatensatz.Reject();

                if (isNew)
                {
                    // A discarded new pool has nothing to show, so the form goes back to the
                    // no-pool state.
                    this.KeinPoolAusgewaehlt();
                }
                Editiermodus(false);
            }
            // Runs whether or not anything was discarded and shows the record's current values
            // again; with no pool loaded it changes nothing.
            this.MaskenLaden();
            this.UpdateButtons();
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// components holds imageList1, which is released here along with the other container
        /// components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResPoolFormular));
			this.tabControl1 = new WindowsControlLibrary.FenvitoTabControl();
			this.tabPageTeam = new System.Windows.Forms.TabPage();
			this.gbInfo = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label17 = new WindowsControlLibrary.FenvitoLabel();
			this.label44 = new WindowsControlLibrary.FenvitoLabel();
			this.tbKostenAktMethTA = new WindowsControlLibrary.DecimalTextBox();
			this.label46 = new WindowsControlLibrary.FenvitoLabel();
			this.tbKostenAktMethTS = new WindowsControlLibrary.DecimalTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.ucBilligsteRes = new RessourcenPicker();
			this.ucTeuersteRes = new RessourcenPicker();
			this.label6 = new WindowsControlLibrary.FenvitoLabel();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label8 = new WindowsControlLibrary.FenvitoLabel();
			this.label13 = new WindowsControlLibrary.FenvitoLabel();
			this.label43 = new WindowsControlLibrary.FenvitoLabel();
			this.tbKostenDurchTS = new WindowsControlLibrary.DecimalTextBox();
			this.tbKostenDurchTA = new WindowsControlLibrary.DecimalTextBox();
			this.label20 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label7 = new WindowsControlLibrary.FenvitoLabel();
			this.ucUnterTyp = new WindowsControlLibrary.SpecialControls.StrukturenPicker();
			this.cobEinplanen = new WindowsControlLibrary.FenvitoComboBox();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.cobBerechnung = new WindowsControlLibrary.FenvitoComboBox();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.ucTyp = new WindowsControlLibrary.SpecialControls.StrukturenPicker();
			this.tbNummer = new WindowsControlLibrary.FenvitoTextBox();
			this.dateLetzteAenderung = new WindowsControlLibrary.FenvitoDatePicker();
			this.dateAngelegtAm = new WindowsControlLibrary.FenvitoDatePicker();
			this.label9 = new WindowsControlLibrary.FenvitoLabel();
			this.label10 = new WindowsControlLibrary.FenvitoLabel();
			this.cobStatus = new WindowsControlLibrary.FenvitoComboBox();
			this.label12 = new WindowsControlLibrary.FenvitoLabel();
			this.label16 = new WindowsControlLibrary.FenvitoLabel();
			this.tbMatchCode = new WindowsControlLibrary.FenvitoTextBox();
			this.label11 = new WindowsControlLibrary.FenvitoLabel();
			this.rtbBemerkung = new WindowsControlLibrary.FenvitoRichTextBox();
			this.tbBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
			this.label15 = new WindowsControlLibrary.FenvitoLabel();
			this.label14 = new WindowsControlLibrary.FenvitoLabel();
			this.tabPageAufträge = new System.Windows.Forms.TabPage();
			this.ucAuftragsverfolgung = new Auftragsverfolgung();
			this.tabPoolMember = new System.Windows.Forms.TabPage();
			this.focusableGroupBox1 = new WindowsControlLibrary.FocusableGroupBox();
			this.lvResPoolMember = new WindowsControlLibrary.EditableListView();
			this.chNr = new System.Windows.Forms.ColumnHeader();
			this.chTyp = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chPoolStatus = new System.Windows.Forms.ColumnHeader();
			this.chAktSchicht = new System.Windows.Forms.ColumnHeader();
			this.chMaxKapazität = new System.Windows.Forms.ColumnHeader();
			this.chKapVerfügbar = new System.Windows.Forms.ColumnHeader();
			this.chKostenTA = new System.Windows.Forms.ColumnHeader();
			this.chKostenTS = new System.Windows.Forms.ColumnHeader();
			this.chFaktor = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.resPoolSuchPanel1 = new PPS.Ressourcen.Pool.ResPoolSuchPanel();
			this.tabControl1.SuspendLayout();
			this.tabPageTeam.SuspendLayout();
			this.gbInfo.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tabPageAufträge.SuspendLayout();
			this.tabPoolMember.SuspendLayout();
			this.focusableGroupBox1.SuspendLayout();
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
			this.toolBar.Size = new System.Drawing.Size(992, 42);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(256, 648);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(168, 648);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(344, 648);
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.ControlGuid = new System.Guid("3b1b3f8e-db1b-4616-aedb-bfedd19fc2bb");
			this.tabControl1.Controls.Add(this.tabPageTeam);
			this.tabControl1.Controls.Add(this.tabPageAufträge);
			this.tabControl1.Controls.Add(this.tabPoolMember);
			this.tabControl1.Location = new System.Drawing.Point(392, 56);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(600, 616);
			this.tabControl1.TabIndex = 48;
			// 
			// tabPageTeam
			// 
			this.tabPageTeam.Controls.Add(this.gbInfo);
			this.tabPageTeam.Controls.Add(this.groupBox2);
			this.tabPageTeam.Location = new System.Drawing.Point(4, 24);
			this.tabPageTeam.Name = "tabPageTeam";
			this.tabPageTeam.Size = new System.Drawing.Size(592, 588);
			this.tabPageTeam.TabIndex = 0;
			this.tabPageTeam.Text = "Ressourcenpool";
			// 
			// gbInfo
			// 
			this.gbInfo.Controls.Add(this.groupBox3);
			this.gbInfo.Controls.Add(this.ucBilligsteRes);
			this.gbInfo.Controls.Add(this.ucTeuersteRes);
			this.gbInfo.Controls.Add(this.label6);
			this.gbInfo.Controls.Add(this.label5);
			this.gbInfo.Controls.Add(this.groupBox1);
			this.gbInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbInfo.Location = new System.Drawing.Point(0, 376);
			this.gbInfo.Name = "gbInfo";
			this.gbInfo.Size = new System.Drawing.Size(592, 212);
			this.gbInfo.TabIndex = 2;
			this.gbInfo.TabStop = false;
			this.gbInfo.Text = "Planungs- und Kosteninformation";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label17);
			this.groupBox3.Controls.Add(this.label44);
			this.groupBox3.Controls.Add(this.tbKostenAktMethTA);
			this.groupBox3.Controls.Add(this.label46);
			this.groupBox3.Controls.Add(this.tbKostenAktMethTS);
			this.groupBox3.Controls.Add(this.label1);
			this.groupBox3.Location = new System.Drawing.Point(8, 152);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(576, 56);
			this.groupBox3.TabIndex = 68;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Kosten nach akt. Berechnungsmethode";
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(432, 24);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(80, 24);
			this.label17.TabIndex = 76;
			this.label17.Text = "€ pro Minute";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label44
			// 
			this.label44.Location = new System.Drawing.Point(8, 24);
			this.label44.Name = "label44";
			this.label44.Size = new System.Drawing.Size(24, 23);
			this.label44.TabIndex = 51;
			this.label44.Text = "TA";
			this.label44.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKostenAktMethTA
			// 
			this.tbKostenAktMethTA.BackColor = System.Drawing.SystemColors.Window;
			this.tbKostenAktMethTA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKostenAktMethTA.Format = "n4";
			this.tbKostenAktMethTA.Location = new System.Drawing.Point(40, 24);
			this.tbKostenAktMethTA.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbKostenAktMethTA.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.tbKostenAktMethTA.Name = "tbKostenAktMethTA";
			this.tbKostenAktMethTA.Size = new System.Drawing.Size(88, 21);
			this.tbKostenAktMethTA.TabIndex = 46;
			this.tbKostenAktMethTA.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
			// 
			// label46
			// 
			this.label46.Location = new System.Drawing.Point(304, 24);
			this.label46.Name = "label46";
			this.label46.Size = new System.Drawing.Size(24, 23);
			this.label46.TabIndex = 49;
			this.label46.Text = "TS";
			this.label46.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKostenAktMethTS
			// 
			this.tbKostenAktMethTS.BackColor = System.Drawing.SystemColors.Window;
			this.tbKostenAktMethTS.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.tbKostenAktMethTS.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKostenAktMethTS.Format = "n4";
			this.tbKostenAktMethTS.Location = new System.Drawing.Point(336, 24);
			this.tbKostenAktMethTS.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbKostenAktMethTS.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.tbKostenAktMethTS.Name = "tbKostenAktMethTS";
			this.tbKostenAktMethTS.Size = new System.Drawing.Size(88, 21);
			this.tbKostenAktMethTS.TabIndex = 47;
			this.tbKostenAktMethTS.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(136, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 24);
			this.label1.TabIndex = 75;
			this.label1.Text = "€ pro Minute";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucBilligsteRes
			// 
			this.ucBilligsteRes.Location = new System.Drawing.Point(192, 56);
			this.ucBilligsteRes.Name = "ucBilligsteRes";
			this.ucBilligsteRes.Ressource = null;
			this.ucBilligsteRes.RessourcenNummer = "";
			this.ucBilligsteRes.Size = new System.Drawing.Size(392, 22);
			this.ucBilligsteRes.TabIndex = 20;
			this.ucBilligsteRes.Typ = WindowsControlLibrary.SpecialControls.StrukturTyp.A_Traeger;
			// 
			// ucTeuersteRes
			// 
			this.ucTeuersteRes.Location = new System.Drawing.Point(192, 24);
			this.ucTeuersteRes.Name = "ucTeuersteRes";
			this.ucTeuersteRes.Ressource = null;
			this.ucTeuersteRes.RessourcenNummer = "";
			this.ucTeuersteRes.Size = new System.Drawing.Size(392, 22);
			this.ucTeuersteRes.TabIndex = 19;
			this.ucTeuersteRes.Typ = WindowsControlLibrary.SpecialControls.StrukturTyp.A_Traeger;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 56);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(176, 24);
			this.label6.TabIndex = 18;
			this.label6.Text = "kostengünstigstes Poolmitglied";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(200, 24);
			this.label5.TabIndex = 17;
			this.label5.Text = "kostenintensivstes Poolmitglied";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.label13);
			this.groupBox1.Controls.Add(this.label43);
			this.groupBox1.Controls.Add(this.tbKostenDurchTS);
			this.groupBox1.Controls.Add(this.tbKostenDurchTA);
			this.groupBox1.Controls.Add(this.label20);
			this.groupBox1.Location = new System.Drawing.Point(8, 88);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(576, 56);
			this.groupBox1.TabIndex = 68;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "durchschnittliche Kosten";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(432, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(80, 24);
			this.label8.TabIndex = 75;
			this.label8.Text = "€ pro Minute";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(136, 24);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(80, 24);
			this.label13.TabIndex = 74;
			this.label13.Text = "€ pro Minute";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label43
			// 
			this.label43.Location = new System.Drawing.Point(7, 24);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(24, 23);
			this.label43.TabIndex = 70;
			this.label43.Text = "TA";
			this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKostenDurchTS
			// 
			this.tbKostenDurchTS.BackColor = System.Drawing.SystemColors.Window;
			this.tbKostenDurchTS.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.tbKostenDurchTS.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKostenDurchTS.Format = "n4";
			this.tbKostenDurchTS.Location = new System.Drawing.Point(335, 24);
			this.tbKostenDurchTS.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbKostenDurchTS.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.tbKostenDurchTS.Name = "tbKostenDurchTS";
			this.tbKostenDurchTS.Size = new System.Drawing.Size(88, 21);
			this.tbKostenDurchTS.TabIndex = 68;
			this.tbKostenDurchTS.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
			// 
			// tbKostenDurchTA
			// 
			this.tbKostenDurchTA.BackColor = System.Drawing.SystemColors.Window;
			this.tbKostenDurchTA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKostenDurchTA.Format = "n4";
			this.tbKostenDurchTA.Location = new System.Drawing.Point(40, 24);
			this.tbKostenDurchTA.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.tbKostenDurchTA.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.tbKostenDurchTA.Name = "tbKostenDurchTA";
			this.tbKostenDurchTA.Size = new System.Drawing.Size(88, 21);
			this.tbKostenDurchTA.TabIndex = 67;
			this.tbKostenDurchTA.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(303, 24);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(24, 23);
			this.label20.TabIndex = 69;
			this.label20.Text = "TS";
			this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.ucUnterTyp);
			this.groupBox2.Controls.Add(this.cobEinplanen);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.cobBerechnung);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.ucTyp);
			this.groupBox2.Controls.Add(this.tbNummer);
			this.groupBox2.Controls.Add(this.dateLetzteAenderung);
			this.groupBox2.Controls.Add(this.dateAngelegtAm);
			this.groupBox2.Controls.Add(this.label9);
			this.groupBox2.Controls.Add(this.label10);
			this.groupBox2.Controls.Add(this.cobStatus);
			this.groupBox2.Controls.Add(this.label12);
			this.groupBox2.Controls.Add(this.label16);
			this.groupBox2.Controls.Add(this.tbMatchCode);
			this.groupBox2.Controls.Add(this.label11);
			this.groupBox2.Controls.Add(this.rtbBemerkung);
			this.groupBox2.Controls.Add(this.tbBezeichnung);
			this.groupBox2.Controls.Add(this.label15);
			this.groupBox2.Controls.Add(this.label14);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(592, 376);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Ressourcenpool";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(296, 88);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(56, 23);
			this.label7.TabIndex = 43;
			this.label7.Text = "Untertyp";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucUnterTyp
			// 
			this.ucUnterTyp.BuSuchenVisible = false;
			this.ucUnterTyp.Location = new System.Drawing.Point(360, 88);
			this.ucUnterTyp.Name = "ucUnterTyp";
			this.ucUnterTyp.Protected = false;
			this.ucUnterTyp.Size = new System.Drawing.Size(224, 20);
			this.ucUnterTyp.TabIndex = 42;
			// 
			// cobEinplanen
			// 
			this.cobEinplanen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobEinplanen.Location = new System.Drawing.Point(112, 152);
			this.cobEinplanen.Name = "cobEinplanen";
			this.cobEinplanen.Size = new System.Drawing.Size(472, 23);
			this.cobEinplanen.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 152);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(96, 23);
			this.label4.TabIndex = 41;
			this.label4.Text = "Ress. einplanen";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobBerechnung
			// 
			this.cobBerechnung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobBerechnung.Location = new System.Drawing.Point(112, 120);
			this.cobBerechnung.Name = "cobBerechnung";
			this.cobBerechnung.Size = new System.Drawing.Size(472, 23);
			this.cobBerechnung.TabIndex = 4;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 120);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 23);
			this.label3.TabIndex = 39;
			this.label3.Text = "Kalkulation nach";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 88);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 23);
			this.label2.TabIndex = 38;
			this.label2.Text = "Typ";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucTyp
			// 
			this.ucTyp.BuSuchenVisible = false;
			this.ucTyp.Location = new System.Drawing.Point(112, 88);
			this.ucTyp.Name = "ucTyp";
			this.ucTyp.Protected = false;
			this.ucTyp.Size = new System.Drawing.Size(168, 20);
			this.ucTyp.TabIndex = 35;
			// 
			// tbNummer
			// 
			this.tbNummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNummer.Location = new System.Drawing.Point(112, 24);
			this.tbNummer.Name = "tbNummer";
			this.tbNummer.Size = new System.Drawing.Size(160, 21);
			this.tbNummer.TabIndex = 0;
			// 
			// dateLetzteAenderung
			// 
			this.dateLetzteAenderung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateLetzteAenderung.Location = new System.Drawing.Point(496, 184);
			this.dateLetzteAenderung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateLetzteAenderung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateLetzteAenderung.Name = "dateLetzteAenderung";
			this.dateLetzteAenderung.Size = new System.Drawing.Size(88, 20);
			this.dateLetzteAenderung.TabIndex = 33;
			// 
			// dateAngelegtAm
			// 
			this.dateAngelegtAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateAngelegtAm.Location = new System.Drawing.Point(336, 184);
			this.dateAngelegtAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateAngelegtAm.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateAngelegtAm.Name = "dateAngelegtAm";
			this.dateAngelegtAm.Size = new System.Drawing.Size(86, 20);
			this.dateAngelegtAm.TabIndex = 32;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(432, 184);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(72, 23);
			this.label9.TabIndex = 31;
			this.label9.Text = "letzte Änd.";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(248, 184);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(80, 23);
			this.label10.TabIndex = 30;
			this.label10.Text = "Angelegt am";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobStatus
			// 
			this.cobStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobStatus.Location = new System.Drawing.Point(112, 184);
			this.cobStatus.Name = "cobStatus";
			this.cobStatus.Size = new System.Drawing.Size(128, 23);
			this.cobStatus.TabIndex = 6;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(8, 184);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(48, 23);
			this.label12.TabIndex = 28;
			this.label12.Text = "Status";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(8, 24);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(56, 23);
			this.label16.TabIndex = 16;
			this.label16.Text = "Nummer";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbMatchCode
			// 
			this.tbMatchCode.BackColor = System.Drawing.SystemColors.Window;
			this.tbMatchCode.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMatchCode.Location = new System.Drawing.Point(368, 24);
			this.tbMatchCode.Name = "tbMatchCode";
			this.tbMatchCode.Size = new System.Drawing.Size(216, 21);
			this.tbMatchCode.TabIndex = 1;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 216);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(80, 23);
			this.label11.TabIndex = 27;
			this.label11.Text = "Kurztext";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rtbBemerkung
			// 
			this.rtbBemerkung.AcceptsTab = true;
			this.rtbBemerkung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rtbBemerkung.HideSelection = false;
			this.rtbBemerkung.Location = new System.Drawing.Point(112, 216);
			this.rtbBemerkung.Name = "rtbBemerkung";
			this.rtbBemerkung.Protected = false;
			this.rtbBemerkung.Size = new System.Drawing.Size(472, 152);
			this.rtbBemerkung.TabIndex = 7;
			this.rtbBemerkung.TabStop = false;
			this.rtbBemerkung.Text = "";
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point(112, 56);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(472, 21);
			this.tbBezeichnung.TabIndex = 2;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(288, 24);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(72, 23);
			this.label15.TabIndex = 18;
			this.label15.Text = "Matchcode";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(8, 56);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(80, 23);
			this.label14.TabIndex = 20;
			this.label14.Text = "Bezeichnung";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabPageAufträge
			// 
			this.tabPageAufträge.Controls.Add(this.ucAuftragsverfolgung);
			this.tabPageAufträge.Location = new System.Drawing.Point(4, 24);
			this.tabPageAufträge.Name = "tabPageAufträge";
			this.tabPageAufträge.Size = new System.Drawing.Size(592, 588);
			this.tabPageAufträge.TabIndex = 6;
			this.tabPageAufträge.Text = "Aufträge";
			// 
			// ucAuftragsverfolgung
			// 
			this.ucAuftragsverfolgung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucAuftragsverfolgung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.ucAuftragsverfolgung.Location = new System.Drawing.Point(0, 0);
			this.ucAuftragsverfolgung.Name = "ucAuftragsverfolgung";
			this.ucAuftragsverfolgung.Protected = false;
			this.ucAuftragsverfolgung.Ressource = null;
			this.ucAuftragsverfolgung.Size = new System.Drawing.Size(592, 588);
			this.ucAuftragsverfolgung.TabIndex = 2;
			// 
			// tabPoolMember
			// 
			this.tabPoolMember.Controls.Add(this.focusableGroupBox1);
			this.tabPoolMember.Location = new System.Drawing.Point(4, 24);
			this.tabPoolMember.Name = "tabPoolMember";
			this.tabPoolMember.Size = new System.Drawing.Size(592, 588);
			this.tabPoolMember.TabIndex = 5;
			this.tabPoolMember.Text = "Poolmitglieder";
			// 
			// focusableGroupBox1
			// 
			this.focusableGroupBox1.Controls.Add(this.lvResPoolMember);
			this.focusableGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.focusableGroupBox1.ForeColor = System.Drawing.Color.Black;
			this.focusableGroupBox1.Location = new System.Drawing.Point(0, 0);
			this.focusableGroupBox1.Name = "focusableGroupBox1";
			this.focusableGroupBox1.Size = new System.Drawing.Size(592, 588);
			this.focusableGroupBox1.TabIndex = 3;
			this.focusableGroupBox1.TabStop = false;
			// 
			// lvResPoolMember
			// 
			this.lvResPoolMember.AllowColumnReorder = true;
			this.lvResPoolMember.BackColor = System.Drawing.SystemColors.Window;
			this.lvResPoolMember.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNr,
            this.chTyp,
            this.chBezeichnung,
            this.chPoolStatus,
            this.chAktSchicht,
            this.chMaxKapazität,
            this.chKapVerfügbar,
            this.chKostenTA,
            this.chKostenTS,
            this.chFaktor});
			this.lvResPoolMember.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvResPoolMember.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvResPoolMember.FullRowSelect = true;
			this.lvResPoolMember.GridLines = true;
			this.lvResPoolMember.HideSelection = false;
			this.lvResPoolMember.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.Bearbeiten;
			this.lvResPoolMember.Location = new System.Drawing.Point(3, 17);
			this.lvResPoolMember.MultiSelect = true;
			this.lvResPoolMember.Name = "lvResPoolMember";
			this.lvResPoolMember.Protected = false;
			this.lvResPoolMember.Size = new System.Drawing.Size(586, 568);
			this.lvResPoolMember.SmallImageList = this.imageList1;
			this.lvResPoolMember.TabIndex = 0;
			this.lvResPoolMember.UseCompatibleStateImageBehavior = false;
			this.lvResPoolMember.View = System.Windows.Forms.View.Details;
			this.lvResPoolMember.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvResPoolMember_MouseMove);
			// 
			// chNr
			// 
			this.chNr.Text = "Nr";
			this.chNr.Width = 80;
			// 
			// chTyp
			// 
			this.chTyp.Text = "Typ";
			this.chTyp.Width = 100;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 150;
			// 
			// chPoolStatus
			// 
			this.chPoolStatus.Text = "Status";
			// 
			// chAktSchicht
			// 
			this.chAktSchicht.Text = "akt. Schicht";
			this.chAktSchicht.Width = 100;
			// 
			// chMaxKapazität
			// 
			this.chMaxKapazität.Text = "max. Kap.";
			this.chMaxKapazität.Width = 80;
			// 
			// chKapVerfügbar
			// 
			this.chKapVerfügbar.Text = "Verfügbare Kap.";
			this.chKapVerfügbar.Width = 80;
			// 
			// chKostenTA
			// 
			this.chKostenTA.Text = "Kosten TA";
			this.chKostenTA.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chKostenTS
			// 
			this.chKostenTS.Text = "KostenTS";
			this.chKostenTS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chFaktor
			// 
			this.chFaktor.Text = "Faktor";
			this.chFaktor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "Green.bmp");
			this.imageList1.Images.SetKeyName(1, "Red.bmp");
			this.imageList1.Images.SetKeyName(2, "Yellow.bmp");
			// 
			// resPoolSuchPanel1
			// 
			this.resPoolSuchPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.resPoolSuchPanel1.AutomatischeSuche = true;
			this.resPoolSuchPanel1.Location = new System.Drawing.Point(0, 48);
			this.resPoolSuchPanel1.Name = "resPoolSuchPanel1";
			this.resPoolSuchPanel1.PoolTyp = PPS.Ressourcen.Pool.PoolTyp.MaschinenPool;
			this.resPoolSuchPanel1.ProtectedSperre = true;
			this.resPoolSuchPanel1.Size = new System.Drawing.Size(384, 592);
			this.resPoolSuchPanel1.SucheBeimStart = true;
			this.resPoolSuchPanel1.TabIndex = 49;
			// 
			// ResPoolFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(992, 677);
			this.Controls.Add(this.resPoolSuchPanel1);
			this.Controls.Add(this.tabControl1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ResPoolFormular";
			this.Text = "Team";
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.Controls.SetChildIndex(this.tabControl1, 0);
			this.Controls.SetChildIndex(this.resPoolSuchPanel1, 0);
			this.tabControl1.ResumeLayout(false);
			this.tabPageTeam.ResumeLayout(false);
			this.gbInfo.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.tabPageAufträge.ResumeLayout(false);
			this.tabPoolMember.ResumeLayout(false);
			this.focusableGroupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion
        #region Events
        /// <summary>
        /// Gewählter Ressourcenpool
        /// </summary>
        public PoolBase GewaehlterPool
        {
            // Returns the same reference as Datensatz; it is null when no pool is selected or
            // after the pool was deleted.
            get
            {
                return baseDatensatz;
            }
        }
        /// <summary>
        /// Loads the pool whose row the user selected, or resets the form when the selection
        /// becomes empty.
        /// </summary>
        private void PoolStammListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Ignores selection changes caused by the form itself, such as inserting or removing
            // the placeholder item for a new pool.
            if (inserting)
                return;
            // If the user cancels the save prompt for pending changes, the current pool stays
            // loaded.
            if (!Speicherabfrage())
            {
                return;
            }
            if (resPoolSuchPanel1.PoolStammListView.SelectedIndices.Count > 0)
            {
                try
                {
                    // The list item's Tag holds the pool ID as an int; the pool is reloaded from
                    // the manager on every selection.
                    baseDatensatz = PoolManager.CreatePool((int)resPoolSuchPanel1.PoolStammListView.SelectedItems[0].Tag);
                    // For pool types other than these two, the orders control keeps whatever
                    // resource it had.
                    if (baseDatensatz.PoolTyp == PoolTyp.LohnPool || baseDatensatz.PoolTyp == PoolTyp.MaschinenPool)
                    {
                        this.ucAuftragsverfolgung.Ressource = baseDatensatz;
                    }
                    // Forces the orders tab to be refilled for the newly selected pool the next
                    // time it is shown.
                    this.isLoadAufträge = false;
                    MaskenLaden();
                    // The first entry of the change menu (history of the selected pool) is enabled
                    // only while a pool is selected.
                    this.buÄnderungen.DropDownMenu.MenuItems[0].Enabled = true;



                }
                catch (Exception exc)
                {
                    // Any exception is reported, not only ApplicationException; the buttons are
                    // refreshed below either way.
                    FenvitoEvents.Notification(exc);
                }
            }
            else
            {
                // An empty selection resets the form and turns off the history entry of the change
                // menu.
                KeinPoolAusgewaehlt();
                this.buÄnderungen.DropDownMenu.MenuItems[0].Enabled = false;
            }

            UpdateButtons();
        }

        /// <summary>
        /// Shows the change history of the loaded pool from the table in ht; without a pool it does
        /// nothing.
        /// </summary>
        protected override void ÄnderungsHistorie()
        {
            if (baseDatensatz != null)
            {
                using (WindowsControlLibrary.Logging.PPSHistoryAnzeigeDialog dialog = new WindowsControlLibrary.Logging.PPSHistoryAnzeigeDialog(this.ht, this.baseDatensatz.ID, ""))
                {
                    dialog.ShowDialog(MainWindow);
                }
            }
        }

        /// <summary>
        /// Shows the change overview for the whole table in ht, whether or not a pool is selected.
        /// </summary>
        protected override void ÄnderungsÜbersicht()
        {
            using (PPSÄnderungsübersichtFormular clForm = new PPSÄnderungsübersichtFormular(this.ht))
            {
                clForm.ShowDialog(MainWindow);
            }
        }

        /// <summary>
        /// Activating a pool row starts editing that pool.
        /// </summary>
        private void PoolStammListView_ItemActivate(object sender, System.EventArgs e)
        {
            this.Bearbeiten();
        }


        private void lvResPoolMember_ItemBearbeiten(object sender, WindowsControlLibrary.ListViewEditEventArgs e)
        {
            if (this.lvResPoolMember.SelectedItems.Count > 0)
            {
                // Existing assignments cannot be edited here; members can only be added or
                // removed.
                FenvitoEvents.Notification(Sprachtools.Translate("Zuordnungen können nur hinzugefügt und entfernt werden!"));
            }
        }

        /// <summary>
        /// Adding from the member list opens the same dialog as PoolMemberAdd.
        /// </summary>
        private void lvResPoolMember_ItemHinzufügen(object sender, WindowsControlLibrary.ListViewEditEventArgs e)
        {
            this.PoolMemberAdd();
        }

        /// <summary>
        /// Lets the user choose a resource of the form's pool type and adds it as a member of the
        /// loaded pool; without a loaded pool it does nothing.
        /// </summary>
        private void PoolMemberAdd()
        {
            if (baseDatensatz != null)
            {
                try
                {
                    // The using block disposes the dialog after its result has been read.
                    using (PoolRessAddDlg dlg = new PoolRessAddDlg(pt))
                    {
                        dlg.ShowDialog();
                        // A member is added only on OK with a chosen resource; the lists are refreshed
                        // in every case, including after an error.
                        if (dlg.DialogResult == DialogResult.OK && dlg.GewählteRessource != null)
                        {
                            baseDatensatz.PoolMemberHinzufügen(dlg.GewählteRessource);
                        }
                    }

                }
                catch (ApplicationException exc)
                {
                    FenvitoEvents.Notification(exc);
                }
                UpdateListViews();
            }
        }

        /// <summary>
        /// Reads baseDatensatz.MemberList directly, so it expects a loaded pool.
        /// </summary>
        private void UpdateListViews()
        {
            // Both lists are emptied first and rebuilt from scratch, so removed members leave no
            // rows behind.
            lvResPoolMember.Empty();
            this.resPoolSuchPanel1.DetailListview.Items.Clear();
            // The reference date comes from the database connection rather than the local clock,
            // so the current shift shown matches the server's date.
            DateTime d = User.Current.Datenbankverbindung.GetDate();
            // Rebuilds the member tab and the detail list of the search panel from the same
            // MemberList, so both always show the same members; each row's Tag holds the member
            // for later removal.
            foreach (IRessourcenInterface iri in baseDatensatz.MemberList)
            {
                // Both items are created with one empty subitem per column so that every
                // SubItems[index] assignment below is in range; the detail list is filled by fixed
                // positions 0 to 6 and therefore needs at least seven columns.
                ListViewItem lvi = new ListViewItem(new string[this.lvResPoolMember.Columns.Count]);
                ListViewItem detailLVI = new ListViewItem(new string[this.resPoolSuchPanel1.DetailListview.Columns.Count]);
                // Subitems are addressed by column Index, so the member list stays right if the
                // columns in the designer are reordered.
                lvi.SubItems[this.chNr.Index].Text = iri.Nummer;
                // Decommissioned machines get their own row image; other members keep the default.
                if (iri is Maschine && (iri as Maschine).MaschineStillgelegt)
                {
                    lvi.ImageIndex = ImageIndexYW;
                }
                lvi.SubItems[this.chBezeichnung.Index].Text = iri.Bezeichnung;
                // A member without a status leaves the status column empty.
                if (iri.Status != null)
                {
                    lvi.SubItems[this.chPoolStatus.Index].Text = iri.Status.Bezeichnung;
                }
                lvi.SubItems[this.chTyp.Index].Text = Strukturen.GetStrukturTypName(iri.StrukturTyp);
                // Here the TS cost follows the member's own type, so labor members show the wage
                // cost and all others the machine cost, unlike InformationAnzeigen, which goes by
                // pool type.
                if (iri is Arbeitskraft)
                {
                    lvi.SubItems[chKostenTS.Index].Text = Fenvito.Format.NKSMinAnzeige(iri.Kostenobjekt.KostenTSLohn);
                }
                else
                {
                    lvi.SubItems[chKostenTS.Index].Text = Fenvito.Format.NKSMinAnzeige(iri.Kostenobjekt.KostenTSMasch);
                }
                lvi.SubItems[chKostenTA.Index].Text = Fenvito.Format.NKSMinAnzeige(iri.Kostenobjekt.KostenTA);

                // The current shift is looked up only for members that have a time planning
                // object; for all others the shift column stays empty.
                if (iri.ZeitPlanungObjekt != null)
                {
                    foreach (Zeitmodell z in iri.ZeitPlanungObjekt.ZeitmodellCollection)
                    {
                        // Only time models that are current on date d take part; if several models
                        // or entries match, the last one visited sets the shift text.
                        if (z.IsAktuell(d))
                        {
                            // DayOfWeek numbers Sunday as 0; it is remapped to 7 so that weekdays
                            // run 1 (Monday) to 7 (Sunday), the numbering this comparison against
                            // einObj.WoTag uses.
                            int wd = (int)d.DayOfWeek;
                            if (wd == 0)
                            {
                                wd = 7;
                            }
                            // Week number inside the time model's cycle, derived from the week
                            // distance between today and the model's start; only the shift plan
                            // entry with matching weekday and week number supplies the current
                            // shift.
                            int wo = z.AktWoNummer(z.AbstandWochen(d, z.Beginn));

                            foreach (EinsatzplanungObjekt einObj in z.EinsatzplanungCollection)
                            {
                                if (wd == einObj.WoTag)
                                {
                                    // Both the weekday and the week number within the cycle must
                                    // match before the entry's shift is shown.
                                    if (wo == einObj.WoNr)
                                    {
                                        if (einObj.AktSchicht != null)
                                        {
                                            lvi.SubItems[chAktSchicht.Index].Text = einObj.AktSchicht.Bezeichnung;
                                            // The detail list shows the same shift at position 6.
                                            detailLVI.SubItems[6].Text = einObj.AktSchicht.Bezeichnung;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Detail list positions: 0 number, 1 match code, 2 description, 3 TS cost, 4 TA
                // cost, 5 status, 6 shift.
                detailLVI.SubItems[0].Text = iri.Nummer;
                // The decommission check is repeated for the detail row, which uses its own image
                // index.
                if (iri is Maschine && (iri as Maschine).MaschineStillgelegt)
                {
                    detailLVI.ImageIndex = ImageIndexYWd;
                }
                detailLVI.SubItems[1].Text = iri.MatchCode;
                detailLVI.SubItems[2].Text = iri.Bezeichnung;
                detailLVI.SubItems[4].Text = Fenvito.Format.NKSMinAnzeige(iri.Kostenobjekt.KostenTA);
                if (iri is Arbeitskraft)
                {
                    detailLVI.SubItems[3].Text = Fenvito.Format.NKSMinAnzeige(iri.Kostenobjekt.KostenTSLohn);
                }
                else
                {
                    detailLVI.SubItems[3].Text = Fenvito.Format.NKSMinAnzeige(iri.Kostenobjekt.KostenTSMasch);
                }
                if (iri.Status != null)
                {
                    // The detail list shows the status through ToString, while the member tab uses
                    // its Bezeichnung.
                    detailLVI.SubItems[5].Text = iri.Status.ToString();
                }
                lvi.Tag = iri;
                // Both rows carry the same member object, so removal through either list reaches
                // the same member.
                detailLVI.Tag = iri;
                this.resPoolSuchPanel1.DetailListview.Items.Add(detailLVI);
                this.lvResPoolMember.Items.Add(lvi);
            }
            // Both lists are sorted ascending by number.
            this.lvResPoolMember.SortBy(chNr.Index, true);
            this.resPoolSuchPanel1.DetailListview.SortBy(0, true);
        }

        /// <summary>
        /// Removes every selected member from the loaded pool after one confirmation, worded for
        /// one or several members.
        /// </summary>
        private void lvResPoolMember_ItemLöschen(object sender, WindowsControlLibrary.ListViewEditEventArgs e)
        {
            if (this.lvResPoolMember.SelectedItems.Count > 0)
            {


                DialogResult result = MessageBox.Show(this, Sprachtools.Translate(
                    this.lvResPoolMember.SelectedItems.Count == 1 ?
                    "Soll dieses Poolmitglied wirklich aus diesem Pool entfernt werden?"
                    :
                    "Sollen diese Poolmitglieder wirklich aus diesem Pool entfernt werden?") , 
                    Sprachtools.Translate("Löschen"), 
                    MessageBoxButtons.YesNo, 
                    MessageBoxIcon.Question, 
                    MessageBoxDefaultButton.Button2);

                // Anything other than Yes is treated as a refusal; the default button is No, so
                // pressing Enter cancels.
                if (result == DialogResult.No)
                {
                    return;
                }

                // The selected members are collected first and removed afterwards, so that
                // removing members does not happen while SelectedItems is being enumerated.
                List<IRessourcenInterface> lR = new List<IRessourcenInterface>();
                foreach (ListViewItem lviR in this.lvResPoolMember.SelectedItems)
                {

                    lR.Add((IRessourcenInterface)lviR.Tag);
                }
                foreach (IRessourcenInterface p in lR)
                {
                    // Each member is removed from the record in turn, and the lists are rebuilt
                    // once at the end.
                    baseDatensatz.PoolMemberEntfernen(p);
                }
                UpdateListViews();
            }
        }

        /// <summary>
        /// Reacts to a user change of the planning method: it marks the record modified, stores the
        /// method, refreshes the costs and offers to save at once.
        /// </summary>
        private void cobEinplanen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reacts only to user changes in edit mode; loads done by MaskenLaden run with
            // inserting set or with edit mode switched off and are ignored.
            if (this.baseDatensatz != null && !inserting && this.editiermodus == true)
            {
                // The record is marked as modified before the new method is assigned, so Save and
                // the toolbar see a change even when the user declines to save now.
                this.baseDatensatz.SetModified();
                this.baseDatensatz.PlanungMethode = (Planungsmethode)this.cobEinplanen.SelectedItem;
                // The displayed costs are refreshed right away, since they depend on the chosen
                // method.
                this.InformationAnzeigen();
                DialogResult result = MessageBox.Show(this, Sprachtools.Translate("Die Planungsmethode wurde geändert!\nSpeichern?"), Sprachtools.Translate("Speichern?"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes)
                {
                    try
                    {
                        // Save errors are reported here; the buttons are refreshed afterwards.
                        this.baseDatensatz.Save();
                    }
                    catch (System.ApplicationException exc)
                    {
                        FenvitoEvents.Notification(exc);
                    }
                    this.UpdateButtons();
                }
            }
        }

        /// <summary>
        /// Works like the planning-method handler for the costing method: it marks the record
        /// modified, stores the method, refreshes the costs and offers to save.
        /// </summary>
        private void cobBerechnung_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.baseDatensatz != null && !inserting && this.editiermodus == true)
            {
                this.baseDatensatz.SetModified();
                // The costs shown depend on the costing method, so InformationAnzeigen runs right
                // after the new method is stored.
                this.baseDatensatz.KostenBerechnungsmethode = (PoolKostenBerechnung)this.cobBerechnung.SelectedItem;
                this.InformationAnzeigen();
                DialogResult result = MessageBox.Show(this, Sprachtools.Translate("Die Berechnungsmethode wurde geändert!\nSpeichern?"), Sprachtools.Translate("Speichern?"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes)
                {
                    this.baseDatensatz.Save();
                    this.UpdateButtons();
                }
            }
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reloads on tab change only for a stored, unchanged pool outside edit mode; otherwise
            // a reload would overwrite unsaved input in the controls.
            if (baseDatensatz != null && baseDatensatz.IsNew == false && baseDatensatz.Modified == false && !bearbeiten)
            {
                this.MaskenLaden();
            }
        }

        /// <summary>
        /// Builds the context menus: the detail list gets an empty menu, and the pool list gets
        /// Neu, Bearbeiten and Löschen, plus Verwendung when a pool is selected.
        /// </summary>
        protected override void OnContextMenuAnpassen(WindowsControlLibrary.FenvitoListView lv)
        {
            if (lv == this.resPoolSuchPanel1.DetailListview)
            {
                this.itemMenu.MenuItems.Clear();
            }
            if (lv == this.resPoolSuchPanel1.PoolStammListView)
            {
                this.itemMenu.MenuItems.Clear();

                if (GewaehlterPool != null)
                {
                    // Edit and delete entries are offered only while a pool is loaded.
                    this.miBearbeiten.Enabled = true;
                    this.miLöschen.Enabled = true;
                }
                else
                {
                    this.miBearbeiten.Enabled = false;
                    this.miLöschen.Enabled = false;
                }

                this.itemMenu.MenuItems.Add(miNeu);
                this.itemMenu.MenuItems.Add(miBearbeiten);
                this.itemMenu.MenuItems.Add(miLöschen);

                if (GewaehlterPool != null)
                {
                    // A text of "-" adds a separator line to a Windows Forms menu.
                    this.itemMenu.MenuItems.Add("-");
                    this.itemMenu.MenuItems.Add("Verwendung", new System.EventHandler(this.miVerwendung_Click));
                }
            }
        }

        private void miVerwendung_Click(object sender, System.EventArgs e)
        {
            // Called from the context menu, which offers this entry only when a pool is selected.
            using (RessourcenVerwendungsDlg dlg = new RessourcenVerwendungsDlg(GewaehlterPool.RessourcenHeaderID))
            {
                dlg.ShowDialog();
            }
        }

        private void lvResPoolMember_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int index;
            // ScrollBarOffsetY is added to a row index, so it counts rows scrolled rather than
            // pixels.
            int offsetY = this.lvResPoolMember.ScrollBarOffsetY();
            // Maps the mouse Y position to a row index: rows below a HEADERHEIGHT-pixel header,
            // each ITEMHEIGHT pixels tall, shifted by the scroll offset. Example: offset 0 and e.Y
            // = 55 gives (55 - 21) / 17 = 2, the third visible row. Integer division truncates
            // toward zero, so a Y inside the header (below 21) still yields row 0 rather than a
            // negative index.
            index = offsetY + (e.Y - HEADERHEIGHT) / ITEMHEIGHT;
            // Row 0 is skipped while a loaded record is in edit mode.
            if (index == 0 && baseDatensatz != null && baseDatensatz.Editiermodus == true)
            {
                return;
            }
            // Guards against pointing below the last item; the computed index can exceed the item
            // count when the list is short or the mouse is over empty space.
            if (index >= 0 && index < this.lvResPoolMember.Items.Count)
            {
                ListViewItem item = this.lvResPoolMember.Items[index] as ListViewItem;
                // The Tag is the member object set by UpdateListViews; only a decommissioned
                // machine gets a tooltip, and other rows keep theirs unchanged.
                if (item.Tag != null)
                {
                    if (item.Tag is Maschine)
                    {
                        if ((item.Tag as Maschine).MaschineStillgelegt)
                        {
                            item.ToolTipText = Sprachtools.Translate("Maschine wurde stillgelegt");
                        }
                    }
                }
            }
        }
        
        #endregion
    }
}
