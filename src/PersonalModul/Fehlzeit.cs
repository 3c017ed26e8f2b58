using Fenvito.Globalization;using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Collections;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace PersonalModul
{
	/// <summary>
	/// Die Klasse Fehlzeit stellt die Fehlzeit inklusie der notwendigen Funktionalitäten wie laden, anlegen und ändern für einen Personalbeschäftigten bereit.
	/// </summary>
	public class Fehlzeit
	{
		private Personal personal;
		private Benutzerverwaltung.User user;
		public DB_Connection dbConn;
		private int fehlzeitID;

		public int PersID;
		public FenvitoDate DateVon;
		public FenvitoDate DateBis;
		public int Buchungsjahr;
		public FenvitoDate UhrzeitVon;
		public FenvitoDate UhrzeitBis;
		public string Fehlzeitart;
		public Fehlzeitart FArt;
		public string Bemerkungen;
		public string Telefon;
		public Anschrift Adresse;
		public bool Gebucht;
		private bool isnew;
		private bool modified;
		private bool deleted;// once deleted, no actions allowed

		/// <summary>
		/// Erzeugt ein Objekt vom Typ Fehlzeit aus der Datenbank
		/// </summary>
		/// <param name="pers">Der Personalbeschäftigte</param>
		/// <param name="ID">Die ID der Fehlzeit</param>
		public Fehlzeit(Personal pers, int ID)
		{
			this.fehlzeitID = ID;
			FehlzeitenLaden(pers, this, null, "");
		}

		private Fehlzeit()
		{

		}

		public static ArrayList FehlzeitenLaden(Personal pers, Fehlzeit referenz, IList IDs, string orderBy)
		{
			ArrayList returnList = new ArrayList();

			// Without a reference object and without IDs there is nothing to load, so an empty
			// list comes back instead of an error.
			if (referenz == null && (IDs == null || IDs.Count == 0)) return returnList;

			int i = 0;
			// IDs go into the IN list in blocks of at most 200 per query; 450 IDs give three
			// queries with 200, 200 and 50 IDs.
			int divider = 200;

			do
			{
				// The list starts with "0" so the IN clause is never empty, even if a block has no
				// IDs; ID 0 is expected to match no row.
				string idstring = "0";

				// With a reference object only its own ID is queried, and the loop stops after the
				// first matching row.
				if (referenz != null) idstring = referenz.fehlzeitID.ToString();
				else for (int i2 = i; i2 < i + divider && i2 < IDs.Count; i2++)
					idstring += "," + IDs[i2].ToString();

				i += divider;

				try
				{
					using (IDataReaderEx reader = pers.user.Datenbankverbindung.getResultReaderEx("select f.*, fa.aName as FAname, fa.aBemerkungen as FAbemerkungen, fa.bEntschuldigt as FAentschuldigt, fa.bBezahlt as FAbezahlt from Fehlzeit f join fehlzeitarten fa on f.FArtID=fa.FArtID where fehlzeitid in (" + idstring + ") " + orderBy))
					{
						while (reader.Read())
						{
							// With a reference object the row is written into that object, so the
							// ID constructor fills itself; otherwise a new object is made per row.
							Fehlzeit neu = (referenz == null) ? new Fehlzeit() : referenz;
							neu.personal = pers;
							neu.user = pers.user;
							neu.dbConn = pers.user.Datenbankverbindung;
							// This value only stays until the Buchungsjahr column is read a few
							// lines below.
							neu.Buchungsjahr = pers.AktAbschlussJahr + 1;
							neu.fehlzeitID = DB_Connection.DBToInt(reader["fehlzeitid"]);
							neu.PersID = DB_Connection.DBToInt(reader["PersID"]);
							neu.DateVon = reader.GetFenvitoDate("dateVon");
							neu.DateBis = reader.GetFenvitoDate("dateBis");
							// The times are only taken over when the column holds a value, so
							// earlier values of a reference object stay when they are missing.
							if (reader.GetFenvitoDate("timeVon") != null) neu.UhrzeitVon = reader.GetFenvitoDate("timeVon");
							if (reader.GetFenvitoDate("timeBis") != null) neu.UhrzeitBis = reader.GetFenvitoDate("timeBis");
							neu.Bemerkungen = reader.GetNullsafeString("aBemerkungen");
							neu.Telefon = reader.GetNullsafeString("aTelefon");
							neu.Buchungsjahr = reader.GetInt16("Buchungsjahr");
							neu.Gebucht = reader.GetBoolean("bGebucht");
							// Loaded objects are flagged as new and modified until Save resets
							// both flags.
							neu.isnew = true;
							neu.modified = true;
							neu.Adresse = new Anschrift((int)reader["AnschriftID"]);
							neu.FArt = new Fehlzeitart();
							neu.FArt.fehlzeitartID = DB_Connection.DBToInt(reader["FArtID"]);
							neu.FArt.Name = (string)reader["FAname"];
							neu.FArt.Bemerkungen = reader.GetNullsafeString("FAbemerkungen");
							neu.FArt.Entschuldigt = reader.GetBoolean("FAentschuldigt");
							neu.FArt.Bezahlt = reader.GetBoolean("FAbezahlt"); ;
							neu.Fehlzeitart = neu.FArt.Name;
							// The reference object is filled in place, so null comes back here and
							// the caller uses the reference, not the list.
							if (referenz != null) return null;
							returnList.Add(neu);
						}
						// Reaching this point with a reference means no row matched its ID.
						if (referenz != null)
							throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
					}
				}
				catch (Exception)
				{
					// Every failure, including the missing row above, ends as the same general
					// load error and the original message is lost.
					throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden aufgetreten."));
				}
			} while (IDs.Count > i);

			return returnList;
		}

		/// <summary>
		/// Erstellt ein neues leeres Fehlzeitobjekt. Es wird nicht in der Datenbank gespeichert er muss über save gespeichert werden.
		/// </summary>
		/// <param name="pers">Der Personalbeschäftigte, der die Fehlzeit hat</param>
		public Fehlzeit(Personal pers)
		{
			personal = pers;
			user = this.personal.user;
			dbConn = this.user.Datenbankverbindung;
			Adresse = new Anschrift(user);

			// With no year-end closing yet, the booking year is set one further ahead than the
			// usual closing year plus one.
			if (Jahresabschluss.LetzterJahresabschluss() == 0)
				Buchungsjahr = personal.AktAbschlussJahr + 2;
			else Buchungsjahr = personal.AktAbschlussJahr + 1;

			// A row is written right away so the object has a database ID; the rest of the data
			// only gets there through Save.
			this.InsertNew();
		}

		/// <summary>
		/// Die ID der Fehlzeit dieses Objektes im System. (FehlzeitID)
		/// </summary>
		public int FehlzeitID
		{
			get { return this.fehlzeitID; }
		}

		/// <summary>
		/// Zeigt an, ob ein neues Objekt zu speichern ist.
		/// </summary>
		public bool IsNew
		{
			get { return isnew; }
		}

		/// <summary>
		/// Zeigt an, ob sich Daten geändert haben und dieses Objekte nocht nicht gespeichert ist.
		/// </summary>
		public bool Modified
		{
			get { return this.modified; }
		}

		/// <summary>
		/// Zeigt an, wenn ein Objekte gelöscht wurde. Wurde es gelöscht, kann es nur noch durch Neuanlage wieder vorhanden sein.
		/// </summary>
		public bool Deleted
		{
			get { return this.deleted; }
		}

		/// <summary>
		/// Ermittelt die Arbeitstage, die innerhalb der Fehlzeit stattgefunden haben. Feiertage und Betriebsurlaub werden nicht mitgezählt. Fehlt ein Datum, so wird 0 zurückgegeben.
		/// </summary>
		public int FehlzeitDauerTage
		{
			get
			{
				// Without both dates the result is 0 working days, and no calendar lookup takes
				// place.
				if (DateVon == null || DateBis == null) return 0;
				else return Betriebskalender.Betriebskalender.Betriebskalendar.AnzahlArbeitstageImZeitraum(DateVon.Date, DateBis.Date, personal.ID);
			}
		}

		/// <summary>
		/// Ermittelt die Dauer der Fehlzeit in Stunden, sofern Uhrzeiten angegeben sind.
		/// </summary>
		public TimeSpan FehlzeitDauerStunden
		{
			get
			{
				// A missing time, or one of exactly midnight, counts as "no time", so a span without
				// times, or that starts or ends at 00:00, gives zero hours.
				if (UhrzeitVon != null && UhrzeitBis != null && UhrzeitVon.Date.TimeOfDay != TimeSpan.Zero && UhrzeitBis.Date.TimeOfDay != TimeSpan.Zero)
				{
					return UhrzeitBis.Date - UhrzeitVon.Date;
				}
				else return TimeSpan.Zero;
			}
		}

		// InsertNew
		// Legt den Datensatz der Fehlzeit in der Datenbank an
		// Neue ID generieren und diese dann einfuegen
		// der Satz muss nach dem Insert noch upgedatet werden--> modified ist daher immer true
		private void InsertNew()
		{
			try
			{
				dbConn.BeginTransaction();

				//Neue ID ermitteln
				this.fehlzeitID = dbConn.NextAvailableID("Fehlzeit", "FehlzeitID");

				// FArtID 0 is only a placeholder; Save looks up the real type by the Fehlzeitart
				// name.
				dbConn.InsertValues("Fehlzeit",
					new Parameter("FehlzeitID", this.fehlzeitID),
					new Parameter("FArtID", 0),
					new Parameter("PersID", this.personal.ID),
					new Parameter("AnschriftID", this.Adresse.AnschriftID),
					new Parameter("Buchungsjahr", this.Buchungsjahr));

				this.modified = true;
				this.isnew = true;
				dbConn.Commit();
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification(ex, Sprachtools.Translate("Fehler beim Erstellen"));
				dbConn.Rollback();
			}
		}

		/// <summary>
		/// Dieses Objekte in der Datenbank sichern.
		/// </summary>
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();
				// The address is saved inside the same transaction, so a later failure rolls it
				// back along with the absence.
				this.Adresse.Save();

				// The type is found by its name; if no type of that name is found, the parse fails
				// and everything is rolled back.
				int art = int.Parse(dbConn.gettext("select FArtID from Fehlzeitarten where aName=?", new Parameter("aName", Fehlzeitart)));
				dbConn.UpdateValues("Fehlzeit", "FehlzeitID=" + fehlzeitID,
				   new Parameter("FArtID", art),
				   new Parameter("PersID", DB_Connection.IntToDB(personal.ID)),
				   new Parameter("dateVon", DateVon),
				   new Parameter("dateBis", DateBis),
				   new Parameter("timeVon", UhrzeitVon),
				   new Parameter("timeBis", UhrzeitBis),
				   new Parameter("aBemerkungen", Bemerkungen),
				   new Parameter("aTelefon", Telefon),
				   new Parameter("bGebucht", Gebucht));

				dbConn.Commit();
				this.isnew = false;
				this.modified = false;
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification(ex, Sprachtools.Translate("Fehler beim Speichern"));
				dbConn.Rollback();
			}
		}

		/// <summary>
		/// Löscht die Fehlzeit aus der Datenbank. Sie ist danach noch im Speicher vorhanden, gilt aber als deleted. Es können danach keine Aktionen mehr vorgenommen werden.
		/// </summary>
		public void Delete()
		{
			dbConn.nonquery("delete from Fehlzeit where FehlzeitID=" + fehlzeitID);
			// Only the flags change; the object stays in memory and any list that holds it.
			isnew = true;
			deleted = true;
		}

		/// <summary>
		/// Teilt die Fehlzeit auf zweit Fehlzeiten, wenn von-bis innerhalb des von-bis der Fehlzeit liegt.
		/// </summary>
		/// <param name="von">Die neue Fehlzeit beginnt an diesem Tag</param>
		/// <param name="bis">Und endet an diesem Tag</param>
		public void SplitFehlzeit(FenvitoDate von, FenvitoDate bis)
		{
			// The cut range covers the start of the absence, so the absence now begins on the day
			// after bis.
			if (bis >= DateVon && bis < DateBis && von <= DateVon)
				DateVon = new FenvitoDate(bis.Date.AddDays(1));
			// The cut range covers the whole absence, so the absence is deleted and not saved
			// again.
			if (von <= DateVon && bis >= DateBis) { Delete(); return; }
			// The cut range covers the end, so the absence now ends on the day before von.
			if (von <= DateBis && von > DateVon && bis >= DateBis)
				DateBis = new FenvitoDate(von.Date.AddDays(-1));
			// The cut range lies inside: this object keeps the part up to von-1, and a new absence
			// holds bis+1 up to the old end. Example: 1-10 cut by 4-6 gives 1-3 and 7-10.
			if (von > DateVon && bis < DateBis)
			{
				Fehlzeit neu = new Fehlzeit(personal);
				neu.DateVon = DateVon;
				neu.DateBis = DateBis;
				neu.Adresse.Übernehmen(Adresse);
				neu.Bemerkungen = Bemerkungen;
				neu.UhrzeitVon = UhrzeitVon;
				neu.UhrzeitBis = UhrzeitBis;
				neu.Telefon = Telefon;
				neu.Fehlzeitart = this.Fehlzeitart;
				DateBis = new FenvitoDate(von.Date.AddDays(-1));
				neu.DateVon = new FenvitoDate(bis.Date.AddDays(1));
				neu.Save();
			}
			this.Save();
		}

		public DateTime VonGesamt
		{
			get
			{
				// With no start date, DateTime's default value comes back.
				if (DateVon == null) return new DateTime();
				DateTime ergab=new DateTime(DateVon.Date.Year,DateVon.Date.Month,DateVon.Date.Day);
				if (UhrzeitVon != null) ergab = ergab.AddHours(UhrzeitVon.Date.Hour).AddMinutes(UhrzeitVon.Date.Minute).AddSeconds(UhrzeitVon.Date.Second);
				return ergab;
			}
		}

		public DateTime BisGesamt
		{
			get
			{
				// When an end date exists it is returned as stored; UhrzeitBis is only used for
				// absences on a single day.
				if (DateBis != null) return DateBis.Date;
				if (DateVon == null) return new DateTime();
				DateTime ergab = new DateTime(DateVon.Date.Year, DateVon.Date.Month, DateVon.Date.Day);
				if (UhrzeitBis != null) ergab = ergab.AddHours(UhrzeitBis.Date.Hour).AddMinutes(UhrzeitBis.Date.Minute).AddSeconds(UhrzeitBis.Date.Second);
				return ergab;
			}
		}
	}//Fehlzeit
}
