using System;
using System.Collections;
using System.Linq;
using Betriebskalender;
using Betriebskalender.EinsatzPlanung;
using Betriebskalender.SchichtModell;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	public class BetriebskalenderTests
	{
		private static DB_Connection Db
		{
			get { return Datenbank.User.Datenbankverbindung; }
		}

		/// <summary>
		/// A new shift model with one rota cell is saved with its ModellAufbau row; a second new
		/// model given its number is refused with the model's message, and the number is stored once.
		/// </summary>
		[Fact]
		public void SchichtmodellAnlegen()
		{
			DB_Connection db = Db;
			SchichtModell m = new SchichtModell();
			m.Bezeichnung = "F/S";
			m.WoAnzahl = 1;
			m.Status = Status.Aktiv;
			m.ArrInsert.Add(new SchichtWoche { woNummer = 1, woTag = 1, schichtID = 2 });
			m.Save();
			Assert.Equal("1", db.gettext("SELECT COUNT(*) FROM ModellAufbau WHERE SchichtModellID=@id AND WochenNummer=1 AND WochenTag=1 AND SchichtID=2",
				new Parameter("id", m.ID)));
			Assert.Equal("F/S", db.gettext("SELECT aBezeichnung FROM SchichtModell WHERE SchichtModellID=@id", new Parameter("id", m.ID)));
			Assert.Equal("F/S", new SchichtModell(m.ID).Bezeichnung);

			SchichtModell zweites = new SchichtModell();
			zweites.Nummer = m.Nummer;
			zweites.Status = Status.Aktiv;
			Assert.StartsWith("Das SchichtModell ist bereits vergeben!", Assert.Throws<ApplicationException>(() => zweites.Save()).Message);
			zweites.Reject();
			Assert.Equal("1", db.gettext("SELECT COUNT(*) FROM SchichtModell WHERE aModellNummer=@n", new Parameter("n", m.Nummer)));
		}

		/// <summary>
		/// In the shift-model window: the standard model (1), loaded as picking it in the list loads
		/// it (SchichtModellListView_SelectedIndexChanged: the model, then MaskenLaden), shows its number
		/// and creation date.
		/// </summary>
		[Fact]
		public void StandardSchichtmodellImFenster()
		{
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			Type t = typeof(SchichtModellFormular);
			using (SchichtModellFormular f = PPSRessourcenTests.Fenster<SchichtModellFormular>())
			{
				t.GetMethod("InitializeComponent", alle).Invoke(f, null);
				t.GetField("aktSchichtmodell", alle).SetValue(f, new SchichtModell(1));
				t.GetMethod("MaskenLaden", alle).Invoke(f, null);
				Assert.Equal("1 " + Convert.ToDateTime(Db.gettext("SELECT dateErstelltAm FROM SchichtModell WHERE SchichtModellID=1")).Date,
					((FenvitoTextBox)t.GetField("tbSchichtModellnummer", alle).GetValue(f)).Text + " " + ((FenvitoDatePicker)t.GetField("dateAngelegtAm", alle).GetValue(f)).Value.Date);
			}
		}

		/// <summary>
		/// Picking the next model in the shift-model window empties the mask first
		/// (KeinSchichtModellAusgewaehlt, LeereMaskeLaden(this)): the standard model shown as the
		/// list's handler shows it, its shift box filled, the emptying shows no notice.
		/// </summary>
		[Fact]
		public void NächstesSchichtmodellOhneHinweis()
		{
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			Type t = typeof(SchichtModellFormular);
			using (SchichtModellFormular f = PPSRessourcenTests.Fenster<SchichtModellFormular>())
			{
				t.GetMethod("InitializeComponent", alle).Invoke(f, null);
				t.GetField("aktSchichtmodell", alle).SetValue(f, new SchichtModell(1));
				t.GetMethod("MaskenLaden", alle).Invoke(f, null);
				t.GetMethod("cbSchichtAusfuellung", alle).Invoke(f, new object[] { false });
				Assert.Null(FenvitoTests.Hinweis(() => t.GetMethod("KeinSchichtModellAusgewaehlt", alle).Invoke(f, null)));
			}
		}

		/// <summary>
		/// The shift-model window made as its constructor makes it and shown: on its
		/// page the structure box lies above the box with status and remark, both inside the page,
		/// and the remark inside its box.
		/// </summary>
		[Fact]
		public void SchichtmodellFensterZeigtStatusUndBemerkung()
		{
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			using (SchichtModellFormular f = SchichtmodellFenster())
			{
				Func<string, System.Windows.Forms.Control> feld = name => (System.Windows.Forms.Control)typeof(SchichtModellFormular).GetField(name, alle).GetValue(f);
				System.Windows.Forms.Control seite = feld("tabPageSchichtModell"), aufbau = feld("groupBox2"), historie = feld("groupBox1"), bemerkung = feld("rtbBemerkung");
				Assert.True(seite.ClientRectangle.Contains(aufbau.Bounds) && seite.ClientRectangle.Contains(historie.Bounds) && aufbau.Bottom <= historie.Top,
					aufbau.Bounds + " " + historie.Bounds + " in " + seite.ClientSize);
				Assert.True(historie.ClientRectangle.Contains(bemerkung.Bounds), bemerkung.Bounds + " in " + historie.ClientSize);
			}
		}

		/// <summary>
		/// In the shown shift-model window two models made one after
		/// the other with Neu, each with its number, name, rota cells clicked with the mouse, status and
		/// remark, and Speichern: the second Neu too shows one empty week (Umfang 1), not the first
		/// model's, and each model is stored with its own rota.
		/// </summary>
		[Fact]
		public void ZweiSchichtmodelleNacheinanderMitAufbau()
		{
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			using (SchichtModellFormular f = SchichtmodellFenster())
			{
				Func<string, object> feld = name => typeof(SchichtModellFormular).GetField(name, alle).GetValue(f);
				SchichtListView aufbau = (SchichtListView)feld("lvSchichtAufbau");
				foreach (int[] tage in new[] { new[] { 1, 2, 3, 4, 5 }, new[] { 1, 2, 3 } })
				{
					Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buNeu")));
					Assert.Equal("1||||||| Umfang 1", string.Join(" ", aufbau.Items.Cast<System.Windows.Forms.ListViewItem>().Select(z => string.Join("|",
						z.SubItems.Cast<System.Windows.Forms.ListViewItem.ListViewSubItem>().Select(s => s.Text)))) + " Umfang " + ((System.Windows.Forms.Control)feld("numUmfang")).Text);
					string nummer = "I64-" + tage.Length;
					((FenvitoTextBox)feld("tbSchichtModellnummer")).Text = nummer;
					((FenvitoTextBox)feld("tbBezeichnung")).Text = "Schicht " + nummer;
					foreach (int tag in tage)
						PPSRessourcenTests.MausKlick(aufbau, 0, aufbau.Columns.Cast<System.Windows.Forms.ColumnHeader>().Take(tag).Sum(c => c.Width) + aufbau.Columns[tag].Width / 2, false);
					((FenvitoComboBox)feld("cobStatus")).SelectedItem = Status.Planung;
					((FenvitoRichTextBox)feld("rtbBemerkung")).Text = "Bemerkung " + nummer;
					Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
					Assert.Equal("1|" + string.Join(",", tage), Db.gettext("SELECT CONCAT(m.WoAnzahl,'|',GROUP_CONCAT(a.WochenTag ORDER BY a.WochenTag)) FROM SchichtModell m "
						+ "JOIN ModellAufbau a ON a.SchichtModellID=m.SchichtModellID AND a.WochenNummer=1 AND a.SchichtID=1 WHERE m.aModellNummer=@n GROUP BY m.SchichtModellID", new Parameter("n", nummer)));
				}
			}
		}

		/// <summary>The shift-model window (licensed), made as its constructor makes it, shown.</summary>
		private static SchichtModellFormular SchichtmodellFenster()
		{
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			Type t = typeof(SchichtModellFormular);
			SchichtModellFormular f = PPSRessourcenTests.Fenster<SchichtModellFormular>();
			Func<string, object> feld = name => (t.GetField(name, alle) ?? typeof(FenvitoBaseForm).GetField(name, alle)).GetValue(f);
			Action<string, object[]> aufruf = (name, args) => (t.GetMethod(name, alle) ?? typeof(FenvitoBaseForm).GetMethod(name, alle)).Invoke(f, args);
			t.GetField("arrSchichtAufbauLoad", alle).SetValue(f, new ArrayList());
			aufruf("InitializeComponent", null);
			((SchichtListView)feld("lvSchichtAufbau")).SetEmbeddingForm(f);
			SchichtModellSuchPanel suche = (SchichtModellSuchPanel)feld("schichtModellSuchPanel1");
			typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(System.Windows.Forms.TabControl), typeof(bool) }, null).Invoke(f, new[] { suche, feld("tabControl1"), false });
			suche.VorauswahlSetzen(null);
			aufruf("CbStatusAusfuellen", null);
			aufruf("LeereMaskeLaden", new[] { feld("tabControl1") });
			aufruf("UpdateButtons", null);
			aufruf("Editiermodus", new object[] { false });
			f.ChangedHandlerInstallieren((System.Windows.Forms.Control)feld("tabControl1"));
			suche.SchichtModellListView.SelectedIndexChanged += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, t.GetMethod("SchichtModellListView_SelectedIndexChanged", alle));
			suche.SchichtModellListView.ItemActivate += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, t.GetMethod("SchichtModellListView_ItemActivate", alle));
			f.Show();
			return f;
		}

		/// <summary>
		/// The shift-planning window (made as below): a machine saved in the machine window (the
		/// standard model from today on) after a tool (so its resource header has another number than
		/// the machine), with a maintenance reported for today; "Maschinen" ticked, then its name
		/// searched: the day view lists the machine with the standard shift ("0") on a weekday, none
		/// at the weekend, and the maintenance.
		/// </summary>
		[Fact]
		public void EinsatzplanungZeigtMaschine()
		{
			DateTime heute = Db.GetDateTime().Date;
			new PPS.Ressourcen.Werkzeug().Save();
			PPS.Ressourcen.Maschine m = PPSRessourcenTests.MaschineImFenster("Bohrwerk 7", null);
			PPS.Ressourcen.Meldung.SaveNewMeldung(m.RessourcenHeaderID, Datenbank.User.ID, heute.AddHours(6), heute.AddHours(18), "Spindel", PPS.Enumerations.MeldungsTyp.Wartung);
			using (EinsatzPlanungFormular f = EinsatzplanungFenster())
			{
				TimeTableControl plan = (TimeTableControl)Feld(f, "ucEinsatzPlan");
				PPSRessourcenTests.Anklicken((System.Windows.Forms.Control)Feld(f, "cbMaschine"));
				f.tbSuche.Text = "Bohrwerk 7";
				System.Windows.Forms.ListViewItem zeile = Assert.Single(plan.LVTag.Items.Cast<System.Windows.Forms.ListViewItem>());
				bool wochenende = plan.AktDate.DayOfWeek == DayOfWeek.Saturday || plan.AktDate.DayOfWeek == DayOfWeek.Sunday;
				Assert.Equal("Bohrwerk 7|" + (wochenende ? "" : "0"), zeile.Text + "|" + zeile.SubItems[1].Text);
				Assert.Equal("Wartung", zeile.SubItems[2].Text);
			}
		}

		/// <summary>
		/// An employee saved by the program (entry and standard model from today on)
		/// with a holiday next week; in the shift-planning window "Mitarbeiter" ticked and his name
		/// searched, the plan moved in its day field to next Tuesday shows that day, its calendar week
		/// and month, the standard shift ("0") and "Urlaub"; moved to yesterday, no shift and "nicht
		/// beschäftigt".
		/// </summary>
		[Fact]
		public void EinsatzplanungAndererTag()
		{
			PersonalModul.Personal p = PersonalModulTests.Neu("Planbar94");
			DateTime heute = Db.GetDateTime().Date, dienstag = heute.AddDays(8 - ((int)heute.DayOfWeek + 6) % 7);
			PersonalModul.Urlaub urlaub = new PersonalModul.Urlaub(p);
			urlaub.DateVon = new FenvitoDate(dienstag.AddDays(-1));
			urlaub.DateBis = new FenvitoDate(dienstag.AddDays(3));
			urlaub.urlaubsart = "Urlaub";
			urlaub.Save();
			using (EinsatzPlanungFormular f = EinsatzplanungFenster())
			{
				TimeTableControl plan = (TimeTableControl)Feld(f, "ucEinsatzPlan");
				Func<string, object> kopf = name => typeof(TimeTableControl).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(plan);
				PPSRessourcenTests.Anklicken((System.Windows.Forms.Control)Feld(f, "cbMitarbeiter"));
				f.tbSuche.Text = "Planbar94";
				foreach (DateTime tag in new[] { dienstag, heute.AddDays(-1) })
				{
					((System.Windows.Forms.DateTimePicker)kopf("dtpTag")).Value = tag;
					System.Windows.Forms.ListViewItem zeile = Assert.Single(plan.LVTag.Items.Cast<System.Windows.Forms.ListViewItem>());
					Assert.Equal(tag.ToString("D") + "|KW " + System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(tag, System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday)
						+ "|" + tag.ToString("MMMM yyyy") + "|" + (tag == dienstag ? "0|Urlaub" : "|nicht beschäftigt"),
						((System.Windows.Forms.Control)kopf("dtpTag")).Text + "|" + ((System.Windows.Forms.Control)kopf("lbKW")).Text + "|" + ((System.Windows.Forms.Control)kopf("lbMonat")).Text
						+ "|" + zeile.SubItems[1].Text + "|" + zeile.SubItems[2].Text);
				}
			}
		}

		/// <summary>
		/// The shift-planning window (licensed), made as the tests make licensed windows, its
		/// constructor's steps run, shown.
		/// </summary>
		private static EinsatzPlanungFormular EinsatzplanungFenster()
		{
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			Type t = typeof(EinsatzPlanungFormular);
			EinsatzPlanungFormular f = PPSRessourcenTests.Fenster<EinsatzPlanungFormular>();
			Action<string, object[]> aufruf = (name, args) => (t.GetMethod(name, alle) ?? typeof(FenvitoBaseForm).GetMethod(name, alle)).Invoke(f, args);
			aufruf("InitializeComponent", null);
			typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(System.Windows.Forms.TabControl), typeof(bool) }, null).Invoke(f, new[] { null, Feld(f, "tabControl1"), false });
			WindowsControlLibrary.SpecialControls.StrukturenPicker typ = (WindowsControlLibrary.SpecialControls.StrukturenPicker)Feld(f, "ucTypVon");
			typ.StrukturTyp = WindowsControlLibrary.SpecialControls.StrukturTyp.Betriebsmittel;
			typ.User = Datenbank.User;
			foreach (string knopf in new[] { "buAbbrechen", "buOK", "buErweitern" })
				((System.Windows.Forms.Button)Feld(f, knopf)).Visible = false;
			TimeTableControl plan = (TimeTableControl)Feld(f, "ucEinsatzPlan");
			plan.AktDate = Db.GetDateTime();
			aufruf("LeereMaskeLaden", new[] { Feld(f, "tabControl1") });
			aufruf("UpdateButtons", null);
			aufruf("Editiermodus", new object[] { true });
			f.ChangedHandlerInstallieren((System.Windows.Forms.Control)Feld(f, "tabControl1"));
			aufruf("MaskenLaden", null);
			plan.LVTag.ContextMenu.MenuItems.Add("Farbe auswählen", (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, t.GetMethod("miFarbe_Click", alle)));
			f.Show();
			return f;
		}

		/// <summary>A field of the shift-planning window or its base form.</summary>
		private static object Feld(EinsatzPlanungFormular f, string name)
		{
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			return (typeof(EinsatzPlanungFormular).GetField(name, alle) ?? typeof(FenvitoBaseForm).GetField(name, alle)).GetValue(f);
		}

		/// <summary>A new shift-model entry closes the open one the day before it starts.</summary>
		[Fact]
		public void SchichtmodellZuordnen()
		{
			DB_Connection db = Db;
			db.InsertValues("SchichtModell", new Parameter("SchichtModellID", 405), new Parameter("WoAnzahl", 1));
			db.InsertValues("SchichtModellHistorySet", new Parameter("SchichtModellHistorySetID", 400), new Parameter("SchichtModellSetID", 410),
				new Parameter("SchichtModellID", 405), new Parameter("Eintrittsdatum", new DateTime(2024, 1, 1)));
			Betriebskalender.SchichtModell.SchichtModellHistorySet h = new Betriebskalender.SchichtModell.SchichtModellHistorySet();
			h.Eintrittsdatum = new FenvitoDate(new DateTime(2024, 3, 1));
			h.AktSchichtModell = new SchichtModell(405);
			h.AnfangsschichtID = 2;
			h.SchichtModellHistorySetSave(410);
			Assert.Equal(new DateTime(2024, 2, 29), Convert.ToDateTime(db.gettext("SELECT Austrittsdatum FROM SchichtModellHistorySet WHERE SchichtModellHistorySetID=400")));
			Assert.Equal("1", db.gettext("SELECT COUNT(*) FROM SchichtModellHistorySet WHERE SchichtModellSetID=410 AND Eintrittsdatum='2024-03-01' AND Austrittsdatum IS NULL"));
		}

		/// <summary>A yearly holiday and one based on it three days later, in another year.</summary>
		[Fact]
		public void BenutzerdefinierteFeiertage()
		{
			DB_Connection db = Db;
			db.InsertValues("feiertage", new Parameter("FeiertagID", 501), new Parameter("BLandID", 51), new Parameter("aFeiertage", "Tag der Arbeit"),
				new Parameter("dateFeiertag", new DateTime(2000, 5, 1)), new Parameter("bJaehrlich", 1), new Parameter("bBenutzerdef", 1));
			db.InsertValues("feiertage", new Parameter("FeiertagID", 502), new Parameter("BLandID", 51), new Parameter("aFeiertage", "Brückentag"),
				new Parameter("dateFeiertag", new DateTime(2000, 5, 4)), new Parameter("bJaehrlich", 1), new Parameter("bBenutzerdef", 1),
				new Parameter("bbasiertauf", 1), new Parameter("basiertFeiertagID", 501), new Parameter("Tage", 3));
			ArrayList tage = BenutzerdefinierterFeiertag.GetBenutzerdefinierterFeiertage(2024, 51);
			Assert.Equal(2, tage.Count);
			System.Collections.Generic.List<DateTime> daten = new System.Collections.Generic.List<DateTime>();
			foreach (BenutzerdefinierterFeiertag t in tage)
				daten.Add(t.GetDatum(2024));
			Assert.Contains(new DateTime(2024, 5, 1), daten);
			Assert.Contains(new DateTime(2024, 5, 4), daten);
			// Its base deleted (as the company calendar window deletes it), the other holiday is
			// still listed, on its own date.
			BenutzerdefinierterFeiertag.GetBenutzerdefinierterFeiertag(501, 2024).Delete();
			Assert.Equal(new DateTime(2024, 5, 4), Assert.IsType<BenutzerdefinierterFeiertag>(Assert.Single(BenutzerdefinierterFeiertag.GetBenutzerdefinierterFeiertage(2024, 51))).GetDatum(2024));
		}

		/// <summary>A holiday based on a movable one follows Easter of the year asked.</summary>
		[Fact]
		public void FeiertagNachOstern()
		{
			Db.InsertValues("feiertage", new Parameter("FeiertagID", 503), new Parameter("BLandID", 52), new Parameter("aFeiertage", "Pfingstdienstag"),
				new Parameter("dateFeiertag", new DateTime(2000, 6, 13)), new Parameter("bJaehrlich", 1), new Parameter("bBenutzerdef", 1),
				new Parameter("bbasiertauf", 1), new Parameter("basiertBeweglFeiertagID", 6), new Parameter("Tage", 1));
			BenutzerdefinierterFeiertag t = (BenutzerdefinierterFeiertag)BenutzerdefinierterFeiertag.GetBenutzerdefinierterFeiertage(2024, 52)[0];
			Assert.Equal(new DateTime(2024, 5, 21), t.GetDatum(2024));
			Assert.True(Feiertage.IsFeiertag(new DateTime(2024, 3, 29), 52));
		}

		/// <summary>
		/// The company calendar window's job (Betriebskalendarformular): a holiday added for the state
		/// chosen by name has its row at once and is saved with its date; one added after it and
		/// based on it a day later follows it into the year shown, and the calendar counts both; a
		/// holiday can't be based on itself; one added and discarded leaves no row, one deleted is
		/// gone.
		/// </summary>
		[Fact]
		public void FeiertageImBetriebskalenderPflegen()
		{
			DB_Connection db = Db;
			BenutzerdefinierterFeiertag fest = new BenutzerdefinierterFeiertag(Datenbank.User, "Bayern");
			fest.InsertNew();
			fest.Bezeichnung = "Betriebsfest";
			fest.Datum = new DateTime(2024, 8, 2);
			fest.Save();
			BenutzerdefinierterFeiertag danach = new BenutzerdefinierterFeiertag(Datenbank.User, "Bayern");
			danach.InsertNew();
			danach.Bezeichnung = "Aufräumtag";
			danach.Basiertauf = true;
			Assert.True(danach.SetzeBezug(fest, 1));
			danach.Save();
			Assert.False(fest.SetzeBezug(fest, 1));
			BenutzerdefinierterFeiertag verworfen = new BenutzerdefinierterFeiertag(Datenbank.User, "Bayern");
			verworfen.InsertNew();
			verworfen.Reject();
			Assert.Equal("2", db.gettext("SELECT COUNT(*) FROM feiertage WHERE BLandID=9 AND bBenutzerdef=1"));

			System.Collections.Generic.List<string> liste = new System.Collections.Generic.List<string>();
			foreach (BenutzerdefinierterFeiertag t in BenutzerdefinierterFeiertag.GetBenutzerdefinierterFeiertage(2025, 9))
				liste.Add(t.GetDatum(2025).ToString("MM-dd ") + t.Bezeichnung);
			liste.Sort();
			Assert.Equal(new[] { "08-02 Betriebsfest", "08-03 Aufräumtag" }, liste.ToArray());
			Betriebskalender.Betriebskalender.Betriebskalendar.ResetFeiertagsCache();
			Assert.Equal(new object[] { new DateTime(2025, 8, 2), new DateTime(2025, 8, 3) },
				Betriebskalender.Betriebskalender.Betriebskalendar.FeiertageList(new DateTime(2025, 8, 1), new DateTime(2025, 8, 4), 9).ToArray());

			danach.Delete();
			Assert.Equal("1", db.gettext("SELECT COUNT(*) FROM feiertage WHERE BLandID=9"));
		}

		/// <summary>
		/// A holiday can't be based on one that is based on it: the reference is refused and the
		/// other holiday keeps its base (it was cut in the database while the refusal was missed).
		/// </summary>
		[Fact]
		public void RingbezugAbgelehnt()
		{
			DB_Connection db = Db;
			db.InsertValues("feiertage", new Parameter("FeiertagID", 504), new Parameter("BLandID", 55), new Parameter("aFeiertage", "Jubiläum"),
				new Parameter("dateFeiertag", new DateTime(2024, 9, 9)), new Parameter("bBenutzerdef", 1));
			db.InsertValues("feiertage", new Parameter("FeiertagID", 505), new Parameter("BLandID", 55), new Parameter("aFeiertage", "Nachfeier"),
				new Parameter("dateFeiertag", new DateTime(2024, 9, 10)), new Parameter("bBenutzerdef", 1),
				new Parameter("bbasiertauf", 1), new Parameter("basiertFeiertagID", 504), new Parameter("Tage", 1));
			BenutzerdefinierterFeiertag jubiläum = BenutzerdefinierterFeiertag.GetBenutzerdefinierterFeiertag(504, 2024);
			Assert.False(jubiläum.SetzeBezug(BenutzerdefinierterFeiertag.GetBenutzerdefinierterFeiertag(505, 2024), 1));
			Assert.Equal(0, jubiläum.BasiertFeiertagID);
			Assert.Equal("1 504", db.gettext("SELECT CONCAT_WS(' ', bbasiertauf, basiertFeiertagID) FROM feiertage WHERE FeiertagID=505"));
		}

		/// <summary>A holiday of the employee is handed to PPS under his resource header, to the end of its last day.</summary>
		[Fact]
		public void AbwesenheitenFuerPPS()
		{
			DB_Connection db = Db;
			db.InsertValues("urlaub", new Parameter("PersID", 602), new Parameter("dateVon", new DateTime(2024, 3, 4)), new Parameter("dateBis", new DateTime(2024, 3, 8)));
			db.InsertValues("arbeitskraft", new Parameter("ArbeitskraftID", 607), new Parameter("PersID", 602));
			db.InsertValues("ressourcenheader", new Parameter("RessourcenHeaderID", 670), new Parameter("TypID", 4), new Parameter("RessourcenID", 607));
			ArrayList liste = Abwesenheit.GetAbwesenheit_AK(new ArrayList { 602 }, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31));
			Abwesenheit a = Assert.IsType<Abwesenheit>(Assert.Single(liste));
			Assert.Equal(670, a.RessourcenHeaderID);
			Assert.Same(AbwesenheitsTyp.Urlaub, a.AbwesenheitArt);
			Assert.Equal(new DateTime(2024, 3, 8, 23, 59, 59), a.AbwZeitBis);
		}
			/// <summary>
		/// An employee (PersID 820) working model 820 from 2024-01-01: a one-week rota with shift
		/// 820 (08:00–16:30, break 12:00–12:30) Monday to Friday.
		/// </summary>
		private static void Frühschicht()
		{
			DB_Connection db = Db;
			if (db.gettext("SELECT COUNT(*) FROM SchichtModell WHERE SchichtModellID=820") != "0")
				return;
			db.InsertValues("Betriebskalender", new Parameter("BetriebskalendarID", 820), new Parameter("aBezeichnung", "Frühschicht"),
				new Parameter("dateVon", new DateTime(2000, 1, 1, 8, 0, 0)), new Parameter("dateBis", new DateTime(2000, 1, 1, 16, 30, 0)),
				new Parameter("datePauseVon", new DateTime(2000, 1, 1, 12, 0, 0)), new Parameter("datePauseBis", new DateTime(2000, 1, 1, 12, 30, 0)),
				new Parameter("1_Arbeitstag", 1), new Parameter("2_Arbeitstag", 1), new Parameter("3_Arbeitstag", 1), new Parameter("4_Arbeitstag", 1),
				new Parameter("5_Arbeitstag", 1));
			db.InsertValues("SchichtModell", new Parameter("SchichtModellID", 820), new Parameter("aBezeichnung", "Früh"), new Parameter("WoAnzahl", 1));
			for (int tag = 1; tag <= 5; tag++)
				db.InsertValues("ModellAufbau", new Parameter("SchichtModellID", 820), new Parameter("WochenNummer", 1), new Parameter("WochenTag", tag),
					new Parameter("SchichtID", 820));
			db.InsertValues("SchichtModellHistorySet", new Parameter("SchichtModellHistorySetID", 820), new Parameter("SchichtModellSetID", 820),
				new Parameter("SchichtModellID", 820), new Parameter("Eintrittsdatum", new DateTime(2024, 1, 1)), new Parameter("AnfangsschichtID", 820));
			db.InsertValues("personal", new Parameter("PersID", 820), new Parameter("Nummer", 820), new Parameter("aName", "Einsatzplan"), new Parameter("aVName", "Eva"),
				new Parameter("SchichtModellSetID", 820), new Parameter("bMitarbeiternochaktiv", 1));
		}

		/// <summary>Through the company calendar: a week's target time and working days, breaks taken off.</summary>
		[Fact]
		public void SollzeitAusSchichtmodell()
		{
			Frühschicht();
			int[] kapazität = Betriebskalender.Betriebskalender.Betriebskalendar.KapazitaetZeitraum(new DateTime(2024, 3, 4), new DateTime(2024, 3, 10), 820, true);
			Assert.Equal(5 * 480, kapazität[0]);
			Assert.Equal(5 * 30, kapazität[1]);
			Assert.Equal(5, Betriebskalender.Betriebskalender.Betriebskalendar.AnzahlArbeitstageImZeitraum(new DateTime(2024, 3, 4), new DateTime(2024, 3, 10), 820));
		}

		/// <summary>The deployment plan shows the employee's rota (five days of shift "F") and colours his history row.</summary>
		[Fact]
		public void Einsatzplan()
		{
			Frühschicht();
			ArrayList gruppen = new EinsatzplanungListe().AbfrageBeginnen("Einsatzplan", "Mitarbeiter", 0, "");
			ArrayList gruppe = Assert.IsType<ArrayList>(Assert.Single(gruppen));
			Assert.Equal(5, gruppe.Count);
			foreach (EinsatzplanungObj o in gruppe)
				Assert.Equal("F", o.SchichtBezeichnung);
			Assert.NotEqual("0", Db.gettext("SELECT Color FROM SchichtModellHistorySet WHERE SchichtModellHistorySetID=820"));
		}

		/// <summary>
		/// A shift model an employee's history row uses is refused deleting ("in use") and kept
		/// with its rota; a model no one uses is deleted with its rota.
		/// </summary>
		[Fact]
		public void SchichtmodellLoeschen()
		{
			DB_Connection db = Db;
			foreach (int id in new int[] { 406, 407 })
			{
				db.InsertValues("SchichtModell", new Parameter("SchichtModellID", id), new Parameter("aBezeichnung", "Modell " + id), new Parameter("WoAnzahl", 1));
				db.InsertValues("ModellAufbau", new Parameter("SchichtModellID", id), new Parameter("WochenNummer", 1), new Parameter("WochenTag", 1), new Parameter("SchichtID", 2));
			}
			db.InsertValues("SchichtModellHistorySet", new Parameter("SchichtModellSetID", 406), new Parameter("SchichtModellID", 406),
				new Parameter("Eintrittsdatum", new DateTime(2024, 1, 1)));
			ApplicationException ex = Assert.Throws<ApplicationException>(() => new SchichtModell(406).Delete());
			Assert.Equal("Das Schichtmodell wird verwendet und kann nicht gelöscht werden!", ex.Message);
			Assert.Equal("1 1", db.gettext("SELECT CONCAT_WS(' ', COUNT(DISTINCT m.SchichtModellID), COUNT(a.ModellAufbauID)) FROM SchichtModell m JOIN ModellAufbau a ON a.SchichtModellID=m.SchichtModellID WHERE m.SchichtModellID=406"));
			new SchichtModell(407).Delete();
			Assert.Equal("0 0", db.gettext("SELECT CONCAT_WS(' ', (SELECT COUNT(*) FROM SchichtModell WHERE SchichtModellID=407), (SELECT COUNT(*) FROM ModellAufbau WHERE SchichtModellID=407))"));
		}
	}
}
