/*
 * Shows the result of a cost calculation for one quantity tier as a tree. Work steps sit at the
 * top level, and each has rows beneath it for fixed costs, setter and processor resources,
 * materials, assemblies and outsourced work. Each assembly repeats the pattern with its own work
 * steps, one level deeper. Init is the entry point: it clears the tree and the supplier cache,
 * reruns the calculation, formats the four cost factors into fields, and then calls AppendAG for
 * each unlocked work step. AppendAG fans out to the other Append methods, and each of them builds
 * one row, fills cells by column index and hangs the row under the parent it is given. If the
 * calculation cannot be rerun, a notice label takes the tree's place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Ressourcen.Hilfsklassen;
using PPS.Enumerations;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary;
using Fenvito.Globalization;
using PPS.Planung.Technologien.Kalkulation2.Datenklassen;

namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
    /// <summary>
    /// Every row is filled by writing to SubItems at a column header's Index. The index follows the
    /// order in which InitializeComponent adds the columns. DisplayIndex only changes where a
    /// column appears on screen, so reordering the display does not move any data.
    /// </summary>
    public class KalkulationErgebnisControl : System.Windows.Forms.UserControl
    {
        #region Variable

        /// <summary>
        /// InitializeComponent sets this as the tree's comparer, on column 0 in ascending order.
        /// Rows still keep their insertion order, because sorting is switched off both on the tree
        /// and on every row collection the Append methods create.
        /// </summary>
        private System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer
            treeListViewItemCollectionComparer1;
        /// <summary>
        /// This is the result tree, exposed through the TreeListView property. Init hides it and
        /// shows label1 whenever the calculation cannot be rerun.
        /// </summary>
        private KalkulationErgebnisTreeView tlvErgebnis;
        /// <summary>
        /// This is the first column, index 0, which carries the tree structure. None of the Append
        /// methods writes text into it.
        /// </summary>
        private ColumnHeader chTree;
        private ColumnHeader chBezeichnung;
        private ColumnHeader chTyp;
        private ColumnHeader chBeschreibung;
        /// <summary>
        /// This container is created in InitializeComponent and released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ColumnHeader chKostenGesamt;
        private ColumnHeader chNummer;
        private ColumnHeader chDurchlaufzeit;
        private ColumnHeader chKostenStück;
        private ColumnHeader chBearbZeit;
        private ColumnHeader chStückzeit;
        private ColumnHeader chKostenfaktor;
        private ColumnHeader chFixeKosten;
        /// <summary>
        /// This is the notice shown in place of the tree. Its text is set in InitializeComponent
        /// and starts hidden.
        /// </summary>
        private Label label1;
        /// <summary>
        /// Init sets this and the next three fields on each successful call, and the row builders
        /// read them for the cost factor column. They stay null until the first successful Init, so
        /// rows built before then would show an empty factor.
        /// </summary>
        string faktorFL;
        string faktorMat;
        string faktorPer;
        string faktorRes;
        #endregion

        #region Properties

        /// <summary>
        /// Returns the same tree instance for the whole life of the control, so callers can work on
        /// the rows Init has built.
        /// </summary>
        public KalkulationErgebnisTreeView TreeListView
        {
            get { return this.tlvErgebnis; }
        }

        #endregion
        #region Konstruktor

        /// <summary>
        /// Only builds the layout. The tree stays empty until Init is called.
        /// </summary>
        public KalkulationErgebnisControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Builds the tree for one quantity tier, using the KMS tier's lower quantity as the start
        /// quantity for unit values.
        /// </summary>
        public void Init(KalkMengenStaffel kms, Kalkulation.Kalkulation kalkulation)
        {
            // The tree and the supplier cache are cleared first, so no rows or supplier data from
            // an earlier call are left over.
            this.tlvErgebnis.Empty();
            // The cache is cleared through a call on its type rather than on an instance. It is
            // therefore not owned by this control, and clearing it here also empties it for any
            // other code that reads it.
            KalkulationLieferantenCache.ClearCache();
            // If the calculation cannot be run again, for example for old calculations, only the
            // notice is shown instead of the tree.
            if (!Kalkulator.KalkulierenOptional(kms, kalkulation, false, null, null, true))
            {
                // The tree has already been emptied above, so hiding it leaves no stale rows
                // behind. A later successful call shows the tree again.
                this.tlvErgebnis.Visible = false;
                this.label1.Visible = true;
                return;
            }
            // The factors are formatted once per call and reused by every row that shows a cost
            // factor.
            this.faktorFL = "" + Math.Round(kalkulation.FaktorFremdleistung, 4) + " %";
            // Example: a material factor of 12.345678 rounds to 12.3457 and shows as "12.3457 %".
            // The conversion to text uses the current culture, so the decimal separator can
            // differ.
            this.faktorMat = "" + Math.Round(kalkulation.FaktorMaterial, 4) + " %";
            this.faktorPer = "" + Math.Round(kalkulation.FaktorPersonal, 4) + " %";
            this.faktorRes = "" + Math.Round(kalkulation.FaktorRessourcen, 4) + " %";
            // Visibility is reset explicitly, because an earlier failed call may have hidden the
            // tree and shown the notice.
            this.tlvErgebnis.Visible = true;
            this.label1.Visible = false;
            // Rows stay in insertion order, which follows the order of the calculation basis.
            this.tlvErgebnis.Items.Sortable = false;
            // Work steps locked for calculation are left out, both here and in assemblies.
            foreach (KalkAGGrundlagen vorgAG in kalkulation.KalkulationsGrundlagen)
            {
                // Top-level steps get no parent row, the calculation's lot size, and kms.MengeAb
                // as the start quantity. AppendAG divides by that start quantity to get the unit
                // cost and unit time of each top-level step.
                if (!vorgAG.Kalkulationssperre)
                    this.AppendAG(vorgAG,
                                                   null,
                                                   kalkulation.Losgröße,
                                                   kms.MengeAb,
                                                   kalkulation);
            }
            // The whole tree is expanded only after all rows have been added.
            this.tlvErgebnis.ExpandAll();
        }

        /// <summary>
        /// Only empties the tree. The visibility of the tree and label, the supplier cache and the
        /// factor fields are all left as they are.
        /// </summary>
        public void Clear()
        {
            this.tlvErgebnis.Empty();
        }

        /// <summary>
        /// Adds a work step row, either at the top level or under an assembly. Its fixed costs,
        /// resources, materials, assemblies and outsourced work go underneath, in that order.
        /// </summary>
        void AppendAG(KalkAGGrundlagen kalkAGGrundl,
                      TreeListViewItem tlviParent,
                      WertEinheit losgroesse,
                      WertEinheit oberMenge, Kalkulation.Kalkulation kalkulation)
        {
            // The row gets one empty string per column, so every SubItems index used below exists.
            // Adding a column in InitializeComponent enlarges this array automatically.
            TreeListViewItem tlviAG = new TreeListViewItem(new string[this.tlvErgebnis.Columns.Count]);

            // Switching sorting off on each row's own collection keeps its child rows in the order
            // the Append calls add them.
            tlviAG.Items.Sortable = false;
            // The type label is passed through Translate, but the scrap text in the description
            // below is not.
            tlviAG.SubItems[this.chTyp.Index].Text = Sprachtools.Translate("Arbeitsgang");
            tlviAG.SubItems[this.chNummer.Index].Text = kalkAGGrundl.Nummer;
            tlviAG.SubItems[this.chBezeichnung.Index].Text = kalkAGGrundl.Bezeichnung;
            // A start quantity of zero is treated as 1, so the unit cost equals the total cost
            // instead of failing on division by zero.
            decimal _stückKosten = kalkAGGrundl.Kosten / (oberMenge.Wert == 0 ? 1 : oberMenge.Wert);
            // Example: costs of 150 with a start quantity of 20 give a unit cost of 7.5. The value
            // is formatted with EinzelpreiseNKS_PPS decimal places and put into the "{0} €"
            // pattern.
            tlviAG.SubItems[this.chKostenStück.Index].Text = Sprachtools.Translate("{0} €", _stückKosten.ToString("n"+FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS));
            // These three times are declared without values. Every branch below assigns both lead
            // time and processing time, and the unit time is derived after the branches.
            WertEinheit _tADurchlauf;
            WertEinheit _tABearbeitung;
            WertEinheit _tAStück;

            if (kalkAGGrundl.KalkFremdleistung == null)
            {
                // Example, with all times in minutes: 10 runs at a machine unit time of 2, plus 15
                // set-up, 5 waiting and 3 transport, give a lead time of 43 and a processing time
                // of 20.
                if (kalkAGGrundl.TSMaschine.Wert != 0)
                {
                    // The lead time is runs times unit time, plus set-up, waiting and transport
                    // time. Machine unit time takes precedence, and labour unit time is used only
                    // when TSMaschine is zero.
                    _tADurchlauf   =    kalkAGGrundl.MengeAGSoll * kalkAGGrundl.TSMaschine + kalkAGGrundl.TA + kalkAGGrundl.Wartezeit + kalkAGGrundl.Transportzeit;
                    // Processing time counts only runs times unit time. Set-up, waiting and
                    // transport time appear only in the lead time.
                    _tABearbeitung = kalkAGGrundl.MengeAGSoll * kalkAGGrundl.TSMaschine;

                }
                else
                {
                    // This branch is also taken when both unit times are zero. The lead time is
                    // then only set-up, waiting and transport time, and the processing time of
                    // zero leaves its cell empty.
                    _tADurchlauf =    kalkAGGrundl.MengeAGSoll * kalkAGGrundl.TSLohn + kalkAGGrundl.TA + kalkAGGrundl.Wartezeit + kalkAGGrundl.Transportzeit;
                    _tABearbeitung = kalkAGGrundl.MengeAGSoll * kalkAGGrundl.TSLohn;
                }
            }
            else
            {
                // Outsourced work has no processing time of its own. Its lead time is the delivery
                // time, or zero if none is set, so the time columns below stay empty.
                _tABearbeitung = new WertEinheit(0, Einheiten.GetEinheitByID(11));
                // A delivery time that is set is used directly as the lead time, whatever unit it
                // carries. The cell converts it to unit 11 only when it is displayed.
                if (kalkAGGrundl.KalkFremdleistung.Lieferzeit != null)
                {
                    _tADurchlauf = kalkAGGrundl.KalkFremdleistung.Lieferzeit;
                }
                else
                {
                    _tADurchlauf = new WertEinheit(0, Einheiten.GetEinheitByID(11));
                }
            }
            // The unit time works on a copy, so the division below leaves _tADurchlauf and its
            // column unchanged.
            _tAStück = new WertEinheit(_tADurchlauf);
            // The copy is converted to unit 11 before the division, so the unit time comes out in
            // unit 11. The two other time cells are converted to the same unit when they are
            // displayed.
            _tAStück.ConvertTo(Einheiten.GetEinheitByID(11));
            // The same zero guard as the unit cost: with a start quantity of zero, the unit time
            // is the whole lead time.
            _tAStück.Wert /= (oberMenge.Wert == 0 ? 1 : oberMenge.Wert);

            // Zero or negative times leave the cell empty instead of showing a zero duration.
            tlviAG.SubItems[this.chDurchlaufzeit.Index].Text = (_tADurchlauf.Wert > 0) ? WertEinheit.Time2String(_tADurchlauf.ConvertTo(Einheiten.GetEinheitByID(11), true), PPSEinrichtung.GetEinrichtung().MaxZeitEinheit) : "";
            // Processing time is converted the same way as lead time, so all three time cells show
            // values from unit 11.
            tlviAG.SubItems[this.chBearbZeit.Index].Text    = (_tABearbeitung.Wert > 0) ? WertEinheit.Time2String(_tABearbeitung.ConvertTo(Einheiten.GetEinheitByID(11), true), PPSEinrichtung.GetEinrichtung().MaxZeitEinheit) : "";
            // The unit time is already in unit 11, so it is formatted without another conversion.
            tlviAG.SubItems[this.chStückzeit.Index].Text    = (_tAStück.Wert > 0) ? WertEinheit.Time2String(_tAStück, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit) : "";
            // The text starts with the work step's own string form, followed by the scrap rate and
            // the fixed scrap. Example: a rate of 2 and a fixed scrap of 1 give "(Ausschuss 2 % +
            // 1 fix)".
            tlviAG.SubItems[this.chBeschreibung.Index].Text = kalkAGGrundl + " (Ausschuss " + kalkAGGrundl.AusschussQuote + " % + " + kalkAGGrundl.Ausschuss + " fix)";
            // The total cell shows the step's costs undivided. Only the unit cost cell above is
            // divided by the start quantity.
            tlviAG.SubItems[this.chKostenGesamt.Index].Text = Sprachtools.Translate("{0} €", kalkAGGrundl.Kosten.ToString("n"+FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS));

                // Fixe anteilige Kosten
            decimal fixeAGkosten = kalkAGGrundl.FixeKosten * kalkAGGrundl.MengeAGSoll;
            // The fixed costs per run times the number of runs is the same product that
            // AppendFixeKosten shows as the total of its child row. So the amount appears twice:
            // here in the fixed-costs column and there in the total column.
            tlviAG.SubItems[this.chFixeKosten.Index].Text = Sprachtools.Translate("{0} €", fixeAGkosten.ToString("n"+FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS));

            // The row is attached before its children are added, so the child rows hang under a
            // row that is already in place.
            if (tlviParent != null)
                tlviParent.Items.Add(tlviAG);
            else
                this.tlvErgebnis.Items.Add(tlviAG);

            // Fixe Kosten
            this.AppendFixeKosten(kalkAGGrundl, tlviAG);

            // Ressourcen der AGs
            if (kalkAGGrundl.KalkRessourcen.Count > 0)
            {
                // Resource rows follow the order of KalkRessourcen, and each resource adds at most
                // one set-up row followed by one processing row.
                foreach (KalkResGrundlagen kalkResGrundl in kalkAGGrundl.KalkRessourcen)
                {
                    // One resource can be both setter and processor, and then it gets two rows,
                    // one for set-up costs and one for processing costs.
                    if (kalkResGrundl.IsRüster)
                        this.AppendResRüsten(kalkAGGrundl, kalkResGrundl, tlviAG, kalkulation);
                    // This check is separate from the one above rather than an else, which is what
                    // lets one resource produce both rows.
                    if (kalkResGrundl.IsBearbeiter)
                        this.AppendResBearbeiten(kalkAGGrundl, kalkResGrundl, tlviAG, kalkulation);
                }
            }

            // Materialien der AGs
            if (kalkAGGrundl.KalkMaterialien.Count > 0)
            {
                // Each material row hangs under this work step and gets the same start quantity,
                // which AppendMat uses when the material refers to the output quantity.
                foreach (KalkMatGrundlagen kalkMatGrundl in kalkAGGrundl.KalkMaterialien)
                    this.AppendMat(kalkAGGrundl, kalkMatGrundl, tlviAG, losgroesse, oberMenge, kalkulation);
            }

            // Baugruppen der AGs
            if (kalkAGGrundl.KalkBaugruppen.Count > 0)
            {
                // AppendBG calls AppendAG again for the assembly's own work steps. The recursion
                // therefore goes as deep as the assemblies are nested, and it stops at assemblies
                // that have no work steps.
                foreach (KalkBgGrundlagen kalkBGGrundl in kalkAGGrundl.KalkBaugruppen)
                    this.AppendBG(kalkAGGrundl, kalkBGGrundl, tlviAG, losgroesse, oberMenge, kalkulation);
            }
            // The outsourced-work row is always added last, after fixed costs, resources,
            // materials and assemblies.
            if (kalkAGGrundl.KalkFremdleistung != null)
            {
                // The supplied parts are listed only when both a positive value and a list exist.
                // Otherwise the outsourced work is shown without child rows.
                if ((kalkAGGrundl.KalkFremdleistung.WertBeistellungen > 0) && (kalkAGGrundl.KalkFremdleistung.Beistellungen != null))
                {
                    // The supplied parts list is passed on separately, and each entry becomes a
                    // child row of the outsourced-work row.
                    this.AppendFLmitLBS(kalkAGGrundl, tlviAG, kalkulation, kalkAGGrundl.KalkFremdleistung.Beistellungen);
                }
                else
                {
                    // The row added here has the same cells as the one with supplied parts, but
                    // its numbers use the configured decimal places.
                    this.AppendFL(kalkAGGrundl, tlviAG, kalkulation);
                }
            }
        }

        /// <summary>
        ///
        /// Fixe Kosten eines Arbeitsganges
        ///
        /// </summary>
        void AppendFixeKosten(KalkAGGrundlagen kalkAGGrundl,
                              TreeListViewItem tlviParent)
        {
            // This row has no number, time or unit-cost cells. It only names the fixed costs,
            // explains them and shows their total.
            TreeListViewItem tlviFixeKosten = new TreeListViewItem(new string[this.tlvErgebnis.Columns.Count]);

            tlviFixeKosten.Items.Sortable = false;
            tlviFixeKosten.SubItems[this.chTyp.Index].Text = Sprachtools.Translate("");
            tlviFixeKosten.SubItems[this.chBezeichnung.Index].Text = Sprachtools.Translate( "fixe AG - Kosten");

            // Runs use MengenAngabenNKS_PPS decimal places and the price per run uses
            // EinzelpreiseNKS_PPS. Example: "Kosten: 3 Durchläufe * 2.50 € / Durchlauf".
            tlviFixeKosten.SubItems[this.chBeschreibung.Index].Text = Sprachtools.Translate("Kosten: {0} Durchläufe * {1} € / Durchlauf",kalkAGGrundl.MengeAGSoll.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS),
                                                                                                                                            kalkAGGrundl.FixeKosten.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS));
            // Example: 3 runs at 2.50 € each give 7.50 €.
            decimal komplKosten = (kalkAGGrundl.FixeKosten * kalkAGGrundl.MengeAGSoll);
            // This row's fixed-costs column stays empty. The parent row shows the same amount in
            // that column instead.
            tlviFixeKosten.SubItems[this.chKostenGesamt.Index].Text = Sprachtools.Translate("{0} €", komplKosten.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS));

            // The parent must not be null. AppendAG calls this only after its own row has been
            // attached.
            tlviParent.Items.Add(tlviFixeKosten);
        }

        /// <summary>
        ///
        /// Ressource des Rüsters eines Arbeitsganges
        ///
        /// </summary>
        void AppendResRüsten(KalkAGGrundlagen kalkAGGrundl,
                             KalkResGrundlagen kalkResGrundl,
                             TreeListViewItem tlviParent,
                             Kalkulation.Kalkulation kalkulation)
        {
            // This row holds a resource's set-up share. Its description uses the step's set-up
            // time, with no runs and no fixed costs.
            TreeListViewItem tlviRes = new TreeListViewItem(new string[this.tlvErgebnis.Columns.Count]);

            tlviRes.Items.Sortable = false;
            // The type cell shows the name of the resource's structure type, not a translated
            // fixed label as work step and material rows do.
            tlviRes.SubItems[this.chTyp.Index].Text = Strukturen.GetStrukturTypName(kalkResGrundl.RessourcenTyp);
            tlviRes.SubItems[this.chNummer.Index].Text = kalkResGrundl.Nummer;
            tlviRes.SubItems[this.chBezeichnung.Index].Text = kalkResGrundl.Bezeichnung;
            // Operators, employees and fitters get the personnel factor, and every other resource
            // type gets the resource factor.
            if ((kalkResGrundl.RessourcenTyp == StrukturTyp.Bediener) || (kalkResGrundl.RessourcenTyp == StrukturTyp.Mitarbeiter) || (kalkResGrundl.RessourcenTyp == StrukturTyp.Monteur))
            {
                tlviRes.SubItems[this.chKostenfaktor.Index].Text = faktorPer;
            }
            else
            {
                tlviRes.SubItems[this.chKostenfaktor.Index].Text = faktorRes;
            }
            // Without a calculation, costs always count as calculated. With one, the LohnKosten
            // and MaschinenKosten flags decide whether the description shows real rates or zero.
            bool bLohnkostenKalkuliert = (kalkulation == null) || ((kalkulation != null) && (kalkulation.LohnKosten));
            bool bMaschinenkostenKalkuliert = (kalkulation == null) || ((kalkulation != null) && (kalkulation.MaschinenKosten));
            // Human resources use the labour flag and all others the machine flag. Because the
            // condition and its negation are tested, the exception branch is never reached.
            if (RessourcenHilfsklasse.IsHumanRessource(kalkResGrundl.RessourcenTyp))
                tlviRes.SubItems[this.chBeschreibung.Index].Text = CreateDescription(kalkAGGrundl.TA,
                                                                                                                                                                                                                 true,
                                                                                                                                                                                                                 0,
                                                                                                                                                                                                                 kalkResGrundl.KostenTA,
                                                                                                                                                                                                                 0,
                                                                                                                                                                                                                 bLohnkostenKalkuliert);
            else if (!RessourcenHilfsklasse.IsHumanRessource(kalkResGrundl.RessourcenTyp))
                tlviRes.SubItems[this.chBeschreibung.Index].Text = CreateDescription(kalkAGGrundl.TA,
                                                                                                                                                                                                                 true,
                                                                                                                                                                                                                 0,
                                                                                                                                                                                                                 kalkResGrundl.KostenTA,
                                                                                                                                                                                                                 0,
                                                                                                                                                                                                                 bMaschinenkostenKalkuliert);
            else
                throw new System.ApplicationException(Sprachtools.Translate("Unbekannter Ressourcentyp!"));
            // The total is the resource's set-up cost. Unlike the processing row, the set-up row
            // leaves the fixed-costs cell empty.
            tlviRes.SubItems[this.chKostenGesamt.Index].Text = Sprachtools.Translate("{0} €", kalkResGrundl.KostenRüsten.ToString("n"+FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS));

            // Ressource
            tlviParent.Items.Add(tlviRes);
        }

        /// <summary>
        ///
        /// Ressource des Bearbeiters eines Arbeitsganges
        ///
        /// </summary>
        void AppendResBearbeiten(KalkAGGrundlagen kalkAGGrundl,
                                 KalkResGrundlagen kalkResGrundl,
                                 TreeListViewItem tlviParent,
                                 Kalkulation.Kalkulation kalkulation)
        {
            // This row holds a resource's processing share. Its description multiplies unit time,
            // rate and runs and then adds the resource's fixed costs.
            TreeListViewItem tlviRes = new TreeListViewItem(new string[this.tlvErgebnis.Columns.Count]);

            tlviRes.Items.Sortable = false;
            tlviRes.SubItems[this.chTyp.Index].Text = Strukturen.GetStrukturTypName(kalkResGrundl.RessourcenTyp);
            tlviRes.SubItems[this.chNummer.Index].Text = kalkResGrundl.Nummer;
            tlviRes.SubItems[this.chBezeichnung.Index].Text = kalkResGrundl.Bezeichnung;
            // The factor cell tests three structure types directly, while the description below
            // uses IsHumanRessource. These two checks are separate, so the factor and the choice
            // of labour or machine time each follow their own test.
            if ((kalkResGrundl.RessourcenTyp == StrukturTyp.Bediener) || (kalkResGrundl.RessourcenTyp == StrukturTyp.Mitarbeiter) || (kalkResGrundl.RessourcenTyp == StrukturTyp.Monteur))
            {
                tlviRes.SubItems[this.chKostenfaktor.Index].Text = faktorPer;
            }
            else
            {
                tlviRes.SubItems[this.chKostenfaktor.Index].Text = faktorRes;
            }
            // Same rule as for set-up: with no calculation, both cost kinds count as calculated,
            // and otherwise the calculation's flags decide.
            bool bLohnkostenKalkuliert = (kalkulation == null) || ((kalkulation != null) && (kalkulation.LohnKosten));
            bool bMaschinenkostenKalkuliert = (kalkulation == null) || ((kalkulation != null) && (kalkulation.MaschinenKosten));
            // Processing describes human resources with the labour unit time and machines with the
            // machine unit time, along with runs and fixed costs.
            if (RessourcenHilfsklasse.IsHumanRessource(kalkResGrundl.RessourcenTyp))
                tlviRes.SubItems[this.chBeschreibung.Index].Text =      CreateDescription(kalkAGGrundl.TSLohn,
                                                                                                                                                                                                                    false,
                                                                                                                                                                                                                    kalkAGGrundl.MengeAGSoll,
                                                                                                                                                                                                                    kalkResGrundl.KostenTS,
                                                                                                                                                                                                                    kalkResGrundl.KostenFix,
                                                                                                                                                                                                                    bLohnkostenKalkuliert);
            else if (!RessourcenHilfsklasse.IsHumanRessource(kalkResGrundl.RessourcenTyp))
                tlviRes.SubItems[this.chBeschreibung.Index].Text =  CreateDescription(kalkAGGrundl.TSMaschine,
                                                                                                                                                                                                                    false,
                                                                                                                                                                                                                    kalkAGGrundl.MengeAGSoll,
                                                                                                                                                                                                                    kalkResGrundl.KostenTS,
                                                                                                                                                                                                                    kalkResGrundl.KostenFix,
                                                                                                                                                                                                                    bMaschinenkostenKalkuliert);
            else
                throw new System.ApplicationException(Sprachtools.Translate("Unbekannter Ressourcentyp!"));
            // The total is the processing cost. The fixed-costs cell below shows KostenFix on its
            // own, and the description adds KostenFix into its formula.
            tlviRes.SubItems[this.chKostenGesamt.Index].Text = Sprachtools.Translate("{0} €", kalkResGrundl.KostenBearbeiten.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS));

            // fixe Kosten
            tlviRes.SubItems[this.chFixeKosten.Index].Text =  Sprachtools.Translate("{0} €", kalkResGrundl.KostenFix.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS));

            // Ressource
            tlviParent.Items.Add(tlviRes);
        }

        /// <summary>
        ///
        /// Materialien eines Arbeitsganges
        ///
        /// </summary>
        void AppendMat(KalkAGGrundlagen kalkAGGrundl,
                       KalkMatGrundlagen kalkMatGrundl,
                       TreeListViewItem tlviParent,
                       WertEinheit losgroesse,
                       WertEinheit oberMenge,
            Kalkulation.Kalkulation kalkulation)
        {
            // Material rows always get the material factor. The description differs for articles
            // with a supplier and for direct articles.
            TreeListViewItem tlviMat = new TreeListViewItem(new string[this.tlvErgebnis.Columns.Count]);

            tlviMat.Items.Sortable = false;
            tlviMat.SubItems[this.chTyp.Index].Text = Sprachtools.Translate("Material");
            tlviMat.SubItems[this.chNummer.Index].Text = kalkMatGrundl.Nummer;
            tlviMat.SubItems[this.chBezeichnung.Index].Text = kalkMatGrundl.Bezeichnung;
            tlviMat.SubItems[this.chKostenfaktor.Index].Text = faktorMat;
            // This default quantity has a value of zero in the unit of the variable quantity. It
            // is what reaches BerechneMaterialMenge whenever no PPS unit is found.
            WertEinheit matMenge = new WertEinheit(0, kalkMatGrundl.MengeVar.AktEinheit);
            // Only a variant ID above 1 counts as an article. A unit ID of -1 means no PPS unit
            // was found, and the quantity then keeps the unit of the variable quantity with the
            // value zero.
            if (kalkMatGrundl.VariantenID > 1)
            {
                // GetPPSEinheitID returns -1 when it finds no PPS unit for the variant.
                int _iPPSEinheitID = KalkulationMatrix.GetPPSEinheitID(kalkMatGrundl.VariantenID);
                if (_iPPSEinheitID != -1)
                {
                    // The material factor becomes the quantity value, in the unit found for the
                    // variant.
                    matMenge = new WertEinheit(kalkMatGrundl.MaterialFaktor, Einheiten.GetEinheitByID(_iPPSEinheitID));
                }
            }
            // The quantity basis depends on the material reference. With a reference to the output
            // quantity, an output of zero falls back to the start quantity; otherwise the target
            // number of runs is used.
            WertEinheit materialMenge = KalkulationMatrix.BerechneMaterialMenge(((kalkMatGrundl.MaterialBezug == MatBgBezug.BezugAufAusbringgröße) ?
                    (kalkAGGrundl.Ausbringmenge == 0 ? oberMenge.Wert : kalkAGGrundl.Ausbringmenge)
                    : kalkAGGrundl.MengeAGSoll),
                                                                                kalkMatGrundl.MengeVar,
                                                                                kalkMatGrundl.MengeFix,
                                                                                matMenge);
            // Einheiten konvertieren und entsprechend ausgeben
            if (kalkMatGrundl.VariantenID > 1)
            {
                // The article is loaded again for every material row. Supplier and catalogue
                // article IDs pick the purchase unit and the converted quantity. The text reads
                // "Lieferant: <supplier> - <PPS quantity> (<purchase quantity> <unit> * <price>
                // €/<unit>)".
                ArtikelModul.Artikel artikel = ArtikelModul.Artikel.Load(kalkMatGrundl.VariantenID);
                decimal _dEKmaterialMenge = Kalkulator.PPS2EKEinheitKatalogartikel(artikel, materialMenge, kalkMatGrundl.LieferantID, kalkMatGrundl.KatalogartikelID, true);
                String _stEKEinheit = Kalkulator.GetEinheitKatalogartikel(artikel, kalkMatGrundl.LieferantID, kalkMatGrundl.KatalogartikelID, true);
                tlviMat.SubItems[this.chBeschreibung.Index].Text =
                    "Lieferant: " + kalkMatGrundl.Lieferant + " - " +
                    materialMenge.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) +
                                  " (" +
                                    _dEKmaterialMenge.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) +
                                  " " + _stEKEinheit + " * " + kalkMatGrundl.EK.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " €/" + _stEKEinheit + ")";
            }
            else
            {
                // A direct article has no supplier or purchase unit, so the text is only quantity
                // times price.
                tlviMat.SubItems[this.chBeschreibung.Index].Text =
                    "Direktartikel: " + materialMenge.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) +
                                  " * " + kalkMatGrundl.EK.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " €";
            }
            // The total comes from the calculated material costs. It is not recomputed from the
            // quantity and price shown in the description.
            tlviMat.SubItems[this.chKostenGesamt.Index].Text = Sprachtools.Translate("{0} €", kalkMatGrundl.Kosten.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS));
            // Material in Treeview einhängen
            tlviParent.Items.Add(tlviMat);
        }

        /// <summary>
        ///
        /// Baugruppen eines Arbeitsganges
        ///
        /// </summary>
        void AppendBG(KalkAGGrundlagen kalkAGGrundl,
                      KalkBgGrundlagen kalkBGGrundl,
                      TreeListViewItem tlviParent,
                      WertEinheit losgroesse,
                      WertEinheit oberMenge,
            Kalkulation.Kalkulation kalkulation)
        {
            // Assembly rows show the quantity worked out from the step and then, as children, an
            // optional drawing number row and the assembly's own work steps.
            TreeListViewItem tlviBG = new TreeListViewItem(new string[this.tlvErgebnis.Columns.Count]);

            tlviBG.Items.Sortable = false;
            tlviBG.SubItems[this.chTyp.Index].Text = Sprachtools.Translate("Baugruppe");
            tlviBG.SubItems[this.chNummer.Index].Text = kalkBGGrundl.Nummer;
            tlviBG.SubItems[this.chBezeichnung.Index].Text = kalkBGGrundl.Bezeichnung;
            // The material cost factor applies only to assemblies taken from stock. In-house
            // assemblies leave the column empty, since their costs come from their own work steps.
            if (kalkBGGrundl.Baugruppenbezugsart == BaugruppenBezugsArt.Lagerentnahme)
            {
                tlviBG.SubItems[this.chKostenfaktor.Index].Text = faktorMat;
            }
            // Unlike AppendMat, no default unit is passed here; the last argument is null. The
            // resulting quantity is also the start quantity for the assembly's nested work steps.
            WertEinheit bgMenge = KalkulationMatrix.BerechneMaterialMenge((kalkBGGrundl.BaugruppenBezug == MatBgBezug.BezugAufAusbringgröße) ?
                                                                            (kalkAGGrundl.Ausbringmenge == 0 ? oberMenge.Wert : kalkAGGrundl.Ausbringmenge) :
                                                                            kalkAGGrundl.MengeAGSoll,
                                                                            kalkBGGrundl.MengeVar,
                                                                            kalkBGGrundl.MengeFix, null);
            // For an assembly without an article variant, or of some other procurement type, the
            // description stays empty.
            if (kalkBGGrundl.VariantenID > 1)
            {
                // Article and purchase unit are looked up even for in-house assemblies, but only
                // the stock-withdrawal text uses them.
                ArtikelModul.Artikel artikel = ArtikelModul.Artikel.Load(kalkBGGrundl.VariantenID);
                decimal _dEKbgMenge = Kalkulator.PPS2EKEinheitKatalogartikel(artikel,bgMenge,kalkBGGrundl.LieferantID,kalkBGGrundl.KatalogartikelID,true);
                String _stEKEinheit = Kalkulator.GetEinheitKatalogartikel(artikel,kalkBGGrundl.LieferantID,kalkBGGrundl.KatalogartikelID,true);
                if (kalkBGGrundl.Baugruppenbezugsart == BaugruppenBezugsArt.Lagerentnahme)
                {
                    tlviBG.SubItems[this.chBeschreibung.Index].Text =
                        "Lieferant: " + kalkBGGrundl.Lieferant + " - " + bgMenge.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) +
                                      " (" +
                                      _dEKbgMenge.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) +
                                      " " + _stEKEinheit +
                                      " * " + kalkBGGrundl.EK.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " €/" + _stEKEinheit + ")";
                }
                else if (kalkBGGrundl.Baugruppenbezugsart == BaugruppenBezugsArt.Eigenfertigung)
                {
                    // In-house assemblies show only their quantity, with no supplier and no price.
                    tlviBG.SubItems[this.chBeschreibung.Index].Text = "Eigenfertigung: " + bgMenge.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
                }
            }
            // The total is the assembly's calculated cost, shown for every procurement type.
            tlviBG.SubItems[this.chKostenGesamt.Index].Text = Sprachtools.Translate("{0} €", kalkBGGrundl.Kosten.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS));

            // Baugruppe in Treeview einhängen
            tlviParent.Items.Add(tlviBG);

            // Only a drawing number that is not empty gets its own child row.
            if (kalkBGGrundl.Zeichnungsnummer != "")
            {
                // The drawing number row fills only the designation cell. It is added before the
                // work steps, so it is the assembly's first child.
                TreeListViewItem tlviBGZN = new TreeListViewItem(new string[this.tlvErgebnis.Columns.Count]);
                tlviBGZN.SubItems[this.chBezeichnung.Index].Text = ("Zeichn. Nr.: " + kalkBGGrundl.Zeichnungsnummer);
                tlviBG.Items.Add(tlviBGZN);
            }
                // Arbeitsgänge der Baugruppe
                foreach (KalkAGGrundlagen vorgAG in kalkBGGrundl.KalkArbeitsgänge)
            {
                // Nested steps get the assembly's own lot size and bgMenge as their start
                // quantity, so their unit values are per assembly quantity. Example: a nested step
                // costing 40 with bgMenge 4 shows a unit cost of 10. Locked steps are skipped here
                // as well.
                if (!vorgAG.Kalkulationssperre)
                    this.AppendAG(vorgAG,
                                                   tlviBG,
                                                   kalkBGGrundl.Losgroesse,
                                                   bgMenge, kalkulation);
            }
        }

        /// <summary>
        /// Shows outsourced work as runs times the supplier price, with the total taken from the
        /// outsourced work's own cost.
        /// </summary>
        void AppendFL(KalkAGGrundlagen kalkAGGrundl,
                      TreeListViewItem tlviParent,
                      Kalkulation.Kalkulation kalkulation)
        {
            TreeListViewItem tlviFL = new TreeListViewItem(new string[this.tlvErgebnis.Columns.Count]);

            tlviFL.Items.Sortable = false;

            tlviFL.SubItems[this.chTyp.Index].Text = Sprachtools.Translate("Fremdleistung");
            tlviFL.SubItems[this.chNummer.Index].Text = kalkAGGrundl.KalkFremdleistung.ArtikelNummer;
            tlviFL.SubItems[this.chBezeichnung.Index].Text = kalkAGGrundl.KalkFremdleistung.ArtikelBezeichnung;
            // Translate receives the pattern and three arguments: supplier, number of runs, and
            // price per run.
            tlviFL.SubItems[this.chBeschreibung.Index].Text = Sprachtools.Translate("Lieferant: {0} - {1} * {2} €", kalkAGGrundl.KalkFremdleistung.Lieferant,
                                                                                                                                                                                                                                kalkAGGrundl.MengeAGSoll.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS),
                                                                                                                                                                                                                                kalkAGGrundl.KalkFremdleistung.EK.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS));
            tlviFL.SubItems[this.chKostenGesamt.Index].Text = Sprachtools.Translate("{0} €", kalkAGGrundl.KalkFremdleistung.Kosten.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS));

            // Kostenfaktor
            tlviFL.SubItems[this.chKostenfaktor.Index].Text = faktorFL;
            // The row hangs under the work step, as the last of its children.
            tlviParent.Items.Add(tlviFL);
        }

        /// <summary>
        /// Outsourced work with supplied parts. Each supplied part becomes a child row of the
        /// outsourced work.
        /// </summary>
        void AppendFLmitLBS(KalkAGGrundlagen kalkAGGrundl,
                      TreeListViewItem tlviParent,
                      Kalkulation.Kalkulation kalkulation, System.Collections.ArrayList Beistellungen)
        {
            // Builds the same row as AppendFL, but formats runs, price and total with a fixed four
            // decimal places instead of the configured ones.
            TreeListViewItem tlviFL = new TreeListViewItem(new string[this.tlvErgebnis.Columns.Count]);

            tlviFL.Items.Sortable = false;

            tlviFL.SubItems[this.chTyp.Index].Text = Sprachtools.Translate("Fremdleistung");
            tlviFL.SubItems[this.chNummer.Index].Text = kalkAGGrundl.KalkFremdleistung.ArtikelNummer;
            tlviFL.SubItems[this.chBezeichnung.Index].Text = kalkAGGrundl.KalkFremdleistung.ArtikelBezeichnung;
            tlviFL.SubItems[this.chBeschreibung.Index].Text = Sprachtools.Translate("Lieferant: {0} - {1} * {2} €", kalkAGGrundl.KalkFremdleistung.Lieferant,
                                                                                                                                                                                                                                kalkAGGrundl.MengeAGSoll.ToString("n4"),
                                                                                                                                                                                                                                kalkAGGrundl.KalkFremdleistung.EK.ToString("n4"));
            tlviFL.SubItems[this.chKostenGesamt.Index].Text = Sprachtools.Translate("{0} €", kalkAGGrundl.KalkFremdleistung.Kosten.ToString("n4"));

            // Kostenfaktor
            tlviFL.SubItems[this.chKostenfaktor.Index].Text = faktorFL;
            tlviParent.Items.Add(tlviFL);

            // The list is an untyped ArrayList, so foreach casts each element to
            // BeistellartikelObjekt. An element of any other type throws an InvalidCastException.
            foreach (ArtikelModul.BeistellartikelObjekt artikelobj in Beistellungen)
            {
                TreeListViewItem tlviBeistellung = new TreeListViewItem(new string[this.tlvErgebnis.Columns.Count]);
                tlviBeistellung.Items.Sortable = false;

                tlviBeistellung.SubItems[this.chTyp.Index].Text = Sprachtools.Translate("Beistellung");
                tlviBeistellung.SubItems[this.chNummer.Index].Text = artikelobj.Artikel.Artikelnummer;
                // The designation is passed through Translate, while the article number is shown
                // as it is.
                tlviBeistellung.SubItems[this.chBezeichnung.Index].Text = Sprachtools.Translate(artikelobj.Bezeichnung);
                // Quantity and all amounts of a supplied part use a fixed two decimal places.
                tlviBeistellung.SubItems[this.chBeschreibung.Index].Text = Sprachtools.Translate("kalkuliert mit Selbstkostenpreis; Anzahl: {0}", artikelobj.Menge.ToString("n2"));

                // The total comes from the supplied-part entry, while the unit cost cell below
                // shows the article's EP.
                tlviBeistellung.SubItems[this.chKostenGesamt.Index].Text = Sprachtools.Translate("{0} €", artikelobj.Kosten.ToString("n2"));
                tlviBeistellung.SubItems[this.chKostenStück.Index].Text = Sprachtools.Translate("{0} €", artikelobj.Artikel.EP.ToString("n2"));
                // ZuschlagEinheit 0 means an amount in euros, and any other value means a
                // percentage.
                tlviBeistellung.SubItems[this.chKostenfaktor.Index].Text = artikelobj.Zuschlag.ToString("n2") + ((artikelobj.ZuschlagEinheit == 0) ? "€" : "%");
                // Supplied parts become children of the outsourced-work row, not of the work step.
                tlviFL.Items.Add(tlviBeistellung);
            }
        }


        /// <summary>
        /// formatiert den übergebenen Wert mit so vielen Nachkommastellen, dass kleine Werte sichtbar bleiben
        /// </summary>
        private static string print_currency_value(decimal wert)
        {
            // Four decimal places is the floor; larger values never get fewer.
            int dec = 4;
            // Scale 4 on an integer value of 1 gives 0.0001, the smallest value that still shows
            // with the default of 4 decimal places.
            decimal Windowsschranke = new decimal(1, 0, 0, false, 4); //=0.0001
            // Each pass adds one decimal place and lowers the threshold tenfold until the value
            // reaches it. Example: 0.00003 gets 5 places, since 0.00003 < 0.0001 but not <
            // 0.00001. The zero check is needed because 0 is below every threshold and the loop
            // would never end.
            while (wert != 0 && Math.Abs(wert) < Windowsschranke)
            {
                dec++;
                Windowsschranke /= 10;
            }
            // Negative values are handled through Math.Abs. Example: 0.00000123 stops at 6 places,
            // since it is not below 0.000001, and shows as 0.000001. The loop stops after at most
            // 24 steps, at 28 places, because no nonzero decimal is smaller than that.
            return wert.ToString("n" + dec.ToString());
        }

        /// <summary>
        ///
        /// Erstellt eine Zeichenkette, welche die Kostenberechnung repräsentiert.
        ///
        /// </summary>
        public static String CreateDescription(WertEinheit taORts, bool rüst, decimal mengeAGSoll,
                                                     decimal kostenTATS, decimal kostenFix, bool bKalkuliert)
        {
            // If the costs are not calculated, only the cost inputs are zeroed. Time and runs
            // still appear in the text, with a rate and fixed costs of zero.
            if (!bKalkuliert)
            {
                kostenTATS = 0;
                kostenFix = 0;
            }
            // The set-up text shows only time times rate. The processing text adds runs and fixed
            // costs.
            if (rüst)
            {
                // The rate is divided by 60 and labelled €/s. Example: a rate of 30 shows as
                // 0.5000, and a rate of 0.003 gives 0.00005, which needs five places.
                return "Kosten TA: " +
                   taORts.ConvertTo(Einheiten.GetEinheitByID(11), true).ToString("n4") +
                   " * " + print_currency_value(kostenTATS / 60) + " €/s";
            }
            else
            {
                // Text pattern: "Kosten TS: <time> * <rate> €/s * <runs> Durchläufe + <fixed> €".
                // Time uses four decimals, runs use MengenAngabenNKS_PPS places and fixed costs
                // use EinzelpreiseNKS_PPS places.
                return "Kosten TS: " +
                   taORts.ConvertTo(Einheiten.GetEinheitByID(11), true).ToString("n4") +
                   " * " + print_currency_value(kostenTATS / 60) + " €/s * " +
                   mengeAGSoll.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " Durchläufe + " +
                   kostenFix.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS) + " €";
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is released only on an explicit dispose, not during
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base call runs in both cases, so the child controls are released by UserControl.
            base.Dispose(disposing);
        }

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeListViewItemCollectionComparer1 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.label1 = new System.Windows.Forms.Label();
            this.tlvErgebnis = new KalkulationErgebnisTreeView();
            this.chTree = new System.Windows.Forms.ColumnHeader();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.chBeschreibung = new System.Windows.Forms.ColumnHeader();
            this.chKostenGesamt = new System.Windows.Forms.ColumnHeader();
            this.chDurchlaufzeit = new System.Windows.Forms.ColumnHeader();
            this.chKostenStück = new System.Windows.Forms.ColumnHeader();
            this.chBearbZeit = new System.Windows.Forms.ColumnHeader();
            this.chStückzeit = new System.Windows.Forms.ColumnHeader();
            this.chKostenfaktor = new System.Windows.Forms.ColumnHeader();
            this.chFixeKosten = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(336, 39);
            this.label1.TabIndex = 1;
            this.label1.Text = "Die Kalkulationsdetails können nicht mehr angezeigt werden.\r\nSie beziehen sich au" +
                "f eine ältere Version der Technologie.\r\nDokumentieren Sie Ihre Kalkulationen üb" +
                "er die Funktion \"Archivieren\"";
            this.label1.Visible = false;
            //
            // tlvErgebnis
            //
            this.tlvErgebnis.AllowColumnReorder = true;
            this.tlvErgebnis.BackColor = System.Drawing.Color.Beige;
            this.tlvErgebnis.CollapseOnDblClick = true;
            this.tlvErgebnis.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTree,
            this.chNummer,
            this.chBezeichnung,
            this.chTyp,
            this.chBeschreibung,
            this.chKostenGesamt,
            this.chDurchlaufzeit,
            this.chKostenStück,
            this.chBearbZeit,
            this.chStückzeit,
            this.chKostenfaktor,
            this.chFixeKosten});
            this.treeListViewItemCollectionComparer1.Column = 0;
            this.treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.tlvErgebnis.Comparer = this.treeListViewItemCollectionComparer1;
            this.tlvErgebnis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlvErgebnis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tlvErgebnis.GridLines = true;
            this.tlvErgebnis.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.tlvErgebnis.HideSelection = false;
            this.tlvErgebnis.IsSortable = false;
            this.tlvErgebnis.Location = new System.Drawing.Point(0, 0);
            this.tlvErgebnis.Name = "tlvErgebnis";
            this.tlvErgebnis.Protected = true;
            this.tlvErgebnis.Size = new System.Drawing.Size(432, 384);
            this.tlvErgebnis.SucheErmöglichen = false;
            this.tlvErgebnis.TabIndex = 0;
            this.tlvErgebnis.UseCompatibleStateImageBehavior = false;
            //
            // chTree
            //
            this.chTree.Text = "Struktur";
            //
            // chNummer
            //
            this.chNummer.Text = "Nummer";
            //
            // chBezeichnung
            //
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 98;
            //
            // chTyp
            //
            this.chTyp.Text = "Typ";
            //
            // chBeschreibung
            //
            this.chBeschreibung.Text = "Beschreibung";
            this.chBeschreibung.Width = 92;
            //
            // chKostenGesamt
            //
            this.chKostenGesamt.Text = "Gesamtkosten";
            this.chKostenGesamt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKostenGesamt.Width = 87;
            //
            // chDurchlaufzeit
            //
            this.chDurchlaufzeit.DisplayIndex = 7;
            this.chDurchlaufzeit.Text = "Durchlaufzeit";
            this.chDurchlaufzeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // chKostenStück
            //
            this.chKostenStück.DisplayIndex = 6;
            this.chKostenStück.Text = "Stückkosten";
            this.chKostenStück.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // chBearbZeit
            //
            this.chBearbZeit.Text = "Bearbeitungszeit";
            this.chBearbZeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // chStückzeit
            //
            this.chStückzeit.Text = "Stückzeit";
            this.chStückzeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // chKostenfaktor
            //
            this.chKostenfaktor.Text = "Kostenfaktor";
            this.chKostenfaktor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // chFixeKosten
            //
            this.chFixeKosten.Text = "fixe Kosten";
            this.chFixeKosten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // KalkulationErgebnisControl
            //
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tlvErgebnis);
            this.Name = "KalkulationErgebnisControl";
            this.Size = new System.Drawing.Size(432, 384);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

    }
}
