/*
 * Imports VDA 4905 delivery call-offs into customer orders. LieferabrufImport walks the reader's
 * records grouped by order number, and for each group it loads or creates the order, resolves a
 * delivery address per record and asks ErzeugeOderÄnderePosition for a matching article position
 * per delivery date. The Markiert flag is the shared state between them: it is cleared on every
 * article position before matching and set on each position a delivery date claims. Article
 * positions still unmarked afterwards are deleted unless they have a follow-up position. Orders
 * are saved only after the loop, then the reader's transmission numbers are stored and a header is
 * put in front of the collected messages.
 */
using Fenvito.Globalization;
using VerkaufsModul;

namespace VDA {
	/// <summary>
	/// Beschreibung für VDA4905import.
	/// </summary>
	internal class VDA4905import : IVDA4905import {

		/// <summary>
		/// Supplies the grouped records, customer ID, contact list and transmission data, and
		/// receives the final message text.
		/// </summary>
		IVDAreader vdaReader;

		internal VDA4905import(IVDAreader vdaReader) {
			this.vdaReader = vdaReader;
		}


		/// <summary>
		/// Importiert Lieferabrufe
		/// </summary>
		/// <param name="parent">Aufrufendes Editor-Formular</param>
		/// <returns>Meldung</returns>
		public string LieferabrufImport(System.Windows.Forms.Form parent) {
			VerkaufsModul.VerkaufsBeleg aufNeu = null;
			System.Collections.Generic.List<VerkaufsModul.VerkaufsBeleg> bearbeitet = new System.Collections.Generic.List<VerkaufsModul.VerkaufsBeleg>();
			System.Collections.Generic.List<VerkaufsModul.VerkaufsBeleg> abgeschlossen = new System.Collections.Generic.List<VerkaufsModul.VerkaufsBeleg>();
			// Loaded at most once for the first new order, then overwritten with each processed
			// order's partner, so the header names the partner of the last processed order.
			KundenModul.Kunden kd = null;
			string meldungGesamt = "";
			string meldung = "";
			FiBuModul.Steuerschlüssel standardsteuerschlüssel = FiBuModul.Steuerschlüssel.GetStandardSchlüsselVK(Benutzerverwaltung.User.Current);
			bool modifiedExistingAny = false;

			PPS.TimeProgress progBar = new PPS.TimeProgress(true,true,true);
			progBar.SetDescription(Sprachtools.Translate("Bitte warten..."));
			progBar.SetDetailDescription(Sprachtools.Translate("Importiere Lieferabrufe"));
			// One step per order group, matching the single increment at the top of each pass.
			progBar.SetRange(0,vdaReader.DatenSortiertNachAuftrag.Count);
			progBar.Show();

			foreach (System.Collections.Generic.KeyValuePair<ulong,System.Collections.Generic.List<IVDA4905Ordnungssatz>> kvp in vdaReader.DatenSortiertNachAuftrag) {
				try {
					progBar.Increment(1);
				} catch {}

				// Aborting only ends the loop: orders already put in edit mode are still saved
				// below and the transmission numbers are still stored.
				if (progBar.IsAborting) {
					progBar.Close();
					break;
				}

				// The first record's Importieren flag decides for the whole group; empty groups
				// are skipped.
				if (kvp.Value.Count > 0 && kvp.Value[0].Importieren) {

					meldung = "";

					try {
						// A load error is reported and only this order group is skipped.
						aufNeu = VerkaufsModul.VerkaufsBeleg.LadeAuftrag(kvp.Key.ToString(),vdaReader.KundenID);
					} catch (System.Exception e) {
						meldungGesamt += e.Message + "\r\n";
						continue;
					} // Suche
					

					if (aufNeu == null) { // neuer Beleg
						try { // Kunde wird für neuen Beleg benötigt
							if (kd == null)
								kd = new KundenModul.Kunden(vdaReader.KundenID);
						} catch {
							// A missing customer ends the whole loop, but orders edited so far are
							// still saved.
							meldungGesamt += Sprachtools.Translate("Kunde mit ID {0} nicht gefunden. Import abgebrochen.",vdaReader.KundenID);
							break;
						}

						aufNeu = new VerkaufsModul.VerkaufsBeleg(Benutzerverwaltung.User.Current,BelegeModul.BelegTyp.KundenAuftrag);
						aufNeu.BelegNummer2 = kvp.Key.ToString();
						aufNeu.Geschäftspartner = kd;
						aufNeu.Steuerschlüssel[0] = standardsteuerschlüssel;
					}

					try {
						kd = (KundenModul.Kunden)aufNeu.Geschäftspartner;
						// If edit mode is refused, the order is not added to bearbeitet, so it is
						// never saved, and its records only receive the error message.
						aufNeu.QueryEditmode();
						bearbeitet.Add(aufNeu);
						// Closed orders are reopened for editing and remembered, so the flag can
						// be restored just before saving.
						if (aufNeu.Abgeschlossen) {
							meldungGesamt += Sprachtools.Translate("Abgeschlossener Beleg {0} bearbeitet.",BelegeModul.BelegeToolkit.BelegTypKurzzeichen(aufNeu.BelegTyp) + aufNeu.BelegNummer);
							aufNeu.Abgeschlossen = false;
							abgeschlossen.Add(aufNeu);
						}
					} catch (System.ApplicationException e) {
						meldung = e.Message;
					}

					// Clearing the marks lets the cleanup loop below tell covered positions from
					// obsolete ones.
					foreach ( BelegeModul.IPosition p in aufNeu.Positionen) {
						if (p is BelegeModul.IArtikelPosition)
							((BelegeModul.IArtikelPosition)p).Markiert = false;
					}


					// Artikelpositionen ändern / anlegen
					if (meldung != "") {
						meldungGesamt += meldung + "\r\n";
						foreach ( IVDA4905Ordnungssatz satz in kvp.Value)
							satz.Meldung = meldung;
					} else {
						foreach ( IVDA4905Ordnungssatz satz in kvp.Value) {
							// Lieferanschrift
							BelegeModul.Lieferanschrift la = null;
							// An existing delivery address is reused only if both plant code and
							// unloading point match the record.
							foreach ( BelegeModul.Lieferanschrift l in aufNeu.Lieferanschriften)
								if (l.VDAwk == satz.WerkKunde && l.VDAas == satz.Abladestelle) {
									la = l;
									break;
								}
							if (la == null) {
								GeschäftspartnerModul.AnsprechpartnerContainer ap = null;
								// Otherwise a new address is built from the contact entry keyed by
								// WerkAbSt and saved at once, independently of the order save.
								if (vdaReader.AnsprechpartnerListe.TryGetValue(satz.WerkAbSt,out ap)) {
									la = new BelegeModul.Lieferanschrift(aufNeu,ap.Anschrift);
									la.Ansprechpartner = ap.Ansprechpartner;
									la.SetGeschäftspartner(kd,false);
									la.VDAwk = satz.WerkKunde;
									la.VDAas = satz.Abladestelle;
									la.Save();
								} else {
									meldung = Sprachtools.Translate("Lieferadresse nicht gefunden (Code Werk: {0}, Abladestelle {1})",satz.WerkKunde,satz.Abladestelle);
									meldungGesamt += meldung + "\r\n";
									satz.Meldung = meldung;
									// Skips only this record; the remaining records of this order
									// are still processed and the obsolete-line cleanup below runs.
									continue;
								}
							}

							// Records without a valid article are skipped without a message.
							if (satz.Artikel != null && satz.Artikel.ID>0) {
								foreach (IVDAabrufdatum ad in satz.Liefertermine) {
									// Dates with a quantity of zero or below create no position,
									// so a position they used to cover stays unmarked and is
									// deleted below.
									if (ad.Menge>0) {
										bool modified = false;
										bool modifiedExisting = false;
										BelegeModul.IArtikelPosition ap= ErzeugeOderÄnderePosition(aufNeu,satz.Artikel,ad,la,out modified,out modifiedExisting);
										modifiedExistingAny |= modifiedExisting;
										if (modified) {
											// Notes are rebuilt only for modified positions.
											// Example: delivery 03.01 to 07.01, a non-daily
											// interval and a non-series usage give "Lieferung von
											// 03.01 bis 07.01; Lieferung <interval>; Verwendung:
											// <usage>", with underscores in the enum names turned
											// into spaces.
											ap.Notizen = (! (ad.LieferVon == ad.LieferBis))? Sprachtools.Translate("Lieferung von {0} bis {1}",ad.LieferVon.ToShortDateString(),ad.LieferBis.ToShortDateString()): "";
											if (satz.AnlieferungsIntervall != VDAanlieferungsIntervall.Tageweise) {
												if (ap.Notizen != "") ap.Notizen += "; ";
												ap.Notizen += Sprachtools.Translate("Lieferung") + " " + Sprachtools.Translate(satz.AnlieferungsIntervall.ToString().Replace('_',' '));
											}
											if (satz.Verwendungsschlüssel != VDAverwendungsschlüssel.Serie) {
												if (ap.Notizen != "") ap.Notizen += "; ";
												ap.Notizen += Sprachtools.Translate("Verwendung") + ": " + Sprachtools.Translate(satz.Verwendungsschlüssel.ToString().Replace('_',' '));
											}
											if (ad.DatumSchlüssel != VDAdatumSchlüssel.Normal) {
												if (ap.Notizen != "") ap.Notizen += "; ";
												ap.Notizen += Sprachtools.Translate(ad.DatumSchlüssel.ToString().Replace('_',' '));
											}
											// The position is saved and booked to stock right
											// away, while the order itself is saved only after the
											// loop.
											ap.Save();
											ap.LagerBebuchen();
										}
										// Renumbering runs after every date with a positive
										// quantity, including unchanged ones.
										BelegeModul.Belege.PositionenNeuNummerieren(aufNeu,BelegeModul.PosNummerierungsOptionen.AllePositionen);
									} else
										ad.Meldung = Sprachtools.Translate("Menge ist 0");
									
								}
							}
						}
						
						// evtl. nicht mehr gültige Positionen löschen
						for (int i=aufNeu.Positionen.Count-1;i>=0;i--) {
							if (aufNeu.Positionen[i] is BelegeModul.IArtikelPosition) {
								BelegeModul.IArtikelPosition pos = (BelegeModul.IArtikelPosition)aufNeu.Positionen[i];
								if (! pos.Markiert) {
									// Positions carried over into a follow-up document are only
									// reported, never deleted.
									if (pos.HatFolgeposition) {
										meldungGesamt += Sprachtools.Translate("Beleg {0}: Überführte Position {1} konnte nicht gelöscht werden.",
											BelegeModul.BelegeToolkit.BelegTypKurzzeichen(aufNeu.BelegTyp) + aufNeu.BelegNummer,
											pos.BelegPosition);
									} else {
										pos.Delete(true,false,true);
										meldungGesamt += Sprachtools.Translate("Beleg {0}: Position {1} ({2}) gelöscht.",
											BelegeModul.BelegeToolkit.BelegTypKurzzeichen(aufNeu.BelegTyp) + aufNeu.BelegNummer,
											pos.BelegPosition + " '" + pos.ArtikelNummer + "'",pos.Menge.ToString("n2") + " " + pos.Einheit + ((pos.FälligkeitsDatum != null)? ", " + pos.FälligkeitsDatum.Date.ToShortDateString(): ""));
									}
								}
							}
						}
					}
				}
			}

			progBar.Close();

			WindowsControlLibrary.ProgressDialogAsync.StartProgressbar(parent,Sprachtools.Translate("Speichere Belege..."));
			// Restores the closed flag before saving the reopened orders.
			foreach (VerkaufsModul.VerkaufsBeleg beleg in abgeschlossen)
				beleg.Abgeschlossen = true;
			foreach (VerkaufsModul.VerkaufsBeleg beleg in bearbeitet) {
				try {
					beleg.Save();
					beleg.LeaveEditmode();
				} catch (System.Exception e) {
					// Edit mode is left even when saving fails, and the failure is added to the
					// messages.
					try {
					beleg.LeaveEditmode();
					} catch {}
					meldungGesamt += Sprachtools.Translate("Fehler beim Speichern von {0}",BelegeModul.BelegeToolkit.BelegTypKurzzeichen(beleg.BelegTyp) + beleg.BelegNummer) + " : " + e.Message;
				}
			}
			WindowsControlLibrary.ProgressDialogAsync.DisposeProgressbar();

			// Transmission numbers are stored even after an abort or failed saves.
			vdaReader.SpeichereGPnummer();
			vdaReader.SpeichereDFÜnummer();

			// Date and time are taken from the database connection, not the local clock.
			meldungGesamt =
				"Import Lieferabrufe " + ((kd != null)? kd.FirmBez1 + " (" + kd.Nummer + ")\r\n" : "") +
				"Durchgeführt am " + Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate().ToShortDateString() +
				" um " + Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime().ToShortTimeString() + " Uhr.\r\n" +
				"DFÜ-Nummer : " + vdaReader.ÜbertragungsnummerNeu + ", DFÜ-Datum : " + vdaReader.ÜbertragungsdatumNeu.ToShortDateString() + "\r\n\r\n"+
				((modifiedExistingAny) ? "Es wurden bestehende Auftragspositionen verändert.\r\n\r\n" : "")+meldungGesamt;

			vdaReader.Importmeldungen = meldungGesamt;

			return meldungGesamt;
		}


