/*
 * Edits production work steps (Arbeitsgang) in a Windows Forms window. A search panel on the left
 * lists the steps. A tab control on the right shows master data, in-house work (times, scrap,
 * resources, materials, assemblies), outsourced work with supplier-provided parts, documents and
 * long text, and the technologies that use the step. Selecting a row loads a step by its ID into
 * the shared arbeitsgang field, and MaskenLaden fills the tabs through the tab-change handler.
 * Neu, Kopieren and Bearbeiten enter edit mode, field Validating handlers then write into the
 * step, and Speichern copies the remaining control values, logs changes and saves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Fenvito;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using ArtikelModul;
using ArtikelModul.Rabatte;
using LieferantenModul;
using Benutzerverwaltung;
using WindowsControlLibrary.Logging;
using PPS.Planung.Technologien;
using PPS.Ressourcen;

namespace PPS.Planung.Arbeitsgänge
{
    /// <summary>
    /// Overrides the base form's record hooks (Neu, Bearbeiten, Kopieren, Speichern, Verwerfen,
    /// Löschen, MaskenLaden, UpdateButtons, Datensatz) for work steps. At most one step is current
    /// at a time, held in arbeitsgang, and every handler below reads or writes that same object.
    /// </summary>
    public class ArbeitsgangFormular : FenvitoBaseForm
    {
        /// <summary>
        /// Gives the current step, or null when none is selected. The assembly dialogs and the tab
        /// handler read it through this property rather than the field.
        /// </summary>
        public Arbeitsgang AktArbeitsgang
        {
            get { return arbeitsgang; }
        }

        /// <summary>
        /// Builds a .NET numeric format string from the configured PPS quantity decimals. For
        /// example, 3 decimals gives "n3", so a quantity of 12.5 is shown with three decimals and
        /// group separators of the current culture. The bill-of-materials import uses it for the
        /// quantities in its messages.
        /// </summary>
        private string anzahlNachkomma
        {
            get { return "n" + aktEinrichtung.MengenAngabenNKS_PPS; }
        }

        /// <summary>
        /// Reads the settings on first use and keeps them in einrichtung. The assignment inside the
        /// return both caches and yields the fetched value, so later calls skip GetEinrichtung.
        /// </summary>
        private FenvitoEinrichtung aktEinrichtung
        {
            get
            {
                if (einrichtung != null) return einrichtung;
                else return einrichtung = FenvitoEinrichtung.GetEinrichtung();
            }
        }

        /// <summary>
        /// Opens the form for browsing and editing without preselection: search flag off, no preset
        /// number, no preselected steps and single selection in the search list.
        /// </summary>
        public ArbeitsgangFormular()
            : base(CallaTia.LizenzTyp.PPS, "53")
        {
            // isLoading suppresses list and combo box handlers while the controls are built and
            // filled.
            isLoading = true;
            Initialize(false, null, null, false);
            isLoading = false;
        }

        public ArbeitsgangFormular(Arbeitsgang aktArbeitsgang)
            : base(CallaTia.LizenzTyp.PPS, "53")
        {
            isLoading = true;
            Initialize(false, null, null, false);
            // The step is assigned only after Initialize, because Initialize itself resets
            // arbeitsgang to null and would otherwise drop it.
            arbeitsgang = aktArbeitsgang;
            // The buttons are updated for the given step first, so the edit button is enabled
            // and Bearbeiten loads the step into the form.
            UpdateButtons();
            // Bearbeiten returns at once if UpdateButtons left the edit button disabled, and in
            // that case the step stays in view mode and the form stays unfilled.
            Bearbeiten();
            isLoading = false;
        }

        /// <summary>
        /// Opens the form with the search flag set and multi-selection on. The given steps are
        /// handed to the search panel as its chosen steps at the very end of Initialize.
        /// </summary>
        public ArbeitsgangFormular(ArrayList arbeitsgänge)
            : base(CallaTia.LizenzTyp.PPS, "53")
        {
            isLoading = true;
            Initialize(true, null, arbeitsgänge, true);
            isLoading = false;
        }

        /// <summary>
        /// Passes the caller's search flag on to Initialize, which hands it to the base setup and
        /// later to PrepareButtons. The number becomes the search panel's preselection.
        /// </summary>
        public ArbeitsgangFormular(bool suche, string nummer)
            : base(CallaTia.LizenzTyp.PPS, "53")
        {
            isLoading = true;
            Initialize(suche, nummer, null, false);
            isLoading = false;
        }

        /// <summary>
        /// Resets the form when the list selection becomes empty. Edit mode is left, the step
        /// reference and the bearbeiten flag are cleared, the three in-house controls are locked,
        /// and the buttons fall back to the no-step state.
        /// </summary>
        private void KeinArbeitsgangAusgewählt()
        {
            BearbeitenVerlassen(true);
            // The controls are emptied here only while pageflag is not set. With pageflag set
            // their content stays until the next load.
            if (!pageflag) LeereMaskeLaden(this);
            arbeitsgang = null;
            bearbeiten = false;
            ucDurchlaufzeit.EditMode = false;
            ucAusschuss.EditMode = false;
            ucRessourcen.EditMode = false;
            UpdateButtons();
        }

        /// <summary>
        /// Reads the two search settings for this form type from the user profile, defaulting to
        /// true when nothing is stored. The values are kept in fields that Initialize hands to the
        /// search panel.
        /// </summary>
        protected override void BenutzereinstellungenLaden()
        {
            base.BenutzereinstellungenLaden();

            //Formular
            automatischeSuche = Benutzerverwaltung.User.Current.GetBoolValue(GetType(), "AGFormularAutoSuche", true);
            sucheBeimStart = Benutzerverwaltung.User.Current.GetBoolValue(GetType(), "AGFormularSucheBeimStart", true);
        }

        /// <summary>
        /// Stores the search panel's current switches under the same keys that
        /// BenutzereinstellungenLaden reads, so the form opens again with the same search
        /// behaviour. Without a panel nothing is written.
        /// </summary>
        protected override void BenutzereinstellungenSpeichern()
        {
            base.BenutzereinstellungenSpeichern();

            //Formular
            if (arbeitsgangSuchPanel1 != null)
            {
                User.Current.SetBoolValue(GetType(), "AGFormularSucheBeimStart", arbeitsgangSuchPanel1.SucheBeimStart);
                User.Current.SetBoolValue(GetType(), "AGFormularAutoSuche", arbeitsgangSuchPanel1.AutomatischeSuche);
            }
        }

        /// <summary>
        /// Writes the chosen execution kind into the step. cobDurchführungenSetzen also calls it
        /// directly with null arguments, so it reads only the combo box and never the event
        /// arguments.
        /// </summary>
        public void cobDurchführungen_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (cobDurchführungen.SelectedItem == null) return;

            // The empty first entry is a string, so the as-cast yields null and the step keeps its
            // current execution kind. Without a current step nothing is written either.
            DurchführungenArt art = cobDurchführungen.SelectedItem as DurchführungenArt;
            if (art == null || arbeitsgang == null) return;
            arbeitsgang.DurchführungenArt = art;
        }

        #region Beistellungen

        /// <summary>
        /// Refills the supplier-provided parts list, its total label and the calculation checkbox
        /// of the outsourced tab from the current step. The tab handler calls it when that tab is
        /// shown or while bearbeiten is set.
        /// </summary>
        private void InitBeistellungen()
        {
            if (arbeitsgang == null) return;

            // While the operation is edited, the supplied articles added to its own list stay.
            if (editiermodus && lvBeistellungen.Beistellungen == arbeitsgang.Beistellungen) return;
            // The list Speichern handed to the operation is read again from the database.
            if (lvBeistellungen.Beistellungen == arbeitsgang.Beistellungen)
                arbeitsgang.Beistellungen = null;
            // When the list view shared the step's collection, the step's reference was dropped
            // just above, so this Clear empties only a collection the step no longer holds.
            if (lvBeistellungen.Beistellungen != null)
                lvBeistellungen.Beistellungen.Clear();
            // An operation not done outside shows no rows either.
            lvBeistellungen.Empty();

            if (arbeitsgang.CanFremd)
            {
                // A zero total leaves the label text unchanged. MaskenLaden resets it to the bare
                // caption beforehand.
                if (arbeitsgang.Beistellwert != 0)
                    laWert.Text = "Gesamtwert: " + Decimal.Round(arbeitsgang.Beistellwert, 2) + " " + User.Current.Mandant.Währung.WKZ;
                // The calculation checkbox is refreshed for every outsourced step, whether or not
                // the total is zero.
                cbBerücksichtigen.Checked = arbeitsgang.LBSBerechnen;

                lvBeistellungen.Laden(arbeitsgang.Beistellungen);
            }
        }

        /// <summary>
        /// Adding, deleting and editing supplier-provided parts all recompute the total and mark
        /// the step modified, so Save is enabled.
        /// </summary>
        private void lvBeistellungen_ItemChanged(object sender, ListViewEditEventArgs e)
        {
            // The list's list is the operation's own from now on, as Speichern hands it on.
            arbeitsgang.Beistellungen = lvBeistellungen.Beistellungen;
            // The total is summed from the list view's collection, which the step now shares, and
            // stored in Beistellwert before the label reads it. For example, a total of 36.456 is
            // shown as 36.46 followed by the tenant's currency code.
            WertBeistellungenInitialize();
            laWert.Text = "Gesamtwert:  " + Decimal.Round(arbeitsgang.Beistellwert, 2) + " " + User.Current.Mandant.Währung.WKZ;
            arbeitsgang.SetModified();
            UpdateButtons();
        }

        /// <summary>
        /// Stores whether supplier-provided parts count in the calculation, and writes a history
        /// entry that says whether the calculation was switched on or off.
        /// </summary>
        private void cbBerücksichtigen_Validating(object sender, CancelEventArgs e)
        {
            // checkFremd is checked here rather than this checkbox, so the flag follows the
            // protection of the outsourcing checkbox.
            if (checkFremd.Protected) return;
            try
            {
                // Outside edit mode, or without a step, the checkbox state is neither stored in
                // the step nor logged.
                if (arbeitsgang != null && arbeitsgang.Editiermodus)
                {
                    arbeitsgang.LBSBerechnen = cbBerücksichtigen.Checked;
                    string logInfo;
                    if (arbeitsgang.LBSBerechnen)
                        logInfo = Sprachtools.Translate("Die Berechnung für Beistellungen wurde aktiviert.");
                    else logInfo = Sprachtools.Translate("Die Berechnung für Beistellungen wurde deaktiviert.");
                    // The entry is written at once on each validation in edit mode, before the
                    // step itself is saved, so every validation adds one entry.
                    WindowsControlLibrary.Logging.History.SaveLogInfo(logInfo, arbeitsgang, HistoryTables.Arbeitsgang);
                    // MakeChanged re-evaluates which of the in-house and outsourced tabs are
                    // enabled and flags the documents tab for reload.
                    MakeChanged();
                }
            }
            catch (Exception error)
            {
                FenvitoEvents.Notification(error);
                // Cancelling the Validating event keeps the focus on the checkbox after a failure,
                // so the user stays on the field that could not be stored.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Sums the value of every supplier-provided part in the list view and stores the result in
        /// the step's Beistellwert. Without a list the stored total is left unchanged, and an empty
        /// list stores 0.
        /// </summary>
        public void WertBeistellungenInitialize()
        {
            if (lvBeistellungen.Beistellungen == null) return;
            decimal wert = 0;
            foreach (BeistellartikelObjekt b in lvBeistellungen.Beistellungen)
            {
                // The total value of supplier-provided parts sums the base price plus markup times
                // quantity. Example: price 10, markup 2, quantity 3 gives 36 for a value markup.
                // The same numbers give 10 × 1.02 × 3 = 30.6 for a percent markup. Any other
                // markup unit adds nothing.
                switch ((Zuschlag)b.ZuschlagEinheit)
                {
                    case Zuschlag.Wert:
                        wert = wert + ((b.Artikel.EP + b.Zuschlag) * b.Menge);
                        break;
                    case Zuschlag.Prozent:
                        wert = wert + b.Artikel.EP * (1 + (b.Zuschlag / 100)) * b.Menge;
                        break;
                }
            }
            // The step receives the new total even when it equals the old one, and the caller
            // decides whether the label shows it.
            arbeitsgang.Beistellwert = wert;
        }

        #endregion Beistellungen

        /// <summary>
        /// Extends the base edit-mode switch by locking the execution combo box outside edit mode
        /// and unlocking it inside. Every caller of Editiermodus therefore also sets this combo.
        /// </summary>
        protected override void Editiermodus(bool editable)
        {
            base.Editiermodus(editable);

            cobDurchführungen.Protected = !editable;
        }

        #region Basis

        /// <summary>
        /// Builds and configures the form once per constructor: designer controls, menus, combo
        /// contents, list column types and sorting, search panel, toolbar additions, field limits
        /// and tabs. The parameters select the search flag, a preset number, preselected steps and
        /// multi-selection.
        /// </summary>
        private void Initialize(bool suche, string nummer, ArrayList arbeitsgänge, bool multiSelect)
        {
            // The field keeps the search flag for UpdateButtons, which passes it to PrepareButtons
            // after each button update.
            this.suche = suche;
            user = User.Current;

            editiermodus = false;

            // No step is current until a row is selected or a constructor assigns one afterwards.
            arbeitsgang = null;

            // All controls referenced below exist only after this call, so nothing that touches a
            // control may move above it.
            InitializeComponent();

            // Without a logged-in user, the form is built only from the designer and none of the
            // setup below runs.
            if (User.Current == null)
                return;

            // The label shows the tenant's currency code in place of the designer text. For
            // example, a code EUR gives "EUR pro Durchführung des Arbeitsganges" before
            // translation.
            label3.Text = Sprachtools.Translate("{0} pro Durchführung des Arbeitsganges", User.Current.Mandant.Währung.WKZ);

            // Material Kontextmenü anpassen
            List<MenuItem> items = new List<MenuItem>();
            // The context menu is rebuilt so that the "New: bill of materials" entry sits directly
            // after the existing "New" entry. The old entries are copied out first because the
            // collection is cleared.
            foreach (MenuItem i in lvMaterial.ContextMenu.MenuItems)
                items.Add(i);
            lvMaterial.ContextMenu.MenuItems.Clear();
            // The menu item is created here rather than in the designer. lvMaterial_Popup later
            // shows or hides it, and miStückliste_Click runs the import.
            miStückliste = new MenuItem(Sprachtools.Translate("Neu: Stückliste"), miStückliste_Click);
            foreach (MenuItem item in items)
            {
                lvMaterial.ContextMenu.MenuItems.Add(item);
                if (item.Text == lvMaterial.MiNeu.Text)
                {
                    // The original new entry is relabelled with an article wording and its F7
                    // hint, which tells it apart from the bill-of-materials entry placed right
                    // after it.
                    lvMaterial.MiNeu.Text = Sprachtools.Translate("Neu: Artikel\tF7");
                    lvMaterial.ContextMenu.MenuItems.Add(miStückliste);
                }
            }
            // The popup handler decides at each opening whether the bill-of-materials entry is
            // visible.
            lvMaterial.ContextMenu.Popup += new EventHandler(lvMaterial_Popup);

            cobDurchführungen.Items.Clear();
            // An empty first entry lets the combo show no selection. Choosing it leaves the step
            // unchanged, because the selection handler ignores items that are not
            // DurchführungenArt.
            cobDurchführungen.Items.Add("");
            cobDurchführungen.Items.AddRange(DurchführungenArt.GetValues());

            // Registers the search panel and the tab control with the base form, together with the
            // search flag, before any further setup.
            InitFenvitoBaseClass(arbeitsgangSuchPanel1, tabControl, suche);
            if (User.Current == null) return;

            #region LV Technologien
            // One type per column, indexed by each header's position, tells the list how to sort.
            // The position column sorts numerically, so 10 follows 9 instead of 1.
            FenvitoColumnTypes[] types = new FenvitoColumnTypes[lvTechnologien.Columns.Count];
            types[chTechNr.Index] = FenvitoColumnTypes.Text;
            types[chTechBez.Index] = FenvitoColumnTypes.Text;
            types[chPosition.Index] = FenvitoColumnTypes.Number;
            types[chPfad.Index] = FenvitoColumnTypes.Text;
            lvTechnologien.SetColumnTypes(types);
            #endregion

            // Restores the saved sort column of the technologies list through the user's database
            // connection. The search list, assemblies, materials and resources below use dbConn.
            lvTechnologien.Load_CustomSortColumn(user.Datenbankverbindung, false);

            arbeitsgangSuchPanel1.ActiveListView.Load_CustomSortColumn(dbConn);
            lvBaugruppen.Load_CustomSortColumn(dbConn);
            lvMaterial.Load_CustomSortColumn(dbConn);
            ucRessourcen.Load_CustomSortColumn(dbConn);
            
            buKopieren.Visible = true;

            // The settings read from the user profile are handed to the search panel before the
            // startup search is started, so that search follows them.
            arbeitsgangSuchPanel1.AutomatischeSuche = automatischeSuche;
            arbeitsgangSuchPanel1.SucheBeimStart = sucheBeimStart;
            // The preset number is given to the panel before the startup search is started and
            // before the search field gets the focus.
            arbeitsgangSuchPanel1.VorauswahlSetzen(nummer);
            arbeitsgangSuchPanel1.SucheBeginnenBeimStart();
            arbeitsgangSuchPanel1.SuchfeldFokussieren();
            // Multi-selection is switched on only by the constructor that takes preselected steps.
            // All other constructors pass false.
            arbeitsgangSuchPanel1.MultiSelect = multiSelect;

            // A row selection loads the step, and an activated row starts editing it. Both
            // handlers are attached after the startup search has been started.
            arbeitsgangSuchPanel1.ActiveListView.SelectedIndexChanged += new System.EventHandler(ArbeitsgangListView_SelectedIndexChanged);
            arbeitsgangSuchPanel1.ActiveListView.ItemActivate += new System.EventHandler(ArbeitsgangListView_ItemActivate);

            // The output quantity accepts as many decimals as configured for PPS quantities. For
            // example, 3 allows 1.234 but not 1.2345.
            ucBearbeitungsmenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;

            // The description box gets its Validating handler here, since the designer wires none
            // for it.
            beschreibungRTFBox.Validating += new CancelEventHandler(beschreibungRTFBox_Validating);

            // Fixed costs can't go below 0 and are shown with the configured unit-price decimals.
            // For example, 2 decimals gives the format "n2", so 5 shows as 5.00.
            tbFixeKosten.MinValue = 0.0M;
            tbFixeKosten.Format = "n" + aktEinrichtung.EinzelpreiseNKS_PPS;

            // Synch.-Button einfügen
            buSync = new ToolBarButton("Synch.");
            buSync.ToolTipText = "Synchronisiert die Ressourcenkosten aller Arbeitsgänge mit den Stammressourcen - Strg + S";
            // The sync icon is copied from the form's own image list into the base toolbar list,
            // and the index returned by AddImageToImageList becomes the button's image.
            buSync.ImageIndex = base.AddImageToImageList(imageList1.Images[0]);
            // The sync button is inserted at position 5 of the inherited toolbar.
            toolBar.Buttons.Insert(5, buSync);

            buÄnderungen.Visible = true;

            LeereMaskeLaden(tabControl);

            UpdateButtons();

            // Every control starts locked. Only Neu, Kopieren or Bearbeiten unlock them again.
            Editiermodus(false);
            
            //Buttons Eigenleistung (PPS) 
            ucDurchlaufzeit.EditMode = false;
            ucAusschuss.EditMode = false;
            ucRessourcen.EditMode = false;

            ChangedHandlerInstallieren(tabControl);

            // The parameterless overload also resets the resource control to no step, which the
            // overload taking a container does not do.
            LeereMaskeLaden();

            UpdateButtons();

            cobEinheitkategorie.Items.AddRange(EinheitKategorie.GetValues());
            cobEinheitkategorie.SelectedItem = EinheitKategorie.Menge;
            // Time and "other" categories are removed, so the output quantity can be given only in
            // the remaining unit categories.
            cobEinheitkategorie.Items.Remove(EinheitKategorie.Zeit);
            cobEinheitkategorie.Items.Remove(EinheitKategorie.Sonstige);

            // The default output quantity is 1 in the standard quantity unit until a step is
            // loaded or created.
            ucBearbeitungsmenge.WertEinheit = new WertEinheit(1, Einheiten.GetStandardEinheit(EinheitKategorie.Menge));

            // Number and name accept at most 200 characters, and the description accepts 65535.
            nummerBox.MaxLength = 200;
            bezeichnungBox.MaxLength = 200;
            beschreibungRTFBox.MaxLength = 65535;
            DocPfad dpPfade = new DocPfad(user);
            // The document control is set up with its category name here. FillDocControl later
            // activates it for a particular step.
            docControl1.Initialize("Arbeitsgangdokumente");
            docControl1.TreeViewVisible = true;

            tabSprachenLangtext.User = User.Current;
            // The history tab is removed, so it can't be selected. FillHistory still runs through
            // the tab handler while bearbeiten is set.
            tabControl.TabPages.Remove(tabHistory);
            tabControl.SelectedTab = tabArbeitsgang;

            //Buttons Eigenleistung (PPS) 
            ucDurchlaufzeit.EditMode = false;
            ucAusschuss.EditMode = false;
            ucRessourcen.EditMode = false;

            // Preselected steps are handed over last, after the list handlers are attached, so the
            // panel receives them on a fully configured form.
            if (arbeitsgänge != null)
                arbeitsgangSuchPanel1.GewaehlteArbeitsgänge = arbeitsgänge;

            lvTechnologien.Protected = false;
        }

        /// <summary>
        /// Passes the search panel's chosen steps through. Without a panel the getter returns null
        /// and the setter does nothing.
        /// </summary>
        public ArrayList GewaehlteArbeitsgänge
        {
            get
            {
                if (arbeitsgangSuchPanel1 != null)
                    return arbeitsgangSuchPanel1.GewaehlteArbeitsgänge;
                return null;
            }
            set
            {
                if (arbeitsgangSuchPanel1 != null)
                    arbeitsgangSuchPanel1.GewaehlteArbeitsgänge = value;
            }
        }

        /// <summary>
        /// Replaces the current step with a fresh object built from the given ID and refills the
        /// form. If the constructor throws, arbeitsgang still refers to the previous step, because
        /// the assignment never runs.
        /// </summary>
        private void ArbeitsgangLaden(int id)
        {
            try
            {
                // The previous step leaves edit mode before a new one is loaded, so its edit state
                // is never carried over to the new step.
                BearbeitenVerlassen(false);
                
                //Buttons Eigenleistung (PPS) 
                ucDurchlaufzeit.EditMode = false;
                ucAusschuss.EditMode = false;
                ucRessourcen.EditMode = false;

                arbeitsgang = new Arbeitsgang(id);
                MaskenLaden();
                // The edit lock is requested only when pageflag is set, and pageflag is reset
                // after each load.
                if (pageflag) arbeitsgang.QueryEditmode();
            }
            catch (ApplicationException error)
            {
                // On failure the form is set to view mode and the three in-house controls are
                // locked again before the error is shown.
                Editiermodus(false);

                //Buttons Eigenleistung (PPS) 
                ucDurchlaufzeit.EditMode = false;
                ucAusschuss.EditMode = false;
                ucRessourcen.EditMode = false;

                FenvitoEvents.Notification(error);
            }
            pageflag = false;
        }

        #endregion Initialisieren

        #region Datensatz

        /// <summary>
        /// Gives the base form the current step as its record, or null when none is selected.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get { return arbeitsgang; }
        }

        #endregion Datensatz

        #region Historie

        /// <summary>
        /// Shows the change history of the current step in a modal dialog owned by the main window.
        /// Without a step nothing opens.
        /// </summary>
        protected override void ÄnderungsHistorie()
        {
            if (arbeitsgang != null)
            {
                using (PPSHistoryAnzeigeDialog dialog = new PPSHistoryAnzeigeDialog(HistoryTables.Arbeitsgang, arbeitsgang.ID))
                {
                    dialog.ShowDialog(FenvitoBaseForm.MainWindow);
                }
            }
        }

        /// <summary>
        /// Shows the overview of changes across all steps, independent of the current selection.
        /// </summary>
        protected override void ÄnderungsÜbersicht()
        {
            using (PPSÄnderungsübersichtFormular dialog = new PPSÄnderungsübersichtFormular(HistoryTables.Arbeitsgang))
            {
                dialog.ShowDialog(FenvitoBaseForm.MainWindow);
            }
        }

        #endregion Historie

        #region Update der Eingabefelder

        /// <summary>
        /// Sets the toolbar by state. Without a step only new, help and exit work. In edit mode
        /// save and discard need a modified or new step, and copy is blocked for a new one. In view
        /// mode edit, copy and delete are enabled.
        /// </summary>
        protected override void UpdateButtons()
        {
            if (arbeitsgang == null)
            {
                buNeu.Enabled = true;
                buBearbeiten.Enabled = false;
                buKopieren.Enabled = false;
                buSpeichern.Enabled = false;
                buVerwerfen.Enabled = false;
                buLöschen.Enabled = false;
                buDrucken.Enabled = false;
                buHilfe.Enabled = true;
                buBeenden.Enabled = true;
                laErstSpeichernDannRessourcen.Visible = false;
                ucRessourcen.Visible = true;
            }
            else
            {
                if (arbeitsgang.Editiermodus)
                {
                    buNeu.Enabled = true;
                    buBearbeiten.Enabled = false;
                    if (arbeitsgang.Modified || arbeitsgang.IsNew)
                    {
                        buSpeichern.Enabled = true;
                        buVerwerfen.Enabled = true;
                        buKopieren.Enabled = !arbeitsgang.IsNew;
                    }
                    else
                    {
                        buSpeichern.Enabled = false;
                        buVerwerfen.Enabled = false;
                        buKopieren.Enabled = true;
                    }

                    buDrucken.Enabled = true;
                    buHilfe.Enabled = true;
                    buBeenden.Enabled = true;
                }
                else
                {
                    buNeu.Enabled = true;
                    buBearbeiten.Enabled = true;
                    buKopieren.Enabled = true;
                    buSpeichern.Enabled = false;
                    buVerwerfen.Enabled = false;
                    buLöschen.Enabled = true;

                    buDrucken.Enabled = true;
                    buHilfe.Enabled = true;
                    buBeenden.Enabled = true;
                }
                // A new step shows a hint label instead of the resource control, because resources
                // can only be added to a saved step.
                laErstSpeichernDannRessourcen.Visible = arbeitsgang.IsNew;
                ucRessourcen.Visible = !arbeitsgang.IsNew;
            }

            // Only the first entry of the changes dropdown depends on a current step. The other
            // entries keep their state.
            buÄnderungen.DropDownMenu.MenuItems[0].Enabled = (arbeitsgang != null);

            // PrepareButtons runs last, with the search flag, after every enable state above has
            // been set.
            PrepareButtons(suche);
        }

        /// <summary>
        /// Points the log control at the current step's history entries. Without a step the control
        /// keeps its previous content.
        /// </summary>
        private void FillHistory()
        {
            if (arbeitsgang != null)
            {
                logControl1.Init(arbeitsgang.ID, HistoryTables.Arbeitsgang, null);
            }
        }

        /// <summary>
        /// Reloads the whole form, including the technologies list when its tab is showing.
        /// </summary>
        protected override void MaskenLaden()
        {
            MaskenLaden(true);
        }

        /// <summary>
        /// Lädt Arbeitsgänge in die Maske, falls (arbeitsgang != null) ist.
        /// Ansonsten wird eine leere Maske angezeigt.
        /// </summary>
        /// <param name="lvTechnologienNeuLaden">Soll die Listview der Technologien neu aus den Daten geladen werden?</param>
        private void MaskenLaden(bool lvTechnologienNeuLaden)
        {
            // isLoading is cleared on both paths so that later list selections are handled again.
            isLoading = true;

            try
            {
                if (arbeitsgang == null)
                {
                    LeereMaskeLaden();
                }
                else
                {
                    // The total label is reset to its bare caption. InitBeistellungen appends the
                    // amount afterwards if it is not zero.
                    laWert.Text = Sprachtools.Translate("Gesamtwert:");

                    // Technologies are reloaded here only when their tab is showing and the caller
                    // asked for it. Otherwise the tab handler reloads them by comparing the list
                    // tag with the step ID.
                    if (tabTechnologien == tabControl.SelectedTab)
                    {
                        if (lvTechnologienNeuLaden) FillTechnologieListview();
                    }

                    // Filling goes through the tab handler so that only the visible tab, or all
                    // tabs in edit mode, are loaded.
                    tabControl_SelectedIndexChanged(null, null);
                    lvTechnologien.Protected = false;
                }
                isLoading = false;
            }
            catch (Exception error)
            {
                isLoading = false;
                FenvitoEvents.Notification(error);
            }
        }

        /// <summary>
        /// aktualisiert prüft Nummer, Bezeichnung, Eigen- und Fremdleistungsstatus,
        /// Einheit, StammArt
        /// </summary>
        private void UpdateListview()
        {
            // Refreshes the search list row of the current step from the step's fields. isLoading
            // keeps changes to the row from reaching the selection handler.
            isLoading = true;
            // The row is found by step ID, and missing cells are padded so that fixed column
            // indexes up to 10 stay valid.
            ListViewItem lvi = arbeitsgangSuchPanel1.ActiveListView.FindByTag(arbeitsgang.ID);
            if (lvi != null)
            {
                while (lvi.SubItems.Count < arbeitsgangSuchPanel1.ActiveListView.Columns.Count) lvi.SubItems.Add("");
                lvi.SubItems[0].Text = arbeitsgang.Nummer.ToString();
                lvi.SubItems[1].Text = arbeitsgang.Bezeichnung.ToString();
                // Boolean flags are shown as "ja" or "nein". For example, a released step shows
                // "ja" in the third column and an unreleased one "nein".
                lvi.SubItems[2].Text = arbeitsgang.Status ? "ja" : "nein";
                lvi.SubItems[3].Text = arbeitsgang.CanEigen ? "ja" : "nein";
                lvi.SubItems[4].Text = arbeitsgang.CanFremd ? "ja" : "nein";
                lvi.SubItems[5].Text = arbeitsgang.CanSplit ? "ja" : "nein";
                // A time that is null leaves its cell as it was: with the previous text, or empty
                // for a padded cell.
                if (arbeitsgang.Eigenleistung.Zeitobjekt.TA != null)
                    lvi.SubItems[6].Text = arbeitsgang.Eigenleistung.Zeitobjekt.TA.ToString();
                if (arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn != null)
                    lvi.SubItems[7].Text = arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.ToString();
                if (arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch != null)
                    lvi.SubItems[8].Text = arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch.ToString();
                if (arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null)
                    lvi.SubItems[9].Text = arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.ToString();
                if (arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null)
                    lvi.SubItems[10].Text = arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.ToString();
                lvi.Tag = arbeitsgang.ID;
            }
            isLoading = false;
        }

        /// <summary>
        /// aktualisiert prüft Nummer, Bezeichnung, Eigen- und Fremdleistungsstatus,
        /// Einheit, StammArt
        /// </summary>
        private void UpdateListview(ListViewItem lvi)
        {
            // Same refresh as the overload above, but on a row the caller already holds, such as
            // the row Neu or Kopieren inserted. A null row changes nothing, though isLoading is
            // still set and cleared.
            isLoading = true;
            if (lvi != null)
            {
                while (lvi.SubItems.Count < arbeitsgangSuchPanel1.ActiveListView.Columns.Count) lvi.SubItems.Add("");
                lvi.SubItems[0].Text = arbeitsgang.Nummer.ToString();
                lvi.SubItems[1].Text = arbeitsgang.Bezeichnung.ToString();
                lvi.SubItems[2].Text = arbeitsgang.Status ? "ja" : "nein";
                lvi.SubItems[3].Text = arbeitsgang.CanEigen ? "ja" : "nein";
                lvi.SubItems[4].Text = arbeitsgang.CanFremd ? "ja" : "nein";
                lvi.SubItems[5].Text = arbeitsgang.CanSplit ? "ja" : "nein";
                if (arbeitsgang.Eigenleistung.Zeitobjekt.TA != null)
                    lvi.SubItems[6].Text = arbeitsgang.Eigenleistung.Zeitobjekt.TA.ToString();
                if (arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn != null)
                    lvi.SubItems[7].Text = arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.ToString();
                if (arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch != null)
                    lvi.SubItems[8].Text = arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch.ToString();
                if (arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null)
                    lvi.SubItems[9].Text = arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.ToString();
                if (arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null)
                    lvi.SubItems[10].Text = arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.ToString();
                lvi.Tag = arbeitsgang.ID;
            }
            isLoading = false;
        }

        /// <summary>
        /// Creates a copy of the current step and switches the form to it in edit mode. The copy
        /// then gets its own list row and a history entry naming the source number.
        /// </summary>
        protected override void Kopieren()
        {
            if (arbeitsgang != null)
            {
                try
                {
                    // A new, unsaved step is saved before copying. If the save fails or the user
                    // refuses the save query, no copy is made.
                    if (arbeitsgang.Editiermodus && arbeitsgang.IsNew)
                    {
                        if (!Speichern())
                            return;
                        if (!Speicherabfrage())
                            return;
                    }
                    // The source step leaves edit mode first, so its edit lock is not held while
                    // the copy is edited.
                    arbeitsgang.LeaveEditmode();
                    // alteNummer holds the source number, so on the first save
                    // LogBezeichnungUndNummer compares the copy's number against it and logs a
                    // changed number.
                    alteNummer = arbeitsgang.Nummer;

                    // The copy replaces the current step, so from here on arbeitsgang refers to
                    // the new step. alteNummer keeps the source number for the history text.
                    Arbeitsgang newArbeitsgang = arbeitsgang.Copy();
                    arbeitsgang = null;
                    arbeitsgang = newArbeitsgang;

                    Editiermodus(true);
               
                    //Buttons Eigenleistung (PPS) 
                    ucDurchlaufzeit.EditMode = true;
                    ucAusschuss.EditMode = true;
                    ucRessourcen.EditMode = true;

                    // bearbeiten makes the tab handler fill every tab, so the copy's data is
                    // present on all tabs at once.
                    bearbeiten = true;
                    MaskenLaden();
                    UpdateButtons();
                    nummerBox.Focus();

                    // isLoading blocks the list's SelectedIndexChanged handler while the new row
                    // is inserted, so inserting does not reload a step.
                    isLoading = true;
                    ListViewItem lvArbeitsgang = new ListViewItem();
                    // The returned row is the one used from here on, and the item created just
                    // above is replaced by it.
                    lvArbeitsgang = arbeitsgangSuchPanel1.ActiveListView.InsertNewItem(arbeitsgang.ID);
                    lvArbeitsgang.SubItems[0].Text = arbeitsgang.ArbeitsgangNummer;
                    lvArbeitsgang.Tag = arbeitsgang.ID;
                    UpdateListview(lvArbeitsgang);
                    isLoading = false;

                    string logInfo = Sprachtools.Translate("Wurde als Kopie von Arbeitsgang Nr. {0} angelegt.", alteNummer);
                    WindowsControlLibrary.Logging.History.SaveLogInfo(logInfo, arbeitsgang, HistoryTables.Arbeitsgang);
                }
                catch (Exception error)
                {
                    FenvitoEvents.Notification(error);
                }
            }
        }

        /// <summary>
        /// The number and the production-type messages are both shown before returning, so the user
        /// sees every missing field at once. CanSplit counts as a production type even though its
        /// checkbox is hidden.
        /// </summary>
        protected override bool Speichern()
        {
            // Surrounding whitespace counts as empty. For example, a number of "  " is rejected
            // with the same message as an empty box.
            if (nummerBox.Text.Trim() == "")
                FenvitoEvents.Notification(Sprachtools.Translate("Bitte geben sie eine Nummer für den Arbeitsgang ein."));

            if (!checkTeilbar.Checked && !checkFremd.Checked && !checkEigen.Checked)
                FenvitoEvents.Notification(Sprachtools.Translate("Bitte legen Sie fest, ob der Arbeitsgang eigenfertigbar und (oder) fremdfertigbar ist."));
                                
            // && binds before ||, so the method returns false when no production type is checked
            // or when the number is empty. Both messages may have been shown above.
            if (!checkTeilbar.Checked && !checkFremd.Checked && !checkEigen.Checked || nummerBox.Text.Trim() == "")
                return false;

            // Saving runs only when every control on the tabs validates and the Save button is
            // enabled, which UpdateButtons allows only for modified or new steps in edit mode.
            if (base.ValidateAllControls(tabControl) && buSpeichern.Enabled)
            {
                try
                {
                    // The list view's supplier-provided parts, the parts marked for deletion and
                    // the output quantity are copied into the step just before saving.
                    arbeitsgang.Beistellungen = lvBeistellungen.Beistellungen;
                    arbeitsgang.zuLöschendeBeistellungen = lvBeistellungen.zuLöschendeLBS;
                    arbeitsgang.Bearbeitungsmenge = ucBearbeitungsmenge.WertEinheit;

                    // IsNew is captured before Save. After Save it selects how the list row is
                    // updated and whether the resource hint is suppressed.
                    bool neueBaugruppe = arbeitsgang.IsNew;
                    
                    // The hash is computed before Save, from the step as it stands after the
                    // fields above are copied in.
                    arbeitsgang.AGHash = Arbeitsgang.GetHashCodeAG(arbeitsgang);
                    arbeitsgang.FremdleistungArtikel = ucFremdleistungArtikel.Artikel;
                    arbeitsgang.FixeKosten = tbFixeKosten.Value;
                    
                    // The long text is saved only if one was attached, which FillDocControl does
                    // when the documents tab has been filled for this step.
                    if (tabSprachenLangtext.MehrsprachenText != null)
                        tabSprachenLangtext.Speichern();

                    // History entries for name, number, production type and release status are
                    // written before Save, and they compare against the values captured when the
                    // step was loaded.
                    this.LogBezeichnungUndNummer(this.arbeitsgang.IsNew);

                    // Save returns a validation object instead of throwing. The step is saved
                    // unless a finding blocks it (GESPEICHERT bit not set), and the flags produce a hint.
                    ArbeitsgangNotValidException error = arbeitsgang.Save(true);
                    // A null result means no findings. The code then goes on to refresh the list
                    // row and the in-house data, and returns true.
                    if (error != null)
                    {
                        // Each bit in error.Flags adds one line of text to a single hint box. Bit
                        // 0x01 (GESPEICHERT) unset keeps the unsaved step in edit mode.
                        string flagError = "";
                        // For example, findings with bits 0x02 and 0x80 set give two lines in one
                        // box: a setter without setup time, and resources without times.
                        if ((error.Flags & 0x0002) != 0)
                        {
                            flagError += Sprachtools.Translate("Dem Arbeitsgang wurde ein Einrichter zugewiesen aber keine Rüstzeit hinterlegt.") +
                                "\r\n";
                        }
                        if ((error.Flags & 0x00004) != 0)
                        {
                            flagError += Sprachtools.Translate("Dem Arbeitsgang wurde eine bearbeitende Ressource zugewiesen aber keine Bearbeitungszeit(Lohnleistung) hinterlegt.") +
                                "\r\n";
                        }
                        if ((error.Flags & 8) != 0)
                        {
                            flagError += Sprachtools.Translate("Es wurden Maschinen als Ressourcen hinterlegt, welchen keine Bearbeitungszeiten zugewiesen wurde.") +
                                "\r\n";
                        }
                        if ((error.Flags & 0x10) != 0)
                        {
                            flagError += Sprachtools.Translate("Es wurden einrichtende Ressourcen (Arbeitskräfte etc.) hinterlegt, welchen keine Rüstzeiten zugewiesen wurde.") +
                                "\r\n";
                        }
                        if ((error.Flags & 0x20) != 0)
                        {
                            flagError += Sprachtools.Translate("Es wurden bearbeitende Ressourcen (Arbeitskräfte etc.) hinterlegt, welchen keine Bearbeitungszeiten zugewiesen wurde.") +
                                "\r\n";
                        }
                        if ((error.Flags & 0x40) != 0)
                        {
                            // The "times but no resources" hint is suppressed for a new step saved
                            // from the in-house tab. Resources can only be added after the first
                            // save.
                            if (!(this.tabControl.SelectedTab == this.tabEigen && neueBaugruppe))
                                flagError += Sprachtools.Translate("Dem Arbeitsgang wurden Zeiten hinterlegt aber keine Ressourcen.") +
                                    "\r\n";
                        }
                        if ((error.Flags & 0x80) != 0)
                        {
                            flagError += Sprachtools.Translate("Dem Arbeitsgang wurden Ressourcen hinterlegt aber keine Zeiten.") +
                                "\r\n";
                        }
                        if (flagError != "")
                        {
                            MessageBox.Show(Sprachtools.Translate(flagError), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        if ((error.Flags & Arbeitsgang.GESPEICHERT) == 0)
                            return false;
                    }
                    
                    // ListView aktualisieren
                    if (neueBaugruppe && arbeitsgangSuchPanel1.ActiveListView.SelectedItems.Count > 0)
                        UpdateListview(arbeitsgangSuchPanel1.ActiveListView.SelectedItems[0]);
                    else UpdateListview();
                    
                    // Tab enabling is re-evaluated with the step's state after Save, and the
                    // documents tab is flagged for reload.
                    MakeChanged();

                    // Only steps with in-house work get their material and assembly lists and
                    // their time, scrap and resource controls refilled.
                    if (arbeitsgang.CanEigen)
                        FillEigenleistung();

                    // The modified flag is cleared only after the list row and in-house data have
                    // been refreshed.
                    arbeitsgang.SetFalseModified();
                    UpdateButtons();

                    return true;
                }
                catch (Exception error)
                {
                    // Any exception ends in a message box and false. The step stays in edit mode
                    // with its changes, so the user can correct and save again.
                    MessageBox.Show(error.Message, Sprachtools.Translate("Arbeitsgang speichern"),
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
            }
            // Validation failed or the save button was disabled. Nothing is saved, the buttons are
            // refreshed and the caller receives false.
            UpdateButtons();
            return false;
        }

        /// <summary>
        /// The base form works with the search panel's list as its active list.
        /// </summary>
        public override FenvitoListView ActiveListView
        {
            get { return arbeitsgangSuchPanel1.ActiveListView; }
        }

        /// <summary>
        /// Enters edit mode for the current step when the edit button is enabled and the form is
        /// not already editing. Errors are shown as notifications.
        /// </summary>
        protected override void Bearbeiten()
        {
            try
            {
                if (arbeitsgang == null) return;
                if (!buBearbeiten.Enabled) return;

                if (editiermodus == false)
                {
                    // The form is reloaded only when the edit lock is granted. Edit mode is then
                    // entered regardless, and MaskenLaden runs again.
                    if (arbeitsgang.QueryEditmode())
                    {
                        MaskenLaden();
                    }
                    // bearbeiten makes the tab handler fill every tab, so values from tabs that
                    // were never visited are in place when saving.
                    bearbeiten = true;

                    Editiermodus(true);
                    MaskenLaden();

                    //Buttons Eigenleistung (PPS) 
                    ucDurchlaufzeit.EditMode = true;
                    ucAusschuss.EditMode = true;
                    ucRessourcen.EditMode = true;


                    // The number stays locked while an existing step is edited. Only Neu and
                    // Kopieren leave it open.
                    nummerBox.Protected = true;
                    // The remark boxes of materials and assemblies stay read-only. They only show
                    // the remark of the selected row.
                    rtbBaugruppen.Protected = true;
                    rtbMaterial.Protected = true;
           
                    UpdateButtons();
                }
            }
            catch (Exception error)
            {
                FenvitoEvents.Notification(error);
            }
            // The execution combo box is unlocked only while the form is in edit mode.
            if (editiermodus)
                cobDurchführungen.Protected = false;
        }

        public void cobDurchführungenSetzen(DurchführungenArt art)
        {
            // Matching is by reference against the combo box items. The handler is called by hand
            // so that the step receives the value without relying on the event.
            for (int i = 0; i < cobDurchführungen.Items.Count; i++)
            {
                DurchführungenArt a = cobDurchführungen.Items[i] as DurchführungenArt;
                // With a null argument the empty first entry matches, since it casts to null. A
                // kind that is not in the list selects nothing and leaves the step unchanged.
                if (a == art)
                {
                    if (cobDurchführungen.SelectedIndex != i)
                    {
                        cobDurchführungen.SelectedIndex = i;
                        cobDurchführungen_SelectedIndexChanged(null, null);
                    }
                    break;
                }
            }
        }


        protected override void Neu()
        {
            try
            {
                // Neu is ignored while the form is loading, and it runs only after any pending
                // changes have been handled by the save query.
                if (isLoading) return;
                if (Speicherabfrage() && buNeu.Enabled)
                {
                    // The previous step leaves edit mode before the new one replaces it.
                    BearbeitenVerlassen(true);

                    LeereMaskeLaden(tabControl);
                    Editiermodus(true);

                    bearbeiten = true;

                    // While isLoading is set, the category combo handler returns early, so setting
                    // the defaults below neither warns nor writes into the step.
                    isLoading = true;

                    arbeitsgang = new Arbeitsgang();
                    // The step is flagged modified at once, so save and discard are enabled before
                    // any field has been touched.
                    arbeitsgang.SetModified();
                    cobDurchführungenSetzen(arbeitsgang.DurchführungenArt);
                    // The number box shows the number that the new step proposes for itself.
                    nummerBox.Text = arbeitsgang.ArbeitsgangNummer;
                    nummerBox.Focus();

                    // The new step gets a list row at once, tagged with its ID. Verwerfen looks
                    // the row up by this tag and removes it if the step is never saved.
                    ListViewItem lvArbeitsgang = arbeitsgangSuchPanel1.ActiveListView.InsertNewItem(arbeitsgang.ID);
                    lvArbeitsgang.SubItems[0].Text = arbeitsgang.ArbeitsgangNummer;
                    lvArbeitsgang.Tag = arbeitsgang.ID;
                    // A new step defaults to in-house only. These boxes are set directly, and the
                    // step's own flags are not changed from here.
                    checkEigen.Checked = true;
                    checkFremd.Checked = false;
                    checkTeilbar.Checked = false;
                    // The history baselines are set to the defaults of a new step, so
                    // LogBezeichnungUndNummer logs only changes from these defaults.
                    altCanEigen = checkEigen.Checked;
                    altCanFremd = checkFremd.Checked;
                    altStatus = freigeschaltetBox.Checked;

                    tabControl.SelectedTab = tabArbeitsgang;
                    nummerBox.Focus();
                    MakeChanged();
                    UpdateButtons();
                    // Category and output quantity come from the new step's defaults and replace
                    // whatever the controls showed before.
                    cobEinheitkategorie.SelectedItem = EinheitKategorie.GetByID(arbeitsgang.EinheitKategorie);
                    ucBearbeitungsmenge.WertEinheit = arbeitsgang.Bearbeitungsmenge;

                    #region Eigenleistung
                    ucAusschuss.Init(arbeitsgang.Eigenleistung.AusschussObjekt);
                    //Buttons Eigenleistung (PPS) 
                    ucDurchlaufzeit.EditMode = true;
                    ucAusschuss.EditMode = true;
                    ucRessourcen.EditMode = true;
                    // All five times of a new step start at 0 in the unit with ID 12, and
                    // FaktorLohnTS starts at 100.
                    Zeitobjekt objekt = new Zeitobjekt();

                    //ZeitDesVorgangs_TA
                    objekt.TA = new WertEinheit(0.0M, Einheiten.GetEinheitByID(12));

                    //Stueck- und Losgröße
                    objekt.TSMasch = new WertEinheit(0.0M, Einheiten.GetEinheitByID(12));
                    objekt.TSLohn = new WertEinheit(0.0M, Einheiten.GetEinheitByID(12));

                    //Wartezeit
                    objekt.Wartezeit = new WertEinheit(0.0M, Einheiten.GetEinheitByID(12));

                    //Transportzeit
                    objekt.Transportzeit = new WertEinheit(0.0M, Einheiten.GetEinheitByID(12));

                    objekt.FaktorLohnTS = 100;
                    arbeitsgang.Eigenleistung.Zeitobjekt = objekt;
                    arbeitsgang.Eigenleistung.Modified = true;
                    ucDurchlaufzeit.Init(objekt);
                    #endregion
                    isLoading = false;

                    // The creation entry is written now, before the step has been saved for the
                    // first time.
                    string logInfo = Sprachtools.Translate("Der Arbeitsgang wurde angelegt.");
                    WindowsControlLibrary.Logging.History.SaveLogInfo(logInfo, arbeitsgang, HistoryTables.Arbeitsgang);
                }
            }
            catch (Exception error)
            {
                FenvitoEvents.Notification(error);
            }
        }

        protected override void Löschen()
        {
            // Delete is allowed only outside edit mode, and not while the supplier price group has
            // focus. Its own delete key would otherwise also delete the step.
            if (!editiermodus && buLöschen.Enabled && arbeitsgang != null && !focusableGroupBox2.Activated)
            {
                DialogResult result = MessageBox.Show(this, Sprachtools.Translate("Diesen Arbeitsgang wirklich löschen?"),
                    Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes)
                {
                    try
                    {
                        // The number is read before Delete so the log text can still name it.
                        string arbeitsgangNummer = arbeitsgang.ArbeitsgangNummer;
                        arbeitsgang.Delete();

                        string logInfo = Sprachtools.Translate("Der Arbeitsgang {0} wurde gelöscht.", arbeitsgangNummer);
                        // The step object is logged after Delete, so History receives an object
                        // whose record no longer exists.
                        WindowsControlLibrary.Logging.History.SaveLogInfo(logInfo, arbeitsgang, HistoryTables.Arbeitsgang);

                        // The removed list row is the selected one, identified by its tag, so a
                        // step deleted without a selection keeps its row.
                        if (arbeitsgangSuchPanel1.ActiveListView.SelectedItems.Count > 0)
                            arbeitsgangSuchPanel1.ActiveListView.DeleteItem(
                                arbeitsgangSuchPanel1.ActiveListView.SelectedItems[0].Tag);
                    }
                    catch (ApplicationException error)
                    {
                        FenvitoEvents.Notification(error);
                    }
                }
                else return;
            }
            UpdateButtons();
        }

        protected override void Verwerfen()
        {
            // The modified flag is read before the null check below, so this branch expects a
            // loaded step.
            if (editiermodus && buVerwerfen.Enabled && arbeitsgang.Modified)
            {
                try
                {
                    if (arbeitsgang != null)
                    {
                        string arbeitsgangNummer = arbeitsgang.ArbeitsgangNummer;
                        arbeitsgang.Reject();
                        // Supplied articles added are dropped: the list reads the stored ones.
                        arbeitsgang.Beistellungen = null;

                        string logInfo = Sprachtools.Translate("Der Arbeitsgang {0} wurde verworfen.", arbeitsgangNummer);
                        WindowsControlLibrary.Logging.History.SaveLogInfo(logInfo, arbeitsgang, HistoryTables.Arbeitsgang);
                        Editiermodus(false);
                        
                        //Buttons Eigenleistung (PPS) 
                        ucDurchlaufzeit.EditMode = false;
                        ucAusschuss.EditMode = false;
                        ucRessourcen.EditMode = false;

                        // An unsaved new step that is discarded disappears entirely. Its list row
                        // is removed and the form is emptied.
                        if (arbeitsgang.IsNew)
                        {
                            isLoading = true;
                            ListViewItem lv = arbeitsgangSuchPanel1.ActiveListView.FindByTag(arbeitsgang.ID);
                            arbeitsgangSuchPanel1.ActiveListView.Items.Remove(lv);
                            arbeitsgang = null;
                            isLoading = false;
                        }
                        // A stored step keeps what the fields wrote into it: it is read again, as picking it shows it.
                        else ArbeitsgangLaden(arbeitsgang.ID);
                        MakeChanged();
                    }
                }
                catch (Exception error)
                {
                    FenvitoEvents.Notification(error);
                }
            }
            else
            {
                // Without pending changes, discarding just leaves edit mode and locks the three
                // in-house controls.
                Editiermodus(false);
                
                //Buttons Eigenleistung (PPS) 
                ucDurchlaufzeit.EditMode = false;
                ucAusschuss.EditMode = false;
                ucRessourcen.EditMode = false;
            }

            // Both branches end with bearbeiten cleared, the buttons refreshed and the form
            // reloaded. With no step left the form shows empty.
            bearbeiten = false;
            UpdateButtons();
            MaskenLaden();
        }

        #endregion Update der Eingabefelder

        #region Ausfüllen Containerkontrollen

        /// <summary>
        /// Empties every control of the form and resets the resource control to no step.
        /// </summary>
        protected void LeereMaskeLaden()
        {
            LeereMaskeLaden(this);
            ucRessourcen.Init(null);
        }
        #endregion Ausfüllen Containerkontrollen

        #region Füllen ListView, ComboBoxen - Virtuelle Optionen

        /// <summary>
        /// Copies the master data of the step into the first tab's controls and the execution
        /// combo. The Validating handlers later write user changes back.
        /// </summary>
        private void FillStamm()
        {
            
            cobDurchführungenSetzen(arbeitsgang.DurchführungenArt);
           
            nummerBox.Text = arbeitsgang.ArbeitsgangNummer;
            bezeichnungBox.Text = arbeitsgang.Bezeichnung;
            freigeschaltetBox.Checked = arbeitsgang.Status;
            checkEigen.Checked = arbeitsgang.CanEigen;
            checkFremd.Checked = arbeitsgang.CanFremd;
            checkTeilbar.Checked = arbeitsgang.CanSplit;
            // Tab enabling here follows only the production-type flags. MakeChanged also keeps
            // both tabs disabled for a new step.
            tabEigen.Enabled = arbeitsgang.CanEigen;
            tabFremd.Enabled = arbeitsgang.CanFremd;
            beschreibungRTFBox.Text = arbeitsgang.Beschreibung;
            tbFixeKosten.Value = arbeitsgang.FixeKosten;
            // The category combo shows the step's category looked up by ID, and the output
            // quantity control follows with the step's value.
            cobEinheitkategorie.SelectedItem = EinheitKategorie.GetByID(arbeitsgang.EinheitKategorie);
            ucBearbeitungsmenge.WertEinheit = arbeitsgang.Bearbeitungsmenge;
        }

        /// <summary>
        /// Fills the in-house tab with the materials, assemblies, times, scrap and resources of the
        /// current step. Without a step nothing is changed.
        /// </summary>
        private void FillEigenleistung()
        {
            if (arbeitsgang != null)
            {
                FillMaterialListView();
                FillBaugruppenListView();
                ucDurchlaufzeit.Init(arbeitsgang.Eigenleistung.Zeitobjekt);
                ucAusschuss.Init(arbeitsgang.Eigenleistung.AusschussObjekt);

                ucRessourcen.Init(arbeitsgang);
            }
        }

        private void FillMaterialListView()
        {
            // The list is emptied first, so a step without a material list shows an empty list.
            lvMaterial.Empty();
            if (arbeitsgang.Eigenleistung.Materialien != null)
            {
                lvMaterial.BeginUpdate();
                ListViewItem lvi;

                foreach (EigenleistungMaterial a in arbeitsgang.Eigenleistung.Materialien)
                {
                    // Each row is created with one empty cell per column, so cells can be written
                    // by column index in any order.
                    lvi = new ListViewItem(new string[lvMaterial.Columns.Count]);
                    lvi.SubItems[chbmNummer.Index].Text = a.PrintNummer;
                    lvi.SubItems[chbmBezeichnung.Index].Text = a.PrintBezeichnung;
                    // For stock articles the article is loaded again on every fill. Lead time,
                    // supplier and last purchase price are copied into the material object, so
                    // they follow the current article data.
                    if (!a.IsDirektArtikel)
                    {
                        Artikel art = Artikel.Load(a.VariantenID);
                        if (art != null)
                        {
                            lvi.SubItems[chbmBezeichnung2.Index].Text = art.Beschreibung; //zusätzliche Bezeichnung
                            a.Lieferzeit = art.VorlaufBestellung;
                            a.Lieferant = art.BasisArtikel.Lieferant;
                            a.EKP = art.LetzterEKPHauptlief;
                        }
                    }
                    // Quantities are shown only when set. An unset quantity leaves its cell empty.
                    if (a.MengeVar != null)
                        lvi.SubItems[chbmMengeVar.Index].Text = Format.NKSMinAnzeige(a.MengeVar.Wert);

                    if (a.MengeFix != null)
                        lvi.SubItems[chbmMengeFix.Index].Text = Format.NKSMinAnzeige(a.MengeFix.Wert);

                    if (a.IsOptional)
                        lvi.SubItems[chbmOptional.Index].Text = Sprachtools.Translate("optional");
                    else
                        lvi.SubItems[chbmOptional.Index].Text = Sprachtools.Translate("nicht optional");

                    if (a.IsKundenbeistellung)
                        lvi.SubItems[chbmKBS.Index].Text = Sprachtools.Translate("ja");
                    if (!a.IsKundenbeistellung)
                        lvi.SubItems[chbmKBS.Index].Text = Sprachtools.Translate("nein");

                    //Bemerkung hinzufügen

                    lvi.SubItems[chbmBemerkung.Index].Text = a.Bemerkung;

                    // The row tag keeps the material object itself. The edit, delete and selection
                    // handlers read it from there.
                    lvi.Tag = a;
                    lvMaterial.Items.Add(lvi);
                }
                // Rows are sorted by the first column before the list is redrawn.
                lvMaterial.SortBy(0, true);

                lvMaterial.EndUpdate();
            }
        }

        /// <summary>
        /// Adds material through the material dialog, only in edit mode and only for a step with an
        /// in-house part.
        /// </summary>
        private void lvMaterial_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus)
                return;
            if (arbeitsgang.Eigenleistung == null)
            {
                FenvitoEvents.Notification(Sprachtools.Translate("Bitte vervollständigen Sie die Daten der Eigenleistung\n und fügen danach die Ressourcen der Eigenleistung an!"));
                return;
            }

            // Materials need the step to have an ID, so a new step must be saved first. Declining
            // or a failed save cancels the add.
            if (arbeitsgang.IsNew)
            {
                DialogResult result = MessageBox.Show(Sprachtools.Translate("Bevor Sie der Eigenleistung des Arbeitsgangs ein Material zuordnen können, müssen Sie den Arbeitsgang speichern.") + "\r\n" +
                    Sprachtools.Translate("Soll der Arbeitsgang jetzt gespeichert werden?"), Sprachtools.Translate("Material"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result != DialogResult.Yes || !Speichern())
                    return;
                // The saved operation leaves edit mode and its lock, as the Speichern button leaves it.
                BearbeitenVerlassen(true);
                MaskenLaden();
            }
            try
            {
                // Each add event from the dialog is handled by agbs_AddEigenleistungHandler. The
                // handler is removed before the dialog is disposed.
                using (AGMaterialDialog agbs = new AGMaterialDialog(arbeitsgang))
                {
                    agbs.AddEigenleistungHandler += new AGMaterialDialog.AddEigenleistungEventHandler(agbs_AddEigenleistungHandler);
                    agbs.ShowDialog();
                    agbs.AddEigenleistungHandler -= new AGMaterialDialog.AddEigenleistungEventHandler(agbs_AddEigenleistungHandler);
                }
            }
            catch (ApplicationException error)
            {
                // Only ApplicationException is caught here, and only its message text is shown.
                FenvitoEvents.Notification(error.Message);
            }
        }

        /// <summary>
        /// Receives a material chosen in the dialog, checks it against the step's list, saves it
        /// and adds it. Stock articles are matched by article ID, so an article already listed is
        /// refused with a message. Direct articles are not checked and may repeat.
        /// </summary>
        private void agbs_AddEigenleistungHandler(object sender, System.EventArgs e)
        {
            AGMaterialDialog dialog = sender as AGMaterialDialog;
            if (dialog != null)
            {
                try
                {
                    EigenleistungMaterial m = dialog.EigenMaterial;
                    if (m != null)
                    {
                        // ist der Artikel schon vorhanden?
                        if (!m.IsDirektArtikel)
                        {
                            foreach (EigenleistungMaterial em in arbeitsgang.Eigenleistung.Materialien)
                            {
                                if (em.Artikel != null && m.Artikel != null)
                                {
                                    if (em.Artikel.ID == m.Artikel.ID)
                                    {
                                        MessageBox.Show(Sprachtools.Translate("Das Material {0} ist bereits in der Materialliste vorhanden.", m.DirektArtikelBezeichnung),
                                            Sprachtools.Translate("Hinweis"));
                                        return;
                                    }
                                }
                            }
                        }
                        // The material is saved before it is added to the in-memory list, so a
                        // save exception leaves the list unchanged.
                        m.Save();
                        arbeitsgang.Eigenleistung.AddEigenleistungMaterial(m);
                        // The list is rebuilt after each added material, so the new row appears
                        // while the dialog is still open.
                        FillMaterialListView();
                    }
                }
                catch (ApplicationException error)
                {
                    FenvitoEvents.Notification(error.Message);
                }
            }
        }

        /// <summary>
        /// Removes the selected materials after one confirmation, first in the database and then
        /// from the step.
        /// </summary>
        private void lvMaterial_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus || lvMaterial.SelectedIndices.Count == 0)
                return;
            // Tags are copied first because deleting refreshes the list view and would drop the
            // selection.
            List<EigenleistungMaterial> list = new List<EigenleistungMaterial>();

            // Liste füllen, damit sie nachher nochmal durchiteriert werden kann, die SelectedIndices der Listview werden aber in das Delete() gelöscht
            foreach (ListViewItem lvi in lvMaterial.SelectedItems)
            {
                try
                {
                    // A row whose tag is not a material makes the cast throw, and that row is
                    // skipped.
                    list.Add((EigenleistungMaterial)lvi.Tag);
                }
                catch
                {
                }
            }

            // The question is worded for one or several materials by the number of selected rows.
            // For example, two rows get the plural wording.
            if (MessageBox.Show(Sprachtools.Translate(lvMaterial.SelectedIndices.Count > 1 ? "Sollen dieses Materialzuordnungen wirklich aufgehoben werden?" : "Soll dieses Materialzuordnung wirklich aufgehoben werden?"), 
                Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            // Each material is deleted from the database and then from the step. One failure shows
            // a message and the loop continues with the rest.
            foreach (EigenleistungMaterial em in list)
            {

                try
                {
                    // EigenleistungMaterial in Datenbank aufheben
                    em.Delete();
                    // EigenleistungMaterial in Arbeitsgang entfernen
                    arbeitsgang.Eigenleistung.RemoveEigenleistungMaterial(em);
                    // The list is rebuilt after each removal, not once at the end.
                    FillMaterialListView();
                }
                catch (ApplicationException)
                {
                    FenvitoEvents.Notification(Sprachtools.Translate("Ressource kann nicht gelöscht werden!"));
                }
            }
        }

        /// <summary>
        /// Opens the material dialog for the row that raised the event, only in edit mode and with
        /// a selection. Changes come back through agb_UpdateEigenleistungHandler.
        /// </summary>
        private void lvMaterial_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus)
                return;

            if (lvMaterial.SelectedIndices.Count > 0)
            {
                // A null tag gives null, and then no dialog opens.
                EigenleistungMaterial material = (EigenleistungMaterial)e.Item.Tag;
                if (arbeitsgang.Eigenleistung == null)
                {
                    FenvitoEvents.Notification(Sprachtools.Translate("Bitte vervollständigen Sie die Daten der Eigenleistung\n und fügen danach die Ressourcen der Eigenleistung an!"));
                    material = null;
                    return;
                }

                if (material != null)
                {
                    try
                    {
                        using (AGMaterialDialog agb = new AGMaterialDialog(arbeitsgang, material))
                        {
                            agb.AddEigenleistungHandler += new AGMaterialDialog.AddEigenleistungEventHandler(agb_UpdateEigenleistungHandler);
                            agb.ShowDialog();
                            agb.AddEigenleistungHandler -= new AGMaterialDialog.AddEigenleistungEventHandler(agb_UpdateEigenleistungHandler);
                        }
                    }
                    catch (ApplicationException error)
                    {
                        FenvitoEvents.Notification(error.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the edited material back with Update and rebuilds the list. Only
        /// ApplicationException is caught and shown.
        /// </summary>
        private void agb_UpdateEigenleistungHandler(object sender, System.EventArgs e)
        {
            AGMaterialDialog dialog = sender as AGMaterialDialog;
            if (dialog != null)
            {
                try
                {
                    EigenleistungMaterial m = dialog.EigenMaterial;
                    if (m != null)
                    {
                        m.Update();
                        FillMaterialListView();
                    }
                }
                catch (ApplicationException error)
                {
                    FenvitoEvents.Notification(error.Message);
                }
            }
        }

        /// <summary>
        /// Shows the remark of the first selected material in the read-only box, or clears the box
        /// when nothing is selected.
        /// </summary>
        private void lvMaterial_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lvMaterial.SelectedItems.Count > 0)
            {
                // A selected row without a material tag leaves the box text as it was.
                if (lvMaterial.SelectedItems[0].Tag is EigenleistungMaterial)
                {
                    EigenleistungMaterial em = lvMaterial.SelectedItems[0].Tag as EigenleistungMaterial;

                    if (em != null)
                        rtbMaterial.Text = em.Bemerkung;
                    else
                        rtbMaterial.Text = Sprachtools.Translate("");
                }
            }
            else
            {
                rtbMaterial.Text = Sprachtools.Translate("");
            }
        }

        //------------------------------------- Baugruppen-Sektion

        private void FillBaugruppenListView()
        {
            // Rebuilds the assembly tree from the step's in-house assemblies. An absent list
            // leaves the tree empty.
            lvBaugruppen.Empty();
            if (arbeitsgang.Eigenleistung.Baugruppen != null)
            {
                lvBaugruppen.BeginUpdate();
                lvBaugruppen.Refresh(arbeitsgang.Eigenleistung.Baugruppen);

                lvBaugruppen.EndUpdate();
            }
        }

        /// <summary>
        /// Adds assemblies with the same guards as materials: edit mode, an in-house part, and a
        /// saved step.
        /// </summary>
        private void lvBaugruppen_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus)
                return;
            if (arbeitsgang.Eigenleistung == null)
            {
                FenvitoEvents.Notification(Sprachtools.Translate("Bitte vervollständigen Sie die Daten der Eigenleistung\n und fügen danach die Baugruppen der Eigenleistung an!"));
                return;
            }
            if (arbeitsgang.IsNew)
            {
                DialogResult result = MessageBox.Show(Sprachtools.Translate("Bevor Sie der Eigenleistung des Arbeitsgangs eine Baugruppe zuordnen können, müssen Sie den Arbeitsgang speichern.") + "\r\n" +
                    Sprachtools.Translate("Soll der Arbeitsgang jetzt gespeichert werden?"), Sprachtools.Translate("Baugruppe"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result != DialogResult.Yes || !Speichern())
                    return;		
                BearbeitenVerlassen(true);
                MaskenLaden();
			}

            // The dialog gets the in-house part and the step's output quantity, both read through
            // AktArbeitsgang.
            AGBaugruppenDialog a = new AGBaugruppenDialog(AktArbeitsgang.Eigenleistung, AktArbeitsgang.Bearbeitungsmenge);

            // The dialog reopens until it is cancelled, so several assemblies can be added in one
            // go, and the list is refreshed after each one.
            while (a.ShowDialog() != DialogResult.Cancel)
            {
                FillBaugruppenListView();
            }
        }

        private void lvBaugruppen_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            // This expects at least one selected row.
            if (lvBaugruppen.SelectedItems[0].Tag != null
                && lvBaugruppen.SelectedItems[0].Tag is EigenleistungBaugruppe)
            {
                AGBaugruppenDialog a =
                    new AGBaugruppenDialog(AktArbeitsgang.Eigenleistung,
                    (EigenleistungBaugruppe)lvBaugruppen.SelectedItems[0].Tag,
                    AktArbeitsgang.Bearbeitungsmenge);

                // The tree is rebuilt only when the dialog closes with OK.
                if (a.ShowDialog() == DialogResult.OK)
                {
                    FillBaugruppenListView();
                }
            }
        }

        /// <summary>
        /// Removes the selected assemblies after one confirmation. Rows without an assembly tag are
        /// left out.
        /// </summary>
        private void lvBaugruppen_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus || lvBaugruppen.SelectedItems.Count == 0)
                return;

            // Liste füllen, damit sie nachher nochmal durchiteriert werden kann,
            // die SelectedIndices der Listview werden aber in das Delete() gelöscht
            List<EigenleistungBaugruppe> list = new List<EigenleistungBaugruppe>();

            foreach (TreeListViewItem lvi in lvBaugruppen.SelectedItems)
            {
                try
                {
                    if (lvi.Tag != null && lvi.Tag is EigenleistungBaugruppe)
                        list.Add((EigenleistungBaugruppe)lvi.Tag);
                }
                catch
                {
                }
            }

            // Without any assembly among the selection no question appears and nothing changes.
            if (list.Count > 0)
            {
                if (MessageBox.Show(Sprachtools.Translate(list.Count > 1 ? "Sollen dieses Baugruppen wirklich aufgehoben werden?" : "Soll diese Baugruppe wirklich aufgehoben werden?"),
                    Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                foreach (EigenleistungBaugruppe eb in list)
                {
                    try
                    {
                        // EigenleistungBaugruppe in Datenbank aufheben
                        eb.Delete();
                        // EigenleistungBaugruppe in Arbeitsgang entfernen
                        arbeitsgang.Eigenleistung.RemoveEigenleistungBaugruppe(eb);
                        FillBaugruppenListView();
                    }
                    catch (Exception error)
                    {
                        // A failed deletion names the assembly and the error, and the loop goes on
                        // with the remaining assemblies.
                        FenvitoEvents.Notification(Sprachtools.Translate("Die Baugruppe '{0}' kann nicht gelöscht werden! {1}",
                            eb.Bezeichnung,  "\r\n" + error.Message));
                    }
                }
            }
        }

        /// <summary>
        /// Shows the remark of the first selected assembly, or clears the box when nothing is
        /// selected.
        /// </summary>
        private void lvBaugruppen_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lvBaugruppen.SelectedItems.Count > 0)
            {
                if (lvBaugruppen.SelectedItems[0].Tag is EigenleistungBaugruppe)
                {
                    EigenleistungBaugruppe eb = lvBaugruppen.SelectedItems[0].Tag as EigenleistungBaugruppe;

                    if (eb != null)
                        rtbBaugruppen.Text = eb.Bemerkung;
                    else
                        rtbBaugruppen.Text = Sprachtools.Translate("");
                }
            }
            else
            {
                rtbBaugruppen.Text = Sprachtools.Translate("");
            }
        }

        /// <summary>
        /// Shows the step's outsourced article in the picker and sets whether the supplier price
        /// list can be edited.
        /// </summary>
        private void FillFremdleistung()
        {
            // The picker is assigned only when it holds a different object than the step.
            if (ucFremdleistungArtikel.Artikel != arbeitsgang.FremdleistungArtikel)
                ucFremdleistungArtikel.Artikel = arbeitsgang.FremdleistungArtikel;
            // The price list is editable only when there is an article and the form is in edit
            // mode.
            if (arbeitsgang.FremdleistungArtikel != null && editiermodus)
                ucFremdleistungsanbieterliste.Protected = false;
            else
                ucFremdleistungsanbieterliste.Protected = true;
        }

        /// <summary>
        /// Füllt die Listview mit Technologien, in die dieses Arbeitsgang verwendet wird.
        /// </summary>
        private void FillTechnologieListview()
        {
            // Lists the technologies that use the step, each with its assembly path, behind a
            // progress window that can be cancelled.
            TimeProgress fortschrittsAnzeige = null;
            lvTechnologien.Items.Clear();

            if (arbeitsgang == null)
            {
                gbTechnologien.Text = Sprachtools.Translate("kein Arbeitsgang ausgewählt");
                return;
            }

            ArrayList einträge = arbeitsgang.VerwendetInTechnologieEntries();

            // Technologies are kept only when GetPfad returns false. The path it fills in becomes
            // the assembly path column.
            fortschrittsAnzeige = new TimeProgress(true, true, false);

            fortschrittsAnzeige.SetDescription("Bitte warten...");
            fortschrittsAnzeige.SetDetailDescription("suche Technologien...");
            fortschrittsAnzeige.SetRange(0, einträge.Count);
            fortschrittsAnzeige.Show();

            ArrayList retour = new ArrayList();
            string pfad;
            foreach (VerwendetInTechnologieEntry entry in einträge)
            {
                // An ApplicationException for one entry leaves only that entry out, and the
                // remaining entries are still checked.
                try
                {
                    pfad = "";
                    if (!Technologie.GetPfad(entry.TechnologieID, ref pfad))
                    {
                        entry.Baugruppenpfad = pfad;
                        retour.Add(entry);
                    }
                }
                catch (ApplicationException)
                {
                }
                try
                {
                    // Failures of the progress window are ignored, so they can't stop the search.
                    fortschrittsAnzeige.Increment(1);
                }
                catch { }
                // Aborting the progress bar keeps the technologies found so far and lists only
                // those.
                if (fortschrittsAnzeige.IsAborting)
                {
                    break;
                }
            }
            einträge = retour;

            fortschrittsAnzeige.Close();
            lvTechnologien.Items.Clear();
            ListViewItem lvi;
            foreach (VerwendetInTechnologieEntry entry in einträge)
            {
                lvi = new ListViewItem(entry.ToStringArray());
                // The row tag keeps the technology ID that lvTechnologien_ItemActivate opens.
                lvi.Tag = entry.TechnologieID;
                lvTechnologien.Items.AddOptimiert(lvi);
            }
            lvTechnologien.Items.ShowAddedListViewItems();
            // The group title names the step by its number, so the list can be read without
            // looking at the search panel.
            gbTechnologien.Text = Sprachtools.Translate("Technologien, die Arbeitsgang '{0}' verwenden", arbeitsgang.ArbeitsgangNummer);
            // Sortierung ermitteln
            lvTechnologien.SortBy();
            // The tag stores the step ID whose technologies are shown, so switching back to the
            // tab does not reload the same list.
            lvTechnologien.Tag = arbeitsgang.ID;
        }

        #endregion Füllen Listview, Comboboxen

        #region Hilfsmethoden

        /// <summary>
        /// Liefert den aktuellen Arbeitsgang
        /// </summary>
        public Arbeitsgang GewaehlterArbeitsgang()
        {
            // Returns the current step through Datensatz. A failing cast returns null instead of
            // throwing.
            try
            {
                return (Arbeitsgang)Datensatz;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The in-house and outsourced tabs stay disabled for a new step until it is saved. The
        /// documents tab is flagged for reload.
        /// </summary>
        private void MakeChanged()
        {
            if (arbeitsgang != null)
            {
                tabEigen.Enabled = arbeitsgang.CanEigen && !arbeitsgang.IsNew;
                tabFremd.Enabled = arbeitsgang.CanFremd && !arbeitsgang.IsNew;
                tabDocloaded = false;
            }
            else
            {
                // Without a step both tabs are enabled.
                tabEigen.Enabled = true;
                tabFremd.Enabled = true;
                tabDocloaded = false;
            }
        }

        /// <summary>
        /// Füllt den DokumentControl
        /// </summary>
        private void FillDocControl()
        {
            // Documents and long text are loaded once per step, until MakeChanged resets
            // tabDocloaded.
            if ((arbeitsgang != null) && (!tabDocloaded))
            {
                // The step's long text is handed to the language tabs, which Speichern later
                // saves.
                tabSprachenLangtext.MehrsprachenText = arbeitsgang.Langtext;

                DocPfad dpPfade = new DocPfad(user);

                docControl1.TreeViewVisible = true;
                // The document control is bound to the step's ID, its number and the PPS step
                // path.
                this.docControl1.Activate(this.arbeitsgang.ID,
                    this.arbeitsgang.ArbeitsgangNummer, dpPfade.PPS_AG, 1);
                tabDocloaded = true;
            }
        }

        /// <summary>
        /// Synchronisiert die Eigenleistungs-Ressourcen eines Arbeitsgangs mit den Werten der Stammressourcen.
        /// </summary>
        private void Synchronisieren()
        {
            // The warning in the dialog is shown when there is no current step, or when the
            // current step does not take its values from the master data.
            bool achtungAnzeigen = arbeitsgang == null || !arbeitsgang.WerteAusStamm;

            // The dialog gets the warning flag and whether a current step exists.
            ArbeitsgangSynchronisierenDialog dialog = new ArbeitsgangSynchronisierenDialog(achtungAnzeigen, arbeitsgang != null);
            if (dialog.ShowDialog(this) == DialogResult.Cancel)
                return;

            string info = "";

            // The edit state is captured before saving, since leaving edit mode below changes it.
            bool editiert = this.editiermodus;
            // An edited step is saved and its edit lock released before syncing, because the sync
            // writes the step itself. If the save throws an ApplicationException, the sync is
            // aborted before anything has been changed.
            if (editiert)
            {
                 try
                 {
                    // A save is attempted only when the save button is enabled, that is for a
                    // modified or new step. An unchanged step just leaves edit mode.
                    if (buSpeichern.Enabled && !this.Speichern())
                        throw new ApplicationException(Sprachtools.Translate("Der Arbeitsgang konnte nicht gespeichert werden."));
                    this.arbeitsgang.LeaveEditmode();
                 }
                 catch (ApplicationException error)
                 {
                    MessageBox.Show(Sprachtools.Translate("{0}\r\nSynchronisation abgebrochen.", error.Message),
                            Sprachtools.Translate("Fehler beim Speichern"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                 }
            }
 
            // The caches are switched on only for the duration of a sync run. The finally block
            // switches them off again, so later single edits read current master data.
            RessourcenFactory.CacheDataFromDB = true;
            Maschine.CacheDataFromDB = true;
            Arbeitskraft.CacheDataFromDB = true;
            Lieferant.CacheDataFromDB_Lieferanten = true;

            try
			{
				// Every exit from here reaches the finally block, so the progress bar and all four
				// cache flags are always reset. The bar is also closed early before the log window
				// and in the catch block. This relies on DisposeProgressbar tolerating repeated
				// calls.
				ProgressDialogAsync.StartProgressbar(FenvitoBaseForm.MainWindow,
                    dialog.Auswahlmodus == (int)ArbeitsgangSynchronisierenDialog.AuswahlModus.AktuellerArbeitsgang ? Sprachtools.Translate("Arbeitsgang wird synchronisiert...")
                    : Sprachtools.Translate("Arbeitsgänge werden synchronisiert..."));

                // Three scopes: the current step, the steps of the last search, or every step.
                if (dialog.Auswahlmodus == (int)ArbeitsgangSynchronisierenDialog.AuswahlModus.AktuellerArbeitsgang)
                {
                    // A step is synced when it takes its values from master data or the dialog
                    // forces it for all steps.
                    if (arbeitsgang.WerteAusStamm || dialog.ImmerWerteAusStamm)
                        arbeitsgang.UpdateKostenEigenleistungRessourcen(dialog.InaktiveRessourcenLöschen, ref info);
                }
                else if (dialog.Auswahlmodus == (int)ArbeitsgangSynchronisierenDialog.AuswahlModus.Sucheinträge)
                {
                    foreach (Arbeitsgang aktArbeitsgang in arbeitsgangSuchPanel1.LetzteSuchauswahl)
                    {
                        if (aktArbeitsgang.WerteAusStamm || dialog.ImmerWerteAusStamm)
                            aktArbeitsgang.UpdateKostenEigenleistungRessourcen(dialog.InaktiveRessourcenLöschen, ref info);
                    }
                }
                else  
                {   //  ArbeitsgangAuswahl.AlleArbeitsGange
                    // The "all steps" mode reads only rows with KopieNummer = 0. Each step is then
                    // loaded and updated one at a time while the reader stays open.
                    IDataReaderEx Reader = dbConn.getResultReaderEx("SELECT ARBEITSGANGID FROM `arbeitsgang` where KopieNummer = 0");
                    try
                    {
                        while (Reader.Read())
                        {
                            // Each ID from the reader becomes a fresh step object before it is
                            // updated.
                            Arbeitsgang aktuellerArbeitsgang = new Arbeitsgang(Reader.GetInt32("ARBEITSGANGID"));

                            if (aktuellerArbeitsgang.WerteAusStamm || dialog.ImmerWerteAusStamm)
                                aktuellerArbeitsgang.UpdateKostenEigenleistungRessourcen(dialog.InaktiveRessourcenLöschen, ref info);
                        }
                    }
                    finally
                    {
                        if (Reader != null)
                            Reader.Dispose();
                    }
                }

                // The info text is filled only when inactive resources were removed. In that case
                // the removals are shown, and the resource list of the current step is refreshed.
                if (info.Length > 0)                //wenn inaktive entfernt wurden
                {
                    ProgressDialogAsync.DisposeProgressbar();
                    EventLogWindow log = new EventLogWindow(info, Sprachtools.Translate("Synchronisieren - Entfernte Ressourcen") + "\r\n\r\n");
                    log.ShowDialog(this);
                    if (arbeitsgang != null)
                        this.ucRessourcen.Init(arbeitsgang);
                }
            }
            catch (Exception error)
            {
                ProgressDialogAsync.DisposeProgressbar();
                // Any failure is rethrown as an ApplicationException carrying the original
                // message. Callers such as the toolbar handler and ProcessCmdKey therefore receive
                // the exception.
                throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler bei der Synchronisation aufgetreten.\r\n {0}", error.Message));
            }
            finally
			{
			    ProgressDialogAsync.DisposeProgressbar();

                // If the step was being edited before the sync, it is reloaded from the database
                // and edit mode is re-entered. The in-memory object is stale after
                // UpdateKostenEigenleistungRessourcen has run.
                if (editiert && !this.arbeitsgang.Editiermodus)
                {
                    this.ArbeitsgangLaden(arbeitsgang.ID);
                    this.Bearbeiten();                    
                }
                RessourcenFactory.CacheDataFromDB = false;
                Lieferant.CacheDataFromDB_Lieferanten = false;

                Maschine.CacheDataFromDB = false;
                Arbeitskraft.CacheDataFromDB = false;
            }
        }

        /// <summary>
        /// Zeigt in der BSP-Liste nur noch die aktiven Datensätze an
        /// </summary>
        /// <param name="yes">Bei true werden nur aktive Datensätze angezeigt.</param>
        public void ShowOnlyActivated(bool yes)
        {
            // Passes the filter to the search panel.
            arbeitsgangSuchPanel1.ShowOnlyActivated(yes);
        }

        #endregion Sonstige funktionale Teile

        #region Eventhandler

        /// <summary>
        /// Saves the column layout of four lists before the base close handling runs.
        /// </summary>
        protected override void OnClosed(System.EventArgs e)
        {
            arbeitsgangSuchPanel1.ActiveListView.SaveListViewColumns();
            lvBaugruppen.SaveListViewColumns();
            lvMaterial.SaveListViewColumns();
            ucRessourcen.SaveListViewColumns();
            base.OnClosed(e);
        }

        /// <summary>
        /// Fills tabs on demand: only the selected tab, or every tab while bearbeiten is set.
        /// MaskenLaden also calls it with null arguments.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Without a current step the tabs keep their content.
            if (AktArbeitsgang != null)
            {
                // In edit mode every tab is filled at once, so values from tabs that have not been
                // visited are current when saving.
                if (tabArbeitsgang == tabControl.SelectedTab || bearbeiten)
                    FillStamm();
                if (tabEigen == tabControl.SelectedTab || bearbeiten)
                    FillEigenleistung();
                if (tabFremd == tabControl.SelectedTab || bearbeiten)
                {
                    FillFremdleistung();
                    InitBeistellungen();
                }
                if (tabHistory == tabControl.SelectedTab || bearbeiten)
                    FillHistory();
                if (tabDokumente == tabControl.SelectedTab || bearbeiten)
                    FillDocControl(); // Füllung des Dokumentcontrols

                if (tabTechnologien == tabControl.SelectedTab)
                {
                    // The tag is set only after a successful fill, so a null tag always means the
                    // technologies must be loaded.
                    if (lvTechnologien.Tag == null || (int)lvTechnologien.Tag != AktArbeitsgang.ID)
                    {
                        FillTechnologieListview();
                    }
                }
            }
        }

        /// <summary>
        /// Writes the number into the step, then refreshes tab enabling and the buttons.
        /// </summary>
        private void nummerBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A locked box, as for an existing step in edit mode, is not read.
            if (nummerBox.Protected) return;
            try
            {
                if (arbeitsgang != null && arbeitsgang.Editiermodus)
                {
                    arbeitsgang.ArbeitsgangNummer = nummerBox.Text;
                    MakeChanged();
                    UpdateButtons();
                }
            }
            catch (Exception error)
            {
                FenvitoEvents.Notification(error);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Imports the items of a bill of materials into the step's materials, merging with
        /// existing ones. The dialog opens again while it returns Yes.
        /// </summary>
        private void miStückliste_Click(object sender, EventArgs e)
        {
            // Nothing happens without a step, without its in-house part, or outside edit mode.
            if (arbeitsgang == null || arbeitsgang.Eigenleistung == null || !arbeitsgang.Editiermodus)
                return;

            DialogResult result;
            do
            {
                using (AGStücklistenDialog dlg = new AGStücklistenDialog(arbeitsgang))
                {
                result = dlg.ShowDialog(this);

                // Dialog mit OK oder JA Wiederholen (für Stückliste in Stückliste importieren)
                if (result == DialogResult.OK || result == DialogResult.Yes)
                {
                    // The dialog's quantity settings and sub-list choice decide how the bill of
                    // materials becomes a list of article quantities.
                    List<StücklistenModul.ArtikelMenge> artikelMengenListe
                        = dlg.Stückliste.ZuStammartikelliste(
                            dlg.MengeVarPPSundVKE, dlg.MengeFixPPSundVKE, false, dlg.Unterstücklisten);

                    // An empty result list still runs through the transaction and ends with "0
                    // new, 0 changed". The hint text explains that supplier-provided parts are
                    // excluded from the list.
                    string meldung = artikelMengenListe.Count == 0 ? Sprachtools.Translate("Aus der Stückliste konnten keine Artikel übertragen werden. \r\nStellen Sie sicher, dass die Stückliste keine Lieferantenbeistellungen enthält und nicht leer ist.") + "\r\n" : "";
                    try
                    {
                        // The whole bill-of-materials import runs in one transaction. Any
                        // exception rolls back every material saved in this pass, but the
                        // in-memory Materialien list is not reverted.
                        dbConn.BeginTransaction();

                        EigenleistungMaterial em;

                        // Counters for new and changed positions feed the closing summary.
                        int anzahlAng = 0;
                        int anzahlV = 0;

                        foreach (StücklistenModul.ArtikelMenge artikelMenge in artikelMengenListe)
                        {
                            em = null;

                            // Rows whose variable plus fixed quantity is 0 are skipped with a
                            // message and never create or change a material.
                            if ((artikelMenge.MengeVarVKE + artikelMenge.MengeFixVKE) == 0)
                            {
                                meldung += artikelMenge.Meldungspräfix + Sprachtools.Translate("Menge ist 0") + "\r\n";
                            }
                            else
                            {
                                // Ist Artikel schon vorhanden?
                                foreach (EigenleistungMaterial tmpEm in arbeitsgang.Eigenleistung.Materialien)
                                {
                                    // An article with an ID above 1 matches on ID alone. An
                                    // article with ID 1 or lower also needs equal names, so an ID
                                    // 1 item named X joins only an existing direct item named X.
                                    if (tmpEm.Artikel.ID == artikelMenge.Artikel.ID)
                                    {
                                        // EigenleistungsMaterial hinzufügen wenn:
                                        // 1. nicht der Testartikel der als Platzhalter für direkt eingegebene Artikel in den Eigenleistungen ausgewählt wurde (negative Kontrolle)
                                        // 2. es der Testartikel aber nur direkt eingegebene In der Arbeitsgangsliste des EL exisitieren (positive Kontrolle)
                                        // aber auch in diesem Falle nur aufgrund der ...BaugruppenID --> ggf. mehrmaliges anlegen / aufnehmen in die Eigenleistung
                                        if (artikelMenge.Artikel.ID > 1
                                            || artikelMenge.Artikel.Bezeichnung == tmpEm.DirektArtikelBezeichnung)
                                        {
                                            em = tmpEm;
                                            break;
                                        }
                                    }
                                }

                                string extraMeldung = "";

                                // wenn der Materialartikel in arbeitsgang.Eigenleistung.Materialien nicht vorkommt, erzeuge einen neuen
                                if (em == null)
                                {
                                    em = new EigenleistungMaterial();

                                    // EigenleistungbMaterial erzeugen
                                    em.InitArtikel(artikelMenge.Artikel, dlg.Bezug, dlg.IstOptional);

                                    em.IsKundenbeistellung = artikelMenge.IstKundenbeistellung;

                                    // Man kann Stuecklisten importieren die einen Test-Artikel haben und man muss die Bezeichnung z.B. wenn direkt eingebene Artikel genutzt werden übnernehmen
                                    em.Bemerkung = artikelMenge.Bemerkung;

                                    // When adding the quantity fails, the new material is dropped.
                                    // Its extra message is still appended below.
                                    bool ok = em.AddiereArtikelMenge(artikelMenge, dlg.Bezug, dlg.AusbringmengeAG, dlg.IstOptional, out extraMeldung);

                                    // Wenn addieren gut ging neues EigenleistungMaterial hinzufügen
                                    if (ok)
                                    {
                                        // A material is written to the database only once the step
                                        // and its in-house part have IDs. Before that it is only
                                        // added to the in-memory list.
                                        if (arbeitsgang.ID > 0 && arbeitsgang.Eigenleistung.EigenleistungID > 0)
                                        {
                                            em.EigenleistungID = arbeitsgang.Eigenleistung.EigenleistungID;
                                            em.Save();
                                        }
                                        arbeitsgang.Eigenleistung.AddEigenleistungMaterial(em);
                                        anzahlAng++;

                                        // Meldung
                                        if (artikelMenge.MengeVarVKE > 0)
                                            meldung = meldung + artikelMenge.Meldungspräfix + Sprachtools.Translate("Var. Menge {0} hinzugefügt.",
                                                em.MengeVar.ToString(anzahlNachkomma)) + "\r\n";
                                        if (artikelMenge.MengeFixVKE > 0)
                                            meldung = meldung + artikelMenge.Meldungspräfix + Sprachtools.Translate("Fixe Menge {0} hinzugefügt.",
                                                em.MengeFix.ToString(anzahlNachkomma)) + "\r\n";
                                    }
                                }
                                else // em wurde schon in arbeitgang.Eigenleistung.Materialien gefunden
                                {
                                    // Beim addieren der Menge müssen die richtigen Artikel Objekt als Bezugsbasis verwendet werden.
                                    bool ok = em.AddiereArtikelMenge(artikelMenge, dlg.Bezug, dlg.AusbringmengeAG, dlg.IstOptional, out extraMeldung);

                                    // Wenn addieren gut ging EigenleistungMaterial ändern
                                    if (ok)
                                    {
                                        // Remarks from repeated imports are appended on new lines.
                                        // An empty existing remark is replaced rather than
                                        // prefixed.
                                        if (em.Bemerkung.Trim() == "")
                                            em.Bemerkung = artikelMenge.Bemerkung;
                                        else if (artikelMenge.Bemerkung != "")
                                            em.Bemerkung = em.Bemerkung + "\r\n" + artikelMenge.Bemerkung;

                                        // An existing material is saved only when the in-house
                                        // part has an ID.
                                        if (arbeitsgang.Eigenleistung.EigenleistungID > 0)
                                            em.Save();

                                        // Change messages give the added amount and the new total.
                                        // For example, a variable quantity of 3 plus 2 reads as
                                        // raised by 2 to 5.
                                        anzahlV++;
                                        // Meldung
                                        if (artikelMenge.MengeVarVKE > 0)
                                            meldung = meldung + artikelMenge.Meldungspräfix + Sprachtools.Translate("Var. Menge um {0} auf {1} erhöht",
                                            artikelMenge.MengeVarPPS.ToString(anzahlNachkomma),
                                            em.MengeVar.ToString(anzahlNachkomma)) + "\r\n";

                                        if (artikelMenge.MengeFixVKE > 0)
                                            meldung = meldung + artikelMenge.Meldungspräfix + Sprachtools.Translate("Fixe Menge um {0} auf {1} erhöht",
                                            artikelMenge.MengeFixPPS.ToString(anzahlNachkomma),
                                            em.MengeFix.ToString(anzahlNachkomma)) + "\r\n";
                                    }
                                }

                                meldung += extraMeldung;
                            }
                        }

                        // The list is rebuilt only after the commit.
                        dbConn.Commit();
                        FillMaterialListView();
                        meldung = meldung + "\r\n" + Sprachtools.Translate("{0} Materialpositionen neu angelegt", anzahlAng.ToString()) + "\r\n" +
                            Sprachtools.Translate("{0} Materialpositionen verändert", anzahlV.ToString());

                        // The summary window is shown only after a successful commit. After a
                        // rollback only the error box appears.
                        EventLogWindow evl = new EventLogWindow(meldung, Sprachtools.Translate("Import von Stückliste {0}",
                            dlg.Stückliste.SL_Nummer));
                        evl.ShowDialog(this);
                    }
                    catch (Exception error)
                    {
                        dbConn.Rollback();

                        MessageBox.Show(Sprachtools.Translate(error.Message), Sprachtools.Translate("Fehler beim Import von Stückliste {0}", dlg.Stückliste.SL_Nummer),
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                }
            } while (result == DialogResult.Yes);
        }

        /// <summary>
        /// Shows the bill-of-materials entry only when the material list is enabled, unprotected
        /// and allows new rows.
        /// </summary>
        private void lvMaterial_Popup(object sender, EventArgs e)
        {
            // Es soll nicht immer Stücklistenkomponenten nach Stückliste hinzugefügt werden (z.B: 7002 Endmontage)
            miStückliste.Visible = lvMaterial.Enabled && !lvMaterial.Protected && lvMaterial.AllowNew;
        }

        // Listview Eventhandler -------------------------------------------------->
        private void ArbeitsgangListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Loading a different step first asks whether to save pending changes. Cancelling
            // keeps the current step and ignores the new selection.
            if (isLoading) return;
            if (!Speicherabfrage()) return;
            if (arbeitsgangSuchPanel1.ActiveListView.SelectedItems.Count > 0)
            {
                // The selected row's tag must be the integer step ID set when the row was added.
                ArbeitsgangLaden(
                    (int)arbeitsgangSuchPanel1.ActiveListView.Items[arbeitsgangSuchPanel1.ActiveListView.SelectedIndices[0]].Tag);
                // MakeChanged resets the tab states for the newly loaded step and marks its
                // documents for reload.
                MakeChanged();
                // The loaded values become the baselines LogBezeichnungUndNummer compares against
                // at the next save.
                this.alteBezeichnung = arbeitsgang.Bezeichnung;
                this.alteNummer = arbeitsgang.Nummer;
                altCanEigen = arbeitsgang.CanEigen;
                altCanFremd = arbeitsgang.CanFremd;
                altStatus = arbeitsgang.Status;
            }
            else
                KeinArbeitsgangAusgewählt();
            UpdateButtons();
            // False skips reloading technologies. After a load, ArbeitsgangLaden has already
            // handled them.
            MaskenLaden(false);
        }

        /// <summary>
        /// Activating a row in the search list starts editing that step.
        /// </summary>
        private void ArbeitsgangListView_ItemActivate(object sender, System.EventArgs e)
        {
            Bearbeiten();
        }

        /// <summary>
        /// Writes the name into the step while it is in edit mode. A locked box is skipped.
        /// </summary>
        private void bezeichnungBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (bezeichnungBox.Protected) return;
            try
            {
                if (arbeitsgang != null && arbeitsgang.Editiermodus)
                {
                    arbeitsgang.Bezeichnung = bezeichnungBox.Text;
                }
            }
            catch (Exception error)
            {
                FenvitoEvents.Notification(error);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Each changed field is logged once, and the baselines are then moved to the current
        /// values, so the next save logs only later changes.
        /// </summary>
        private void LogBezeichnungUndNummer(bool neuerArbeitsgang)
        {
            string logInfo;
            // For example, a name changed from "Drehen" to "Fräsen" writes one entry naming
            // "Fräsen", and an unchanged number writes none.
            if (alteBezeichnung != arbeitsgang.Bezeichnung)
            {
                logInfo = Sprachtools.Translate("Bezeichnung wurde auf {0} gesetzt.", arbeitsgang.Bezeichnung);
                WindowsControlLibrary.Logging.History.SaveLogInfo(logInfo, arbeitsgang, HistoryTables.Arbeitsgang);
            }

            if (alteNummer != arbeitsgang.Nummer)
            {
                logInfo = Sprachtools.Translate("Nummer wurde auf {0} gesetzt.", arbeitsgang.Nummer);
                WindowsControlLibrary.Logging.History.SaveLogInfo(logInfo, arbeitsgang, HistoryTables.Arbeitsgang);
            }

            if (altCanEigen != arbeitsgang.CanEigen)
            {
                if (arbeitsgang.CanEigen)
                    logInfo = Sprachtools.Translate("Die Eigenleistungen wurden akitviert.");
                else logInfo = Sprachtools.Translate("Die Eigenleistungen wurden deaktiviert.");
                WindowsControlLibrary.Logging.History.SaveLogInfo(logInfo, arbeitsgang, HistoryTables.Arbeitsgang);
            }

            if (altCanFremd != arbeitsgang.CanFremd)
            {
                if (arbeitsgang.CanFremd)
                    logInfo = Sprachtools.Translate("Die Fremdleistungen wurden aktiviert.");
                else logInfo = Sprachtools.Translate("Die Fremdleistungen wurden deaktiviert.");
                WindowsControlLibrary.Logging.History.SaveLogInfo(logInfo, arbeitsgang, HistoryTables.Arbeitsgang);
            }

            if (altStatus != arbeitsgang.Status)
            {
                if (arbeitsgang.Status)
                    logInfo = Sprachtools.Translate("Der Arbeitsgang wurde freigeschaltet.");
                else logInfo = Sprachtools.Translate("Der Arbeitsgang wurde nicht freigeschaltet.");
                WindowsControlLibrary.Logging.History.SaveLogInfo(logInfo, arbeitsgang, HistoryTables.Arbeitsgang);
            }

            alteBezeichnung = arbeitsgang.Bezeichnung;
            this.alteNummer = arbeitsgang.Nummer;
            altCanEigen = arbeitsgang.CanEigen;
            altCanFremd = arbeitsgang.CanFremd;
            altStatus = arbeitsgang.Status;
        }

        /// <summary>
        /// Writes the release flag into the step. LogBezeichnungUndNummer logs the change later, on
        /// save.
        /// </summary>
        private void freigeschaltetBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (freigeschaltetBox.Protected) return;
            try
            {
                if (arbeitsgang != null && arbeitsgang.Editiermodus)
                {
                    arbeitsgang.Status = freigeschaltetBox.Checked;
                }
            }
            catch (Exception error)
            {
                FenvitoEvents.Notification(error);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Writes the in-house flag and enables or disables the in-house tab through MakeChanged.
        /// </summary>
        private void checkEigen_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (checkEigen.Protected) return;
            try
            {
                if (arbeitsgang != null && arbeitsgang.Editiermodus)
                {
                    arbeitsgang.CanEigen = checkEigen.Checked;
                    MakeChanged();
                }
            }
            catch (Exception error)
            {
                FenvitoEvents.Notification(error);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Writes the outsourced flag and enables or disables the outsourced tab through
        /// MakeChanged.
        /// </summary>
        private void checkFremd_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (checkFremd.Protected) return;
            try
            {
                if (arbeitsgang != null && arbeitsgang.Editiermodus)
                {
                    arbeitsgang.CanFremd = checkFremd.Checked;
                    MakeChanged();
                }
            }
            catch (Exception error)
            {
                FenvitoEvents.Notification(error);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Writes the splittable flag and logs it at once. Unlike the other flags, it leaves the
        /// tabs as they are.
        /// </summary>
        private void checkTeilbar_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (checkTeilbar.Protected) return;
            try
            {
                if (arbeitsgang != null && arbeitsgang.Editiermodus)
                {
                    arbeitsgang.CanSplit = checkTeilbar.Checked;
                    string logInfo;
                    if (arbeitsgang.CanSplit)
                        logInfo = Sprachtools.Translate("Der Arbeitsgang wurde als teilbar erkärt.");
                    else logInfo = Sprachtools.Translate("Der Arbeitsgang wurde als nicht teilbar erklärt.");
                    WindowsControlLibrary.Logging.History.SaveLogInfo(logInfo, arbeitsgang, HistoryTables.Arbeitsgang);
                }
            }
            catch (Exception error)
            {
                FenvitoEvents.Notification(error);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Writes the description into the step in edit mode. A locked box is skipped.
        /// </summary>
        private void beschreibungRTFBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (beschreibungRTFBox.Protected) return;
            try
            {
                if (arbeitsgang != null && arbeitsgang.Editiermodus)
                {
                    arbeitsgang.Beschreibung = beschreibungRTFBox.Text;
                }
            }
            catch (Exception error)
            {
                FenvitoEvents.Notification(error);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Stores the time object from the time control in the in-house part, marks that part
        /// modified and refreshes the buttons.
        /// </summary>
        private void ucDurchlaufzeit_MyValidating(object sender, CancelEventArgs e)
        {
            if (arbeitsgang == null || !arbeitsgang.Editiermodus)
                return;

            try
            {
                arbeitsgang.Eigenleistung.Zeitobjekt = this.ucDurchlaufzeit.ZeitObjekt;
                arbeitsgang.Eigenleistung.Modified = true;

                UpdateButtons();
            }
            catch (Exception error)
            {
                FenvitoEvents.Notification(error);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Stores the scrap object in the in-house part and marks it modified, without refreshing
        /// the buttons.
        /// </summary>
        private void ucAusschuss_MyValidating(object sender, CancelEventArgs e)
        {
            if (arbeitsgang == null || !arbeitsgang.Editiermodus)
                return;

            try
            {
                arbeitsgang.Eigenleistung.AusschussObjekt = this.ucAusschuss.AusschussObjekt;
                arbeitsgang.Eigenleistung.Modified = true;
            }
            catch (Exception error)
            {
                FenvitoEvents.Notification(error);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Follows the picker: the price list shows the new article, the step is flagged when the
        /// article really changed, and the list's lock is updated. The article itself reaches the
        /// step only in Speichern.
        /// </summary>
        private void ucFremdleistungArtikel_AuswahlGeändert(object sender, System.EventArgs e)
        {
            ucFremdleistungsanbieterliste.Artikel = ucFremdleistungArtikel.Artikel;
            if (arbeitsgang != null && editiermodus)
            {
                // The step is marked modified only when the outsourced article actually changes:
                // newly set, different ID, or removed.
                if (arbeitsgang.FremdleistungArtikel == null && ucFremdleistungArtikel.Artikel != null)
                    arbeitsgang.SetModified();
                else if (arbeitsgang.FremdleistungArtikel != null && ucFremdleistungArtikel.Artikel != null)
                {
                    if (arbeitsgang.FremdleistungArtikel.ID != ucFremdleistungArtikel.Artikel.ID)
                        arbeitsgang.SetModified();
                }
                else if (arbeitsgang.FremdleistungArtikel != null && ucFremdleistungArtikel.Artikel == null)
                    arbeitsgang.SetModified();
            }
            if (ucFremdleistungsanbieterliste.Artikel != null && editiermodus)
                ucFremdleistungsanbieterliste.Protected = false;
            else
                ucFremdleistungsanbieterliste.Protected = true;
            UpdateButtons();
        }

        /// <summary>
        /// Changes the unit category of the output quantity. The change is ignored while loading,
        /// while the combo is locked, or without a step.
        /// </summary>
        private void kategorieCob_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cobEinheitkategorie.Protected || isLoading || arbeitsgang == null)
                return;

            try
            {
                EinheitKategorie k = (EinheitKategorie)cobEinheitkategorie.SelectedItem;

                // Warnung bei Fremdleistung
                if (arbeitsgang.CanFremd)
                {
                    // This message is not translated, unlike the other texts in this form.
                    string msg = "Bei einer Änderung der Einheitenkategorie muss die PPS-Einheit des Fremdleistungsartikel angepasst werden!";
                    MessageBox.Show(msg, Sprachtools.Translate("Achtung"), MessageBoxButtons.OK);
                }

                // The quantity control is switched to the new category first, then validated, then
                // its value is stored in the step.
                ucBearbeitungsmenge.EinheitKategorie = (EinheitKategorie)cobEinheitkategorie.SelectedItem;
                // The handler gets its own event argument, so a missing unit only marks the
                // quantity field.
                this.ucBearbeitungsmenge_Validating(sender, new CancelEventArgs());

                arbeitsgang.EinheitKategorie = ((EinheitKategorie)cobEinheitkategorie.SelectedItem).ID;
                arbeitsgang.Bearbeitungsmenge = ucBearbeitungsmenge.WertEinheit;
            }
            catch (Exception error)
            {
                FenvitoEvents.Notification(error);
            }
        }

        /// <summary>
        /// Stores the output quantity when a unit is set. Without a unit the field is marked and
        /// the focus stays on it.
        /// </summary>
        private void ucBearbeitungsmenge_Validating(object sender, CancelEventArgs e)
        {
            if (ucBearbeitungsmenge.Protected || arbeitsgang == null) return;
            if (ucBearbeitungsmenge.Einheit != null)
            {
                this.ucBearbeitungsmenge.SetErrorprovider(null);
                arbeitsgang.Bearbeitungsmenge = ucBearbeitungsmenge.WertEinheit;
            }
            else
            {
                this.ucBearbeitungsmenge.SetErrorprovider(Sprachtools.Translate("Bitte Bearbeitungsmenge eingeben!"));
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Handles only the added sync button. A sync failure surfaces here as an exception.
        /// </summary>
        private void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            if (e.Button == buSync)
                Synchronisieren();
        }

        /// <summary>
        /// Opens the activated technology in its edit form if its edit lock is granted.
        /// </summary>
        private void lvTechnologien_ItemActivate(object sender, EventArgs e)
        {
            if (lvTechnologien.SelectedItems.Count > 0)
            {
                // The tag holds the technology ID set in FillTechnologieListview.
                Technologie t = new Technologie((int)lvTechnologien.SelectedItems[0].Tag);

                try
                {
                    // The technology is opened only if the edit lock is granted. Otherwise the
                    // exception is shown, and LeaveEditmode also runs in finally.
                    t.QueryEditmode();
                    if (t != null)
                    {
                        TechnologieEditForm tf = new TechnologieEditForm(t);
                        tf.ShowDialog();
                    }
                }
                catch (Exception error)
                {
                    t.LeaveEditmode();
                    FenvitoEvents.Notification(error.Message);
                }
                finally
                {
                    t.LeaveEditmode();
                }
            }
        }
        #endregion Eventhandler

        #region ProcessCmdKey

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The sync key comes from the key mapping and is checked before the base class
            // processes the key.
            Keys ctrlS = FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Synchronisieren);

            if (keyData == ctrlS)
            {
                Synchronisieren();
                return true;
            }
            else
                return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion ProcessCmdKey

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container on explicit disposal, then the base form.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Windows-Formulare-Designer zur Verfügung gestellter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArbeitsgangFormular));
            System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.beschreibungBox2 = new WindowsControlLibrary.FenvitoRichTextBox();
            this.tabControl = new WindowsControlLibrary.FenvitoTabControl();
            this.tabArbeitsgang = new System.Windows.Forms.TabPage();
            this.beschreibungBox = new System.Windows.Forms.GroupBox();
            this.beschreibungRTFBox = new WindowsControlLibrary.FenvitoRichTextBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.tbFixeKosten = new WindowsControlLibrary.DecimalTextBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.triggerBox = new System.Windows.Forms.GroupBox();
            this.checkTeilbar = new WindowsControlLibrary.FenvitoCheckBox();
            this.checkFremd = new WindowsControlLibrary.FenvitoCheckBox();
            this.checkEigen = new WindowsControlLibrary.FenvitoCheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.arbeitsgangMainBox = new System.Windows.Forms.GroupBox();
            this.cobDurchführungen = new WindowsControlLibrary.FenvitoComboBox();
            this.laDurchf = new WindowsControlLibrary.FenvitoLabel();
            this.ucBearbeitungsmenge = new WindowsControlLibrary.EinheitenControl();
            this.cobEinheitkategorie = new WindowsControlLibrary.FenvitoComboBox();
            this.freigeschaltetBox = new WindowsControlLibrary.FenvitoCheckBox();
            this.labelKategorie = new WindowsControlLibrary.FenvitoLabel();
            this.bezeichnungBox = new WindowsControlLibrary.FenvitoTextBox();
            this.labelBezeichnung = new WindowsControlLibrary.FenvitoLabel();
            this.nummerBox = new WindowsControlLibrary.FenvitoTextBox();
            this.labelNummer = new WindowsControlLibrary.FenvitoLabel();
            this.label8 = new WindowsControlLibrary.FenvitoLabel();
            this.tabEigen = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tcEigenfertigung = new WindowsControlLibrary.FenvitoTabControl();
            this.tpRessourcen = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.ucRessourcen = new RessourcenControl();
            this.laErstSpeichernDannRessourcen = new WindowsControlLibrary.FenvitoLabel();
            this.tpMaterial = new System.Windows.Forms.TabPage();
            this.focusableGroupBox3 = new WindowsControlLibrary.FocusableGroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.rtbMaterial = new WindowsControlLibrary.FenvitoRichTextBox();
            this.fenvitoSplitter1 = new WindowsControlLibrary.FenvitoSplitter();
            this.lvMaterial = new WindowsControlLibrary.EditableListView();
            this.chbmOptional = new System.Windows.Forms.ColumnHeader();
            this.chbmNummer = new System.Windows.Forms.ColumnHeader();
            this.chbmBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chbmBezeichnung2 = new System.Windows.Forms.ColumnHeader();
            this.chbmMengeVar = new System.Windows.Forms.ColumnHeader();
            this.chbmMengeFix = new System.Windows.Forms.ColumnHeader();
            this.chbmBemerkung = new System.Windows.Forms.ColumnHeader();
            this.chbmKBS = new System.Windows.Forms.ColumnHeader();
            this.tpBaugruppen = new System.Windows.Forms.TabPage();
            this.focusableGroupBox4 = new WindowsControlLibrary.FocusableGroupBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.rtbBaugruppen = new WindowsControlLibrary.FenvitoRichTextBox();
            this.fenvitoSplitter2 = new WindowsControlLibrary.FenvitoSplitter();
            this.lvBaugruppen = new PPS.Planung.Technologien.EditableTechnologieTreeView();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ucAusschuss = new AusschussControl();
            this.fakturaBox = new System.Windows.Forms.GroupBox();
            this.ucDurchlaufzeit = new ProduktionZeitEingabeControl();
            this.tabFremd = new System.Windows.Forms.TabPage();
            this.focusableGroupBox2 = new WindowsControlLibrary.FocusableGroupBox();
            this.ucFremdleistungsanbieterliste = new ArtikelModul.Rabatte.EinkaufArtikelStaffelpreiseControl();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.grpBoxBeistellungen = new System.Windows.Forms.GroupBox();
            this.cbBerücksichtigen = new WindowsControlLibrary.FenvitoCheckBox();
            this.laWert = new WindowsControlLibrary.FenvitoLabel();
            this.lvBeistellungen = new PPS.Planung.Arbeitsgänge.BeistellListView();
            this.label12 = new WindowsControlLibrary.FenvitoLabel();
            this.ucFremdleistungArtikel = new ArtikelModul.ArtikelPicker();
            this.tabDokumente = new System.Windows.Forms.TabPage();
            this.gbDokumente = new WindowsControlLibrary.FocusableGroupBox();
            this.docControl1 = new WindowsControlLibrary.SpecialControls.DocControl();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.tabSprachenLangtext = new WindowsControlLibrary.MehrsprachenTextTab();
            this.tabHistory = new System.Windows.Forms.TabPage();
            this.historyBox = new System.Windows.Forms.GroupBox();
            this.logControl1 = new WindowsControlLibrary.Logging.LogControl();
            this.tabTechnologien = new System.Windows.Forms.TabPage();
            this.gbTechnologien = new System.Windows.Forms.GroupBox();
            this.lvTechnologien = new WindowsControlLibrary.FenvitoListView();
            this.chTechNr = new System.Windows.Forms.ColumnHeader();
            this.chTechBez = new System.Windows.Forms.ColumnHeader();
            this.chPosition = new System.Windows.Forms.ColumnHeader();
            this.chPfad = new System.Windows.Forms.ColumnHeader();
            this.bsempty = new System.Windows.Forms.ColumnHeader();
            this.bsPosition = new System.Windows.Forms.ColumnHeader();
            this.bsNummer = new System.Windows.Forms.ColumnHeader();
            this.bsBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.bsMengeVar = new System.Windows.Forms.ColumnHeader();
            this.bsMengeFix = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.arbeitsgangSuchPanel1 = new ArbeitsgangSuchPanel();
            this.tabControl.SuspendLayout();
            this.tabArbeitsgang.SuspendLayout();
            this.beschreibungBox.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.triggerBox.SuspendLayout();
            this.arbeitsgangMainBox.SuspendLayout();
            this.tabEigen.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tcEigenfertigung.SuspendLayout();
            this.tpRessourcen.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tpMaterial.SuspendLayout();
            this.focusableGroupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tpBaugruppen.SuspendLayout();
            this.focusableGroupBox4.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.fakturaBox.SuspendLayout();
            this.tabFremd.SuspendLayout();
            this.focusableGroupBox2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.grpBoxBeistellungen.SuspendLayout();
            this.tabDokumente.SuspendLayout();
            this.gbDokumente.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.tabHistory.SuspendLayout();
            this.historyBox.SuspendLayout();
            this.tabTechnologien.SuspendLayout();
            this.gbTechnologien.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "2984.ico");
            this.imageList.Images.SetKeyName(1, "47");
            this.imageList.Images.SetKeyName(2, "53");
            this.imageList.Images.SetKeyName(3, "268");
            this.imageList.Images.SetKeyName(4, "292.ico");
            this.imageList.Images.SetKeyName(5, "295.ico");
            this.imageList.Images.SetKeyName(6, "296.ico");
            this.imageList.Images.SetKeyName(7, "86");
            this.imageList.Images.SetKeyName(8, "364");
            this.imageList.Images.SetKeyName(9, "259");
            this.imageList.Images.SetKeyName(10, "298.ico");
            this.imageList.Images.SetKeyName(11, "299.ico");
            this.imageList.Images.SetKeyName(12, "326.ico");
            this.imageList.Images.SetKeyName(13, "344.ico");
            this.imageList.Images.SetKeyName(14, "346.ico");
            this.imageList.Images.SetKeyName(15, "349.ico");
            this.imageList.Images.SetKeyName(16, "32");
            this.imageList.Images.SetKeyName(17, "180");
            this.imageList.Images.SetKeyName(18, "181");
            this.imageList.Images.SetKeyName(19, "267");
            this.imageList.Images.SetKeyName(20, "EmptyIcon.xbm");
            // 
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(1000, 42);
            this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(264, 672);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(184, 672);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(344, 672);
            // 
            // beschreibungBox2
            // 
            this.beschreibungBox2.AcceptsTab = true;
            this.beschreibungBox2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.beschreibungBox2.HideSelection = false;
            this.beschreibungBox2.Location = new System.Drawing.Point(10, 20);
            this.beschreibungBox2.Name = "beschreibungBox2";
            this.beschreibungBox2.Protected = false;
            this.beschreibungBox2.Size = new System.Drawing.Size(512, 250);
            this.beschreibungBox2.TabIndex = 3;
            this.beschreibungBox2.TabStop = false;
            this.beschreibungBox2.Text = "fenvitoRichTextBox1";
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.ControlGuid = new System.Guid("a5cf3ff9-3f73-4705-9b73-1f438363098d");
            this.tabControl.Controls.Add(this.tabArbeitsgang);
            this.tabControl.Controls.Add(this.tabEigen);
            this.tabControl.Controls.Add(this.tabFremd);
            this.tabControl.Controls.Add(this.tabDokumente);
            this.tabControl.Controls.Add(this.tabHistory);
            this.tabControl.Controls.Add(this.tabTechnologien);
            this.tabControl.Location = new System.Drawing.Point(392, 48);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(608, 566);
            this.tabControl.TabIndex = 47;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabArbeitsgang
            // 
            this.tabArbeitsgang.Controls.Add(this.beschreibungBox);
            this.tabArbeitsgang.Controls.Add(this.groupBox8);
            this.tabArbeitsgang.Controls.Add(this.triggerBox);
            this.tabArbeitsgang.Controls.Add(this.arbeitsgangMainBox);
            this.tabArbeitsgang.Location = new System.Drawing.Point(4, 24);
            this.tabArbeitsgang.Name = "tabArbeitsgang";
            this.tabArbeitsgang.Size = new System.Drawing.Size(600, 538);
            this.tabArbeitsgang.TabIndex = 0;
            this.tabArbeitsgang.Text = "Arbeitsgang";
            this.tabArbeitsgang.UseVisualStyleBackColor = true;
            // 
            // beschreibungBox
            // 
            this.beschreibungBox.Controls.Add(this.beschreibungRTFBox);
            this.beschreibungBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.beschreibungBox.Location = new System.Drawing.Point(0, 232);
            this.beschreibungBox.Name = "beschreibungBox";
            this.beschreibungBox.Size = new System.Drawing.Size(600, 306);
            this.beschreibungBox.TabIndex = 9;
            this.beschreibungBox.TabStop = false;
            this.beschreibungBox.Text = "Kurztext";
            // 
            // beschreibungRTFBox
            // 
            this.beschreibungRTFBox.AcceptsTab = true;
            this.beschreibungRTFBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.beschreibungRTFBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.beschreibungRTFBox.HideSelection = false;
            this.beschreibungRTFBox.Location = new System.Drawing.Point(3, 17);
            this.beschreibungRTFBox.Name = "beschreibungRTFBox";
            this.beschreibungRTFBox.Protected = false;
            this.beschreibungRTFBox.Size = new System.Drawing.Size(594, 286);
            this.beschreibungRTFBox.TabIndex = 0;
            this.beschreibungRTFBox.TabStop = false;
            this.beschreibungRTFBox.Text = "";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.label3);
            this.groupBox8.Controls.Add(this.tbFixeKosten);
            this.groupBox8.Controls.Add(this.label1);
            this.groupBox8.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox8.Location = new System.Drawing.Point(0, 184);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(600, 48);
            this.groupBox8.TabIndex = 8;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Faktura";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(192, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(248, 24);
            this.label3.TabIndex = 23;
            this.label3.Text = "€ pro Durchführung des Arbeitsganges";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbFixeKosten
            // 
            this.tbFixeKosten.Location = new System.Drawing.Point(88, 16);
            this.tbFixeKosten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbFixeKosten.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbFixeKosten.Name = "tbFixeKosten";
            this.tbFixeKosten.Size = new System.Drawing.Size(100, 21);
            this.tbFixeKosten.TabIndex = 0;
            this.tbFixeKosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 24);
            this.label1.TabIndex = 22;
            this.label1.Text = "fixe Kosten";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // triggerBox
            // 
            this.triggerBox.Controls.Add(this.checkTeilbar);
            this.triggerBox.Controls.Add(this.checkFremd);
            this.triggerBox.Controls.Add(this.checkEigen);
            this.triggerBox.Controls.Add(this.panel1);
            this.triggerBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.triggerBox.Location = new System.Drawing.Point(0, 136);
            this.triggerBox.Name = "triggerBox";
            this.triggerBox.Size = new System.Drawing.Size(600, 48);
            this.triggerBox.TabIndex = 2;
            this.triggerBox.TabStop = false;
            this.triggerBox.Text = "Fertigungsarten";
            // 
            // checkTeilbar
            // 
            this.checkTeilbar.Location = new System.Drawing.Point(368, 16);
            this.checkTeilbar.Name = "checkTeilbar";
            this.checkTeilbar.Size = new System.Drawing.Size(112, 28);
            this.checkTeilbar.TabIndex = 22;
            this.checkTeilbar.Text = "Prozess teilbar";
            this.checkTeilbar.Visible = false;
            this.checkTeilbar.Validating += new System.ComponentModel.CancelEventHandler(this.checkTeilbar_Validating);
            // 
            // checkFremd
            // 
            this.checkFremd.Location = new System.Drawing.Point(192, 16);
            this.checkFremd.Name = "checkFremd";
            this.checkFremd.Size = new System.Drawing.Size(168, 28);
            this.checkFremd.TabIndex = 21;
            this.checkFremd.Text = "Fremdfertigung möglich";
            this.checkFremd.Validating += new System.ComponentModel.CancelEventHandler(this.checkFremd_Validating);
            // 
            // checkEigen
            // 
            this.checkEigen.Checked = true;
            this.checkEigen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkEigen.Location = new System.Drawing.Point(16, 16);
            this.checkEigen.Name = "checkEigen";
            this.checkEigen.Size = new System.Drawing.Size(160, 28);
            this.checkEigen.TabIndex = 20;
            this.checkEigen.Text = "Eigenfertigung möglich";
            this.checkEigen.Validating += new System.ComponentModel.CancelEventHandler(this.checkEigen_Validating);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(3, 17);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(5, 28);
            this.panel1.TabIndex = 0;
            // 
            // arbeitsgangMainBox
            // 
            this.arbeitsgangMainBox.Controls.Add(this.cobDurchführungen);
            this.arbeitsgangMainBox.Controls.Add(this.laDurchf);
            this.arbeitsgangMainBox.Controls.Add(this.ucBearbeitungsmenge);
            this.arbeitsgangMainBox.Controls.Add(this.cobEinheitkategorie);
            this.arbeitsgangMainBox.Controls.Add(this.freigeschaltetBox);
            this.arbeitsgangMainBox.Controls.Add(this.labelKategorie);
            this.arbeitsgangMainBox.Controls.Add(this.bezeichnungBox);
            this.arbeitsgangMainBox.Controls.Add(this.labelBezeichnung);
            this.arbeitsgangMainBox.Controls.Add(this.nummerBox);
            this.arbeitsgangMainBox.Controls.Add(this.labelNummer);
            this.arbeitsgangMainBox.Controls.Add(this.label8);
            this.arbeitsgangMainBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.arbeitsgangMainBox.Location = new System.Drawing.Point(0, 0);
            this.arbeitsgangMainBox.Name = "arbeitsgangMainBox";
            this.arbeitsgangMainBox.Size = new System.Drawing.Size(600, 136);
            this.arbeitsgangMainBox.TabIndex = 0;
            this.arbeitsgangMainBox.TabStop = false;
            // 
            // cobDurchführungen
            // 
            this.cobDurchführungen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobDurchführungen.ItemHeight = 15;
            this.cobDurchführungen.Location = new System.Drawing.Point(384, 104);
            this.cobDurchführungen.Name = "cobDurchführungen";
            this.cobDurchführungen.Size = new System.Drawing.Size(208, 23);
            this.cobDurchführungen.TabIndex = 22;
            this.cobDurchführungen.SelectedIndexChanged += new System.EventHandler(this.cobDurchführungen_SelectedIndexChanged);
            // 
            // laDurchf
            // 
            this.laDurchf.Location = new System.Drawing.Point(254, 104);
            this.laDurchf.Name = "laDurchf";
            this.laDurchf.Size = new System.Drawing.Size(128, 24);
            this.laDurchf.TabIndex = 23;
            this.laDurchf.Text = "Durchführungen";
            this.laDurchf.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip.SetToolTip(this.laDurchf, "gibt an, ob die Durchführungen des Arbeitsganges von der Ausbringmenge anhängen");
            // 
            // ucBearbeitungsmenge
            // 
            this.ucBearbeitungsmenge.ComboboxProtected = false;
            this.ucBearbeitungsmenge.EinheitenListe = null;
            this.ucBearbeitungsmenge.Location = new System.Drawing.Point(384, 74);
            this.ucBearbeitungsmenge.MaxNachkommaStellen = 3;
            this.ucBearbeitungsmenge.Name = "ucBearbeitungsmenge";
            this.ucBearbeitungsmenge.Protected = false;
            this.ucBearbeitungsmenge.Size = new System.Drawing.Size(208, 24);
            this.ucBearbeitungsmenge.TabIndex = 21;
            this.ucBearbeitungsmenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucBearbeitungsmenge.TextboxProtected = false;
            this.ucBearbeitungsmenge.TextboxProtectedSperre = false;
            this.ucBearbeitungsmenge.Validating += new System.ComponentModel.CancelEventHandler(this.ucBearbeitungsmenge_Validating);
            // 
            // cobEinheitkategorie
            // 
            this.cobEinheitkategorie.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobEinheitkategorie.ItemHeight = 15;
            this.cobEinheitkategorie.Location = new System.Drawing.Point(88, 74);
            this.cobEinheitkategorie.Name = "cobEinheitkategorie";
            this.cobEinheitkategorie.Size = new System.Drawing.Size(184, 23);
            this.cobEinheitkategorie.TabIndex = 2;
            this.cobEinheitkategorie.SelectedIndexChanged += new System.EventHandler(this.kategorieCob_SelectedIndexChanged);
            // 
            // freigeschaltetBox
            // 
            this.freigeschaltetBox.Location = new System.Drawing.Point(88, 104);
            this.freigeschaltetBox.Name = "freigeschaltetBox";
            this.freigeschaltetBox.Size = new System.Drawing.Size(100, 30);
            this.freigeschaltetBox.TabIndex = 4;
            this.freigeschaltetBox.Text = "freigeschaltet";
            this.freigeschaltetBox.Validating += new System.ComponentModel.CancelEventHandler(this.freigeschaltetBox_Validating);
            // 
            // labelKategorie
            // 
            this.labelKategorie.Location = new System.Drawing.Point(8, 74);
            this.labelKategorie.Name = "labelKategorie";
            this.labelKategorie.Size = new System.Drawing.Size(72, 24);
            this.labelKategorie.TabIndex = 8;
            this.labelKategorie.Text = "Messgröße";
            this.labelKategorie.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bezeichnungBox
            // 
            this.bezeichnungBox.BackColor = System.Drawing.SystemColors.Window;
            this.bezeichnungBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bezeichnungBox.Location = new System.Drawing.Point(88, 45);
            this.bezeichnungBox.Name = "bezeichnungBox";
            this.bezeichnungBox.Size = new System.Drawing.Size(504, 21);
            this.bezeichnungBox.TabIndex = 1;
            this.bezeichnungBox.Validating += new System.ComponentModel.CancelEventHandler(this.bezeichnungBox_Validating);
            // 
            // labelBezeichnung
            // 
            this.labelBezeichnung.Location = new System.Drawing.Point(8, 45);
            this.labelBezeichnung.Name = "labelBezeichnung";
            this.labelBezeichnung.Size = new System.Drawing.Size(80, 24);
            this.labelBezeichnung.TabIndex = 20;
            this.labelBezeichnung.Text = "Bezeichnung";
            this.labelBezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nummerBox
            // 
            this.nummerBox.BackColor = System.Drawing.SystemColors.Window;
            this.nummerBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.nummerBox.Location = new System.Drawing.Point(88, 16);
            this.nummerBox.Name = "nummerBox";
            this.nummerBox.Size = new System.Drawing.Size(504, 21);
            this.nummerBox.TabIndex = 0;
            this.nummerBox.Validating += new System.ComponentModel.CancelEventHandler(this.nummerBox_Validating);
            // 
            // labelNummer
            // 
            this.labelNummer.Location = new System.Drawing.Point(8, 16);
            this.labelNummer.Name = "labelNummer";
            this.labelNummer.Size = new System.Drawing.Size(72, 24);
            this.labelNummer.TabIndex = 17;
            this.labelNummer.Text = "Nummer";
            this.labelNummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(278, 74);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(104, 24);
            this.label8.TabIndex = 8;
            this.label8.Text = "Ausbringmenge";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tabEigen
            // 
            this.tabEigen.Controls.Add(this.groupBox3);
            this.tabEigen.Controls.Add(this.groupBox1);
            this.tabEigen.Controls.Add(this.fakturaBox);
            this.tabEigen.Location = new System.Drawing.Point(4, 24);
            this.tabEigen.Name = "tabEigen";
            this.tabEigen.Size = new System.Drawing.Size(600, 538);
            this.tabEigen.TabIndex = 4;
            this.tabEigen.Text = "Eigenfertigung";
            this.tabEigen.UseVisualStyleBackColor = true;
            this.tabEigen.Visible = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tcEigenfertigung);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(0, 312);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(600, 226);
            this.groupBox3.TabIndex = 63;
            this.groupBox3.TabStop = false;
            // 
            // tcEigenfertigung
            // 
            this.tcEigenfertigung.ControlGuid = new System.Guid("d61a155a-1fa9-46f7-b1cb-d0bc3e65c4b6");
            this.tcEigenfertigung.Controls.Add(this.tpRessourcen);
            this.tcEigenfertigung.Controls.Add(this.tpMaterial);
            this.tcEigenfertigung.Controls.Add(this.tpBaugruppen);
            this.tcEigenfertigung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcEigenfertigung.Location = new System.Drawing.Point(3, 17);
            this.tcEigenfertigung.Name = "tcEigenfertigung";
            this.tcEigenfertigung.SelectedIndex = 0;
            this.tcEigenfertigung.Size = new System.Drawing.Size(594, 206);
            this.tcEigenfertigung.TabIndex = 62;
            // 
            // tpRessourcen
            // 
            this.tpRessourcen.Controls.Add(this.groupBox5);
            this.tpRessourcen.Location = new System.Drawing.Point(4, 24);
            this.tpRessourcen.Name = "tpRessourcen";
            this.tpRessourcen.Size = new System.Drawing.Size(586, 178);
            this.tpRessourcen.TabIndex = 0;
            this.tpRessourcen.Text = "Ressourcen";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.ucRessourcen);
            this.groupBox5.Controls.Add(this.laErstSpeichernDannRessourcen);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox5.Location = new System.Drawing.Point(0, 0);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(586, 178);
            this.groupBox5.TabIndex = 54;
            this.groupBox5.TabStop = false;
            // 
            // ucRessourcen
            // 
            this.ucRessourcen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucRessourcen.Location = new System.Drawing.Point(3, 12);
            this.ucRessourcen.Name = "ucRessourcen";
            this.ucRessourcen.Size = new System.Drawing.Size(581, 163);
            this.ucRessourcen.TabIndex = 27;
            // 
            // laErstSpeichernDannRessourcen
            // 
            this.laErstSpeichernDannRessourcen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.laErstSpeichernDannRessourcen.Location = new System.Drawing.Point(4, 12);
            this.laErstSpeichernDannRessourcen.Name = "laErstSpeichernDannRessourcen";
            this.laErstSpeichernDannRessourcen.Size = new System.Drawing.Size(580, 164);
            this.laErstSpeichernDannRessourcen.TabIndex = 28;
            this.laErstSpeichernDannRessourcen.Text = "Vor dem Hinzufügen von Ressourcen muss der Arbeitsgang gespeichert werden.";
            this.laErstSpeichernDannRessourcen.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.laErstSpeichernDannRessourcen.Visible = false;
            // 
            // tpMaterial
            // 
            this.tpMaterial.Controls.Add(this.focusableGroupBox3);
            this.tpMaterial.Location = new System.Drawing.Point(4, 24);
            this.tpMaterial.Name = "tpMaterial";
            this.tpMaterial.Size = new System.Drawing.Size(586, 178);
            this.tpMaterial.TabIndex = 1;
            this.tpMaterial.Text = "Materialien";
            // 
            // focusableGroupBox3
            // 
            this.focusableGroupBox3.Controls.Add(this.groupBox4);
            this.focusableGroupBox3.Controls.Add(this.fenvitoSplitter1);
            this.focusableGroupBox3.Controls.Add(this.lvMaterial);
            this.focusableGroupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.focusableGroupBox3.ForeColor = System.Drawing.Color.Black;
            this.focusableGroupBox3.Location = new System.Drawing.Point(0, 0);
            this.focusableGroupBox3.Name = "focusableGroupBox3";
            this.focusableGroupBox3.Size = new System.Drawing.Size(586, 178);
            this.focusableGroupBox3.TabIndex = 59;
            this.focusableGroupBox3.TabStop = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.rtbMaterial);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox4.Location = new System.Drawing.Point(3, 148);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(580, 27);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Kurztext";
            // 
            // rtbMaterial
            // 
            this.rtbMaterial.AcceptsTab = true;
            this.rtbMaterial.BackColor = System.Drawing.Color.Beige;
            this.rtbMaterial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbMaterial.HideSelection = false;
            this.rtbMaterial.Location = new System.Drawing.Point(3, 17);
            this.rtbMaterial.Name = "rtbMaterial";
            this.rtbMaterial.Protected = true;
            this.rtbMaterial.ReadOnly = true;
            this.rtbMaterial.Size = new System.Drawing.Size(574, 7);
            this.rtbMaterial.TabIndex = 0;
            this.rtbMaterial.TabStop = false;
            this.rtbMaterial.Text = "";
            // 
            // fenvitoSplitter1
            // 
            this.fenvitoSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.fenvitoSplitter1.Location = new System.Drawing.Point(3, 136);
            this.fenvitoSplitter1.MinExtra = 50;
            this.fenvitoSplitter1.MinSize = 50;
            this.fenvitoSplitter1.Name = "fenvitoSplitter1";
            this.fenvitoSplitter1.Size = new System.Drawing.Size(580, 12);
            this.fenvitoSplitter1.TabIndex = 1;
            this.fenvitoSplitter1.TabStop = false;
            // 
            // lvMaterial
            // 
            this.lvMaterial.AllowColumnReorder = true;
            this.lvMaterial.BackColor = System.Drawing.SystemColors.Window;
            this.lvMaterial.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chbmOptional,
            this.chbmNummer,
            this.chbmBezeichnung,
            this.chbmBezeichnung2,
            this.chbmMengeVar,
            this.chbmMengeFix,
            this.chbmBemerkung,
            this.chbmKBS});
            this.lvMaterial.Dock = System.Windows.Forms.DockStyle.Top;
            this.lvMaterial.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvMaterial.FullRowSelect = true;
            this.lvMaterial.GridLines = true;
            this.lvMaterial.HideSelection = false;
            this.lvMaterial.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.Bearbeitungsform;
            this.lvMaterial.Location = new System.Drawing.Point(3, 17);
            this.lvMaterial.MultiSelect = true;
            this.lvMaterial.Name = "lvMaterial";
            this.lvMaterial.Protected = false;
            this.lvMaterial.Size = new System.Drawing.Size(580, 119);
            this.lvMaterial.TabIndex = 0;
            this.lvMaterial.UseCompatibleStateImageBehavior = false;
            this.lvMaterial.View = System.Windows.Forms.View.Details;
            this.lvMaterial.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvMaterial_ItemHinzufügen);
            this.lvMaterial.SelectedIndexChanged += new System.EventHandler(this.lvMaterial_SelectedIndexChanged);
            this.lvMaterial.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvMaterial_ItemLöschen);
            this.lvMaterial.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvMaterial_ItemBearbeiten);
            // 
            // chbmOptional
            // 
            this.chbmOptional.Text = "optional";
            this.chbmOptional.Width = 80;
            // 
            // chbmNummer
            // 
            this.chbmNummer.Text = "Materialnummer";
            this.chbmNummer.Width = 105;
            // 
            // chbmBezeichnung
            // 
            this.chbmBezeichnung.Text = "Bezeichnung";
            this.chbmBezeichnung.Width = 78;
            // 
            // chbmBezeichnung2
            // 
            this.chbmBezeichnung2.Text = "Bezeichnung 2";
            // 
            // chbmMengeVar
            // 
            this.chbmMengeVar.Text = "variable Menge";
            this.chbmMengeVar.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chbmMengeVar.Width = 112;
            // 
            // chbmMengeFix
            // 
            this.chbmMengeFix.Text = "fixe Menge";
            this.chbmMengeFix.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chbmMengeFix.Width = 85;
            // 
            // chbmBemerkung
            // 
            this.chbmBemerkung.Text = "Bemerkung";
            this.chbmBemerkung.Width = 160;
            // 
            // chbmKBS
            // 
            this.chbmKBS.Text = "Kundenbeistellung";
            this.chbmKBS.Width = 120;
            // 
            // tpBaugruppen
            // 
            this.tpBaugruppen.Controls.Add(this.focusableGroupBox4);
            this.tpBaugruppen.Location = new System.Drawing.Point(4, 24);
            this.tpBaugruppen.Name = "tpBaugruppen";
            this.tpBaugruppen.Size = new System.Drawing.Size(586, 178);
            this.tpBaugruppen.TabIndex = 2;
            this.tpBaugruppen.Text = "Baugruppen";
            // 
            // focusableGroupBox4
            // 
            this.focusableGroupBox4.Controls.Add(this.groupBox6);
            this.focusableGroupBox4.Controls.Add(this.fenvitoSplitter2);
            this.focusableGroupBox4.Controls.Add(this.lvBaugruppen);
            this.focusableGroupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.focusableGroupBox4.ForeColor = System.Drawing.Color.Black;
            this.focusableGroupBox4.Location = new System.Drawing.Point(0, 0);
            this.focusableGroupBox4.Name = "focusableGroupBox4";
            this.focusableGroupBox4.Size = new System.Drawing.Size(586, 178);
            this.focusableGroupBox4.TabIndex = 61;
            this.focusableGroupBox4.TabStop = false;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.rtbBaugruppen);
            this.groupBox6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox6.Location = new System.Drawing.Point(3, 148);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(580, 27);
            this.groupBox6.TabIndex = 3;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Kurztext";
            // 
            // rtbBaugruppen
            // 
            this.rtbBaugruppen.AcceptsTab = true;
            this.rtbBaugruppen.BackColor = System.Drawing.Color.Beige;
            this.rtbBaugruppen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbBaugruppen.HideSelection = false;
            this.rtbBaugruppen.Location = new System.Drawing.Point(3, 17);
            this.rtbBaugruppen.Name = "rtbBaugruppen";
            this.rtbBaugruppen.Protected = true;
            this.rtbBaugruppen.ReadOnly = true;
            this.rtbBaugruppen.Size = new System.Drawing.Size(574, 7);
            this.rtbBaugruppen.TabIndex = 0;
            this.rtbBaugruppen.TabStop = false;
            this.rtbBaugruppen.Text = "";
            // 
            // fenvitoSplitter2
            // 
            this.fenvitoSplitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.fenvitoSplitter2.Location = new System.Drawing.Point(3, 136);
            this.fenvitoSplitter2.MinExtra = 50;
            this.fenvitoSplitter2.MinSize = 50;
            this.fenvitoSplitter2.Name = "fenvitoSplitter2";
            this.fenvitoSplitter2.Size = new System.Drawing.Size(580, 12);
            this.fenvitoSplitter2.TabIndex = 2;
            this.fenvitoSplitter2.TabStop = false;
            // 
            // lvBaugruppen
            // 
            this.lvBaugruppen.AllowColumnReorder = true;
            this.lvBaugruppen.BackColor = System.Drawing.SystemColors.Window;
            this.lvBaugruppen.CollapseOnDblClick = false;
            treeListViewItemCollectionComparer1.Column = 0;
            treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.lvBaugruppen.Comparer = treeListViewItemCollectionComparer1;
            this.lvBaugruppen.Dock = System.Windows.Forms.DockStyle.Top;
            this.lvBaugruppen.DruckenErmöglichen = false;
            this.lvBaugruppen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBaugruppen.GridLines = true;
            this.lvBaugruppen.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvBaugruppen.HideSelection = false;
            this.lvBaugruppen.IsSortable = false;
            this.lvBaugruppen.Location = new System.Drawing.Point(3, 17);
            this.lvBaugruppen.MultiSelect = true;
            this.lvBaugruppen.Name = "lvBaugruppen";
            this.lvBaugruppen.NeuItemActivated = true;
            this.lvBaugruppen.Protected = false;
            this.lvBaugruppen.Size = new System.Drawing.Size(580, 119);
            this.lvBaugruppen.SucheErmöglichen = false;
            this.lvBaugruppen.TabIndex = 1;
            this.lvBaugruppen.UseCompatibleStateImageBehavior = false;
            this.lvBaugruppen.ItemPosBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvBaugruppen_ItemBearbeiten);
            this.lvBaugruppen.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvBaugruppen_ItemHinzufügen);
            this.lvBaugruppen.SelectedIndexChanged += new System.EventHandler(this.lvBaugruppen_SelectedIndexChanged);
            this.lvBaugruppen.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvBaugruppen_ItemLöschen);
            this.lvBaugruppen.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvBaugruppen_ItemBearbeiten);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ucAusschuss);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 264);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(600, 48);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Ausschuss";
            // 
            // ucAusschuss
            // 
            this.ucAusschuss.Location = new System.Drawing.Point(8, 16);
            this.ucAusschuss.Name = "ucAusschuss";
            this.ucAusschuss.Protected = false;
            this.ucAusschuss.Size = new System.Drawing.Size(584, 24);
            this.ucAusschuss.TabIndex = 24;
            this.ucAusschuss.MyValidating += new System.ComponentModel.CancelEventHandler(this.ucAusschuss_MyValidating);
            // 
            // fakturaBox
            // 
            this.fakturaBox.Controls.Add(this.ucDurchlaufzeit);
            this.fakturaBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.fakturaBox.Location = new System.Drawing.Point(0, 0);
            this.fakturaBox.Name = "fakturaBox";
            this.fakturaBox.Size = new System.Drawing.Size(600, 264);
            this.fakturaBox.TabIndex = 1;
            this.fakturaBox.TabStop = false;
            this.fakturaBox.Text = "Zeiten";
            // 
            // ucDurchlaufzeit
            // 
            this.ucDurchlaufzeit.Location = new System.Drawing.Point(8, 16);
            this.ucDurchlaufzeit.Name = "ucDurchlaufzeit";
            this.ucDurchlaufzeit.Size = new System.Drawing.Size(584, 240);
            this.ucDurchlaufzeit.TabIndex = 29;
            this.ucDurchlaufzeit.MyValidating += new System.ComponentModel.CancelEventHandler(this.ucDurchlaufzeit_MyValidating);
            // 
            // tabFremd
            // 
            this.tabFremd.Controls.Add(this.focusableGroupBox2);
            this.tabFremd.Controls.Add(this.groupBox2);
            this.tabFremd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tabFremd.Location = new System.Drawing.Point(4, 24);
            this.tabFremd.Name = "tabFremd";
            this.tabFremd.Size = new System.Drawing.Size(600, 538);
            this.tabFremd.TabIndex = 5;
            this.tabFremd.Text = "Fremdfertigung";
            this.tabFremd.UseVisualStyleBackColor = true;
            // 
            // focusableGroupBox2
            // 
            this.focusableGroupBox2.Controls.Add(this.ucFremdleistungsanbieterliste);
            this.focusableGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.focusableGroupBox2.ForeColor = System.Drawing.Color.Black;
            this.focusableGroupBox2.Location = new System.Drawing.Point(0, 259);
            this.focusableGroupBox2.Name = "focusableGroupBox2";
            this.focusableGroupBox2.Size = new System.Drawing.Size(600, 279);
            this.focusableGroupBox2.TabIndex = 1;
            this.focusableGroupBox2.TabStop = false;
            this.focusableGroupBox2.Text = "Anbieterstaffeln";
            // 
            // ucFremdleistungsanbieterliste
            // 
            this.ucFremdleistungsanbieterliste.AllowNew = false;
            this.ucFremdleistungsanbieterliste.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucFremdleistungsanbieterliste.Location = new System.Drawing.Point(3, 17);
            this.ucFremdleistungsanbieterliste.Name = "ucFremdleistungsanbieterliste";
            this.ucFremdleistungsanbieterliste.Protected = false;
            this.ucFremdleistungsanbieterliste.Rabatte = null;
            this.ucFremdleistungsanbieterliste.Size = new System.Drawing.Size(594, 259);
            this.ucFremdleistungsanbieterliste.TabIndex = 3;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.grpBoxBeistellungen);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.ucFremdleistungArtikel);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(600, 259);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "zugehöriger Fremdleistungsartikel";
            // 
            // grpBoxBeistellungen
            // 
            this.grpBoxBeistellungen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBoxBeistellungen.Controls.Add(this.cbBerücksichtigen);
            this.grpBoxBeistellungen.Controls.Add(this.laWert);
            this.grpBoxBeistellungen.Controls.Add(this.lvBeistellungen);
            this.grpBoxBeistellungen.Location = new System.Drawing.Point(3, 51);
            this.grpBoxBeistellungen.Name = "grpBoxBeistellungen";
            this.grpBoxBeistellungen.Size = new System.Drawing.Size(594, 205);
            this.grpBoxBeistellungen.TabIndex = 2;
            this.grpBoxBeistellungen.TabStop = false;
            this.grpBoxBeistellungen.Text = "Beistellungen";
            // 
            // cbBerücksichtigen
            // 
            this.cbBerücksichtigen.AutoSize = true;
            this.cbBerücksichtigen.Location = new System.Drawing.Point(202, 22);
            this.cbBerücksichtigen.Name = "cbBerücksichtigen";
            this.cbBerücksichtigen.Size = new System.Drawing.Size(218, 19);
            this.cbBerücksichtigen.TabIndex = 24;
            this.cbBerücksichtigen.Text = "bei der Kalkulation berücksichtigen";
            this.cbBerücksichtigen.UseVisualStyleBackColor = true;
            this.cbBerücksichtigen.Validating += new System.ComponentModel.CancelEventHandler(this.cbBerücksichtigen_Validating);
            // 
            // laWert
            // 
            this.laWert.Location = new System.Drawing.Point(6, 18);
            this.laWert.Name = "laWert";
            this.laWert.Size = new System.Drawing.Size(178, 24);
            this.laWert.TabIndex = 23;
            this.laWert.Text = "Gesamtwert:";
            this.laWert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvBeistellungen
            // 
            this.lvBeistellungen.AllowColumnReorder = true;
            this.lvBeistellungen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvBeistellungen.BackColor = System.Drawing.SystemColors.Window;
            this.lvBeistellungen.Beistellungen = null;
            this.lvBeistellungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBeistellungen.FullRowSelect = true;
            this.lvBeistellungen.GridLines = true;
            this.lvBeistellungen.HideSelection = false;
            this.lvBeistellungen.ItemActivateAktion = WindowsControlLibrary.ItemActivateAktion.Bearbeitungsform;
            this.lvBeistellungen.Location = new System.Drawing.Point(3, 47);
            this.lvBeistellungen.Name = "lvBeistellungen";
            this.lvBeistellungen.Protected = false;
            this.lvBeistellungen.Size = new System.Drawing.Size(588, 155);
            this.lvBeistellungen.TabIndex = 3;
            this.lvBeistellungen.UseCompatibleStateImageBehavior = false;
            this.lvBeistellungen.View = System.Windows.Forms.View.Details;
            this.lvBeistellungen.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvBeistellungen_ItemChanged);
            this.lvBeistellungen.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.lvBeistellungen_ItemChanged);
            this.lvBeistellungen.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.lvBeistellungen_ItemChanged);
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(8, 24);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(128, 24);
            this.label12.TabIndex = 1;
            this.label12.Text = "Fremdleistungsartikel";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucFremdleistungArtikel
            // 
            this.ucFremdleistungArtikel.Artikel = null;
            this.ucFremdleistungArtikel.ArtikelNummer = "";
            this.ucFremdleistungArtikel.ArtikelValidieren = true;
            this.ucFremdleistungArtikel.Location = new System.Drawing.Point(136, 24);
            this.ucFremdleistungArtikel.Name = "ucFremdleistungArtikel";
            this.ucFremdleistungArtikel.Size = new System.Drawing.Size(456, 24);
            this.ucFremdleistungArtikel.TabIndex = 0;
            this.ucFremdleistungArtikel.AuswahlGeändert += new System.EventHandler(this.ucFremdleistungArtikel_AuswahlGeändert);
            // 
            // tabDokumente
            // 
            this.tabDokumente.Controls.Add(this.gbDokumente);
            this.tabDokumente.Controls.Add(this.groupBox7);
            this.tabDokumente.Location = new System.Drawing.Point(4, 24);
            this.tabDokumente.Name = "tabDokumente";
            this.tabDokumente.Size = new System.Drawing.Size(600, 538);
            this.tabDokumente.TabIndex = 7;
            this.tabDokumente.Text = "Dokumente";
            this.tabDokumente.UseVisualStyleBackColor = true;
            // 
            // gbDokumente
            // 
            this.gbDokumente.Controls.Add(this.docControl1);
            this.gbDokumente.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbDokumente.ForeColor = System.Drawing.Color.Black;
            this.gbDokumente.Location = new System.Drawing.Point(0, 200);
            this.gbDokumente.Name = "gbDokumente";
            this.gbDokumente.Size = new System.Drawing.Size(600, 338);
            this.gbDokumente.TabIndex = 3;
            this.gbDokumente.TabStop = false;
            this.gbDokumente.Text = "Dokumente";
            // 
            // docControl1
            // 
            this.docControl1.DocDataTable = null;
            this.docControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.docControl1.HalfProtected = false;
            this.docControl1.Location = new System.Drawing.Point(3, 17);
            this.docControl1.Name = "docControl1";
            this.docControl1.Protected = false;
            this.docControl1.Size = new System.Drawing.Size(594, 318);
            this.docControl1.TabIndex = 0;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.tabSprachenLangtext);
            this.groupBox7.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox7.Location = new System.Drawing.Point(0, 0);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(600, 200);
            this.groupBox7.TabIndex = 2;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Langtext";
            // 
            // tabSprachenLangtext
            // 
            this.tabSprachenLangtext.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabSprachenLangtext.ControlGuid = new System.Guid("8a320403-e07d-49cd-a18e-ec2425c1997b");
            this.tabSprachenLangtext.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabSprachenLangtext.ItemSize = new System.Drawing.Size(52, 18);
            this.tabSprachenLangtext.Location = new System.Drawing.Point(3, 17);
            this.tabSprachenLangtext.MehrsprachenText = null;
            this.tabSprachenLangtext.Name = "tabSprachenLangtext";
            this.tabSprachenLangtext.Protected = false;
            this.tabSprachenLangtext.SelectedIndex = 0;
            this.tabSprachenLangtext.Size = new System.Drawing.Size(594, 180);
            this.tabSprachenLangtext.TabIndex = 0;
            this.tabSprachenLangtext.Text = "MehrsprachenTextTab";
            this.tabSprachenLangtext.User = null;
            // 
            // tabHistory
            // 
            this.tabHistory.Controls.Add(this.historyBox);
            this.tabHistory.Location = new System.Drawing.Point(4, 24);
            this.tabHistory.Name = "tabHistory";
            this.tabHistory.Size = new System.Drawing.Size(600, 538);
            this.tabHistory.TabIndex = 1;
            this.tabHistory.Text = "Historie";
            this.tabHistory.UseVisualStyleBackColor = true;
            this.tabHistory.Visible = false;
            // 
            // historyBox
            // 
            this.historyBox.Controls.Add(this.logControl1);
            this.historyBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.historyBox.Location = new System.Drawing.Point(0, 0);
            this.historyBox.Name = "historyBox";
            this.historyBox.Size = new System.Drawing.Size(600, 538);
            this.historyBox.TabIndex = 1;
            this.historyBox.TabStop = false;
            this.historyBox.Text = "History-Einträge";
            // 
            // logControl1
            // 
            this.logControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logControl1.Location = new System.Drawing.Point(3, 17);
            this.logControl1.Name = "logControl1";
            this.logControl1.Size = new System.Drawing.Size(594, 518);
            this.logControl1.TabIndex = 0;
            // 
            // tabTechnologien
            // 
            this.tabTechnologien.Controls.Add(this.gbTechnologien);
            this.tabTechnologien.Location = new System.Drawing.Point(4, 24);
            this.tabTechnologien.Name = "tabTechnologien";
            this.tabTechnologien.Size = new System.Drawing.Size(600, 538);
            this.tabTechnologien.TabIndex = 8;
            this.tabTechnologien.Text = "Technologien";
            this.tabTechnologien.UseVisualStyleBackColor = true;
            // 
            // gbTechnologien
            // 
            this.gbTechnologien.Controls.Add(this.lvTechnologien);
            this.gbTechnologien.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbTechnologien.Location = new System.Drawing.Point(0, 0);
            this.gbTechnologien.Name = "gbTechnologien";
            this.gbTechnologien.Size = new System.Drawing.Size(600, 538);
            this.gbTechnologien.TabIndex = 2;
            this.gbTechnologien.TabStop = false;
            this.gbTechnologien.Text = "Technologien";
            // 
            // lvTechnologien
            // 
            this.lvTechnologien.AllowColumnReorder = true;
            this.lvTechnologien.BackColor = System.Drawing.SystemColors.Window;
            this.lvTechnologien.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTechNr,
            this.chTechBez,
            this.chPosition,
            this.chPfad});
            this.lvTechnologien.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvTechnologien.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvTechnologien.FullRowSelect = true;
            this.lvTechnologien.GridLines = true;
            this.lvTechnologien.HideSelection = false;
            this.lvTechnologien.Location = new System.Drawing.Point(3, 17);
            this.lvTechnologien.Name = "lvTechnologien";
            this.lvTechnologien.Protected = false;
            this.lvTechnologien.Size = new System.Drawing.Size(594, 518);
            this.lvTechnologien.TabIndex = 0;
            this.lvTechnologien.UseCompatibleStateImageBehavior = false;
            this.lvTechnologien.View = System.Windows.Forms.View.Details;
            this.lvTechnologien.ItemActivate += new System.EventHandler(this.lvTechnologien_ItemActivate);
            // 
            // chTechNr
            // 
            this.chTechNr.Text = "Techn.-Nr.";
            this.chTechNr.Width = 96;
            // 
            // chTechBez
            // 
            this.chTechBez.Text = "Techn.-Bezeichnung";
            this.chTechBez.Width = 212;
            // 
            // chPosition
            // 
            this.chPosition.Text = "Pos.-Nr.";
            this.chPosition.Width = 64;
            // 
            // chPfad
            // 
            this.chPfad.Text = "Baugruppenpfad";
            this.chPfad.Width = 218;
            // 
            // bsempty
            // 
            this.bsempty.Text = "";
            // 
            // bsPosition
            // 
            this.bsPosition.Text = "Position";
            // 
            // bsNummer
            // 
            this.bsNummer.Text = "Nummer";
            this.bsNummer.Width = 73;
            // 
            // bsBezeichnung
            // 
            this.bsBezeichnung.Text = "Bezeichnung";
            this.bsBezeichnung.Width = 140;
            // 
            // bsMengeVar
            // 
            this.bsMengeVar.Text = "Menge Var";
            this.bsMengeVar.Width = 77;
            // 
            // bsMengeFix
            // 
            this.bsMengeFix.Text = "Menge Fix";
            this.bsMengeFix.Width = 78;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "268");
            // 
            // arbeitsgangSuchPanel1
            // 
            this.arbeitsgangSuchPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.arbeitsgangSuchPanel1.AutomatischeSuche = true;
            this.arbeitsgangSuchPanel1.GewaehlteArbeitsgänge = ((System.Collections.ArrayList)(resources.GetObject("arbeitsgangSuchPanel1.GewaehlteArbeitsgänge")));
            this.arbeitsgangSuchPanel1.Location = new System.Drawing.Point(0, 48);
            this.arbeitsgangSuchPanel1.MultiSelect = false;
            this.arbeitsgangSuchPanel1.Name = "arbeitsgangSuchPanel1";
            this.arbeitsgangSuchPanel1.ProtectedSperre = true;
            this.arbeitsgangSuchPanel1.Size = new System.Drawing.Size(384, 542);
            this.arbeitsgangSuchPanel1.SucheBeimStart = true;
            this.arbeitsgangSuchPanel1.TabIndex = 47;
            // 
            // ArbeitsgangFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1000, 619);
            this.Controls.Add(this.arbeitsgangSuchPanel1);
            this.Controls.Add(this.tabControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ArbeitsgangFormular";
            this.Text = "Arbeitsgänge";
            this.Controls.SetChildIndex(this.tabControl, 0);
            this.Controls.SetChildIndex(this.arbeitsgangSuchPanel1, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.tabControl.ResumeLayout(false);
            this.tabArbeitsgang.ResumeLayout(false);
            this.beschreibungBox.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.triggerBox.ResumeLayout(false);
            this.arbeitsgangMainBox.ResumeLayout(false);
            this.arbeitsgangMainBox.PerformLayout();
            this.tabEigen.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.tcEigenfertigung.ResumeLayout(false);
            this.tpRessourcen.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.tpMaterial.ResumeLayout(false);
            this.focusableGroupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.tpBaugruppen.ResumeLayout(false);
            this.focusableGroupBox4.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.fakturaBox.ResumeLayout(false);
            this.tabFremd.ResumeLayout(false);
            this.focusableGroupBox2.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.grpBoxBeistellungen.ResumeLayout(false);
            this.grpBoxBeistellungen.PerformLayout();
            this.tabDokumente.ResumeLayout(false);
            this.gbDokumente.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.tabHistory.ResumeLayout(false);
            this.historyBox.ResumeLayout(false);
            this.tabTechnologien.ResumeLayout(false);
            this.gbTechnologien.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Markup units of supplier-provided parts. WertBeistellungenInitialize casts each part's
        /// ZuschlagEinheit to this: 0 adds a value per unit, 1 adds a percentage.
        /// </summary>
        public enum Zuschlag
        {
            Wert = 0,
            Prozent = 1
        }

        #region Declaration
        private System.Windows.Forms.GroupBox groupBox8;
        private WindowsControlLibrary.DecimalTextBox tbFixeKosten;
        private WindowsControlLibrary.FenvitoLabel label1;
        private WindowsControlLibrary.FenvitoLabel label3;
        
        private System.Windows.Forms.GroupBox beschreibungBox;
        private WindowsControlLibrary.FenvitoRichTextBox beschreibungRTFBox;
        private WindowsControlLibrary.FenvitoSplitter fenvitoSplitter1;
        private System.Windows.Forms.GroupBox groupBox4;
        private WindowsControlLibrary.FenvitoRichTextBox rtbMaterial;
        private WindowsControlLibrary.FenvitoSplitter fenvitoSplitter2;
        private System.Windows.Forms.GroupBox groupBox6;
        private WindowsControlLibrary.FenvitoRichTextBox rtbBaugruppen;
        private System.Windows.Forms.GroupBox groupBox3;
        private PPS.Planung.Arbeitsgänge.AusschussControl ucAusschuss;
        /// <summary>
        /// Resource control of the in-house tab. It is hidden for new steps.
        /// </summary>
        private PPS.Planung.Arbeitsgänge.RessourcenControl ucRessourcen;
        private WindowsControlLibrary.FenvitoComboBox cobEinheitkategorie;
        private WindowsControlLibrary.FenvitoRichTextBox beschreibungBox2;
        private WindowsControlLibrary.FenvitoTabControl tabControl;
        private System.Windows.Forms.TabPage tabArbeitsgang;
        private System.Windows.Forms.GroupBox triggerBox;
        private System.Windows.Forms.TabPage tabFremd;
        private System.Windows.Forms.TabPage tabEigen;
        private System.Windows.Forms.TabPage tabHistory;
        /// <summary>
        /// Search panel whose list rows are tagged with step IDs. Its search switches are stored
        /// per user.
        /// </summary>
        private PPS.Planung.Arbeitsgänge.ArbeitsgangSuchPanel arbeitsgangSuchPanel1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Panel panel1;
        private WindowsControlLibrary.FenvitoCheckBox checkTeilbar;
        private WindowsControlLibrary.FenvitoCheckBox checkFremd;
        private WindowsControlLibrary.FenvitoTextBox bezeichnungBox;
        private WindowsControlLibrary.FenvitoLabel labelBezeichnung;
        private WindowsControlLibrary.FenvitoTextBox nummerBox;
        private WindowsControlLibrary.FenvitoLabel labelNummer;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox historyBox;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.GroupBox fakturaBox;
        
        private System.Windows.Forms.TabPage tabDokumente;
        private WindowsControlLibrary.FenvitoLabel labelKategorie;
        private WindowsControlLibrary.FenvitoCheckBox freigeschaltetBox;
        private WindowsControlLibrary.FenvitoCheckBox checkEigen;
        private System.Windows.Forms.GroupBox groupBox5;
        private WindowsControlLibrary.FocusableGroupBox focusableGroupBox2;
        private WindowsControlLibrary.FocusableGroupBox focusableGroupBox3;
        private System.Windows.Forms.ColumnHeader bsempty;
        private System.Windows.Forms.ColumnHeader bsPosition;
        private System.Windows.Forms.ColumnHeader bsNummer;
        private System.Windows.Forms.ColumnHeader bsBezeichnung;
        private System.Windows.Forms.ColumnHeader bsMengeVar;
        private System.Windows.Forms.ColumnHeader bsMengeFix;
        private System.Windows.Forms.ColumnHeader chbmNummer;
        private System.Windows.Forms.ColumnHeader chbmBezeichnung;
        private System.Windows.Forms.ColumnHeader chbmMengeVar;
        private System.Windows.Forms.ColumnHeader chbmMengeFix;
        private WindowsControlLibrary.FenvitoLabel label8;
        private System.Windows.Forms.GroupBox arbeitsgangMainBox;
        private WindowsControlLibrary.EinheitenControl ucBearbeitungsmenge;
        private System.Windows.Forms.GroupBox groupBox7;
        private WindowsControlLibrary.MehrsprachenTextTab tabSprachenLangtext;
        private WindowsControlLibrary.FocusableGroupBox gbDokumente;
        private WindowsControlLibrary.SpecialControls.DocControl docControl1;
        private WindowsControlLibrary.FocusableGroupBox focusableGroupBox4;
        private WindowsControlLibrary.FenvitoTabControl tcEigenfertigung;
        private System.Windows.Forms.TabPage tpRessourcen;
        private System.Windows.Forms.TabPage tpMaterial;
        private System.Windows.Forms.TabPage tpBaugruppen;
        private PPS.Planung.Technologien.EditableTechnologieTreeView lvBaugruppen;
        private WindowsControlLibrary.EditableListView lvMaterial;
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ColumnHeader chbmOptional;
        /// <summary>
        /// Supplier price tiers of the outsourced article. They are editable only with an article
        /// and in edit mode.
        /// </summary>
        private ArtikelModul.Rabatte.EinkaufArtikelStaffelpreiseControl ucFremdleistungsanbieterliste;
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// Picker for the outsourced article. Speichern reads it into the step.
        /// </summary>
        private ArtikelModul.ArtikelPicker ucFremdleistungArtikel;
        private WindowsControlLibrary.FenvitoLabel label12;
        private ProduktionZeitEingabeControl ucDurchlaufzeit;
        #endregion Declaration

        private System.Windows.Forms.ColumnHeader chbmBemerkung;
        private WindowsControlLibrary.Logging.LogControl logControl1;

        #region Zusätzliche Eigenschaften

        /// <summary>
        /// Search settings loaded from the user profile and handed to the search panel in
        /// Initialize.
        /// </summary>
        private bool sucheBeimStart, automatischeSuche;

        private System.Windows.Forms.ColumnHeader chbmBezeichnung2;

        #endregion Zusätzliche Eigenschaften
        private System.Windows.Forms.TabPage tabTechnologien;
        private System.Windows.Forms.GroupBox gbTechnologien;
        private WindowsControlLibrary.FenvitoListView lvTechnologien;
        private System.Windows.Forms.ColumnHeader chTechNr;
        private System.Windows.Forms.ColumnHeader chTechBez;
        private System.Windows.Forms.ColumnHeader chPosition;
        private System.Windows.Forms.ColumnHeader chPfad;

        #region Zusätzliche Steuerelemente
        /// <summary>
        /// Execution kinds. The first entry is empty.
        /// </summary>
        private WindowsControlLibrary.FenvitoComboBox cobDurchführungen;
        private WindowsControlLibrary.FenvitoLabel laDurchf;
        
        private System.Windows.Forms.GroupBox grpBoxBeistellungen;
        private WindowsControlLibrary.FenvitoLabel laWert;
        private WindowsControlLibrary.FenvitoCheckBox cbBerücksichtigen;
        /// <summary>
        /// Supplier-provided parts list. It may share its collection with the step.
        /// </summary>
        private PPS.Planung.Arbeitsgänge.BeistellListView lvBeistellungen;
        /// <summary>
        /// Context-menu entry for the bill-of-materials import, created in Initialize.
        /// </summary>
        private System.Windows.Forms.MenuItem miStückliste;

        /// <summary>
        /// The current step, or null when none is selected. Handlers check it before writing.
        /// </summary>
        private Arbeitsgang arbeitsgang;

        /// <summary>
        /// bearbeiten makes the tab handler fill every tab. suche is the search flag passed to
        /// PrepareButtons.
        /// </summary>
        private bool bearbeiten, suche;
		/// <summary>
		/// Toolbar button inserted in Initialize. Its clicks run Synchronisieren.
		/// </summary>
		private ToolBarButton buSync;
        private System.Windows.Forms.ColumnHeader chbmKBS;
        private WindowsControlLibrary.FenvitoLabel laErstSpeichernDannRessourcen;
        /// <summary>
        /// Cache behind aktEinrichtung.
        /// </summary>
        private FenvitoEinrichtung einrichtung;
        /// <summary>
        /// Baselines for the name and number history entries. They are set when a row is loaded and
        /// moved on by LogBezeichnungUndNummer.
        /// </summary>
        private string alteBezeichnung, alteNummer;
        /// <summary>
        /// Baselines for the production-type and release flags. tabDocloaded keeps FillDocControl
        /// from loading twice until MakeChanged resets it.
        /// </summary>
        private bool altCanEigen, altCanFremd, altStatus, tabDocloaded;
        #endregion Zusätzliche Steuerelemente
    }
}
