using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using Fenvito.Globalization;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace DatevModul
{
	/// <summary>
	/// Eine Klasse, die die einzelnen Datevstammdaten zu Kunden und Lieferanten bzw. Konten repräsentiert.
	/// </summary>
	public class DatevStammdaten : ILockableDatensatz
	{
		#region Instanzvariablen

		int id;
		long kz;
		string kzBezeichnung;
		string wert;
		DatevSchema typ;
		bool ausgelagert;
		Benutzerverwaltung.User user;
		DB_Connection dbConn;
		/// <summary>
		/// Ist True, wenn der Datensatz neu ist
		/// </summary>
		bool isNew;
		/// <summary>
		/// Ist True wenn der Datensatz verändert wurde aber noch nicht gespeichert
		/// </summary>
		bool isModified;
		bool isDeleted;
		DataRowLocker rowVersionInfo;

		#endregion

		#region Instanzeigenschaften

		/// <summary>
		/// Gibt den Primärschlüssel des Datensatzes zurück (ReadOnly)
		/// </summary>
		public int ID
		{
			get { return id; }
		}

		public long Kennzeichen
		{
			get { return kz; }
			set { kz = value; }
		}

		public string KennzeichenBezeichnung
		{
			get { return kzBezeichnung; }
			set { kzBezeichnung = value; }
		}

		public string Wert
		{
			get { return wert; }
			set { wert = value; }
		}

		/// <summary>
		/// Gibt an ob der Datensatz neu ist, bzw. neu angelegt wurde aber noch nicht gespeichert wurde.(ReadOnly)
		/// </summary>
		public bool IsNew
		{
			get { return isNew; }
		}

		/// <summary>
		/// Gibt an ob der Datensatz gelöscht wurde.
		/// </summary>
		public bool IsDeleted
		{
			get { return isDeleted; }
		}

		/// <summary>
		/// Gibt an ob der Datensatz verändert wurde aber noch nicht gespeichert wurde.
		/// </summary>
		public bool Modified
		{
			get { return isModified; }
		}

		public DatevSchema Typ
		{
			get { return typ; }
			set { typ = value; }
		}

		public bool Ausgelagert
		{
			get { return ausgelagert; }
			set { ausgelagert = value; }
		}

		#endregion

		#region Konstruktoren

		/// <summary>
		/// Erstellt einen neuen Datevstammdatensatz
		/// </summary>
		/// <param name="Typ">Der Datentyp des Datensatzes</param>
		public DatevStammdaten(DatevSchema Typ)
		{
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
			typ = Typ;
			// A new record counts as modified from the start, so it shows as unsaved until Save
			// succeeds.
			isNew = true;
			isModified = true;
		}

		/// <summary>
		/// Erstellt einen Datensatz welcher bereits in der Datenbank existiert anhand seiner DatenbankID.
		/// </summary>
		/// <param name="id">Die DatenbankID des Datensatzes</param>
		public DatevStammdaten(int id)
		{
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
			this.id = id;
			// The locker is created here for records that already exist. New records have none
			// until their first Save, which is why LeaveEditmode checks for null.
			rowVersionInfo = CreateDataRowLocker();

			// Load throws an ApplicationException when no row has this ID, so this constructor
			// never returns a record that is missing from the database.
			Load();
		}
		#endregion

		#region Instanzmethoden

		/// <summary>
		/// Speichert den Datensatz
		/// </summary>
		public void Save()
		{
			try
			{
				Parameter[] para = {new Parameter("Kennzeichen",kz),
														new Parameter("aKennzeichenBezeichnung", kzBezeichnung),
														new Parameter("aWert", wert),
														new Parameter("bAusgelagert", ausgelagert),
														new Parameter("eDatenTyp", typ)};
				if (isNew)
				{
					id = dbConn.InsertValues_ID("DatevStammdaten", para);
					rowVersionInfo = CreateDataRowLocker();
				}
				else
				{
					dbConn.UpdateValues("DatevStammdaten", "DatevStammdatenID=" + id, para);
				}
				// After the first insert the returned ID is kept and isNew is cleared, so later
				// calls update that same row instead of inserting again.
				isNew = false;
				isModified = false;

			}
			catch (Exception ex)
			{

				// Only the message is passed on; the original exception type and its stack trace
				// are not kept.
				throw new ApplicationException(ex.Message);
			}
		}

		public void Save_Ausgelagert()
		{
			try
			{
				if (isNew)
				{
					// A record that was never stored needs a full insert, because this method only
					// writes the bAusgelagert column.
					Save();
					return;
				}
				Parameter[] para ={
															new Parameter("bAusgelagert", ausgelagert)};
				dbConn.UpdateValues("DatevStammdaten", "DatevStammdatenID=" + id, para);
				isModified = false;
			}
			catch (Exception e)
			{

				throw new ApplicationException(e.Message);
			}
		}

		/// <summary>
		/// Löscht den Datensatz aus der Datenbank
		/// </summary>
		/// <exception cref="ApplicationException"/>
		public void Delete()
		{
			try
			{
				// Taking the lock also reloads the row. Any failure here or in the delete,
				// including a lock held by another user, is reported with the single "still in
				// use" message.
				QueryEditmode();
				dbConn.DeleteRow("DatevStammdaten", "DatevStammdatenID=" + id);
				LeaveEditmode();
				isDeleted = true;
				isModified = false;
			}
			catch (Exception)
			{

				throw new ApplicationException(Sprachtools.Translate("Diese Datevstammdaten können nicht gelöscht werden da sie noch verwendet werden."));
			}
		}

		/// <summary>
		/// Setzt den Zustand Verändert zurück und beendet den Editierungsmodus.
		/// </summary>
		public void Reject()
		{
			isModified = false;
			LeaveEditmode();
		}

		/// <summary>
		/// Setzt den Datensatz auf den Zustand Verändert
		/// </summary>
		public void SetModified()
		{
			isModified = true;
		}

		#region Pflichtfelder

		/// <summary>
		/// Ermittelt ob die zwingenden Felder eines Datensatzes befüllt wurden.
		/// </summary>
		public static bool PflichtFelderPrüfen(DatevStammdaten stamm)
		{
			// The Kennzeichen must be positive, so zero and negative values fail the check.
			if (stamm.Kennzeichen <= 0)
			{
				return false;
			}
			// Only the empty string is rejected here; a Wert made of spaces passes.
			if (stamm.Wert == "")
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Prüft die Feldlängen eines Datensatzes und gibt gegebenenfalls einen Hinweistext zurück.
		/// </summary>
		/// <param name="stamm"></param>
		/// <returns>Der Hinweistext, oder ein leerer String wenn alle Felder passen.</returns>
		public static string FelderLängenPrüfen(DatevStammdaten stamm)
		{
			string ret = "";


			if (stamm.typ == DatevSchema.StammDebKred)
			{
				long lval = stamm.Kennzeichen;

				// The length is counted on the decimal text, so 1234 gives 4 characters and is too
				// long. A minus sign also counts, so -12 gives 3 characters.
				if (lval.ToString().Length > 3)
				{
					ret += "\nDas Kennzechen ist zu lang (max. 3 - stellig).";
				}

				if (stamm.Wert.ToString().Length > 40)
				{
					ret += "\nDer Wert ist zu lang (max. 40 - stellig).";
				}
			}
			else
			{
				// Account numbers may have up to 9 characters, so 999999999 passes and 1000000000
				// does not.
				if (stamm.Kennzeichen.ToString().Length > 9)
				{
					ret += "\nDie Kontonummer ist zu lang (max. 9 - stellig).";
				}

				if (stamm.Wert.ToString().Length > 40)
				{
					ret += "\nDie Kontobeschriftung ist zu lang (max. 40 - stellig).";
				}
			}

			// The closing hint about truncation and the question are added only when at least one
			// warning exists. An empty result means every field fits.
			if (ret != "")
			{
				ret += "\n\nEin zu großer Inhalt wird auf Feldlänge gekürzt;\nNumerische Felder werden links abgeschnitten, alphanumerische Felder werden rechts abgesschnitten.\n\nWollen Sie trotzdem speichern?";
			}

			return ret;
		}
		#endregion

		#region ILockableDatenbank Member

		/// <summary>
		/// Versucht den Datensatz in den Editierungsmodus zu setzen und lädt dabei die Datenwerte neu aus der Datenbank.
		/// </summary>
		/// <exception cref="ApplicationException">Diese Stammdaten können nicht bearbeitet werden da sie bereits von {0} bearbeitet werden.</exception>
		public bool QueryEditmode()
		{
			try
			{
				if (rowVersionInfo.QueryEditmode())
				{
					// Reloading after the lock is granted makes editing start from the current
					// database values. Unsaved in-memory changes are overwritten.
					Load();
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (EditmodeFailedException e)
			{
				throw new ApplicationException(Sprachtools.Translate("Diese Stammdaten können nicht bearbeitet werden da sie bereits von {0} bearbeitet werden.", e.User.VollName));
			}
		}

		/// <summary>
		/// Gibt an ob sich der Datensatz im Editierungsmodus befindet
		/// </summary>
		public bool Editiermodus
		{
			get { return rowVersionInfo.Editiermodus; }
		}

		/// <summary>
		/// Beendet den Editierungsmodus
		/// </summary>
		public void LeaveEditmode()
		{
			if (this.rowVersionInfo != null)
			{
				rowVersionInfo.LeaveEditmode();
			}
		}

		/// <summary>
		/// The lock is keyed on the table name, the key column and this record's ID, so it covers
		/// exactly one row.
		/// </summary>
		DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(user, "DatevStammdaten", "DatevStammdatenID", id);
		}

		#endregion

		
		#endregion

		#region Laden

		/// <summary>
		/// Lädt den Datensatz anhand seiner ID aus der Datenbank.
		/// </summary>
		/// <exception cref="ApplicationException">Die Datevstammdaten konnten nicht gefunden werden</exception>
		void Load()
		{
			string command = "SELECT * FROM DatevStammdaten WHERE DatevStammdatenID=" + id;
			using (IDataReaderEx reader = dbConn.getResultReaderEx(command))
			{
				if (!reader.Read())
				{
					throw new ApplicationException(Sprachtools.Translate("Die gewünschten Datevstammdaten konnten nicht gefunden werden."));
				}

				kz = reader.GetInt64("Kennzeichen");
				// The stored integer is mapped back to a DatevSchema through GetByID, so it must
				// match an ID that DatevSchema knows.
				typ = DatevSchema.GetByID(reader.GetInt32("eDatenTyp"));
				wert = reader.GetString("aWert");

				ausgelagert = reader.GetBoolean("bAusgelagert");
				kzBezeichnung = reader.GetString("aKennzeichenBezeichnung");
			}
		}
		#endregion
	}
}
