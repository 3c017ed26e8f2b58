/*
 * Edits one Termin in a dialog. The constructor builds the controls and fills them from the
 * appointment through MaskenLaden. The event handlers then keep the time pickers, the reminder and
 * the periodic fields in step while the user edits. Closing with OK runs ValidateAllControls and
 * then Speichern, which checks the input, asks about overlapping appointments, writes the fields
 * back, saves, and for a periodic appointment also saves a shifted copy. The fields geladen,
 * datumgeändert and exceptiontext are shared across these steps: the first gates the change
 * handlers during loading, the second decides whether the overlap check runs, and the third
 * carries the caption for error boxes.
 */
using System;
using System.Drawing;
using Fenvito.Personen;
using System.ComponentModel;
using System.Windows.Forms;
using Fenvito.Globalization;
using GeschäftspartnerModul;
using ProjektModul.Aufgaben;
using WindowsControlLibrary;
using Benutzerverwaltung;
using ProjektModul;

namespace PIMModul
{
    /// <summary>
    /// 	- Dialog für die Bearbeitung eines Termins
    /// </summary>
    public class TerminDialog : FenvitoDialog
    {
        /// <summary>
        /// The appointment being edited. MaskenLaden reads it, and Speichern writes all fields back
        /// and saves it. The start/end handlers also write TerminBeginn and TerminEnde into it as
        /// soon as a time changes after loading, before any save.
        /// </summary>
        public Termin termin;
        /// <summary>
        /// Stays false until MaskenLaden has filled every control. The picker and date handlers
        /// check it so that filling the mask is not treated as a user edit.
        /// </summary>
        private bool geladen;
        /// <summary>
        /// Scratch date. MaskenLaden and Speichern use it for the follow-up appointment date, and
        /// Speichern then reuses it for the follow-up reminder date.
        /// </summary>
        private DateTime datefolgeterm;
        /// <summary>
        /// Set by the date and time handlers once loading is done. Together with termin.IsNew it
        /// decides whether Speichern searches the day for overlapping appointments, so an unchanged
        /// existing appointment skips that search.
        /// </summary>
        private bool datumgeändert = false;
        private GroupBox gbEingabe;
        private FenvitoTextBox tbBetreff;
        private FenvitoLabel label1;
        private FenvitoDatePicker dateDatumAm;
        private FenvitoLabel label2;
        private FenvitoLabel label4;
        private FenvitoCheckBox cbErledigt;
        private System.ComponentModel.IContainer components;
        private WinFormsDateTimePicker dateEndeuhrzeit;
        private WinFormsDateTimePicker dateAnfangsuhrzeit;
        private FenvitoCheckBox cbErinnerung;
        private GroupBox gbErinnerung;
        private FenvitoCheckBox cbSound;
        private WinFormsDateTimePicker dateUhrzeitErinnerung;
        private FenvitoLabel laUhrzeit;
        private FenvitoDatePicker dateErinnerung;
        private FenvitoLabel laPriorität;
        private FenvitoComboBox cobPriorität;
        private FenvitoRadioButton raÖffentlich;
        private FenvitoRadioButton raPrivat;
        private GroupBox gbTeilnehmer;
        private FenvitoDatePicker datePeriodisch;
        private FenvitoCheckBox cbPeriodisch;
        private ProjektePicker ucProjekt;
        private FenvitoLabel label5;
        private FenvitoLabel label7;
        private GroupBox gbNotiz;
        private FenvitoRichTextBox riTermineText;
        private PersonenPicker ucTeilnehmer;
        private AufgabenPicker ucAufgaben;
        private FenvitoLabel fenvitoLabel1;
        private GroupBox groupBox1;
        private AnschriftsFeld ucAnschrift;
        private FenvitoButton buTeilnehmeranschriftÜbernehmen;
        private FenvitoLabel fenvitoLabel2;
        private FenvitoTextBox tbAnsprechpartner;
        private FenvitoTextBox tbAbsender;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox cbUhrzeit;
        /// <summary>
        /// Caption of the message box shown in OnClosing when Speichern throws, and of the overlap
        /// questions. It keeps whatever was last assigned, because nothing resets it between save
        /// attempts.
        /// </summary>
        private string exceptiontext = "Fehler";

        public TerminDialog(Termin term)
        {
            // Must run first, because every later step reads or sets controls it creates.
            InitializeComponent();
            // The appointment has to be stored before MaskenLaden runs, since loading reads every
            // value from it.
            termin = term;

            // The list offers exactly the Priorität values. Mittel is only a default, because
            // MaskenLaden later selects the appointment's own priority.
            this.cobPriorität.Items.AddRange(Priorität.GetValues());
            this.cobPriorität.SelectedItem = Priorität.Mittel;
            riTermineText.FontVorgabe(SchriftartVoreinstellungen.Termine);

            // This runs once by hand so the time pickers start enabled or disabled to match
            // cbUhrzeit. The designer only wires the handler to later changes.
            cbOhneUhrzeit_CheckedChanged(this, System.EventArgs.Empty);

            // Loading comes last, so geladen becomes true only after all controls hold the
            // appointment's values.
            MaskenLaden();
        }

        /// <summary>
        /// Passt einige Elemente der Maske an.
        /// </summary>
        private void MaskeAnpassen()
        {
            // Wenn der angemeldete User nicht der Absender des Termins ist.
            if (User.Current.ID != termin.AbsenderID)
            {
                // Den Absender anzeigen.
                this.tbAbsender.Visible = this.label3.Visible = true;
                // The sender row sits below the group's designed height of 107, so showing it
                // alone would leave it clipped. The resize that follows handles that.
                this.tbAbsender.Text = termin.AbsenderName();
                // The group grows by the sender row so the row stays visible. This runs once per
                // load, on the one call from MaskenLaden.
                gbEingabe.Height += tbAbsender.Height + 7;
            }
        }


