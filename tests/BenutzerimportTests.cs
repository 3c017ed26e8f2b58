using System.IO;
using System.Text;
using System.Windows.Forms;
using Benutzerimport.Base;
using Benutzerimport.Importklassen;
using Benutzerverwaltung;
using Import.DataSetKlassen.WaWi;
using Xunit;

namespace Fenvito.Tests
{
	/// <summary>002_Benutzerimport: ASCII import profiles, scripts and field mappings; importing a delimited text file.</summary>
	public class BenutzerimportTests
	{
		private static readonly string Dir = Path.Combine(Path.GetTempPath(), "fenvito_benutzerimport_" + Datenbank.Tenant);

		/// <summary>Logs in with the FiBu parameters set (5-digit personal accounts: customers 10000-69999) and an empty import log folder.</summary>
		private static User Anmelden()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM kunden; INSERT IGNORE INTO fibuparameter (FiBuParameterID,eSKR,eKontonummern,GeschaeftsJahrID,bEingerichtet) VALUES (1,3,4,1,1);"
				+ "INSERT IGNORE INTO geschaeftsjahr (JahrID,dateBeginn,dateEnde,eJahrTyp) VALUES (1,'2024-01-01','2024-12-31',1);", Datenbank.Tenant);
			Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Import_Log"));
			File.Delete(Path.Combine(Application.StartupPath, "Import_Log", "Kunden.log"));
			Directory.CreateDirectory(Dir);
			return u;
		}

		/// <summary>A profile with one saved customer script reading this file, ';'-separated, columns mapped in order onto the given Kunden columns.</summary>
		private static Profil KundenProfil(string datei, params string[] zielspalten)
		{
			Profil p = new Profil();
			p.Name = "Kundenprofil";
			p.Speichern();
			p.NeuesSkript();
			ImportSkript s = p.AktuellesSkript;
			s.Importtyp = ImportTyp.KUNDE;
			s.Trennzeichen = ';';
			s.Codierung = Codierung.UTF8;
			s.TransferdateiPfad = datei;
			s.Speichern();
			WaWiDataSet.KundenDataTable t = new WaWiDataSet().Kunden;
			for (int i = 0; i < zielspalten.Length; i++)
				s.NeueFeldzuordnung(i, "F" + i, t.Columns[zielspalten[i]].Ordinal, zielspalten[i]);
			s.FeldZuordnungSpeichern();
			return p;
		}

		private static string Datei(params string[] zeilen)
		{
			string pfad = Path.Combine(Dir, "kunden.txt");
			File.WriteAllLines(pfad, zeilen, Encoding.UTF8);
			return pfad;
		}

		// J1: a script with type, file, delimiter, encoding and one mapping passes the check; without
		// a delimiter slot 2 names it. The mapping is stored with the script.
		[Fact]
		public void SkriptPflichtfelderUndFeldzuordnung()
		{
			Anmelden();
			Profil p = KundenProfil(Datei(), "Kundennummer");
			ImportSkript s = p.AktuellesSkript;
			s.Check();
			Assert.Equal(new[] { "OK", "OK", "OK", "OK", "OK" }, s.Pflichtfelder);
			s.Trennzeichen = -1;
			s.Check();
			Assert.Equal("Kein Trennungszeichen ausgewählt.", s.Pflichtfelder[2]);

			ImportSkript geladen = new ImportSkript(s.ID);
			Assert.Equal(ImportTyp.KUNDE, geladen.Importtyp);
			FeldZuordnung z = Assert.IsType<FeldZuordnung>(Assert.Single(geladen.Feldzuordnung));
			Assert.Equal("Kundennummer", z.Zielfeldnamen);
		}

		// J2 (customers): one line of the text file becomes customer 10001 "Muster GmbH" in Berlin;
		// the import's log stays empty.
		[Fact]
		public void KundeAusTextdatei()
		{
			Anmelden();
			Profil p = KundenProfil(Datei("10001;Muster GmbH;Hauptstr.;1;12345;Berlin;DE"),
				"Kundennummer", "Firmenbezeichnung1", "Straße", "Hausnummer", "Postleitzahl", "Ort", "Land");

			string log = new KundenImport(p).Importieren();

			Assert.Equal("Kunden.log", log);
			Assert.Equal("", File.ReadAllText(Path.Combine(Application.StartupPath, "Import_Log", log)));
			Assert.Equal("Muster GmbH|Hauptstr. 1|12345|Berlin|0",
				Datenbank.User.Datenbankverbindung.gettext("SELECT CONCAT_WS('|',aFirmBez1,aStrasse,aPLZ,aOrt,eStatus) FROM kunden WHERE Nummer=10001"));
			Assert.Equal(1, p.AnzahlErfolgreich);
		}

		// A customer number below MinKuNr is moved up by MinKuNr + 2000 and the customer becomes a
		// prospect; a taken number is refused and logged.
		[Fact]
		public void KundennummerUnterMinKuNrUndDoppelt()
		{
			Anmelden();
			Profil p = KundenProfil(Datei("15;Klein KG", "15;Doppelt KG"), "Kundennummer", "Firmenbezeichnung1");

			string log = new KundenImport(p).Importieren();

			Assert.Equal("Klein KG|1", Datenbank.User.Datenbankverbindung.gettext("SELECT CONCAT_WS('|',aFirmBez1,eStatus) FROM kunden WHERE Nummer=12015"));
			Assert.Equal("1", Datenbank.User.Datenbankverbindung.gettext("SELECT COUNT(*) FROM kunden"));
			Assert.Contains("Kundennummer 12015 bereits vergeben.", File.ReadAllText(Path.Combine(Application.StartupPath, "Import_Log", log)));
		}
	}
}
