/*
 * Keeps one database record of times for a production order position, an employee and a machine,
 * with three clocks: TA, TS Lohn and TS Maschine. Each clock has a running flag, a start time
 * taken from the database clock, and a count of seconds already finished. Stopping a clock adds
 * the elapsed seconds to that count and clears the start time. Starting or stopping TA or TS
 * Maschine also calls LEFmaschZeiterfassung inside a transaction on the current user's connection;
 * TS Lohn only saves. Save writes every column, by insert or by update.
 */
using System;
using System.Data;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using PPS.Data;
using System.Collections;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using Fenvito.Dal.Schema;

namespace PPS.Fertigungsaufträge.BDE
{
	public class Zeiterfassung:IDatensatz, IDatabaseRow
	{
		/// <summary>
		/// Shared schema object that supplies the table and column names for every query in this
		/// class.
		/// </summary>
		static private FertigungsauftragpositionzeiterfassungTable tab=Fenvito.Dal.Schema.Tables.Fertigungsauftragpositionzeiterfassung;
		private int id;
		private int fapID;
		private int mitarbeiter;
		private int maschine;

		/// <summary>
		/// Start times come from dbConn.GetDateTime and only mean something while the matching run
		/// flag is true; each stop resets its start time to DateTime.MinValue.
		/// </summary>
		private DateTime startTA;
		private DateTime startTSLohn;
		private DateTime startTSMasch;
		private bool TArun;
		private bool TSLohnrun;
		private bool TSMaschrun;

		/// <summary>
		/// Seconds from finished intervals only; the *Aktuell properties add the interval that is
		/// still running.
		/// </summary>
		private int tasec;
		private int tslsec;
		private int tsmsec;

		private bool deleted;
		private bool isnew;
		private bool modified;

