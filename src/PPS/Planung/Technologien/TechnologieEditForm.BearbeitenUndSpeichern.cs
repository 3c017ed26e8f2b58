/*
 * Drives the editing, synchronising, deleting and saving of a routing (Technologie) through the
 * tree list of positions, tlvArbeitsgänge. Toolbar overrides and list events forward to a few
 * worker methods that open modal dialogs, write results into the position collections and then
 * re-point each tree item's Tag at the object now held in the collection. Speichern copies the
 * header controls into aktTechnologie via DatenAusDialog, checks the number, saves and logs any
 * status change. The speichert flag blocks a nested save while one is running, and
 * speichernErzwingen forces exactly one save after a position change even when the save button is
 * disabled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Fenvito.Globalization;

using WindowsControlLibrary;
using WindowsControlLibrary.Logging;


using PPS;
using PPS.Enumerations;
using PPS.Data;
using PPS.Planung.Technologien.Druckoptionen;

namespace PPS.Planung.Technologien
{
	public partial class TechnologieEditForm : FenvitoBaseForm
	{
		#region Init / Configure


		/// <summary>
		/// Acts only on items tagged with a Technologie (an assembly row) and only without the
		/// change lock. With nurSynchronisieren false, the master routing is first opened in its
		/// own modal edit form, and nothing happens if it is already in edit mode. With true, only
		/// the sync question is asked.
		/// </summary>
		void ItemPositionBearbeitenStamm(TreeListViewItem tlvi, bool nurSynchronisieren)
		{
			if(((ListViewItem) tlvi).Tag is Technologie && !this.Änderungssperre)
			{
				// getTechPosItem climbs to the nearest ancestor tagged with a TechnologiePosition,
				// which is the position holding this assembly.
				TechnologiePosition pos = ((ListViewItem)getTechPosItem(tlvi)).Tag as TechnologiePosition;
				Technologie tech = tlvi.Tag as Technologie;
				Technologie stammTech = tech.GetStammtechnologie();
				// Without a master routing there is nothing to open or sync, so the method ends.
				if (stammTech == null)
				{
					return;
				}

				if(!nurSynchronisieren)
				{
					if (stammTech.Editiermodus)
					{
						return;
					}
					TechnologieInNeuemEditFormÖffnen(stammTech);
				}

				if(MessageBox.Show(Sprachtools.Translate("Soll die Baugruppe mit der Stammtechnologie '{0}' abgeglichen werden?",stammTech.TechnologieNummer+" - "+stammTech.Bezeichnung),Sprachtools.Translate("Baugruppe synchronisieren"),MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
				{
					BaugruppeMitStammSynchronisieren(tech,pos);
				}

				// The position is refreshed and the tree rebuilt whether or not the user agreed to
				// sync, so changes made in the master form are shown.
				pos.Technologie.Positioncollection.UpdateSinglePosition(pos, true);
				this.tlvArbeitsgänge.Empty();
				TreeViewLoad();
				Speicherabfrage();
			}
		}


		/// <summary>
		/// Returns true only when the assembly entry was swapped. Edits running on any reported
		/// assembly stop the sync and list those assemblies in a log window. Otherwise, and only
		/// for a copy (KopieNummer &gt; 0) whose master ID differs from its own, the entry in
		/// techPos that points at oldTech is replaced by one pointing at the master.
		/// </summary>
		bool BaugruppeMitStammSynchronisieren(Technologie oldTech, TechnologiePosition techPos)
		{
			string[] editingTechs = oldTech.BaugruppenInEditMode(true);

			if (editingTechs.Length>0)
			{
				//
				//	Es wurden Technologien gefunden, die derzeit im Editiermodus sind.
				//
				string message = Sprachtools.Translate("Baugruppen werden zur Zeit bearbeitet. Synchronisation abgebrochen.\r\n\r\n");
				foreach (string laufText in editingTechs)
				{
					// Null or empty names are skipped, so the message only lists real entries.
					if (laufText!=null && laufText!="")
						message = message + laufText + "\r\n";
				}

				EventLogWindow form = new EventLogWindow(message);
				form.ShowDialog(this);

				return false;
			}


			BaugruppenPosition bugPos = null;

				
			//prüfen ob es in der aktuellen Technologie eine Baugruppe gibt, auf die man die Stammtechnologie triggern kann
			{
				int newTechID = oldTech.GetStammtechnologieID();


				// Example: oldTech ID 40, KopieNummer 2, master ID 12, so the search looks for the
				// entry with TechnologieID 40. If oldTech is its own master, bugPos stays null and
				// false is returned.
				if(oldTech.ID != newTechID && oldTech.KopieNummer>0)
				{
					foreach(BaugruppenPosition sl in techPos.BaugruppenCollection)
					{
						if (sl.TechnologieID == oldTech.ID)
						{
							bugPos = sl;
							break;

						}

					}
				}

				if (bugPos != null)
				{
					try
					{
						dbConn.BeginTransaction();
						// The old entry's LightELB is taken before removal and set on the new
						// entry, so it survives the swap.
						LightELB tmpLE = bugPos.LightELB;
						techPos.BaugruppenCollection.Remove(bugPos,true);
						bugPos = new BaugruppenPosition(techPos,newTechID);
						bugPos.LightELB = tmpLE;
				
						dbConn.Commit();
					}
					catch (Exception ex)
					{
						// Removal and re-creation share one transaction, so a failure in either
						// rolls both back and the method reports false.
						dbConn.Rollback();
						FenvitoEvents.Notification(ex);
						return false;
					}


					return true;

				}
			}
			return false;
		}


		/// <summary>
		/// Stammtechnologie im EditForm öffnen;
		/// </summary>
		/// <param name="tech"></param>
		private void TechnologieInNeuemEditFormÖffnen(Technologie tech)
		{
			try
			{
				// Edit mode is requested before the nested form opens. The finally block leaves it
				// once the modal form closes.
				tech.QueryEditmode();

				if (tech != null)
				{
					TechnologieEditForm etech = new TechnologieEditForm(tech);
					etech.ShowDialog(this);			

				}
			}
			catch (Exception ex)
			{
				tech.LeaveEditmode();
				FenvitoEvents.Notification(ex.Message);
			}
			finally
			{   
				tech.LeaveEditmode();
			}
		}


		/// <summary>
		/// Diese Methode öffnet den Dialog zum erstellen einer neuen Technologie Position
		/// </summary>
		private void showTechPosArbeitsgangAddDlg(TreeListViewItem tlvi, TechnologieEditForm.Positionsart art)
		{
			TreeListViewItem oldItem = tlvi;

			int mainTab = 0;	// Arbeitsgang
			int subTab  = 0;

			// Opens the dialog for the item, then keeps stepping through its siblings. Yes moves
			// to the previous sibling and No to the next, as long as that sibling is tagged with a
			// TechnologiePosition, and each step opens ItemBearbeitenDialogResult with the last
			// used tabs.
			DialogResult ret = this.showTechPosArbeitsgangAddDlgResult(oldItem, art,ref mainTab, ref subTab);

			bool loop = true;

			// loop is cleared on each pass and set only when a neighbour was opened. Any other
			// result, a non-position neighbour or the list edge ends the loop.
			while ((ret == DialogResult.Yes || ret == DialogResult.No) && loop != false)
			{
				loop=false;

				// Elternitem
				TreeListViewItemCollection items = (oldItem.Parent == null) ? oldItem.ListView.Items : oldItem.Parent.Items;

				if (ret==DialogResult.Yes)	//addTlvi + inserted
				{
					// Starts at 1 because the first item has no predecessor. Example: with Yes on
					// index 0 nothing matches and the loop ends; on index 3, index 2 is opened.
					for (int i=1;i<items.Count;i++)
					{
						if (items[i] == oldItem)
						{
							if (items[i-1].Tag != null && items[i-1].Tag is TechnologiePosition)
							{
								oldItem = items[i-1];
								ret = this.ItemBearbeitenDialogResult(oldItem, ref mainTab,ref subTab);						

								//
								//	Schleife wiederholen
								//
								loop=true;
								break;
							}
							else
							{
								break;
							}
						}
					}

				}
				else if (ret==DialogResult.No)	// updated
				{
					// Stops one before the end because the last item has no successor.
					for (int i=0;i<items.Count-1;i++)
					{
						if (items[i] == oldItem)
						{
							if (items[i+1].Tag != null && items[i+1].Tag is TechnologiePosition)
							{
								oldItem = items[i+1];
								ret = this.ItemBearbeitenDialogResult(oldItem, ref mainTab,ref subTab);									
								//
								//	Schleife wiederholen
								//
								loop=true;
								break;
							}
							else
							{
								break;
							}
						}
					}

				}
			}
		}

		/// <summary>
		/// Diese Methode öffnet den Dialog zum erstellen einer neuen Technologie Position
		/// </summary>
		private DialogResult showTechPosArbeitsgangAddDlgResult(TreeListViewItem tlvi, TechnologieEditForm.Positionsart art, ref int mainTab, ref int subTab)
		{
			DialogResult ret = DialogResult.None;

			// The position string is kept so it can be put back on the position returned by the
			// dialog after UpdateSinglePosition.
			string oldPosString = tlvi.PositionsString;

			Technologie tech = ((TechnologiePosition)((ListViewItem)tlvi).Tag).Technologie;
			using (TechArbeitsgangAddDlg tForm = new TechArbeitsgangAddDlg(tech,((TechnologiePosition)((ListViewItem)tlvi).Tag)))
			{
				if (this.Änderungssperre)
				{
					tForm.SetReadOnly();
				}

				tForm.StartPosition = FormStartPosition.Manual;
				tForm.Location = new System.Drawing.Point(200,10);
				

				// Only art sets the opening tabs; the incoming mainTab and subTab values are not
				// read here. Example: Baugruppe opens main tab 1, sub tab 2, and Fremdleistung
				// opens main tab 2, sub tab 0.
				switch(art) 
				{
					case Positionsart.Baugruppe:
						tForm.SelectedMainTab = 1;
						tForm.SelectedSubTab = 2;
						break;
					case Positionsart.EigenleistungRessource:
						tForm.SelectedMainTab = 1;
						tForm.SelectedSubTab = 0;
						break;
					case Positionsart.Material:
						tForm.SelectedMainTab = 1;
						tForm.SelectedSubTab = 1;
						break;
					case Positionsart.Arbeitsgang:
						tForm.SelectedMainTab = 0;
						tForm.SelectedSubTab = 0;
						break;
					case Positionsart.Fremdleistung:
						tForm.SelectedMainTab = 2;
						tForm.SelectedSubTab = 0;
						break;

				}

				ret = tForm.ShowDialog();


				// OK, Yes and No all mean the dialog kept a position, while Yes and No also ask
				// the caller to step on. Each forces the next save and writes the position back.
				if (ret == DialogResult.OK || ret == DialogResult.Yes || ret == DialogResult.No)
				{
					this.speichernErzwingen = true;

					tech.Positioncollection.UpdateSinglePosition(tForm.TechPos, true);
					tForm.TechPos.PositionsString = oldPosString;

					//gleichen Tag in der Liste finden und Tag tauschen
					if (this.tlvArbeitsgänge.Items.Count >0)
					{
						TreeListViewItem oldL = this.tlvArbeitsgänge.Items[0];

						// Walks the items through NextVisibleItem from the first one and selects
						// the first whose position ID equals the edited one.
						do
						{
							if (((ListViewItem) oldL).Tag is TechnologiePosition && ((TechnologiePosition)((ListViewItem) tlvi).Tag).ID == ((TechnologiePosition) ((ListViewItem)oldL).Tag).ID)
							{
								((ListViewItem)oldL).Selected = true;
								break;
							}
							oldL = oldL.NextVisibleItem;
						}
						while (oldL!=null);
					}

				}

				// The dialog's final tabs go back to the caller, so the next dialog in the
				// stepping loop opens on the same tab.
				mainTab = tForm.SelectedMainTab;
				subTab  = tForm.SelectedSubTab;

				tlvArbeitsgänge.PositionUpdate(tForm.TechPos,(TechnologieTreeListViewItem)tlvi);
			}

			//
			//	Die Tags müssen trotzdem aktiviert werden, da sonst immer der alte Tag (der für den Stamm)
			//	übergeben wird!
			//
			TreeListViewItemCollection items = null;
			if (tlvi.Parent != null)
			{
				items = tlvi.Parent.Items;
			}
			else
			{
				items = tlvArbeitsgänge.Items;
			}

			// Each sibling's position is looked up again by PosID. A missing one throws
			// ApplicationException to the caller rather than leave a Tag pointing at an object
			// that is no longer in the collection.
			foreach (TreeListViewItem tlviChild in items)
			{

				if (tlviChild.Tag is TechnologiePosition)
				{
					TechnologiePosition newPos = tech.Positioncollection.PositionByID(((TechnologiePosition)tlviChild.Tag).PosID);
					
					if (newPos == null)
					{
						throw new ApplicationException(Sprachtools.Translate("Es ist ein schwerer Fehler aufgetreten! Die Technologieposition konnte nicht gefunden werden!"));
					}

					tlviChild.Tag = newPos;
				}
			}
			return ret;
		}


		/// <summary>
		/// Diese Methode gibt das Parent Item mit dem gültigen Tag "TechnologiePosition" zurück
		/// </summary>
		/// <param name="tlvi"></param>
		/// <returns></returns>
		private TreeListViewItem getTechPosItem(TreeListViewItem tlvi)
		{
			// Climbs the Parent chain recursively. A root without a matching Tag is returned
			// itself, so callers must still check the Tag type.
			if (((ListViewItem)tlvi).Tag is TechnologiePosition)
				return tlvi;
			else
				if (tlvi.Parent != null)
				return getTechPosItem(tlvi.Parent);
			else
				return tlvi;
		}


		/// <summary>
		/// Diese Methode gibt das Parent Item mit dem gültigen Tag "Technologie" zurück
		/// </summary>
		/// <param name="tlvi"></param>
		/// <returns></returns>
		private TreeListViewItem getBaugruppenItem(TreeListViewItem tlvi)
		{
			// Same climb as getTechPosItem, but it stops at a Technologie tag and falls back to
			// the root.
			if (((ListViewItem)tlvi).Tag is Technologie)
				return tlvi;
			else
				if (tlvi.Parent != null)
				return getBaugruppenItem(tlvi.Parent);
			else
				return tlvi;
		}

		/// <summary>
		/// Depth-first search. It returns tech when the position's ParentTechnologieID matches,
		/// otherwise it recurses into the routing of every assembly entry of every position. A
		/// branch without a match throws, the throw is swallowed and the next branch is tried.
		/// Example: parent ID 7, tech 3 holding an assembly for routing 7 returns routing 7.
		/// </summary>
		private Technologie FindTechnologieForTechPos(TechnologiePosition techPos, Technologie tech)
		{
			if (techPos.ParentTechnologieID == tech.ID)
				return tech;
			else
			{
				foreach (TechnologiePosition pos in tech.Positioncollection)
				{
					foreach (BaugruppenPosition pos2 in pos.BaugruppenCollection)
					{
						try
						{
							return FindTechnologieForTechPos(techPos,pos2.Technologie);
						}
						catch (ApplicationException)
						{
						}
					}
				}
			}

			throw new ApplicationException(Sprachtools.Translate("Es ist ein schwerer Fehler aufgetreten! Die Obertechnologie konnte nicht gefunden werden!"));
		}


		/// <summary>
		/// Diese Methode löscht die ausgewählte Technologie-Position aus allen Gruppen
		/// </summary>
		private void PositionLöschen()
		{
			// Needs a selected item tagged with a position and no change lock.
			if (tlvArbeitsgänge.SelectedIndices.Count > 0 && !this.Änderungssperre &&  ((ListViewItem)tlvArbeitsgänge.SelectedItems[0]).Tag is TechnologiePosition)
			{
				TechnologiePosition tPos = (TechnologiePosition)((ListViewItem)tlvArbeitsgänge.SelectedItems[0]).Tag;
				if (MessageBox.Show(Sprachtools.Translate("Soll die Technologieposition \"{0}\" wirklich entfernt werden?",tPos.Arbeitsgang.Bezeichnung), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
				{
					string[] editingTechs = aktTechnologie.BaugruppenInEditMode(false, tPos.ID);

					// Deletion is refused while any assembly reported for this position is being
					// edited.
					if (editingTechs.Length>0)
					{
						//
						//	Es wurden Technologien gefunden, die derzeit im Editiermodus sind.
						//
						string message = Sprachtools.Translate("Baugruppen werden zur Zeit bearbeitet. Arbeitsgang kann nicht gelöscht werden.\r\n\r\n");
						foreach (string laufText in editingTechs)
						{
							if (laufText!=null && laufText!="")
								message = message + laufText + "\r\n";
						}

						using (EventLogWindow form = new EventLogWindow(message))
							form.ShowDialog(this);

						return;
					}

					try
					{
						// Items below the top level belong to a sub-routing. That routing is
						// loaded by ParentTechnologieID and the position is removed from it, while
						// top-level positions are removed from aktTechnologie directly.
						if (tlvArbeitsgänge.SelectedItems[0].Level > 0)
						{
							TechnologiePosition pos = (TechnologiePosition)((ListViewItem)tlvArbeitsgänge.SelectedItems[0]).Tag;
							Technologie tech = new Technologie(pos.ParentTechnologieID);
						
							tech.Positioncollection.Remove(pos);
						
							UpdateButtons();
						}
						else
						{
							aktTechnologie.Positioncollection.Remove((TechnologiePosition)((ListViewItem)tlvArbeitsgänge.SelectedItems[0]).Tag);
						}
						tlvArbeitsgänge.RemoveItemByTag(((ListViewItem)tlvArbeitsgänge.SelectedItems[0]).Tag);

						// After removal, the list's position tags are re-pointed at the objects
						// now held in aktTechnologie's collection, by PosID.
						foreach (TreeListViewItem sub in tlvArbeitsgänge.Items )
						{
							if (sub.Tag is TechnologiePosition)
							{
								sub.Tag = this.aktTechnologie.Positioncollection.PositionByID(((TechnologiePosition)sub.Tag).PosID);
							}
						}
					    this.UpdateButtons();
					}
					catch (ApplicationException)
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Technologieposition kann nicht gelöscht werden!"));
					}

					// A save is forced and edit mode requested even when removal failed, and then
					// the save prompt runs.
					speichernErzwingen = true;

					if (this.aktTechnologie != null && !this.aktTechnologie.Editiermodus)
					{
						this.aktTechnologie.QueryEditmode();
					}
					Speicherabfrage();
				}
			}
		}

		/// <summary>
		/// Diese Methode gibt das Parent Item mit dem gültigen Tag "Technologie" zurück
		/// </summary>
		/// <param name="tlvi"></param>
		/// <returns></returns>
		private TreeListViewItem getParentTechItem(TreeListViewItem tlvi)
		{
			// Climbs parents until an item tagged with a Technologie is found. Unlike
			// getBaugruppenItem, it has no root fallback.
			if (((ListViewItem)tlvi).Tag is Technologie)
				return tlvi;
			else
				return getParentTechItem(tlvi.Parent);
		}


		/// <summary>
		/// Diese Methode gibt das Parent Item mit dem gültigen Tag "TechnologiePosition" zurück
		/// </summary>
		/// <param name="tlvi"></param>
		/// <returns></returns>
		private TreeListViewItem getParentTechPosItem(TreeListViewItem tlvi)
		{
			if (((ListViewItem)tlvi).Tag is TechnologiePosition)
				return tlvi;
			else
				return getParentTechPosItem(tlvi.Parent);
		}

		#endregion

		#region Daten setzen

		/// <summary>
		/// Copies every header control into aktTechnologie and its base article, and does nothing
		/// without a routing.
		/// </summary>
		public void DatenAusDialog()
		{
			if (this.aktTechnologie != null)
			{
				this.aktTechnologie.Bezeichnung = tbBezeichnung.Text;
                this.aktTechnologie.BasisArtikel.DefaultVariante.Beschreibung = tbBezeichnung2.Text;
				this.aktTechnologie.Losgröße = this.ucLosgröße.WertEinheit;	
				this.aktTechnologie.Suchbegriff = tbMatchcode.Text;
				this.aktTechnologie.TechnologieNummer = tbNummer.Text;
				this.aktTechnologie.GültigAb = this.dateGültigAB.FenvitoValue;
				this.aktTechnologie.GültigBis = this.dateGültigBis.FenvitoValue;
				this.aktTechnologie.Status = (TechnologieStatus) cobStatus.SelectedItem;
				this.aktTechnologie.Bearbeiter = ucBearbeiter.Mitarbeiter;
				this.aktTechnologie.MengeTeilbar = ucTeilbar.Checked;
				this.aktTechnologie.LangBeschreibung = tabSprachenLangtext.MehrsprachenText;	
				this.aktTechnologie.KurzBeschreibung = tabSprachenKurztext.MehrsprachenText;
				this.aktTechnologie.BasisArtikel.Zeichnungsnummer = tbZeichnungsNummer.Text;
				this.aktTechnologie.BasisArtikel.Version = tbZeichnNrVersion.Text;

				// Any status other than Zertifiziert locks the production article. Zertifiziert
				// asks before unlocking an already locked article, and No keeps the lock.
				if (this.aktTechnologie.Status != TechnologieStatus.Zertifiziert)
				{
					this.aktTechnologie.BasisArtikel.ArtikelSperre = true;
				}
				else
				{
					if (this.aktTechnologie.BasisArtikel.ArtikelSperre)
					{
						if (MessageBox.Show(Sprachtools.Translate("Dazugehörigen Produktionsartikel entsperren?"),Sprachtools.Translate("Technologiestatus '{0}'",TechnologieStatus.Zertifiziert.ToString()),MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes)
						{
							this.aktTechnologie.BasisArtikel.ArtikelSperre = false;
						}
					}
				}
			}
		}

        #endregion

        #region Speichern

        internal void TechnologieSpeichern()
        {
            this.Speichern();
        }

		protected override bool Speichern()
		{
			// speichert is true while a save runs, so a call made during that time returns false
			// at once.
			if (aktTechnologie != null && !this.speichert)
			{
				try
				{
					//Validation ok und Daten geändert
					if ((this.ValidateAllControls(tcHeader) && buSpeichern.Enabled) || speichernErzwingen)
					{
						speichernErzwingen = false;

						string statusLog = null;
						// The status change is detected before DatenAusDialog overwrites
						// aktTechnologie.Status with the combo's value.
						if (cobStatus.SelectedItem != aktTechnologie.Status)
						{
							statusLog = "Technologiestatus von \"" + aktTechnologie.Status.Bezeichnung + "\" in \""+cobStatus.SelectedItem.ToString()+"\" geändert";
						}

						this.speichert = true;

						DatenAusDialog();
                    
						if (printLoaded)
                        {
                            aktTechnologie.Druckoptionen = techPrintCheckBox1.GetFlagTechnologie();
                        }
                        
						// An empty number aborts the save and unlocks the field. The message is
						// skipped while the field has focus or the form is closing.
						if (this.tbNummer.Text == "")
						{
							if (!this.tbNummer.Focused && !isClosing)
							{
								MessageBox.Show(Sprachtools.Translate("Bitte geben Sie eine Nummer ein."),Sprachtools.Translate("Technologie bearbeiten"),MessageBoxButtons.OK,MessageBoxIcon.Information);
							}
							this.tbNummer.Protected = false;
							UpdateButtons();
							this.speichert = false;
							return false;
						}
						
						//prüfen ob Artikelnummer nicht schon in Varianten vorkommt
						if (aktTechnologie.IsNew)
						{
							// Only new routings are checked: a variant with this article number
							// refuses the save. Backslashes are doubled before quotes get their
							// backslash, so the added escapes are not doubled again.
							using (DataReaderEx drOrt = dbConn.getResultReaderEx("SELECT VariantenID FROM varianten WHERE aArtikelNummer='" + this.tbNummer.Text.Replace("\\","\\\\").Replace("'","\\'") + "'"))
							{
								if (drOrt.Read())
								{
									if (!this.tbNummer.Focused && !isClosing)
									{
										MessageBox.Show(Sprachtools.Translate("Es existiert bereits ein Artikel mit der Nummer '" + this.tbNummer.Text +"'\r\nBitte wählen Sie einen andere Technologienummer."),Sprachtools.Translate("Technologie bearbeiten"),MessageBoxButtons.OK,MessageBoxIcon.Information);
									}
									UpdateButtons();
									
									this.speichert = false;
			
									return false;	
								}
							}
						}
						tabSprachenLangtext.Speichern();
						tabSprachenKurztext.Speichern();
						
						// If the unit category may not change, the combo is reset, the lot size
						// re-read and the combo locked. Otherwise the chosen category becomes the
						// stored one.
						if (aktTechnologie.Losgröße.AktEinheit.Kategorie.ID	!= ppsEinheitKategorie.ID)
						{
							if (!PPSEinheitenkategorieÄnderbar)
							{
								
								cobEinheitKat.SelectedItem = ppsEinheitKategorie;
								aktTechnologie.Losgröße = this.ucLosgröße.WertEinheit;
								cobEinheitKat.Protected   = true;
							}
							else
							{
								ppsEinheitKategorie = (EinheitKategorie) cobEinheitKat.SelectedItem;
							}
						}
						aktTechnologie.Save();
						if (statusLog != null)
						{
							// The history entry is written only after Save succeeded.
							History.SaveLogInfo(statusLog,aktTechnologie,HistoryTables.Technologie);
						}
						this.tbNummer.Protected = true;
                        this.isSaved = true;
						UpdateButtons();
						this.speichert = false;
						return true;
					}
					else
					{
						UpdateButtons();
						this.speichert = false;
						return false;
					}
				}
				catch(System.Exception ex)
				{
					// Any failure unlocks the number field and clears speichert, so later saves
					// are not blocked.
					this.tbNummer.Protected = false;
					this.speichert = false;
					FenvitoEvents.Notification(ex);
					return false;
				}
			}
			else
			{
				this.speichert = false;
				return false;
			}
		}

		protected override void Bearbeiten()
		{
			if (this.aktTechnologie != null)
			{
				try
				{
					if (this.tlvArbeitsgänge.SelectedIndices.Count > 0)
					{
						this.ItemBearbeiten(this.tlvArbeitsgänge.SelectedItems[0]);
					}
					this.UpdateButtons();
				}
				catch (System.Exception ex)
				{
					FenvitoEvents.Notification(ex);
				}
			}
		}

		protected override void Neu()
		{
			this.NeuePositionAnfügen();
		}

		protected override void Drucken()
		{
			try
			{
				// Printing runs only once the save prompt without a discard option has succeeded.
				if (SpeicherabfrageOhneVerwerfen() && aktTechnologie != null)
				{
					TechnologieDruck.TechDrucken(aktTechnologie,this);
				}
			}
			catch(System.Exception ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}

		protected override void Kopieren()
		{
			if (this.aktTechnologie != null)
			{
				try
				{
                    // Copying positions only shows a notice; nothing is copied.
                    FenvitoEvents.Notification(Sprachtools.Translate("Das Kopieren von Technologiepositionen ist nicht möglich!"));
				}
				catch(System.Exception ex)
				{
					FenvitoEvents.Notification(ex);
				}
			}
		}

		protected override void Löschen()
		{
			this.PositionLöschen();
		}

		protected override void Verwerfen()
		{
			if (this.aktTechnologie != null && this.aktTechnologie.Editiermodus)
			{
				try
				{
					// Reject drops the unsaved changes. A routing then marked deleted closes the
					// form, otherwise the masks reload with both load flags cleared.
					this.aktTechnologie.Reject();
					if (this.aktTechnologie.IsDeleted)
					{
						this.Close();
					}
					else
					{
                        this.stammloaded = false;
                        verantwortBereichLoad = false;
						this.MaskenLaden();
						this.UpdateButtons();
					}
				}
				catch(System.Exception ex)
				{
					FenvitoEvents.Notification(ex);
				}
			}
		}

		private void tlvArbeitsgänge_ItemHinzufügen(object sender, WindowsControlLibrary.ListViewEditEventArgs e)
		{
			this.NeuePositionAnfügen();
		}

		private void tlvArbeitsgänge_ItemPosBearbeiten(object sender, WindowsControlLibrary.ListViewEditEventArgs e)
		{
			if (this.tlvArbeitsgänge.SelectedIndices.Count > 0)
			{
				this.ItemPositionBearbeiten(this.tlvArbeitsgänge.SelectedItems[0]);
			}
		}

		private void tlvArbeitsgänge_ItemPosBearbeitenStamm(object sender, WindowsControlLibrary.ListViewEditEventArgs e)
		{
			if (this.tlvArbeitsgänge.SelectedIndices.Count > 0)
			{
				// Opens the master routing first and then asks about syncing. The handler below
				// passes true and only asks.
				this.ItemPositionBearbeitenStamm(this.tlvArbeitsgänge.SelectedItems[0],false);
			}
		}


		private void tlvArbeitsgänge_ItemPosBaugruppeSynchronisieren(object sender, WindowsControlLibrary.ListViewEditEventArgs e)
		{
			if (this.tlvArbeitsgänge.SelectedIndices.Count > 0)
			{
				this.ItemPositionBearbeitenStamm(this.tlvArbeitsgänge.SelectedItems[0],true);
			}
		}


		private void tlvArbeitsgänge_ItemLöschen(object sender, WindowsControlLibrary.ListViewEditEventArgs e)
		{
			if (this.tlvArbeitsgänge.SelectedIndices.Count > 0)
			{
				this.PositionLöschen();
			}
		}

		private void tlvArbeitsgänge_ItemPosKopieren(object sender, WindowsControlLibrary.ListViewEditEventArgs e)
		{
			if (this.tlvArbeitsgänge.SelectedIndices.Count > 0)
			{
				this.ItemPosKopieren(this.tlvArbeitsgänge.SelectedItems[0]);
			}
		}

		private void tlvArbeitsgänge_ItemBearbeiten(object sender, WindowsControlLibrary.ListViewEditEventArgs e)
		{
			if (tlvArbeitsgänge.SelectedIndices.Count > 0)
			{
				// Top-level items are edited with ItemBearbeiten, deeper ones with
				// ItemPositionBearbeiten.
				if (this.tlvArbeitsgänge.SelectedItems[0].Level==0)
				{
					this.ItemBearbeiten(this.tlvArbeitsgänge.SelectedItems[0]);
				}
				else
				{
					this.ItemPositionBearbeiten(this.tlvArbeitsgänge.SelectedItems[0]);
				}
			}
		}


		#endregion

		private void tlvArbeitsgänge_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.UpdateButtons();

			// Any selected position fills the detail panel, but only a top-level one replaces the
			// transfers panel's position. A non-position selection clears only the details, and no
			// selection clears both.
			if (tlvArbeitsgänge.SelectedIndices.Count > 0)
			{
				if (((ListViewItem) this.tlvArbeitsgänge.SelectedItems[0]).Tag is TechnologiePosition)
				{
					TechnologiePosition pos = (TechnologiePosition) ((ListViewItem) this.tlvArbeitsgänge.SelectedItems[0]).Tag;
					this.techPosDetailInfoPanel.DisplayData(pos);

					//Anzeigen der Überführungen
					if (this.tlvArbeitsgänge.SelectedItems[0].Level == 0)
					{
                        this.uctechnologieÜberführung.AktTechPos = (TechnologiePosition) ((ListViewItem) this.tlvArbeitsgänge.SelectedItems[0]).Tag;
					}
				}
				else
				{
					this.techPosDetailInfoPanel.DisplayData(null);
				}
			}
			else
			{
                this.uctechnologieÜberführung.AktTechPos = null;
                this.techPosDetailInfoPanel.ClearContent(this.techPosDetailInfoPanel);
			}
		}

        private void TechnologieEditForm_Load(object sender, EventArgs e)
        {
        }
	}
}
