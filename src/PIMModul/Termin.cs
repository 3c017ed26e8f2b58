namespace PIMModul
{
	using System;
	using System.Collections;
	using Benutzerverwaltung;
	using Fenvito.Globalization;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Data;
	using WindowsControlLibrary.Interface;
	using ProjektModul.Aufgaben;
	using Fenvito.Dal;
	using Fenvito.Dal.Schema;

	/// <summary>
	/// Ein Termin
	/// </summary>
	public class Termin: ILockableDatensatz, ITermin
	{
		#region Attribute

		private User user;	///< Der Benutzer

		private DB_Connection dbConn; ///< Die aktive Datenbankverbindung
		private bool isnew; ///< Ist der Datensatz neu?
		private bool modified; ///< Gibt es noch ungespeicherte Änderungen?
		private bool deleted; ///< Wurde der Datensatz gelöscht?
		private int userID; ///< Die UserID

		private int terminID;	///< Die TerminID
		private Anschrift anschrift; ///< die Anschrift
		private string betreff;	///< der Betreff
		private string bemerkungen;	///< kurze Bemerkungen
		private bool erledigt; ///< Ist er erledigt?
		private bool istPrivat;	///< Ist der Termin privat?
		private bool erinnerung; ///< Erinnerung?
		private bool sound;	///< Sound?
		private bool periodisch;	///< Periodisch?
		private Priorität priorität; ///< Die Priorität
		private int dringlichkeit;	///< Die Dringlichkeit
		private int anzahltage;		///< die Anzahl der Tage
		private bool folgetermin;		///< Ist der Termin an diesem Tag bereits aufgetreten?

		private TeilnehmerTyp teilnehmerTyp; ///< der Teilnehmertyp
		private int teilnehmerID; ///< die TeilnehmerID
		private int ansprechpartnerID; ///< der Ansprechpartner
		private int projektID;	///< die Projektnummer des Projektes
		private int aufgabenID;	///< die AufgabenID 

		private DateTime terminBeginn; ///< BeginnZeitpunkt
		private DateTime terminEnde; ///< EndZeitpunkt
		private bool ohneUhrzeit; ///< wird der Zeitpunt gespeichert? (nicht, wenn Termin ohne spezifizierten Zeitpunkt ist)

		private FenvitoDate terminErinnerung; ///< Erinnerungszeitpunkt
		
		private int	absenderID;	///< Von wem wurde der Termin versandt/Erstellt?
		#endregion

		#region Konstruktoren
		/// <summary>
		/// Erstellt einen neuen Termin
		/// </summary>
		/// <param name="user">Der Benutzer</param>
		public Termin(User user)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			this.userID = user.ID;

			this.ohneUhrzeit = false;

			this.teilnehmerTyp = TeilnehmerTyp.Kein;
			this.priorität = Priorität.Mittel;

			this.anschrift = new Anschrift();

			// Begin and end both start at the database server's current time; setting OhneUhrzeit
			// right after truncates both to midnight, so a new appointment is an all-day entry on
			// today's date.
			this.TerminBeginn = User.Current.Datenbankverbindung.GetDate();
			this.TerminEnde = User.Current.Datenbankverbindung.GetDate();
			OhneUhrzeit = true;

			this.absenderID = userID;

			// The constructor writes a row at once so that ID is valid immediately; the entry
			// stays marked new until Save, and Reject deletes it again.
			this.InsertNew();
		}
	
		/// <summary>
		/// Konstructor
		/// </summary>
		/// <param name="rd">DataReader für Zugriff auf den Datensatz</param>
		public Termin(IDataReaderEx rd)
		{		
			LoadTermin(rd);			
		}

		/// <summary>
		/// Lädt einen Termin anhand der ID
		/// </summary>
		/// <param name="user">Der Benutzer</param>
		/// <param name="id">Die ID des Termins</param>
		public Termin(User user, int id)
		{
			dbConn = user.Datenbankverbindung;
			using(IDataReaderEx rd = dbConn.getResultReaderEx("SELECT * from termine where TerminID="+id))
			{
				if(rd.Read())
				{
					LoadTermin(rd);
				}
				else
				{
					throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Der Termin konnte nicht gefunden werden!"));
				}
			}
		}

		/// <summary>
		/// Erstellt einen neuen Termin für den aktuellen Benutzer
		/// </summary>
		public Termin() : this(User.Current)
		{
		}

		private void LoadTermin(IDataReaderEx rd)
		{
			// Loading always binds to the current user's connection, not to the user the row
			// belongs to; userID is taken from the row instead.
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			

			terminID = rd.GetNullsafeInt("Terminid");
			userID = rd.GetNullsafeInt("UserID");

			Betreff = rd.GetString("aBetreff");
			Bemerkungen = rd.GetString("aBemerkungen");

			TerminBeginn = rd.GetDateTime("dateDatum");
			if (rd.GetFenvitoDate("DateUhrzeit") != null)
			{
				// The date and time columns are stored apart; the time of day is taken from the
				// time column and joined to the date column.
				TerminBeginn = TerminBeginn.Date.Add(rd.GetDateTime("Dateuhrzeit").TimeOfDay);
			}

			
			if (rd.GetFenvitoDate("DateUhrzeitEnde") != null)
			{
				// The end is built on the begin date, so an appointment never spans several days
				// after loading; without an end time column TerminEnde stays DateTime.MinValue.
				TerminEnde = TerminBeginn.Date.Add(rd.GetDateTime("Dateuhrzeitende").TimeOfDay);
			}

			TerminErinnerung = rd.GetFenvitoDate("dateErinnerungdatum");
						
			// A reminder needs both the date and time columns; if either is null the reminder is
			// cleared entirely.
			if (rd.GetFenvitoDate("dateErinnerunguhrzeit") != null && TerminErinnerung != null)
			{
				TerminErinnerung = (FenvitoDate) TerminErinnerung.Date.Date.Add(rd.GetDateTime("dateErinnerunguhrzeit").TimeOfDay);
			}
			else
			{
				TerminErinnerung = null;
			}

			
			Erledigt = rd.GetBoolean("bErledigt");

			istPrivat = rd.GetBoolean("bArt");
			Erinnerung = rd.GetBoolean("bErinnerung");
			Sound = rd.GetBoolean("bSound");

			periodisch = rd.GetBoolean("bperiodisch");
			anzahltage = rd.GetInt32("anzahltage");

			ohneUhrzeit = rd.GetBoolean("bOhneUhrzeit");
			teilnehmerID = rd.GetNullsafeInt("teilnehmerID");
			projektID = rd.GetNullsafeInt("projektID");
			aufgabenID = rd.GetNullsafeInt("aufgabenID");
							
			try
			{
				// An unknown or unreadable priority ID falls back to Niedrig, while new
				// appointments default to Mittel.
				priorität = Priorität.GetByID(rd.GetInt32("ePrioritaet"));
			}
			catch
			{
				priorität = Priorität.Niedrig;
			}
				 
			ansprechpartnerID = rd.GetNullsafeInt("AnsprechpartnerID");
			dringlichkeit = rd.GetNullsafeInt("dringlichkeit");


			try
			{
				teilnehmerTyp = TeilnehmerTyp.GetByID(rd.GetInt32("eTeilnehmerTyp")); 
				// Manuell is never kept after loading; such rows are treated as having no
				// participant.
				if(TeilnehmerTyp == WindowsControlLibrary.TeilnehmerTyp.Manuell)
				{
					teilnehmerTyp = WindowsControlLibrary.TeilnehmerTyp.Kein;
				}
			}
			catch
			{
				teilnehmerTyp = WindowsControlLibrary.TeilnehmerTyp.Kein;
			}
		
			// Without a participant type a contact person makes no sense, so it is reset to 0.
			if (teilnehmerTyp == TeilnehmerTyp.Kein)
			{
				ansprechpartnerID = 0;
			}

			absenderID = rd.GetNullsafeInt("AbsenderID");

			if(rd.GetNullsafeInt("AnschriftID") == 0)
			{
				this.anschrift = new Anschrift();
			}
			else
			{
				this.anschrift = new Anschrift(rd.GetNullsafeInt("AnschriftID"));
			}
		}

		/// <summary>
		/// Gib den Namen des Absenders zurück
		/// </summary>
		/// <returns></returns>
		public String AbsenderName()
		{
			// An AbsenderID of 0 means no creating user, so null is returned rather than "nicht
			// bekannt".
			if (AbsenderID == 0)
			{
				// Termin wurde von keinem User erstellt
				return null;
			}

			string absender = dbConn.gettext("select ConCat(aVName,' ',aName) from "+user.table+" where userid = "+absenderID);
			if(absender != null)
			{
				return absender;
			}
			return Sprachtools.Translate("nicht bekannt");
		}

		/// <summary>
		/// Erstelle einen Termin anhand eines anderen Termins
		/// </summary>
		/// <param name="termin">Der Termin</param>
		public Termin(Termin termin) 
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			this.userID = user.ID;

			Betreff = termin.Betreff;
			Bemerkungen = termin.Bemerkungen;
			// A copy always starts as not done, whatever the source's state.
			Erledigt=false; //Immer noch nicht erledigt etc.
			Erinnerung = termin.Erinnerung;
			Sound = termin.Sound;
			istPrivat = termin.IstPrivat;

			periodisch = termin.Periodisch;
			anzahltage = termin.Anzahltage;

			TerminBeginn = termin.TerminBeginn;
			TerminEnde = termin.TerminEnde;
			TerminErinnerung = termin.TerminErinnerung;
			OhneUhrzeit = termin.OhneUhrzeit;

			TeilnehmerID = termin.TeilnehmerID;
			TeilnehmerTyp = termin.TeilnehmerTyp;
			AnsprechpartnerID = termin.AnsprechpartnerID;
			ProjektID = termin.ProjektID;
			aufgabenID = termin.aufgabenID;

			Priorität = termin.Priorität;
			Dringlichkeit = termin.Dringlichkeit;

			// The address is duplicated rather than shared, so saving the copy does not change the
			// source's address.
			this.anschrift = new Anschrift(termin.anschrift);
			// The creator of the copy is the source's owner, not the user who makes the copy.
			this.absenderID = termin.userID;

			this.InsertNew();
		}
		#endregion

		#region Methoden

		/// <summary>
		/// Änderungen verwerfen
		/// </summary>
		public void Reject()
		{
			// A record that was inserted but never saved is removed, because the constructor
			// already wrote it to the database.
			if(isnew){Delete();}
			modified = false;
		}

		/// <summary>
		/// An dem Datensatz wurde etwas geändert, daher muss gespeichert werden
		/// </summary>
		public void SetModified()
		{
			modified = true;
		}
		/// <summary>
		/// Speichert geänderte Daten zum Termin
		/// </summary>
		public void Save()
		{
			// Datum, TerminBeginn and TerminErinnerung each fill both a date and a time column;
			// loading rebuilds the values from those pairs.
			this.dbConn.UpdateValues("Termine"	,
				"TerminID="+ID,
				new Parameter("AnschriftID",Anschrift),
				new Parameter("UserID", User_ID), 
				new Parameter("abetreff", Betreff), 
				new Parameter("abemerkungen",Bemerkungen ),
				new Parameter("berledigt", Erledigt), 
				new Parameter("bArt", istPrivat), 
				new Parameter("berinnerung",Erinnerung), 
				new Parameter("bsound", Sound), 
				new Parameter("datedatum",  Datum),
				new Parameter("dateUhrzeit", TerminBeginn), 
				new Parameter("dateUhrzeitEnde", TerminEnde),
				new Parameter("dateErinnerungdatum", TerminErinnerung), 
				new Parameter("dateErinnerungUhrzeit", TerminErinnerung), 
				new Parameter("bperiodisch",periodisch), 
				new Parameter("anzahltage",anzahltage), 
				new Parameter("bOhneUhrzeit",ohneUhrzeit), 
				new Parameter("ePrioritaet",priorität.ID), 
				new Parameter("dringlichkeit",dringlichkeit),
				new Parameter("projektID",DB_Connection.NullsafeInt(projektID)), 
				new Parameter("aufgabenID",DB_Connection.NullsafeInt(aufgabenID)), 
				new Parameter("teilnehmerID", DB_Connection.NullsafeInt(teilnehmerID)), 
				new Parameter("eTeilnehmerTyp",teilnehmerTyp),
				new Parameter("AnsprechpartnerID", DB_Connection.NullsafeInt(AnsprechpartnerID)));
			// The address is saved after the appointment row, so both must succeed for the record
			// to be complete.
			this.Anschrift.Save();
			isnew = false;
			modified = false;
			
		}

		/// <summary>
		/// wurde der termin einem anderen nutzer ("member") zugewiesen?
		/// </summary>
		public bool TerminNochNichtBestätigt()
		{
			IList idList = User.Current.Datenbankverbindung.getSingleRow("select * from termineversendung where terminid = "+terminID);
			// Any row in termineversendung counts, whatever its state.
			if(idList != null)
				return true;

			return false;
		}

		/// <summary>
		/// Termin löschen
		/// </summary>
		public void Delete()
		{
				// When a constraint blocks the hard delete, the row is only flagged with bDeleted
				// = 1; deleted is set in both cases.
				try
				{
					dbConn.nonquery("delete from termine where terminID="+ID);
				}
				catch(FenvitoConstraintException)
				{
					//Constraint Error
					dbConn.nonquery("update termine set bDeleted = 1 where terminID="+ID);
				}
			deleted = true;
		}

		/// <summary>
		/// Legt den Termin in der Datenbank an
		/// </summary>
		public void InsertNew()
		{
			// Only key fields are inserted here; subject, times and flags are written by the
			// following Save.
			terminID = dbConn.InsertValues_ID("Termine",
				new Parameter("UserID", userID), 
				new Parameter("AnschriftID",Anschrift),
				new Parameter("bOhneUhrzeit",ohneUhrzeit), 
				new Parameter("ePrioritaet",priorität.ID), 
				new Parameter("dringlichkeit",dringlichkeit),
				new Parameter("projektID",DB_Connection.NullsafeInt(projektID)), 
				new Parameter("aufgabenID",DB_Connection.NullsafeInt(aufgabenID)), 
				new Parameter("teilnehmerID", DB_Connection.NullsafeInt(teilnehmerID)), 
				new Parameter("eTeilnehmerTyp",teilnehmerTyp),
				new Parameter("AbsenderID",absenderID));
			modified = true;
			isnew = true;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gibt die Anschrift des TermInfos zurück 
		/// </summary>
		public WindowsControlLibrary.Anschrift Anschrift 
		{
			get
			{
				return anschrift;
			}
		}

		/// <summary>
		/// Gibt die ID des Users zurück, der dem Termin zugeordnet ist.
		/// </summary>
		public int User_ID
		{
			get
			{
				return userID;
			}
			set
			{
				userID = value;
			}
		}

		/// <summary>
		/// Gibt zurück, ob ein Datensatz neu ist oder nicht.
		/// </summary>
		public bool IsNew
		{
			get{return isnew;}
		}

		/// <summary>
		/// Ist der Datensatz modifiziert (ungespeicherte Änderungen vorhanden)
		/// </summary>
		public bool Modified
		{
			get
			{return modified;}
			set
			{modified = value;}
		}

		/// <summary>
		/// Wurde der Satz gelöscht?
		/// </summary>
		public bool Deleted
		{
			get{return deleted;}
		}

		/// <summary>
		/// Die TerminID
		/// </summary>
		public int ID
		{
			get
			{
				return terminID;
			}
		}

		/// <summary>
		/// Die Projektnummer des Projektes
		/// </summary>
		public int ProjektID
		{
			get
			{
				return projektID;
			}
			set
			{
				projektID = value;
			}
		}

		/// <summary>
		/// Die AufgabenID. Kann auf null gesetzt werden.
		/// </summary>
		public int AufgabenID
		{
			get
			{
				return aufgabenID;
			}
			set
			{
				aufgabenID = value;
			}
		}
		
		/// <summary>
		/// Die ID des Teilnehmers
		/// </summary>
		public int TeilnehmerID
		{
			get
			{
				return teilnehmerID;
			}
			set
			{
				teilnehmerID = value;
			}
		}

		/// <summary>
		/// Der Typ des Teilnehmers
		/// </summary>
		public TeilnehmerTyp TeilnehmerTyp
		{
			get
			{
				return teilnehmerTyp;
			}
			set
			{
				teilnehmerTyp = value;
			}
		}

		/// <summary>
		/// Der Ansprechpartner
		/// </summary>
		public int AnsprechpartnerID
		{
			get
			{
				return ansprechpartnerID;
			}
			set
			{
				ansprechpartnerID = value;
			}
		}
		

		/// <summary>
		/// Die Priorität
		/// </summary>
		public Priorität Priorität
		{
			get
			{
				return priorität;
			}
			set
			{
				priorität = value;
			}
		}



		/// <summary>
		/// Die Dringlichkeit. Einstellbar von 1 - 6
		/// </summary>
		public int Dringlichkeit
		{
			get
			{
				return this.dringlichkeit;
			}
			set
			{
					this.dringlichkeit = value;
			}
		}



		/// <summary>
		/// Gibt die ID des Users zurück, der diesen Termin erstellt hat.
		/// Sollte er gelöscht werden, so ist dieser Wert null.
		/// </summary>
		public int AbsenderID
		{
			get{return absenderID;}
		}


		#endregion

		#region ILockableDatensatz	
		/// <summary>
		/// Einen Datensatz zur Bearbeitung sperren
		/// </summary>
		public bool QueryEditmode()
		{
			return false;
		}
		
		/// <summary>
		/// Prüft, ob der Datensatz im Bearbeitungsmodus ist.
		/// </summary>
		public bool Editiermodus
		{
			get{return false;}
		}
		/// <summary>
		/// Den Datensatz zur Bearbeitung freigeben.
		/// </summary>
		public void LeaveEditmode()
		{
		
		}
		#endregion

		#region Feiertage
		/// <summary>
		/// Stellt eine Liste aller Feiertage zur Verfügung
		/// </summary>
		/// <returns>Liste aller Feiertage</returns>
		public static DateTime[] GetFeiertage()
		{
			// Holidays are filtered by the federal state of the current client's address, so
			// results differ per client.
			IList list = User.Current.Datenbankverbindung.getSingleColumn("select dateFeiertag from Feiertage where BLandID="+User.Current.Mandant.Anschrift.BundID.ToString());

			DateTime[] datearr = new DateTime[list.Count];
			for(int i=0; i<list.Count; i++)
			{
				datearr[i] = DB_Connection.DBStringToDateTime(list[i].ToString());
			}
			return datearr;
		}
		#endregion

		#region Methoden für Termin

		/// <summary>
		/// Legt fest, ob die Uhrzeiten berücksichtigt werden
		/// </summary>
		public bool OhneUhrzeit
		{
			get
			{
				return ohneUhrzeit;
			}
			set
			{
				// Turning the flag on drops the time of day from begin and end; turning it off
				// restores nothing.
				if(value)
				{
					this.TerminBeginn = this.TerminBeginn.Date;
					this.TerminEnde = this.TerminEnde.Date;
				}
				ohneUhrzeit= value;
			}
		}

		/// <summary>
		/// Der Termin
		/// </summary>
		internal DateTime Datum
		{
			get{return this.terminBeginn.Date;}
		}

		/// <summary>
		/// Der Zeitpunkt an dem der Termin beginnt
		/// </summary>
		public DateTime TerminBeginn 
		{
			get{return this.terminBeginn;}
			set{this.terminBeginn = value;}
		}

		/// <summary>
		/// Der Zeitpunkt an dem der Termin endet
		/// </summary>
		public DateTime TerminEnde 
		{
			get{return this.terminEnde;}
			set{this.terminEnde = value;}
		}

		/// <summary>
		/// Falls diese Einstellung existiert, so muss an diesem Datum eine Erinnerung erfolgen
		/// </summary>
		public FenvitoDate TerminErinnerung
		{
			get{return terminErinnerung;}
			set{terminErinnerung = value;}
		}
		/// <summary>
		/// Der Betreff
		/// </summary>
		public string Betreff 
		{
			get{return this.betreff;}
			set{this.betreff = value;}
		}
		/// <summary>
		/// Liefert den Namen des Teilnehmers
		/// </summary>
		/// <remarks>
		/// Diese Funktion kann unter Umständen sehr viele SQL-Queries ausführen, daher sind davon mehrere Aufrufe zu vermeiden
		/// Es werden die Felder aFirm1 und aFirm2 der Tabelle Kunden genommen (oder Vor und Zuname)
		/// </remarks>
		public string Teilnehmer
		{
			get{
				if (TeilnehmerID == 0)
				{
					return "";
				}

				// Customers/prospects and suppliers/manufacturers share the kunden table; each
				// other type runs one query per call.
				if (TeilnehmerTyp == TeilnehmerTyp.KundeInteressent || TeilnehmerTyp == TeilnehmerTyp.LieferantHersteller)
				{
					return User.Current.Datenbankverbindung.gettext("select ConCat(aFirm1,' ',aFirm2) from kunden where kundenID ="+TeilnehmerID);
				}
				else	if (TeilnehmerTyp == TeilnehmerTyp.Leiharbeiter)
				{
					return User.Current.Datenbankverbindung.gettext("select ConCat(aVName,' ',aName) from leiharbeiter where leiharbID ="+TeilnehmerID);
				}
				else	if (TeilnehmerTyp == TeilnehmerTyp.PersonalBewerber)
				{
					return User.Current.Datenbankverbindung.gettext("select ConCat(aVName,' ',aName) from personal where persID ="+TeilnehmerID);
				}
				
												

				// Types without a lookup, such as Kein, yield an empty string even if TeilnehmerID
				// is set.
				return "";
			}
		}
			
		/// <summary>
		/// Bemerkungen
		/// </summary>
		public string Bemerkungen 
		{
			get{return this.bemerkungen;}
			set{this.bemerkungen = value;}
		}
		/// <summary>
		/// Ist der Datensatz erledigt?
		/// </summary>
		public bool Erledigt 
		{
			get{return this.erledigt;}
			set{this.erledigt = value;}
		}
		/// <summary>
		/// Ist der Datensatz als privat markiert?
		/// </summary>
		public bool IstPrivat 
		{
			get{return this.istPrivat;}
			set{this.istPrivat = value;}
		}
		/// <summary>
		/// Eine Erinnerung aktivieren?
		/// </summary>
		public bool Erinnerung
		{
			get{return this.erinnerung;}
			set{this.erinnerung = value;}
		}
		/// <summary>
		/// Sound bei der Erinnerung aktivieren?
		/// </summary>
		public bool Sound
		{
			get{return this.sound;}
			set{this.sound = value;}
		}
		/// <summary>
		/// Periodisch?
		/// </summary>
		public bool Periodisch
		{
			get{return this.periodisch;}
			set{this.periodisch = value;}
		}
		/// <summary>
		/// Anzahl der Tage?
		/// </summary>
		public int Anzahltage
		{
			get{return this.anzahltage;}
			set{this.anzahltage = value;}
		}
		/// <summary>
		/// Ist der Datensatz bereits aufgetreten?
		/// </summary>
		public bool Folgetermin
		{
			get{return folgetermin;}
			set{this.folgetermin = value;}
		}
		#endregion

		/// <summary>
		/// gibt alle Termine zu einem Projekt zurück
		/// </summary>
		/// <param name="projektID">ID des Projektes</param>
		/// <param name="von">Zeitraum von</param>
		/// <param name="bis">Zeitraum bis</param>
		public static ITermin[] ProjektTermine(int projektID, FenvitoDate von, FenvitoDate bis)
		{
			string query = "SELECT terminID from termine where projektID="+projektID+" and (bDeleted is null or bDeleted = 0)";

			if (von != null)
			{
				query += " and dateDatum>="+DbTools.ValueToDBValue(von.Date); 
			}

			if (bis != null)
			{
				query += " and dateDatum<="+DbTools.ValueToDBValue(bis.Date); 
			}

			// All-day entries come first within a day because bOhneUhrzeit is sorted descending.
			query +=  " order by dateDatum, bOhneUhrzeit DESC, dateuhrzeit, ePrioritaet";

			IList termine = User.Current.Datenbankverbindung.getSingleColumn_Raw(query);

			ArrayList ot = new ArrayList();

			// Each ID loads its appointment with a separate query, so long ranges cost one round
			// trip per hit.
			foreach(int terminID in termine)
			{
				Termin t = new Termin(User.Current, terminID);
				ot.Add(t);
			}

			return (ITermin[]) ot.ToArray(typeof(ITermin));
		}

		/// <summary>
		/// gibt alle Termine zu einem Geschäftspartner zurück
		/// </summary>
		/// <param name="geschäftspartnerID">ID des Geschäftspartners</param>
		/// <param name="von">Zeitraum von</param>
		/// <param name="bis">Zeitraum bis</param>
		public static ITermin[] GeschäftspartnerTermine(int geschäftspartnerID, FenvitoDate von, FenvitoDate bis)
		{
			// Only customer/prospect and supplier/manufacturer participants count as business
			// partners; staff and temporary workers are left out.
			string query = "SELECT terminID from termine where (eTeilnehmerTyp = "+TeilnehmerTyp.KundeInteressent.ID+" or eTeilnehmerTyp = "+TeilnehmerTyp.LieferantHersteller.ID+") and TeilnehmerID="+geschäftspartnerID+" and (bDeleted is null or bDeleted = 0)";

			if (von != null)
			{
				query += " and dateDatum>="+DbTools.ValueToDBValue(von.Date); 
			}

			if (bis != null)
			{
				query += " and dateDatum<="+DbTools.ValueToDBValue(bis.Date); 
			}

			query +=  " order by dateDatum, bOhneUhrzeit DESC, dateuhrzeit, ePrioritaet";

			IList termine = User.Current.Datenbankverbindung.getSingleColumn_Raw(query);

			ArrayList ot = new ArrayList();


			foreach(int terminID in termine)
			{
				Termin t = new Termin(User.Current, terminID);
				ot.Add(t);
			}

			return (ITermin[]) ot.ToArray(typeof(ITermin));
		}


		 /// <summary>
		 /// Copies the task's title, description, project, dates and priority onto the appointment,
		 /// then saves it.
		 /// </summary>
		 private static  void AufgabenTerminAktualisieren(Termin t, Aufgabe aufgabe)
		 {

			 t.Betreff = aufgabe.Bezeichnung;
			 t.Bemerkungen = aufgabe.Beschreibung;
			 t.AufgabenID = aufgabe.ID;
			 t.ProjektID = (aufgabe.Projekt==null? 0 : aufgabe.Projekt.ID);
			
			 
			 // For released or new tasks the appointment starts at the task start; otherwise it
			 // starts at the completion date. Missing dates fall back in the order shown, and
			 // finally to today.
			 if (aufgabe.Aufgabenstatus == AufgabenStatus.Freigegeben || aufgabe.Aufgabenstatus == AufgabenStatus.Neu)
			 {
				 t.TerminBeginn = Util.Coalesce(new FenvitoDate[]{aufgabe.Start, aufgabe.Abschluss, (FenvitoDate) User.Current.Datenbankverbindung.GetDate()}).Date;
			 }
			 else
			 {
				 t.TerminBeginn = Util.Coalesce(new FenvitoDate[]{aufgabe.Abschluss, aufgabe.Start, (FenvitoDate) User.Current.Datenbankverbindung.GetDate()}).Date;
			 }

			 t.TerminEnde = Util.Coalesce(new FenvitoDate[]{aufgabe.Abschluss, aufgabe.Start, (FenvitoDate) User.Current.Datenbankverbindung.GetDate()}).Date;
			 // Begin is always taken as a date, so its time of day is zero and the appointment
			 // always becomes all-day.
			 t.OhneUhrzeit = t.TerminBeginn.TimeOfDay.TotalSeconds==0;
			

			 if (aufgabe.Aufgabenpriorität == AufgabenPriorität.Niedrig)
			 {
				 t.Priorität = Priorität.Niedrig;
			 }
			 else if(aufgabe.Aufgabenpriorität == AufgabenPriorität.Hoch)
			 {

				 t.Priorität = Priorität.Hoch;
			 }
			 else if(aufgabe.Aufgabenpriorität == AufgabenPriorität.Normal)
			 {
				 t.Priorität = Priorität.Mittel;
			 }
			 else
			 {
				 // Any priority not mapped above becomes Mittel, as does Normal.
				 t.Priorität = Priorität.Mittel;
			 }
			   
			 t.Save();
		 }

		/// <summary>
		/// legt Termin für Aufgabe an, falls noch nicht vorhanden, oder passt vorhandenen an
		/// </summary>
		/// <param name="aufgabe">Aufgabe vonTermin</param>
		public static void TerminZuweisungFürAufgabeAktualisieren(Aufgabe aufgabe)
		{
			TermineTable termine = Tables.Termine;

			SelectQuery qry = new SelectQuery();
			qry.Select(termine.TerminID);
			qry.From(termine);
			qry.Where(termine.AufgabenID == aufgabe.ID);

			

			IList ids = User.Current.Datenbankverbindung.getSingleColumn(qry.QueryString);

			// In these states a task has no appointments; existing ones are all deleted, for every
			// user.
			if (aufgabe.Aufgabenstatus == AufgabenStatus.Neu || 
				    aufgabe.Aufgabenstatus == AufgabenStatus.Abgeschlossen ||
 				    aufgabe.Aufgabenstatus == AufgabenStatus.Abgebrochen ||
				    aufgabe.Aufgabenstatus == AufgabenStatus.Unterbrochen)
			{
				if (ids.Count>0)
				{
					User.Current.Datenbankverbindung.nonquery("delete from termine where aufgabenID="+aufgabe.ID);
				}
			}
			else
			{
				if (ids.Count == 0)
				{
					Termin t = new Termin(User.Current);
					AufgabenTerminAktualisieren(t, aufgabe);

					///> Für den Bearbeiter wird ein neuer Termin eingefügt
					// Falls der Bearbeiter nicht der Auftraggeber ist
					if (!DatensatzToolkit.Vergleich(User.Current, aufgabe.Bearbeiter) && !DatensatzToolkit.Vergleich(aufgabe.Auftraggeber, aufgabe.Bearbeiter))
					{
						string id = User.Current.Datenbankverbindung.gettext("SELECT UserID FROM user WHERE PersID="+aufgabe.Bearbeiter.ID);
						if (id != null)
						{
							PIMModul.SendenAn senden = new PIMModul.SendenAn(t.ID, aufgabe.Auftraggeber.ID, Convert.ToInt32(id));
							senden.Save();
						}
					}
					
					///> Falls Bearbeiter ist nicht der Auftraggeber dann wird einen EINTRAG für den Auftraggeber erzeugt, da er ist sonst nicht im Kalender sichtbar
					if (!DatensatzToolkit.Vergleich(aufgabe.Auftraggeber, aufgabe.Bearbeiter))
					{
						Termin t2 = new Termin(aufgabe.Auftraggeber);
						AufgabenTerminAktualisieren(t2, aufgabe);
					}
				}
				else
				{
					// On entering the review phase all linked appointments are replaced by one
					// "Testphase" entry for the current user, sent to the assignee.
					if (aufgabe.Aufgabenstatus == AufgabenStatus.Prüfungsphase &&
						!DatensatzToolkit.Vergleich(aufgabe.Auftraggeber, aufgabe.Bearbeiter))
					{
						///> Löschen aller Termin für den Auftraggeber(er findet ihn in BPM)
						User.Current.Datenbankverbindung.nonquery("delete from termine where aufgabenID="+aufgabe.ID);

						Termin t = new Termin(User.Current);
						AufgabenTerminAktualisieren(t, aufgabe);
						
						///> neue anlegen für prüfung
						t.Betreff = "Testphase: "+t.Betreff;
						t.Save();

						string id = User.Current.Datenbankverbindung.gettext("SELECT UserID FROM user WHERE PersID="+aufgabe.Bearbeiter.ID);
						if (id != null)
						{
							PIMModul.SendenAn senden = new PIMModul.SendenAn(t.ID, aufgabe.Auftraggeber.ID, Convert.ToInt32(id));
							senden.Save();
						}
					}
					else
					{
						// In any other case every existing linked appointment is refreshed from
						// the task; no new entries are created.
						foreach(string id in ids)
						{
							Termin t = new Termin(User.Current, int.Parse(id));
							AufgabenTerminAktualisieren(t, aufgabe);
						}
					}
				}			
			}
		}
	}
}
