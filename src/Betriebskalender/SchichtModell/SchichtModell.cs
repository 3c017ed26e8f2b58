/*
 * Loads, creates, edits, copies and deletes a shift model stored as one SchichtModell row plus
 * ModellAufbau rows, each assigning a shift to a week number and weekday. Grid edits collect in
 * three pending lists (inserts, updates, deletes), which Save writes together with the main row in
 * one transaction. A DataRowLocker puts the record into edit mode, and QueryEditmode reports
 * another user already editing it. SchichtModellVerweisPruefung fills arrHistory from
 * SchichtModellHistorySet and tells whether the model is in use; HistorySave reads that same list
 * to hand the history rows of altesModellID over to this model from today on. The default
 * constructor commits a new record at once, so Reject deletes it again while it is still new.
 */
using System;
using System.Collections;
using System.Data;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using Fenvito.Globalization;

namespace Betriebskalender.SchichtModell
{
	public class SchichtModell : ILockableDatensatz
	{
		#region Felder

		/// <summary>
		/// Label shown instead of the joined calendar name for grid rows whose SchichtID is 1, see
		/// ModellAufbauAfterLoad.
		/// </summary>
		const char standardSchichtBezeichnung = '0';

		/// <summary>
		/// Save clears isnew and modified and Delete sets deleted; the default constructor starts a
		/// model as new and modified, so an unsaved new model counts as changed.
		/// </summary>
		bool deleted = false;
		bool isnew = false;
		bool modified = false;

		Benutzerverwaltung.User user;
		DB_Connection  dbConn;

		System.DateTime angelegtAm;
		FenvitoDate letzteÄnderung;

		string matchCode;
		string bezeichnung;
		string nummer;
		string beschreibung;
		string bemerkung;
		
		/// <summary>
		/// While ChangeNummer is 0, Save copies the current name into alteBezeichnung.
		/// </summary>
		int changeNr;
		string alteBezeichnung;

		bool aktiv;

		/// <summary>
		/// Pending grid changes as SchichtWoche items; Save writes them but does not empty the
		/// lists afterwards.
		/// </summary>
		ArrayList arrUpdate = new ArrayList();
		ArrayList arrInsert = new ArrayList();
		ArrayList arrDelete = new ArrayList();
		/// <summary>
		/// History rows gathered by SchichtModellVerweisPruefung in set and entry-date order;
		/// HistorySave relies on that order when it looks at the next row of the same set.
		/// </summary>
		ArrayList arrHistory =  new ArrayList();
		ArrayList modellAufbauAfterClick = new ArrayList();

		Status status;

		/// <summary>
		/// Model whose history rows HistorySave hands over to this one; set through AltesModellID
		/// or by Copy.
		/// </summary>
		int altesModellID;
		
		int numberOfRows;

		bool copyFlag;

		DataRowLocker rowLocker; //Neuerungen für gleichzeitiges Bearbeiten

		int schichtmodellID;			//Datenbank feld
		/// <summary>
		/// ID of a placeholder ModellAufbau row inserted by the default constructor; Load does not
		/// read it, so it stays 0 for loaded models.
		/// </summary>
		int modellaufbauID;				//Datenbank feld
		int woAnzahl;					//Datenbank feld
		int letzteAusgefuellteZeile;	//Datenbank feld
		LaufnummerAlpha lfdnr;
		#endregion


		#region Konstruktoren und Methoden