        /// <summary>
        /// Ladet den Termin in die Maske.
        /// </summary>
        private void MaskenLaden()
        {
            ucAnschrift.Anschrift = termin.Anschrift;
            tbBetreff.Text = termin.Betreff;
            
            // Absender anpassen.
            MaskeAnpassen();

            // Notes may be stored as RTF or as plain text. The check picks which property receives
            // them, matching the way Speichern writes only non-empty notes as RTF.
            if (Converter.IsRichText(termin.Bemerkungen))
                riTermineText.Rtf = termin.Bemerkungen;
            else
                riTermineText.Text = termin.Bemerkungen;

            ucTeilnehmer.TeilnehmerTyp = termin.TeilnehmerTyp;
            ucTeilnehmer.DatensatzID = termin.TeilnehmerID;
            ucTeilnehmer.AnsprechpartnerID = termin.AnsprechpartnerID;
            cbErledigt.Checked = termin.Erledigt;
            // Changing this from the designer default raises cbErinnerung_CheckedChanged, which
            // shows or hides the reminder fields. Any reminder date that handler copies is
            // replaced a few lines below.
            cbErinnerung.Checked = termin.Erinnerung;
            cbSound.Checked = termin.Sound;
            // The stored flag is inverted for the checkbox. A change raises
            // cbOhneUhrzeit_CheckedChanged, which may reset both time pickers to midnight. Because
            // geladen is still false, those picker changes are not written into termin.
            cbUhrzeit.Checked = !termin.OhneUhrzeit;
           
            this.cobPriorität.SelectedItem = termin.Priorität;
            ucProjekt.DatensatzID = termin.ProjektID;
            ucAufgaben.AufgabenID = termin.AufgabenID;
            this.raPrivat.Checked = termin.IstPrivat;
            this.raÖffentlich.Checked = !termin.IstPrivat;
            dateDatumAm.FenvitoValue = termin.Datum;
            // This runs after cbErinnerung was set, so the stored reminder date replaces whatever
            // the checkbox handler copied from dateDatumAm.
            dateErinnerung.FenvitoValue = termin.TerminErinnerung;
            // Checking this box raises cbPeriodisch_CheckedChanged, which already fills
            // datePeriodisch from termin. The block below sets the same value again and also keeps
            // it in datefolgeterm.
            cbPeriodisch.Checked = termin.Periodisch;

            if (termin.Periodisch)
            {
                // The follow-up date is the appointment date plus Anzahltage days. For example,
                // the 3rd with 7 days gives the 10th.
                datefolgeterm = termin.Datum.Date.AddDays(termin.Anzahltage);
                datePeriodisch.FenvitoValue = new FenvitoDate(datefolgeterm);

            }
            // Only the time of day reaches the pickers, as short time strings. The pickers keep
            // their own date part, which Speichern later discards.
            dateAnfangsuhrzeit.Text = termin.TerminBeginn.ToShortTimeString();
            dateEndeuhrzeit.Text = termin.TerminEnde.ToShortTimeString();
            // An appointment without a reminder leaves the reminder time text empty.
            dateUhrzeitErinnerung.Text = termin.TerminErinnerung == null ? "" : (termin.TerminErinnerung.Date).ToShortTimeString();

            // Until this point the value-changed handlers ignore changes, so loading the mask
            // neither shifts the end time nor marks the date as changed.
            geladen = true;
        }


        #region EventHandler
        //----------------------------------------------------------
        private void cbErinnerung_CheckedChanged(object sender, System.EventArgs e)
        {
            // Showing the reminder fields resets the reminder date to the appointment date. With a
            // time, the reminder time is set to the start time. Without one, it is set to the
            // current time from the database connection.
            if (cbErinnerung.Checked) //erst bei check,soll datum u zeit poppup werden
            {
                this.dateErinnerung.Protected = false;
                this.dateErinnerung.Visible = true;
                this.laUhrzeit.Visible = true;
                this.dateUhrzeitErinnerung.Visible = true;
                this.cbSound.Visible = true;
                this.dateErinnerung.FenvitoValue = this.dateDatumAm.FenvitoValue;
                // Wenn das Termin am Tag hat, will der Benutzer die Erinnerung meistens am selben Tag, ansonsten einfach bei der aktuellen Zeit anfangen.
                this.dateUhrzeitErinnerung.Value = cbUhrzeit.Checked ? this.dateAnfangsuhrzeit.Value : User.Current.Datenbankverbindung.GetDateTime();
            }
            else
            {
                // Hiding the fields does not clear dateErinnerung's value. Speichern tests that
                // value rather than the checkbox, so a hidden reminder date is still validated and
                // saved.
                this.dateErinnerung.Protected = true;
                this.dateErinnerung.Visible = false;
                this.laUhrzeit.Visible = false;
                this.dateUhrzeitErinnerung.Visible = false;
                this.cbSound.Visible = false;
            }
        }


        private void dateAnfangsuhrzeit_ValueChanged(object sender, EventArgs e)
        {
            if (geladen)
            {
                // The end time follows the start time and keeps the duration the appointment had
                // before the change. For example, 09:00 to 10:30 moved to 14:00 becomes 14:00 to
                // 15:30. The geladen guard keeps this from firing while MaskenLaden fills the
                // pickers.
                dateEndeuhrzeit.Value = dateAnfangsuhrzeit.Value.Add(termin.TerminEnde - termin.TerminBeginn);
                // The new pair is stored right away, so the next start change keeps this duration.
                // Assigning dateEndeuhrzeit.Value above also raises dateEndeuhrzeit_ValueChanged,
                // which stores the same pair first.
                termin.TerminBeginn = dateAnfangsuhrzeit.Value;
                termin.TerminEnde = dateEndeuhrzeit.Value;
                datumgeändert = true;
            }
        }


        private void dateEndeuhrzeit_ValueChanged(object sender, EventArgs e)
        {
            if (geladen)
            {
                // Changing only the end leaves the start alone, so the duration changes. Both
                // values are stored so that termin matches the pickers, and the start handler
                // later reuses this duration.
                termin.TerminBeginn = dateAnfangsuhrzeit.Value;
                termin.TerminEnde = dateEndeuhrzeit.Value;
                datumgeändert = true;
            }
        }


        private void cbPeriodisch_CheckedChanged(object sender, EventArgs e)
        {
            if (cbPeriodisch.Checked)
            {
                this.datePeriodisch.Protected = false;
                // When termin is set, the follow-up date is counted from the stored appointment
                // date, not from the picker.
                if (termin != null)
                    this.datePeriodisch.FenvitoValue = new FenvitoDate(termin.Datum.Date.AddDays(termin.Anzahltage));
                else
                    this.datePeriodisch.FenvitoValue = new FenvitoDate(dateDatumAm.Value.AddDays(termin.Anzahltage));
            }
            else
            {
                this.datePeriodisch.Protected = true;
                // The cleared value means an unchecked series has no follow-up date, and
                // Speichern's periodic checks are skipped.
                this.datePeriodisch.FenvitoValue = null;
            }
        }

        #endregion

        #region Speichern + überschreiben
        
