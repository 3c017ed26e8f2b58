/*
 * Keeps the change log of one database row in a table whose log rows point to it through a
 * caller-given ID column. Loading reads all log rows of the element, ordered by timestamp, into a
 * list and marks the earliest as the creation and the rest as changes. Save writes a new row
 * stamped with the database server's time in ticks and appends it to the list, so the list follows
 * the table without a reload. Callers walk the list with getNextEntry and rewind with Reset, which
 * share the position cursor.
 */
using System;
using System.Collections;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace PPS.Planung.Arbeitsgänge
{
	public class History
	{
		//Columnnames der Tabelle
		private const string TIMESTAMP = "TIMESTAMP";
		private const string USERID = "USERID";
		private const string MESSAGE = "AMESSAGE";

		private string table;
		private int elementid;
		private string idname;
		private ArrayList entries;
		private int position;
		
		public History(string table, string idname, int elementid)
		{
			initValues(table,idname,elementid);
			load(Benutzerverwaltung.User.Current.Datenbankverbindung);
		}

		public History(string table, string idname, int elementid, bool load)
		{
			// With load false the list starts empty, so the first Save marks its entry as CREATED.
			if(!load)
			{
				// Nur die Variablen initialisieren
				initValues(table,idname,elementid);
				entries = new ArrayList();
			}
			else
			{
				try
				{
					initValues(table,idname,elementid);
					this.load(Benutzerverwaltung.User.Current.Datenbankverbindung);
				}
				catch(Exception e)
				{
					throw new ApplicationException(e.Message);
				}
			}
		}

		public void Delete(DB_Connection dbconn)
		{
			try
			{
				// Removes every log row of this element from the table; entries already in the
				// list stay there.
				dbconn.DeleteMultipleRows(this.table,this.idname+"="+this.elementid);
			}
			catch(Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}

        public void Save(DB_Connection dbconn, int userid, string message)
        {
            try
            {
                // Server time in ticks goes into TIMESTAMP, which load sorts by and GetDate turns
                // back into a DateTime.
                long time = dbconn.GetDateTime().Ticks;
                dbconn.InsertValues_ID(table,
                                          new Parameter(USERID, userid),
                                          new Parameter(idname, elementid),
                                          new Parameter(MESSAGE, message),
                                          new Parameter(TIMESTAMP, time));
                entries.Add(new HistoryEntry(userid, message, time, entries.Count == 0));
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

		public HistoryEntry getNextEntry()
		{
			HistoryEntry he;
			if(position < entries.Count)
			{
				try
				{
					// Hands out the entry at the cursor and then advances it; once past the last
					// entry, null comes back until Reset.
					he = (HistoryEntry)entries[position++];
				}
				catch(Exception)
				{
					he = null;
				}
			}
			else
				return null;

			return he;
		}

		public void Reset()
		{
			this.position = 0;
		}

		#region privates

		private void initValues(string table, string idname, int elementid)
		{
			this.table		= table;
			this.idname		= idname;
			this.elementid	= elementid;

			// Initialisieren
			entries = new ArrayList();
		}

		private void load(DB_Connection dbconn)
		{
			try
			{
				IDataReaderEx dr;
				bool first;
				// Ordering by TIMESTAMP puts the oldest row first, which is the one marked as
				// created.
				dr = dbconn.getResultReaderEx(@"SELECT h.USERID, h.AMESSAGE, h.TIMESTAMP FROM "+table+" h WHERE "+idname+"="+elementid+" ORDER BY h.TIMESTAMP", new Parameter[0]);
							
				try
				{
					entries = new ArrayList();
					first = true;

					while(dr.Read())
					{
						entries.Add(new HistoryEntry(dr.GetInt16(USERID),dr.GetString(MESSAGE),dr.GetInt64(TIMESTAMP),first));
						if(first) 
							first = false;
					}
					position = 0;
				}
				finally
				{
					if(dr != null)
						dr.Dispose();
				}
				
			}
			catch(Exception e)
			{
				// On failure the list is left empty, and only the message of the original
				// exception is passed on.
				entries = new ArrayList();
				throw new ApplicationException(e.Message);
			}
		}

		#endregion

		public class HistoryEntry
		{
			private int userID;
			private string message,type;
			private long timestamp;

			public HistoryEntry(int user, string message, long timestamp, bool isFirst)
			{
				this.userID		= user;
				this.message	= message;
				this.timestamp	= timestamp;
				// Type is fixed when the entry is built: "CREATED" for the first entry of an
				// element, "CHANGED" for every later one.
				this.type		= isFirst?"CREATED":"CHANGED";
			}

			public int UserID
			{
				get{return this.userID;}
			}

			public string Message
			{
				get{return this.message;}
			}

			public string Type
			{
				get{return this.type;}
			}

			public long Timestamp
			{
				get{return this.timestamp;}
			}

			public string GetDate()
			{
				return new DateTime(Timestamp).ToString();
			}
		}
	}

}
