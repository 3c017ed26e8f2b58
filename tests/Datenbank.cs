using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Benutzerverwaltung;
using Microsoft.Win32;
using Xunit;
using Xunit.Sdk;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: Fenvito.Tests.Datenbank.TechnologienFreihalten]

namespace Fenvito.Tests
{
	/// <summary>
	/// Creates the mandanten database and a fresh tenant database from sql/, with a login, points
	/// the program's settings at this machine and logs in through the program's own login.
	/// </summary>
	public class Datenbank
	{
		public static readonly string Tenant = Environment.GetEnvironmentVariable("FENVITO_TEST_DB") ?? "fenvito_test";
		public const string Login = "fenvito_test";
		public const string Password = "test-kennwort";
		public static readonly string Server = Environment.GetEnvironmentVariable("FENVITO_DB_HOST") ?? "localhost";
		public static readonly uint Port = 3306;

		/// <summary>
		/// SQL for the personnel number of an employee a test adds (SELECT … FROM personal): the next
		/// free one from 50000 on, above every fixed number the tests give, so the program numbers on
		/// from there (MAX + 1) and meets none of them whatever order the tests run in.
		/// </summary>
		public const string FreiePersonalnummer = "GREATEST(COALESCE(MAX(Nummer),0)+1,50000)";

		private static User user;

		/// <summary>Runs SQL as the database's administrator (the mysql client, as root).</summary>
		public static void Sql(string sql, string database = "")
		{
			ProcessStartInfo psi = new ProcessStartInfo("mysql", database) { RedirectStandardInput = true, UseShellExecute = false };
			using (Process p = Process.Start(psi))
			{
				p.StandardInput.Write(sql);
				p.StandardInput.Close();
				p.WaitForExit();
				if (p.ExitCode != 0)
					throw new InvalidOperationException("mysql failed: " + sql);
			}
		}

		private static string SqlDir()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!Directory.Exists(Path.Combine(dir, "sql")))
				dir = Path.GetDirectoryName(dir);
			return Path.Combine(dir, "sql");
		}

		public static string SqlFile(string name)
		{
			return File.ReadAllText(Path.Combine(SqlDir(), name));
		}

		/// <summary>The tables of a tenant database: sql/tenant/*.sql in name order.</summary>
		public static string TenantSchema()
		{
			string[] files = Directory.GetFiles(Path.Combine(SqlDir(), "tenant"), "*.sql");
			Array.Sort(files, StringComparer.Ordinal);
			string sql = "";
			foreach (string f in files)
				sql += File.ReadAllText(f) + "\n";
			return sql;
		}

		/// <summary>
		/// Runs the action logged in on a tenant made from sql/tenant alone (as sql/demo-tenant.sh
		/// makes one, with nothing a test inserts), then logs in to the test tenant again.
		/// </summary>
		public static void ImNeuenMandanten(string name, Action<User> aktion)
		{
			string neu = Tenant + "_" + name;
			Sql("DROP DATABASE IF EXISTS " + neu + "; CREATE DATABASE " + neu + "; GRANT ALL ON " + neu + ".* TO '" + Login + "'@'%';");
			Sql(TenantSchema() + "INSERT INTO mandant (aFirma) VALUES ('Neu GmbH'); INSERT INTO User (aUsername) VALUES ('" + Login + "');", neu);
			try
			{
				aktion(new User(neu, Server, Port, "MySQL_Direct", Login, Password));
			}
			finally
			{
				// The new tenant's login made itself the current user; the test tenant's is current again.
				new User(Tenant, Server, Port, "MySQL_Direct", Login, Password);
			}
		}

		/// <summary>The shipped settings (fenvito.reg) imported as the program's login does it.</summary>
		public static void ImportFenvitoReg()
		{
			Assert.True(global::Fenvito.Startseite.RegUtils.ImportFile(Path.Combine(Path.GetDirectoryName(SqlDir()), "fenvito.reg")));
		}

		/// <summary>
		/// Before each test: where the tests before it left 90 technologies (the demo version keeps 100 and answers the
		/// next with a message box, which no test clicks), those that no order or other technology uses are deleted
		/// through the program's Technologie.Delete; no test uses another's.
		/// </summary>
		[AttributeUsage(AttributeTargets.Assembly)]
		public class TechnologienFreihalten : BeforeAfterTestAttribute
		{
			public override void Before(MethodInfo methodUnderTest)
			{
				if (user == null || int.Parse(user.Datenbankverbindung.gettext("SELECT COUNT(*) FROM Technologie WHERE Kopienummer=0")) < 90)
					return;
				foreach (object id in user.Datenbankverbindung.getSingleColumn("SELECT TechnologieID FROM Technologie WHERE Kopienummer=0"))
					try
					{
						new PPS.Planung.Technologien.Technologie(Convert.ToInt32(id)).Delete();
					}
					catch (Exception)
					{
						// used by an order or another technology: it stays
					}
			}
		}

		/// <summary>The logged-in user of the fresh tenant, created once per test run.</summary>
		public static User User
		{
			get
			{
				if (user == null)
				{
					Sql(SqlFile("mandanten.sql") + "DELETE FROM Lizenzen; DELETE FROM Aktive_Lizenzen;"
						+ "INSERT INTO Lizenzen (LizenzCode,Programm,Lizenzen,aBezeichnung) VALUES (0,0,10,'Mandant');"
						+ "REPLACE INTO mandant (aName,aDbName,aHostname_IP,Port,eInterface) VALUES ('" + Tenant + "','" + Tenant + "','" + Server + "'," + Port + ",'MySQL_Direct');"
						+ "DROP DATABASE IF EXISTS " + Tenant + "; CREATE DATABASE " + Tenant + ";");
					// Staff the program adds gets keys above those the tests give their own staff (below 100000),
					// so that neither takes the other's key whatever order the tests run in.
					Sql(TenantSchema() + "INSERT INTO mandant (aFirma) VALUES ('Testfirma'); ALTER TABLE personal AUTO_INCREMENT=100000;"
						+ "INSERT INTO User (aUsername,aVName,aName) VALUES ('" + Login + "','Test','Benutzer');"
						+ "CREATE USER IF NOT EXISTS '" + Login + "'@'%' IDENTIFIED BY '" + Password + "';"
						+ "GRANT ALL ON " + Tenant + ".* TO '" + Login + "'@'%'; GRANT ALL ON mandanten.* TO '" + Login + "'@'%';"
						+ "GRANT PROCESS ON *.* TO '" + Login + "'@'%';", Tenant);
					ImportFenvitoReg();
					user = new User(Tenant, Server, Port, "MySQL_Direct", Login, Password);
				}
				return user;
			}
		}
	}
}
