using System;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Enthält die Datenbanktechnologischen Lotsenbegleitungs-Parameter für einen bestimmten Verantwortungsbereich.
	/// </summary>
	public class VerantwortungsBereich
	{
		#region PrivateMemberns
		string tätigkeit;
		Benutzerverwaltung.User bearbeiter;
		Unternehmensstruktur.Bereich unternehmensBereich;
		StatusVerantwortungsBereich status;
		int id;
		int technologieID;
		ArtAngelegtVerantwortungsBereich art;
		WindowsControlLibrary.DB_Connection dbConn;
		bool isNew;
		bool modified;
		bool isDeleted;
		bool notedDelete;
		#endregion
		#region PublicMemberns
		/// <summary>
		/// schreib und lesbarer Status um den Fortschritt ablesen zu können.
		/// </summary>
		/// <exception cref="System.ApplicationException">
		/// wenn der zugewiesene StatusVerantwortungsBereich = null ist.
		/// </exception>
		public StatusVerantwortungsBereich Status 
		{
			get{return status;}
			set
			{
				if(value!= null)
				{
					// Status values are shared static instances, so reference inequality means a
					// different status. Assigning the same one leaves modified unchanged.
					if(value != status)
					{
						status= value;
						modified = true;
					}
				}
				else
				{
					throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Ein Status muss gesetzt sein. Die Zuweisung von null ist unzulässig."));
				}
			}
		}
		/// <summary>
		/// Der schreib und lesbare Bearbeiter, welcher für die dieserart Verantwortungsbereich zuständig ist.
		/// </summary>
		public Benutzerverwaltung.User Bearbeiter 
		{
			get{return this.bearbeiter;}
			set{if(this.bearbeiter != value)
				{
					this.bearbeiter = value;
					this.modified = true;
				}}
		}
		/// <summary>
		/// Schreib und lesbarer Unternehmensbereich, in dem dieser Verantwortungsbereich zugeordnet ist.
		/// </summary>
		public Unternehmensstruktur.Bereich UnternehmensBereich
		{
			get{return this.unternehmensBereich;}
			set{if(this.unternehmensBereich != value)
				{
					this.unternehmensBereich = value;
					this.modified = true;
				}}
		}
		/// <summary>
		/// Der Schreib und lesbare String in dem die Tätigkeit gespeichert wird.
		/// </summary>
		public string Tätigkeit 
		{
			get{return this.tätigkeit;}
			set{if(this.tätigkeit != value)
				{
					this.tätigkeit = value;
					this.modified = true;
				}}
		}
		/// <summary>
		/// Die lesbare DB_Datenbank_Id des Objekts.
		/// </summary>
		public int ID {get{return id;}}
		/// <summary>
		/// Die schreib und lesbare DB_Datenbank_ID der zugewiesenen Technologie.
		/// </summary>
		/// <exception cref="System.ApplicationException">
		/// wenn die TechnologieID = 0 ist.
		/// </exception>
		public int TechnologieID 
		{
			get{return technologieID;}
			set
			{
				if(value != technologieID)
				{
					// Only positive IDs are accepted. 0 is the default record and negatives are
					// rejected. Assigning the current value is a no-op, even when it is 0.
					if(value > 0)
					{
						this.technologieID = value;
						this.modified = true;
					}
					else
					{
						throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Standarddatensatz darf nicht verwendet werden"));
					}
				}
			}
		}
		/// <summary>
		/// Die lesbare zugewiesene Technologie.
		/// </summary>
		public Technologie Tech
		{
			get
			{
				if(this.technologieID != 0)
				{
					// A new Technologie is built from the ID on every read, so repeated reads do
					// not return the same instance.
					return new Technologie(this.technologieID);
				}
				else
				{
					return null;
				}
			}
		}
		/// <summary>
		/// Gibt an ob die Objektdatenbank noch nicht vorhandene Daten beinhaltet.
		/// </summary>
		public bool IsNew{get{return isNew;}}
		/// <summary>
		/// Gibt an ob das Objekt inhaltlich von den letzten Ladevorgang / Speichervorgang unterscheidet.
		/// </summary>
		public bool Modified{get{return modified;}}
		/// <summary>
		/// Gibt an ob das Objekt schon in die Objekt-Datenbank gelöscht wurde.
		/// </summary>
		public bool IsDeleted{get{return isDeleted;}}
		/// <summary>
		/// Gibt an ob Dieser Datensatz für die Datensatzüberprüfung höherliegender Objekte Dieses Objekt zum löschen vorgemerkt ist, oder noch nicht gelöscht wurde.
		/// </summary>
		public bool NotedDelete
		{
			get{return notedDelete;}
			set
			{
				// Only areas already stored may be marked. New ones cannot be deleted, see Delete.
				if(!isNew)
				{
					notedDelete=value;
				}
				else
				{
					throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Einem noch nicht gespeicherten Verantwortungsbereich darf nicht zum löschen vorgemerkt werden."));
				}
			}
		}
		#endregion
		private string dbtable = "verantwortungsbereich";
		#region Contructors
		/// <summary>
		/// Erstellt einen neue noch nicht gespeicherte Instanz ohne Information.
		/// </summary>
		public VerantwortungsBereich()
		{
		}
		/// <summary>
		/// Erstellt eine neue Instanz welche die Werte 1 zu 1 anhand der DB_Datenbank_ID aus der DB laden.
		/// </summary>
		/// <param name="id">Datenbank_ID (DB_ID) des zu ladetenden Objektes.</param>
		/// <exception cref="System.ApplicationException">
		/// wenn die Datensätze nicht aus ihrer Datenbanktabelle geladen werden können.
		/// </exception>
		public VerantwortungsBereich(int id)
		{
			// The connection is taken from the current user at construction. Instances built with
			// the parameterless constructor keep dbConn null, so Save and Delete throw for them.
			this.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;

			this.id = id;
			// Load throws when no row has this ID, so a constructed instance always reflects an
			// existing row.
			this.Load();
			this.isNew = false;
		}
		/// <summary>
		/// Erstellt eine neue Instanz des Objektes, welches alle Objektstyp-nötigen Daten enthält.
		/// </summary>
		/// <param name="tätigkeit">Ist die Tätigkeit in denen der Bearbeiter im Verantwortungsbereich tätigt ist.</param>
		/// <param name="bearbeiter">ist ein Bearbeiter vom typ Benutzerverwaltung.User</param>
		/// <param name="unternehmensBereich">Ist der zugewiesen Bereich im Unternehmen vom Typ Unternehmensstruktur.Bereich.</param>
		/// <param name="status">Ist der Bearbeitungsstand im Verantwortungsbereich vom Typ StatusVerantwortungsBereich</param>
		/// <param name="technologieID">Ist die DB_ID der zugehörigen Technologie, im Verantwortungsbereich</param>
		public VerantwortungsBereich(string tätigkeit, Benutzerverwaltung.User bearbeiter, Unternehmensstruktur.Bereich unternehmensBereich, StatusVerantwortungsBereich status, int technologieID)
		{
			this.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;

			this.tätigkeit = tätigkeit;
			this.bearbeiter = bearbeiter;
			this.unternehmensBereich = unternehmensBereich;
			this.status = status;
			this.technologieID = technologieID;
			// Areas created in code are always marked as created by a user. Loaded areas keep the
			// eArt stored in the row.
			this.art = ArtAngelegtVerantwortungsBereich.User;
			this.isNew = true;
			// A new instance is not marked modified; isNew alone makes Save insert it.
			this.modified = false;
		}
		/// <summary>
		/// Erstellt eine neue noch nicht gespeicherte Instanz, ohne Technologie anzunehmen.
		/// </summary>
		/// <param name="tätigkeit">Ist die Tätigkeit in denen der Bearbeiter im Verantwortungsbereich tätigt ist.</param>
		/// <param name="bearbeiter">ist ein Bearbeiter vom typ Benutzerverwaltung.User</param>
		/// <param name="unternehmensBereich">Ist der zugewiesen Bereich im Unternehmen vom Typ Unternehmensstruktur.Bereich.</param>
		/// <param name="status">Ist der Bearbeitungsstand im Verantwortungsbereich vom Typ StatusVerantwortungsBereich</param>
		public VerantwortungsBereich(string tätigkeit, Benutzerverwaltung.User bearbeiter, Unternehmensstruktur.Bereich unternehmensBereich, StatusVerantwortungsBereich status)
		{
			this.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;

			this.tätigkeit = tätigkeit;
			this.bearbeiter = bearbeiter;
			this.unternehmensBereich = unternehmensBereich;
			this.status = status;
			this.art = ArtAngelegtVerantwortungsBereich.User;
			this.isNew = true;
			this.modified = false;
		}
		#endregion
		#region PrivateMethods

		/// <summary>
		/// Lädt den zu Dieser Instanz passenden Datenbankeintrag direkt in Dieses Objekt.
		/// </summary>
		/// <exception cref="System.ApplicationException">
		/// wenn der Datensatz mit der DB_Datenbank_ID nicht in der zugewiesen Tabelle gefunden werden kann.
		/// </exception>
		private void Load()
		{
			#region Datensatz aus Datenbank laden
			try
			{
				WindowsControlLibrary.DB_Connection dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			
				using (WindowsControlLibrary.IDataReaderEx dbDatareader = dbConn.getResultReaderEx("SELECT * FROM "+this.dbtable+" v where v.VerantwortBereichID="+this.id))
				{
					if(dbDatareader.Read())
					{
						this.technologieID = dbDatareader.GetNullsafeInt("TechnologieID");

						int buff = dbDatareader.GetNullsafeInt("BereicheID");
						// A stored ID of 0 or NULL means no company area. The field then stays
						// null.
						if(buff != 0)
						{
							this.unternehmensBereich = new Unternehmensstruktur.Bereich(Benutzerverwaltung.User.Current, buff);
						}

						this.tätigkeit = dbDatareader.GetString("aTaetigkeit");
						// The stored integer is mapped back to one of the static status instances.
						// Because of this mapping, the reference comparison in the Status setter
						// works for loaded values.
						this.status = StatusVerantwortungsBereich.GetByID(dbDatareader.GetInt32("eStatus"));

						buff = dbDatareader.GetNullsafeInt("BearbeiterID");
						if(buff != 0)
						{
							this.bearbeiter = new Benutzerverwaltung.User(Benutzerverwaltung.User.Current, buff);
						}

						// The stored integer is cast without any range check.
						this.art = (ArtAngelegtVerantwortungsBereich)dbDatareader.GetInt32("eArt");

						// Loading overwrites all fields, so the object counts as unchanged
						// afterwards.
						this.modified = false;
					}
					else
					{
						throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Fehler beim laden. Es wurde kein Datensatz zu dieser ID in der Datwenbank gefunden."));
					}
				}
			}
			catch
			{
				throw;
			}
			#endregion
		}

		#endregion
		#region Methods
		/// <summary>
		/// Überprüft vorhandene Objekteigenschaften auf Integrität und speichert Diese (wenn geändert) in die Objektdatenbank.
		/// </summary>
		/// <exception cref="System.ApplicationException">
		/// Wenn die vorhandenen Eigenschaften nicht der Objektdatenbank-Struktur / Inhalt entsprechen.<br></br>
		/// Wenn der Datensatz nicht in Der DB gespeichert werden kann.
		/// </exception>
		public void Save()
		{
			// A marked area is deleted here and Save returns, so the row is neither inserted nor
			// updated.
			if(this.notedDelete == true)
			{
				Delete();
				return;
			}

			if(this.isDeleted == true)
			{
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Ein bereit gelöschter Verantwortungsbereich kann nicht wieder gespeichert werden."));
			}

			// Zero means no technology was assigned, for example by the constructor without
			// technologieID. Such an area cannot be saved.
			if(technologieID == 0)
			{
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Keine Technologie zugewiesen."));
			}

			if(this.status == null)
			{
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Verantwortungsbereich hat keinen Status."));
			}

			if(this.dbConn == null)
			{
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Keine DB_Verbindung!"));
			}

			try
			{
				this.dbConn.BeginTransaction();
				if(this.isNew == true)
				{
					// A new row gets its database ID from the insert. Once committed, isNew is false,
					// so a second Save updates the same row instead of inserting again.
					id = dbConn.InsertValues_ID(dbtable,
						new WindowsControlLibrary.Parameter("BearbeiterID", bearbeiter),
						new WindowsControlLibrary.Parameter("TechnologieID", technologieID),
						new WindowsControlLibrary.Parameter("BereicheID", unternehmensBereich),
						new WindowsControlLibrary.Parameter("eArt", (int)art),
						new WindowsControlLibrary.Parameter("aTaetigkeit", tätigkeit),
						new WindowsControlLibrary.Parameter("eStatus", this.status.ID)
						);
				}
				else
				{
					// Updates match the row by the ID that was loaded or assigned on insert.
					this.dbConn.UpdateValues(dbtable,"verantwortBereichId ="+id,
						new WindowsControlLibrary.Parameter("BearbeiterID", bearbeiter),
						new WindowsControlLibrary.Parameter("TechnologieID", technologieID),
						new WindowsControlLibrary.Parameter("BereicheID", unternehmensBereich),
						new WindowsControlLibrary.Parameter("eArt", (int)art),
						new WindowsControlLibrary.Parameter("aTaetigkeit", tätigkeit),
						new WindowsControlLibrary.Parameter("eStatus", this.status.ID)
						);
				}

				// modified is reset before Commit. If Commit throws, the catch rolls back and
				// rethrows, while modified has already been cleared.
				this.modified = false;
				this.dbConn.Commit();
				this.isNew = false;

			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				// Any failure is wrapped in an ApplicationException that keeps only the message.
				// Callers catch a single type but lose the original stack.
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Löscht den Datensatz aus der Objekt-Datenbank ohne An/Abgelegte Kindobjekten in Datenbank zu überprüfen.
		/// </summary>
		/// <exception cref="System.ApplicationException">
		/// Wenn Der Datensatz noch nicht in der DB gespeichert ist.<br></br>
		/// Wenn der Datensatz bereits gelöscht wurde.<br></br>
		/// Wenn der Datensatz nicht in Der DB gelöscht werden kann.
		/// </exception>
		public void Delete()
		{
			if(this.isNew == true)
			{
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Der Datensatz kann nicht gelöscht werden da er nicht in der Datenbank gespeichert ist."));
			}

			if(this.isDeleted == true)
			{
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Der Datensatz wurde bereits gelöscht."));
			}

			if(this.dbConn == null)
			{
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Keine DB_Verbindung!"));
			}
			
			try
			{
				this.dbConn.BeginTransaction();

				this.dbConn.nonquery("delete from "+dbtable+" where verantwortBereichId ="+id);
				
				// isDeleted is set after Commit. From then on Save and a second Delete throw for
				// this instance.
				this.dbConn.Commit();
				this.isDeleted = true;
			}
			catch(ApplicationException exe)
			{
				this.dbConn.Rollback();
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die Zuordnung konnte nicht gelöscht werden!{0}",exe.Message));
			}
		}
		#endregion
	}


	/// <summary>
	/// Repräsentiert eine Zeile aus der Verantwortungsbereichübersicht.
	/// </summary>
	public class VerantwortBereicheÜbersicht
	{
		private int technologieID;
		private string technologieNummer;
		private string technologieBezeichnung;
		private WindowsControlLibrary.FenvitoDate techAngelegtDatum;
		private WindowsControlLibrary.FenvitoDate techGeändertDatum;
		private string userNameLetzterBearbeiter;
		private string nameLetzterBearbeiter;
		private string vNameLetzterBearbeiter;
		private int verantwortungsbereichID;
		private string verantwortbereichTätigkeit;
		private StatusVerantwortungsBereich verantwortbereichStatus;
		private string berarbeiterUserName;
		private string bearbeiterName;
		private string bearbeiterVName;
		private string bereichBezeichnung;

		/// <summary>
		/// Die ID der Technologie.
		/// </summary>
		public int TechnologieID{get{return this.technologieID;}}

		/// <summary>
		/// Die Technologienummer.
		/// </summary>
		public string TechnologieNummer{get{return this.technologieNummer;}}

		/// <summary>
		/// Die Technologiebezeichnung.
		/// </summary>
		public string TechnologieBezeichnung{get{return this.technologieBezeichnung;}}

		/// <summary>
		/// Der Tag der Anlage der Technologie.
		/// </summary>
		public WindowsControlLibrary.FenvitoDate TechAngelegtDatum{get{return this.techAngelegtDatum;}}

		/// <summary>
		/// Der Tag der letzten Änderung der Technologie.
		/// </summary>
		public WindowsControlLibrary.FenvitoDate TechGeändertDatum{get{return this.techGeändertDatum;}}

		/// <summary>
		/// Der UserName des letzten Bearbeiters.
		/// </summary>
		public string UserNameLetzterBearbeiter{get{return this.userNameLetzterBearbeiter;}}

		/// <summary>
		/// Der Name des letzten Bearbeiters.
		/// </summary>
		public string NameLetzterBearbeiter{get{return this.nameLetzterBearbeiter;}}

		/// <summary>
		/// Der Vorname des letzten Bearbeiters.
		/// </summary>
		public string VNameLetzterBearbeiter{get{return this.vNameLetzterBearbeiter;}}

		/// <summary>
		///Die ID des Verantwortungsbereichs.
		/// </summary>
		public int VerantwortungsbereichID{get{return this.verantwortungsbereichID;}}

		/// <summary>
		/// Die Tätigkeitsbeschreibung im Verantwortungsbereich.
		/// </summary>
		public string VerantwortbereichTätigkeit{get{return this.verantwortbereichTätigkeit;}}

		/// <summary>
		/// Der Status des Verantwortungsbereichs.
		/// </summary>
		public StatusVerantwortungsBereich VerantwortbereichStatus{get{return this.verantwortbereichStatus;}}

		/// <summary>
		/// Der UserName des Bearbeiters zugeordnet zu Verantwortungsbereich.
		/// </summary>
		public string BerarbeiterUserName{get{return this.berarbeiterUserName;}}

		/// <summary>
		/// Der Name des Bearbeiters zugeordnet zu Verantwortungsbereich.
		/// </summary>
		public string BearbeiterName{get{return this.bearbeiterName;}}

		/// <summary>
		/// Der Vorname des Bearbeiters zugeordnet zu Verantwortungsbereich.
		/// </summary>
		public string BearbeiterVName{get{return this.bearbeiterVName;}}

		/// <summary>
		/// Der Vollname des Bearbeiters zugeordnet zu Verantwortungsbereich.
		/// </summary>
		public string BearbeiterVollname
		{
			get
			{
				// Both null and empty count as missing. Example: first name "Anna", last name ""
				// gives "Anna"; both present give "Anna Berg".
				if((this.bearbeiterVName != "" && this.bearbeiterVName != null) && (this.bearbeiterName != "" && this.bearbeiterName != null))
				{
					return (this.bearbeiterVName+" "+this.bearbeiterName);
				}
				else if(this.bearbeiterVName != "" && this.bearbeiterVName != null)
				{
					return this.bearbeiterVName;
				}
				else if(this.bearbeiterName != "" && this.bearbeiterName != null)
				{
					return this.bearbeiterName;
				}
				else
				{
					return "";
				}
			}
		}

		/// <summary>
		/// Die Bezeichnung des Bereichs zugeordnet zu Verantwortungsbereich.
		/// </summary>
		public string BereichBezeichnung{get{return this.bereichBezeichnung;}}

		/// <summary>
		/// Konstruktor.
		/// </summary>
		public VerantwortBereicheÜbersicht(){}
		
		/// <summary>
		/// Liefert eine Objektinstanz aus der Verantwortungsbereichübsersicht.
		/// </summary>
		/// <param name="bearbeiter">Wird der Bearbeiter übergeben, werden nur die dem Bearbeiter zugeordneten Verantwortungsbereiche, oder anhand Bereichzuordnung an den Bearbeiter weitergeleitete Verantwortungsbereiche, geladen.</param>
		/// <returns>ArrayList</returns>
		/// <exception cref="System.ApplicationException">
		/// Wenn keine Daten geladen werden können.
		/// </exception>
		public static System.Collections.ArrayList getVerantwortungsbereichÜbersicht(Benutzerverwaltung.User bearbeiter)
		{
			try
			{
				string strSQLBeding;
				
				if(bearbeiter!=null)
				{
					// With a given user, open areas assigned directly to that user are listed,
					// plus those whose company area matches the area of the user's personnel
					// record.
					strSQLBeding = " where (v.bearbeiterID = "+bearbeiter.UserID+" or v.BereicheID = (SELECT pe.BereichID from User us left join Personal pe on us.PersID = pe.PersID where us.UserID= "+bearbeiter.UserID+")) and v.eStatus = "+StatusVerantwortungsBereich.Unfertig.ID;
				}
				else
				{
					// Without a user, all open areas of every editor are listed.
					strSQLBeding = " where v.eStatus = "+StatusVerantwortungsBereich.Unfertig.ID;
				}

				// Left joins keep areas without an editor, company area or technology. Those
				// columns can then be NULL.
				string strSQL = "SELECT v.technologieid as vTechnologieID, v.aTaetigkeit as vTaetigkeit, v.verantwortbereichid as vID, v.eStatus as vStatus, u.aName as uName, u.avName as uVName, u.aUserName as uUserName, b.aBez as bBezeichnung, t.aTechnologieNummer as TechnologieNummer, t.aBezeichnung as tBez, t.dateAngelegtAm as tAngelegt, t.dateVeraendertAm as tGeaendert, u2.aName as u2Name, u2.avName as u2VName, u2.aUserName as u2UserName FROM verantwortungsbereich v left join User u on v.bearbeiterID = u.UserID left join bereiche b on b.BereicheID = v.BereicheID left join Technologie t on v.TechnologieID = t.TechnologieID left join User u2 on u2.UserID = t.bearbeiter" + strSQLBeding;

				System.Collections.ArrayList returnArrayList = new System.Collections.ArrayList();
				VerantwortBereicheÜbersicht zeile;

				using(WindowsControlLibrary.IDataReaderEx dataReader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(strSQL))
				{
					while(dataReader.Read())
					{
						zeile = new VerantwortBereicheÜbersicht();
						
						// GetNullsafeInt lets an area without a technology yield 0 instead of
						// failing.
						zeile.technologieID = dataReader.GetNullsafeInt("vTechnologieID");
						zeile.technologieNummer = dataReader.GetString("TechnologieNummer");
						zeile.technologieBezeichnung = dataReader.GetString("tBez");
						zeile.techAngelegtDatum = dataReader.GetFenvitoDate("tAngelegt");
						zeile.techGeändertDatum = dataReader.GetFenvitoDate("tGeaendert");
						zeile.userNameLetzterBearbeiter = dataReader.GetString("u2UserName");
						zeile.nameLetzterBearbeiter = dataReader.GetString("u2Name");
						zeile.vNameLetzterBearbeiter = dataReader.GetString("u2VName");
						zeile.verantwortungsbereichID = dataReader.GetInt32("vID");
						zeile.verantwortbereichTätigkeit = dataReader.GetString("vTaetigkeit");
						zeile.verantwortbereichStatus = StatusVerantwortungsBereich.GetByID(dataReader.GetInt32("vStatus"));
						zeile.berarbeiterUserName = dataReader.GetString("uUserName");
						zeile.bearbeiterName = dataReader.GetString("uName");
						zeile.bearbeiterVName = dataReader.GetString("uVName");
						zeile.bereichBezeichnung = dataReader.GetString("bBezeichnung");

						returnArrayList.Add(zeile);
					}
				}

				return returnArrayList;
			}
			catch
			{
				// Every failure, including query errors, is replaced by one generic message, and
				// the cause is not passed on.
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Fehler beim laden der Verantwortungsbereiche."));
			}
		}
	}
}
