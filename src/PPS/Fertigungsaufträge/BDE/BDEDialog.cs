/*
 * Records production data for one production order position through a modal form. The user picks a
 * worker and/or a machine, enters the quantity reported now with its scrap and rework, and enters
 * setup, worker and machine times. On OK, buCommit_Click checks these inputs and books quantities
 * and times on the position. It then saves one report per chosen resource, deletes any running
 * time recording taken over in the constructor, and commits it all in one transaction on the
 * current user's connection. Each picker is paired with a plain combo box, and the two update each
 * other through four guard flags. After every resource change, UpdateControls refreshes the totals
 * and which inputs are locked.
 */
using System.Drawing;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using PPS.Fertigungsaufträge;
using WindowsControlLibrary;
using Fenvito.Globalization;
using Benutzerverwaltung;

namespace PPS.Fertigungsaufträge.BDE
{
	/// <summary>
	/// Holds the position in fap and an optional time recording in zeiterfassung. Dialog_Closing
	/// and buCommit_Click talk to each other only through DialogResult: Abort after a failed save
	/// keeps the form open.
	/// </summary>
	public class BDEDialog : FenvitoDialog
	{
        private GroupBox gbStatus;
        /// <summary>
        /// The fields ending in Gesamt show the position's current totals read-only. UpdateControls
        /// refreshes them from fap, and Einrichten gives them the same decimal places as the
        /// inputs.
        /// </summary>
        private EinheitenControl ucSummeGesamt;
        /// <summary>
        /// Quantity reported now. It starts at zero with a minimum of zero and a maximum of target
        /// minus actual. Leaving it recomputes ucGutmenge.
        /// </summary>
        private EinheitenControl ucZurückgemeldet;
        private EinheitenControl ucAusschussGesamt;
        /// <summary>
        /// Scrap reported now. OnEingabeLeave subtracts it from ucZurückgemeldet to get the good
        /// quantity.
        /// </summary>
        private EinheitenControl ucAusschuss;
        private EinheitenControl ucNacharbeitGesamt;
        /// <summary>
        /// Rework reported now. It is passed to MengenMelden and into both reports, but it does not
        /// enter the good quantity.
        /// </summary>
        private EinheitenControl ucNacharbeit;
        /// <summary>
        /// Shows the target without planned scrap, or the full target when that value is null.
        /// </summary>
        private EinheitenControl ucSollmenge;
        private FenvitoLabel laSollmenge;
        private EinheitenControl ucZeitGesamt;
        /// <summary>
        /// Worker time for this report. It is editable only while a worker is chosen, and it is
        /// booked only when it is non-zero.
        /// </summary>
        private EinheitenControl ucZeit;
        private FenvitoLabel laMitarbeiter;
        private FenvitoLabel laMaschine;
        /// <summary>
        /// Machine picker. Its Typ is switched from Werkbereich to Maschine in the constructor. Its
        /// AuswahlGeändert event keeps cbMaschine in step.
        /// </summary>
        private RessourcenPicker ucMaschine;
        private EinheitenControl ucZeitMaschineGesamt;
        /// <summary>
        /// Machine time for this report. It is editable only while a machine is chosen, and it is
        /// booked only when it is non-zero.
        /// </summary>
        private EinheitenControl ucZeitMaschine;
        /// <summary>
        /// Shows fap.MengeFF read-only. It is set once in the constructor and never refreshed.
        /// </summary>
        private EinheitenControl ucFremdvergabe;
        private FenvitoLabel laFremdvergabe;
        private EinheitenControl ucRüstzeitGesamt;
        /// <summary>
        /// Setup time. It is booked with both resources and the last argument true.
        /// </summary>
        private EinheitenControl ucRüstzeit;
        private FenvitoLabel lbMeldenfürMaschnine;
        private FenvitoLabel label1;
        /// <summary>
        /// Machines taken from the sub-positions. The RessourcenHeaderID of the selected entry is
        /// stored as the target resource of the machine report, or 0 when nothing is selected.
        /// </summary>
        private FenvitoComboBox cbMeldenfürMaschine;
        /// <summary>
        /// Workers taken from the sub-positions. The selected entry becomes RessourcenHeaderIDSoll
        /// of the worker report, or 0 when nothing is selected.
        /// </summary>
        private FenvitoComboBox cbMeldenfürMitarbeiter;
        private GroupBox gbRessMitarbeiter;
        /// <summary>
        /// Worker picker. Its Typ is set to Mitarbeiter in the constructor. A worker is mandatory
        /// when saving a FertigungsauftragPosition.
        /// </summary>
        private RessourcenPicker ucMitarbeiter;
        private GroupBox groupBox1;
        private EinheitenControl ucMehrarbeitGesamt;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// The position being reported. It is assigned in the constructor before the first
        /// UpdateControls call, which reads it. GetMapFürMe and GetBgpFürMe have a parameter of the
        /// same name that hides this field.
        /// </summary>
        private IFertigungsauftragPosition fap;
        private GroupBox gbMaterialentnahme;
        private FenvitoLabel laMaterial;
        /// <summary>
        /// Holds the names of the material and technology sub-positions as plain strings.
        /// GetFapFürMe maps the selected name back to its sub-position.
        /// </summary>
        private FenvitoComboBox cobMaterial;
        private Button buMaterialentnahme;
        private FenvitoLabel fenvitoLabel4;
        private FenvitoLabel fenvitoLabel5;
        private FenvitoLabel fenvitoLabel7;
        /// <summary>
        /// Read-only good quantity, computed as reported minus scrap. buCommit_Click adds it to the
        /// actual quantity and extra work to test for a negative result and for overproduction.
        /// </summary>
        private EinheitenControl ucGutmenge;
        private FenvitoLabel fenvitoLabel17;
        private FenvitoLabel fenvitoLabel14;
        private FenvitoLabel fenvitoLabel15;
        private FenvitoLabel fenvitoLabel16;
        private FenvitoLabel fenvitoLabel2;
        private FenvitoLabel fenvitoLabel3;
        private FenvitoLabel fenvitoLabel6;
        private FenvitoLabel fenvitoLabel8;
        private FenvitoLabel fenvitoLabel10;
        private FenvitoLabel fenvitoLabel12;
        private FenvitoLabel fenvitoLabel13;
        /// <summary>
        /// Plain drop-down of workers. It starts as a copy of cbMeldenfürMitarbeiter and grows when
        /// a worker outside the list is picked. Its item count decides whether a missing worker
        /// time is an error or only a question.
        /// </summary>
        private ComboBox cbMitarbeiter;
        /// <summary>
        /// Plain drop-down of machines, kept in step with ucMaschine the same way cbMitarbeiter is
        /// kept in step with ucMitarbeiter.
        /// </summary>
        private ComboBox cbMaschine;
        private FenvitoLabel fenvitoLabel1;
        /// <summary>
        /// Shows actual plus extra work plus scrap, as computed in UpdateControls.
        /// </summary>
        private EinheitenControl ucPositionenGesamt;
        /// <summary>
        /// Note shown in place of the withdrawal controls when the position is not a
        /// FertigungsauftragPosition.
        /// </summary>
        private FenvitoLabel laKorrektur;
        private FenvitoLabel laMeldung;
        private FenvitoLabel fenvitoLabel18;
        private GroupBox groupBox2;
        /// <summary>
        /// Backing field for aktEinrichtung. It stays null until the first access.
        /// </summary>
        private FenvitoEinrichtung einrichtung;
        /// <summary>
        /// The setup is loaded on first access and then reused for the life of the dialog.
        /// </summary>
        private FenvitoEinrichtung aktEinrichtung
        {
            get
            {
                if (einrichtung != null)
                    return einrichtung;
                // The assignment both stores and returns the fetched setup. If GetEinrichtung
                // returns null, the check above fails again and the next access fetches once more.
                return einrichtung = FenvitoEinrichtung.GetEinrichtung();
            }
        }
        /// <summary>
        /// Optional running time recording. It is null when the one-argument constructor is used.
        /// It is deleted inside the save transaction, just before the commit.
        /// </summary>
        private Zeiterfassung zeiterfassung;

		#region Konstruktoren

        /// <summary>
        /// Opens the dialog without a time recording, so every input starts at zero.
        /// </summary>
        public BDEDialog(IFertigungsauftragPosition fap)
            : this(fap, null) { }

        /// <summary>
        /// InitializeComponent must run first, because every line below uses controls it creates.
        /// </summary>
        public BDEDialog(IFertigungsauftragPosition fap, Zeiterfassung zeiterfassung)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
            // Only a real FertigungsauftragPosition offers material withdrawal. For any other
            // IFertigungsauftragPosition, the correction note is shown instead and the withdrawal
            // controls are hidden.
            if (fap is FertigungsauftragPosition)
            {
                laKorrektur.Visible = false;
            }
            else
            {
                laMaterial.Visible = false;
                buMaterialentnahme.Visible = false;
                cobMaterial.Visible = false;
                gbMaterialentnahme.Text = "";
            }

            // All three inputs recompute the good quantity on Leave. Leaving the rework field
            // triggers the same recomputation even though rework is not part of it.
            ucZurückgemeldet.Leave += new EventHandler(OnEingabeLeave);
            ucAusschuss.Leave += new EventHandler(OnEingabeLeave);
            ucNacharbeit.Leave += new EventHandler(OnEingabeLeave);

            // Einrichten reads only the setup, not fap, so it can run before the field is
            // assigned.
            Einrichten();

            // The title uses the parameter, because the field is assigned on the next line.
            this.Text = Sprachtools.Translate("Betriebsdatenerfassung für {0}", fap.Bezeichnung);
            this.fap = fap;
            // When there is no target quantity without planned scrap, the full target is shown,
            // and its label reads "Vorgabe" instead.
            if (fap.SollMengeOhneGeplantenAusschuss != null)
                ucSollmenge.WertEinheit = fap.SollMengeOhneGeplantenAusschuss;
            else
            {
                ucSollmenge.WertEinheit = fap.SollMenge;
                laSollmenge.Text = Sprachtools.Translate("Vorgabe");
            }
            ucFremdvergabe.WertEinheit = fap.MengeFF;
            // These two assignments replace the Werkbereich type set in the designer with one
            // machine picker and one worker picker.
            ucMaschine.Typ = WindowsControlLibrary.SpecialControls.StrukturTyp.Maschine;
            ucMitarbeiter.Typ = WindowsControlLibrary.SpecialControls.StrukturTyp.Mitarbeiter;

