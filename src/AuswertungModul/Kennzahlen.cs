/*
 * Loads one key figure from the Kennzahlen table by its ID and copies its three text columns into
 * public fields. If no row matches, the constructor throws an ApplicationException with a
 * translated message.
 */
using System;
using System.Data;
using Benutzerverwaltung;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace AuswertungModul
{
	public class Kennzahlen
	{
		public DB_Connection dbConn;
		public User user;
		private int kzID;
		public string Bezeichnung;
		public string KZBezeichnung;
        public string Text;

		public static DataSet ds;

		public Kennzahlen (User user, int kzID)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			this.kzID = kzID;
			
			// The reader is disposed before the constructor returns, so the fields are a snapshot
			// taken at construction.
			using( var reader = dbConn.getResultReaderEx("SELECT * FROM Kennzahlen " +
				" WHERE KZID = " +this.kzID) )
			{
				if(!reader.Read())
					throw new ApplicationException(Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden", kzID));
			
				KZBezeichnung = reader.GetString("aDetailliert");
				Bezeichnung = reader.GetString("aBezeichnung");
			    Text = reader.GetString("aText");
			}
		}
		public int ID 
		{
			get { return kzID; }
		}
	}
}
