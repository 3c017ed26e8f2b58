using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Benutzerimport.Base;
using Benutzerimport.Importklassen;
using Benutzerverwaltung;
using Import.DataSetKlassen.Stammdaten;
using Import.DataSetKlassen.WaWi;
using Xunit;

namespace Fenvito.Tests
{
	/// <summary>Benutzerimport: ASCII import profiles, scripts and field mappings; importing a delimited text file.</summary>
	public class BenutzerimportTests
	{
		private static readonly string Dir = Path.Combine(Path.GetTempPath(), "fenvito_benutzerimport_" + Datenbank.Tenant);

		/// <summary>Logs in with the FiBu parameters set (5-digit personal accounts: customers 10000-69999) and an empty import log folder.</summary>
		internal static User Anmelden()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM kunden WHERE Nummer IN (10001,10002,12015); INSERT IGNORE INTO fibuparameter (FiBuParameterID,eSKR,eKontonummern,GeschaeftsJahrID,bEingerichtet) VALUES (1,3,4,1,1);"
				+ "INSERT IGNORE INTO geschaeftsjahr (JahrID,dateBeginn,dateEnde,eJahrTyp) VALUES (1,'2024-01-01','2024-12-31',1);", Datenbank.Tenant);
			Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Import_Log"));
			File.Delete(Path.Combine(Application.StartupPath, "Import_Log", "Kunden.log"));
			Directory.CreateDirectory(Dir);
			return u;
		}

		/// <summary>A profile with one saved customer script reading this file, ';'-separated, columns mapped in order onto the given Kunden columns.</summary>
		private static Profil KundenProfil(string datei, params string[] zielspalten)
		{
			return Profil(ImportTyp.KUNDE, new WaWiDataSet().Kunden, datei, zielspalten);
		}

		/// <summary>A profile with one saved script of this type reading this file, ';'-separated, columns mapped in order onto the given columns of the target table.</summary>
		internal static Profil Profil(ImportTyp typ, System.Data.DataTable t, string datei, params string[] zielspalten)
		{
			Profil p = new Profil();
			p.Name = "Kundenprofil";
			p.Speichern();
			Skript(p, typ, t, datei, zielspalten);
			return p;
		}

		/// <summary>Adds a saved script of this type to the profile, as Profil above; it becomes the current one.</summary>
		private static ImportSkript Skript(Profil p, ImportTyp typ, System.Data.DataTable t, string datei, params string[] zielspalten)
		{
			p.NeuesSkript();
			ImportSkript s = p.AktuellesSkript;
			s.Importtyp = typ;
			s.Trennzeichen = ';';
			s.Codierung = Codierung.UTF8;
			s.TransferdateiPfad = datei;
			s.Speichern();
			for (int i = 0; i < zielspalten.Length; i++)
				s.NeueFeldzuordnung(i, "F" + i, t.Columns[zielspalten[i]].Ordinal, zielspalten[i]);
			s.FeldZuordnungSpeichern();
			return s;
		}

		internal static string Datei(params string[] zeilen)
		{
			string pfad = Path.Combine(Dir, "kunden.txt");
			File.WriteAllLines(pfad, zeilen, Encoding.UTF8);
			return pfad;
		}

		// A script with type, file, delimiter, encoding and one mapping passes the check; without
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

			Assert.Equal(p.ID, p.ProfilID);
			Assert.Equal(p.ID, s.ProfilID);
			ImportSkript geladen = new ImportSkript(s.ID);
			Assert.Equal(ImportTyp.KUNDE, geladen.Importtyp);
			FeldZuordnung z = Assert.IsType<FeldZuordnung>(Assert.Single(geladen.Feldzuordnung));
			Assert.Equal("Kundennummer", z.Zielfeldnamen);
		}

		// A profile's import, as the import window starts it: the scripts run in their order; one
		// not marked for import is left out, one missing its delimiter is named by its check; the
		// profile's log holds one entry, for the customers.
		[Fact]
		public void ProfilImportierenMitSkriptenInIhrerReihenfolge()
		{
			Anmelden();
			Profil p = KundenProfil(Datei("10001;Muster GmbH"), "Kundennummer", "Firmenbezeichnung1");
			p.Name = "Reihenfolge";
			p.Speichern();
			File.Delete(Path.Combine(Application.StartupPath, "Import_Log", "Reihenfolge.log"));
			ImportSkript orte = Skript(p, ImportTyp.ORT, new StammdatenDataSet().Ort, Datei("10001;Muster GmbH"), "Ortsname");
			orte.SkriptImportieren = false;
			orte.Speichern();
			ImportSkript lieferanten = Skript(p, ImportTyp.LIEFERANT, new WaWiDataSet().Lieferanten, Datei("10001;Muster GmbH"), "Firmenbezeichnung1");
			lieferanten.Trennzeichen = -1;
			lieferanten.Speichern();

			System.Collections.ArrayList ergebnis = Benutzerimport.Dialoge.ImportDialog.Importieren(new Profil(p.ID, ImportModus.Optional));

			Assert.Equal(new object[] { "Kunden.log", "Kein Trennungszeichen ausgewählt." }, ergebnis.ToArray());
			Assert.Equal("Muster GmbH", Wert("SELECT aFirm1 FROM kunden WHERE Nummer=10001"));
			string[] log = File.ReadAllLines(Path.Combine(Application.StartupPath, "Import_Log", "Reihenfolge.log"));
			Assert.EndsWith("| KUNDE | " + Path.Combine(Dir, "kunden.txt") + " | 1 | 0", Assert.Single(log));
		}

		// The scripts' order: swapping two scripts takes their mappings and trimming along, so
		// each kind keeps its mapping once both are saved.
		[Fact]
		public void SkripteTauschenMitIhrenFeldzuordnungen()
		{
			Anmelden();
			Profil p = KundenProfil(Datei(), "Kundennummer");
			ImportSkript kunden = p.AktuellesSkript;
			ImportSkript orte = Skript(p, ImportTyp.ORT, new StammdatenDataSet().Ort, Datei(), "Ortsname");
			orte.Trimmen = false;

			kunden.SkripteTauschen(orte);
			foreach (ImportSkript s in p.Skripte)
			{
				s.Speichern();
				s.FeldZuordnungSpeichern();
			}

			Profil geladen = new Profil(p.ID, ImportModus.Optional);
			ImportSkript erstes = (ImportSkript)geladen.Skripte[0], zweites = (ImportSkript)geladen.Skripte[1];
			Assert.Equal(ImportTyp.ORT, erstes.Importtyp);
			Assert.False(erstes.Trimmen);
			Assert.Equal("Ortsname", Assert.IsType<FeldZuordnung>(Assert.Single(erstes.Feldzuordnung)).Zielfeldnamen);
			Assert.Equal(ImportTyp.KUNDE, zweites.Importtyp);
			Assert.Equal("Kundennummer", Assert.IsType<FeldZuordnung>(Assert.Single(zweites.Feldzuordnung)).Zielfeldnamen);
		}

		// Editing the mappings: a mapping removed and mapped again onto the same column is kept
		// with its new source field; a mapping added and then discarded leaves no row.
		[Fact]
		public void FeldzuordnungEntfernenWiederZuordnenVerwerfen()
		{
			Anmelden();
			ImportSkript s = KundenProfil(Datei(), "Kundennummer").AktuellesSkript;
			s.FeldZuordnungEntfernen("Kundennummer");
			s.NeueFeldzuordnung(2, "Nr", 0, "Kundennummer");
			s.FeldZuordnungSpeichern();
			s.NeueFeldzuordnung(1, "F1", 1, "Kundennummer2");
			s.FeldZurodnungVerwerfen();

			FeldZuordnung z = Assert.IsType<FeldZuordnung>(Assert.Single(new ImportSkript(s.ID).Feldzuordnung));
			Assert.Equal(2, z.Quellfeldindex);
			Assert.Equal("0", Wert("SELECT COUNT(*) FROM feldzuordnung WHERE aZielfeldname='Kundennummer2'"));
		}

		// Copy and delete a profile: the copy has the scripts with all their settings (one left
		// out of the import stays left out) and their mappings; deleting the original takes its
		// scripts and mappings and leaves the copy.
		[Fact]
		public void ProfilKopierenUndLöschen()
		{
			Anmelden();
			Profil p = KundenProfil(Datei(), "Kundennummer");
			ImportSkript s = p.AktuellesSkript;
			s.SkriptImportieren = false;
			s.LangTextVerzeichnis = "langtexte";
			s.FunktionenAktiviert = true;
			s.Speichern();

			Profil kopie = new Profil(new Profil(new Profil(p.ID, ImportModus.Optional)).ID, ImportModus.Optional);
			ImportSkript k = Assert.IsType<ImportSkript>(Assert.Single(kopie.Skripte));
			Assert.Equal("Kundenprofil", kopie.Name);
			Assert.False(k.SkriptImportieren);
			Assert.Equal("langtexte", k.LangTextVerzeichnis);
			Assert.True(k.FunktionenAktiviert);
			Assert.Equal("Kundennummer", Assert.IsType<FeldZuordnung>(Assert.Single(k.Feldzuordnung)).Zielfeldnamen);

			new Profil(p.ID, ImportModus.Optional).Löschen();
			Assert.Equal("0|0|0", Wert("SELECT CONCAT_WS('|',(SELECT COUNT(*) FROM profile WHERE ProfilID=" + p.ID + "),(SELECT COUNT(*) FROM skripte WHERE SkriptID="
				+ s.ID + "),(SELECT COUNT(*) FROM feldzuordnung WHERE SkriptID=" + s.ID + "))"));
			Assert.Single(new Profil(kopie.ID, ImportModus.Optional).Skripte);
		}

		// The copy just made holds its scripts with their mappings, so deleting it at once
		// leaves none of them behind.
		[Fact]
		public void KopieSofortLöschen()
		{
			Anmelden();
			Profil p = KundenProfil(Datei(), "Kundennummer");

			Profil kopie = new Profil(new Profil(p.ID, ImportModus.Optional));
			string skript = Wert("SELECT SkriptID FROM skripte WHERE ProfilID=" + kopie.ID);
			Assert.Equal(1, kopie.AnzahlImportSkripte);
			kopie.Löschen();
			Assert.Equal("0|0", Wert("SELECT CONCAT_WS('|',(SELECT COUNT(*) FROM skripte WHERE SkriptID=" + skript
				+ "),(SELECT COUNT(*) FROM feldzuordnung WHERE SkriptID=" + skript + "))"));
		}

		// Customers: one line of the text file becomes customer 10001 "Muster GmbH" in Berlin;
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
				Datenbank.User.Datenbankverbindung.gettext("SELECT CONCAT_WS('|',k.aFirm1,a.aStrasse,a.aPLZ,a.aOrt,k.eStatus) FROM kunden k JOIN anschrift a ON a.AnschriftID=k.AnschriftID WHERE k.Nummer=10001"));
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

			Assert.Equal("Klein KG|1", Datenbank.User.Datenbankverbindung.gettext("SELECT CONCAT_WS('|',aFirm1,eStatus) FROM kunden WHERE Nummer=12015"));
			Assert.Equal("0", Datenbank.User.Datenbankverbindung.gettext("SELECT COUNT(*) FROM kunden WHERE aFirm1='Doppelt KG'"));
			Assert.Contains("Kundennummer 12015 bereits vergeben.", File.ReadAllText(Path.Combine(Application.StartupPath, "Import_Log", log)));
		}
	
		private static string Log(string name)
		{
			return File.ReadAllText(Path.Combine(Application.StartupPath, "Import_Log", name));
		}

		private static string Wert(string sql)
		{
			return Datenbank.User.Datenbankverbindung.gettext(sql);
		}

		// Places: a place line with a known country becomes a row of ort; an unknown country is
		// logged and the place not stored.
		[Fact]
		public void OrteAusTextdatei()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM ort WHERE aOrt IN ('Potsdam','Nirgendwo'); DELETE FROM land WHERE aLandname='Brandenburgia'; INSERT INTO land (aLandname) VALUES ('Brandenburgia');", Datenbank.Tenant);
			string landID = Wert("SELECT LandID FROM land WHERE aLandname='Brandenburgia'");
			File.Delete(Path.Combine(Application.StartupPath, "Import_Log", "Orte.log"));
			Profil p = Profil(ImportTyp.ORT, new StammdatenDataSet().Ort, Datei("Potsdam;14467;0331;Brandenburg;Brandenburgia;Brandenburgia", "Nirgendwo;99999;01;Nord;Atlantis;Atlantis"),
				"Ortsname", "Postleitzahl", "Vorwahl", "Bundesland", "Staat", "Land");

			string log = new OrtImport(p).Importieren();

			Assert.Equal("14467|0331|" + landID, Wert("SELECT CONCAT_WS('|',aPLZ,aVorwahl,LandID) FROM ort WHERE aOrt='Potsdam'"));
			Assert.Equal("0", Wert("SELECT COUNT(*) FROM ort WHERE aOrt='Nirgendwo'"));
			Assert.Contains("Ortsname: Nirgendwo|Das angegebene Land konnte nicht gefunden werden", Log(log));
		}

		// Contact addresses: "Name, Vorname" in the name column is split; the address is stored with the contact.
		[Fact]
		public void KontaktadresseAusTextdatei()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM kontaktadressen WHERE aName='Muster';", Datenbank.Tenant);
			Profil p = Profil(ImportTyp.KONTAKTADRESSE, new StammdatenDataSet().Kontaktadressen, Datei("Muster,Erika;Hauptstr. 1;12345;Berlin;erika@example.org"),
				"Name", "Straße", "Postleitzahl", "Ort", "Email");

			string log = new KontaktadressenImport(p).Importieren();

			Assert.Equal("", Log(log));
			Assert.Equal("Muster|Erika|erika@example.org|Hauptstr. 1|Berlin",
				Wert("SELECT CONCAT_WS('|',k.aName,k.aVorname,k.aEmail,a.aStrasse,a.aOrt) FROM kontaktadressen k JOIN anschrift a ON a.AnschriftID=k.AnschriftID WHERE k.aName='Muster'"));
		}

		// Appointments: a line with subject, remark, date and times becomes an appointment
		// with that subject.
		[Fact]
		public void TerminAusTextdatei()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM termine WHERE aBemerkungen='Jahresinventur';", Datenbank.Tenant);
			Profil p = Profil(ImportTyp.TERMIN, new StammdatenDataSet().Termine, Datei("Inventur;Jahresinventur;30.12.2024;08:00;16:00"),
				"Betreff", "Bemerkung", "Datum", "Uhrzeit", "Uhrzeit_Ende");

			string log = new TerminImport(p).Importieren();

			Assert.Equal("", Log(log));
			Assert.Equal("Inventur|2024-12-30 08:00", Wert("SELECT CONCAT_WS('|',aBetreff,DATE_FORMAT(dateUhrzeit,'%Y-%m-%d %H:%i')) FROM termine WHERE aBemerkungen='Jahresinventur'"));
		}

		// Raw-material prices: name, price and price per kilogram, decimals with a comma.
		[Fact]
		public void RohstoffpreisAusTextdatei()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM rohstoffpreise WHERE aBezeichnung='Zinn';", Datenbank.Tenant);
			Profil p = Profil(ImportTyp.ROHSTOFFPREIS, new StammdatenDataSet().Rohstoffpreis, Datei("Zinn;8,25;1,5"), "Bezeichnung", "Wert", "ProKilogramm");

			string log = new RohstoffpreisImport(p).Importieren();

			Assert.Equal("", Log(log));
			Assert.Equal("8.2500|1.5000", Wert("SELECT CONCAT_WS('|',fpWert,fpProKilogramm) FROM rohstoffpreise WHERE aBezeichnung='Zinn'"));
		}
	
		// BOM heads: number, name, remark and net price become a row of stuecklisten.
		[Fact]
		public void StücklisteAusTextdatei()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM stuecklisten WHERE aNummer='SL-900';", Datenbank.Tenant);
			Profil p = Profil(ImportTyp.STÜCKLISTE, new WaWiDataSet().Stücklisten, Datei("SL-900;Rahmen;geschweißt;100,5"), "Nummer", "Bezeichnung", "Bemerkung", "Netto");

			string log = new StücklistenImport(p).Importieren();

			Assert.Equal("", Log(log));
			Assert.Equal("Rahmen|geschweißt|100.5000", Wert("SELECT CONCAT_WS('|',aBezeichnung,aBemerkung,fpNetto) FROM stuecklisten WHERE aNummer='SL-900'"));
		}
	
		// The protocol dialog shows the log file it is given (the profile's run entry); a missing
		// file shows "Kein Eintrag".
		[Fact]
		public void ProtokollAnzeigen()
		{
			Anmelden();
			Profil p = KundenProfil(Datei("10002;Beispiel AG"), "Kundennummer", "Firmenbezeichnung1");
			File.Delete(Path.Combine(Application.StartupPath, "Import_Log", "Kundenprofil.log"));
			new KundenImport(p).Importieren();
			p.LogSchließen();

			using (Benutzerimport.Dialoge.Protokolldialog d = new Benutzerimport.Dialoge.Protokolldialog(p.Name, p.LogPfad))
				Assert.Contains("| KUNDE | " + Path.Combine(Dir, "kunden.txt") + " | 1 | 0", Anzeige(d));
			using (Benutzerimport.Dialoge.Protokolldialog d = new Benutzerimport.Dialoge.Protokolldialog("x", Path.Combine(Dir, "fehlt.log")))
				Assert.Equal("Kein Eintrag", Anzeige(d));
		}

		// From the import window (ImportDialog, made as the tests make licensed windows, then its
		// constructor's steps): a supplier profile whose two lines the import refuses (numbers out of
		// the supplier range) picked, Importieren, then Protokoll: the run's entry counts 0 lines
		// stored and 2 refused.
		[Fact]
		public void ProtokollZähltAbgelehnteZeilen()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM kunden WHERE Nummer IN (12,13);", Datenbank.Tenant);
			Profil p = Profil(ImportTyp.LIEFERANT, new WaWiDataSet().Lieferanten, Datei("12;Zu klein", "13;Auch zu klein"), "Lieferantennummer", "Firmenbezeichnung1");
			p.Name = "Lieferanten R17";
			p.Speichern();
			Assert.EndsWith("| LIEFERANT | " + Path.Combine(Dir, "kunden.txt") + " | 0 | 2", Protokoll(p));
			Assert.Equal("0", Wert("SELECT COUNT(*) FROM kunden WHERE Nummer IN (12,13)"));
		}

		// As above, the supplier 70311 with a 40-digit postcode refused with two lines in
		// Lieferanten.log (its address, then the supplier), 70312 stored: the entry counts the
		// records, 1 stored and 1 refused.
		[Fact]
		public void ProtokollZähltDatensätzeNichtLogzeilen()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM kunden WHERE Nummer IN (70311,70312);", Datenbank.Tenant);
			Profil p = Profil(ImportTyp.LIEFERANT, new WaWiDataSet().Lieferanten, Datei("70311;Lang GmbH;" + new string('1', 40), "70312;Kurz GmbH;14467"),
				"Lieferantennummer", "Firmenbezeichnung1", "Postleitzahl");
			p.Name = "Lieferanten R18";
			p.Speichern();
			Assert.EndsWith("| LIEFERANT | " + Path.Combine(Dir, "kunden.txt") + " | 1 | 1", Protokoll(p));
			Assert.Equal("70312", Wert("SELECT GROUP_CONCAT(Nummer) FROM kunden WHERE Nummer IN (70311,70312)"));
		}

		// As above, customer 10491 naming the unknown price list 987 stored without it, with a line
		// in Kunden.log, and a second 10491 refused as taken: the entry counts 1 stored, 1 refused.
		[Fact]
		public void ProtokollZähltGespeichertenDatensatzMitHinweis()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM kunden WHERE Nummer=10491;", Datenbank.Tenant);
			Profil p = KundenProfil(Datei("10491;Preis KG;987", "10491;Doppelt KG;"), "Kundennummer", "Firmenbezeichnung1", "Preisliste");
			p.Name = "Kunden R20";
			p.Speichern();
			Assert.EndsWith("| KUNDE | " + Path.Combine(Dir, "kunden.txt") + " | 1 | 1", Protokoll(p, "Kunden.log"));
			Assert.Equal("Preis KG|0", Wert("SELECT CONCAT_WS('|',aFirm1,IFNULL(PreislisteID,0)) FROM kunden WHERE Nummer=10491"));
		}

		// As above, stock: R21-ART-1 with serial SN-4711 (an imported article, without serial numbers:
		// booked, with a note), the unknown R21-NIX-9, R21-ART-2 and R21-ART-3: the entry counts 3
		// stored, 1 refused, and another connection reads the three lines' stock.
		[Fact]
		public void LagerimportBuchtZeilenNachUnbekanntemArtikel()
		{
			Anmelden();
			new ArtikelImport(Profil(ImportTyp.ARTIKEL, new WaWiDataSet().Artikel, Datei("R21-ART-1;Welle", "R21-ART-2;Nabe", "R21-ART-3;Ring"), "Artikelnummer1", "Artikelbezeichnung1")).Importieren();
			Profil p = Profil(ImportTyp.LAGER, new WaWiDataSet().Lager, Datei("R21-ART-1;Hauptlager R21;10;SN-4711", "R21-NIX-9;Hauptlager R21;5;", "R21-ART-2;Hauptlager R21;7;", "R21-ART-3;Hauptlager R21;3;"),
				"Artikelnummer1", "Lager", "Bestand", "SerieCharge");
			p.Name = "Lager R21";
			p.Speichern();
			Assert.EndsWith("| LAGER | " + Path.Combine(Dir, "kunden.txt") + " | 3 | 1", Protokoll(p, "Lager.log"));
			WindowsControlLibrary.DB_Connection fremd = new WindowsControlLibrary.DB_Connection("MySQL_Direct", Datenbank.Tenant, Datenbank.Server, Datenbank.Port, Datenbank.Login, Datenbank.Password);
			Assert.Equal("R21-ART-1 10.0000,R21-ART-2 7.0000,R21-ART-3 3.0000", fremd.gettext("SELECT GROUP_CONCAT(v.aArtikelNummer,' ',lv.fpBestand ORDER BY v.aArtikelNummer)"
				+ " FROM lagervariante lv JOIN varianten v ON v.VariantenID=lv.VariantenID WHERE v.aArtikelNummer LIKE 'R21-%'"));
			fremd.Close();
		}

		/// <summary>
		/// The import window (ImportDialog, made as the tests make licensed windows, then its
		/// constructor's steps) shown, the profile picked in its list, Importieren ("Der Import ist
		/// beendet." with the import's error log), then Protokoll: returns the log the dialog shows, trimmed.
		/// </summary>
		private static string Protokoll(Profil p, string fehlerlog = "Lieferanten.log")
		{
			File.Delete(Path.Combine(Application.StartupPath, "Import_Log", p.Name + ".log"));
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			string anzeige = null;
			using (Benutzerimport.Dialoge.ImportDialog f = PPSRessourcenTests.Fenster<Benutzerimport.Dialoge.ImportDialog>())
			{
				System.Func<string, object> feld = name => typeof(Benutzerimport.Dialoge.ImportDialog).GetField(name, alle).GetValue(f);
				typeof(Benutzerimport.Dialoge.ImportDialog).GetField("importModus", alle).SetValue(f, ImportModus.Optional);
				typeof(Benutzerimport.Dialoge.ImportDialog).GetMethod("Init", alle).Invoke(f, null);
				f.Show();
				WindowsControlLibrary.SuchPanel suche = (WindowsControlLibrary.SuchPanel)feld("ucSuchPanel");
				suche.ActiveListView.SelectedItems.Clear();
				suche.ActiveListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == p.ID).Selected = true;
				Assert.Equal("Der Import ist beendet." + System.Environment.NewLine + fehlerlog, FenvitoTests.Hinweis(() => ((Button)feld("buImportieren")).PerformClick()));
				FenvitoTests.MitAntwort(d => d is Benutzerimport.Dialoge.Protokolldialog, d => { anzeige = Anzeige(d); d.Close(); }, () => ((Button)feld("buProtokoll")).PerformClick());
			}
			return anzeige.Trim();
		}

		private static string Anzeige(Form f)
		{
			foreach (Control c in f.Controls)
				if (c is TextBox)
					return c.Text;
			return null;
		}
	
		// Contact persons: a contact line finds its customer by number and becomes his
		// contact person; an unknown customer number is logged.
		[Fact]
		public void AnsprechpartnerAusTextdatei()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM kunden WHERE Nummer IN (10003,12099); INSERT INTO kunden (Nummer,eTyp,aFirm1) VALUES (10003,1,'Kontakt GmbH');", Datenbank.Tenant);
			string kundenID = Wert("SELECT KundenID FROM kunden WHERE Nummer=10003");
			File.Delete(Path.Combine(Application.StartupPath, "Import_Log", "Anprechpartnerlog"));
			Profil p = Profil(ImportTyp.ANSPRECHPARTNER, new WaWiDataSet().Ansprechpartner, Datei("10003;Muster;Erika;030;1234567", "10004;Niemand;Otto;;"),
				"Geschäftspartnernummer", "Name", "Vorname", "Telefonvorwahl", "Telefon");

			string log = new AnsprechpartnerImport(p).Importieren();

			Assert.Equal("Muster|Erika|030|1234567", Wert("SELECT CONCAT_WS('|',aName,aVName,aVorw,aTelefon) FROM ansprechpartner WHERE KundenID=" + kundenID));
			Assert.Equal("0", Wert("SELECT COUNT(*) FROM ansprechpartner WHERE aName='Niemand'"));
			Assert.Contains("Geschäftspartner nicht gefunden, AP: Otto Niemand", Log(log));
		}
	
		// Articles: an article line becomes a locked article with its six prices and units; its
		// supplier 1 with price data gets a catalogue article and a purchase price break (quantity
		// counted in price units); a line without article number is logged and not stored.
		[Fact]
		public void ArtikelAusTextdatei()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM kunden WHERE Nummer=70001; INSERT INTO kunden (Nummer,eTyp,aFirm1) VALUES (70001,2,'Schrauben AG');", Datenbank.Tenant);
			string lieferantID = Wert("SELECT KundenID FROM kunden WHERE Nummer=70001");
			File.Delete(Path.Combine(Application.StartupPath, "Import_Log", "Artikel.log"));
			Profil p = Profil(ImportTyp.ARTIKEL, new WaWiDataSet().Artikel, Datei("4711;Schraube M6;kg;2,50;70001;S-4711;5;1,20;100;500", ";Ohne Nummer"),
				"Artikelnummer1", "Artikelbezeichnung1", "Einheit", "Verkaufspreis (einzeln)", "Lieferant 1 Nr.", "BSN Lf. 1", "Lieferzeit Lf. 1", "EKPLf. 1", "EKP pro Lf. 1", "Menge Lf. 1");

			string log = new ArtikelImport(p).Importieren();

			Assert.Equal("Artikel.log", log);
			Assert.Equal("Schraube M6|2.5000|2.5000|kg|kg|1|" + lieferantID,
				Wert("SELECT CONCAT_WS('|',v.aBez,v.fpPreis1,v.fpPreis6,b.aEKEinheit,b.aVKEinheit,b.bArtikelSperre,b.LieferantID) FROM varianten v JOIN basisartikel b ON b.BasisArtikelID=v.BasisArtikelID WHERE v.aArtikelNummer='4711'"));
			string variantenID = Wert("SELECT VariantenID FROM varianten WHERE aArtikelNummer='4711'");
			Assert.Equal(lieferantID + "|S-4711|1.2000|100.0000|2.5000|5.0000",
				Wert("SELECT CONCAT_WS('|',LieferantID,aBestellnummer,fpPreis,fpPreisPro,fpEVP,fpLieferzeit) FROM lieferantenartikelstamm WHERE VariantenID=" + variantenID));
			Assert.Equal("5.0000|1.2000|" + lieferantID, Wert("SELECT CONCAT_WS('|',fpAbMenge,fpWert,LieferantID) FROM rabatte WHERE VariantenID=" + variantenID));
			Assert.Equal("0", Wert("SELECT COUNT(*) FROM varianten WHERE aBez='Ohne Nummer'"));
			Assert.Contains("Artikelnummer: |Sie müssen eine Artikelnummer1 angeben!", Log(log));
		}
	
		// Catalogue articles: a line names article, supplier and order number and becomes the
		// supplier's catalogue article with its price and a promotional purchase price; a second
		// import of the line updates it; an unknown supplier is logged.
		[Fact]
		public void KatalogartikelAusTextdatei()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM kunden WHERE Nummer=70002; INSERT INTO kunden (Nummer,eTyp,aFirm1) VALUES (70002,2,'Lieferant GmbH');"
				+ "DELETE FROM varianten WHERE aArtikelNummer='4712'; INSERT INTO varianten (aArtikelNummer,aBez) VALUES ('4712','Mutter M6');", Datenbank.Tenant);
			string lieferantID = Wert("SELECT KundenID FROM kunden WHERE Nummer=70002");
			string variantenID = Wert("SELECT VariantenID FROM varianten WHERE aArtikelNummer='4712'");
			File.Delete(Path.Combine(Application.StartupPath, "Import_Log", "Katalogartikel.log"));
			Profil p = Profil(ImportTyp.KATALOGARTIKEL, new WaWiDataSet().Katalogartikel, Datei("4712;70002;B-4712;10,50;10;3,50", "4712;79999;B-9;1;1;"),
				"ArtikelNr", "LieferantenNr", "BestellNr", "PreisEK", "PreisPro", "Aktionspreis");

			new KatalogartikelImport(p).Importieren();
			string log = new KatalogartikelImport(p).Importieren();

			Assert.Equal(variantenID + "|" + lieferantID + "|Mutter M6|10.5000|10.0000|4712",
				Wert("SELECT CONCAT_WS('|',VariantenID,LieferantID,aBezeichnung1,fpPreis,fpPreisPro,aMatchcode) FROM lieferantenartikelstamm WHERE aBestellnummer='B-4712'"));
			string katalogID = Wert("SELECT LieferantenArtikelstammID FROM lieferantenartikelstamm WHERE aBestellnummer='B-4712'");
			Assert.Equal("1|3.5000|1.0000|4|0|" + lieferantID,
				Wert("SELECT CONCAT_WS('|',COUNT(*),MAX(fpPL1),MAX(fpAbMenge),MAX(eRabattTyp),MAX(eWaWiBereich),MAX(LieferantID)) FROM rabatte WHERE LieferantenartikelID=" + katalogID));
			Assert.Contains("Bestell-Nr.: B-9, Lieferant 79999 nicht gefunden", Log(log));
		}

		// Articles and contact persons on the tenant's shipped category roots: an article's
		// categories are made below the goods root, a customer contact's mailing list below the
		// customer root.
		[Fact]
		public void KategorienUnterIhrenWurzeln()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM varianten WHERE aArtikelNummer='4730'; DELETE FROM kunden WHERE Nummer=10006; INSERT INTO kunden (Nummer,eTyp,aFirm1) VALUES (10006,1,'Verteiler KG');", Datenbank.Tenant);
			new ArtikelImport(Profil(ImportTyp.ARTIKEL, new WaWiDataSet().Artikel, Datei("4730;Dübel 6 mm;Befestigung"), "Artikelnummer1", "Artikelbezeichnung1", "Kategorien")).Importieren();
			new AnsprechpartnerImport(Profil(ImportTyp.ANSPRECHPARTNER, new WaWiDataSet().Ansprechpartner, Datei("10006;Verteiler;Ina;1"),
				"Geschäftspartnernummer", "Name", "Vorname", "Mailing-Liste")).Importieren();

			Assert.Equal("1|Befestigung", Wert("SELECT CONCAT_WS('|',k.root,k.aBezeichnung) FROM artikelkategorienzuordnung z JOIN kategorien k ON k.KategorienID=z.KategorienID"
				+ " JOIN varianten v ON v.BasisArtikelID=z.BasisArtikelID WHERE v.aArtikelNummer='4730'"));
			Assert.Equal("4|Mailingliste", Wert("SELECT CONCAT_WS('|',k.root,k.aBezeichnung) FROM ansprechpartnerkategorienzuordnung z JOIN kategorien k ON k.KategorienID=z.KategorienID"
				+ " JOIN ansprechpartner a ON a.AnsprechpartnerID=z.AnsprechpartnerID WHERE a.aName='Verteiler'"));
		}

		// Article prices: a customer price line ("K") becomes a fixed price of the article for
		// that customer in all six price lists, in euros.
		[Fact]
		public void ArtikelpreiseAusTextdatei()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM kunden WHERE Nummer=10005; INSERT INTO kunden (Nummer,eTyp,aFirm1) VALUES (10005,1,'Preis KG');"
				+ "DELETE FROM varianten WHERE aArtikelNummer='4713'; INSERT INTO varianten (aArtikelNummer,aBez) VALUES ('4713','Scheibe');", Datenbank.Tenant);
			string kundenID = Wert("SELECT KundenID FROM kunden WHERE Nummer=10005");
			string variantenID = Wert("SELECT VariantenID FROM varianten WHERE aArtikelNummer='4713'");
			Profil p = Profil(ImportTyp.ARTIKELPREISE, new WaWiDataSet().Artikelpreise, Datei("4713;K;10005;9,90;5"),
				"Artikelnummer", "Preistyp", "KundenNr", "Einzelpreis", "PreisPro");

			string log = new ArtikelpreiseImport(p).Importieren();

			Assert.Equal("", Log(log));
			Assert.Equal(kundenID + "|9.9000|9.9000|5.0000|4|-1|8",
				Wert("SELECT CONCAT_WS('|',KundenID,fpPL1,fpPL6,fpAbMenge,eRabattTyp,BelegNr,WaehrungID) FROM rabatte WHERE VariantenID=" + variantenID));
		}
	
		// Suppliers: a supplier line in the supplier number range becomes supplier 70010 with
		// its address; a number outside the range is logged and not stored.
		[Fact]
		public void LieferantAusTextdatei()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM kunden WHERE Nummer IN (12,70010);", Datenbank.Tenant);
			File.Delete(Path.Combine(Application.StartupPath, "Import_Log", "Lieferanten.log"));
			Profil p = Profil(ImportTyp.LIEFERANT, new WaWiDataSet().Lieferanten, Datei("70010;Holz AG;Waldweg;3;12345;Berlin", "12;Zu klein"),
				"Lieferantennummer", "Firmenbezeichnung1", "Straße", "Hausnummer", "Postleitzahl", "Ort");

			string log = new LieferantenImport(p).Importieren();

			Assert.Equal("2|Holz AG|Waldweg 3|12345|Berlin",
				Wert("SELECT CONCAT_WS('|',k.eTyp,k.aFirmBez1,a.aStrasse,a.aPLZ,a.aOrt) FROM kunden k JOIN anschrift a ON a.AnschriftID=k.AnschriftID WHERE k.Nummer=70010"));
			Assert.Equal("0", Wert("SELECT COUNT(*) FROM kunden WHERE Nummer=12"));
			Assert.Contains("Lieferantennummer: 12|Lieferantennummer 12 außerhalb des gültigen Bereichs.", Log(log));
		}

		// Projects: a project line becomes a project with its name and status; a line without
		// project number is logged and its project rolled back.
		[Fact]
		public void ProjektAusTextdatei()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM projekte WHERE Nummer='P-100' OR aBezeichnung='Ohne Nummer';", Datenbank.Tenant);
			File.Delete(Path.Combine(Application.StartupPath, "Import_Log", "Projekte.log"));
			Profil p = Profil(ImportTyp.PROJEKT, new WaWiDataSet().Projekte, Datei("P-100;Neubau;Aktiv", ";Ohne Nummer;offen"), "Projektnummer", "Bezeichnung", "Status");

			string log = new ProjektImport(p).Importieren();

			Assert.Equal("Neubau|2", Wert("SELECT CONCAT_WS('|',aBezeichnung,eStatus) FROM projekte WHERE Nummer='P-100'"));
			Assert.Equal("0", Wert("SELECT COUNT(*) FROM projekte WHERE aBezeichnung='Ohne Nummer'"));
			Assert.Contains("Projektnummer nicht bekannt|Sie müssen eine Projektnummer und eine Projektbezeichnung angeben", Log(log));
		}
	
		// Catalogue prices: a price-list line for a thickness and a purchase category gives the
		// supplier's catalogue articles of that category whose name has the thickness ("18mm") a
		// fixed unit price from today in all six price lists.
		[Fact]
		public void KatalogartikelpreiseAusTextdatei()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM kategorien WHERE root=77; INSERT INTO kategorien (root,lft,rgt,aBezeichnung) VALUES (77,1,4,'Einkauf'),(77,2,3,'Platten');"
				+ "DELETE FROM kunden WHERE Nummer=70003; INSERT INTO kunden (Nummer,eTyp,aFirm1) VALUES (70003,2,'Platten KG');"
				+ "DELETE FROM varianten WHERE aArtikelNummer='S18'; INSERT INTO varianten (aArtikelNummer,aBez) VALUES ('S18','Spanplatte 18mm');", Datenbank.Tenant);
			Datenbank.Sql("INSERT INTO lieferantenartikelstamm (LieferantID,VariantenID,aBestellnummer) SELECT k.KundenID,v.VariantenID,'SP-18' FROM kunden k, varianten v WHERE k.Nummer=70003 AND v.aArtikelNummer='S18';"
				+ "INSERT INTO lieferantenartikelkategorienzuordnung SELECT l.LieferantenArtikelstammID,k.KategorienID FROM lieferantenartikelstamm l, kategorien k WHERE l.aBestellnummer='SP-18' AND k.aBezeichnung='Platten' AND k.root=77;", Datenbank.Tenant);
			string katalogID = Wert("SELECT MAX(LieferantenArtikelstammID) FROM lieferantenartikelstamm WHERE aBestellnummer='SP-18'");
			Profil p = Profil(ImportTyp.KATALOGARTIKELPREISE, new WaWiDataSet().Katalogartikelpreise, Datei("18;Einkauf\\Platten;70003;12,50"),
				"Stärke", "Kategorie1", "LieferantenNummer", "KostenProEinzelplatte1");

			new KatalogartikelpreiseImport(p).Importieren();

			Assert.Equal("12.5000|12.5000|0.0000|4|" + System.DateTime.Today.ToString("yyyy-MM-dd"),
				Wert("SELECT CONCAT_WS('|',fpPL1,fpPL6,fpAbMenge,eRabattTyp,DATE(dateVon)) FROM rabatte WHERE LieferantenartikelID=" + katalogID));
		}
	
		// BOM positions: position lines of an unknown BOM number create the BOM and its
		// positions with the article they name; the BOM's net value sums quantity times price less
		// the discount; a line without position number is logged.
		[Fact]
		public void StücklistenpositionenAusTextdatei()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM stuecklisten WHERE aNummer='SL-1'; DELETE FROM varianten WHERE aArtikelNummer='4714'; INSERT INTO varianten (aArtikelNummer,aBez) VALUES ('4714','Winkel');", Datenbank.Tenant);
			string variantenID = Wert("SELECT VariantenID FROM varianten WHERE aArtikelNummer='4714'");
			File.Delete(Path.Combine(Application.StartupPath, "Import_Log", "StücklistenPos.log"));
			Profil p = Profil(ImportTyp.STÜCKLISTENPOSITION, new WaWiDataSet().StücklistenPositionen, Datei("SL-1;1;4714;2;5,00;", "SL-1;2;4714;1;10,00;10", "SL-1;;4714;1;1;"),
				"Stücklistennummer", "Positionsnummer", "Artikelnummer", "Menge", "Einzelpreis", "Rabatt");

			string log = new StücklistenPositionImport(p).Importieren();

			string stücklistenID = Wert("SELECT StuecklistenID FROM stuecklisten WHERE aNummer='SL-1'");
			Assert.Equal("19,0000", Wert("SELECT fpNetto FROM stuecklisten WHERE StuecklistenID=" + stücklistenID));
			Assert.Equal("1|" + variantenID + "|Winkel|2.0000|5.0000,2|" + variantenID + "|Winkel|1.0000|10.0000",
				Wert("SELECT GROUP_CONCAT(CONCAT_WS('|',iPosition,ArtikelID,aBezeichnung,fpMenge,fpEinzelpreis) ORDER BY iPosition) FROM Stklst_Positionen WHERE StuecklistenID=" + stücklistenID));
			Assert.Contains("Sie müssen eine Positionsnummer angeben", Log(log));
		}
	
		// Catalogue BOM positions: a line naming a supplier (by name) and a catalogue order
		// number without a maker creates the catalogue article and a free-text position of the
		// BOM with its quantity; a second line of the same article adds to that position.
		[Fact]
		public void KatalogartikelStücklistenpositionenAusTextdatei()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM stuecklisten WHERE aNummer='SL-2'; DELETE FROM lieferantenartikelstamm WHERE aBestellnummer='K-1';"
				+ "DELETE FROM kunden WHERE Nummer=70004; INSERT INTO kunden (Nummer,eTyp,aFirm1) VALUES (70004,2,'Teile GmbH');", Datenbank.Tenant);
			Profil p = Profil(ImportTyp.KATALOGARTIKELSTÜCKLISTENPOSITION, new WaWiDataSet().KatalogartikelStücklistenPositionen,
				Datei("SL-2;Teile GmbH;K-1;Schraube;4;0,50", "SL-2;Teile GmbH;K-1;Schraube;2;0,50"),
				"Stücklistennummer", "Lieferant", "Katalogbestellnummer", "Bezeichnung", "Menge", "Einzelpreis (EK)");

			string log = new KatalogartikelStücklistenPositionImport(p).Importieren();

			string katalogID = Wert("SELECT LieferantenArtikelstammID FROM lieferantenartikelstamm WHERE aBestellnummer='K-1'");
			Assert.Equal("Schraube|0.5000", Wert("SELECT CONCAT_WS('|',aBezeichnung1,fpPreis) FROM lieferantenartikelstamm WHERE LieferantenArtikelstammID=" + katalogID));
			Assert.Equal("1|" + katalogID + "|Schraube|6.0000",
				Wert("SELECT CONCAT_WS('|',COUNT(*),MAX(p.ArtikelID),MAX(p.aBezeichnung),MAX(p.fpMenge)) FROM Stklst_Positionen p JOIN stuecklisten s ON s.StuecklistenID=p.StuecklistenID WHERE s.aNummer='SL-2' AND p.ePositionsTyp=1"));
		}

		// Partners imported one after the other: a supplier imported from the file is found by
		// its name by a catalogue BOM position line; a customer keeps its name when a document is
		// imported for it (the document import saves its partner).
		[Fact]
		public void ImportiertePartnerBehaltenIhrenNamen()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM kunden WHERE Nummer IN (10007,70020); DELETE FROM einkaufbeleg WHERE aBelegNummer='7703'; DELETE FROM stuecklisten WHERE aNummer='SL-3'; DELETE FROM lieferantenartikelstamm WHERE aBestellnummer='K-3';", Datenbank.Tenant);
			new KundenImport(KundenProfil(Datei("10007;Alpha KG"), "Kundennummer", "Firmenbezeichnung1")).Importieren();
			new LieferantenImport(Profil(ImportTyp.LIEFERANT, new WaWiDataSet().Lieferanten, Datei("70020;Beta GmbH"), "Lieferantennummer", "Firmenbezeichnung1")).Importieren();
			WaWiDataSet belege = new WaWiDataSet();
			WaWiDataSet.BelegeRow beleg = belege.Belege.NewBelegeRow();
			beleg.Belegtyp = "2";
			beleg.Belegnummer1 = 7703;
			beleg.Kundennummer = "10007";
			belege.Belege.AddBelegeRow(beleg);
			Import.ImportFactorys.WaWi.WaWiImport.ImportBelege(belege);
			new KatalogartikelStücklistenPositionImport(Profil(ImportTyp.KATALOGARTIKELSTÜCKLISTENPOSITION, new WaWiDataSet().KatalogartikelStücklistenPositionen,
				Datei("SL-3;Beta GmbH;K-3;Mutter M4;2;0,20"), "Stücklistennummer", "Lieferant", "Katalogbestellnummer", "Bezeichnung", "Menge", "Einzelpreis (EK)")).Importieren();

			Assert.Equal("Alpha KG", Wert("SELECT aFirm1 FROM kunden WHERE Nummer=10007"));
			Assert.Equal("Mutter M4|2.0000", Wert("SELECT CONCAT_WS('|',p.aBezeichnung,p.fpMenge) FROM Stklst_Positionen p JOIN stuecklisten s ON s.StuecklistenID=p.StuecklistenID WHERE s.aNummer='SL-3'"));
		}

		// J (stock): a stock line names article, new location, minimum, target and stock; the location
		// is created with its standard area, the variant gets a stock entry on the area's default
		// place with minimum and target, and the quantity is booked onto it; negative stock is only
		// logged.
		[Fact]
		public void LagerbestandAusTextdatei()
		{
			Anmelden();
			Datenbank.Sql("DELETE FROM varianten WHERE aArtikelNummer IN ('4720','4721'); DELETE FROM LagerOrt WHERE aBez='Halle Ost';"
				+ "INSERT INTO basisartikel () VALUES (); INSERT INTO varianten (aArtikelNummer,aBez,BasisArtikelID) VALUES ('4720','Scheibe M6',LAST_INSERT_ID());"
				+ "INSERT INTO basisartikel () VALUES (); INSERT INTO varianten (aArtikelNummer,aBez,BasisArtikelID) VALUES ('4721','Scheibe M8',LAST_INSERT_ID());", Datenbank.Tenant);
			File.Delete(Path.Combine(Application.StartupPath, "Import_Log", "Lager.log"));
			Profil p = Profil(ImportTyp.LAGER, new WaWiDataSet().Lager, Datei("4720;Halle Ost;5;20;12,5", "4721;Halle Ost;1;2;-3"),
				"Artikelnummer1", "Lager", "MinBestand", "NormBestand", "Bestand");

			string log = new LagerImport(p).Importieren();

			Assert.Equal("Lager.log", log);
			string variantenID = Wert("SELECT VariantenID FROM varianten WHERE aArtikelNummer='4720'");
			Assert.Equal("5.0000|20.0000|12.5000|Halle Ost|0",
				Wert("SELECT CONCAT_WS('|',lv.fpMinbestand,lv.fpNormbestand,lv.fpBestand,o.aBez,o.bLagersperre) FROM lagervariante lv JOIN lagerplatz p ON p.LagerplatzID=lv.LagerplatzID JOIN lagerbereich b ON b.LagerbereichID=p.LagerbereichID JOIN LagerOrt o ON o.LagerOrtID=b.LagerOrtID WHERE lv.VariantenID=" + variantenID));
			Assert.Equal("0,0000", Wert("SELECT lv.fpBestand FROM lagervariante lv JOIN varianten v ON v.VariantenID=lv.VariantenID WHERE v.aArtikelNummer='4721'"));
			Assert.Contains("Negativbestand nicht eingefügt: Artikel 4721", Log(log));
		}
	}
}
