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
	}
}