        // Returns false when the user declines to save over an overlapping appointment; the
        // appointment is then not saved.
        private bool Speichern()
        {
            //------------------------------------------------- 
            //Prüfung ob ein Datum eingegeben wurde---
            //-------------------------------------------------
            if (this.dateDatumAm.FenvitoValue == null)
            {
                // exceptiontext becomes the caption of the message box in OnClosing, so it is set
                // before throwing.
                exceptiontext = "Eingabefehler";
                // The exception is caught in OnClosing, which shows the message and keeps the
                // dialog open.
                throw new ApplicationException(Sprachtools.Translate("Bitte korrgieren Sie Ihre Eingabe, es muss ein Datum vorhanden sein."));
            }

            //-------------------------------------------------
            //Prüfung falsche Termineingabe-----
            //-------------------------------------------------  
            if (cbUhrzeit.Checked)
            {
                // This compares the full picker values, date part included. It runs only when the
                // appointment has a time.
                if (this.dateAnfangsuhrzeit.Value > this.dateEndeuhrzeit.Value)
                {
                    // No caption is set here, so the box uses the current exceptiontext, which is
                    // "Fehler" unless an earlier attempt changed it.
                    throw new ApplicationException(Sprachtools.Translate("Bitte korrgieren Sie Ihre Eingabe.\nDie Endzeit ist kleiner als die Terminuhrzeit."));
                }

                //-------------------------------------------------
                //Prüfung wegen einer falschen Terminerinnerung
                //-------------------------------------------------

                if (this.dateUhrzeitErinnerung.Value.TimeOfDay > this.dateAnfangsuhrzeit.Value.TimeOfDay && this.cbErinnerung.Checked && this.dateDatumAm.FenvitoValue == this.dateErinnerung.FenvitoValue)
                {
                    // Reached only when a reminder is on the appointment day and its time of day
                    // comes after the start, for example a 10:15 reminder for a 10:00 start.
                    exceptiontext = "Eingabefehler";
                    throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDie Erinnerungsuhrzeit des Termines ist größer als die Terminuhrzeit."));
                }
            }

            //-------------------------------------------------
            //Prüfungen periodischer Termin--------
            //-------------------------------------------------

            if (cbPeriodisch.Checked && this.datePeriodisch.FenvitoValue == null)
            {
                // A periodic appointment needs a follow-up date before any difference can be
                // computed below.
                throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie ein Datum für den periodischen Termin ein."));
            }

            if (cbPeriodisch.Checked)
            {
                // The follow-up date must be strictly later. A follow-up on the same day is
                // rejected, so the day distance stored later is at least 1.
                if (this.datePeriodisch.FenvitoValue <= this.dateDatumAm.FenvitoValue)
                {
                    throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas periodische Termindatum ist kleiner oder gleich dem Termindatum."));
                }
            }

            //-------------------------------------------------
            //Prüfung falsche Erinnerungs-Datumeingabe ---
            //-------------------------------------------------
            if (dateErinnerung.FenvitoValue != null)
            {
                // A reminder date after the appointment date is rejected whenever a reminder date
                // is set.
                if (this.dateDatumAm.FenvitoValue < this.dateErinnerung.FenvitoValue)
                {
                    exceptiontext = "Eingabefehler";
                    throw new ApplicationException(Sprachtools.Translate("Bitte korrigieren Sie Ihre Eingabe.\nDas Datum der Erinnerung liegt über dem des Termines."));
                }
            }

            //-------------------------------------------------
            //Prüfung auf Terminüberschneidung
            //-------------------------------------------------
                        
            if (termin.IsNew || datumgeändert)
            {
                // Loads the current user's entries for the chosen appointment date, which is the
                // date the overlap check covers.
                Tageseinträge tage = new Tageseinträge(User.Current, this.dateDatumAm.FenvitoValue.Date, true);

                foreach (Termin termtemp in tage.TListe)
                {
                    // Only timed entries of the same user, other than this appointment, are
                    // compared, and only when this appointment has a time. Entries without a time
                    // never raise the question. The single & evaluates every operand.
                    if (termtemp.User_ID == termin.User_ID & termtemp.ID != termin.ID & !termtemp.OhneUhrzeit & cbUhrzeit.Checked)
                    {
                        // Two appointments count as overlapping when this appointment's start or
                        // its end falls inside the other one's span, both ends included. One that
                        // starts at 10:00 therefore clashes with one that ends at 10:00. An
                        // appointment that lies entirely inside this one, such as 10:30 to 11:00
                        // within 10:00 to 12:00, is not reported.
                        if((this.dateAnfangsuhrzeit.Value >= termtemp.TerminBeginn & this.dateAnfangsuhrzeit.Value <= termtemp.TerminEnde) ||
                            (this.dateEndeuhrzeit.Value >= termtemp.TerminBeginn & this.dateEndeuhrzeit.Value <= termtemp.TerminEnde & termtemp.ID != termin.ID))
                        {
                            exceptiontext = "Terminüberschneidung";
                            // Answering Yes moves on to the next entry, so several overlaps each
                            // ask in turn. Answering No returns before any field is written or
                            // saved.
                            if (MessageBox.Show(Sprachtools.Translate("Dieser Termin überschneidet sich mit Termin:\n\n'{0}' am {1}\nvon {2} Uhr bis {3} Uhr.\n\nMöchten Sie trotzdem fortfahren?", termtemp.Betreff, termtemp.Datum.Date.ToShortDateString(), termtemp.TerminBeginn.ToShortTimeString(), termtemp.TerminEnde.ToShortTimeString()), exceptiontext, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                            {
                                // User hat Nein geklickt.
                                return false;
                            }
                        }
                    }
                }
            }

            //-------------------------------------------------
            //Normaler Termin---
            //-------------------------------------------------
            termin.ProjektID = this.ucProjekt.DatensatzID;
            termin.AufgabenID = ucAufgaben.AufgabenID;
            termin.Betreff = tbBetreff.Text;
            // Non-empty notes are stored as RTF so formatting is kept. Empty notes are stored as
            // an empty string, and MaskenLaden tells the two apart with Converter.IsRichText.
            termin.Bemerkungen = riTermineText.Text != "" ? riTermineText.Rtf : riTermineText.Text;
            termin.Erledigt = cbErledigt.Checked;
            termin.Erinnerung = cbErinnerung.Checked;
            termin.Sound = cbSound.Checked;
            termin.IstPrivat = raPrivat.Checked;
            termin.Periodisch = cbPeriodisch.Checked;
            // Folgetermin always mirrors the periodic checkbox on the saved appointment.
            termin.Folgetermin = cbPeriodisch.Checked;
            


            // The first check in this method has already rejected an empty date, so this test
            // always passes here.
            if (this.dateDatumAm.FenvitoValue != null)
            {
                if (this.cbPeriodisch.Checked)
                {
                    // Anzahltage is the whole-day distance between the follow-up date and the
                    // appointment date. For example, the 1st to the 15th gives 14. The check above
                    // guarantees it is at least 1.
                    TimeSpan timepickerwert = this.datePeriodisch.FenvitoValue.Date - this.dateDatumAm.FenvitoValue.Date;
                    termin.Anzahltage = timepickerwert.Days;
                }
            }

            // Start and end are rebuilt from the chosen date plus the picker's time of day, which
            // throws away the date part the time pickers carry. The end is taken from termin.Datum
            // rather than from the date picker.
            termin.TerminBeginn = this.dateDatumAm.FenvitoValue.Date.Date.Add(dateAnfangsuhrzeit.Value.TimeOfDay);
            termin.TerminEnde = termin.Datum.Date.Date.Add(dateEndeuhrzeit.Value.TimeOfDay);
            // A set reminder date is combined with the reminder picker's time of day. For example,
            // the 5th with 08:45 gives the 5th at 08:45. No reminder date gives null.
            termin.TerminErinnerung = dateErinnerung.FenvitoValue == null ? null : new FenvitoDate(dateErinnerung.FenvitoValue.Date.Date.Add(dateUhrzeitErinnerung.Value.TimeOfDay));
            termin.OhneUhrzeit = !cbUhrzeit.Checked;
            termin.TeilnehmerTyp = ucTeilnehmer.TeilnehmerTyp;
            termin.TeilnehmerID = ucTeilnehmer.DatensatzID;
            termin.AnsprechpartnerID = ucTeilnehmer.AnsprechpartnerID;
            // The combo box is a drop-down list filled only from Priorität.GetValues, so the
            // selected item casts to Priorität.
            termin.Priorität = (Priorität)cobPriorität.SelectedItem;
            // Every check above throws or returns before any field is assigned. A rejected input
            // therefore changes nothing on termin except the times the picker handlers already
            // wrote.
            termin.Save();

            // Once the appointment is saved as done, no follow-up appointment is created.
            if(termin.Erledigt)
                return true;

            //-------------------------------------------------
            //periodischeTermine----
            //-------------------------------------------------
            if (cbPeriodisch.Checked)
            {
                // Loads the user's entries on the follow-up date, to compare them with the shifted
                // times of this appointment.
                Tageseinträge tage1 = new Tageseinträge(User.Current, this.datePeriodisch.FenvitoValue.Date, true);

                foreach (Termin termtemp in tage1.TListe)
                {
                    // At the follow-up date, a warning appears only if the other appointment fully
                    // contains this time span and differs in subject, participant type and
                    // participant. Matching entries, such as earlier copies of the same series,
                    // are skipped.
                    if (termtemp.User_ID == termin.User_ID && termtemp.ID != termin.ID && !termtemp.OhneUhrzeit && cbUhrzeit.Checked && termin.TerminBeginn.AddDays(termin.Anzahltage) >= termtemp.TerminBeginn && termin.TerminEnde.AddDays(termin.Anzahltage) <= termtemp.TerminEnde && termtemp.ID != termin.ID && termtemp.Betreff != termin.Betreff && termtemp.TeilnehmerTyp != termin.TeilnehmerTyp && termtemp.TeilnehmerID != termin.TeilnehmerID)
                    {
                        exceptiontext = "Terminüberschneidung";
                        // No returns true here. The main appointment is already saved, so the
                        // dialog closes without creating the follow-up copy.
                        if (MessageBox.Show(Sprachtools.Translate("Der periodische Termin überschneidet sich mit Termin:\n\n'{0}' am {1}\nvon {2} Uhr bis {3} Uhr.\n\nMöchten Sie trotzdem fortfahren?",termtemp.Betreff, termtemp.Datum.Date.ToShortDateString(), termtemp.TerminBeginn.ToShortTimeString(), termtemp.TerminEnde.ToShortTimeString()), exceptiontext, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                        {
                            // User hat Nein geklickt.
                            return true;
                        }
                    }
                }

                // The follow-up appointment is a copy of the saved appointment. Only the period,
                // the start, the end and the reminder are moved. Everything else is taken over
                // unchanged.
                Termin termperiod = new Termin(termin); // Kopieren

                // The copy is marked periodic whatever the source's flags were after copying.
                termperiod.Periodisch = true;
                //Der periodische Termin wird als Folgetermin vom original termin aufgefasst!    

                if (this.dateDatumAm.FenvitoValue != null)
                {
                    if (this.cbPeriodisch.Checked)
                    {
                        TimeSpan timepickerwert = this.datePeriodisch.FenvitoValue.Date - this.dateDatumAm.FenvitoValue.Date;
                        // The same day distance as stored on termin, because both use the same two
                        // picker dates.
                        termperiod.Anzahltage = timepickerwert.Days;
                    }
                }

                // The follow-up date is the appointment date plus the Anzahltage just stored on
                // termin.
                this.datefolgeterm = this.dateDatumAm.FenvitoValue.Date.AddDays(termin.Anzahltage);

                // The start is first only the follow-up date at midnight. Its time of day is added
                // a few lines below.
                termperiod.TerminBeginn = datefolgeterm;

                // Bei der Erinnerung ebenso.
                if (this.dateErinnerung.FenvitoValue != null)
                {
                    // The reminder moves forward by the same number of days as the appointment.
                    // Only the date is taken over here, so the reminder time of day is not carried
                    // into the copy.
                    datefolgeterm = termin.TerminErinnerung.Date.AddDays(termin.Anzahltage);
                    // Only a date is kept, so the copy's reminder falls at midnight of the shifted
                    // day. For example, a reminder on the 1st at 08:00 with a 7-day period becomes
                    // the 8th at 00:00.
                    termperiod.TerminErinnerung = new FenvitoDate(datefolgeterm);
                }

                // The copy gets the original time of day on the new date, so a 09:30 appointment
                // on the 1st with a 7-day period becomes 09:30 on the 8th.
                termperiod.TerminBeginn = termperiod.TerminBeginn.Date.Add(termin.TerminBeginn.TimeOfDay);
                // The end uses the end picker's time of day on the copy's date. For example, an
                // 11:00 end on the 1st with a 7-day period becomes the 8th at 11:00.
                termperiod.TerminEnde = termperiod.TerminBeginn.Date.Add(dateEndeuhrzeit.Value.TimeOfDay);
                // The copy is saved as its own appointment after the original, so a failure here
                // leaves the original already saved.
                termperiod.Save();
            }
            //-------------------------------------------------
            //Ende perodische Termine-----
            //-------------------------------------------------
            return true;
        }

        // Speichert und schließt das Fenster.
        protected override void OnClosing(CancelEventArgs e)
        {
            // The base handler runs first. The save happens only afterwards, and only for an OK
            // result.
            base.OnClosing(e);
            // Any other dialog result closes the window without validating or saving.
            if (DialogResult == DialogResult.OK)
            {
                // Validieren.
                try
                {
                    // A failed validation or a thrown input error cancels the close, so the dialog
                    // stays open with the input kept.
                    if (!base.ValidateAllControls(this))
                    {
                        // Cancelling the close keeps the dialog open with the input as entered.
                        e.Cancel = true;
                        return;
                    }
                    // False means the user declined to save over an overlap, so the dialog stays
                    // open for a change.
                    if (!this.Speichern())
                    {
                        e.Cancel = true;
                    }
                }
                catch (Exception fehler)
                {
                    // The message box uses exceptiontext as its caption, for example
                    // "Eingabefehler" for the input checks that set it.
                    MessageBox.Show(fehler.Message, exceptiontext);
                    e.Cancel = true;
                }

            }
        }

        #endregion

        private void cbOhneUhrzeit_CheckedChanged(object sender, System.EventArgs e)
        {
            // The time pickers are editable only while the appointment has a time.
            this.dateAnfangsuhrzeit.Enabled = this.cbUhrzeit.Checked;
            this.dateEndeuhrzeit.Enabled = this.cbUhrzeit.Checked;

            if (!cbUhrzeit.Checked)
            {
                // Only the picker's date part is kept. The time of day is dropped to midnight.
                DateTime wert = dateAnfangsuhrzeit.Value;
                // Without a time, start and end both move to midnight of the same day, so the
                // appointment has zero length.
                DateTime endwert = new DateTime(wert.Year, dateAnfangsuhrzeit.Value.Month, dateAnfangsuhrzeit.Value.Day, 0, 0, 0);
                dateAnfangsuhrzeit.Value = endwert;
                // After loading, setting the start first raises dateAnfangsuhrzeit_ValueChanged,
                // which shifts the end by the old duration. This line then pulls the end back to
                // midnight, and both handlers store midnight for both values and set
                // datumgeändert.
                dateEndeuhrzeit.Value = endwert;
            }
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Creates the controls, lays them out and wires the handlers. cbErinnerung is checked
        /// before its handler is attached, so that default does not raise
        /// cbErinnerung_CheckedChanged during construction.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TerminDialog));
            this.gbEingabe = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbAbsender = new WindowsControlLibrary.FenvitoTextBox();
            this.datePeriodisch = new WindowsControlLibrary.FenvitoDatePicker();
            this.cbPeriodisch = new WindowsControlLibrary.FenvitoCheckBox();
            this.raÖffentlich = new WindowsControlLibrary.FenvitoRadioButton();
            this.raPrivat = new WindowsControlLibrary.FenvitoRadioButton();
            this.cobPriorität = new WindowsControlLibrary.FenvitoComboBox();
            this.laPriorität = new WindowsControlLibrary.FenvitoLabel();
            this.cbUhrzeit = new System.Windows.Forms.CheckBox();
            this.dateEndeuhrzeit = new WindowsControlLibrary.WinFormsDateTimePicker();
            this.dateAnfangsuhrzeit = new WindowsControlLibrary.WinFormsDateTimePicker();
            this.label4 = new WindowsControlLibrary.FenvitoLabel();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.dateDatumAm = new WindowsControlLibrary.FenvitoDatePicker();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.tbBetreff = new WindowsControlLibrary.FenvitoTextBox();
            this.label7 = new WindowsControlLibrary.FenvitoLabel();
            this.ucProjekt = new ProjektModul.ProjektePicker();
            this.label5 = new WindowsControlLibrary.FenvitoLabel();
            this.cbErledigt = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbErinnerung = new WindowsControlLibrary.FenvitoCheckBox();
            this.gbErinnerung = new System.Windows.Forms.GroupBox();
            this.cbSound = new WindowsControlLibrary.FenvitoCheckBox();
            this.dateUhrzeitErinnerung = new WindowsControlLibrary.WinFormsDateTimePicker();
            this.laUhrzeit = new WindowsControlLibrary.FenvitoLabel();
            this.dateErinnerung = new WindowsControlLibrary.FenvitoDatePicker();
            this.gbTeilnehmer = new System.Windows.Forms.GroupBox();
            this.buTeilnehmeranschriftÜbernehmen = new WindowsControlLibrary.FenvitoButton();
            this.ucTeilnehmer = new Fenvito.Personen.PersonenPicker();
            this.ucAnschrift = new WindowsControlLibrary.AnschriftsFeld();
            this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
            this.tbAnsprechpartner = new WindowsControlLibrary.FenvitoTextBox();
            this.gbNotiz = new System.Windows.Forms.GroupBox();
            this.riTermineText = new WindowsControlLibrary.FenvitoRichTextBox();
            this.ucAufgaben = new ProjektModul.Aufgaben.AufgabenPicker();
            this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gbEingabe.SuspendLayout();
            this.gbErinnerung.SuspendLayout();
            this.gbTeilnehmer.SuspendLayout();
            this.gbNotiz.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbEingabe
            // 
            this.gbEingabe.Controls.Add(this.label3);
            this.gbEingabe.Controls.Add(this.tbAbsender);
            this.gbEingabe.Controls.Add(this.datePeriodisch);
            this.gbEingabe.Controls.Add(this.cbPeriodisch);
            this.gbEingabe.Controls.Add(this.raÖffentlich);
            this.gbEingabe.Controls.Add(this.raPrivat);
            this.gbEingabe.Controls.Add(this.cobPriorität);
            this.gbEingabe.Controls.Add(this.laPriorität);
            this.gbEingabe.Controls.Add(this.cbUhrzeit);
            this.gbEingabe.Controls.Add(this.dateEndeuhrzeit);
            this.gbEingabe.Controls.Add(this.dateAnfangsuhrzeit);
            this.gbEingabe.Controls.Add(this.label4);
            this.gbEingabe.Controls.Add(this.label2);
            this.gbEingabe.Controls.Add(this.dateDatumAm);
            this.gbEingabe.Controls.Add(this.label1);
            this.gbEingabe.Controls.Add(this.tbBetreff);
            this.gbEingabe.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbEingabe.Location = new System.Drawing.Point(0, 0);
            this.gbEingabe.Name = "gbEingabe";
            this.gbEingabe.Size = new System.Drawing.Size(692, 107);
            this.gbEingabe.TabIndex = 0;
            this.gbEingabe.TabStop = false;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 108);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(71, 18);
            this.label3.TabIndex = 20;
            this.label3.Text = "Absender";
            this.label3.Visible = false;
            // 
            // tbAbsender
            // 
            this.tbAbsender.BackColor = System.Drawing.Color.Beige;
            this.tbAbsender.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAbsender.Location = new System.Drawing.Point(96, 105);
            this.tbAbsender.Name = "tbAbsender";
            this.tbAbsender.Protected = true;
            this.tbAbsender.ReadOnly = true;
            this.tbAbsender.Size = new System.Drawing.Size(264, 21);
            this.tbAbsender.TabIndex = 19;
            this.tbAbsender.TabStop = false;
            this.tbAbsender.Visible = false;
            // 
            // datePeriodisch
            // 
            this.datePeriodisch.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.datePeriodisch.Location = new System.Drawing.Point(592, 76);
            this.datePeriodisch.Name = "datePeriodisch";
            this.datePeriodisch.Size = new System.Drawing.Size(86, 21);
            this.datePeriodisch.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.datePeriodisch.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);

            this.datePeriodisch.TabIndex = 11;
            // 
            // cbPeriodisch
            // 
            this.cbPeriodisch.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cbPeriodisch.Location = new System.Drawing.Point(448, 76);
            this.cbPeriodisch.Name = "cbPeriodisch";
            this.cbPeriodisch.Size = new System.Drawing.Size(138, 21);
            this.cbPeriodisch.TabIndex = 10;
            this.cbPeriodisch.Text = "Periodischer Termin";
            this.cbPeriodisch.CheckedChanged += new System.EventHandler(this.cbPeriodisch_CheckedChanged);
            // 
            // raÖffentlich
            // 
            this.raÖffentlich.Location = new System.Drawing.Point(600, 44);
            this.raÖffentlich.Name = "raÖffentlich";
            this.raÖffentlich.Size = new System.Drawing.Size(78, 21);
            this.raÖffentlich.TabIndex = 9;
            this.raÖffentlich.Text = "Öffentlich";
            // 
            // raPrivat
            // 
            this.raPrivat.Checked = true;
            this.raPrivat.Location = new System.Drawing.Point(512, 44);
            this.raPrivat.Name = "raPrivat";
            this.raPrivat.Size = new System.Drawing.Size(59, 21);
            this.raPrivat.TabIndex = 8;
            this.raPrivat.TabStop = true;
            this.raPrivat.Text = "Privat";
            // 
            // cobPriorität
            // 
            this.cobPriorität.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobPriorität.Location = new System.Drawing.Point(96, 76);
            this.cobPriorität.Name = "cobPriorität";
            this.cobPriorität.Size = new System.Drawing.Size(96, 23);
            this.cobPriorität.TabIndex = 5;
            // 
            // laPriorität
            // 
            this.laPriorität.Location = new System.Drawing.Point(8, 76);
            this.laPriorität.Name = "laPriorität";
            this.laPriorität.Size = new System.Drawing.Size(52, 21);
            this.laPriorität.TabIndex = 18;
            this.laPriorität.Text = "Priorität";
            this.laPriorität.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbUhrzeit
            // 
            this.cbUhrzeit.Location = new System.Drawing.Point(208, 44);
            this.cbUhrzeit.Name = "cbUhrzeit";
            this.cbUhrzeit.Size = new System.Drawing.Size(72, 21);
            this.cbUhrzeit.TabIndex = 3;
            this.cbUhrzeit.Text = "Uhrzeit";
            this.cbUhrzeit.CheckedChanged += new System.EventHandler(this.cbOhneUhrzeit_CheckedChanged);
            // 
            // dateEndeuhrzeit
            // 
            this.dateEndeuhrzeit.CustomFormat = "HH:mm 'Uhr'";
            this.dateEndeuhrzeit.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateEndeuhrzeit.Location = new System.Drawing.Point(280, 76);
            this.dateEndeuhrzeit.Name = "dateEndeuhrzeit";
            this.dateEndeuhrzeit.ShowUpDown = true;
            this.dateEndeuhrzeit.Size = new System.Drawing.Size(80, 21);
            this.dateEndeuhrzeit.TabIndex = 4;
            this.dateEndeuhrzeit.ValueChanged += new System.EventHandler(this.dateEndeuhrzeit_ValueChanged);
            // 
            // dateAnfangsuhrzeit
            // 
            this.dateAnfangsuhrzeit.CustomFormat = "HH:mm 'Uhr'";
            this.dateAnfangsuhrzeit.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateAnfangsuhrzeit.Location = new System.Drawing.Point(280, 44);
            this.dateAnfangsuhrzeit.Name = "dateAnfangsuhrzeit";
            this.dateAnfangsuhrzeit.ShowUpDown = true;
            this.dateAnfangsuhrzeit.Size = new System.Drawing.Size(80, 21);
            this.dateAnfangsuhrzeit.TabIndex = 2;
            this.dateAnfangsuhrzeit.ValueChanged += new System.EventHandler(this.dateAnfangsuhrzeit_ValueChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(224, 76);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(50, 21);
            this.label4.TabIndex = 17;
            this.label4.Text = "Endzeit";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(46, 21);
            this.label2.TabIndex = 15;
            this.label2.Text = "Datum";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateDatumAm
            // 
            this.dateDatumAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateDatumAm.Location = new System.Drawing.Point(96, 44);
            this.dateDatumAm.Name = "dateDatumAm";
            this.dateDatumAm.Size = new System.Drawing.Size(86, 21);
            this.dateDatumAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateDatumAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateDatumAm.TabIndex = 1;
            this.dateDatumAm.ContentChanged += new System.EventHandler(this.dateDatumAm_Changed);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 21);
            this.label1.TabIndex = 14;
            this.label1.Text = "Betreff";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBetreff
            // 
            this.tbBetreff.BackColor = System.Drawing.SystemColors.Window;
            this.tbBetreff.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBetreff.Location = new System.Drawing.Point(96, 16);
            this.tbBetreff.Name = "tbBetreff";
            this.tbBetreff.Size = new System.Drawing.Size(584, 21);
            this.tbBetreff.TabIndex = 0;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 16);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(49, 21);
            this.label7.TabIndex = 21;
            this.label7.Text = "Projekt";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucProjekt
            // 
            this.ucProjekt.Location = new System.Drawing.Point(96, 16);
            this.ucProjekt.Name = "ucProjekt";
            this.ucProjekt.Size = new System.Drawing.Size(584, 21);
            this.ucProjekt.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(0, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(100, 23);
            this.label5.TabIndex = 0;
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbErledigt
            // 
            this.cbErledigt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbErledigt.Location = new System.Drawing.Point(8, 626);
            this.cbErledigt.Name = "cbErledigt";
            this.cbErledigt.Size = new System.Drawing.Size(113, 21);
            this.cbErledigt.TabIndex = 4;
            this.cbErledigt.Text = "Termin erledigt";
            // 
            // cbErinnerung
            // 
            this.cbErinnerung.Checked = true;
            this.cbErinnerung.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbErinnerung.Location = new System.Drawing.Point(8, 16);
            this.cbErinnerung.Name = "cbErinnerung";
            this.cbErinnerung.Size = new System.Drawing.Size(89, 21);
            this.cbErinnerung.TabIndex = 0;
            this.cbErinnerung.Text = "Erinnerung";
            this.cbErinnerung.CheckedChanged += new System.EventHandler(this.cbErinnerung_CheckedChanged);
            // 
            // gbErinnerung
            // 
            this.gbErinnerung.Controls.Add(this.cbSound);
            this.gbErinnerung.Controls.Add(this.dateUhrzeitErinnerung);
            this.gbErinnerung.Controls.Add(this.laUhrzeit);
            this.gbErinnerung.Controls.Add(this.dateErinnerung);
            this.gbErinnerung.Controls.Add(this.cbErinnerung);
            this.gbErinnerung.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbErinnerung.Location = new System.Drawing.Point(0, 363);
            this.gbErinnerung.Name = "gbErinnerung";
            this.gbErinnerung.Size = new System.Drawing.Size(692, 48);
            this.gbErinnerung.TabIndex = 1;
            this.gbErinnerung.TabStop = false;
            // 
            // cbSound
            // 
            this.cbSound.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cbSound.Location = new System.Drawing.Point(400, 16);
            this.cbSound.Name = "cbSound";
            this.cbSound.Size = new System.Drawing.Size(64, 21);
            this.cbSound.TabIndex = 3;
            this.cbSound.Text = "Sound";
            // 
            // dateUhrzeitErinnerung
            // 
            this.dateUhrzeitErinnerung.CalendarFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateUhrzeitErinnerung.CustomFormat = "HH:mm 'Uhr'";
            this.dateUhrzeitErinnerung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateUhrzeitErinnerung.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateUhrzeitErinnerung.Location = new System.Drawing.Point(280, 16);
            this.dateUhrzeitErinnerung.Name = "dateUhrzeitErinnerung";
            this.dateUhrzeitErinnerung.ShowUpDown = true;
            this.dateUhrzeitErinnerung.Size = new System.Drawing.Size(80, 21);
            this.dateUhrzeitErinnerung.TabIndex = 2;
            this.dateUhrzeitErinnerung.Value = new System.DateTime(2005, 6, 15, 9, 1, 27, 796);
            // 
            // laUhrzeit
            // 
            this.laUhrzeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.laUhrzeit.Location = new System.Drawing.Point(224, 17);
            this.laUhrzeit.Name = "laUhrzeit";
            this.laUhrzeit.Size = new System.Drawing.Size(48, 21);
            this.laUhrzeit.TabIndex = 6;
            this.laUhrzeit.Text = "Uhrzeit";
            this.laUhrzeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateErinnerung
            // 
            this.dateErinnerung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateErinnerung.Location = new System.Drawing.Point(96, 16);
            this.dateErinnerung.Name = "dateErinnerung";
            this.dateErinnerung.Size = new System.Drawing.Size(86, 21);
            this.dateErinnerung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateErinnerung.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateErinnerung.TabIndex = 1;
            // 
            // gbTeilnehmer
            // 
            this.gbTeilnehmer.Controls.Add(this.buTeilnehmeranschriftÜbernehmen);
            this.gbTeilnehmer.Controls.Add(this.ucTeilnehmer);
            this.gbTeilnehmer.Controls.Add(this.ucAnschrift);
            this.gbTeilnehmer.Controls.Add(this.fenvitoLabel2);
            this.gbTeilnehmer.Controls.Add(this.tbAnsprechpartner);
            this.gbTeilnehmer.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbTeilnehmer.Location = new System.Drawing.Point(0, 107);
            this.gbTeilnehmer.Name = "gbTeilnehmer";
            this.gbTeilnehmer.Size = new System.Drawing.Size(692, 176);
            this.gbTeilnehmer.TabIndex = 2;
            this.gbTeilnehmer.TabStop = false;
            // 
            // buTeilnehmeranschriftÜbernehmen
            // 
            this.buTeilnehmeranschriftÜbernehmen.Image = ((System.Drawing.Image)(resources.GetObject("buTeilnehmeranschriftÜbernehmen.Image")));
            this.buTeilnehmeranschriftÜbernehmen.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buTeilnehmeranschriftÜbernehmen.Location = new System.Drawing.Point(536, 47);
            this.buTeilnehmeranschriftÜbernehmen.Name = "buTeilnehmeranschriftÜbernehmen";
            this.buTeilnehmeranschriftÜbernehmen.Size = new System.Drawing.Size(144, 23);
            this.buTeilnehmeranschriftÜbernehmen.TabIndex = 29;
            this.buTeilnehmeranschriftÜbernehmen.Text = "Adresse übernehmen";
            this.buTeilnehmeranschriftÜbernehmen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip.SetToolTip(this.buTeilnehmeranschriftÜbernehmen, "Übernimmt die Adresse dieses Teilnehmers als Veranstaltungsort in den Termin");
            this.buTeilnehmeranschriftÜbernehmen.Click += new System.EventHandler(this.buTeilnehmeranschriftÜbernehmen_Click);
            // 
            // ucTeilnehmer
            // 
            this.ucTeilnehmer.Ansprechpartner = null;
            this.ucTeilnehmer.AnsprechpartnerID = 0;
            this.ucTeilnehmer.Location = new System.Drawing.Point(8, 16);
            this.ucTeilnehmer.Name = "ucTeilnehmer";
            this.ucTeilnehmer.Size = new System.Drawing.Size(672, 23);
            this.ucTeilnehmer.TabIndex = 28;
            this.ucTeilnehmer.AuswahlGeändert += new System.EventHandler(this.ucTeilnehmer_AuswahlGeändert);
            // 
            // ucAnschrift
            // 
            this.ucAnschrift.Location = new System.Drawing.Point(8, 80);
            this.ucAnschrift.Name = "ucAnschrift";
            this.ucAnschrift.Size = new System.Drawing.Size(672, 87);
            this.ucAnschrift.TabIndex = 19;
            // 
            // fenvitoLabel2
            // 
            this.fenvitoLabel2.Location = new System.Drawing.Point(8, 48);
            this.fenvitoLabel2.Name = "fenvitoLabel2";
            this.fenvitoLabel2.Size = new System.Drawing.Size(71, 21);
            this.fenvitoLabel2.TabIndex = 21;
            this.fenvitoLabel2.Text = "Ansprechp.";
            this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbAnsprechpartner
            // 
            this.tbAnsprechpartner.BackColor = System.Drawing.Color.Beige;
            this.tbAnsprechpartner.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAnsprechpartner.Location = new System.Drawing.Point(96, 48);
            this.tbAnsprechpartner.Name = "tbAnsprechpartner";
            this.tbAnsprechpartner.Protected = true;
            this.tbAnsprechpartner.ReadOnly = true;
            this.tbAnsprechpartner.Size = new System.Drawing.Size(432, 21);
            this.tbAnsprechpartner.TabIndex = 0;
            this.tbAnsprechpartner.TabStop = false;
            // 
            // gbNotiz
            // 
            this.gbNotiz.Controls.Add(this.riTermineText);
            this.gbNotiz.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbNotiz.Location = new System.Drawing.Point(0, 411);
            this.gbNotiz.Name = "gbNotiz";
            this.gbNotiz.Size = new System.Drawing.Size(692, 206);
            this.gbNotiz.TabIndex = 1001;
            this.gbNotiz.TabStop = false;
            this.gbNotiz.Text = "Termindaten";
            // 
            // riTermineText
            // 
            this.riTermineText.AcceptsTab = true;
            this.riTermineText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.riTermineText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.riTermineText.HideSelection = false;
            this.riTermineText.Location = new System.Drawing.Point(3, 17);
            this.riTermineText.Name = "riTermineText";
            this.riTermineText.Protected = false;
            this.riTermineText.Size = new System.Drawing.Size(686, 186);
            this.riTermineText.TabIndex = 0;
            this.riTermineText.TabStop = false;
            this.riTermineText.Text = "";
            // 
            // ucAufgaben
            // 
            this.ucAufgaben.Location = new System.Drawing.Point(96, 48);
            this.ucAufgaben.Name = "ucAufgaben";
            this.ucAufgaben.Size = new System.Drawing.Size(584, 21);
            this.ucAufgaben.TabIndex = 29;
            // 
            // fenvitoLabel1
            // 
            this.fenvitoLabel1.Location = new System.Drawing.Point(8, 48);
            this.fenvitoLabel1.Name = "fenvitoLabel1";
            this.fenvitoLabel1.Size = new System.Drawing.Size(54, 21);
            this.fenvitoLabel1.TabIndex = 21;
            this.fenvitoLabel1.Text = "Aufgabe";
            this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.ucProjekt);
            this.groupBox1.Controls.Add(this.fenvitoLabel1);
            this.groupBox1.Controls.Add(this.ucAufgaben);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 283);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(692, 80);
            this.groupBox1.TabIndex = 30;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Zugeordnet zu";
            // 
            // TerminDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(692, 657);
            this.Controls.Add(this.cbErledigt);
            this.Controls.Add(this.gbNotiz);
            this.Controls.Add(this.gbErinnerung);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gbTeilnehmer);
            this.Controls.Add(this.gbEingabe);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TerminDialog";
            this.Text = "Termin";
            this.Controls.SetChildIndex(this.gbEingabe, 0);
            this.Controls.SetChildIndex(this.gbTeilnehmer, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.gbErinnerung, 0);
            this.Controls.SetChildIndex(this.gbNotiz, 0);
            this.Controls.SetChildIndex(this.cbErledigt, 0);
            this.gbEingabe.ResumeLayout(false);
            this.gbEingabe.PerformLayout();
            this.gbErinnerung.ResumeLayout(false);
            this.gbTeilnehmer.ResumeLayout(false);
            this.gbTeilnehmer.PerformLayout();
            this.gbNotiz.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call, never from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base class disposes the controls themselves.
            base.Dispose(disposing);
        }

