/*
 * Loads the current production order `aktAuftrag` into the form's controls, or clears the form
 * when there is none. It also rebuilds the filter combo boxes and sets the button states. The
 * contents of the document, stock and history tabs are loaded only when such a tab is selected,
 * and boolean flags remember that each one is loaded. `MaskenLaden` resets those flags for each
 * newly shown order. The history tree nests three builders: `Tabelleneintrag` makes one group per
 * position, `TabellenEintragnachArbeitskraft` adds one child per worker, and
 * `TabelleneintragnachDatum` adds one child per time window holding the actual history rows.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung;
using Fenvito;
using Fenvito.Globalization;

namespace PPS.Fertigungsaufträge
{
    /// <summary>
    /// Zusammenfassung für FertigungsauftragFormular.
    /// </summary>
    public partial class FertigungsauftragFormular : WindowsControlLibrary.FenvitoBaseForm, IFertigungsauftragGetter
    {
        /// <summary>
		/// Lädt die Eingaben aus der Datenbank in die Masken.
		/// </summary>

        protected override void MaskenLaden()
        {
            // The form leaves edit mode before any value is written. The filters are rebuilt
            // first, so the combo boxes list the positions of the order now being shown and start
            // again at "Alle".
            Editiermodus(false);
            UpdateFilter();

            // Without an order the tabs are emptied. The lazy-load flags are left unchanged on
            // this path.
            if (aktAuftrag == null)
            {
                LeereMaskeLaden(this.tcFormular);
            }
            else
            {
                ucTechnologie.Technologie = aktAuftrag.Technologie;
                tbZeichnungsnummer.Text = aktAuftrag.ZeichnungsNummer;
                // `Version`, `VersionVon` and `Bez2` are written only when non-null. When one of
                // them is null, its control keeps whatever it showed before.
                if (aktAuftrag.Version != null)
                {
                    tbVersion.Text = aktAuftrag.Version;
                }
                if (aktAuftrag.VersionVon != null)
                {
                    zdtVersionVon.FenvitoValue = aktAuftrag.VersionVon;
                }
                if (aktAuftrag.Bez2 != null)
                {
                    tbBez2.Text = aktAuftrag.Bez2;
                }

                ucSollmenge.WertEinheit = aktAuftrag.Sollmenge;
                ucZusatzmenge.WertEinheit = aktAuftrag.Zusatzmenge;
                ucMehrmenge.WertEinheit = aktAuftrag.Mehrmenge;

                // `Art` and `Status` are dereferenced without a null check, so every loaded order
                // must carry both.
                tbArt.Text = aktAuftrag.Art.Bezeichnung;
                tbStatus.Text = aktAuftrag.Status.Bezeichnung;
                tbAuftragsnummer.Text = aktAuftrag.VolleNummer;

                dtAngelegt.FenvitoValue = aktAuftrag.AngelegtAm;
                dtEingesteuert.FenvitoValue = aktAuftrag.EingesteuertAm;
                dtFrühester.FenvitoValue = aktAuftrag.FruehestensFertigAm;
                dtSpätester.FenvitoValue = aktAuftrag.SpaetestensBeginnAm;
                dtFertiggestellt.FenvitoValue = aktAuftrag.FertiggestelltAm;

                dtWunschstart.FenvitoValue = aktAuftrag.WunschStart;
                dtWunschFertig.FenvitoValue = aktAuftrag.WunschFertig;
                cbLohnschein.Checked = aktAuftrag.LohnscheinGedruckt;
                cbMaterial.Checked = aktAuftrag.MaterialGedruckt;
                cbDurchlauf.Checked = aktAuftrag.DurchlaufGedruckt;
                ucBearbeiter.Mitarbeiter = aktAuftrag.Bearbeiter;
                dtEinsteuernBis.FenvitoValue = aktAuftrag.EinzusteuernBis;
                this.zdtAngebotsfrist.FenvitoValue = aktAuftrag.AngebotsFrist;
                this.zdtLieferfrist.FenvitoValue = aktAuftrag.LieferFrist;

                // The order's print options are passed to the print-option checkbox control as one
                // flag value.
                this.fertigungsauftragDruckoptionCheckBox1.SetFlagFA(aktAuftrag.Druckoptionen);

                // The position lists are refilled first. Then the controls that need a loaded
                // order (serial and batch numbers, history filters, BDE correction) are
                // unprotected.
                UpdatePositionen();
                tbSeriennummer.Protected = false;
                tbChargennummer.Protected = false;
                ucFilterPersonal.Protected = false;
                ucHistoryMaschine.Protected = false;
                buBDEKorrektur.Protected = false;

                ucBelegZuordnung.Init(aktAuftrag, aktAuftrag.BelegZuordnungCollection);

                // While the order reports `IsLoading`, the tab-page handler is not called.
                if (!aktAuftrag.IsLoading)
                {
                    OnTabPageSelchanged(null, null);
                }

                docControl.TreeViewVisible = true;
                if (aktAuftrag != null)
                {
                    // All four lazy-load flags are reset, and the tab handler is then called
                    // directly. The tab that is visible now is filled for the new order at once;
                    // the other tabs reload when they are next selected.
                    docControlGeladen = false;
                    lvBGLagerGeladen = false;
                    lvNummernGeladen = false;
                    lvHistoryGeladen = false;
                    this.tcFormular_SelectedIndexChanged(null, null);
                }
                // This runs only after every control holds the values of the new record.
                this.Customizing.RecordChanged();
            }
            // Runs on both branches, so the multilingual text tab is refreshed even when the form
            // was cleared.
            tcMehrsprachentexte_SelectedIndexChanged(null, null);
        }

        private void tcFormular_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Records whether this call started the progress dialog. The `finally` block then
            // disposes only a dialog started here; a dialog that was already running (status not
            // `Stopped`) is left to its owner.
            bool showProgressbar = false;

            try
            {
                // The time recording on the billing tab is recalculated on every selection of that
                // tab, with no loaded flag.
                if (tcFormular.SelectedTab == tabFaktura)
                {
                    ucZeiterfassung.ZeiterfassungBerechnen();
                }

                // Documents are loaded once per order. The flag is set before the control is
                // filled. Two sections are activated: the order's own documents, keyed by its ID
                // and full number, and then the documents of the main position's base article. The
                // order therefore needs a `HauptPosition` with a `WaWiArtikel`.
                if (tcFormular.SelectedTab == tabDokumente && docControlGeladen == false && aktAuftrag != null)
                {
                    DocPfad docPfad = new DocPfad(user);
                    docControlGeladen = true;
                    docControl.Initialize("Fertigungsdokumente");
                    docControl.Activate(aktAuftrag.ID, aktAuftrag.VolleNummer, docPfad.PPS_Fertigung, 1, false);
                    docControl.Initialize("Artikeldokumente");
                    docControl.Activate(aktAuftrag.HauptPosition.WaWiArtikel.BasisArtikel.ArtikelID, aktAuftrag.HauptPosition.WaWiArtikel.Artikelnummer.ToString(), docPfad.Artikel, 1, true);
                }
                else if (tcFormular.SelectedTab == tabLager && (!lvBGLagerGeladen || !lvNummernGeladen))
                {
                    // The stock tab shares the progress dialog with the history tab below.
                    if (ProgressDialogAsync.Status == ProgressDialogStatus.Stopped)
                    {
                        ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Fertigungsauftrag wird geladen..."));
                        showProgressbar = true;
                    }

                    // Each of the two stock lists has its own flag. A flag is set only after its
                    // update returns, so an exception leaves it false and the next selection of
                    // the tab tries again.
                    if (!lvBGLagerGeladen)
                    {
                        UpdateLager();
                        lvBGLagerGeladen = true;
                    }

                    if (!lvNummernGeladen)
                    {
                        UpdateNummern();
                        lvNummernGeladen = true;
                    }
                }
                else if (tcFormular.SelectedTab == tabHistory && !lvHistoryGeladen)
                {
                    // The history list is handled the same way as the stock lists: the flag is set
                    // only after `UpdateHistory` returns.
                    if (ProgressDialogAsync.Status == ProgressDialogStatus.Stopped)
                    {
                        ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Fertigungsauftrag wird geladen..."));
                        showProgressbar = true;
                    }

                    UpdateHistory();
                    lvHistoryGeladen = true;
                }
            }
            finally
            {
                // Runs even when an update throws, so a dialog started here does not stay open.
                if (showProgressbar)
                {
                    ProgressDialogAsync.DisposeProgressbar();
                }
            }
        }

        /// <summary>
        /// Rebuilds both filter combo boxes from the positions of the current order.
        /// </summary>
        protected void UpdateFilter()
        {
            this.cobFilterArbeitsgang.Items.Clear();
            this.cobNummernFilter.Items.Clear();

            // Index 0 is "Alle" in both boxes, and the number filter also has "Alle außer
            // gelöschte" at index 1. The history builders treat index 0 as "no filter" and cast
            // any other selected item to `FertigungsauftragPosition`. Everything after these fixed
            // entries must therefore be a position.
            this.cobFilterArbeitsgang.Items.Add(Sprachtools.Translate("Alle"));
            this.cobNummernFilter.Items.Add(Sprachtools.Translate("Alle"));
            this.cobNummernFilter.Items.Add(Sprachtools.Translate("Alle außer gelöschte"));

            if (aktAuftrag != null)
            {
                // Work-step positions go into the work-step filter. Material and technology
                // positions go into the number filter. A position of any other type goes into
                // neither.
                foreach (PPS.Fertigungsaufträge.FertigungsauftragPosition position in aktAuftrag.GetAllePositionen())
                {
                    if (position.Typ == PPS.Planung.Technologien.PositionsTyp.Arbeitsgang)
                    {
                        this.cobFilterArbeitsgang.Items.Add(position);
                    }
                    if (position.Typ == PPS.Planung.Technologien.PositionsTyp.Material || position.Typ == PPS.Planung.Technologien.PositionsTyp.Technologie)
                    {
                        this.cobNummernFilter.Items.Add(position);
                    }
                }
                // Deleted work-step positions are appended after the current ones, so history can
                // still be filtered by them.
                foreach (FertigungsauftragPosition position in aktAuftrag.GetGelöschteAGPositionen())
                {
                    this.cobFilterArbeitsgang.Items.Add(position);
                }
            }
            // Selecting index 0 resets both filters to "Alle" whenever the order changes.
            this.cobFilterArbeitsgang.SelectedIndex = 0;
            this.cobNummernFilter.SelectedIndex = 0;
        }

        /// <summary>
        /// Aktuallisiert den Status der Buttons.
        /// </summary>
        protected override void UpdateButtons()
        {
            // The print caption uses the standard print menu item, or the last-used one when no
            // standard is set. Its shortcut is looked up in `htMenüKürzel` by the item's text, so
            // one of the two items must exist.
            System.Windows.Forms.MenuItem item = miStandardDruck == null ? miLetztesDruck : miStandardDruck;
            buDrucken.Text = "Drucken(" + htMenüKürzel[item.Text] + ")";

            if (aktAuftrag == null)
            {
                buDrucken.Enabled = false;
                buKopieren.Enabled = false;
                buLöschen.Enabled = false;
                buBearbeiten.Enabled = false;
            }
            else
            {
                // With an order loaded, edit, copy, delete and print are enabled only when the
                // form is not in edit mode and the active list of the search panel has a
                // selection.
                buBearbeiten.Enabled = !editiermodus && ucSuchPanel.ActiveListView.SelectedItems.Count != 0;
                buKopieren.Enabled = !editiermodus && ucSuchPanel.ActiveListView.SelectedItems.Count != 0;
                buLöschen.Enabled = !editiermodus && ucSuchPanel.ActiveListView.SelectedItems.Count != 0;
                buDrucken.Enabled = !editiermodus && ucSuchPanel.ActiveListView.SelectedItems.Count != 0;
            }

            // The functions button is enabled whatever the order state is.
            this.buFunktionen.Enabled = true;

            PrepareButtons(SuchDialogModus);
        }

        /// <summary>
        /// Aktuallisiert die FertigungsauftragPositionListView.
        /// </summary>
        protected void UpdatePositionen()
        {
            try
            {
                // Article and supplier caching is switched on only while the lists are filled. The
                // `finally` block switches both off again, even when filling throws.
                ArtikelModul.Artikel.CacheDataFromDB = true;
                LieferantenModul.Lieferant.CacheDataFromDB_Lieferanten = true;

                // All four lists are emptied even when there is no order, so they never show a
                // previous order's rows.
                this.lvPositionen.Empty();
                this.lvMengen.Empty();
                this.lvZeitenKosten.Empty();
                this.lvHistory.Empty();

                if (aktAuftrag != null)
                {
                    // Lists the order's positions first; `UpdateListViews` then builds the
                    // dependent views.
                    lvPositionen.FertigungsauftragAnzeigen(aktAuftrag);

                    UpdateListViews();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ArtikelModul.Artikel.CacheDataFromDB = false;
                LieferantenModul.Lieferant.CacheDataFromDB_Lieferanten = false;
            }
        }

        /// <summary>
        /// Builds one time-window node from the entries collected by
        /// `TabellenEintragnachArbeitskraft`. Each entry with an `EingetragenAm` overwrites the
        /// node's image and date text, so the node shows the date of the last such entry. Only
        /// entries that pass all three filters become child rows.
        /// </summary>
        private TreeListViewItem TabelleneintragnachDatum(ArrayList arrPosition, string Arbeitskraftname)
        {
            TreeListViewItem lviGroupParent = new TreeListViewItem(new string[this.lvHistory.Columns.Count]);
            for (int i = 0; i < arrPosition.Count; i++)
            {
                // The `as` cast yields null for any element that is not a
                // `FertigungsauftragHistory`. The list is therefore expected to hold only history
                // entries.
                PPS.Fertigungsaufträge.FertigungsauftragHistory fapHistory = arrPosition[i] as PPS.Fertigungsaufträge.FertigungsauftragHistory;

                if (fapHistory.EingetragenAm != null)
                {
                    lviGroupParent.ImageIndex = 6;
                    lviGroupParent.SubItems[this.chBezeichnungHistory.Index].Text = fapHistory.EingetragenAm.Date.ToString();
                }

                // The same three filters as in `Tabelleneintrag`: work step (index 0 means all),
                // worker, and machine. When a filter is unset, it lets every entry through.
                if (this.cobFilterArbeitsgang.SelectedIndex == 0 || fapHistory.FapID == ((FertigungsauftragPosition)this.cobFilterArbeitsgang.SelectedItem).ID)
                {
                    if (this.ucFilterPersonal.Ressource == null || fapHistory.ArbeitskraftID == ((PPS.Ressourcen.Arbeitskraft)this.ucFilterPersonal.Ressource).ID)
                    {
                        if (this.ucHistoryMaschine.Ressource == null || fapHistory.MaschinenID == ((IDatabaseRow)this.ucHistoryMaschine.Ressource).ID)
                        {
                            TreeListViewItem tlvHistory = new TreeListViewItem(new string[this.lvHistory.Columns.Count]);
                            bool highlighted = false;
                            // A difference is computed only when both quantities have units of the
                            // same category. For example, a target of 100 pcs and an actual of 105
                            // pcs gives −5, which marks the row red. A target of 100 and an actual
                            // of 90 gives 10 and leaves the row in normal colours. Target and
                            // actual are shown even when the units differ.
                            if (fapHistory.Sollmenge != null && fapHistory.Istmenge != null)
                            {
                                if (fapHistory.Sollmenge.AktEinheit != null && fapHistory.Istmenge.AktEinheit != null
                                    && fapHistory.Sollmenge.AktEinheit.Kategorie == fapHistory.Istmenge.AktEinheit.Kategorie)
                                {
                                    WertEinheit differenz = fapHistory.Sollmenge - fapHistory.Istmenge;
                                    if (differenz.Wert < 0)
                                        highlighted = true;
                                    tlvHistory.SubItems[this.chDifferenzBDE.Index].Text = WertString(differenz);
                                }
                                tlvHistory.SubItems[this.chSollmengeBDE.Index].Text = WertString(fapHistory.Sollmenge);
                                tlvHistory.SubItems[this.chIstmengeBDE.Index].Text = WertString(fapHistory.Istmenge);
                            }
                            tlvHistory.SubItems[this.chVeranlasst.Index].Text = fapHistory.ArbeitskraftName;
                            tlvHistory.SubItems[this.chHistoryMaschine.Index].Text = fapHistory.Maschinenbezeichung;

                            if (fapHistory.Wert != null)
                            {
                                tlvHistory.SubItems[this.chStueckzahl.Index].Text = WertString(fapHistory.Wert);
                            }
                            tlvHistory.SubItems[this.chEreignis.Index].Text = fapHistory.Status.Bezeichnung;
                            tlvHistory.SubItems[this.chEingetragenAm.Index].Text = fapHistory.EingetragenAm.Date.ToString();

                            // Scrap, overtime and rework show "-" when they are missing or
                            // negative. Otherwise they are formatted with `Format.NKSMinAnzeige`.
                            if (fapHistory.Ausschuss != null && fapHistory.Ausschuss.Wert >= 0)
                                tlvHistory.SubItems[this.chAusschussBDE.Index].Text = Format.NKSMinAnzeige(fapHistory.Ausschuss.Wert);
                            else
                                tlvHistory.SubItems[this.chAusschussBDE.Index].Text = "-";

                            if (fapHistory.Mehrarbeit != null && fapHistory.Mehrarbeit.Wert >= 0)
                                tlvHistory.SubItems[this.chMehrarbeitBDE.Index].Text = Format.NKSMinAnzeige(fapHistory.Mehrarbeit.Wert);
                            else
                                tlvHistory.SubItems[this.chMehrarbeitBDE.Index].Text = "-";

                            if (fapHistory.Nacharbeit != null && fapHistory.Nacharbeit.Wert >= 0)
                                tlvHistory.SubItems[this.chNacharbeitBDE.Index].Text = Format.NKSMinAnzeige(fapHistory.Nacharbeit.Wert);
                            else
                                tlvHistory.SubItems[this.chNacharbeitBDE.Index].Text = "-";

                            // The history entry is kept in `Tag`, so handlers of the row can reach
                            // the source object.
                            tlvHistory.Tag = fapHistory;

                            // One flag colours the listed columns of the row: red when actual
                            // exceeded target, menu-text colour otherwise.
                            if (highlighted)
                            {
                                tlvHistory.SubItems[this.chDifferenzBDE.Index].ForeColor = System.Drawing.Color.Red;
                                tlvHistory.SubItems[this.chSollmengeBDE.Index].ForeColor = System.Drawing.Color.Red;
                                tlvHistory.SubItems[this.chIstmengeBDE.Index].ForeColor = System.Drawing.Color.Red;
                                tlvHistory.SubItems[this.chMehrarbeitBDE.Index].ForeColor = System.Drawing.Color.Red;
                                tlvHistory.SubItems[this.chAusschussBDE.Index].ForeColor = System.Drawing.Color.Red;
                                tlvHistory.SubItems[this.chNacharbeitBDE.Index].ForeColor = System.Drawing.Color.Red;
                                tlvHistory.SubItems[this.chPositionenHistory.Index].ForeColor = System.Drawing.Color.Red;
                                tlvHistory.SubItems[this.chBezeichnungHistory.Index].ForeColor = System.Drawing.Color.Red;
                                tlvHistory.SubItems[this.chVeranlasst.Index].ForeColor = System.Drawing.Color.Red;
                                tlvHistory.SubItems[this.chHistoryMaschine.Index].ForeColor = System.Drawing.Color.Red;
                                tlvHistory.SubItems[this.chStueckzahl.Index].ForeColor = System.Drawing.Color.Red;
                                tlvHistory.SubItems[this.chEreignis.Index].ForeColor = System.Drawing.Color.Red;
                                tlvHistory.SubItems[this.chEingetragenAm.Index].ForeColor = System.Drawing.Color.Red;
                            }
                            else
                            {
                                tlvHistory.SubItems[this.chDifferenzBDE.Index].ForeColor = SystemColors.MenuText;
                                tlvHistory.SubItems[this.chSollmengeBDE.Index].ForeColor = SystemColors.MenuText;
                                tlvHistory.SubItems[this.chIstmengeBDE.Index].ForeColor = SystemColors.MenuText;
                                tlvHistory.SubItems[this.chMehrarbeitBDE.Index].ForeColor = SystemColors.MenuText;
                                tlvHistory.SubItems[this.chAusschussBDE.Index].ForeColor = SystemColors.MenuText;
                                tlvHistory.SubItems[this.chNacharbeitBDE.Index].ForeColor = SystemColors.MenuText;
                                tlvHistory.SubItems[this.chPositionenHistory.Index].ForeColor = SystemColors.MenuText;
                                tlvHistory.SubItems[this.chBezeichnungHistory.Index].ForeColor = SystemColors.MenuText;
                                tlvHistory.SubItems[this.chVeranlasst.Index].ForeColor = SystemColors.MenuText;
                                tlvHistory.SubItems[this.chHistoryMaschine.Index].ForeColor = SystemColors.MenuText;
                                tlvHistory.SubItems[this.chStueckzahl.Index].ForeColor = SystemColors.MenuText;
                                tlvHistory.SubItems[this.chEreignis.Index].ForeColor = SystemColors.MenuText;
                                tlvHistory.SubItems[this.chEingetragenAm.Index].ForeColor = SystemColors.MenuText;
                            }
                            lviGroupParent.Items.Add(tlvHistory);
                        }
                    }
                }
            }
            return lviGroupParent;
        }

        /// <summary>
        /// Splits one worker's entries into time windows of ±4 minutes around a seed entry. Each
        /// window becomes a child built by `TabelleneintragnachDatum`.
        /// </summary>
        private TreeListViewItem TabellenEintragnachArbeitskraft(ArrayList arrP, string Arbeitskraftname)
        {
            TreeListViewItem lviGroup = new TreeListViewItem(new string[this.lvHistory.Columns.Count]);
            ArrayList gruppenZeiten = new ArrayList();
            ArrayList historyListe = new ArrayList();

            // Works on a copy, so removing grouped entries below leaves the caller's list
            // unchanged.
            foreach (PPS.Fertigungsaufträge.FertigungsauftragHistory h in arrP)
            {
                historyListe.Add(h);
            }

            for ( int i = 0; i < historyListe.Count; i++)
            {
                bool bereitsGruppiert = false;
                PPS.Fertigungsaufträge.FertigungsauftragHistory fapHistory = historyListe[i] as PPS.Fertigungsaufträge.FertigungsauftragHistory;

                // Only entries carrying this worker's name can start a window. Entries without a
                // worker name can only join a window, through a matching machine name.
                if (fapHistory.ArbeitskraftName != null)
                {
                    if (fapHistory.ArbeitskraftName == Arbeitskraftname)
                    {
                        string wertHistoryMaschinenbezeichnung = "";
                        if (fapHistory.Maschinenbezeichung != null)
                        {
                            wertHistoryMaschinenbezeichnung = fapHistory.Maschinenbezeichung;
                        }
                        // The group header is filled once, when the first seed entry is seen. It
                        // gets image 5, the text "Rückmeldung" and the worker name. `Tag` holds
                        // those two strings as an `ArrayList`.
                        if (lviGroup.SubItems[this.chBezeichnungHistory.Index].Text == "")
                        {
                            lviGroup.ImageIndex = 5;
                            lviGroup.SubItems[this.chPositionenHistory.Index].Text = "Rückmeldung";
                            lviGroup.SubItems[this.chBezeichnungHistory.Index].Text = Arbeitskraftname;
                            ArrayList AL = new ArrayList();
                            AL.Add("Rückmeldung");
                            AL.Add(Arbeitskraftname);
                            lviGroup.Tag = AL;
                        }

                        DateTime von = new DateTime();
                        DateTime bis = new DateTime();
                        DateTime gruppenZeit = fapHistory.EingetragenAm.Date;
                        // Checks whether a window was already started within 4 minutes of this
                        // entry. The bounds are strict, so a seed exactly 4 minutes away does not
                        // count as grouped.
                        for (int i1 = 0; i1 < gruppenZeiten.Count; i1++)
                        {
                            DateTime untereGrenze = fapHistory.EingetragenAm.Date.AddMinutes(-4);
                            DateTime obereGrenze = fapHistory.EingetragenAm.Date.AddMinutes(+4);
                            gruppenZeit = Convert.ToDateTime(gruppenZeiten[i1]);
                            if (gruppenZeit < obereGrenze && gruppenZeit > untereGrenze)
                            {
                                bereitsGruppiert = true;
                                break;
                            }
                        }
                        if (bereitsGruppiert == false)
                        {
                            // Collects every entry whose time lies within ±4 minutes of the seed,
                            // bounds included. An entry joins when it has this worker's name, or
                            // when it has no worker but the same machine name as the seed, which
                            // requires the seed to have one. For example, with a seed at 08:00, an
                            // entry of this worker at 08:03 joins and one at 08:05 does not.
                            ArrayList zeitfensterEinträge = new ArrayList();
                            for (int i1 = 0; i1 < historyListe.Count; i1++)
                            {
                                PPS.Fertigungsaufträge.FertigungsauftragHistory eintrag = historyListe[i1] as PPS.Fertigungsaufträge.FertigungsauftragHistory;
                                von = eintrag.EingetragenAm.Date.AddMinutes(-4);
                                bis = eintrag.EingetragenAm.Date.AddMinutes(4);
                                if (fapHistory.EingetragenAm.Date >= von && fapHistory.EingetragenAm.Date <= bis)
                                {
                                    if (eintrag.ArbeitskraftName != null)
                                    {
                                        if (eintrag.ArbeitskraftName == Arbeitskraftname)
                                        {
                                            zeitfensterEinträge.Add(eintrag);
                                        }
                                    }
                                    else if (eintrag.Maschinenbezeichung != null)
                                    {
                                        if (wertHistoryMaschinenbezeichnung != "" && eintrag.Maschinenbezeichung == wertHistoryMaschinenbezeichnung)
                                        {
                                            zeitfensterEinträge.Add(eintrag);
                                        }
                                    }
                                }
                            }
                            // Takes the collected entries out of the working list, so they are not
                            // used as seeds or window members again.
                            for (int i1 = 0; i1 < historyListe.Count; i1++)
                            {
                                for (int i2 = 0; i2 < zeitfensterEinträge.Count; i2++)
                                {
                                    if (historyListe[i1] == zeitfensterEinträge[i2])
                                    {
                                        historyListe.RemoveAt(i1);
                                    }
                                }
                            }
                            // Builds the window node and records the seed's time in
                            // `gruppenZeiten`, which the check above compares against.
                            lviGroup.Items.Add(TabelleneintragnachDatum(zeitfensterEinträge, Arbeitskraftname));
                            gruppenZeiten.Add(fapHistory.EingetragenAm.Date);
                            // Setting `i` to −1 makes the loop increment restart the scan at index
                            // 0, because the removals have shifted the indices. When nothing is
                            // left, the loop ends.
                            if (historyListe != null && historyListe.Count > 0)
                                i = -1;
                            else
                                break;
                        }
                    }
                }
            }
            return lviGroup;
        }

        /// <summary>
        /// Builds the history group for one position FapID. It adds one child per distinct worker,
        /// and each child is split into time slots.
        /// </summary>
        private TreeListViewItem Tabelleneintrag(int FapID, ArrayList arrFertigungHistory)
        {
            TreeListViewItem lviGroup = new TreeListViewItem(new string[this.lvHistory.Columns.Count]);
            ArrayList historyListe = new ArrayList();
            ArrayList lviGroupChildIDs = new ArrayList();

            // Keeps only the entries of the requested position; grouping below works on this
            // subset alone.
            for (int n = 0; n < arrFertigungHistory.Count; n++)
            {
                PPS.Fertigungsaufträge.FertigungsauftragHistory h = arrFertigungHistory[n] as PPS.Fertigungsaufträge.FertigungsauftragHistory;
                if (h.FapID == FapID)
                {
                    historyListe.Add(h);
                }
            }

            for (int i = 0; i < historyListe.Count; i++)
            {
                bool bereitsGruppiert = false;

                PPS.Fertigungsaufträge.FertigungsauftragHistory fapHistory = historyListe[i] as PPS.Fertigungsaufträge.FertigungsauftragHistory;
                // Entries without a worker name never start a worker child. They appear only
                // inside a window of a worker whose entries they match.
                if (fapHistory != null && fapHistory.ArbeitskraftName != null)
                {
                    for (int o = 0; o < lviGroupChildIDs.Count; o++)
                    {
                        // Workers already grouped are skipped, so each worker produces exactly one
                        // child; they are told apart by ID, as names can repeat.
                        if (object.Equals(lviGroupChildIDs[o], fapHistory.ArbeitskraftID))
                        {
                            bereitsGruppiert = true;
                            break;
                        }
                    }
                    if (bereitsGruppiert == false)
                    {
                        // A worker whose seed entry fails a filter gets no child, and that
                        // worker's ID is not recorded. A later entry of the same worker that
                        // passes the filters can still create the child.
                        if (this.cobFilterArbeitsgang.SelectedIndex == 0 || fapHistory.FapID == ((FertigungsauftragPosition)this.cobFilterArbeitsgang.SelectedItem).ID)
                        {
                            if (this.ucFilterPersonal.Ressource == null || fapHistory.ArbeitskraftID == ((PPS.Ressourcen.Arbeitskraft)this.ucFilterPersonal.Ressource).ID)
                            {
                                if (this.ucHistoryMaschine.Ressource == null || fapHistory.MaschinenID == ((IDatabaseRow)this.ucHistoryMaschine.Ressource).ID)
                                {
                                    // Only this worker's entries and those without a worker go
                                    // in, so a namesake's entries are not joined to this child.
                                    ArrayList arbeitskraftHistory = new ArrayList();
                                    foreach (PPS.Fertigungsaufträge.FertigungsauftragHistory h in historyListe)
                                    {
                                        if (h.ArbeitskraftName == null || h.ArbeitskraftID == fapHistory.ArbeitskraftID)
                                            arbeitskraftHistory.Add(h);
                                    }
                                    lviGroup.Items.Add(TabellenEintragnachArbeitskraft(arbeitskraftHistory, fapHistory.ArbeitskraftName));
                                    if (fapHistory.ArbeitskraftName != null)
                                    {
                                        lviGroupChildIDs.Add(fapHistory.ArbeitskraftID);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // doppelten Bezeichnungen in der History werden vereinigt
            foreach (TreeListViewItem lvi1 in lviGroup.Items)
            {
                // `lvi1` is a worker child and `lvi2` one of its time windows. The merge works on
                // the rows inside each window.
                foreach (TreeListViewItem lvi2 in lvi1.Items)
                {
                    // A row that has a worker but no machine is never chosen as `i`. Only machine
                    // rows, or rows without a worker, absorb duplicates.
                    for (int i = lvi2.Items.Count - 1; i >= 0; i--)
                    {
                        if (lvi2.Items[i].SubItems[this.chVeranlasst.Index].Text.Trim() != "" && lvi2.Items[i].SubItems[this.chHistoryMaschine.Index].Text.Trim() == "")
                            continue;

                        for (int o = lvi2.Items.Count - 1; o >= 0; o--)
                        {
                            if (o == i)
                                continue;

                            bool equal = true;
                            // Two rows count as equal when every column from index 2 on matches,
                            // apart from the worker and machine columns.
                            for (int headerIndex = 2; headerIndex < lvi2.Items[i].SubItems.Count; headerIndex++)
                            {
                                if (headerIndex == this.chVeranlasst.Index || headerIndex == this.chHistoryMaschine.Index)
                                    continue;

                                if (lvi2.Items[i].SubItems[headerIndex].Text != lvi2.Items[o].SubItems[headerIndex].Text)
                                {
                                    equal = false;
                                    break;
                                }
                            }

                            if (equal)
                            {
                                // On a match, row `i` takes row `o`'s worker text and row `o` is
                                // removed. A worker row and a machine row for the same event thus
                                // become one row showing both. After one merge the search moves on
                                // to the next `i`.
                                lvi2.Items[i].SubItems[this.chVeranlasst.Index].Text = lvi2.Items[o].SubItems[this.chVeranlasst.Index].Text;
                                lvi2.Items.RemoveAt(o);
                                break;
                            }
                        }
                    }
                }
            }
            return lviGroup;
        }
    }
}
