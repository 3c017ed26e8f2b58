/*
 * Fills the header tabs of the technology edit mask from the current technology and handles
 * adding, editing, copying and opening positions in the work-step tree. MaskenLaden fills only the
 * header tab that is selected; most tabs carry a loaded flag so they fill once, while history and
 * copies rebuild on every call. Toolbar clicks go to calculation, transfer, the sync drop-down
 * menu or the change history. Tree edits open TechArbeitsgangAddDlg and write its position back
 * with UpdateSinglePosition. They then point tree item tags at the collection's objects, reselect
 * the position by ID and call Speicherabfrage, which saves whenever the technology is in edit
 * mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;

using WindowsControlLibrary;
using PPS.Planung.Arbeitsgänge;
using PPS.Data;
using Fenvito.Globalization;
using ProjektModul;


namespace PPS.Planung.Technologien {
	public partial class TechnologieEditForm : WindowsControlLibrary.FenvitoBaseForm {
		
		#region LadeMaske
		///<summary>Aktualisiert die Controls auf der Maske</summary>
		protected override void MaskenLaden(){
			// The edit-mode flag is held false while control values are set and is restored from
			// this copy at the end, so filling the mask happens outside edit mode.
			bool myeditiermodusmerker=this.editiermodus;
			this.editiermodus=false;
            // With the position tab selected in the lower tab control, the quantity, stock and
            // stock-structure pages are taken out of it.
            if (tcListview.SelectedTab == this.tabPosition) {
                tcListview.TabPages.Remove(tabMenge);
                tcListview.TabPages.Remove(tabLager);
                tcListview.TabPages.Remove(tabLagerStruktur);
            }

			// A null technology leads to LeereMaskeLaden for the header tabs instead of any of the
			// tab fills below.
			if(this.aktTechnologie!=null) {
				// The scrap radio buttons are unprotected on every load, whichever header tab is
				// selected.
				rbAusBezProdmenge.Protected=false;
				rbAusBezGutmenge.Protected=false;	
		
				// Master data is filled once; later calls skip this block while stammloaded stays
				// true.
				if(tcHeader.SelectedTab==tabStammdaten && !stammloaded) {
					stammloaded=true;
					rbAusBezProdmenge.Checked=aktTechnologie.AusschussNachProduktionsmenge;
					// The two radio buttons are kept opposite: Gutmenge is checked exactly when
					// Prodmenge is not.
					rbAusBezGutmenge.Checked=!this.rbAusBezProdmenge.Checked;
					tbBezeichnung.Text=aktTechnologie.Bezeichnung;
					tbMatchcode.Text=aktTechnologie.Suchbegriff;
					tbNummer.Text=aktTechnologie.TechnologieNummer;
					// The copy text is built only when a number exists, so a null number leaves
					// tbNummerUBG unchanged.
					if (aktTechnologie.TechnologieNummer != null)
                    {
						tbNummerUBG.Text = "Kopie von BG " + aktTechnologie.TechnologieNummer;
					}
					tbVersion.Value=aktTechnologie.Version;
					ucLosgröße.WertEinheit=aktTechnologie.Losgröße;
                    cobStatus.SelectedItem = aktTechnologie.Status;
					dateAngelegtAm.Value=aktTechnologie.AngelegtAm;
					dateGültigAB.FenvitoValue=aktTechnologie.GültigAb;
					dateGültigBis.FenvitoValue=aktTechnologie.GültigBis;
					// The changed date shows the later of the two dates: CompareTo returns a
					// positive value only when GeändertAm is strictly later, so equal or earlier
					// change dates display AngelegtAm.
					if (aktTechnologie.GeändertAm.CompareTo(aktTechnologie.AngelegtAm) > 0) {
                        dateGeändertAm.Value = aktTechnologie.GeändertAm;
					} else { 
						dateGeändertAm.Value = aktTechnologie.AngelegtAm;
					}
					ucBearbeiter.Mitarbeiter = aktTechnologie.Bearbeiter;
                    // Drawing number, drawing version and second description come from the base
                    // article and are left unchanged when there is none.
                    if (aktTechnologie.BasisArtikel != null) {
						tbZeichnungsNummer.Text = aktTechnologie.BasisArtikel.Zeichnungsnummer;
						tbZeichnNrVersion.Text = aktTechnologie.BasisArtikel.Version;
						tbBezeichnung2.Text = aktTechnologie.BasisArtikel.DefaultVariante.Beschreibung;
					}
				}
				
				// The block runs only while printLoaded is false, so the negation always sets it
				// to true.
				if(tcHeader.SelectedTab==tabDruckoption && !printLoaded){
					printLoaded = !printLoaded;
                    techPrintCheckBox1.SetFlagTechnologie(aktTechnologie.Druckoptionen);
                    uctechnologieÜberführung.AktTechnologie = aktTechnologie;
				}
				
				// The cost flag is set only when a calculation exists, so without one this tab is
				// checked again on every load until a calculation appears.
				if(tcHeader.SelectedTab==tabKosten && !kostenloaded){
					if(aktTechnologie.AktKalkulation != null) {
						KalkulationLaden();
						kostenloaded=true;
					}
				}
				// The documents tab loads the long and short multilingual texts, then opens the
				// document control under the "TechnologieDokumente" key for this technology's ID
				// and number, using the article path from a DocPfad built for the current user.
				if(tcHeader.SelectedTab==tabDokumente && !dokumenteloaded) {
                    tabSprachenLangtext.MehrsprachenText = aktTechnologie.LangBeschreibung;
                    tabSprachenKurztext.MehrsprachenText = aktTechnologie.KurzBeschreibung;

                    WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad docPfad = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad(user);
					docControl1.TreeViewVisible = true;
                    if (aktTechnologie != null) {
                        docControl1.Initialize("TechnologieDokumente");
                        docControl1.Activate(aktTechnologie.ID, aktTechnologie.Nummer.ToString(), docPfad.Artikel, 1);
					}
					dokumenteloaded=true;
				}
				// Responsibility areas are handed to their control once, guarded by
				// verantwortBereichLoad.
				if(tcHeader.SelectedTab==tabVerantwortungsbereiche && !verantwortBereichLoad) {
                    techVerantwortungBereichControl.InitTechnologie(aktTechnologie.VerantwortBereiche);
                    verantwortBereichLoad = true;
				}
                // History and copies have no loaded flag and are rebuilt each time MaskenLaden
                // runs with their tab selected.
                if (tcHeader.SelectedTab == tabHistory) {
                    logControl1.Init(aktTechnologie.ID, WindowsControlLibrary.Logging.HistoryTables.Technologie, null);
                }
                if (tcHeader.SelectedTab == tabKopien) {
                    lvKopien.Items.Clear();
                    if (aktTechnologie != null) {
                        // The copies list shows the master technology row first, when
                        // GetStammtechnologieID returns nonzero, then one row per related assembly
                        // entry; the row whose ID equals the current technology's is drawn blue,
                        // and each Tag holds the technology ID.
                        ArrayList items = aktTechnologie.GetVerwandeBaugruppen();
                        int id = aktTechnologie.GetStammtechnologieID();
                        if (id != 0) {
                            // Creating the item from a string array sized to the column count
                            // gives one subitem per column, so the SubItems lookups by column
                            // index below exist.
                            ListViewItem lvi = new ListViewItem(new string[lvKopien.Columns.Count]);
                            if (aktTechnologie.ID == id) {
                                lvi.ForeColor = Color.Blue;
                            }
                            lvi.Tag = id;
                            lvi.SubItems[chKopien.Index].Text = Sprachtools.Translate("Stammtechnologie");
                            lvi.SubItems[chKopienGeändert.Index].Text = aktTechnologie.GetStammtechnologieGeändertAm().ToString();
                            lvKopien.Items.Add(lvi);
                        }
                        foreach (BaugruppenTechnologieEntry entry in items) {
                            ListViewItem lvi = new ListViewItem(new string[lvKopien.Columns.Count]);
                            if (aktTechnologie.ID == entry.TechnologieID) {
                                lvi.ForeColor = Color.Blue;
                            }
                            lvi.Tag = entry.TechnologieID;
                            lvi.SubItems[chKopien.Index].Text = Sprachtools.Translate("Baugruppe {0}", entry.Pfad);
                            lvi.SubItems[chKopienGeändert.Index].Text = entry.GeändertAm.ToString();
                            lvKopien.Items.Add(lvi);
                        }
                    }
                }
			} else {
				LeereMaskeLaden(tcHeader);
			}
			editiermodus=myeditiermodusmerker;
		}
		#endregion

		/// <summary>
		/// Copies the current calculation's four factors, its two dates and its editor into the
		/// cost tab, hands the calculation to the staffel result control and sets the scrap radio
		/// buttons the same way as the master-data load.
		/// </summary>
		private void KalkulationLaden(){
			if(aktTechnologie.AktKalkulation != null){
				tbKalkBetriebsm.Value=aktTechnologie.AktKalkulation.FaktorMaterial;
				tbKalkFremd.Value=aktTechnologie.AktKalkulation.FaktorFremdleistung;
				tbKalkLohn.Value=aktTechnologie.AktKalkulation.FaktorPersonal;
				tbKalkRess.Value=aktTechnologie.AktKalkulation.FaktorRessourcen;
				ucDateKalkAm.FenvitoValue=aktTechnologie.AktKalkulation.ZuletztKalkAm;
				ucDateWaWiÜbernommen.FenvitoValue=aktTechnologie.AktKalkulation.ZuletztInWawiÜbernommen;
				ucBearbKalk.Mitarbeiter = aktTechnologie.AktKalkulation.Bearbeiter;
				ucKalkStaffelErgebnis.Init(aktTechnologie.AktKalkulation);
				rbAusBezProdmenge.Checked=aktTechnologie.AusschussNachProduktionsmenge;
				rbAusBezGutmenge.Checked=!this.rbAusBezProdmenge.Checked;
				rbAusBezProdmenge.Protected=false;
				rbAusBezGutmenge.Protected=false;
			}
		}
		
		
		#region Tools
		/// <summary>
		/// Calculation and transfer are each preceded by Speicherabfrage, so a technology in edit
		/// mode is saved before either runs.
		/// </summary>
		protected override void OnToolbarButtonClick(System.Windows.Forms.ToolBarButtonClickEventArgs e) {			
			if(e.Button == buKalkulieren) {
				Speicherabfrage();
				Kalkulieren(true);
			} else if(e.Button == buTransfer){
				Speicherabfrage();
				Transferieren();
			} else if(e.Button == buSynch){
				// A disabled or hidden sync button is ignored; otherwise its drop-down menu is
				// shown below the button.
				if(!buSynch.Enabled || !buSynch.Visible) return;
                System.Drawing.Point point;
                System.Drawing.Rectangle butrect = this.buSynch.Rectangle;
                // The menu point is three pixels below the button's bottom edge in form
                // coordinates; for a button at Y 4 with height 22 that is Y 29.
                point = new System.Drawing.Point(butrect.X, buSynch.Rectangle.Y + buSynch.Rectangle.Height + 3);
                System.Drawing.Point p = Cursor.Position;
                // The cursor keeps its X and moves to ten pixels below the menu's top, converted
                // to screen coordinates, for example form Y 39 in the case above.
                Cursor.Position = new System.Drawing.Point(p.X, PointToScreen(new System.Drawing.Point(0, point.Y + 10)).Y);
                ((ContextMenu)buSynch.DropDownMenu).Show(this, point);
			} else if (e.Button == buÄnderungen) {
				ÄnderungsHistorie();
			} else  {
				base.OnToolbarButtonClick(e);
			}
		}				
		
		#endregion

		/// <summary>Um die Änderungshistorie sichtbar zu machen.</summary>
		protected override void ÄnderungsHistorie() {
			WindowsControlLibrary.Logging.PPSHistoryAnzeigeDialog ppsHistoryAnzeigeDialog;
            // Opens the history dialog modally for the technology history table, filtered to the
            // current technology's ID.
            ppsHistoryAnzeigeDialog = new WindowsControlLibrary.Logging.PPSHistoryAnzeigeDialog(WindowsControlLibrary.Logging.HistoryTables.Technologie, aktTechnologie.ID);
            ppsHistoryAnzeigeDialog.ShowDialog();
		}
        #region Treelist

        /// <summary>Um die gesamte Technologie im Editiermodus sofort zu speichern. um z.B. Zeichnung oder Dokumente anhängen zu können.</summary>
        protected override bool Speicherabfrage() {
            // Saves only when the technology is in edit mode and returns true in every case, so
            // callers that test the result always proceed.
            if (aktTechnologie.Editiermodus) {
                this.Speichern();
            }
            return true;
        }

		///<Summary>Die Treelist wird befüllt.</Summary>	
		private void TreeViewLoad(){
            // Rebuilds the tree from scratch, appending one entry per position of the current
            // technology in collection order.
            this.tlvArbeitsgänge.Items.Clear();
            foreach (TechnologiePosition pos in aktTechnologie.Positioncollection) {
                this.tlvArbeitsgänge.PositionAnfügen(pos, this.aktTechnologie);
			}                                      
		}					

		/// <summary>
		/// Walks only the top-level items and, for each position whose work step number equals
		/// kompNr, writes kompNr into subitem 2 and kompBez into subitem 4.
		/// </summary>
		private void TechnologiePositionEdit(string kompBez, string kompNr,PositionsTyp posTyp ){
            foreach (TreeListViewItem tlvi in this.tlvArbeitsgänge.Items) {
                if (tlvi.Tag is TechnologiePosition && kompNr == ((TechnologiePosition)tlvi.Tag).Arbeitsgang.Nummer) {
                    tlvi.SubItems[2].Text = kompNr;
                    tlvi.SubItems[4].Text = kompBez;
                }
            }
		}

        /// <summary>
        /// Does nothing under a change lock. A single selected item decides the target: its owning
        /// position item is found, and if that position belongs to another technology the new
        /// position goes into that assembly, otherwise into the current technology.
        /// </summary>
        private void NeuePositionAnfügen()
        {
            if(this.Änderungssperre == true)
            {
                return;
            }
            bool Wiederholung = false;
			TreeListViewItem tlvi = null;
            if (tlvArbeitsgänge.SelectedItems.Count == 1) tlvi = tlvArbeitsgänge.SelectedItems[0];
			try {
                bool root = true;
                if (tlvi != null && tlvi.Tag != null) {
                    // getTechPosItem replaces the selected item with its position item, so the
                    // technology check below reads a TechnologiePosition tag.
                    tlvi = this.getTechPosItem(tlvi);
                    if (((TechnologiePosition)tlvi.Tag).Technologie.ID != this.aktTechnologie.ID) root = false;
                }
                if (root) {
					#region Root Position
					// A technology that has not been stored yet must save successfully first; a
					// failed save ends the method.
					if (this.aktTechnologie.IsNew && !this.Speichern()) return;
					if(Speicherabfrage()){
						// Wiederholung is set before the dialog so that an accepted dialog leads
						// to a recursive call offering another position; each nested level also
						// saves and reloads the tree when it returns.
						Wiederholung = true;
                        TechnologiePosition techPos = new TechnologiePosition(this.aktTechnologie.Positioncollection, aktTechnologie);
                        // The new position takes its number from the tree's GetMaxPosNumber.
                        techPos.PositionsNummer = this.tlvArbeitsgänge.GetMaxPosNumber();
						techPos.Überführungsflag = 0;
                        techPos.IsNew = true;
                        using (TechArbeitsgangAddDlg dlg = new TechArbeitsgangAddDlg(techPos, this.aktTechnologie, techPos.PositionsNummer)) {
                            if (this.Änderungssperre == true) dlg.SetReadOnly();
                            dlg.TechnologiePositionNurEinmalAuswählen = false;
                            dlg.StartPosition = FormStartPosition.Manual;
                            dlg.Location = new Point(200, 10);
                            // OK, Yes and No all accept the position; any other result removes
                            // techPos from the collection and returns without saving or reloading
                            // the tree.
                            switch (dlg.ShowDialog()) {
                                case DialogResult.OK:
                                case DialogResult.Yes:
                                case DialogResult.No:
                                    dlg.TechPos.IsNew = false;
                                    foreach (BaugruppenPosition bgPos in dlg.TechPos.BaugruppenCollection) {
                                        // If any assembly position of the new step makes
                                        // IsTechInBGTech true for the current technology, the
                                        // position is removed and an ApplicationException is
                                        // thrown, which the catch below reports.
                                        if (BaugruppenCheck.IsTechInBGTech(this.aktTechnologie, bgPos.Technologie)) {
                                            this.aktTechnologie.Positioncollection.Remove(techPos);
                                            throw new System.ApplicationException(Sprachtools.Translate("Der ausgewählte Arbeitsgang enthält die Technologie {0}! Zuweisung nicht möglich!", this.aktTechnologie.Bezeichnung));
                                        }
                                    }
                                    this.aktTechnologie.Positioncollection.UpdateSinglePosition(dlg.TechPos, true);

                                    this.tlvArbeitsgänge.PositionAnfügen(dlg.TechPos, this.aktTechnologie);

                                    // After UpdateSinglePosition, each position tag is replaced
                                    // with the collection's instance found by PosID, so the tree
                                    // refers to the objects the collection now holds.
                                    foreach (TreeListViewItem item in this.tlvArbeitsgänge.Items) {
                                        if (item.Tag is TechnologiePosition) {
                                            item.Tag = aktTechnologie.Positioncollection.PositionByID(((TechnologiePosition)item.Tag).PosID);
                                        }
                                    }


                                    UpdateButtons();
                                    // Walks visible items from the first one and selects the item
                                    // whose position ID matches the new position; children of
                                    // collapsed items are skipped.
                                    if (this.tlvArbeitsgänge.Items.Count > 0) {
                                        TreeListViewItem temp = this.tlvArbeitsgänge.Items[0] as TreeListViewItem;
                                        while (temp != null) {
                                            if (temp.Tag is TechnologiePosition && techPos.ID == ((TechnologiePosition)temp.Tag).ID) {
                                                temp.Selected = true;
                                                break;
                                            }
                                            temp = temp.NextVisibleItem;
                                        }
                                    }
                                    break;
                                default:
                                    techPos = dlg.TechPos;
                                    aktTechnologie.Positioncollection.Remove(techPos);
                                    return;
                            }
                        }
					}
					if(Wiederholung==true)NeuePositionAnfügen();
					#endregion
				} else {										//BaugruppenPosition 
					#region BG-Position
					
                    // Adding to an assembly needs explicit confirmation; No and Cancel both end
                    // the method.
                    if (System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Wollen Sie an die Baugruppe \"{0}\" eine neue Position anfügen?", ((TechnologiePosition)tlvi.Tag).Technologie.Bezeichnung), Sprachtools.Translate("Frage"), MessageBoxButtons.YesNoCancel) != DialogResult.Yes) return;
					// The assembly item's tag is cast to Technologie, which becomes the owner of
					// the new position.
					tlvi = this.getBaugruppenItem(tlvi);
					Technologie tech=(Technologie)tlvi.Tag;
                    TechnologiePosition techPos = new TechnologiePosition(tech.Positioncollection, tech);
                    // Sub-position numbers come from the maximum among that assembly item's
                    // children.
                    techPos.PositionsNummer = this.tlvArbeitsgänge.GetMaxSubPosNumber(tlvi);
                    using (TechArbeitsgangAddDlg dlg = new TechArbeitsgangAddDlg(techPos, tech, techPos.PositionsNummer)) {
                        try {
                            if (this.Änderungssperre == true) dlg.SetReadOnly();
                            dlg.TechnologiePositionNurEinmalAuswählen = false;
                            dlg.StartPosition = FormStartPosition.Manual;
                            dlg.Location = new Point(200, 10);
                            switch (dlg.ShowDialog()) {
                                case DialogResult.OK:
                                case DialogResult.Yes:
                                case DialogResult.No:
                                    dlg.TechPos.IsNew = false;
                                    // speichernErzwingen is set because the change is made in the
                                    // assembly's technology rather than the form's own.
                                    speichernErzwingen = true;
                                    foreach (BaugruppenPosition bgPos in dlg.TechPos.BaugruppenCollection) {
                                        // The check runs against the form's technology, not the
                                        // assembly, and removes the new position from the
                                        // assembly's collection on failure.
                                        if (BaugruppenCheck.IsTechInBGTech(this.aktTechnologie, bgPos.Technologie)) {
                                            tech.Positioncollection.Remove(techPos);
                                            throw new System.ApplicationException(Sprachtools.Translate("Der ausgewählte Arbeitsgang enthält die Technologie {0}! Zuweisung nicht möglich!", tech.Bezeichnung));
                                        }
                                    }
                                    tech.Positioncollection.UpdateSinglePosition(dlg.TechPos, true);
                                    // The new position is attached under the assembly item, and
                                    // the whole tree is collapsed before the reselection walk.
                                    this.tlvArbeitsgänge.PositionAnfügen(tlvi, techPos);

                                    tlvArbeitsgänge.CollapseAll();
                                    UpdateButtons();
                                    if (this.tlvArbeitsgänge.Items.Count > 0) {
                                        TreeListViewItem temp = this.tlvArbeitsgänge.Items[0] as TreeListViewItem;
                                        while (temp != null) {
                                            if (temp.Tag is TechnologiePosition && dlg.TechPos.ID == ((TechnologiePosition)temp.Tag).ID) {
                                                temp.Selected = true;
                                                break;
                                            }
                                            temp = temp.NextVisibleItem;
                                        }
                                    }
                                    break;
                                default:
                                    tech.Positioncollection.Remove(techPos);
                                    return;
                            }
                        } finally {
                            if (dlg != null) {
                                dlg.Dispose();
                            }
                        }

                    }
					#endregion
				}
                // Both paths end by saving when in edit mode and rebuilding the tree from the
                // current technology's positions.
                Speicherabfrage();
				TreeViewLoad();
			} catch(Exception ex) { 
				// Any exception, including the assembly check above, is reported through
				// FenvitoEvents.Notification instead of propagating.
				FenvitoEvents.Notification(ex); 
			}
        }

        /// <summary>
        /// Opens the position dialog and then follows its result: Yes moves to the previous
        /// sibling, No to the next, as long as that sibling holds a position. The selected tabs
        /// carry over through mainTab and subTab. For siblings A, B, C, answering No on B opens C;
        /// No on C finds no next sibling and ends the loop.
        /// </summary>
        private void ItemBearbeiten(TreeListViewItem tlvi) {
            TreeListViewItem tlvi2 = tlvi;
			int mainTab=0;
			int subTab=0;
            DialogResult _res = ItemBearbeitenDialogResult(tlvi2, ref mainTab, ref subTab);
            bool WeiteresItem= true;
            while ((_res == DialogResult.Yes || _res == DialogResult.No) && WeiteresItem != false) {
				WeiteresItem=false;
                TreeListViewItemCollection items;
                // Siblings are the list's top-level items for a root item, otherwise the parent's
                // children.
                if (tlvi2.Parent == null)
                    items = tlvi2.ListView.Items;
                else
                    items = tlvi2.Parent.Items;
                if (_res == DialogResult.Yes) {
                    for (int i = 1; i < items.Count; i++) {
                        if (items[i] == tlvi2 && items[i - 1].Tag != null && items[i - 1].Tag is TechnologiePosition) {
                            tlvi2 = items[i - 1];
                            _res = ItemBearbeitenDialogResult(tlvi2, ref mainTab, ref subTab);
                            WeiteresItem = true;
                            break;
                        }
                    }
                } else if (_res == DialogResult.No) {
                    for (int i = 0; i < items.Count - 1; i++) {
                        if (items[i] == tlvi2 && items[i + 1].Tag != null && items[i + 1].Tag is TechnologiePosition) {
                            tlvi2 = items[i + 1];
                            _res = ItemBearbeitenDialogResult(tlvi2, ref mainTab, ref subTab);
                            WeiteresItem = true;
                            break;
                        }
                    }
                }
            }
		}

		///<Summary>Über Doppelklick auf eine Position kommt man hier herein; Es kann eine neue Komponentenzeichnungsnr und eine neue ArbeitsplanNr gewählt werden.</Summary>
        private DialogResult ItemBearbeitenDialogResult(TreeListViewItem tlvi, ref int mainTab, ref int subTab) {
            DialogResult result = DialogResult.None;
			if(tlvi.Tag!=null){
				// Special tree items open no dialog and return None, which ends the navigation
				// loop.
				if(tlvi is SpecialPPSTreeviewItem) return result;
				if(tlvi.Tag is TechnologiePosition){
					TechnologiePosition techpos=(TechnologiePosition)tlvi.Tag;
					Technologie tech=techpos.Technologie;
					using (TechArbeitsgangAddDlg dlg = new TechArbeitsgangAddDlg(tech, techpos)) {
						if (this.Änderungssperre == true) dlg.SetReadOnly();
						dlg.StartPosition = FormStartPosition.Manual;
						dlg.Location = new Point(200, 10);
						// Restores the tabs chosen in the previous dialog so that browsing between
						// positions stays on the same page.
						dlg.SelectedMainTab = mainTab; dlg.SelectedSubTab = subTab;
						result = dlg.ShowDialog();
						switch (result) {
							case DialogResult.No:
							case DialogResult.OK:
							case DialogResult.Yes:
								// An accepted dialog writes the position into its technology's
								// collection, forces a save and reselects the item by position ID
								// among the visible items.
								tech.Positioncollection.UpdateSinglePosition(dlg.TechPos, true);
								this.speichernErzwingen = true;
								if (this.tlvArbeitsgänge.Items.Count > 0) {
									TreeListViewItem temp = this.tlvArbeitsgänge.Items[0] as TreeListViewItem;
									while (temp != null) {
										if (temp.Tag is TechnologiePosition && ((TechnologiePosition)tlvi.Tag).ID == ((TechnologiePosition)temp.Tag).ID) {
											temp.Selected = true;
											break;
										}
										temp = temp.NextVisibleItem;
									}
								}
								break;
						}
						mainTab = dlg.SelectedMainTab; subTab = dlg.SelectedSubTab;
						// The tree item is refreshed from the dialog's position whatever the
						// dialog returned; the cast requires a TechnologieTreeListViewItem.
						this.tlvArbeitsgänge.PositionUpdate(dlg.TechPos, (TechnologieTreeListViewItem)tlvi);
					}
					// Sibling tags are rebound to the collection's instances by PosID; a position
					// missing from the collection throws, and nothing here catches it.
					TreeListViewItemCollection items=null;
					if(tlvi.Parent!=null){
						items=tlvi.Parent.Items;
					}else{
						items=this.tlvArbeitsgänge.Items;
					}
					foreach (TreeListViewItem item in items) {
						if (item.Tag is TechnologiePosition) {
							TechnologiePosition tpos = tech.Positioncollection.PositionByID(((TechnologiePosition)item.Tag).PosID);
							if (tpos == null) {
								throw new System.ApplicationException(Sprachtools.Translate("Es ist ein schwerer Fehler aufgetreten! Die Technologieposition konnte nicht gefunden werden!"));
							}
							item.Tag = tpos;
						}
					}
				}
				// Speicherabfrage runs for every item with a tag, including tags that are not
				// positions.
				Speicherabfrage();
			}
			return result;
		}


		///<Summary>Kopiert Technologieposition und alle Unterpositionen.</Summary>
		private void ItemPosKopieren(TreeListViewItem tlvi){
            // Copying is skipped under a change lock, and only top-level positions can be copied;
            // sub-levels get a notification. The copy goes through the NeuePositionAnfügen
            // overload with no target item, after which the tree is collapsed and renumbered.
            if (this.Änderungssperre == true)
            {
                return;
            }
			if(tlvi!=null && tlvi.Level>0){
				FenvitoEvents.Notification(Sprachtools.Translate("Unterpositionen können nicht kopiert werden."));
				return;
			}
            if (tlvi.Tag is TechnologiePosition) {
                this.NeuePositionAnfügen((TechnologiePosition)tlvi.Tag, (TreeListViewItem)null);
            }
			tlvArbeitsgänge.CollapseAll();
			tlvArbeitsgänge.NeuNummerieren();
		}
		#endregion	

		#region Positionsbearbeitung(auch Baugruppenanleger)
        /// <summary>
        /// Dispatches on the item's tag type in this order: a top-level position opens the browsing
        /// editor. Resource, material, machine, worker, nested position and external-work tags
        /// select their owning position item instead and open the dialog on the matching section.
        /// </summary>
        private void ItemPositionBearbeiten(TreeListViewItem tlvi) {
            if (tlvi.Level == 0 && tlvi.Tag is TechnologiePosition) {
                ItemBearbeiten(tlvi);
            } else if (tlvi.Tag is PPS.Planung.Arbeitsgänge.EigenleistungRessourcen) {
                tlvi.Selected = false;
                tlvi = this.getTechPosItem(tlvi);
                tlvi.Selected = true;
                this.showTechPosArbeitsgangAddDlg(tlvi, Positionsart.EigenleistungRessource);
            } else if (tlvi.Tag is ArtikelModul.Artikel) {
                tlvi.Selected = false;
                tlvi = this.getTechPosItem(tlvi);
                tlvi.Selected = true;
                this.showTechPosArbeitsgangAddDlg(tlvi, Positionsart.Material);
            } else if (tlvi.Tag is Technologie) {
                // For an assembly technology node, the owning position is kept for the refresh
                // below; a technology already in edit mode ends the method.
                TechnologiePosition lastpos = this.getTechPosItem(tlvi).Tag as TechnologiePosition;
                Technologie tech = tlvi.Tag as Technologie;
                if (tech == null || tech.Editiermodus == true) return;
                try {
                    tech.QueryEditmode();
                    if (tech != null) {
                        // Before the nested edit form opens, IsNew is cleared and the
                        // responsibility areas and position collection are set to null.
                        tech.IsNew = false;
                        tech.VerantwortBereiche = null;
                        tech.Positioncollection = null;
                        using (TechnologieEditForm frm = new TechnologieEditForm(tech)) {
                            frm.ShowDialog(this);
                        }
                    }
                } catch (Exception ex) {
                    tech.LeaveEditmode();
                    FenvitoEvents.Notification(ex.Message);
                } finally {
                    tech.LeaveEditmode();
                }
                // Expanded states of the top-level items are remembered by index and reapplied
                // after the reload, so if the item order or count changes they land on other
                // items; collapsed items store null.
                TechnologieTreeListViewItemAufgeklapptMerker[] merker = new TechnologieTreeListViewItemAufgeklapptMerker[this.tlvArbeitsgänge.Items.Count];
                for (int i = 0; i < merker.Length; i++) {
                    if (this.tlvArbeitsgänge.Items[i].IsExpanded && this.tlvArbeitsgänge.Items[i] is TechnologieTreeListViewItem) {
                        merker[i] = ((TechnologieTreeListViewItem)this.tlvArbeitsgänge.Items[i]).AufgeklapptStatusMerkenSoGutEsEbenGeht();
					} else {
						merker[i]=null;
					}
                }
                // The owning position is written back into its technology's collection before the
                // tree is emptied and reloaded.
                lastpos.Technologie.Positioncollection.UpdateSinglePosition(lastpos, true);
                this.tlvArbeitsgänge.Empty();
                this.TreeViewLoad();
                // The loop stops at the shorter of the remembered array and the new item list.
                for (int i = 0; i < merker.Length && i < this.tlvArbeitsgänge.Items.Count; i++) {
                    if (this.tlvArbeitsgänge.Items[i] is TechnologieTreeListViewItem) {
                        ((TechnologieTreeListViewItem)this.tlvArbeitsgänge.Items[i]).ItemAufklappen(merker[i]);
                    }
                }
            } else if (tlvi.Tag is PPS.Ressourcen.Maschine) {
                tlvi.Selected = false;
                tlvi = this.getTechPosItem(tlvi);
                tlvi.Selected = true;
                this.showTechPosArbeitsgangAddDlg(tlvi, Positionsart.EigenleistungRessource);
            } else if (tlvi.Tag is PPS.Ressourcen.Arbeitskraft) {
                tlvi.Selected = false;
                tlvi = this.getTechPosItem(tlvi);
                tlvi.Selected = true;
                this.showTechPosArbeitsgangAddDlg(tlvi, Positionsart.EigenleistungRessource);
            } else if (tlvi.Tag is TechnologiePosition) {
                tlvi.Selected = false;
                tlvi = this.getTechPosItem(tlvi);
                tlvi.Selected = true;
                this.showTechPosArbeitsgangAddDlg(tlvi, Positionsart.Arbeitsgang);
            } else if (tlvi.Tag is FremdleistungTechPos) {
                tlvi.Selected = false;
                tlvi = this.getTechPosItem(tlvi);
                tlvi.Selected = true;
                this.showTechPosArbeitsgangAddDlg(tlvi, Positionsart.Fremdleistung);
            }
			// Every branch ends by saving when the technology is in edit mode.
			Speicherabfrage();
		}


		#endregion

	}
}