            // While the sub-positions are loaded, the master-data cache is switched on. The
            // finally block always switches it off again, even when loading a resource throws.
            try
            {
                Stammdaten.Werkbereich.CacheDataFromDB = true;
                // This fills the "report for" lists from the sub-positions. Worker and machine
                // positions add one entry each. Pools and worker groups add every member. Material
                // and technology positions add their name to the material list. The free worker
                // and machine lists then start as copies of these lists.
                foreach (FertigungsauftragPosition fap2 in fap.UnterPositionen)
                {
                    if (fap2.Typ == Planung.Technologien.PositionsTyp.Mitarbeiter)
                    {
                        Ressourcen.Arbeitskraft ak = new PPS.Ressourcen.Arbeitskraft(fap2.KomponentenID);
                        // Nothing removes duplicates. A worker listed directly and also through a
                        // pool or group appears twice, and ErfassenFür then selects the last
                        // match.
                        cbMeldenfürMitarbeiter.Items.Add(ak);
                    }
                    else if (fap2.Typ == Planung.Technologien.PositionsTyp.Maschine)
                    {
                        Ressourcen.Maschine m = new PPS.Ressourcen.Maschine(fap2.KomponentenID);
                        cbMeldenfürMaschine.Items.Add(m);
                    }
                    else if (fap2.Typ == Planung.Technologien.PositionsTyp.LohnPool)
                    {
                        Ressourcen.Pool.Lohnpool lp = new Ressourcen.Pool.Lohnpool(fap2.KomponentenID);
                        foreach (Ressourcen.Arbeitskraft ak in lp.MemberList)
                            cbMeldenfürMitarbeiter.Items.Add(ak);
                    }
                    else if (fap2.Typ == Planung.Technologien.PositionsTyp.MaschPool)
                    {
                        Ressourcen.Pool.Maschinenpool mp = new PPS.Ressourcen.Pool.Maschinenpool(fap2.KomponentenID);
                        foreach (Ressourcen.Maschine m in mp.MemberList)
                            cbMeldenfürMaschine.Items.Add(m);
                    }
                    else if (fap2.Typ == Planung.Technologien.PositionsTyp.Arbeitskraftgruppe)
                    {
                        Ressourcen.ArbeitskraftGruppe akg = new PPS.Ressourcen.ArbeitskraftGruppe(fap2.KomponentenID);
                        foreach (Ressourcen.Arbeitskraft ak in akg.ArbeitskraftListe)
                            cbMeldenfürMitarbeiter.Items.Add(ak);
                    }
                    else if (fap2.Typ == Planung.Technologien.PositionsTyp.Material ||
                        fap2.Typ == Planung.Technologien.PositionsTyp.Technologie)
                    {
                        // Names are added as they are. If two sub-positions share a name, both
                        // entries lead GetFapFürMe to the first one.
                        cobMaterial.Items.Add(fap2.Bezeichnung);
                    }
                }
                // Each item is cast back to Arbeitskraft. Only the plain combo boxes later get
                // extra entries, when the user picks a resource that is not in them.
                foreach (Ressourcen.Arbeitskraft ak in cbMeldenfürMitarbeiter.Items)
                    cbMitarbeiter.Items.Add(ak);
                foreach (Ressourcen.Maschine m in cbMeldenfürMaschine.Items)
                    cbMaschine.Items.Add(m);
            }
            finally
            {
                Stammdaten.Werkbereich.CacheDataFromDB = false;
            }
            // Withdrawal is possible only when at least one material or technology sub-position
            // exists. The first one is then preselected.
            if (cobMaterial.Items.Count == 0)
            {
                // With no entries, the list is locked and the button is disabled.
                // buMaterialentnahme_Click, which reads SelectedItem, therefore cannot run on an
                // empty list.
                cobMaterial.Protected = true;
                buMaterialentnahme.Enabled = false;
            }
            else
            {
                cobMaterial.Protected = false;
                // Preselecting index 0 means SelectedItem is set whenever the button is enabled.
                // Because the list is a drop-down list, the user cannot clear that selection.
                cobMaterial.SelectedIndex = 0;
                buMaterialentnahme.Enabled = true;
            }

			this.Closing +=new CancelEventHandler(Dialog_Closing);
            // buCommit_Click leaves its outcome in DialogResult: OK, None or Abort. Dialog_Closing
            // reads that value to decide whether closing goes ahead.
            OkButton.Click += new EventHandler(buCommit_Click);
            // The inputs start at zero in the unit of the matching total, and none may go below
            // zero.
            ucZurückgemeldet.WertEinheit = new WertEinheit(0.0M, fap.IstMenge.AktEinheit);
            ucZurückgemeldet.MinValue = 0.0M;

            // The reported quantity may not exceed what is still open, which is the target minus
            // the actual quantity.
            ucZurückgemeldet.MaxWertEinheit = new WertEinheit(fap.SollMenge - fap.IstMenge);

            ucAusschuss.WertEinheit = new WertEinheit(0.0M, fap.Ausschuss.AktEinheit);
            ucAusschuss.MinValue = 0.0M;

            ucNacharbeit.WertEinheit = new WertEinheit(0.0M, fap.Nacharbeit.AktEinheit);
            ucNacharbeit.MinValue = 0.0M;

            // Each input starts in the unit of the total shown beside it, so a fresh value and its
            // total share a unit.
            ucZeit.WertEinheit = new WertEinheit(0.0M, fap.IstZeit.AktEinheit);
            ucZeit.MinValue = 0.0M;

            ucZeitMaschine.WertEinheit = new WertEinheit(0.0M, fap.IstZeitMaschine.AktEinheit);
            ucZeitMaschine.MinValue = 0.0M;

            ucRüstzeit.WertEinheit = new WertEinheit(0.0M, fap.RüstzeitIst.AktEinheit);
            ucRüstzeit.MinValue = 0.0M;

            // No minimum is set for the good quantity. Scrap larger than the reported quantity
            // shows as a negative value, and buCommit_Click refuses the save only when actual plus
            // good plus extra work falls below zero.
            ucGutmenge.WertEinheit = new WertEinheit(0.0M, fap.IstMenge.AktEinheit);

            ucGutmenge.WertEinheit = new WertEinheit(0.0M, fap.IstMenge.AktEinheit);

            // At this point neither picker has a resource. All inputs are therefore locked and OK
            // is disabled until a worker or machine is chosen.
            this.UpdateControls();
            // Focus starts on the worker picker, since most inputs stay locked until a resource is
            // chosen.
            ucMitarbeiter.Select();
            ucMitarbeiter.Focus();

            // Stored for buCommit_Click, which deletes the recording after a successful save.
            this.zeiterfassung = zeiterfassung;
            // A running time recording is taken over. Every timer still running is stopped first,
            // so that the current values read below are final. The setup, worker and machine times
            // are then loaded in the unit with ID 11. Machine time is loaded only when a machine
            // ID above zero is present.
            if (zeiterfassung != null)
            {
                // The takeover runs under an empty catch. If any step throws, the steps before it
                // keep their effect, the rest is skipped, and no message is shown.
                try
                {
                    if (zeiterfassung.TARunning)
                        zeiterfassung.StoppeTA();
                    if (zeiterfassung.TSLohnRunning)
                        zeiterfassung.StoppeTSLohn();
                    if (zeiterfassung.TSMaschineRunning)
                        zeiterfassung.StoppeTSMaschine();
                    ucRüstzeit.WertEinheit = new WertEinheit((decimal)zeiterfassung.TAAktuellint, Einheiten.GetEinheitByID(11));
                    ucZeit.WertEinheit = new WertEinheit((decimal)zeiterfassung.TSLohnAktuellint, Einheiten.GetEinheitByID(11));
                    // The worker is always taken from the recording. The machine is taken only
                    // when its ID is positive.
                    ucMitarbeiter.Ressource = new Ressourcen.Arbeitskraft(zeiterfassung.MitarbeiterID);
                    if (zeiterfassung.MaschinenID > 0)
                    {
                        ucMaschine.Ressource = new Ressourcen.Maschine(zeiterfassung.MaschinenID);
                        ucZeitMaschine.WertEinheit = new WertEinheit((decimal)zeiterfassung.TSMaschineAktuellint, Einheiten.GetEinheitByID(11));
                    }

                    // When taking over a recording, the reported quantity is preset to the full
                    // remaining quantity. Example: target 100, actual 60 gives 40. Scrap is preset
                    // to the planned scrap still open, which is the target minus the target
                    // without planned scrap minus scrap already booked. It is preset only when
                    // that is positive. Example: 105 - 100 - 2 gives 3.
                    ucZurückgemeldet.WertEinheit = fap.SollMenge - fap.IstMenge;

                    WertEinheit wer = fap.SollMenge - fap.SollMengeOhneGeplantenAusschuss - fap.Ausschuss;
                    // Only a positive remainder is applied. Example: 100 - 100 - 0 gives 0, so
                    // scrap stays at its initial zero.
                    if (wer.Wert > 0)
                        ucAusschuss.WertEinheit = wer;
                }
                catch { }
            }
		}

        /// <summary>
        /// All quantity and time fields use the same number of decimal places, which comes from the
        /// setup.
        /// </summary>
        private void Einrichten()
        {
            ucZurückgemeldet.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            ucAusschuss.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            ucSollmenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            ucNacharbeit.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;

            ucRüstzeit.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            ucZeit.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            ucZeitMaschine.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;

            ucSollmenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            ucFremdvergabe.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;

            // The read-only totals get the same decimal places as the inputs, so both columns
            // round alike.
            ucSummeGesamt.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            ucPositionenGesamt.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            ucAusschussGesamt.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            ucNacharbeitGesamt.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            ucMehrarbeitGesamt.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;

            ucRüstzeitGesamt.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            ucZeitGesamt.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            ucZeitMaschineGesamt.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;

            ucGutmenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
        }