		private DB_Connection dbConn;
		/// <summary>
		/// When false, Save returns at once; ZeiterfassungenBeenden uses this so that three stops
		/// end with a single write.
		/// </summary>
		private bool saveActive=true;
		/// <summary>
		/// Creates an unsaved record; Parent must implement IDatabaseRow or the cast throws. Save
		/// later throws if a record already exists for this position, employee and machine.
		/// </summary>
		public Zeiterfassung(IDatensatz Parent, int MitarbeiterID, int MaschineID)
		{
			dbConn=Benutzerverwaltung.User.Current.Datenbankverbindung;
			fapID=((IDatabaseRow)Parent).ID;
			mitarbeiter=MitarbeiterID;
			maschine=MaschineID;
			isnew=true;
			modified=false;
			deleted=false;
			TArun=false;
			TSLohnrun=false;
			TSMaschrun=false;
		}
		/// <summary>
		/// Loads an existing record; if no row has this ID, the fields other than id keep their
		/// defaults.
		/// </summary>
		public Zeiterfassung(int ID)
		{
			dbConn=Benutzerverwaltung.User.Current.Datenbankverbindung;
			isnew=false;
			modified=false;
			deleted=false;
			this.id=ID;
			this.Load();
		}
		/// <summary>
		/// Bare instance that the static loaders fill field by field.
		/// </summary>
		private Zeiterfassung()
		{
			dbConn=Benutzerverwaltung.User.Current.Datenbankverbindung;
			isnew=false;
			modified=false;
			deleted=false;
		}
		/// <summary>
		/// Finds every record on any position of the order, through the join on auftragid, and
		/// stops all three clocks of each.
		/// </summary>
		public static void ZeiterfassungenBeenden(Fertigungsauftrag fa)
		{
			using(IDataReaderEx reader=Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT z.FAPZID FROM fertigungsauftragpositionzeiterfassung z JOIN fertigungsauftragsposition fap ON fap.positionid=z."+tab.PositionID.ColumnName+" AND fap.auftragid="+fa.ID))
			{
				while(reader.Read())
				{
					Zeiterfassung z=new Zeiterfassung();
					z.id=reader.GetInt32("FAPZID");
					z.Load();
					// Save does nothing during the stops, but StoppeTA and StoppeTSMaschine still
					// open and commit their transactions and call LEFmaschZeiterfassung.Beenden.
					z.saveActive=false;
					z.StoppeTA();
					z.StoppeTSLohn();
					z.StoppeTSMaschine();
					z.saveActive=true;
					// The single write that stores all three stopped clocks.
					z.Save();
				}
			}
		}
		public static void ZeiterfassungenBeenden(FertigungsauftragPosition fap)
		{
			using(IDataReaderEx reader=Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT FAPZID FROM fertigungsauftragpositionzeiterfassung WHERE "+tab.PositionID.ColumnName+"="+fap.ID))
			{
				// Every record found for the position is stopped, for all employees and machines.
				while(reader.Read())
				{
					Zeiterfassung z=new Zeiterfassung();
					z.id=reader.GetInt32("FAPZID");
					z.Load();
					z.saveActive=false;
					z.StoppeTA();
					z.StoppeTSLohn();
					z.StoppeTSMaschine();
					z.saveActive=true;
					z.Save();
				}
			}
		}
		public int FertigungsAuftragPosition
		{
			get{return this.fapID;}
		}
		public bool TARunning
		{
			get{return this.TArun;}
		}
		public bool TSLohnRunning
		{
			get{return this.TSLohnrun;}
		}
		public bool TSMaschineRunning
		{
			get{return this.TSMaschrun;}
		}
		public int MitarbeiterID
		{
			get{return this.mitarbeiter;}
		}
		public int MaschinenID
		{
			get{return this.maschine;}
		}
		public DateTime StartTA
		{
			get{return this.startTA;}
		}
		public DateTime StartTSLohn
		{
			get{return this.startTSLohn;}
		}
		public DateTime StartTSMasch
		{
			get{return this.startTSMasch;}
		}
		public int TAnichtAbgeschlossen
		{
			get{return this.tasec;}
		}
		public int TSLohnNichtAbgeschlossen
		{
			get{return this.tslsec;}
		}
		public int TSMaschineNichtAbgeschlossen
		{
			get{return this.tsmsec;}
		}
		/// <summary>
		/// Encodes the duration as a date that counts from DateTime's zero value; for example,
		/// tasec=90 with 30 s running gives 00:02:00 on 1/1/0001. Both times are converted to UTC
		/// before subtracting.
		/// </summary>
		public DateTime TAAktuell
		{
			get
			{
				DateTime ret=new DateTime();
				ret=ret.AddSeconds(tasec);
				if(TArun)
				{
					TimeSpan dt=dbConn.GetDateTime().ToUniversalTime()-startTA.ToUniversalTime();
					ret=ret.AddSeconds(dt.TotalSeconds);
				}
				return ret;
			}
		}
		public DateTime TSLohnAktuell
		{
			get
			{
				DateTime ret=new DateTime();
				ret=ret.AddSeconds(tslsec);
				if(TSLohnrun)
				{
					TimeSpan dt=dbConn.GetDateTime().ToUniversalTime()-startTSLohn.ToUniversalTime();
					ret=ret.AddSeconds(dt.TotalSeconds);
				}
				return ret;
			}
		}
		public DateTime TSMaschineAktuell
		{
			get
			{
				DateTime ret=new DateTime();
				ret=ret.AddSeconds(tsmsec);
				if(TSMaschrun)
				{
					TimeSpan dt=dbConn.GetDateTime().ToUniversalTime()-startTSMasch.ToUniversalTime();
					ret=ret.AddSeconds(dt.TotalSeconds);
				}
				return ret;
			}
		}
		/// <summary>
		/// Convert.ToInt32 rounds the elapsed seconds to the nearest whole number, so 12.6 s
		/// running with tasec=100 returns 113.
		/// </summary>
		public int TAAktuellint
		{
			get{
				if(TArun)
				{
					TimeSpan dt=dbConn.GetDateTime().ToUniversalTime()-startTA.ToUniversalTime();
					return Convert.ToInt32(dt.TotalSeconds)+tasec;
				}
				return tasec;
			}
		}
		public int TSLohnAktuellint
		{
			get{
				if(TSLohnrun)
				{
					TimeSpan dt=dbConn.GetDateTime().ToUniversalTime()-startTSLohn.ToUniversalTime();
					return Convert.ToInt32(dt.TotalSeconds)+tslsec;
				}
				return tslsec;
			}
		}
		public int TSMaschineAktuellint
		{
			get
			{
				if(TSMaschrun)
				{
					TimeSpan dt=dbConn.GetDateTime().ToUniversalTime()-startTSMasch.ToUniversalTime();
					return Convert.ToInt32(dt.TotalSeconds)+tsmsec;
				}
				return tsmsec;
			}
		}
		/// <summary>
		/// A machine id of 0 matches both NULL and 0, because Save writes machine 0 as NULL. Save
		/// treats a result of 0 as "no record".
		/// </summary>
		public static int GetID(int FertigungsauftragPositionID, int mitarbeiterID, int maschinenID)
		{
			return Convert.ToInt32(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
				"SELECT "+tab.FapzID.ColumnName+
				" FROM "+tab.TableName+" WHERE "+tab.PositionID.ColumnName+"="+FertigungsauftragPositionID.ToString()+
				" AND "+tab.Mitarbeiter.ColumnName+"="+mitarbeiterID.ToString()+
				" AND "+(maschinenID==0?"("+tab.Maschine.ColumnName+" IS NULL OR "+tab.Maschine.ColumnName+"="+"0)":tab.Maschine.ColumnName+"="+maschinenID)));
		}
		/// <summary>
		/// Does nothing if already running. Otherwise it stamps the database time, stores the
		/// record, and in a transaction stores it again and reports the UTC start to
		/// LEFmaschZeiterfassung.Beginnen as Bearbeitungstyp.Rüst.
		/// </summary>
		public void StarteTA()
		{
			if(TArun) 
				return;
			startTA=dbConn.GetDateTime();
			TArun=true;
			Save();

			dbConn.BeginTransaction();
			Save();
			LEFmaschZeiterfassung.Beginnen(	startTA.ToUniversalTime(), 
												maschine,mitarbeiter,fapID,Bearbeitungstyp.Rüst);
			dbConn.Commit();
		}
		/// <summary>
		/// Stores the new state only; unlike TA and TS Maschine, this makes no
		/// LEFmaschZeiterfassung call.
		/// </summary>
		public void StarteTSLohn()
		{
			if(TSLohnrun) 
				return;
			startTSLohn=dbConn.GetDateTime();
			TSLohnrun=true;
			Save();
		}
		/// <summary>
		/// Inside one transaction, stores the record and reports the start as
		/// Bearbeitungstyp.Durchlauf.
		/// </summary>
		public void StarteTSMaschine()
		{
			if(TSMaschrun) 
				return;
			startTSMasch=dbConn.GetDateTime();
			TSMaschrun=true;

			dbConn.BeginTransaction();
			Save();
			LEFmaschZeiterfassung.Beginnen(	startTSMasch.ToUniversalTime(), 
												maschine,mitarbeiter,fapID,Bearbeitungstyp.Durchlauf);
			dbConn.Commit();
		}
		/// <summary>
		/// Adds the rounded elapsed seconds to tasec; for example, a start at 10:00:00 and a stop
		/// at 10:05:30 add 330.
		/// </summary>
		public void StoppeTA()
		{
			if(!TArun) 
				return;
			TimeSpan dt=dbConn.GetDateTime().ToUniversalTime()-startTA.ToUniversalTime();
			tasec+=Convert.ToInt32(dt.TotalSeconds);
			TArun=false;
			startTA=DateTime.MinValue;
			Save();

			dbConn.BeginTransaction();
			Save();
			// Ends the Rüst entry that has the same machine, employee and position keys; no time
			// is passed.
			LEFmaschZeiterfassung.Beenden(				maschine,mitarbeiter,fapID,Bearbeitungstyp.Rüst);
			dbConn.Commit();
		}
		public void StoppeTSLohn()
		{
			if(!TSLohnrun) 
				return;
			TimeSpan dt=dbConn.GetDateTime().ToUniversalTime()-startTSLohn.ToUniversalTime();
			tslsec+=Convert.ToInt32(dt.TotalSeconds);
			TSLohnrun=false;
			startTSLohn=DateTime.MinValue;
			Save();
		}
		public void StoppeTSMaschine()
		{
			if(!TSMaschrun) 
				return;
			TimeSpan dt=dbConn.GetDateTime().ToUniversalTime()-startTSMasch.ToUniversalTime();
			tsmsec+=Convert.ToInt32(dt.TotalSeconds);
			TSMaschrun=false;
			startTSMasch=DateTime.MinValue;

			dbConn.BeginTransaction();
			Save();
			// Ends the Durchlauf entry that has the same keys, inside the transaction that stores
			// the stopped state.
			LEFmaschZeiterfassung.Beenden(			maschine,mitarbeiter,fapID,Bearbeitungstyp.Durchlauf);
			dbConn.Commit();
		}
		/// <summary>
		/// Reloads this instance by its id; the constructor and Reject use it.
		/// </summary>
		private void Load()
		{
			Load(this,
				"SELECT * FROM "+tab.TableName+
				" WHERE "+tab.FapzID.ColumnName+" = "+this.ID);
		}
		/// <summary>
		/// Only ids greater than 0 become filters, so all zeros select the whole table. The machine
		/// filter matches the exact value only, so rows with a NULL machine never match a positive
		/// id.
		/// </summary>
		public static ArrayList GetZeiterfassungen(int fapID, int mitarbeiterID, int maschinenID)
		{
			bool hasWhere=false;
			String query="SELECT * FROM "+tab.TableName;
			if(fapID > 0)
			{
				query+=" WHERE "+tab.PositionID.ColumnName+"="+fapID;
				hasWhere=true;
			}
			if(mitarbeiterID > 0)
			{
				query+=hasWhere ? " AND " : " WHERE ";
				query+=tab.Mitarbeiter.ColumnName+"="+mitarbeiterID;
				hasWhere=true;
			}
			if(maschinenID > 0)
			{
				query+=hasWhere ? " AND " : " WHERE ";
				query+=tab.Maschine.ColumnName+"="+maschinenID;
			}
			return Zeiterfassung.Load(null,query);
		}
		/// <summary>
		/// With ze null, each row yields a new instance. With ze given, each row overwrites that
		/// one instance and adds it again, so the last row wins.
		/// </summary>
		private static ArrayList Load(Zeiterfassung ze, string query)
		{
			ArrayList ret=new ArrayList();
			using(IDataReaderEx reader=Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query))
			{
				while(reader.Read())
				{
					Zeiterfassung z;
					if(ze==null)
						z=new Zeiterfassung();
					else
						z=ze;
					ret.Add(z);
					z.id=reader.GetInt32(tab.FapzID.ColumnName);
					z.fapID=reader.GetInt32(tab.PositionID.ColumnName);
					z.mitarbeiter=reader.GetNullsafeInt(tab.Mitarbeiter.ColumnName);
					z.maschine=reader.GetNullsafeInt(tab.Maschine.ColumnName);
					z.startTA=reader.GetDateTime(tab.DatetimeStartTA.ColumnName);
					z.startTSLohn=reader.GetDateTime(tab.DatetimeStartTSLohn.ColumnName);
					z.startTSMasch=reader.GetDateTime(tab.DatetimeStartTSMaschine.ColumnName);
					z.TArun=reader.GetBoolean(tab.bTArunning.ColumnName);
					z.TSLohnrun=reader.GetBoolean(tab.bTSLohnrunning.ColumnName);
					z.TSMaschrun=reader.GetBoolean(tab.bTSMaschinerunning.ColumnName);
					z.tasec=reader.GetInt32(tab.TASec.ColumnName);
					z.tslsec=reader.GetInt32(tab.TSLohnSec.ColumnName);
					z.tsmsec=reader.GetInt32(tab.TSMaschSec.ColumnName);
				}
			}
			return ret;
		}
	
