/*
 * Holds the QM setup, which is the inspection store id read from the qmeinrichtung row with
 * einrichtungID 1. A single instance is created and loaded on first request.
 */
using System.Data;

using Benutzerverwaltung;
using WindowsControlLibrary;

namespace QMModul.OBRAVO{
	public class QmEinrichtung {
		
		private static QmEinrichtung instance;
		
		int prüflagerID;
		
		/// <summary>
		/// The connection of the user who is current when the instance is created is used for every
		/// later load and save.
		/// </summary>
		DB_Connection dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
		
		private QmEinrichtung() {
		}
		
		/// <summary>
		/// Only updates the existing row 1 and never inserts it.
		/// </summary>
		public void Save(){
			dbConn.UpdateValues("qmeinrichtung", "einrichtungID="+1,
			                    new Parameter ("prueflagerID", prüflagerID));
		}
		
		public void Load(){
			using(IDataReaderEx reader = dbConn.getResultReaderEx("SELECT * FROM qmeinrichtung WHERE einrichtungID=" + 1)){
				// If the row is missing, prüflagerID stays 0.
				while (reader.Read()){
					prüflagerID = reader.GetInt32("prueflagerID");
				}
			}
		}
		
		/// <summary>
		/// Later calls return the cached instance without reading the row again.
		/// </summary>
		public static QmEinrichtung GetEinrichtung(){
			if(instance == null){
				instance = new QmEinrichtung();
				instance.Load();
			}
			return instance;
		}
		
		#region Properties
		public int PrüflagerID {
			get { return prüflagerID; }
			set { prüflagerID = value;  }
		}
		
		#endregion
	
	}
}
