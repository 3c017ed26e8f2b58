using System;
using WindowsControlLibrary;

namespace Benutzerverwaltung
{
	/// <summary>
	/// The logged-in user: his own connection to the tenant database, opened with his login and
	/// password, and his row in the table User.
	/// </summary>
	public class User : I_User, WindowsControlLibrary.IDatabaseRow
	{
		private static User current;
		private readonly DB_Connection dbc;
		private readonly int id;
		private readonly string username;
		private readonly string vorname;
		private readonly string nachname;
		private readonly int verbindungsID;
		private readonly DateTime loginTime;
		private readonly Mandanten.Mandant mandant;

		/// <summary>
		/// Logs in to a tenant database. A wrong login or password is refused by the database server,
		/// a login without a row in User by this constructor.
		/// </summary>
		public User(string Database, string Server, uint Port, string Interface, string Login, string Password)
		{
			dbc = new DB_Connection(Interface, Database, Server, Port, Login, Password);
			string uid = dbc.gettext("SELECT UserID FROM User WHERE aUsername=@login", new Parameter("login", Login));
			if (uid == null)
			{
				dbc.Close();
				throw new ApplicationException("Der Benutzer " + Login + " ist in diesem Mandanten nicht angelegt.");
			}
			id = Convert.ToInt32(uid);
			username = Login;
			vorname = dbc.gettext("SELECT aVName FROM User WHERE UserID=@id", new Parameter("id", id));
			nachname = dbc.gettext("SELECT aName FROM User WHERE UserID=@id", new Parameter("id", id));
			verbindungsID = dbc.ConnectionID;
			loginTime = dbc.GetDateTime(true);
			mandant = new Mandanten.Mandant(dbc);
			string host = dbc.gettext("SELECT HOST FROM information_schema.PROCESSLIST WHERE ID=CONNECTION_ID()");
			dbc.nonquery("UPDATE User SET bEingeloggt=1,CurrentPort=@conn,dateEingeloggt=@time WHERE UserID=@id",
				new Parameter("conn", verbindungsID), new Parameter("time", loginTime), new Parameter("id", id));
			dbc.InsertValues("DbVerbindungen", new Parameter("ConnID", verbindungsID), new Parameter("UserID", id),
				new Parameter("aHost", host), new Parameter("aIP", host == null ? "" : host.Split(':')[0]));
			current = this;
		}

		/// <summary>
		/// Another user of the tenant, read for display (names) only; not logged in.
		/// </summary>
		public User(DB_Connection dbc, int userID)
		{
			this.dbc = dbc;
			id = userID;
			username = dbc.gettext("SELECT aUsername FROM User WHERE UserID=@id", new Parameter("id", id));
			vorname = dbc.gettext("SELECT aVName FROM User WHERE UserID=@id", new Parameter("id", id));
			nachname = dbc.gettext("SELECT aName FROM User WHERE UserID=@id", new Parameter("id", id));
		}

		/// <summary>Another user of the tenant, read through a user's connection.</summary>
		public User(User user, int userID) : this(user.Datenbankverbindung, userID)
		{
		}

		/// <summary>The user with this ID (as text), on the current user's connection.</summary>
		public static User UserLaden(string userID)
		{
			return new User(current.Datenbankverbindung, int.Parse(userID));
		}

		public static User Current { get { return current; } }

		/// <summary>The bar-code scanner at the serial port, when one is attached.</summary>
		public static System.IO.Ports.SerialPort BCD_Scanner;

		/// <summary>The running program's build number and version text (set by the main window).</summary>
		public int ClientVersion;
		public string ClientVersionString = "";

		/// <summary>The kind of login (User.eBenutzertyp).</summary>
		public Benutzertyp Benutzertyp
		{
			get { return (Benutzertyp)DB_Connection.DBToInt(dbc.gettext("SELECT eBenutzertyp FROM User WHERE UserID=@id", new Parameter("id", id))); }
		}

		/// <summary>The user's administrative rights (User.eRechte).</summary>
		public CallaTia.Rechte Rechte
		{
			get { return new CallaTia.Rechte((CallaTia.Access)DB_Connection.DBToInt(dbc.gettext("SELECT eRechte FROM User WHERE UserID=@id", new Parameter("id", id)))); }
		}


		/// <summary>Reads the user again; type and rights are read from the table each time they are asked.</summary>
		public void Refresh()
		{
		}

