/*
 * Maps rows of the clipboard table to objects and writes them back through the user's database
 * connection. The constructors fill one object from a single row, found either by ClipboardID or
 * by Nummer. The Load and Static_Load overloads are instance methods that return ArrayLists of new
 * objects, filtered so that public rows (bPrivat=0) are visible to everyone and private rows only
 * to their editor. Save and Delete each run in a transaction on dbConn. Which key Save and Delete
 * use depends on which of id, newid or delid the caller filled.
 */
using System;
using System.Collections;
using Benutzerverwaltung;
using System.Data;
using WindowsControlLibrary.Data;
using WindowsControlLibrary;

namespace JallaNix.Clipboard
{
    public class MyClipboard : IDatensatz, IDatabaseRow
	{
	
		/// <summary>
		/// Taken from the user's connection in every constructor and load method; Save, Delete and
		/// Nummer_inc open their transactions on it.
		/// </summary>
		public DB_Connection dbConn;
		
		/// <summary>
		/// Decides whether Save inserts a new row or updates an existing one; it is set only
		/// through IsNew or Set_New.
		/// </summary>
		private bool isnew;
		public bool modified;
		private bool isdeleted;

		public int Nummer;
		private string betreff;
        private string notiz = string.Empty;
        private bool clipboardPrivate;
		public int Bearbeiter;
		
		/// <summary>
		/// Filled by the insert in Save or by the Nummer constructor; when it is non-zero, Save's
		/// UPDATE targets it instead of id.
		/// </summary>
		public int newid;
		public FenvitoDate Datum;
        public User User;
        /// <summary>
        /// Delete removes the row with this ClipboardID, so the caller must set it first; it is
        /// independent of id and newid.
        /// </summary>
        public int delid;
        /// <summary>
        /// Filled by the ClipboardID constructor and by the load methods, and exposed read-only
        /// through ID.
        /// </summary>
        private int id;
		

		/// <summary>
		/// Reads the row whose ClipboardID equals id. If no row matches, every field keeps its
		/// default value and this.id stays 0.
		/// </summary>
		public MyClipboard(User user, int id)
		{
			User = user;
			dbConn = User.Datenbankverbindung;
			using(DataReaderEx dre = dbConn.getResultReaderEx("Select Nummer, dateDatum, BearbeiterID, aBetreff, aNotiz, bPrivat from clipboard where ClipboardID=" + id))
			{
				while (dre.Read())
				{
					this.id = id;
					Nummer = dre.GetInt32("Nummer");
					Datum = dre.GetFenvitoDate("dateDatum");
					Bearbeiter = dre.GetInt32("BearbeiterID");
					Betreff = dre.GetString("aBetreff");
					Notiz = dre.GetString("aNotiz");
                    Private = dre.GetBoolean("bPrivat");
				}
			}

		}
		
		/// <summary>
		/// The argument goes through Convert.ToInt32, so a non-numeric string throws before any
		/// query runs. If several rows share the number, the last row read wins; its key lands in
		/// newid, not id.
		/// </summary>
		public MyClipboard(string nummer)
		{
			User = User.Current;
			dbConn = User.Datenbankverbindung;
			using (DataReaderEx dre = dbConn.getResultReaderEx("Select ClipboardID, Nummer, dateDatum, BearbeiterID, aBetreff, aNotiz, bPrivat from clipboard where nummer=" + Convert.ToInt32(nummer)))
			{
				while (dre.Read())
				{
					newid = dre.GetInt32("ClipboardID");
					Nummer = dre.GetInt32("Nummer");
					Datum = dre.GetFenvitoDate("dateDatum");
					Bearbeiter = dre.GetInt32("BearbeiterID");
					Betreff = dre.GetString("aBetreff");
					Notiz = dre.GetString("aNotiz");
                    Private = dre.GetBoolean("bPrivat");
				}
			}

		}

