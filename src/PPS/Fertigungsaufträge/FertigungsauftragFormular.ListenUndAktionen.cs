/*
 * Fills the list views of the order form for the current production order held in aktAuftrag
 * (history, stock posting, serial and batch numbers, quantities, times and costs) and runs its
 * toolbar and context-menu actions. Each Update method first clears its list and stops there when
 * aktAuftrag is null, so an empty form never shows stale rows. Editing and deleting take a lock
 * through QueryEditmode and give it back with LeaveEditmode. Edit forms opened here are kept in
 * formList. Their Closed event reruns the search and releases edit mode.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Fenvito.Data;
using Fenvito.Globalization;
using LagerModul;
using PPS.Ressourcen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung;
using PPS.Planung.Technologien;
using FenvitoFormat = Fenvito.Format;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;

using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using PPS.Fertigungsaufträge.Lagerverwaltung;

		namespace PPS.Fertigungsaufträge
		{
	/// <summary>
	/// Formular für die Fertigungsaufträge
	/// </summary>
	public partial class FertigungsauftragFormular : FenvitoBaseForm, IFertigungsauftragGetter
	{

		#region UpdateFunctions

		/// <summary>
		/// Aktualisiert das History Listview.
		/// </summary>
		protected void UpdateHistory()
		{
			// Cleared before the null check so that with no order the list ends up empty rather
			// than keeping the previous order's rows.
			lvHistory.Empty();

			if(null == aktAuftrag)
			{
				return;
			}

			// The early return above comes before BeginUpdate, so every BeginUpdate reached here
			// is matched by the EndUpdate at the end.
			lvHistory.BeginUpdate();
			// Holds the FapIDs, as strings, of rows already inserted. It is shared by both passes,
			// so a work step that appears in both the active and the deleted history is shown only
			// once, from the first pass.
			ArrayList ListeID = new ArrayList();

			// Two passes. With i = 0 it reads the active history and later the visible
			// UnterPositionen. With i = 1 it reads the history of deleted work steps and the
			// VerdeckteUnterPositionen. The same i picks both sources, so they always belong
			// together.
			for (int i = 0; i < 2; i++)
			{
				// Hol den Buch-Log erstmal nach Mengen-Veränderungen, Arbeitsgangerstellungen usw..
				ArrayList histArray;

				if (0 == i)
					histArray = aktAuftrag.GetHistory();
				else
					histArray = aktAuftrag.GetHistoryGelöschteAG();

				// Splits the entries by BDEEingabe into two lists and sorts each with
				// FertigungsauftragHistoryComparer. The loop below walks histArray in its original
				// order.
				ArrayList BDEHistory = new ArrayList();
				ArrayList FAPHistory = new ArrayList();
				foreach (FertigungsauftragHistory eintrag in histArray)
				{
					if (eintrag.BDEEingabe)
						BDEHistory.Add(eintrag);
					else
						FAPHistory.Add(eintrag);
				}
				BDEHistory.Sort(new FertigungsauftragHistoryComparer());
				FAPHistory.Sort(new FertigungsauftragHistoryComparer());


				// At most one row is built per FapID. The whole histArray is handed to the
				// Tabelleneintrag helper together with that FapID.
				foreach (FertigungsauftragHistory eintrag in histArray)
				{
					bool isAlreadyInList = false;

					// Nachgucken ob die ID (im Sinne der HIST-Definition ArbeitsgangID) schon in der LV vorhanden ist
					for(int x = 0; x < ListeID.Count; x++)
					{
						// Compared as text because ListeID stores the IDs through ToString.
						string histID = eintrag.FapID.ToString();
						if(histID == ListeID[x].ToString())
						{
							isAlreadyInList = true;
							break;
						}
					}

					// Wenn noch nicht vorhanden, dann Eintrag liefern
					if(!isAlreadyInList)
					{
						// Index 0 of cobFilterArbeitsgang means no work-step filter. Any other
						// index casts the selected item to a position and requires a matching ID.
						// The person and machine filters below pass whenever no resource is
						// chosen.
						if(0 == cobFilterArbeitsgang.SelectedIndex ||
							(null != cobFilterArbeitsgang.SelectedItem && eintrag.FapID == ((FertigungsauftragPosition) cobFilterArbeitsgang.SelectedItem).ID) )
						{
							if(null == ucFilterPersonal.Ressource ||
								eintrag.ArbeitskraftID == ((Arbeitskraft) ucFilterPersonal.Ressource).ID)
							{
								if(null == ucHistoryMaschine.Ressource ||
									eintrag.MaschinenID == ucHistoryMaschine.Ressource.ID)
								{

									TreeListViewItem Tabelleneintrag = new TreeListViewItem(
										new string[this.lvHistory.Columns.Count]);

									// Tabellenkopf erzeugen (der in der TableLE aber nicht angezeigt wird)
									Tabelleneintrag = this.Tabelleneintrag(eintrag.FapID, histArray);

									// Vorbelegungen
									Tabelleneintrag.ImageIndex = 0;
									// The row shows the position's name and number. The
									// event-specific columns get "-" in this header row.
									Tabelleneintrag.SubItems[chBezeichnungHistory.Index].Text = eintrag.PositionsName;
									Tabelleneintrag.SubItems[chPositionenHistory.Index].Text = eintrag.PositionsNummerText;
									Tabelleneintrag.SubItems[chVeranlasst.Index].Text = "-";
									Tabelleneintrag.SubItems[chHistoryMaschine.Index].Text = "-";
									Tabelleneintrag.SubItems[chStueckzahl.Index].Text = "-";
									Tabelleneintrag.SubItems[chEreignis.Index].Text = "-";
									Tabelleneintrag.SubItems[chEingetragenAm.Index].Text = "-";

									// Uses the position list that belongs to the current pass, so
									// deleted work steps are looked up among the hidden
									// sub-positions.
									ArrayList positionen;
									if(0 == i)
										positionen = aktAuftrag.HauptPosition.UnterPositionen;
									else
										positionen = aktAuftrag.HauptPosition.VerdeckteUnterPositionen;


									// Finds the first Arbeitsgang position with the entry's FapID
									// and copies its quantities into the row. If none matches,
									// those columns keep the empty text they were created with.
									foreach (FertigungsauftragPosition fap in positionen)
									{
										if(fap.Typ == PositionsTyp.Arbeitsgang && fap.ID == eintrag.FapID)
										{
											Tabelleneintrag.SubItems[chSollmengeBDE.Index].Text =
												WertString(fap.SollMenge);
											Tabelleneintrag.SubItems[chIstmengeBDE.Index].Text =
												WertString(fap.IstMenge);

											Tabelleneintrag.SubItems[chAusschussBDE.Index].Text =
												FenvitoFormat.NKSMinAnzeige(fap.Ausschuss.Wert);
											Tabelleneintrag.SubItems[chNacharbeitBDE.Index].Text =
												FenvitoFormat.NKSMinAnzeige(fap.Nacharbeit.Wert);
											Tabelleneintrag.SubItems[chMehrarbeitBDE.Index].Text =
												FenvitoFormat.NKSMinAnzeige(fap.Mehrarbeit.Wert);

											// The difference is only computed when target and
											// actual quantity have units of the same category.
											// Otherwise the column stays empty. Example: target
											// 100 pieces and actual 80 pieces give 20.
											if(fap.SollMenge.AktEinheit.Kategorie == fap.IstMenge.AktEinheit.Kategorie)
											{
												WertEinheit w = fap.SollMenge - fap.IstMenge;
												Tabelleneintrag.SubItems[chDifferenzBDE.Index].Text =  WertString(w);
											}
											break;
										}
									}
			
									// ausklappen, einfügen, in nächste FertigungsAuftragsZeile wechseln
									Tabelleneintrag.Expand();
									// Sorted insert by position number text. It scans from the end
									// towards the front and inserts after the last row whose
									// number compares lower. Example: with rows "10" and "30", a
									// new "20" first meets "30" (not lower), then "10" (lower), so
									// it goes to index 1. An empty list or no lower row ends at y
									// = 0, which inserts at the top. This is a string comparison,
									// so "100" sorts before "20".
									for(int y = lvHistory.Items.Count; y >= 0; y--)
									{
										if(y == 0) // Bei Listendurchmustern immer am Anfang Reinspringen
										{
											lvHistory.Items.Insert(y,Tabelleneintrag);
											break;
										}
										else
										{
											if(0 > string.Compare(lvHistory.Items[y-1].SubItems[chPositionenHistory.Index].Text,
												Tabelleneintrag.SubItems[chPositionenHistory.Index].Text) )
											{
												lvHistory.Items.Insert(y, Tabelleneintrag);
												break;
											}
										}
									}
									// Recorded only after a row was inserted. An entry dropped by
									// the person or machine filter therefore does not block a
									// later entry with the same FapID that passes.
									ListeID.Add(eintrag.FapID.ToString());
								} // if um die Maschinen zu spezifizieren
							} // if um die Personalien zu spezifizieren
						}
					}
				}
			}

			// Ends the batch update started above, then redraws the list.
			lvHistory.EndUpdate();
			lvHistory.Refresh();

		}

		/// <summary>
		/// Lists the Technologie positions that are either the main position or additional
		/// production, for the stock posting tab.
		/// </summary>
		protected void UpdateLager()
		{
			lvBGLager.Empty();

			if(null == aktAuftrag)
			{
				return;
			}

			// Hinlegen welche PositionsTypen berücksichtigt werden sollen.
			ArrayList alleTypen = new ArrayList();
			alleTypen.Add(PositionsTyp.Technologie);

			// Resets the storage area chosen in ucBGLager on every refresh.
			ucBGLager.LagerBereich = null;

			foreach (FertigungsauftragPosition fapos in aktAuftrag.GetAllePositionen(alleTypen))
			{
				if(fapos.Zusatzproduktion || fapos.IstHauptPosition)
				{										
					ListViewItem listItem = new ListViewItem(new string[this.lvBGLager.Columns.Count]);
					
					listItem.SubItems[chBGPosNr.Index].Text = fapos.PositionsNummerText;
					listItem.SubItems[chBGPosBez.Index].Text = fapos.Bezeichnung;
					// The main position shows its target quantity. An additional-production
					// position shows its Zusatzmenge instead.
					listItem.SubItems[chBGLagermenge.Index].Text = fapos.IstHauptPosition ? FenvitoFormat.NKSMinAnzeige(fapos.SollMenge.Wert) : FenvitoFormat.NKSMinAnzeige(fapos.Zusatzmenge.Wert);
					listItem.SubItems[chBGLager.Index].Text = fapos.Lagerbezeichnung;
					listItem.SubItems[chBGChargennr.Index].Text = fapos.IstChargennummerpflichtig ? "Ja" : "Nein";					
					listItem.SubItems[chBGSeriennr.Index].Text = fapos.IstSeriennummerpflichtig ? "Ja" : "Nein";
					// The position object travels in Tag so that handlers of the list can reach it
					// directly.
					listItem.Tag = fapos;
					
					lvBGLager.Items.Add(listItem);
				}
			}
		}

		/// <summary>
		/// Lists the performed stock movements of material and technology positions, without the
		/// main position, filtered by position and by serial and batch text.
		/// </summary>
		protected void UpdateNummern()
		{
			// geladene Liste anpassen
			lvNummern.Empty();

			if(null == aktAuftrag)
			{
				return;
			}

			lvNummern.BeginUpdate();

			// mit alle Positionen
			ArrayList Positionen = cobNummernFilter.SelectedIndex == 0 ? aktAuftrag.GetAllePositionenInclGelöschte() : aktAuftrag.GetAllePositionen();

			ArrayList IDs = new ArrayList();

			foreach (FertigungsauftragPosition FP in Positionen)
			{
				if(!FP.IstHauptPosition)
				{
					if(FP.Typ == PositionsTyp.Technologie ||
						FP.Typ == PositionsTyp.Material)
					{

						// cobNummernFilter: index 0 includes deleted positions, index 1 uses only
						// current positions, and both let every position through. From index 2 on,
						// the selected item is a position and only its ID passes.
						if( cobNummernFilter.SelectedIndex < 2 ||
							FP.ID == ((FertigungsauftragPosition) cobNummernFilter.SelectedItem).ID)
						{
							// Hidden positions take their movements from the archive
							// (NummernArchiv). All others use Nummern.
							if(!FP.IsHidden) // Hier die Aktiven Positionen
							{
								// The search uses substring matching. IndexOf with an empty text
								// box returns 0, so empty filter fields match every entry.
								foreach (EntnahmeEinlagerungZuo eez in FP.Nummern)
								{
									// Suche nach Chargen oder Seriennr
									if(eez.Serial.IndexOf(tbSeriennummer.Text) != -1 && 
										eez.Charge.IndexOf(tbChargennummer.Text) != -1)
									{
										// Movements that were not carried out are not listed.
										if(eez.WurdeDurchgeführt)
										{
											ListViewItem myCharge = new ListViewItem(new string[this.lvNummern.Columns.Count]);
											myCharge.SubItems[chNummernPosition.Index].Text = FP.PositionsNummerText;
											// The article number is shown only when the article's
											// VariantenID is above 1. Otherwise the column is left
											// blank.
											myCharge.SubItems[chNummernArtikel.Index].Text = FP.WaWiArtikel.VariantenID > 1 ? FP.WaWiArtikel.Artikelnummer : "";
											myCharge.SubItems[chNummernBezeichnung.Index].Text = FP.Bezeichnung;

											// A withdrawal with a negative quantity is labelled as
											// a return. Every non-withdrawal is an "Einlagerung".
											if(eez.IstEntnahme)
												myCharge.SubItems[chNummernArt.Index].Text = eez.Menge.Wert >= 0 ? "Entnahme" : "Rückgabe"; // Nur bei Entnahmen Ändern
											else
												myCharge.SubItems[chNummernArt.Index].Text = "Einlagerung";

											myCharge.SubItems[chNummernSeriennr.Index].Text = eez.Serial;
											myCharge.SubItems[chNummernChargennr.Index].Text = eez.Charge;
											myCharge.SubItems[chNummernReststücknr.Index].Text = eez.Reststücknummer;
											// The minus sign is stripped because the direction
											// already shows in the type column. For example, -5 on
											// a withdrawal appears as "5" with "Rückgabe".
											myCharge.SubItems[chNummernMenge.Index].Text = 
												FenvitoFormat.NKSMinAnzeige(eez.Menge.Wert).Replace("-","");
											// When the order position's article has VariantenID 1
											// or lower, the location shows "-". Otherwise the full
											// storage location text is shown.
											if(eez.Auftragsposition != null && eez.Auftragsposition.WaWiArtikel != null && eez.Auftragsposition.WaWiArtikel.VariantenID <= 1 ) {
												myCharge.SubItems[chNummernLager.Index].Text = "-"; // Wird in der Aufrufenden Transaktion ermittelt
											} else {
												myCharge.SubItems[chNummernLager.Index].Text = eez.LagerPlatzBezeichnungKomplett;
											}
											// Only the date part of the entry time is shown.
											myCharge.SubItems[chNummernZeit.Index].Text = eez.Eintrag.Date.ToString();
											
											lvNummern.Items.Add(myCharge);
										}
									}
								}
							}
							else // Hier die archivierten Positionen
							{
								foreach (EntnahmeEinlagerungZuoArchiviert eez in FP.NummernArchiv)
								{
									// Suche nach Chargen oder Seriennr
									if(eez.Serial.IndexOf(tbSeriennummer.Text) != -1 && 
										eez.Charge.IndexOf(tbChargennummer.Text) != -1)
									{
										if(eez.WurdeDurchgeführt)
										{
											ListViewItem myCharge = new ListViewItem(new string[this.lvNummern.Columns.Count]);
											myCharge.SubItems[chNummernPosition.Index].Text = FP.PositionsNummerText;
											// Archived positions read the article number from
											// GelöschteFAPDaten, and only when its technology or
											// variant ID is above 1. Otherwise the column stays
											// empty.
											if(FP.GelöschteFAPDaten.TechnologieID > 1 || FP.GelöschteFAPDaten.VariantenID > 1)
											{
												myCharge.SubItems[chNummernArtikel.Index].Text = FP.GelöschteFAPDaten.Nummer;
											}
											myCharge.SubItems[chNummernBezeichnung.Index].Text = FP.Bezeichnung;

											if(eez.IstEntnahme)
												myCharge.SubItems[chNummernArt.Index].Text = eez.Menge.Wert >= 0 ? "Entnahme" : "Rückgabe"; // Nur bei Entnahmen Ändern
											else
												myCharge.SubItems[chNummernArt.Index].Text = " Einlagerung";

											myCharge.SubItems[chNummernSeriennr.Index].Text = eez.Serial;
											myCharge.SubItems[chNummernChargennr.Index].Text = eez.Charge;
											myCharge.SubItems[chNummernReststücknr.Index].Text = eez.Reststücknummer;
											myCharge.SubItems[chNummernMenge.Index].Text = 
												FenvitoFormat.NKSMinAnzeige(eez.Menge.Wert).Replace("-","");
											if(eez.Auftragsposition != null && eez.Auftragsposition.WaWiArtikel != null && eez.Auftragsposition.WaWiArtikel.VariantenID <= 1 ) {
												myCharge.SubItems[chNummernLager.Index].Text = "-"; // Wird in der Aufrufenden Transaktion ermittelt
											} else {
												myCharge.SubItems[chNummernLager.Index].Text = eez.LagerPlatzBezeichnungKomplett;
											}
											// The time is written only when an entry exists and
											// its date is not the default value. Otherwise the
											// column stays empty.
											if(eez.Eintrag != null && eez.Eintrag.Date != default(DateTime))
												myCharge.SubItems[chNummernZeit.Index].Text = eez.Eintrag.Date.ToString();
											
											lvNummern.Items.Add(myCharge);
										}
									}
								}
							}
						}
					}
				}
			}
			lvNummern.EndUpdate();
		}

		/// <summary>
		/// Rebuilds the quantity list and the time/cost list with one row each per Arbeitsgang or
		/// Technologie position. The main position is labelled "Summe" and tinted light blue.
		/// </summary>
		protected void UpdateListViews()
		{
			lvMengen.Empty();
			lvZeitenKosten.Empty();

			if(null != aktAuftrag)
			{
				// Hinlegen welche PositionsTypen berücksichtigt werden sollen.
				ArrayList alleTypen = new ArrayList();
				alleTypen.Add(PositionsTyp.Arbeitsgang);
				alleTypen.Add(PositionsTyp.Technologie);

				// The static flag CacheLagerBestandFromDB is switched on only for this loop. The
				// finally block puts back the previous value even if reading a position throws.
				bool savedCacheLagerbestand = FertigungsauftragPosition.CacheLagerBestandFromDB;

				try 
				{
					FertigungsauftragPosition.CacheLagerBestandFromDB = true;
					foreach (FertigungsauftragPosition fapos in aktAuftrag.GetAllePositionen(alleTypen))
					{
						// "n0" rounds to whole percent. For example, 66.6 becomes "67". The same
						// text is used in both lists.
						string Prozent = fapos.StatusProzent.ToString("n0");

						#region Mengentabelle

						ListViewItem listItem = new ListViewItem(new string[this.lvMengen.Columns.Count]);

						if(fapos.IstHauptPosition) 
						{
							listItem.SubItems[chNummerMenge.Index].Text = Sprachtools.Translate("Summe");
							// Colours every sub-item of the summary row, not just the first cell.
							for(int i = 0; i < listItem.SubItems.Count;i++)
							{
								listItem.SubItems[i].BackColor = System.Drawing.Color.LightBlue;
							}
						} 
						else 
						{
							listItem.SubItems[chNummerMenge.Index].Text = fapos.PositionsNummerText;
						}
						listItem.SubItems[chPositionMenge.Index].Text = fapos.Bezeichnung;
						listItem.SubItems[chStatusMenge.Index].Text = Sprachtools.Translate("{0}%", Prozent);
						listItem.SubItems[chSollMenge.Index].Text = FenvitoFormat.NKSMinAnzeige(fapos.SollMenge.Wert);
						listItem.SubItems[chIstMenge.Index].Text = FenvitoFormat.NKSMinAnzeige(fapos.IstMenge.Wert);
						listItem.SubItems[chMehrarbeitMenge.Index].Text = FenvitoFormat.NKSMinAnzeige(fapos.Mehrarbeit.Wert);
						listItem.SubItems[chNacharbeitMenge.Index].Text = FenvitoFormat.NKSMinAnzeige(fapos.Nacharbeit.Wert);
						listItem.SubItems[chAusschussMenge.Index].Text = FenvitoFormat.NKSMinAnzeige(fapos.Ausschuss.Wert);
						// Both lists store the position ID in Tag, not the position itself as the
						// stock list does.
						listItem.Tag = fapos.ID;

						lvMengen.Items.Add(listItem);

						#endregion

						#region ZeitenKosten

						listItem = new ListViewItem(new string[this.lvZeitenKosten.Columns.Count]);
						if(fapos.IstHauptPosition) 
						{
							listItem.SubItems[chNummerZeitenKosten.Index].Text = Sprachtools.Translate("Summe");
							for(int i = 0; i < listItem.SubItems.Count;i++)
							{
								listItem.SubItems[i].BackColor = System.Drawing.Color.LightBlue;
							}
						} 
						else 
						{
							listItem.SubItems[chNummerZeitenKosten.Index].Text = fapos.PositionsNummerText;
						}
						listItem.SubItems[chPositionZeitenKosten.Index].Text = fapos.Bezeichnung;
						listItem.SubItems[chStatusZeitenKosten.Index].Text = Sprachtools.Translate("{0}%", Prozent);
						listItem.SubItems[chIstKosten.Index].Text = FenvitoFormat.NKSMinAnzeige(fapos.IstKosten);
						listItem.SubItems[chSollKosten.Index].Text = FenvitoFormat.NKSMinAnzeige(fapos.SollKosten);
						listItem.SubItems[chIstZeit.Index].Text = FenvitoFormat.NKSMinAnzeige(fapos.IstZeit.Wert);
						listItem.SubItems[chSollZeit.Index].Text = FenvitoFormat.NKSMinAnzeige(fapos.SollZeit.Wert);
						listItem.SubItems[chIstZeitMaschine.Index].Text = FenvitoFormat.NKSMinAnzeige(fapos.IstZeitMaschine.Wert);
						listItem.SubItems[chSollZeitMaschine.Index].Text = FenvitoFormat.NKSMinAnzeige(fapos.SollZeitMaschine.Wert);
						listItem.SubItems[chRüstzeitIst.Index].Text = FenvitoFormat.NKSMinAnzeige(fapos.RüstzeitIst.Wert);
						listItem.SubItems[chRüstzeitSoll.Index].Text = FenvitoFormat.NKSMinAnzeige(fapos.RüstzeitSoll.Wert);
						listItem.Tag = fapos.ID;

						lvZeitenKosten.Items.Add(listItem);
						// The search panel's custom columns are refreshed once per position row.
						ucSuchPanel.RefreshCustomColumns();

						#endregion
					}
				} 
				finally 
				{
					FertigungsauftragPosition.CacheLagerBestandFromDB = savedCacheLagerbestand;
				}
				// Calls the tab-change handler directly with null arguments so the currently
				// selected tab is brought up to date with the rebuilt lists. This only happens
				// when an order exists.
				tcFormular_SelectedIndexChanged(null, null);
			}
		}
		#endregion

		#region Toolbarbuttons

		/// <summary>
		/// Does nothing while the New button is disabled. When the search panel's offer page is
		/// selected, an offer order is created. Otherwise a stock order is created.
		/// </summary>
		protected override void Neu()
		{
			if(!buNeu.Enabled)
				return;

			if(((FertigungsauftragSuchPanel)this.SuchPanel).AngebotPageSelected)
				NeuAngebot();
			else
				NeuLagerauftrag();
		}

		/// <summary>
		/// Opens the edit form for aktAuftrag as an MDI child and watches its Closed event.
		/// formList is created on first use. On any failure the order is taken out of edit mode,
		/// and errors from that cleanup are ignored. The progress bar is disposed and the exception
		/// is reported.
		/// </summary>
		private void ShowEditForm()
		{
			try 
			{
				FertigungsauftragEditForm editForm = new FertigungsauftragEditForm(aktAuftrag);
				MdiHelper.AddChild(editForm, this);
				editForm.Closed += new System.EventHandler(this.EditForm_Closed);
				if (this.formList==null) 
				{
					this.formList=new ArrayList();
				}
				this.formList.Add(editForm);

			}
			catch(Exception exc) 
			{
				try 
				{
					if (aktAuftrag != null)
					{
						aktAuftrag.InEditFormGeladen = false;
						aktAuftrag.LeaveEditmode();
					}
				} 
				catch {}

				ProgressDialogAsync.DisposeProgressbar();
				FenvitoEvents.Notification(exc);
			}
		}

		/// <summary>
		/// Creates a stock order with the default print options from the PPS settings. The
		/// time-capture control is bound to the new order after the edit form is opened.
		/// </summary>
		protected void NeuLagerauftrag()
		{
			aktAuftrag = new Fertigungsauftrag();
			aktAuftrag.Art = FertigungsauftragArt.Lagerauftrag;
			aktAuftrag.Fertigungsauftragtyp = FertigungsauftragTyp.Lagerfertigung;
			aktAuftrag.Druckoptionen = PPS.PPSEinrichtung.GetEinrichtung().FAPrintOptions.ID;
			ShowEditForm();
			this.ucZeiterfassung.Init(null, aktAuftrag);
		}

		/// <summary>
		/// Differs from NeuLagerauftrag only in the type Angebotsfertigung. Art is still
		/// Lagerauftrag.
		/// </summary>
		protected void NeuAngebot()
		{
			aktAuftrag = new Fertigungsauftrag();
			aktAuftrag.Art = FertigungsauftragArt.Lagerauftrag;
			aktAuftrag.Fertigungsauftragtyp = FertigungsauftragTyp.Angebotsfertigung;
			aktAuftrag.Druckoptionen = PPS.PPSEinrichtung.GetEinrichtung().FAPrintOptions.ID;
			ShowEditForm();
			this.ucZeiterfassung.Init(null, aktAuftrag);
		}

		/// <summary>
		/// When the current order is already loaded in an edit form, a new instance is loaded by ID
		/// and rebound to the time-capture control, so editing starts from the stored state.
		/// </summary>
		private void AktAuftragZumBearbeitenNeuLaden()
		{
			if(null != aktAuftrag && aktAuftrag.InEditFormGeladen)
			{
				aktAuftrag = new Fertigungsauftrag(aktAuftrag.ID);
				this.ucZeiterfassung.Init(null, aktAuftrag);
			}
		}

		/// <summary>
		/// Returns when there is no order or it is already in edit mode, and also when the reloaded
		/// order is new. The masks are loaded only when QueryEditmode returns true, but the edit
		/// form is opened either way. Both catch branches release edit mode. ApplicationException
		/// is reported as a notification, and any other error shows a fixed message.
		/// </summary>
		protected override void Bearbeiten() 
		{
			if(null == aktAuftrag || aktAuftrag.Editiermodus)
				return;

			AktAuftragZumBearbeitenNeuLaden();

			if(aktAuftrag.IsNew) 
			{
				return;
			}

			try 
			{
				if(aktAuftrag.QueryEditmode())
				{
					MaskenLaden();
				}
				ShowEditForm();
			}
			catch(ApplicationException exc)
			{
				aktAuftrag.LeaveEditmode();
				FenvitoEvents.Notification(exc);
			}
			catch(Exception) 
			{
				aktAuftrag.LeaveEditmode();
				MessageBox.Show(Sprachtools.Translate("#PPS001 Es ist ein Fehler während des Öffnens des Fertigungsauftrag aufgetreten!"));
			}
		}

		/// <summary>
		/// Intentionally left empty, so nothing happens when edit mode ends automatically.
		/// </summary>
		protected override void OnAutoLeaveEditmode()
		{

		}

		/// <summary>
		/// Unsubscribes first so the handler runs once per form. When this form is hidden, it
		/// neither searches again nor releases edit mode.
		/// </summary>
		private void EditForm_Closed(object sender, System.EventArgs e)
		{
			FertigungsauftragEditForm editForm = (FertigungsauftragEditForm)sender;
			editForm.Closed -= new System.EventHandler(this.EditForm_Closed);
			if (!this.Visible) 
			{
				return;
			}

			SuchPanel.SucheBeginnen();
			if (aktAuftrag != null)
				aktAuftrag.LeaveEditmode();
		}

		protected override bool Speicherabfrage()
		{
			// Always allows leaving, because the save prompt is handled in the edit form.
			return true; // Wird im Editform konkret gemacht
		}

		protected override void Löschen()
		{
			if(!buLöschen.Enabled)
				return;

			// The lock is taken on this freshly loaded copy, while Delete below runs on
			// aktAuftrag.
			Fertigungsauftrag loeschAuftrag = new Fertigungsauftrag(aktAuftrag.ID);

			if (!DatensatzSperren(loeschAuftrag))
				return;

			if (MessageBox.Show(Sprachtools.Translate("Soll der Auftrag wirklich gelöscht werden?"), 
								Sprachtools.Translate("Auftrag löschen"), 
								MessageBoxButtons.YesNo, 
								MessageBoxIcon.Question) == DialogResult.Yes)
			{
				try
				{
					// After deleting, the search runs again. If it leaves nothing selected, the
					// form is cleared and aktAuftrag becomes null. The document control is then
					// rebuilt for whatever order aktAuftrag still holds.
					aktAuftrag.Delete();
					ucSuchPanel.SucheBeginnen();
					if (!ucSuchPanel.IstEintragAusgewaehlt)
					{
						tcUnten.SelectedTab = tabPositionen;
						aktAuftrag = null;
						ucZeiterfassung.Init(null, aktAuftrag);
						LeereMaskeLaden(tcFormular);
					}
					DocPfad Pfad = new DocPfad(user);
					docControl.TreeViewVisible = true;

					if(null != aktAuftrag)
					{
						// Shows the order's production documents, then the article documents of
						// the main position's base article under its default variant number.
						docControl.Initialize("Fertigungsdokumente");
						docControl.Activate(aktAuftrag.ID,aktAuftrag.VolleNummer,Pfad.PPS_Fertigung,1,false);
						docControl.KillColumn(aktAuftrag.ID);

						docControl.Initialize("Artikeldokumente");
						docControl.Activate(aktAuftrag.HauptPosition.WaWiArtikel.BasisArtikel.ArtikelID,
											aktAuftrag.HauptPosition.WaWiArtikel.BasisArtikel.DefaultVariante.Artikelnummer.ToString(),
											Pfad.Artikel,1,true);
					}
					UpdateButtons();
				}
				catch(ApplicationException exc)
				{
					FenvitoEvents.Notification(exc);
				}
			}
			// The lock on the copy is released whether the user answered yes or no and whether the
			// delete failed.
			loeschAuftrag.LeaveEditmode();
			if(null != aktAuftrag)
				aktAuftrag.LeaveEditmode();
		}

		protected override void Drucken()
		{
			// Prints through the standard print menu item when one is set. Otherwise the last used
			// print item is triggered.
			if(null != miStandardDruck)
			{
				miStandardDruck.PerformClick();
			}
			else 
			{
				miLetztesDruck.PerformClick();
			}
		}

		public override FenvitoListView ActiveListView 
		{
			// Returns the sub-order list when it has focus. In every other case it returns the
			// order list.
			get 
			{
				if(ucSuchPanel.UnteraufträgeListView.Focused) 
				{
					return ucSuchPanel.UnteraufträgeListView;
				} 
				else 
				{
					return ucSuchPanel.AufträgeListView;
				}
			}
		}

		protected override void OnToolbarButtonClick(System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Only these two buttons are handled here. All others go to the base form.
			if(e.Button == buFunktionen)
			{
				AufträgeArchivieren();
				return;
			}

			if(e.Button == buFertigungsAngebotAbgelaufen) 
			{
				AbgelaufeneAngeboteAnzeigen();
				return;
			}

			base.OnToolbarButtonClick(e);
		}

		protected override void OnContextMenuAnpassen(FenvitoListView lv)
		{
			// Adds menu items depending on the order status, each group starting with a "-"
			// separator. Statuses not listed and a missing order add nothing.
			if(null != aktAuftrag) 
			{

				if(aktAuftrag.Status == PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Erstellt) 
				{
					itemMenu.MenuItems.Add("-");
					itemMenu.MenuItems.Add("Grobplanung", new EventHandler(miGrobplanung_Click));
					itemMenu.MenuItems.Add("Terminieren", new EventHandler(miTerminieren_Click));
					itemMenu.MenuItems.Add("-");
					itemMenu.MenuItems.Add("manuell Material disponieren", new EventHandler(miManuellMaterialdisposition_Click));
				}
				else if(aktAuftrag.Status == PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Terminiert) 
				{
					itemMenu.MenuItems.Add("-");
					itemMenu.MenuItems.Add("Zeitübersicht", new EventHandler(miZeitübersicht));
					itemMenu.MenuItems.Add("-");
					itemMenu.MenuItems.Add("Manuell Material disponieren", new EventHandler(miManuellMaterialdisposition_Click));
					itemMenu.MenuItems.Add("Autom. Material disponieren", new EventHandler(miAutomatischeMaterialdisposition_Click));
					itemMenu.MenuItems.Add("Erneut terminieren", new EventHandler(miTerminieren_Click));
					itemMenu.MenuItems.Add("Terminierung löschen", new EventHandler(miTerminierungLöschen_Click));
				}
				else if(aktAuftrag.Status == PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Disponiert) 
				{
					itemMenu.MenuItems.Add("-");
					itemMenu.MenuItems.Add("Manuell Material disponieren", new EventHandler(miManuellMaterialdisposition_Click));
					itemMenu.MenuItems.Add("Erneut terminieren", new EventHandler(miTerminieren_Click));
					itemMenu.MenuItems.Add("Disposition löschen", new EventHandler(miDispositionLöschen));
					itemMenu.MenuItems.Add("Einsteuern", new EventHandler(miEinsteuern));
				}
				else if(aktAuftrag.Status == PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Eingesteuert) 
				{
					itemMenu.MenuItems.Add("-");
					itemMenu.MenuItems.Add("Zeitübersicht", new EventHandler(miZeitübersicht));
					itemMenu.MenuItems.Add("Soll-Ist-Vergleich", new EventHandler(miSollIstVergleich_Click));
					itemMenu.MenuItems.Add("Materialentnahme", new EventHandler(miMaterialentnahme_Click));
					itemMenu.MenuItems.Add("-");
					itemMenu.MenuItems.Add("Aussteuern", new EventHandler(miAussteuern));
					itemMenu.MenuItems.Add("Fertigstellen", new EventHandler(miAbschliessen));
				}
				else if(aktAuftrag.Status == PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Ausgesteuert) 
				{
					itemMenu.MenuItems.Add("-");
					itemMenu.MenuItems.Add("Einsteuern", new EventHandler(miEinsteuern));
				} 
				else if(aktAuftrag.Status == PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Abgeschlossen) 
				{
					itemMenu.MenuItems.Add("-");
					itemMenu.MenuItems.Add("Auftrag archivieren", new EventHandler(miArchivieren_Click));
				}
			}
		}

		/// <summary>
		/// Only completed orders are archived. Otherwise an information box appears and nothing
		/// changes.
		/// </summary>
		protected void Archivieren()
		{
			if(null == aktAuftrag)
			{
				return;
			}

			if(aktAuftrag.Status != FertigungsauftragStatus.Abgeschlossen)
			{
				MessageBox.Show(Sprachtools.Translate("Nur abgeschlossene Aufträge können archiviert werden."),
					Sprachtools.Translate("Hinweis"),
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			aktAuftrag.Archivieren();
			ucSuchPanel.SucheBeginnen();
		}

		protected void AufträgeArchivieren() 
		{
			// The date dialog is prefilled with the database time. The chosen date goes to the
			// static archiving method. The search reruns even when the dialog is cancelled.
			DatumseingabeDialog diag = new DatumseingabeDialog(new FenvitoDate(dbConn.GetDateTime()));
			if(diag.ShowDialog() == DialogResult.OK) 
			{
				Fertigungsauftrag.AufträgeArchivieren(diag.Datum, dbConn);
			}
			ucSuchPanel.SucheBeginnen();
		}

		protected void AbgelaufeneAngeboteAnzeigen() 
		{
			AbgelaufeneFertigungsangeboteÜbersicht dlg = new AbgelaufeneFertigungsangeboteÜbersicht();
			dlg.ShowDialog(this);
		}

		#endregion

		#region Helpers

		private void DruckstatusSichern()
		{		
			// Only ApplicationException is caught and reported. Other exceptions propagate to the
			// caller.
			try
			{
				aktAuftrag.DruckstatusSichern();
			}
			catch(ApplicationException exc)
			{
				FenvitoEvents.Notification(exc);
			}
		}

		private bool DatensatzSperren()
		{
			return DatensatzSperren(aktAuftrag);
		}

		/// <summary>
		/// Returns false for a null order, or when QueryEditmode throws ApplicationException, after
		/// showing its message. The return value of QueryEditmode is ignored: getting through
		/// without an exception counts as locked.
		/// </summary>
		private bool DatensatzSperren(Fertigungsauftrag auftrag)
		{
			if(null == auftrag)
				return false;

			try 
			{
				auftrag.QueryEditmode();
				return true;
			} 
			catch(ApplicationException exc) 
			{
				MessageBox.Show(exc.Message, Sprachtools.Translate("Hinweis"),
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
		}
		#endregion

		#region Auswirkung richtige History
		private void lvHistoryCollapse_Click(object sender, EventArgs e)
		{
			// Collapses the tree rows only when the history list holds any items.
			if(null != lvHistory && lvHistory.ItemsCount > 0 )
			{
				lvHistory.CollapseAll();
			}
		}
		#endregion
	}
}
