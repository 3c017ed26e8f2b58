/*
 * Holds one GuV position row from the guvpositionen table and computes its value. A record is
 * either created empty for a user or loaded by ID; GuVPositionLaden first turns an aGuVZeile value
 * into that ID. Both constructors take the database connection from the user. The isNew, modified
 * and deleted flags carry the record's state between Delete, Reject and the IDatensatz callers.
 * WertErmitteln picks a grouping depth from the first zero among GruppeID2 to GruppeID5 and sums
 * fpWert1 over the matching rows.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using WindowsControlLibrary;
using Benutzerverwaltung;
using Fenvito.Globalization;

namespace FiBuModul
{
	public class GuVPosition : IDatensatz 
	{
		private DB_Connection dbConn;
		private User user;
		/// <summary>
		/// Betrag is read only by Save; the loading constructor does not fill it.
		/// </summary>
		public decimal Betrag;
		public int PeriodeID;
		public string dateBeginn;
		public string GuVZeile;
		public string dateEnde;
		public int GuVPositionID;
		public string Bezeichnung;
		public int Periode;
		public int Jahr;
		private bool deleted;
		private int gruppeID1,gruppeID2,gruppeID3,gruppeID4,gruppeID5;
		private decimal wert1,wert2;
		private bool isNew,modified;
	#region Implementation of IDatabaseRow
		/// <summary>
		/// The IDatabaseRow key is GuVPositionID, which is also the key Delete uses in its where
		/// clause.
		/// </summary>
		public int ID {get{return GuVPositionID;}}
	#endregion
	#region Implementation of IDatensatz
		public bool IsNew
		{
			set {isNew=value;}
			get {return isNew;}
		}
		public void SetModified()
		{
			modified=true;
		}
		public bool Modified
		{
			set {modified=value;}
			get {return modified;}
		}
		public int GruppeID1
		{
			set	{gruppeID1=value;}
			get	{return gruppeID1;}
		}
		public int GruppeID2
		{
			set	{gruppeID2=value;}
			get	{return gruppeID2;}
		}
		public int GruppeID3
		{
			set	{gruppeID3=value;}
			get	{return gruppeID3;}
		}
		public int GruppeID4
		{
			set	{gruppeID4=value;}
			get	{return gruppeID4;}
		}
		public int GruppeID5
		{
			set	{gruppeID5=value;}
			get	{return gruppeID5;}
		}
		public decimal Wert1
		{
			set	{wert1=value;}
			get	{return wert1;}
		}
		public decimal Wert2
		{
			set	{wert2=value;}
			get	{return wert2;}
		}
			//***************************List********************************
		public IList GuVPositionenList=new System.Collections.ArrayList();
		//******************************************************************
		///////////////////////////////////////////////////////////
		//////////////	Datensatz erstellen	///////////////////////
		///////////////////////////////////////////////////////////


		///<summary> Neuen Datensatz erstellen
		///			 <param name="user">Information ueber den aktuellen Benutzer</param>   
		///	</summary>
		public GuVPosition(User user)
		{
			this.user=user;
			dbConn = user.Datenbankverbindung;
			// A new record starts as new and modified, so Reject on it calls Delete, which then
			// runs with whatever GuVPositionID holds, 0 by default.
			isNew=true;
			modified=true;
		}

		///<summary> Datensatz laden ueber entsprechende ID
		///			 <param name="user">Information ueber den aktuellen Benutzer</param>   
		///			 <param name="id">die ID</param>   
		///	</summary>
		public GuVPosition(User user, int id)
		{
			this.user=user;
			dbConn = user.Datenbankverbindung;
			// A record loaded from the database is neither new nor modified.
			isNew=false;
			modified=false;
			GuVPositionID=id;
			// The reader is disposed at the end of the using block, and the integer ID is
			// concatenated into the SQL text.
			using (IDataReaderEx r = dbConn.getResultReaderEx(
				"SELECT * FROM guvpositionen"+
				"\tWHERE GuVPositionID="+GuVPositionID))
			{
				// With no matching row the constructor throws a translated ApplicationException,
				// so a half-filled object is never returned.
				if (!r.Read())
				{
					throw new ApplicationException(Sprachtools.Translate("Die GuV - Position wurde nicht gefunden"));
				}
				GuVZeile=r.GetString("aGuVZeile");
				Bezeichnung=r.GetString("aBezeichnung");
				gruppeID1=r.GetNullsafeInt("gruppeID1");
				gruppeID2=r.GetNullsafeInt("gruppeID2");
				gruppeID3=r.GetNullsafeInt("gruppeID3");
				gruppeID4=r.GetNullsafeInt("gruppeID4");
				gruppeID5=r.GetNullsafeInt("gruppeID5");
				wert1=r.GetDecimal("fpWert1");
				wert2=r.GetDecimal("fpWert2");
			}
		}
		/// <summary>
		/// Datensatz loeschen
		/// </summary>
		public void Delete()
		{
			// Only ApplicationException is caught, and it sets deleted to false; any other
			// exception from nonquery propagates and leaves deleted unchanged.
			try
			{
				//Datensatz aus der DB löschen
				dbConn.nonquery("Delete " +
					" from guvpositionen "+
					" where GuVPositionID="+ID);
				deleted=true;
			}
			catch(ApplicationException)
			{
				deleted=false;
			}
		}
		public bool Deleted
		{
			set {deleted =value;}
			get {return deleted;}
		}
				/// <summary>
		/// der Benutzer hat eine Aenderung verworfen.
		/// </summary>
		public void Reject()
		{
			if(isNew)
			{
				// isNew is cleared before Delete, so a second Reject on the same object does not
				// delete again.
				isNew=false;
				Delete();
			}
			modified=false;
		}
		public void Save()
		{
			// Save writes Betrag and Bezeichnung as a new row of the guv table, not guvpositionen,
			// and leaves the isNew and modified flags unchanged.
			dbConn.InsertValues("guv",new Parameter("fpBetrag",Betrag),
				new Parameter("aBezeichnung",Bezeichnung));
		}
		///////////////////////////////////////////////////////////
		//////////////	Wert fuer die GuV-Position ermitteln ///////////////////////
		///////////////////////////////////////////////////////////


		///<summary> Wert der GuV-Position ermitteln
		///		 <returns>Wert der GuV-Position</returns >  	   
		///	</summary>

		public decimal WertErmitteln()
		{
			// The first zero group ID sets the depth. With GruppeID1=4, GruppeID2=7 and
			// GruppeID3=0, the sum covers rows with GruppeID1=4 and GruppeID2=7. A null from
			// gettext becomes 0 through the ??. With all five IDs nonzero, the position's own
			// wert1 is returned.
			if (GruppeID2==0)
				return decimal.Parse(dbConn.gettext( "select sum(fpWert1) from GuVPositionen where GruppeID1 ="+GruppeID1) ?? "0");
			else if (GruppeID3==0)
				return decimal.Parse(dbConn.gettext( "select sum(fpWert1) from GuVPositionen where GruppeID1 ="+GruppeID1
							+" and  GruppeID2 ="+GruppeID2) ?? "0");
			else if (GruppeID4==0)
				return decimal.Parse(dbConn.gettext( "select sum(fpWert1) from GuVPositionen where GruppeID1 ="+GruppeID1
							+" and  GruppeID2 ="+GruppeID2+" and  GruppeID3 ="+GruppeID3) ?? "0");
			else if (GruppeID5==0)
				return decimal.Parse(dbConn.gettext("select sum(fpWert1) from GuVPositionen where GruppeID1 ="+GruppeID1
							+" and  GruppeID2 ="+GruppeID2+" and  GruppeID3 ="+GruppeID3+" and  GruppeID4 ="+GruppeID4) ?? "0");
			else     return wert1;
		}

        public static GuVPosition GuVPositionLaden(User user, String nummer)
		{
			// The row number is passed as a named parameter, and a null result means no row
			// matched.
			String ret = user.Datenbankverbindung.gettext("SELECT GuVPositionID FROM guvpositionen WHERE aGuVZeile=@aGuVZeile",
				new Parameter("aGuVZeile", nummer));
			if (ret == null)
				return new GuVPosition(user, -1);
			return new GuVPosition(user, Int32.Parse(ret));
		}
			#endregion
	}
}
