/*
 * Manages rows of the SonderGebaeudeAfa table, each a special or building depreciation rule with a
 * validity range, maximum rate, period, minimum retention, extra details and a flag that separates
 * special (1) from building (0) rules. The parameterless constructor inserts an empty row at once
 * to get an ID, so Save only ever updates by that ID. Loading reads the columns, counts the rule's
 * GebaeudeAfaStufe rows into the step count, and then creates a row locker. QueryEditmode takes
 * that lock and reloads the row, and Delete calls it first. The static list methods build one
 * fully loaded object for each matching row.
 */
using System;
using Benutzerverwaltung;
using WindowsControlLibrary;
using System.Collections;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;
using Fenvito.Globalization;


namespace AnlagenBuchhaltung.AbuEinrichtung
{
    
    public class SonderGebäudeAfa
	{
        private int sonderGebäudeAfaID;
        private string aAfaArt;
        private FenvitoDate dateGültigVon;
		private FenvitoDate dateGültigBis;
        private decimal satzMaximal;
        private int zeitraum;
        private int mindestverbleib;
        private string aZusatzangaben;
        /// <summary>
        /// Not a column of this table. It is the number of GebaeudeAfaStufe rows for this ID and is
        /// recomputed on every load.
        /// </summary>
        private int stufenanzahl;
        private bool bSonderAfa;

        private bool deleted;
		private bool isnew;
		private bool modified;
		private User user;
		private DB_Connection dbConn;
		private DataRowLocker rowVersionInfo;
        

		/// <summary>
		/// With id 0 nothing is loaded, so the fields keep their defaults and no locker exists
		/// until RowVersionInfo creates one, which for ID 0 yields null.
		/// </summary>
		public SonderGebäudeAfa(int id)
		{
			user = User.Current;
			dbConn = User.Current.Datenbankverbindung;
			sonderGebäudeAfaID = id;
			if (id != 0) 
			{
				Load(id);
			}
		}
        
        
        /// <summary>
        /// Always calls Load, even for 0. Load already stores a locker, and the next line replaces
        /// it with an equivalent one from CreateDataRowLocker.
        /// </summary>
        public SonderGebäudeAfa(User user, int sonderGebäudeAfaID)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            this.sonderGebäudeAfaID = sonderGebäudeAfaID;
            Load(this.sonderGebäudeAfaID);
            this.rowVersionInfo = CreateDataRowLocker();            
        }

        /// <summary>
        /// Writes a row immediately with empty strings, null dates, zeros and false, and takes the
        /// returned key as the ID. IsNew is true although the row already exists, so QueryEditmode
        /// returns false for it while Save still updates the inserted row.
        /// </summary>
        public SonderGebäudeAfa()
        {
            dbConn = User.Current.Datenbankverbindung;

            this.aAfaArt = "";
            this.aZusatzangaben = "";
            this.sonderGebäudeAfaID = dbConn.InsertValues_ID("SonderGebaeudeAfa", 
              new Parameter("aAfaArt", this.aAfaArt),
              new Parameter("dateGueltigVon", this.dateGültigVon),
              new Parameter("dateGueltigBis", this.dateGültigBis),
              new Parameter("fpSatzMax", this.satzMaximal),
              new Parameter("zeitraum", this.zeitraum),
              new Parameter("mindestverbleib", this.mindestverbleib),
              new Parameter("aZusatzangaben", this.aZusatzangaben),
              new Parameter("bSonderAfa", this.bSonderAfa)
           );
            this.isnew = true;

        }

        public bool SonderAfa
        {
            get { return bSonderAfa; }
            set { bSonderAfa = value; }
        }

        public string AfaArt
        {
            get { return aAfaArt; }
            set { aAfaArt = value; }
        }

        public FenvitoDate DateGültigVon
        {
            get { return dateGültigVon; }
            set { dateGültigVon = value; }
        }

        public FenvitoDate DateGültigBis
        {
            get { return dateGültigBis; }
            set { dateGültigBis = value; }
        }

        public decimal SatzMaximal
        {
            get { return satzMaximal; }
            set { satzMaximal = value; }
        }

        public int Zeitraum
        {
            get { return zeitraum; }
            set { zeitraum = value; }
        }

        public int Mindestverbleib
        {
            get { return mindestverbleib; }
            set { mindestverbleib = value; }
        }

        public string Zusatzangaben
        {
            get { return aZusatzangaben; }
            set { aZusatzangaben = value; }
        }

        /// <summary>
        /// The setter only changes memory. Save does not write it, and the next load overwrites it
        /// with the counted value.
        /// </summary>
        public int Stufenanzahl
        {
            get { return stufenanzahl; }
            set { stufenanzahl = value; }
        }
        
        public int ID
        {
            get { return sonderGebäudeAfaID; }
        }
        
