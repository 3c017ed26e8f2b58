/*
 * Dialog for choosing a cash book and either opening a new cash session for it or continuing its
 * current one. When a cash book is picked, the dialog shows that book's end balance as the opening
 * balance and shows the name of its current session. Closing with OK checks the input, then
 * creates or reuses the Kassenblatt, saves it and recalculates it together with its cash book. The
 * caller reads the result from Kassensitzung.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Fenvito.Data;
using Fenvito.Globalization;
using Benutzerverwaltung;
using BuchungModul;
using VerkaufsModul;
using WindowsControlLibrary;

namespace BelegeModul.Kasse {
    public partial class KassensitzungEröffnenDlg : FenvitoDialog {
        private Kassenblatt sitzung;

        public KassensitzungEröffnenDlg() {
            InitializeComponent();

            tbKassierer.Text = User.Current.VollName;
            // Date and time come from the database connection rather than the local clock. This
            // text also becomes part of a new session's name.
            tbStart.Text = Sprachtools.Translate("{0}, {1}", User.Current.Datenbankverbindung.GetDateTime().ToShortDateString(), User.Current.Datenbankverbindung.GetDateTime().ToShortTimeString());
        }

        /// <summary>
        /// Stays null until an OK close has reached the session step in OnClosing.
        /// </summary>
        public Kassenblatt Kassensitzung {
            get { return sitzung; }
        }

        private void buVorlagebeleg_Click(object sender, System.EventArgs e) {
            if (ucKassenbuch.Kassenbuch == null) {
                FenvitoEvents.Notification(Sprachtools.Translate("Bitte wählen Sie zuerst ein Kassenbuch aus."));
                return;
            }

            try {
                // Edits the selected book's template receipt. Only ApplicationException is caught
                // and shown; other exceptions propagate.
                using (var dlg = new VerkaufsBelegEditFormular(ucKassenbuch.Kassenbuch.VorlageBeleg)) {
                    dlg.ShowDialog();
                }
            } catch (ApplicationException ex) {
                FenvitoEvents.Notification(ex);
            }
        }

        protected override void OnClosing(CancelEventArgs e) {
            base.OnClosing(e);

            // Checks run only for OK. Setting e.Cancel keeps the dialog open, and the checks run
            // in order: first a cash book, then a business partner on its template.
            if (DialogResult == DialogResult.OK) {
                // Prüfen ob Daten korrekt eingegeben wurden
                if (ucKassenbuch.Kassenbuch == null) {
                    FenvitoEvents.Notification(Sprachtools.Translate("Sie müssen ein Kassenbuch auswählen"));
                    e.Cancel = true;
                    return;
                }
                
                if (ucKassenbuch.Kassenbuch.VorlageBeleg.Geschäftspartner == null) {
                    FenvitoEvents.Notification(Sprachtools.Translate("Bitte bearbeiten Sie den Vorlagebeleg und tragen Sie einen Geschäftspartner ein"));
                    e.Cancel = true;
                    return;
                }

                // A book with a current session has that session continued; otherwise a new sheet
                // is created for the current user.
                if (ucKassenbuch.Kassenbuch.GetAktuelleSitzung() == null) { 
                    // Neue Kassensitzung erstellen und speichern
                    this.sitzung = new Kassenblatt(User.Current, ucKassenbuch.Kassenbuch);
                }
                else {
                    // Sitzung ist vorhanden
                    this.sitzung = ucKassenbuch.Kassenbuch.GetAktuelleSitzung();
                }

                // The book enters edit mode before the sheet. The sheet is saved before its
                // balances and the totals are recalculated. The sheet leaves edit mode before the
                // book is saved. An ApplicationException cancels the close, but sitzung keeps its
                // assignment.
                try {
                    sitzung.Kassenbuch.QueryEditmode();
                    this.sitzung.QueryEditmode();
                    // a new sheet's name, once QueryEditmode has read its row (inserted without one) again
                    if (this.sitzung.IsNew)
                        this.sitzung.Bezeichnung = "Kassensitzung " + tbKassierer.Text + ", " + tbStart.Text;
                    // The value comes from the read-only field that AuswahlGeändert fills with the
                    // book's Endbestand.
                    this.sitzung.Anfangsbestand = tbAnfangsbestand.Value;
                    this.sitzung.Save();
                    this.sitzung.BeständeAktualisieren();
                    sitzung.Kassenbuch.Ausrechnen_Kassenbuch();
                    this.sitzung.Ausrechnen_Kassenblatt();
                    this.sitzung.LeaveEditmode();
                    sitzung.Kassenbuch.Save();
                    sitzung.Kassenbuch.LeaveEditmode();
                } catch (ApplicationException ex) {
                    FenvitoEvents.Notification(ex);
                    e.Cancel = true;
                }
            }
        }

        
        /// <summary>
        /// A selection of null leaves both fields unchanged.
        /// </summary>
        private void ucKassenbuch_AuswahlGeändert(object sender, EventArgs e) {
            if (ucKassenbuch.Kassenbuch != null) {
                // For example, an Endbestand of 150.00 shows 150.00 as Kasseninhalt.
                tbAnfangsbestand.Value = ucKassenbuch.Kassenbuch.Endbestand;

                if (ucKassenbuch.Kassenbuch.GetAktuelleSitzung() != null) {
                    tbSitzung.Text = ucKassenbuch.Kassenbuch.GetAktuelleSitzung().Bezeichnung;
                } else {
                    tbSitzung.Text = Sprachtools.Translate("Neue Sitzung erstellen");
                }
            }
        }
    }
}
