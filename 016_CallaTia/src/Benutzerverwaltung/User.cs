using System;
using WindowsControlLibrary;

namespace Benutzerverwaltung
{
	/// <summary>
	/// The logged-in user: his own connection to the tenant database, opened with his login and
	/// password, and his row in the table User.
	/// </summary>
	public class User : I_User
	{
		private static User current;
		private readonly DB_Connection dbc;
		private readonly int id;
		private readonly string username;
		private readonly int verbindungsID;
		private readonly DateTime loginTime;
		private readonly Mandanten.Mandant mandant;
		private string vorname;
		private string nachname;
		private Benutzertyp benutzertyp;
		private CallaTia.Rechte rechte;
		private System.Collections.Generic.Dictionary<string, int> rollen;

		/// <summary>The running program's build number and version text (set by the main window).</summary>
		public int ClientVersion;
		public string ClientVersionString = "";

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
			verbindungsID = dbc.ConnectionID;
			loginTime = dbc.GetDateTime(true);
			mandant = new Mandanten.Mandant(dbc);
			Refresh();
			string host = dbc.gettext("SELECT HOST FROM information_schema.PROCESSLIST WHERE ID=CONNECTION_ID()");
			dbc.nonquery("UPDATE User SET bEingeloggt=1,CurrentPort=@conn,dateEingeloggt=@time WHERE UserID=@id",
				new Parameter("conn", verbindungsID), new Parameter("time", loginTime), new Parameter("id", id));
			dbc.InsertValues("DbVerbindungen", new Parameter("ConnID", verbindungsID), new Parameter("UserID", id),
				new Parameter("aHost", host), new Parameter("aIP", host == null ? "" : host.Split(':')[0]));
			current = this;
		}

		public static User Current { get { return current; } }

		/// <summary>The bar-code scanner at the serial port, when one is attached.</summary>
		public static System.IO.Ports.SerialPort BCD_Scanner;

		public DB_Connection Datenbankverbindung { get { return dbc; } }

		public int ID { get { return id; } }

		public string Username { get { return username; } }

		public int VerbindungsID { get { return verbindungsID; } }

		public DateTime LoginTime { get { return loginTime; } }

		public string Database { get { return dbc.Database; } }

		public Mandanten.Mandant Mandant { get { return mandant; } }

		public bool MandantOffline { get { return mandant.MandantOffline; } }

		/// <summary>The table of the users.</summary>
		public string table { get { return "User"; } }

		public string Vorname { get { return vorname; } }

		public string Nachname { get { return nachname; } }

		public string VollName { get { return (vorname + " " + nachname).Trim(); } }

		public Benutzertyp Benutzertyp { get { return benutzertyp; } }

		/// <summary>The user's rights to the administrative functions.</summary>
		public CallaTia.Rechte Rechte { get { return rechte; } }

		/// <summary>Reads the user's row and role rights again.</summary>
		public void Refresh()
		{
			System.Collections.IList row = dbc.getSingleRow("SELECT aVName, aName, eBenutzertyp, eRechte FROM User WHERE UserID=" + id);
			vorname = Convert.ToString(row[0]);
			nachname = Convert.ToString(row[1]);
			benutzertyp = (Benutzertyp)Convert.ToInt32(row[2]);
			rechte = new CallaTia.Rechte((CallaTia.Access)Convert.ToInt32(row[3]));
			rollen = new System.Collections.Generic.Dictionary<string, int>();
			using (DataReaderEx rs = dbc.getResultReaderEx("SELECT aRolle, eZugriff FROM UserRolle WHERE UserID=@id", new Parameter("id", id)))
				while (rs.Read())
					rollen[rs.GetString(0).ToUpper()] = rs.GetInt32(1);
		}

		/// <summary>The user has the role (a two-digit code) at all.</summary>
		public bool IsInRole(string rolle)
		{
			return rollen.ContainsKey(rolle.ToUpper());
		}

		/// <summary>The user's role grants every access asked for.</summary>
		public bool RolePermission(string rolle, CallaTia.RoleAccess access)
		{
			int z;
			return rollen.TryGetValue(rolle.ToUpper(), out z) && (z & (int)access) == (int)access;
		}

		/// <summary>Like RolePermission, but a refusal throws SecurityException.</summary>
		public void RolePermissionEx(string rolle, CallaTia.RoleAccess access)
		{
			if (!RolePermission(rolle, access))
				throw new System.Security.SecurityException("Sie haben nicht die nötigen Rechte (" + rolle + ", " + access + ").");
		}

		/// <summary>The database server's connections: user, ID, host, database.</summary>
		public System.Collections.Generic.List<string[]> GetProcessList()
		{
			System.Collections.Generic.List<string[]> list = new System.Collections.Generic.List<string[]>();
			using (DataReaderEx rs = dbc.getResultReaderEx("SELECT USER, ID, HOST, DB FROM information_schema.PROCESSLIST"))
				while (rs.Read())
					list.Add(new string[] { rs.GetString(0), rs.GetString(1), rs.GetString(2), rs.GetString(3) });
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

		/// <summary>Logs the user off: his row is no longer logged in, his connection row is removed and closed.</summary>
		public void LogoutEx()
		{
			dbc.nonquery("UPDATE User SET bEingeloggt=0, CurrentPort=0 WHERE UserID=@id", new Parameter("id", id));
			dbc.nonquery("DELETE FROM DbVerbindungen WHERE ConnID=@c", new Parameter("c", verbindungsID));
			dbc.Close();
		}
	}
}