		/// <summary>
		/// Returns the user's private rows first and then the public rows of all editors, each from
		/// its own query. The result is a new list; only User and dbConn change on this instance.
		/// </summary>
		public ArrayList Static_Load(User user)
		{
			User = user;
			ArrayList cList = new ArrayList();
			dbConn = User.Datenbankverbindung;
			using (DataReaderEx dre = dbConn.getResultReaderEx("Select ClipboardID, Nummer, dateDatum, BearbeiterID, aBetreff, aNotiz, bPrivat from clipboard where BearbeiterID=" + user.ID + " and bPrivat = 1"))
			{
				while (dre.Read())
				{
					MyClipboard c = new MyClipboard();
					c.Nummer = dre.GetInt32("Nummer");
					c.id = dre.GetInt32("ClipboardID");
					// Ordinal 2 is dateDatum in the select list (0 ClipboardID, 1 Nummer, 2
					// dateDatum), so this reads the same column as the name-based calls.
					c.Datum = dre.GetFenvitoDate(2);
					c.Betreff = dre.GetString("aBetreff");
					c.Bearbeiter = dre.GetInt32("BearbeiterID");
					c.Notiz = dre.GetString("aNotiz");
                    c.Private = dre.GetBoolean("bPrivat");
					cList.Add(c);
				}
			}
			using(DataReaderEx dre = dbConn.getResultReaderEx("Select ClipboardID, Nummer, dateDatum, BearbeiterID, aBetreff, aNotiz, bPrivat from clipboard where bPrivat = 0"))
			{
				while (dre.Read())
				{
					MyClipboard c = new MyClipboard();
					c.Nummer = dre.GetInt32("Nummer");
					c.id = dre.GetInt32("ClipboardID");
					c.Datum = dre.GetFenvitoDate(2);
					c.Betreff = dre.GetString("aBetreff");
					c.Bearbeiter = dre.GetInt32("BearbeiterID");
					c.Notiz = dre.GetString("aNotiz");
                    c.Private = dre.GetBoolean("bPrivat");
					cList.Add(c);
				}
			}
			
			return cList;
		}
		/// <summary>
		/// With bprivat true it returns only the given user's private rows; with false it returns
		/// the public rows of every editor.
		/// </summary>
		public ArrayList Load(User user, bool bprivat)
		{
			User = user;
			dbConn = User.Datenbankverbindung;
			ArrayList cList = new ArrayList();
            if( bprivat )
            {
    			using (DataReaderEx dre = dbConn.getResultReaderEx("Select ClipboardID, Nummer, dateDatum, BearbeiterID, aBetreff, aNotiz, bPrivat from clipboard where bPrivat=" + 1 + " and BearbeiterID=" + user.ID))
                {
                    while (dre.Read())
                    {
                        MyClipboard c = new MyClipboard();
                        c.Nummer = dre.GetInt32("Nummer");
                        c.id = dre.GetInt32("ClipboardID");
                        c.Datum = dre.GetFenvitoDate(2);
                        c.Betreff = dre.GetString("aBetreff");
                        c.Bearbeiter = dre.GetInt32("BearbeiterID");
                        c.Notiz = dre.GetString("aNotiz");
                        c.Private = dre.GetBoolean("bPrivat");
                        cList.Add(c);
                    }

                    return cList;
  			    }
            }
            else
            {
                // The try/finally below disposes the reader the same way the using block in the
                // other branch does.
                DataReaderEx dre = dbConn.getResultReaderEx("Select ClipboardID, Nummer, dateDatum, BearbeiterID, aBetreff, aNotiz, bPrivat from clipboard where bPrivat=" + 0);

                try
                {
                    while (dre.Read())
                    {
                        MyClipboard c = new MyClipboard();
                        c.Nummer = dre.GetInt32("Nummer");
                        c.id = dre.GetInt32("ClipboardID");
                        c.Datum = dre.GetFenvitoDate(2);
                        c.Betreff = dre.GetString("aBetreff");
                        c.Bearbeiter = dre.GetInt32("BearbeiterID");
                        c.Notiz = dre.GetString("aNotiz");
                        c.Private = dre.GetBoolean("bPrivat");
                        cList.Add(c);
                    }

                    return cList;
                }
                finally
                {
                    if (dre != null)
                    {
                        dre.Dispose();
                    }
                }
            }
		}
		/// <summary>
		/// Suche nach Betreff
		/// </summary>
		public ArrayList Load(User user, string betreff)
		{
			ArrayList cList = new ArrayList();
			User = user;
			dbConn = User.Datenbankverbindung;
			string escapedBetreff = DbTools.EscapeFullText(betreff);
			using (DataReaderEx dre = dbConn.getResultReaderEx("Select ClipboardID, Nummer, dateDatum, BearbeiterID, aBetreff, aNotiz, bPrivat from clipboard where (aBetreff LIKE '%"+escapedBetreff+"%' and bPrivat=0) or (aBetreff LIKE '%"+escapedBetreff+"%' and (bPrivat=1 and BearbeiterID=" + user.ID + "))"))
			{
				while (dre.Read())
				{
					MyClipboard c = new MyClipboard();
					c.Nummer = dre.GetInt32("Nummer");
					c.id= dre.GetInt32("ClipboardID");
					c.Datum = dre.GetFenvitoDate(2);
					c.Betreff = dre.GetString("aBetreff");
					c.Bearbeiter = dre.GetInt32("BearbeiterID");
					c.Notiz = dre.GetString("aNotiz");
                    c.Private = dre.GetBoolean("bPrivat");
					cList.Add(c);
				}
			}
			return cList;
		}
		/// <summary>
		/// Several rows can share a number, so the result can hold more than one entry: the public
		/// ones and the user's own private ones.
		/// </summary>
		public ArrayList Load(User user, int Nummer)
		{
			ArrayList cList = new ArrayList();
			User = user;
			dbConn = User.Datenbankverbindung;
			using (DataReaderEx dre = dbConn.getResultReaderEx("Select ClipboardID, Nummer, dateDatum, BearbeiterID, aBetreff, aNotiz, bPrivat from clipboard where (Nummer="+Nummer+" and bPrivat=1 and BearbeiterID="+user.ID+") or (Nummer="+Nummer+" and bPrivat=0)"))
			{
				while (dre.Read())
				{
					MyClipboard c = new MyClipboard();
					c.Nummer = dre.GetInt32("Nummer");
					c.id = dre.GetInt32("ClipboardID");
					c.Datum = dre.GetFenvitoDate(2);
					c.Betreff = dre.GetString("aBetreff");
					c.Bearbeiter = dre.GetInt32("BearbeiterID");
					c.Notiz = dre.GetString("aNotiz");
                    c.Private = dre.GetBoolean("bPrivat");
					cList.Add(c);
				}
			}
			return cList;
		}
		/// <summary>
		/// When id is another editor's ID, only that editor's public rows are returned; when it is
		/// the user's own ID, all of the user's rows are returned, private ones included.
		/// </summary>
		public ArrayList Load(User user, int id, bool suchen)
		{
			ArrayList cList = new ArrayList();
			User = user;
			dbConn = User.Datenbankverbindung;
			if(User.ID != id)
			{
				using (DataReaderEx dre = dbConn.getResultReaderEx("Select ClipboardID, Nummer, dateDatum, BearbeiterID, aBetreff, aNotiz, bPrivat from clipboard where (BearbeiterID="+id+" and bPrivat=0)"))
				{
					while (dre.Read())
					{
						MyClipboard c = new MyClipboard();
						c.Nummer = dre.GetInt32("Nummer");
						c.id = dre.GetInt32("ClipboardID");
						c.Datum = dre.GetFenvitoDate(2);
						c.Betreff = dre.GetString("aBetreff");
						c.Bearbeiter = dre.GetInt32("BearbeiterID");
						c.Notiz = dre.GetString("aNotiz");
                        c.Private = dre.GetBoolean("bPrivat");
						cList.Add(c);
					}
				}
			}
			else
			{
				using (DataReaderEx dre = dbConn.getResultReaderEx("Select ClipboardID, Nummer, dateDatum, BearbeiterID, aBetreff, aNotiz, bPrivat from clipboard where BearbeiterID="+id))
				{
					while (dre.Read())
					{
						MyClipboard c = new MyClipboard();
						c.Nummer = dre.GetInt32("Nummer");
						c.id = dre.GetInt32("ClipboardID");
						c.Datum = dre.GetFenvitoDate(2);
						c.Betreff = dre.GetString("aBetreff");
						c.Bearbeiter = dre.GetInt32("BearbeiterID");
						c.Notiz = dre.GetString("aNotiz");
                        c.Private = dre.GetBoolean("bPrivat");
						cList.Add(c);
					}
				}
			}
			 	return cList;
		}
		public ArrayList Load(User user, DateTime Datum)
		{
			ArrayList cList = new ArrayList();
			User = user;
			dbConn = User.Datenbankverbindung;

			// Builds a yyyy-MM-dd string by padding month and day with a leading zero below 10, so
			// month 3 becomes "03". The query then compares dateDatum with this text for equality.
			string da = "";
            da = Datum.Year.ToString() + "-";
			if(Datum.Month < 10)
			{
				da += "0" + Datum.Month.ToString() + "-";
			}
			else
			{
				da += Datum.Month.ToString() + "-";
			}
			if(Datum.Day < 10)
			{
				da += "0" + Datum.Day.ToString();
			}
			else
			{
				da += Datum.Day.ToString();
			}
			// "bPrivat=0 or BearbeiterID=user" covers every public row plus all of the user's own
			// rows, whether public or private.
			using (DataReaderEx dre = dbConn.getResultReaderEx("Select ClipboardID, Nummer, dateDatum, BearbeiterID, aBetreff, aNotiz, bPrivat from clipboard where dateDatum='" + da + "' and (bPrivat=0 or BearbeiterID=" + user.ID + ")"))
			{
				while (dre.Read())
				{
					MyClipboard c = new MyClipboard();
					c.Nummer = dre.GetInt32("Nummer");
					c.id = dre.GetInt32("ClipboardID");
					c.Datum = dre.GetFenvitoDate(2);
					c.Betreff = dre.GetString("aBetreff");
					c.Bearbeiter = dre.GetInt32("BearbeiterID");
					c.Notiz = dre.GetString("aNotiz");
                    c.Private = dre.GetBoolean("bPrivat");
					cList.Add(c);
				}
			}
			return cList;
		}

