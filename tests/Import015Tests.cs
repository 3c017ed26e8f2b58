using System.IO;
using System.Windows.Forms;
using Benutzerverwaltung;
using FiBuModul;
using Import.DataSetKlassen.FiBu;
using Import.ImportFactorys.FiBu;
using Import.ImportFactorys.WaWi;
using Import.ImportFactorys.Personal;
using Import.DataSetKlassen.Personal;
using Import.FenvitoProjektTechnologieImport;
using Xunit;

namespace Fenvito.Tests
{
	/// <summary>015_Import: the DataSet-based imports.</summary>
	public class Import015Tests
	{
		private static User Anmelden()
		{
			User u = Datenbank.User;
			Datenbank.Sql("INSERT IGNORE INTO fibuparameter (FiBuParameterID,eSKR,eKontonummern,GeschaeftsJahrID,bEingerichtet) VALUES (1,3,4,1,1);"
				+ "INSERT IGNORE INTO geschaeftsjahr (JahrID,dateBeginn,dateEnde,eJahrTyp) VALUES (1,'2024-01-01','2024-12-31',1);"
				+ "DELETE FROM kostenstelle;", Datenbank.Tenant);
			Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Import_Log"));
			File.Delete(Path.Combine(Application.StartupPath, "Import_Log", "Kostenstelle.log"));
			return u;
		}

		// FiBu import (cost centres): a row with number and name becomes a cost centre with its plan
		// figures; a row without name is logged and skipped; the DataSet is emptied.
		[Fact]
		public void KostenstellenAusDataSet()
		{
			User u = Anmelden();
			FiBuDataSet ds = new FiBuDataSet();
			FiBuDataSet.KostenstelleRow r = ds.Kostenstelle.NewKostenstelleRow();
			r.Nummer = 100;
			r.Bezeichnung = "Verwaltung";
			r.Plan_gesamt = 1200m;
			ds.Kostenstelle.AddKostenstelleRow(r);
			r = ds.Kostenstelle.NewKostenstelleRow();
			r.Nummer = 200;
			ds.Kostenstelle.AddKostenstelleRow(r);

			string log = FiBuImport.ImportiereKostenstelle(ds);

			Kostenstelle k = Kostenstelle.KostenstelleLaden(u, 100, KstKtrTyp.Kostenstelle);
			Assert.Equal("Verwaltung", k.Bezeichnung);
			Assert.Equal(1200m, k.PlanGesamt);
			Assert.Equal(0, ds.Kostenstelle.Count);
			Assert.Contains("Kostenstellennummer: 200|Sie müssen eine Nummer und eine Bezeichnung angeben",
				File.ReadAllText(Path.Combine(Application.StartupPath, "Import_Log", log)));
		}
	
		// J4 (reading the FENVITO-Projekt export): a D002.ASC line splits at commas, a field wrapped
		// in 0x7F keeps its commas; counting the lines of a file counts every line.
		[Fact]
		public void TechnologieDateiLesen()
		{
			string dir = Path.Combine(Path.GetTempPath(), "fenvito_tech_" + Datenbank.Tenant);
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, "D002.ASC"), "4711,Schraube M6,\x7FM6, verzinkt\x7F,A-4711,\r\n4712,Mutter M6,,A-4712,\r\n4713,Scheibe,,A-4713,\r\n",
				System.Text.Encoding.GetEncoding(850));
			TechnologieReader reader = new TechnologieReader(dir);

			reader.Init("D002.ASC");
			Assert.Equal(new object[] { "4711", "Schraube M6", "M6, verzinkt", "A-4711" }, reader.DateiReader("D002.ASC", 0).ToArray());

