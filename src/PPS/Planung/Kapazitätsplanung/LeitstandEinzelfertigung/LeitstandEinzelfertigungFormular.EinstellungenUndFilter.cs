/*
 * Gives the planning board form its settings, filters and navigation. It assigns column types to
 * each list view, and reads and writes per-user settings, with the month-or-range choice and the
 * bar width packed into one integer. It keeps the four filter checkboxes in valid combinations and
 * maps them to a search type. It steps the month/year selection and loads a production order typed
 * in by number. The isLoading flag stops changes made by code from triggering reloads, geladen
 * lets reloads run only once the form is loaded, and monat/jahr mirror the month and year controls
 * before StatusAuswerten is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Benutzerverwaltung;

using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;

using BelegeModul;
using GeschäftspartnerModul;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;


namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	using LefZuordnung = PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;
    #region LeitstandEinzelfertigungFormular
    /// <summary>
    /// Zusammenfassung für LeitstandFormular.
    /// </summary>
    public partial class LeitstandEinzelfertigungFormular : FenvitoBaseForm, IFertigungsauftragGetter
    {
        // Methoden

        #region InitListViewSort
        private void InitListViewSort()
        {
            // ListViewSortAlle

            // Zuordnungen
            FenvitoColumnTypes[] colTypesZR = new FenvitoColumnTypes[lvZuordnungen.Columns.Count];

            // Each slot is addressed by its column header's Index, so the array has to be sized
            // from Columns.Count, and every header named here must belong to lvZuordnungen. Any
            // slot not assigned keeps the enum's zero value.
            colTypesZR[chZRAuftrag.Index] = FenvitoColumnTypes.String;
            colTypesZR[chZRArtNr.Index] = FenvitoColumnTypes.String;
            colTypesZR[chZRArtBez.Index] = FenvitoColumnTypes.String;
            colTypesZR[chZRFA.Index] = FenvitoColumnTypes.String;
            colTypesZR[chZRPos.Index] = FenvitoColumnTypes.Double;
            colTypesZR[chZRAGNr.Index] = FenvitoColumnTypes.String;
            colTypesZR[chZRAGBez.Index] = FenvitoColumnTypes.String;
            colTypesZR[chZRRüst.Index] = FenvitoColumnTypes.String;
            colTypesZR[chZRKommentar.Index] = FenvitoColumnTypes.String;
            colTypesZR[chZRZeitBrutto.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesZR[chZRZeitNetto.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesZR[chZRKunden.Index] = FenvitoColumnTypes.String;

            // The types are handed to the list view only after every slot has been filled; the
            // same pattern repeats for each list view below.
            lvZuordnungen.SetColumnTypes(colTypesZR);

            // LEF-Zuordnungen
            FenvitoColumnTypes[] colTypesFA = new FenvitoColumnTypes[lvLefZuordnungen.Columns.Count];

            // This array is indexed by the LEF-assignment list's own headers, so its slot
            // positions are unrelated to those of colTypesZR above.
            colTypesFA[chLEFpos.Index] = FenvitoColumnTypes.Double;
            colTypesFA[chLEFarbeitsgang.Index] = FenvitoColumnTypes.Status;
            colTypesFA[chLEFzuordnung.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesFA[chLEFstart.Index] = FenvitoColumnTypes.Status;
            colTypesFA[chLEFende.Index] = FenvitoColumnTypes.Status;
            colTypesFA[chLEFbrutto.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesFA[chLEFnetto.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesFA[chLEFak.Index] = FenvitoColumnTypes.Double;
            colTypesFA[chLEFbezeichnung.Index] = FenvitoColumnTypes.String;

            lvLefZuordnungen.SetColumnTypes(colTypesFA);

            // Meldungen
            FenvitoColumnTypes[] colTypesME = new FenvitoColumnTypes[lvMeldungen.Columns.Count];

            // The message list has four typed columns.
            colTypesME[chFSymbol.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesME[chFText.Index] = FenvitoColumnTypes.String;
            colTypesME[chFArt.Index] = FenvitoColumnTypes.String;
            colTypesME[chFBetroffen.Index] = FenvitoColumnTypes.String;

            lvMeldungen.SetColumnTypes(colTypesME);

            // Fertigungsaufträge
            FenvitoColumnTypes[] colTypesFAuftrag = new FenvitoColumnTypes[lvFA.Columns.Count];

            // The production-order list uses the n2 type for its cost, value and hour columns,
            // TimeSpan for its time and rate columns, and Status for its date columns.
            colTypesFAuftrag[chFA.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesFAuftrag[chFAartikel.Index] = FenvitoColumnTypes.String;
            colTypesFAuftrag[chFAwert.Index] = FenvitoColumnTypes.n2;
            colTypesFAuftrag[chFAkostenPlan.Index] = FenvitoColumnTypes.n2;
            colTypesFAuftrag[chFAkostenIst.Index] = FenvitoColumnTypes.n2;
            colTypesFAuftrag[chFAkostenPlanAnt.Index] = FenvitoColumnTypes.n2;
            colTypesFAuftrag[chFAkostenIstAnt.Index] = FenvitoColumnTypes.n2;
            colTypesFAuftrag[chFAwertIst.Index] = FenvitoColumnTypes.n2;
            colTypesFAuftrag[chFAkhSoll.Index] = FenvitoColumnTypes.n2;
            colTypesFAuftrag[chFAkhIst.Index] = FenvitoColumnTypes.n2;
            colTypesFAuftrag[chFAzeitPlan.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesFAuftrag[chFAzeitIst.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesFAuftrag[chFAkostenRate.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesFAuftrag[chFAzeitRate.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesFAuftrag[chFAbeginn.Index] = FenvitoColumnTypes.Status;
            colTypesFAuftrag[chFAende.Index] = FenvitoColumnTypes.Status;
            colTypesFAuftrag[chFAbeginnIst.Index] = FenvitoColumnTypes.Status;
            colTypesFAuftrag[chFAendeIst.Index] = FenvitoColumnTypes.Status;
            colTypesFAuftrag[chFAzeLäuft.Index] = FenvitoColumnTypes.String;
            colTypesFAuftrag[chFAzn.Index] = FenvitoColumnTypes.String;

            lvFA.SetColumnTypes(colTypesFAuftrag);

            // Arbeitsgänge
            FenvitoColumnTypes[] colTypesAG = new FenvitoColumnTypes[lvAG.Columns.Count];

            // The operation list follows the same typing scheme as the production-order list, with
            // an extra position column typed Double.
            colTypesAG[chAGpos.Index] = FenvitoColumnTypes.Double;
            colTypesAG[chAG.Index] = FenvitoColumnTypes.String;
            colTypesAG[chAGzuordnung.Index] = FenvitoColumnTypes.String;
            colTypesAG[chAGbearbTyp.Index] = FenvitoColumnTypes.String;
            colTypesAG[chAGkostenPlan.Index] = FenvitoColumnTypes.n2;
            colTypesAG[chAGkostenIst.Index] = FenvitoColumnTypes.n2;
            colTypesAG[chAGkostenPlanAnt.Index] = FenvitoColumnTypes.n2;
            colTypesAG[chAGkostenIstAnt.Index] = FenvitoColumnTypes.n2;
            colTypesAG[chAGkhSoll.Index] = FenvitoColumnTypes.n2;
            colTypesAG[chAGkhIst.Index] = FenvitoColumnTypes.n2;
            colTypesAG[chAGzeitSoll.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesAG[chAGzeitIst.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesAG[chAGkostenRate.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesAG[chAGzeitRate.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesAG[chAGbeginn.Index] = FenvitoColumnTypes.Status;
            colTypesAG[chAGende.Index] = FenvitoColumnTypes.Status;
            colTypesAG[chAGbeginnIst.Index] = FenvitoColumnTypes.Status;
            colTypesAG[chAGendeIst.Index] = FenvitoColumnTypes.Status;
            colTypesAG[chAGabgeschlossen.Index] = FenvitoColumnTypes.String;
            colTypesAG[chAGzeLäuft.Index] = FenvitoColumnTypes.String;

            lvAG.SetColumnTypes(colTypesAG);

            // Meilensteine
            FenvitoColumnTypes[] colTypesMO = new FenvitoColumnTypes[lvMO.Columns.Count];

            // The milestone list types the same kinds of columns as the operation list, minus
            // position, name and flags.
            colTypesMO[chMO.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesMO[chMOkostenPlan.Index] = FenvitoColumnTypes.n2;
            colTypesMO[chMOkostenIst.Index] = FenvitoColumnTypes.n2;
            colTypesMO[chMOkhSoll.Index] = FenvitoColumnTypes.n2;
            colTypesMO[chMOkhIst.Index] = FenvitoColumnTypes.n2;
            colTypesMO[chMOzeitSoll.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesMO[chMOzeitIst.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesMO[chMOkostenRate.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesMO[chMOzeitRate.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesMO[chMObeginn.Index] = FenvitoColumnTypes.Status;
            colTypesMO[chMOende.Index] = FenvitoColumnTypes.Status;
            colTypesMO[chMObeginnIst.Index] = FenvitoColumnTypes.Status;
            colTypesMO[chMOendeIst.Index] = FenvitoColumnTypes.Status;

            lvMO.SetColumnTypes(colTypesMO);

            // Belege
            FenvitoColumnTypes[] colTypesBE = new FenvitoColumnTypes[lvBelege.Columns.Count];

            // The document list's first header is cbBelege; its Index is used like that of every
            // other header.
            colTypesBE[cbBelege.Index] = FenvitoColumnTypes.String;
            colTypesBE[chBelegePos.Index] = FenvitoColumnTypes.String;
            colTypesBE[chBelegeKndNr.Index] = FenvitoColumnTypes.String;
            colTypesBE[chBelegeKunde.Index] = FenvitoColumnTypes.String;
            colTypesBE[chBelegeMenge.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesBE[chBelegeEP.Index] = FenvitoColumnTypes.String;
            colTypesBE[chBelegeGP.Index] = FenvitoColumnTypes.String;
            colTypesBE[chBelegeLiefer.Index] = FenvitoColumnTypes.Status;

            lvBelege.SetColumnTypes(colTypesBE);

            // Maschinen
            FenvitoColumnTypes[] colTypesMaschinen = new FenvitoColumnTypes[lvMaschinen.Columns.Count];

            // The machine list types its hour columns as TimeSpan and its cost columns as n2.
            colTypesMaschinen[chSTmaschNr.Index] = FenvitoColumnTypes.Double;
            colTypesMaschinen[chSTmaschBez.Index] = FenvitoColumnTypes.String;
            colTypesMaschinen[chSTsollh.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesMaschinen[chSTplanh.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesMaschinen[chSTplanhbis.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesMaschinen[chSTplanaus.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesMaschinen[chSTisth.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesMaschinen[chSTistaus.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesMaschinen[chSTplanrest.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesMaschinen[chSTprognoseh.Index] = FenvitoColumnTypes.TimeSpan;
            colTypesMaschinen[chSTsollk.Index] = FenvitoColumnTypes.n2;
            colTypesMaschinen[chSTsollks.Index] = FenvitoColumnTypes.n2;
            colTypesMaschinen[chSTplanks.Index] = FenvitoColumnTypes.n2;
            colTypesMaschinen[chSTprogks.Index] = FenvitoColumnTypes.n2;

            lvMaschinen.SetColumnTypes(colTypesMaschinen);

        }
        #endregion InitListViewSort

        #region NutzerEinstellungen
        /// <summary>
        /// Enthält die aktuellen Nutzereinstellungen.
        /// </summary>
        public LeitstandEFNutzereinstellungen NutzerEinstellungen
        {
            get { return userSettings; }
        }
        #endregion NutzerEinstellungen

        #region BenutzereinstellungenLaden (override)
        /// <summary>
        /// Lädt die Benutzerspezifischen Einstellungen aus der Datenbank.
        /// </summary>
        protected override void BenutzereinstellungenLaden()
        {
            // The base form loads its own settings first; the form-specific keys below are read
            // after it.
            base.BenutzereinstellungenLaden();

            // Defaults to 4 when nothing is stored. The value is used later as an index into
            // Anzeigemodus.GetAnzeigeModi(), so it has to be a valid position in that list.
            zeitskalenAuflösungIndex = Benutzerverwaltung.User.Current.GetIntValue(this.GetType(), "LEFzeitskalenaufl", 4);
            // The value is a bit set: bit 1 means month mode, and bit 2 means narrow bars. For
            // example, a stored 3 selects month mode with narrow bars, and 0 selects the from/to
            // range with wide bars.
            int parameter = Benutzerverwaltung.User.Current.GetIntValue(this.GetType(), "LEFparameter", 0);

            // rbMonat
            rbMonat.Checked = ((parameter & 1) == 1);
            // Both radio buttons are set explicitly, so exactly one of them ends up checked.
            rbVonBis.Checked = !rbMonat.Checked;

            // Balkenbreite
            panelZeichenbereich.BreiteBalken = (!((parameter & 2) == 2));

            // dtZeitVon dtZeitBis
            voreinstVon = Benutzerverwaltung.User.Current.GetDateValue(this.GetType(), "LEFvon", DateTime.MinValue);
            // DateTime.MinValue is the default when no date is stored. The dates go into
            // voreinstVon/voreinstBis and are not written directly to the date pickers.
            voreinstBis = Benutzerverwaltung.User.Current.GetDateValue(this.GetType(), "LEFbis", DateTime.MinValue);
        }
        #endregion BenutzereinstellungenLaden

        #region BenutzereinstellungenSpeichern (override)
        /// <summary>
        /// Speichert die Benutzerspezifischen Einstellungen in der Datenbank.
        /// </summary>
        protected override void BenutzereinstellungenSpeichern()
        {
            // The base form saves its own settings first, matching the order used in
            // BenutzereinstellungenLaden.
            base.BenutzereinstellungenSpeichern();

            // The bit set is built from zero so that it holds exactly the bits
            // BenutzereinstellungenLaden decodes. For example, month mode with wide bars gives 1,
            // and range mode with narrow bars gives 2.
            int parameter = 0;

            // rbMonat
            if (rbMonat.Checked)
                parameter |= 1;

            // Balkenbreite
            if (!panelZeichenbereich.BreiteBalken)
                parameter |= 2;

            // The same keys and the same type are used as in BenutzereinstellungenLaden, so the
            // values round-trip.
            Benutzerverwaltung.User.Current.SetIntValue(this.GetType(), "LEFparameter", parameter);
            Benutzerverwaltung.User.Current.SetIntValue(this.GetType(), "LEFzeitskalenaufl", zeitskalenAuflösungIndex);

            // The dates saved are the pickers' current values; on the next load they come back as
            // voreinstVon/voreinstBis.
            Benutzerverwaltung.User.Current.SetDateValue(this.GetType(), "LEFvon", dtZeitVon.Value);
            Benutzerverwaltung.User.Current.SetDateValue(this.GetType(), "LEFbis", dtZeitBis.Value);

        }
        #endregion BenutzereinstellungenSpeichern

        #region ResetDragDrop
        /// <summary>
        /// Leaves drag mode, clears the dragged item, the cursor and the start point, and may hand
        /// the dragged item's first assignment on as the current one.
        /// </summary>
        internal void ResetDragDrop()
        {
            DragDropMode = false;
            // The checks run in order, guarding against a null item, a null list and an empty list
            // before [0] is read. If any check fails, or gross minutes can't be determined,
            // AktuelleZuordnung keeps its previous value.
            if (LEFdragDropItem != null && LEFdragDropItem.LEFzuordnungen != null && LEFdragDropItem.LEFzuordnungen.Count > 0 && LEFdragDropItem.LEFzuordnungen[0].BruttoMinutenBestimmbar)
                AktuelleZuordnung = LEFdragDropItem.LEFzuordnungen[0];
            // The item is cleared only after its first assignment has been read above.
            LEFdragDropItem = null;
            Cursor = Cursors.Default;
            dragStartPoint = new Point(0, 0);
        }
        #endregion ResetDragDrop

        // Eigenschaften

        #region Datensatz
        /// <summary>
        /// Bei diesem Formular leer lassen! Das Basisformular greift direkt darauf zu. 
        /// </summary>
        protected override WindowsControlLibrary.IDatensatz Datensatz
        {
            get { return null; }
        }
        #endregion Datensatz

        #region tabAuswertungOderStatusAktiv
        /// <summary>
        /// Switches between the collapsed layout for the evaluation/status tabs and the normal
        /// layout with footer and splitters.
        /// </summary>
        private bool tabAuswertungOderStatusAktiv
        {
            get { return tabAuswertungOderStatusAktivBool; }
            set
            {
                // Returning early on an unchanged value matters. A second true would otherwise
                // store the already-collapsed footer height of 0, and the next false would then
                // restore 0.
                if (value == tabAuswertungOderStatusAktivBool)
                    return;

                tabAuswertungOderStatusAktivBool = value;
                if (value)
                {
                    // The heights are saved before collapsing so the false branch can restore
                    // them. gbTop's height is saved and restored even though this branch doesn't
                    // change it.
                    panelFooterHeight = panelFooter.Height;
                    gbTopHeight = gbTop.Height;
                    panelFooter.Height = 0;
                    splitterBottom.Height = 1;
                    splitterTop.Height = 1;
                    splitterBottom.Enabled = false;
                    splitterTop.Enabled = false;
                    splitterBottom.BalkenZeichnen = false;
                    splitterTop.BalkenZeichnen = false;
                }
                else
                {
                    // Restores the saved heights, sets both splitters back to 14 pixels,
                    // re-enables them, and redraws them with their bars.
                    panelFooter.Height = panelFooterHeight;
                    gbTop.Height = gbTopHeight;
                    splitterBottom.Height = 14;
                    splitterTop.Height = 14;
                    splitterBottom.Enabled = true;
                    splitterTop.Enabled = true;
                    splitterBottom.BalkenZeichnen = true;
                    splitterTop.BalkenZeichnen = true;
                    splitterBottom.Refresh();
                    splitterTop.Refresh();
                }

                // The resize handlers are called directly with null arguments to redo the layout,
                // so they must not rely on sender or e.
                LeitstandEinzelfertigungFormular_Resize(null, null);
                panelAll_Resize(null, null);
            }
        }
        #endregion tabAuswertungOderStatusAktiv

        #region Suchtyp
        internal LEFsuchtyp Suchtyp
        {
            // Maps the four filter checkboxes to a search type. If AN is checked and FA is not,
            // the result is ANGEBOTE and the status boxes are ignored. If AN is unchecked, FA is
            // not read at all. For example, AN, FA and Abg checked with NichtAbg unchecked gives
            // ALLES_ABGESCHLOSSEN.
            get
            {
                if (cbFilterAN.Checked)
                {
                    if (cbFilterFA.Checked)
                    {
                        if (cbFilterAbg.Checked)
                        {
                            if (cbFilterNichtAbg.Checked)
                                return LEFsuchtyp.ALLES;
                            else
                                return LEFsuchtyp.ALLES_ABGESCHLOSSEN;
                        }
                        else
                        {
                            // NichtAbg is not read here. While FA is checked, the checkbox
                            // handlers keep at least one of Abg and NichtAbg checked.
                            return LEFsuchtyp.ALLES_NICHT_ABGESCHLOSSEN;
                        }
                    }
                    else
                    {
                        return LEFsuchtyp.ANGEBOTE;
                    }
                }
                else
                {
                    // With AN unchecked, the handlers force FA on, so only the two status boxes
                    // decide. Abg unchecked gives AUFTRÄGE_NICHT_ABGESCHLOSSEN, whatever NichtAbg
                    // holds.
                    if (cbFilterAbg.Checked)
                    {
                        if (cbFilterNichtAbg.Checked)
                            return LEFsuchtyp.AUFTRÄGE;
                        else
                            return LEFsuchtyp.AUFTRÄGE_ABGESCHLOSSEN;
                    }
                    else
                        return LEFsuchtyp.AUFTRÄGE_NICHT_ABGESCHLOSSEN;
                }
            }
        }
        #endregion Suchtyp

        #region AktuelleZuordnung
        internal PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung.LEFzuordnung AktuelleZuordnung
        {
            get { return aktuelleZuordnung; }
            set
            {
                aktuelleZuordnung = value;
                // The search button is enabled only for a non-null assignment whose gross minutes
                // can be determined. The button on the next line depends only on geladen, not on
                // the value.
                buAuswahlFinden.Enabled = aktuelleZuordnung != null && aktuelleZuordnung.BruttoMinutenBestimmbar;
                buAuftragJetzt.Enabled = geladen;
            }
        }
        #endregion AktuelleZuordnung

        #region Geladen
        internal bool Geladen
        {
            get { return geladen; }
        }
        #endregion Geladen

        #region AnzeigeModus
        /// <summary>
        /// Aktuelle Zeitempfindlichkeit des Panels.
        /// </summary>
        public PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Anzeigemodus.Art AnzeigeModus
        {
            // zeitskalenAuflösungIndex selects from the list returned by GetAnzeigeModi, and the
            // entry is cast to Anzeigemodus.Art; the stored index has to stay within that list.
            get { return (Anzeigemodus.Art)PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Anzeigemodus.GetAnzeigeModi()[zeitskalenAuflösungIndex]; }
        }
        #endregion AnzeigeModus

        #region SprungIntervalInMin
        private int SprungIntervalInMin
        {
            get
            {
                // Gives the step width in minutes for the current display mode. For example,
                // Tag_groß gives 6*60 = 360, and Woche_groß gives 7*12*60 = 5040, which is three
                // and a half days. Any mode not listed falls to the default of 10080 minutes, one
                // week.
                switch (AnzeigeModus)
                {
                    case Anzeigemodus.Art.Stunde_groß:
                        return 1 * 60;
                    case Anzeigemodus.Art.Stunde_klein:
                        return 2 * 60;
                    case Anzeigemodus.Art.Tag_groß:
                        return 6 * 60;
                    case Anzeigemodus.Art.Tag_klein:
                        return 24 * 60;
                    case Anzeigemodus.Art.Woche_groß:
                        return 7 * 12 * 60;
                    default:
                        return 7 * 24 * 60;
                }
            }
        }
        #endregion SprungIntervalInMin

        #region SuchKundeID
        /// <summary>
        /// Hiermit kann das Suchfilter von außen gesetzt werden.
        /// </summary>
        public int SuchKundeID
        {
            get
            {
                // The cast to object forces a plain reference comparison with null, bypassing any
                // overloaded == on the type of Kunde. The result 0 means no customer filter.
                if ((object)ucKunde.Kunde != null)
                    return ((Geschäftspartner)ucKunde.Kunde).ID;
                else
                    return 0;
            }
        }
        #endregion SuchKundeID

        #region SuchArbeitsgangID
        /// <summary>
        /// Hiermit kann das Suchfilter von außen gesetzt werden.
        /// </summary>
        public int SuchArbeitsgangID
        {
            get
            {
                if (ucArbeitsgang.Arbeitsgang != null)
                    return ucArbeitsgang.Arbeitsgang.ID;
                else
                    return 0;
            }
        }
        #endregion SuchArbeitsgangID

        #region SuchVarianteID
        /// <summary>
        /// Hiermit kann das Suchfilter von außen gesetzt werden.
        /// </summary>
        public int SuchVarianteID
        {
            get
            {
                // Returns 0 if the technology, its base article or its default variant is missing,
                // so the chain is never dereferenced through null.
                if (ucTechnologie.Technologie != null && ucTechnologie.Technologie.BasisArtikel != null && ucTechnologie.Technologie.BasisArtikel.DefaultVariante != null)
                    return ucTechnologie.Technologie.BasisArtikel.DefaultVariante.ID;
                else
                    return 0;
            }
        }
        #endregion SuchVarianteID
        // Ereignisse

        #region OnClosing (override)
        /// <summary>
        /// Das tabControl wird auf erste Seite gestellt.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // The tab page is reset before the base closing logic runs.
            tabControl.SelectedIndex = 0;
            base.OnClosing(e);
        }
        #endregion OnClosing

        #region RefreshPanel
        private void RefreshPanel(object sender, EventArgs e)
        {
            panelZeichenbereich.Refresh();
        }
        #endregion RefreshPanel

        #region lvZuordnungen_ItemActivate   nicht im Designer
        private void lvZuordnungen_ItemActivate(object sender, EventArgs e)
        {
            // Activating an item starts editing only while editiermodus is set; otherwise
            // activation does nothing.
            if (editiermodus)
                Bearbeiten();
        }
        #endregion lvZuordnungen_ItemActivate

        #region cbFilterAbg_CheckedChanged
        private void cbFilterAbg_CheckedChanged(object sender, EventArgs e)
        {
            // While FA is checked, at least one status box has to stay checked, so unchecking Abg
            // re-checks NichtAbg. isLoading is set around that change so the other handler doesn't
            // reload, and the previous flag is put back rather than false, which keeps an outer
            // suppression in force.
            if (!cbFilterAbg.Checked && !cbFilterNichtAbg.Checked && cbFilterFA.Checked)
            {
                bool wasLoading = isLoading;
                isLoading = true;
                cbFilterNichtAbg.Checked = true;
                isLoading = wasLoading;
            }

            // Reloads only for a user change once the form is loaded, and at most once per click.
            if (!isLoading && geladen)
                Neuladen();
        }
        #endregion cbFilterAbg_CheckedChanged

        #region cbFilterNichtAbg_CheckedChanged
        private void cbFilterNichtAbg_CheckedChanged(object sender, EventArgs e)
        {
            // Mirrors cbFilterAbg_CheckedChanged: while FA is checked, unchecking NichtAbg
            // re-checks Abg.
            if (!cbFilterAbg.Checked && !cbFilterNichtAbg.Checked && cbFilterFA.Checked)
            {
                bool wasLoading = isLoading;
                isLoading = true;
                cbFilterAbg.Checked = true;
                isLoading = wasLoading;
            }

            if (!isLoading && geladen)
                Neuladen();
        }
        #endregion cbFilterNichtAbg_CheckedChanged

        #region cbFilterAN_CheckedChanged
        private void cbFilterAN_CheckedChanged(object sender, EventArgs e)
        {
            // At least one of AN and FA must stay checked, so unchecking AN while FA is off turns
            // FA back on. The resulting cbFilterFA_CheckedChanged runs with isLoading set and
            // doesn't reload.
            if (!cbFilterFA.Checked && !cbFilterAN.Checked)
            {
                bool wasLoading = isLoading;
                isLoading = true;
                cbFilterFA.Checked = true;
                isLoading = wasLoading;
            }

            // nicht bei Protected ausführen, da es intern auf geändert gesetzt wird
            // und somit erneut würde (hängt dann im Programm!))
            if (!isLoading && !cbFilterAN.Protected && geladen)
                Neuladen();
        }
        #endregion cbFilterAN_CheckedChanged

        #region cbFilterFA_CheckedChanged
        private void cbFilterFA_CheckedChanged(object sender, EventArgs e)
        {
            // The whole body runs under isLoading so that the cascaded Checked changes on the
            // other boxes don't each trigger a reload.
            bool wasLoading = isLoading;
            isLoading = true;

            // With FA off, AN is forced on, and both status boxes are cleared and locked, so
            // Suchtyp yields ANGEBOTE.
            if (!cbFilterFA.Checked)
            {
                if (!cbFilterAN.Checked)
                    cbFilterAN.Checked = true;
                cbFilterAbg.Checked = false;
                cbFilterNichtAbg.Checked = false;
                cbFilterAbg.Protected = true;
                cbFilterNichtAbg.Protected = true;
            }
            else
                if (!cbFilterAbg.Checked && !cbFilterNichtAbg.Checked)
                {
                    // Turning FA on with both status boxes clear checks and unlocks both, so
                    // Suchtyp yields ALLES. Since turning FA off clears both boxes, turning it
                    // back on normally lands in this branch.
                    cbFilterNichtAbg.Checked = true;
                    cbFilterAbg.Checked = true;
                    cbFilterAbg.Protected = false;
                    cbFilterNichtAbg.Protected = false;
                }
            // The flag is restored before the check below, so a user click reloads here once,
            // after all the cascaded changes.
            isLoading = wasLoading;

            // nicht bei Protected ausführen, da es intern auf geändert gesetzt wird
            // und somit erneut würde (hängt dann im Programm!))
            if (!isLoading && !cbFilterFA.Protected && geladen)
                Neuladen();
        }
        #endregion cbFilterFA_CheckedChanged

        #region rbAuftragEingabe_CheckedChanged
        private void rbAuftragEingabe_CheckedChanged(object sender, EventArgs e)
        {
            // The branch runs only in editiermodus. Only the order selector stays editable, and
            // the offer selection and the production-order text are cleared so that just one
            // search input holds a value.
            if (rbAuftragEingabe.Checked && editiermodus)
            {
                ucAufträge.Protected = false;
                ucAngebote.Protected = true;
                tbFaEingabe.Protected = true;
                buFaEingabe.Enabled = false;
                tbFaEingabe.Text = "";
                ucAngebote.Beleg = (IBeleg)null;
            }
        }
        #endregion rbAuftragEingabe_CheckedChanged

        #region rbAngebotEingabe_CheckedChanged
        private void rbAngebotEingabe_CheckedChanged(object sender, EventArgs e)
        {
            // Mirrors rbAuftragEingabe_CheckedChanged, with only the offer selector left editable.
            if (rbAngebotEingabe.Checked && editiermodus)
            {
                ucAngebote.Protected = false;
                ucAufträge.Protected = true;
                tbFaEingabe.Protected = true;
                buFaEingabe.Enabled = false;
                ucAufträge.Beleg = (IBeleg)null;
                tbFaEingabe.Text = "";
            }
        }
        #endregion rbAngebotEingabe_CheckedChanged

        #region rbFaEingabe_CheckedChanged
        private void rbFaEingabe_CheckedChanged(object sender, EventArgs e)
        {
            // Unlike the other two input modes, this one is not gated by editiermodus. Both
            // document selectors are locked and cleared, and the number box and its button are
            // enabled.
            if (rbFaEingabe.Checked)
            {
                ucAngebote.Protected = true;
                ucAufträge.Protected = true;
                tbFaEingabe.Protected = false;
                buFaEingabe.Enabled = true;
                ucAufträge.Beleg = (IBeleg)null;
                ucAngebote.Beleg = (IBeleg)null;
            }
        }
        #endregion rbFaEingabe_CheckedChanged

        #region cobMonat2_SelectedIndexChanged
        private void cobMonat2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Changes made by code under isLoading are ignored.
            if (isLoading)
                return;

            // If nothing is selected, the stored month is put back. monat is 1-based and
            // SelectedIndex is 0-based, so month 3 is index 2. isLoading stops the reset from
            // re-entering this handler.
            if (cobMonat2.SelectedIndex == -1)
            {
                isLoading = true;
                cobMonat2.SelectedIndex = monat - 1;
                isLoading = false;
                return;
            }

            monat = cobMonat2.SelectedIndex + 1;

            StatusAuswerten();
        }
        #endregion cobMonat2_SelectedIndexChanged

        #region tbJahr2_Leave
        private void tbJahr2_Leave(object sender, System.EventArgs e)
        {
            if (isLoading)
                return;

            // A year outside the MINDATE..MAXDATE year range reverts the box to the last valid
            // jahr without re-evaluating.
            if (tbJahr2.Value < LeitstandEF.MINDATE.Year || tbJahr2.Value > LeitstandEF.MAXDATE.Year)
            {
                isLoading = true;
                tbJahr2.Value = jahr;
                isLoading = false;
                return;
            }

            jahr = tbJahr2.Value;

            StatusAuswerten();
        }
        #endregion tbJahr2_Leave

        #region buMonatZurück_Click
        private void buMonatZurück_Click(object sender, System.EventArgs e)
        {
            // isLoading makes cobMonat2_SelectedIndexChanged return at once while this method
            // changes the selection. The flag is set back to false at the end, not to an earlier
            // value.
            isLoading = true;
            bool valueChanged = true;

            // An out-of-range year, or a missing month, is first set from the database
            // connection's current date, with the year clamped into range. valueChanged then stays
            // false, so that click only normalizes and doesn't step.
            if (tbJahr2.Value < LeitstandEF.MINDATE.Year || tbJahr2.Value > LeitstandEF.MAXDATE.Year)
            {
                tbJahr2.Value = System.Math.Max(LeitstandEF.MINDATE.Year, System.Math.Min(LeitstandEF.MAXDATE.Year, Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime().Year));
                valueChanged = false;
            }

            if (cobMonat2.SelectedIndex == -1)
            {
                cobMonat2.SelectedIndex = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime().Month - 1;
                valueChanged = false;
            }

            // Steps back one month unless the selection is already January of the MINDATE year.
            // For example, January of one year goes to December of the year before, and March goes
            // to February of the same year.
            if (valueChanged == true)
                if (tbJahr2.Value != LeitstandEF.MINDATE.Year || cobMonat2.SelectedIndex != 0)
                    if (cobMonat2.SelectedIndex == 0)
                    {
                        cobMonat2.SelectedIndex = 11;
                        tbJahr2.Value--;
                    }
                    else
                        cobMonat2.SelectedIndex--;

            // The fields are synced from the controls, which may now hold either a stepped value
            // or a normalized one.
            monat = cobMonat2.SelectedIndex + 1;
            jahr = tbJahr2.Value;
            isLoading = false;

            StatusAuswerten();
        }
        #endregion buMonatZurück_Click

        #region buMonatVor_Click
        private void buMonatVor_Click(object sender, System.EventArgs e)
        {
            isLoading = true;
            bool valueChanged = true;

            // Applies the same normalization as buMonatZurück_Click: the database date clamped
            // into the allowed years, with no step on that click.
            if (tbJahr2.Value < LeitstandEF.MINDATE.Year || tbJahr2.Value > LeitstandEF.MAXDATE.Year)
            {
                tbJahr2.Value = System.Math.Max(LeitstandEF.MINDATE.Year, System.Math.Min(LeitstandEF.MAXDATE.Year, Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime().Year));
                valueChanged = false;
            }

            if (cobMonat2.SelectedIndex == -1)
            {
                cobMonat2.SelectedIndex = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime().Month - 1;
                valueChanged = false;
            }

            // Steps forward one month unless the selection is already December of the MAXDATE
            // year. For example, December goes to January of the next year, and June goes to July.
            if (valueChanged == true)
                if (tbJahr2.Value != LeitstandEF.MAXDATE.Year || cobMonat2.SelectedIndex != 11)
                    if (cobMonat2.SelectedIndex == 11)
                    {
                        cobMonat2.SelectedIndex = 0;
                        tbJahr2.Value++;
                    }
                    else
                        cobMonat2.SelectedIndex++;

            // monat is stored 1-based from the 0-based index before StatusAuswerten runs.
            monat = cobMonat2.SelectedIndex + 1;
            jahr = tbJahr2.Value;
            isLoading = false;

            StatusAuswerten();
        }
        #endregion buMonatVor_Click

        #region lvLefZuordnungen_SelectedIndexChanged
        private void lvLefZuordnungen_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A fresh LEFzuordnung is built from the ID of the selected item's tag instead of
            // reusing the tag object. If the record no longer exists, the selection is cleared,
            // and the number-input and document-selection handlers are rerun with null arguments.
            if (lvLefZuordnungen.SelectedItems.Count > 0 && lvLefZuordnungen.SelectedItems[0].Tag != null)
            {
                try
                {
                    AktuelleZuordnung = new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung.LEFzuordnung(((LefZuordnung.LEFzuordnung)lvLefZuordnungen.SelectedItems[0].Tag).ID, (SortedList<int, LEFfehlerArbeitsgang>)null, (IFertigungsauftragGetter)this, userSettings);
                }
                catch (FenvitoRecordNotFoundException)
                {
                    AktuelleZuordnung = null;
                    // The null sender makes tbFaEingabe_Leave skip its unchanged-number shortcut,
                    // so it reloads the list.
                    tbFaEingabe_Leave(null, null);
                    ucAngebote_AuswahlGeändert(null, null);
                    ucAufträge_AuswahlGeändert(null, null);
                }
            }

            // The button states are set again here because, when nothing is selected, the
            // AktuelleZuordnung setter is not called.
            buAuswahlFinden.Enabled = aktuelleZuordnung != null && aktuelleZuordnung.BruttoMinutenBestimmbar;
            buAuftragJetzt.Enabled = geladen;

            UpdateButtons();
        }
        #endregion lvLefZuordnungen_SelectedIndexChanged

        #region tbFaEingabe_Leave
        private void tbFaEingabe_Leave(object sender, System.EventArgs e)
        {
            // Input is ignored while the number box is locked, that is, when offer or order input
            // is active.
            if (tbFaEingabe.Protected)
                return;

            sucheAktualisieren = false;

            // tbFaText holds the last number that was accepted and formatted, and it is compared
            // with the new input.
            int FAnr = Parse(tbFaText);

            int FAnrNeu = Parse(tbFaEingabe.Text);

            // If the number is unchanged after a real focus change, the formatted text is put back
            // and the list is kept. A null sender, used for calls from code, always goes on to
            // reload.
            if (FAnrNeu == FAnr && sender != null)
            {
                tbFaEingabe.Text = tbFaText;
                return;
            }

            // The list is cleared before the empty and failure paths below, so none of them leaves
            // stale rows.
            lvLefZuordnungen.Items.Clear();

            // A number of 0 clears the order and both texts, leaving the list empty.
            if (FAnrNeu == 0)
            {
                aktAuftrag = null;
                tbFaEingabe.Text = "";
                tbFaText = "";
                return;
            }

            try
            {
                // The order is loaded by number, and both texts become its VolleNummer, so the
                // next Leave compares against the formatted number.
                aktAuftrag = new PPS.Fertigungsaufträge.Fertigungsauftrag(FAnrNeu, false);

                tbFaEingabe.Text = aktAuftrag.VolleNummer;
                tbFaText = aktAuftrag.VolleNummer;
                FillLvLefZuordnungen(LefZuordnung.LEFfertigungsauftragInfo.GetInfo(aktAuftrag.ID, this, true, userSettings));
            }
            catch (Exception ex)
            {
                // Any failure clears the order and both texts, leaves the list empty, and shows
                // the exception message under the form's title.
                aktAuftrag = null;
                tbFaEingabe.Text = "";
                tbFaText = "";
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion tbFaEingabe_Leave
    }
    #endregion LeitstandEinzelfertigungFormular
}
