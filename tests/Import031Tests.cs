/*
 * Tests the legacy transfer importers, the ID mapping files they leave behind, the import window
 * and the schema-update script generator, all against the live tenant database. Each import test
 * first calls Anmelden, which empties a per-tenant temp folder and stores it as the Importtemp
 * setting, so the mapping files the importers write can be read back from that folder. Input files
 * are written in code page 850 and mapping files are read in code page 1252. A mapping line has
 * the form "key=id=Not use". Updateskript builds a new and an old copy of the tenant database and
 * returns the update script generated from their difference.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using Benutzerverwaltung;
using DatabaseUpdate;
using Import;
using Microsoft.Win32;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	/// <summary>Import: the legacy FiBu transfer import with its ID mapping files, and the schema-update scripts.</summary>
	public class Import031Tests
	{
		/// <summary>
		/// Holds the tenant name, so the folder is per tenant, and ends in a separator so that Dir
		/// + name gives a full path.
		/// </summary>
		private static readonly string Dir = Path.Combine(Path.GetTempPath(), "fenvito_import_" + Datenbank.Tenant) + Path.DirectorySeparatorChar;

		/// <summary>Logs in and points the setting Importtemp at an empty folder of this test.</summary>
		private static User Anmelden()
		{
			User u = Datenbank.User;
			// The folder is removed with its contents and made again, so mapping files from an
			// earlier test can't satisfy the assertions of this one.
			if (Directory.Exists(Dir))
				Directory.Delete(Dir, true);
			Directory.CreateDirectory(Dir);
			// The importers' mapping files are expected in Dir, so the setting must point there
			// before any importer is created.
			using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(@"Software\Valnefen\FENVITO DEMO"))
				rk.SetValue("Importtemp", Dir);
			return u;
		}

		private static string Datei(string name, params string[] zeilen)
		{
			// Returns the full path, which the importers take as their transfer-file argument.
			string pfad = Dir + name;
			File.WriteAllLines(pfad, zeilen, Encoding.GetEncoding(850));
			return pfad;
		}

		/// <summary>A structure file naming n fields.</summary>
		private static string Struk(int n)
		{
			// Every call writes the same struk.txt, so a later call overwrites an earlier one;
			// Struk(13) gives the lines F0 to F12, one per semicolon-separated field of a 13-field
			// transfer row.
			return Datei("struk.txt", Enumerable.Range(0, n).Select(i => "F" + i).ToArray());
		}

		private static string[] Zuordnung(string name)
		{
			return File.ReadAllLines(Dir + name, Encoding.GetEncoding(1252));
		}

		private static string Id(string sql)
		{
			// Returns the query's value as text, so IDs and counts are compared as strings
			// throughout.
			return Datenbank.User.Datenbankverbindung.gettext(sql);
		}

		[Fact]
		public void IdZuordnungSchreibenUndLesen()
		{
			Anmelden();
			// The third argument is true when writing a mapping and false when reading it; the
			// file name joins the kind, "_" and the first argument, giving Kostenstelle_1.txt.
			IdZuordnung w = new IdZuordnung("1", "Kostenstelle", true);
			w.Schreiben_("K100", "17", "Not use");
			// The file is read back only after it is closed.
			w.SchreibenSchließen();
			Assert.Equal(new[] { "K100=17=Not use" }, Zuordnung("Kostenstelle_1.txt"));

			IdZuordnung r = new IdZuordnung("1", "Kostenstelle", false);
			// Lesen fills the id dictionary, keyed by the source key, with integer IDs: "K100"
			// maps to 17.
			r.Lesen();
			r.LesenSchließen();
			Assert.Equal(17, r.id["K100"]);
		}

		// The export files of FENVITO Projekt, as the import window reads them: a FiBu file's
		// cost centre and a PPS file's machine (its schema written along) go through their
		// DataSets' imports; a file of no import DataSet is refused.
		[Fact]
		public void ExportdateienVonFenvitoProjekt()
		{
			Anmelden();
			Directory.CreateDirectory(Path.Combine(System.Windows.Forms.Application.StartupPath, "Import_Log"));
			// Rows from earlier runs are removed, so the values asserted below can only come from
			// these imports.
			Datenbank.Sql("DELETE FROM kostenstelle WHERE Nummer=9100; DELETE FROM RessourcenHeader WHERE aNummer='M9';", Datenbank.Tenant);
			Import.DataSetKlassen.FiBu.FiBuDataSet fibu = new Import.DataSetKlassen.FiBu.FiBuDataSet();
			var k = fibu.Kostenstelle.NewKostenstelleRow();
			k.Nummer = 9100;
			k.Bezeichnung = "Lager";
			fibu.Kostenstelle.AddKostenstelleRow(k);
			fibu.WriteXml(Dir + "fibu.xml");
			Import.DataSetKlassen.PPS.PPSDataSet pps = new Import.DataSetKlassen.PPS.PPSDataSet();
			var m = pps.Maschine.NewMaschineRow();
			m.Maschinennummer = "M9";
			m.Bezeichnung = "Fräse";
			m.Kosten_TA_pro_Minute = 2m;
			pps.Maschine.AddMaschineRow(m);
			pps.WriteXml(Dir + "pps.xml", System.Data.XmlWriteMode.WriteSchema);
			// Its root element belongs to no import DataSet, so the import refuses this file.
			File.WriteAllText(Dir + "kunden.xml", "<Kunden><Nummer>1</Nummer></Kunden>");

			// Each call returns the names of its log files; one table imported gives one log.
			Assert.Equal(new ArrayList { "Kostenstelle.log" }, ImportFormular.DatenImportieren(Dir + "fibu.xml"));
			Assert.Equal(new ArrayList { "Maschine.log" }, ImportFormular.DatenImportieren(Dir + "pps.xml"));
			Assert.Equal("Lager", Id("SELECT aName FROM kostenstelle WHERE Nummer=9100"));
			Assert.Equal("Fräse", new PPS.Ressourcen.Maschine("M9").Bezeichnung);
			Assert.Throws<ApplicationException>(() => ImportFormular.DatenImportieren(Dir + "kunden.xml"));
		}

		// From the import window (made as the tests make licensed windows, then its
		// constructor's steps): a file with an account of unknown partner 79998 imported, then a clean
		// one (an account of partner 79997): the first box names the error under its log, the
		// second shows none of it.
		[Fact]
		public void ImportfensterZeigtNurDieFehlerDesImports()
		{
			Anmelden();
			// INSERT IGNORE adds the fiscal parameters and year only if they are missing. Partner
			// 79997 is created and 79998 deleted, so the first file refers to an unknown partner.
			Datenbank.Sql("INSERT IGNORE INTO fibuparameter (FiBuParameterID,eSKR,eKontonummern,GeschaeftsJahrID,bEingerichtet) VALUES (1,3,4,1,1);"
				+ "INSERT IGNORE INTO geschaeftsjahr (JahrID,dateBeginn,dateEnde,eJahrTyp) VALUES (1,'2024-01-01','2024-12-31',1);"
				+ "DELETE FROM kunden WHERE Nummer IN (79997,79998); INSERT INTO kunden (Nummer,aFirm1) VALUES (79997,'Bank Test 3');", Datenbank.Tenant);
			// Each file holds one bank account row and is named after its partner number.
			foreach (int nr in new[] { 79998, 79997 })
			{
				Import.DataSetKlassen.WaWi.WaWiDataSet ds = new Import.DataSetKlassen.WaWi.WaWiDataSet();
				var r = ds.BankverbindungenGP.NewBankverbindungenGPRow();
				r.GeschäftspartnerNr = nr;
				r.Kontonummer = "4711";
				r.BLZ = "10070848";
				ds.BankverbindungenGP.Rows.Add(r);
				ds.WriteXml(Dir + nr + ".xml");
			}
			// Init and the window's controls are private, so they are reached through reflection.
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			string[] boxen = new string[2];
			using (ImportFormular f = PPSRessourcenTests.Fenster<ImportFormular>())
			{
				Func<string, object> feld = name => typeof(ImportFormular).GetField(name, alle).GetValue(f);
				// Init is run by hand as a step of the constructor before the window is shown.
				typeof(ImportFormular).GetMethod("Init", alle).Invoke(f, null);
				f.Show();
				for (int i = 0; i < 2; i++)
				{
					((System.Windows.Forms.TextBox)feld("tbDatei")).Text = Dir + (79998 - i) + ".xml";
					((System.Windows.Forms.Button)feld("buDatenImportieren")).PerformClick();
					// With i = 0 the box holds the result of 79998.xml, and with i = 1 the result
					// of 79997.xml. The second box must not carry over the first import's error.
					boxen[i] = ((System.Windows.Forms.TextBox)feld("tbErgebnis")).Text;
				}
			}
			Assert.Contains("BankverbindungenGP.log: " + Environment.NewLine, boxen[0]);
			Assert.Contains("Geschäftspartner 79998 nicht gefunden", boxen[0]);
			Assert.Equal("BankverbindungenGP.log: keine Fehler" + Environment.NewLine + "Der Import ist beendet." + Environment.NewLine, boxen[1]);
		}

		[Fact]
		public void KostenstellenimportOrdnetVorhandeneZu()
		{
			User u = Anmelden();
			// The table is emptied and given one row of eTyp 0 and one of eTyp 1, so the import's
			// matches can be told apart by type.
			Datenbank.Sql("DELETE FROM kostenstelle; INSERT INTO kostenstelle (eTyp,aName,fpSaldo2Vorjahr,fpUmsatzSollAktPeriode) VALUES (0,'Verwaltung',5,3);"
				+ "INSERT INTO kostenstelle (eTyp,aName,fpSaldo2Vorjahr,fpUmsatzHabenAktPeriode) VALUES (1,'Auftrag',6,4);", Datenbank.Tenant);
			string kst = Id("SELECT KostenstelleID FROM kostenstelle WHERE eTyp=0");
			string ktr = Id("SELECT KostenstelleID FROM kostenstelle WHERE eTyp=1");
			// The third row has 2 in its second field where the others have 1, the tenant passed
			// to the importer; it is neither counted nor mapped. Of the other two rows, the one
			// with tenth field 0 (K100) maps to the eTyp 0 row and the one with 1 (T200) maps to
			// the eTyp 1 row.
			string transfer = Datei("kst.txt",
				"0;1;0;3;0;0;0;Verwaltung;0;0;K100;0;5",
				"0;1;0;4;0;0;0;Auftrag;0;1;T200;0;6",
				"0;2;0;4;0;0;0;Anderer Mandant;0;x;T300;0;6");

			Kostenstellenimport imp = new Kostenstellenimport(u, transfer, "1", Struk(13));
			imp.Importieren();

			Assert.Equal(2, imp.anzahl);
			Assert.Equal(new[] { "K100=" + kst + "=Not use" }, Zuordnung("Kostenstelle_1.txt"));
			Assert.Equal(new[] { "T200=" + ktr + "=Not use" }, Zuordnung("Kostentraeger_1.txt"));
			// The count stays at 2, so existing rows were matched and none was inserted.
			Assert.Equal("2", Id("SELECT COUNT(*) FROM kostenstelle"));
		}

		[Fact]
		public void ZahlungsbedingungsimportOrdnetGleicheZu()
		{
			User u = Anmelden();
			// Foreign key checks are turned off so the table can be emptied.
			Datenbank.Sql("SET FOREIGN_KEY_CHECKS=0; DELETE FROM zahlungsbedingungen; INSERT INTO zahlungsbedingungen (aBezeichnung,SkontoTage,fpSkonto,NettoTage) VALUES ('14 Tage 2%',14,2,30);", Datenbank.Tenant);
			string id = Id("SELECT ZBedID FROM zahlungsbedingungen");
			// Z1 equals the existing condition and is mapped to it. Z3 is new and gets inserted.
			// Z2, whose last field is 2 rather than 1, is neither inserted nor mapped.
			string transfer = Datei("zb.txt", "0;Z1;14 Tage 2%;14;2.00;30;0;0;0;1", "0;Z2;sofort;0;0;0;0;0;0;2", "0;Z3;10 Tage 2,5%;10;2.50;30;0;0;0;1");

			Zahlungsbedinungimport imp = new Zahlungsbedinungimport(u, transfer, "1", Struk(10));
			imp.Importieren();

			// Z1, which was matched, and Z3, which was inserted, are both counted.
			Assert.Equal(2, imp.anzahl);
			string neu = Id("SELECT ZBedID FROM zahlungsbedingungen WHERE aBezeichnung='10 Tage 2,5%'");
			Assert.Equal(new[] { "Z1=" + id + "=Not use", "Z3=" + neu + "=Not use" }, Zuordnung("Zahlungsbedingung_1.txt"));
			// the file's "2.50" read in the program's German culture
			Assert.Equal(2.5m, decimal.Parse(Id("SELECT fpSkonto FROM zahlungsbedingungen WHERE ZBedID=" + neu)));
		}

		/// <summary>
		/// Tax keys come in two runs on one importer: 'M' opens the mapping file and the status
		/// window, 'V' (numbers + 450) goes on writing into them and closes them.
		/// </summary>
		[Fact]
		public void SteuerschlüsselimportMundVundSachkontenzuordnung()
		{
			User u = Anmelden();
			// a new key's accounts are looked up in the ledger's chart (SKR03)
			BuchungModulTests.Einrichten();
			// Only key 1 and key 459 exist. Key 459 is the 'V' key 9 plus 450.
			Datenbank.Sql("SET FOREIGN_KEY_CHECKS=0; DELETE FROM steuerschluessel WHERE SteuerschluesselID<>0; DELETE FROM sachkonto WHERE SachKontoID<>0;"
				+ "INSERT INTO steuerschluessel (Nummer,aBezeichnung,fpSteuersatz) VALUES (1,'USt 19',19),(459,'VSt 19',19);"
				+ "INSERT INTO sachkonto (Nummer,StSchl,SKRNummer) VALUES (4400,0,3),(4500,0,3),(1771,0,3),(8300,0,3),(3736,0,3);", Datenbank.Tenant);
			string m = Id("SELECT SteuerschluesselID FROM steuerschluessel WHERE Nummer=1");
			string v = Id("SELECT SteuerschluesselID FROM steuerschluessel WHERE Nummer=459");
			string sk1 = Id("SELECT SachkontoID FROM sachkonto WHERE Nummer=4400");
			string sk2 = Id("SELECT SachkontoID FROM sachkonto WHERE Nummer=4500");
			string struk = Struk(13);
			// Rows 1 and 3 have 1 in their fourth field and reach the mapping: key 1 is matched
			// and key 3 is inserted. Row 2 has 2 there and does not reach it.
			string tm = Datei("stm.txt", "0;1;19.00;1;3806;8400;8736;0;USt 19;0;0;0;3807", "0;2;7.00;2;3801;8300;8731;0;USt 7;0;0;0;3802", "0;3;7.00;1;1771;8300;3736;0;USt 7;0;0;0;1771");
			string tv = Datei("stv.txt", "0;9;19.00;1;1576;3400;3736;0;VSt 19;0;0;0;0");
			// This pre-written account mapping links 8400 to sk1 and 1000 to sk2. Account 8400
			// appears in key 1's row and account 1000 in none.
			Datei("Sachkontenstamm_1.txt", "8400=" + sk1 + "=1", "1000=" + sk2 + "=Not use");

			Steuerschlüsselimport imp = new Steuerschlüsselimport(u, "1");
			// Both files and both structures are passed on each run; the letter chooses which file
			// is imported.
			imp.Laden('M', tm, struk, tv, struk);
			imp.Importieren();
			imp.Laden('V', tm, struk, tv, struk);
			imp.Importieren();

			string neu = Id("SELECT SteuerschluesselID FROM steuerschluessel WHERE Nummer=3");
			Assert.Equal(new[] { "1=" + m + "=Not use", "3=" + neu + "=Not use", "9=" + v + "=Not use" }, Zuordnung("Steuerschlüssel_1.txt"));
			Assert.Equal(1, imp.anzahl);
			// the file's "7.00" read in the program's German culture
			Assert.Equal(7m, decimal.Parse(Id("SELECT fpSteuersatz FROM steuerschluessel WHERE Nummer=3")));

			// sk1 takes key 1's ID through its mapped number 8400. sk2's number 1000 appears in no
			// key row, so it keeps 0.
			imp.SteuerschlZuSachkonto();
			Assert.Equal(m, Id("SELECT StSchl FROM sachkonto WHERE SachkontoID=" + sk1));
			Assert.Equal("0", Id("SELECT StSchl FROM sachkonto WHERE SachkontoID=" + sk2));
		}

		[Fact]
		public void SteuerschluesselMitPassendemSatzOderFehler()
		{
			User u = Anmelden();
			Datenbank.Sql("SET FOREIGN_KEY_CHECKS=0; DELETE FROM steuerschluessel WHERE SteuerschluesselID<>0; INSERT INTO steuerschluessel (Nummer,aBezeichnung,fpSteuersatz) VALUES (1,'USt 19',19);", Datenbank.Tenant);
			int id = int.Parse(Id("SELECT SteuerschluesselID FROM steuerschluessel WHERE Nummer=1"));

			Steuerschluessel st = new Steuerschluessel(u, "1");
			// An existing key with the matching rate returns its own ID. An unknown ID returns -1
			// and is written to the error log.
			Assert.Equal(id, st.GetSteuerschluessel(id, 19));
			Assert.Equal(-1, st.GetSteuerschluessel(id + 100, 19));
			// The error log is read only after Schließen.
			st.Schließen();

			// The log holds a header line followed by the unknown ID in single quotes.
			Assert.Equal(new[] { "//STEUERSCHLÜSSEL", "'" + (id + 100) + "'" }, Zuordnung("Errorlog_Steuerschlüssel.txt"));
		}

		[Fact]
		public void PositionstexteZuordnenUndSuchen()
		{
			Anmelden();
			string texte = Dir + "texte";
			Directory.CreateDirectory(texte);
			File.WriteAllLines(Path.Combine(texte, "HWT001"), new[] { "K100", "Langtext" }, Encoding.GetEncoding(850));
			File.WriteAllLines(Path.Combine(texte, "ANDERE"), new[] { "K200" }, Encoding.GetEncoding(850));

			// Only HWT001 reaches the mapping, keyed by its first line, with its path as the
			// value. ANDERE does not.
			new Positionstexteimport(texte).Transfer();
			Assert.Equal(new[] { "K100=" + Path.Combine(texte, "HWT001") + "=Not use" }, Zuordnung("Positionstexte_1.txt"));

			// The search text "K1" finds the mapped key K100.
			Positionstexteimport suche = new Positionstexteimport(new StringBuilder("K1"));
			suche.Positionstextdateilesen();
			Assert.Equal(new ArrayList { "K100" }, suche.posidlist);
		}

		[Fact]
		public void KategorienNeuNummerieren()
		{
			Anmelden();
			// Rows 1 and 12 belong to root 1 and row 13 to root 7. Rows from earlier runs with
			// these IDs are removed first.
			Datenbank.Sql("DELETE FROM kategorien WHERE root=1 OR KategorienID IN (12,13); INSERT INTO kategorien (KategorienID,root) VALUES (1,1),(12,1),(13,7);", Datenbank.Tenant);
			int anzahl = int.Parse(Id("SELECT COUNT(*) FROM kategorien"));

			ImportNachbearbeitung.KategorienUpdate(KategorienTyp.WarenKategorien);

			// Row 1 gets lft 1 and rgt 2·anzahl+1; with 12 rows in the table that is "1 25". Row
			// 13, under another root, keeps "0 0".
			Assert.Equal("1 " + (2 * anzahl + 1), Id("SELECT CONCAT(lft,' ',rgt) FROM kategorien WHERE KategorienID=1"));
			Assert.Equal("24 25", Id("SELECT CONCAT(lft,' ',rgt) FROM kategorien WHERE KategorienID=12"));
			Assert.Equal("0 0", Id("SELECT CONCAT(lft,' ',rgt) FROM kategorien WHERE KategorienID=13"));
		}

		private static User Mandant(string db, string extra)
		{
			// The database is dropped and created again, so every call starts from the bare tenant
			// schema plus the extra SQL.
			Datenbank.Sql("DROP DATABASE IF EXISTS " + db + "; CREATE DATABASE " + db + "; GRANT ALL ON " + db + ".* TO '" + Datenbank.Login + "'@'%';", "");
			Datenbank.Sql(Datenbank.TenantSchema() + "INSERT INTO mandant (aFirma) VALUES ('Testfirma');"
				+ "INSERT INTO User (aUsername) VALUES ('" + Datenbank.Login + "');" + extra, db);
			return new User(db, Datenbank.Server, Datenbank.Port, "MySQL_Direct", Datenbank.Login, Datenbank.Password);
		}

		private static string Updateskript(string version, string neuExtra, string altExtra)
		{
			User upd = Datenbank.User;
			// The version is recorded in the Updates table of db_updates before the generator
			// runs.
			Datenbank.Sql(Datenbank.SqlFile("db_updates.sql") + "DELETE FROM Updates WHERE aVersion='" + version + "';"
				+ "INSERT INTO Updates (aVersion) VALUES ('" + version + "');"
				+ "GRANT ALL ON db_updates.* TO '" + Datenbank.Login + "'@'%';");
			try
			{
				User neu = Mandant(Datenbank.Tenant + "_neu", neuExtra);
				User alt = Mandant(Datenbank.Tenant + "_alt", altExtra);

				DatabaseDef dd = new DatabaseDef(neu, alt, upd, version);
				dd.Load_FieldMapping();
				// tabula_rasa(true) must return false. Afterwards upd's connection must still
				// point at the tenant database.
				Assert.False(dd.tabula_rasa(true));
				Assert.Equal(Datenbank.Tenant, upd.Datenbankverbindung.Database);

				// The generator writes the script to the temp folder under the name
				// DBUpdate-<version>-0.sql.
				string datei = Path.GetTempPath() + "DBUpdate-" + version + "-0.sql";
				File.SetAttributes(datei, FileAttributes.Normal);
				return File.ReadAllText(datei);
			}
			finally
			{
				// The logins of the two databases made themselves the current user; the tenant's login is current again.
				new User(Datenbank.Tenant, Datenbank.Server, Datenbank.Port, "MySQL_Direct", Datenbank.Login, Datenbank.Password);
			}
		}

		/// <summary>The update script from the old to the new database: new table, new field, dropped table.</summary>
		[Fact]
		public void UpdateskriptZweierDatenbanken()
		{
			// The new database adds a table, plus a column and an index on kategorien; the old one
			// has a table the new one lacks. The script must create, alter and drop them.
			string skript = Updateskript(Datenbank.Tenant,
				"CREATE TABLE neutabelle (ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY, aText VARCHAR(20) NOT NULL DEFAULT 'a b');"
				+ "ALTER TABLE kategorien ADD COLUMN aName VARCHAR(64) NOT NULL DEFAULT '', ADD KEY idxName (aName);",
				"CREATE TABLE alttabelle (ID INT);");

			// The expected texts mix \r\n and \n line ends exactly as the generator writes them,
			// so the comparisons match character for character.
			Assert.Contains("CREATE TABLE `neutabelle` (\r\n  `ID` int(11) NOT NULL AUTO_INCREMENT,\r\n  `aText` varchar(20) NOT NULL DEFAULT 'a b',\r\n  PRIMARY KEY (`ID`)\r\n) ENGINE=InnoDB;", skript);
			Assert.Contains("ALTER TABLE `kategorien`\n  ADD COLUMN `aName` varchar(64) NOT NULL DEFAULT '',\r\n  ADD INDEX `idxName` (`aName`);", skript);
			Assert.Contains("DROP TABLE `alttabelle`;", skript);
		}

		/// <summary>A changed key takes the foreign keys that reference it along: dropped first, added again last.</summary>
		[Fact]
		public void UpdateskriptGeänderterSchlüsselMitFremdschlüssel()
		{
			string tabellen = "CREATE TABLE c (ID INT NOT NULL PRIMARY KEY, PCode INT, KEY iP (PCode), CONSTRAINT fkc FOREIGN KEY (PCode) REFERENCES p (Code));";
			// A different version string from the other test keeps the two Updates rows apart. Key
			// uCode is unique in the old database and plain in the new one, and fkc references its
			// column.
			string skript = Updateskript(Datenbank.Tenant + "k",
				"CREATE TABLE p (ID INT NOT NULL PRIMARY KEY, Code INT, KEY uCode (Code));" + tabellen,
				"CREATE TABLE p (ID INT NOT NULL PRIMARY KEY, Code INT, UNIQUE KEY uCode (Code));" + tabellen);

			int drop = skript.IndexOf("ALTER TABLE `c`\r\n  DROP FOREIGN KEY `fkc`;");
			int key = skript.IndexOf("ALTER TABLE `p`\n  DROP INDEX `uCode`,\r\n  ADD INDEX `uCode` (`Code`);");
			int add = skript.IndexOf("ALTER TABLE `c`\n  ADD CONSTRAINT `fkc` FOREIGN KEY (`PCode`) REFERENCES `p` (`Code`);");
			// The script is passed as the message, so a failure shows it whole.
			Assert.True(drop >= 0 && key > drop && add > key, skript);
		}
	}
}