		/// <summary>
		/// Standardkonstruktor für SchichtModell
		/// </summary>
		public SchichtModell()
		{
            user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;

			// A new model starts as new and modified, so Reject deletes it again if it is never
			// saved.
			isnew = true;
			CopyFlag = false;
			modified = true;
			try
			{
				// Placeholder row, model ID, running number and main row are committed together;
				// any failure rolls all of them back.
				dbConn.BeginTransaction();
				angelegtAm = dbConn.GetDateTime();
				// Placeholder layout row; Save later writes the first inserted week into it or
				// deletes it.
				modellaufbauID = dbConn.InsertValues_ID("ModellAufbau");
				// The ID is fetched first and then written explicitly with the insert below.
				schichtmodellID = dbConn.NextAvailableID("SchichtModell", "SchichtModellID");
				lfdnr = new LaufnummerAlpha(NummerTyp.Schichtmodell, "SchichtModell", "aModellNummer");

				nummer = lfdnr.Nummer;
				dbConn.InsertValues("SchichtModell",
					new Parameter("SchichtModellID", schichtmodellID),
					new Parameter("aModellnummer", nummer),
					new Parameter("dateErstelltAm", angelegtAm));

				// Created only after schichtmodellID is set, because the locker is keyed on the
				// ID; the bool result of QueryEditmode is not checked here.
				rowLocker = CreateDataRowLocker();
				QueryEditmode();

				dbConn.Commit();
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				// Only the message is kept; the original exception type is replaced by
				// ApplicationException.
				throw new ApplicationException(ex.Message) ;
			}
		}

		/// <summary>
		/// Konstruktor für SchichtModell.
		/// </summary>
		/// <param name="id">Die SchichtModell_ID-</param>
		public SchichtModell(int id)
		{
            user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;

			schichtmodellID=id;
			Load (id);
		}

		/// <summary>
		/// Sets no field and no connection; SchichtModellVerweisPruefung uses such an instance only
		/// to carry a model ID.
		/// </summary>
		public SchichtModell(bool b)
		{
		}

		/// <summary>
		/// Konstruktor für SchichtModell.
		/// </summary>
		/// <param name="OrganisationseinheitNummer">Die Organisationseinheit_Nummer-</param>
		public SchichtModell(string OrganisationseinheitNummer)
		{
            user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;

			// Single quotes are doubled so the number fits into the SQL literal; a null number
			// looks up an empty one.
			using (IDataReaderEx resultReaderEx = dbConn.getResultReaderEx("Select * from SchichtModell where aModellNummer = '" + (OrganisationseinheitNummer ?? "").Replace("'", "''") + "'"))
			{

				// Only the first matching row is used.
				if (!resultReaderEx.Read())
					throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Das SchichtModell wurde nicht gefunden!"));

				schichtmodellID=resultReaderEx.GetInt32("SchichtModellID");
			}
			Load (schichtmodellID);
		}

		/// <summary>
		/// Interne Methode um die Objekteigenschaften mit den Daten aus der Datenbank zu füllen.
		/// </summary>
		/// <param name="id">int: Die SchichtModell_ID.</param>
		private void Load(int id)
		{
			using (IDataReaderEx resultReaderEx = dbConn.getResultReaderEx("Select * from SchichtModell where SchichtModellID = " + id))
			{
				if (!resultReaderEx.Read())
					throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Das SchichtModell wurde nicht gefunden!"));
				
				bezeichnung = resultReaderEx.GetString("aBezeichnung");
				bemerkung = resultReaderEx.GetString("aBemerkung");
				matchCode = resultReaderEx.GetString("aMatchCode");
				nummer = resultReaderEx.GetString("aModellNummer");
				angelegtAm = resultReaderEx.GetDateTime("dateErstelltAm");
				letzteÄnderung = resultReaderEx.GetFenvitoDate("dateletzteAenderung");
				schichtmodellID = resultReaderEx.GetInt32("SchichtModellID");
				woAnzahl = resultReaderEx.GetNullsafeInt("WoAnzahl");
				changeNr = resultReaderEx.GetInt32("ChangeNummer");
				alteBezeichnung = resultReaderEx.GetString("aAlteBezeichnung");
				aktiv = resultReaderEx.GetBoolean("Aktiv");
				status = Status.GetByID(resultReaderEx.GetInt32("eStatus"));
			}
			
			// A fresh locker is created on every load so edit mode can be queried later;
			// modellaufbauID is not set here.
			this.rowLocker = this.CreateRowVersionInfo();
		}

