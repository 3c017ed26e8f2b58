namespace Fenvito.Customizing
{
	/// <summary>
	/// ORM Klasse für das DynSynapse
	/// </summary>
	public class DynSynapse: WindowsControlLibrary.ILockableDatensatz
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
		public int DynSynapseID;

		/// <summary>
		/// 
		/// <br/><br/>
		/// <b>Datentyp: INT(10) UNSIGNED<br/>
		/// Attribute: NOT NULL UNSIGNED</b>
		/// </summary>
		public int TabIndex;

		/// <summary>
		/// 
		/// <br/><br/>
		/// <b>Datentyp: ENUM<br/>
		/// Attribute: NOT NULL</b>
		/// </summary>
		public bool bSynapseEnabled;

		/// <summary>
		/// Lock handle for this row. It is rebuilt on every Load, so it always refers to the
		/// current DynSynapseID.
		/// </summary>
		WindowsControlLibrary.DataRowLocker rowVersionInfo;

		WindowsControlLibrary.DataRowLocker CreateRowVersionInfo()
		{
			return new WindowsControlLibrary.DataRowLocker(this.user, "DynSynapse", "DynSynapseID", this.ID);
		}


		/// <summary>
		/// 
		/// <br/><br/>
		/// <b>Datentyp: VARCHAR(256)<br/>
		/// Attribute: NOT NULL</b>
		/// </summary>
		public string aModul = "Neu";

		/// <summary>
		/// 
		/// <br/><br/>
		/// <b>Datentyp: VARCHAR(256)<br/>
		/// Attribute: NOT NULL</b>
		/// </summary>
		public string aFormular = "";

		/// <summary>
		/// 
		/// <br/><br/>
		/// <b>Datentyp: VARCHAR(256)<br/>
		/// Attribute: NOT NULL</b>
		/// </summary>
		public string aKartei = "";

		/// <summary>
		/// 
		/// <br/><br/>
		/// <b>Datentyp: VARCHAR(256)<br/>
		/// Attribute: NOT NULL</b>
		/// </summary>
		public string aTyp = "";

		/// <summary>
		/// 
		/// <br/><br/>
		/// <b>Datentyp: VARCHAR(256)<br/>
		/// Attribute: NOT NULL</b>
		/// </summary>
		public string aDynControlModul = "";

		/// <summary>
		/// 
		/// <br/><br/>
		/// <b>Datentyp: VARCHAR(256)<br/>
		/// Attribute: NOT NULL</b>
		/// </summary>
		public string aDynControlPK = "";

		/// <summary>
		/// 
		/// <br/><br/>
		/// <b>Datentyp: VARCHAR(256)<br/>
		/// Attribute: NOT NULL</b>
		/// </summary>
		public string aDynControlDestination = "";

		/// <summary>
		/// 
		/// <br/><br/>
		/// <b>Datentyp: VARCHAR(256)<br/>
		/// Attribute: NOT NULL</b>
		/// </summary>
		public string aDynControlSource = "";

		/// <summary>
		/// 
		/// <br/><br/>
		/// <b>Datentyp: LargeVARCHAR(65535)<br/>
		/// Attribute: NOT NULL</b>
		/// </summary>
		public string aDynControlConfig = "";

		/// <summary>
		/// 
		/// <br/><br/>
		/// <b>Datentyp: VARCHAR(256)<br/>
		/// Attribute: NOT NULL</b>
		/// </summary>
		public string aPfad = "";

		/// <summary>
		/// 
		/// <br/><br/>
		/// <b>Datentyp: VARCHAR(256)<br/>
		/// Attribute: NOT NULL</b>
		/// </summary>
		public string aKlasse = "";

		/// <summary>
		/// 
		/// <br/><br/>
		/// <b>Datentyp: TEXT<br/>
		/// Attribute: NOT NULL</b>
		/// </summary>
		public string aBeschreibung = "";

		/// <summary>
		/// 
		/// <br/><br/>
		/// <b>Datentyp: VARCHAR(256)<br/>
		/// Attribute: NOT NULL</b>
		/// </summary>
		public string aBeschriftung = "";

		/// <summary>
		/// Konstruktor der eine neue Zeile in der Datenbank erstellt
		/// </summary>
		public DynSynapse(Benutzerverwaltung.User user)
		{
			// The row is inserted at once with only its ID, so the other columns keep their
			// database defaults until the first Save.
			try
			{
				this.user = user;
				this.dbConn = user.Datenbankverbindung;

				DynSynapseID = dbConn.NextAvailableID("DynSynapse", "DynSynapseID");
				dbConn.nonquery("insert into DynSynapse (DynSynapseID) values ("+DynSynapseID+")");
				rowVersionInfo = CreateRowVersionInfo();
				isnew = true;
				modified = true;
			
			}
			catch(System.Exception e)
			{
				// Rollback is called even though no transaction was begun here. If user is null,
				// dbConn is still null at this point and the rollback throws instead.
				dbConn.Rollback();
				// Rethrowing with "throw e" resets the stack trace to this line.
				throw e;
			}
		}

		/// <summary>
		/// Konstruktor der die Zeile mit der gegebenen ID aus der Datenbank lädt
		/// (gleichbedeutend mit "SELECT Spalte1, Spalte2 FROM Tabelle WHERE ID")
		/// </summary>
		public DynSynapse(Benutzerverwaltung.User user, int DynSynapseID)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;

			// The ID is set before Load, because Load builds its query from it.
			this.DynSynapseID = DynSynapseID;

			// Daten vom Server abrufen
			Load();

		}

		/// <summary>
		/// Kopiert die gegebene ID in diese neue
		/// </summary>
		public DynSynapse(DynSynapse aktDynSynapse): this(aktDynSynapse.user)
		{
			// The copy is a new row with a new ID. Every field except the ID is taken over, and
			// Save writes them at once, so the copy is no longer new.
			aModul = aktDynSynapse.aModul;
			aFormular = aktDynSynapse.aFormular;
			aKartei = aktDynSynapse.aKartei;
			aTyp = aktDynSynapse.aTyp;
			aDynControlModul = aktDynSynapse.aDynControlModul;
			aDynControlPK = aktDynSynapse.aDynControlPK;
			aDynControlDestination = aktDynSynapse.aDynControlDestination;
			aDynControlSource = aktDynSynapse.aDynControlSource;
			aDynControlConfig = aktDynSynapse.aDynControlConfig;
			TabIndex = aktDynSynapse.TabIndex;
			bSynapseEnabled = aktDynSynapse.bSynapseEnabled;
			aPfad = aktDynSynapse.aPfad;
			aKlasse = aktDynSynapse.aKlasse;
			aBeschreibung = aktDynSynapse.aBeschreibung;
			aBeschriftung = aktDynSynapse.aBeschriftung;
			Save();
		}

		/// <summary>
		/// läd die ORM Klasse anhand der ID
		/// </summary>
		void Load()
		{
	
			// The column order of this query must match the order of the ii++ reads below. A
			// column added or moved in only one place shifts every later field.
			System.Collections.IList rows = dbConn.getSingleRow("select aModul, aFormular, aKartei, aTyp, aDynControlModul, aDynControlPK, aDynControlDestination, aDynControlSource, aDynControlConfig, TabIndex, bSynapseEnabled, aPfad, aKlasse, aBeschreibung, aBeschriftung  from DynSynapse where DynSynapseID="+DynSynapseID);
			// A null result means no row has this ID.
			if(rows == null)
			{
				throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden",DynSynapseID));
			}

			int ii=0;
			aModul = rows[ii++].ToString();
			aFormular = rows[ii++].ToString();
			aKartei = rows[ii++].ToString();
			aTyp = rows[ii++].ToString();
			aDynControlModul = rows[ii++].ToString();
			aDynControlPK = rows[ii++].ToString();
			aDynControlDestination = rows[ii++].ToString();
			aDynControlSource = rows[ii++].ToString();
			aDynControlConfig = rows[ii++].ToString();
			TabIndex = System.Convert.ToInt32(rows[ii++]);
			// The flag is stored so that only the text "1" counts as true. Any other value,
			// including an empty one, reads as false.
			bSynapseEnabled = (rows[ii++].ToString()=="1");
			aPfad = rows[ii++].ToString();
			aKlasse = rows[ii++].ToString();
			aBeschreibung = rows[ii++].ToString();
			aBeschriftung = rows[ii++].ToString();
			// The lock handle is recreated after every load, including the reload in
			// QueryEditmode.
			rowVersionInfo = CreateRowVersionInfo();
		}

		#region ILockableDatensatz Members

		/// <summary>
		/// This is the key passed to the row locker.
		/// </summary>
		public int ID
		{
			get
			{
				return DynSynapseID;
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

		/// <summary>
		/// This is only set after a delete has been committed.
		/// </summary>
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
				// The update runs in its own transaction. On failure it is rolled back and the
				// flags stay unchanged.
				dbConn.BeginTransaction();
	

				// bSynapseEnabled is only written as set when both aPfad and aKlasse are
				// non-empty. Otherwise false is stored, while the field in memory keeps its value
				// until the next Load. TabIndex is sent as a quoted literal.
				dbConn.nonquery("update DynSynapse set  aModul='"+WindowsControlLibrary.DbTools.Escape(aModul)+"',aFormular='"+WindowsControlLibrary.DbTools.Escape(aFormular)+"',aKartei='"+WindowsControlLibrary.DbTools.Escape(aKartei)+"',aTyp='"+WindowsControlLibrary.DbTools.Escape(aTyp)+"',aDynControlModul='"+WindowsControlLibrary.DbTools.Escape(aDynControlModul)+"',aDynControlPK='"+WindowsControlLibrary.DbTools.Escape(aDynControlPK)+"',aDynControlDestination='"+WindowsControlLibrary.DbTools.Escape(aDynControlDestination)+"',aDynControlSource='"+WindowsControlLibrary.DbTools.Escape(aDynControlSource)+"',aDynControlConfig='"+WindowsControlLibrary.DbTools.Escape(aDynControlConfig)+"',TabIndex='"+TabIndex+"',bSynapseEnabled="+((aPfad != "" && aKlasse != "")?WindowsControlLibrary.DbTools.ValueToDBValue(bSynapseEnabled):WindowsControlLibrary.DbTools.ValueToDBValue(false))+",aPfad='"+WindowsControlLibrary.DbTools.Escape(aPfad)+"',aKlasse='"+WindowsControlLibrary.DbTools.Escape(aKlasse)+"',aBeschreibung='"+WindowsControlLibrary.DbTools.Escape(aBeschreibung)+"',aBeschriftung='"+WindowsControlLibrary.DbTools.Escape(aBeschriftung)+"' where DynSynapseID="+DynSynapseID);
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
			// The edit lock must be held before deleting. Its result is not checked, so a false
			// return does not stop the delete. An ApplicationException from a foreign lock does
			// stop it.
			this.QueryEditmode();
			try
			{
				dbConn.BeginTransaction();
				dbConn.nonquery("delete from DynSynapse where DynSynapseID="+DynSynapseID);
				dbConn.Commit();
				deleted = true;
			}
			catch(System.Exception)
			{
				dbConn.Rollback();
				// Any failure during the delete, whatever its cause, is reported as the record
				// still being in use.
				throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die DynSynapse kann nicht gelöscht werden sie wird bereits verwendet!"));
			}
		}

		/// <summary>
		/// falls der Datensatz neu ist wird er gelöscht
		/// </summary>
		public void Reject()
		{
			// A row that was never saved exists in the table only with its ID, so it is removed on
			// reject. Delete first asks for the edit lock.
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
				// Fields are reloaded only once the lock has been granted, so editing starts from
				// the stored state.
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
				// The lock is already held by someone else. That user's full name is put into the
				// message.
				throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die DynSynapse kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird",ex.User.VollName));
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
