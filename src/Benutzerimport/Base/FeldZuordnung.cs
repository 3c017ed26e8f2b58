/*
 * Keeps one field mapping row in sync with the Feldzuordnung table over the current user's
 * database connection. The row holds source and target field names and indices plus a script id.
 * Creating an object already writes a row: the parameterless constructor inserts the initial
 * values and marks the object new, and the copy constructor inserts the source's values under a
 * given script id. The int constructor only reads an existing row. Save writes the fields back by
 * primary key, Delete removes the row, and Reject removes it only while the object is still new.
 * Each of these writes runs in its own transaction, which is rolled back and rethrown on error.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Benutzerverwaltung;
using Schema = Fenvito.Dal.Schema;
using Fenvito.Dal;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace Benutzerimport.Base
{
	/// <summary>
	/// Zusammenfassung für bene_feldzuordnung.
	/// </summary>
	public class FeldZuordnung : IDatabaseRow, IDatensatz
	{
		#region Membervariablen
		// alle Daten die in der DB gespeichert werden
		
		string quellfeldnamen;
		string zielfeldnamen;
		bool zumlöschenmarkiert = false;
		/// <summary>
		/// Minus one means no column is chosen; the int constructor keeps these values when no row
		/// matches its key.
		/// </summary>
		int quellfeldindex=-1;
		int zielfeldindex=-1;
		/// <summary>
		/// It has a setter only and is never read back through a property; it reaches the database
		/// through Save and the copy constructor.
		/// </summary>
		int skriptid;
		#endregion

		#region Eigenschaften
		public bool ZumLöschenMarkiert
		{
			get
			{
				return zumlöschenmarkiert;
			}
			set
			{
				zumlöschenmarkiert = value;
			}
		}

		public string Quellfeldnamen
		{
			get
			{
				return quellfeldnamen;
			}
			set
			{
				quellfeldnamen=value;
			}
		}

		public string Zielfeldnamen
		{
			get
			{
				return zielfeldnamen;
			}
			set
			{
				zielfeldnamen=value;
			}
		}

		public int Quellfeldindex
		{
			get
			{
				return quellfeldindex;
			}
			set
			{
				quellfeldindex=value;
			}
		}

		public int Zielfeldindex
		{
			get
			{
				return zielfeldindex;
			}
			set
			{
				zielfeldindex=value;
			}
		}

        public int SkriptID
        {
            set { skriptid = value; }
        }
		#endregion
		
		#region Datenhaltende Variablen
		// verwaltet den id, IsNew und DatenVeraendert flag.
		private int feldzuordnungsid;
		/// <summary>
		/// SetModified is the only place that sets modified, and Save, Delete and Reject clear it.
		/// The parameterless constructor is the only place that sets isnew, and Save clears it.
		/// deleted is set once Delete has run its statement.
		/// </summary>
		private bool modified		= false;
		private bool isnew			= false;
		private bool deleted		= false;
		#endregion
		
		#region Konstruktoren

		/// <summary>
		/// The insert runs before any property can be set, so the new row gets -1 for both indices
		/// and the names' initial values. The returned key becomes ID.
		/// </summary>
		public FeldZuordnung()
		{
			// Transaktion starten.
			User.Current.Datenbankverbindung.BeginTransaction();
			try
			{
			// Datensatz in der Datenbank anlegen, der Datensatz ist dann leer
			// er enthaelt jedoch den Primaeschluessel
			feldzuordnungsid = User.Current.Datenbankverbindung.InsertValues_ID(
				Schema.Tables.Feldzuordnung.TableName,
				new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.Quellfeldindex.ColumnName,quellfeldindex),
				new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.aQuellfeldname.ColumnName, quellfeldnamen),
				new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.Zielfeldindex.ColumnName, zielfeldindex),
				new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.aZielfeldname.ColumnName, zielfeldnamen));
			// Transaktion beenden.
			User.Current.Datenbankverbindung.Commit();
			}
			catch
			{
				User.Current.Datenbankverbindung.Rollback();
				throw;
			}

			// This is set only after the commit, because a failed insert throws out of the
			// constructor. The flag lets Reject remove the row again.
			isnew = true;
		}

		/// <summary>
		/// Copies the four mapping values from copy and inserts them with skript_id as a new row.
		/// isnew stays false here, so Reject leaves this row in place.
		/// </summary>
		public FeldZuordnung(FeldZuordnung copy, int skript_id)
		{
			User.Current.Datenbankverbindung.BeginTransaction();
            skriptid = skript_id;

			quellfeldindex = copy.quellfeldindex;
			quellfeldnamen = copy.quellfeldnamen;
			zielfeldindex = copy.zielfeldindex;
			zielfeldnamen = copy.zielfeldnamen;
			try
			{


			feldzuordnungsid = User.Current.Datenbankverbindung.InsertValues_ID(
				Schema.Tables.Feldzuordnung.TableName,
				new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.Quellfeldindex.ColumnName,copy.quellfeldindex),
				new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.aQuellfeldname.ColumnName, copy.quellfeldnamen),
				new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.Zielfeldindex.ColumnName, copy.zielfeldindex),
				new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.aZielfeldname.ColumnName, copy.zielfeldnamen),
                new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.SkriptID.ColumnName, skript_id));
			User.Current.Datenbankverbindung.Commit();
			}
			catch
			{
				User.Current.Datenbankverbindung.Rollback();
				throw;
			}

		}

		/// <summary>
		/// Konstruktor, Daten werden aus der Datenbank geholt
		/// </summary>
		/// <param name="id"></param>
		public FeldZuordnung(int id)
		{
			// Reads the row with the given key. If none matches, the loop body never runs, the
			// fields keep their defaults and ID stays 0.
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM FELDZUORDNUNG WHERE "+Fenvito.Dal.Schema.Tables.Feldzuordnung.PrimaryKey.ColumnName+" ="+id))
			{
				while(rd.Read())
				{
					zielfeldindex=rd.GetInt32(Fenvito.Dal.Schema.Tables.Feldzuordnung.Zielfeldindex.ColumnName);
					zielfeldnamen=rd.GetString(Fenvito.Dal.Schema.Tables.Feldzuordnung.aZielfeldname.ColumnName);
					quellfeldindex=rd.GetInt32(Fenvito.Dal.Schema.Tables.Feldzuordnung.Quellfeldindex.ColumnName);
					quellfeldnamen=rd.GetString(Fenvito.Dal.Schema.Tables.Feldzuordnung.aQuellfeldname.ColumnName);
					feldzuordnungsid=rd.GetInt32(Fenvito.Dal.Schema.Tables.Feldzuordnung.PrimaryKey.ColumnName);
					skriptid=rd.GetInt32(Fenvito.Dal.Schema.Tables.Feldzuordnung.SkriptID.ColumnName);
				}
			}
		}
		#endregion
		#region IDatensatz Member

		/// <summary>
		/// Die id in der Datenbank
		/// </summary>
		public int ID
		{
			get
			{
				return feldzuordnungsid;
			}
		}

		/// <summary>
		/// speichert die Daten in der Datenbank
		/// </summary>
		public void Save()
		{

			try
			{

				
				User.Current.Datenbankverbindung.BeginTransaction();

				// All five columns are rewritten in one update, whether or not Modified is set,
				// using the key taken from ID.
				User.Current.Datenbankverbindung.UpdateValues(Schema.Tables.Feldzuordnung.TableName,
					Schema.Tables.Feldzuordnung.PrimaryKey.ColumnName +"="+ feldzuordnungsid,
					new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.Quellfeldindex.ColumnName,quellfeldindex),
					new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.aQuellfeldname.ColumnName, quellfeldnamen),
					new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.Zielfeldindex.ColumnName, zielfeldindex),
					new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.aZielfeldname.ColumnName, zielfeldnamen),
                    new Parameter(Fenvito.Dal.Schema.Tables.Feldzuordnung.SkriptID.ColumnName, skriptid));

				modified = false;
				isnew = false;

				User.Current.Datenbankverbindung.Commit();
			}
			catch(Exception ex)
			{
				User.Current.Datenbankverbindung.Rollback();
				// The original error is kept as the inner exception under a translated message.
				throw new ApplicationException(Sprachtools.Translate("Die Feldzuordnung konnte nicht gespeichert werden"),ex);
			}
		}

		/// <summary>
		/// Löscht einen DSatz
		/// </summary>
		public void Delete()
		{
			// beim Löschen einer Feldzuordnung wird der der Datensatz unwiderruflich
			// gelöscht.
			try
			{
				User.Current.Datenbankverbindung.BeginTransaction();

				// The row is removed permanently. Any error is rolled back; only a constraint
				// error is reported as such, and deleted stays false in that case.
				User.Current.Datenbankverbindung.nonquery("Delete from Feldzuordnung where FeldzuordnungsID=" + feldzuordnungsid);

				deleted = true;
				modified = false;

				User.Current.Datenbankverbindung.Commit();
			}
			catch(FenvitoConstraintException)
			{
				User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Die Feldzuordnung konnte nicht gelöscht werden"));
			}
			catch
			{
				User.Current.Datenbankverbindung.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Undoes a new, unsaved object by deleting its row. For loaded, copied or saved objects it
		/// writes nothing and only clears the modified flag.
		/// </summary>
		public void Reject()
		{
			if(isnew == true)
				Delete();
			modified = false;
		}

		/// <summary>
		/// Flag gibt an, ob der DSatz schon in der Datenbank existiert
		/// </summary>
		public bool IsNew
		{
			get
			{
				return isnew;
			}
		}

		public bool Deleted
		{
			get
			{
				return deleted;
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
		/// The property setters do not touch modified, so callers must call this after a change for
		/// Modified to report it.
		/// </summary>
		public void SetModified()
		{
			modified = true;
		}

		#endregion

	}


}
