/*
 * Creates, loads and recalculates production orders. A new order is built from a production
 * proposal and a technology chosen in a dialog, then saved, its quantities calculated and its
 * sub-orders created. Loading reads one order row, together with the earliest dates of its linked
 * order positions, into the fields and then rebuilds the position tree. The whole-order quantity
 * calculation pushes target quantities down a matrix and recurses into each sub-order not in
 * status Eingesteuert. The per-position variant derives times, EF/FF quantities and material needs
 * for the children of one technology position and sums them into it. Several steps switch static
 * cache flags of other modules on and restore the prior values in finally, so those flags are
 * shared application-wide while the work runs.
 */
using System;
using System.Data;
using System.Text;

using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using ArtikelModul;
using Fenvito;
using Fenvito.Customizing;
using Fenvito.Globalization;
using PPS.Ressourcen;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Planung.Technologien.Kalkulation2.Controls;
using PPS.Planung.Arbeitsgänge;
using PPS.Enumerations;
using PPS.Fertigungsaufträge.Enum;

namespace PPS.Fertigungsaufträge
{
	public partial class Fertigungsauftrag : ILockableDatensatz, ICustomizedRecord
	{
		/// <summary>
		/// Joins year, month, day, hour, minute and second with hyphens and no zero padding, so a
		/// time of 9:05:03 on day 4 of month 7 ends in "-7-4-9-5-3".
		/// </summary>
		public string MakeDBDateString(System.DateTime zeit)
		{
			return zeit.Year + "-" + zeit.Month + "-" + zeit.Day + "-" + zeit.Hour + "-" + zeit.Minute + "-" + zeit.Second;
		}