        public DataRowLocker RowVersionInfo
		{
			get 
			{
				if (rowVersionInfo == null) 
				{
                    rowVersionInfo = CreateDataRowLocker();
				}
				return rowVersionInfo;
			}			
		}

        /// <summary>
        /// Skips the read when there is no connection, but still creates the locker. A missing row
        /// raises ApplicationException.
        /// </summary>
        private void Load(int id)
        {

            if (dbConn != null)
            {
                string sql = "Select * from SonderGebaeudeAfa where SonderGebaeudeAfaID =" + id;

                using (IDataReaderEx reader = dbConn.getResultReaderEx(sql))
                {
                    if (!reader.Read())
                    {
                        throw new ApplicationException(Sprachtools.Translate("Die Sonder- oder Gebäudeabschreibung konnte nicht gefunden werden"));
                        
                    }
                    this.aAfaArt = reader.GetString("aAfaArt");
                    this.aZusatzangaben = reader.GetString("aZusatzangaben");
                    this.dateGültigBis = reader.GetFenvitoDate("dateGueltigBis");
                    this.dateGültigVon = reader.GetFenvitoDate("dateGueltigVon");
                    this.mindestverbleib = reader.GetInt32("mindestverbleib");
                    this.satzMaximal = reader.GetDecimal("fpSatzMax");
                    this.zeitraum = reader.GetInt32("zeitraum");
                    this.bSonderAfa = reader.GetBoolean("bSonderAfa");

                    
                    // The count query uses the ID field rather than the id parameter. Both
                    // constructors that call this method set the field first, so the two values
                    // match.
                    this.stufenanzahl = GetStufenAnzahl();
                }
            }
            rowVersionInfo = CreateRowVersionInfo();
        }

        /// <summary>
        /// Reads the same columns as Load(int), keyed on ID. Any failure, including a missing row,
        /// is replaced by one translated error with the ID in {0}.
        /// </summary>
        private void Load()
        {
                try
                {

                    using (DataReaderEx reader = dbConn.getResultReaderEx("Select * from SonderGebaeudeAfa where SonderGebaeudeAfaID =" + this.ID))
                    {
                        if (!reader.Read())
                        {
                            throw new ApplicationException(Sprachtools.Translate("Die Sonder- oder Gebäudeabschreibung konnte nicht gefunden werden"));

                        }
                        this.aAfaArt = reader.GetString("aAfaArt");
                        this.aZusatzangaben = reader.GetString("aZusatzangaben");
                        this.dateGültigBis = reader.GetFenvitoDate("dateGueltigBis");
                        this.dateGültigVon = reader.GetFenvitoDate("dateGueltigVon");
                        this.mindestverbleib = reader.GetInt32("mindestverbleib");
                        this.satzMaximal = reader.GetDecimal("fpSatzMax");
                        this.zeitraum = reader.GetInt32("zeitraum");
                        this.bSonderAfa = reader.GetBoolean("bSonderAfa");

                        this.stufenanzahl = GetStufenAnzahl();
                    }
                    rowVersionInfo = CreateRowVersionInfo();
                }
                catch (Exception)
                {
                    throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Sonder- oder Gebäudeabschreibung #{0}\" aufgetreten", this.ID));
                }
           
        }

	    
        public bool IsNew
		{
			get {return isnew;}
		}

		public bool Modified
		{
			get { return modified; }
		}

		public void  SetModified()
		  {
				modified = true;
		  }

		public void  Reject()
		  {
			modified = false;
			isnew = false;
		  }

		public bool  Deleted
		  {
			get
				{
				return deleted;
			}
		  }


		/// <summary>
		/// Runs as a single UPDATE without a transaction and never inserts. It depends on the row
		/// created by the parameterless constructor or read by Load. The step count is not written.
		/// </summary>
		public void  Save()
		{
			 
            if(dbConn == null) 
				dbConn = User.Current.Datenbankverbindung;

             dbConn.UpdateValues("SonderGebaeudeAfa", "SonderGebaeudeAfaID =" + this.ID,
              new Parameter("aAfaArt", this.aAfaArt),
              new Parameter("dateGueltigVon", this.dateGültigVon),
              new Parameter("dateGueltigBis", this.dateGültigBis),
              new Parameter("fpSatzMax", this.satzMaximal),
              new Parameter("zeitraum", this.zeitraum),
              new Parameter("mindestverbleib", this.mindestverbleib),
              new Parameter("aZusatzangaben", this.aZusatzangaben),
              new Parameter("bSonderAfa", this.bSonderAfa)
           );

			isnew = false;
			modified = false;
		}

		/// <summary>
		/// QueryEditmode runs first, so a row locked by another user stops the delete with its
		/// ApplicationException. A failing delete statement resets deleted and throws the generic
		/// message.
		/// </summary>
		public void  Delete()
		  {
		 	QueryEditmode();

		 try	
		 {
			 dbConn.nonquery("delete from SonderGebaeudeAfa where SonderGebaeudeAfaID = " + ID);
			 deleted = true;
		 }
		 catch(ApplicationException) {
			 deleted = false;
			 throw new ApplicationException(Sprachtools.Translate("Die Sonder- oder Gebäudeabschreibung kann nicht gelöscht werden"));
		 }
		  }