		/// <summary>The database server's connections: user, ID, host, database.</summary>
		public System.Collections.Generic.List<string[]> GetProcessList()
		{
			System.Collections.Generic.List<string[]> list = new System.Collections.Generic.List<string[]>();
			foreach (System.Collections.IList row in dbc.getmore("SELECT USER, ID, HOST, DB FROM information_schema.PROCESSLIST"))
				list.Add(new string[] { Convert.ToString(row[0]), Convert.ToString(row[1]), Convert.ToString(row[2]), Convert.ToString(row[3]) });
			return list;
		}

		/// <summary>Places the window as the user left it (table Fensterwerte).</summary>
		public void GetWindowValues(Type type, System.Windows.Forms.Form form, ref bool maximized, ref bool focus, ref bool st)
		{
			System.Collections.IList row = dbc.getSingleRow("SELECT links, oben, breite, hoehe, bMaximiert FROM Fensterwerte WHERE UserID=" + id
				+ " AND aFenster='" + type.FullName + "'");
			if (row == null)
				return;
			form.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			form.Bounds = new System.Drawing.Rectangle(Convert.ToInt32(row[0]), Convert.ToInt32(row[1]), Convert.ToInt32(row[2]), Convert.ToInt32(row[3]));
			maximized = Convert.ToBoolean(row[4]);
		}

		/// <summary>Stores where the window is.</summary>
		public void SetWindowValues(Type type, System.Windows.Forms.Form form, bool maximized, bool focus, bool st)
		{
			System.Drawing.Rectangle r = form.WindowState == System.Windows.Forms.FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
			dbc.nonquery("REPLACE INTO Fensterwerte (UserID, aFenster, links, oben, breite, hoehe, bMaximiert) VALUES (@id, @f, @l, @o, @b, @h, @m)",
				new Parameter("id", id), new Parameter("f", type.FullName), new Parameter("l", r.Left), new Parameter("o", r.Top),
				new Parameter("b", r.Width), new Parameter("h", r.Height), new Parameter("m", form.WindowState == System.Windows.Forms.FormWindowState.Maximized));
		}

		/// <summary>
		/// The user holds this access under a rights code; refused with a SecurityException whose
		/// message the callers show.
		/// </summary>
		public bool RolePermissionEx(string recht, CallaTia.RoleAccess zugriff)
		{
			if (!RolePermission(recht, zugriff))
				throw new System.Security.SecurityException("Sie haben keine Berechtigung für diese Funktion (Recht " + recht + ").");
			return true;
		}

		/// <summary>The user's e-mail address (User.aEmail).</summary>
		public string Mail
		{
			get { return dbc.gettext("SELECT aEmail FROM User WHERE UserID=@id", new Parameter("id", id)) ?? ""; }
		}

		/// <summary>
		/// The user holds this access under a rights code (table UserRecht). View, Update, New and
		/// Delete are steps: a level grants the ones below it; Exec, Office and Kopieren_Einrichten only
		/// (and Confirmable) when granted themselves; Full grants all; None asks only whether any right is held.
		/// No row for the code: refused (NoAccess, which asks for no access, holds then).
		/// </summary>
		public bool RolePermission(string recht, CallaTia.RoleAccess zugriff)
		{
			string wert = dbc.gettext("SELECT eZugriff FROM UserRecht WHERE UserID=@id AND aRecht=@recht",
				new Parameter("id", id), new Parameter("recht", recht));
			if (wert == null)
				return zugriff == CallaTia.RoleAccess.NoAccess;
			CallaTia.RoleAccess gewaehrt = (CallaTia.RoleAccess)DB_Connection.DBToInt(wert);
			if (zugriff == CallaTia.RoleAccess.NoAccess)
				return gewaehrt == zugriff;
			if (zugriff == CallaTia.RoleAccess.None || gewaehrt == CallaTia.RoleAccess.Full || gewaehrt == zugriff)
				return true;
			return zugriff <= CallaTia.RoleAccess.Delete && gewaehrt <= CallaTia.RoleAccess.Delete && gewaehrt != CallaTia.RoleAccess.None
				&& zugriff <= gewaehrt;
		}

		/// <summary>The table of the users, for joins.</summary>
		public string table { get { return "User"; } }

		/// <summary>The staff record (Personal) of the user, or 0.</summary>
		public int PersID
		{
			get { return DB_Connection.DBToInt(dbc.gettext("SELECT PersID FROM User WHERE UserID=@id", new Parameter("id", id))); }
		}

		/// <summary>The user's own settings.</summary>
		public UserKonfig Konfig
		{
			get { return new UserKonfig(dbc, id); }
		}

		public DB_Connection Datenbankverbindung { get { return dbc; } }

