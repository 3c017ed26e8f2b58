/*
 * Tests of the DATEV export: the settings, movement rows and master records are saved and reloaded
 * through the program's own types, then written to the KNE text files in a new temporary folder
 * for each test, and the files are checked line by line. Each test first touches Datenbank.User,
 * which builds the test tenant on first use. Leeren then empties the DATEV tables, so counts start
 * at zero. Tests that post bookings set up accounting through BuchungModulTests.Einrichten and
 * call FiBuParameterNeuLaden in finally. The window tests build DatevFormular by replaying its
 * private setup steps through reflection, in constructor order, before checking controls.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Threading;
using DatevModul;
using GeschäftspartnerModul;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	public class DatevModulTests
	{
		/// <summary>
		/// Builds unsaved settings for March 2024, with consultant 12345, client 0 and the S4P5
		/// account format. Tests that need the program to find the settings through GetEinrichtung
		/// or DatevFormular call Save on the result themselves.
		/// </summary>
		private static DatevEinrichtung Einrichtung(string pfad)
		{
			DatevEinrichtung e = new DatevEinrichtung();
			e.Kontonummern = Kontonummern.S4P5;
			e.Beraternummer = 12345;
			e.Mandantennummer = 0;
			e.Jahr = 2024;
			e.DatumVon = new FenvitoDate(new DateTime(2024, 3, 1));
			e.DatumBis = new FenvitoDate(new DateTime(2024, 3, 31));
			e.DokumentenPfad = pfad;
			return e;
		}

		/// <summary>
		/// A GUID names the folder, so export files from different tests, or from earlier runs,
		/// never land in the same place and are never read by mistake.
		/// </summary>
		private static string Ordner()
		{
			string pfad = Path.Combine(Path.GetTempPath(), "datev-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(pfad);
			return pfad;
		}

		/// <summary>
		/// Customers 1 and 2 are kept, since other tests and the master-data takeover rely on them.
		/// Every contact person and bank detail is deleted, whichever customer owns it.
		/// </summary>
		private static void Leeren()
		{
			Datenbank.Sql("DELETE FROM datevbewegungsdaten; DELETE FROM datevstammdaten; DELETE FROM dateveinrichtung;"
				+ "DELETE FROM kunden WHERE KundenID>2; DELETE FROM ansprechpartner; DELETE FROM bankverbindung;", Datenbank.Tenant);
		}

		/// <summary>
		/// Assert.Same on the account format shows that loading hands back the same static instance
		/// and not a copy. The password comes back exactly as it was set.
		/// </summary>
		[Fact]
		public void EinrichtungWirdGespeichertUndGeladen()
		{
			Assert.NotNull(Datenbank.User);
			Leeren();
			DatevEinrichtung e = Einrichtung("/tmp/datev");
			e.Passwort = "geheim";
			e.Save();

			DatevEinrichtung geladen = new DatevEinrichtung(e.ID);
			Assert.Same(Kontonummern.S4P5, geladen.Kontonummern);
			Assert.Equal(12345, geladen.Beraternummer);
			Assert.Equal("geheim", geladen.Passwort);
			Assert.Equal(new DateTime(2024, 3, 31), geladen.DatumBis.Date);
			Assert.Equal("/tmp/datev", geladen.DokumentenPfad);
		}

		/// <summary>
		/// The writer must be called in this order: StartFBOP opens the file with header and
		/// version lines, BewegungssatzFBOP adds one line per row, and AbschlussFBOP adds the group
		/// sum and the client end.
		/// </summary>
		[Fact]
		public void BuchungssatzWirdInDieBewegungsdateiGeschrieben()
		{
			Assert.NotNull(Datenbank.User);
			Leeren();
			string pfad = Ordner();
			DatevEinrichtung e = Einrichtung(pfad);

			DatevBewegungsdaten b = new DatevBewegungsdaten();
			b.Belegfeld1 = "RE1";
			b.Konto = 1200;
			b.Gegenkonto = 8400;
			b.Umsatz = 119;
			b.Umsatzkennzeichen = "+";
			b.Buchungsschlüssel = 3;
			b.WährungsKZUmsatz = "EUR";
			b.Datum = new FenvitoDate(new DateTime(2024, 3, 15));
			b.Save();
			DatevBewegungsdaten geladen = new DatevBewegungsdaten(b.ID);
			Assert.Equal(119m, geladen.Umsatz);
			Assert.Equal(8400, geladen.Gegenkonto);

			Datev datev = new Datev(DatevSchema.Bewegungsdaten);
			datev.StartFBOP(e);
			datev.BewegungssatzFBOP(geladen);
			datev.AbschlussFBOP(119, e);

			// The five lines are header, version, the booking, the group sum and the client end.
			// An amount of 119 with "+" is written as +11900, in cents with its sign. The date 15
			// March becomes 1503, day then month.
			string[] zeilen = File.ReadAllLines(Path.Combine(pfad, "Datev-FBOP-BW-KNE.txt"));
			Assert.Equal(5, zeilen.Length);
			Assert.Contains("Abrechnungsnummer=000124", zeilen[0]);
			Assert.Contains("Datum-von=010324", zeilen[0]);
			Assert.Equal("Datev-FBOP-Versionssatz;Versionskennzeichen=1,4,4,SELF", zeilen[1]);
			Assert.Equal("Datev-FBOP-Buchungssatz-KNE;Umsatz=+11900;Gegenkonto=8400;Belegfeld1=RE1;Belegfeld2=;BU-Schluessel=3;"
				+ "Datum=1503;Konto=1200;Text=;Kost1=;Kost2=;Waehrungskennung=EUR;Waehrungskennung-BW=", zeilen[2]);
			Assert.Equal("Datev-FIBU-KNE-Gruppensumme;Summe=+11900", zeilen[3]);
			Assert.Equal("Datev-Mandantenende", zeilen[4]);
		}

		/// <summary>
		/// Nothing is saved here, so Leeren is not needed. Einrichtung is called twice, giving two
		/// separate objects that share one folder. An amount of 0.45 is written as +45, and 5
		/// November as 511, with no leading zero on the day.
		/// </summary>
		[Fact]
		public void BetragUnterEinsVerliertDieFührendeNull()
		{
			Assert.NotNull(Datenbank.User);
			string pfad = Ordner();
			DatevBewegungsdaten b = new DatevBewegungsdaten();
			b.Konto = 1200;
			b.Gegenkonto = 8400;
			b.Umsatz = 0.45m;
			b.Umsatzkennzeichen = "+";
			b.Datum = new FenvitoDate(new DateTime(2024, 11, 5));

			Datev datev = new Datev(DatevSchema.Bewegungsdaten);
			datev.StartFBOP(Einrichtung(pfad));
			datev.BewegungssatzFBOP(b);
			datev.AbschlussFBOP(0.45m, Einrichtung(pfad));

			string satz = File.ReadAllLines(Path.Combine(pfad, "Datev-FBOP-BW-KNE.txt"))[2];
			Assert.StartsWith("Datev-FBOP-Buchungssatz-KNE;Umsatz=+45;", satz);
			Assert.Contains(";Datum=511;", satz);
		}

		/// <summary>
		/// The two values differ only by the space. Letters, digits, '-' and '/' pass the setter,
		/// while "RE 1" leaves the field empty.
		/// </summary>
		[Fact]
		public void BelegfeldMitUnerlaubtemZeichenBleibtLeer()
		{
			Assert.NotNull(Datenbank.User);
			DatevBewegungsdaten b = new DatevBewegungsdaten();
			b.Belegfeld1 = "AB-12/3";
			b.Belegfeld2 = "RE 1";
			Assert.Equal("AB-12/3", b.Belegfeld1);
			Assert.Equal("", b.Belegfeld2);
		}

		/// <summary>
		/// Customer 5 is inserted as type 2 with its own address and contact person.
		/// CreateStammsatzDK returns the records in a fixed order of codes and marks the customer
		/// as exported.
		/// </summary>
		[Fact]
		public void LieferantenstammsatzWirdGespeichertUndGeschrieben()
		{
			Assert.NotNull(Datenbank.User);
			Leeren();
			Datenbank.Sql("DELETE FROM anschrift WHERE AnschriftID=5; INSERT INTO anschrift (AnschriftID,aStrasse,aPLZ,aOrt) VALUES (5,'Hauptstr. 1','10115','Berlin');"
				+ "INSERT INTO kunden (KundenID,Nummer,eTyp,aEigeneNummer,aFirmBez1,AnschriftID,eZahlungsart,aTelefonVorw,aTelefon)"
				+ " VALUES (5,70001,2,'K-4711','Muster GmbH',5,1,'030','123456');"
				+ "INSERT INTO ansprechpartner (KundenID,aAnrede,aVName,aName,aSprache) VALUES (5,'Herr','Max','Mustermann','Deutsch');",
				Datenbank.Tenant);
			Geschäftspartner gp = Geschäftspartner.CreateGeschäftspartner(5);

			Datev datev = new Datev(DatevSchema.StammDebKred);
			IList saetze = datev.CreateStammsatzDK(gp, " ");

			string liste = "";
			foreach (DatevStammdaten s in saetze)
				liste += s.Kennzeichen + "=" + s.Wert + "|";
			// 730 joins salutation, first name and last name. 710 puts the dialling code in
			// parentheses, and 109 appears twice.
			Assert.Equal("101=1|102=70001|103=Muster GmbH|104=K-4711|107=Berlin|106=10115|108=Hauptstr. 1|703=1|109=1|109=2|"
				+ "127=1|123=1|134=0|730=Herr Max Mustermann|150=3|160=2|710=(030) 123456|", liste);
			Assert.Equal("1", Datenbank.User.Datenbankverbindung.gettext("SELECT COUNT(*) FROM kunden WHERE KundenID=5 AND bDatevAusgelagert=1"));
			// GetCount with null dates counts every waiting record of the schema, so it must equal
			// the number just created.
			Assert.Equal(saetze.Count, datev.GetCount(DatevSchema.StammDebKred, null, null));

			string pfad = Ordner();
			DatevEinrichtung e = Einrichtung(pfad);
			datev.StartOPOS(e);
			foreach (DatevStammdaten s in saetze)
				datev.StammsatzOPOS(s.Kennzeichen.ToString(), s.Wert);
			datev.AbschlussOPOS(e);
			string[] zeilen = File.ReadAllLines(Path.Combine(pfad, "Datev-OPOS-ST-KNE.txt"));
			// Index 4 holds the third record (103), so two lines come before the records and one
			// comes after them. That gives Count + 3 lines in all.
			Assert.Contains("Abrechnungsnummer=018924", zeilen[0]);
			Assert.Equal("Datev-Stammsatz-KNE;Kennziffer=103;Wert=Muster GmbH", zeilen[4]);
			Assert.Equal(saetze.Count + 3, zeilen.Length);

			// Reset removes the waiting records and clears the customer's exported flag. Because
			// of this, the same customer could be taken over again.
			datev.Reset(DatevSchema.StammDebKred);
			Assert.Equal(0, datev.GetCount(DatevSchema.StammDebKred, null, null));
			Assert.Equal("0", Datenbank.User.Datenbankverbindung.gettext("SELECT COUNT(*) FROM kunden WHERE KundenID=5 AND bDatevAusgelagert=1"));
		}

		/// <summary>
		/// A record is stored even with empty text, which is why the count is 2. The long label
		/// loses its leading spaces and is cut to 40 characters, both in memory and after
		/// reloading.
		/// </summary>
		[Fact]
		public void KontenbeschriftungBehältLeereWerteUndKürztAufVierzig()
		{
			Assert.NotNull(Datenbank.User);
			Leeren();
			Datev datev = new Datev(DatevSchema.StammKonten);
			datev.CreateStammsatzKonten(1200, "", "Bank");
			IList l = datev.CreateStammsatzKonten(8400, "  Erlöse 19 % USt aus Lieferungen und Leistungen im Inland", "Erlöse");

			Assert.Equal("Erlöse 19 % USt aus Lieferungen und Leis", ((DatevStammdaten)l[0]).Wert);
			DatevStammdaten geladen = new DatevStammdaten(((DatevStammdaten)l[0]).ID);
			Assert.Equal(40, geladen.Wert.Length);
			Assert.Same(DatevSchema.StammKonten, geladen.Typ);
			Assert.Equal(2, datev.GetCount(DatevSchema.StammKonten, null, null));
		}

		/// <summary>
		/// Two open rows (10 March and 10 April) and one row already exported on 12 March. Only the
		/// open March row lies in the range and is counted (1). AuslagerungLöschen deletes only
		/// that row, so 2 of the 3 rows remain.
		/// </summary>
		[Fact]
		public void AuslagerungLöschenTrifftNurOffeneSätzeImZeitraum()
		{
			Assert.NotNull(Datenbank.User);
			Leeren();
			foreach (DateTime tag in new[] { new DateTime(2024, 3, 10), new DateTime(2024, 4, 10) })
			{
				DatevBewegungsdaten b = new DatevBewegungsdaten();
				b.Konto = 1200;
				b.Gegenkonto = 8400;
				b.Umsatz = 10;
				b.Datum = new FenvitoDate(tag);
				b.Save();
			}
			DatevBewegungsdaten ausgelagert = new DatevBewegungsdaten();
			ausgelagert.Konto = 1200;
			ausgelagert.Gegenkonto = 8400;
			ausgelagert.Umsatz = 10;
			ausgelagert.Datum = new FenvitoDate(new DateTime(2024, 3, 12));
			ausgelagert.Ausgelagert = true;
			ausgelagert.Save();

			Datev datev = new Datev(DatevSchema.Bewegungsdaten);
			FenvitoDate von = new FenvitoDate(new DateTime(2024, 3, 1));
			FenvitoDate bis = new FenvitoDate(new DateTime(2024, 3, 31));
			Assert.Equal(1, datev.GetCount(DatevSchema.Bewegungsdaten, von, bis));
			datev.AuslagerungLöschen(DatevSchema.Bewegungsdaten, von, bis);
			Assert.Equal("2", Datenbank.User.Datenbankverbindung.gettext("SELECT COUNT(*) FROM datevbewegungsdaten"));
		}

		/// <summary>
		/// GetEinrichtung returns the very instance that was just saved. With S4P5, the five-digit
		/// account 70001 passes the check and the six-digit 700001 fails it.
		/// </summary>
		[Fact]
		public void KontonummernPrüfenLehntZuLangeKontenAb()
		{
			Assert.NotNull(Datenbank.User);
			Leeren();
			DatevEinrichtung e = Einrichtung("/tmp");
			e.Save();
			Assert.Same(e, DatevEinrichtung.GetEinrichtung());

			DatevBewegungsdaten b = new DatevBewegungsdaten();
			b.Konto = 70001;
			b.Gegenkonto = 8400;
			b.Umsatz = 10;
			b.Save();
			Assert.True(DatevEinrichtung.KontonummernPrüfen(DatevSchema.Bewegungsdaten));

			b.Konto = 700001;
			b.Save();
			Assert.False(DatevEinrichtung.KontonummernPrüfen(DatevSchema.Bewegungsdaten));
		}

		/// <summary>
		/// Runs the dialog's private OK handler the way its button would, with the form as sender.
		/// </summary>
		private static void OK(StammdatenEditFormular f)
		{
			typeof(StammdatenEditFormular).GetMethod("buOK_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(f, new object[] { f, EventArgs.Empty });
		}

		/// <summary>
		/// Reads one of the dialog's private control fields by name, so its text can be read or set
		/// directly.
		/// </summary>
		private static System.Windows.Forms.Control Feld(StammdatenEditFormular f, string name)
		{
			return (System.Windows.Forms.Control)typeof(StammdatenEditFormular).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(f);
		}

		/// <summary>
		/// The dialog takes the record by ref. It shows the account 1200, and OK with a new value
		/// saves the record and sets DialogResult.OK.
		/// </summary>
		[Fact]
		public void StammsatzWirdImDialogGeändertUndGespeichert()
		{
			Assert.NotNull(Datenbank.User);
			Leeren();
			DatevStammdaten stamm = (DatevStammdaten)new Datev(DatevSchema.StammKonten).CreateStammsatzKonten(1200, "Bank", "Bank")[0];
			using (StammdatenEditFormular f = new StammdatenEditFormular(Datenbank.User, ref stamm))
			{
				Assert.Equal("1200", Feld(f, "tbKennzeichen").Text);
				Feld(f, "tbWert").Text = "Sparkasse";
				OK(f);
				Assert.Equal(System.Windows.Forms.DialogResult.OK, f.DialogResult);
			}
			Assert.Equal("Sparkasse", new DatevStammdaten(stamm.ID).Wert);

			// Without an account number the record is not saved and the dialog stays open.
			using (StammdatenEditFormular f = new StammdatenEditFormular(Datenbank.User, ref stamm))
			{
				Feld(f, "tbKennzeichen").Text = "0";
				Feld(f, "tbWert").Text = "Kasse";
				Assert.Equal("Es sind nicht alle benötigten Felder richtig ausgefüllt!", FenvitoTests.Hinweis(() => OK(f)));
				Assert.NotEqual(System.Windows.Forms.DialogResult.OK, f.DialogResult);
			}
			// The record still holds the first edit, so the rejected OK wrote nothing.
			Assert.Equal("Sparkasse", new DatevStammdaten(stamm.ID).Wert);
		}

		// A journal entry (025's Standardbuchung) becomes a DATEV movement row: 1200 against
		// 8400, 119 "+", posting key 3, document field RE1, EUR; the booking is marked exported.
		[Fact]
		public void BuchungWirdAlsBewegungssatzAusgelagert()
		{
			Leeren();
			Benutzerverwaltung.User u = BuchungModulTests.Einrichten();
			try
			{
				// Arguments after the session are account, contra account, amount and posting key.
				BuchungModul.Standardbuchung b = BuchungModulTests.Buchung(u, new BuchungModul.Sitzung(u), 1200, 8400, 119m, 3);
				b.Belegnummer1 = "RE1";
				b.DatevSchl = 3;
				b.StandardBuchungVerbuchen();

				new Datev(DatevSchema.Bewegungsdaten).CreateBewegung(b);

				// fpUmsatz is read back with four decimals, so 119 shows as 119.0000.
				Assert.Equal("1200/8400/119.0000/+/3/RE1/EUR", Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
					"SELECT CONCAT(Konto,'/',Gegenkonto,'/',fpUmsatz,'/',aUmsatzKennzeichen,'/',Buchungsschluessel,'/',aBelegfeld1,'/',aWaehrungsKZUmsatz) FROM datevbewegungsdaten"));
				// Adding 0 turns the flag into a number, so gettext gives "1" and not a raw bit
				// value.
				Assert.Equal("1", Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("SELECT bDatevAusgelagert+0 FROM buchung WHERE BuchungID=" + b.ID));
			}
			finally
			{
				// Runs even when an assertion fails, so the tests after this one get the
				// accounting parameters reloaded.
				BuchungModulTests.FiBuParameterNeuLaden();
			}
		}

		/// <summary>
		/// A credit note to customer 10001 of two lines of 10.02 net at 19 %, the second on a cost
		/// centre: its movements (negated, -11.92 twice, and the rounding gap of -0.01) add up to its gross, -23.85.
		/// </summary>
		[Fact]
		public void GutschriftMitRundungsdifferenzErgibtIhrenBrutto()
		{
			Benutzerverwaltung.User u = BuchungModulTests.Einrichten();
			Leeren();
			try
			{
				BuchungModulTests.Kunde(u);
				FiBuModul.Kostenstelle kst = new FiBuModul.Kostenstelle(u, FiBuModul.KstKtrTyp.Kostenstelle);
				kst.Save();
				BelegeModul.IBeleg beleg = BelegeModul.Belege.BelegErzeugen(u, BelegeModul.BelegTyp.Gutschrift);
				beleg.QueryEditmode();
				beleg.Geschäftspartner = Geschäftspartner.CreateGeschäftspartner(3);
				beleg.BelegDatum = new FenvitoDate(new DateTime(2024, 3, 15));
				// The first line has no cost centre and the second has the new one. This way both
				// kinds of line reach the export.
				foreach (FiBuModul.Kostenstelle stelle in new[] { null, kst })
				{
					BelegeModul.BasisArtikelPosition zeile = new BelegeModul.BasisArtikelPosition(beleg, BelegeModul.PositionsTyp.Artikel);
					// Tax key 3 is the 19 % rate named in the summary above.
					zeile.Steuerschlüssel = new FiBuModul.Steuerschlüssel(u, 3);
					zeile.Kostenstelle = stelle;
					zeile.Menge = 1;
					zeile.EinzelPreis = 10.02m;
					beleg.Positionen.Add(zeile);
				}
				beleg.Save();
				beleg.LeaveEditmode();
				// the currency, which the (absent) sales window gives a document
				Datenbank.Sql("UPDATE einkaufbeleg SET WaehrungID=1;", Datenbank.Tenant);

				// The document is loaded again, so CreateBewegung sees the saved lines together
				// with the currency set by SQL just above.
				new Datev(DatevSchema.Bewegungsdaten).CreateBewegung(BelegeModul.Belege.BelegLaden(u, beleg.ID));

				// Amounts are signed by their mark and summed. Each line is 10.02 × 1.19 =
				// 11.9238, rounded to 11.92, so the two lines give 23.84. The whole gross is 20.04
				// × 1.19 = 23.8476, rounded to 23.85, which leaves a gap of 0.01. So there are 3
				// rows summing to -23.85.
				Assert.Equal("3|-23.8500", Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
					"SELECT CONCAT(COUNT(*),'|',SUM(IF(aUmsatzKennzeichen='-',-ABS(fpUmsatz),ABS(fpUmsatz)))) FROM datevbewegungsdaten"));
			}
			finally
			{
				BuchungModulTests.FiBuParameterNeuLaden();
			}
		}
		// As the window runs it: of two bookings (15.03. and 10.04.2024) the one within the
		// settings' range (March) is taken over once; the file holds its movement and the total
		// +11900, and the record is then exported. Resetting the movements frees the booking again.
		[Fact]
		public void BewegungsdatenÜbernehmenUndAuslagern()
		{
			Leeren();
			Benutzerverwaltung.User u = BuchungModulTests.Einrichten();
			try
			{
				BuchungModul.Sitzung sitzung = new BuchungModul.Sitzung(u);
				BuchungModul.Standardbuchung märz = BuchungModulTests.Buchung(u, sitzung, 1200, 8400, 119m, 3);
				märz.StandardBuchungVerbuchen();
				BuchungModul.Standardbuchung april = BuchungModulTests.Buchung(u, sitzung, 1200, 8400, 238m, 3);
				// This date lies outside the settings' March range, so this booking must not be
				// taken over.
				april.Belegdatum = new DateTime(2024, 4, 10);
				april.StandardBuchungVerbuchen();
				string pfad = Ordner();
				DatevEinrichtung e = Einrichtung(pfad);
				e.Save();

				// Übernehmen returns how many bookings it took. The second call finds none, since
				// the March booking is already marked.
				Assert.Equal(1, DatevFormular.Übernehmen(DatevSchema.Bewegungsdaten, e));
				Assert.Equal(0, DatevFormular.Übernehmen(DatevSchema.Bewegungsdaten, e));
				// An empty string comes back when the export ran, and the file is then checked
				// below.
				Assert.Equal("", DatevFormular.Auslagern(DatevSchema.Bewegungsdaten, e));

				string[] zeilen = File.ReadAllLines(Path.Combine(pfad, "Datev-FBOP-BW-KNE.txt"));
				Assert.Equal(5, zeilen.Length);
				Assert.StartsWith("Datev-FBOP-Buchungssatz-KNE;Umsatz=+11900;Gegenkonto=8400;", zeilen[2]);
				Assert.Equal("Datev-FIBU-KNE-Gruppensumme;Summe=+11900", zeilen[3]);
				Assert.Equal("1", Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("SELECT COUNT(*) FROM datevbewegungsdaten WHERE bAusgelagert=1"));
				// Exported rows no longer count as waiting in the range.
				Assert.Equal(0, new Datev(DatevSchema.Bewegungsdaten).GetCount(DatevSchema.Bewegungsdaten, e.DatumVon, e.DatumBis));

				// Reset deletes every movement row and clears the exported flag on the bookings.
				// This is what frees the booking again.
				new Datev(DatevSchema.Bewegungsdaten).Reset(DatevSchema.Bewegungsdaten);
				Assert.Equal("0|0", Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
					"SELECT CONCAT((SELECT COUNT(*) FROM datevbewegungsdaten),'|',(SELECT COUNT(*) FROM buchung WHERE bDatevAusgelagert=1))"));
			}
			finally
			{
				BuchungModulTests.FiBuParameterNeuLaden();
			}
		}

		// As the window runs it: a customer is taken over once (then flagged; the default
		// customer and supplier 1 and 2 are not) and its records, its open items among them,
		// written to the OPOS file and marked exported; the account labels are taken over from the
		// chart's 13 ledger accounts, and taking them over again replaces those still waiting.
		[Fact]
		public void StammdatenÜbernehmenUndAuslagern()
		{
			Leeren();
			Benutzerverwaltung.User u = BuchungModulTests.Einrichten();
			try
			{
				// Customer 7 gets one open item with a debit remainder of 119.50, which appears
				// below as -11950.
				Datenbank.Sql("INSERT INTO kunden (KundenID,Nummer,eTyp,aFirmBez1) VALUES (7,10007,1,'Kunde Sieben');"
					+ "DELETE FROM offene_posten WHERE KundenID=7; INSERT INTO offene_posten (KundenID,fpRestbetragSoll,fpRestbetragHaben) VALUES (7,119.5,0);", Datenbank.Tenant);
				string pfad = Ordner();
				DatevEinrichtung e = Einrichtung(pfad);
				e.Save();

				// Besides customer 7's own records, this count includes those of any other
				// customer not yet flagged. So the test only requires more than 3.
				int anzahl = DatevFormular.Übernehmen(DatevSchema.StammDebKred, e);
				Assert.True(anzahl > 3);
				Assert.Equal(0, DatevFormular.Übernehmen(DatevSchema.StammDebKred, e));
				Assert.Equal("", DatevFormular.Auslagern(DatevSchema.StammDebKred, e));
				string[] zeilen = File.ReadAllLines(Path.Combine(pfad, "Datev-OPOS-ST-KNE.txt"));
				Assert.Equal(anzahl + 3, zeilen.Length);
				Assert.Equal("Datev-Stammsatz-KNE;Kennziffer=103;Wert=Kunde Sieben", zeilen[4]);
				// The customer's open items, an invoice of 119.50 (a debit remainder, negative), in cents.
				Assert.Contains("Datev-Stammsatz-KNE;Kennziffer=117;Wert=-11950", zeilen);
				Assert.Equal(0, new Datev(DatevSchema.StammDebKred).GetCount(DatevSchema.StammDebKred, null, null));

				// Both calls return 13: the second replaces the waiting labels instead of adding
				// to them, so 13 records remain and not 26.
				Assert.Equal(13, DatevFormular.Übernehmen(DatevSchema.StammKonten, e));
				Assert.Equal(13, DatevFormular.Übernehmen(DatevSchema.StammKonten, e));
				Assert.Equal(13, new Datev(DatevSchema.StammKonten).GetCount(DatevSchema.StammKonten, null, null));
			}
			finally
			{
				BuchungModulTests.FiBuParameterNeuLaden();
			}
		}

		/// <summary>
		/// The DATEV window (licensed; made as the tests make licensed windows, then its constructor's
		/// steps up to the settings shown and the mask read-only): the data kind of its transfer tab,
		/// which is no part of the settings mask, can still be picked.
		/// </summary>
		[Fact]
		public void DatenartImDatevfensterWählbar()
		{
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			Leeren();
			using (DatevFormular f = PPSRessourcenTests.Fenster<DatevFormular>())
			{
				Func<string, object> feld = name => typeof(DatevFormular).GetField(name, alle).GetValue(f);
				// Replays the constructor's steps by reflection, in their order: build the
				// controls, set up the base form with the tab control, fill both combo boxes, give
				// it empty settings, load the mask, then switch editing off.
				typeof(DatevFormular).GetMethod("InitializeComponent", alle).Invoke(f, null);
				typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(System.Windows.Forms.TabControl), typeof(bool) }, null).Invoke(f, new[] { null, feld("tcDatev"), false });
				((FenvitoComboBox)feld("cobKontonummern")).Items.AddRange(EnumWrapper.GetValues(typeof(Kontonummern)));
				FenvitoComboBox daten = (FenvitoComboBox)feld("cobDaten");
				daten.Items.AddRange(DatevSchema.GetValues());
				typeof(DatevFormular).GetField("einrichtung", alle).SetValue(f, new DatevEinrichtung());
				typeof(DatevFormular).GetMethod("MaskenLaden", alle).Invoke(f, null);
				typeof(DatevFormular).GetMethod("Editiermodus", alle).Invoke(f, new object[] { false });
				// The data kind box stays usable even though the mask is read-only.
				Assert.False(daten.Protected);
			}
		}

		/// <summary>
		/// The DATEV window (licensed; made as the tests make licensed windows, then its constructor's
		/// steps), shown, on settings saved for March 2024 with one booking in March: its four buttons
		/// lie inside the transfer page, each the control at its middle, and a mouse click on "Daten
		/// übernehmen" takes the booking over and lists its movement.
		/// </summary>
		[Fact]
		public void DatevKnöpfeImFenster()
		{
			Leeren();
			Benutzerverwaltung.User u = BuchungModulTests.Einrichten();
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			try
			{
				BuchungModulTests.Buchung(u, new BuchungModul.Sitzung(u), 1200, 8400, 119m, 3).StandardBuchungVerbuchen();
				Einrichtung(Ordner()).Save();
				using (DatevFormular f = PPSRessourcenTests.Fenster<DatevFormular>())
				{
					Type t = typeof(DatevFormular);
					Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
					t.GetMethod("InitializeComponent", alle).Invoke(f, null);
					typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(System.Windows.Forms.TabControl), typeof(bool) }, null).Invoke(f, new[] { null, feld("tcDatev"), false });
					// The toolbar is rebuilt from the base form's own buttons, as the constructor
					// does.
					System.Windows.Forms.ToolBar leiste = (System.Windows.Forms.ToolBar)typeof(FenvitoBaseForm).GetField("toolBar", alle).GetValue(f);
					leiste.Buttons.Clear();
					foreach (string knopf in new[] { "buBearbeiten", "buSpeichern", "buVerwerfen", "buTrenner", "buHilfe", "buBeenden" })
						leiste.Buttons.Add((System.Windows.Forms.ToolBarButton)typeof(FenvitoBaseForm).GetField(knopf, alle).GetValue(f));
					((FenvitoComboBox)feld("cobKontonummern")).Items.AddRange(EnumWrapper.GetValues(typeof(Kontonummern)));
					FenvitoComboBox daten = (FenvitoComboBox)feld("cobDaten");
					daten.Items.AddRange(DatevSchema.GetValues());
					// These handlers are wired as the constructor wires them. Choosing a data kind
					// reloads the list, and the button runs Übernehmen for the chosen kind through
					// Ausführen.
					daten.SelectedIndexChanged += delegate { t.GetMethod("DatenLaden", alle).Invoke(f, null); };
					System.Windows.Forms.Button übernehmen = (System.Windows.Forms.Button)feld("buÜbernehmen");
					übernehmen.Click += delegate { t.GetMethod("Ausführen", alle).Invoke(f, new object[] { (System.Windows.Forms.MethodInvoker)delegate {
						DatevFormular.Übernehmen((DatevSchema)daten.SelectedItem, (DatevEinrichtung)feld("einrichtung")); } }); };
					// The settings are loaded again by ID, so the window holds the saved March
					// range.
					t.GetField("einrichtung", alle).SetValue(f, new DatevEinrichtung(DatevEinrichtung.GetEinrichtung().ID));
					t.GetMethod("MaskenLaden", alle).Invoke(f, null);
					t.GetMethod("Editiermodus", alle).Invoke(f, new object[] { false });
					// Setting the kind fires the handler above, which fills the list before the
					// window is shown.
					daten.SelectedItem = DatevSchema.Bewegungsdaten;
					f.Show();

					System.Windows.Forms.TabPage seite = (System.Windows.Forms.TabPage)feld("tabAuslagerung");
					foreach (string knopf in new[] { "buÜbernehmen", "buExportieren", "buDatenLöschen", "buZurücksetzen" })
					{
						System.Windows.Forms.Control b = (System.Windows.Forms.Control)feld(knopf);
						// A button must lie inside the page's client area. The control at its
						// centre must be the button itself, so no other control covers it.
						Assert.True(seite.ClientRectangle.Contains(b.Bounds), knopf + " " + b.Bounds + " in " + seite.ClientRectangle);
						Assert.Same(b, seite.GetChildAtPoint(new System.Drawing.Point(b.Left + b.Width / 2, b.Top + b.Height / 2)));
					}
					// Mouse messages at the button's centre stand in for a real click. The list
					// then holds the one movement, and the table holds one row.
					PPSRessourcenTests.MausNachrichten(übernehmen, new System.Drawing.Point(übernehmen.Width / 2, übernehmen.Height / 2), false);
					Assert.Single(((System.Windows.Forms.ListView)feld("lvDaten")).Items);
					Assert.Equal("1", Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("SELECT COUNT(*) FROM datevbewegungsdaten"));
				}
			}
			finally
			{
				BuchungModulTests.FiBuParameterNeuLaden();
			}
		}
	}
}
