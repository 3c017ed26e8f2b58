/*
 * Puts the form's tab pages into read-only mode according to the current user's role. Each method
 * first adjusts the buttons for the search panel's active list view and the edit button. Then, if
 * the user lacks Change permission for aktRolle, it sets Protected on that tab's input controls.
 */
using System.Windows.Forms;
using WindowsControlLibrary;
using Benutzerverwaltung;
using FormularModul;
using Unternehmensstruktur;

namespace PersonalModul
{
    public partial class PersonalFormular : FenvitoBaseForm
    {
        protected void tabPageDokumenteSchreibgeschützt()
        {
            // Runs before the permission check and for every user, including those who may edit.
            ButtonsAnpassen(ucSuchPanel.ActiveListView, buBearbeiten);
            if (!User.Current.RolePermission(aktRolle, CallaTia.RoleAccess.Change))
            {
                // Locks both the document control and its text box.
                docControl1.Protected = true;
                tbText.Protected = true;
            }
        }

        protected void tabPageKontakteSchreibgeschützt()
        {
            ButtonsAnpassen(ucSuchPanel.ActiveListView, buBearbeiten);
            // The controls are reached through IProtectableControl. The cast throws
            // InvalidCastException if a control does not implement it.
            if (!User.Current.RolePermission(aktRolle, CallaTia.RoleAccess.Change))
            {
                ((IProtectableControl)ucTermine).Protected = true;
                ((IProtectableControl)objKontakte).Protected = true;
            }
        }

        protected void tabPageZeiterfassungSchreibgeschützt()
        {
            ButtonsAnpassen(ucSuchPanel.ActiveListView, buBearbeiten);
            if (!User.Current.RolePermission(aktRolle, CallaTia.RoleAccess.Change))
            {
                // Qualifications, shift models, overtime and shift type are locked together in one
                // block.
                lvQualifikation.Protected = true;
                lvSchichtModell.Protected = true;
                tbÜberstunden.Protected = true;
                cobSchichtArt.Protected = true;
                ucSM.Protected = true;
            }

        }

        protected void tabPagePersonalSchreibgeschützt()
        {
            ButtonsAnpassen(ucSuchPanel.ActiveListView, buBearbeiten);
            if (!User.Current.RolePermission(aktRolle, CallaTia.RoleAccess.Change))
            {
                // A field added to this tab stays editable for users without Change permission
                // unless it is also listed here.
                ucKategorienListe.Protected = true;
                tbEmail.Protected = true;
                cobPagerVorw.Protected = true;
                cobFaxVorw.Protected = true;
                cobHandyVorw.Protected = true;
                cobVorw.Protected = true;
                tbPager.Protected = true;
                tbHandy.Protected = true;
                tbFax.Protected = true;
                tbTel.Protected = true;
                linkEmail.Protected = true;
                ucBereich.Protected = true;
                cbPPS.Protected = true;
                tbPersonalNummer.Protected = true;
                tbMatchcode.Protected = true;
                passbild.Protected = true;
                cobPersonenGruppe.Protected = true;
                cobFunktion.Protected = true;
                cobTitel.Protected = true;
                cobAnrede.Protected = true;
                tbVorname.Protected = true;
                tbNachname.Protected = true;
            }

        }
    }
}