		public bool Deleted
		{
			get{return this.deleted;}
		}
		public bool IsNew
		{
			get{return this.isnew;}
		}
		public bool Modified
		{
			get{return this.modified;}
		}


		public void SetModified()
		{
			modified=true;
		}
		/// <summary>
		/// Drops unsaved changes by reading the stored row again.
		/// </summary>
		public void Reject()
		{
			this.Load();
		}
		/// <summary>
		/// Deletes the row in its own transaction and then calls LEFmaschZeiterfassung.Beenden with
		/// only the position id. Afterwards it clears the fields and sets deleted, so any later
		/// Save throws.
		/// </summary>
		public void Delete()
		{
			dbConn.BeginTransaction();
			dbConn.nonquery("delete from "+tab.TableName+
				" where "+tab.FapzID.ColumnName+" = "+this.ID);
			dbConn.Commit();

			LEFmaschZeiterfassung.Beenden(fapID);
			this.deleted=true;
			this.fapID=0;
			this.id=0;
			this.mitarbeiter=0;
			this.startTA=DateTime.MinValue;
			this.startTSLohn=DateTime.MinValue;
			this.startTSMasch=DateTime.MinValue;
			this.TArun=false;
			this.TSLohnrun=false;
			this.TSMaschrun =false;
			this.tasec=0;
			this.tslsec=0;
			this.tsmsec=0;
		}

