/*
 * Creates cash receipts one after another for a given cash session (Kassenblatt) and opens each in
 * an edit form. Start calls NeuenBelegBearbeiten, which gets a receipt from BelegErzeugen and
 * shows it in a KassenBelegEditFormular as an MDI child. When that form closes, f_Closed either
 * opens the next receipt or deletes the receipt of the closed form.
 */
using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using BuchungModul;
using Fenvito.Globalization;
using VerkaufsModul;
using WindowsControlLibrary;

namespace BelegeModul.Kasse {
    public class KassenbelegErstellung {
        private Kassenblatt sitzung;

        public KassenbelegErstellung(Kassenblatt sitzung) {
            this.sitzung = sitzung;
        }

        public void Start() {
            NeuenBelegBearbeiten();
        }

        public IBeleg BelegErzeugen() {
            var buerzeuger = new Belegüberführung();
            IBeleg beleg = Belege.BelegErzeugen(User.Current, BelegTyp.KassenBon);
            // Runs an Einkommen transfer from the session cash book's VorlageBeleg into the new
            // receipt, so each receipt is built from that template. Barzahlung is set only after
            // the transfer has run.
            buerzeuger.ÜberführungStarten(null, sitzung.Kassenbuch.VorlageBeleg, ÜberführungsTyp.Einkommen, beleg, false, true);
            beleg.Barzahlung = true;
            return beleg;
        }

        /// <summary>
        /// neuen Beleg erstellen
        /// </summary>
        public void NeuenBelegBearbeiten() {
            IBeleg beleg = BelegErzeugen();
            KassenBelegEditFormular dlg = new KassenBelegEditFormular(beleg, sitzung);
            MdiHelper.AddChild(dlg);
            // The handler is attached after the form is shown, and each new form gets its own
            // subscription.
            dlg.Closed += f_Closed;
        }

        private void f_Closed(object sender, System.EventArgs e) {
            KassenBelegEditFormular dlg = (KassenBelegEditFormular)sender;

            // When the form asks for another receipt, a new form opens and the closed receipt is
            // not deleted. Otherwise the closed form's receipt is deleted unless it is already
            // marked as deleted.
            if (dlg.NeuenBonErstellen) {
                this.NeuenBelegBearbeiten();
            } else {
                if (!dlg.Beleg.IsDeleted) {
                    dlg.Beleg.Delete();
                }
            }
        }
    }
}
