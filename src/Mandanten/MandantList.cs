using System;
using Microsoft.Win32;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace Mandanten
{
	/// <summary>
	/// The tenant list: the table mandant of the mandanten database, read through the connection
	/// the settings (HKCU Software\Valnefen\FENVITO DEMO) name.
	/// </summary>
	public static class MandantList
	{
		/// <summary>
		/// The tenants (aName, aDbName, aHostname_IP, Port, eInterface, aFenvitoVersion,
		/// aClientVersion, aBeschreibung, bSperre, aUpdatePfad), ordered by name; with
		/// nurFreigegebene only those not locked, with name only that tenant.
		/// </summary>
		public static FenvitoDataTable Generate(bool nurFreigegebene, string name)
		{
			string server, db, iface, login, pw;
			uint port;
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Valnefen\FENVITO DEMO"))
			{
				server = key.GetValue("Server", "127.0.0.1").ToString();
				db = key.GetValue("Database", "mandanten").ToString();
				iface = key.GetValue("Interface", "MySQL_Direct").ToString();
				login = key.GetValue("User", "client").ToString();
				pw = key.GetValue("Password", "").ToString();
				port = UInt32.Parse(key.GetValue("Port", "8306").ToString());
			}
			if (pw == "")
				pw = "YOUR_DB_PASSWORD";
			DB_Connection dbc = new DB_Connection(iface, db, server, port, login, pw);
			try
			{
				string sql = "SELECT aName, aDbName, aHostname_IP, Port, eInterface, aFenvitoVersion, aClientVersion, aBeschreibung, bSperre, aUpdatePfad FROM mandant WHERE 1=1";
				if (nurFreigegebene)
					sql += " AND bSperre=0";
				if (!String.IsNullOrEmpty(name))
					sql += " AND aName='" + name.Replace("'", "''") + "'";
				return new FenvitoDataTable(dbc, sql + " ORDER BY aName");
			}
			finally
			{
				dbc.Close();
			}
		}
	}
}
