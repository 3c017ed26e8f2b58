/*
 * Keeps the material and assembly assignments of the dialog's technology position (techPos) in
 * step with its two list views and with the pending-deletion dictionaries shared across the
 * dialog. Deletions are not applied at once: LöschVorbereitung records a position as pending,
 * LöschVorbereitungRückgängig withdraws that, and both list fills hide whatever is still pending.
 * The Baugruppe handlers open TechBaugruppenDialog, adjust the pending sets, set modified and
 * redraw the tree. The Eigenleistung methods first drop every position flagged VonAG and then
 * rebuild positions from the current Arbeitsgang's Eigenleistung.
 */
using System;
using System.Collections;

using System.Collections.Generic;
using System.Windows.Forms;

using Fenvito.Globalization;
using PPS.Data;
using WindowsControlLibrary;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;
using ArtikelModul;


namespace PPS.Planung.Technologien
{
	public partial class TechArbeitsgangAddDlg : FenvitoBaseDialog
	{

        /// <summary>
        /// Falls die Modal-Mathpositionen im Eigenleistung/Einkauf-Prozess gelöscht werden, wird die letzlöschende-Liste der Kollisionsvermeidung des
        /// MatPositionsZuordnungManagers von Techpposition übergeben. 
        /// </summary>
        private void LöschVorbereitungRückgängig(MatZuordnungBase mp)
        {
            // Anything that is not a MaterialPosition is cast to BaugruppenPosition, so only these
            // two kinds are expected. The material key is VariantenID, the assembly key is
            // StammtechnologieID, and both kinds share zuLöschendeTPMZ keyed by MatZuOrdnungID.
            if (mp is MaterialPosition)
            {
                if (zuLöschendeMatPositionen.ContainsKey(((MaterialPosition)mp).VariantenID))
                    zuLöschendeMatPositionen.Remove(((MaterialPosition)mp).VariantenID);
                if (zuLöschendeTPMZ.ContainsKey(((MaterialPosition)mp).MatZuOrdnungID))
                    zuLöschendeTPMZ.Remove(((MaterialPosition)mp).MatZuOrdnungID);
            }
            else //Baugruppenposition
            {
                if (zuLöschendeTechPositionen.ContainsKey(((BaugruppenPosition)mp).StammtechnologieID))
                    zuLöschendeTechPositionen.Remove(((BaugruppenPosition)mp).StammtechnologieID);
                if (zuLöschendeTPMZ.ContainsKey(((BaugruppenPosition)mp).MatZuOrdnungID))
                    zuLöschendeTPMZ.Remove(((BaugruppenPosition)mp).MatZuOrdnungID);
            }
        }


        #region MaterialZuordnung

        #region Material Methoden

