using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;
using Fenvito.Customizing;
using Fenvito.Data;
using Benutzerverwaltung;
using WindowsControlLibrary.Logging;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using CallaTia;
using PPS.Fertigungsaufträge.Enum;
using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Zugriffsklasse für einen Fertigungsauftrag
	/// Hinweis: Jeder Fertigungsauftrag ist im Prinzip immer ein Unterauftrag. Die oberste Ebene
	///			 ist aus Gründen der besseren Lesbarkeit und der Kapazitätsplanung aus programmiertechnischen Gründen
	///			 besonders gekennzeichnet.
	/// </summary>
	public partial class Fertigungsauftrag : ILockableDatensatz, ICustomizedRecord
	{
		#region zusätzliche public methods

		/// <summary>
		/// führt bzw. simuliert die Dispositionsläufe
		/// </summary>
		/// <param name="autoDispo">wenn true wird die Disposition Automatisch (ohne Dialoganzeige) durchgeführt. </param>
		/// <returns></returns>
		public bool Disponieren(bool autoDispo)
		{
			bool mitTerminierung=true;
			// Sub-orders are reloaded before the checks so that the status checks below and the
			// sub-order loop in AutoDispo work on the current state.
			ResetUnteraufträge();

			#region Prüfungen ob Abbruch ....
			// wenn ein Auftrag schon disponiert wurde kann in OBDm nicht erneut disponiert werden
			if (Disponiert)
			{
				// An order that is already disposed is only rejected in the automatic run; the
				// dialog path continues and may still open.
				if (autoDispo)
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Der aktuelle Auftrag wurde schon disponiert bzw. enthält keine Materialpositionen die disponiert werden müssen!"));
					return false;
				}
			}
			// wenn man nicht terminiert und eine Wegoptimierungslizenz vorhanden ist nachfragen
			if (!Simuliert && Lizenzen.GetLicenseCount(LizenzTyp.FullAccess) > 0)
			{
				if (Status != FertigungsauftragStatus.Disponiert 
					&& Status != FertigungsauftragStatus.Terminiert
					&& MessageBox.Show(Sprachtools.Translate("Der Auftrag wurde noch nicht terminiert dadurch stehen der Disposition keine Werte bereit!\nSoll trotzdem disponiert werden?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
				{
					return false;
				}
				mitTerminierung = false;
			}
			#endregion

			//neue Einstellungen der Pps_Einrichtung
			if (!autoDispo && PPSEinrichtung.GetEinrichtung().AutomatischAuslagernBeiBDE)
			{
				if (Status != FertigungsauftragStatus.Terminiert && Status != FertigungsauftragStatus.Erstellt && Status != FertigungsauftragStatus.Ausgesteuert)
				{
					MessageBox.Show(Sprachtools.Translate("Im Menü PPS-Einrichtung wurde die automatische Material- bzw. Baugruppenentnahme eingeschaltet.\r\nSomit kann keine manuelle Materialdisposition durchgeführt werden."),
						Sprachtools.Translate("Automatische Disposition"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				//jetzt doch die Optionale automatische Disposition durchführen?
				if (DialogResult.Yes != MessageBox.Show(Sprachtools.Translate("Im Menü PPS-Einrichtung wurde die automatische Material- bzw. Baugruppenentnahme eingeschaltet.\r\nSomit kann keine manuelle Materialdisposition durchgeführt werden.") 
						+ Sprachtools.Translate("Soll eine automatische Disposition durchgeführt werden?"), 
						Sprachtools.Translate("Automatische Disposition"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
				{
					return false;
				}
				return AutoDispo(mitTerminierung);
			}
			
			if (autoDispo)
			{
				return AutoDispo(mitTerminierung);
			}

			//kurz zurück: Simulation läuft wie folgt ab:ich filtere alle relevanten Aufträge aus.
			//auf all diese Aufträge hole ich mir je Ebene die Liste der relevanten Positionen geordnet nach Arbeitsgang und PK, dann disponiere ich und speichere das was mir von OBDm zurückkommt ab
			try
			{
				// Any exception from building or showing the dialog cancels the disposition and
				// returns false. A closed dialog returns true whatever the user did in it.
				DispoControlFormular df = new DispoControlFormular(mitTerminierung, this);
				df.ShowDialog(FenvitoBaseForm.MainWindow);
			}
			catch (Exception e)
			{
				MessageBox.Show(Sprachtools.Translate("{0} Die Diposition wird abgebrochen!", e.Message),
					Sprachtools.Translate("Abbruch"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			return true;
		}
		/// <summary>
		/// wird beim automatischen abarbeiten von Fertigungsaufträgen verwendet
		/// </summary>
		/// <param name="mitTerminierung">legt fest ob der Auftrag auch terminiert wird</param>
		/// <returns></returns>
		private bool AutoDispo(bool mitTerminierung)
		{
			return AutoDispo(mitTerminierung,true);
		}

		/// <summary>
		/// Only the top call clears an existing disposition of an Ausgesteuert order; the recursive
		/// calls pass false so that sub-orders are not cleared a second time.
		/// </summary>
		private bool AutoDispo(bool mitTerminierung, bool dispoLöschenBeiAusgesteuert)
		{
			//Dispo zurücksetzen wenn nötig
			if (dispoLöschenBeiAusgesteuert && Status == FertigungsauftragStatus.Ausgesteuert)
			{
				AufträgeDispoLöschen();
			}

			//zuerst alle Unteraufträge Disponieren
			bool retval = true;
			// Sub-orders are disposed before their parent, and only those in status Erstellt or
			// Terminiert. The &= keeps going after a failure so every sub-order is still tried,
			// and false is returned if any one failed.
			foreach (Fertigungsauftrag ua in UnterAufträge)
			{
				if(ua.Status == FertigungsauftragStatus.Erstellt || ua.Status == FertigungsauftragStatus.Terminiert)
				{
					retval &=ua.AutoDispo(mitTerminierung,false);
				}
			}
			retval &= PPS.Fertigungsaufträge.Disposition.Programmgesteuert.AutoDispo.Disponieren(this);
			// Sub-orders are reloaded because their status changed during disposition.
			ResetUnteraufträge();            
            return retval;
		}
		/// <summary>
		/// löscht die Materialpositionen bzw. Baugruppenpositionen in OBDm die für die einzelnen Arbeitsgänge gebucht wurden
		/// </summary>
		public void DispoLöschen()
		{
			if (Status != FertigungsauftragStatus.Disponiert && Status != FertigungsauftragStatus.Ausgesteuert)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Der Auftrag muss den Status 'disponiert' oder 'ausgesteuert' besitzen damit die Disposition gelöscht werden kann!"));
				return;
			}

			// Ausgesteuert orders are cleared without confirmation; only Disponiert orders ask
			// first because their reservations are released.
			if (Status != FertigungsauftragStatus.Ausgesteuert)
			{
				if (MessageBox.Show(Sprachtools.Translate("Sämtliche Reservierungen von Materialien und Baugruppen werden aufgehoben! Wollen sie fortfahren?"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
				{
					return;
				}
			}
			AufträgeDispoLöschen();
			ResetUnteraufträge();
		}

		/// <summary>
		/// Clears this order's disposition and then recurses only into sub-orders that are still
		/// Disponiert; sub-orders in other states and their children are left untouched.
		/// </summary>
		private void AufträgeDispoLöschen()
		{
			//Haupt-FA Dispo löschen
			PPS.Fertigungsaufträge.Disposition.Programmgesteuert.DispoLöschen.Löschen(this, false,false);
			//Unterauftrag Dispo löschen
			foreach (Fertigungsauftrag ua in UnterAufträge)
			{
				if (ua.Status == FertigungsauftragStatus.Disponiert)
				{
					ua.AufträgeDispoLöschen();
				}
			}
		}

		/// <summary>
		/// lädt die Ressourcenbelegungen des Auftrags und fasst die Belegungen derselben Techposition zusammen. Gibt eine ArrayList von Ressourcenbelegungen zurück
		/// </summary>
		/// <returns></returns>
		public ArrayList RessourcenbelegungenLaden()
		{
			ArrayList orgRbs = new ArrayList();
			// Bookings are read in ascending ID order, so the lower ID is always orgElement in the
			// merge below.
			const string sqlRb = "SELECT ressourcenbelegungsID FROM ressourcenbelegung WHERE feauID = {0} ORDER BY ressourcenbelegungsID ASC";
			FenvitoDataTable dtRb = new FenvitoDataTable(dbConn, String.Format(sqlRb, ID));
			// An order without bookings is treated as an error rather than returning an empty
			// list, so callers must handle the exception.
			if (dtRb.RowCount == 0) throw new ApplicationException(Sprachtools.Translate("Dieser Fertigungsauftrag besitzt keine terminierte Positionen!"));
			while (!dtRb.EOF)
			{
				orgRbs.Add(new Ressourcenbelegung(dtRb.GetInt32("ressourcenbelegungsID")));
				dtRb.Next();
			}

			ArrayList tmpRbs = new ArrayList();
			Ressourcenbelegung orgElement = null;
			Ressourcenbelegung tmpElement = null;
			// Merges bookings that share a TechPosID: each pass takes the first remaining booking,
			// removes at most one later booking with the same TechPosID and adds one merged entry.
			// A third booking with the same TechPosID stays in orgRbs and becomes its own entry in
			// a later pass.
			while (orgRbs.Count != 0)
			{
				orgElement = (Ressourcenbelegung)orgRbs[0];
				orgRbs.RemoveAt(0);
				for (int i = 0; i < orgRbs.Count; i++)
				{
					if (((Ressourcenbelegung)orgRbs[i]).TechPosID == orgElement.TechPosID)
					{
						tmpElement = (Ressourcenbelegung)orgRbs[i];
						orgRbs.RemoveAt(i);
						break;
					}
				}
				if (tmpElement == null)
					tmpRbs.Add(orgElement);
				else
				{
					// When the first booking starts before the second ends, it is extended to the
					// second's end if that is later. Example: 08:00-10:00 and 09:00-12:00 give
					// 08:00-12:00. Only DateBis is changed, DateVon of the kept element is never moved.
					if (orgElement.DateVon < tmpElement.DateBis)
					{
						if (tmpElement.DateBis > orgElement.DateBis)
							orgElement.DateBis = tmpElement.DateBis;
						tmpRbs.Add(orgElement);
					}
					else if (tmpElement.DateVon < orgElement.DateBis)
					{
						tmpElement.DateBis = orgElement.DateBis;
						tmpRbs.Add(tmpElement);
					}
					else
					{
						throw new ApplicationException(Sprachtools.Translate("Die Ressourcenbelegungen sind inkonsistent!"));
					}
				}
				// Both are reset so that the null check in the next pass only sees a match found
				// in that pass.
				orgElement = null;
				tmpElement = null;
			}
			return tmpRbs;
		}

		#region ehemals in der AktionenTab zu finden

		public void DispositionNachholen()
		{
			if (!Disponiert)
			{
				// Only orders already in production or finished get a late disposition. A missing
				// desired start is set to now because the automatic run needs a start date.
				if (Status == FertigungsauftragStatus.Eingesteuert || Status == FertigungsauftragStatus.Ausgesteuert || Status == FertigungsauftragStatus.Abgeschlossen)
				{
					FenvitoDate wunschStart = WunschStart;
					if (wunschStart == null)
					{
						wunschStart = new FenvitoDate(DateTime.Now);
					}
					WunschStart = wunschStart;

					AutoDisponierenOhneMeldung();
				}
			}
		}

		#endregion ehemals in der AktionenTab zu finden 

		/// <summary>
		/// bucht Materialentnahme nach und gibt die Fehlermeldung zurück. Bei Erfolg wird OK zurückgegeben.
		/// </summary>
		/// <returns></returns>
		public string MaterialentnahmeNachholen(int fapAGID, int matposid, WertEinheit entnahmeMenge)
		{
			// Only the direct operations of the main position are searched. A missing operation is
			// reported as a message string instead of an exception.
			foreach (FertigungsauftragPosition fap in HauptPosition.UnterPositionen)
			{
				if (fap.ID == fapAGID)
				{
					return fap.MaterialentnahmeNachholen(matposid, entnahmeMenge);
				}
			}
			return VolleNummer + ": " + Sprachtools.Translate("interner Fehler: Arbeitsgang nicht gefunden");
		}

		/// <summary>
		/// archiviert Aufträge mit dateFertiggestellt &lt; zd
		/// </summary>
		/// <param name="zd"></param>
		/// <param name="dbConn"></param>
		public static void AufträgeArchivieren(FenvitoDate zd, DB_Connection dbConn)
		{
			// Marks every order finished before zd as archived in one update. This only sets the
			// flag and does not remove the rest pieces or single stock objects the way Archivieren
			// does.
			dbConn.UpdateValues("Fertigungsauftrag", "dateFertiggestellt<" + DbTools.ValueToDBValue(zd), new WindowsControlLibrary.Parameter("bArchiv", DbTools.ValueToDBValue(true)));
		}

		/// <summary>
		/// markiert den Auftrag als geändert.
		/// </summary>
		public void SetModified()
		{
			geaendert = true;
		}
		/// <summary>
		/// testung.... -> setzt aktuellen Datensatz anhand Datenbankdaten zurück
		/// </summary>
		public void Reject()
		{
			geaendert = false;
			techKopie = false;
			ResetUnteraufträge();
			// A new record has nothing in the database to reload, so only its flags are reset.
			if (!neu)
				Load(true);
		}
		/// <summary>
		/// löscht den Aktuellen Unterauftrag aus der Collection, wichtig variable unteraufträge muss dafür auf "" gesetzt werden
		/// </summary>
		/// <param name="UnterAuftrag"></param>
		public bool DeleteUnterauftrag(Fertigungsauftrag UnterAuftrag)
		{
			// The list is changed only right before return, so the foreach enumeration is not
			// continued after the Remove.
			foreach (Fertigungsauftrag ua in UnterAufträge)
			{
				if (ua.ID == UnterAuftrag.ID)
				{
					unterAufträge.Remove(ua);
					ua.Delete();
					return true;
				}
			}
			ResetUnteraufträge();
			return false;
		}

		/// <summary>
		/// prüft ob der Verwendete Status im Aktuellen Auftrag und jedem Unterauftrag (rekusiv) löschungsfähig ist. Kann dann im programm abgefragt werden und löschen.
		/// </summary>
		/// <returns></returns>
		public bool CanDelete()
		{
			// An order is deletable unless it or any sub-order at any depth is Eingesteuert.
			if (Status == FertigungsauftragStatus.Eingesteuert)
			{
				return false;
			}
			foreach (Fertigungsauftrag ua in UnterAufträge)
			{
				if (!ua.CanDelete())
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// löscht den Auftrag und alle Unteraufträge sowie FertigungsauftragPositionen
		/// </summary>
		public void Delete()
		{
			Delete(true);
		}

		/// <summary>
		/// löscht den Auftrag und alle Unteraufträge(optional) sowie FertigungsauftragPositionen
		/// </summary>
		/// <param name="unteraufträgelöschen">legt fest ob die unteraufträge mit gelöscht werden sollen</param>
		public void Delete(bool unteraufträgelöschen)
		{
			// The text and technology IDs are read before the transaction because the references
			// are cleared later in the delete. A missing object gives ID 0.
			int langTxtID = LangText != null ? LangText.ID : 0;
			int techID = Technologie != null ? Technologie.ID : 0;
			int tktxtID = Technologie != null && Technologie.KurzBeschreibung != null ? Technologie.KurzBeschreibung.ID : 0;
			int tteID = Technologie != null && Technologie.LangBeschreibung != null ? Technologie.LangBeschreibung.ID : 0;
			// All sub-orders are checked before the transaction starts, so a refusal leaves
			// nothing half deleted.
			if (unteraufträgelöschen)
			{
				foreach (Fertigungsauftrag ua in UnterAufträge)
				{
					//prüft ob etwas verbucht ist
					if (!ua.CanDelete())
					{
						FenvitoEvents.Notification(Sprachtools.Translate("Es ist mindestens ein Unterauftrag eingesteuert. Der Hauptfertigungsauftrag kann daher nicht gelöscht werden!"));
						return;
					}
				}
			}
			try
			{
				dbConn.BeginTransaction();

				// Sub-orders are deleted first, each in its own Delete call. Afterwards the
				// collection is reloaded because it no longer matches the database.
				if (unteraufträgelöschen)
				{
					//löscht Unteraufträge
					foreach (Fertigungsauftrag ua in UnterAufträge)
					{
						ua.Delete();
					}
					ResetUnteraufträge();
				}
				String msg = "Fertigungsauftrag gelöscht Auftragnr.: " + VolleNummer;

				History.SaveLogInfo(msg, this, HistoryTables.Fertigungsauftrag);
        
                //löscht die aktuellen Disponierungen
                PPS.Fertigungsaufträge.Disposition.Programmgesteuert.DispoLöschen.Löschen(this,true,false);

				// eingesteuerte AGs müssen reservierten werden
				if (Status == FertigungsauftragStatus.Eingesteuert)
				{
					FAStatiChanger.Eingesteuert2Ausgesteuert(this);
				}
				//Bestellung auf den StatusFertigung ändern
				if (HauptPosition != null)
					FAStatiChanger.artikelInProduktionRücksetzen(this);

				// terminierte Arbeitsgänge müssen gelöscht werden
				TerminierterArbeitsgang.DeleteTerminierteAGbyAuftrag(auftragID);
				// FertigungsAuftrag löschen
				dbConn.DeleteRow("Fertigungsauftrag", "AuftragID = " + auftragID);
				// löscht AG's
				if (HauptPosition != null)
					HauptPosition.DeleteFromDB();

				dbConn.nonquery("DELETE FROM sprachtext WHERE texteID = " + langTxtID);

				// The technology texts are deleted only when no technology row with this ID is
				// left, so texts still in use by a technology are kept.
				if (int.Parse(dbConn.gettext("SELECT COUNT(TechnologieID) FROM technologie WHERE TechnologieID = " + techID)) == 0)
				{
					dbConn.nonquery("DELETE FROM sprachtext WHERE texteID = " + tteID + " OR texteID = " + tktxtID);
				}

				technologie = null;
				langText = null;


				dbConn.Commit();
			}
			catch (Exception e)
			{
				// Any failure undoes the whole delete, sub-orders included, and is rethrown as an
				// ApplicationException carrying the original message.
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen des Auftrages: {0}", e.Message));
			}
		}

		/// <summary>
		/// Speichert nach Geänderten/Neuen emulierten Aufträgen die Änderung in die Datenbank
		/// </summary>
		public void SaveNoPos()
		{
			Save(false, true, false);
		}
		/// <summary>
		/// Speichert nach Geänderten/Neuen emulierten Aufträgen die Änderung in die Datenbank
		/// </summary>
		public void Save()
		{
			Save(false, true, true);
		}
		/// <summary>
		/// Speichert nach erstmaligen/Geänderten Aufträgen die Änderung in die Datenbank und läd wenn gefordert anschliessend neu
		/// </summary>
		public void Save(bool reload)
		{
			Save(reload, true, true);
		}
		/// <summary>
		/// Speichert nach erstmaligen/Geänderten Aufträgen die Änderung in die Datenbank und läd wenn gefordert anschliessend neu
		/// </summary>
		public void Save(bool reload, bool saveua, bool savePos)
		{
			try
			{
				LagerModul.LagerPlatz lagerplatz = null;
				FertigungsauftragArt art = this.Art;

				dbConn.BeginTransaction();
				if (techKopie)
				{
					if (IsNew)
					{
						// Inserting a new technology copy overwrites the storage place of the main
						// position, so it is kept here and put back further down for new orders.
						lagerplatz = HauptPosition.Lagerplatz; // wird bei insert in technologie überschrieben, sichern und nachher wieder einsetzen
					}
					else
					{
						//muss im Neuanlegen-Modus (also später Syncronisation der Technologien) auch gesichert werden.
						//Wenn NEU und fest dann datenbank Abfrage
						try
						{
							// Quotes are doubled so a number containing an apostrophe stays inside
							// the SQL literal. Synchronising requires an original with KopieNummer
							// 0 to still exist.
							String anz = dbConn.gettext("SELECT COUNT(*) FROM Technologie WHERE aTechnologieNummer = '" + (technologie.TechnologieNummer == null ? null : technologie.TechnologieNummer.Replace("'", "''")) + "' AND KopieNummer = 0");
							if (int.Parse(anz) > 0)
							{
								CreateFertigungsauftrag(new PPS.Planung.Technologien.Technologie(this.originalTechnologieID), false, false, false);
							}
							else
							{
								throw new ApplicationException(Sprachtools.Translate("Synchronisieren ist nicht möglich. Die Originaltechnologie existiert nicht mehr."));
							}
						}
						catch (ApplicationException)
						{
							throw;
						}
					}
				}
				//Weil beim Löschen von Techpositionen am Arbeitsgang aktuell das Erledigtflag gesetzt wird. Notbremse unschön muss
				//aber erstmal so sein
				if (VorSynchronisation)
				{
					Art = art;
				}
				VorSynchronisation = false;

				if (IsNew)
				{
					AngelegtAm = new FenvitoDate(dbConn.GetDateTime());
					if (techKopie)
						HauptPosition.Lagerplatz = lagerplatz;
				}
				//im neu anlegen und neu abschliessen Modus muss eine synchronisation möglich sein
				//dann wird auch das angezeigt
				WindowsControlLibrary.Parameter originalTechnologieID;

				// Zero or negative IDs are stored as NULL so that missing references do not point
				// at a row with ID 0.
				if (this.originalTechnologieID != 0)
					originalTechnologieID = new WindowsControlLibrary.Parameter("OriginalTechnologieID", this.originalTechnologieID);
				else
					originalTechnologieID = new WindowsControlLibrary.Parameter("OriginalTechnologieID", null);

				WindowsControlLibrary.Parameter auftragsRoot;

				if (this.auftragRootID > 0)
					auftragsRoot = new WindowsControlLibrary.Parameter("root", this.auftragRootID);
				else
					auftragsRoot = new WindowsControlLibrary.Parameter("root", DBNull.Value);

				WindowsControlLibrary.Parameter parentMatPos;

				if (ParentMatPosID > 0)
					parentMatPos = new WindowsControlLibrary.Parameter("ParentFAPID", this.ParentMatPosID);
				else
					parentMatPos = new WindowsControlLibrary.Parameter("ParentFAPID", DBNull.Value);

				WindowsControlLibrary.Parameter parentFap;

				if (ParentFapID > 0)
					parentFap = new WindowsControlLibrary.Parameter("ParentFAP", this.ParentFapID);
				else
					parentFap = new WindowsControlLibrary.Parameter("ParentFAP", DBNull.Value);



				if (langText == null)
				{
					langText = new MehrsprachenText(User.Current);
				}
				langText.Save();
				langtextID = langText.ID;

				// If the text could not be saved, a fresh text object is used so the order row
				// never points at an unsaved text ID.
				if (!langText.IsSaved())
				{
					langText = new MehrsprachenText(User.Current);
					this.langtextID = this.langText.ID;
				}

				if (bArchiv)
					Archivieren();

				// All columns are collected once and used for both insert and update, so a new
				// column must be added only here.
				Parameter[] updpar = new WindowsControlLibrary.Parameter[]{
				new WindowsControlLibrary.Parameter("TechnologieID", technologieID),
				new WindowsControlLibrary.Parameter("fpSollmenge", Sollmenge.Wert),
				new WindowsControlLibrary.Parameter("fpSollmengeWE", Sollmenge.AktEinheit.ID),
				new WindowsControlLibrary.Parameter("fpZusatzmenge", Zusatzmenge.Wert),
				new WindowsControlLibrary.Parameter("fpZusatzmengeWE", Zusatzmenge.AktEinheit.ID),
				new WindowsControlLibrary.Parameter("eArt", eArt),
				new WindowsControlLibrary.Parameter("eStatus", eStatus),
				new WindowsControlLibrary.Parameter("aAuftragNummer", auftragNummer),
				new WindowsControlLibrary.Parameter("dateAngelegt", dateAngelegt),
				new WindowsControlLibrary.Parameter("dateEinzusteuernBis", dateEinzusteuernBis),
				new WindowsControlLibrary.Parameter("dateEingesteuert", dateEingesteuert),
				new WindowsControlLibrary.Parameter("dateFruehester", dateFruehester),
				new WindowsControlLibrary.Parameter("dateSpaetester", dateSpaetester),
				new WindowsControlLibrary.Parameter("dateWunschStart", dateWunschStart),
				new WindowsControlLibrary.Parameter("dateWunschFertig", dateWunschFertig),
				new WindowsControlLibrary.Parameter("dateFertiggestellt", dateFertiggestellt),
				new WindowsControlLibrary.Parameter("bLohnschein", bLohnschein),
				new WindowsControlLibrary.Parameter("bMaterialschein", bMaterialschein),
				new WindowsControlLibrary.Parameter("bKooperation", bKooperation),
				new WindowsControlLibrary.Parameter("bDurchlauf", bDurchlauf),
				new WindowsControlLibrary.Parameter("Bearbeiter", bearbeiter.ID),
				new WindowsControlLibrary.Parameter("ErstelltVon", erstelltVonID),
				new WindowsControlLibrary.Parameter("bArchiv", bArchiv),       
				new WindowsControlLibrary.Parameter("bFertigungsauftragTyp", (int)fertigungsauftragTyp),
				new WindowsControlLibrary.Parameter("dateVersionVon", dateVersionVon),
				new WindowsControlLibrary.Parameter("aVersion", version),
				new WindowsControlLibrary.Parameter("aBez2", bez2),
				new WindowsControlLibrary.Parameter("aZeichnungsNummer", zeichnungsNummer),
				new WindowsControlLibrary.Parameter("vorkalkulationID", vorkalkulationID),//muss vor dem speicherlauf stattfinden weil sonst der Wert verloren geht weil er nicht in der Datenbank abgespeichert wird??
				new WindowsControlLibrary.Parameter("LangtextID", langText.ID),
				new WindowsControlLibrary.Parameter("eAusschussStrategie", ausschuss_strategie),
				new WindowsControlLibrary.Parameter("xDruckoption", iDruckoption),
        new WindowsControlLibrary.Parameter("Optionen", iOptionen),
        new WindowsControlLibrary.WertParameter("fpMinSollmenge", MinSollmenge),
				parentMatPos,
				parentFap,
				auftragsRoot,
				originalTechnologieID,
				};

				// After the insert, the new auftragID must be handed to all positions before
				// PositionenSichern runs, or they would be stored under the old ID.
				if (neu)
				{
					auftragID = dbConn.InsertValues_ID("Fertigungsauftrag", updpar);
					dateSpaetester = null;
					dateFruehester = null;
					// LockTimeStamps am Datensatz erzeugen 
					rowVersionInfo = CreateDataRowLocker();

					laufendeNummer.Save();

					foreach (FertigungsauftragPosition fap in GetAllePositionen())
					{
						fap.AuftragID = auftragID;
					}
				}
				else
				{
					dbConn.UpdateValues("Fertigungsauftrag", "AuftragID=" + auftragID, updpar);
				}
				// New orders always save their positions, because without them the order would
				// have no operations in the database.
				if (neu || savePos)
				{
					PositionenSichern();
				}
				BelegZuordnungSichern();
				if (saveua)
				{
					// Sub-orders are saved inside the same transaction and are always saved with
					// their own sub-orders. savePos is passed on to them.
					foreach (Fertigungsauftrag ua in UnterAufträge)
					{
						ua.Save(false, true, savePos);
					}
				}
				if (technologie != null)
				{
					technologie.IstArchiviert = bArchiv;
					technologie.SaveArchiviertFlag();
					technologie.KurzBeschreibung.Save();
					technologie.LangBeschreibung.Save();
				}
				dbConn.Commit();
				{
					String msg;
					// The creation history entry is written only after the commit succeeded and
					// before neu is reset; IsNew is expected to follow neu.
					if (IsNew)
					{
						msg = "Fertigungsauftrag erstellt  Auftragnr.: " + VolleNummer;
						History.SaveLogInfo(msg, this, HistoryTables.Fertigungsauftrag);
					}

					neu = false;
					geaendert = false;
					techKopie = false;
				}

			}
			catch (WindowsControlLibrary.FenvitoDuplicateEntryException)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Ein Datensatz mit der gleichen Nummer existiert bereits. Bitte prüfen Sie Ihre Eingabe."));
			}
			catch (Exception e)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Sichern des Fertigungsauftrages: {0}", e.Message));
			}
			VorSynchronisation = false;
			if (reload)
				Load(true);
		}

		internal static void AngeboteInAufträgeÜberführen(ArrayList faList)
		{
			// The list of IDs starts with 0 so that the IN clause stays valid for an empty faList.
			// Both the orders and their bookings are switched to type 1.
			string sqlFa = "UPDATE fertigungsauftrag SET bfertigungsauftragtyp = 1 WHERE auftragid IN (0";
			string sqlRb = "UPDATE ressourcenbelegung SET efertigungsauftragtyp = 1 WHERE feauid IN (0";
			string ids = "";
			foreach (Fertigungsauftrag fa in faList)
			{
				ids += "," + fa.auftragID;
			}
			User.Current.Datenbankverbindung.nonquery(sqlFa + ids + ")");
			User.Current.Datenbankverbindung.nonquery(sqlRb + ids + ")");
		}
		/// <summary>
		/// Speichert die Belegzuordnung des FA
		/// </summary>
		private void BelegZuordnungSichern()
		{
			try
			{
				if (BelegZuordnungCollection != null)
				{
					foreach (BelegZuordnung belz in BelegZuordnungCollection)
					{
						// For a new order every assignment is inserted; otherwise only the new
						// ones. Dummy assignments are never written to the database.
						if (this.IsNew || belz.IsNew)
						{
							if (!belz.IsDummy)
							{
								dbConn.InsertValues_ID("FeAuftragBelegzuordnung",
									new WindowsControlLibrary.Parameter("FeAuftragID", ID),
									new WindowsControlLibrary.Parameter("WawiBelegID", belz.BelegID),
									new WindowsControlLibrary.Parameter("VariantenID", belz.VarianteID),
									new WindowsControlLibrary.Parameter("KundenID", belz.KundenID),
									new WindowsControlLibrary.Parameter("BestellungArtikelPositionenID", belz.BestellungArtikelPositionenID),
									new WindowsControlLibrary.WertParameter("fpMenge", belz.Menge),
									new WindowsControlLibrary.EinheitParameter("fpMengeWE", belz.Menge),
									new WindowsControlLibrary.WertParameter("fpMengeZusatz", belz.ZusatzMenge),
									new WindowsControlLibrary.EinheitParameter("fpMengeZusatzWE", belz.ZusatzMenge)
								);

								belz.IsNew = false;
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				throw new ApplicationException(e.Message);
			}
		}
		/// <summary>
		/// fügt einen neuen Beleg der Collection hinzu wenn dieser nicht bereits in dieser enthalten ist
		/// </summary>
		/// <param name="belz">der hinzugefügte Beleg</param>
		public void AddBelegZuordnung(BelegZuordnung belz)
		{
			if (BelegZuordnungCollection == null)
			{
				BelegZuordnungCollection = new BelegZuordnungCollection();
			}
			// An assignment whose order position is already in the list is ignored, so each
			// position is assigned only once.
			for (int i = BelegZuordnungCollection.Count - 1; i >= 0; i--)
			{
				if (BelegZuordnungCollection[i].BestellungArtikelPositionenID == belz.BestellungArtikelPositionenID)
					return;
			}

			belz.FertAuftragID = ID;
			BelegZuordnungCollection.Add(belz);
			// Assignments of an order that has already been saved are written at once. For an
			// unsaved order (ID 0) they are written by BelegZuordnungSichern when the order is
			// saved.
			if (belz.IsNew && ID != 0 && !belz.IsDummy)
			{
				dbConn.InsertValues_ID("FeAuftragBelegzuordnung",
					new WindowsControlLibrary.Parameter("FeAuftragID", ID),
					new WindowsControlLibrary.Parameter("WawiBelegID", belz.BelegID),
					new WindowsControlLibrary.Parameter("VariantenID", belz.VarianteID),
					new WindowsControlLibrary.Parameter("KundenID", belz.KundenID),
					new WindowsControlLibrary.Parameter("BestellungArtikelPositionenID", belz.BestellungArtikelPositionenID),
					new WindowsControlLibrary.WertParameter("fpMenge", belz.Menge),
					new WindowsControlLibrary.EinheitParameter("fpMengeWE", belz.Menge),
					new WindowsControlLibrary.WertParameter("fpMengeZusatz", belz.ZusatzMenge),
					new WindowsControlLibrary.EinheitParameter("fpMengeZusatzWE", belz.ZusatzMenge)
				);

				belz.IsNew = false;
			}
		}

		/// <summary>
		/// holt alle KundenIDs aus den dem Auftrag zugeordneten Belegen
		/// </summary>
		/// <returns></returns>
		public int[] GetKundenIDs()
		{
			ArrayList uids = new ArrayList();
			if (BelegZuordnungCollection == null)
				return new int[0];
			foreach (BelegZuordnung a in BelegZuordnungCollection)
			{
				if (!uids.Contains(a.KundenID))
					uids.Add(a.KundenID);
			}
			// The ArrayList holds boxed ints, so ToArray needs typeof(int) to give an int[].
			// Duplicate customers appear only once.
			return (int[])uids.ToArray(typeof(int));
		}

		#endregion 

		public void IstSollAbgleichHauptPosition()
		{
			HauptPosition.IstSollAbgleich(false, null, HauptPosition.SollMenge, null);
			HauptPosition.Save(this.ID, true);
		}

		internal void IstSollAbgleichUnterpositionen(ArrayList meldungen, Hashtable sollmengen)
		{
			// The loop runs backwards, which keeps the remaining indexes valid if IstSollAbgleich
			// removes an operation from the list.
			for (int i = HauptPosition.UnterPositionen.Count - 1; i >= 0; i--) {
				FertigungsauftragPosition ag = (FertigungsauftragPosition)HauptPosition.UnterPositionen[i];
				ag.IstSollAbgleich(true, meldungen, (WertEinheit)sollmengen[ag.ID], sollmengen);
			}
			HauptPosition.Save(this.ID, true);
		}

		/// <summary>
		/// passt die IstMengen der Fertigungspositionen(= Fertigungsaufträge dh. AGs) an die Sollmengen an wenn noch nichts verbucht ist
		/// </summary>
		public void IstSollAbgleichUnterpositionen(ArrayList meldungen)
		{
			for (int i = HauptPosition.UnterPositionen.Count - 1; i >= 0; i--)
			{
				FertigungsauftragPosition ag = (FertigungsauftragPosition)HauptPosition.UnterPositionen[i];
				ag.IstSollAbgleich(true, meldungen, ag.SollMenge, null);
			}
			HauptPosition.Save(this.ID, true);
		}

		public void Archivieren()
		{
			this.bArchiv = true;
			foreach (FertigungsauftragPosition fap in GetAllePositionen())
			{
				// Rest pieces and single stock objects of every position are deleted before the
				// flag is set; unused stock objects are cleaned up afterwards.
				dbConn.nonquery("DELETE FROM Reststuecke WHERE FapID = " + fap.ID);
				dbConn.nonquery("DELETE FROM LagerEinzelobjekte WHERE FapID = " + fap.ID);
			}

			dbConn.UpdateValues("Fertigungsauftrag", "AuftragID = " + this.ID, new WindowsControlLibrary.Parameter("bArchiv", this.bArchiv));
			LagerModul.LagerEinzelobjekt.LöscheUnbenutzteObjekte();
		}

		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(User.Current, "Fertigungsauftrag", "AuftragID", ID);
		}
	}
}
