/*
 * Holds one transport software record, read by id from the TransportSoftware table through the
 * current user's database connection. The constructor loads the record at once and dereferences
 * User.Current, so a user must be logged in. If no row matches, every field keeps its default: the
 * strings stay null and the ID is 0. The setters change only the fields in memory; nothing here
 * writes back to the database.
 */
namespace Transportdienste {
	using WindowsControlLibrary;
	using WindowsControlLibrary.Data;
	using Benutzerverwaltung;

	public class TransportSoftware {
		#region Fields ..........................................................
		private int softwareId;
		private string bezeichnung;
		private string programmPfad;
		private string importVerzeichnis;
		private string tableName;

		private DB_Connection dbConn;
		private User user;
		#endregion

		#region Constructor/Destructor ..........................................
		/// <summary>
		/// The user and the connection are captured before Load runs, because Load queries through
		/// dbConn.
		/// </summary>
		public TransportSoftware(int id) {
			user = User.Current;
			dbConn = User.Current.Datenbankverbindung;
			Load(id);
		}
		#endregion

		public string Bezeichnung {
			get { 
				return bezeichnung;
			}
			set {
				bezeichnung = value;
			}
		}

		public string ProgrammPfad {
			get {
				return programmPfad;
			}
			set {
				programmPfad = value;
			}
		}

		public string ImportVerzeichnis {
			get {
				return importVerzeichnis;
			}
			set {
				importVerzeichnis = value;
			}
		}

		public string TableName {
			get {
				return tableName;
			}
			set {
				tableName = value;
			}
		}

		/// <summary>
		/// Read-only; it is set only by Load, from the row's TransportSoftwareID column.
		/// </summary>
		public int ID {
			get {
				return softwareId;
			}
		}

		#region Public Functions ................................................
		/// <summary>
		/// Returns "" in place of a null name, for example when no row was found.
		/// </summary>
		public override string ToString() {
			if (bezeichnung == null)
				return "";
			return bezeichnung;
		}
		#endregion

		#region Private Functions ...............................................
		private void Load(int id) {
            // The id is an int, so the concatenated condition holds a plain number.
            FenvitoDataTable dt = new FenvitoDataTable(dbConn, "TransportSoftware", "select * from TransportSoftware where TransportSoftwareId = " + id.ToString(), null, "TransportSoftwareId");
            if (dt.RowCount == 0) return;

            programmPfad = dt.GetString("aProgrammPfad");
            importVerzeichnis = dt.GetString("aImportVerzeichnis");
            bezeichnung = dt.GetString("aBezeichnung");
            softwareId = dt.GetInt32("TransportSoftwareID");
            tableName = dt.GetString("aTableName");
		}
		#endregion


	}
}