		/// <summary>
		/// Stops at once when saveActive is false, and throws once the record is deleted. A new
		/// record is inserted and gets its generated id; an existing one has all columns updated by
		/// id. A machine of 0 is written as NULL in both cases.
		/// </summary>
		public void Save()
		{
			if(!saveActive) return;
			if(deleted)
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Objekt wurde gelöscht."));
			// The duplicate check runs before the insert's transaction is opened.
			if(this.isnew && GetID(fapID,mitarbeiter,maschine)!=0)
				throw new InvalidOperationException(Fenvito.Globalization.Sprachtools.Translate("Zu einer Fertigungsauftragsposition besteht mehr als eine Messung das darf nicht sein."));

            
			dbConn.BeginTransaction();

			if(this.isnew)
			{
				id=this.dbConn.InsertValues_ID(tab.TableName,
					new Parameter(tab.PositionID.ColumnName,this.fapID),
					new Parameter(tab.Mitarbeiter.ColumnName,this.mitarbeiter),
					(this.maschine==0 ? new Parameter(tab.Maschine.ColumnName,System.DBNull.Value) : new Parameter(tab.Maschine.ColumnName,this.maschine)),
					new Parameter(tab.DatetimeStartTA.ColumnName,this.startTA),
					new Parameter(tab.DatetimeStartTSLohn.ColumnName,this.startTSLohn),
					new Parameter(tab.DatetimeStartTSMaschine.ColumnName,this.startTSMasch),

					new Parameter(tab.bTArunning.ColumnName,this.TArun),
					new Parameter(tab.bTSLohnrunning.ColumnName, this.TSLohnrun),
					new Parameter(tab.bTSMaschinerunning.ColumnName, this.TSMaschrun),

					new Parameter(tab.TASec.ColumnName,this.tasec),
					new Parameter(tab.TSLohnSec.ColumnName, this.tslsec),
					new Parameter(tab.TSMaschSec.ColumnName, this.tsmsec));
					// Cleared only after a successful insert, so every later Save takes the update
					// path.
					isnew=false;
			}
			else
			{
				// Update
				dbConn.UpdateValues(tab.TableName,
					tab.FapzID.ColumnName+" = "+this.id,
					new Parameter(tab.PositionID.ColumnName,this.fapID),
					new Parameter(tab.Mitarbeiter.ColumnName,this.mitarbeiter),
					(this.maschine==0 ? new Parameter(tab.Maschine.ColumnName,System.DBNull.Value) : new Parameter(tab.Maschine.ColumnName,this.maschine)),
					new Parameter(tab.DatetimeStartTA.ColumnName,this.startTA),
					new Parameter(tab.DatetimeStartTSLohn.ColumnName,this.startTSLohn),
					new Parameter(tab.DatetimeStartTSMaschine.ColumnName,this.startTSMasch),

					new Parameter(tab.bTArunning.ColumnName,this.TArun),
					new Parameter(tab.bTSLohnrunning.ColumnName, this.TSLohnrun),
					new Parameter(tab.bTSMaschinerunning.ColumnName, this.TSMaschrun),

					new Parameter(tab.TASec.ColumnName,this.tasec),
					new Parameter(tab.TSLohnSec.ColumnName, this.tslsec),
					new Parameter(tab.TSMaschSec.ColumnName, this.tsmsec));
			}
			
            
			dbConn.Commit();
		}
        
		public int ID
		{
			get{return this.id;}
		}
	}
	
}