        /// <summary>
        /// This returns the first sub-position whose name equals the selected material text, or
        /// null. When names repeat, the first match wins.
        /// </summary>
        private FertigungsauftragPosition GetFapFürMe()
        {
            // The typed loop casts each sub-position. The name is compared with
            // SelectedItem.ToString(), which for these string items is the stored name itself.
            foreach (FertigungsauftragPosition unterPosition in fap.UnterPositionen)
            {
                if (unterPosition.Bezeichnung == cobMaterial.SelectedItem.ToString())
                    return unterPosition;
            }
            // Null means no sub-position carries the selected name any more.
            return null;
        }
        /// <summary>
        /// This returns null unless the position is of type material and has assignments. It
        /// matches on the position's own assignment ID.
        /// </summary>
        private Planung.Technologien.MaterialPosition GetMapFürMe(FertigungsauftragPosition fap)
        {
            // Here fap is the parameter, a sub-position, not the dialog's field. Assignments are
            // looked up in that sub-position's TechPosition.
            if (fap.Typ == Planung.Technologien.PositionsTyp.Material && fap.TechPosition.MaterialCollection.Count > 0)
            {
                foreach (Planung.Technologien.MaterialPosition map in fap.TechPosition.MaterialCollection)
                {
                    // The first assignment with a matching MatZuOrdnungID wins.
                    if (map.MatZuOrdnungID == fap.TechPosMatZuordnungID)
                        return map;
                }
            }
            return null;
        }
        /// <summary>
        /// This returns null unless the position is of type technology and has assemblies. It
        /// matches on the article's variant ID.
        /// </summary>
        private Planung.Technologien.BaugruppenPosition GetBgpFürMe(FertigungsauftragPosition fap)
        {
            // As in GetMapFürMe, fap is the parameter. The assembly is found by comparing each
            // entry's VariantenID with that of the sub-position's article.
            if (fap.Typ == Planung.Technologien.PositionsTyp.Technologie && fap.TechPosition.BaugruppenCollection.Count > 0)
            {
                foreach (Planung.Technologien.BaugruppenPosition bgp in fap.TechPosition.BaugruppenCollection)
                {
                    if (bgp.VariantenID == fap.WaWiArtikel.VariantenID)
                        return bgp;
                }
            }
            return null;
        }

        /// <summary>
        /// This syncs the "report for" lists with the chosen worker and machine. If the chosen
        /// resource is in the list, it is selected and the list is locked. If it is not in a
        /// non-empty list, the selection is cleared and the list is unlocked so the user must pick
        /// an entry. With no resource chosen, the list is locked and cleared.
        /// </summary>
        private void ErfassenFür()
        {
            if (ucMaschine.Ressource != null)
            {
                this.cbMeldenfürMaschine.Protected = true;
                bool gefunden = false;
                for (int i = 0; i < cbMeldenfürMaschine.Items.Count; i++)
                {
                    // The loop does not break, so with duplicate entries the last matching one
                    // stays selected.
                    if (((PPS.Ressourcen.Maschine)ucMaschine.Ressource).ID == ((PPS.Ressourcen.Maschine)cbMeldenfürMaschine.Items[i]).ID)
                    {
                        cbMeldenfürMaschine.SelectedItem = cbMeldenfürMaschine.Items[i];
                        gefunden = true;
                    }
                }
                if (!gefunden)
                {
                    // If the list is empty, it stays locked with no selection. buCommit_Click
                    // accepts that state, because its "report for" checks apply only to non-empty
                    // lists.
                    if (this.cbMeldenfürMaschine.Items.Count != 0)
                    {
                        cbMeldenfürMaschine.SelectedIndex = -1;
                        this.cbMeldenfürMaschine.Protected = false;
                    }
                }
            }
            else
            {
                // With no machine chosen, the selection is cleared, and no machine report is
                // built.
                this.cbMeldenfürMaschine.Protected = true;
                cbMeldenfürMaschine.SelectedIndex = -1;
            }
            if (ucMitarbeiter.Ressource != null)
            {
                // Same rules for the worker list as for the machine list above.
                this.cbMeldenfürMitarbeiter.Protected = true;
                bool gefunden = false;
                for (int i = 0; i < cbMeldenfürMitarbeiter.Items.Count; i++)
                {
                    if (((PPS.Ressourcen.Arbeitskraft)ucMitarbeiter.Ressource).ID == ((PPS.Ressourcen.Arbeitskraft)cbMeldenfürMitarbeiter.Items[i]).ID)
                    {
                        cbMeldenfürMitarbeiter.SelectedItem = cbMeldenfürMitarbeiter.Items[i];
                        gefunden = true;
                    }
                }
                if (!gefunden)
                {

                    if (this.cbMeldenfürMitarbeiter.Items.Count != 0)
                    {
                        cbMeldenfürMitarbeiter.SelectedIndex = -1;
                        this.cbMeldenfürMitarbeiter.Protected = false;
                    }
                }
            }
            else
            {
                this.cbMeldenfürMitarbeiter.Protected = true;
                cbMeldenfürMitarbeiter.SelectedIndex = -1;
            }

        }
		#endregion

	    #region Methoden
        /// <summary>
        /// setzt sämtliche Precisionerprovider(Für die Eingabe der Fertigungsauftragspositionen)
        /// auf ""
        /// </summary>
        private void FAPositionenLeeren()
        {
            // Each input's error marker gets an empty text. This removes markers left by an
            // earlier failed save, such as the one on ucZeit.
            ucZurückgemeldet.SetErrorprovider(Sprachtools.Translate(""));
            ucAusschuss.SetErrorprovider(Sprachtools.Translate(""));
            ucNacharbeit.SetErrorprovider(Sprachtools.Translate(""));
            ucZeit.SetErrorprovider(Sprachtools.Translate(""));
            ucZeitMaschine.SetErrorprovider(Sprachtools.Translate(""));
        }

        /// <summary>
        /// This refreshes the totals and locks inputs by the current resources. Quantities and
        /// setup time need a worker or a machine. Worker time needs a worker, and machine time
        /// needs a machine. The "report for" selections are saved first and put back where
        /// ErfassenFür left a list unlocked, so that a refresh does not lose the user's pick.
        /// </summary>
        private void UpdateControls()
        {
            int selMA = cbMeldenfürMitarbeiter.SelectedIndex;
            int selMS = cbMeldenfürMaschine.SelectedIndex;

            ucSummeGesamt.WertEinheit = fap.IstMenge;
            ucAusschussGesamt.WertEinheit = fap.Ausschuss;
            ucNacharbeitGesamt.WertEinheit = fap.Nacharbeit;
            ucMehrarbeitGesamt.WertEinheit = fap.Mehrarbeit;
            ucZeitGesamt.WertEinheit = fap.IstZeit;
            ucZeitMaschineGesamt.WertEinheit = fap.IstZeitMaschine;
            ucRüstzeitGesamt.WertEinheit = fap.RüstzeitIst;

            // This is the shown total of actual, extra work and scrap. Example: 60 + 5 + 2 gives
            // 67.
            ucPositionenGesamt.WertEinheit = fap.IstMenge + fap.Mehrarbeit + fap.Ausschuss;

            // An input locked here keeps its value. Locking it does not reset the value to zero.
            ucZurückgemeldet.Protected = ucMitarbeiter.Ressource == null && ucMaschine.Ressource == null;
            ucAusschuss.Protected = ucMitarbeiter.Ressource == null && ucMaschine.Ressource == null;
            ucNacharbeit.Protected = ucMitarbeiter.Ressource == null && ucMaschine.Ressource == null;
            ucRüstzeit.Protected = ucMitarbeiter.Ressource == null && ucMaschine.Ressource == null;

            ucZeit.Protected = ucMitarbeiter.Ressource == null;
            ucZeitMaschine.Protected = ucMaschine.Ressource == null;

            // OK needs at least one resource. Dialog_Closing also checks this flag before the
            // dialog may close.
            OkButton.Enabled = ucMitarbeiter.Ressource != null || ucMaschine.Ressource != null;

            ErfassenFür();
            // Example: the user picked entry 2 in an unlocked list. ErfassenFür sets the index
            // back to -1 because the resource is not in the list, and this line restores 2.
            if (cbMeldenfürMitarbeiter.Protected == false)
                cbMeldenfürMitarbeiter.SelectedIndex = selMA;
            if (cbMeldenfürMaschine.Protected == false)
                cbMeldenfürMaschine.SelectedIndex = selMS;
        }

		#endregion