        /// <summary>
        /// When techPos is null the view is left as it is, not cleared.
        /// </summary>
        private void FillMaterialListView()
        {
            if (this.techPos != null)
            {
                lvMaterialZuordnung.Empty();
                ListViewItem lvi;
                Artikel artikel;
                foreach (MaterialPosition mp in techPos.MaterialCollection)
                {
                    // Hier wird nur aufgelistet, was noch nicht zum Löschen vorgesehen ist.
                    if (!zuLöschendeMatPositionen.ContainsKey(mp.VariantenID))
                    {
                        // Creating the item with one empty string per column makes sure every
                        // SubItems[column.Index] used below already exists.
                        lvi = new ListViewItem(new string[lvMaterialZuordnung.Columns.Count]);
                        
                        if (!mp.IsDirektArtikel)
                        {
                            // Besides filling the description column, this copies lead time,
                            // supplier and last purchase price from the loaded article into the
                            // position, so redrawing the list also refreshes these values on mp.
                            // Direct articles, and articles that fail to load, keep their current
                            // values.
                            artikel = Artikel.Load(mp.VariantenID);
                            if (artikel != null)
                            {
                                lvi.SubItems[this.chMatBez2.Index].Text = artikel.Beschreibung;
                                mp.Lieferzeit = artikel.VorlaufBestellung;
                                mp.Lieferant = artikel.BasisArtikel.Lieferant;
                                mp.EKP = artikel.LetzterEKPHauptlief;
                            }
                        }

                        lvi.SubItems[this.chMatBez.Index].Text = mp.PrintBezeichnung;
                        lvi.SubItems[this.chMatNr.Index].Text = mp.PrintNummer;
                        // The quantity columns stay empty unless the quantity and its current unit
                        // are both set.
                        if (mp.GetMengeVar() != null && mp.GetMengeVar().AktEinheit != null)
                            lvi.SubItems[this.chMatMengeVar.Index].Text = mp.GetMengeVar().ToString(anzahlNachkomma);
                        if (mp.MengeFix != null && mp.MengeFix.AktEinheit != null)
                            lvi.SubItems[this.chMatMengeFix.Index].Text = mp.MengeFix.ToString(anzahlNachkomma);
                       if (mp.IsKundenbeistellung)
                        {
                            lvi.SubItems[this.chMatKBS.Index].Text = Sprachtools.Translate("ja");
                        }
                        else
                            lvi.SubItems[this.chMatKBS.Index].Text = Sprachtools.Translate("nein");

                        // ImageIndex encodes the optional state: -1 means no image for
                        // non-optional rows, 0 means optional and not selected, 1 means optional
                        // and selected. Any other enum value throws.
                        if (mp.OptionalSelected == OptionalSelected.NonOptional)
                        {
                            lvi.SubItems[this.chMatOptional.Index].Text = Sprachtools.Translate("nicht optional");
                            lvi.ImageIndex = -1;
                        }
                        else if (mp.OptionalSelected == OptionalSelected.OptionalAndNonSelected)
                        {
                            lvi.SubItems[this.chMatOptional.Index].Text = Sprachtools.Translate("optional");
                            lvi.ImageIndex = 0;
                        }
                        else if (mp.OptionalSelected == OptionalSelected.OptionalAndSelected)
                        {
                            lvi.SubItems[this.chMatOptional.Index].Text = Sprachtools.Translate("optional");
                            lvi.ImageIndex = 1;
                        }
                        else
                            throw new ApplicationException(Sprachtools.Translate("Ungültiger OptionalSelected - Enumtype!"));

                        // The position is kept in Tag so the item can be mapped back to it later.
                        lvi.Tag = mp;
                        lvMaterialZuordnung.Items.Add(lvi);
                    }
                }
            }
        }

        #endregion

        #endregion


        #region Technologie Zuordnung

        private void UpdateBaugruppenTreeView() {
            // Positions pending deletion are handed to Refresh together with the collection.
            // Refresh is skipped when the collection is empty, which leaves the tree cleared.
            lvTechnologieZuordnung.Empty();
            lvTechnologieZuordnung.NeuItemActivated = true;
			if (techPos.BaugruppenCollection.Count > 0)
                lvTechnologieZuordnung.Refresh(techPos.BaugruppenCollection, zuLöschendeTechPositionen);
		}

        private void lvTechnologieZuordnung_ItemHinzufügen(object sender, ListViewEditEventArgs e) {
            bool change = false;
            bool weiter = false;
            // The dialog reopens after every OK, so several assemblies can be added in a row; the
            // first non-OK result ends the loop.
            do
            {

                using (TechBaugruppenDialog dlg = new TechBaugruppenDialog(techPos, zuLöschendeTechPositionen))
                {
                    dlg.ShowDialog(this);
                    if (dlg.DialogResult == DialogResult.OK)
                    {
                        change = true;
                        // A collision the user chose to ignore refers to a position already
                        // pending deletion, and that position is taken out of the pending sets so
                        // it stays.
                        if (dlg.IgnorierteKollision != null)
                            LöschVorbereitungRückgängig(dlg.IgnorierteKollision);
                    }
                    else
                        weiter = true;
                }
            }
            while (!weiter);
			// The tree is redrawn once, after the loop, and only if at least one dialog ended with
			// OK.
			if (change) {
				modified = true;
				UpdateBaugruppenTreeView();
			}
        }

