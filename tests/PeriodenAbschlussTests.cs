using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Benutzerverwaltung;
using FiBuModul;
using PeriodenAbschluss;
using PeriodenAbschluss.Umsatzsteuer;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	/// <summary>
	/// Closing and tax (019): the month close, the VAT advance return data set and the EC sales
	/// list, on the ledger set-up of the posting-engine tests (SKR03, 03/2024 current, 04 next).
	/// </summary>
	public class PeriodenAbschlussTests : IDisposable
	{
		public PeriodenAbschlussTests()
		{
			PeriodenNeuLaden();
		}

		public void Dispose()
		{
			BuchungModulTests.FiBuParameterNeuLaden();
			PeriodenNeuLaden();
		}

		/// <summary>
		/// The current and next period and the tax keys are cached per program run: none is left
		/// to another test.
		/// </summary>
		internal static void PeriodenNeuLaden()
		{
			foreach (string feld in new[] { "staticAktPeriode", "staticFolgePeriode" })
				typeof(BuchungPeriode).GetField(feld, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
			if (Steuerschlüssel.CacheDataFromDB)
			{
				Steuerschlüssel.CacheDataFromDB = false;
				Steuerschlüssel.CacheDataFromDB = true;
			}
		}

		private static string Wert(string sql)
		{
			return User.Current.Datenbankverbindung.gettext(sql);
		}

		/// <summary>One booking in 03/2024 of 1000 Haben on the account, against customer 10001.</summary>
		private static void Erlös(int konto)
		{
			Datenbank.Sql("INSERT INTO buchung (BuchungID,PeriodeID,Nummer,eHerkunft,dateBelegdatum,aBelegNr1) VALUES (60,3,1,0,'2024-03-15','R1');"
				+ "INSERT INTO buchungsvorgang (BuchungID,Konto,GegenKonto,eKontoArtKonto,eKontoArtGegenKonto,fpUmsatzSoll,fpUmsatzHaben)"
				+ " VALUES (60," + konto + ",10001,1," + KontoArt.Kunde.ID + ",0,1000);", Datenbank.Tenant);
		}

		// Closing 03/2024 makes it the locked previous period, 04 the current one, and creates
		// 05/2024 as the next period; unlocking opens 03 again.
		[Fact]
		public void MonatAbschliessen()
		{
			User u = BuchungModulTests.Einrichten();
			Datenbank.Sql("UPDATE sachkonto SET fpUmsatzSollFolgePeriode=50 WHERE Nummer=4400;", Datenbank.Tenant);

			new BuchungPeriode(u, BPStatus.Aktuell).PeriodeAbschliessen();

			// the account's next-period turnover is now that of the current period
			Assert.Equal("50.0000|0.0000", Wert("SELECT CONCAT(fpUmsatzSollAktPeriode,'|',fpUmsatzSollFolgePeriode) FROM sachkonto WHERE Nummer=4400"));

			Assert.Equal(BPStatus.Vorperiode.ID.ToString(), Wert("SELECT eStatus FROM buchungsperiode WHERE PeriodeID=3"));
			Assert.Equal("True", Wert("SELECT bGesperrt FROM buchungsperiode WHERE PeriodeID=3"));
			Assert.Equal(BPStatus.Aktuell.ID.ToString(), Wert("SELECT eStatus FROM buchungsperiode WHERE PeriodeID=4"));
			Assert.Equal(BPStatus.Folgeperiode.ID.ToString(), Wert("SELECT eStatus FROM buchungsperiode WHERE Monat=5 AND Jahr=2024"));

			// unlocking the closed month (no year-end close yet) opens it again
			new BuchungPeriode(u, 3).PeriodeEntsperren();
			Assert.Equal("False", Wert("SELECT bGesperrt FROM buchungsperiode WHERE PeriodeID=3"));
		}

		// With bookings: closing May (119 at 19 % from 1200 to 8400) while June has none
		// rebuilds the monthly totals of the year; June's empty sums count as 0, and a June booking
		// adds to them; the year before's totals stay.
		[Fact]
		public void MonatMitBuchungenAbschliessenFolgemonatLeer()
		{
			User u = BuchungModulTests.Einrichten();
			// with the monthly totals of the year before's December
			Datenbank.Sql("UPDATE buchungsperiode SET Monat=Monat+2, Quartal=2;"
				+ "INSERT INTO buchungsperiode (PeriodeID,JahrID,Monat,Jahr,Quartal,eStatus,bGesperrt) VALUES (1,0,12,2023,4,0,1);"
				+ "INSERT INTO monatsabschluss (SachKontoID,PeriodeID,fpUmsatzHabenFakt,fpUmsatzHabenJahr) VALUES (2,1,500,6000);", Datenbank.Tenant);
			PeriodenNeuLaden();
			BuchungModulTests.Buchung(u, new BuchungModul.Sitzung(u), 1200, 8400, 119m, 3).StandardBuchungVerbuchen();

			new BuchungPeriode(u, BPStatus.Aktuell).PeriodeAbschliessen();

			Assert.Equal(BPStatus.Aktuell.ID.ToString(), Wert("SELECT eStatus FROM buchungsperiode WHERE Monat=6"));
			string summen = "SELECT CONCAT(fpUmsatzHabenFakt,'|',fpUmsatzHabenJahr) FROM monatsabschluss WHERE SachKontoID=2 AND PeriodeID=";
			Assert.Equal("100.0000|100.0000", Wert(summen + 3));
			Assert.Equal("0.0000|100.0000", Wert(summen + 4));
			Assert.Equal("500.0000|6000.0000", Wert(summen + 1));

			BuchungModulTests.Buchung(u, new BuchungModul.Sitzung(u), 1200, 8400, 238m, 3).StandardBuchungVerbuchen();
			Assert.Equal("200.0000|300.0000", Wert(summen + 4));
		}

		// Final close: after the provisional close the year becomes the previous year, finally
		// closed, and its periods are locked as finally closed (also of a year from April to March);
		// without it the close is refused.
		[Fact]
		public void EndgültigerJahresabschluss()
		{
			User u = BuchungModulTests.Einrichten();
			Assert.Throws<FenvitoIllegalOperationException>(() => new GeschaeftsJahr(u, 1).JahresAbschluss());
			Datenbank.Sql("UPDATE geschaeftsjahr SET eJahresabschluss=" + Jahresabschluss.Vorläufig.ID, Datenbank.Tenant);

			Assert.True(new GeschaeftsJahr(u, 1).JahresAbschluss());

			Assert.Equal(JahrTyp.Vorjahr.ID + "|" + Jahresabschluss.Endgültig.ID, Wert("SELECT CONCAT(eJahrTyp,'|',eJahresabschluss) FROM geschaeftsjahr WHERE JahrID=1"));
			Assert.Equal("2", Wert("SELECT COUNT(*) FROM buchungsperiode WHERE bGesperrt=1 AND eJahresabschluss=" + Jahresabschluss.Endgültig.ID));

			// a year from April to March closes its months of both calendar years, not March before it
			Datenbank.Sql("UPDATE geschaeftsjahr SET dateBeginn='2024-04-01', dateEnde='2025-03-31', eJahresabschluss=" + Jahresabschluss.Vorläufig.ID + ";"
				+ "UPDATE buchungsperiode SET bGesperrt=0, eJahresabschluss=0; INSERT INTO buchungsperiode (PeriodeID,JahrID,Monat,Jahr,Quartal,eStatus) VALUES (5,1,1,2025,1,0);", Datenbank.Tenant);
			Assert.True(new GeschaeftsJahr(u, 1).JahresAbschluss());
			Assert.Equal("4,5", Wert("SELECT GROUP_CONCAT(PeriodeID ORDER BY PeriodeID) FROM buchungsperiode WHERE bGesperrt=1 AND eJahresabschluss=" + Jahresabschluss.Endgültig.ID));
		}

		// 8400 (in the return) mapped to Kz 81 in column 1 with 1000 Haben in the period gives
		// the field v<line>x = "1000", and saving stores the position (line, 1, 1000, 81).
		[Fact]
		public void UStVoranmeldungDatensatz()
		{
			User u = BuchungModulTests.Einrichten();
			Datenbank.Sql("DELETE FROM ustpositionen; DELETE FROM ustvakontozuordnung; DELETE FROM ustvapositionen;"
				+ "INSERT INTO ustpositionen (UStID,aBezeichnung,UStZeile,UStSpalte,Kennzahl,eTyp,Jahr,Options) VALUES (1,'Umsätze 19 %',26,1,81,0,2024,0);"
				+ "INSERT INTO ustvakontozuordnung (UStID,SkID) VALUES (1,2);"
				+ "UPDATE sachkonto SET bUStVA=1 WHERE Nummer=8400;", Datenbank.Tenant);
			Erlös(8400);

			UStVa ustva = new UStVa(new FenvitoDate(new DateTime(2024, 4, 10)), new BuchungPeriode(u, 3), false, false, false, false);
			ustva.Save(7);

			Assert.Equal("1000", ustva.GetDataSet().Tables[0].Rows[0]["v26x"]);
			Assert.Equal("26|1|1000.0000|81", Wert("SELECT CONCAT(UStZeile,'|',UStSpalte,'|',fpBetrag,'|',Kennzahl) FROM ustvapositionen WHERE UStVAID=7"));
		}

		// On a line made as the VAT layout window makes it (UStPosition): the line takes the
		// fiscal year (2024), so the return of 03/2024 finds it; 8400, given the line in the
		// account window, with 1000 Haben gives the field v26x = "1000".
		[Fact]
		public void UStVoranmeldungAufNeuerZeile()
		{
			User u = BuchungModulTests.Einrichten();
			Datenbank.Sql("DELETE FROM ustpositionen; DELETE FROM ustvakontozuordnung;", Datenbank.Tenant);
			UStPosition zeile = new UStPosition(u, UStPosition.PositionsTyp.Voranmeldung);
			zeile.Bezeichnung = "Umsätze 19 %";
			zeile.UstPosition = 1;
			zeile.Zeile = 26;
			zeile.Spalte = 1;
			zeile.Kennzahl = 81;
			zeile.Save();
			FiBuModulTests.KontoImFensterSpeichern(u, 8400, feld =>
			{
				((UStPositionPicker)feld("ucUStVAZeile")).Position = new UStPosition(u, zeile.ID);
				((CheckBox)feld("cbUStVA")).Checked = true;
			});
			Erlös(8400);

			UStVa ustva = new UStVa(new FenvitoDate(new DateTime(2024, 4, 10)), new BuchungPeriode(u, 3), false, false, false, false);

			Assert.Equal("1000", ustva.GetDataSet().Tables[0].Rows[0]["v26x"]);
			Assert.Equal("26|1", Wert("SELECT CONCAT(UStZeile,'|',UStSpalte) FROM sachkonto WHERE Nummer=8400"));
		}

		// On lines made in the VAT layout window (without its constructor) with their kinds:
		// 1000 Haben on 1776 (line 27), the total of line 56 adding it, 190 Soll on 1576 (line 57,
		// reversed sign, opened and saved again) and the total of line 65 subtracting it give the
		// payable amount 1000 - 190 = 810.
		[Fact]
		public void UStVoranmeldungZahllastAusZeilenarten()
		{
			User u = BuchungModulTests.Einrichten();
			Datenbank.Sql("DELETE FROM ustpositionen; DELETE FROM ustvakontozuordnung;", Datenbank.Tenant);
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			UStAufbauFormular f = (UStAufbauFormular)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(UStAufbauFormular));
			GC.SuppressFinalize(f);
			typeof(Form).GetConstructor(Type.EmptyTypes).Invoke(f, null);
			typeof(FenvitoBaseForm).GetField("user", alle).SetValue(f, u);
			foreach (string knopf in new[] { "buBearbeiten", "buSpeichern", "buVerwerfen", "buLöschen" })
				typeof(FenvitoBaseForm).GetField(knopf, alle).SetValue(f, new ToolBarButton());
			Func<string, object> feld = name => typeof(UStAufbauFormular).GetField(name, alle).GetValue(f);
			Action<string> tue = name => typeof(UStAufbauFormular).GetMethod(name, alle).Invoke(f, null);
			tue("InitializeComponent");
			// the kinds in the window's order: a value, reversed sign, total adding, total subtracting
			int[] arten = { 0, 2, 1, 3 };
			int[] ids = new[] { 27, 56, 57, 65 }.Select((zeile, i) =>
			{
				tue("Neu");
				((IntegerTextBox)feld("tbZeile")).Value = zeile;
				((IntegerTextBox)feld("tbSpalte")).Value = 2;
				((ComboBox)feld("cobArt")).SelectedIndex = arten[i];
				tue("Speichern");
				return ((UStPosition)feld("position")).ID;
			}).ToArray();
			typeof(UStAufbauFormular).GetField("position", alle).SetValue(f, new UStPosition(u, ids[2]));
			tue("Bearbeiten");
			tue("Speichern");
			Datenbank.Sql("INSERT INTO ustvakontozuordnung (UStID,SkID) VALUES (" + ids[0] + ",3),(" + ids[2] + ",8);"
				+ "UPDATE sachkonto SET bUStVA=1 WHERE Nummer IN (1776,1576);", Datenbank.Tenant);
			Erlös(1776);
			Datenbank.Sql("INSERT INTO buchungsvorgang (BuchungID,Konto,GegenKonto,eKontoArtKonto,eKontoArtGegenKonto,fpUmsatzSoll,fpUmsatzHaben) VALUES (60,1576,10001,1,2,190,0);", Datenbank.Tenant);

			UStVa ustva = new UStVa(new FenvitoDate(new DateTime(2024, 4, 10)), new BuchungPeriode(u, 3), false, false, false, false);
			Assert.Equal(810m, ustva.TotalAmount);
		}

		// As the window runs it, quarterly: the panel offers the open quarters (Q1 and Q2 of
		// 2024); Q1 with 1000 on 8400 (Kz 81) and 190 on 1776 (line 27) gives the payable amount 190
		// (line 65 totals the amounts above it), stored with the return's row and its positions; the
		// panel then lists the return, and the report gets the stored amounts back.
		[Fact]
		public void UStVoranmeldungQuartalGespeichert()
		{
			User u = BuchungModulTests.Einrichten();
			Datenbank.Sql("DELETE FROM ustpositionen; DELETE FROM ustvakontozuordnung; DELETE FROM ustva; DELETE FROM ustvapositionen;"
				+ "UPDATE fibuparameter SET eUSTVoranmeldung=" + UStVoranmeldungArt.Vierteljährliche.ID + ";"
				+ "INSERT INTO ustpositionen (UStID,aBezeichnung,UStZeile,UStSpalte,Kennzahl,eTyp,Jahr,Options) VALUES"
				+ " (1,'Umsätze 19 %',26,1,81,0,2024,0),(2,'Steuer 19 %',27,2,0,0,2024,0),(3,'Vorauszahlung',65,2,83,0,2024,-2);"
				+ "INSERT INTO ustvakontozuordnung (UStID,SkID) VALUES (1,2),(2,3);"
				+ "UPDATE sachkonto SET bUStVA=1 WHERE Nummer IN (8400,1776);"
				+ "INSERT INTO buchungsvorgang (BuchungID,Konto,GegenKonto,eKontoArtKonto,eKontoArtGegenKonto,fpUmsatzSoll,fpUmsatzHaben) VALUES (60,1776,10001,1,2,0,190);", Datenbank.Tenant);
			BuchungModulTests.FiBuParameterNeuLaden();
			Erlös(8400);
			UStVoranmeldungArt art = FiBuParameter.GetFibuParameter(u).UStVoranmeldung;
			int id;

			using (UStVASuchPanel panel = new UStVASuchPanel())
			{
				panel.User = u;
				panel.tbSuchText.Text = "*";
				panel.UStVoranmeldung = art;
				panel.IsNew = true;
				panel.SucheBeginnen();
				Assert.Equal(new[] { "1", "2" }, panel.QuartalListView.Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text).OrderBy(t => t));
				BuchungPeriode q1 = new BuchungPeriode(u, (int)panel.QuartalListView.Items.Cast<ListViewItem>().Single(i => i.SubItems[0].Text == "1").Tag);

				UStVa ustva = UStVAFormular.Berechnen(q1, art, new FenvitoDate(new DateTime(2024, 4, 10)), true, false, false, false);
				Assert.Equal(190m, ustva.TotalAmount);
				id = UStVAFormular.Speichern(u, ustva, q1, art, new FenvitoDate(new DateTime(2024, 4, 10)));

				Assert.Equal("190.0000|1|2024|1|1", Wert("SELECT CONCAT(fpUStZahllast,'|',Periode,'|',Jahr,'|',eTyp,'|',bBerichtigt) FROM ustva WHERE UStVAID=" + id));
				Assert.Equal("3", Wert("SELECT COUNT(*) FROM ustvapositionen WHERE UStVAID=" + id));

				panel.IsNew = false;
				panel.SucheBeginnen();
				Assert.Equal(id, (int)Assert.Single(panel.UStVAListView.Items.Cast<ListViewItem>()).Tag);
			}
			DataRow bericht = UStVAFormular.Laden(new UStVoranmeldung(u, id)).GetDataSet().Tables[0].Rows[0];
			Assert.Equal(new object[] { "1000", "190", "190", 1, 1 },
				new[] { bericht["v26x"], bericht["v27y1"], bericht["v65y1"], bericht["Period"], bericht["Correction"] });
		}

		// Monthly, saved a second time (corrected): the new return replaces the month's stored
		// one with its positions, as the annual return does.
		[Fact]
		public void UStVoranmeldungMonatErneutGespeichert()
		{
			User u = BuchungModulTests.Einrichten();
			Datenbank.Sql("DELETE FROM ustpositionen; DELETE FROM ustvakontozuordnung; DELETE FROM ustva; DELETE FROM ustvapositionen;"
				+ "INSERT INTO ustpositionen (UStID,aBezeichnung,UStZeile,UStSpalte,Kennzahl,eTyp,Jahr,Options) VALUES (1,'Umsätze 19 %',26,1,81,0,2024,0);"
				+ "INSERT INTO ustvakontozuordnung (UStID,SkID) VALUES (1,2);"
				+ "UPDATE sachkonto SET bUStVA=1 WHERE Nummer=8400;", Datenbank.Tenant);
			Erlös(8400);
			BuchungPeriode märz = new BuchungPeriode(u, 3);
			UStVoranmeldungArt art = UStVoranmeldungArt.Monatliche;
			FenvitoDate datum = new FenvitoDate(new DateTime(2024, 4, 10));

			UStVAFormular.Speichern(u, UStVAFormular.Berechnen(märz, art, datum, false, false, false, false), märz, art, datum);
			int id = UStVAFormular.Speichern(u, UStVAFormular.Berechnen(märz, art, datum, true, false, false, false), märz, art, datum);

			Assert.Equal("1|" + id + "|1", Wert("SELECT CONCAT(COUNT(*),'|',MAX(UStVAID),'|',MAX(bBerichtigt)) FROM ustva WHERE Jahr=2024 AND Periode=3"));
			Assert.Equal("1|" + id, Wert("SELECT CONCAT(COUNT(*),'|',MAX(UStVAID)) FROM ustvapositionen"));
		}

		/// <summary>
		/// The VAT return window (licensed; made as the tests make licensed windows, then its
		/// constructor's steps), monthly returns, on 1000 on 8400 (Kz 81) and 190 on 1776 in 03/2024.
		/// </summary>
		private static UStVAFormular UStVAFenster()
		{
			User u = BuchungModulTests.Einrichten();
			Datenbank.Sql("DELETE FROM ustpositionen; DELETE FROM ustvakontozuordnung; DELETE FROM ustva; DELETE FROM ustvapositionen;"
				+ "INSERT INTO ustpositionen (UStID,aBezeichnung,UStZeile,UStSpalte,Kennzahl,eTyp,Jahr,Options) VALUES"
				+ " (1,'Umsätze 19 %',26,1,81,0,2024,0),(2,'Steuer 19 %',27,2,0,0,2024,0),(3,'Vorauszahlung',65,2,83,0,2024,-2);"
				+ "INSERT INTO ustvakontozuordnung (UStID,SkID) VALUES (1,2),(2,3);"
				+ "UPDATE sachkonto SET bUStVA=1 WHERE Nummer IN (8400,1776);"
				+ "INSERT INTO buchungsvorgang (BuchungID,Konto,GegenKonto,eKontoArtKonto,eKontoArtGegenKonto,fpUmsatzSoll,fpUmsatzHaben) VALUES (60,1776,10001,1,2,0,190);", Datenbank.Tenant);
			Erlös(8400);
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			UStVAFormular f = PPSRessourcenTests.Fenster<UStVAFormular>();
			Type t = typeof(UStVAFormular);
			Func<string, object> feld = name => (t.GetField(name, alle) ?? typeof(FenvitoBaseForm).GetField(name, alle)).GetValue(f);
			Func<string, EventHandler> handler = name => (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, t.GetMethod(name, alle));
			t.GetMethod("InitializeComponent", alle).Invoke(f, null);
			t.GetField("art", alle).SetValue(f, FiBuParameter.GetFibuParameter(u).UStVoranmeldung);
			UStVASuchPanel panel = (UStVASuchPanel)feld("ucSuchPanel");
			typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new[] { panel, feld("tcUStVA"), false });
			ToolBar leiste = (ToolBar)feld("toolBar");
			leiste.Buttons.Clear();
			leiste.Buttons.AddRange(new[] { "buNeu", "buSpeichern", "buVerwerfen", "buLöschen", "buTrenner", "buDrucken", "buHilfe", "buBeenden" }.Select(n => (ToolBarButton)feld(n)).ToArray());
			panel.UStVoranmeldung = (UStVoranmeldungArt)feld("art");
			panel.UStVAListView.SelectedIndexChanged += handler("UStVAListView_SelectedIndexChanged");
			panel.PeriodeListView.SelectedIndexChanged += handler("Zeitraum_SelectedIndexChanged");
			panel.QuartalListView.SelectedIndexChanged += handler("Zeitraum_SelectedIndexChanged");
			((Control)feld("tbAnrechnung")).Validated += delegate { t.GetMethod("Übernehmen", alle).Invoke(f, null); };
			panel.tbSuchText.Text = "*";
			t.GetMethod("Liste", alle).Invoke(f, new object[] { false });
			t.GetMethod("Editiermodus", alle).Invoke(f, new object[] { false });
			return f;
		}

		private static object Feld(Form f, string name)
		{
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			return (f.GetType().GetField(name, alle) ?? typeof(FenvitoBaseForm).GetField(name, alle)).GetValue(f);
		}

		/// <summary>
		/// In the VAT return window (UStVAFenster), shown: on opening the list of stored returns
		/// is shown; after Neu the open months 3 and 4/2024 are shown, and a click on March works its
		/// return out (payable 190); Speichern stores it, and the list of stored returns is shown
		/// again with it.
		/// </summary>
		[Fact]
		public void UStVoranmeldungImFenster()
		{
			using (UStVAFormular f = UStVAFenster())
			{
				UStVASuchPanel panel = (UStVASuchPanel)Feld(f, "ucSuchPanel");
				f.Show();
				Assert.True(panel.UStVAListView.Visible);

				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Klicken(f, "buNeu")));
				ListView monate = panel.PeriodeListView;
				Assert.True(monate.Visible);
				Assert.Equal(new[] { "3", "4" }, monate.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text).OrderBy(m => m));
				PPSRessourcenTests.MausKlick(monate, monate.Items.Cast<ListViewItem>().ToList().FindIndex(i => i.SubItems[2].Text == "3"), 20, false);
				Assert.Equal(190m, ((DecimalTextBox)Feld(f, "tbZahllast")).Value);

				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Klicken(f, "buSpeichern")));
				Assert.Equal("190.0000|3|2024", Wert("SELECT CONCAT(fpUStZahllast,'|',Periode,'|',Jahr) FROM ustva"));
				Assert.True(panel.UStVAListView.Visible);
				Assert.Equal(Wert("SELECT UStVAID FROM ustva"), Assert.Single(panel.UStVAListView.Items.Cast<ListViewItem>()).Tag.ToString());
			}
		}

		/// <summary>
		/// The VAT return window (UStVAFenster), shown: after Neu and a click on March the list of
		/// the return's form fields (Feld/Wert) lies inside the Voranmeldung page and is the control
		/// at its middle, and a mouse click on its last row picks that row.
		/// </summary>
		[Fact]
		public void UStVoranmeldungWerteImFenster()
		{
			using (UStVAFormular f = UStVAFenster())
			{
				UStVASuchPanel panel = (UStVASuchPanel)Feld(f, "ucSuchPanel");
				f.Show();
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Klicken(f, "buNeu")));
				ListView monate = panel.PeriodeListView;
				PPSRessourcenTests.MausKlick(monate, monate.Items.Cast<ListViewItem>().ToList().FindIndex(i => i.SubItems[2].Text == "3"), 20, false);

				Control seite = (Control)Feld(f, "tabUStVA");
				ListView werte = (ListView)Feld(f, "lvWerte");
				Assert.True(seite.ClientRectangle.Contains(werte.Bounds), werte.Bounds + " in " + seite.ClientRectangle);
				Assert.Same(werte, seite.GetChildAtPoint(new System.Drawing.Point(werte.Left + werte.Width / 2, werte.Top + werte.Height / 2)));
				int letzte = werte.Items.Count - 1;
				PPSRessourcenTests.MausKlick(werte, letzte, 20, false);
				Assert.Equal(new[] { letzte }, werte.SelectedIndices.Cast<int>());
			}
		}

		// For 2005, a year the class computes: 1000 Haben on 8400 (its annual-return line
		// 33/2) in 05/2005 gives that line 1000; the tax total 3006001 adds it up and line
		// 3009201 takes it over (1000 each); saving stores the year's return.
		[Fact]
		public void UStErklärung2005Berechnet()
		{
			User u = BuchungModulTests.Einrichten();
			Datenbank.Sql("DELETE FROM elsternummern; DELETE FROM ustpositionen; DELETE FROM ustva;"
				+ "INSERT INTO buchungsperiode (PeriodeID,JahrID,Monat,Jahr,Quartal,eStatus) VALUES (20,1,5,2005,2,3);"
				+ "INSERT INTO elsternummern (Zuordnungsnummer,Jahr,Zeile,Feld,Vordruck,Format) VALUES"
				+ " (3003302,2005,33,2,'USt2A','U'),(3006001,2005,60,1,'USt2A','U'),(3009201,2005,92,1,'USt2A','U');"
				+ "INSERT INTO ustpositionen (UStID,aBezeichnung,UStZeile,UStSpalte,Kennzahl,eTyp,Jahr) VALUES (5,'Umsätze 16 %',33,2,51,1,2005);"
				+ "UPDATE sachkonto SET bUStVA=1, UStEID=5 WHERE Nummer=8400;"
				+ "INSERT INTO buchung (BuchungID,PeriodeID,Nummer,eHerkunft) VALUES (70,20,1,0);"
				+ "INSERT INTO buchungsvorgang (BuchungID,Konto,fpUmsatzSoll,fpUmsatzHaben) VALUES (70,8400,0,1000);", Datenbank.Tenant);

			UStErklärung erklärung = new UStErklärung(u, 2005);

			Assert.Equal(new[] { "1000", "1000", "1000" }, erklärung.UStEListPos.Cast<ElsterPosition>().Select(p => p.Umsatz));
			Assert.Equal("51", ((ElsterPosition)erklärung.UStEListPos[0]).KZ);
			erklärung.Save();
			Assert.Equal("2005|" + UStVoranmeldungArt.Jährliche.ID, Wert("SELECT CONCAT(Jahr,'|',eTyp) FROM ustva"));
		}

		// A customer saved (KundenModul.Kunden) with VAT id "FR 12345678901" and 1000 Haben on
		// the Kz-41 line in Q1 gives the row (1, id, 1000, 0); the XML file holds knre1 FR, knre2
		// 12345678901, betrag 1000, umsatz_art 0.
		[Fact]
		public void ZusammenfassendeMeldung()
		{
			User u = BuchungModulTests.Einrichten();
			Datenbank.Sql("DELETE FROM ustpositionen; UPDATE mandant SET aUST_ID='DE123456789';"
				+ "INSERT INTO ustpositionen (UStID,aBezeichnung,UStZeile,UStSpalte,Kennzahl,eTyp,Jahr) VALUES (1,'innergemeinschaftliche Lieferungen',21,1,41,0,2024);"
				+ "INSERT INTO sachkonto (SachKontoID,Nummer,SKRNummer,aBezeichnung,bUStVA,UStZeile,UStSpalte) VALUES (20,8125,3,'ig Lieferungen',1,21,1);", Datenbank.Tenant);
			KundenModul.Kunden kunde = new KundenModul.Kunden();
			kunde.Nummer = 10001;
			kunde.FirmBez1 = "Client SARL";
			kunde.UST = "FR 12345678901";
			kunde.SpeichernOhneHistorie();
			Erlös(8125);

			ZMeldung zm = new ZMeldung(1, 2024, false);
			DataRow zeile = zm.DataTable.Rows[0];
			Assert.Equal(new object[] { 1, "FR 12345678901", 1000m, 0 },
				new object[] { zeile["Nummer"], zeile["UStIdNr"], zeile["Betrag"], zeile["DreiecksgeschäftKZ"] });

			string datei = Path.Combine(Path.GetTempPath(), "zm_" + Datenbank.Tenant + ".xml");
			zm.ExportXML(datei);
			XmlDocument xml = new XmlDocument();
			xml.Load(datei);
			Func<string, string> feld = name => xml.SelectSingleNode("//*[@id='" + name + "']").InnerText;
			Assert.Equal(new[] { "FR", "12345678901", "1000", "0" },
				new[] { feld("knre1"), feld("knre2"), feld("betrag"), feld("umsatz_art") });
			File.Delete(datei);
		}

		/// <summary>
		/// The EC sales list's window (licensed; made as the tests make licensed windows, then its
		/// constructor's steps), shown, for 2024: RE-301 (4000) and the triangular RE-304 (900) to the French
		/// customer 10001, RE-302 and RE-303 (1500, 2200) to the Austrian 10002 give three groups. A click in
		/// the Austrian group's empty first column picks it; its double click opens it (its postings beneath it),
		/// another closes it; Enter on the first group opens it and closes it, "+" opens it; a click on the
		/// header Betrag sorts the groups by their amount, RE-301 beneath its group, another the other way; Enter
		/// then closes the first group, which kept the focus.
		/// </summary>
		[Fact]
		public void ZusammenfassendeMeldungImFensterMitDerMaus()
		{
			User u = BuchungModulTests.Einrichten();
			Datenbank.Sql("DELETE FROM ustpositionen; INSERT INTO ustpositionen (UStID,aBezeichnung,UStZeile,UStSpalte,Kennzahl,eTyp,Jahr) VALUES"
				+ " (1,'innergemeinschaftliche Lieferungen',21,1,41,0,2024),(2,'Dreiecksgeschäfte',42,1,42,0,2024);"
				+ "INSERT INTO sachkonto (SachKontoID,Nummer,SKRNummer,aBezeichnung,bUStVA,UStZeile,UStSpalte) VALUES (20,8125,3,'ig Lieferungen',1,21,1),(21,8126,3,'Dreiecksgeschäfte',1,42,1);"
				+ "INSERT INTO buchung (BuchungID,PeriodeID,Nummer,eHerkunft,dateBelegdatum,aBelegNr1) VALUES"
				+ " (61,3,1,0,'2024-03-01','RE-301'),(62,3,2,0,'2024-03-02','RE-302'),(63,3,3,0,'2024-03-03','RE-303'),(64,3,4,0,'2024-03-04','RE-304');"
				+ "INSERT INTO buchungsvorgang (BuchungID,Konto,GegenKonto,eKontoArtKonto,eKontoArtGegenKonto,fpUmsatzSoll,fpUmsatzHaben) VALUES"
				+ " (61,8125,10001,1," + KontoArt.Kunde.ID + ",0,4000),(62,8125,10002,1," + KontoArt.Kunde.ID + ",0,1500),"
				+ " (63,8125,10002,1," + KontoArt.Kunde.ID + ",0,2200),(64,8126,10001,1," + KontoArt.Kunde.ID + ",0,900);", Datenbank.Tenant);
			foreach (string[] k in new[] { new[] { "10001", "Client SARL", "FR12345678901" }, new[] { "10002", "Kunde GmbH", "ATU12345678" } })
			{
				KundenModul.Kunden kunde = new KundenModul.Kunden();
				kunde.Nummer = int.Parse(k[0]);
				kunde.FirmBez1 = k[1];
				kunde.UST = k[2];
				kunde.SpeichernOhneHistorie();
			}
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			using (ZMeldungFormular f = PPSRessourcenTests.Fenster<ZMeldungFormular>())
			{
				Type t = typeof(ZMeldungFormular);
				Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
				t.GetField("Zeitraum", alle).SetValue(f, new[] { "Kalenderjahr", "1. Quartal", "2. Quartal", "3. Quartal", "4. Quartal" });
				t.GetMethod("InitializeComponent", alle).Invoke(f, null);
				typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new[] { null, feld("tcFormular"), false });
				t.GetField("buAktualisieren", alle).SetValue(f, new ToolBarButton("Aktualisieren"));
				t.GetField("buXML", alle).SetValue(f, new ToolBarButton("XML"));
				FenvitoListView liste = (FenvitoListView)feld("tlvPositionen");
				liste.SetColumnTypes(new FenvitoColumnTypes[] { FenvitoColumnTypes.Default, FenvitoColumnTypes.Int32, FenvitoColumnTypes.Default, FenvitoColumnTypes.Default, FenvitoColumnTypes.DateTime, FenvitoColumnTypes.Decimal, FenvitoColumnTypes.Default, FenvitoColumnTypes.Decimal, FenvitoColumnTypes.Default, FenvitoColumnTypes.Default });
				foreach (string jahr in u.Datenbankverbindung.getSingleColumn("SELECT DISTINCT(Jahr) FROM buchungsperiode ORDER BY 1"))
					((ComboBox)feld("cobJahr")).Items.Add(jahr);
				((ComboBox)feld("cobZeitraum")).Items.AddRange((string[])feld("Zeitraum"));
				foreach (string schritt in new[] { "MaskenLaden", "LoadDefaultButtons", "Neu" })
					t.GetMethod(schritt, alle).Invoke(f, null);
				f.Show();
				int betrag = ((ColumnHeader)feld("chBetrag")).Index;
				Func<string> zeilen = () => string.Join("|", liste.Items.Cast<ListViewItem>().Select(i => i.SubItems[betrag].Text));
				Action<Keys> taste = k => typeof(Control).GetMethod("OnKeyDown", alle).Invoke(liste, new object[] { new KeyEventArgs(k) });
				Assert.Equal("4.000|900|3.700", zeilen());

				PPSRessourcenTests.MausKlick(liste, 2, 20, false);
				Assert.Equal(new[] { 2 }, liste.SelectedIndices.Cast<int>());
				PPSRessourcenTests.MausDoppelklick(liste, 2);
				Assert.Equal("4.000|900|3.700|1.500,00|2.200,00", zeilen());
				PPSRessourcenTests.MausDoppelklick(liste, 2);
				Assert.Equal("4.000|900|3.700", zeilen());
				PPSRessourcenTests.MausKlick(liste, 0, 20, false);
				taste(Keys.Enter);
				Assert.Equal("4.000|4.000,00|900|3.700", zeilen());
				taste(Keys.Enter);
				Assert.Equal("4.000|900|3.700", zeilen());
				taste(Keys.Add);
				Assert.Equal("4.000|4.000,00|900|3.700", zeilen());

				typeof(ListView).GetMethod("OnColumnClick", alle).Invoke(liste, new object[] { new ColumnClickEventArgs(betrag) });
				Assert.Equal("900|3.700|4.000|4.000,00", zeilen());
				typeof(ListView).GetMethod("OnColumnClick", alle).Invoke(liste, new object[] { new ColumnClickEventArgs(betrag) });
				Assert.Equal("4.000|4.000,00|3.700|900", zeilen());
				taste(Keys.Enter);
				Assert.Equal("4.000|3.700|900", zeilen());
			}
		}

		// The provisional year-end close in 12/2024 carries a customer's prior-year balance of
		// -500 forward in a session "Vortragsbuchung" (S customer / H carry-forward account, 500,
		// document "SV 10001"); the old year's periods are locked and provisionally closed, 12/2024
		// marked as the previous year's last month, and the year's turnover of 8400 (a posting of
		// 119 at 19 %) is kept: H 100.
		[Fact]
		public void VorläufigerJahresabschluss()
		{
			User u = BuchungModulTests.Einrichten();
			Datenbank.Sql("DELETE FROM buchungsperiode; INSERT INTO buchungsperiode (PeriodeID,JahrID,Monat,Jahr,Quartal,eStatus) VALUES"
				+ " (11,1,11,2024,4,3),(12,1,12,2024,4,1),(13,1,1,2025,1,2);", Datenbank.Tenant);
			BuchungModulTests.FiBuParameterNeuLaden();
			BuchungModulTests.Kunde(u);
			Datenbank.Sql("UPDATE personenkonto SET fpUmsatzSollJahr=500;"
				+ "INSERT INTO offene_posten (OPID,KundenID,eStatus,fpUmsatzSoll,fpRestbetragSoll,dateBelegDatum) VALUES (1,3,1,500,500,'2024-12-01');",
				Datenbank.Tenant);
			// a posting of the year, whose turnover the close keeps per account
			BuchungModulTests.Buchung(u, new BuchungModul.Sitzung(u), 1200, 8400, 119m, 3).StandardBuchungVerbuchen();

			Assert.True(BuchungModul.Standardbuchung.VortragsBuchung(u, new BuchungPeriode(u, BPStatus.Aktuell), FiBuParameter.GetFibuParameter(u)));

			Assert.Equal("10001|9008|500.0000", Wert("SELECT CONCAT(b.KontoSoll,'|',b.KontoHaben,'|',b.fpBetrag) FROM buchung b JOIN sitzung s ON s.SitzungID=b.SitzungID"
				+ " WHERE s.aBezeichnung='Vortragsbuchung' AND b.aBelegNr1='SV 10001'"));
			Assert.Equal("1|" + Jahresabschluss.Vorläufig.ID, Wert("SELECT CONCAT(bGesperrt,'|',eJahresabschluss) FROM buchungsperiode WHERE PeriodeID=11"));
			Assert.Equal(BPStatus.LtzMonVorjahr.ID + "|1", Wert("SELECT CONCAT(eStatus,'|',bGesperrt) FROM buchungsperiode WHERE PeriodeID=12"));
			Assert.Equal("0.0000|100.0000", Wert("SELECT CONCAT(fpUmsatzSollFakt,'|',fpUmsatzHabenFakt) FROM jahresabschluss WHERE JahrID=1 AND SachKontoID=2"));
		}

		/// <summary>
		/// The year-end close window (licensed; made as the tests make licensed windows, then
		/// its constructor's steps) in 12/2024, the year's last month: its mask shows the year 2024
		/// without unposted vouchers and offers the provisional close.
		/// </summary>
		[Fact]
		public void JahresabschlussFensterBietetVorläufigenAbschluss()
		{
			User u = BuchungModulTests.Einrichten();
			Datenbank.Sql("DELETE FROM buchungsperiode; INSERT INTO buchungsperiode (PeriodeID,JahrID,Monat,Jahr,Quartal,eStatus) VALUES"
				+ " (11,1,11,2024,4,3),(12,1,12,2024,4,1),(13,1,1,2025,1,2);", Datenbank.Tenant);
			BuchungModulTests.FiBuParameterNeuLaden();
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			using (JahresabschlussFormular f = PPSRessourcenTests.Fenster<JahresabschlussFormular>())
			{
				Type t = typeof(JahresabschlussFormular);
				Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
				t.GetMethod("InitializeComponent", alle).Invoke(f, null);
				typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new[] { null, feld("tcFormular"), false });
				foreach (string picker in new[] { "ucAktPeriode", "ucSaldenvortragKu", "ucSaldenvortragLi", "ucSaldenvortragSK" })
					feld(picker).GetType().GetProperty("User").SetValue(feld(picker), u);
				t.GetMethod("LoadDefaultButtons", alle).Invoke(f, null);
				t.GetField("aktPeriode", alle).SetValue(f, new BuchungPeriode(u, BPStatus.Aktuell));
				t.GetMethod("MaskenLaden", alle).Invoke(f, null);
				Assert.Equal("2024|0", ((IntegerTextBox)feld("tbBuchJahrVon")).Value + "|" + ((IntegerTextBox)feld("tbBelegeAll")).Value);
				Assert.True(((ToolBarButton)feld("buVorläufig")).Enabled);
			}
		}

		// The annual return of 2024 loads its form lines (no totals are computed for years
		// after 2005); saving replaces the year's stored yearly return and its positions.
		[Fact]
		public void UStErklärungSpeichern()
		{
			User u = BuchungModulTests.Einrichten();
			Datenbank.Sql("DELETE FROM elsternummern; DELETE FROM ustva; DELETE FROM ustvapositionen;"
				+ "INSERT INTO elsternummern (Zuordnungsnummer,Jahr,Zeile,Feld,Vordruck,Format) VALUES (3006001,2024,1,1,'USt2A','U');"
				+ "INSERT INTO ustva (UStVAID,Periode,Jahr,eTyp) VALUES (5,0,2024," + UStVoranmeldungArt.Jährliche.ID + ");"
				+ "INSERT INTO ustvapositionen (UStVAID,fpBetrag,Kennzahl) VALUES (5,10,81);", Datenbank.Tenant);

			UStErklärung erklärung = new UStErklärung(u, 2024);
			erklärung.Save();

			Assert.Equal(1, erklärung.UStEListPos.Count);
			Assert.Equal("1|0", Wert("SELECT CONCAT(COUNT(*),'|',SUM(UStVAID=5)) FROM ustva WHERE Jahr=2024"));
			Assert.Equal("0", Wert("SELECT COUNT(*) FROM ustvapositionen"));
		}

		/// <summary>
		/// In the annual VAT return window (licensed; made as the tests make licensed windows,
		/// then its constructor's steps), shown: after Neu and the year 2024 picked, the list of the
		/// return's form lines lies inside its page and is the control at its middle, and a mouse
		/// click on its row picks it.
		/// </summary>
		[Fact]
		public void UStErklärungImFenster()
		{
			User u = BuchungModulTests.Einrichten();
			Datenbank.Sql("DELETE FROM elsternummern; DELETE FROM ustva;"
				+ "INSERT INTO elsternummern (Zuordnungsnummer,Jahr,Zeile,Feld,Vordruck,Format) VALUES (3006001,2024,1,1,'USt2A','U');", Datenbank.Tenant);
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			using (UStErklärungFormular f = PPSRessourcenTests.Fenster<UStErklärungFormular>())
			{
				Type t = typeof(UStErklärungFormular);
				t.GetMethod("InitializeComponent", alle).Invoke(f, null);
				UStVASuchPanel panel = (UStVASuchPanel)Feld(f, "ucSuchPanel");
				typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new[] { panel, Feld(f, "tcUStErklärung"), false });
				ToolBar leiste = (ToolBar)Feld(f, "toolBar");
				leiste.Buttons.Clear();
				leiste.Buttons.AddRange(new[] { "buNeu", "buSpeichern", "buVerwerfen", "buLöschen", "buTrenner", "buHilfe", "buBeenden" }.Select(n => (ToolBarButton)Feld(f, n)).ToArray());
				ComboBox jahr = (ComboBox)Feld(f, "cobJahr");
				foreach (string j in u.Datenbankverbindung.getSingleColumn("SELECT DISTINCT(Jahr) FROM buchungsperiode ORDER BY 1"))
					jahr.Items.Add(j);
				jahr.SelectedIndexChanged += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, t.GetMethod("cobJahr_SelectedIndexChanged", alle));
				panel.UStVoranmeldung = UStVoranmeldungArt.Jährliche;
				panel.IsNew = false;
				panel.UStVAListView.SelectedIndexChanged += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, t.GetMethod("UStVAListView_SelectedIndexChanged", alle));
				panel.tbSuchText.Text = "*";
				panel.SucheBeginnen();
				t.GetMethod("Editiermodus", alle).Invoke(f, new object[] { false });
				f.Show();
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Klicken(f, "buNeu")));
				jahr.SelectedItem = "2024";

				Control seite = (Control)Feld(f, "tabUStErklärung");
				ListView zeilen = (ListView)Feld(f, "lvZeilen");
				Assert.Single(zeilen.Items);
				Assert.True(seite.ClientRectangle.Contains(zeilen.Bounds), zeilen.Bounds + " in " + seite.ClientRectangle);
				Assert.Same(zeilen, seite.GetChildAtPoint(new System.Drawing.Point(zeilen.Left + zeilen.Width / 2, zeilen.Top + zeilen.Height / 2)));
				PPSRessourcenTests.MausKlick(zeilen, 0, 20, false);
				Assert.Equal(new[] { 0 }, zeilen.SelectedIndices.Cast<int>());
			}
		}
	}
}
