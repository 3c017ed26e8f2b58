/*
 * Event handlers for the technology edit form that save on focus loss, change the technology
 * number with rollback, open linked technologies in new forms, toggle the scrap basis, and adjust
 * layout on resize. They share aktTechnologie and the flags speichernEnabled, isLoading and
 * OnBezugAusschussChanged_Active. The focus-loss handlers only save in edit mode, which
 * control_ContentChanged requests on the first content change.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary;


using PPS.Planung.Technologien.Druckoptionen;

namespace PPS.Planung.Technologien
{
    public partial class TechnologieEditForm : FenvitoBaseForm
    {
       
        /// <summary>
        /// Values are numbered explicitly, so reordering the members does not change their numbers.
        /// </summary>
        private enum Positionsart
        {
            EigenleistungRessource = 0,
            Material = 1,
            Baugruppe = 2,
            Arbeitsgang = 3,
            Fremdleistung = 4
        }

        private void cobStatus_LostFocus(object sender, System.EventArgs e)
        {
            if (this.aktTechnologie.Editiermodus)
            {
                // speichernEnabled works as a one-shot skip: when false, this focus loss does not
                // save and the flag is reset, so the next one saves again.
                if(speichernEnabled)
                    this.Speichern();
                else
                    speichernEnabled = true;
            }
        }

        private void tbNummer_Validating(object sender, CancelEventArgs e)
        {
            if (aktTechnologie.IsDeleted)
                return;
            
            // The number is only changed when the default variant has a running-number object;
            // otherwise the edited text is not applied.
            if(aktTechnologie.BasisArtikel.DefaultVariante.LaufendeNummer != null)
            {
                string newNr = tbNummer.Text;
                string oldTechNr = this.aktTechnologie.TechnologieNummer;
                string oldArtikelNr = this.aktTechnologie.BasisArtikel.DefaultVariante.Artikelnummer;
                // Both numbers are set before Save so they stay identical; if Save throws, both
                // are restored and the text box is reset, so nothing is left half-changed.
                this.aktTechnologie.TechnologieNummer = newNr;
                this.aktTechnologie.BasisArtikel.DefaultVariante.Artikelnummer = newNr;
                try
                {
                    this.aktTechnologie.BasisArtikel.DefaultVariante.LaufendeNummer.Save(newNr);
                }
                catch (Exception ex)
                {
                    this.aktTechnologie.TechnologieNummer = oldTechNr;
                    this.aktTechnologie.BasisArtikel.DefaultVariante.Artikelnummer = oldArtikelNr;
                    MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    tbNummer.Text = oldTechNr;
                }
                // Runs after success and after rollback. e.Cancel is never set, so focus may leave
                // even after an error.
                this.UpdateButtons();
            }
        }

        private void tbBezeichnung_Validating(object sender, CancelEventArgs e)
        {
            if (aktTechnologie != null)
            {
                aktTechnologie.Bezeichnung = tbBezeichnung.Text;
                this.UpdateButtons();
            }

        }

        private void OnTechTreeViewMoveUp(object sender, System.EventArgs e)
        {
            tlvArbeitsgänge.MoveItem(true);
        }

        private void OnTechTreeViewMoveDown(object sender, System.EventArgs e)
        {
            tlvArbeitsgänge.MoveItem(false);
        }



        private void control_ContentChanged(object sender, EventArgs e)
        {
            // Only asks for edit mode when not already in it, so repeated changes do not query
            // again.
            if (aktTechnologie != null && ! aktTechnologie.Editiermodus)
                aktTechnologie.QueryEditmode();
        }

        private void control_Leave(object sender, System.EventArgs e)
        {
            if (aktTechnologie != null && aktTechnologie.Editiermodus)
            {
                if (speichernEnabled)
                    Speichern();
                else
                    speichernEnabled = true;
            }
        }

        private void tlvBaugruppenhierarchie_ItemActivate(object sender, System.EventArgs e)
        {
            if (sender is TreeListView && ((TreeListView)sender).SelectedItems.Count > 0)
            {
                TreeListViewItem activatedItem = ((TreeListView)sender).SelectedItems[0];
                activatedItem.ExpandAll();
                // Tag holds the technology ID; 0 marks an item with nothing to open.
                int technologieId = (int)activatedItem.Tag;
                if (technologieId == 0)
                    return;

                TechnologieInNeuemEditFormÖffnen(new Technologie(technologieId));
            }
        }

        private void lvKopien_ItemActivate(object sender, System.EventArgs e)
        {
            if (this.lvKopien.SelectedItems.Count <= 0)
                return;
            int techId = (int)this.lvKopien.SelectedItems[0].Tag;
            // Skips the technology already open in this form and items with ID 0.
            if (this.aktTechnologie.ID == techId || techId == 0)
                return;

            TechnologieInNeuemEditFormÖffnen(new Technologie(techId));

        }

        /// <summary>
        /// Festlegen, ob Prozentzahl sich auf Produktionsmenge bezieht oder nicht
        /// </summary>
        private void OnBezugAusschussChanged(object sender, System.EventArgs e)
        {
            // Guard flag against re-entry: it is cleared while the property is set, so change
            // events raised meanwhile return at once. The finally block re-arms it even if the
            // setter throws.
            if (this.aktTechnologie == null || ! this.OnBezugAusschussChanged_Active)
                return;
            try
            {
                this.OnBezugAusschussChanged_Active = false;
                this.aktTechnologie.AusschussNachProduktionsmenge = this.rbAusBezProdmenge.Checked;
            }
            finally
            {
                this.OnBezugAusschussChanged_Active = true;
            }
        }

        private void TechnologieEditForm_Resize(object sender, System.EventArgs e)
        {
            // Shrinks the detail panel to 47 px when the list gets below 200 px; nothing here
            // enlarges it again.
            if (this.tcListview.Height < 200)
                this.techPosDetailInfoPanel.Height = 47;
           
        }

        private void tabSprachenKurztext_Leave(object sender, System.EventArgs e)
        {
            // Saves only for a stored technology (ID > 0) with modified text, and never while the
            // form is loading.
            if (!this.isLoading && this.aktTechnologie != null && this.aktTechnologie.ID > 0 && this.aktTechnologie.KurzBeschreibung.Modified)
            {
                this.tabSprachenKurztext.Speichern();
            }
        }

        private void tabSprachenLangtext_Leave(object sender, System.EventArgs e)
        {
            if (!this.isLoading && this.aktTechnologie != null && this.aktTechnologie.ID > 0 && this.aktTechnologie.LangBeschreibung.Modified )
            {
                this.tabSprachenLangtext.Speichern();
            }
        }

        /// <summary>
        /// Anpassung beim Verkleinern des Bereichs
        /// </summary>
        private void tcHeader_Resize(object sender, System.EventArgs e)
        {
            if (this.gbÜberführung.Width < 550)
            {
                // The checkbox takes the width left after 550 px and the splitter, e.g. client
                // width 900 and splitter 100 give 900 - 550 - 100 = 250.
                this.techPrintCheckBox1.Width = this.tcHeader.ClientSize.Width - 550 - this.splitDruck.Width;
            }
        }
    }//end class TechnologieEditForm
}//end namespace