        private void lvTechnologieZuordnung_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            
            List<BaugruppenPosition> bgPosList = new List<BaugruppenPosition>();
            foreach (TreeListViewItem tli in lvTechnologieZuordnung.SelectedItems)
            {
                // Only top-level assembly items are collected. Selected sub-items carry other tags
                // and are skipped.
                if (tli.Tag is BaugruppenPosition) bgPosList.Add((BaugruppenPosition)tli.Tag);
            }
            
            if (bgPosList.Count > 0)
            {
                if (MessageBox.Show(Sprachtools.Translate(bgPosList.Count > 1 ? "Wollen Sie diese Baugruppenpositionen wirklich löschen?" : "Wollen Sie diese Baugruppenposition wirklich löschen?"),
                    Sprachtools.Translate("Achtung"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    string text = "";
                    foreach (BaugruppenPosition bgPos in bgPosList) {
                        // A non-empty result means the technology cannot be deleted now. Its
                        // non-empty messages are gathered under a per-technology heading and shown
                        // together in one window after the loop, while the deletable positions are
                        // still marked pending.
                        string[] fehlerbeschreibungen = bgPos.Technologie.BaugruppenInEditMode(true, new int[0]);
                        if (fehlerbeschreibungen.Length > 0) {
                            text += Sprachtools.Translate("Baugruppentechnologie '{0}' kann nicht gelöscht werden.\r\n\r\n", bgPos.Technologie.TechnologieNummer + " - " + bgPos.Technologie.Bezeichnung);
                            foreach (string fehler in fehlerbeschreibungen) {
                                if (fehler != null && fehler != "") {
                                    text += fehler + "\r\n";
                                }
                            }
                        }
                        else {
                            modified = true;
                            LöschVorbereitung(bgPos);
                            UpdateBaugruppenTreeView();
                        }
                    }
                    if (text.Trim() != "") {
						using (EventLogWindow elWin = new EventLogWindow(text))
							elWin.ShowDialog(this);
					}
                }
            }

        }

        private void lvTechnologieZuordnung_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
	        
	        // Only top-level assembly items can be edited here; any other item just triggers a
	        // notification.
	        if(e.Item.Tag is BaugruppenPosition)  {
	            
	            BaugruppenPosition bgPos = (BaugruppenPosition)e.Item.Tag;
	            // The old ELB and technology IDs are captured before the dialog runs, because the
	            // dialog edits bgPos directly and the original values are needed to restore it.
	            LightELB oldELB = bgPos.LightELB;
	            int oldTechID = bgPos.TechnologieID;
                int oldStammTechID = bgPos.StammtechnologieID;
	            using (TechBaugruppenDialog dlg = new TechBaugruppenDialog(techPos, bgPos, zuLöschendeTechPositionen))
		        {
					if (dlg.ShowDialog(this) == DialogResult.OK)
					{
                        // With an ignored collision, the colliding position that was pending
                        // deletion is revived instead. It takes over the edited ELB and gets its
                        // own StammtechnologieID as TechnologieID, while bgPos is reverted to its
                        // old values and marked pending deletion.
                        if (dlg.IgnorierteKollision != null)
                        {
                            BaugruppenPosition newBgPos = (BaugruppenPosition)dlg.IgnorierteKollision;
                            LöschVorbereitungRückgängig(newBgPos);
                            int newOldStammTechID = newBgPos.StammtechnologieID;
                            newBgPos.LightELB = bgPos.LightELB;
                            newBgPos.TechnologieID = newOldStammTechID;
                            bgPos.LightELB = oldELB;
                            bgPos.TechnologieID = oldTechID;
                            LöschVorbereitung(bgPos);
                        }
                        else if (bgPos.StammtechnologieID != oldStammTechID)
                        {
                            new BaugruppenPosition(techPos, techPos.Technologie.ID, bgPos);
                            bgPos.LightELB = oldELB;
                            bgPos.TechnologieID = oldTechID;
                            LöschVorbereitung(bgPos);
                        }

						UpdateBaugruppenTreeView();
						modified = true;
					}
				}
			}
			else FenvitoEvents.Notification(Sprachtools.Translate("Unterpositionen können an dieser Stelle nicht bearbeitet werden!"));
		}
        #endregion

        #region Eigenleistung/Einkauf

