/*
 * Holds one logged-in user's identity, connection IDs and login time, all read-only after
 * construction, while the database name and offline state are read from the stored connection and
 * client objects.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace Benutzerverwaltung
{
	public class User2 : I_User, I_Mandant
	{
		private static User2 user;
		private WindowsControlLibrary.DB_Connection dbc;

		private int id;
		private int verbID;
		private string name = "";
		private DateTime loginTime = DateTime.MinValue;
		private I_Mandant mandant;

		public User2(WindowsControlLibrary.DB_Connection DBC, string Name, int ID, int VerbID, DateTime LoginTime, I_Mandant Mandant) {
			id = ID;
			dbc = DBC;
			name = Name;
			verbID = VerbID;
			loginTime = LoginTime;
			mandant = Mandant;
		}

		/// <summary>
		/// Returns the shared static field, which the constructor does not set, so it is separate
		/// from instances built with new.
		/// </summary>
		public static User2 Current {
			get {
				return user;
			}
		}

		public WindowsControlLibrary.DB_Connection Datenbankverbindung {
			get {
				return dbc as WindowsControlLibrary.DB_Connection;
			}
		}

		public int ID {
			get {
				return id;
			}
		}

		public int VerbindungsID {
			get {
				return verbID;
			}
		}

		/// <summary>
		/// Gives an empty string when no connection was passed in.
		/// </summary>
		public string Database {
			get {
				if(dbc != null) {
					return dbc.Database;
				}
				return "";
			}
		}

		public string Username {
			get {
				return name;
			}
		}

		/// <summary>
		/// Needs the client passed to the constructor to be non-null.
		/// </summary>
		public bool MandantOffline {
			get {
				return mandant.MandantOffline;
			}
		}

		public DateTime LoginTime {
			get {
				return loginTime;
			}
		}

	}
}