			StreamReader sr = null;
			Assert.Equal(3, reader.Init("D002.ASC", ref sr));
			sr.Close();
		}

		// WaWi imports: a document row names its customer by number; the number is looked up in
		// kunden, and an unknown number stops the row with an ApplicationException (never ID 0).
		[Fact]
		public void KundeNachNummerFinden()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM kunden; INSERT INTO kunden (KundenID,Nummer) VALUES (7,10001);", Datenbank.Tenant);
			Assert.Equal(7, WaWiImport.KundenIDFinden("10001"));
			Assert.Throws<System.ApplicationException>(() => WaWiImport.KundenIDFinden("10002"));
		}

		// Personnel import (D016 / PersonalDataSet): a row without personnel number is logged and
		// skipped, and the DataSet is emptied.
		[Fact]
		public void PersonalOhneNummer()
		{
			PersonalModulTests.Vorlagen();
			Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Import_Log"));
			PersonalDataSet ds = new PersonalDataSet();
			PersonalDataSet.PersonalRow r = ds.Personal.NewPersonalRow();
			r.Nachname = "Muster";
			ds.Personal.AddPersonalRow(r);

			string log = PersonalImport.ImportPersonal(ds);

			Assert.Equal(0, ds.Personal.Rows.Count);
			Assert.Contains("Personalnummer nicht bekannt|Sie müssen mindestens eine Personalnummer angeben",
				File.ReadAllText(Path.Combine(Application.StartupPath, "Import_Log", log)));
		}
	
		// J10 (follow-up articles): a row naming two known articles links them with its quantity and
		// insert mode; an unknown follow-up article is logged.
		[Fact]
		public void FolgeartikelAusDataSet()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM varianten WHERE aArtikelNummer IN ('F1','F2'); INSERT INTO varianten (aArtikelNummer,aBez) VALUES ('F1','Drucker'),('F2','Toner');", Datenbank.Tenant);
			string f1 = Datenbank.User.Datenbankverbindung.gettext("SELECT VariantenID FROM varianten WHERE aArtikelNummer='F1'");
			Import.DataSetKlassen.WaWi.WaWiDataSet ds = new Import.DataSetKlassen.WaWi.WaWiDataSet();
			var r = ds.Folgeartikel.NewFolgeartikelRow();
			r.Artikelnummer = "F1";
			r.Folgeartikelnummer = "F2";
			r.Menge = "2";
			r.Einfügemodus = "1";
			ds.Folgeartikel.AddFolgeartikelRow(r);
			r = ds.Folgeartikel.NewFolgeartikelRow();
			r.Artikelnummer = "F1";
			r.Folgeartikelnummer = "F9";
			ds.Folgeartikel.AddFolgeartikelRow(r);

			string log = WaWiImport.ImportFolgeartikel(ds);

			Assert.Equal("1|2.0000|1", Datenbank.User.Datenbankverbindung.gettext(
				"SELECT CONCAT_WS('|',COUNT(*),MAX(fpMenge),MAX(eVorschlagen)) FROM folgeartikel WHERE ArtikelID=" + f1));
			Assert.Contains("Zeile 2: Artikel F9 nicht gefunden", File.ReadAllText(Path.Combine(Application.StartupPath, "Import_Log", log)));
		}
	
		// J10 (PPS tools): a tool row becomes a PPS tool with its name, note and costs (the one cost
		// for set-up and machine time); a row without number is logged; the DataSet is emptied.
		[Fact]
		public void WerkzeugeAusDataSet()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM RessourcenHeader WHERE aNummer='WZ-1';", Datenbank.Tenant);
			File.Delete(Path.Combine(Application.StartupPath, "Import_Log", "Werkzeug.log"));
			Import.DataSetKlassen.PPS.PPSDataSet ds = new Import.DataSetKlassen.PPS.PPSDataSet();
			var r = ds.Werkzeug.NewWerkzeugRow();
			r.Werkzeugnummer = "WZ-1";
			r.Bezeichnung = "Bohrer 6 mm";
			r.Kosten = 2.5m;
			r.Notiz = "HSS";
			ds.Werkzeug.AddWerkzeugRow(r);
			r = ds.Werkzeug.NewWerkzeugRow();
			r.Bezeichnung = "Ohne Nummer";
			ds.Werkzeug.AddWerkzeugRow(r);

			string log = Import.ImportFactorys.PPS.PPSImport.ImportiereWerkzeuge(ds);

			PPS.Ressourcen.Werkzeug w = new PPS.Ressourcen.Werkzeug("WZ-1");
			Assert.Equal("Bohrer 6 mm|HSS|2.5000|2.5000", w.Bezeichnung + "|" + w.Bemerkung + "|" + w.Kostenobjekt.KostenTA.ToString(System.Globalization.CultureInfo.InvariantCulture)
				+ "|" + w.Kostenobjekt.KostenTSMasch.ToString(System.Globalization.CultureInfo.InvariantCulture));
			Assert.Equal(0, ds.Werkzeug.Rows.Count);
			Assert.Contains("Werkzeugnummer nicht bekannt|Sie müssen eine Werkzeugnummer angeben!", File.ReadAllText(Path.Combine(Application.StartupPath, "Import_Log", log)));
		}
	
		// J4 (articles from the FENVITO-Projekt export): a D002.ASC line (fields 0, 1, 93, 185)
		// becomes an article with both numbers, its name and description; no error text.
		[Fact]
		public void ArtikelAusFenvitoProjektExport()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM varianten WHERE aArtikelNummer='4721';", Datenbank.Tenant);
			string dir = Path.Combine(Path.GetTempPath(), "fenvito_d002_" + Datenbank.Tenant);
			Directory.CreateDirectory(dir);
			string[] felder = new string[186];
			for (int i = 0; i < felder.Length; i++)
				felder[i] = "";
			felder[0] = "4721";
			felder[1] = "Schraube M8";
			felder[93] = "verzinkt";
			felder[185] = "A-4721";
			File.WriteAllText(Path.Combine(dir, "D002.ASC"), string.Join(",", felder) + ",\r\n", System.Text.Encoding.GetEncoding(850));

			string fehler;
			using (Ladebalken balken = new Ladebalken(1, "Import"))
				fehler = TechImportController.BasisArtikelImportieren(new Import.DataSetKlassen.WaWi.WaWiDataSet(), new TechnologieReader(dir), balken);

			Assert.Null(fehler);
			Assert.Equal("Schraube M8|A-4721|verzinkt", Datenbank.User.Datenbankverbindung.gettext(
				"SELECT CONCAT_WS('|',aBez,aArtikelNummer2,aBeschreibung) FROM varianten WHERE aArtikelNummer='4721'"));
		}

		// Personnel import: a row with a number is stored as an employee together with its PPS
		// worker (022's Arbeitskraft.PPSArbeitskraftAnlegen).
		[Fact]
		public void PersonalMitNummerWirdMitArbeitskraftGespeichert()
		{
			User u = Datenbank.User;
			PersonalModulTests.Vorlagen();
			Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Import_Log"));
			PersonalDataSet ds = new PersonalDataSet();
			PersonalDataSet.PersonalRow r = ds.Personal.NewPersonalRow();
			r.Nachname = "Muster";
			r.Personalnummer = 815;
			ds.Personal.AddPersonalRow(r);

			PersonalImport.ImportPersonal(ds);

			Assert.Equal("1", u.Datenbankverbindung.gettext("SELECT COUNT(*) FROM personal WHERE Nummer=815 AND aName='Muster'"));
			Assert.Equal("1", u.Datenbankverbindung.gettext("SELECT COUNT(*) FROM arbeitskraft a JOIN personal p ON p.PersID=a.PersID WHERE p.Nummer=815"));
		}
	
		// J10 (PPS machines): a machine row becomes PPS machine M1 "Drehbank"; the DataSet is emptied.
		[Fact]
		public void MaschinenAusDataSet()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM RessourcenHeader WHERE aNummer='M1';", Datenbank.Tenant);
			Import.DataSetKlassen.PPS.PPSDataSet ds = new Import.DataSetKlassen.PPS.PPSDataSet();
			var r = ds.Maschine.NewMaschineRow();
			r.Maschinennummer = "M1";
			r.Bezeichnung = "Drehbank";
			r.Kosten_TA_pro_Minute = 1.5m;
			ds.Maschine.AddMaschineRow(r);

			string log = Import.ImportFactorys.PPS.PPSImport.ImportiereMaschinen(ds);

			Assert.Equal("Maschine.log", log);
			Assert.Equal("Drehbank", new PPS.Ressourcen.Maschine("M1").Bezeichnung);
			Assert.Equal(0, ds.Maschine.Rows.Count);
		}
	}
}