		/// <summary>
		/// Liefert Artikelposition (neu oder vorhandene) für Auftrag zurück, setzt Liefertermin (Breitest möglicher Zeitraum)
		/// </summary>
		/// <returns>Gefundene Position</returns>
		private BelegeModul.IArtikelPosition ErzeugeOderÄnderePosition(BelegeModul.IBeleg beleg, ArtikelModul.Artikel artikel, IVDAabrufdatum ad, BelegeModul.Lieferanschrift la, out bool modified, out bool modifiedExisting) {

			// Best candidate so far; null at the end means a new position is created.
			BelegeModul.IArtikelPosition neueAp = null;
			bool lsEqual = false;
			bool mengeEqual = false;
			bool einheitEqual = false;
			bool zkdkdEqual = false;
			decimal menge = (decimal)ad.Menge;
			System.DateTime lieferBis = ad.LieferBis;
			// Starting at -1 lets the first eligible candidate be taken even with a score of 0.
			int maxEqual = -1; // DatumGZG und LsAs stehen fest
			
			modified = false;
			modifiedExisting = false;

			IVDA4905Ordnungssatz satz = ad.Satz;
			
			foreach ( BelegeModul.IPosition innerPos in beleg.Positionen) {
				if (innerPos is BelegeModul.IArtikelPosition) {
					BelegeModul.IArtikelPosition ap = (BelegeModul.IArtikelPosition)innerPos;

					// Candidates are article positions not yet claimed in this run, with the same
					// article and a due date equal to the call-off's end date.
					if ( (! ap.Markiert)
						&&
												// 1. Artikelnummer
						(ap.ArtikelID == artikel.ID)
												// 2. Liefertermin
						&&
						(ap.FälligkeitsDatum == lieferBis)
						) {

						lsEqual = ap.Lieferanschrift!= null && ap.Lieferanschrift.VDAas == la.VDAas && ap.Lieferanschrift.VDAwk == la.VDAwk;
						mengeEqual =  (ap.Menge == menge);
						einheitEqual = ap.Einheit == satz.Einheit.ToString();
						zkdkdEqual =  ap.ZeichenKunde == satz.ZeichenKunde && ap.LagerKunde == satz.LagerKunde;
						
						// A full match is marked and returned at once with modified false, so none
						// of the assignments at the end run.
						if (lsEqual && mengeEqual && einheitEqual && zkdkdEqual) {
							ap.Markiert = true;
							ad.BelegPos = ap;
							ad.Meldung = Sprachtools.Translate("Keine Änderung vorgenommen");
							return ap;
						}

						// A position with a follow-up is reusable only if the unit matches and the
						// new quantity is not below the invoiced and called-off amounts. Example:
						// invoiced 40, called off 50, new 60 qualifies; new 45 does not.
						if ( ! ap.HatFolgeposition || (einheitEqual && menge >= ap.InRechnung && menge >= ap.AbgerufeneMenge)) {
							// bestmögliche Übereinstimmung 
							int maxEq = 0;
							if (mengeEqual)
								++maxEq;
							if (einheitEqual)
								++maxEq;
							if (maxEqual < maxEq)
								neueAp = ap;
							maxEqual = maxEq;
							if (maxEqual == 2)
								break;
						}
					}
				}

			}
			if (neueAp == null) { // nicht gefunden
				modified = true;
				modifiedExisting = false;
				// New positions copy article data and take the delivery address, then get a price.
				neueAp = new BelegeModul.BasisArtikelPosition(beleg,BelegeModul.PositionsTyp.Lieferung);
				neueAp.Artikel = artikel;
				neueAp.ArtikelNummer = artikel.Artikelnummer;
				neueAp.ArtikelNummer2 = artikel.Artikelnummer2;
				neueAp.Bezeichnung1 = artikel.Bezeichnung;
				neueAp.Bezeichnung2 = artikel.Beschreibung;
				neueAp.Lieferanschrift = la;
				if (artikel.BasisArtikel != null) {
					neueAp.Version = artikel.BasisArtikel.Version;
					neueAp.Zeichnungsnummer = artikel.BasisArtikel.Zeichnungsnummer;
				}
				if (neueAp.ArtikelID > 1 && neueAp.Artikel.BasisArtikel != null) {
					ArtikelModul.Rabatte.RabattCollection rabatte = ArtikelModul.Rabatte.RabattCollection.BelegPositionsrabatte(
						neueAp,
						((neueAp.Artikel.BasisArtikel.FaktorEkZuVK > 0)? 1 / neueAp.Artikel.BasisArtikel.FaktorEkZuVK : 0)*(decimal)ad.Menge,
						neueAp.ZugeordneterGeschäftspartner,ad.LieferBis);
					if (rabatte.Rabatte.Length > 0) {
						// Uses the first discount's price for the order's price list, or else the
						// article's purchase price.
						neueAp.EinzelPreis = rabatte.Rabatte[0].Preisliste[neueAp.Beleg.PreisListe];
					} else {
						neueAp.Artikel.BasisArtikel.CacheEKP = true;
						neueAp.EinzelPreis = neueAp.Artikel.EKP;
					}
				}
				ad.Meldung = Sprachtools.Translate("Position neu angelegt");
				beleg.Positionen.Add(neueAp);
			} else {
				// Lists the changed fields. Example: quantity 100 to 120 gives "Position verändert
				// (Menge 100 => 120)", because Substring drops the final ", ".
				ad.Meldung = Sprachtools.Translate("Position verändert") + " (";
				if (neueAp.Menge != menge)
					ad.Meldung += Sprachtools.Translate("Menge") + " " + neueAp.Menge.ToString("n0") + " => " + menge.ToString("n0") + ", ";
				if (neueAp.Einheit != satz.Einheit.ToString())
					ad.Meldung += Sprachtools.Translate("Einheit") + " " + neueAp.Einheit + " => " + satz.Einheit.ToString()+ ", ";
				// The address is assigned here and is not part of the modified test below.
				if (neueAp.Lieferanschrift == null || neueAp.Lieferanschrift.VDAas != la.VDAas || neueAp.Lieferanschrift.VDAwk != la.VDAwk) {
					ad.Meldung += Sprachtools.Translate("Lieferanschrift")+ ", ";
					neueAp.Lieferanschrift = la;
				}
				ad.Meldung = ad.Meldung.Substring(0,ad.Meldung.Length - 2) + ")";
				// Modified is true if any written field differs: order number, due date, quantity,
				// customer stock, customer mark, usage key or unit.
				if ( modified = (
									neueAp.Bestellnummer != satz.MatNr
									||
									((neueAp.FälligkeitsDatum == null) || neueAp.FälligkeitsDatum.Date != lieferBis)
									||
									neueAp.Menge != menge
									||
									neueAp.LagerKunde != satz.LagerKunde
									||
									neueAp.ZeichenKunde != satz.ZeichenKunde
									||
									neueAp.VDAverwSchl != satz.Verwendungsschlüssel
									||
									neueAp.Einheit != satz.Einheit.ToString()
									)
					) {
				} else {
					ad.Meldung = Sprachtools.Translate("Position nicht verändert");
				}
				modifiedExisting = modified;
			}


			// These values are written to new and reused positions alike. Setting Markiert keeps
			// the position out of cleanup and stops later dates from reusing it.
			neueAp.Bestellnummer = satz.MatNr;
			neueAp.FälligkeitsDatum = new WindowsControlLibrary.FenvitoDate(lieferBis);
			neueAp.Markiert = true;
			neueAp.Menge = menge;
			neueAp.Einheit = satz.Einheit.ToString();
			neueAp.ZeichenKunde = satz.ZeichenKunde;
			neueAp.LagerKunde = satz.LagerKunde;
			neueAp.VDAverwSchl = satz.Verwendungsschlüssel;
			// Takes the first entry of the record's tax key list if there is one, else the
			// record's key with the VAT type. The date is the order's confirmation delivery date
			// for AuftragBase orders, else the document date.
			neueAp.Steuerschlüssel =
				VerkaufsModul.Auftragsbearbeitung.SteuerschlüsselPosition(
				((satz.Steuerschlüsselliste != null && satz.Steuerschlüsselliste.Count > 0)? satz.Steuerschlüsselliste[0].Value.Steuerschlüssel: satz.Steuerschlüssel),
				neueAp.ZugeordneterGeschäftspartner,
				(neueAp.Beleg is AuftragBase) ? ((AuftragBase)neueAp.Beleg).LiefertermIstAuftragsbestätigungsdatum.Date : neueAp.Beleg.BelegDatum.Date,
				((satz.Steuerschlüsselliste != null && satz.Steuerschlüsselliste.Count > 0)? satz.Steuerschlüsselliste[0].Key: FiBuModul.Steuerschlüssel.Mehrwertsteuer));

			// Links the call-off date to its position.
			ad.BelegPos = neueAp;
			return neueAp;
		}

	}
}