		/// <summary>
		/// Used by the load methods for each row; it binds to User.Current's connection and leaves
		/// User unset.
		/// </summary>
		public MyClipboard()
		{
			dbConn = User.Current.Datenbankverbindung;
		}

		#region "Dirty"
		
		public bool Modified
		{
			get { return this.modified; }
		}

		public void SetModified()
		{
			this.modified = true;
		}

        #endregion

        #region "IDatensatz"

        /// <summary>
        /// Asks for the next free Nummer in the clipboard table inside a transaction of its own,
        /// stores it in Nummer and returns it.
        /// </summary>
        public int Nummer_inc()
		{
			dbConn.BeginTransaction();
            Nummer = Benutzerverwaltung.User.Current.Datenbankverbindung.NextAvailableID("clipboard", "Nummer");
			dbConn.Commit();
			return Nummer;
		}

        /// <summary>
        /// Drops the text up to a newline and cuts the rest to 10 characters plus "...". Notes of
        /// 10 characters or fewer come back unchanged. The loop repeats until a newline is followed
        /// by a non-newline character, or the newline is the last character. Example: "A\nB\nHello
        /// world" drops "A\n" first, then finds "H" after the next newline, keeps "Hello world" (11
        /// chars) and returns "Hello worl...".
        /// </summary>
        private string create_Kurtztext(string note)
		{
			
			if (note.Length > 10)
			{
				bool clean = false;
				int find = 0;
				clean = false;
				string isto = "";

				while (!clean)
				{
					find = note.IndexOf("\n");
					if (find <= note.Length && find + 2 <= note.Length)
					{
						if (isto == "")
						{
							isto = note.Substring(find, 1);
						}
						else
						{
							isto = note.Substring(find + 1, 1);
						}

						if (isto != "\n")
						{
							clean = true;
							int msg_length = note.Length;
							msg_length = msg_length - find - 1;
							note = note.Substring(find + 1, msg_length);

							if (note.Length > 10)
							{
								msg_length = note.Length;
								msg_length = msg_length - find - 1;
								note = note.Substring(0, 10);
								note = note + "...";
							}
						}
						else
						{
							int msg_length = note.Length - find - 1;
							note = note.Substring(find + 1, msg_length);
						}
					}
					else
					{
						clean = true;
					}
				}
			}
			return note;
		}
		

