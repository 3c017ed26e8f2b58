using System;
using System.Data;
using System.Reflection;
using Benutzerverwaltung;
using QMModul.Drucken;
using QMModul.OBRAVO;
using QMModul.QDE;
using QMModul.QDE.GUI;
using System.Windows.Forms;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	public class QMModulTests
	{
		private static DB_Connection Db
		{
			get { return Datenbank.User.Datenbankverbindung; }
		}

		/// <summary>A saved inspection plan with one instruction per feature.</summary>
		private static Prüfplan Plan(string bezeichnung, params string[] merkmale)
		{
			User u = Datenbank.User;
			Prüfplan plan = new Prüfplan(false);
			plan.Bezeichnung = bezeichnung;
			foreach (string m in merkmale)
			{
				Prüfanweisung anw = new Prüfanweisung(plan);
				anw.Merkmal = m;
				anw.Einheit = "mm";
				anw.SpUmfang = 10;
				plan.AddAnweisung(anw);
			}
			plan.Save();
			return plan;
		}

		[Fact]
		public void PrüfmittelAnlegenUndNachNummerLaden()
		{
			User u = Datenbank.User;
			Prüfmittel pm = new Prüfmittel();
			pm.Bezeichnung = "Messschieber 150";
			pm.Zeichnungsnummer = "Z-4711";
			pm.Typ = PrüfmittelTyp.Manuell;
			pm.Save();
			pm.LeaveEditMode();

			Prüfmittel geladen = Prüfmittel.Load(pm.Nummer);
			Assert.Equal(pm.ID, geladen.ID);
			Assert.Equal("Messschieber 150", geladen.Bezeichnung);
			Assert.Equal("Z-4711", geladen.Zeichnungsnummer);
			Assert.Equal(PrüfmittelTyp.Manuell, geladen.Typ);
			// A gauge is there once, wherever it is asked for.
			Assert.Equal(1m, geladen.GetMengeInLager(3));
			// The next one draws the next number.
			Assert.Equal((long.Parse(pm.Nummer) + 1).ToString(), new Prüfmittel().Nummer);
			Assert.Throws<FenvitoRecordNotFoundException>(() => Prüfmittel.Load("gibt-es-nicht"));
		}

		/// <summary>
		/// A test equipment's and an inspection order's number is taken once: a second one given it is
		/// refused with its save's message, and each number is stored once.
		/// </summary>
		[Fact]
		public void PrüfnummernVergeben()
		{
			User u = Datenbank.User;
			Prüfmittel pm = new Prüfmittel();
			pm.Save();
			pm.LeaveEditMode();
			Prüfmittel zweites = new Prüfmittel();
			zweites.Nummer = pm.Nummer;
			Assert.Equal("Es existiert bereits ein Prüfmittel mit der Nummer '" + pm.Nummer + "'.", Assert.Throws<ApplicationException>(() => zweites.Save()).Message);
			Prüfauftrag auftrag = new Prüfauftrag();
			auftrag.Save();
			auftrag.LeaveEditmode();
			Prüfauftrag zweiter = new Prüfauftrag();
			zweiter.Nummer = auftrag.Nummer;
			Assert.Equal("Es existiert bereits ein Prüfauftrag mit der Nummer '" + auftrag.Nummer + "'.", Assert.Throws<ApplicationException>(() => zweiter.Save()).Message);
			Assert.Equal("1 1", Db.gettext("SELECT CONCAT_WS(' ', (SELECT COUNT(*) FROM pruefmittel WHERE aNummer=@m), (SELECT COUNT(*) FROM pruefauftrag WHERE aPruefauftragNummer=@a))",
				new Parameter("m", pm.Nummer), new Parameter("a", auftrag.Nummer)));
		}

		[Fact]
		public void PrüfplanMitZweiAnweisungen()
		{
			Prüfplan plan = Plan("Welle 20h6", "Durchmesser", "Länge");
			plan.LeaveEditmode();

			Prüfplan geladen = new Prüfplan(plan.ID);
			Assert.Equal("Welle 20h6", geladen.Bezeichnung);
			Assert.Equal(PrüfplanStatus.Neu, geladen.Status);
			Assert.Equal(1, geladen.Version);
			Assert.Equal(2, geladen.Anweisungen.Count);
			Assert.Equal(1, geladen.Anweisungen[0].Nummer);
			Assert.Equal(2, geladen.Anweisungen[1].Nummer);
			Assert.Equal("Durchmesser", geladen.Anweisungen[0].Merkmal);
			Assert.Equal("Länge", geladen.Anweisungen[1].Merkmal);
		}

		[Fact]
		public void GeladenerPlanOhneEditiermodusWirdNichtGespeichert()
		{
			Prüfplan plan = Plan("Flansch", "Bohrung");
			plan.LeaveEditmode();

			Prüfplan geladen = new Prüfplan(plan.ID);
			geladen.Bezeichnung = "Flansch neu";
			geladen.SetModified();
			Assert.Throws<InvalidOperationException>(() => geladen.Save());
			Assert.Equal("Flansch", new Prüfplan(plan.ID).Bezeichnung);
		}

		[Fact]
		public void EntfernteAnweisungWirdBeimSpeichernGelöscht()
		{
			Prüfplan plan = Plan("Deckel", "Breite", "Höhe");
			plan.RemoveAnweisung(plan.Anweisungen[0]);
			plan.SetModified();
			plan.Save();
			plan.LeaveEditmode();

			Prüfplan geladen = new Prüfplan(plan.ID);
			Assert.Single(geladen.Anweisungen);
			Assert.Equal("Höhe", geladen.Anweisungen[0].Merkmal);
		}

		/// <summary>
		/// An instruction's picture given and saved, then cleared and saved again: the picture
		/// row is deleted.
		/// </summary>
		[Fact]
		public void GelöschtesBildEinerAnweisungWirdEntfernt()
		{
			Prüfplan plan = Plan("Blech 2mm", "Lochbild");
			Prüfanweisung anw = plan.Anweisungen[0];
			anw.Bild = new byte[] { 1, 2, 3 };
			plan.SetModified();
			plan.Save();
			anw.Bild = null;
			plan.SetModified();
			plan.Save();
			plan.LeaveEditmode();

			Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM pruefanw_bild WHERE pruefAnwID=@a", new Parameter("a", anw.ID)));
		}

		/// <summary>
		/// A stored test order loaded, its status changed and saved: the new status is stored.
		/// </summary>
		[Fact]
		public void GeladenerPrüfauftragSpeichertSeinenNeuenStatus()
		{
			User u = Datenbank.User;
			Prüfauftrag auftrag = new Prüfauftrag();
			auftrag.Save();
			auftrag.LeaveEditmode();

			Prüfauftrag geladen = new Prüfauftrag(auftrag.ID);
			geladen.QueryEditmode();
			geladen.Status = PrüfauftragStatus.Freigegeben;
			geladen.Save();
			geladen.LeaveEditmode();
			Assert.Equal(PrüfauftragStatus.Freigegeben, new Prüfauftrag(auftrag.ID).Status);
		}

		/// <summary>
		/// A plan loaded into the plan picker by its ID is the plan the picker gives a test
		/// equipment.
		/// </summary>
		[Fact]
		public void PlanPickerOrdnetDenGeladenenPlanZu()
		{
			Prüfplan plan = Plan("Gehäuse", "Wandstärke");
			plan.LeaveEditmode();
			Prüfmittel pm = new Prüfmittel();
			using (PrüfplanPicker picker = new PrüfplanPicker())
			{
				picker.LoadPlanIntoPicker(plan.ID);
				picker.PrüflingPlanZuordnen(pm);
			}
			Assert.Equal(plan.ID, pm.PrüfplanID);
		}

		[Fact]
		public void PrüfauftragMitAbgelaufenerGültigkeitIstÜberfällig()
		{
			User u = Datenbank.User;
			Prüfauftrag auftrag = new Prüfauftrag();
			auftrag.Bezeichnung = "Wareneingang Lieferung 12";
			auftrag.Typ = PrüfauftragTyp.Wareneingang;
			auftrag.Status = PrüfauftragStatus.Freigegeben;
			auftrag.GültigBis = new FenvitoDate(Db.GetDate().AddDays(-1));
			Prüfanweisung anw = new Prüfanweisung(auftrag.Prüfplan);
			anw.Merkmal = "Oberfläche";
			anw.Attributiv = true;
			anw.SollwertAttr = "kratzfrei";
			auftrag.Prüfplan.AddAnweisung(anw);
			auftrag.Save();
			auftrag.LeaveEditmode();

			Prüfauftrag geladen = new Prüfauftrag(auftrag.ID);
			Assert.Equal(PrüfauftragStatus.Überfällig, geladen.Status);
			Assert.Equal(auftrag.Nummer, geladen.Nummer);
			Assert.Single(geladen.Prüfplan.Anweisungen);

			// The print data: the order with "-" for the missing inspector, one row per instruction.
			PrüfauftragDruck druck = new PrüfauftragDruck(geladen);
			DataRow kopf = druck.Prüfauftrag.Tables[0].Rows[0];
			Assert.Equal("Wareneingang Lieferung 12", kopf["Bezeichnung"]);
			Assert.Equal("-", kopf["Prüfer"]);
			DataRow pos = druck.Positionen.Tables[0].Rows[0];
			Assert.Equal("Oberfläche", pos["Merkmal"]);
			Assert.Equal("attributiv", pos["Prüfart"]);
			Assert.Equal("kratzfrei", pos["Sollwert"]);
			Assert.Equal("-", pos["Einheit"]);
		}

		[Fact]
		public void PrüfauftragInnerhalbDerGültigkeitBehältSeinenStatus()
		{
			User u = Datenbank.User;
			Prüfauftrag auftrag = new Prüfauftrag();
			auftrag.Bezeichnung = "Warenausgang";
			auftrag.Status = PrüfauftragStatus.Aktiv;
			auftrag.GültigBis = new FenvitoDate(Db.GetDate());
			auftrag.Save();
			auftrag.LeaveEditmode();

			Assert.Equal(PrüfauftragStatus.Aktiv, new Prüfauftrag(auftrag.ID).Status);
		}

		[Fact]
		public void StichprobeMitMesswertenUndStatistik()
		{
			Prüfplan plan = Plan("Bolzen", "Durchmesser");
			Prüfanweisung anw = plan.Anweisungen[0];
			Stichprobe sp = new Stichprobe(null, anw);
			Assert.Equal(1, sp.Nummer);
			Datenbank.Sql("DELETE FROM personal WHERE PersID=803; INSERT INTO personal (PersID,Nummer,aName,aVName) SELECT 803," + Datenbank.FreiePersonalnummer + ",'Prüfer','Max' FROM personal;", Datenbank.Tenant);
			sp.Prüfer = new PersonalModul.Personal(803);
			sp.AddMesswert(new Messwert(1, 10m));
			sp.AddMesswert(new Messwert(2, 12m));
			Messwert fehler = new Messwert(3, 14m);
			fehler.Ergebnis = StichprobenErgebnis.Fehler;
			sp.AddMesswert(fehler);
			anw.Stichproben.Add(sp);
			plan.SetModified();
			plan.Save();
			plan.LeaveEditmode();

			Prüfanweisung geladen = new Prüfplan(plan.ID).Anweisungen[0];
			Assert.Single(geladen.Stichproben);
			Stichprobe sp2 = geladen.Stichproben[0];
			Assert.Equal(3, sp2.Messwerte.Count);
			Statistik st = sp2.Statistik;
			Assert.Equal(3, st.AnzahlWerte);
			Assert.Equal(12m, st.Mittelwert);
			Assert.Equal(4m, st.Spannweite);
			Assert.Equal(2m, st.StdAbweichung);
			Assert.Equal(10m, st.Minimum);
			Assert.Equal(14m, st.Maximum);
			Assert.Equal(1, st.Fehler);

			// The print data: the sample with its inspector and counts, one row per value.
			StichprobeDruck druck = new StichprobeDruck(sp2);
			DataRow kopf = druck.Stichproben.Tables[0].Rows[0];
			Assert.Equal("Max Prüfer", kopf["Prüfer"]);
			Assert.Equal(3, kopf["Messwerte"]);
			Assert.Equal(1, kopf["MesswerteNIO"]);
			Assert.Equal(3, druck.Messwerte.Tables[0].Rows.Count);

			// The next sample of the instruction counts on.
			Assert.Equal(2, new Stichprobe(null, geladen).Nummer);
		}

		/// <summary>
		/// The samples window of a test order's instruction (licensed; made as the tests make licensed
		/// windows, then as its constructor makes it, for the order's article and inspector), shown:
		/// Neu makes sample 1 with the order's inspector in its picker, stored with it; Drucken prints
		/// it at once, up to the report kernel, which refuses this host.
		/// </summary>
		[Fact]
		public void NeueStichprobeDrucken()
		{
			Prüfplan plan = Plan("Bolzen", "Länge");
			plan.LeaveEditmode();
			int art = Db.InsertValues_ID("varianten", new Parameter("aArtikelNummer", "QM-85"), new Parameter("aBez", "Bolzen"));
			PersonalModul.Personal prüfer = new PersonalModul.Personal { Name = "Prüfer", Vorname = "Max" };
			prüfer.Save();
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(StichprobenFormular);
			using (StichprobenFormular f = PPSRessourcenTests.Fenster<StichprobenFormular>())
			{
				Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
				t.GetMethod("InitializeComponent", alle).Invoke(f, null);
				t.GetField("prüfling", alle).SetValue(f, ArtikelModul.Artikel.Load(art));
				t.GetField("anweisung", alle).SetValue(f, plan.Anweisungen[0]);
				t.GetField("stdPrüfer", alle).SetValue(f, prüfer);
				t.GetMethod("Init", alle).Invoke(f, null);
				f.Show();

				PPSRessourcenTests.Klicken(f, "buNeu");
				Stichprobe sp = (Stichprobe)feld("aktStichprobe");
				Assert.Equal(prüfer.ID, ((PersonalModul.PersonalPicker)feld("ucPrüfer")).Mitarbeiter?.ID);
				Assert.Equal(prüfer.ID, sp.Prüfer?.ID);
				Assert.StartsWith("The type initializer for 'FormularModul.", FenvitoTests.Hinweis(() => PPSRessourcenTests.Klicken(f, "buDrucken")));
			}
		}

		[Fact]
		public void PrüfmengeAusDemBestandImPrüflager()
		{
			DB_Connection db = Db;
			db.nonquery("UPDATE qmeinrichtung SET prueflagerID=7");
			int art = db.InsertValues_ID("varianten", new Parameter("aArtikelNummer", "QM-45"), new Parameter("aBez", "Scheibe"));
			db.InsertValues("lagerplatz", new Parameter("LagerOrtID", 7), new Parameter("ArtikelID", art), new Parameter("fpMenge", 45m));
			db.InsertValues("lagerplatz", new Parameter("LagerOrtID", 2), new Parameter("ArtikelID", art), new Parameter("fpMenge", 100m));

			Prüfplan plan = Plan("Scheibe", "Dicke");
			plan.LeaveEditmode();
			Stichprobe sp = new Stichprobe(ArtikelModul.Artikel.Load(art), plan.Anweisungen[0]);
			// 10 % of 45 in the inspection store, rounded up.
			Assert.Equal(5, sp.Menge);
		}

		[Fact]
		public void Normalverteilung()
		{
			Assert.Equal(0.39894, StatistikToolKit.NormDist(0, 0, 1, false), 5);
			Assert.Equal(0.24197, StatistikToolKit.NormDist(12, 10, 2, false) * 2, 5);
			// The distribution function: one half at the mean, 0.025 at 1.96 deviations below it.
			Assert.Equal(0.5, StatistikToolKit.NormDist(0, 0, 1, true), 4);
			Assert.Equal(0.025, StatistikToolKit.NormDist(6.08, 10, 2, true), 4);
			Assert.True(double.IsNaN(StatistikToolKit.NormDist(1, 0, 0, false)));
		}

		private static void Eingabe(Form dlg, string feld, string text)
		{
			dlg.Controls.Find(feld, true)[0].Text = text;
		}

		/// <summary>Confirms a shown dialog with OK, as its button does.</summary>
		private static void OK(Form dlg)
		{
			dlg.DialogResult = DialogResult.OK;
			dlg.Close();
		}

		[Fact]
		public void PrüfanweisungImDialogÄndern()
		{
			Prüfplan plan = Plan("Ring", "Innendurchmesser");
			Prüfanweisung anw = plan.Anweisungen[0];
			using (PrüfanweisungAddDlg dlg = new PrüfanweisungAddDlg(anw))
			{
				dlg.Show();
				Assert.Equal("Innendurchmesser", dlg.Controls.Find("tbMerkmal", true)[0].Text);
				Eingabe(dlg, "tbSollwert", "20");
				Eingabe(dlg, "tbUGW", "abc");
				OK(dlg);
				// A field without a number keeps the dialog open and the instruction unchanged.
				Assert.True(dlg.Visible);
				Assert.Equal(0m, anw.Sollwert);

				Eingabe(dlg, "tbUGW", "19");
				Eingabe(dlg, "tbOGW", "21");
				Eingabe(dlg, "tbFrequenz", "stündlich");
				OK(dlg);
				Assert.False(dlg.Visible);
			}
			Assert.Equal(20m, anw.Sollwert);
			Assert.Equal(19m, anw.UGW);
			Assert.Equal(21m, anw.OGW);
			Assert.True(anw.Modified);
			plan.Save();
			plan.LeaveEditmode();
			Prüfanweisung geladen = new Prüfplan(plan.ID).Anweisungen[0];
			Assert.Equal(21m, geladen.OGW);
			Assert.Equal("stündlich", geladen.Frequenz);
		}

		[Fact]
		public void MesswertAußerhalbDerGrenzenIstFehler()
		{
			Prüfplan plan = Plan("Stift", "Länge");
			plan.LeaveEditmode();
			Prüfanweisung anw = plan.Anweisungen[0];
			anw.UGW = 9;
			anw.OGW = 12;
			Messwert mw = new Messwert(1, 10m);
			using (MesswertErfassungDlg dlg = new MesswertErfassungDlg(mw, anw, false))
			{
				dlg.Show();
				Eingabe(dlg, "tbWert", "13");
				OK(dlg);
			}
			Assert.Equal(13m, mw.IstWertVariabel);
			Assert.Equal(StichprobenErgebnis.Fehler, mw.Ergebnis);
			using (MesswertErfassungDlg dlg = new MesswertErfassungDlg(mw, anw, false))
			{
				dlg.Show();
				Eingabe(dlg, "tbWert", "12");
				OK(dlg);
			}
			Assert.Equal(StichprobenErgebnis.OK, mw.Ergebnis);
		}

		[Fact]
		public void KopieEinesPlansZähltDieKopiennummerHoch()
		{
			Prüfplan plan = Plan("Gehäuse", "Wandstärke", "Gewicht");
			plan.LeaveEditmode();
			Prüfauftrag a1 = new Prüfauftrag();
			plan.Copy(a1.Prüfplan);
			Assert.Equal(plan.Nummer, a1.Prüfplan.Nummer);
			Assert.Equal(1, a1.Prüfplan.KopienNummer);
			Assert.Equal(2, a1.Prüfplan.Anweisungen.Count);
			a1.Save();
			a1.LeaveEditmode();

			Prüfauftrag a2 = new Prüfauftrag();
			plan.Copy(a2.Prüfplan);
			Assert.Equal(2, a2.Prüfplan.KopienNummer);
			// The plan's number still finds the plan itself, not a copy.
			Assert.Equal(plan.ID, Prüfplan.Load(plan.Nummer).ID);
		}

		[Fact]
		public void PlanInVerwendungBeiPrüfmittel()
		{
			Prüfplan plan = Plan("Lehre", "Maß");
			plan.LeaveEditmode();
			System.Collections.IList treffer = new System.Collections.ArrayList();
			Assert.False(plan.IsInVerwendung(ref treffer));

			Prüfmittel pm = new Prüfmittel();
			pm.Bezeichnung = "Grenzlehrdorn";
			pm.PrüfplanID = plan.ID;
			pm.Save();
			pm.LeaveEditMode();
			Assert.True(plan.IsInVerwendung(ref treffer));
			Assert.Equal(new[] { "Prüfmittel", pm.Nummer, "Grenzlehrdorn" }, (string[])treffer[0]);
		}

		/// <summary>
		/// The test order's edit window, made as the tests make licensed windows, then its constructor's
		/// steps in their order, shown.
		/// </summary>
		private static PrüfauftragEditForm AuftragsFenster(Prüfauftrag auftrag)
		{
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(PrüfauftragEditForm);
			PrüfauftragEditForm f = PPSRessourcenTests.Fenster<PrüfauftragEditForm>();
			Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
			Action<string, object> setzen = (name, wert) => t.GetField(name, alle).SetValue(f, wert);
			setzen("isLoading", true);
			t.GetMethod("InitializeComponent", alle).Invoke(f, null);
			typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new[] { null, feld("tcPrüfauftragEdit"), false });
			((ToolBarButton)feld("buDrucken")).Visible = true;
			setzen("cmBuNeu", new ContextMenu());
			setzen("miPrüfanweisung", new MenuItem("Prüfanweisung"));
			((ContextMenu)feld("cmBuNeu")).MenuItems.Add((MenuItem)feld("miPrüfanweisung"));
			setzen("buPrüfen", new ToolBarButton("Prüfen"));
			((ToolBar)feld("toolBar")).Buttons.Insert(1, (ToolBarButton)feld("buPrüfen"));
			setzen("buÜbernehmen", new ToolBarButton("Übernehmen"));
			((ToolBar)feld("toolBar")).Buttons.Insert(2, (ToolBarButton)feld("buÜbernehmen"));
			((ToolBarButton)feld("buVerwerfen")).Visible = false;
			((ComboBox)feld("cobStatus")).Items.AddRange(Enum.GetNames(typeof(PrüfauftragStatus)));
			setzen("aktPrüfauftrag", auftrag);
			((ComboBox)feld("cobTyp")).Items.AddRange(Enum.GetNames(typeof(PrüfauftragTyp)));
			((ComboBox)feld("cobTyp")).SelectedItem = PrüfauftragTyp.Wareneingang.ToString();
			((TextBox)feld("tbPpmRate")).Text = "0";
			((PrüfanweisungListView)feld("lvPrüfanweisungen")).FillListView(auftrag.Prüfplan);
			t.GetMethod("MaskenLaden", alle).Invoke(f, null);
			t.GetMethod("RegisterModifiedHandler", alle).Invoke(f, null);
			t.GetMethod("UpdateButtons", alle).Invoke(f, null);
			setzen("isLoading", false);
			f.Show();
			return f;
		}

		/// <summary>
		/// A new incoming-goods test order in its edit window, made as a licensed window is
		/// made, then its constructor's steps, shown; article QM-77 (released inspection plan "Welle" with "Rauheit")
		/// typed in the article field and left once: the plan picker shows its plan and the order lists its
		/// instruction.
		/// </summary>
		[Fact]
		public void ArtikelBringtSeinenPrüfplanBeimErstenVerlassen()
		{
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(PrüfauftragEditForm);
			Prüfplan plan = Plan("Welle", "Rauheit");
			plan.Status = PrüfplanStatus.Freigegeben;
			plan.SetModified();
			plan.Save();
			plan.LeaveEditmode();
			Db.InsertValues_ID("varianten", new Parameter("aArtikelNummer", "QM-77"), new Parameter("aBez", "Welle"), new Parameter("pruefplanID", plan.ID));
			Prüfauftrag auftrag = new Prüfauftrag();
			using (PrüfauftragEditForm f = AuftragsFenster(auftrag))
			{
				Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
				PrüfanweisungListView liste = (PrüfanweisungListView)feld("lvPrüfanweisungen");

				FenvitoTests.Eintippen((Control)feld("ucArtikel"), "QM-77", DialogResult.OK);
				Assert.Equal(plan.ID, ((PrüfplanPicker)feld("ucPrüfplan")).Prüfplan?.ID);
				Assert.Equal("Rauheit", Assert.Single(auftrag.Prüfplan.Anweisungen).Merkmal);
				Assert.Single(liste.Items);
			}
		}

		/// <summary>
		/// A new test order in its edit window, article QM-78 typed, Speichern: the order
		/// is stored, and reloading its mask marks nothing changed again (Speichern greyed), so Beenden asks
		/// nothing.
		/// </summary>
		[Fact]
		public void NachDemSpeichernFragtBeendenNichts()
		{
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			int art = Db.InsertValues_ID("varianten", new Parameter("aArtikelNummer", "QM-78"), new Parameter("aBez", "Flansch"));
			Prüfauftrag auftrag = new Prüfauftrag();
			using (PrüfauftragEditForm f = AuftragsFenster(auftrag))
			{
				FenvitoTests.Eintippen((Control)typeof(PrüfauftragEditForm).GetField("ucArtikel", alle).GetValue(f), "QM-78", DialogResult.OK);
				PPSRessourcenTests.Klicken(f, "buSpeichern");
				Assert.Equal(art.ToString(), Db.gettext("SELECT prueflingID FROM pruefauftrag WHERE pruefauftragID=@a", new Parameter("a", auftrag.ID)));
				Assert.False(((ToolBarButton)typeof(FenvitoBaseForm).GetField("buSpeichern", alle).GetValue(f)).Enabled);
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Klicken(f, "buBeenden")));
			}
		}

		/// <summary>
		/// A new test order in its edit window, its name typed, Speichern, more typed,
		/// Speichern again: both saves are stored (the first no longer leaves the order's lock), and the
		/// window leaves the lock as it closes.
		/// </summary>
		[Fact]
		public void ZweimalSpeichernImSelbenFenster()
		{
			User u = Datenbank.User;
			Prüfauftrag auftrag = new Prüfauftrag();
			using (PrüfauftragEditForm f = AuftragsFenster(auftrag))
			{
				TextBox bezeichnung = (TextBox)typeof(PrüfauftragEditForm).GetField("tbBezeichnung", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
				bezeichnung.Text = "Wareneingang";
				PPSRessourcenTests.Klicken(f, "buSpeichern");
				bezeichnung.Text += " Flansche";
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Klicken(f, "buSpeichern")));
				Assert.Equal("Wareneingang Flansche 2", Db.gettext("SELECT CONCAT_WS(' ', aBezeichnung, vers) FROM pruefauftrag WHERE pruefauftragID=@a", new Parameter("a", auftrag.ID)));
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Klicken(f, "buBeenden")));
				Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM datensatzsperre WHERE aTabelle='Pruefauftrag' AND DatensatzID=@a", new Parameter("a", auftrag.ID)));
			}
		}

		/// <summary>
		/// The test plan's edit window, made as the tests make licensed windows, then its constructor's
		/// steps in their order, shown.
		/// </summary>
		private static PrüfplanEditFormular PlanFenster(Prüfplan plan)
		{
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(PrüfplanEditFormular);
			PrüfplanEditFormular f = PPSRessourcenTests.Fenster<PrüfplanEditFormular>();
			Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
			Action<string, object> setzen = (name, wert) => t.GetField(name, alle).SetValue(f, wert);
			t.GetMethod("InitializeComponent", alle).Invoke(f, null);
			typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new[] { null, feld("tcPrüfplanEdit"), false });
			setzen("cmBuNeu", new ContextMenu());
			setzen("miPrüfanweisung", new MenuItem("Prüfanweisung"));
			((ContextMenu)feld("cmBuNeu")).MenuItems.Add((MenuItem)feld("miPrüfanweisung"));
			setzen("buÜbernehmen", new ToolBarButton("Übernehmen"));
			((ToolBar)feld("toolBar")).Buttons.Insert(2, (ToolBarButton)feld("buÜbernehmen"));
			setzen("aktPrüfplan", plan);
			f.Text = "Prüfplan " + plan.Nummer;
			((ComboBox)feld("cobStatus")).Items.AddRange(Enum.GetNames(typeof(PrüfplanStatus)));
			((TextBox)feld("tbPpmRate")).Text = "0";
			((ToolBarButton)feld("buVerwerfen")).Visible = false;
			t.GetMethod("MaskenLaden", alle).Invoke(f, null);
			t.GetMethod("RegisterModifiedHandler", alle).Invoke(f, null);
			t.GetMethod("UpdateButtons", alle).Invoke(f, null);
			f.Show();
			return f;
		}

		/// <summary>
		/// A new test plan in its edit window, its name typed, Speichern, more typed, Speichern
		/// again: both saves are stored (the first no longer leaves the plan's lock), and the window leaves
		/// the lock as it closes.
		/// </summary>
		[Fact]
		public void PlanZweimalSpeichernImSelbenFenster()
		{
			User u = Datenbank.User;
			Prüfplan plan = new Prüfplan(false);
			using (PrüfplanEditFormular f = PlanFenster(plan))
			{
				TextBox bezeichnung = (TextBox)typeof(PrüfplanEditFormular).GetField("tbBezeichnung", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
				bezeichnung.Text = "Nabe";
				PPSRessourcenTests.Klicken(f, "buSpeichern");
				bezeichnung.Text += " 40H7";
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Klicken(f, "buSpeichern")));
				Assert.Equal("Nabe 40H7 2", Db.gettext("SELECT CONCAT_WS(' ', aBezeichnung, vers) FROM pruefplan WHERE pruefplanID=@a", new Parameter("a", plan.ID)));
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Klicken(f, "buBeenden")));
				Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM datensatzsperre WHERE aTabelle='Pruefplan' AND DatensatzID=@a", new Parameter("a", plan.ID)));
			}
		}

		[Fact]
		public void PlanSucheZeigtDenPlanOhneSeineKopien()
		{
			Prüfplan plan = Plan("Achse 4711", "Rundlauf");
			plan.LeaveEditmode();
			Prüfauftrag auftrag = new Prüfauftrag();
			plan.Copy(auftrag.Prüfplan);
			auftrag.Save();
			auftrag.LeaveEditmode();

			using (PrüfplanSuchPanel panel = new PrüfplanSuchPanel())
			{
				panel.User = Datenbank.User;
				panel.VorauswahlSetzen(plan.Nummer);
				panel.SucheBeginnen();
				Assert.Single(panel.ActiveListView.Items);
				Assert.Equal(plan.ID, panel.ActiveListView.Items[0].Tag);
			}
		}

		/// <summary>The extended test equipment search with the same number in both range fields lists that one.</summary>
		[Fact]
		public void PrüfmittelSucheImNummernbereich()
		{
			User u = Datenbank.User;
			Prüfmittel pm = new Prüfmittel();
			pm.Save();
			pm.LeaveEditMode();
			Prüfmittel nächstes = new Prüfmittel();
			nächstes.Save();
			nächstes.LeaveEditMode();

			using (PrüfmittelSuchPanel panel = new PrüfmittelSuchPanel())
			{
				panel.User = u;
				panel.Extended = true;
				foreach (string feld in new[] { "tbNummerVon", "tbNummerBis" })
					((TextBox)typeof(PrüfmittelSuchPanel).GetField(feld, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel)).Text = pm.Nummer;
				panel.SucheBeginnen();
				Assert.Single(panel.ActiveListView.Items);
				Assert.Equal(pm.ID, panel.ActiveListView.Items[0].Tag);
			}
		}
	}
}