		/// <summary>
		/// Erstellt einen neuen Fertigungsauftrag anhand der Daten eines Produktionsvorschlags
		/// </summary>
		/// <param name="bzColl"><see cref="BelegZuordnungCollection"/></param>
		/// <param name="pv">Produktionsvorschlag</param>
		/// <returns>Der angelegte Fertigungsauftrag</returns>
		public static Fertigungsauftrag CreateFertigungsauftrag(BelegZuordnungCollection bzColl, Produktionsvorschlag pv, bool isAngebot)
		{
			// Stays null unless the whole OK path completes; the cancel path throws instead of
			// returning it.
			Fertigungsauftrag					faRet           = null;
			TechnologieChoozerDialog			tchDlg;
			bool bArtikelOldCache,
				 bTechnologieOldCache,
				 bRessourceOldCache,
				 bLieferantOldCache;
			
			// The technology must exist and have positions; both cases share one message, with
			// empty strings for number and name when the technology is missing.
			if (pv.ProduzierteTechnologie == null || pv.ProduzierteTechnologie.Positioncollection.Count == 0)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Die Technologie '{0} - {1}' hat keine Positionen.\r\nFertigungsauftrag kann nicht erstellt werden.",
					pv.ProduzierteTechnologie == null ? (object) string.Empty : pv.ProduzierteTechnologie.TechnologieNummer,
					pv.ProduzierteTechnologie == null ? (object) string.Empty : pv.ProduzierteTechnologie.Bezeichnung));
			}
			
			// Only a certified technology may be produced; any other status stops here, before the
			// dialog is shown.
			if (pv.ProduzierteTechnologie.Status != PPS.Enumerations.TechnologieStatus.Zertifiziert)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Die Technologie zur Herstellung des Produktionsartikels ist nicht zertifiziert!"));
			}

			// At least one of the two quantities must be given; a missing one is filled in below
			// with zero.
			if (pv.ProduzierendeMenge == null && pv.ZusatzMenge == null)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Es muss wenigstens eine Menge für den zu fertigenden Auftrag angegeben werden!"));
			}

			if (pv.ProduzierendeMenge == null)
			{
				// A missing target quantity becomes zero in the unit of the technology's lot size.
				pv.ProduzierendeMenge = new WertEinheit(0, pv.ProduzierteTechnologie.Losgröße.AktEinheit);
			}

			if (pv.ZusatzMenge == null)
			{
				// A missing extra quantity becomes zero in the target quantity's unit, so both
				// share one unit. Example: target 50 pieces and no extra quantity gives an extra
				// quantity of 0 pieces.
				pv.ZusatzMenge = new WertEinheit(0, pv.ProduzierendeMenge.AktEinheit);
			}

			// The dialog gets the proposal's technology; the order uses the technology the dialog
			// returns, while the proposal's technology ID is kept as originalTechnologieID.
			tchDlg     = new TechnologieChoozerDialog(pv.ProduzierteTechnologie);
			if (tchDlg.ShowDialog(FenvitoBaseForm.MainWindow) == System.Windows.Forms.DialogResult.OK)
			{
				// hack um die vielen Datenbankabfragen zu vermindern
				bArtikelOldCache      = ArtikelModul.Artikel.CacheDataFromDB;
				bTechnologieOldCache  = PPS.Planung.Arbeitsgänge.Arbeitsgang.CacheDataFromDB_Arbeitsgänge;
				bRessourceOldCache    = RessourcenFactory.CacheDataFromDB;
				bLieferantOldCache    = LieferantenModul.Lieferant.CacheDataFromDB_Lieferanten;

				// These four flags are static, so any other code reading these modules during this
				// call also sees caching on; the finally block puts back the values saved above,
				// even when creation fails.
				PPS.Planung.Arbeitsgänge.Arbeitsgang.CacheDataFromDB_Arbeitsgänge = true;
				ArtikelModul.Artikel.CacheDataFromDB  = true;
				RessourcenFactory.CacheDataFromDB    = true;
				LieferantenModul.Lieferant.CacheDataFromDB_Lieferanten = true;
				
				try
				{
					Fertigungsauftrag fa = new Fertigungsauftrag();
					fa.originalTechnologieID = pv.ProduzierteTechnologie.ID;
					fa.Technologie = tchDlg.Technologie;
					// The scrap strategy comes from the chosen technology, not from the
					// proposal's.
					fa.AusschussStrategie = fa.Technologie.AusschussStrategie;
					fa.Sollmenge = pv.ProduzierendeMenge;
					fa.Zusatzmenge = pv.ZusatzMenge;
					fa.bearbeiter = Benutzerverwaltung.User.Current;
					fa.BelegZuordnungCollection = bzColl;
					fa.Druckoptionen = PPSEinrichtung.GetEinrichtung().FAPrintOptions.ID;

					// The progress bar is closed in the finally block whether or not creation
					// succeeds.
					WindowsControlLibrary.ProgressDialogAsync.StartProgressbar(null, Sprachtools.Translate("Fertigungsauftrag {0} wird erstellt...", fa.VolleNummer));
					bool belIstStuecklistenauftrag = false;
					// Any assignment with a nonzero document number makes this a customer order;
					// an empty collection or only zero numbers give a stock order.
					foreach (BelegZuordnung bz in bzColl)
					{
						if (bz.BelegNummer != 0)
						{
							belIstStuecklistenauftrag = true;
							break;
						}
					}
					if (belIstStuecklistenauftrag)
					{
						fa.Art = PPS.Fertigungsaufträge.Enum.FertigungsauftragArt.Kundenauftrag;
					}
					else
					{
						fa.Art = PPS.Fertigungsaufträge.Enum.FertigungsauftragArt.Lagerauftrag;
					}
					fa.WunschFertig = pv.Lieferfrist;
					fa.auftragRootID = -1;
					// The type depends only on isAngebot and is set independently of Art, so a
					// customer order can still have type Lagerauftrag.
					fa.Fertigungsauftragtyp = isAngebot ? FertigungsauftragTyp.Angebot : FertigungsauftragTyp.Lagerauftrag;
					// Technology data is taken over before the first save. The quantity
					// calculation then runs with NUR_POSITIONEN_SPEICHERN, and sub-orders are
					// created last.
					fa.TechnologieÜbernehmen();
					fa.Save();
					fa.MengenVerrechnen(PPS.Fertigungsaufträge.Fertigungsauftrag.NUR_POSITIONEN_SPEICHERN, fa.Sollmenge, fa.Zusatzmenge, fa.AusschussNachProduktionsmenge);
					fa.CreateUnteraufträge(false, false);

					// The new order's ID is written back to the proposal, linking it to the order.
					pv.FaID = fa.ID;
					faRet = fa;
				}
				finally
				{
					WindowsControlLibrary.ProgressDialogAsync.DisposeProgressbar();
					tchDlg.Dispose();
					PPS.Planung.Arbeitsgänge.Arbeitsgang.CacheDataFromDB_Arbeitsgänge = bTechnologieOldCache;
					ArtikelModul.Artikel.CacheDataFromDB  = bArtikelOldCache;
					RessourcenFactory.CacheDataFromDB    = bRessourceOldCache;
					LieferantenModul.Lieferant.CacheDataFromDB_Lieferanten = bLieferantOldCache;
				}

				return faRet;
			}
			else
			{
				// On cancel, the technology from the dialog is deleted and the dialog is disposed
				// even if deletion fails. The caller gets an exception rather than null.
				try
				{
					tchDlg.Technologie.Delete();
				}
				finally
				{
					tchDlg.Dispose();
				}
				throw new System.ApplicationException(Sprachtools.ABBRUCH_DURCH_BENUTZER);
			}
		}


		/// <summary>
		/// Lädt die Daten des Fertigungauftrages neu
		/// </summary>
		public void Reload()
		{
			// Reads by database ID, so ID must already be set; every loaded field and the position
			// tree are overwritten with the stored values.
			Load(true);
		}

		/// <summary>
		/// Laden der Daten, kann wahlweise mit Hilfe der AuftragID oder der AID erfolgen.
		/// Eine Mixtur der beiden ist nicht möglich !!
		/// </summary>
		/// <param name="isDBID">false -> Funktion arbeitet mit AID</param>
		private void Load(bool isDBID)
		{
			// The left joins keep an order that has no document assignments. min() picks the
			// earliest dates over all linked order positions, and GROUP BY yields one row per
			// order.
			string select  = "SELECT f.*, min(bap.dateLieferfrist) as dateLieferfrist1, min(bap.dateFaellig2) as dateLieferfrist2 ";
				select += "FROM Fertigungsauftrag f ";
				select += "LEFT JOIN FeAuftragBelegzuordnung fabz ON fabz.FeAuftragID = f.AuftragID ";
				select += "LEFT JOIN BestellungArtikelPositionen bap ON bap.BestellungArtikelPositionenID = fabz.BestellungArtikelPositionenID ";
				select += "WHERE ";
			// isDBID chooses the key: either the database ID or the order number, never both.
			if (isDBID)
			{
				select += "f.AuftragID=" + ID;
			}
			else
			{
				select += "f.aAuftragNummer=" + AuftragNummer;
			}
			select    += " GROUP BY f.AuftragID";
		
			using (IDataReaderEx reader = dbConn.getResultReaderEx(select))
			{
				// When no row matches, FenvitoRecordNotFoundException is raised before any field
				// is changed.
				if (!reader.Read())
				{
					throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Der Fertigungsauftrag konnte nicht gefunden werden!"));
				}
				else
				{
					auftragID       = reader.GetInt32("AuftragID");
					technologieID   = reader.GetInt32("TechnologieID");
					originalTechnologieID = reader.GetNullsafeInt("OriginalTechnologieID");
					Sollmenge       = WE.GetWertEinheit(reader, "fpSollmenge");
					Zusatzmenge     = WE.GetWertEinheit(reader, "fpZusatzmenge");
					eArt            = FertigungsauftragArt.GetByID(reader.GetInt32("eArt"));
					eStatus         = FertigungsauftragStatus.GetByID(reader.GetInt32("eStatus"));
					auftragNummer   = reader.GetInt32("aAuftragNummer");
					dateAngelegt    = reader.GetFenvitoDate("dateAngelegt");
					dateEinzusteuernBis   = reader.GetFenvitoDate("dateEinzusteuernBis");
					dateEingesteuert      = reader.GetFenvitoDate("dateEingesteuert");
					dateFruehester        = reader.GetFenvitoDate("dateFruehester");
					dateSpaetester        = reader.GetFenvitoDate("dateSpaetester");
					dateWunschStart       = reader.GetFenvitoDate("dateWunschStart");
					dateWunschFertig      = reader.GetFenvitoDate("dateWunschFertig");
					dateFertiggestellt    = reader.GetFenvitoDate("dateFertiggestellt");

					bLohnschein     = reader.GetBoolean("bLohnschein");
					bMaterialschein = reader.GetBoolean("bMaterialschein");
					bKooperation    = reader.GetBoolean("bKooperation");
					bDurchlauf      = reader.GetBoolean("bDurchlauf");

					auftragRootID           = reader.GetNullsafeInt("root");
					left                    = reader.GetInt32("lft");
					right                   = reader.GetInt32("rgt");
					bArchiv                 = reader.GetBoolean("bArchiv");
					fertigungsauftragTyp    = (FertigungsauftragTyp) reader.GetInt32("bFertigungsauftragTyp");
					zeichnungsNummer        = reader.GetString("aZeichnungsNummer");
					vorkalkulationID        = reader.GetNullsafeInt("vorkalkulationID");
					langtextID              = reader.GetNullsafeInt("LangtextID");
					AusschussStrategie      = PPS.Planung.AusschussStrategie.GetByID(reader.GetInt32("eAusschussStrategie"));
					MinSollmenge            = WE.GetWertEinheit(reader, "fpMinSollmenge");
					ParentMatPosID          = reader.GetNullsafeInt("ParentFAPID");
					ParentFapID             = reader.GetNullsafeInt("ParentFAP");
					version                 = reader.GetString("aVersion");
					dateVersionVon          = reader.GetFenvitoDate("dateVersionVon");
					bez2                    = reader.GetString("aBez2");
					iOptionen               = reader.GetInt32("Optionen");

					// For offers, the earliest dateLieferfrist becomes the offer deadline and the
					// earliest dateFaellig2 becomes the delivery date. Other types take the
					// delivery date from dateLieferfrist and leave dateAngebotsfrist as it was.
					if (fertigungsauftragTyp == FertigungsauftragTyp.Angebot)
					{
						dateAngebotsfrist	= reader.GetFenvitoDate("dateLieferfrist1"); 
						dateLieferfrist		= reader.GetFenvitoDate("dateLieferfrist2");
					}
					else
					{
						dateLieferfrist		= reader.GetFenvitoDate("dateLieferfrist1");
					}

					langText                = new MehrsprachenText(Benutzerverwaltung.User.Current, langtextID);

					bearbeiter              = new Benutzerverwaltung.User(user, reader.GetInt32("Bearbeiter"));
					erstelltVonID           = reader.GetInt32("ErstelltVon");
					iDruckoption            = reader.GetInt32("xDruckoption");
				}
			}
			// Positions are loaded after the reader is closed, replacing HauptPosition with the
			// tree stored for this order.
			PositionenLaden();
		}

		/// <summary>
		/// Laden der Positionen
		/// </summary>
		internal void PositionenLaden()
		{
			HauptPosition = FertigungsauftragPosition.GetPositionen(this);
		}

		/// <summary>
		/// Sichern der Positionen
		/// </summary>
		private void PositionenSichern()
		{
			// Saves the main position under this order's ID, with the same second argument as
			// MengenVerrechnenIntern uses.
			HauptPosition.Save(ID,true);
		}

		/// <summary>
		/// Writes only the four printed flags to this order's row; any error is rethrown as
		/// ApplicationException whose message includes the original message.
		/// </summary>
		internal void DruckstatusSichern()
		{
			try
			{
				Parameter[] parameter =
				{       
					new Parameter("bMaterialschein",   MaterialGedruckt),
					new Parameter("bLohnschein",       LohnscheinGedruckt),
					new Parameter("bKooperation",      KooperationGedruckt),
					new Parameter("bDurchlauf",        DurchlaufGedruckt)
				};
				
				dbConn.UpdateValues("Fertigungsauftrag","AuftragID="+ID, parameter);
			}
			catch (Exception e)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Fehler beim Sichern des Druckstatuses:\n{0}",e.Message));
			}
		}

		/// <summary>
		/// Liest den Status des FA aus der DB, ohne alle Daten des FA laden zu müssen.
		/// </summary>
		public static PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus StatusAusDB(int faid)
		{
			// Reads just the status column; when no order has this ID, the method returns null
			// instead of throwing.
			using (IDataReaderEx reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT estatus FROM fertigungsauftrag WHERE auftragid = " + faid))
			{
				if (reader.Read())
				{
					return FertigungsauftragStatus.GetByID(reader.GetInt32("eStatus"));
				}
			}
			return null;
		}

		/// <summary>
		/// Führt die Mengenverrechnung der Fertigungsauftrags-Daten bzw.
		/// evtl.Unterfertigungsaufträge durch
		/// </summary>
		/// <param name="saveArt">
		/// <list type="table">
		/// <item>
		/// <term><see cref="PPS.Fertigungsaufträge.Fertigungsauftrag.NICHT_SPEICHERN" /> NICHT_SPEICHERN</term><description>Es werden keine Daten gespeichert</description>
		/// </item>
		/// <item>
		/// <term><see cref="PPS.Fertigungsaufträge.Fertigungsauftrag.POSITIONEN_UND_UA_SPEICHERN" /> POSITIONEN_UND_UA_SPEICHERN</term><description>Es werden die Positionen dieses Fertigungsauftrags und der evtl. Unteraufträge gespeichert</description>
		/// </item>
		/// <item>
		/// <term><see cref="PPS.Fertigungsaufträge.Fertigungsauftrag.NUR_POSITIONEN_SPEICHERN" />NUR_POSITIONEN_SPEICHERN</term><description>Es werden nur die Positionen dieses Fertigungsauftrags gespeichert</description>
		/// </item>
		/// </list>
		/// </param>
		/// <param name="bAusschussNachProduktionsmenge">
		/// Die Sollausschussmenge der Unteraufträge wird bei der Mengenverrechnung umgeparst.
		/// </param>
		public void MengenVerrechnen(int saveArt, WertEinheit weSollMenge, WertEinheit weZusatzMenge, bool bAusschussNachProduktionsmenge)
		{
			// The previous IsLoading value is restored in finally, so nested calls for sub-orders
			// leave the outer call's flag true until it ends.
			bool bOldLoading  = IsLoading;
			
			try
			{
				IsLoading       = true;

				AusschussNachProduktionsmenge = bAusschussNachProduktionsmenge;

				// A null target quantity becomes a default WertEinheit.
				if (weSollMenge == null)
				{
					weSollMenge = new WertEinheit();
				}
				Sollmenge = weSollMenge;
				
				// Neue Verrechung anstoßen
				if (vorkalkulation != null)
				{
					vorkalkulation.FaktorFremdleistung += 0;
				}

				// A null extra quantity keeps the current one; only when none exists is it set to
				// zero in the target quantity's unit. Sub-orders are called with null here, so
				// they keep their own extra quantity.
				if (weZusatzMenge != null)
				{
					Zusatzmenge = weZusatzMenge;
				}
				else if (Zusatzmenge == null)
				{
					Zusatzmenge = new WertEinheit(0, Sollmenge.AktEinheit);
				}

				// The matrix recalculates target quantities backwards from this order and is told
				// to save unless saveArt is NICHT_SPEICHERN.
				FertigungsauftragsMatrix A = new FertigungsauftragsMatrix(this);
				A.BerechneSollMengenRückwärts(!(saveArt == PPS.Fertigungsaufträge.Fertigungsauftrag.NICHT_SPEICHERN), AusschussNachProduktionsmenge);

				Fertigungsauftrag fa;
				
				foreach (FertigungsauftragPosition pos in this.GetAllePositionen())
				{	
					// Only technology positions are checked for sub-orders. A sub-order in status
					// Eingesteuert keeps its quantities unchanged.
					if (pos.Typ == PositionsTyp.Technologie)
					{   
						fa = this.GetUnterAuftrag(pos);
						if (fa != null && fa.Status != PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Eingesteuert)
						{
							// Sollmenge übereinstimmend setzen
							if (fa.HauptPosition != null)
							{
								fa.HauptPosition.SollMenge = pos.SollMenge;
							}
							// The position's MengeGesamt becomes the sub-order's minimum and new
							// target quantity. The recursion passes saveArt and the scrap setting
							// down the whole tree.
							fa.MinSollmenge = pos.MengeGesamt;
							fa.MengenVerrechnen(saveArt, pos.MengeGesamt, null, bAusschussNachProduktionsmenge);
							// The sub-order's wished finish is this order's wished start. The
							// warning flag is set whenever this order has a vorkalkulation object.
							fa.WunschFertig                 = WunschStart;
							fa.TechnologieGeändertWarnung   = vorkalkulation != null;
							// fa.Save is called only for POSITIONEN_UND_UA_SPEICHERN; with the
							// other modes this loop does not save the sub-order itself.
							if (saveArt == POSITIONEN_UND_UA_SPEICHERN)
							{
								fa.Save();
							}
						}
					}
				}
			}
			finally
			{
				IsLoading       = bOldLoading;
			}
		}

		/// <summary>
		/// Führt die Mengenverrechnung für die übergebene Position und deren Unterpositionen
		/// durch.
		/// </summary>
		public void MengenVerrechnen(FertigungsauftragPosition fapParent, bool save)
		{
			// This wrapper turns on IsLoading and three of the static cache flags, leaving the
			// supplier flag alone. It runs MengenVerrechnenIntern and restores all four previous
			// values in finally, even when that call throws.
			bool bOldLoading  = IsLoading;
			bool bArbeitsgangOldCache = PPS.Planung.Arbeitsgänge.Arbeitsgang.CacheDataFromDB_Arbeitsgänge;
			bool bArtikelOldCache     = ArtikelModul.Artikel.CacheDataFromDB;
			bool bRessourceOldCache   = RessourcenFactory.CacheDataFromDB;
			
			try
			{
				IsLoading       = true;
				
				PPS.Planung.Arbeitsgänge.Arbeitsgang.CacheDataFromDB_Arbeitsgänge = true;
				ArtikelModul.Artikel.CacheDataFromDB  = true;
				RessourcenFactory.CacheDataFromDB    = true;
				MengenVerrechnenIntern(fapParent, save);
			}
			catch (System.Exception e)
			{
				throw e;
			}
			finally
			{
				IsLoading                           = bOldLoading;
				RessourcenFactory.CacheDataFromDB   = bRessourceOldCache;
				ArtikelModul.Artikel.CacheDataFromDB = bArtikelOldCache;								
				PPS.Planung.Arbeitsgänge.Arbeitsgang.CacheDataFromDB_Arbeitsgänge = bArbeitsgangOldCache;
			}
		}

		/// <summary>
		/// Internes Verrechnen der Mengen
		/// </summary>
		private void MengenVerrechnenIntern(FertigungsauftragPosition fapParent, bool save)
		{
			// Preconditions are a non-null technology position and an order still in status
			// Erstellt; otherwise it throws before anything is changed.
			if (fapParent == null)
			{
				throw new System.ArgumentNullException(Sprachtools.Translate("fap"));
			}

			if (fapParent.Typ != PositionsTyp.Technologie)
			{
				throw new System.ArgumentException(Sprachtools.Translate("Mengen können nur für Technologien verrechnet werden."), Sprachtools.Translate("fap"));
			}

			if (Status != PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Erstellt)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Mengenverrechnen nur im Status 'Erstellt'!"));
			}

			// Evtl. die Einheiten von Stückzahl auf min/h/t umparsen
			if (fapParent.MengeEF.AktEinheit.ID != Technologie.Losgröße.AktEinheit.ID)
			{
				// Only MengeEF's unit is checked. When it differs, all ten parent quantities are
				// converted to the lot-size unit, so the formulas below get matching units.
				fapParent.MengeEF         = fapParent.MengeEF.ConvertTo(Technologie.Losgröße.AktEinheit, true);
				fapParent.SollMenge       = fapParent.SollMenge.ConvertTo(Technologie.Losgröße.AktEinheit, true);
				fapParent.IstMenge        = fapParent.IstMenge.ConvertTo(Technologie.Losgröße.AktEinheit, true);
				fapParent.MengeFF         = fapParent.MengeFF.ConvertTo(Technologie.Losgröße.AktEinheit, true);
				fapParent.Entnahme        = fapParent.Entnahme.ConvertTo(Technologie.Losgröße.AktEinheit, true);
				fapParent.Eingelagert     = fapParent.Eingelagert.ConvertTo(Technologie.Losgröße.AktEinheit, true);
				fapParent.Ausschuss       = fapParent.Ausschuss.ConvertTo(Technologie.Losgröße.AktEinheit, true);
				fapParent.Nacharbeit      = fapParent.Nacharbeit.ConvertTo(Technologie.Losgröße.AktEinheit, true);
				fapParent.Mehrarbeit      = fapParent.Mehrarbeit.ConvertTo(Technologie.Losgröße.AktEinheit, true);
				fapParent.MengeLager      = fapParent.MengeLager.ConvertTo(Technologie.Losgröße.AktEinheit, true);
			}

			// Totals are reset so the loop can sum them afresh from the children.
			fapParent.SollZeit.Wert         = new Decimal(0);
			fapParent.SollZeitMaschine.Wert = new Decimal(0);
			fapParent.RüstzeitSoll.Wert     = new Decimal(0);
			fapParent.SollKosten            = new Decimal(0);

			// Kosten der Fp berechnen
			foreach (FertigungsauftragPosition fp in fapParent.UnterPositionen)
			{
				TechnologiePosition tp                      = fp.TechPosition;

				WertEinheit fix;
				decimal AusschussBeruecksichtigen;

				// The fixed scrap amount and the scrap quote come from the work step's
				// Eigenleistung scrap settings and feed both formulas below.
				fix										 = tp.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussFix;
				AusschussBeruecksichtigen                = tp.Arbeitsgang.Eigenleistung.AusschussObjekt.AusschussQuote;

				// MengeAGSoll is the work-step quantity used for the times below, while SollMenge
				// adds the fixed quantity per processing unit. Example: if SollMengeBerechnen
				// returns 10, MengeFix is 2 and BearbeitungsMenge is 3, SollMenge is 10 + 2 * 3 =
				// 16.
				fp.MengeAGSoll = MengenVerrechner.ArbeitsgangSollMengeBerechnen(Technologie.Losgröße,
					fapParent.SollMenge, 
					tp.BearbeitungsMenge,
					tp.BenötigteMenge, 
					tp.MengeFix,
					fix, 
					AusschussBeruecksichtigen, 
					true);
				
				fp.SollMenge = MengenVerrechner.SollMengeBerechnen(Technologie.Losgröße, 
					fapParent.SollMenge, 
					tp.BenötigteMenge, 
					fix, 
					AusschussBeruecksichtigen) + tp.MengeFix * tp.BearbeitungsMenge;
				
				// The other quantities keep their numbers but take SollMenge's unit. Unlike the
				// parent above, their values are not converted.
				fp.IstMenge					= new WindowsControlLibrary.WertEinheit(fp.IstMenge.Wert, fp.SollMenge.AktEinheit);
				fp.Nacharbeit				= new WindowsControlLibrary.WertEinheit(fp.Nacharbeit.Wert, fp.SollMenge.AktEinheit);
				fp.Mehrarbeit				= new WindowsControlLibrary.WertEinheit(fp.Mehrarbeit.Wert, fp.SollMenge.AktEinheit);
				fp.MengeEF					= new WindowsControlLibrary.WertEinheit(fp.MengeEF.Wert, fp.SollMenge.AktEinheit);
				fp.MengeFF					= new WindowsControlLibrary.WertEinheit(fp.MengeFF.Wert, fp.SollMenge.AktEinheit);
				fp.MengeLager				= new WindowsControlLibrary.WertEinheit(fp.MengeLager.Wert, fp.SollMenge.AktEinheit);
				fp.Ausschuss				= new WindowsControlLibrary.WertEinheit(fp.Ausschuss.Wert, fp.SollMenge.AktEinheit);
				fp.Entnahme					= new WindowsControlLibrary.WertEinheit(fp.Entnahme.Wert, fp.SollMenge.AktEinheit);
				fp.Eingelagert				= new WindowsControlLibrary.WertEinheit(fp.Eingelagert.Wert, fp.SollMenge.AktEinheit);

				// With Eigenleistung, all of SollMenge goes into MengeEF and none into MengeFF;
				// otherwise it is the reverse.
				if (tp.CanEigenleistung)
				{
					fp.MengeEF				 = fp.SollMenge;
					fp.MengeFF				 = new WindowsControlLibrary.WertEinheit(0.0M, fp.SollMenge.AktEinheit);
					
					// Per-unit labour and machine times are multiplied by MengeAGSoll, while the
					// set-up time TA is taken once without scaling. A null time leaves that
					// field's previous value in place.
					if (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn != null)
					{
						fp.SollZeit  = tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn * fp.MengeAGSoll;
					}

					if (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch != null)
					{
						fp.SollZeitMaschine  = tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch * fp.MengeAGSoll;
					}

					if (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TA != null)
					{
						fp.RüstzeitSoll = tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TA;
					}
				}
				else 
				{
						fp.MengeFF            = fp.SollMenge;
						fp.MengeEF            = new WindowsControlLibrary.WertEinheit(0.0M, fp.SollMenge.AktEinheit);
				}

				foreach (FertigungsauftragPosition fpMat in fp.UnterPositionen)
				{
					// Material children are matched to the technology position's material entries
					// by variant ID. SollMenge is the variable need for the parent's SollMenge
					// plus the fixed amount, and all of it is planned from stock; if several
					// entries match, the last one wins.
					if (fpMat.Typ == PositionsTyp.Material)
					{   
						// Alle Positionen durchsuchen und nach der Position suchen, in der der Fertigungsauftrag
						// verrechnet wurde.
						foreach (MaterialPosition mp in fp.TechPosition.MaterialCollection)
						{
							if (fpMat.KomponentenID == mp.VariantenID)
							{
								fpMat.SollMenge    = mp.GetMengeVar(fp.TechPosition, fp.SollMenge.Wert) + mp.MengeFix;
								fpMat.MengeLager   = fpMat.SollMenge;
								fpMat.IstMenge     = new WindowsControlLibrary.WertEinheit(fpMat.IstMenge.Wert, fpMat.SollMenge.AktEinheit);
								fpMat.Nacharbeit   = new WindowsControlLibrary.WertEinheit(fpMat.Nacharbeit.Wert, fpMat.SollMenge.AktEinheit);
								fpMat.Mehrarbeit   = new WindowsControlLibrary.WertEinheit(fpMat.Mehrarbeit.Wert, fpMat.SollMenge.AktEinheit);
								fpMat.MengeEF      = new WindowsControlLibrary.WertEinheit(fpMat.MengeEF.Wert, fpMat.SollMenge.AktEinheit);
								fpMat.MengeFF      = new WindowsControlLibrary.WertEinheit(fpMat.MengeFF.Wert, fpMat.SollMenge.AktEinheit);
								fpMat.MengeLager	= new WindowsControlLibrary.WertEinheit(fpMat.MengeLager.Wert, fpMat.SollMenge.AktEinheit);
								fpMat.Ausschuss		= new WindowsControlLibrary.WertEinheit(fpMat.Ausschuss.Wert, fpMat.SollMenge.AktEinheit);
								fpMat.Entnahme	    = new WindowsControlLibrary.WertEinheit(fpMat.Entnahme.Wert, fpMat.SollMenge.AktEinheit);
								fpMat.Eingelagert	= new WindowsControlLibrary.WertEinheit(fpMat.Eingelagert.Wert, fpMat.SollMenge.AktEinheit);
								fpMat.SetModified();
							}
						}

					}
					else if (fpMat.Typ == PositionsTyp.Technologie)
					{
						// Alle Positionen durchsuchen und nach der Position suchen, in der der Fertigungsauftrag
						// verrechnet wurde.
						foreach (BaugruppenPosition mp in fp.TechPosition.BaugruppenCollection)
						{
							// Assembly children are matched by technology ID. Eigenleistung puts
							// the need into MengeEF and purchase puts it into MengeLager; if
							// neither applies, both keep their values.
							if (fpMat.KomponentenID == mp.TechnologieID)
							{
									fpMat.SollMenge    = mp.GetMengeVar(fp.TechPosition, fp.SollMenge.Wert) + mp.MengeFix;

									if (mp.CanEigenleistung)
									{
										fpMat.MengeEF      = fpMat.SollMenge;
									}
									else if (mp.CanEinkauf)
									{
										fpMat.MengeLager   = fpMat.SollMenge;
									}
	
									fpMat.IstMenge     = new WindowsControlLibrary.WertEinheit(fpMat.IstMenge.Wert, fpMat.SollMenge.AktEinheit);
									fpMat.Nacharbeit   = new WindowsControlLibrary.WertEinheit(fpMat.Nacharbeit.Wert, fpMat.SollMenge.AktEinheit);
									fpMat.Mehrarbeit   = new WindowsControlLibrary.WertEinheit(fpMat.Mehrarbeit.Wert, fpMat.SollMenge.AktEinheit);
									fpMat.MengeEF      = new WindowsControlLibrary.WertEinheit(fpMat.MengeEF.Wert, fpMat.SollMenge.AktEinheit);
									fpMat.MengeFF      = new WindowsControlLibrary.WertEinheit(fpMat.MengeFF.Wert, fpMat.SollMenge.AktEinheit);
									fpMat.MengeLager	= new WindowsControlLibrary.WertEinheit(fpMat.MengeLager.Wert, fpMat.SollMenge.AktEinheit);
									fpMat.Ausschuss		= new WindowsControlLibrary.WertEinheit(fpMat.Ausschuss.Wert, fpMat.SollMenge.AktEinheit);
									fpMat.Entnahme	    = new WindowsControlLibrary.WertEinheit(fpMat.Entnahme.Wert, fpMat.SollMenge.AktEinheit);
									fpMat.Eingelagert	= new WindowsControlLibrary.WertEinheit(fpMat.Eingelagert.Wert, fpMat.SollMenge.AktEinheit);
									fpMat.SetModified();
							}
						}
					}
				}
				// Child totals are added to the parent. SollKosten is not computed here, so each
				// child's existing cost is summed. Example: children with set-up times 20 and 15
				// give the parent 35.
				fapParent.SollZeit         += fp.SollZeit;
				fapParent.SollZeitMaschine += fp.SollZeitMaschine;
				fapParent.RüstzeitSoll     += fp.RüstzeitSoll;
				fapParent.SollKosten       += fp.SollKosten;
				fp.SetModified();
			}
			fapParent.SetModified();

			// With save, the parent position is stored under this order's ID; otherwise the
			// changes stay in memory, marked as modified.
			if (save)
			{
				fapParent.Save(ID, true);
			}
		}
	}
}
