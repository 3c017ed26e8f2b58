/*
 * Fills the order form's list views from the current order in aktAuftrag and copies the form's
 * controls back into it. UpdateHistory builds one tree node per work step through Tabelleneintrag,
 * which makes one child per worker through TabellenEintragnachArbeitskraft and then merges rows
 * that differ only in "Veranlasst" and machine. The work-step, personnel and machine filters are
 * applied both when a step node is created and again for each worker child. UpdateLager,
 * UpdateNummern and UpdateListViews each clear their list first and stop there when no order is
 * loaded. DatenUebernehmen, DruckstatusSichern and DatensatzSperren catch ApplicationException and
 * report it through FenvitoEvents.Notification instead of letting it propagate.
 */
namespace PPS.Fertigungsaufträge
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;
	using PPS.Fertigungsaufträge.Lagerverwaltung;
    using PPS.Planung;
    using PPS.Planung.Technologien;
	using Fenvito.Globalization;
	using WindowsControlLibrary;

	/// <summary>
	///	Bearbeiten von Fertigungsaufträgen </summary>
	public partial class FertigungsauftragEditForm : WindowsControlLibrary.FenvitoBaseForm
	{
		/// <summary>
		/// Builds one tree node for a work step: one child per distinct worker, each from
		/// TabellenEintragnachArbeitskraft, after which rows that match in every column except
		/// "Veranlasst" and machine are merged.
		/// </summary>
		private System.Windows.Forms.TreeListViewItem Tabelleneintrag(int FapID, ArrayList arrFertigungHistory)
		{
			// One empty cell per column is created up front so that the caller and the child
			// builders can set cells by column index without adding subitems.
			System.Windows.Forms.TreeListViewItem Eintrag = new System.Windows.Forms.TreeListViewItem(new string[lvHistory.Columns.Count]);
			ArrayList ani = new ArrayList();
			ArrayList arrAni = new ArrayList();		// wegen den gleichen Namen der Arbeitskräfte muss die Ressource abgefragt werden. Die Namen können bei den Arbeitskräften doppelt sein.
			int x;
			// The rows of this work step are collected first, in the order of the passed list, so
			// the worker children appear in the order that list was sorted in by the caller.
			for (x = 0; x < arrFertigungHistory.Count; x++)
			{
				FertigungsauftragHistory fahi = arrFertigungHistory[x] as FertigungsauftragHistory;
				if (fahi.FapID == FapID)
				{
					ani.Add(fahi);
				}
			}
			for (x = 0; x < ani.Count; x++)
			{
				bool blnHinzugefuegt = false;
				FertigungsauftragHistory fahi = ani[x] as FertigungsauftragHistory;
				if (fahi != null)
				{
					// A row without a worker name never creates a child of its own. It only
					// appears inside the worker children, through the collection built further
					// down.
					if (fahi.ArbeitskraftName != null)
					{
						for (int i = 0; i < arrAni.Count; i++)
						{
							// Workers are compared by ID, so two workers with the same name get
							// separate child nodes.
							if (object.Equals(arrAni[i], fahi.ArbeitskraftID))
							{
								blnHinzugefuegt = true;
								break;
							}
						}
						if (!blnHinzugefuegt)
						{
							// The same three filters as in UpdateHistory: index 0 of the work-step
							// combo means all steps, and a null resource in either picker means no
							// filter on that field.
							if (cobFilterArbeitsgang.SelectedIndex == 0 || fahi.FapID == ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID)
							{
								if (ucFilterPersonal.Ressource == null || fahi.ArbeitskraftID == ((PPS.Ressourcen.Arbeitskraft)ucFilterPersonal.Ressource).ID)
								{
									if (ucHistoryMaschine.Ressource == null || fahi.MaschinenID == ucHistoryMaschine.Ressource.ID)
									{
										// This worker's rows and the rows without a worker (joined
										// there by machine) are passed in, not just fahi, and they
										// are grouped by name there.
										ArrayList aniArbeitskraft = new ArrayList();
										foreach (FertigungsauftragHistory fahiArbeitskraft in ani)
										{
											// For example, rows (worker 5), (no worker) and
											// (worker 7) produce, for worker 5, the list of the
											// first two rows, and for worker 7 the list of the
											// last two rows.
											if (fahiArbeitskraft.ArbeitskraftName == null || fahiArbeitskraft.ArbeitskraftID == fahi.ArbeitskraftID)
											{
												aniArbeitskraft.Add(fahiArbeitskraft);
											}
										}
										Eintrag.Items.Add(TabellenEintragnachArbeitskraft(aniArbeitskraft, fahi.ArbeitskraftName));
										if (!(fahi.ArbeitskraftName == null))
										{
											arrAni.Add(fahi.ArbeitskraftID);
										}
									}
								}
							}
						}
					}
				}
			}
			// Lösche Einträge
			foreach (System.Windows.Forms.TreeListViewItem tlviArbeitskraft in Eintrag.Items)
			{
				// Merge pass over the grandchildren rows. Example: rows A (Veranlasst empty,
				// machine "M1") and B (Veranlasst "X", machine empty), equal in every other
				// compared column. At j=B nothing happens, because its Veranlasst is filled and
				// its machine is empty. At j=A, B matches, so A takes "X" and B is removed,
				// leaving one row with both values.
				foreach (System.Windows.Forms.TreeListViewItem tlviPersonalHistory in tlviArbeitskraft.Items)
				{
					// Reihen
					for (int j = tlviPersonalHistory.Items.Count - 1; j >= 0; j--)
					{
						// Wenn Veranlasst leer oder Maschine gefüllt
						if (tlviPersonalHistory.Items[j].SubItems[chVeranlasst.Index].Text.Trim() == "" || tlviPersonalHistory.Items[j].SubItems[chHistoryMaschine.Index].Text.Trim() != "")
						{
							for (int k = tlviPersonalHistory.Items.Count - 1; k >= 0; k--)
							{
								if (k != j)
								{
									bool blnLöschen = true;
									// Comparison starts at subitem 2, so the first two columns
									// never prevent a merge.
									for (int u = 2; u < tlviPersonalHistory.Items[j].SubItems.Count; u++)
									{
										// Veranlasst und Maschine werden nicht verglichen
										if (u != chVeranlasst.Index && u != chHistoryMaschine.Index)
										{
											if (tlviPersonalHistory.Items[j].SubItems[u].Text != tlviPersonalHistory.Items[k].SubItems[u].Text)
											{
												blnLöschen = false;
												break;
											}
										}
									}
									if (blnLöschen)
									{
										// The kept row j takes over the partner's "Veranlasst"
										// text before the partner row k is deleted.
										tlviPersonalHistory.Items[j].SubItems[chVeranlasst.Index].Text = tlviPersonalHistory.Items[k].SubItems[chVeranlasst.Index].Text;
										tlviPersonalHistory.Items.RemoveAt(k);
										// Only one partner is merged per row j, then the scan
										// moves on to the next j.
										break;
									}
								}
							}
						}
					}
				}
			}
			return Eintrag;
		}

		protected void UpdateHistory()
		{
			// The list is emptied before BeginUpdate, and the early return below still calls
			// EndUpdate so that the Begin/End calls stay paired.
			lvHistory.Empty();
			lvHistory.BeginUpdate();

			if (aktAuftrag == null)
			{
				lvHistory.EndUpdate();
				return;
			}

			// Holds the work-step IDs that already have a node, as strings. It lives across both
			// passes, so a step that got a node from the current history is not added again from
			// the deleted-steps history.
			ArrayList arrProcessed = new ArrayList();

			// Pass 0 reads the order's history and looks up positions in UnterPositionen. Pass 1
			// reads the history of deleted work steps and looks up positions in
			// VerdeckteUnterPositionen.
			for (int i = 0; i < 2; i++)
			{
				ArrayList arrHistory = i == 0 ? aktAuftrag.GetHistory() : aktAuftrag.GetHistoryGelöschteAG();

				ArrayList arrEintragTreeList = new ArrayList();
				ArrayList arrTreeListItemSort = new ArrayList();
				// History rows are split by their BDEEingabe flag, and each half is sorted with
				// FertigungsauftragHistoryComparer before the nodes are built from it.
				foreach (FertigungsauftragHistory fah in arrHistory)
				{
					if (fah.BDEEingabe)
					{
						arrEintragTreeList.Add(fah);
					}
					else
					{
						arrTreeListItemSort.Add(fah);
					}
				}
				arrEintragTreeList.Sort(new FertigungsauftragHistoryComparer());
				arrTreeListItemSort.Sort(new FertigungsauftragHistoryComparer());

				// The unsorted list only decides which work steps get a node, and in which order
				// they are met. Each node's content comes from the sorted halves.
				foreach (FertigungsauftragHistory fah in arrHistory)
				{
					bool blnHinzugefuegt = false;
					for (int x = 0; x < arrProcessed.Count; x++)
					{
						// IDs are compared through their string forms because arrProcessed stores
						// strings.
						if (fah.FapID.ToString() == arrProcessed[x].ToString())
						{
							blnHinzugefuegt = true;
							break;
						}
					}
					if (!blnHinzugefuegt)
					{
						if (cobFilterArbeitsgang.SelectedIndex == 0 || fah.FapID == ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID)
						{
							if (ucFilterPersonal.Ressource == null || fah.ArbeitskraftID == ((PPS.Ressourcen.Arbeitskraft)ucFilterPersonal.Ressource).ID)
							{
								if (ucHistoryMaschine.Ressource == null || fah.MaschinenID == ucHistoryMaschine.Ressource.ID)
								{
									System.Windows.Forms.TreeListViewItem tlvi = new System.Windows.Forms.TreeListViewItem(new string[lvHistory.Columns.Count]);
									// The node is built from the half matching the BDEEingabe flag
									// of the first row met for this step. Rows of that step with
									// the other flag go into no node, because the step is marked
									// as processed afterwards.
									if (fah.BDEEingabe)
									{
										tlvi = Tabelleneintrag(fah.FapID, arrEintragTreeList);
									}
									else
									{
										tlvi = Tabelleneintrag(fah.FapID, arrTreeListItemSort);
									}
									// The step row shows image 0, and its own event columns are
									// set to "-", which sets it apart from the history rows below
									// it.
									tlvi.ImageIndex = 0;

									tlvi.SubItems[chBezeichnungHistory.Index].Text = fah.PositionsName;
									tlvi.SubItems[chPositionenHistory.Index].Text = fah.PositionsNummerText;
									tlvi.SubItems[chVeranlasst.Index].Text = "-";
									tlvi.SubItems[chHistoryMaschine.Index].Text = "-";
									tlvi.SubItems[chStueckzahl.Index].Text = "-";
									tlvi.SubItems[chEreignis.Index].Text = "-";
									tlvi.SubItems[chEingetragenAm.Index].Text = "-";

									// ID suchen für dazugehörige Arbeitsgang
									ArrayList arrUnterpositionen = i == 0 ? aktAuftrag.HauptPosition.UnterPositionen : aktAuftrag.HauptPosition.VerdeckteUnterPositionen;
									// Finds the work-step position of this node to fill the
									// target, actual, scrap, rework and extra-work columns.
									foreach (FertigungsauftragPosition pos in arrUnterpositionen)
									{
										if (pos.Typ == PositionsTyp.Arbeitsgang && pos.ID == fah.FapID)
										{
											tlvi.SubItems[chSollmengeBDE.Index].Text = WertString(pos.SollMenge);
											tlvi.SubItems[chIstmengeBDE.Index].Text = WertString(pos.IstMenge);
											tlvi.SubItems[chAusschussBDE.Index].Text = Fenvito.Format.NKSMinAnzeige(pos.Ausschuss);
											tlvi.SubItems[chNacharbeitBDE.Index].Text = Fenvito.Format.NKSMinAnzeige(pos.Nacharbeit);
											tlvi.SubItems[chMehrarbeitBDE.Index].Text = Fenvito.Format.NKSMinAnzeige(pos.Mehrarbeit);

											// Wenn Dimensionen anders sind, dann werden die Werte nicht subtrahiert
											if (pos.SollMenge.AktEinheit.Kategorie != pos.IstMenge.AktEinheit.Kategorie)
											{
												// When target and actual quantities are in units of
												// different categories, no difference is computed
												// and the Differenz cell stays empty.
												break;
											}
											else
											{
												// Same category: for example, a target of 100 and an
												// actual of 80 give a difference of 20, formatted by
												// WertString.
												WertEinheit weDifferenz = pos.SollMenge - pos.IstMenge;
												tlvi.SubItems[chDifferenzBDE.Index].Text = WertString(weDifferenz);
											}

											break;
										}
									}
									// Step nodes are expanded so that their worker children are
									// visible right away.
									tlvi.Expand();

									// Sorted insertion by position-number text. The loop scans
									// from the end and inserts after the last item whose text
									// compares lower, or at the top. A new item with the same text
									// goes in front of the existing ones. The comparison works on
									// text, so "10" sorts before "9".
									for (int r = lvHistory.Items.Count; r >= 0; r--)
									{
										if (r == 0 || string.Compare(lvHistory.Items[r - 1].SubItems[chPositionenHistory.Index].Text, tlvi.SubItems[chPositionenHistory.Index].Text) < 0)
										{
											lvHistory.Items.Insert(r, tlvi);
											break;
										}
									}
									// Marks the step only after a node was inserted, so a step
									// whose first row was filtered out can still get a node from a
									// later row.
									arrProcessed.Add(fah.FapID.ToString());
								}
							}
						}
					}
				}
			}

			// Refresh after EndUpdate makes the list redraw with the rebuilt tree.
			lvHistory.EndUpdate();
			lvHistory.Refresh();
		}

		/// <summary>
		/// Warenbewegungen Listview updaten </summary>
		protected void UpdateLager()
		{
			// The list is cleared even when no order is loaded, so an empty form shows an empty
			// list.
			lvBGLager.Empty();

			if (aktAuftrag == null) return;

			ArrayList arrLagerartikelcheck = new ArrayList();
			arrLagerartikelcheck.Add(PositionsTyp.Technologie);

			// The storage-area selection is reset on every rebuild.
			ucBGLager.LagerBereich = null;

			// Positions come from GetAllePositionen with a type list holding only Technologie.
			foreach (FertigungsauftragPosition fap in aktAuftrag.GetAllePositionen(arrLagerartikelcheck))
			{
				// Only the main position and positions marked for additional production get a row.
				if (fap.Zusatzproduktion || fap.IstHauptPosition)
				{
					ListViewItem lvi = new ListViewItem(new string[lvBGLager.Columns.Count]);
					lvi.SubItems[chBGPosNr.Index].Text = fap.PositionsNummerText;
					lvi.SubItems[chBGPosBez.Index].Text = fap.Bezeichnung;
					// The main position shows its target quantity. Additional-production positions
					// show their additional quantity instead.
					lvi.SubItems[chBGLagermenge.Index].Text = fap.IstHauptPosition ? Fenvito.Format.NKSMinAnzeige(fap.SollMenge) : Fenvito.Format.NKSMinAnzeige(fap.Zusatzmenge);
					lvi.SubItems[chBGLager.Index].Text = fap.Lagerbezeichnung;
					lvi.SubItems[chBGChargennr.Index].Text = fap.IstChargennummerpflichtig ? "Ja" : "Nein";
					lvi.SubItems[chBGSeriennr.Index].Text = fap.IstSeriennummerpflichtig ? "Ja" : "Nein";
					// The position is stored in Tag so that handlers can get it from the selected
					// row.
					lvi.Tag = fap;
	
					lvBGLager.Items.Add(lvi);
				}
			}
		}

		/// <summary>
		/// NummernListview updaten </summary>
		protected void UpdateNummern()
		{
			lvNummern.Empty();
			
			// The method returns before BeginUpdate, so no EndUpdate is needed on this path.
			if (aktAuftrag == null) return;

			lvNummern.BeginUpdate();

			// Filter index 0 includes positions of deleted steps. Any other index uses only the
			// current positions.
			ArrayList arrAlle = cobNummernFilter.SelectedIndex == 0 ? aktAuftrag.GetAllePositionenInclGelöschte() : aktAuftrag.GetAllePositionen();

			foreach (FertigungsauftragPosition fap in arrAlle)
			{
				// These conditions are nested without braces, and the else further down belongs to
				// the IsHidden check. Hidden positions therefore show their archived numbers, but
				// only when the three outer conditions also hold.
				if (!fap.IstHauptPosition)
					if(fap.Typ == PositionsTyp.Technologie || fap.Typ == PositionsTyp.Material)
						if (cobNummernFilter.SelectedIndex < 2 || fap.ID == ((FertigungsauftragPosition)cobNummernFilter.SelectedItem).ID)
							if (!fap.IsHidden)
							{
								foreach (EntnahmeEinlagerungZuo eez in fap.Nummern)
								{
									// The serial and batch boxes are matched as substrings, and an
									// empty box matches every entry. Only entries that were
									// carried out are listed.
									if (eez.Serial.IndexOf(tbSeriennummer.Text) != -1 && eez.Charge.IndexOf(tbChargennummer.Text) != -1 && eez.WurdeDurchgeführt)
									{
										ListViewItem lvi = new ListViewItem(new string[lvNummern.Columns.Count]);
										lvi.SubItems[chNummernPosition.Index].Text = fap.PositionsNummerText;	
										if (fap.WaWiArtikel == null)
										{
											lvi.SubItems[chNummernArtikel.Index].Text = fap.Bezeichnung;
										}
										else
										{
											// With a merchandise-management article, the article
											// number is shown only when VariantenID is above 1.
											// Otherwise the cell stays empty.
											lvi.SubItems[chNummernArtikel.Index].Text = fap.WaWiArtikel.VariantenID > 1 ? fap.WaWiArtikel.Artikelnummer : "";
										}
										lvi.SubItems[chNummernBezeichnung.Index].Text = fap.Bezeichnung;
										
										// A withdrawal with a negative quantity is labelled as a
										// return. Any entry that is not a withdrawal is labelled
										// as a storage entry.
										lvi.SubItems[chNummernArt.Index].Text = eez.IstEntnahme ? eez.Menge.Wert >= 0 ? "Entnahme" : "Rückgabe" : " Einlagerung";
										lvi.SubItems[chNummernSeriennr.Index].Text = eez.Serial;
										lvi.SubItems[chNummernChargennr.Index].Text = eez.Charge;
										lvi.SubItems[chNummernReststücknr.Index].Text = eez.Reststücknummer;
										// Every "-" is removed from the formatted quantity, so a
										// return of -5 shows as 5, and the direction is shown in
										// the type column instead.
										lvi.SubItems[chNummernMenge.Index].Text = Fenvito.Format.NKSMinAnzeige(eez.Menge).Replace("-", "");
                                        // Keine Serial-/Chargen in nicht Lagerartikeln
                                        if (eez.Auftragsposition != null && eez.Auftragsposition.WaWiArtikel != null && eez.Auftragsposition.WaWiArtikel.VariantenID <= 1)
                                        {
                                            lvi.SubItems[chNummernLager.Index].Text = "-";
                                        }
                                        else
                                        {
                                            lvi.SubItems[chNummernLager.Index].Text = eez.LagerPlatzBezeichnungKomplett;
                                        }
										// Only the date part of the entry time is shown. It is
										// printed through DateTime.ToString, so it carries a
										// midnight time.
										lvi.SubItems[chNummernZeit.Index].Text = eez.Eintrag.Date.ToString();

										lvNummern.Items.Add(lvi);
									}
								}										
							}
							else // archivierten Bestand anzeigen
							{

								// Archived entries use the same filters and columns as the live
								// ones. The article number comes from the deleted position's
								// stored data.
								foreach (EntnahmeEinlagerungZuoArchiviert eez in fap.NummernArchiv)
								{
									if (eez.Serial.IndexOf(tbSeriennummer.Text) != -1 && eez.Charge.IndexOf(tbChargennummer.Text) != -1 && eez.WurdeDurchgeführt)
									{
										ListViewItem lvi = new ListViewItem(new string[lvNummern.Columns.Count]);
										lvi.SubItems[chNummernPosition.Index].Text = fap.PositionsNummerText;
										// The article cell is filled only when the stored
										// technology ID or variant ID is above 1. Otherwise it
										// stays empty.
										if (fap.GelöschteFAPDaten.TechnologieID > 1 || fap.GelöschteFAPDaten.VariantenID > 1)
										{
											lvi.SubItems[chNummernArtikel.Index].Text = fap.GelöschteFAPDaten.Nummer;
										}
										lvi.SubItems[chNummernBezeichnung.Index].Text = fap.Bezeichnung;
									
										lvi.SubItems[chNummernArt.Index].Text = eez.IstEntnahme ? eez.Menge.Wert >= 0 ? "Entnahme" : "Rückgabe" : " Einlagerung";
										lvi.SubItems[chNummernSeriennr.Index].Text = eez.Serial;
										lvi.SubItems[chNummernChargennr.Index].Text = eez.Charge;
										lvi.SubItems[chNummernReststücknr.Index].Text = eez.Reststücknummer;
										lvi.SubItems[chNummernMenge.Index].Text = Fenvito.Format.NKSMinAnzeige(eez.Menge).Replace("-", "");
                                        if (eez.Auftragsposition != null && eez.Auftragsposition.WaWiArtikel != null && eez.Auftragsposition.WaWiArtikel.VariantenID <= 1)
                                        {
                                            lvi.SubItems[chNummernLager.Index].Text = "-";
                                        }
                                        else
                                        {
                                            lvi.SubItems[chNummernLager.Index].Text = eez.LagerPlatzBezeichnungKomplett;
                                        }
										// The time cell stays empty when there is no entry time or
										// when it holds DateTime.MinValue.
										if (eez.Eintrag != null)
										{
											if (eez.Eintrag.Date != System.DateTime.MinValue)
											{
												lvi.SubItems[chNummernZeit.Index].Text = eez.Eintrag.Date.ToString();
											}
										}

										lvNummern.Items.Add(lvi);
                                    }									
								}					
							}

			}
			lvNummern.EndUpdate();
		}

		/// <summary>
		/// Listviews updaten </summary>
		public void UpdateListViews()
		{
			// Both lists are emptied even without an order, which leaves them blank.
			lvMengen.Empty();
			lvZeitenKosten.Empty();		
		
			if (aktAuftrag != null)
			{
				ArrayList arrPosTypes = new ArrayList();
				arrPosTypes.Add(PositionsTyp.Arbeitsgang);
				arrPosTypes.Add(PositionsTyp.Technologie);
				// The static cache flag is saved and set to true only for the loop. The finally
				// block restores the previous value even when reading a position throws.
				bool blnFlagTmp = FertigungsauftragPosition.CacheLagerBestandFromDB;
			    try
			    {
			        FertigungsauftragPosition.CacheLagerBestandFromDB=true;
			        foreach (FertigungsauftragPosition fap in aktAuftrag.GetAllePositionen(arrPosTypes))
			        {
			            ListViewItem lvi = new ListViewItem(new string[lvMengen.Columns.Count]);
			            // The main position is the sum row: its number cell reads "Summe",
			            // translated, and every cell is coloured light blue. The same is done in
			            // the times-and-costs list below.
			            if (fap.IstHauptPosition)
			            {
			                lvi.SubItems[chNummerMenge.Index].Text = Fenvito.Globalization.Sprachtools.Translate("Summe");
			                for (int i = 0; i < lvi.SubItems.Count; i++)
			                {
			                    lvi.SubItems[i].BackColor = Color.LightBlue;
			                }
			            }
			            else
			            {
			                lvi.SubItems[chNummerMenge.Index].Text = fap.PositionsNummerText;
			            }
			            lvi.SubItems[chPositionMenge.Index].Text = fap.Bezeichnung;
			            // The percentage is formatted with "n0", so 37.6 shows as "38%".
			            lvi.SubItems[chStatusMenge.Index].Text = Fenvito.Globalization.Sprachtools.Translate("{0}%", fap.StatusProzent.ToString("n0"));
			            lvi.SubItems[chSollMenge.Index].Text = Fenvito.Format.NKSMinAnzeige(fap.SollMenge);
			            lvi.SubItems[chIstMenge.Index].Text = Fenvito.Format.NKSMinAnzeige(fap.IstMenge);
			            lvi.SubItems[chMehrarbeitMenge.Index].Text = Fenvito.Format.NKSMinAnzeige(fap.Mehrarbeit);
			            lvi.SubItems[chNacharbeitMenge.Index].Text = Fenvito.Format.NKSMinAnzeige(fap.Nacharbeit);
			            lvi.SubItems[chAusschussMenge.Index].Text = Fenvito.Format.NKSMinAnzeige(fap.Ausschuss);

			            // Both rows of a position carry the same position object in Tag.
			            lvi.Tag = fap;

			            lvMengen.Items.Add(lvi);

			            lvi = new ListViewItem(new string[lvZeitenKosten.Columns.Count]);
			            if (fap.IstHauptPosition)
			            {
			                lvi.SubItems[chNummerZeitenKosten.Index].Text = Fenvito.Globalization.Sprachtools.Translate("Summe");
			                for (int i = 0; i < lvi.SubItems.Count; i++)
			                {
			                    lvi.SubItems[i].BackColor = Color.LightBlue;
			                }
			            }
			            else
			            {
			                lvi.SubItems[chNummerZeitenKosten.Index].Text = fap.PositionsNummerText;
			            }
			            lvi.SubItems[chPositionZeitenKosten.Index].Text = fap.Bezeichnung;
			            lvi.SubItems[chStatusZeitenKosten.Index].Text = Fenvito.Globalization.Sprachtools.Translate("{0}%", fap.StatusProzent.ToString("n0"));

			            lvi.SubItems[chIstKosten.Index].Text = Fenvito.Format.NKSMinAnzeige(fap.IstKosten);
			            lvi.SubItems[chSollKosten.Index].Text = Fenvito.Format.NKSMinAnzeige(fap.SollKosten);

			            lvi.SubItems[chIstZeit.Index].Text = Fenvito.Format.NKSMinAnzeige(fap.IstZeit);
			            lvi.SubItems[chSollZeit.Index].Text = Fenvito.Format.NKSMinAnzeige(fap.SollZeit);

			            lvi.SubItems[chIstZeitMaschine.Index].Text = Fenvito.Format.NKSMinAnzeige(fap.IstZeitMaschine);
			            lvi.SubItems[chSollZeitMaschine.Index].Text = Fenvito.Format.NKSMinAnzeige(fap.SollZeitMaschine);

			            lvi.SubItems[chRüstzeitIst.Index].Text = Fenvito.Format.NKSMinAnzeige(fap.RüstzeitIst);
			            lvi.SubItems[chRüstzeitSoll.Index].Text = Fenvito.Format.NKSMinAnzeige(fap.RüstzeitSoll);

			            lvi.Tag = fap;

			            lvZeitenKosten.Items.Add(lvi);
			        }
			    }
			    finally
			    {
			        FertigungsauftragPosition.CacheLagerBestandFromDB = blnFlagTmp;
			    }
			    // Called with null arguments after both lists are filled, so that the selected tab
			    // can react to the new content. This only happens when an order is loaded.
			    tcFormular_SelectedIndexChanged(null, null);
			}
		}

		private void UpdateColumnListviewMengeText(System.Windows.Forms.ListViewItem tlvi, FertigungsauftragPosition fpos, int headerPosition, int columnCount)
		{
			// Does nothing when the column index is outside the list's columns or when there is no
			// position.
			if (headerPosition < columnCount && fpos != null)
			{

				if (headerPosition == chIstMenge.Index)
				{
					// The actual quantity is only formatted. The other quantities are first
					// converted to the larger unit by UmrechnenGrößereEinheit.
					tlvi.SubItems[headerPosition].Text = (fpos.IstMenge.ToString("N" + this.aktEinrichtung.MengenAngabenNKS_PPS));
				}
				else if (headerPosition == chSollMenge.Index)
				{
					// The converted value is written back into the position, not only into the
					// cell. The format is "N" followed by the PPS quantity decimals, for example
					// "N2" for 2 decimals.
					fpos.SollMenge = WindowsControlLibrary.WertEinheit.UmrechnenGrößereEinheit(fpos.SollMenge);
					tlvi.SubItems[headerPosition].Text = (fpos.SollMenge.ToString("N" + this.aktEinrichtung.MengenAngabenNKS_PPS));
				}
				else if (headerPosition == chNacharbeitMenge.Index)
				{
					fpos.Nacharbeit = WindowsControlLibrary.WertEinheit.UmrechnenGrößereEinheit(fpos.Nacharbeit);
					tlvi.SubItems[headerPosition].Text = (fpos.Nacharbeit.ToString("N" + this.aktEinrichtung.MengenAngabenNKS_PPS));
				}
				else if (headerPosition == chMehrarbeitMenge.Index)
				{
					fpos.Mehrarbeit = WindowsControlLibrary.WertEinheit.UmrechnenGrößereEinheit(fpos.Mehrarbeit);
					tlvi.SubItems[headerPosition].Text = (fpos.Mehrarbeit.ToString("N" + this.aktEinrichtung.MengenAngabenNKS_PPS));
				}
				else if (headerPosition == chAusschussMenge.Index)
				{
					fpos.Ausschuss = WindowsControlLibrary.WertEinheit.UmrechnenGrößereEinheit(fpos.Ausschuss);
					tlvi.SubItems[headerPosition].Text = (fpos.Ausschuss.ToString("N" + this.aktEinrichtung.MengenAngabenNKS_PPS));
				}
			}
		}

		private void UpdateColumnListviewZeitenText(System.Windows.Forms.ListViewItem tlvi, FertigungsauftragPosition fpos, int headerPosition, int columnCount)
		{
			// Same guard as the quantity helper. Here all six time columns are converted to the
			// larger unit, written back into the position and formatted with ZeitangabenNKS
			// decimals.
			if (headerPosition < columnCount && fpos != null)
			{

				if (headerPosition == chRüstzeitIst.Index)
				{
					fpos.RüstzeitIst = WindowsControlLibrary.WertEinheit.UmrechnenGrößereEinheit(fpos.RüstzeitIst);
					tlvi.SubItems[headerPosition].Text = (fpos.RüstzeitIst.ToString("N" + this.aktEinrichtung.ZeitangabenNKS));
				}
				else if (headerPosition == chRüstzeitSoll.Index)
				{
					fpos.RüstzeitSoll = WindowsControlLibrary.WertEinheit.UmrechnenGrößereEinheit(fpos.RüstzeitSoll);
					tlvi.SubItems[headerPosition].Text = (fpos.RüstzeitSoll.ToString("N" + this.aktEinrichtung.ZeitangabenNKS));
				}
				else if (headerPosition == chIstZeit.Index)
				{
					fpos.IstZeit = WindowsControlLibrary.WertEinheit.UmrechnenGrößereEinheit(fpos.IstZeit);
					tlvi.SubItems[headerPosition].Text = (fpos.IstZeit.ToString("N" + this.aktEinrichtung.ZeitangabenNKS));
				}
				else if (headerPosition == chSollZeit.Index)
				{
					fpos.SollZeit = WindowsControlLibrary.WertEinheit.UmrechnenGrößereEinheit(fpos.SollZeit);
					tlvi.SubItems[headerPosition].Text = (fpos.SollZeit.ToString("N" + this.aktEinrichtung.ZeitangabenNKS));
				}
				else if (headerPosition == chIstZeitMaschine.Index)
				{
					fpos.IstZeitMaschine = WindowsControlLibrary.WertEinheit.UmrechnenGrößereEinheit(fpos.IstZeitMaschine);
					tlvi.SubItems[headerPosition].Text = (fpos.IstZeitMaschine.ToString("N" + this.aktEinrichtung.ZeitangabenNKS));
				}
				else if (headerPosition == chSollZeitMaschine.Index)
				{
					fpos.SollZeitMaschine = WindowsControlLibrary.WertEinheit.UmrechnenGrößereEinheit(fpos.SollZeitMaschine);
					tlvi.SubItems[headerPosition].Text = (fpos.SollZeitMaschine.ToString("N" + this.aktEinrichtung.ZeitangabenNKS));
				}
			}
		}

		/// <summary>
		/// Werte vom Formular in Datenbankobjekt übernehmen </summary>
		protected void DatenUebernehmen()
		{
			// try wegen Bearbeiter kann Fehler auslösen, wenn keine Anw erfasst
			try
			{
				// The processor is assigned first. If it is rejected with an ApplicationException,
				// the method returns before any other value is copied, so the order stays
				// unchanged.
				aktAuftrag.Bearbeiter = ucBearbeiter.Mitarbeiter;
			}
			catch (System.ApplicationException aex)
			{
				WindowsControlLibrary.FenvitoEvents.Notification(aex);
				return;
			}
			aktAuftrag.Sollmenge = ucSollmenge.WertEinheit;
			aktAuftrag.Zusatzmenge = ucZusatzmenge.WertEinheit;
			aktAuftrag.AngelegtAm = dtAngelegt.FenvitoValue;
			aktAuftrag.EingesteuertAm = dtEingesteuert.FenvitoValue;
			aktAuftrag.FruehestensFertigAm = dtFrühester.FenvitoValue;
			aktAuftrag.SpaetestensBeginnAm = dtSpätester.FenvitoValue;
			aktAuftrag.FertiggestelltAm = dtFertiggestellt.FenvitoValue;
			aktAuftrag.WunschStart = dtWunschstart.FenvitoValue;
			aktAuftrag.WunschFertig = dtWunschFertig.FenvitoValue;
			aktAuftrag.LohnscheinGedruckt = cbLohnschein.Checked;
			aktAuftrag.MaterialGedruckt = cbMaterial.Checked;
			aktAuftrag.DurchlaufGedruckt = cbDurchlauf.Checked;
			aktAuftrag.EinzusteuernBis = dtEinsteuernBis.FenvitoValue;
			// Only two scrap strategies are chosen: the good-quantity option selects
			// SimpleBottomUp, and any other state selects AbsoluteBottomUp.
			if (rbAusBezGutmenge.Checked)
			{
				aktAuftrag.AusschussStrategie = AusschussStrategie.SimpleBottomUp;
			}
			else
			{
				aktAuftrag.AusschussStrategie = AusschussStrategie.AbsoluteBottomUp;
			}
			if (this.aktAuftrag.IsNew)
			{
				// A technology is applied only to a new order that has none yet and only when one
				// is selected in the picker.
				if (this.aktAuftrag.Technologie == null && this.ucTechnologie.Technologie != null)
				{
					// After the order is created from the technology, the language tabs are loaded
					// with the order technology's descriptions, so the write-back below stores
					// those texts and not the previous tab content.
					this.aktAuftrag.CreateFertigungsauftrag(this.ucTechnologie.Technologie, true, false, false);

					// die geklonten Beschreibungen sollen genommen werden
					this.tabSprachenKurztext.MehrsprachenText = this.aktAuftrag.Technologie.KurzBeschreibung;
					this.tabSprachenLangtext.MehrsprachenText = this.aktAuftrag.Technologie.LangBeschreibung;
				}
			}
			// The short-text tab is written into the technology of the order whenever it has one,
			// for new and existing orders alike.
			if (this.aktAuftrag.Technologie != null)
			{
				this.aktAuftrag.Technologie.KurzBeschreibung = this.tabSprachenKurztext.MehrsprachenText;
			}

			// The print options are read from the checkbox control's flags.
			aktAuftrag.Druckoptionen = cbDruckoption.GetFlagFA();

            aktAuftrag.ZeichnungsNummer = tbZeichnungsNummer.Text;
            aktAuftrag.Version = tbVersion.Text;
			aktAuftrag.VersionVon = zdtVersionVon.FenvitoValue;
		}

		private void DruckstatusSichern()
		{
			// A failure is reported to the user and swallowed, so the caller cannot tell whether
			// the print status was saved.
			try
			{
				aktAuftrag.DruckstatusSichern();
			}
			catch (System.ApplicationException aex)
			{
				WindowsControlLibrary.FenvitoEvents.Notification(aex);
			}		
		}

        /// <summary>
        /// Datensatz sperren
        /// </summary>
        private bool DatensatzSperren()
        {
            // check ob aktAuftrag existiert
            if (aktAuftrag == null)
            {
                // Without a loaded order nothing is locked, and false is returned.
                return false;
            }

            try
            {
                // InEditFormGeladen is set only after QueryEditmode succeeds. If that call throws
                // an ApplicationException, the flag keeps its value and false is returned.
                aktAuftrag.QueryEditmode();
                aktAuftrag.InEditFormGeladen = true;
                return true;
            }
            catch (System.ApplicationException aex)
            {
                WindowsControlLibrary.FenvitoEvents.Notification(aex);
                return false;
            }
        }

        private void lvHistoryCollapse_Click(object sender, System.EventArgs e)
        {
            // Expand and collapse are skipped when the tree has no items.
            if (lvHistory != null && lvHistory.ItemsCount > 0)
            {
                lvHistory.CollapseAll();
            }
        }

        private void lvHistoryExpand_Click(object sender, System.EventArgs e)
        {
            if (lvHistory != null && lvHistory.ItemsCount > 0)
            {
                lvHistory.ExpandAll();
            }
        }
	}
}
