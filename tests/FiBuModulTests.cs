using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Benutzerverwaltung;
using FiBuModul;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	/// <summary>
	/// The ledger (011): accounts and their balances, tax keys, payment terms, cost centres, the
	/// set-up with fiscal year and periods, report structures, dunning levels and credit ratings.
	/// </summary>
	public class FiBuModulTests
	{
		private static string Wert(string sql)
		{
			return Datenbank.User.Datenbankverbindung.gettext(sql);
		}

		/// <summary>
		/// A set-up with SKR03 in fiscal year 2024, period 03/2024 current and 04/2024 next, and the
		/// accounts 1200 bank, 8400 revenue 19 %, 1776 VAT 19 %, 4400 costs.
		/// </summary>
		private static User Einrichten()
		{
			User u = Datenbank.User;
			Datenbank.Sql("SET FOREIGN_KEY_CHECKS=0; DELETE FROM fibuparameter; DELETE FROM geschaeftsjahr; DELETE FROM buchungsperiode; DELETE FROM sachkonto WHERE SachKontoID<>0;"
				+ "DELETE FROM monatsabschluss; DELETE FROM steuerschluessel WHERE SteuerschluesselID<>0;"
				+ " DELETE FROM kostenstelle; DELETE FROM kstkontozuordnung;"
				+ "INSERT INTO geschaeftsjahr (JahrID,dateBeginn,dateEnde,eJahrTyp) VALUES (1,'2024-01-01','2024-12-31',1);"
				+ "INSERT INTO buchungsperiode (PeriodeID,JahrID,Monat,Jahr,Quartal,eStatus) VALUES (3,1,3,2024,1,1),(4,1,4,2024,2,2);"
				+ "INSERT INTO fibuparameter (FiBuParameterID,eSKR,eKontonummern,GeschaeftsJahrID,bEingerichtet) VALUES (1,3,4,1,1);"
				+ "INSERT INTO sachkonto (SachKontoID,Nummer,SKRNummer,aBezeichnung,eFunktion,KontoKlasse) VALUES"
				+ " (1,1200,3,'Bank',3,1),(2,8400,3,'Erlöse 19 %',0,8),(3,1776,3,'Umsatzsteuer 19 %',1,1),(4,4400,3,'Kosten',0,4);",
				Datenbank.Tenant);
			// The parameters are kept statically: a class run before would leave its own behind.
			BuchungModulTests.FiBuParameterNeuLaden();
			return u;
		}

		// A new general-ledger account is stored, a copy of one with its plan values; turnover
		// booked on accounts moves their balances (Haben counts as +).
		[Fact]
		public void SachKontoAnlegenUndSaldoNachUmsatz()
		{
			User u = Einrichten();
			SachKonto neu = new SachKonto(u);
			neu.KontoNr = 8300;
			neu.Bezeichnung = "Erlöse 7 %";
			neu.Save();
			Assert.Equal("Erlöse 7 %", SachKonto.SachKontoLaden(u, 8300).Bezeichnung);
			// a copy takes the account's plan values, stored once however often it is saved
			SachKonto kosten = SachKonto.SachKontoLaden(u, 4400);
			kosten.PlanJahr = 1200m;
			kosten.Save();
			SachKonto kopie = new SachKonto(kosten);
			kopie.Save();
			kopie.Save();
			Assert.Equal(1200m, Convert.ToDecimal(Wert("SELECT fpPlanJahr FROM sachkonto WHERE SachKontoID=" + kopie.ID)));

			// amounts go into SQL text: under a German culture too
			CultureInfo kultur = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				BuchungPeriode periode = new BuchungPeriode(u, BPStatus.Aktuell);
				SachKonto.SachKontoLaden(u, 1200).UmsatzBuchen(119.5m, KontoSeite.Soll, periode);
				SachKonto.SachKontoLaden(u, 8400).UmsatzBuchen(100.5m, KontoSeite.Haben, periode);
				SachKonto.SachKontoLaden(u, 1776).UmsatzBuchen(19m, KontoSeite.Haben, periode);
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = kultur;
			}

			Assert.Equal(100.5m, SachKonto.SachKontoLaden(u, 8400).SaldoAktuell);
			Assert.Equal(-119.5m, SachKonto.SachKontoLaden(u, 1200).SaldoAktuell);
			Assert.Equal(19m, SachKonto.SachKontoLaden(u, 1776).UmsatzHabenAktPeriode);
			Assert.Equal(100.5m, Convert.ToDecimal(Wert("SELECT fpUmsatzHabenFakt FROM monatsabschluss WHERE PeriodeID=3 AND SachKontoID=2")));
		}

		// Editing and deleting in the account window: a change is saved under the account's
		// lock, which saving releases; an account without bookings is deleted, a booked one stays.
		[Fact]
		public void SachKontoÄndernUndLöschen()
		{
			User u = Einrichten();
			Datenbank.Sql("DELETE FROM buchungsvorgang; DELETE FROM datensatzsperre;"
				+ "INSERT INTO buchungsvorgang (BuchungID,Konto,GegenKonto,fpUmsatzHaben) VALUES (1,8400,1200,100);", Datenbank.Tenant);
			SachKonto kosten = SachKonto.SachKontoLaden(u, 4400);
			kosten.QueryEditmode();
			kosten.Bezeichnung = "Wareneingang";
			kosten.Save_and_LeaveEditmode();
			Assert.Equal("Wareneingang", SachKonto.SachKontoLaden(u, 4400).Bezeichnung);
			Assert.Equal("0", Wert("SELECT COUNT(*) FROM datensatzsperre"));

			kosten.Delete();
			SachKonto erlöse = SachKonto.SachKontoLaden(u, 8400);
			erlöse.Delete();
			Assert.True(kosten.Deleted);
			Assert.False(erlöse.Deleted);
			Assert.Equal("8400", Wert("SELECT GROUP_CONCAT(Nummer) FROM sachkonto WHERE Nummer IN (4400,8400)"));
		}

		/// <summary>
		/// The account window (licensed) made without its constructors, on its fields, showing the
		/// accounts of its search panel.
		/// </summary>
		internal static SachKontoFormular KontoFenster(User u)
		{
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			SachKontoFormular f = (SachKontoFormular)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(SachKontoFormular));
			GC.SuppressFinalize(f);
			typeof(Form).GetConstructor(Type.EmptyTypes).Invoke(f, null);
			typeof(FenvitoBaseForm).GetField("user", alle).SetValue(f, u);
			foreach (string knopf in new[] { "buBearbeiten", "buSpeichern", "buVerwerfen", "buLöschen" })
				typeof(FenvitoBaseForm).GetField(knopf, alle).SetValue(f, new ToolBarButton());
			typeof(SachKontoFormular).GetMethod("InitializeComponent", alle).Invoke(f, new object[] { false, "" });
			((SuchPanel)typeof(SachKontoFormular).GetField("ucSuchPanel", alle).GetValue(f)).User = u;
			return f;
		}

		/// <summary>Edits the account in the account window as its Bearbeiten does, sets the mask's fields and saves it.</summary>
		internal static void KontoImFensterSpeichern(User u, int nummer, Action<Func<string, object>> eingeben)
		{
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			SachKontoFormular f = KontoFenster(u);
			Type t = typeof(SachKontoFormular);
			t.GetField("sachKonto", alle).SetValue(f, SachKonto.SachKontoLaden(u, nummer));
			t.GetMethod("Bearbeiten", alle).Invoke(f, null);
			eingeben(name => t.GetField(name, alle).GetValue(f));
			Assert.True((bool)t.GetMethod("Speichern", alle).Invoke(f, null));
		}

		// The account window: 8400 given the P&L line 1 (shipped), a BWA position, an
		// Aktiva position and the carry-forward flag in its mask is saved with them; the P&L then
		// takes its 1000 Haben of 03/2024 as Z1.
		[Fact]
		public void SachKontoFensterOrdnetAuswertungenZu()
		{
			User u = Einrichten();
			Datenbank.Sql("DELETE FROM buchung; DELETE FROM buchungsvorgang; DELETE FROM datensatzsperre;"
				+ "INSERT INTO buchung (BuchungID,PeriodeID,Nummer,eHerkunft) VALUES (50,3,1,0);"
				+ "INSERT INTO buchungsvorgang (BuchungID,Konto,fpUmsatzSoll,fpUmsatzHaben) VALUES (50,8400,0,1000);", Datenbank.Tenant);
			BWAposition bwa = new BWAposition(0, "Erlöse");
			Bilanzposition aktiva = new Bilanzposition(0, "Forderungen", BilanzSeite.Aktiva);

			KontoImFensterSpeichern(u, 8400, feld =>
			{
				((GuVPicker)feld("ucGuV")).GuVPositionID = 1;
				((BWAPicker)feld("ucBWA")).PositionID = bwa.ID;
				((BilanzPicker)feld("ucAktiva")).BilanzPositionID = aktiva.ID;
				((CheckBox)feld("cbSaldoübernahme")).Checked = true;
			});

			Assert.Equal("1|" + bwa.ID + "|" + aktiva.ID + "|1", Wert("SELECT CONCAT(GuV,'|',BWA,'|',Bilanz1,'|',bSaldouebernahme) FROM sachkonto WHERE Nummer=8400"));
			Assert.Equal(1000m, new AuswertungModul.GuVRechnung(u, new BuchungPeriode(u, 3), null, 0, 0).Z1);
		}

		// A tax key gets the next free number, its rate and accounts, and is found again by
		// its number; its number must match its kind (1-499 VAT, 500-999 input tax).
		[Fact]
		public void SteuerschlüsselAnlegenUndLaden()
		{
			User u = Einrichten();
			Steuerschlüssel s = new Steuerschlüssel(u);
			Assert.Equal(1, s.StSchlNr);
			s.StSchlNr = 19;
			s.Schlüsselart = SchlüsselArt.Mehrwertsteuer;
			s.Bezeichnung = "Umsatzsteuer 19 %";
			s.Steuersatz = 19m;
			s.Erlöskonto = KontoFactory.CreateKonto(u, 8400, KontoArt.Sachkonto);
			s.MwStKonto = KontoFactory.CreateKonto(u, 1776, KontoArt.Sachkonto);
			s.Save();

			Steuerschlüssel geladen = Steuerschlüssel.SteuerschlüsselLaden(u, 19);
			Assert.Equal(19m, geladen.Steuersatz);
			Assert.Equal(1776, geladen.MwStKonto.KontoNr);
			Assert.Equal(8400, geladen.Erlöskonto.KontoNr);

			geladen.StSchlNr = 519;
			Assert.Throws<FenvitoIllegalOperationException>(() => geladen.Save());
		}

		// The tax-key window on a stored key: its changed rate is kept; deleting removes it.
		[Fact]
		public void SteuerschlüsselÄndernUndLöschen()
		{
			User u = Einrichten();
			// a new ID: rows of other classes may still point at a key 2 (the keys are reset without them)
			Datenbank.Sql("INSERT INTO steuerschluessel (Nummer,eSchluesselart,aBezeichnung,fpSteuersatz) VALUES (7,1,'USt 7 %',7);",
				Datenbank.Tenant);
			Steuerschlüssel s = new Steuerschlüssel(u, int.Parse(Wert("SELECT SteuerschluesselID FROM steuerschluessel WHERE Nummer=7")));
			s.Steuersatz = 16m;
			s.Save();
			Assert.Equal(16m, Steuerschlüssel.SteuerschlüsselLaden(u, 7).Steuersatz);

			s.Delete();
			Assert.Throws<ApplicationException>(() => Steuerschlüssel.SteuerschlüsselLaden(u, 7));
		}

		// A key an account uses can't be deleted; the refused delete is reported as in use.
		[Fact]
		public void SteuerschlüsselInVerwendungWirdNichtGelöscht()
		{
			User u = Einrichten();
			Datenbank.Sql("DELETE FROM datensatzsperre; INSERT INTO steuerschluessel (Nummer,eSchluesselart,aBezeichnung,fpSteuersatz) VALUES (7,1,'USt 7 %',7);",
				Datenbank.Tenant);
			Steuerschlüssel s = Steuerschlüssel.SteuerschlüsselLaden(u, 7);
			SachKonto erlöse = SachKonto.SachKontoLaden(u, 8400);
			erlöse.QueryEditmode();
			erlöse.Steuerschlüssel = s;
			erlöse.Save_and_LeaveEditmode();

			ApplicationException e = Assert.Throws<ApplicationException>(() => s.Delete());
			Assert.IsType<FenvitoConstraintException>(e.InnerException);
			Assert.Equal(7m, Steuerschlüssel.SteuerschlüsselLaden(u, 7).Steuersatz);
		}

		// The tax-key window (licensed; made as the tests make licensed windows, then its
		// constructor's steps) as its user makes a key: after Neu, a rate typed as "abc" is refused by
		// the Speichern button, its field shows the note and nothing of the mask is stored; with the
		// rate 19 the key is stored.
		[Fact]
		public void SteuerschlüsselImFensterSpeichern()
		{
			Einrichten();
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(SteuerschlüsselDialog);
			using (SteuerschlüsselDialog f = PPSRessourcenTests.Fenster<SteuerschlüsselDialog>())
			{
				Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
				t.GetMethod("InitializeComponent", alle).Invoke(f, null);
				TabellenSuchPanel panel = (TabellenSuchPanel)feld("ucSuchPanel");
				typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new[] { panel, feld("tcSteuerschlüssel"), false });
				panel.ActiveListView.SelectedIndexChanged += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, t.GetMethod("ListView_SelectedIndexChanged", alle));
				panel.ActiveListView.ItemActivate += delegate { t.GetMethod("Bearbeiten", alle).Invoke(f, null); };
				typeof(FenvitoBaseForm).GetMethod("PrepareButtons", alle).Invoke(f, new object[] { false });
				f.UpdateButtonLocation();
				t.GetMethod("Editiermodus", alle).Invoke(f, new object[] { false });
				panel.VorauswahlSetzen("");
				panel.SucheBeginnen();
				f.Show();
				PPSRessourcenTests.Knopf(f, "buNeu");
				((Control)feld("tbBezeichnung")).Text = "Umsatzsteuer 19 %";
				((Control)feld("tbSteuersatz")).Text = "abc";
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
				Assert.Equal("1|0.0000", Wert("SELECT CONCAT_WS('|',Nummer,aBezeichnung,fpSteuersatz) FROM steuerschluessel WHERE SteuerschluesselID<>0"));
				Assert.Equal("Bitte geben Sie eine gültige Zahl ein.", ((ErrorProvider)typeof(FenvitoTextBox).GetField("error", alle).GetValue(feld("tbSteuersatz"))).GetError((Control)feld("tbSteuersatz")));
				((Control)feld("tbSteuersatz")).Text = "19";
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
			}
			Assert.Equal("1|Umsatzsteuer 19 %|19.0000", Wert("SELECT CONCAT_WS('|',Nummer,aBezeichnung,fpSteuersatz) FROM steuerschluessel WHERE SteuerschluesselID<>0"));
		}

		// The ledger windows (licensed; made as the tests make licensed windows,
		// then their constructors' steps), each with two records made with Neu and Speichern: the
		// first picked, Bearbeiten, its name changed, the second picked and the save question
		// answered Yes: the change is stored and the second record shown (Speichern searches anew,
		// which empties the list). The account window so with a customer's account picked too.
		[Fact]
		public void FiBuFensterÄndernUndAndereZeileWählen()
		{
			Einrichten();
			Datenbank.Sql("SET FOREIGN_KEY_CHECKS=0; DELETE FROM kostenbereich; DELETE FROM ustpositionen; DELETE FROM zahlungsbedingungen; DELETE FROM datensatzsperre;", Datenbank.Tenant);
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			object Feld(object f, string name) => f.GetType().GetField(name, alle).GetValue(f);
			object Auf(object f, string name, params object[] a) => f.GetType().GetMethods(alle).First(m => m.Name == name && m.GetParameters().Length == a.Length).Invoke(f, a);
			EventHandler Handler(object f, string name) => (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, name);
			// the row showing the name picked, the save question answered Yes
			void Wählen(ListView lv, string name)
			{
				lv.SelectedItems.Clear();
				FenvitoTests.MitAntwort(m => m.GetType().Name == "MessageBoxForm" && m.DialogResult == DialogResult.None, m => m.DialogResult = DialogResult.Yes,
					() => lv.Items.Cast<ListViewItem>().First(i => i.Tag is int && i.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(s => s.Text.Trim() == name)).Selected = true);
			}
			// Neu, the name and the fields given ({0} the record's number, {1} its name), Speichern; twice; then the change and the pick
			void Prüfen(FenvitoBaseForm f, ListView lv, string tabelle, params string[] felder)
			{
				f.Show();
				string[] namen = { "Eins", "Zwei" };
				Control bezeichnung = (Control)Feld(f, "tbBezeichnung");
				for (int k = 0; k < 2; k++)
				{
					PPSRessourcenTests.Knopf(f, "buNeu");
					bezeichnung.Text = namen[k];
					for (int i = 0; i < felder.Length; i += 2)
						((Control)Feld(f, felder[i])).Text = string.Format(felder[i + 1], k + 1, namen[k]);
					Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
				}
				Wählen(lv, "Eins");
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				bezeichnung.Text = "Geändert";
				Wählen(lv, "Zwei");
				Assert.Equal("Zwei", bezeichnung.Text);
				Assert.Equal("1", Wert("SELECT COUNT(*) FROM " + tabelle + " WHERE aBezeichnung='Geändert'"));
			}

			using (KostenbereichFormular f = PPSRessourcenTests.Fenster<KostenbereichFormular>())
			{
				Auf(f, "InitializeComponent");
				SuchPanel p = (SuchPanel)Feld(f, "ucSuchPanel");
				Auf(f, "InitFenvitoBaseClass", p, Feld(f, "tcKostenbereich"), true);
				p.ActiveListView.SelectedIndexChanged += Handler(f, "ListView_SelectedIndexChanged");
				p.ActiveListView.ItemActivate += delegate { Auf(f, "Bearbeiten"); };
				Auf(f, "Editiermodus", false);
				Prüfen(f, p.ActiveListView, "kostenbereich", "tbNummer", "{0}");
			}
			using (UStAufbauFormular f = PPSRessourcenTests.Fenster<UStAufbauFormular>())
			{
				// as the menu opens it, for the annual return
				typeof(UStAufbauFormular).GetField("typ", alle).SetValue(f, UStPosition.PositionsTyp.Erklärung);
				Auf(f, "InitializeComponent");
				UStESuchPanel p = (UStESuchPanel)Feld(f, "ucSuchPanel");
				p.Typ = UStVoranmeldungArt.Jährliche;
				Auf(f, "InitFenvitoBaseClass", p, Feld(f, "tcPosition"), true);
				p.ActiveListView.SelectedIndexChanged += Handler(f, "ListView_SelectedIndexChanged");
				p.ActiveListView.ItemActivate += delegate { Auf(f, "Bearbeiten"); };
				Auf(f, "SetEditable", Feld(f, "tcPosition"), false);
				Prüfen(f, p.ActiveListView, "ustpositionen", "tbPosition", "{0}", "tbDetailliert", "{1}", "tbZeile", "{0}", "tbSpalte", "1");
			}
			void Tabellenfenster<T>(string reiter, string tabelle) where T : FenvitoBaseForm
			{
				using (T f = PPSRessourcenTests.Fenster<T>())
				{
					Auf(f, "InitializeComponent");
					TabellenSuchPanel p = (TabellenSuchPanel)Feld(f, "ucSuchPanel");
					Auf(f, "InitFenvitoBaseClass", p, Feld(f, reiter), false);
					p.ActiveListView.SelectedIndexChanged += Handler(f, "ListView_SelectedIndexChanged");
					p.ActiveListView.ItemActivate += delegate { Auf(f, "Bearbeiten"); };
					Auf(f, "PrepareButtons", false);
					f.UpdateButtonLocation();
					Auf(f, "Editiermodus", false);
					p.VorauswahlSetzen("");
					p.SucheBeginnen();
					Prüfen(f, p.ActiveListView, tabelle);
				}
			}
			Tabellenfenster<SteuerschlüsselDialog>("tcSteuerschlüssel", "steuerschluessel");
			Tabellenfenster<ZahlungsbedingungFormular>("tcZahlungsbedingung", "zahlungsbedingungen");
			using (SachKontoFormular f = PPSRessourcenTests.Fenster<SachKontoFormular>())
			{
				Auf(f, "InitializeComponent", false, "");
				KontoSuchPanel p = (KontoSuchPanel)Feld(f, "ucSuchPanel");
				Auf(f, "InitFenvitoBaseClass", p, Feld(f, "tcKonto"), false);
				p.SachKontoListView.SelectedIndexChanged += Handler(f, "SachKontoListView_SelectedIndexChanged");
				p.KundenKontoListView.SelectedIndexChanged += Handler(f, "PersonKontoListView_SelectedIndexChanged");
				p.SachKontoListView.ItemActivate += delegate { Auf(f, "Bearbeiten"); };
				ComboBox art = (ComboBox)Feld(f, "cobKontoArt");
				art.SelectedItem = KontoArt.Sachkonto;
				art.SelectedIndexChanged += delegate { Auf(f, "KontoArtWählen"); };
				art.Visible = true;
				Auf(f, "PrepareButtons", false);
				f.UpdateButtonLocation();
				Auf(f, "Editiermodus", false);
				Auf(f, "KontoArtWählen");
				Prüfen(f, p.SachKontoListView, "sachkonto", "tbNummer", "900{0}");
				// the account shown changed, then the customers' accounts listed and the default customer's picked
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				// the BWA and balance-sheet pickers (number fields of 250 and 432 in 250 pixels) show their
				// search button above the number, and a click opens the search (refused by its licence)
				foreach (string name in new[] { "ucBWA", "ucAktiva", "ucPassiva" })
				{
					Control knopf = ((Control)Feld(f, name)).Controls.OfType<FenvitoButton>().Single();
					Assert.Same(knopf, knopf.Parent.GetChildAtPoint(new System.Drawing.Point(knopf.Left + knopf.Width / 2, knopf.Top + knopf.Height / 2)));
					Assert.StartsWith("Sie haben keine Lizenz", FenvitoTests.Hinweis(() => Assert.Throws<CallaTia.LicenseException>(() => ((Button)knopf).PerformClick())));
				}
				((Control)Feld(f, "tbBezeichnung")).Text = "Kunde gewählt";
				art.SelectedItem = KontoArt.Kunde;
				Wählen(p.KundenKontoListView, "Standardkunde");
				Assert.Equal("0", ((Control)Feld(f, "tbNummer")).Text);
				Assert.Equal("9002", Wert("SELECT Nummer FROM sachkonto WHERE aBezeichnung='Kunde gewählt'"));
			}
		}

		// Payment terms get the next matchcode and keep their discount and net days.
		[Fact]
		public void ZahlungsbedingungSpeichernUndLaden()
		{
			User u = Einrichten();
			Datenbank.Sql("SET FOREIGN_KEY_CHECKS=0; DELETE FROM zahlungsbedingungen;", Datenbank.Tenant);
			Zahlungsbedingung z = new Zahlungsbedingung(u);
			Assert.Equal("1", z.Matchcode);
			z.Bezeichnung = "2 % 10 Tage, 30 Tage netto";
			z.SkontoSatz = 2m;
			z.SkontoTage = 10;
			z.NettoTage = 30;
			z.Save();

			Zahlungsbedingung geladen = new Zahlungsbedingung(u, z.ID);
			Assert.Equal(2m, geladen.SkontoSatz);
			Assert.Equal(10, geladen.SkontoTage);
			Assert.Equal(30, geladen.NettoTage);
			Assert.Equal("2", new Zahlungsbedingung(u).Matchcode);
		}

		// Deleting and discarding in the payment-terms window: the standard terms (1) are
		// refused, a new term that is discarded loses its row, another term is deleted.
		[Fact]
		public void ZahlungsbedingungLöschenUndVerwerfen()
		{
			User u = Einrichten();
			Datenbank.Sql("SET FOREIGN_KEY_CHECKS=0; DELETE FROM zahlungsbedingungen; DELETE FROM datensatzsperre;"
				+ "INSERT INTO zahlungsbedingungen (ZBedID,aMatchcode,aBezeichnung) VALUES (1,'1','sofort netto'),(2,'2','30 Tage netto');",
				Datenbank.Tenant);
			Assert.Throws<ApplicationException>(() => new Zahlungsbedingung(u, 1).Delete());
			new Zahlungsbedingung(u).Reject();
			new Zahlungsbedingung(u, 2).Delete();
			Assert.Equal("1", Wert("SELECT GROUP_CONCAT(ZBedID) FROM zahlungsbedingungen"));
		}

		// Terms a customer uses are hidden instead of deleted, and their lock is released.
		[Fact]
		public void ZahlungsbedingungInVerwendungWirdVersteckt()
		{
			User u = Einrichten();
			Datenbank.Sql("SET FOREIGN_KEY_CHECKS=0; DELETE FROM zahlungsbedingungen; DELETE FROM datensatzsperre; DELETE FROM kunden WHERE Nummer=10092;"
				+ "INSERT INTO zahlungsbedingungen (ZBedID,aMatchcode,aBezeichnung) VALUES (1,'1','sofort netto'),(2,'2','30 Tage netto');"
				+ "INSERT INTO kunden (Nummer,eTyp,ZBedID) VALUES (10092,1,2);", Datenbank.Tenant);
			try
			{
				Zahlungsbedingung z = new Zahlungsbedingung(u, 2);
				z.Delete();
				Assert.False(z.Deleted);
				Assert.True(new Zahlungsbedingung(u, 2).Hidden);
				Assert.Equal("0", Wert("SELECT COUNT(*) FROM datensatzsperre"));
			}
			finally
			{
				Datenbank.Sql("DELETE FROM kunden WHERE Nummer=10092;", Datenbank.Tenant);
			}
		}

		// A new cost centre gets the next number of its kind; turnover booked on it in the
		// current period counts for the period and the year.
		[Fact]
		public void KostenstelleAnlegenUndUmsatzBuchen()
		{
			User u = Einrichten();
			Kostenstelle kst = new Kostenstelle(u, KstKtrTyp.Kostenstelle);
			kst.Bezeichnung = "Vertrieb";
			kst.Save();
			Assert.Equal(1, kst.Nummer);
			Assert.Equal(1, new Kostenstelle(u, KstKtrTyp.Kostenträger).Nummer);

			BuchungPeriode periode = new BuchungPeriode(u, BPStatus.Aktuell);
			new Kostenstelle(u, kst.ID).UmsatzBuchen(SachKonto.SachKontoLaden(u, 4400), 100m, 0m, periode);

			Kostenstelle geladen = new Kostenstelle(u, kst.ID);
			Assert.Equal(100m, geladen.UmsatzSollAktPeriode);
			Assert.Equal(100m, geladen.UmsatzSollJahr);
			Assert.Equal("Vertrieb", geladen.Bezeichnung);
			// the account booked on is assigned to the cost centre with its turnover
			Assert.Equal(100m, Convert.ToDecimal(Wert("SELECT fpUmsatzSollAktPeriode FROM kstkontozuordnung WHERE SachkontoID=4 AND KostenstelleID=" + kst.ID)));
		}

		/// <summary>
		/// The cost-centre window (licensed; made as the tests make licensed windows, then its
		/// constructor's steps with its list and check-box handlers) opened on the number given, shown.
		/// </summary>
		private static KostenstelleForm KostenstellenFenster(User u, string nummer)
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			KostenstelleForm f = PPSRessourcenTests.Fenster<KostenstelleForm>();
			Type t = typeof(KstKtrBaseForm);
			f.typ = KstKtrTyp.Kostenstelle;
			t.GetMethod("InitializeComponent", alle).Invoke(f, null);
			KostenstellenSuchPanel suche = Suche(f);
			typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new[] { suche, t.GetField("tcFormular", alle).GetValue(f), false });
			suche.User = u;
			suche.Typ = KstKtrTyp.Kostenstelle;
			suche.VorauswahlSetzen(nummer);
			foreach (TabPage tp in ((TabControl)t.GetField("tcFormular", alle).GetValue(f)).TabPages)
				f.ChangedHandlerInstallieren(tp);
			suche.KostenstelleListView.SelectedIndexChanged += f.KostenstelleListView_SelectedIndexChanged;
			suche.KontenListView.SelectedIndexChanged += f.KontenListView_SelectedIndexChanged;
			suche.AlleKonten.CheckedChanged += f.AlleKonten_CheckedChanged;
			f.Show();
			return f;
		}

		private static KostenstellenSuchPanel Suche(KstKtrBaseForm f)
		{
			return (KostenstellenSuchPanel)typeof(KstKtrBaseForm).GetField("ucSuchPanel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
		}

		/// <summary>
		/// The cost-centre window opened on the number of the second of two cost centres: shown, it
		/// lists both and loads the second.
		/// </summary>
		[Fact]
		public void KostenstellenImFensterGelistet()
		{
			User u = Einrichten();
			foreach (string name in new[] { "Vertrieb", "Fertigung" })
			{
				Kostenstelle kst = new Kostenstelle(u, KstKtrTyp.Kostenstelle);
				kst.Bezeichnung = name;
				kst.Save();
			}
			using (KostenstelleForm f = KostenstellenFenster(u, "2"))
			{
				Assert.Equal("1 Vertrieb|2 Fertigung", string.Join("|", Suche(f).KostenstelleListView.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text)));
				Assert.Equal("Fertigung", f.GewählteKstKtr.Bezeichnung);
			}
		}

		/// <summary>
		/// The cost-centre window on a cost centre with 4400 assigned: "Alle Konten" (Ctrl+A) lists
		/// every account of the chart, again only 4400; with it on, a plan value entered for the new
		/// account 4500 (clicked in the account list, which keeps the focus, Bearbeiten opens its plan
		/// fields, Speichern) is stored with its assignment.
		/// </summary>
		[Fact]
		public void KostenstelleAlleKonten()
		{
			User u = Einrichten();
			new SachKonto(u) { KontoNr = 4500, Bezeichnung = "Werbung" }.Save();
			Kostenstelle kst = new Kostenstelle(u, KstKtrTyp.Kostenstelle);
			kst.Save();
			new KstKontoZuordnung(u, kst, SachKonto.SachKontoLaden(u, 4400));
			using (KostenstelleForm f = KostenstellenFenster(u, "1"))
			{
				FenvitoListView konten = Suche(f).KontenListView;
				Func<string> liste = () => string.Join("|", konten.Items.Cast<ListViewItem>().Select(i => i.Text));
				f.ControlA();
				Assert.Equal("0|1200|1776|4400|4500|8400", liste());
				f.ControlA();
				Assert.Equal("4400", liste());

				f.ControlA();
				konten.Focus();
				PPSRessourcenTests.MausKlick(konten, 4, 20, false);
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				DecimalTextBox plan = (DecimalTextBox)typeof(KstKtrBaseForm).GetField("tbPlanAktJahrKonto", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
				Assert.False(plan.ReadOnly);
				plan.Text = "500";
				PPSRessourcenTests.ImFensterSpeichern(f);
			}
			Assert.Equal(500m, Convert.ToDecimal(Wert("SELECT z.fpPlanAktJahr FROM kstkontozuordnung z JOIN sachkonto s ON s.SachkontoID=z.SachkontoID WHERE s.Nummer=4500")));
		}

		/// <summary>
		/// With "Alle Konten" on, the cost centre picked next, which has no accounts, lists none and is
		/// offered for deletion, not refused as booked.
		/// </summary>
		[Fact]
		public void KostenstelleOhneKontenNachAlleKontenLöschbar()
		{
			User u = Einrichten();
			Kostenstelle kst = new Kostenstelle(u, KstKtrTyp.Kostenstelle);
			kst.Save();
			new KstKontoZuordnung(u, kst, SachKonto.SachKontoLaden(u, 4400));
			new Kostenstelle(u, KstKtrTyp.Kostenstelle).Save();
			using (KostenstelleForm f = KostenstellenFenster(u, "1"))
			{
				f.ControlA();
				PPSRessourcenTests.MausKlick(Suche(f).KostenstelleListView, 1, 20, false);
				Assert.Empty(Suche(f).KontenListView.Items);
				Assert.Contains("wirklich löschen?", FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buLöschen")));
			}
		}

		// The cost areas' window: a new area is stored with its overhead factor, changed and deleted.
		[Fact]
		public void KostenbereichAnlegenÄndernLöschen()
		{
			User u = Einrichten();
			Datenbank.Sql("DELETE FROM kostenbereich;", Datenbank.Tenant);
			Kostenbereich bereich = new Kostenbereich(u);
			bereich.Nummer = 10;
			bereich.Bezeichnung = "Fertigung";
			bereich.GKF = 1.25m;
			bereich.Save();
			bereich.GKF = 1.5m;
			bereich.Save();

			Kostenbereich geladen = new Kostenbereich(u, bereich.ID);
			Assert.Equal(new object[] { 10, "Fertigung", 1.5m }, new object[] { geladen.Nummer, geladen.Bezeichnung, geladen.GKF });
			geladen.Delete();
			Assert.Equal("0", Wert("SELECT COUNT(*) FROM kostenbereich"));
		}

		// A dunning level returns its stored rate, fee and days of grace; the dunning settings.
		[Fact]
		public void MahnStufeLaden()
		{
			User u = Einrichten();
			Datenbank.Sql("DELETE FROM mahnstufe; INSERT INTO mahnstufe (MahnStufeID,Nummer,aBezeichnung,Kulanztage,fpZinssatz,fpGebuehr)"
				+ " VALUES (1,1,'1. Mahnung',5,9,2.5);", Datenbank.Tenant);
			MahnStufe m = new MahnStufe(u, 1);
			Assert.Equal(9m, m.Zinssatz);
			Assert.Equal(2.5m, m.Gebühr);
			Assert.Equal(5, m.Kulanztage);

			// a missing level is created with every level below it, each with its letter text
			new MahnStufe(u, 3);
			Assert.Equal("2. Mahnung,3. Mahnung", Wert("SELECT GROUP_CONCAT(aBezeichnung ORDER BY Nummer) FROM mahnstufe WHERE Nummer>1"));
			Assert.Equal("2", Wert("SELECT COUNT(*) FROM mahnstufe m JOIN textzuordnung t ON t.TextZuordnungID=m.MahnTextID WHERE m.Nummer>1"));

			// the dunning settings start with their defaults and keep what is saved
			Datenbank.Sql("DELETE FROM mahnweseneinrichtung;", Datenbank.Tenant);
			MahnwesenEinrichtung einrichtung = MahnwesenEinrichtung.GetMahnwesenEinrichtung();
			Assert.Equal(10, einrichtung.ArchivierenAb);
			einrichtung.ArchivierenAb = 30;
			einrichtung.Save();
			Assert.Equal("30", Wert("SELECT ArchivierenAb FROM mahnweseneinrichtung"));
		}

		// A credit rating is stored with its limit and read back.
		[Fact]
		public void BonitaetSpeichernUndLaden()
		{
			Einrichten();
			Bonitaet b = new Bonitaet(0);
			b.Kreditlimit = 5000m;
			b.BoniIndex = "220";
			b.Save();

			Bonitaet geladen = new Bonitaet(b.BonitaetID);
			Assert.Equal(5000m, geladen.Kreditlimit);
			Assert.Equal("220", geladen.BoniIndex);
			Assert.Equal("keine Angaben", geladen.Zahlungserf);
			Assert.Equal("keine Angaben", geladen.Mitarbeiterzahl);
		}

		// Switching the chart of accounts stores the chart, takes the default accounts of the
		// new chart and gives the tax keys its accounts; a new fiscal year runs a full year.
		[Fact]
		public void KontenrahmenUmstellenUndGeschäftsjahr()
		{
			User u = Einrichten();
			Datenbank.Sql("INSERT INTO sachkonto (SachKontoID,Nummer,SKRNummer,aBezeichnung) VALUES (11,4400,4,'Erlöse 19 %'),(12,3806,4,'Umsatzsteuer 19 %');"
				+ "INSERT INTO steuerschluessel (SteuerschluesselID,Nummer,eSchluesselart,aBezeichnung,fpSteuersatz) VALUES (1,19,1,'USt 19 %',19),(2,519,2,'VSt 19 %',19);",
				Datenbank.Tenant);
			FiBuParameter p = FiBuParameter.GetFibuParameter(u);
			try
			{
				p.UmstellungSKR(SachKontoRahmen.SKR04, false);
				Assert.Equal("4", Wert("SELECT eSKR FROM fibuparameter"));
				Assert.Equal(4400, p.Erlöskonto.KontoNr);
				Assert.Equal("11", Wert("SELECT KontoErloese FROM fibuparameter"));
				Assert.Equal("12", Wert("SELECT MwStKonto FROM steuerschluessel WHERE Nummer=19"));
			}
			finally
			{
				p.UmstellungSKR(SachKontoRahmen.SKR03, false);
			}
			Assert.Equal("2", Wert("SELECT Erloeskonto FROM steuerschluessel WHERE Nummer=19"));

			GeschaeftsJahr jahr = new GeschaeftsJahr(u, new DateTime(2025, 1, 1));
			GeschaeftsJahr geladen = new GeschaeftsJahr(u, jahr.ID);
			Assert.Equal(new DateTime(2025, 12, 31), geladen.DateEnde);
			Assert.Equal(JahrTyp.Aktuell, geladen.JahrTyp);
		}

		// A BWA position under another one is numbered below it in the structure: the first
		// level keeps its group, the next level counts on; its full name leads with its parent's.
		[Fact]
		public void BWAStrukturAnlegen()
		{
			Einrichten();
			Datenbank.Sql("DELETE FROM bwaaufbau;", Datenbank.Tenant);
			BWAposition erlöse = new BWAposition(0, "Umsatzerlöse");
			BWAposition inland = new BWAposition(erlöse.ID, "Inland");
			BWAposition ausland = new BWAposition(erlöse.ID, "Ausland");
			BWAposition kosten = new BWAposition(0, "Kosten");

			Assert.Equal("1,0", Wert("SELECT CONCAT(GruppeID1,',',GruppeID2) FROM bwaaufbau WHERE BWApositionID=" + erlöse.ID));
			Assert.Equal("1,1", Wert("SELECT CONCAT(GruppeID1,',',GruppeID2) FROM bwaaufbau WHERE BWApositionID=" + inland.ID));
			Assert.Equal("1,2", Wert("SELECT CONCAT(GruppeID1,',',GruppeID2) FROM bwaaufbau WHERE BWApositionID=" + ausland.ID));
			Assert.Equal("2,0", Wert("SELECT CONCAT(GruppeID1,',',GruppeID2) FROM bwaaufbau WHERE BWApositionID=" + kosten.ID));
			Assert.Equal("Ausland", new BWAposition(Datenbank.User, ausland.ID).Bezeichnung);
			// saved as made, a position keeps its name; a level-two one is shown under its top position
			kosten.Save();
			Assert.Equal("Kosten", new BWAposition(Datenbank.User, kosten.ID).Bezeichnung);
			Assert.Equal("Umsatzerlöse \\ Inland", new BWAposition(Datenbank.User, inland.ID).VollBezeichnung);
		}

		// A customer's personal account is found by the customer's number; turnover booked on
		// it counts in its balance.
		[Fact]
		public void PersonKontoUmsatzBuchen()
		{
			User u = Einrichten();
			PersonKonto neu = new PersonKonto(u, KontoArt.Kunde);
			Datenbank.Sql("DELETE FROM kunden WHERE KundenID>2; INSERT INTO kunden (KundenID,Nummer,eTyp,aFirm1,KontoID) VALUES (3,10001,1,'Muster GmbH'," + neu.ID + ");",
				Datenbank.Tenant);

			PersonKonto konto = PersonKonto.PersonKontoLaden(u, 10001, KontoArt.Kunde);
			Assert.Equal(KontoArt.Kunde, konto.KontoArt);
			konto.UmsatzBuchen(119m, KontoSeite.Soll, new BuchungPeriode(u, BPStatus.Aktuell));

			PersonKonto geladen = PersonKonto.PersonKontoLaden(u, 10001, KontoArt.Kunde);
			Assert.Equal(119m, geladen.UmsatzSollAktPeriode);
			Assert.Equal(-119m, geladen.SaldoAktuell);
		}

		// A locked period takes no turnover; a booking in the next period counts for the year, not
		// for the current period.
		[Fact]
		public void UmsatzNichtInGesperrtePeriodeFolgeperiodeZähltZumJahr()
		{
			User u = Einrichten();
			Datenbank.Sql("INSERT INTO buchungsperiode (PeriodeID,JahrID,Monat,Jahr,Quartal,eStatus,bGesperrt) VALUES (2,1,2,2024,1,3,1);", Datenbank.Tenant);
			BuchungPeriode gesperrt = new BuchungPeriode(u, BPStatus.Vorperiode);
			Assert.Throws<ApplicationException>(() => SachKonto.SachKontoLaden(u, 8400).UmsatzBuchen(50m, KontoSeite.Haben, gesperrt));
			Assert.Equal(0m, SachKonto.SachKontoLaden(u, 8400).UmsatzHabenJahr);

			SachKonto.SachKontoLaden(u, 8400).UmsatzBuchen(50m, KontoSeite.Haben, new BuchungPeriode(u, BPStatus.Folgeperiode));
			SachKonto konto = SachKonto.SachKontoLaden(u, 8400);
			Assert.Equal(50m, konto.UmsatzHabenFolgePeriode);
			Assert.Equal(0m, konto.UmsatzHabenAktPeriode);
			Assert.Equal(50m, konto.SaldoAktuell);
		}

		// The account sheet (F11 in the account pickers) lists the booking lines of the account
		// only: for 1200 after 119 from 1200 to 8400, the one line 1200 S 119 against 8400.
		[Fact]
		public void KontenBuchungenZeigen()
		{
			User u = BuchungModulTests.Einrichten();
			BuchungModulTests.Buchung(u, new BuchungModul.Sitzung(u), 1200, 8400, 119m, 3).StandardBuchungVerbuchen();

			using (KontenBuchungenDialog dialog = new KontenBuchungenDialog(u, "1200"))
			{
				ListView.ListViewItemCollection zeilen = ((WindowsControlLibrary.BuchungSuchPanel1)dialog.Controls[0]).VorgangListView.Items;
				Assert.Single(zeilen);
				string zeile = string.Join("|", zeilen[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(t => t.Text));
				Assert.Contains("1200|", zeile);
				Assert.Contains("8400|", zeile);
				Assert.Contains(119m.ToString("n2"), zeile);
			}
		}

		// An account number stands once in a chart of accounts.
		[Fact]
		public void SachKontoNummerDoppeltAbgelehnt()
		{
			User u = Einrichten();
			SachKonto neu = new SachKonto(u);
			neu.KontoNr = 8400;
			Assert.Throws<ApplicationException>(() => neu.Save());
			Assert.Equal("1", Wert("SELECT COUNT(*) FROM sachkonto WHERE Nummer=8400 AND SKRNummer=3"));
		}

		// A VAT return line keeps its line, column and code; a balance-sheet position keeps
		// its side.
		[Fact]
		public void UStUndBilanzpositionSpeichernUndLaden()
		{
			User u = Einrichten();
			UStPosition ust = new UStPosition(u, UStPosition.PositionsTyp.Voranmeldung);
			ust.Bezeichnung = "Steuerpflichtige Umsätze 19 %";
			ust.Zeile = 21;
			ust.Spalte = 1;
			ust.Kennzahl = 81;
			ust.Save();
			UStPosition geladen = new UStPosition(u, ust.ID);
			Assert.Equal(81, geladen.Kennzahl);
			Assert.Equal(21, geladen.Zeile);
			Assert.Equal("Steuerpflichtige Umsätze 19 %", geladen.Bezeichnung);

			Bilanzposition passiva = new Bilanzposition(0, "Eigenkapital", BilanzSeite.Passiva);
			Assert.Equal(BilanzSeite.Passiva, new Bilanzposition(u, passiva.ID).Seite);
			Assert.Equal("Eigenkapital", new Bilanzposition(u, passiva.ID).Bezeichnung);
		}

		// Resetting the ledger leaves one parameter row with SKR03, a fiscal year from 1 January
		// of this year with January as its current period, and the default keys 519 (purchase) and 19 (sales).
		[Fact]
		public void FiBuRücksetzen()
		{
			Einrichten();
			Datenbank.Sql("INSERT INTO steuerschluessel (SteuerschluesselID,Nummer,eSchluesselart,aBezeichnung,fpSteuersatz) VALUES (1,19,1,'USt 19 %',19),(2,519,2,'VSt 19 %',19);",
				Datenbank.Tenant);
			try
			{
				// the program's classes it calls work on the current login's connection: the same one
				FiBuParameter.GetFibuParameter(User.Current).FiBuRücksetzen();

				Assert.Equal("1|3", Wert("SELECT CONCAT(COUNT(*),'|',MAX(eSKR)) FROM fibuparameter"));
				Assert.Equal(DateTime.Now.Year + "-01-01", Wert("SELECT DATE_FORMAT(dateBeginn,'%Y-%m-%d') FROM geschaeftsjahr"));
				Assert.Equal("1|" + DateTime.Now.Year, Wert("SELECT CONCAT(Monat,'|',Jahr) FROM buchungsperiode WHERE eStatus=" + BPStatus.Aktuell.ID));
				Assert.Equal("2|1", Wert("SELECT CONCAT(StSchlEinkaufID,'|',StSchlVerkaufID) FROM fibuparameter"));
			}
			finally
			{
				BuchungModulTests.FiBuParameterNeuLaden();
				PeriodenAbschlussTests.PeriodenNeuLaden();
			}
		}

		// Deleting a line of the advance return frees the accounts mapped to its line and column,
		// not those whose annual-return line has the same numbers.
		[Fact]
		public void UStVoranmeldungszeileLöschenGibtIhreKontenFrei()
		{
			User u = Einrichten();
			UStPosition zeile = new UStPosition(u, UStPosition.PositionsTyp.Voranmeldung);
			zeile.Zeile = 21;
			zeile.Spalte = 1;
			zeile.Save();
			Datenbank.Sql("UPDATE sachkonto SET UStZeile=21, UStSpalte=1 WHERE Nummer=8400;"
				+ "UPDATE sachkonto SET UStZeile=66, UStSpalte=1, UStEZeile=21, UStESpalte=1 WHERE Nummer=1776;", Datenbank.Tenant);

			new UStPosition(u, zeile.ID).Delete();
			Assert.Equal("0|0", Wert("SELECT CONCAT(UStZeile,'|',UStSpalte) FROM sachkonto WHERE Nummer=8400"));
			Assert.Equal("66|1", Wert("SELECT CONCAT(UStZeile,'|',UStSpalte) FROM sachkonto WHERE Nummer=1776"));
		}

		// The P&L search window on the shipped P&L lines: a P&L position with several lines (5:
		// 5a, 5b) is a header with its lines, a position with one line (1 to 4) is that line; the
		// chosen line's ID loads the position.
		[Fact]
		public void GuVPositionenSuchen()
		{
			User u = Einrichten();
			using (GuVSuchPanel panel = new GuVSuchPanel())
			{
				panel.User = u;
				panel.SucheBeginnen();
				ListView liste = panel.GuVListView;
				Assert.Equal("1", liste.Items[0].Tag);
				Assert.Null(liste.Items[4].Tag);
				Assert.Equal("Aufwendungen für bezogene Leistungen", liste.Items[6].SubItems[1].Text);
				Assert.Equal("5b", new GuVPosition(u, int.Parse((string)liste.Items[6].Tag)).GuVZeile);
			}
		}

		// The BWA structure window: its tree shows the positions under their parents, tagged
		// with their IDs; deleting a top position deletes its sub-positions and frees their accounts.
		[Fact]
		public void BWAaufbauBaumUndLöschen()
		{
			User u = Einrichten();
			Datenbank.Sql("DELETE FROM bwaaufbau;", Datenbank.Tenant);
			BWAposition erlöse = new BWAposition(0, "Umsatzerlöse");
			BWAposition inland = new BWAposition(erlöse.ID, "Inland");
			new BWAposition(0, "Kosten");
			Datenbank.Sql("UPDATE sachkonto SET BWA=" + inland.ID + " WHERE Nummer=8400;", Datenbank.Tenant);
			using (BWAaufbauSuchPanel panel = new BWAaufbauSuchPanel())
			{
				panel.User = u;
				panel.SucheBeginnen();
				Assert.Equal(2, panel.TreeViewBWA.Nodes.Count);
				Assert.Equal("Umsatzerlöse", panel.TreeViewBWA.Nodes[0].Text);
				Assert.Equal("Inland", panel.TreeViewBWA.Nodes[0].Nodes[0].Text);
				Assert.Equal(inland.ID, panel.TreeViewBWA.Nodes[0].Nodes[0].Tag);
			}

			new BWAposition(u, erlöse.ID).Delete();
			Assert.Equal("Kosten", Wert("SELECT GROUP_CONCAT(aBezeichnung) FROM bwaaufbau"));
			Assert.Equal("0", Wert("SELECT BWA FROM sachkonto WHERE Nummer=8400"));
		}

		// The balance-sheet structure window: the tree of the side it is opened on lists only
		// that side's positions.
		[Fact]
		public void BilanzaufbauBaumEinerSeite()
		{
			User u = Einrichten();
			Datenbank.Sql("DELETE FROM bilanzaufbau;", Datenbank.Tenant);
			new Bilanzposition(0, "Anlagevermögen", BilanzSeite.Aktiva);
			Bilanzposition eigenkapital = new Bilanzposition(0, "Eigenkapital", BilanzSeite.Passiva);
			Bilanzposition gezeichnet = new Bilanzposition(eigenkapital.ID, "Gezeichnetes Kapital", BilanzSeite.Passiva);
			using (BilanzaufbauSuchPanel panel = new BilanzaufbauSuchPanel())
			{
				panel.User = u;
				panel.Seite = BilanzSeite.Passiva;
				panel.SucheBeginnen();
				Assert.Equal(1, panel.TreeViewPassiva.Nodes.Count);
				Assert.Equal("Eigenkapital", panel.TreeViewPassiva.Nodes[0].Text);
				Assert.Equal(gezeichnet.ID, panel.TreeViewPassiva.Nodes[0].Nodes[0].Tag);
				Assert.Equal("Eigenkapital \\ Gezeichnetes Kapital", new Bilanzposition(u, gezeichnet.ID).VollBezeichnung);
			}
		}

		// The VAT return layout window: the annual return's lines are listed under their positions;
		// deleting a line frees the accounts mapped to it.
		[Fact]
		public void UStAufbauPositionenListenUndLöschen()
		{
			User u = Einrichten();
			Datenbank.Sql("DELETE FROM ustpositionen;", Datenbank.Tenant);
			UStPosition zeile = new UStPosition(u, UStPosition.PositionsTyp.Erklärung);
			zeile.Bezeichnung = "Steuerpflichtige Umsätze";
			zeile.Detailliert = "zu 19 %";
			zeile.UstPosition = 3;
			zeile.Zeile = 41;
			zeile.Spalte = 1;
			zeile.Kennzahl = 177;
			zeile.Save();
			Datenbank.Sql("UPDATE sachkonto SET UStEID=" + zeile.ID + " WHERE Nummer=8400;", Datenbank.Tenant);
			using (UStESuchPanel panel = new UStESuchPanel())
			{
				panel.User = u;
				panel.Typ = UStVoranmeldungArt.Jährliche;
				panel.SucheBeginnen();
				Assert.Equal(2, panel.ActiveListView.Items.Count);
				Assert.Equal("Steuerpflichtige Umsätze", panel.ActiveListView.Items[0].SubItems[1].Text);
				Assert.Equal(zeile.ID, panel.ActiveListView.Items[1].Tag);
				panel.Typ = UStVoranmeldungArt.Monatliche;
				panel.SucheBeginnen();
				Assert.Empty(panel.ActiveListView.Items);
			}

			new UStPosition(u, zeile.ID).Delete();
			Assert.Equal("0", Wert("SELECT COUNT(*) FROM ustpositionen"));
			Assert.Equal("0", Wert("SELECT UStEID FROM sachkonto WHERE Nummer=8400"));
		}

		// The VAT return layout window (licensed; made as the tests make licensed windows, then its
		// constructor's steps) as its user makes a line: after Neu and the line's fields entered,
		// Speichern is offered and stores the line, which the list then shows. A second new line
		// whose line number is typed as "6a" is refused: its field shows the note and the line is not
		// saved.
		[Fact]
		public void UStAufbauNeueZeileImFensterSpeichern()
		{
			Einrichten();
			Datenbank.Sql("DELETE FROM ustpositionen;", Datenbank.Tenant);
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(UStAufbauFormular);
			using (UStAufbauFormular f = PPSRessourcenTests.Fenster<UStAufbauFormular>())
			{
				Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
				t.GetField("typ", alle).SetValue(f, UStPosition.PositionsTyp.Voranmeldung);
				t.GetMethod("InitializeComponent", alle).Invoke(f, null);
				UStESuchPanel panel = (UStESuchPanel)feld("ucSuchPanel");
				panel.Typ = UStVoranmeldungArt.Monatliche;
				typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new[] { panel, feld("tcPosition"), true });
				panel.ActiveListView.SelectedIndexChanged += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, t.GetMethod("ListView_SelectedIndexChanged", alle));
				panel.ActiveListView.ItemActivate += delegate { t.GetMethod("Bearbeiten", alle).Invoke(f, null); };
				typeof(FenvitoBaseForm).GetMethod("SetEditable", alle).Invoke(f, new[] { feld("tcPosition"), false });
				f.Show();
				PPSRessourcenTests.Knopf(f, "buNeu");
				((Control)feld("tbPosition")).Text = "2";
				((Control)feld("tbBezeichnung")).Text = "Umsatzsteuer";
				((Control)feld("tbDetailliert")).Text = "Steuer 19 %";
				((Control)feld("tbZeile")).Text = "27";
				((Control)feld("tbSpalte")).Text = "2";
				Assert.True(((ToolBarButton)typeof(FenvitoBaseForm).GetField("buSpeichern", alle).GetValue(f)).Enabled);
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
				Assert.Equal(((UStPosition)feld("position")).ID, panel.ActiveListView.Items[1].Tag);
				PPSRessourcenTests.Knopf(f, "buNeu");
				((Control)feld("tbBezeichnung")).Text = "Vorsteuer";
				((Control)feld("tbZeile")).Text = "6a";
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
				Assert.Equal("2|Umsatzsteuer|Steuer 19 %|27|2|0", Wert("SELECT GROUP_CONCAT(CONCAT_WS('|',UStPosition,aBezeichnung,aDetailliert,UStZeile,UStSpalte,Options)) FROM ustpositionen WHERE aBezeichnung<>''"));
				Assert.Equal("Bitte geben Sie eine gültige Zahl ein.", ((ErrorProvider)typeof(FenvitoTextBox).GetField("error", alle).GetValue(feld("tbZeile"))).GetError((Control)feld("tbZeile")));
			}
		}

		// The set-up window: its settings, the dunning levels and the dunning settings are
		// stored and read back (levels above 3 take the fee of level 3); a moved start of the fiscal
		// year rebuilds the periods of a tenant without bookings, once: a save a month later keeps them.
		[Fact]
		public void FiBuEinrichtungSpeichernUndGeschäftsjahrVerschieben()
		{
			Einrichten();
			// the program's classes it calls (the periods) work on the current login's connection: the same one
			User u = User.Current;
			Datenbank.Sql("DELETE FROM mahnstufe; DELETE FROM mahnweseneinrichtung; DELETE FROM buchung;", Datenbank.Tenant);
			FiBuParameter p = FiBuParameter.GetFibuParameter(u);
			try
			{
				new MahnStufe(u, 4);
				p.SollBesteuerung = false;
				p.MinBetrag = 5m;
				p.KreditlimitJahre = 2;
				p.MahnStufe1.Kulanztage = 7;
				p.MahnStufe1.Save();
				p.MahnStufe3.Gebühr = 10m;
				p.MahnStufe3.Save();
				p.Mahnwesen.ArchivierenAb = 20;
				p.Save();

				BuchungModulTests.FiBuParameterNeuLaden();
				FiBuParameter geladen = FiBuParameter.GetFibuParameter(u);
				Assert.False(geladen.SollBesteuerung);
				Assert.Equal(5m, geladen.MinBetrag);
				Assert.Equal(2, geladen.KreditlimitJahre);
				Assert.Equal(7, geladen.MahnStufe1.Kulanztage);
				Assert.Equal(10m, new MahnStufe(u, 4).Gebühr);
				Assert.Equal(20, geladen.Mahnwesen.ArchivierenAb);

				geladen.DateBeginnJahr = new DateTime(2024, 4, 1);
				geladen.DateEndeJahr = new DateTime(2025, 3, 31);
				geladen.DateBeginnJahrGeändert = true;
				geladen.Save();
				PeriodenAbschlussTests.PeriodenNeuLaden();
				Assert.Equal("04/2024", new BuchungPeriode(u, BPStatus.Aktuell).Bezeichnung);
				Assert.Equal("5|2024", Wert("SELECT CONCAT(Monat,'|',Jahr) FROM buchungsperiode WHERE eStatus=" + BPStatus.Folgeperiode.ID));
				Assert.Equal("2025-03-31", Wert("SELECT DATE_FORMAT(dateEnde,'%Y-%m-%d') FROM geschaeftsjahr"));

				// a month on, a later save of the set-up leaves the periods as they are
				new BuchungPeriode(u, BPStatus.Aktuell).PeriodeAbschliessen();
				geladen.Save();
				PeriodenAbschlussTests.PeriodenNeuLaden();
				Assert.Equal("05/2024", new BuchungPeriode(u, BPStatus.Aktuell).Bezeichnung);
			}
			finally
			{
				BuchungModulTests.FiBuParameterNeuLaden();
				PeriodenAbschlussTests.PeriodenNeuLaden();
			}
		}

		// The import's key for another rate (CreateImportSchlüssel, 031): it takes a free
		// number of its source's kind, for input tax keys 500 and 501 one of 500-999 (not 499), and
		// for output tax keys 1 and 2, numbered on from the null key 0, a free one too.
		[Fact]
		public void ImportSchlüsselBleibtVonSeinerArt()
		{
			User u = Einrichten();
			Datenbank.Sql("INSERT INTO steuerschluessel (Nummer,eSchluesselart,aBezeichnung,fpSteuersatz) VALUES (500,2,'VSt 19 %',19),(501,2,'VSt 7 %',7),(1,1,'USt 19 %',19),(2,1,'USt 7 %',7);",
				Datenbank.Tenant);
			Steuerschlüssel vorsteuer = Steuerschlüssel.CreateImportSchlüssel(Steuerschlüssel.SteuerschlüsselLaden(u, 500).ID, 16m);
			Assert.Equal("2|16.0000", Wert("SELECT CONCAT_WS('|',eSchluesselart,fpSteuersatz) FROM steuerschluessel WHERE SteuerschluesselID=" + vorsteuer.ID));
			Assert.InRange(int.Parse(Wert("SELECT Nummer FROM steuerschluessel WHERE SteuerschluesselID=" + vorsteuer.ID)), 502, 999);
			Steuerschlüssel umsatzsteuer = Steuerschlüssel.CreateImportSchlüssel(Steuerschlüssel.SteuerschlüsselLaden(u, 1).ID, 16m);
			Assert.Equal(SchlüsselArt.Mehrwertsteuer, new Steuerschlüssel(u, umsatzsteuer.ID).Schlüsselart);
		}

		// The set-up window: the credit limit of the default customer's rating is what a new
		// customer's rating starts with (the default supplier's for a supplier). The window (made
		// without its constructor, on its connection) finds both ratings on the shipped default
		// partners and saves the limits entered on them.
		[Fact]
		public void BonitaetNeuerKundeÜbernimmtStandardlimit()
		{
			Einrichten();
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			FiBuEinrichtungDialog f = (FiBuEinrichtungDialog)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(FiBuEinrichtungDialog));
			GC.SuppressFinalize(f);
			typeof(FenvitoBaseForm).GetField("dbConn", alle).SetValue(f, Datenbank.User.Datenbankverbindung);
			System.Reflection.MethodInfo standardBonität = typeof(FiBuEinrichtungDialog).GetMethod("StandardBonität", alle);
			Bonitaet standardKunde = (Bonitaet)standardBonität.Invoke(f, new object[] { 1 });
			standardKunde.Kreditlimit = 5000m;
			standardKunde.Save();
			Bonitaet standardLieferant = (Bonitaet)standardBonität.Invoke(f, new object[] { 2 });
			standardLieferant.Kreditlimit = 800m;
			standardLieferant.Save();

			Assert.Equal(5000m, new Bonitaet(GeschäftspartnerTyp.Kunde).Kreditlimit);
			Assert.Equal(800m, new Bonitaet(GeschäftspartnerTyp.Lieferant).Kreditlimit);
		}
	}
}
