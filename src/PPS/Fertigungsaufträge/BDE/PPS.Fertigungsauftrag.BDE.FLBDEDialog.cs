/*
 * Records one production data report against a manufacturing order position. The user picks a
 * worker and, where the "Melden für" list has entries, a worker to report for, then enters scrap,
 * rework and extra quantity. OK writes a BDE_Meldung and the position's quantity update in one
 * database transaction. The constructor builds the controls, stores the position and runs Init,
 * which sets decimal places, fills both worker lists from the position's sub-positions, zeroes the
 * entry fields and calls UpdateControls. The picker and cbMitarbeiter mirror each other through
 * two guard flags, and UpdateControls unlocks the entry fields and OK only while a worker is
 * chosen. A failed commit rolls back and sets DialogResult to Abort, which Dialog_Closing turns
 * into a cancelled close.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Fenvito.Globalization;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using PPS.Ressourcen;
using PPS.Ressourcen.Pool;
using PPS.Planung.Technologien;

namespace PPS.Fertigungsaufträge.BDE
{
    /// <summary>
    /// Holds one position in fap for its whole lifetime. The left column, headed "zu erfassende
    /// Daten", holds this report's entries, and the right column, headed "Ist", shows the
    /// position's stored totals.
    /// </summary>
    public class FLBDEDialog : FenvitoDialog
    {
        private System.Windows.Forms.GroupBox gbStatus;
        private EinheitenControl ucGutmengeGesamt;
        /// <summary>
        /// The designer hides this field and UpdateControls keeps it locked, so its value comes
        /// only from the two-argument constructor or from the zero set in Init. ucMehrarbeit
        /// occupies the same spot on the form.
        /// </summary>
        private EinheitenControl ucZurückgemeldet;
        private FenvitoLabel laZurückgemeldet;
        private EinheitenControl ucAusschussGesamt;
        private EinheitenControl ucAusschuss;
        private FenvitoLabel laAusschuss;
        private EinheitenControl ucNacharbeitGesamt;
        private EinheitenControl ucNacharbeit;
        private FenvitoLabel laNacharbeit;
        private EinheitenControl ucSollmenge;
        private FenvitoLabel laSollmenge;
        private FenvitoLabel laMitarbeiter;
        private EinheitenControl ucFremdvergabe;
        private FenvitoLabel laFremdvergabe;
        private FenvitoLabel lbMeldenfürMaschnine;
        /// <summary>
        /// Target workers gathered in Init from the position's worker, wage pool and worker group
        /// sub-positions. ErfassenFür decides whether it is locked and which entry is selected.
        /// </summary>
        private WindowsControlLibrary.FenvitoComboBox cbMeldenfürMitarbeiter;
        private System.Windows.Forms.GroupBox gbRessMitarbeiter;
        /// <summary>
        /// The reporting worker. Whether it holds a resource decides if the entry fields and OK are
        /// usable.
        /// </summary>
        private PPS.RessourcenPicker ucMitarbeiter;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private EinheitenControl ucMehrarbeit;
        private FenvitoLabel laMehrmenge;
        private EinheitenControl ucMehrarbeitGesamt;
        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// The position being reported on, assigned once in the constructor and read by Init,
        /// UpdateControls and the commit.
        /// </summary>
        private IFertigungsauftragPosition fap;
        /// <summary>
        /// Read-only preview that OnEingabeLeave recalculates whenever an entry field loses focus.
        /// </summary>
        private EinheitenControl ucGutmenge;
        private FenvitoLabel laNacharbeitGesamt;
        private FenvitoLabel laAusschussGesamt;
        private FenvitoLabel laMehrmengeGesamt;
        private FenvitoLabel laGutmengeGesamt;
        private FenvitoLabel laGutmenge;
        private FenvitoLabel fenvitoLabel1;
        private FenvitoLabel fenvitoLabel2;
        /// <summary>
        /// Mirrors the picker's selection. It starts with the same workers as
        /// cbMeldenfürMitarbeiter and can grow by picker selections.
        /// </summary>
        private System.Windows.Forms.ComboBox cbMitarbeiter;
        private FenvitoLabel laPositionen;
        /// <summary>
        /// Read-only overall total computed in UpdateControls from the position's stored
        /// quantities.
        /// </summary>
        private EinheitenControl ucPositionen;
        /// <summary>
        /// Backing field for aktEinrichtung, null until the first access.
        /// </summary>
        private FenvitoEinrichtung einrichtung;
        private FenvitoEinrichtung aktEinrichtung
        {
            get
            {
                // The setup object is loaded on first access and cached for the dialog's lifetime.
                if (einrichtung != null) return einrichtung;
                return einrichtung = FenvitoEinrichtung.GetEinrichtung();
            }
        }

        #region init

        /// <summary>
        /// The constructor chain runs Init first, and Init resets ucZurückgemeldet to zero. Setting
        /// menge here afterwards is what keeps the passed value.
        /// </summary>
        public FLBDEDialog(FertigungsauftragPosition fap, decimal menge)
            : this(fap)
        {
            ucZurückgemeldet.Wert = menge;
        }
        public FLBDEDialog(IFertigungsauftragPosition fap)
        {
            #region Konstruktor

            InitializeComponent();

            // Stored before Init runs, because Init and UpdateControls read the position
            // immediately.
            this.fap = fap;

            Init();

            #endregion
        }//Konstruktor

        private void Init()
        {
            #region init

            // Decimal places must be set before any value is assigned to the quantity controls in
            // Init.
            Einrichten();

            // Leaving any entry field recalculates the displayed good quantity.
            ucZurückgemeldet.Leave += new EventHandler(OnEingabeLeave);
            ucAusschuss.Leave += new EventHandler(OnEingabeLeave);
            ucNacharbeit.Leave += new EventHandler(OnEingabeLeave);
            ucMehrarbeit.Leave += new EventHandler(OnEingabeLeave);

            // The position's Bezeichnung fills the placeholder of the translated window title.
            this.Text = Sprachtools.Translate("Betriebsdatenerfassung für {0}", fap.Bezeichnung);

            // Target quantity and external-processing quantity are shown as they are, and Init
            // never changes them afterwards.
            ucSollmenge.WertEinheit = fap.SollMenge;
            ucFremdvergabe.WertEinheit = fap.MengeFF;

            #region ComboBoxes

            // This overrides the designer's Maschine type, so the picker only offers workers.
            ucMitarbeiter.Typ = StrukturTyp.Arbeitskraft;

            //Mitarbeiter für Zeitzähler

            foreach (FertigungsauftragPosition item in fap.UnterPositionen)
            {
                // Only these three sub-position types contribute workers, and any other type adds
                // nothing. No duplicate check is made, so a worker reached through two
                // sub-positions appears twice in the list.
                if (item.Typ == PositionsTyp.Mitarbeiter)
                {
                    Arbeitskraft mit = new Arbeitskraft(item.KomponentenID);
                    cbMeldenfürMitarbeiter.Items.Add(mit);
                }
                else if (item.Typ == PositionsTyp.LohnPool)
                {
                    Lohnpool pool = new Lohnpool(item.KomponentenID);
                    foreach (Arbeitskraft member in pool.MemberList)
                    {
                        cbMeldenfürMitarbeiter.Items.Add(member);
                    }
                }
                else if (item.Typ == PositionsTyp.Arbeitskraftgruppe)
                {
                    ArbeitskraftGruppe arbeitskraftgruppe = new ArbeitskraftGruppe(item.KomponentenID);
                    foreach (Arbeitskraft member in arbeitskraftgruppe.ArbeitskraftListe)
                    {
                        cbMeldenfürMitarbeiter.Items.Add(member);
                    }
                }
            }

            // The worker combo box offers the same entries as the "Melden für" list. Workers
            // picked outside this set are appended later by ucMitarbeiter_AuswahlGeändert.
            foreach (var item in cbMeldenfürMitarbeiter.Items)
            {
                // The cast relies on every entry added above being an Arbeitskraft, which all
                // three branches ensure.
                cbMitarbeiter.Items.Add((Arbeitskraft)item);
            }
           
            #endregion

            // Hooked here in code rather than in the designer. It governs every later close,
            // including the one that follows OK.
            this.Closing += new System.ComponentModel.CancelEventHandler(Dialog_Closing);

            //Event-Handler zuordnen
            base.OkButton.Click += new EventHandler(buCommit_Click);

            // Entry fields start at zero in the position's current unit, so the unit arithmetic on
            // commit and on leaving a field works in matching units.
            ucZurückgemeldet.WertEinheit = new WertEinheit(0.0m, fap.IstMenge.AktEinheit);
            ucGutmenge.WertEinheit = new WertEinheit(0.0m, fap.IstMenge.AktEinheit);

            //1. volle Menge

            ucZurückgemeldet.MaxWertEinheit = new WertEinheit(fap.SollMenge - fap.IstMenge);

            // Each entry field starts at zero in the unit of the matching position total and gets
            // zero as its lower bound.
            ucAusschuss.WertEinheit = new WertEinheit(0.0m, fap.Ausschuss.AktEinheit);
            ucAusschuss.MinValue = 0.0m;
            ucNacharbeit.WertEinheit = new WertEinheit(0.0m, fap.Nacharbeit.AktEinheit);
            ucNacharbeit.MinValue = 0.0m;
            ucMehrarbeit.WertEinheit = new WertEinheit(0.0m, fap.Mehrarbeit.AktEinheit);
            ucMehrarbeit.MinValue = 0.0m;
      
            // No worker is chosen yet at this point, so this call leaves the entry fields locked
            // and OK disabled.
            UpdateControls();

            ucMitarbeiter.Select();
            ucMitarbeiter.Focus();

            #endregion
        }

        /// <summary>
        /// Gives every quantity control, entry and display alike, the same decimal-place limit from
        /// the setup. The first read of aktEinrichtung here is what loads the setup.
        /// </summary>
        private void Einrichten()
        {
            #region Einrichten

            //Einrichten
            ucZurückgemeldet.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
            ucAusschuss.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
            ucSollmenge.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
            ucNacharbeit.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
            ucMehrarbeit.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
            ucSollmenge.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
            ucFremdvergabe.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
            ucGutmengeGesamt.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
            ucPositionen.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
            ucAusschussGesamt.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
            ucNacharbeitGesamt.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
            ucMehrarbeitGesamt.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;
            ucGutmenge.MaxNachkommaStellen = this.aktEinrichtung.MengenAngabenNKS_PPS;

            #endregion
        }
        #endregion
        #region ComboBox initialisieren

        private void ErfassenFür()
        {
            if (ucMitarbeiter.Ressource != null)
            {
                // If the chosen worker is in the "Melden für" list, the worker is selected there
                // and the list stays locked. The list is unlocked with no selection only when the
                // worker is absent and the list has entries.
                cbMeldenfürMitarbeiter.Protected = true;
                bool drin = false;
                // Entries are matched by ID, since the picker's resource need not be the same
                // instance as the list entry. The loop does not break, so with a repeated ID the
                // last matching entry ends up selected.
                for (int j = 0; j < this.cbMeldenfürMitarbeiter.Items.Count; j++)
                {
                    if (((Arbeitskraft)ucMitarbeiter.Ressource).ID == ((Arbeitskraft)cbMeldenfürMitarbeiter.Items[j]).ID)
                    {
                        cbMeldenfürMitarbeiter.SelectedItem = cbMeldenfürMitarbeiter.Items[j];
                        drin = true;
                    }
                }

                if ((!drin) && (cbMeldenfürMitarbeiter.Items.Count != 0))
                {
                    cbMeldenfürMitarbeiter.SelectedIndex = -1;
                    cbMeldenfürMitarbeiter.Protected = false;
                }
            }
            else
            {
                // With no worker chosen, the target selection is cleared and locked.
                cbMeldenfürMitarbeiter.Protected = true;
                cbMeldenfürMitarbeiter.SelectedIndex = -1;
            }
        }
        #endregion

        #region ctrlFAP

        private void FAPositionenLeeren()
        {
            // Error markers from a previous attempt are cleared before validation starts.
            ucZurückgemeldet.SetErrorprovider(Sprachtools.Translate(""));
            ucAusschuss.SetErrorprovider(Sprachtools.Translate(""));
            ucNacharbeit.SetErrorprovider(Sprachtools.Translate(""));
            ucMehrarbeit.SetErrorprovider(Sprachtools.Translate(""));
        }

        #endregion

        #region UpdateControls

        private void UpdateControls()
        {
            int selMit = cbMeldenfürMitarbeiter.SelectedIndex;

            // These display fields are read from the position on every call, so the call after a
            // successful commit shows the updated totals.
            ucGutmengeGesamt.WertEinheit = fap.IstMenge;
            ucAusschussGesamt.WertEinheit = fap.Ausschuss;
            ucNacharbeitGesamt.WertEinheit = fap.Nacharbeit;
            ucMehrarbeitGesamt.WertEinheit = fap.Mehrarbeit;

            // The overall total is good quantity plus extra quantity plus scrap, with rework left
            // out. Example: 8 + 1 + 2 = 11.
            ucPositionen.WertEinheit = fap.IstMenge + fap.Mehrarbeit + fap.Ausschuss;

            // The reported quantity is never editable in this dialog, whatever the worker state.
            ucZurückgemeldet.Protected = true;

        
            // Scrap, rework and extra quantity stay locked, and OK stays disabled, until a worker
            // is chosen in the picker.
            ucAusschuss.Protected = (ucMitarbeiter.Ressource == null);
            ucNacharbeit.Protected = (ucMitarbeiter.Ressource == null);
            ucMehrarbeit.Protected = (ucMitarbeiter.Ressource == null);

            base.OkButton.Enabled = (ucMitarbeiter.Ressource != null);

            // Runs last because it reads the picker's current selection to set up the "Melden für"
            // list.
            ErfassenFür();
        }
        #endregion
        #region Commit

        private void buCommit_Click(object sender, System.EventArgs e)
        {
            #region commit

            // Runs outside the try, so clearing the markers happens even when validation fails
            // afterwards.
            FAPositionenLeeren();

            try
            {
                // The report record and the quantity update on the position are written in one
                // transaction, so either both persist or neither does.
                User.Current.Datenbankverbindung.BeginTransaction();

                WertEinheit gesamt = ucZurückgemeldet.WertEinheit + ucMehrarbeit.WertEinheit + ucGutmengeGesamt.WertEinheit + ucMehrarbeitGesamt.WertEinheit;

                #region Mitarbeiter wurde nicht gewählt
                //wenn Mitarbeiter nicht ausgewählt wurde
                if(ucMitarbeiter.Ressource == null)
                {
                    // Validation errors are thrown inside the transaction. The catch below then
                    // rolls back, shows the message and keeps the dialog open.
                    throw new ApplicationException(Sprachtools.Translate("Bitte einen Mitarbeiter für die BDE - Meldung auswählen!"));
                }
                #endregion
                #region Mitarbeiter nicht ausgewählt
                // A target worker is required only when the "Melden für" list has entries. With an
                // empty list the report goes through, and RessourcenHeaderIDSoll is stored as 0.
                if (ucMitarbeiter.Ressource != null && cbMeldenfürMitarbeiter.Items.Count > 0 &&
                    cbMeldenfürMitarbeiter.SelectedIndex == -1)
                {
                    throw new ApplicationException(Sprachtools.Translate("Bitte einen Mitarbeiter wählen für den zurückgemeldet werden soll!"));
                }
                #endregion
                #region checkAufM
                // At least one of the four entry fields must be non-zero, so a report that changes
                // nothing is never saved.
                if (ucZurückgemeldet.WertEinheit.Wert == 0 && ucNacharbeit.WertEinheit.Wert == 0 && ucAusschuss.Wert == 0
                    && ucMehrarbeit.Wert == 0)
                {
                    throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie aus, was Sie über die BDE zurückmelden möchten!"));
                }


                // The resulting good quantity must not go below zero. It is taken from the entry
                // fields, as ucGutmenge is only refreshed when the quantity or scrap field is left.
                // Example: IstMenge 10, Mehrarbeit 2, new quantity 0, new Mehrarbeit 0 and new
                // Ausschuss 13 give 10 + 2 + 0 + 0 - 13 = -1, and the report is rejected.
                WertEinheit gut = fap.IstMenge + fap.Mehrarbeit + ucZurückgemeldet.WertEinheit + ucMehrarbeit.WertEinheit - ucAusschuss.WertEinheit;
                if (gut.Wert < 0)
                {
                    // Thrown before anything is written, so the rollback in the catch leaves the
                    // database untouched.
                    throw new ApplicationException(Sprachtools.Translate("Die Gutmenge darf 0 nicht unterschreiten."));
                }
                #endregion

                // Stays null when fap is not a concrete FertigungsauftragPosition.
                BDE_Meldung bdeMeldung = null;
                DateTime now = User.Current.Datenbankverbindung.GetDateTime();

                #region starten und Buchen
                // Only a concrete FertigungsauftragPosition gets a BDE_Meldung record, has edit
                // mode left and gets SaveMengen. Other IFertigungsauftragPosition implementations
                // only receive MengenMelden and SetModified.
                if (fap is FertigungsauftragPosition)
                {
                    //nur wenn wirklich und ernsthaft gemeldet wird
                    if (ucMitarbeiter.Ressource != null)
                    {
                        bdeMeldung = new BDE_Meldung((FertigungsauftragPosition)fap);
                        // The picker's worker goes into RessourcenHeaderID and the "Melden für"
                        // selection into RessourcenHeaderIDSoll.
                        bdeMeldung.RessourcenHeaderID = ucMitarbeiter.Ressource.RessourcenHeaderID;
                        bdeMeldung.RessourcenHeaderIDSoll = (cbMeldenfürMitarbeiter.SelectedItem != null) ? ((Arbeitskraft)cbMeldenfürMitarbeiter.SelectedItem).RessourcenHeaderID : 0;
                        bdeMeldung.Menge = ucZurückgemeldet.WertEinheit;
                        bdeMeldung.Nacharbeit = ucNacharbeit.WertEinheit;
                        bdeMeldung.Ausschuss = ucAusschuss.WertEinheit;
                        bdeMeldung.Mehrarbeit = ucMehrarbeit.WertEinheit;
                        bdeMeldung.Save();
                    }

                    ((FertigungsauftragPosition)fap).LeaveEditmode();

                }//starten und Buchen
                #endregion

                // The arguments follow the order reported quantity, scrap, extra quantity, rework,
                // then the picker's worker. This differs from the order in which the BDE_Meldung
                // fields are set above.
                fap.MengenMelden(ucZurückgemeldet.WertEinheit, ucAusschuss.WertEinheit, ucMehrarbeit.WertEinheit, ucNacharbeit.WertEinheit,
                    (Arbeitskraft)ucMitarbeiter.Ressource, null, false);

                fap.SetModified();

                // The quantities are saved only after MengenMelden has applied them and the
                // position is marked modified.
                if (fap is FertigungsauftragPosition)
                    ((FertigungsauftragPosition)fap).SaveMengen();

                // Set before Commit. If Commit throws, the catch replaces this OK with Abort, so
                // the dialog does not close on a failed save.
                DialogResult = DialogResult.OK;

                // The totals are refreshed from the updated position before the transaction is
                // committed.
                UpdateControls();

                // Commit comes only after the BDE_Meldung is saved, the quantities are reported
                // and saved, and the controls are refreshed. If any of these steps throws, the
                // catch rolls back everything started by BeginTransaction.
                User.Current.Datenbankverbindung.Commit();
            }
            catch(Exception ex)
            {
                // Undoes the record save and quantity update, as well as a transaction that only
                // ran validation.
                User.Current.Datenbankverbindung.Rollback();
                MessageBox.Show(ex.Message, Sprachtools.Translate("Fehler"));
                // Abort makes Dialog_Closing cancel the close. The user sees the error message and
                // stays in the dialog to correct the input.
                DialogResult = DialogResult.Abort;
            }

            #endregion

        }

        #endregion

        #region Event-Handlers

        /// <summary>
        /// Attached to all four entry fields. Rework is not part of the formula, so leaving the
        /// rework field still recalculates but never changes the result.
        /// </summary>
        private void OnEingabeLeave(object sender, System.EventArgs e)
        {
            try
            {
                ucZurückgemeldet.WertEinheit = new WertEinheit(ucZurückgemeldet.WertEinheit);
                // The good quantity shown is the reported amount plus extra quantity minus scrap.
                // Example: 0 + 5 - 2 = 3. Exceptions from unit arithmetic are swallowed, so a
                // failed calculation leaves the previous value.
                ucGutmenge.WertEinheit = ucZurückgemeldet.WertEinheit + ucMehrarbeit.WertEinheit - ucAusschuss.WertEinheit;
            }
            catch {}

        }

        /// <summary>
        /// Runs on every close attempt and reads DialogResult as set by the commit handler or by
        /// the form's own close handling.
        /// </summary>
        private void Dialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            #region Closing

            // Cancel always closes. Abort keeps the dialog open. Any other result closes only
            // while the OK button is enabled, which requires a worker to be picked.
            if (DialogResult == DialogResult.Cancel) return;
            if (DialogResult == DialogResult.Abort)
            {
                e.Cancel = true;
                return;
            }

            // prüfen ob der Erfassungsdialog geschlossen werden darf
            if (base.OkButton.Enabled == false)
                e.Cancel = true;

            #endregion

        }

        #endregion

        #region Resourcenpicker; Meldenfür

        /// <summary>
        /// True whenever the picker handler is not running. ucMitarbeiter_AuswahlGeändert lowers it
        /// and cbMitarbeiter_SelectedIndexChanged checks it.
        /// </summary>
        private bool ucMitarbeiter_AuswahlGeändert_Active = true;

        private void ucMitarbeiter_AuswahlGeändert(object sender, System.EventArgs e)
        {
            // The picker and cbMitarbeiter update each other. This flag stops the picker handler
            // from running again while it changes the combo box, so the two controls do not bounce
            // selections back and forth.
            if (!ucMitarbeiter_AuswahlGeändert_Active) return;
            ucMitarbeiter_AuswahlGeändert_Active = false;

            // Auswahl in Combobox an die Auswahl im Picker anpassen
            if (cbMitarbeiter_SelectedIndexChanged_Active == true)
            {
                // Clearing the picker clears the combo box as well, and the combo handler then
                // returns because the picker flag is down.
                if (ucMitarbeiter.Ressource == null)
                    cbMitarbeiter.SelectedIndex = -1;
                else
                {
                    // Mitarbeiter aus der ComboBox wählen
                    Boolean drin = false;
                    for (int j = 0; j < this.cbMitarbeiter.Items.Count; j++)
                    {
                        if (((Arbeitskraft)cbMitarbeiter.Items[j]).ID == ((Arbeitskraft)(ucMitarbeiter.Ressource)).ID)
                        {
                            cbMitarbeiter.SelectedIndex = j;
                            drin = true;
                            break;
                        }
                    }

                    // der ausgewählte Mitarbeiter ist nicht in der Auswahl
                    if (drin == false)
                    {
                        // Mitarbeiter neu hinzufügen und auswählen 
                        int index = this.cbMitarbeiter.Items.Add(ucMitarbeiter.Ressource);
                        this.cbMitarbeiter.SelectedIndex = index;
                    }
                }
            }

            // Runs even when the combo sync above is skipped. If the picker raises its event while
            // cbMitarbeiter writes to it, the locks and OK still follow the new picker state.
            UpdateControls();
            ucMitarbeiter_AuswahlGeändert_Active = true;
        }

        private bool cbMitarbeiter_SelectedIndexChanged_Active = true;
        private void cbMitarbeiter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This returns when either sync flag is down. A combo selection made from inside
            // ucMitarbeiter_AuswahlGeändert therefore never writes back to the picker, and this
            // handler's own write to the picker does not re-enter here.
            if (!cbMitarbeiter_SelectedIndexChanged_Active || !ucMitarbeiter_AuswahlGeändert_Active) return;
            cbMitarbeiter_SelectedIndexChanged_Active = false;

            // Auswahl im Picker an die Auswahl in Combobox anpassen
            if (cbMitarbeiter.SelectedIndex == -1)
                ucMitarbeiter.Ressource = null;
            else
                ucMitarbeiter.Ressource = (PPS.Ressourcen.Arbeitskraft)cbMitarbeiter.SelectedItem;

            cbMitarbeiter_SelectedIndexChanged_Active = true;
        }
        #endregion

        #region Component Designer generierten Code

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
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
            this.gbStatus = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
            this.laPositionen = new WindowsControlLibrary.FenvitoLabel();
            this.ucPositionen = new WindowsControlLibrary.EinheitenControl();
            this.laGutmenge = new WindowsControlLibrary.FenvitoLabel();
            this.laNacharbeitGesamt = new WindowsControlLibrary.FenvitoLabel();
            this.ucGutmenge = new WindowsControlLibrary.EinheitenControl();
            this.laAusschussGesamt = new WindowsControlLibrary.FenvitoLabel();
            this.laMehrmengeGesamt = new WindowsControlLibrary.FenvitoLabel();
            this.laGutmengeGesamt = new WindowsControlLibrary.FenvitoLabel();
            this.ucMehrarbeitGesamt = new WindowsControlLibrary.EinheitenControl();
            this.ucZurückgemeldet = new WindowsControlLibrary.EinheitenControl();
            this.ucGutmengeGesamt = new WindowsControlLibrary.EinheitenControl();
            this.ucNacharbeitGesamt = new WindowsControlLibrary.EinheitenControl();
            this.ucAusschuss = new WindowsControlLibrary.EinheitenControl();
            this.ucAusschussGesamt = new WindowsControlLibrary.EinheitenControl();
            this.ucMehrarbeit = new WindowsControlLibrary.EinheitenControl();
            this.laFremdvergabe = new WindowsControlLibrary.FenvitoLabel();
            this.laMehrmenge = new WindowsControlLibrary.FenvitoLabel();
            this.ucSollmenge = new WindowsControlLibrary.EinheitenControl();
            this.ucNacharbeit = new WindowsControlLibrary.EinheitenControl();
            this.laSollmenge = new WindowsControlLibrary.FenvitoLabel();
            this.laAusschuss = new WindowsControlLibrary.FenvitoLabel();
            this.ucFremdvergabe = new WindowsControlLibrary.EinheitenControl();
            this.laZurückgemeldet = new WindowsControlLibrary.FenvitoLabel();
            this.laNacharbeit = new WindowsControlLibrary.FenvitoLabel();
            this.gbRessMitarbeiter = new System.Windows.Forms.GroupBox();
            this.cbMitarbeiter = new System.Windows.Forms.ComboBox();
            this.ucMitarbeiter = new PPS.RessourcenPicker();
            this.laMitarbeiter = new WindowsControlLibrary.FenvitoLabel();
            this.lbMeldenfürMaschnine = new WindowsControlLibrary.FenvitoLabel();
            this.cbMeldenfürMitarbeiter = new WindowsControlLibrary.FenvitoComboBox();
            this.gbStatus.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbRessMitarbeiter.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbStatus
            // 
            this.gbStatus.Controls.Add(this.groupBox1);
            this.gbStatus.Controls.Add(this.gbRessMitarbeiter);
            this.gbStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbStatus.Location = new System.Drawing.Point(0, 0);
            this.gbStatus.Name = "gbStatus";
            this.gbStatus.Size = new System.Drawing.Size(584, 303);
            this.gbStatus.TabIndex = 0;
            this.gbStatus.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.fenvitoLabel2);
            this.groupBox1.Controls.Add(this.fenvitoLabel1);
            this.groupBox1.Controls.Add(this.laPositionen);
            this.groupBox1.Controls.Add(this.ucPositionen);
            this.groupBox1.Controls.Add(this.laGutmenge);
            this.groupBox1.Controls.Add(this.laNacharbeitGesamt);
            this.groupBox1.Controls.Add(this.ucGutmenge);
            this.groupBox1.Controls.Add(this.laAusschussGesamt);
            this.groupBox1.Controls.Add(this.laMehrmengeGesamt);
            this.groupBox1.Controls.Add(this.laGutmengeGesamt);
            this.groupBox1.Controls.Add(this.ucMehrarbeitGesamt);
            this.groupBox1.Controls.Add(this.ucZurückgemeldet);
            this.groupBox1.Controls.Add(this.ucGutmengeGesamt);
            this.groupBox1.Controls.Add(this.ucNacharbeitGesamt);
            this.groupBox1.Controls.Add(this.ucAusschuss);
            this.groupBox1.Controls.Add(this.ucAusschussGesamt);
            this.groupBox1.Controls.Add(this.ucMehrarbeit);
            this.groupBox1.Controls.Add(this.laFremdvergabe);
            this.groupBox1.Controls.Add(this.laMehrmenge);
            this.groupBox1.Controls.Add(this.ucSollmenge);
            this.groupBox1.Controls.Add(this.ucNacharbeit);
            this.groupBox1.Controls.Add(this.laSollmenge);
            this.groupBox1.Controls.Add(this.laAusschuss);
            this.groupBox1.Controls.Add(this.ucFremdvergabe);
            this.groupBox1.Controls.Add(this.laZurückgemeldet);
            this.groupBox1.Controls.Add(this.laNacharbeit);
            this.groupBox1.Location = new System.Drawing.Point(8, 80);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(568, 216);
            this.groupBox1.TabIndex = 45;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Rückmeldung";
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(9, 164);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(552, 10);
            this.groupBox2.TabIndex = 1001;
            this.groupBox2.TabStop = false;
            // 
            // fenvitoLabel2
            // 
            this.fenvitoLabel2.Location = new System.Drawing.Point(400, 9);
            this.fenvitoLabel2.Name = "fenvitoLabel2";
            this.fenvitoLabel2.Size = new System.Drawing.Size(160, 20);
            this.fenvitoLabel2.TabIndex = 59;
            this.fenvitoLabel2.Text = "Ist";
            this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fenvitoLabel1
            // 
            this.fenvitoLabel1.Location = new System.Drawing.Point(120, 9);
            this.fenvitoLabel1.Name = "fenvitoLabel1";
            this.fenvitoLabel1.Size = new System.Drawing.Size(160, 20);
            this.fenvitoLabel1.TabIndex = 58;
            this.fenvitoLabel1.Text = "zu erfassende Daten";
            this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laPositionen
            // 
            this.laPositionen.Location = new System.Drawing.Point(296, 104);
            this.laPositionen.Name = "laPositionen";
            this.laPositionen.Size = new System.Drawing.Size(104, 23);
            this.laPositionen.TabIndex = 57;
            this.laPositionen.Text = "gesamt";
            this.laPositionen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucPositionen
            // 
            this.ucPositionen.ComboboxProtected = true;
            this.ucPositionen.EinheitenListe = null;
            this.ucPositionen.Location = new System.Drawing.Point(400, 104);
            this.ucPositionen.Name = "ucPositionen";
            this.ucPositionen.Protected = true;
            this.ucPositionen.Size = new System.Drawing.Size(160, 24);
            this.ucPositionen.TabIndex = 56;
            this.ucPositionen.TabStop = false;
            this.ucPositionen.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucPositionen.TextboxProtected = true;
            // 
            // laGutmenge
            // 
            this.laGutmenge.Location = new System.Drawing.Point(8, 56);
            this.laGutmenge.Name = "laGutmenge";
            this.laGutmenge.Size = new System.Drawing.Size(112, 23);
            this.laGutmenge.TabIndex = 54;
            this.laGutmenge.Text = "davon Gutmenge";
            this.laGutmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laNacharbeitGesamt
            // 
            this.laNacharbeitGesamt.Location = new System.Drawing.Point(296, 136);
            this.laNacharbeitGesamt.Name = "laNacharbeitGesamt";
            this.laNacharbeitGesamt.Size = new System.Drawing.Size(104, 23);
            this.laNacharbeitGesamt.TabIndex = 53;
            this.laNacharbeitGesamt.Text = "Nacharbeit";
            this.laNacharbeitGesamt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucGutmenge
            // 
            this.ucGutmenge.ComboboxProtected = true;
            this.ucGutmenge.EinheitenListe = null;
            this.ucGutmenge.Location = new System.Drawing.Point(120, 56);
            this.ucGutmenge.Name = "ucGutmenge";
            this.ucGutmenge.Protected = true;
            this.ucGutmenge.Size = new System.Drawing.Size(160, 24);
            this.ucGutmenge.TabIndex = 50;
            this.ucGutmenge.TabStop = false;
            this.ucGutmenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucGutmenge.TextboxProtected = true;
            // 
            // laAusschussGesamt
            // 
            this.laAusschussGesamt.Location = new System.Drawing.Point(296, 80);
            this.laAusschussGesamt.Name = "laAusschussGesamt";
            this.laAusschussGesamt.Size = new System.Drawing.Size(104, 23);
            this.laAusschussGesamt.TabIndex = 52;
            this.laAusschussGesamt.Text = "Ausschuss";
            this.laAusschussGesamt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laMehrmengeGesamt
            // 
            this.laMehrmengeGesamt.Location = new System.Drawing.Point(296, 56);
            this.laMehrmengeGesamt.Name = "laMehrmengeGesamt";
            this.laMehrmengeGesamt.Size = new System.Drawing.Size(104, 23);
            this.laMehrmengeGesamt.TabIndex = 51;
            this.laMehrmengeGesamt.Text = "Mehrmenge";
            this.laMehrmengeGesamt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laGutmengeGesamt
            // 
            this.laGutmengeGesamt.Location = new System.Drawing.Point(296, 32);
            this.laGutmengeGesamt.Name = "laGutmengeGesamt";
            this.laGutmengeGesamt.Size = new System.Drawing.Size(104, 23);
            this.laGutmengeGesamt.TabIndex = 50;
            this.laGutmengeGesamt.Text = "Gutmenge";
            this.laGutmengeGesamt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucMehrarbeitGesamt
            // 
            this.ucMehrarbeitGesamt.ComboboxProtected = true;
            this.ucMehrarbeitGesamt.EinheitenListe = null;
            this.ucMehrarbeitGesamt.Location = new System.Drawing.Point(400, 56);
            this.ucMehrarbeitGesamt.Name = "ucMehrarbeitGesamt";
            this.ucMehrarbeitGesamt.Protected = true;
            this.ucMehrarbeitGesamt.Size = new System.Drawing.Size(160, 24);
            this.ucMehrarbeitGesamt.TabIndex = 3;
            this.ucMehrarbeitGesamt.TabStop = false;
            this.ucMehrarbeitGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMehrarbeitGesamt.TextboxProtected = true;
            // 
            // ucZurückgemeldet
            // 
            this.ucZurückgemeldet.ComboboxProtected = true;
            this.ucZurückgemeldet.EinheitenListe = null;
            this.ucZurückgemeldet.Location = new System.Drawing.Point(120, 32);
            this.ucZurückgemeldet.Name = "ucZurückgemeldet";
            this.ucZurückgemeldet.Protected = true;
            this.ucZurückgemeldet.Size = new System.Drawing.Size(160, 24);
            this.ucZurückgemeldet.TabIndex = 1;
            this.ucZurückgemeldet.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucZurückgemeldet.TextboxProtected = false;
            this.ucZurückgemeldet.Visible = false;
            // 
            // ucGutmengeGesamt
            // 
            this.ucGutmengeGesamt.ComboboxProtected = true;
            this.ucGutmengeGesamt.EinheitenListe = null;
            this.ucGutmengeGesamt.Location = new System.Drawing.Point(400, 32);
            this.ucGutmengeGesamt.Name = "ucGutmengeGesamt";
            this.ucGutmengeGesamt.Protected = true;
            this.ucGutmengeGesamt.Size = new System.Drawing.Size(160, 24);
            this.ucGutmengeGesamt.TabIndex = 0;
            this.ucGutmengeGesamt.TabStop = false;
            this.ucGutmengeGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucGutmengeGesamt.TextboxProtected = true;
            // 
            // ucNacharbeitGesamt
            // 
            this.ucNacharbeitGesamt.ComboboxProtected = true;
            this.ucNacharbeitGesamt.EinheitenListe = null;
            this.ucNacharbeitGesamt.Location = new System.Drawing.Point(400, 136);
            this.ucNacharbeitGesamt.Name = "ucNacharbeitGesamt";
            this.ucNacharbeitGesamt.Protected = true;
            this.ucNacharbeitGesamt.Size = new System.Drawing.Size(160, 24);
            this.ucNacharbeitGesamt.TabIndex = 2;
            this.ucNacharbeitGesamt.TabStop = false;
            this.ucNacharbeitGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucNacharbeitGesamt.TextboxProtected = true;
            // 
            // ucAusschuss
            // 
            this.ucAusschuss.ComboboxProtected = false;
            this.ucAusschuss.EinheitenListe = null;
            this.ucAusschuss.Location = new System.Drawing.Point(120, 80);
            this.ucAusschuss.Name = "ucAusschuss";
            this.ucAusschuss.Protected = false;
            this.ucAusschuss.Size = new System.Drawing.Size(160, 24);
            this.ucAusschuss.TabIndex = 13;
            this.ucAusschuss.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucAusschuss.TextboxProtected = false;
            // 
            // ucAusschussGesamt
            // 
            this.ucAusschussGesamt.ComboboxProtected = true;
            this.ucAusschussGesamt.EinheitenListe = null;
            this.ucAusschussGesamt.Location = new System.Drawing.Point(400, 80);
            this.ucAusschussGesamt.Name = "ucAusschussGesamt";
            this.ucAusschussGesamt.Protected = true;
            this.ucAusschussGesamt.Size = new System.Drawing.Size(160, 24);
            this.ucAusschussGesamt.TabIndex = 1;
            this.ucAusschussGesamt.TabStop = false;
            this.ucAusschussGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucAusschussGesamt.TextboxProtected = true;
            // 
            // ucMehrarbeit
            // 
            this.ucMehrarbeit.ComboboxProtected = false;
            this.ucMehrarbeit.EinheitenListe = null;
            this.ucMehrarbeit.Location = new System.Drawing.Point(120, 32);
            this.ucMehrarbeit.Name = "ucMehrarbeit";
            this.ucMehrarbeit.Protected = false;
            this.ucMehrarbeit.Size = new System.Drawing.Size(160, 24);
            this.ucMehrarbeit.TabIndex = 11;
            this.ucMehrarbeit.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMehrarbeit.TextboxProtected = false;
            // 
            // laFremdvergabe
            // 
            this.laFremdvergabe.Location = new System.Drawing.Point(296, 184);
            this.laFremdvergabe.Name = "laFremdvergabe";
            this.laFremdvergabe.Size = new System.Drawing.Size(104, 23);
            this.laFremdvergabe.TabIndex = 35;
            this.laFremdvergabe.Text = "Fremdvergabe";
            this.laFremdvergabe.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laMehrmenge
            // 
            this.laMehrmenge.Location = new System.Drawing.Point(8, 32);
            this.laMehrmenge.Name = "laMehrmenge";
            this.laMehrmenge.Size = new System.Drawing.Size(96, 23);
            this.laMehrmenge.TabIndex = 40;
            this.laMehrmenge.Text = "Mehrmenge";
            this.laMehrmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucSollmenge
            // 
            this.ucSollmenge.ComboboxProtected = true;
            this.ucSollmenge.EinheitenListe = null;
            this.ucSollmenge.Location = new System.Drawing.Point(120, 184);
            this.ucSollmenge.Name = "ucSollmenge";
            this.ucSollmenge.Protected = true;
            this.ucSollmenge.Size = new System.Drawing.Size(160, 24);
            this.ucSollmenge.TabIndex = 7;
            this.ucSollmenge.TabStop = false;
            this.ucSollmenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucSollmenge.TextboxProtected = true;
            // 
            // ucNacharbeit
            // 
            this.ucNacharbeit.ComboboxProtected = false;
            this.ucNacharbeit.EinheitenListe = null;
            this.ucNacharbeit.Location = new System.Drawing.Point(120, 136);
            this.ucNacharbeit.Name = "ucNacharbeit";
            this.ucNacharbeit.Protected = false;
            this.ucNacharbeit.Size = new System.Drawing.Size(160, 24);
            this.ucNacharbeit.TabIndex = 14;
            this.ucNacharbeit.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucNacharbeit.TextboxProtected = false;
            // 
            // laSollmenge
            // 
            this.laSollmenge.Location = new System.Drawing.Point(8, 184);
            this.laSollmenge.Name = "laSollmenge";
            this.laSollmenge.Size = new System.Drawing.Size(104, 23);
            this.laSollmenge.TabIndex = 19;
            this.laSollmenge.Text = "Sollmenge";
            this.laSollmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laAusschuss
            // 
            this.laAusschuss.Location = new System.Drawing.Point(8, 80);
            this.laAusschuss.Name = "laAusschuss";
            this.laAusschuss.Size = new System.Drawing.Size(112, 23);
            this.laAusschuss.TabIndex = 7;
            this.laAusschuss.Text = "davon Ausschuss";
            this.laAusschuss.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucFremdvergabe
            // 
            this.ucFremdvergabe.ComboboxProtected = true;
            this.ucFremdvergabe.EinheitenListe = null;
            this.ucFremdvergabe.Location = new System.Drawing.Point(400, 184);
            this.ucFremdvergabe.Name = "ucFremdvergabe";
            this.ucFremdvergabe.Protected = true;
            this.ucFremdvergabe.Size = new System.Drawing.Size(160, 24);
            this.ucFremdvergabe.TabIndex = 8;
            this.ucFremdvergabe.TabStop = false;
            this.ucFremdvergabe.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucFremdvergabe.TextboxProtected = true;
            // 
            // laZurückgemeldet
            // 
            this.laZurückgemeldet.Location = new System.Drawing.Point(8, 32);
            this.laZurückgemeldet.Name = "laZurückgemeldet";
            this.laZurückgemeldet.Size = new System.Drawing.Size(96, 23);
            this.laZurückgemeldet.TabIndex = 4;
            this.laZurückgemeldet.Text = "Zurückgemeldet";
            this.laZurückgemeldet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.laZurückgemeldet.Visible = false;
            // 
            // laNacharbeit
            // 
            this.laNacharbeit.Location = new System.Drawing.Point(8, 136);
            this.laNacharbeit.Name = "laNacharbeit";
            this.laNacharbeit.Size = new System.Drawing.Size(96, 23);
            this.laNacharbeit.TabIndex = 10;
            this.laNacharbeit.Text = "Nacharbeit";
            this.laNacharbeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbRessMitarbeiter
            // 
            this.gbRessMitarbeiter.Controls.Add(this.cbMitarbeiter);
            this.gbRessMitarbeiter.Controls.Add(this.ucMitarbeiter);
            this.gbRessMitarbeiter.Controls.Add(this.laMitarbeiter);
            this.gbRessMitarbeiter.Controls.Add(this.lbMeldenfürMaschnine);
            this.gbRessMitarbeiter.Controls.Add(this.cbMeldenfürMitarbeiter);
            this.gbRessMitarbeiter.Location = new System.Drawing.Point(8, 8);
            this.gbRessMitarbeiter.Name = "gbRessMitarbeiter";
            this.gbRessMitarbeiter.Size = new System.Drawing.Size(568, 72);
            this.gbRessMitarbeiter.TabIndex = 44;
            this.gbRessMitarbeiter.TabStop = false;
            this.gbRessMitarbeiter.Text = "Arbeitskraft";
            // 
            // cbMitarbeiter
            // 
            this.cbMitarbeiter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMitarbeiter.Location = new System.Drawing.Point(188, 16);
            this.cbMitarbeiter.Name = "cbMitarbeiter";
            this.cbMitarbeiter.Size = new System.Drawing.Size(372, 23);
            this.cbMitarbeiter.TabIndex = 40;
            this.cbMitarbeiter.SelectedIndexChanged += new System.EventHandler(this.cbMitarbeiter_SelectedIndexChanged);
            // 
            // ucMitarbeiter
            // 
            this.ucMitarbeiter.Location = new System.Drawing.Point(120, 16);
            this.ucMitarbeiter.Name = "ucMitarbeiter";
            this.ucMitarbeiter.Ressource = null;
            this.ucMitarbeiter.RessourcenNummer = "";
            this.ucMitarbeiter.Size = new System.Drawing.Size(67, 22);
            this.ucMitarbeiter.TabIndex = 1;
            this.ucMitarbeiter.Typ = WindowsControlLibrary.SpecialControls.StrukturTyp.Maschine;
            this.ucMitarbeiter.AuswahlGeändert += new System.EventHandler(this.ucMitarbeiter_AuswahlGeändert);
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
            // lbMeldenfürMaschnine
            // 
            this.lbMeldenfürMaschnine.Location = new System.Drawing.Point(8, 40);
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
            this.cbMeldenfürMitarbeiter.Size = new System.Drawing.Size(440, 23);
            this.cbMeldenfürMitarbeiter.TabIndex = 3;
            // 
            // FLBDEDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(584, 343);
            this.Controls.Add(this.gbStatus);
            this.Name = "FLBDEDialog";
            this.Controls.SetChildIndex(this.gbStatus, 0);
            this.gbStatus.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.gbRessMitarbeiter.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

    }//Klassenende
}//Namespace