		/// <summary>
		/// For new records Nummer_inc commits its own transaction before Save's transaction starts,
		/// so a failed insert does not roll back the number it drew. A missing Datum is set to the
		/// current time before the insert.
		/// </summary>
		public void Save()
		{
			if (isnew)
			{
				Nummer_inc();
			}
			dbConn.BeginTransaction();
			try
			{
				if( isnew )
				{
					if(Datum == null)
					{
						Datum = new FenvitoDate(DateTime.Now);
					}
					
                    // The insert returns the new ClipboardID into newid, so a later UPDATE on this
                    // object targets the inserted row.
                    newid = Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues_ID("clipboard",
                                       new Parameter("Nummer", Nummer),
                                       new Parameter("dateDatum", DbTools.DateTimeToDBValue(Datum.Date)),
                                       new Parameter("BearbeiterID", User.ID),
                                       new Parameter("aBetreff", Betreff),
                                       new Parameter("aNotiz", Notiz),
                                       new Parameter("bPrivat", Convert.ToInt16(Private)));
                }
				else
				{
                    // Betreff and Notiz pass through DbTools.EscapeFullText before they are placed
                    // in the quoted SQL text; Datum is inserted through its string form.
                    Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE clipboard SET dateDatum='" + Datum +
                                                                          "',aBetreff='" + DbTools.EscapeFullText(Betreff) +
                                                                          "',aNotiz='" + DbTools.EscapeFullText(Notiz) +
                                                                          "',bPrivat='" + Convert.ToInt16(Private) +
                                                                          "' Where ClipboardID = '" + (newid != 0 ? newid : id) + "'");
                }
			
				dbConn.Commit();
			}
			catch
			{
				dbConn.Rollback();
				throw;
			}
		}
		
