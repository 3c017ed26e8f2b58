/*
 * Tests the static Lizenzen class against the licence tables of the shared "mandanten" database.
 * Each test first calls InitLizenzen, which empties those tables except the row with code 0,
 * inserts the test's rows, calls Init with a User2 made from the current user, and reloads the
 * private cached table.
 */
using System;
using System.Collections;
using System.Reflection;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Xunit;

namespace Fenvito.Tests
{
	public class LizenzenTests
	{
		private static void InitLizenzen(string rows)
		{
			User u = Datenbank.User;
			// The row with LizenzCode 0 survives every reset; it is the first row asserted after
			// the rebuild below.
			Datenbank.Sql("DELETE FROM Lizenzen WHERE LizenzCode<>0; DELETE FROM Aktive_Lizenzen;" + rows, "mandanten");
			Assert.True(Lizenzen.Init(new User2(u.Datenbankverbindung, u.Username, u.ID, u.VerbindungsID, u.LoginTime, u.Mandant)));
			// The licence table is loaded once when Lizenzen starts; this reloads it for each test.
			((FenvitoDataTable)typeof(Lizenzen).GetField("zdt", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Resync();
		}

		[Fact]
		public void LizenzenZählenSperrenUndAuflisten()
		{
			InitLizenzen("INSERT INTO Lizenzen (LizenzCode,Programm,Lizenzen,aBezeichnung) VALUES (65537,1,3,'WaWi'),(65537,2,2,'WaWi'),(131093,21,4,'RW');"
				+ "INSERT INTO Aktive_Lizenzen (LizenzCode,UID,aMandant,UserID,aUser,Programm,dateAlive) VALUES (65537,'X','t',1,'a',1,NOW()),(65537,'Y','t',2,'b',2,SUBDATE(NOW(),INTERVAL 1 HOUR));");

			// The two WaWi rows of code 65537 add up: 3 + 2 = 5.
			Assert.Equal(5, Lizenzen.GetLicenseCount(LizenzTyp.WaWi));
			Assert.Equal(4, Lizenzen.GetLicenseCount(LizenzTyp.RW));
			Assert.Equal(0, Lizenzen.GetLicenseCount(LizenzTyp.PPS));
			Assert.False(Lizenzen.GetLicenseLock((int)LizenzTyp.WaWi));
			// A type with no licences reports as locked.
			Assert.True(Lizenzen.GetLicenseLock((int)LizenzTyp.PPS));

			// While locked, WaWi counts 0 licences. It is unlocked again so the list below sees
			// the bought licences.
			Lizenzen.SetLicenseLock((int)LizenzTyp.WaWi, true);
			Assert.Equal(0, Lizenzen.GetLicenseCount(LizenzTyp.WaWi));
			Assert.True(Lizenzen.GetLicenseLock((int)LizenzTyp.WaWi));
			Lizenzen.SetLicenseLock((int)LizenzTyp.WaWi, false);

			// Per code: name, bought licences, and those in use now (the stale session is not counted).
			IList list = Lizenzen.GetLicenseList();
			Assert.Equal(2, list.Count);
			IList wawi = (IList)list[0];
			Assert.Equal(65537, Convert.ToInt32(wawi[0]));
			// Cell 2 holds the bought licences and cell 3 those in use.
			Assert.Equal("5", wawi[2].ToString());
			Assert.Equal("1", wawi[3].ToString());
			Assert.Single(Lizenzen.GetUserList(LizenzTyp.WaWi));

			Assert.Equal("RD", LicenseStatusHelper.GetStatusCode(LizenzStatus.ReadError));
			Assert.Equal("WaWi / EDIFACT", Lizenzen.GetFriendlyName((int)LizenzTyp.WaWi_EDIFACT));
		}

		[Fact]
		public void ModullizenzWirdOhneDongleVerweigert()
		{
			InitLizenzen("INSERT INTO Lizenzen (LizenzCode,Programm,Lizenzen,aBezeichnung) VALUES (65537,1,3,'WaWi');");

			// Licences are bought, but the dongle refuses: no licence, no session row.
			Assert.Null(Lizenzen.OpenLicense(LizenzTyp.WaWi));
			// No row may be written to Aktive_Lizenzen when the licence is refused.
			Assert.Equal(LizenzStatus.HP_Error, Lizenzen.HASP_LicenseStatus);
			Assert.Equal("0", Datenbank.User.Datenbankverbindung.gettext("SELECT COUNT(*) FROM mandanten.Aktive_Lizenzen"));

			// An add-on whose main package has no licence is refused as such.
			Assert.Null(Lizenzen.OpenLicense(LizenzTyp.RW_AlgBh));
			Assert.Equal(LizenzStatus.HP_Error, Lizenzen.LastError);

		}

		[Fact]
		public void LizenztabelleNeuAufbauen()
		{
			InitLizenzen("INSERT INTO Lizenzen (LizenzCode,Programm,Lizenzen,aBezeichnung) VALUES (131093,21,4,'RW');");

			SortedList counts = new SortedList();
			counts.Add((int)LizenzTyp.WaWi, 3);
			// After the rebuild only the code-0 row and a WaWi row with Lizenzen 1 remain. RW
			// drops to 0 licences.
			Assert.True(Lizenzen.UpdateLicenseDB(counts));

			IList rows = Datenbank.User.Datenbankverbindung.getmore("SELECT LizenzCode,Programm,Lizenzen,aBezeichnung,Aktiv FROM mandanten.Lizenzen ORDER BY LizenzCode");
			Assert.Equal(2, rows.Count);
			Assert.Equal("0", ((IList)rows[0])[0].ToString());
			Assert.Equal(new object[] { "65537", "1", "1", "WaWi", "True" }, ToStrings((IList)rows[1]));
			Assert.Equal(1, Lizenzen.GetLicenseCount(LizenzTyp.WaWi));
			Assert.Equal(0, Lizenzen.GetLicenseCount(LizenzTyp.RW));
		}

		/// <summary>
		/// Each cell is turned into a string, so the row can be compared with a string array.
		/// </summary>
		private static object[] ToStrings(IList row)
		{
			object[] res = new object[row.Count];
			for (int i = 0; i < row.Count; i++)
				res[i] = row[i].ToString();
			return res;
		}
	}
}
