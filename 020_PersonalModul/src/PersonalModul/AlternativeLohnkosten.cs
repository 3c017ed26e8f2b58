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
			// The rows of person ID 1 serve as the template. They are fetched and rewritten to the
			// given person.
			Personal fremdfirma = new Personal(1);
			Data.FenvitoDataTable orgDaten = GetAlternativeLohnkosten(fremdfirma);
			
			// A single ID is taken before the loop and written into every copied row.
			int id  = Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues_ID("alternativelohnkosten");

			foreach(Data.FenvitoDataRow r in orgDaten)
			{
				r["aLohnkostenID"] = id;
				r["PersID"] = personal.ID;
				r["fpLohnkosten"] = r.GetDecimal("fpLohnkosten");
				r["fpVKFaktor"] = r.GetDecimal("fpVKFaktor");
				r["fpVKPreis"] = r.GetDecimal("fpVKPreis");
				r["eTyp"] = r.GetDecimal("eTyp");
				r["aBezeichnung"] = r.GetString("aBezeichnung");


			}
			// Update writes the changed template rows back to the database.
			orgDaten.Update();
			return orgDaten;
		}
	}
}