		public void Delete()
		{
			try
			{
				dbConn.BeginTransaction();
				// The row is deleted through User.Current's connection while the transaction is
				// opened on dbConn.
				User.Current.Datenbankverbindung.DeleteRow("clipboard", "ClipboardID=" + delid);
				dbConn.Commit();

				// The flags change only after the commit succeeds; on an exception they keep their
				// previous values.
				this.modified = false;
				this.isnew = false;
				this.isdeleted = true;
			}
			catch (Exception e)
			{
				dbConn.Rollback();
				throw e;
			}
		}

		public bool IsDeleted
		{
			get { return this.isdeleted; }
		}

		/// <summary>
		/// Clears the modified and new flags but leaves isdeleted unchanged.
		/// </summary>
		public void Reject()
		{
			modified = false;
			isnew = false;
		}
        public int ID
        {
            get { return id; }
        }
		public bool IsNew
		{
			get { return isnew;}
			set { isnew = value;}
		}
		
		public void Set_New(bool New)
		{
			isnew = New;
		}
		#endregion

		#region "Properties"


        /// <summary>
        /// Both the getter and the setter pass the text through Converter.ConvertToRtfIfNot, so the
        /// value read back has gone through the same conversion whether it was set directly or
        /// loaded.
        /// </summary>
        public string Notiz
        {
            get { return Converter.ConvertToRtfIfNot(notiz); }
            set { notiz = Converter.ConvertToRtfIfNot(value); }
        }

		public string Betreff
		{
			get{return this.betreff;}
			set{this.betreff = value; }
		}

        public bool Private
        {
            get { return this.clipboardPrivate; }
            set{ this.clipboardPrivate = value; }
        }
		#endregion

	}

}