        private void EigenleistungMaterialÜbernehmen()
        {
            // Deleting before adding keeps repeated takeovers from piling up duplicate VonAG
            // positions.
            EigenleistungMaterialLöschen();
            EigenleistungMaterialHinzufügen();
        }

        private void EigenleistungMaterialHinzufügen()
        {
            // The current technology position is cast to Arbeitsgang, so this path is only valid
            // for work operations.
            ArrayList matList = ((Arbeitsgang)ucTechnologiePosition.TechnologiePosition).Eigenleistung.Materialien;


            // Each Eigenleistung material is constructed against techPos; nothing is kept in this
            // method.
            foreach (EigenleistungMaterial em in matList)
                new MaterialPosition(techPos, em);

            FillMaterialListView();

        }

        private void EigenleistungMaterialLöschen()
        {
            // Matching positions are first collected and then removed in a second pass, so the
            // collection is never changed while it is being enumerated.
            ArrayList deleteList = new ArrayList();
            //alte Einträge löschen
            foreach (MaterialPosition matPos in techPos.MaterialCollection)
            {
                if (matPos.VonAG) deleteList.Add(matPos);
            }
            foreach (MaterialPosition lDeleteMatPos in deleteList)
            {
                techPos.MaterialCollection.Remove(lDeleteMatPos, false);
            }
        }

        private void EigenleistungBaugruppenÜbernehmen()
        {
            EigenleistungBaugruppenLöschen();
            EigenleistungBaugruppenHinzufügen();
        }

        private void EigenleistungBaugruppenHinzufügen()
        {
            // The assembly list is likewise read from the Arbeitsgang's Eigenleistung.
            ArrayList bgList = ((Arbeitsgang)ucTechnologiePosition.TechnologiePosition).Eigenleistung.Baugruppen;
            BaugruppenPosition bgNew;
            //neue Einträge werden hinzugefügt

            foreach (EigenleistungBaugruppe eb in bgList)
            {
                // Each new position is flagged VonAG, so the next EigenleistungBaugruppenLöschen
                // removes it again.
                bgNew = new BaugruppenPosition(techPos, eb.Baugruppe.Technologie.ID);
                bgNew.MengeVar = eb.MengeVar;
                bgNew.MengeFix = eb.MengeFix;
                bgNew.Bemerkung = eb.Bemerkung;
                bgNew.VonAG = true;
                bgNew.CanEigenleistung = eb.CanEigen;
                // The purchase option is taken from the stock flag CanLager.
                bgNew.CanEinkauf = eb.CanLager;
                bgNew.LagerplatzID = eb.LagerplatzID;
                // Optional assemblies start out as not selected.
                if (eb.IsOptional)
                    bgNew.OptionalSelected = OptionalSelected.OptionalAndNonSelected;
                else
                    bgNew.OptionalSelected = OptionalSelected.NonOptional;
                bgNew.MaterialBaugruppenBezug = eb.BaugruppenBezug;
            }

            UpdateBaugruppenTreeView();

        }

        private void EigenleistungBaugruppenLöschen()
        {
            // Unlike the material case, removal happens inside an indexed loop.
            for (int i = 0; i < techPos.BaugruppenCollection.Count; i++)
            {
                BaugruppenPosition bg = techPos.BaugruppenCollection[i];
                if (bg.VonAG)
                {
                    //TECH-DT - Wechsel EL/Einkauf
                    if (gelöschteTechIDs.ContainsKey(bg.TechnologieID)) gelöschteTechIDs.Remove(bg.TechnologieID);
                    gelöschteTechIDs.Add(bg.TechnologieID, bg.StammtechnologieID);
                    techPos.BaugruppenCollection.Remove(bg, false);
                    // Stepping i back compensates for the shift after removal. For example, with
                    // [A, B, C] where A and B come from the Arbeitsgang, removing A at index 0
                    // moves B to 0, and the decrement makes the next pass check index 0 again
                    // instead of skipping B.
                    i--;
                }
            }
        }



        #endregion

        #region FenvitoBaseDialog Overrides

        protected override void Dispose( bool disposing )
		{
			// Only a disposing call releases the designer components; the base class disposal runs
			// in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        

        #endregion

    }
}
