/*
 * Maps one row of the Fehlzeitarten table to an object with a name, remarks and two flags. The
 * public constructor taking only a User inserts a new row at once, while the other public
 * constructors read an existing row by ID or by name. Save writes the four fields back, and Delete
 * removes the row, each in its own transaction on the user's connection. AlleLaden builds one
 * object per row, and CheckFArtName tests whether a name is free for this record.
 */
using System;
using System.Collections;
using Benutzerverwaltung;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PersonalModul
{
	public class Fehlzeitart
	{
		/// <summary>
		/// Primary key of the row; Save and Delete use it to find the record.
		/// </summary>
		internal int fehlzeitartID;
		public bool Entschuldigt;
		public bool Bezahlt;
		public string Bemerkungen;
		public string Name;
		private User user;
		private DB_Connection dbConn;

		#region Konstruktoren
		// Objekt erstellen und in DB schreiben
		public Fehlzeitart(User usr)
		{
			this.user = usr;
			this.dbConn = user.Datenbankverbindung;
			// The inserted row holds only the key, so the other columns keep their defaults until
			// Save runs.
			this.InsertNew();
		}

		/// <summary>
		/// Takes the connection from User.Current and neither reads nor writes the database, so the
		/// ID stays 0 until set.
		/// </summary>
		internal Fehlzeitart()
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
		}

		// Bestehendes Objekt laden
		public Fehlzeitart (User usr, int id)
		{
			user = usr;
			dbConn = user.Datenbankverbindung;
			fehlzeitartID = id;
			try
			{
				using (IDataReaderEx reader = dbConn.getResultReaderEx("select * from Fehlzeitarten f where f.FArtID=?",
					new Parameter ("FArtID",fehlzeitartID)))
				{
					// This exception is caught below and replaced by the general load error, so
					// callers never see this message.
					if (!reader.Read())
						throw new ApplicationException (Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
					this.Name = reader["aName"] as string;
					this.Bemerkungen = reader["aBemerkungen"] as string;
					this.Entschuldigt = reader.GetBoolean ("bEntschuldigt");
					this.Bezahlt = reader.GetBoolean("bBezahlt");
				}
			}
			catch (Exception)
			{
				throw new ApplicationException (Sprachtools.Translate("Fehler beim Laden der Fehlzeitart #{0} aufgetreten.",this.fehlzeitartID));
			}
		}

		// Bestehendes Objekt anhand des Namens laden
		public Fehlzeitart (User usr, string name)
		{
			user = usr;
			dbConn = user.Datenbankverbindung;
			this.Name = name;
			try
			{
				using (IDataReaderEx reader = dbConn.getResultReaderEx ("select * from Fehlzeitarten f where f.aName=?",
					new Parameter ("aName",this.Name)))
				{
					if (!reader.Read())
						throw new ApplicationException (Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
					fehlzeitartID = DB_Connection.DBToInt (reader["FArtID"]);
					this.Bemerkungen = reader["aBemerkungen"] as string;
					this.Entschuldigt = reader.GetBoolean ("bEntschuldigt");
					this.Bezahlt = reader.GetBoolean("bBezahlt");	
				}
			}
			catch (Exception)
			{
				// When the name is not found the ID was never read, so this message shows #0.
				throw new ApplicationException (Sprachtools.Translate("Fehler beim Laden der Fehlzeitart #{0} aufgetreten.",this.fehlzeitartID));
			}
		}
		#endregion

		public int ID
		{
			get
			{
				return this.fehlzeitartID;
			}
		}

		#region DB-Methoden
		private void InsertNew ()
		{
			try
			{
				this.dbConn.BeginTransaction ();
				// Asking for the next ID inside the transaction keeps the lookup and the insert
				// together.
				this.fehlzeitartID = dbConn.NextAvailableID("Fehlzeitarten","FArtID");
				this.dbConn.InsertValues("Fehlzeitarten",
										 new Parameter ("FArtID",this.fehlzeitartID));
				this.dbConn.Commit ();
			}
			catch (Exception)
			{
				// Errors are passed on to the caller after rollback; the ID may already be set.
				this.dbConn.Rollback ();
				throw;
			}
		}

		public void Save ()
		{
			try
			{
				this.dbConn.BeginTransaction ();
				// The row filter is built from the integer ID; the changed values go in as
				// parameters.
				this.dbConn.UpdateValues ("Fehlzeitarten","FArtID="+this.fehlzeitartID,
					new Parameter ("aName",this.Name),
					new Parameter ("aBemerkungen",this.Bemerkungen),
					new Parameter ("bBezahlt",this.Bezahlt),
					new Parameter ("bEntschuldigt",this.Entschuldigt));
				dbConn.Commit ();
			}
			catch (Exception)
			{
				// A failed update is rolled back and rethrown; the object keeps its unsaved values.
				dbConn.Rollback ();
				throw;
			}
		}

		public void Delete()
		{
			try
			{
				this.dbConn.BeginTransaction();
				this.dbConn.nonquery("delete from Fehlzeitarten where FArtID=?",
					new Parameter ("FArtID",this.fehlzeitartID));
				this.dbConn.Commit();
			}
			catch (Exception)
			{
				this.dbConn.Rollback();
				throw;
			}
		}
		#endregion

		#region Global-Methoden
		public static IList AlleLaden()
		{
			IList Fehlzeitarten = new ArrayList ();
			IList IDs = User.Current.Datenbankverbindung.getSingleColumn 
				("select FArtID from Fehlzeitarten");
			// The IDs arrive as strings and are parsed, then each object runs its own select, so n
			// rows cost n+1 queries.
			foreach (string id in IDs)
			{
				Fehlzeitart fzrt = new Fehlzeitart (User.Current,int.Parse(id));
				Fehlzeitarten.Add (fzrt);
			}
			return Fehlzeitarten;
		}
		#endregion

		/// <summary>
		/// Returns true if no row has this name or if any row holding it is this one. Example: name
		/// held by IDs 3 and 7, this ID 7 gives true, this ID 5 gives false.
		/// </summary>
		public bool CheckFArtName (string name)
		{
			bool Vorhanden = false;
			IList IDs = dbConn.getSingleColumn ("select FArtID from Fehlzeitarten where aName=?",new Parameter("aName",name));
			if (IDs.Count == 0)
				return true;
			foreach (string id in IDs)
			{
				if (this.fehlzeitartID == int.Parse (id))
					Vorhanden = true;
			}
			return Vorhanden;
		}
	}
}
