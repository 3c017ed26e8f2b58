namespace Fenvito.Customizing
{
	/// <summary>
	/// ORM Klasse für das DynMenu
	/// </summary>
	public class DynMenu: WindowsControlLibrary.ILockableDatensatz
	{
		/// <summary>
		/// Every query in this class goes through this connection, which is taken from the user
		/// passed to the constructor.
		/// </summary>
		private WindowsControlLibrary.DB_Connection dbConn;
		private Benutzerverwaltung.User user;
		private bool isnew;
		private bool deleted;
		private bool modified;

		/// <summary>
		/// Referenzfeld für eine einfache Identifikation in der Datenbank
		/// <br/><br/>
		/// <b>Datentyp: INT(10) UNSIGNED<br/>
		/// Attribute: NOT NULL UNSIGNED AUTO_INCREMENT</b>
		/// </summary>
		public int DynMenuID;

		WindowsControlLibrary.DataRowLocker rowVersionInfo;

		WindowsControlLibrary.DataRowLocker CreateRowVersionInfo()
		{
			return new WindowsControlLibrary.DataRowLocker(this.user, "DynMenu", "DynMenuID", this.ID);
		}


		/// <summary>
		/// 
		/// <br/><br/>
		/// <b>Datentyp: VARCHAR(256)<br/>
		/// Attribute: NOT NULL</b>
		/// </summary>
		public string aMenuPath = "";

		/// <summary>
		/// 
		/// <br/><br/>
		/// <b>Datentyp: TINYINT(1)<br/>
		/// Attribute: NOT NULL</b>
		/// </summary>
		public bool bAlignment = true;

		/// <summary>
		/// 
		/// <br/><br/>
		/// <b>Datentyp: VARCHAR(256)<br/>
		/// Attribute: NOT NULL</b>
		/// </summary>
		public string aText = "Neu";

		/// <summary>
		/// 
		/// <br/><br/>
		/// <b>Datentyp: VARCHAR(256)<br/>
		/// Attribute: NOT NULL</b>
		/// </summary>
		public string aDll = "";

		/// <summary>
		/// 
		/// <br/><br/>
		/// <b>Datentyp: VARCHAR(256)<br/>
		/// Attribute: NOT NULL</b>
		/// </summary>
		public string aClass = "";


		/// <summary>
		/// Konstruktor der eine neue Zeile in der Datenbank erstellt
		/// </summary>
		public DynMenu(Benutzerverwaltung.User user)
		{
			// The row is inserted at once with only its ID, so the other columns keep their
			// database defaults until the first Save.
			try
			{
				this.user = user;
				this.dbConn = user.Datenbankverbindung;

				DynMenuID = dbConn.NextAvailableID("DynMenu", "DynMenuID");
				dbConn.nonquery("insert into DynMenu (DynMenuID) values ("+DynMenuID+")");
				rowVersionInfo = CreateRowVersionInfo();
				isnew = true;
				modified = true;
			
			}
			catch(System.Exception e)
			{
				// Rollback is called even though no transaction was begun here. If user is null,
				// dbConn is still null at this point and the rollback throws instead.
				dbConn.Rollback();
				throw e;
			}
		}

		/// <summary>
		/// Konstruktor der die Zeile mit der gegebenen ID aus der Datenbank lädt
		/// (gleichbedeutend mit "SELECT Spalte1, Spalte2 FROM Tabelle WHERE ID")
		/// </summary>
		public DynMenu(Benutzerverwaltung.User user, int DynMenuID)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;

			this.DynMenuID = DynMenuID;

			// Daten vom Server abrufen
			Load();

		}

		/// <summary>
		/// Kopiert die gegebene ID in diese neue
		/// </summary>
		public DynMenu(DynMenu aktDynMenu): this(aktDynMenu.user)
		{
			// The copy is a new row with a new ID. All fields are taken over, and Save writes them
			// at once.
			aMenuPath = aktDynMenu.aMenuPath;
			bAlignment = aktDynMenu.bAlignment;
			aText = aktDynMenu.aText;
			aDll = aktDynMenu.aDll;
			aClass = aktDynMenu.aClass;
			Save();
		}

		/// <summary>
		/// läd die ORM Klasse anhand der ID
		/// </summary>
		void Load()
		{
	
			// bAlignment is stored in the column bUnderneath. The indexes used below depend on the
			// column order of this query.
			System.Collections.IList rows = dbConn.getSingleRow("select aMenuPath, bUnderneath, aText, aDll, aClass from DynMenu where DynMenuID="+DynMenuID);
			if(rows == null)
			{
				throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden",DynMenuID));
			}

			aMenuPath = rows[0].ToString();
			// Only the text "1" counts as true.
			bAlignment = (rows[1].ToString()=="1");
			aText = rows[2].ToString();
			aDll = rows[3].ToString();
			aClass = rows[4].ToString();
			// The lock handle is recreated after every load, so it always refers to the current
			// DynMenuID.
			rowVersionInfo = CreateRowVersionInfo();
		}

		#region ILockableDatensatz Members

		public int ID
		{
			get
			{
				return DynMenuID;
			}
		}

		public bool IsNew
		{
			get
			{
				return isnew;
			}
		}


		public bool Modified
		{
			get
			{
				return modified;
			}
		}

		/// <summary>
		/// Benutzerdefinierte Modifikationen müssen dieser Funktion mitgeteilt werden.
		/// </summary>
		public void SetModified()
		{
			modified = true;
		}

		public bool Deleted
		{
			get
			{
				return deleted;
			}
		}

		/// <summary>
		/// Daten in die Datenbank schreiben
		/// </summary>
		public void Save()
		{
			try
			{
				dbConn.BeginTransaction();
				// bAlignment is written to bUnderneath as 1 or 0, which is the same mapping Load
				// reads back.
				dbConn.nonquery("update DynMenu set  aMenuPath='"+WindowsControlLibrary.DbTools.Escape(aMenuPath)+"',bUnderneath="+(bAlignment?"1":0.ToString())+",aText='"+WindowsControlLibrary.DbTools.Escape(aText)+"',aDll='"+WindowsControlLibrary.DbTools.Escape(aDll)+"',aClass='"+WindowsControlLibrary.DbTools.Escape(aClass)+"' where DynMenuID="+DynMenuID);
				dbConn.Commit();
				// The flags are cleared only after the commit has succeeded.
				isnew = false;	
				modified = false;
			}
			catch(System.Exception e)
			{
				this.dbConn.Rollback();
				throw e;
			}
		}

		public void Delete()
		{
			// The edit lock is requested first. A false return does not stop the delete, but an
			// exception from a foreign lock does.
			this.QueryEditmode();
			try
			{
				dbConn.BeginTransaction();
				dbConn.nonquery("delete from DynMenu where DynMenuID="+DynMenuID);
				dbConn.Commit();
				deleted = true;
			}
			catch(System.Exception)
			{
				dbConn.Rollback();
				// Any failure during the delete is reported as the entry still being in use.
				throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die Synapse kann nicht gelöscht werden sie wird bereits verwendet!"));
			}
		}

		/// <summary>
		/// falls der Datensatz neu ist wird er gelöscht
		/// </summary>
		public void Reject()
		{
			// A row that was never saved would otherwise remain with only its ID and default
			// values.
			if(isnew)
				Delete();
			modified = false;
		}

		/// <summary>
		/// Fordert den Editiermodus für dieses Element an und setzt (falls noch nicht vorhanden) die veränderlichen
		/// Daten dieses Objekts neu
		/// </summary>
		/// <exception cref="System.ApplicationException">Der Editiermodus konnte nicht erlangt werden</exception>
		public bool QueryEditmode()
		{
			try
			{
				// Fields are reloaded only after the lock has been granted.
				if(rowVersionInfo.QueryEditmode())
				{
					Load();
					return true;
				}
				else
					return false;
			}
			catch(WindowsControlLibrary.EditmodeFailedException ex) // Bestätigt wurde nicht
			{
				throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die Synapse kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird",ex.User.VollName));
			}

		}


		/// <summary>
		/// Gibt den Editiermodus wieder frei
		/// </summary>
		public void LeaveEditmode()
		{
			rowVersionInfo.LeaveEditmode();
		}

		/// <summary>
		/// Gibt zurück, ob der Datensatz im Bearbeitungsmodus ist
		/// </summary>
		/// <remarks>kann nur true sein, wenn vorher QueryEditmode aufgerufen (und true zurückgegeben) wurde</remarks>
		public bool Editiermodus
		{
			get
			{
				return rowVersionInfo.Editiermodus;
			}

		}

		#endregion
		
	}



}