		/// <summary>
		/// Returns a locker only when there is a current user and the ID is non-zero, and null
		/// otherwise.
		/// </summary>
		public DataRowLocker CreateRowVersionInfo()
		  {	
			  if(User.Current != null  && sonderGebäudeAfaID != 0) 
			  {
				  return  new DataRowLocker(User.Current, "SonderGebaeudeAfa", "SonderGebaeudeAfaID", sonderGebäudeAfaID );				 				 
			  } 
			  else 
				  return null;
		  }

		public DataRowLocker CreateDataRowLocker()
		  {
			  if(User.Current != null && sonderGebäudeAfaID != 0) 
			  {
				  return  new DataRowLocker(User.Current, "SonderGebaeudeAfa", "SonderGebaeudeAfaID", sonderGebäudeAfaID );
			  } else return null;
		  }

		/// <summary>
		/// A new object gets no lock and the result is false. Otherwise a granted lock triggers
		/// Load(), so edits start from the current database values, including a fresh step count.
		/// </summary>
		public bool  QueryEditmode()
		  {
			  try 
			  {
				  if (IsNew)
					  return false;  //datenbankobjekt ist neu daher nicht in der datenbank vorhanden => muss nicht geladen werden
				  // Uses the field directly, not the RowVersionInfo property that would create the
				  // locker on demand.
				  if (rowVersionInfo.QueryEditmode()) 
				  {  //Objekt aus datenbank laden, weil es sich in der datenbank verändert haben kann
					  Load();
					  return true;
				  }
				  else 
					  return false;
			 
			  } catch (EditmodeFailedException e) 
			  {
				  // The exception carries the user holding the lock, and that user's full name
				  // fills the {0} placeholder.
				  throw new ApplicationException(Sprachtools.Translate("Die Sonder- oder Gebäudeabschreibung kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", e.User.VollName));
			  }
		  }



		/// <summary>
		/// Reads the field directly, unlike LeaveEditmode, which goes through RowVersionInfo.
		/// </summary>
		public bool Editiermodus { get {return rowVersionInfo.Editiermodus; } }

		public void LeaveEditmode ()
		{
			RowVersionInfo.LeaveEditmode ();
		}


        

        /// <summary>
        /// Selects the IDs of special rules (bSonderAfa = 1) and builds each one with the (User,
        /// int) constructor. Each row costs one select, one count query and a locker. An empty
        /// ArrayList is returned when nothing matches.
        /// </summary>
        public static System.Collections.IList GetSonderAfaListe(User user)
        {

            System.Collections.IList list = (System.Collections.IList)new ArrayList();

            string sql = "SELECT SonderGebaeudeAfaID FROM SonderGebaeudeAfa WHERE bSonderAfa =1";

            if (list.Count >= 0)
            {
                
                using (IDataReaderEx reader = user.Datenbankverbindung.getResultReaderEx(sql))
                {

                    while (reader.Read())
                    {
                        AbuEinrichtung.SonderGebäudeAfa stufe = new AbuEinrichtung.SonderGebäudeAfa(user, reader.GetInt32("SonderGebaeudeAfaID"));
                        list.Add(stufe);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Same as GetSonderAfaListe, but for building rules (bSonderAfa = 0).
        /// </summary>
        public static System.Collections.IList GetGebäudeAfaListe(User user)
        {

            System.Collections.IList list = (System.Collections.IList)new ArrayList();

            string sql = "SELECT SonderGebaeudeAfaID FROM SonderGebaeudeAfa WHERE bSonderAfa =0";

            if (list.Count >= 0)
            {

                using (IDataReaderEx reader = user.Datenbankverbindung.getResultReaderEx(sql))
                {

                    while (reader.Read())
                    {
                        AbuEinrichtung.SonderGebäudeAfa stufe = new AbuEinrichtung.SonderGebäudeAfa(user, reader.GetInt32("SonderGebaeudeAfaID"));
                        list.Add(stufe);
                    }
                }
            }

            return list;
        }


        /// <summary>
        /// COUNT returns one value even when no steps exist, so the result is 0 or more. The text
        /// returned by gettext is converted with Convert.ToInt32.
        /// </summary>
        public int GetStufenAnzahl()
        {
            string sql = "SELECT Count(GebaeudeAfaStufeID) FROM GebaeudeAfaStufe WHERE SonderGebaeudeAfaID = "+ ID;
            string anzahl = dbConn.gettext(sql);

            return Convert.ToInt32(anzahl);
        }


        public static readonly char[] Separators = new char[]{'\\', '/', '.'};
	}
}