		/// <summary>
		/// Reads the stored grid of the given model ID from the database as SchichtWoche items,
		/// each with the name of the Betriebskalender its SchichtID refers to; the pending lists
		/// are not consulted.
		/// </summary>
		public ArrayList  ModellAufbauAfterLoad(int ID)
		{
			ArrayList arr = new ArrayList();
			arr.Clear();

			// The LEFT JOIN keeps grid rows whose SchichtID has no matching calendar row.
			string sQLtext2 = "SELECT ma.Wochennummer, ma.WochenTag, ma.SchichtID, ma.SchichtModellID, " +
				"bk.aBezeichnung as Bezeichnung FROM ModellAufbau ma LEFT JOIN Betriebskalender bk ON ma.SchichtID = bk.BetriebskalendarID " +
				"WHERE ma.SchichtModellID = " + ID;			

			using (IDataReaderEx resultReaderEx = dbConn.getResultReaderEx(sQLtext2 ))
			{
				while  (resultReaderEx.Read())
				{
					SchichtWoche aktSchicht = new SchichtWoche();
					aktSchicht.woNummer = resultReaderEx.GetInt32("Wochennummer");
					aktSchicht.woTag = resultReaderEx.GetInt32("WochenTag");
					aktSchicht.schichtID = resultReaderEx.GetInt32("SchichtID");
					aktSchicht.SchichtModellID = resultReaderEx.GetInt32("SchichtModellID");
					aktSchicht.Bezeichnung = resultReaderEx.GetString("Bezeichnung");
					// Example: a row with SchichtID 1 gets Bezeichnung "0" whatever name the join
					// returned.
					if(aktSchicht.schichtID == 1)
					{
						aktSchicht.Bezeichnung = standardSchichtBezeichnung.ToString();
					}
					arr.Add(aktSchicht);
				}
			}
			return arr;
		}

		/// <summary>
		/// Decides whether this model is in use in the shift model history and leaves the relevant
		/// history rows in arrHistory for HistorySave. The flags accumulate over all of this
		/// model's rows, and the result is true when vor is left set or when heute and install are
		/// both set; with no matching row it is false.
		/// </summary>
		public bool SchichtModellVerweisPruefung ()
		{
			// benutzt: a row refers to this model; install: such a row starts today or later; vor:
			// such a row has started and is still open or running; heute: a started open-ended row
			// whose successor in the same set is already in effect.
			bool benutzt = false;
			bool heute = false;
			bool vor = false; 
			bool install = false;

			int i = 0;

			arrHistory.Clear();

			SchichtModellHistorySet aktHistory;
			DateTime aktDate = dbConn.GetDate();
		
			// Every history row of every model is read, sorted by set and entry date, so
			// arrHistory[i + 1] is the following row of the same set whenever the set IDs match.
			string sqlQuery = "SELECT * FROM SchichtModellHistorySet JOIN Schichtmodell " +
				"ON SchichtmodellhistorySet.SchichtmodellID = Schichtmodell.SchichtmodellID " +
				"ORDER BY SchichtModellHistorySet.SchichtModellSetID, " +
				"SchichtModellHistorySet.Eintrittsdatum";

			using (IDataReaderEx resultReaderEx = dbConn.getResultReaderEx(sqlQuery)) 
			{
				while (resultReaderEx.Read()) 
				{
					// Rows are kept only when the grid has pending changes or the joined model's
					// stored WoAnzahl differs from this instance's; without pending changes and
					// with an unchanged week count none of this model's rows are kept, so the
					// method returns false.
					if(arrUpdate.Count != 0 || arrInsert.Count != 0 || arrDelete.Count != 0 || this.woAnzahl != resultReaderEx.GetInt32("WoAnzahl"))
					{
						aktHistory = new SchichtModellHistorySet();
						aktHistory.SchichtModellHistorySetID = resultReaderEx.GetInt32("SchichtModellHistorySetID");
						aktHistory.Eintrittsdatum = resultReaderEx.GetFenvitoDate("Eintrittsdatum");
						aktHistory.Austrittsdatum = resultReaderEx.GetFenvitoDate("Austrittsdatum");
						aktHistory.AnfangsschichtID = resultReaderEx.GetInt32("AnfangsschichtID");
						aktHistory.SchichtModellSetID = resultReaderEx.GetInt32("SchichtModellSetID");
						// The lightweight instance carries only the referenced model's ID.
						aktHistory.AktSchichtModell = new SchichtModell(true);
						aktHistory.AktSchichtModell.ID = resultReaderEx.GetInt32("SchichtmodellID");
						aktHistory.ArbeitsplatzID = resultReaderEx.GetNullsafeInt("ArbeitsplatzID");

						arrHistory.Add(aktHistory);
					}
				}
			}

			// i follows the foreach position, so every path increments it before moving on.
			foreach(SchichtModellHistorySet item in arrHistory)
			{
				if( item.AktSchichtModell.ID != this.schichtmodellID)
				{
					i++;
					continue;
				}
				
				benutzt = true;

				if(aktDate <= item.Eintrittsdatum)
				{
					install = true;
				}
				if((aktDate > item.Eintrittsdatum  ) && (item.Austrittsdatum != null && aktDate <= item.Austrittsdatum))
				{
					vor = true;
				}
				if((aktDate > item.Eintrittsdatum) && (item.Austrittsdatum == null ))
				{
					vor = true;
				}
				// The i check keeps arrHistory[i + 1] in range. Example: this model's open-ended
				// row in a set started last month and the next row of the same set started
				// yesterday; this row is superseded, so vor is cleared and heute set.
				if((aktDate > item.Eintrittsdatum) && (item.Austrittsdatum == null ) && ( i != (arrHistory.Count - 1)) && (item.SchichtModellSetID == ((SchichtModellHistorySet )arrHistory[i + 1] ).SchichtModellSetID ) && (aktDate >= ((SchichtModellHistorySet)arrHistory[i + 1] ).Eintrittsdatum ) )
				{
					vor = false;
					heute = true;
				}
				i++;
			}

			if(heute == true)
			{
				if(install == true)
				{
					return true;
				}
			}
			if(vor == true)
			{
				return benutzt;
			}
			return false;
		}

