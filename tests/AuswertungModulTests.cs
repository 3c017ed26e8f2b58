using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Reflection;
using AuswertungModul;
using Benutzerverwaltung;
using BuchungModul;
using FiBuModul;
using FormularModul;
using WindowsControlLibrary;
using System.Windows.Forms;
using Xunit;

namespace Fenvito.Tests
{
	/// <summary>
	/// The reports (003): trial balance, P&amp;L, posting journal, open-item list and the report
	/// settings, on the ledger set-up of the posting-engine tests (SKR03, period 03/2024 current).
	/// </summary>
	public class AuswertungModulTests : IDisposable
	{
		public AuswertungModulTests()
		{
			// the report settings are one cached row per program run
			typeof(AuswertungEinrichtung).GetField("einrichtung", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			PeriodenAbschlussTests.PeriodenNeuLaden();
		}

		public void Dispose()
		{
			PeriodenAbschlussTests.PeriodenNeuLaden();
			BuchungModulTests.FiBuParameterNeuLaden();
			typeof(AuswertungEinrichtung).GetField("einrichtung", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}

		/// <summary>The ledger of the posting tests with one posting of 119 from 1200 to 8400 at 19 % in 03/2024.</summary>
		internal static User MitBuchung119()
		{
			User u = BuchungModulTests.Einrichten();
			Standardbuchung b = new Standardbuchung(u);
			b.AktPeriode = new BuchungPeriode(u, BPStatus.Aktuell);
			b.SitzungID = new Sitzung(u).ID;
			b.KontoSoll = KontoFactory.CreateKonto(u, 1200, KontoArt.Sachkonto);
			b.KontoHaben = KontoFactory.CreateKonto(u, 8400, KontoArt.Sachkonto);
			b.AktStSchl = Steuerschlüssel.SteuerschlüsselLaden(u, 3);
			b.Betrag = 119m;
			b.Belegdatum = new DateTime(2024, 3, 15);
			b.BuchungDatum = new DateTime(2024, 3, 15);
			b.StandardBuchungVerbuchen();
			return u;
		}

		private static void Setze(object ziel, string feld, object wert)
		{
			ziel.GetType().GetField(feld, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ziel, wert);
		}

		// After one posting of 119 on 1200/8400 at 19 %, the trial balance of the ledger
		// accounts holds 1200 S 119, 8400 H 100, 1776 H 19 with equal totals; the window hands the
		// report these totals per account class (class 1: S 119, H 19; class 8: H 100) and over all.
		[Fact]
		public void SummenSaldenliste()
		{
			User u = MitBuchung119();
			Datenbank.Sql("UPDATE auswertungeinrichtung SET eAuswertungsBereich=2", Datenbank.Tenant);
			using (SummenSaldenSuchPanel panel = new SummenSaldenSuchPanel())
			{
				panel.User = u;
				((RadioButton)panel.GetType().GetField("raSachkonten", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel)).Checked = true;
				panel.PeriodeVon.BuchPeriode = new BuchungPeriode(u, 3);
				panel.PeriodeBis.BuchPeriode = new BuchungPeriode(u, 3);
				SucheNachEingabe(panel);

				DataTable t = panel.DataSet.Tables["SummenSaldenlistenSK"];
				Func<int, DataRow> zeile = konto => t.Select("Konto=" + konto)[0];
				Assert.Equal(119m, (decimal)zeile(1200)["Soll"]);
				Assert.Equal(100m, (decimal)zeile(8400)["Haben"]);
				Assert.Equal(19m, (decimal)zeile(1776)["Haben"]);
				Assert.Equal(119m, (decimal)t.Compute("SUM(Soll)", ""));
				Assert.Equal(119m, (decimal)t.Compute("SUM(Haben)", ""));

				ArrayList druck = SummenSaldenFormular.Druckparameter(u, panel);
				Func<string, decimal> wert = name => Convert.ToDecimal(druck.Cast<FormParam>().Single(p => p.name == name).val);
				Assert.Equal(new[] { 119m, 19m, 100m, 119m, 119m, 0m },
					new[] { wert("Soll1"), wert("Haben1"), wert("Haben8"), wert("GesamtSoll"), wert("GesamtHaben"), wert("Saldo") });
			}
		}

		// Customer accounts: 119 from customer 10001 to 8400 at 19 % lists the customer with
		// S 119 and a debit balance of 119; the customers' totals handed on are S 119, saldo -119.
		[Fact]
		public void SummenSaldenlisteKunden()
		{
			User u = BuchungModulTests.Einrichten();
			IKontoInterface kunde = BuchungModulTests.Kunde(u);
			Datenbank.Sql("UPDATE auswertungeinrichtung SET eAuswertungsBereich=2", Datenbank.Tenant);
			Standardbuchung b = BuchungModulTests.Buchung(u, new Sitzung(u), 1200, 8400, 119m, 3);
			b.KontoSoll = kunde;
			b.StandardBuchungVerbuchen();
			using (SummenSaldenSuchPanel panel = new SummenSaldenSuchPanel())
			{
				panel.User = u;
				Feld<RadioButton>(panel, "raKunden").Checked = true;
				panel.PeriodeVon.BuchPeriode = new BuchungPeriode(u, 3);
				panel.PeriodeBis.BuchPeriode = new BuchungPeriode(u, 3);
				SucheNachEingabe(panel);

				DataRow zeile = Assert.Single(panel.DataSet.Tables["SummenSaldenlistenSK"].Rows.Cast<DataRow>());
				Assert.Equal(new object[] { 10001, 119m, 119m }, new[] { zeile["Konto"], zeile["Soll"], zeile["SaldoSoll"] });
				ArrayList druck = SummenSaldenFormular.Druckparameter(u, panel);
				Func<string, decimal> wert = name => Convert.ToDecimal(druck.Cast<FormParam>().Single(p => p.name == name).val);
				Assert.Equal(new[] { 119m, 0m, -119m }, new[] { wert("GesamtSoll"), wert("GesamtHaben"), wert("Saldo") });
			}
		}

		// An account on P&L line 1 with 1000 Haben in the period gives Z1 = Z14 = Z20 = 1000.
		[Fact]
		public void GuVRechnungEinePeriode()
		{
			User u = BuchungModulTests.Einrichten();
			Datenbank.Sql("UPDATE sachkonto SET GuV=1 WHERE Nummer=8400;"
				+ "INSERT INTO buchung (BuchungID,PeriodeID,Nummer,eHerkunft) VALUES (50,3,1,0);"
				+ "INSERT INTO buchungsvorgang (BuchungID,Konto,fpUmsatzSoll,fpUmsatzHaben) VALUES (50,8400,0,1000);",
				Datenbank.Tenant);

			GuVRechnung guv = new GuVRechnung(u, new BuchungPeriode(u, 3), null, 0, 0);

			Assert.Equal(1000m, guv.Z1);
			Assert.Equal(1000m, guv.Z14);
			Assert.Equal(1000m, guv.Z20);
		}

		// The report settings are stored in their row and read back by a new load.
		[Fact]
		public void AuswertungEinrichtungSpeichern()
		{
			User u = Datenbank.User;
			AuswertungEinrichtung e = AuswertungEinrichtung.GetEinrichtung(u);
			e.Druckdatum = true;
			e.AuswertungsBereich = AuswertungsBereich.Stapel;
			e.AuswertungsArt = AuswertungsArt.Kumuliert;
			e.Save();

			typeof(AuswertungEinrichtung).GetField("einrichtung", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			AuswertungEinrichtung neu = AuswertungEinrichtung.GetEinrichtung(u);
			Assert.True(neu.Druckdatum);
			Assert.Same(AuswertungsBereich.Stapel, neu.AuswertungsBereich);
			Assert.Same(AuswertungsArt.Kumuliert, neu.AuswertungsArt);
		}

		private static decimal Zahl(string sql)
		{
			return Convert.ToDecimal(Datenbank.User.Datenbankverbindung.getScalar(sql));
		}

		/// <summary>
		/// The search the panel starts itself once the user pauses after an input (its input timer's tick),
		/// run now: a search started beside it would meet the timer's in its own DoEvents on a slow machine.
		/// </summary>
		private static void SucheNachEingabe(WindowsControlLibrary.SuchPanel panel)
		{
			typeof(WindowsControlLibrary.SuchPanel).GetMethod("eingabeTimer_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, new object[] { null, EventArgs.Empty });
		}

		private static T Feld<T>(object ziel, string name)
		{
			return (T)ziel.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ziel);
		}

		// After the posting of 119 on 1200/8400 (session closed), the simple journal lists it
		// once: Soll 1200, Haben 8400, amount 119, tax 19; the detailed journal its three lines.
		[Fact]
		public void BuchungsjournalEinfach()
		{
			User u = MitBuchung119();
			Datenbank.Sql("UPDATE buchung SET eStapelKennzeichen=1", Datenbank.Tenant);
			using (BuchungsjournalSuchPanel panel = new BuchungsjournalSuchPanel())
			{
				panel.User = u;
				panel.CobJahrFüllen();
				Feld<ComboBox>(panel, "cobJahr").SelectedIndex = 0;
				Feld<CheckBox>(panel, "cbEinfach").Checked = true;
				panel.SucheBeginnen();

				Assert.Equal(1, panel.EinfachBuchungListView.Items.Count);
				ListViewItem zeile = panel.EinfachBuchungListView.Items[0];
				Func<string, string> spalte = name => zeile.SubItems[Feld<ColumnHeader>(panel, name).Index].Text;
				Assert.EndsWith("1200", spalte("chSoll"));
				Assert.EndsWith("8400", spalte("chHaben"));
				Assert.Equal(119m.ToString("n2"), spalte("chBetrag"));
				Assert.Equal(19m.ToString("n2"), spalte("chSteuer"));

				// the detailed journal (ticked as well) lists its lines: 1200 S 119, 8400 H 100, 1776 H 19
				Assert.Equal(3, panel.DetailBuchungListView.Items.Count);
				Func<ListViewItem, string, string> feld = (z, name) => z.SubItems[Feld<ColumnHeader>(panel, name).Index].Text;
				Func<string, ListViewItem> linie = konto => panel.DetailBuchungListView.Items.Cast<ListViewItem>().Single(z => feld(z, "chKonto").EndsWith(konto));
				Assert.Equal(119m.ToString("n2"), feld(linie("1200"), "chUmsatzSoll"));
				Assert.Equal(100m.ToString("n2"), feld(linie("8400"), "chUmsatzHaben"));
				Assert.Equal(19m.ToString("n2"), feld(linie("1776"), "chUmsatzHaben"));
			}
		}

		// One open customer item of 119 gives one row of the open-item list, its rest the
		// difference Haben - Soll; the list window hands that row to the report.
		[Fact]
		public void OffenePostenListe()
		{
			User u = BuchungModulTests.Einrichten();
			BuchungModulTests.Kunde(u);
			Datenbank.Sql("INSERT INTO offene_posten (OPID,KundenID,eStatus,fpUmsatzSoll,fpRestbetragSoll,dateBelegDatum,aBelegNr1)"
				+ " VALUES (1,3,1,119,119,'2024-03-15','R1'),(2,3,0,50,0,'2024-03-01','R0');", Datenbank.Tenant);
			using (OffenePostenSuchPanelA panel = new OffenePostenSuchPanelA())
			{
				panel.User = u;
				panel.GeschäftspartnerTyp = GeschäftspartnerTyp.Kunde;
				panel.DatumBis = new FenvitoDate(new DateTime(2024, 3, 31));
				panel.SucheBeginnen();

				Assert.Equal(1, panel.OPListView.Items.Count);
				Assert.Equal((-119m).ToString("n2"), panel.OPListView.Items[0].SubItems[Feld<ColumnHeader>(panel, "chOP").Index].Text);

				// the report gets the list as shown
				DataRow zeile = Assert.Single(OffenePostenListenFormularA.Druckdaten(panel).Tables["OffenePosten"].Rows.Cast<DataRow>());
				Assert.Equal(new object[] { "R1", (-119m).ToString("n2") }, new[] { zeile["Belegnr."], zeile["OP-Betrag"] });
			}
		}

		// Up to the key date: of two customer postings of 119, dated 15.03. and 10.04.2024, the
		// list at key date 31.03.2024 shows only the first.
		[Fact]
		public void OffenePostenListeBisStichtag()
		{
			User u = BuchungModulTests.Einrichten();
			IKontoInterface kunde = BuchungModulTests.Kunde(u);
			Sitzung s = new Sitzung(u);
			foreach (DateTime datum in new[] { new DateTime(2024, 3, 15), new DateTime(2024, 4, 10) })
			{
				Standardbuchung b = BuchungModulTests.Buchung(u, s, 1200, 8400, 119m, 0);
				b.KontoSoll = kunde;
				b.Belegdatum = datum;
				b.StandardBuchungVerbuchen();
			}
			using (OffenePostenSuchPanelA panel = new OffenePostenSuchPanelA())
			{
				panel.User = u;
				panel.GeschäftspartnerTyp = GeschäftspartnerTyp.Kunde;
				panel.DatumBis = new FenvitoDate(new DateTime(2024, 3, 31));
				panel.SucheBeginnen();

				ListViewItem zeile = Assert.Single(panel.OPListView.Items.Cast<ListViewItem>());
				Assert.Equal(new DateTime(2024, 3, 15).ToShortDateString(), zeile.SubItems[Feld<ColumnHeader>(panel, "chBelDatum").Index].Text);
			}
		}

		// A key figure whose account 4400 has 50 Soll in 03/2024 is worth 50 in that period
		// and 0 in 04/2024; the chart's data set holds both.
		[Fact]
		public void KennzahlWerteJePeriode()
		{
			User u = BuchungModulTests.Einrichten();
			Datenbank.Sql("DELETE FROM kennzahlen; INSERT INTO kennzahlen (KZID,aBezeichnung,aDetailliert,aText) VALUES (1,'Kosten','Sachkosten','');"
				+ "UPDATE sachkonto SET KategorieID=1 WHERE Nummer=4400;"
				+ "INSERT INTO buchung (BuchungID,PeriodeID,Nummer) VALUES (70,3,1);"
				+ "INSERT INTO buchungsvorgang (BuchungID,Konto,fpUmsatzSoll,fpUmsatzHaben) VALUES (70,4400,50,0);", Datenbank.Tenant);
			using (FormelSuchPanel panel = new FormelSuchPanel())
			{
				panel.User = u;
				panel.SucheBeginnen(new Kennzahlen(u, 1), 3, 4, new GeschaeftsJahr(u, 1));

				DataTable werte = panel.DataSet.Tables["Kennzahlen"];
				Assert.Equal(new object[] { "3 / 2024", 50m, "4 / 2024", 0m },
					new[] { werte.Rows[0]["Periode"], werte.Rows[0]["Wert"], werte.Rows[1]["Periode"], werte.Rows[1]["Wert"] });
			}
		}

		// The P&L of a whole fiscal year leaves out the opening bookings (origin 4), as the
		// single-period and period-range P&L do: 1000 Haben booked, 300 carried forward → Z1 = 1000.
		// A short fiscal year (01–03/2024) leaves out the 500 booked in 04/2024 (the
		// year's months were or-ed, so they covered the whole calendar year: 1500).
		[Fact]
		public void GuVRechnungJahrOhneEröffnungsbuchungen()
		{
			User u = BuchungModulTests.Einrichten();
			Datenbank.Sql("UPDATE sachkonto SET GuV=1 WHERE Nummer=8400;"
				+ "INSERT INTO buchung (BuchungID,PeriodeID,Nummer,eHerkunft) VALUES (50,3,1,0),(51,3,2,4);"
				+ "INSERT INTO buchungsvorgang (BuchungID,Konto,fpUmsatzSoll,fpUmsatzHaben) VALUES (50,8400,0,1000),(51,8400,0,300);",
				Datenbank.Tenant);

			GuVRechnung guv = new GuVRechnung(u, null, new GeschaeftsJahr(u, 1), 0, 0);

			Assert.Equal(1000m, guv.Z1);

			Datenbank.Sql("UPDATE geschaeftsjahr SET dateEnde='2024-03-31' WHERE JahrID=1;"
				+ "INSERT INTO buchung (BuchungID,PeriodeID,Nummer,eHerkunft) VALUES (52,4,3,0);"
				+ "INSERT INTO buchungsvorgang (BuchungID,Konto,fpUmsatzSoll,fpUmsatzHaben) VALUES (52,8400,0,500);",
				Datenbank.Tenant);
			Assert.Equal(1000m, new GuVRechnung(u, null, new GeschaeftsJahr(u, 1), 0, 0).Z1);
		}
			// A BWA position for 8400 with 1000 Haben in the range holds fpwert1 = 1000, and
		// the account's row in kontenauswertung the same.
		[Fact]
		public void BWAPositionWert()
		{
			User u = BuchungModulTests.Einrichten();
			Datenbank.Sql("DELETE FROM bwaaufbau; INSERT INTO bwaaufbau (BWApositionID,aBezeichnung,GruppeID1) VALUES (1,'Umsatzerlöse',1),(2,'Kosten',2);"
				+ "UPDATE sachkonto SET BWA=1 WHERE Nummer=8400;"
				+ "INSERT INTO buchung (BuchungID,PeriodeID,Nummer,eHerkunft) VALUES (50,3,1,0);"
				+ "INSERT INTO buchungsvorgang (BuchungID,Konto,fpUmsatzSoll,fpUmsatzHaben) VALUES (50,8400,0,1000);",
				Datenbank.Tenant);

			BWAposition.BWA(3, 3, AuswertungsBereich.Alle, null, false);

			Assert.Equal(1000m, Zahl("SELECT fpWert1 FROM bwaaufbau WHERE BWApositionID=1"));
			Assert.Equal(1000m, Zahl("SELECT fpWert1 FROM kontenauswertung WHERE PositionID=1 AND Nummer=8400"));
		}

		// The balance sheet of the posting of 119 (1200 S 119 / 8400 H 100 / 1776 H 19): bank
		// on an Aktiva position gives 119 there, the VAT on a Passiva position 19.
		[Fact]
		public void BilanzPositionenWerte()
		{
			MitBuchung119();
			Datenbank.Sql("DELETE FROM bilanzaufbau; INSERT INTO bilanzaufbau (BilanzpositionID,aBezeichnung,GruppeID1,eSeite,fpWert1) VALUES (1,'Bank',1,0,0),(2,'Steuern',2,1,0);"
				+ "UPDATE sachkonto SET Bilanz1=1 WHERE Nummer=1200; UPDATE sachkonto SET Bilanz2=2 WHERE Nummer=1776;",
				Datenbank.Tenant);

			Bilanzposition.BilanzLaden(3, 3, AuswertungsBereich.Alle);

			Assert.Equal(119m, Zahl("SELECT fpWert1 FROM bilanzaufbau WHERE BilanzpositionID=1"));
			Assert.Equal(19m, Zahl("SELECT fpWert1 FROM bilanzaufbau WHERE BilanzpositionID=2"));
			Assert.Equal(19m, Bilanzposition.Bilanzsumme);
		}

		// The P&L window's print over the periods 03–04/2024 (GuVRechnung's range): 1000 and 500
		// Haben on P&L line 1 give the report's lines Z1 = Z14 = Z20 = 1500 in the table guv.
		[Fact]
		public void GuVDruckdatenZeitraum()
		{
			User u = BuchungModulTests.Einrichten();
			Datenbank.Sql("UPDATE sachkonto SET GuV=1 WHERE Nummer=8400;"
				+ "INSERT INTO buchung (BuchungID,PeriodeID,Nummer,eHerkunft) VALUES (50,3,1,0),(51,4,2,0);"
				+ "INSERT INTO buchungsvorgang (BuchungID,Konto,fpUmsatzSoll,fpUmsatzHaben) VALUES (50,8400,0,1000),(51,8400,0,500);",
				Datenbank.Tenant);

			GuVFormular.Druckdaten(u, new GuVRechnung(u, null, null, 3, 4));

			Assert.Equal(1500m, Zahl("SELECT fpBetrag FROM guv WHERE aBezeichnung='Z1'"));
			Assert.Equal(1500m, Zahl("SELECT fpBetrag FROM guv WHERE aBezeichnung='Z14'"));
			Assert.Equal(1500m, Zahl("SELECT fpBetrag FROM guv WHERE aBezeichnung='Z20'"));
		}

		// The P&L refuses while a booked account has neither a P&L nor a balance-sheet
		// position, naming them (1200, 1776, 8400 after the posting of 119); assigned, it computes.
		[Fact]
		public void GuVVerweigertNichtZugeordneteKonten()
		{
			User u = MitBuchung119();
			ApplicationException e = Assert.Throws<ApplicationException>(() => new GuVRechnung(u, null, null, 3, 3));
			Assert.Contains("1200 Bank", e.Message);
			Assert.Contains("1776 Umsatzsteuer", e.Message);
			Assert.Contains("8400 Erlöse", e.Message);

			Datenbank.Sql("DELETE FROM bilanzaufbau; INSERT INTO bilanzaufbau (BilanzpositionID,aBezeichnung,GruppeID1,eSeite) VALUES (1,'Bank',1,0),(2,'Steuern',2,1);"
				+ "UPDATE sachkonto SET GuV=1 WHERE Nummer=8400; UPDATE sachkonto SET Bilanz1=1 WHERE Nummer=1200; UPDATE sachkonto SET Bilanz2=2 WHERE Nummer=1776;",
				Datenbank.Tenant);
			Assert.Equal(100m, new GuVRechnung(u, null, null, 3, 3).Z1);
		}

		// The balance sheet window up to 04/2024 with the settings' cumulated values takes the
		// fiscal year from 03/2024 (bank 119 of the posting); without them only 04/2024 (bank 0).
		[Fact]
		public void BilanzKumuliert()
		{
			User u = MitBuchung119();
			Datenbank.Sql("DELETE FROM bilanzaufbau; INSERT INTO bilanzaufbau (BilanzpositionID,aBezeichnung,GruppeID1,eSeite,fpWert1) VALUES (1,'Bank',1,0,0);"
				+ "UPDATE sachkonto SET Bilanz1=1 WHERE Nummer=1200; UPDATE auswertungeinrichtung SET eAuswertungsBereich=2, bKumuliert=1;",
				Datenbank.Tenant);

			Assert.Equal(3, BilanzStartFormular.BilanzBerechnen(u, new BuchungPeriode(u, 4)));
			Assert.Equal(119m, Zahl("SELECT fpWert1 FROM bilanzaufbau WHERE BilanzpositionID=1"));

			AuswertungEinrichtung.GetEinrichtung(u).Kumuliert = false;
			Assert.Equal(4, BilanzStartFormular.BilanzBerechnen(u, new BuchungPeriode(u, 4)));
			Assert.Equal(0m, Zahl("SELECT fpWert1 FROM bilanzaufbau WHERE BilanzpositionID=1"));
		}

		// The BWA window for one cost centre: of two postings on 4400 (100 net each) only the one
		// of cost centre 100 counts on the position of 4400 (-100).
		[Fact]
		public void BWAEinerKostenstelle()
		{
			User u = BuchungModulTests.Einrichten();
			Datenbank.Sql("UPDATE sachkonto SET eFunktion=2, BWA=1 WHERE Nummer=4400;"
				+ "DELETE FROM bwaaufbau; INSERT INTO bwaaufbau (BWApositionID,aBezeichnung,GruppeID1) VALUES (1,'Kosten',1);"
				+ "INSERT INTO kostenstelle (KostenstelleID,Nummer,eTyp,aName) VALUES (1,100,0,'Vertrieb');", Datenbank.Tenant);
			Sitzung s = new Sitzung(u);
			Standardbuchung mit = BuchungModulTests.Buchung(u, s, 4400, 1200, 119m, 9);
			mit.KSTSoll = new Kostenstelle(u, 1);
			mit.StandardBuchungVerbuchen();
			BuchungModulTests.Buchung(u, s, 4400, 1200, 119m, 9).StandardBuchungVerbuchen();

			BWAposition.BWA(3, 3, AuswertungsBereich.Alle, new Kostenstelle(u, 1), false);

			Assert.Equal(-100m, Zahl("SELECT fpWert1 FROM bwaaufbau WHERE BWApositionID=1"));
		}

		// The account sheets of 03/2024 after the posting of 119: one line per booking line, by
		// account number (1200 S 119, 1776 H 19, 8400 H 100), or by name as the settings say;
		// the range 1200–1776 leaves 8400 out.
		[Fact]
		public void Kontenblätter()
		{
			User u = MitBuchung119();
			Datenbank.Sql("UPDATE auswertungeinrichtung SET eAuswertungsBereich=2", Datenbank.Tenant);

			DataTable blatt = KontenblätterFormular.Druckdaten(u, 3, 3, null, null).Tables["Kontenblatt"];
			Assert.Equal(new object[] { 1200, 119m, 1776, 19m, 8400, 100m },
				blatt.Rows.Cast<DataRow>().SelectMany(r => new[] { r["Konto"], (decimal)r["Soll"] + (decimal)r["Haben"] }));
			Assert.Equal("Sachkonto8400", blatt.Rows[0]["GegenKonto"]);

			AuswertungEinrichtung.GetEinrichtung(u).SortiertKontenBezK = true;
			Assert.Equal(new object[] { "Bank", "Erlöse 19 %", "Umsatzsteuer 19 %" },
				KontenblätterFormular.Druckdaten(u, 3, 3, null, null).Tables["Kontenblatt"].Rows.Cast<DataRow>().Select(r => r["Bezeichnung"]));
			Assert.Equal(new object[] { 1200, 1776 },
				KontenblätterFormular.Druckdaten(u, 3, 3, KontoFactory.CreateKonto(u, 1200, KontoArt.Sachkonto), KontoFactory.CreateKonto(u, 1776, KontoArt.Sachkonto))
					.Tables["Kontenblatt"].Rows.Cast<DataRow>().Select(r => r["Konto"]));
		}

		// The cost-centre account sheets: 119 at 19 % from 4400 (cost centre 100, saved as
		// "Vertrieb") to 1200 gives cost centre 100's one line, 4400 S 100; cost units have none.
		[Fact]
		public void KstKontenblätter()
		{
			User u = BuchungModulTests.Einrichten();
			Datenbank.Sql("UPDATE sachkonto SET eFunktion=2 WHERE Nummer=4400; UPDATE auswertungeinrichtung SET eAuswertungsBereich=2;", Datenbank.Tenant);
			Kostenstelle kst = new Kostenstelle(u, KstKtrTyp.Kostenstelle);
			kst.Nummer = 100;
			kst.Bezeichnung = "Vertrieb";
			kst.Save();
			Standardbuchung b = BuchungModulTests.Buchung(u, new Sitzung(u), 4400, 1200, 119m, 9);
			b.KSTSoll = kst;
			b.StandardBuchungVerbuchen();

			DataRow zeile = Assert.Single(KstKontenblätterFormular.Druckdaten(u, 3, 3, KstKtrTyp.Kostenstelle, null, null).Tables["Kontenblatt"].Rows.Cast<DataRow>());
			Assert.Equal(new object[] { 100, "Vertrieb", 4400, 100m }, new[] { zeile["Kst"], zeile["KstBezeichnung"], zeile["Konto"], zeile["Soll"] });
			Assert.Empty(KstKontenblätterFormular.Druckdaten(u, 3, 3, KstKtrTyp.Kostenträger, null, null).Tables["Kontenblatt"].Rows);
		}
	}
}
