using System;
using System.IO;
using System.Linq;
using BelegeModul;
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
	/// <summary>Import: the DataSet-based imports.</summary>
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
	
		// Reading the FENVITO-Projekt export: a D002.ASC line splits at commas, a field wrapped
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
			Datenbank.Sql("DELETE FROM kunden WHERE KundenID>2; INSERT INTO kunden (KundenID,Nummer) VALUES (7,10001);", Datenbank.Tenant);
			Assert.Equal(7, WaWiImport.KundenIDFinden("10001"));
			Assert.Throws<System.ApplicationException>(() => WaWiImport.KundenIDFinden("10002"));
		}

		// Personnel import (D016 / PersonalDataSet): a row without personnel number is logged and
		// skipped, and the DataSet is emptied.
		[Fact]
		public void PersonalOhneNummer()
		{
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
	
		// On a new installation the program folder has no Import_Log yet: the first import's log
		// makes it (the technology import window's first step, the personnel import, failed on it).
		[Fact]
		public void ErsterImportLegtLogordnerAn()
		{
			User u = Datenbank.User;
			string ordner = Path.Combine(Application.StartupPath, "Import_Log");
			if (Directory.Exists(ordner))
				Directory.Delete(ordner, true);
			PersonalDataSet ds = new PersonalDataSet();
			PersonalDataSet.PersonalRow r = ds.Personal.NewPersonalRow();
			r.Nachname = "Neu";
			ds.Personal.AddPersonalRow(r);

			string log = PersonalImport.ImportPersonal(ds);

			Assert.Contains("Personalnummer nicht bekannt", File.ReadAllText(Path.Combine(ordner, log)));
		}

		// Follow-up articles: a row naming two known articles links them with its quantity and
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
	
		// Articles: an article row in the unit "Tage" becomes an article planned in days (unit 14),
		// bought and sold in "Tage"; the unit "Tage" is entered among the units. An article with a
		// purchase tax key but no revenue account group and a price for break 1 without its quantity
		// is stored too.
		[Fact]
		public void ArtikelInTagen()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM varianten WHERE aArtikelNummer='STAFFEL-1';", Datenbank.Tenant);
			Import.DataSetKlassen.WaWi.WaWiDataSet ds = new Import.DataSetKlassen.WaWi.WaWiDataSet();
			var r = ds.Artikel.NewArtikelRow();
			r.Artikelnummer1 = "MIETE-1";
			r.Artikelbezeichnung1 = "Gerüstmiete";
			r.Einheit = "Tage";
			ds.Artikel.AddArtikelRow(r);
			r = ds.Artikel.NewArtikelRow();
			r.Artikelnummer1 = "STAFFEL-1";
			r.Einheit = "Tage";
			r.StSchlEK = "1";
			r.VKP_Staffel_1 = 9.5m;
			ds.Artikel.AddArtikelRow(r);

			WaWiImport.ImportArtikel(ds);

			Assert.Equal("Tage|Tage|14", Datenbank.User.Datenbankverbindung.gettext(
				"SELECT CONCAT_WS('|',b.aEKEinheit,b.aVKEinheit,b.PPSEinheitID) FROM basisartikel b JOIN varianten v ON v.BasisArtikelID=b.BasisArtikelID WHERE v.aArtikelNummer='MIETE-1'"));
			Assert.Equal("1", Datenbank.User.Datenbankverbindung.gettext("SELECT COUNT(*) FROM einheit WHERE aBez='Tage'"));
			Assert.Equal("1", Wert("SELECT COUNT(*) FROM varianten WHERE aArtikelNummer='STAFFEL-1'"));
		}
	
		// PPS tools: a tool row becomes a PPS tool with its name, note and costs (the one cost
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
	
		// Articles from the FENVITO-Projekt export: a D002.ASC line (fields 0, 1, 93, 185)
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
				"SELECT CONCAT_WS('|',aBez,aArtikelNummer2,aBeschr) FROM varianten WHERE aArtikelNummer='4721'"));
		}

		// Personnel import: a row with a number is stored as an employee together with its PPS
		// worker (022's Arbeitskraft.PPSArbeitskraftAnlegen).
		[Fact]
		public void PersonalMitNummerWirdMitArbeitskraftGespeichert()
		{
			User u = Datenbank.User;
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
	
		// PPS machines: a machine row becomes PPS machine M1 "Drehbank"; the DataSet is emptied.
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

		private static string Wert(string sql)
		{
			return Datenbank.User.Datenbankverbindung.gettext(sql);
		}

		// Documents (WaWiImport.BelegeUndStücklisten): a row of type 2 (order) numbered 7701, dated 02.05.2024, for
		// customer 10077 becomes that order of that customer.
		[Fact]
		public void BelegeAusDataSet()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM kunden WHERE Nummer=10077; INSERT INTO kunden (Nummer,aFirm1) VALUES (10077,'Muster GmbH');", Datenbank.Tenant);
			Import.DataSetKlassen.WaWi.WaWiDataSet ds = new Import.DataSetKlassen.WaWi.WaWiDataSet();
			var r = ds.Belege.NewBelegeRow();
			r.Belegtyp = "2";
			r.Belegnummer1 = 7701;
			r.Belegdatum = new DateTime(2024, 5, 2);
			r.Kundennummer = "10077";
			ds.Belege.AddBelegeRow(r);

			Assert.Equal("Belege.log", WaWiImport.ImportBelege(ds));

			Assert.Equal("2|" + Wert("SELECT KundenID FROM kunden WHERE Nummer=10077") + "|2024-05-02",
				Wert("SELECT CONCAT_WS('|',BelegTyp,GeschaeftspartnerID,DATE(dateAusgang)) FROM einkaufbeleg WHERE aBelegNummer='7701'"));
		}

		// Customers (WaWiImport.Kunden): customer 10382 names price list 987, which does not exist: the
		// list is logged and the customer stored without it. Customer 10383 with an email and a
		// delivery postcode but no delivery email is stored with his email.
		[Fact]
		public void KundeMitUnbekannterPreisliste()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM kunden WHERE Nummer IN (10382,10383);", Datenbank.Tenant);
			Import.DataSetKlassen.WaWi.WaWiDataSet ds = new Import.DataSetKlassen.WaWi.WaWiDataSet();
			var r = ds.Kunden.NewKundenRow();
			r.Kundennummer = "10382";
			r.Firmenbezeichnung1 = "Preis KG";
			r.Preisliste = 987;
			ds.Kunden.AddKundenRow(r);
			r = ds.Kunden.NewKundenRow();
			r.Kundennummer = "10383";
			r.Firmenbezeichnung1 = "Liefer KG";
			r.Email = "info@liefer.de";
			r.LieferPLZ = "12345";
			ds.Kunden.AddKundenRow(r);

			string log = WaWiImport.ImportKunden(ds);

			Assert.Contains("Kundennummer: 10382|Preisliste existiert nicht", File.ReadAllText(Path.Combine(Application.StartupPath, "Import_Log", log)));
			Assert.Equal("Preis KG|0", Wert("SELECT CONCAT_WS('|',aFirm1,IFNULL(PreislisteID,0)) FROM kunden WHERE Nummer=10382"));
			Assert.Equal("info@liefer.de", Wert("SELECT aEmail FROM kunden WHERE Nummer=10383"));
		}

		// Contact persons (WaWiImport.Ansprechpartner): on a new tenant, whose list of mobile prefixes is empty,
		// contact Berg of customer 10403 with mobile 0171 1234567 is stored with his mobile number.
		[Fact]
		public void AnsprechpartnerMitHandyvorwahl()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM handy; DELETE FROM kunden WHERE Nummer=10403; INSERT INTO kunden (Nummer,eTyp,aFirm1) VALUES (10403,1,'Handy GmbH');", Datenbank.Tenant);
			Import.DataSetKlassen.WaWi.WaWiDataSet ds = new Import.DataSetKlassen.WaWi.WaWiDataSet();
			var r = ds.Ansprechpartner.NewAnsprechpartnerRow();
			r.Geschäftspartnernummer = "10403";
			r.Name = "Berg";
			r.Handyvorwahl = "0171";
			r.Handy = "1234567";
			ds.Ansprechpartner.Rows.Add(r);

			WaWiImport.ImportAnsprechpartner(ds);

			Assert.Equal("0171|1234567", Wert("SELECT CONCAT_WS('|',a.aHandyVorw,a.aHandy) FROM ansprechpartner a JOIN kunden k ON k.KundenID=a.KundenID WHERE k.Nummer=10403 AND a.aName='Berg'"));
		}

		// Document lines: an article line (no. 1, 2 × 5.00 "Montage") and a text line (no. 2
		// "Hinweis") for order 7702 are added to it: loaded again, the order holds both.
		[Fact]
		public void BelegpositionenAusDataSet()
		{
			Anmelden();
			IBeleg beleg = Belege.BelegErzeugen(Datenbank.User, BelegTyp.Auftrag);
			beleg.QueryEditmode();
			beleg.BelegNummer = "7702";
			beleg.Save();
			beleg.LeaveEditmode();
			Import.DataSetKlassen.WaWi.WaWiDataSet ds = new Import.DataSetKlassen.WaWi.WaWiDataSet();
			var r = ds.Belegpositionen.NewBelegpositionenRow();
			r.Belegnummer = "7702";
			r.Positionstyp = "0";
			r.Positionsnummer = "1";
			r.Menge = 2;
			r.Einzelpreis = 5;
			r.Bezeichnung1 = "Montage";
			ds.Belegpositionen.AddBelegpositionenRow(r);
			r = ds.Belegpositionen.NewBelegpositionenRow();
			r.Belegnummer = "7702";
			r.Positionstyp = "2";
			r.Positionsnummer = "2";
			r.Bezeichnung1 = "Hinweis";
			ds.Belegpositionen.AddBelegpositionenRow(r);

			WaWiImport.ImportBelegpositionen(ds);

			IBeleg geladen = Belege.BelegLaden(Datenbank.User, beleg.ID);
			IArtikelPosition a = Assert.Single(geladen.ArtikelPositionen);
			Assert.Equal("1|Montage|2|5", a.BelegPositionsNummer + "|" + a.Bezeichnung1 + "|" + a.Menge.ToString("0.##") + "|" + a.EinzelPreis.ToString("0.##"));
			ITextPosition t = Assert.Single(geladen.Positionen.OfType<ITextPosition>());
			Assert.Equal("2|Hinweis", t.BelegPosition + "|" + t.Bezeichnung);
		}

		/// <summary>Document lines (WaWiImport.BelegeUndStücklisten): a line whose unit does not fit its column fails whole and leaves no line on order 7704.</summary>
		[Fact]
		public void BelegpositionMitZuLangerEinheit()
		{
			Anmelden();
			IBeleg beleg = Belege.BelegErzeugen(Datenbank.User, BelegTyp.Auftrag);
			beleg.QueryEditmode();
			beleg.BelegNummer = "7704";
			beleg.Save();
			beleg.LeaveEditmode();
			Import.DataSetKlassen.WaWi.WaWiDataSet ds = new Import.DataSetKlassen.WaWi.WaWiDataSet();
			var r = ds.Belegpositionen.NewBelegpositionenRow();
			r.Belegnummer = "7704";
			r.Positionstyp = "0";
			r.Menge = 1;
			r.Einheit = "Karton zu 12 Flaschen à 0,75 Liter Inhalt";
			ds.Belegpositionen.AddBelegpositionenRow(r);

			WaWiImport.ImportBelegpositionen(ds);

			Assert.Empty(Belege.BelegLaden(Datenbank.User, beleg.ID).ArtikelPositionen);
		}

		// Bank details (WaWiImport.BankverbindungenArtikeltextLager): account "12 345-6" at bank code 10070848 for partner 10078
		// creates that bank and the partner's standard bank connection with account 123456.
		[Fact]
		public void BankverbindungenAusDataSet()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM kunden WHERE Nummer=10078; INSERT INTO kunden (Nummer,aFirm1) VALUES (10078,'Bank Test');", Datenbank.Tenant);
			Import.DataSetKlassen.WaWi.WaWiDataSet ds = new Import.DataSetKlassen.WaWi.WaWiDataSet();
			var r = ds.BankverbindungenGP.NewBankverbindungenGPRow();
			r.GeschäftspartnerNr = 10078;
			r.Kontonummer = "12 345-6";
			r.BLZ = "10070848";
			ds.BankverbindungenGP.Rows.Add(r);

			WaWiImport.ImportBankverbindungenGP(ds);

			Assert.Equal("123456|1|Berliner Bank Niederlassung der Deutsche Bank PGK (Berlin)", Wert("SELECT CONCAT_WS('|',bv.aKontonummer,bv.bStandard,b.aName) FROM kunden k"
				+ " JOIN bankverbindung bv ON bv.BankverbindungenID=k.BankVerbindungenID JOIN bank b ON b.BankID=bv.BankID WHERE k.Nummer=10078"));
		}

		// The accounts the bank-details import writes name their bank by BankID; loaded
		// (as DATEV and the payment window load a partner's accounts) they hold its code and name,
		// drawn "123456 (Berliner Bank …)"; a bank the import makes for an unknown code is named
		// "IMPORT" and its key.
		[Fact]
		public void ImportierteBankverbindungMitIhrerBank()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM kunden WHERE Nummer=10079; INSERT INTO kunden (Nummer,aFirm1) VALUES (10079,'Bank Test 2');", Datenbank.Tenant);
			Import.DataSetKlassen.WaWi.WaWiDataSet ds = new Import.DataSetKlassen.WaWi.WaWiDataSet();
			foreach (string[] konto in new[] { new[] { "12 345-6", "10070848" }, new[] { "777", "12312399" } })
			{
				var r = ds.BankverbindungenGP.NewBankverbindungenGPRow();
				r.GeschäftspartnerNr = 10079;
				r.Kontonummer = konto[0];
				r.BLZ = konto[1];
				ds.BankverbindungenGP.Rows.Add(r);
			}

			WaWiImport.ImportBankverbindungenGP(ds);

			BankenModul.Bankverbindung[] konten = BankenModul.Bankverbindungen.Laden(int.Parse(Wert("SELECT BankVerbindungenID FROM kunden WHERE Nummer=10079")))
				.Cast<BankenModul.Bankverbindung>().ToArray();
			Assert.Equal("123456 (Berliner Bank Niederlassung der Deutsche Bank PGK (Berlin))|10070848", konten[0] + "|" + konten[0].Bank.BLZ);
			Assert.Equal("IMPORT" + Wert("SELECT BankID FROM bank WHERE aBLZ='12312399'") + "|12312399", konten[1].Bank.Name + "|" + konten[1].Bank.BLZ);
		}

		// Article texts: short text lines "Schraube" and "verzinkt" and long text "Edelstahl" in
		// German for article AT-1 are stored as its base article's short and long description.
		[Fact]
		public void ArtikeltexteAusDataSet()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM varianten WHERE aArtikelNummer='AT-1'; DELETE FROM sprachtext WHERE TexteID IN (90101,90102);"
				+ "INSERT INTO basisartikel (kurzBeschrID,langBeschrID) VALUES (90101,90102); INSERT INTO varianten (aArtikelNummer,BasisArtikelID) VALUES ('AT-1',LAST_INSERT_ID());", Datenbank.Tenant);
			Import.DataSetKlassen.WaWi.WaWiDataSet ds = new Import.DataSetKlassen.WaWi.WaWiDataSet();
			var r = ds.Artikeltext.NewArtikeltextRow();
			r.Artikelnummer1 = "AT-1";
			r.Sprache = "de";
			r.Kurztext1 = "Schraube";
			r.Kurztext2 = "verzinkt";
			r.Langtext = "Edelstahl";
			ds.Artikeltext.AddArtikeltextRow(r);

			WaWiImport.ImportArtikeltext(ds);

			Assert.Equal("1", Wert("SELECT COUNT(*) FROM sprachtext WHERE TexteID=90101 AND SprachID=17 AND aText LIKE '%Schraube%verzinkt%'"));
			Assert.Equal("1", Wert("SELECT COUNT(*) FROM sprachtext WHERE TexteID=90102 AND SprachID=17 AND aText LIKE '%Edelstahl%'"));
		}

		// Stock import, serial-number branch: 1 piece of serial-tracked article SN-1 with serial
		// "S-0815" is booked onto the location and kept as a single stock object with that serial.
		[Fact]
		public void LagerbestandMitSeriennummer()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM varianten WHERE aArtikelNummer='SN-1';"
				+ "INSERT INTO basisartikel (eSerienNrVerw) VALUES (2); INSERT INTO varianten (aArtikelNummer,aBez,BasisArtikelID) VALUES ('SN-1','Pumpe',LAST_INSERT_ID());", Datenbank.Tenant);
			Import.DataSetKlassen.WaWi.WaWiDataSet ds = new Import.DataSetKlassen.WaWi.WaWiDataSet();
			var r = ds.Lager.NewLagerRow();
			r.Artikelnummer1 = "SN-1";
			r.Lager = "Halle Nord";
			r.Bestand = 1;
			r.SerieCharge = "S-0815";
			ds.Lager.AddLagerRow(r);

			WaWiImport.ImportLager(ds);

			string variantenID = Wert("SELECT VariantenID FROM varianten WHERE aArtikelNummer='SN-1'");
			Assert.Equal("S-0815||1.0000", Wert("SELECT CONCAT_WS('|',aSerial,aCharge,fpMenge) FROM lagereinzelobjekte WHERE VariantenID=" + variantenID));
			Assert.Equal("1,0000", Wert("SELECT SUM(fpBestand) FROM lagervariante WHERE VariantenID=" + variantenID));
		}

		// PPS technologies: technology T-IMP "Welle" with lot unit "PAAR" and a position naming
		// operation AG-IMP 3 times becomes that technology with lot size 2 and one position using a
		// copy of the operation.
		[Fact]
		public void TechnologienAusDataSet()
		{
			Anmelden();
			PPS.Planung.Arbeitsgänge.Arbeitsgang ag = new PPS.Planung.Arbeitsgänge.Arbeitsgang();
			ag.Nummer = "AG-IMP";
			ag.Bezeichnung = "Fräsen";
			ag.CanEigen = true;
			ag.Eigenleistung.Zeitobjekt.TA = new WindowsControlLibrary.WertEinheit(10, new WindowsControlLibrary.Einheit("Minute", WindowsControlLibrary.EinheitKategorie.Zeit, 1));
			ag.Eigenleistung.Modified = true;
			ag.Save(true);
			Import.DataSetKlassen.PPS.PPSDataSet ds = new Import.DataSetKlassen.PPS.PPSDataSet();
			var t = ds.Technologie.NewTechnologieRow();
			t.Technologienummer = "T-IMP";
			t.Bezeichnung = "Welle";
			t.Losgröße_Einheit = "PAAR";
			ds.Technologie.AddTechnologieRow(t);
			var p = ds.TechnologiePosition.NewTechnologiePositionRow();
			p.Technologienummer = "T-IMP";
			p.Nummer = "AG-IMP";
			p.Menge = 3;
			ds.TechnologiePosition.AddTechnologiePositionRow(p);

			Import.ImportFactorys.PPS.PPSImport.ImportiereTechnologien(ds);

			PPS.Planung.Technologien.Technologie tech = new PPS.Planung.Technologien.Technologie("T-IMP");
			Assert.Equal("Welle|2", tech.Bezeichnung + "|" + tech.Losgröße.Wert.ToString("0.##"));
			Assert.Equal(1, tech.Positioncollection.Count);
			PPS.Planung.Technologien.TechnologiePosition pos = tech.Positioncollection[0];
			Assert.Equal(3m, pos.MengeVar);
			Assert.NotEqual(ag.ID, pos.KomponentID);
		}

		// BOM heads (WaWiImport.BelegeUndStücklisten): the row's creation date 03.04.2023 becomes the new list's date
		// (a new list is made today, so the import's date check lets it through).
		[Fact]
		public void StücklisteMitAnlagedatum()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM stuecklisten WHERE aNummer='SL-DAT';", Datenbank.Tenant);
			Import.DataSetKlassen.WaWi.WaWiDataSet ds = new Import.DataSetKlassen.WaWi.WaWiDataSet();
			var r = ds.Stücklisten.NewStücklistenRow();
			r.Nummer = "SL-DAT";
			r.Angelegt_am = new DateTime(2023, 4, 3);
			ds.Stücklisten.AddStücklistenRow(r);

			WaWiImport.ImportStücklisten(ds);

			Assert.Equal("2023-04-03", Wert("SELECT DATE_FORMAT(dateDatum,'%Y-%m-%d') FROM stuecklisten WHERE aNummer='SL-DAT'"));
		}

		/// <summary>Catalogue BOM positions (WaWiImport.Katalogartikelpreise): a line's cost unit 500 is cost unit 500, not cost centre 500.</summary>
		[Fact]
		public void KatalogpositionMitKostenträger()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM stuecklisten WHERE aNummer='SL-KTR'; DELETE FROM lieferantenartikelstamm WHERE aBestellnummer='K-KTR';"
				+ "DELETE FROM kunden WHERE Nummer=70011; INSERT INTO kunden (Nummer,eTyp,aFirm1) VALUES (70011,2,'Kosten GmbH');", Datenbank.Tenant);
			FiBuDataSet fibu = new FiBuDataSet();
			FiBuDataSet.KostenstelleRow k = fibu.Kostenstelle.NewKostenstelleRow();
			k.Nummer = 500;
			k.Bezeichnung = "Verwaltung";
			fibu.Kostenstelle.AddKostenstelleRow(k);
			k = fibu.Kostenstelle.NewKostenstelleRow();
			k.Nummer = 500;
			k.Bezeichnung = "Auftrag";
			k._Kostenträger__Typ_ = "Kostenträger";
			fibu.Kostenstelle.AddKostenstelleRow(k);
			FiBuImport.ImportiereKostenstelle(fibu);
			Import.DataSetKlassen.WaWi.WaWiDataSet ds = new Import.DataSetKlassen.WaWi.WaWiDataSet();
			var r = ds.KatalogartikelStücklistenPositionen.NewKatalogartikelStücklistenPositionenRow();
			r.Stücklistennummer = "SL-KTR";
			r.Lieferant = "Kosten GmbH";
			r.Katalogbestellnummer = "K-KTR";
			r.Kostenträgernummer = "500";
			ds.KatalogartikelStücklistenPositionen.AddKatalogartikelStücklistenPositionenRow(r);

			WaWiImport.ImportKatalogartikelStücklistenPositionen(ds, null);

			Assert.Equal("500|1|Auftrag", Wert("SELECT CONCAT_WS('|',k.Nummer,k.eTyp,k.aName) FROM Stklst_Positionen p JOIN stuecklisten s ON s.StuecklistenID=p.StuecklistenID"
				+ " JOIN kostenstelle k ON k.KostenstelleID=p.KostentraegerID WHERE s.aNummer='SL-KTR'"));
		}

		// The FENVITO-Projekt export files: one line of the named file, its fields at the
		// given indexes (field 0, the client, is always "1"), the line ended as the export ends it.
		private static TechnologieReader Exportdatei(string datei, int anzahl, params object[] indexUndWert)
		{
			string dir = Path.Combine(Path.GetTempPath(), "fenvito_" + datei + "_" + Datenbank.Tenant);
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, datei), Exportzeile(anzahl, indexUndWert), System.Text.Encoding.GetEncoding(850));
			return new TechnologieReader(dir);
		}

		private static string Exportzeile(int anzahl, params object[] indexUndWert)
		{
			string[] felder = new string[anzahl];
			for (int i = 0; i < felder.Length; i++)
				felder[i] = "";
			felder[0] = "1";
			for (int i = 0; i < indexUndWert.Length; i += 2)
				felder[(int)indexUndWert[i]] = (string)indexUndWert[i + 1];
			return string.Join(",", felder) + ",\r\n";
		}

		// The technology import window's check and start (TechnologieImportFormular.Prüfen and
		// ImportStarten): the folder's listing holds the eight file names the check compares (not
		// their paths), and the start's imports in its order (personnel, machines, tools,
		// operations, technologies) give tool WZ-027 and technology T-027 whose position (quantity
		// 2.5, written with a point) copies operation AG-027 with machine M-027 and worker P8271
		// (employee 8271) of the same run.
		[Fact]
		public void TechnologieimportPrüfenUndStarten()
		{
			Anmelden();
			string dir = Path.Combine(Path.GetTempPath(), "fenvito_start_" + Datenbank.Tenant);
			Directory.CreateDirectory(dir);
			var dateien = new System.Collections.Generic.Dictionary<string, string> {
				{ "D016.ASC", Exportzeile(174, 1, "8271", 2, "\x7FMuster, Eva\x7F", 3, "w", 19, "15.00", 173, "0.25") },
				{ "D620.ASC", Exportzeile(5, 1, "M-027", 2, "Fräse", 3, "1.5", 4, "0.5") },
				{ "D621.ASC", Exportzeile(7, 1, "WZ-027", 2, "Senker", 5, "2.5") },
				{ "D610.ASC", Exportzeile(17, 1, "AG-027", 2, "Fräsen", 3, "10", 4, "2", 5, "8271", 7, "0.4", 9, "M-027", 10, "0.2", 11, "0.3", 13, "ST", 14, "1.5", 15, "0") },
				{ "D600.ASC", Exportzeile(92, 1, "T-027", 2, "WELLE", 3, "Welle", 5, "ST", 6, "0") },
				{ "D601.ASC", Exportzeile(61, 1, "T-027", 3, "5", 4, "2.5", 5, "AG-027", 6, "Fräsen", 24, "ST", 33, "0") },
				{ "D605.ASC", "" }, { "D997.ASC", "" } };
			foreach (var datei in dateien)
				File.WriteAllText(Path.Combine(dir, datei.Key), datei.Value, System.Text.Encoding.GetEncoding(850));
			TechnologieReader reader = new TechnologieReader(dir);
			reader.VerzeichnisScanner();
			Assert.Equal(dateien.Keys.OrderBy(d => d), reader.VerzeichnisInhalt.Cast<string>().OrderBy(d => d));

			System.Globalization.CultureInfo kultur = System.Threading.Thread.CurrentThread.CurrentCulture;
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try
			{
				using (Ladebalken balken = new Ladebalken(7, "FürImport"))
				{
					TechImportController.PersonalstammImportieren(new PersonalDataSet(), reader, balken);
					TechImportController.MaschinenImportieren(new Import.DataSetKlassen.PPS.MaschineDataSet(), reader, balken);
					TechImportController.WerkzeugeImportieren(new Import.DataSetKlassen.PPS.WerkzeugDataSet(), reader, balken);
					TechImportController.StammArbeitsgängeImportieren(new Import.DataSetKlassen.PPS.ArbeitsgangDataSet(), reader, balken);
					TechImportController.TechnologienImportieren(new Import.DataSetKlassen.PPS.TechnologieDataSet(), reader, balken, new MandantenDatenBereich());
				}
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = kultur;
			}

			Assert.Equal("1", Wert("SELECT COUNT(*) FROM RessourcenHeader WHERE aNummer='WZ-027'"));
			PPS.Planung.Technologien.TechnologiepositionCollection positionen = new PPS.Planung.Technologien.Technologie("T-027").Positioncollection;
			Assert.Equal(1, positionen.Count);
			PPS.Planung.Technologien.TechnologiePosition pos = positionen[0];
			Assert.Equal(2.5m, pos.MengeVar);
			PPS.Planung.Arbeitsgänge.Arbeitsgang ag = new PPS.Planung.Arbeitsgänge.Arbeitsgang(pos.KomponentID);
			Assert.Equal("AG-027", ag.Nummer);
			Assert.Equal(new[] { new PPS.Ressourcen.Maschine("M-027").RessourcenHeaderID, new PPS.Ressourcen.Arbeitskraft("P8271").RessourcenHeaderID },
				ag.Eigenleistung.Ressourcen.Cast<PPS.Planung.Arbeitsgänge.EigenleistungRessourcen>().Select(r => r.Ressource.RessourcenHeaderID));
		}

		// Technologies (D600 + D601): head T-600 "Welle" and one type-5 position naming operation
		// AG-600 three times become technology T-600 with one position using a copy of AG-600.
		[Fact]
		public void TechnologienAusD600()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM technologie WHERE aTechnologienummer='T-600';", Datenbank.Tenant);
			PPS.Planung.Arbeitsgänge.Arbeitsgang ag = new PPS.Planung.Arbeitsgänge.Arbeitsgang();
			ag.Nummer = "AG-600";
			ag.Bezeichnung = "Drehen";
			ag.CanEigen = true;
			ag.Eigenleistung.Zeitobjekt.TA = new WindowsControlLibrary.WertEinheit(10, new WindowsControlLibrary.Einheit("Minute", WindowsControlLibrary.EinheitKategorie.Zeit, 1));
			ag.Eigenleistung.Modified = true;
			ag.Save(true);
			TechnologieReader reader = Exportdatei("D600.ASC", 92, 1, "T-600", 2, "WELLE", 3, "Welle", 5, "ST", 6, "0", 67, "7");
			File.Copy(Path.Combine(Exportdatei("D601.ASC", 61, 1, "T-600", 3, "5", 4, "3", 5, "AG-600", 6, "Drehen", 24, "ST", 33, "0").Verzeichnis, "D601.ASC"),
				Path.Combine(reader.Verzeichnis, "D601.ASC"), true);
			reader.VerzeichnisScanner();
			System.Globalization.CultureInfo kultur = System.Threading.Thread.CurrentThread.CurrentCulture;
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try
			{
				using (Ladebalken balken = new Ladebalken(3, "Import"))
					TechImportController.TechnologienImportieren(new Import.DataSetKlassen.PPS.TechnologieDataSet(), reader, balken, new MandantenDatenBereich());
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = kultur;
			}

			PPS.Planung.Technologien.Technologie tech = new PPS.Planung.Technologien.Technologie("T-600");
			Assert.Equal("Welle", tech.Bezeichnung);
			Assert.Equal(1, tech.Positioncollection.Count);
			PPS.Planung.Technologien.TechnologiePosition pos = tech.Positioncollection[0];
			Assert.Equal(3m, pos.MengeVar);
			Assert.NotEqual(ag.ID, pos.KomponentID);
			Assert.Equal("AG-600", new PPS.Planung.Arbeitsgänge.Arbeitsgang(pos.KomponentID).Nummer);
		}

		// Operations (D610): a line with number, name, 10 min setup and 2 min per piece (labour 1.5)
		// in pieces becomes operation AG610 with those times and its hash.
		[Fact]
		public void ArbeitsgängeAusD610()
		{
			Anmelden();
			TechnologieReader reader = Exportdatei("D610.ASC", 17, 1, "AG610", 2, "Drehen", 3, "10", 4, "2", 7, "0",
				10, "0", 11, "0", 13, "ST", 14, "1.5", 15, "0");
			System.Globalization.CultureInfo kultur = System.Threading.Thread.CurrentThread.CurrentCulture;
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try
			{
				using (Ladebalken balken = new Ladebalken(1, "Import"))
					TechImportController.StammArbeitsgängeImportieren(new Import.DataSetKlassen.PPS.ArbeitsgangDataSet(), reader, balken);
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = kultur;
			}

			PPS.Planung.Arbeitsgänge.Arbeitsgang ag = new PPS.Planung.Arbeitsgänge.Arbeitsgang("AG610");
			Assert.Equal("Drehen", ag.Bezeichnung);
			Assert.Equal(10m, ag.Eigenleistung.Zeitobjekt.TA.Wert);
			Assert.Equal(2m, ag.Eigenleistung.Zeitobjekt.TSMasch.Wert);
			Assert.Equal(75, ag.Eigenleistung.Zeitobjekt.FaktorLohnTS);
			Assert.False(string.IsNullOrEmpty(ag.AGHash));
		}

		// Machines (D620): a line with number, name and the TA and TS costs per minute becomes
		// PPS machine M620 with those costs.
		[Fact]
		public void MaschinenAusD620()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM RessourcenHeader WHERE aNummer='M620';", Datenbank.Tenant);
			TechnologieReader reader = Exportdatei("D620.ASC", 5, 1, "M620", 2, "Fräse", 3, "1.5", 4, "0.5");
			System.Globalization.CultureInfo kultur = System.Threading.Thread.CurrentThread.CurrentCulture;
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try
			{
				using (Ladebalken balken = new Ladebalken(1, "Import"))
					TechImportController.MaschinenImportieren(new Import.DataSetKlassen.PPS.MaschineDataSet(), reader, balken);
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = kultur;
			}

			PPS.Ressourcen.Maschine m = new PPS.Ressourcen.Maschine("M620");
			Assert.Equal("Fräse", m.Bezeichnung);
			Assert.Equal(1.5m, m.Kostenobjekt.KostenTA);
			Assert.Equal(0.5m, m.Kostenobjekt.KostenTSMasch);
		}

		// Tools (D621): a line with number, name, cost 2.5 and note becomes PPS tool WZ-621 whose
		// one cost is both its TA and its machine TS cost.
		[Fact]
		public void WerkzeugeAusD621()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM RessourcenHeader WHERE aNummer='WZ-621';", Datenbank.Tenant);
			TechnologieReader reader = Exportdatei("D621.ASC", 7, 1, "WZ-621", 2, "Senker", 5, "2.5", 6, "HSS");
			System.Globalization.CultureInfo kultur = System.Threading.Thread.CurrentThread.CurrentCulture;
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try
			{
				using (Ladebalken balken = new Ladebalken(1, "Import"))
					TechImportController.WerkzeugeImportieren(new Import.DataSetKlassen.PPS.WerkzeugDataSet(), reader, balken);
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = kultur;
			}

			PPS.Ressourcen.Werkzeug w = new PPS.Ressourcen.Werkzeug("WZ-621");
			Assert.Equal("Senker|HSS", w.Bezeichnung + "|" + w.Bemerkung);
			Assert.Equal(2.5m, w.Kostenobjekt.KostenTA);
			Assert.Equal(2.5m, w.Kostenobjekt.KostenTSMasch);
		}

		// Personnel (D016): "Muster, Hans" in field 2 becomes surname and first name of employee
		// 816, who is stored with his PPS worker.
		[Fact]
		public void PersonalAusD016()
		{
			User u = Datenbank.User;
			Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Import_Log"));
			Datenbank.Sql("DELETE FROM personal WHERE Nummer=816;", Datenbank.Tenant);
			TechnologieReader reader = Exportdatei("D016.ASC", 174, 1, "816", 2, "\x7FMuster, Hans\x7F", 3, "m", 7, "Köln", 19, "15.00", 170, "50667", 173, "0.25");
			System.Globalization.CultureInfo kultur = System.Threading.Thread.CurrentThread.CurrentCulture;
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try
			{
				using (Ladebalken balken = new Ladebalken(1, "Import"))
					TechImportController.PersonalstammImportieren(new PersonalDataSet(), reader, balken);
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = kultur;
			}

			Assert.Equal("Muster|Hans", u.Datenbankverbindung.gettext("SELECT CONCAT_WS('|',aName,aVName) FROM personal WHERE Nummer=816"));
			Assert.Equal("1", u.Datenbankverbindung.gettext("SELECT COUNT(*) FROM arbeitskraft a JOIN personal p ON p.PersID=a.PersID WHERE p.Nummer=816"));
		}
	}
}