		/// <summary>The user's language (the tenant's language).</summary>
		public Sprache Sprache { get { return new Sprache(Mandant.SprachID); } }

		public int ID { get { return id; } }

		public int UserID { get { return id; } }

		public string Username { get { return username; } }

		public string Vorname { get { return vorname; } }

		public string Nachname { get { return nachname; } }

		/// <summary>First and last name.</summary>
		public string VollName { get { return (vorname + " " + nachname).Trim(); } }

		/// <summary>The user's full name, as the stock entries name their editor.</summary>
		public override string ToString() { return VollName; }

		public int VerbindungsID { get { return verbindungsID; } }

		public DateTime LoginTime { get { return loginTime; } }

		public string Database { get { return dbc.Database; } }

		public Mandanten.Mandant Mandant { get { return mandant; } }


		public bool MandantOffline { get { return mandant.MandantOffline; } }


		/// <summary>The ODBC data source the report engine reaches this tenant through, once built.</summary>
		public string DSN { get; set; }

		/// <summary>The program's folder for local files of this Windows user (caches).</summary>
		public static string AppDataPath
		{
			get { return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Fenvito"); }
		}

		/// <summary>Whether the user holds the role: any right under its code (table UserRecht).</summary>
		public bool IsInRole(string role)
		{
			return dbc.gettext("SELECT 1 FROM UserRecht WHERE UserID=@id AND aRecht=@rolle", new Parameter("id", id), new Parameter("rolle", role)) != null;
		}

		/// <summary>A number the user keeps for a class of the program (table Benutzereinstellung).</summary>
		public int GetIntValue(Type klasse, string name, int standard)
		{
			string wert = dbc.gettext("SELECT aWert FROM Benutzereinstellung WHERE UserID=@id AND aKlasse=@klasse AND aName=@name",
				new Parameter("id", id), new Parameter("klasse", klasse.FullName), new Parameter("name", name));
			int i;
			return wert != null && Int32.TryParse(wert, out i) ? i : standard;
		}

		public void SetIntValue(Type klasse, string name, int wert)
		{
			dbc.nonquery("REPLACE INTO Benutzereinstellung (UserID,aKlasse,aName,aWert) VALUES (@id,@klasse,@name,@wert)",
				new Parameter("id", id), new Parameter("klasse", klasse.FullName), new Parameter("name", name), new Parameter("wert", wert.ToString()));
		}

		/// <summary>A date the user keeps for a class of the program (table Benutzereinstellung).</summary>
		public DateTime GetDateValue(Type klasse, string name, DateTime standard)
		{
			string wert = dbc.gettext("SELECT aWert FROM Benutzereinstellung WHERE UserID=@id AND aKlasse=@klasse AND aName=@name",
				new Parameter("id", id), new Parameter("klasse", klasse.FullName), new Parameter("name", name));
			DateTime d;
			return wert != null && DateTime.TryParseExact(wert, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out d) ? d : standard;
		}

		public void SetDateValue(Type klasse, string name, DateTime wert)
		{
			dbc.nonquery("REPLACE INTO Benutzereinstellung (UserID,aKlasse,aName,aWert) VALUES (@id,@klasse,@name,@wert)",
				new Parameter("id", id), new Parameter("klasse", klasse.FullName), new Parameter("name", name),
				new Parameter("wert", wert.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)));
		}


		/// <summary>A setting the user keeps for a class of the program (table Benutzereinstellung).</summary>
		public bool GetBoolValue(Type klasse, string name, bool standard)
		{
			string wert = dbc.gettext("SELECT aWert FROM Benutzereinstellung WHERE UserID=@id AND aKlasse=@klasse AND aName=@name",
				new Parameter("id", id), new Parameter("klasse", klasse.FullName), new Parameter("name", name));
			return wert == null ? standard : wert == "1";
		}

		public void SetBoolValue(Type klasse, string name, bool wert)
		{
			dbc.nonquery("REPLACE INTO Benutzereinstellung (UserID,aKlasse,aName,aWert) VALUES (@id,@klasse,@name,@wert)",
				new Parameter("id", id), new Parameter("klasse", klasse.FullName), new Parameter("name", name), new Parameter("wert", wert ? "1" : "0"));
		}

		/// <summary>Logs out: the login is marked logged out and the connection closed.</summary>
		public void LogoutEx()
		{
			dbc.nonquery("UPDATE User SET bEingeloggt=0 WHERE UserID=@id", new Parameter("id", id));
			dbc.nonquery("DELETE FROM DbVerbindungen WHERE ConnID=@conn", new Parameter("conn", verbindungsID));
			dbc.Close();
		}
	}
}