        private void buTeilnehmeranschriftÜbernehmen_Click(object sender, EventArgs e)
        {
            // Stays null when the picker has neither a person nor a contact person, and then the
            // address is left untouched.
            IPerson kontakt = null;

            // With a contact person entered, that person's address is used. Otherwise the
            // participant's own address is used.
            if (this.tbAnsprechpartner.Text == "")
            {
                // An empty contact field means no contact person is shown, so the participant's
                // own address is used.
                kontakt = this.ucTeilnehmer.Person;
            }

            if (this.tbAnsprechpartner.Text != "")
            {
                kontakt = this.ucTeilnehmer.Ansprechpartner;
            }

            // Without a selected person or contact the click does nothing.
            if (kontakt != null)
            {
                
                // The contact's address values are copied into the address object the field
                // already holds, and not into a new one.
                this.ucAnschrift.Anschrift.Übernehmen(kontakt.Kontaktdaten.Anschrift);
                // The address is assigned back to the field itself so that it shows the values
                // just copied in.
                this.ucAnschrift.Anschrift = this.ucAnschrift.Anschrift;
            }
        }

        private void ucTeilnehmer_AuswahlGeändert(object sender, EventArgs e)
        {
            // Keeps the read-only contact field in step with the participant picker.
            // buTeilnehmeranschriftÜbernehmen_Click uses that field's text to choose which address
            // to copy.
            if (this.ucTeilnehmer.Ansprechpartner == null)
            {
                this.tbAnsprechpartner.Text = Sprachtools.Translate("");
            }
            else
            {
              // The full name shown here is only for display. The contact's ID is read from the
              // picker in Speichern.
              this.tbAnsprechpartner.Text = this.ucTeilnehmer.Ansprechpartner.VollName;
            }
        }

        /// <summary>
        /// Raised when the date picker content changes. After loading, any date edit forces the
        /// overlap check in Speichern even for an existing appointment. Changes made while
        /// MaskenLaden fills the mask are ignored.
        /// </summary>
        private void dateDatumAm_Changed(object sender, EventArgs e)
        {
            if (geladen)
                datumgeändert = true;
        }
    }
}
