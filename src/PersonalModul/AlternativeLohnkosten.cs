using System;
using WindowsControlLibrary;
using System.Data;
using Data = WindowsControlLibrary.Data;

namespace PersonalModul
{
	/// <summary>
	/// Summary description for AlternativeLohnkosten.
	/// </summary>
	public class AlternativeLohnkosten
	{
		/// <summary>
		/// Set only by the constructor that takes a table; Save and LohnkostenTabelle rely on it.
		/// </summary>
		private Data.FenvitoDataTable lohnkostenTabelle;
		private Benutzerverwaltung.User user;
		private DB_Connection dbConn;

		/// <summary>
		/// Konstruktor.
		/// </summary>
		public AlternativeLohnkosten()
		{
			// The connection comes from the user logged in at construction time. Save later runs
			// on this connection even if the current user changes.
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
		}

		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="lohnkostenTabelle">lohnkosten Tabelle</param>
		public AlternativeLohnkosten(Data.FenvitoDataTable lohnkostenTabelle)
		{
			this.lohnkostenTabelle = lohnkostenTabelle;
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
		}

		/// <summary>
		/// Speichert die Änderungen an der Tabelle
		/// </summary>
		public void Save()
		{
			// Update runs inside one transaction, so the rows are either all written or none are.
			try
			{
				dbConn.BeginTransaction();
				lohnkostenTabelle.Update(true);
				dbConn.Commit();
			}
			catch(FenvitoDuplicateEntryException ex)
			{
                dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
			catch(Exception)
			{
				dbConn.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Lohnkosten Tabelle
		/// </summary>
		public Data.FenvitoDataTable LohnkostenTabelle{get {return lohnkostenTabelle;}}

		/// <summary>
		/// Ermittelt die Alternativen Lohnkosten einer Person
		/// </summary>
		/// <param name="personal">Person</param>
		/// <returns>Alternative Lohnkosten</returns>
		public static Data.FenvitoDataTable GetAlternativeLohnkosten(Personal personal)
		{
			// The column list must match the alternativeLohnkosten table. "ALohnkostenID" below is
			// the key column Update uses.
			Data.ColumnDescriptor[] descriptor = 
				new Data.ColumnDescriptor[]{
											   new Data.ColumnDescriptor("aLohnkostenID", "int"),
											   new Data.ColumnDescriptor("fpLohnkosten", "decimal"),
											   new Data.ColumnDescriptor("fpVKFaktor", "decimal"),
											   new Data.ColumnDescriptor("fpVKPreis", "decimal"),
											   new Data.ColumnDescriptor("Typ", "int"),
											   new Data.ColumnDescriptor("PersID", "int"),
											   new Data.ColumnDescriptor("aBezeichnung", "string"),
											   new Data.ColumnDescriptor("ArbeitskraftID", "int")
										   };

			// A null person gives null instead of an empty table, so callers must check for null.
			if(personal != null)
				return new Data.FenvitoDataTable(
					Benutzerverwaltung.User.Current.Datenbankverbindung, 
					"alternativeLohnkosten", 
					"select * from alternativeLohnkosten where PersID=" + personal.ID, 
					descriptor, 
					"ALohnkostenID");
			else
				return null;
		}

		/// <summary>
		/// Kopiert die alternativen Lohnkosten der Fremdfirma
		/// </summary>
		/// <param name="personal">Die empfangene Person</param>
		/// <returns>Alternative Lohnkosten</returns>
		public static Data.FenvitoDataTable CopyAlternativeLohnkosten(Personal personal)
		{
			// The rows of person ID 1 serve as the template. They are copied as new rows of the
			// given person; the template keeps its own rows.
			Personal fremdfirma = new Personal(1);
			Data.FenvitoDataTable orgDaten = GetAlternativeLohnkosten(fremdfirma);
			Data.FenvitoDataTable kopie = GetAlternativeLohnkosten(personal);
			
			// Each copy is a new row without a key, so Update inserts it under a key of its own.
			foreach(Data.FenvitoDataRow r in orgDaten)
			{
				Data.FenvitoDataRow neu = kopie.AddDataRow();
				neu["PersID"] = personal.ID;
				neu["fpLohnkosten"] = r.GetDecimal("fpLohnkosten");
				neu["fpVKFaktor"] = r.GetDecimal("fpVKFaktor");
				neu["fpVKPreis"] = r.GetDecimal("fpVKPreis");
				neu["eTyp"] = r["eTyp"];
				neu["aBezeichnung"] = r.GetString("aBezeichnung");
			}
			kopie.Update();
			return kopie;
		}
	}
}
