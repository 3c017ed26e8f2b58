/*
 * Keeps two parallel quantity-tier lists in step and shows the calculation results of the selected
 * tier in the result lists. It loads the surcharge rates from Kalkulationssteuerung into a shared
 * array zs and its list view. After a rate is edited in a dialog, or the special direct costs are
 * changed, it re-runs Kalkulieren on every tier in kalkMengStaffelCollection and then refreshes
 * the tier list through UpdateLvMengStaffel. The rates are read from zs by position, so the order
 * of that array decides which overhead rate each value becomes. It also opens a detail dialog for
 * a calculation row and releases the designer components on dispose.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using NPlot.Windows;
using Fenvito.Globalization;
using PPS.Enumerations;
using PPS.Planung.Technologien.Kalkulation2;
using PPS.Planung.Technologien.Kalkulation2.Collections;
using PPS.Planung.Technologien.Kalkulation2.Anwendungsfallsteuerung;
using PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien.Kalkulation
{
	/// <summary>
	/// Hauptformular fürs Kalkulieren
	/// </summary>
	public partial class KalkulationForm : FenvitoBaseForm
	{
        #region Events
        /// <summary>
        /// Anzeige der kalkulierten Daten beim Wechsel der Mengenstaffel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void lvMengStaffel_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(lvMengStaffel.SelectedItems.Count > 0)
			{
                // Only rows after the first carry a KalkulationK in their Tag. Selecting the first
                // row clears lvKalkulation and leaves the operation and material lists as they
                // were.
                if (lvMengStaffel.SelectedItems[0] != lvMengStaffel.Items[0])
                {
                    KalkulationK kk = (KalkulationK)(lvMengStaffel.SelectedItems[0].Tag);
                    lvKalkulation.SetKalkulierteDaten(kk);
                    lvArbeitsgänge.SetKalkulierteDatenArbeitsgänge(kk);
                    lvMaterialienRessourcen.SetKalkulierteDatenMatRess(kk);
                }
                else
                {
                    lvKalkulation.Items.Clear();
                }

				// Both lists are assumed to hold the same tiers in the same order, so one index
				// selects the same tier in each. Setting Selected raises the other list's
				// SelectedIndexChanged. That handler finds equal indices and stops, so the two
				// handlers do not call each other without end. The Count check runs first, so
				// SelectedIndices[0] is only read when an item is selected.
				if(lvMengStaffelProStück.SelectedItems.Count == 0 || lvMengStaffel.SelectedIndices[0] != lvMengStaffelProStück.SelectedIndices[0])
				{
					lvMengStaffelProStück.Items[lvMengStaffel.SelectedIndices[0]].Selected = true;
					lvMengStaffelProStück.Items[lvMengStaffel.SelectedIndices[0]].Focused = true;
				}
			}
		}		

        /// <summary>
        /// Anzeige der kalkulierten Daten beim Wechsel der Mengenstaffel in der Mengenstaffel Liste "pro Stück"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void lvMengStaffelProStück_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(lvMengStaffelProStück.SelectedItems.Count > 0)
			{
				// This mirrors the handler above: an index that already matches leaves
				// lvMengStaffel alone. When the index differs, the selection change below fires
				// lvMengStaffel's handler, and that handler loads the data for the tier.
				if(lvMengStaffel.SelectedItems.Count == 0 || lvMengStaffel.SelectedIndices[0] !=
					lvMengStaffelProStück.SelectedIndices[0])
				{
					lvMengStaffel.Items[lvMengStaffelProStück.SelectedIndices[0]].Selected = true;
					lvMengStaffel.Items[lvMengStaffelProStück.SelectedIndices[0]].Focused = true;
				}
			}
		}
		#endregion Events		
		#region Funktionen
        #region Zuschlagssätze 

        /// <summary>
        /// Initialisierung der Zuschlagssätzeliste 
        /// </summary>
        private void initZS()
        {
            // zs is shared with updateKostenBereiche and the edit handler. They read rates from it
            // by position.
            zs = Kalkulationssteuerung.GetZuschlagssätze();

            // When no rates come back, the existing list items are kept rather than cleared.
            if (zs != null && zs.Length > 0)
            {
                lvZuschlagssätze.Items.Clear();

                foreach (Zuschlagssatz z in zs)
                {
                    // Each item gets one empty cell per column, so cells can be addressed by
                    // column index whatever the column order. For example, a rate of 12 shows as
                    // "12 %".
                    ListViewItem listViewItem = new ListViewItem(new string[lvZuschlagssätze.Columns.Count]);
                    listViewItem.SubItems[this.chKostenbereich.Index].Text = z.Bezeichnung;
                    listViewItem.SubItems[this.chZuschlagssatz.Index].Text = Sprachtools.Translate("{0} %", z.Satz.ToString());
                    listViewItem.Tag = z;
                    lvZuschlagssätze.Items.Add(listViewItem);
                }
            }            
        }

        /// <summary>
        /// Update Kostenbereiche
        /// </summary>
        private void updateKostenBereiche()
        {
            // This rebuilds the list from zs without asking the data source again, so edits
            // already made to the objects in zs show up in the list.
            if (zs.Length > 0)
            {
                lvZuschlagssätze.Items.Clear();

                foreach (Zuschlagssatz z in zs)
                {
                    ListViewItem listViewItem = new ListViewItem(new string[lvZuschlagssätze.Columns.Count]);
                    listViewItem.SubItems[this.chKostenbereich.Index].Text = z.Bezeichnung;
                    listViewItem.SubItems[this.chZuschlagssatz.Index].Text = Sprachtools.Translate("{0} %", z.Satz.ToString());
                    listViewItem.Tag = z;
                    lvZuschlagssätze.Items.Add(listViewItem);
                }
            }
        }

        /// <summary>
        /// Startet das ZuschlagssätzeForm, dort ist es möglich den Zuschlagssatz zu verändern
        /// um dann die neuen Werte zu kalkulieren.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvZuschlagssatz_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (lvZuschlagssätze.SelectedItems.Count > 0)
            {
                // The using covers the whole if statement, so the dialog is disposed only after
                // the recalculation below has finished.
                using (ZuschlagssätzeEinfachForm zef = new ZuschlagssätzeEinfachForm(lvZuschlagssätze.SelectedItems[0]))

                if (zef.ShowDialog() == DialogResult.OK)
                {
                    updateKostenBereiche();

                    // Index 0 to 3 of zs feed the material, manufacturing, administration and
                    // sales overhead rates in that order. So zs needs at least four entries, and
                    // each tier must be a MehrstufigeZuschlagskalkulationVK for the casts to work.
                    if (kalkMengStaffelCollection.Count > 0)
                    {
                        foreach (KalkulationK k in kalkMengStaffelCollection)
                        {
                            ((MehrstufigeZuschlagskalkulationVK)k).Materialgemeinkostenzuschlagssatz
                                = zs[0].Satz;
                            ((MehrstufigeZuschlagskalkulationVK)k).Fertigungsgemeinkostenzuschlagssatz
                                = zs[1].Satz;
                            ((MehrstufigeZuschlagskalkulationVK)k).Verwaltungsgemeinkostenzuschlagssatz
                                = zs[2].Satz;
                            ((MehrstufigeZuschlagskalkulationVK)k).Vertriebsgemeinkostenzuschlagssatz
                                = zs[3].Satz;
                            // The tier is recalculated at once, so that UpdateLvMengStaffel shows
                            // results built from the new rates.
                            k.Kalkulieren();
                        }

                        UpdateLvMengStaffel();
                    }
                }
            }
        }
        #endregion

        #region Kalkulations Sonder Einzel Kosten (Vertrieb, Fertigung)
        /// <summary>
        /// Neu Kalkulieren mit den Sonderkosten der Vertriebsgemeinkosten und der Fertigungsgemeinkosten
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void dtbVertriebsSEK_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Both special cost values are written before Kalkulieren runs, so each tier is
			// recalculated from the current values of both fields. Only the sales field's
			// validation triggers this.
			if(kalkMengStaffelCollection.Count > 0)
			{
				foreach(KalkulationK k in kalkMengStaffelCollection)
				{
					((KalkulationKomplex)k).Fertigungssondereinzelkosten =
						dtbFertigungsSEK.Value;
					((KalkulationKomplex)k).Vertriebssondereinzelkosten =
						dtbVertriebsSEK.Value;
					k.Kalkulieren();					
				}

				UpdateLvMengStaffel();
			}
		}
		#endregion
        private void cob_nochUnvollständig(object sender, System.EventArgs e)
        {
            if (cobKalkVerfahren.SelectedItem == (object)Kalkulationsverfahren.Einstufig || 
                cobKalkVerfahren.SelectedItem == (object)Kalkulationsverfahren.Differenziert ||
                cobKalkVerfahren.SelectedItem == (object)Kalkulationsverfahren.Maschine)
            {
                FenvitoEvents.Notification(Sprachtools.Translate("Diese Funktionalität befindet sich in Arbeit. Bitte haben sie noch etwas Geduld."));
                cobKalkVerfahren.SelectedItem = Kalkulationsverfahren.Mehrstufig;
            }
            else if(cobKalkBasis.SelectedItem == (object)KalkBasis.Teilkosten)
            {
                FenvitoEvents.Notification(Sprachtools.Translate("Diese Funktionalität befindet sich in Arbeit. Bitte haben sie noch etwas Geduld."));
                cobKalkBasis.SelectedItem = KalkBasis.Vollkosten;
            }
        }

        /// <summary>
        /// Zeigt zur ausgewählten Kalkulationsposition die Detailanzeige an
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvKalkulation_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A right click opens the detail dialog only for a selected row with a Tag. Rows
            // without one are ignored.
            if (e.Button == System.Windows.Forms.MouseButtons.Right &&
                lvKalkulation.SelectedItems.Count > 0 && lvKalkulation.SelectedItems[0].Tag != null)
            {
                using (DetailAnzeigeFormular daf = new PPS.Planung.Technologien.Kalkulation2.DetailAnzeigeFormular(lvKalkulation.SelectedItems[0]))

                daf.ShowDialog();
            }
        }
		#endregion Funktionen		
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit Dispose. base.Dispose runs in
			// both cases.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