		/// <summary>
		/// Hands this model's place in the history over from altesModellID as of today, using the
		/// rows already in arrHistory (filled by SchichtModellVerweisPruefung or shared by Copy);
		/// all updates and inserts commit together or are rolled back.
		/// </summary>
		public void HistorySave()
		{
			DateTime aktDate = dbConn.GetDate();
			dbConn.BeginTransaction();
			try
			{
			int i = 0;
			
			
			foreach(SchichtModellHistorySet item in arrHistory)
			{
				if(item.AktSchichtModell.ID != this.altesModellID)
				{
					i++;
					continue;
				}
				
				// Rows that ended before today stay with the old model.
				if(item.Austrittsdatum != null && aktDate > item.Austrittsdatum )
				{
					i++;
					continue;
				}
				// Rows starting today or later are simply pointed at this model.
				if(aktDate <= item.Eintrittsdatum)
				{
					dbConn.UpdateValues("SchichtModellHistorySet", "SchichtModellHistorySetID = " + item.SchichtModellHistorySetID
									   , new Parameter("SchichtModellID",this.schichtmodellID));
				}

				if(aktDate > item.Eintrittsdatum)
				{ 
					// A started row is split while it still runs: it has an exit date on or after
					// today, or it is open-ended and is the last row of the list, the last of its
					// set, or followed in its set by a row starting after today. Example:
					// open-ended row since last month, next row of the set starts next week; it is
					// closed yesterday and a new row for this model runs from today with no exit
					// date.
					if((item.Austrittsdatum != null && aktDate <= item.Austrittsdatum) || (item.Austrittsdatum == null && (i == arrHistory.Count - 1))
						||(item.Austrittsdatum == null && i != (arrHistory.Count -1 ) && item.SchichtModellSetID != ((SchichtModellHistorySet)arrHistory[i + 1]).SchichtModellSetID)
						||(item.Austrittsdatum == null && i != (arrHistory.Count -1 ) && item.SchichtModellSetID == ((SchichtModellHistorySet)arrHistory[i + 1]).SchichtModellSetID && aktDate < ((SchichtModellHistorySet)arrHistory[i + 1]).Eintrittsdatum ))
					{
						// Ending the old row on the previous day keeps the two periods from
						// overlapping.
						dbConn.UpdateValues("SchichtModellHistorySet", "SchichtModellHistorySetID = " + item.SchichtModellHistorySetID
							, new Parameter("Austrittsdatum", aktDate.AddDays(-1).Date));

						// Holds the new history row's own ID; the set ID is taken from the old
						// row.
						int schichtModellSetID = dbConn.NextAvailableID("SchichtModellHistorySet", "SchichtModellHistorySetID");

						dbConn.InsertValues("SchichtModellHistorySet",
							new Parameter("SchichtModellHistorySetID",schichtModellSetID),
							new Parameter("SchichtmodellsetID",item.SchichtModellSetID),
							new Parameter("SchichtModellID",this.schichtmodellID),
							new Parameter("Eintrittsdatum", aktDate),
							new Parameter("Austrittsdatum", item.Austrittsdatum),
							new Parameter("ArbeitsplatzID", DB_Connection.NullsafeInt(item.ArbeitsplatzID)),
							new Parameter("AnfangsschichtID", item.AnfangsschichtID));
					}
				}

				i++;
			}

			dbConn.Commit();
			}
			catch
			{
				dbConn.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Weißt dem Schichtmodell die Eigenschaft nicht aktiv zu
		/// </summary>
		public void SetNichtActiv()
		{
			// Writes only the Aktiv column in its own transaction; the aktiv field in memory is
			// left unchanged.
			dbConn.BeginTransaction();
			try
			{
				dbConn.UpdateValues("SchichtModell", "SchichtModellID = " + schichtmodellID,
					new Parameter("Aktiv", 0));
				dbConn.Commit();
			}
			catch
			{
				dbConn.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Interne Methode um das SchichtModell-Objekt in der Datenbank zu speichern.
		/// </summary>
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();

				// On the first save, with ChangeNummer 0, the current name is kept as the old
				// name.
				if(this.changeNr == 0)
				{
					this.alteBezeichnung = this.bezeichnung;
				}
				
				#region Hauptdatensatz
				//save main record
				dbConn.UpdateValues("SchichtModell","SchichtModellID = " + schichtmodellID
					, new Parameter("aBezeichnung", bezeichnung)
					, new Parameter("aBemerkung", bemerkung)
					, new Parameter("aModellNummer", nummer)
					, new Parameter("aMatchCode", matchCode)
					, new Parameter("WoAnzahl", WoAnzahl)
					, new Parameter("ChangeNummer", changeNr)
					, new Parameter("aAlteBezeichnung", alteBezeichnung)
					, new Parameter("eStatus", this.Status)
					, new Parameter("DateErstelltAm", angelegtAm)
					);
				#endregion

				#region Insert
				// Only a new model still owns its placeholder row, so the first inserted week is
				// written into it instead of into a new row. Example: three inserted weeks on a
				// new model give one placeholder update and two inserts.
				bool platzhalterFrei = isnew;
				if(this.ArrInsert != null)
				{
					foreach(SchichtWoche aktItem in this.ArrInsert)
					{
						if(platzhalterFrei == true)
						{
							dbConn.UpdateValues("ModellAufbau","ModellAufBauID = " + modellaufbauID
								, new Parameter("SchichtModellID",schichtmodellID)
								, new Parameter("WochenNummer",aktItem.woNummer)
								, new Parameter("WochenTag",aktItem.woTag)
								, new Parameter("SchichtID",aktItem.schichtID));
							platzhalterFrei = false;
						}
						else
						{
							dbConn.InsertValues_ID("ModellAufbau"
								, new Parameter("SchichtModellID",schichtmodellID)
								, new Parameter("WochenNummer",aktItem.woNummer)
								, new Parameter("WochenTag",aktItem.woTag)
								, new Parameter("SchichtID",aktItem.schichtID));
						}
					}
				}
				#endregion

				#region Update
				if(this.ArrUpdate != null)
				{
					foreach(SchichtWoche aktItem in this.ArrUpdate)
					{
						// Updated and deleted rows are matched by model, week number and weekday,
						// not by ModellAufbau ID.
						dbConn.UpdateValues("ModellAufbau","SchichtModellID = " + schichtmodellID + " AND WochenNummer = " + aktItem.woNummer + " AND WochenTag = " + aktItem.woTag
							, new Parameter("SchichtID",aktItem.schichtID));
					}
				}
				#endregion
				
				#region Löschen
				if(this.ArrDelete != null)
				{
					foreach(SchichtWoche aktItem in this.ArrDelete)
					{
						dbConn.DeleteRow("ModellAufbau","SchichtModellID = " + schichtmodellID + " AND WochenNummer = " + aktItem.woNummer + " AND WochenTag = " + aktItem.woTag);
					}
				}
				#endregion
				
                // es werden through das copy flag ja 2 neue schichtmodelle erzeugt. genau dann darf das doch nicht gelöscht werden
				if(platzhalterFrei == true && this.copyFlag == false)
				{
					// Otherwise the unused placeholder row of a new model would remain.
					dbConn.DeleteRow("ModellAufbau", "ModellAufbauID = " + this.modellaufbauID);
				}
				
				// Registers the change with the locker inside the transaction, before the commit.
				this.rowLocker.Modify();

				dbConn.Commit();
				// The flags are reset only after a successful commit; the pending lists keep their
				// items.
				isnew = false;
				modified = false;
			}
			catch (FenvitoDuplicateEntryException)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Das SchichtModell ist bereits vergeben!\nBitte wählen Sie eine andere aus!"));
			}
			catch(FenvitoIllegalOperationException ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(ex.Message) ;
			}
		}
		/// <summary>
		/// Diese Methode löscht das SchichtModell
		/// </summary>
		/// 
		public void Delete()
		{
			// Runs before the transaction and outside the try, so the ApplicationException for a
			// record held by another user propagates unchanged.
			QueryEditmode();
			try
			{
				dbConn.BeginTransaction();
				// Removes the placeholder row, then every grid row of the model, then the main
				// row, in one transaction.
				dbConn.DeleteRow("ModellAufbau", "ModellAufbauID = " + modellaufbauID);
				dbConn.DeleteMultipleRows("ModellAufbau", "SchichtModellID = " + schichtmodellID);
				dbConn.DeleteRow("SchichtModell", "SchichtModellID=" + ID );
				dbConn.Commit();
		
				deleted = true;
				isnew = false;
				modified = false;
			}
			catch
			{
				dbConn.Rollback();
				// Any failure is reported as the model being in use, whatever its cause.
				throw new ApplicationException(Sprachtools.Translate("Das Schichtmodell wird verwendet und kann nicht gelöscht werden!"));
			}
		}

		/// <summary>
		/// Diese Methode erstellt einen Kopie des übergebenen SchichtModells.
		/// </summary>
		/// 
		public SchichtModell Copy(SchichtModell aktSchichtModell)
		{
			// Works only from the argument, not from this instance: the default constructor
			// commits a new record with its own ID and running number, then the fields are copied
			// and Save writes them.
			SchichtModell kopierModell;

			kopierModell = new SchichtModell();

			kopierModell.Bezeichnung = aktSchichtModell.Bezeichnung;
			kopierModell.MatchCode = aktSchichtModell.MatchCode;
			kopierModell.Bemerkung = aktSchichtModell.Bemerkung;
			kopierModell.copyFlag = aktSchichtModell.copyFlag;
			kopierModell.woAnzahl = aktSchichtModell.woAnzahl;
			// The lists are assigned by reference, so copy and source share the same ArrayList
			// objects for updates, deletes and history.
			kopierModell.arrUpdate = aktSchichtModell.ArrUpdate;
			kopierModell.arrDelete = aktSchichtModell.ArrDelete;
			kopierModell.arrHistory = aktSchichtModell.arrHistory;
			kopierModell.changeNr= aktSchichtModell.changeNr;
			kopierModell.alteBezeichnung= aktSchichtModell.alteBezeichnung;
			kopierModell.altesModellID = aktSchichtModell.AltesModellID;
			kopierModell.status = aktSchichtModell.status;
		
			// The copy's inserts are the source's stored grid read from the database plus its
			// pending inserts, so the whole layout is written under the new ID.
			kopierModell.arrInsert = aktSchichtModell.ModellAufbauAfterLoad(aktSchichtModell.ID);
			kopierModell.arrInsert.AddRange(aktSchichtModell.ArrInsert);

			// After saving, the copy is marked modified and new again, so Reject on it deletes it.
			kopierModell.Save();
			kopierModell.SetModified();
			kopierModell.isnew = true;
		
			return kopierModell;
		}
		#endregion


		#region Eigenschaften
		/// <summary>
		/// The setter lets SchichtModellVerweisPruefung give instances from the bool constructor an
		/// ID.
		/// </summary>
		public int ID 
		{
			get {return schichtmodellID; }
			set {schichtmodellID = value; }
		}
		public bool IsNew
		{
			get{ return isnew; }
			set{ isnew = value; }
		}
		public bool Deleted
		{
			get{ return deleted; }
		}
		public bool Modified
		{
			get{ return modified; }
		}
		public void SetModified()
		{
			modified = true;
		}
		public void SetModifiedFalse()
		{
			this.modified = false;
		}
		public string MatchCode
		{
			get{ return matchCode; }
			set{ matchCode = value; }
		}
		public string Beschreibung
		{
			get{ return beschreibung; }
			set{ beschreibung = value; }
		}
		public string Bemerkung
		{
			get{ return bemerkung; }
			set{ bemerkung = value; }
		}
		public string Bezeichnung
		{
			get{ return bezeichnung; }
			set{ bezeichnung = value; }
		}		
		public string Nummer
		{
			get{ return nummer; }
			set{ nummer = value; }
		}
		public System.DateTime AngelegtAm
		{
			get{ return angelegtAm; }
			set{ angelegtAm = value; }
		}
		public FenvitoDate LetzteÄnderung
		{
			get{ return letzteÄnderung; }
		}
		public ArrayList ModellAufbauAfterClick
		{
			get{ return modellAufbauAfterClick;}
			set{modellAufbauAfterClick = value;}
		}
		public ArrayList ArrUpdate
		{
			get{ return arrUpdate; }
			set{ arrUpdate = value; }
		}
		public ArrayList ArrInsert
		{
			get{ return arrInsert; }
			set{ arrInsert = value; }
		}
		public ArrayList ArrDelete
		{
			get{ return arrDelete; }
			set{ arrDelete = value; }
		}
		public bool CopyFlag
		{
			get{return copyFlag;}
			set{copyFlag=value;}
		}
		public int NumberOfRows
		{
			get{return numberOfRows;}
			set{numberOfRows = value;}
		}
		public int WoAnzahl
		{
			get{return woAnzahl;}
			set{woAnzahl = value;}
		}
		public int LetzteAusgefuellteZeile
		{
			get{return letzteAusgefuellteZeile;}
			set{letzteAusgefuellteZeile = value;}
		}
		public int ChangeNr
		{
			get{return changeNr;}
			set{changeNr = value;}
		}
		public string AlteBezeichnung
		{
			get{return alteBezeichnung;}
			set{alteBezeichnung = value;}
		}
		/// <summary>
		/// Loaded from the database but not written by Save; SetNichtActiv writes the column
		/// directly.
		/// </summary>
		public bool Aktiv
		{
			get{return aktiv;}
			set{aktiv = value;}
		}
		public int AltesModellID
		{
			get{return altesModellID;}
			set{altesModellID  = value;}
		}
		public Status Status
		{
			get{return status;}
			set{status=value;}
		}
		#endregion


		//Neuerungen für gleichzeitiges Bearbeiten
		#region Version und Editiermodus 

		private DataRowLocker CreateDataRowLocker()
		{
			// Reads ID, so schichtmodellID must already be set, as in the default constructor.
			return new DataRowLocker(Benutzerverwaltung.User.Current, "SchichtModell", "SchichtModellID", this.ID);
		}

		/// <summary>
		/// Es wird ein RowLock für dieses Datensatz in der Tabelle SchichtModell angelegt
		/// </summary>
		/// <returns></returns>
		private DataRowLocker CreateRowVersionInfo()
		{
			// Same table, key column and ID as CreateDataRowLocker; Load uses this one.
			return new DataRowLocker(Benutzerverwaltung.User.Current, "SchichtModell", "SchichtModellID", this.schichtmodellID);
		}

		/// <summary>
		/// Versetzt die Datenzeile in den Bearbeitungsmodus, setzt die interne Zeilenversion auf die aktuelle Version
		/// und liefert ein Objekt, das alle benötigten Informationen zur Bearbeitung enthält.
		/// </summary>
		/// <exception cref="FenvitoIllegalOperationException">Die Methode darf nur auf einem Datensatz aufgerufen werden dessen Primärschlüssel spezifiziert wurde</exception>
		/// <exception cref="EditmodeFailedException">Der Bearbeitungsmodus konnte nicht gesetzt werden da der Datensatz bereits von einem anderen Benutzer
		/// in Bearbeitung ist.</exception>
		public bool QueryEditmode()
		{
			try
			{
				// Returns the locker's answer; only EditmodeFailedException is translated, naming
				// the other user, while other exceptions pass through.
				if(this.rowLocker.QueryEditmode())
					return true;
               
				return false;
			}
			catch(EditmodeFailedException ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Das Schichtmodell kann nicht bearbeitet werden da es bereits von {0} bearbeitet wird", ex.User.VollName));
			}
		}

		/// <summary>
		/// Beendet den Bearbeitungsmodus
		/// </summary>
		/// <exception cref="FenvitoIllegalOperationException">Die Methode darf nur auf einem Datensatz aufgerufen werden dessen Primärschlüssel spezifiziert wurde</exception>
		public void LeaveEditmode()
		{
			this.rowLocker.LeaveEditmode();
		}

		/// <summary>
		/// Liefert einen Wert der besagt ob sich der Datensatz im Bearbeitungsmodus befindet
		/// </summary>
		/// <exception cref="FenvitoIllegalOperationException">Die Methode darf nur auf einem Datensatz aufgerufen werden dessen Primärschlüssel spezifiziert wurde</exception>
		public bool Editiermodus
		{
			get
			{
				return this.rowLocker.Editiermodus;
			}
		}
		#endregion

		public void Reject()
		{
			// A model still flagged new, fresh from the default constructor or Copy, is removed
			// completely instead of only leaving edit mode.
			if(this.isnew)
			{
				this.Delete();
				return;
			}
			LeaveEditmode();
			this.modified = false;
		}


		public FenvitoDataTable CbSchichtLaden()
		{
			// Lists every Betriebskalender with its seven weekday flags, keyed by
			// BetriebskalendarID, through the current user's connection rather than the dbConn
			// field.
			string sql = "SELECT BetriebskalendarID, aBezeichnung, 1_Arbeitstag, 2_Arbeitstag, 3_Arbeitstag, 4_Arbeitstag, 5_Arbeitstag, 6_Arbeitstag, 7_Arbeitstag FROM Betriebskalender";

			ColumnDescriptor[] expectSchema = new ColumnDescriptor[]
				{
					new ColumnDescriptor("BetriebskalendarID", "int"),
					new ColumnDescriptor("aBezeichnung", "string"),
					new ColumnDescriptor("1_Arbeitstag", "bool"),
					new ColumnDescriptor("2_Arbeitstag", "bool"),
					new ColumnDescriptor("3_Arbeitstag", "bool"),
					new ColumnDescriptor("4_Arbeitstag", "bool"),
					new ColumnDescriptor("5_Arbeitstag", "bool"),
					new ColumnDescriptor("6_Arbeitstag", "bool"),
					new ColumnDescriptor("7_Arbeitstag", "bool")
				};

			FenvitoDataTable table = new FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung,
				"Betriebskalender",
				sql,
				expectSchema,
				new string[] {"BetriebskalendarID"});
			return table;
		}


	}// Ende Klasse

	/// <summary>
	/// One cell of a model's layout, the shift assigned to a weekday in a given week; Save finds
	/// existing ModellAufbau rows by model, week number and weekday.
	/// </summary>
	public class SchichtWoche
	{
		public int SchichtModellID;
		public int woNummer;
		public int woTag;
		public int schichtID;
		public string Bezeichnung;
	}
}// Ende Namespace 