        /// <summary>
        /// Checks the inputs, books quantities and times on fap, saves the reports and any counts,
        /// deletes the time recording, and commits. Each thrown exception ends in the catch below.
        /// </summary>
        private void buCommit_Click(object sender, System.EventArgs e)
        {
            // Error markers from a previous attempt are cleared before the checks set new ones.
            FAPositionenLeeren();
            try
            {
                // Everything from here to the commit runs in one transaction on the current user's
                // connection. Any exception rolls it back in the catch block below, sets
                // DialogResult to Abort, and shows the message as a warning.
                Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
                if (fap is FertigungsauftragPosition)//nur bei FAP
                {
                    if (ucMitarbeiter.Ressource == null)
                    {
                        // For a real position a worker is always required. A machine is required
                        // only when the position offers machines. A "report for" entry must be
                        // picked whenever that list is not empty.
                        throw new ApplicationException(Sprachtools.Translate("Bitte einen Mitarbeiter für die BDE - Meldung auswählen!"));
                    }
                    else if (ucMitarbeiter.Ressource != null && cbMeldenfürMitarbeiter.Items.Count > 0 && cbMeldenfürMitarbeiter.SelectedIndex == -1)
                    {
                        throw new ApplicationException(Sprachtools.Translate("Bitte einen Mitarbeiter wählen für den zurückgemeldet werden soll!"));
                    }
                    // A machine is demanded only when the sub-positions offer machines. Without
                    // machine sub-positions, a worker alone is enough.
                    if (ucMaschine.Ressource == null && this.cbMeldenfürMaschine.Items.Count > 0)
                    {
                        throw new ApplicationException(Sprachtools.Translate("Bitte eine Maschine für die BDE - Meldung auswählen!"));
                    }
                    else if (ucMaschine.Ressource != null && cbMeldenfürMaschine.Items.Count > 0 && cbMeldenfürMaschine.SelectedIndex == -1)
                    {
                        throw new ApplicationException(Sprachtools.Translate("Bitte eine Maschine wählen für die zurückgemeldet werden soll!"));
                    }
                    if (ucZurückgemeldet.WertEinheit.Wert > 0 ||
                        ucNacharbeit.WertEinheit.Wert > 0 ||
                        ucAusschuss.Wert > 0)
                    {
                        // When the target is already reached, no time is demanded; the empty
                        // branch only skips the checks below. Otherwise a missing worker time is a
                        // hard error if there is more than one worker to choose from. With a
                        // single worker it is only a question. A missing machine time is checked
                        // only when the worker time was not zero.
                        if (fap.SollMenge <= fap.IstMenge)
                        { }
                        else
                        {
                            // A position whose target worker time is zero never asks for worker
                            // time. Example: three workers in cbMitarbeiter, worker time 0 and
                            // target time 5 throws. With one worker, the question below is asked
                            // instead.
                            if (ucZeit.Wert == 0M && cbMitarbeiter.Items.Count > 1 &&
                                ucMitarbeiter.Ressource != null && fap.SollZeit.Wert != 0M)
                            {

                                ucZeit.SetErrorprovider(Sprachtools.Translate("Bitte geben Sie eine Bearbeitungszeit für den Mitarbeiter an!"));
                                throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie eine Bearbeitungszeit für den Mitarbeiter an!"));
                            }
                            else if (ucZeit.Wert == 0M && ucMitarbeiter.Ressource != null && fap.SollZeit.Wert != 0M)
                            {
                                // The transaction is rolled back before the question is shown, so
                                // no transaction stays open while the modal box waits. If the user
                                // says yes, a new one is started and saving goes on. If the user
                                // says no, DialogResult None keeps the dialog open.
                                Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                                if (MessageBox.Show(Sprachtools.Translate("Es wurde keine Bearbeitungszeit für die gemeldete Arbeitskraft angebeben.\r\nSoll trotzdem eine BDE durchgeführt werden?"),
                                    Sprachtools.Translate("Betriebsdatenerfassung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                {
                                    this.DialogResult = DialogResult.None;
                                    return;
                                }
                                Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

                            }
                            else if (ucZeitMaschine.Wert == 0M && ucMaschine.Ressource != null && fap.SollZeitMaschine.Wert != 0M)
                            {
                                // This branch is reached only when neither worker branch matched.
                                // Example: worker time 30 entered, machine chosen, machine time 0
                                // and target machine time 10 throws here.
                                ucZeitMaschine.SetErrorprovider(Sprachtools.Translate("Bitte geben Sie eine Bearbeitungszeit für die Maschine an!"));
                                throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie eine Bearbeitungszeit für die Maschine an!"));
                            }
                        }
                    }

                    if (ucZurückgemeldet.WertEinheit.Wert == 0 &&
                        ucNacharbeit.WertEinheit.Wert == 0 && ucAusschuss.Wert == 0 && ucRüstzeit.Wert == 0)
                    {
                        // This uses the same roll back, ask, begin again pattern as the time
                        // warning above. The question comes only when quantity, rework, scrap and
                        // setup time are all zero.
                        Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                        if (MessageBox.Show(Sprachtools.Translate("Es wurden keine Positionen zum Zurückmelden angegeben.\r\nSoll trotzdem eine BDE durchgeführt werden?"),
                            Sprachtools.Translate("Betriebsdatenerfassung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            this.DialogResult = DialogResult.None;
                            return;
                        }
                        Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
                    }
                }
                else
                {
                    // For any other position, one resource of either kind is enough.
                    if (ucMitarbeiter.Ressource == null && ucMaschine.Ressource == null)
                        throw new ApplicationException(Sprachtools.Translate("Bitte einen Mitarbeiter und/oder eine Maschine für die Zurückmeldungen wählen!"));
                }
                // This is the good quantity the position will have after this report: current
                // actual plus the computed good quantity plus extra work. A negative result aborts
                // the save with a message.
                WertEinheit we = fap.IstMenge + ucGutmenge.WertEinheit + fap.Mehrarbeit;
                if (we.Wert < 0)
                    throw new ApplicationException(Sprachtools.Translate("Die Gutmenge darf 0 nicht unterschreiten."));
                // The setting is read again on each save. The comparison uses the > operator of
                // WertEinheit against the full target.
                if (we > fap.SollMenge && PPSEinrichtung.GetEinrichtung().BeiMehrArbeitWarnen)
                {
                    WertEinheit wer = we - fap.SollMenge;
                    // This also rolls back before asking about overproduction. The warning comes
                    // only when the setting BeiMehrArbeitWarnen is on and the resulting good
                    // quantity exceeds the target. Example: actual 90, good 15, extra 0 against a
                    // target of 100 gives 105, so the overrun shown is 5.
                    Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                    // The format string is "n" followed by the setting's decimal places, so a
                    // setting of 2 gives "n2" for both numbers.
                    if (MessageBox.Show(Sprachtools.Translate("Durch diese Rückmeldung erreicht die Gutmenge den Wert {0}.\r\nDie Mehrmenge steigt somit auf {1}\r\nMöchten Sie diese Daten melden?",
                        we.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS), wer.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)), Sprachtools.Translate("Mehrmengen melden"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                    Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
                }
                // One report per chosen resource. Both carry the same quantity, rework and scrap.
                // Only the worker report carries worker time, and only the machine report carries
                // machine time.
                BDE_Meldung bdeMeldung = null;
                BDE_Meldung bdeMeldung2 = null;
                // This time is read from the database connection, while the reports below are
                // stamped with the local clock.
                DateTime CurTime = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
                if (fap is FertigungsauftragPosition)
                {
                    if (ucMitarbeiter.Ressource != null)
                    {
                        bdeMeldung = new BDE_Meldung((FertigungsauftragPosition)fap);
                        bdeMeldung.RessourcenHeaderID = ucMitarbeiter.Ressource.RessourcenHeaderID;
                        // When no "report for" entry is selected, zero is stored as the target
                        // resource.
                        bdeMeldung.RessourcenHeaderIDSoll = (cbMeldenfürMitarbeiter.SelectedItem != null) ? ((PPS.Ressourcen.Arbeitskraft)cbMeldenfürMitarbeiter.SelectedItem).RessourcenHeaderID : 0;
                        bdeMeldung.Menge = ucZurückgemeldet.WertEinheit;
                        bdeMeldung.Nacharbeit = ucNacharbeit.WertEinheit;
                        bdeMeldung.Ausschuss = ucAusschuss.WertEinheit;
                        bdeMeldung.IstZeit = ucZeit.WertEinheit;
                        bdeMeldung.Rueckmeldezeit = DateTime.Now;
                    }
                    if (ucMaschine.Ressource != null)
                    {
                        bdeMeldung2 = new BDE_Meldung((FertigungsauftragPosition)fap);
                        bdeMeldung2.RessourcenHeaderID = ucMaschine.Ressource.RessourcenHeaderID;
                        bdeMeldung2.RessourcenHeaderIDSoll = (cbMeldenfürMaschine.SelectedItem != null) ? ((PPS.Ressourcen.Maschine)cbMeldenfürMaschine.SelectedItem).RessourcenHeaderID : 0;
                        bdeMeldung2.Menge = ucZurückgemeldet.WertEinheit;
                        bdeMeldung2.Nacharbeit = ucNacharbeit.WertEinheit;
                        bdeMeldung2.Ausschuss = ucAusschuss.WertEinheit;
                        bdeMeldung2.IstZeitMaschine = ucZeitMaschine.WertEinheit;
                        bdeMeldung2.Rueckmeldezeit = DateTime.Now;
                    }
                }
                 // The progress bar is shown only after all questions have been answered, so no
                 // message box appears while it is up.
                 ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("erfasse Betriebsdaten..."));
                 // Quantities are booked on the position before any time is recorded. The third
                 // argument is always zero in the scrap's unit.
                 fap.MengenMelden(ucZurückgemeldet.WertEinheit, ucAusschuss.WertEinheit, new WertEinheit(0, ucAusschuss.WertEinheit.AktEinheit), ucNacharbeit.WertEinheit, (Ressourcen.Arbeitskraft)ucMitarbeiter.Ressource, (Ressourcen.Maschine)ucMaschine.Ressource, false);
                 ProgressDialogAsync.ResumeProgressbar(null);
                 // Each time is recorded only when it is non-zero. Setup time goes in with both
                 // worker and machine and the last argument true. Worker and machine times go in
                 // separately with the last argument false.
                 if (ucZeit.Wert != 0M) //V7267
                 {
                     fap.ZeitErfassen(ucZeit.WertEinheit, (Ressourcen.Arbeitskraft)ucMitarbeiter.Ressource, null, false);
                 }
                 if (ucZeitMaschine.Wert != 0M) //V7267 #991
                 {
                     fap.ZeitErfassen(ucZeitMaschine.WertEinheit, null, (Ressourcen.Maschine)ucMaschine.Ressource, false);
                 }
                 if (ucRüstzeit.Wert != 0M) //V7267
                 {
                     // If no machine is chosen, the setup time is recorded with a null machine. If
                     // no worker is chosen, it is recorded with a null worker.
                     fap.ZeitErfassen(ucRüstzeit.WertEinheit, (Ressourcen.Arbeitskraft)ucMitarbeiter.Ressource, (Ressourcen.Maschine)ucMaschine.Ressource, true);
                 }
                 // The reports and quantities are saved only after all bookings on the position.
                 // The running time recording is deleted inside the same transaction, so it goes
                 // away only if the commit succeeds.
                 if (bdeMeldung != null)
                     bdeMeldung.Save();
                 if (bdeMeldung2 != null)
                     bdeMeldung2.Save();
                 // Counts are saved only for a real FertigungsauftragPosition, the same condition
                 // under which the reports were built.
                 if (fap is FertigungsauftragPosition)
                     ((FertigungsauftragPosition)fap).SaveMengen();
                 // DialogResult is set to OK before the commit. If the commit throws, the catch
                 // block replaces it with Abort.
                 DialogResult = DialogResult.OK;
                 // This refreshes the totals from fap, which now include this report's bookings.
                 UpdateControls();
                 if (zeiterfassung != null)
                     zeiterfassung.Delete();

                 // The commit closes the transaction begun at the top, or the one begun again
                 // after the last question.
                 Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();

                 // The progress bar is removed here on success and in the catch block on failure.
                 ProgressDialogAsync.DisposeProgressbar();
            }
            catch (Exception excep)
            {
                Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                ProgressDialogAsync.DisposeProgressbar();
                // The exception text is shown as is. Validation messages were already translated
                // when they were thrown.
                MessageBox.Show(excep.Message, Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.DialogResult = DialogResult.Abort;
            }
        }

        /// <summary>
        /// Nur Menge ausgeben!
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnEingabeLeave(object sender, EventArgs e)
        {
            // Example: reported 40 and scrap 3 give a good quantity of 37. If the subtraction
            // throws, ucGutmenge keeps its previous value.
            try
            {
                ucGutmenge.WertEinheit = ucZurückgemeldet.WertEinheit - ucAusschuss.WertEinheit;
            }
            catch { }
        }

        /// <summary>
        /// Withdrawal works only on a real FertigungsauftragPosition. The selected entry is matched
        /// to its sub-position by name. A material assignment is tried first, then an assembly
        /// whose variant matches the article. If neither is found, an exception is thrown.
        /// </summary>
        private void buMaterialentnahme_Click(object sender, EventArgs e)
        {
            if (!(fap is FertigungsauftragPosition))
                return;

            // This is the sub-position whose name is selected in cobMaterial.
            FertigungsauftragPosition fapMaterial = GetFapFürMe();
            Planung.Technologien.MatZuordnungBase map = GetMapFürMe(fapMaterial);
            if (map == null)
                map = GetBgpFürMe(fapMaterial);
            if(map == null)
                throw new Exception(Sprachtools.Translate("Kein Material gefunden!"));
            // The using block disposes the withdrawal dialog. That dialog receives the order of
            // this position, the chosen sub-position and the assignment found above.
            using (Fertigungsaufträge.Lagerverwaltung.MaterialEntnahmeDialog mentnahme = new Fertigungsaufträge.Lagerverwaltung.MaterialEntnahmeDialog(((FertigungsauftragPosition)this.fap).FEAuftrag, fapMaterial, map, null))
            {
                //jetzt: Entnahme und gleichzeitig Protokoll/Schein erzeugen!
                if (mentnahme.ShowDialog() == DialogResult.OK)
                {
                    // A withdrawal is booked only when the dialog returns OK and yields an
                    // assignment. The assignment is added both to the material position's numbers
                    // and to the slip before the slip books the withdrawal.
                    Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo ez = mentnahme.EntnahmeZuordnung;

                    // No transaction of this dialog is open here, so the withdrawal does not wait
                    // for the report to be saved and is not undone by cancelling it.
                    if (ez != null)
                    {
                        // The same assignment is added to the sub-position's numbers and to the
                        // slip's positions, then the slip books it.
                        fapMaterial.Nummern.Add(ez);
                        Fertigungsaufträge.Lagerverwaltung.Materialentnahmeschein mes = mentnahme.MaterialEntnahmeSchein;
                        mes.Positionen.Add(ez);

                        mes.Entnahme(true);
                    }
                }
            }
        }


        private void Dialog_Closing(object sender, CancelEventArgs e)
        {
            // Cancel always closes. Abort, which is set after a failed save, keeps the dialog open
            // so the user can correct the input. Any other result closes only while the OK button
            // is enabled.
            if (this.DialogResult == DialogResult.Cancel)
                return;
            if (this.DialogResult == DialogResult.Abort)
            {
                e.Cancel = true;
                return;
            }
            if(!OkButton.Enabled)
                e.Cancel = true;
        }

        /// <summary>
        /// Guard flags for the picker handlers. Each is false only while its handler runs, and the
        /// matching combo box handler checks it to avoid writing back into the picker.
        /// </summary>
        bool ucMitarbeiter_AuswahlGeändert_Active = true;
        bool ucMaschine_AuswahlGeändert_Active = true;

        /// <summary>
        /// The picker and the worker combo box update each other. The two Active flags stop the
        /// change events from calling each other in an endless loop. A picked worker missing from
        /// the combo box is appended and then selected.
        /// </summary>
        private void ucMitarbeiter_AuswahlGeändert(object sender, EventArgs e)
        {//V0425
            // Re-entry while this handler runs is ignored.
            if (!ucMitarbeiter_AuswahlGeändert_Active)
                return;

            ucMitarbeiter_AuswahlGeändert_Active = false;

            // If the change came from cbMitarbeiter, that combo box already holds the right
            // selection and is left alone.
            if (cbMitarbeiter_SelectedIndexChanged_Active)
            {
                if (ucMitarbeiter.Ressource == null)
                    cbMitarbeiter.SelectedIndex = -1;
                else
                {
                    bool found = false;
                    for (int i = 0; i < cbMitarbeiter.Items.Count; i++)
                    {
                        if (((Ressourcen.Arbeitskraft)cbMitarbeiter.Items[i]).ID == ((Ressourcen.Arbeitskraft)ucMitarbeiter.Ressource).ID)
                        {
                            cbMitarbeiter.SelectedIndex = i;
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        // Items.Add returns the new index, which is then selected. A worker picked
                        // once stays in the list for the rest of the dialog's life.
                        int index = cbMitarbeiter.Items.Add(ucMitarbeiter.Ressource);
                        cbMitarbeiter.SelectedIndex = index;
                    }
                }
            }

            // UpdateControls runs on every picker change, whether the user started it in the
            // picker or in the combo box.
            this.UpdateControls();

            // The flag is set back only after UpdateControls has returned.
            ucMitarbeiter_AuswahlGeändert_Active = true;
        }

        /// <summary>
        /// This is the same two-way sync as for the worker, applied to the machine picker and combo
        /// box.
        /// </summary>
        private void ucMaschine_AuswahlGeändert(object sender, EventArgs e)
        {//V0425
            if (!ucMaschine_AuswahlGeändert_Active)
                return;

            ucMaschine_AuswahlGeändert_Active = false;

            // Same rule as for the worker: a change that started in cbMaschine does not write back
            // into it.
            if (cbMaschine_SelectedIndexChanged_Active)
            {
                if (ucMaschine.Ressource == null)
                    cbMaschine.SelectedIndex = -1;
                else
                {
                    bool found = false;
                    for (int i = 0; i < cbMaschine.Items.Count; i++)
                    {
                        if (((Ressourcen.Maschine)cbMaschine.Items[i]).ID == ((Ressourcen.Maschine)ucMaschine.Ressource).ID)
                        {
                            cbMaschine.SelectedIndex = i;
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        // A machine missing from cbMaschine is appended and selected, just as for
                        // workers.
                        int index = cbMaschine.Items.Add(ucMaschine.Ressource);
                        cbMaschine.SelectedIndex = index;
                    }
                }
            }

            this.UpdateControls();

            ucMaschine_AuswahlGeändert_Active = true;
        }

        /// <summary>
        /// Guard flags for the combo box handlers. Each is false only while its handler writes the
        /// selection into the picker.
        /// </summary>
        bool cbMitarbeiter_SelectedIndexChanged_Active = true;
        bool cbMaschine_SelectedIndexChanged_Active = true;

        /// <summary>
        /// The handler returns while the picker's own handler is running, so a selection it sets
        /// does not write back into the picker.
        /// </summary>
        private void cbMitarbeiter_SelectedIndexChanged(object sender, EventArgs e)
        {//V0425
            if (!cbMitarbeiter_SelectedIndexChanged_Active)
                return;
            if (!ucMitarbeiter_AuswahlGeändert_Active)
                return;

            cbMitarbeiter_SelectedIndexChanged_Active = false;

            // Index -1 clears the picker. Any other index hands the selected worker to the picker.
            if (cbMitarbeiter.SelectedIndex == -1)
                ucMitarbeiter.Ressource = null;
            else
                ucMitarbeiter.Ressource = (PPS.Ressourcen.Arbeitskraft)cbMitarbeiter.SelectedItem;

            cbMitarbeiter_SelectedIndexChanged_Active = true;
        }

        /// <summary>
        /// This mirrors the worker handler. It only pushes the combo box selection into the picker
        /// when the change did not start from the picker.
        /// </summary>
        private void cbMaschine_SelectedIndexChanged(object sender, EventArgs e)
        {//V0425
            if (!cbMaschine_SelectedIndexChanged_Active)
                return;
            if (!ucMaschine_AuswahlGeändert_Active)
                return;

            cbMaschine_SelectedIndexChanged_Active = false;

            // Index -1 clears the machine picker. Any other index hands the selected machine to
            // it.
            if (cbMaschine.SelectedIndex == -1)
                ucMaschine.Ressource = null;
            else
                ucMaschine.Ressource = (PPS.Ressourcen.Maschine)cbMaschine.SelectedItem;

            cbMaschine_SelectedIndexChanged_Active = true;
        }

        #region Vom Windows Form Designer generierter Code

        /// <summary>
        /// Die einzelnen benutzten Ressourcen bereingen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are disposed only on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates all controls and lays them out in three group boxes inside gbStatus: resources
        /// at the top, the report inputs with their totals beside them, and the material withdrawal
        /// at the bottom. It wires the picker, plain combo box and withdrawal button events. The
        /// Leave, Closing and OK handlers are wired in the constructor instead.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbStatus = new System.Windows.Forms.GroupBox();
            this.gbMaterialentnahme = new System.Windows.Forms.GroupBox();
            this.buMaterialentnahme = new System.Windows.Forms.Button();
            this.cobMaterial = new WindowsControlLibrary.FenvitoComboBox();
            this.laMaterial = new WindowsControlLibrary.FenvitoLabel();
            this.laKorrektur = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.fenvitoLabel18 = new WindowsControlLibrary.FenvitoLabel();
            this.laMeldung = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
            this.ucPositionenGesamt = new WindowsControlLibrary.EinheitenControl();
            this.fenvitoLabel17 = new WindowsControlLibrary.FenvitoLabel();
            this.ucFremdvergabe = new WindowsControlLibrary.EinheitenControl();
            this.laFremdvergabe = new WindowsControlLibrary.FenvitoLabel();
            this.laSollmenge = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
            this.ucZurückgemeldet = new WindowsControlLibrary.EinheitenControl();
            this.ucSollmenge = new WindowsControlLibrary.EinheitenControl();
            this.fenvitoLabel14 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel3 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel15 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel16 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel6 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel4 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel8 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel5 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel7 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel10 = new WindowsControlLibrary.FenvitoLabel();
            this.ucMehrarbeitGesamt = new WindowsControlLibrary.EinheitenControl();
            this.ucSummeGesamt = new WindowsControlLibrary.EinheitenControl();
            this.fenvitoLabel12 = new WindowsControlLibrary.FenvitoLabel();
            this.ucRüstzeitGesamt = new WindowsControlLibrary.EinheitenControl();
            this.fenvitoLabel13 = new WindowsControlLibrary.FenvitoLabel();
            this.ucNacharbeitGesamt = new WindowsControlLibrary.EinheitenControl();
            this.ucGutmenge = new WindowsControlLibrary.EinheitenControl();
            this.ucZeitMaschineGesamt = new WindowsControlLibrary.EinheitenControl();
            this.ucZeitGesamt = new WindowsControlLibrary.EinheitenControl();
            this.ucAusschussGesamt = new WindowsControlLibrary.EinheitenControl();
            this.ucNacharbeit = new WindowsControlLibrary.EinheitenControl();
            this.ucZeitMaschine = new WindowsControlLibrary.EinheitenControl();
            this.ucRüstzeit = new WindowsControlLibrary.EinheitenControl();
            this.ucZeit = new WindowsControlLibrary.EinheitenControl();
            this.ucAusschuss = new WindowsControlLibrary.EinheitenControl();
            this.gbRessMitarbeiter = new System.Windows.Forms.GroupBox();
            this.cbMaschine = new System.Windows.Forms.ComboBox();
            this.cbMitarbeiter = new System.Windows.Forms.ComboBox();
            this.laMaschine = new WindowsControlLibrary.FenvitoLabel();
            this.ucMaschine = new PPS.RessourcenPicker();
            this.ucMitarbeiter = new PPS.RessourcenPicker();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.laMitarbeiter = new WindowsControlLibrary.FenvitoLabel();
            this.cbMeldenfürMaschine = new WindowsControlLibrary.FenvitoComboBox();
            this.lbMeldenfürMaschnine = new WindowsControlLibrary.FenvitoLabel();
            this.cbMeldenfürMitarbeiter = new WindowsControlLibrary.FenvitoComboBox();
            this.gbStatus.SuspendLayout();
            this.gbMaterialentnahme.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbRessMitarbeiter.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbStatus
            // 
            this.gbStatus.Controls.Add(this.gbMaterialentnahme);
            this.gbStatus.Controls.Add(this.groupBox1);
            this.gbStatus.Controls.Add(this.gbRessMitarbeiter);
            this.gbStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbStatus.Location = new System.Drawing.Point(0, 0);
            this.gbStatus.Name = "gbStatus";
            this.gbStatus.Size = new System.Drawing.Size(608, 488);
            this.gbStatus.TabIndex = 0;
            this.gbStatus.TabStop = false;
            // 
            // gbMaterialentnahme
            // 
            this.gbMaterialentnahme.Controls.Add(this.buMaterialentnahme);
            this.gbMaterialentnahme.Controls.Add(this.cobMaterial);
            this.gbMaterialentnahme.Controls.Add(this.laMaterial);
            this.gbMaterialentnahme.Controls.Add(this.laKorrektur);
            this.gbMaterialentnahme.Location = new System.Drawing.Point(8, 424);
            this.gbMaterialentnahme.Name = "gbMaterialentnahme";
            this.gbMaterialentnahme.Size = new System.Drawing.Size(592, 56);
            this.gbMaterialentnahme.TabIndex = 61;
            this.gbMaterialentnahme.TabStop = false;
            this.gbMaterialentnahme.Text = "Materialentnahme";
            // 
            // buMaterialentnahme
            // 
            this.buMaterialentnahme.Location = new System.Drawing.Point(480, 23);
            this.buMaterialentnahme.Name = "buMaterialentnahme";
            this.buMaterialentnahme.Size = new System.Drawing.Size(104, 23);
            this.buMaterialentnahme.TabIndex = 63;
            this.buMaterialentnahme.Text = "Entnehmen";
            this.buMaterialentnahme.UseVisualStyleBackColor = true;
            this.buMaterialentnahme.Click += new System.EventHandler(this.buMaterialentnahme_Click);
            // 
            // cobMaterial
            // 
            this.cobMaterial.BackColor = System.Drawing.SystemColors.Window;
            this.cobMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobMaterial.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobMaterial.Location = new System.Drawing.Point(120, 23);
            this.cobMaterial.Name = "cobMaterial";
            this.cobMaterial.Size = new System.Drawing.Size(352, 23);
            this.cobMaterial.TabIndex = 62;
            // 
            // laMaterial
            // 
            this.laMaterial.Location = new System.Drawing.Point(8, 17);
            this.laMaterial.Name = "laMaterial";
            this.laMaterial.Size = new System.Drawing.Size(96, 33);
            this.laMaterial.TabIndex = 0;
            this.laMaterial.Text = "Material/\r\nTechnologie";
            this.laMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laKorrektur
            // 
            this.laKorrektur.Location = new System.Drawing.Point(8, 16);
            this.laKorrektur.Name = "laKorrektur";
            this.laKorrektur.Size = new System.Drawing.Size(488, 32);
            this.laKorrektur.TabIndex = 77;
            this.laKorrektur.Text = "Im Rahmen der BDE-Korrektur erfolgt weder Einlagerung noch Materialentnahme.";
            this.laKorrektur.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.fenvitoLabel18);
            this.groupBox1.Controls.Add(this.laMeldung);
            this.groupBox1.Controls.Add(this.fenvitoLabel1);
            this.groupBox1.Controls.Add(this.ucPositionenGesamt);
            this.groupBox1.Controls.Add(this.fenvitoLabel17);
            this.groupBox1.Controls.Add(this.ucFremdvergabe);
            this.groupBox1.Controls.Add(this.laFremdvergabe);
            this.groupBox1.Controls.Add(this.laSollmenge);
            this.groupBox1.Controls.Add(this.fenvitoLabel2);
            this.groupBox1.Controls.Add(this.ucZurückgemeldet);
            this.groupBox1.Controls.Add(this.ucSollmenge);
            this.groupBox1.Controls.Add(this.fenvitoLabel14);
            this.groupBox1.Controls.Add(this.fenvitoLabel3);
            this.groupBox1.Controls.Add(this.fenvitoLabel15);
            this.groupBox1.Controls.Add(this.fenvitoLabel16);
            this.groupBox1.Controls.Add(this.fenvitoLabel6);
            this.groupBox1.Controls.Add(this.fenvitoLabel4);
            this.groupBox1.Controls.Add(this.fenvitoLabel8);
            this.groupBox1.Controls.Add(this.fenvitoLabel5);
            this.groupBox1.Controls.Add(this.fenvitoLabel7);
            this.groupBox1.Controls.Add(this.fenvitoLabel10);
            this.groupBox1.Controls.Add(this.ucMehrarbeitGesamt);
            this.groupBox1.Controls.Add(this.ucSummeGesamt);
            this.groupBox1.Controls.Add(this.fenvitoLabel12);
            this.groupBox1.Controls.Add(this.ucRüstzeitGesamt);
            this.groupBox1.Controls.Add(this.fenvitoLabel13);
            this.groupBox1.Controls.Add(this.ucNacharbeitGesamt);
            this.groupBox1.Controls.Add(this.ucGutmenge);
            this.groupBox1.Controls.Add(this.ucZeitMaschineGesamt);
            this.groupBox1.Controls.Add(this.ucZeitGesamt);
            this.groupBox1.Controls.Add(this.ucAusschussGesamt);
            this.groupBox1.Controls.Add(this.ucNacharbeit);
            this.groupBox1.Controls.Add(this.ucZeitMaschine);
            this.groupBox1.Controls.Add(this.ucRüstzeit);
            this.groupBox1.Controls.Add(this.ucZeit);
            this.groupBox1.Controls.Add(this.ucAusschuss);
            this.groupBox1.Location = new System.Drawing.Point(8, 136);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(592, 288);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Rückmeldung";
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(9, 240);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(576, 10);
            this.groupBox2.TabIndex = 79;
            this.groupBox2.TabStop = false;
            // 
            // fenvitoLabel18
            // 
            this.fenvitoLabel18.Location = new System.Drawing.Point(416, 10);
            this.fenvitoLabel18.Name = "fenvitoLabel18";
            this.fenvitoLabel18.Size = new System.Drawing.Size(96, 20);
            this.fenvitoLabel18.TabIndex = 78;
            this.fenvitoLabel18.Text = "Ist";
            this.fenvitoLabel18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laMeldung
            // 
            this.laMeldung.Location = new System.Drawing.Point(120, 10);
            this.laMeldung.Name = "laMeldung";
            this.laMeldung.Size = new System.Drawing.Size(160, 20);
            this.laMeldung.TabIndex = 77;
            this.laMeldung.Text = "zu erfassende Daten";
            this.laMeldung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel1
            // 
            this.fenvitoLabel1.Location = new System.Drawing.Point(312, 104);
            this.fenvitoLabel1.Name = "fenvitoLabel1";
            this.fenvitoLabel1.Size = new System.Drawing.Size(96, 24);
            this.fenvitoLabel1.TabIndex = 76;
            this.fenvitoLabel1.Text = "gesamt";
            this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucPositionenGesamt
            // 
            this.ucPositionenGesamt.ComboboxProtected = true;
            this.ucPositionenGesamt.EinheitenListe = null;
            this.ucPositionenGesamt.Location = new System.Drawing.Point(416, 104);
            this.ucPositionenGesamt.Name = "ucPositionenGesamt";
            this.ucPositionenGesamt.Protected = true;
            this.ucPositionenGesamt.Size = new System.Drawing.Size(168, 24);
            this.ucPositionenGesamt.TabIndex = 75;
            this.ucPositionenGesamt.TabStop = false;
            this.ucPositionenGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucPositionenGesamt.TextboxProtected = true;
            // 
            // fenvitoLabel17
            // 
            this.fenvitoLabel17.Location = new System.Drawing.Point(312, 32);
            this.fenvitoLabel17.Name = "fenvitoLabel17";
            this.fenvitoLabel17.Size = new System.Drawing.Size(96, 23);
            this.fenvitoLabel17.TabIndex = 65;
            this.fenvitoLabel17.Text = "Gutmenge";
            this.fenvitoLabel17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucFremdvergabe
            // 
            this.ucFremdvergabe.ComboboxProtected = true;
            this.ucFremdvergabe.EinheitenListe = null;
            this.ucFremdvergabe.Location = new System.Drawing.Point(416, 256);
            this.ucFremdvergabe.Name = "ucFremdvergabe";
            this.ucFremdvergabe.Protected = true;
            this.ucFremdvergabe.Size = new System.Drawing.Size(168, 24);
            this.ucFremdvergabe.TabIndex = 8;
            this.ucFremdvergabe.TabStop = false;
            this.ucFremdvergabe.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucFremdvergabe.TextboxProtected = true;
            // 
            // laFremdvergabe
            // 
            this.laFremdvergabe.Location = new System.Drawing.Point(312, 256);
            this.laFremdvergabe.Name = "laFremdvergabe";
            this.laFremdvergabe.Size = new System.Drawing.Size(112, 23);
            this.laFremdvergabe.TabIndex = 35;
            this.laFremdvergabe.Text = "Fremdvergabe";
            this.laFremdvergabe.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laSollmenge
            // 
            this.laSollmenge.Location = new System.Drawing.Point(8, 256);
            this.laSollmenge.Name = "laSollmenge";
            this.laSollmenge.Size = new System.Drawing.Size(104, 23);
            this.laSollmenge.TabIndex = 19;
            this.laSollmenge.Text = "Sollmenge";
            this.laSollmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel2
            // 
            this.fenvitoLabel2.Location = new System.Drawing.Point(8, 32);
            this.fenvitoLabel2.Name = "fenvitoLabel2";
            this.fenvitoLabel2.Size = new System.Drawing.Size(96, 23);
            this.fenvitoLabel2.TabIndex = 74;
            this.fenvitoLabel2.Text = "zurückgemeldet";
            this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucZurückgemeldet
            // 
            this.ucZurückgemeldet.ComboboxProtected = false;
            this.ucZurückgemeldet.EinheitenListe = null;
            this.ucZurückgemeldet.Location = new System.Drawing.Point(120, 32);
            this.ucZurückgemeldet.Name = "ucZurückgemeldet";
            this.ucZurückgemeldet.Protected = false;
            this.ucZurückgemeldet.Size = new System.Drawing.Size(168, 24);
            this.ucZurückgemeldet.TabIndex = 8;
            this.ucZurückgemeldet.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucZurückgemeldet.TextboxProtected = false;
            // 
            // ucSollmenge
            // 
            this.ucSollmenge.ComboboxProtected = true;
            this.ucSollmenge.EinheitenListe = null;
            this.ucSollmenge.Location = new System.Drawing.Point(120, 256);
            this.ucSollmenge.Name = "ucSollmenge";
            this.ucSollmenge.Protected = true;
            this.ucSollmenge.Size = new System.Drawing.Size(168, 24);
            this.ucSollmenge.TabIndex = 7;
            this.ucSollmenge.TabStop = false;
            this.ucSollmenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucSollmenge.TextboxProtected = true;
            // 
            // fenvitoLabel14
            // 
            this.fenvitoLabel14.Location = new System.Drawing.Point(312, 192);
            this.fenvitoLabel14.Name = "fenvitoLabel14";
            this.fenvitoLabel14.Size = new System.Drawing.Size(96, 23);
            this.fenvitoLabel14.TabIndex = 62;
            this.fenvitoLabel14.Text = "Zeit (Lohn)";
            this.fenvitoLabel14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel3
            // 
            this.fenvitoLabel3.Location = new System.Drawing.Point(8, 192);
            this.fenvitoLabel3.Name = "fenvitoLabel3";
            this.fenvitoLabel3.Size = new System.Drawing.Size(96, 23);
            this.fenvitoLabel3.TabIndex = 71;
            this.fenvitoLabel3.Text = "Zeit (Lohn)";
            this.fenvitoLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel15
            // 
            this.fenvitoLabel15.Location = new System.Drawing.Point(312, 216);
            this.fenvitoLabel15.Name = "fenvitoLabel15";
            this.fenvitoLabel15.Size = new System.Drawing.Size(104, 23);
            this.fenvitoLabel15.TabIndex = 63;
            this.fenvitoLabel15.Text = "Zeit (Masch.)";
            this.fenvitoLabel15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel16
            // 
            this.fenvitoLabel16.Location = new System.Drawing.Point(312, 168);
            this.fenvitoLabel16.Name = "fenvitoLabel16";
            this.fenvitoLabel16.Size = new System.Drawing.Size(104, 23);
            this.fenvitoLabel16.TabIndex = 64;
            this.fenvitoLabel16.Text = "Rüstzeit";
            this.fenvitoLabel16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel6
            // 
            this.fenvitoLabel6.Location = new System.Drawing.Point(8, 216);
            this.fenvitoLabel6.Name = "fenvitoLabel6";
            this.fenvitoLabel6.Size = new System.Drawing.Size(104, 23);
            this.fenvitoLabel6.TabIndex = 72;
            this.fenvitoLabel6.Text = "Zeit (Maschine)";
            this.fenvitoLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel4
            // 
            this.fenvitoLabel4.Location = new System.Drawing.Point(312, 56);
            this.fenvitoLabel4.Name = "fenvitoLabel4";
            this.fenvitoLabel4.Size = new System.Drawing.Size(96, 23);
            this.fenvitoLabel4.TabIndex = 58;
            this.fenvitoLabel4.Text = "Mehrmenge";
            this.fenvitoLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel8
            // 
            this.fenvitoLabel8.Location = new System.Drawing.Point(8, 168);
            this.fenvitoLabel8.Name = "fenvitoLabel8";
            this.fenvitoLabel8.Size = new System.Drawing.Size(104, 23);
            this.fenvitoLabel8.TabIndex = 73;
            this.fenvitoLabel8.Text = "Rüstzeit";
            this.fenvitoLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel5
            // 
            this.fenvitoLabel5.Location = new System.Drawing.Point(312, 80);
            this.fenvitoLabel5.Name = "fenvitoLabel5";
            this.fenvitoLabel5.Size = new System.Drawing.Size(96, 23);
            this.fenvitoLabel5.TabIndex = 56;
            this.fenvitoLabel5.Text = "Auschuss";
            this.fenvitoLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel7
            // 
            this.fenvitoLabel7.Location = new System.Drawing.Point(312, 136);
            this.fenvitoLabel7.Name = "fenvitoLabel7";
            this.fenvitoLabel7.Size = new System.Drawing.Size(104, 23);
            this.fenvitoLabel7.TabIndex = 57;
            this.fenvitoLabel7.Text = "Nacharbeit";
            this.fenvitoLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel10
            // 
            this.fenvitoLabel10.Location = new System.Drawing.Point(8, 56);
            this.fenvitoLabel10.Name = "fenvitoLabel10";
            this.fenvitoLabel10.Size = new System.Drawing.Size(112, 23);
            this.fenvitoLabel10.TabIndex = 68;
            this.fenvitoLabel10.Text = "davon Gutmenge";
            this.fenvitoLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucMehrarbeitGesamt
            // 
            this.ucMehrarbeitGesamt.ComboboxProtected = true;
            this.ucMehrarbeitGesamt.EinheitenListe = null;
            this.ucMehrarbeitGesamt.Location = new System.Drawing.Point(416, 56);
            this.ucMehrarbeitGesamt.Name = "ucMehrarbeitGesamt";
            this.ucMehrarbeitGesamt.Protected = true;
            this.ucMehrarbeitGesamt.Size = new System.Drawing.Size(168, 24);
            this.ucMehrarbeitGesamt.TabIndex = 3;
            this.ucMehrarbeitGesamt.TabStop = false;
            this.ucMehrarbeitGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMehrarbeitGesamt.TextboxProtected = true;
            // 
            // ucSummeGesamt
            // 
            this.ucSummeGesamt.ComboboxProtected = true;
            this.ucSummeGesamt.EinheitenListe = null;
            this.ucSummeGesamt.Location = new System.Drawing.Point(416, 32);
            this.ucSummeGesamt.Name = "ucSummeGesamt";
            this.ucSummeGesamt.Protected = true;
            this.ucSummeGesamt.Size = new System.Drawing.Size(168, 24);
            this.ucSummeGesamt.TabIndex = 0;
            this.ucSummeGesamt.TabStop = false;
            this.ucSummeGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucSummeGesamt.TextboxProtected = true;
            // 
            // fenvitoLabel12
            // 
            this.fenvitoLabel12.Location = new System.Drawing.Point(8, 80);
            this.fenvitoLabel12.Name = "fenvitoLabel12";
            this.fenvitoLabel12.Size = new System.Drawing.Size(112, 23);
            this.fenvitoLabel12.TabIndex = 66;
            this.fenvitoLabel12.Text = "davon Ausschuss";
            this.fenvitoLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucRüstzeitGesamt
            // 
            this.ucRüstzeitGesamt.ComboboxProtected = true;
            this.ucRüstzeitGesamt.EinheitenListe = null;
            this.ucRüstzeitGesamt.Location = new System.Drawing.Point(416, 168);
            this.ucRüstzeitGesamt.Name = "ucRüstzeitGesamt";
            this.ucRüstzeitGesamt.Protected = true;
            this.ucRüstzeitGesamt.Size = new System.Drawing.Size(168, 24);
            this.ucRüstzeitGesamt.TabIndex = 4;
            this.ucRüstzeitGesamt.TabStop = false;
            this.ucRüstzeitGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucRüstzeitGesamt.TextboxProtected = true;
            // 
            // fenvitoLabel13
            // 
            this.fenvitoLabel13.Location = new System.Drawing.Point(8, 136);
            this.fenvitoLabel13.Name = "fenvitoLabel13";
            this.fenvitoLabel13.Size = new System.Drawing.Size(96, 23);
            this.fenvitoLabel13.TabIndex = 67;
            this.fenvitoLabel13.Text = "Nacharbeit";
            this.fenvitoLabel13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucNacharbeitGesamt
            // 
            this.ucNacharbeitGesamt.ComboboxProtected = true;
            this.ucNacharbeitGesamt.EinheitenListe = null;
            this.ucNacharbeitGesamt.Location = new System.Drawing.Point(416, 136);
            this.ucNacharbeitGesamt.Name = "ucNacharbeitGesamt";
            this.ucNacharbeitGesamt.Protected = true;
            this.ucNacharbeitGesamt.Size = new System.Drawing.Size(168, 24);
            this.ucNacharbeitGesamt.TabIndex = 2;
            this.ucNacharbeitGesamt.TabStop = false;
            this.ucNacharbeitGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucNacharbeitGesamt.TextboxProtected = true;
            // 
            // ucGutmenge
            // 
            this.ucGutmenge.ComboboxProtected = true;
            this.ucGutmenge.EinheitenListe = null;
            this.ucGutmenge.Location = new System.Drawing.Point(120, 56);
            this.ucGutmenge.Name = "ucGutmenge";
            this.ucGutmenge.Protected = true;
            this.ucGutmenge.Size = new System.Drawing.Size(168, 24);
            this.ucGutmenge.TabIndex = 0;
            this.ucGutmenge.TabStop = false;
            this.ucGutmenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucGutmenge.TextboxProtected = true;
            // 
            // ucZeitMaschineGesamt
            // 
            this.ucZeitMaschineGesamt.ComboboxProtected = true;
            this.ucZeitMaschineGesamt.EinheitenListe = null;
            this.ucZeitMaschineGesamt.Location = new System.Drawing.Point(416, 216);
            this.ucZeitMaschineGesamt.Name = "ucZeitMaschineGesamt";
            this.ucZeitMaschineGesamt.Protected = true;
            this.ucZeitMaschineGesamt.Size = new System.Drawing.Size(168, 24);
            this.ucZeitMaschineGesamt.TabIndex = 6;
            this.ucZeitMaschineGesamt.TabStop = false;
            this.ucZeitMaschineGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucZeitMaschineGesamt.TextboxProtected = true;
            // 
            // ucZeitGesamt
            // 
            this.ucZeitGesamt.ComboboxProtected = true;
            this.ucZeitGesamt.EinheitenListe = null;
            this.ucZeitGesamt.Location = new System.Drawing.Point(416, 192);
            this.ucZeitGesamt.Name = "ucZeitGesamt";
            this.ucZeitGesamt.Protected = true;
            this.ucZeitGesamt.Size = new System.Drawing.Size(168, 24);
            this.ucZeitGesamt.TabIndex = 5;
            this.ucZeitGesamt.TabStop = false;
            this.ucZeitGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucZeitGesamt.TextboxProtected = true;
            // 
            // ucAusschussGesamt
            // 
            this.ucAusschussGesamt.ComboboxProtected = true;
            this.ucAusschussGesamt.EinheitenListe = null;
            this.ucAusschussGesamt.Location = new System.Drawing.Point(416, 80);
            this.ucAusschussGesamt.Name = "ucAusschussGesamt";
            this.ucAusschussGesamt.Protected = true;
            this.ucAusschussGesamt.Size = new System.Drawing.Size(168, 24);
            this.ucAusschussGesamt.TabIndex = 1;
            this.ucAusschussGesamt.TabStop = false;
            this.ucAusschussGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucAusschussGesamt.TextboxProtected = true;
            // 
            // ucNacharbeit
            // 
            this.ucNacharbeit.ComboboxProtected = false;
            this.ucNacharbeit.EinheitenListe = null;
            this.ucNacharbeit.Location = new System.Drawing.Point(120, 136);
            this.ucNacharbeit.Name = "ucNacharbeit";
            this.ucNacharbeit.Protected = false;
            this.ucNacharbeit.Size = new System.Drawing.Size(168, 24);
            this.ucNacharbeit.TabIndex = 11;
            this.ucNacharbeit.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucNacharbeit.TextboxProtected = false;
            // 
            // ucZeitMaschine
            // 
            this.ucZeitMaschine.ComboboxProtected = false;
            this.ucZeitMaschine.EinheitenListe = null;
            this.ucZeitMaschine.Location = new System.Drawing.Point(120, 216);
            this.ucZeitMaschine.Name = "ucZeitMaschine";
            this.ucZeitMaschine.Protected = false;
            this.ucZeitMaschine.Size = new System.Drawing.Size(168, 24);
            this.ucZeitMaschine.TabIndex = 14;
            this.ucZeitMaschine.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucZeitMaschine.TextboxProtected = false;
            // 
            // ucRüstzeit
            // 
            this.ucRüstzeit.ComboboxProtected = false;
            this.ucRüstzeit.EinheitenListe = null;
            this.ucRüstzeit.Location = new System.Drawing.Point(120, 168);
            this.ucRüstzeit.Name = "ucRüstzeit";
            this.ucRüstzeit.Protected = false;
            this.ucRüstzeit.Size = new System.Drawing.Size(168, 24);
            this.ucRüstzeit.TabIndex = 12;
            this.ucRüstzeit.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucRüstzeit.TextboxProtected = false;
            // 
            // ucZeit
            // 
            this.ucZeit.ComboboxProtected = false;
            this.ucZeit.EinheitenListe = null;
            this.ucZeit.Location = new System.Drawing.Point(120, 192);
            this.ucZeit.Name = "ucZeit";
            this.ucZeit.Protected = false;
            this.ucZeit.Size = new System.Drawing.Size(168, 24);
            this.ucZeit.TabIndex = 13;
            this.ucZeit.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucZeit.TextboxProtected = false;
            // 
            // ucAusschuss
            // 
            this.ucAusschuss.ComboboxProtected = false;
            this.ucAusschuss.EinheitenListe = null;
            this.ucAusschuss.Location = new System.Drawing.Point(120, 80);
            this.ucAusschuss.Name = "ucAusschuss";
            this.ucAusschuss.Protected = false;
            this.ucAusschuss.Size = new System.Drawing.Size(168, 24);
            this.ucAusschuss.TabIndex = 10;
            this.ucAusschuss.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucAusschuss.TextboxProtected = false;
            // 
            // gbRessMitarbeiter
            // 
            this.gbRessMitarbeiter.Controls.Add(this.cbMaschine);
            this.gbRessMitarbeiter.Controls.Add(this.cbMitarbeiter);
            this.gbRessMitarbeiter.Controls.Add(this.laMaschine);
            this.gbRessMitarbeiter.Controls.Add(this.ucMaschine);
            this.gbRessMitarbeiter.Controls.Add(this.ucMitarbeiter);
            this.gbRessMitarbeiter.Controls.Add(this.label1);
            this.gbRessMitarbeiter.Controls.Add(this.laMitarbeiter);
            this.gbRessMitarbeiter.Controls.Add(this.cbMeldenfürMaschine);
            this.gbRessMitarbeiter.Controls.Add(this.lbMeldenfürMaschnine);
            this.gbRessMitarbeiter.Controls.Add(this.cbMeldenfürMitarbeiter);
            this.gbRessMitarbeiter.Location = new System.Drawing.Point(8, 8);
            this.gbRessMitarbeiter.Name = "gbRessMitarbeiter";
            this.gbRessMitarbeiter.Size = new System.Drawing.Size(592, 128);
            this.gbRessMitarbeiter.TabIndex = 0;
            this.gbRessMitarbeiter.TabStop = false;
            this.gbRessMitarbeiter.Text = "Ressourcen";
            // 
            // cbMaschine
            // 
            this.cbMaschine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMaschine.Location = new System.Drawing.Point(188, 72);
            this.cbMaschine.Name = "cbMaschine";
            this.cbMaschine.Size = new System.Drawing.Size(396, 23);
            this.cbMaschine.TabIndex = 5;
            this.cbMaschine.SelectedIndexChanged += new System.EventHandler(this.cbMaschine_SelectedIndexChanged);
            // 
            // cbMitarbeiter
            // 
            this.cbMitarbeiter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMitarbeiter.Location = new System.Drawing.Point(188, 16);
            this.cbMitarbeiter.Name = "cbMitarbeiter";
            this.cbMitarbeiter.Size = new System.Drawing.Size(396, 23);
            this.cbMitarbeiter.TabIndex = 2;
            this.cbMitarbeiter.SelectedIndexChanged += new System.EventHandler(this.cbMitarbeiter_SelectedIndexChanged);
            // 
            // laMaschine
            // 
            this.laMaschine.Location = new System.Drawing.Point(8, 73);
            this.laMaschine.Name = "laMaschine";
            this.laMaschine.Size = new System.Drawing.Size(64, 23);
            this.laMaschine.TabIndex = 29;
            this.laMaschine.Text = "Maschine";
            this.laMaschine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucMaschine
            // 
            this.ucMaschine.Location = new System.Drawing.Point(120, 72);
            this.ucMaschine.Name = "ucMaschine";
            this.ucMaschine.Ressource = null;
            this.ucMaschine.RessourcenNummer = "";
            this.ucMaschine.Size = new System.Drawing.Size(67, 22);
            this.ucMaschine.TabIndex = 4;
            this.ucMaschine.Typ = WindowsControlLibrary.SpecialControls.StrukturTyp.Werkbereich;
            this.ucMaschine.AuswahlGeändert += new System.EventHandler(this.ucMaschine_AuswahlGeändert);
            // 
            // ucMitarbeiter
            // 
            this.ucMitarbeiter.Location = new System.Drawing.Point(120, 16);
            this.ucMitarbeiter.Name = "ucMitarbeiter";
            this.ucMitarbeiter.Ressource = null;
            this.ucMitarbeiter.RessourcenNummer = "";
            this.ucMitarbeiter.Size = new System.Drawing.Size(67, 22);
            this.ucMitarbeiter.TabIndex = 1;
            this.ucMitarbeiter.Typ = WindowsControlLibrary.SpecialControls.StrukturTyp.Werkbereich;
            this.ucMitarbeiter.AuswahlGeändert += new System.EventHandler(this.ucMitarbeiter_AuswahlGeändert);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 96);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 24);
            this.label1.TabIndex = 40;
            this.label1.Text = "Melden für";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laMitarbeiter
            // 
            this.laMitarbeiter.Location = new System.Drawing.Point(8, 16);
            this.laMitarbeiter.Name = "laMitarbeiter";
            this.laMitarbeiter.Size = new System.Drawing.Size(80, 23);
            this.laMitarbeiter.TabIndex = 21;
            this.laMitarbeiter.Text = "Arbeitskraft";
            this.laMitarbeiter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbMeldenfürMaschine
            // 
            this.cbMeldenfürMaschine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMeldenfürMaschine.Location = new System.Drawing.Point(120, 96);
            this.cbMeldenfürMaschine.Name = "cbMeldenfürMaschine";
            this.cbMeldenfürMaschine.Size = new System.Drawing.Size(464, 23);
            this.cbMeldenfürMaschine.TabIndex = 6;
            // 
            // lbMeldenfürMaschnine
            // 
            this.lbMeldenfürMaschnine.Location = new System.Drawing.Point(8, 39);
            this.lbMeldenfürMaschnine.Name = "lbMeldenfürMaschnine";
            this.lbMeldenfürMaschnine.Size = new System.Drawing.Size(80, 24);
            this.lbMeldenfürMaschnine.TabIndex = 39;
            this.lbMeldenfürMaschnine.Text = "Melden für";
            this.lbMeldenfürMaschnine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbMeldenfürMitarbeiter
            // 
            this.cbMeldenfürMitarbeiter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMeldenfürMitarbeiter.Location = new System.Drawing.Point(120, 40);
            this.cbMeldenfürMitarbeiter.Name = "cbMeldenfürMitarbeiter";
            this.cbMeldenfürMitarbeiter.Size = new System.Drawing.Size(464, 23);
            this.cbMeldenfürMitarbeiter.TabIndex = 3;
            // 
            // BDEDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(608, 528);
            this.Controls.Add(this.gbStatus);
            this.Name = "BDEDialog";
            this.Controls.SetChildIndex(this.gbStatus, 0);
            this.gbStatus.ResumeLayout(false);
            this.gbMaterialentnahme.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.gbRessMitarbeiter.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
   }
}
