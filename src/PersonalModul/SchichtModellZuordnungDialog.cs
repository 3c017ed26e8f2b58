/*
 * Lets the user assign a shift model to a permanent or leased employee for a date range, with a
 * starting shift and an optional workplace. It can create a new assignment or edit an existing
 * one. Choosing a model or changing the start date reloads the shift list for that date's weekday
 * from the model's layout table. Any close other than a cancel runs the checks in OnClosing:
 * workplace availability, the control validators, a required model and start date, date order, a
 * chosen starting shift, and an overlap test against the employee's other assignments read from
 * the database. Only when all of them pass is the result built into aktSchichtModellHistorySet,
 * which callers read through GewaehlteSchichtModellHistorySet.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Fenvito.Globalization;
using Benutzerverwaltung; 
using Betriebskalender;

using Betriebskalender.SchichtModell;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace PersonalModul
{
    /// <summary>
    /// Schichtzuordnung Dialog
    /// </summary>
    public class SchichtModellZuordnungDialog : FenvitoBaseDialog
    {
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Its visibility also works as a flag: OnClosing reads it to tell "the model has no shifts
        /// for this weekday" apart from "no shift chosen".
        /// </summary>
        private WindowsControlLibrary.FenvitoLabel laKeinAufbau;
        /// <summary>
        /// Holds Betriebskalendar objects built in cobSchichtArtAusfuellung; the selected one
        /// supplies AnfangsschichtID.
        /// </summary>
        private WindowsControlLibrary.FenvitoComboBox cobSchichtArt;
        private WindowsControlLibrary.FenvitoLabel label44;
        /// <summary>
        /// The weekday of this date decides which shifts cobSchichtArt offers.
        /// </summary>
        public WindowsControlLibrary.FenvitoDatePicker dataStartdatum;
        private WindowsControlLibrary.FenvitoLabel label43;
        private Betriebskalender.SchichtModellPicker ucSM;
        private WindowsControlLibrary.FenvitoLabel label65;
        /// <summary>
        /// In edit mode this holds the record being edited until OnClosing replaces it with a
        /// freshly built record; VerfügbarkeitPrüfen compares the current inputs against it.
        /// </summary>
        private SchichtModellHistorySet aktSchichtModellHistorySet;
        private WindowsControlLibrary.FenvitoLabel label1;
        /// <summary>
        /// AllowEmpty is set in the designer; an empty end date means an open-ended assignment and
        /// selects the open branch of SchichtModellPruefung.
        /// </summary>
        public WindowsControlLibrary.FenvitoDatePicker dateEnddatum;
        private System.Windows.Forms.Button buOK;
        private System.Windows.Forms.Button buAbbrechen;
        private Unternehmensstruktur.ArbeitsplatzPicker ucArbeitsplatz;
        private WindowsControlLibrary.FenvitoLabel label2;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Chooses whether SchichtModellPruefung queries the Personal or the Leiharbeiter table.
        /// </summary>
        private bool isPersonal;
        private int personalID;
        /// <summary>
        /// Only the edit constructor sets this; otherwise it stays 0 and is ignored because bEdit
        /// is false.
        /// </summary>
        private int schichtModellHistorySetID;
        /// <summary>
        /// When true, SchichtModellPruefung leaves out the assignment being edited, so it does not
        /// collide with itself.
        /// </summary>
        private bool bEdit = false;

        private DB_Connection dbConn;
        private User user;

        /// <summary>
        /// Constructor for a new assignment: any argument that is not a Personal is cast to
        /// Leiharbeiter, and the dates start out as the employee's entry and exit dates.
        /// aktSchichtModellHistorySet stays null, so VerfügbarkeitPrüfen always asks for workplace
        /// availability.
        /// </summary>
        public SchichtModellZuordnungDialog(object mitarbeiter)
        {
            InitializeComponent();

            user = User.Current;
            dbConn = user.Datenbankverbindung;

            if (mitarbeiter is Personal)
            {
                this.personalID = ((Personal)mitarbeiter).ID;
                this.dataStartdatum.FenvitoValue = ((Personal)mitarbeiter).EintrittsDatum;
                this.dateEnddatum.FenvitoValue = ((Personal)mitarbeiter).AustrittsDatum;
                this.isPersonal = true;
            }
            else
            {
                this.personalID = ((Leiharbeiter)mitarbeiter).ID;
                this.dataStartdatum.FenvitoValue = ((Leiharbeiter)mitarbeiter).EintrittsDatum;
                this.dateEnddatum.FenvitoValue = ((Leiharbeiter)mitarbeiter).AustrittsDatum;
                this.isPersonal = false;
            }
        }

        /// <summary>
        /// Constructor for editing: it fills every control from the existing record and keeps its
        /// ID. It does not set user or dbConn, which SchichtModellPruefung loads itself.
        /// </summary>
        public SchichtModellZuordnungDialog(SchichtModellHistorySet aktSchichtModellHistorySet, int id, bool isPersonal)
        {   //zum edititieren
            this.InitializeComponent();

            this.aktSchichtModellHistorySet = aktSchichtModellHistorySet;

            this.dataStartdatum.FenvitoValue = aktSchichtModellHistorySet.Eintrittsdatum;
            this.dateEnddatum.FenvitoValue = aktSchichtModellHistorySet.Austrittsdatum;
            this.ucSM.SchichtModell = aktSchichtModellHistorySet.AktSchichtModell;
            // Only the text of the stored start shift is shown here; the item list is filled by
            // cobSchichtArtAusfuellung.
            this.cobSchichtArt.Text = aktSchichtModellHistorySet.Anfangsschicht;
            this.ucArbeitsplatz.DatensatzID = aktSchichtModellHistorySet.ArbeitsplatzID;

            this.personalID = id;
            this.schichtModellHistorySetID = aktSchichtModellHistorySet.SchichtModellHistorySetID;
            this.bEdit = true;
            this.isPersonal = isPersonal;
        }

        /// <summary>
        /// Liefert oder setzt die gewählte Schichtmodellzuordnung
        /// </summary>
        public SchichtModellHistorySet GewaehlteSchichtModellHistorySet
        {
            get { return this.aktSchichtModellHistorySet; }
            set { this.aktSchichtModellHistorySet = value; }
        }

        /// <summary>
        /// Close leads into OnClosing; since the button carries DialogResult.OK, all checks run
        /// there, and a failed check cancels the close.
        /// </summary>
        private void buOK_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Deletes one assignment row by ID; any database error is turned into an
        /// ApplicationException saying the record is still in use.
        /// </summary>
        private void StandardSchichtModellLoeschen(int historySetIDDel)
        {
            try
            {
                dbConn.DeleteRow("SchichtModellHistorySet", "SchichtModellHistorySetID = " + historySetIDDel);
            }
            catch (Exception)
            {
                throw new ApplicationException(Sprachtools.Translate("Datensatz wird noch verwendet!"));
            }
        }

        private void ucSM_ContentChanged(object sender, System.EventArgs e)
        {
            laKeinAufbau.Visible = false;
            cobSchichtArtAusfuellung(ucSM.SchichtModell.ID,dataStartdatum.Value);
        }

        /// <summary>
        /// Hides the "no layout" warning, then refills the shift list for the current start date,
        /// but only when a model is selected.
        /// </summary>
        private void ucSM_AuswahlGeändert(object sender, EventArgs e)
        {
            laKeinAufbau.Visible = false;
            if (ucSM.SchichtModell != null)
            {
                cobSchichtArtAusfuellung(ucSM.SchichtModell.ID,dataStartdatum.Value);
            }
        }

        /// <summary>
        /// The query runs before the empty-number check, and the items are always cleared. The
        /// method then either blanks the text when no model number is entered, or shows
        /// laKeinAufbau when the weekday has no rows, or lists each row and preselects the first.
        /// </summary>
        private void cobSchichtArtAusfuellung(int schichtModellID, DateTime datum)
        {
            FenvitoDataTable sourceFeiertag = CobSchichtArtLaden(schichtModellID, datum);
            cobSchichtArt.Items.Clear();

            if (ucSM.SchichtmodellNummer == "")
            {
                cobSchichtArt.Text = Sprachtools.Translate("");
                return;
            }

            if (sourceFeiertag.RowCount == 0)
            {
                laKeinAufbau.Visible = true;
                cobSchichtArt.Text = Sprachtools.Translate("");
                return;
            }

            foreach (FenvitoDataRow row in sourceFeiertag)
            {  
                Betriebskalender.Betriebskalender.Betriebskalendar feiertag = new Betriebskalender.Betriebskalender.Betriebskalendar(true);
                
                feiertag.BetriebskalenderID = row.GetInt32("BetriebskalendarID");
                feiertag.Bezeichnung = row.GetString("aBezeichnung");
                cobSchichtArt.Items.Add(feiertag);
                // Makes the combo box show the Bezeichnung of each Betriebskalendar item instead
                // of its ToString.
                cobSchichtArt.DisplayMember = "Bezeichnung";
            }

            cobSchichtArt.SelectedIndex = 0;
        }

        /// <summary>
        /// Maps .NET DayOfWeek, where Sunday is 0, to a Monday=1 to Sunday=7 numbering before
        /// filtering the layout table. For example, a Sunday start date queries WochenTag 7, and a
        /// Wednesday queries 3.
        /// </summary>
        public FenvitoDataTable CobSchichtArtLaden(int schichtModellID, DateTime datum)
        {
            int wochentag;
            string abfrage;

            DateTime now = datum.Date;
            wochentag = (int)now.DayOfWeek;

            if (wochentag == 0)
            {
                wochentag = 7;
            }

            // The LEFT JOIN keeps layout rows whose shift has no calendar entry; DISTINCT drops
            // duplicate rows for the same shift on that weekday.
            abfrage = "SELECT DISTINCT modellaufbau.SchichtModellID, modellaufbau.SchichtID, modellaufbau.WochenTag, betriebskalender.BetriebskalendarID, betriebskalender.aBezeichnung FROM modellaufbau LEFT JOIN betriebskalender ON modellaufbau.schichtID = betriebskalender.BetriebskalendarID WHERE modellaufbau.SchichtModellID = " + schichtModellID + " AND  modellaufbau.WochenTag = " + wochentag;

            ColumnDescriptor[] cols = new ColumnDescriptor[2];

            cols[0] = new ColumnDescriptor("BetriebskalendarID", "int");
            cols[1] = new ColumnDescriptor("aBezeichnung", "string");

            // Only the two described columns are mapped, and BetriebskalendarID serves as the
            // table key.
            return new FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung, "Betriebskalender", abfrage, cols, new string[] { "BetriebskalendarID" });
        }

        /// <summary>
        /// Prüft ob die neu zugewiesenen Austritts und Eintrittsdaten zu Kolisionen bei den vorhandenen SchichtModellen führen
        /// </summary>
        /// <param name="id">ID des Mitarbeiters</param>
        /// <param name="schichtModellHistorySetID">ID der bearbeiteten Schichtmodellzuordnung</param>
        /// <param name="von">neues Startdatum des neuen SchichtModells</param>
        /// <param name="bis">neues Enddatum des neuen SchichtModells</param>
        private void SchichtModellPruefung(int id, int schichtModellHistorySetID, FenvitoDate von, FenvitoDate bis)
        {   // der SchichtModellHistorySetID wird nur für den Fall das ein SchichtModell editiert wird gebraucht
            ArrayList schichtModellHistorySetList = new ArrayList();

            // Reloaded here because the edit constructor leaves these fields unset.
            user = User.Current;
            dbConn = user.Datenbankverbindung;

            string sql;
            if (this.isPersonal)
            {
                sql = "SELECT Personal.persID, SchichtModellHistorySet.SchichtModellHistorySetID, SchichtModellHistorySet.SchichtModellID, " +
                "SchichtModellHistorySet.Eintrittsdatum, SchichtModellHistorySet.Austrittsdatum, SchichtModellHistorySet.ArbeitsplatzID " +
                "FROM Personal LEFT JOIN SchichtModellHistorySet ON Personal.SchichtModellSetID = SchichtModellHistorySet.SchichtModellSetID " +
                "WHERE Personal.persID = " + personalID + " ORDER BY Personal.persID,  SchichtModellHistorySet.Eintrittsdatum";
            }
            else
            {
                sql = "SELECT Leiharbeiter.LeihArbID, SchichtModellHistorySet.SchichtModellHistorySetID, SchichtModellHistorySet.SchichtModellID, " +
                     "SchichtModellHistorySet.Eintrittsdatum, SchichtModellHistorySet.Austrittsdatum, SchichtModellHistorySet.ArbeitsplatzID " +
                     "FROM Leiharbeiter LEFT JOIN SchichtModellHistorySet ON Leiharbeiter.SchichtModellSetID = SchichtModellHistorySet.SchichtModellSetID " +
                     "WHERE Leiharbeiter.LeihArbID = " + personalID + " ORDER BY Leiharbeiter.LeihArbID,  SchichtModellHistorySet.Eintrittsdatum";
            }


            // The query reads all assignments of the employee, ordered by start date; no
            // parameters are passed because the ID is already part of the SQL text.
            using (IDataReaderEx rd =  dbConn.getResultReaderEx(sql, new WindowsControlLibrary.Parameter[0]))
            {
                while (rd.Read())
                {
                    // An employee with no assignments still returns one row through the LEFT JOIN,
                    // with a null start date; such rows are skipped.
                    if(rd.GetFenvitoDate("Eintrittsdatum")!=null)
                    {
                        SchichtModellHistorySet shs = new SchichtModellHistorySet();
                     
                    
                        shs.SchichtModellHistorySetID = rd.GetInt32("SchichtModellHistorySetID");
                        shs.Eintrittsdatum = rd.GetFenvitoDate("Eintrittsdatum");
                        shs.Austrittsdatum = rd.GetFenvitoDate("Austrittsdatum");
                        // Only the model ID is loaded, which is all the collision test needs.
                        shs.AktSchichtModell = new Betriebskalender.SchichtModell.SchichtModell(true);
                        shs.AktSchichtModell.ID = rd.GetInt32("SchichtModellID");
                        shs.ArbeitsplatzID = rd.GetNullsafeInt("ArbeitsplatzID");

                        // In edit mode the record being edited is left out; otherwise every
                        // existing assignment takes part in the test.
                        if (bEdit)
                        {
                            if (schichtModellHistorySetID != shs.SchichtModellHistorySetID)
                            {
                                schichtModellHistorySetList.Add(shs);
                            }
                        }
                        else
                        {
                            schichtModellHistorySetList.Add(shs);
                        }
                    }
                 }
              }

            if (schichtModellHistorySetList.Count != 0)
            {
                foreach (SchichtModellHistorySet shl in schichtModellHistorySetList)
                {
                    // With a fixed end date, a collision means the new range overlaps an existing
                    // closed range, bounds included. Example: an existing range
                    // from 01.03 to 31.03 rejects a new range from 15.02 to 01.03, because the end
                    // touches the existing start.
                    if (bis!=null)  /*feste Laufzeit*/
                    {
                        // With a fixed end date, only existing closed ranges are compared;
                        // existing open-ended ones are not tested in this branch.
                        if (shl.Austrittsdatum != null)
                        { 
                            if ( von <= shl.Austrittsdatum && bis >= shl.Eintrittsdatum )
                                    throw new ApplicationException(Sprachtools.Translate("Diese Eingabe würde zu einer Kollision der Schichtmodelle führen!"));
                        }
                     }
                    else        /* offene Laufzeit*/
                    {
                            // With an open end, a closed range ending on or after the new start
                            // date collides, and so does an open assignment starting on or after
                            // it; an open one starting before it is ended by the save.
                            if (shl.Austrittsdatum == null ? shl.Eintrittsdatum >= von : von <= shl.Austrittsdatum)
                                    throw new ApplicationException(Sprachtools.Translate("Diese Eingabe würde zu einer Kollision der Schichtmodelle führen!"));
                    }
                }
            }
        }

        /// <summary>
        /// Skipped while the date picker is protected. Any exception from reloading the shifts is
        /// discarded, so typing a date never raises an error here.
        /// </summary>
        private void dataStartdatum_ContentChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (!this.dataStartdatum.Protected)
                {
                    laKeinAufbau.Visible = false;

                    if (this.ucSM.SchichtModell != null)
                    {
                        cobSchichtArtAusfuellung(this.ucSM.SchichtModell.ID, this.dataStartdatum.Value);
                    }
                }
            }
            catch (Exception)
            {
                //do nothing
            }
        }

        /// <summary>
        /// Setting Cancel before Close makes OnClosing skip all validation.
        /// </summary>
        private void buAbbrechen_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Only a cancel (Abbrechen, Escape, the close box) skips validation. The OK button carries
            // DialogResult.OK, so every other close runs all checks below, and any failure keeps the
            // dialog open through e.Cancel.
            if (DialogResult == DialogResult.Cancel)
            {
                base.OnClosing(e);
                return;
            }


            if (!VerfügbarkeitPrüfen())
            {
              e.Cancel = true;
              return;
            }

            // Runs the validators of every control inside groupBox1.
            if (!FenvitoDialogHelper.ValidateAllControls(groupBox1))
            {
                e.Cancel = true;
                return;
            }

            if (ucSM.SchichtModell == null)
            {
                e.Cancel = true;
                FenvitoEvents.Notification(Sprachtools.Translate("Sie müssen ein Schichtmodell auswählen!"));
                return;
            }

            // Input errors thrown inside this block reach the outer catch, which shows them as a
            // notification; collision errors are handled by the inner catch with a message box.
            try
            {
                // Replaces the field, so after a successful close the property returns this new
                // record, not the one passed to the edit constructor.
                aktSchichtModellHistorySet = new SchichtModellHistorySet();

                if (dataStartdatum.FenvitoValue == null)
                {
                    throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie ein Startdatum ein."));
                }

                if(this.dataStartdatum.FenvitoValue>this.dateEnddatum.FenvitoValue)
                {
                    throw new ApplicationException(Sprachtools.Translate("Das Enddatum liegt vor dem Startdatum."));
                }

                if (ucSM.SchichtModell != null)
                {
                    aktSchichtModellHistorySet.AktSchichtModell = ucSM.SchichtModell;
                    aktSchichtModellHistorySet.Eintrittsdatum = this.dataStartdatum.FenvitoValue;
                    aktSchichtModellHistorySet.Austrittsdatum = this.dateEnddatum.FenvitoValue;
                    aktSchichtModellHistorySet.ArbeitsplatzID = ucArbeitsplatz.DatensatzID;


                    // laKeinAufbau is visible only after an empty layout query, so this message
                    // means the model has no shift for the start weekday.
                    if (this.cobSchichtArt.SelectedItem == null && this.laKeinAufbau.Visible)
                    {
                        throw new ApplicationException(Sprachtools.Translate("Für diesen Tag wurde keine Schicht definiert."));
                    }

                    if (this.cobSchichtArt.SelectedItem == null && !this.laKeinAufbau.Visible)
                    {
                        throw new ApplicationException(Sprachtools.Translate("Für diesen Tag wurde keine Schicht ausgewählt."));
                    }

                    // Safe to cast because cobSchichtArtAusfuellung adds only Betriebskalendar
                    // objects.
                    Betriebskalender.Betriebskalender.Betriebskalendar schicht = (Betriebskalender.Betriebskalender.Betriebskalendar)this.cobSchichtArt.SelectedItem;
              
                    aktSchichtModellHistorySet.AnfangsschichtID = schicht.BetriebskalenderID;

                    try
                    {
                        // For example, an existing range from day 10 to day 20 makes a new fixed
                        // range from day 1 to day 10 fail, because the bounds touch. A new open
                        // range from day 21 passes the check.
                        SchichtModellPruefung(this.personalID, this.schichtModellHistorySetID, this.dataStartdatum.FenvitoValue, this.dateEnddatum.FenvitoValue);
                    }
                    catch (ApplicationException exStM)
                    {
                        // Keeps the dialog open so the user can change the dates or the model.
                        e.Cancel = true;

                        MessageBox.Show(exStM.Message, Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Covers the start-date, date-order and shift errors thrown above, as well as any
                // other failure while the record is built.
                e.Cancel = true;
                FenvitoEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
                return;
            }
            // Wenn alles okay ist:
            DialogResult = DialogResult.OK;
            base.OnClosing(e);

        }

        /// <summary>
        /// Returns at once when the selection was cleared. An unavailable workplace is deselected;
        /// locked, occupied or partly available ones only raise warnings and stay selected.
        /// </summary>
        private void ucArbeitsplatz_AuswahlGeändert(object sender, EventArgs e)
        {
            if (ucArbeitsplatz.Arbeitsplatz == null)
                return;

            if (!VerfügbarkeitPrüfen())
            {
              // Clears the choice so an unavailable workplace cannot stay in the form.
              ucArbeitsplatz.Arbeitsplatz = null;
              return;
            }

            if (ucArbeitsplatz.Arbeitsplatz.Status == Unternehmensstruktur.ArbeitsplatzStatus.Gesperrt)
            {
                FenvitoEvents.Notification(Sprachtools.Translate("Der Arbeitsplatz ist gesperrt!"), Sprachtools.Translate("Achtung"));
            }

            if (ucArbeitsplatz.Arbeitsplatz.Status == Unternehmensstruktur.ArbeitsplatzStatus.Belegt)
            {
                FenvitoEvents.Notification(Sprachtools.Translate("Der Arbeitsplatz ist Belegt!"), Sprachtools.Translate("Achtung"));
            }

            if (ucArbeitsplatz.Arbeitsplatz.Status == Unternehmensstruktur.ArbeitsplatzStatus.teilweise)
            {
                FenvitoEvents.Notification(Sprachtools.Translate("Der Arbeitsplatz ist nur teilweise verfügbar!"), Sprachtools.Translate("Achtung"));
            }
        }

        /// <summary>
        /// Prüft ob der gewählte Arbeitsplatz vergeben ist. 
        /// </summary>
        private bool VerfügbarkeitPrüfen()
        {
          // An empty workplace and one that accepts several assignments never need the
          // availability lookup.
          if (ucArbeitsplatz.Arbeitsplatz == null) 
              return true;

          if (ucArbeitsplatz.Arbeitsplatz.MehrfachBelegbar)
              return true;

          // The lookup runs for a new record, or when the workplace, start date or end date
          // differs from the current record. An edit that keeps all three unchanged is accepted
          // without asking the database.
          if (aktSchichtModellHistorySet == null ||
              ucArbeitsplatz.DatensatzID != aktSchichtModellHistorySet.ArbeitsplatzID||
              (aktSchichtModellHistorySet != null && (
              dataStartdatum.FenvitoValue != aktSchichtModellHistorySet.Eintrittsdatum
              || dateEnddatum.FenvitoValue != aktSchichtModellHistorySet.Austrittsdatum))
              )
          {
            // The current record is passed along with the dates and the workplace, together with
            // the dialog's date range.
            if (!Unternehmensstruktur.Arbeitsplatz.Verfügbar(dataStartdatum.FenvitoValue, dateEnddatum.FenvitoValue, ucArbeitsplatz.Arbeitsplatz, aktSchichtModellHistorySet))
            {
                // The occupying employee's name comes from the static Arbeitsplatz.Mitarbeiter,
                // which is read right after Verfügbar returns.
                MessageBox.Show(Sprachtools.Translate("Der Arbeitsplatz ist durch den Mitarbeiter {0} belegt!",Unternehmensstruktur.Arbeitsplatz.Mitarbeiter), Sprachtools.Translate("Achtung"));
                return false;
            }
          }
          return true;
        }

        /// <summary>
        /// Disposes the designer component container on explicit disposal, then lets the base
        /// dialog release the rest.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Vom Windows-Formular-Designer generierter Code
        /// <summary>
        /// Designer layout. buOK carries DialogResult.OK and buAbbrechen carries
        /// DialogResult.Cancel, and the latter is also the form's CancelButton, so Escape closes
        /// without validation. Only the start date and the two pickers have change handlers wired
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.ucArbeitsplatz = new Unternehmensstruktur.ArbeitsplatzPicker();
            this.laKeinAufbau = new WindowsControlLibrary.FenvitoLabel();
            this.cobSchichtArt = new WindowsControlLibrary.FenvitoComboBox();
            this.label44 = new WindowsControlLibrary.FenvitoLabel();
            this.dataStartdatum = new WindowsControlLibrary.FenvitoDatePicker();
            this.label43 = new WindowsControlLibrary.FenvitoLabel();
            this.ucSM = new Betriebskalender.SchichtModellPicker();
            this.label65 = new WindowsControlLibrary.FenvitoLabel();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.dateEnddatum = new WindowsControlLibrary.FenvitoDatePicker();
            this.buOK = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.ucArbeitsplatz);
            this.groupBox1.Controls.Add(this.laKeinAufbau);
            this.groupBox1.Controls.Add(this.cobSchichtArt);
            this.groupBox1.Controls.Add(this.label44);
            this.groupBox1.Controls.Add(this.dataStartdatum);
            this.groupBox1.Controls.Add(this.label43);
            this.groupBox1.Controls.Add(this.ucSM);
            this.groupBox1.Controls.Add(this.label65);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.dateEnddatum);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(560, 168);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 128);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 24);
            this.label2.TabIndex = 18;
            this.label2.Text = "Arbeitsplatz";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucArbeitsplatz
            // 
            this.ucArbeitsplatz.AllowEmpty = true;
            this.ucArbeitsplatz.Arbeitsplatz = null;
            this.ucArbeitsplatz.ArbeitsplatzNummer = "";
            this.ucArbeitsplatz.BezeichnungVisible = true;
            this.ucArbeitsplatz.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.ucArbeitsplatz.Location = new System.Drawing.Point(112, 128);
            this.ucArbeitsplatz.Name = "ucArbeitsplatz";
            this.ucArbeitsplatz.Nummer = "";
            this.ucArbeitsplatz.Protected = false;
            this.ucArbeitsplatz.Size = new System.Drawing.Size(432, 22);
            this.ucArbeitsplatz.TabIndex = 17;
            this.ucArbeitsplatz.AuswahlGeändert += new System.EventHandler(this.ucArbeitsplatz_AuswahlGeändert);
            // 
            // laKeinAufbau
            // 
            this.laKeinAufbau.BackColor = System.Drawing.SystemColors.Info;
            this.laKeinAufbau.ForeColor = System.Drawing.Color.Red;
            this.laKeinAufbau.Location = new System.Drawing.Point(248, 88);
            this.laKeinAufbau.Name = "laKeinAufbau";
            this.laKeinAufbau.Size = new System.Drawing.Size(304, 24);
            this.laKeinAufbau.TabIndex = 16;
            this.laKeinAufbau.Text = "Für dieses Schichtmodell existieren keine Datensätze!";
            this.laKeinAufbau.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.laKeinAufbau.Visible = false;
            // 
            // cobSchichtArt
            // 
            this.cobSchichtArt.Location = new System.Drawing.Point(112, 88);
            this.cobSchichtArt.Name = "cobSchichtArt";
            this.cobSchichtArt.Size = new System.Drawing.Size(121, 23);
            this.cobSchichtArt.TabIndex = 15;
            // 
            // label44
            // 
            this.label44.Location = new System.Drawing.Point(8, 56);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(88, 24);
            this.label44.TabIndex = 12;
            this.label44.Text = "Startdatum";
            this.label44.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dataStartdatum
            // 
            this.dataStartdatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.dataStartdatum.Location = new System.Drawing.Point(112, 56);
            this.dataStartdatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dataStartdatum.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dataStartdatum.Name = "dataStartdatum";
            this.dataStartdatum.Size = new System.Drawing.Size(88, 24);
            this.dataStartdatum.TabIndex = 14;
            this.dataStartdatum.ContentChanged += new System.EventHandler(this.dataStartdatum_ContentChanged);
            // 
            // label43
            // 
            this.label43.Location = new System.Drawing.Point(8, 24);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(88, 23);
            this.label43.TabIndex = 11;
            this.label43.Text = "Schichtmodell";
            this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucSM
            // 
            this.ucSM.AllowEmpty = true;
            this.ucSM.BezeichnungVisible = true;
            this.ucSM.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.ucSM.Location = new System.Drawing.Point(112, 24);
            this.ucSM.Name = "ucSM";
            this.ucSM.Nummer = "";
            this.ucSM.Protected = false;
            this.ucSM.Size = new System.Drawing.Size(440, 22);
            this.ucSM.TabIndex = 10;
            this.ucSM.AuswahlGeändert += new System.EventHandler(this.ucSM_AuswahlGeändert);
            // 
            // label65
            // 
            this.label65.Location = new System.Drawing.Point(8, 88);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(88, 32);
            this.label65.TabIndex = 13;
            this.label65.Text = "Mit welcher Schicht:";
            this.label65.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(360, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 24);
            this.label1.TabIndex = 12;
            this.label1.Text = "Enddatum";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateEnddatum
            // 
            this.dateEnddatum.AllowEmpty = true;
            this.dateEnddatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.dateEnddatum.Location = new System.Drawing.Point(464, 56);
            this.dateEnddatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateEnddatum.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateEnddatum.Name = "dateEnddatum";
            this.dateEnddatum.Size = new System.Drawing.Size(88, 24);
            this.dateEnddatum.TabIndex = 14;
            // 
            // buOK
            // 
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOK.Location = new System.Drawing.Point(368, 176);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(88, 24);
            this.buOK.TabIndex = 1;
            this.buOK.Text = "OK";
            this.buOK.Click += new System.EventHandler(this.buOK_Click);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(464, 176);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(88, 24);
            this.buAbbrechen.TabIndex = 2;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
            // 
            // SchichtModellZuordnungDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.buAbbrechen;
            this.ClientSize = new System.Drawing.Size(562, 207);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.groupBox1);
            this.Name = "SchichtModellZuordnungDialog";
            this.Text = "Schichtplan hinzufügen";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
