using System;
using System.Data;
using System.Linq;
using System.Reflection;
using Benutzerverwaltung;
using PPS;
using PPS.Enumerations;
using PPS.Ressourcen;
using PPS.Ressourcen.Pool;
using PPS.Ressourcen.Maschinen.Maschinenstundensatzrechnung;
using PPS.Stammdaten;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	public class PPSRessourcenTests
	{
		/// <summary>
		/// Machine hour rate, composed in the order of the form's TextboxZuweisung:
		/// 220 days × (1.5 h setup + 6 h processing) = 1650 h; imputed fixed cost 11.80 €/h
		/// plus 5 kWh × 0.25 € energy → 13.05 €/h processing rate, 0.2175 €/min.
		/// </summary>
		[Fact]
		public void MaschinenstundensatzBearbeitung()
		{
			decimal rüsten = MaschinenstundensatzrechnungFormeln.GetRüstzeit(220, 1.5M);
			decimal bearbeiten = MaschinenstundensatzrechnungFormeln.GetBearbeitungszeit(220, 6);
			decimal nutzung = MaschinenstundensatzrechnungFormeln.GetNutzungszeit(rüsten, bearbeiten);
			decimal fix = MaschinenstundensatzrechnungFormeln.GetSummeKalkulatorisch(
				MaschinenstundensatzrechnungFormeln.GetAbschreibungKalkulatorisch(100000, 10000, 8, nutzung),
				MaschinenstundensatzrechnungFormeln.GetZinskostenKalkulatorisch(100000, 6, nutzung),
				MaschinenstundensatzrechnungFormeln.GetInstandhaltungskosten(3300, nutzung),
				MaschinenstundensatzrechnungFormeln.GetRaumkosten(20, 8, nutzung),
				MaschinenstundensatzrechnungFormeln.GetSonstigeKostenFixeKosten(0, nutzung));
			decimal variabel = MaschinenstundensatzrechnungFormeln.GetVariableKostenBearbeitungszeit(
				MaschinenstundensatzrechnungFormeln.GetEnergiekostenBearbeitungszeit(5, 0.25M), 0);
			decimal stundensatz = MaschinenstundensatzrechnungFormeln.GetMaschinenstundensatzBearbeitungszeitKalkulatorisch(fix, variabel);

			Assert.Equal(1650M, nutzung);
			Assert.Equal(13.05M, Math.Round(stundensatz, 4));
			Assert.Equal(0.2175M, Math.Round(MaschinenstundensatzrechnungFormeln.GetMaschinenminutensatzBearbeitungszeitKalkulatorisch(stundensatz), 4));
		}

		/// <summary>
		/// The machine hour rate in its dialog: a machine running 220 days of 6 h that draws 5 kWh while processing,
		/// at the tenant's energy price of 0.25 € per kWh, has energy costs of 1.25 €/h.
		/// </summary>
		[Fact]
		public void MaschinenstundensatzMitEnergiepreisDesMandanten()
		{
			User u = Datenbank.User;
			Db.nonquery("UPDATE mandant SET fpEnergieTarif=0.25");
			Maschine m = new Maschine();
			m.LaufzeitTageProJahr = new WertEinheit(220, m.LaufzeitTageProJahr.AktEinheit);
			m.BearbeitenStundenProTag = new WertEinheit(6, m.BearbeitenStundenProTag.AktEinheit);
			m.StromBearbeiten = 5;

			using (MaschinenstundensatzrechnungFormular dlg = new MaschinenstundensatzrechnungFormular(new MaschinenstundensatzrechnungDaten(m)))
				Assert.Equal(1.25m, ((DecimalTextBox)typeof(MaschinenstundensatzrechnungFormular).GetField("tbEnergiekostenBearbeitungszeitVariableKosten", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg)).Value);
		}

		/// <summary>
		/// From the machine window: "Drehbank 14" made there (Neu, Speichern) with 220 days a year of 1,5 h setup and 6 h
		/// processing, upkeep of 3300 € a year and other costs of 3 € an hour of setup; Bearbeiten, MKSR: the dialog names its
		/// two rate kinds, "Kalkulatorisch" picked; OK as it opens hands the imputed minute rates it shows (setup 5 €/h,
		/// processing 2 €/h) to the machine, which Speichern stores (as the window shows them, with the tenant's decimals of
		/// unit prices).
		/// </summary>
		[Fact]
		public void MaschinenstundensatzImFensterÜbernehmen()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			string arten = null;
			decimal rüsten = 0, bearbeiten = 0;
			Maschine m;
			using (MaschinenFormular f = MaschinenFenster())
			{
				Func<string, object> feld = name => typeof(MaschinenFormular).GetField(name, alle).GetValue(f);
				typeof(MaschinenFormular).GetMethod("Neu", alle).Invoke(f, null);
				((System.Windows.Forms.TextBox)feld("tbBezeichnung")).Text = "Drehbank 14";
				UntertypWählen(feld("ucUnterTyp"), "Maschine");
				((EinheitenControl)feld("ucBenutzungZeitJahr")).Wert = 220m;
				((EinheitenControl)feld("ucRüstzeitProTag")).Wert = 1.5m;
				((EinheitenControl)feld("ucBearbeitungszeitProTag")).Wert = 6m;
				((DecimalTextBox)feld("dtbInstandKostenProJahr")).Value = 3300m;
				((DecimalTextBox)feld("dtbSonstkostenProStundeRüsten")).Value = 3m;
				Knopf(f, "buSpeichern");
				m = (Maschine)feld("aktMaschine");
				Knopf(f, "buBearbeiten");
				FenvitoTests.MitAntwort(d => d is MaschinenstundensatzrechnungFormular && d.DialogResult == System.Windows.Forms.DialogResult.None, d =>
				{
					Func<string, object> dfeld = name => typeof(MaschinenstundensatzrechnungFormular).GetField(name, alle).GetValue(d);
					System.Windows.Forms.RadioButton k = (System.Windows.Forms.RadioButton)dfeld("raKalkulatorisch"), b = (System.Windows.Forms.RadioButton)dfeld("raBilanziell");
					arten = k.Text + "=" + k.Checked + "|" + b.Text + "=" + b.Checked;
					rüsten = ((DecimalTextBox)dfeld("tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz")).Value;
					bearbeiten = ((DecimalTextBox)dfeld("tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz")).Value;
					((System.Windows.Forms.Button)typeof(FenvitoDialog).GetProperty("OkButton", alle).GetValue(d)).PerformClick();
				}, () => typeof(MaschinenFormular).GetMethod("OnToolbarButtonClick", alle).Invoke(f, new object[] {
					new System.Windows.Forms.ToolBarButtonClickEventArgs((System.Windows.Forms.ToolBarButton)feld("buMSSR")) }));
				Knopf(f, "buSpeichern");
			}

			Assert.Equal("Kalkulatorisch=True|Bilanziell=False", arten);
			Assert.Equal(5m / 60, rüsten, 4);
			Assert.Equal(2m / 60, bearbeiten, 4);
			// the machine window shows (and so keeps) the rates with the tenant's decimals of unit prices
			int nks = FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS;
			Maschine gespeichert = new Maschine(m.ID);
			Assert.Equal(Math.Round(rüsten, nks), gespeichert.Kostenobjekt.KostenTA);
			Assert.Equal(Math.Round(bearbeiten, nks), gespeichert.Kostenobjekt.KostenTSMasch);
		}

		[Fact]
		public void MaschinenstundensatzSchrottwertÜberWiederbeschaffungWirdAbgewiesen()
		{
			Assert.Throws<ArgumentException>(() => MaschinenstundensatzrechnungFormeln.GetAbschreibungKalkulatorisch(1000, 2000, 8, 1650));
		}

		[Fact]
		public void MaschinenstundensatzOhneNutzungszeitWirdAbgewiesen()
		{
			Assert.Throws<ArgumentException>(() => MaschinenstundensatzrechnungFormeln.GetNutzungszeit(0, 0));
		}

		/// <summary>
		/// Capacity load (Kapazitätressourcenauslastung): the machine with shift 1 (Mon–Fri
		/// 07:00–15:30, 30 minutes off as a deviation) booked Monday 2027-01-04 06:00–18:00 for
		/// position 10 of order 4711: its week (picker on Wednesday) has seven rows; Monday's gives
		/// the order, 510 shift minutes booked of a day capacity of 510 (100 %), total 480.
		/// </summary>
		[Fact]
		public void KapazitätsauslastungDerWoche()
		{
			User u = Datenbank.User;
			Maschine m = PPSKapazitaetsplanungTests.MaschineMitSchicht();
			Belegen(m, new DateTime(2027, 1, 4, 6, 0, 0), new DateTime(2027, 1, 4, 18, 0, 0));
			FenvitoDatePicker picker = new FenvitoDatePicker();
			picker.Value = new DateTime(2027, 1, 6);

			System.Collections.ArrayList woche = new PPS.Ressourcen.Kapazitätsübersicht.Kapazitätressourcenauslastung().InitKapazitätressourcenauslastung(m, picker);

			Assert.Equal(7, woche.Count);
			PPS.Ressourcen.Kapazitätsübersicht.Kapazitätswerte montag = (PPS.Ressourcen.Kapazitätsübersicht.Kapazitätswerte)woche[0];
			Assert.Equal(4711, montag.FertigungsauftragsNr);
			Assert.Equal("Drehen", montag.Arbeitsgangbezeichnung);
			Assert.Equal(new DateTime(2027, 1, 4, 7, 0, 0), montag.Schichtbeginn);
			Assert.Equal(510, montag.TeilTagesAuslastungsMinuten);
			Assert.Equal(100, montag.Prozentanteil);
			Assert.Equal(480, montag.GesamtKapa);
		}

		/// <summary>
		/// Up to the data handed to the report (the kernel's host check refuses the preview):
		/// the machine with shift 1 and its Monday 2027-01-04 06:00–18:00 booking of order 4711
		/// gives for January's load (report 13/3/1) the weeks 53, 1–4, 31 days and one operation
		/// row "LA4711" Drehen 510 min; its route card (report 13/4/1, the refusal then shown in a
		/// message box) is one row "Maschine" with barcode "10:" + machine ID.
		/// </summary>
		[Fact]
		public void KapazitätsauslastungDesMonatsUndLaufkarteAnDenBericht()
		{
			User u = Datenbank.User;
			Maschine m = PPSKapazitaetsplanungTests.MaschineMitSchicht();
			Db.nonquery("UPDATE RessourcenHeader SET aBezeichnung='Drehbank 1' WHERE RessourcenHeaderID=" + m.RessourcenHeaderID);
			Belegen(m, new DateTime(2027, 1, 4, 6, 0, 0), new DateTime(2027, 1, 4, 18, 0, 0));
			BindingFlags privat = BindingFlags.NonPublic | BindingFlags.Instance;

			PPS.Ressourcen.Kapazitätsübersicht.Kapazitätressourcenauslastung last = new PPS.Ressourcen.Kapazitätsübersicht.Kapazitätressourcenauslastung();
			Assert.Throws<TypeInitializationException>(() => last.InitKapazitätMonatauslastung(m, new FenvitoDate(new DateTime(2027, 1, 13))));
			object kap = last.GetType().GetField("kapDataset", privat).GetValue(last);
			DataSet monat = (DataSet)kap.GetType().GetField("ds", privat).GetValue(kap);
			Assert.Equal(new[] { 53, 1, 2, 3, 4 }, monat.Tables["dtMoWoübersicht"].Rows.Cast<DataRow>().Select(r => (int)r["KW"]));
			Assert.Equal(31, monat.Tables["dtWoTagesWerte"].Rows.Count);
			DataRow zeile = Assert.Single(monat.Tables["dtDetailWerte"].Rows.Cast<DataRow>());
			Assert.Equal("LA4711|Drehen|510|4", zeile["FaNr"] + "|" + zeile["ArbeitsgangBezeichnung"] + "|" + zeile["Teilauslastung"] + "|" + zeile["akt_TagID"]);

			PPS.Ressourcen.RessLaufkarten.RessourcenLoad karten = new PPS.Ressourcen.RessLaufkarten.RessourcenLoad();
			MitMeldung(() => karten.InitRessTypMaschinen(m.Nummer, m.Nummer));
			DataRow karte = Assert.Single(((DataSet)karten.GetType().GetField("ds", privat).GetValue(karten)).Tables["dtRessÜbersicht"].Rows.Cast<DataRow>());
			Assert.Equal(m.Nummer + "|Maschine|Drehbank 1|10:" + m.ID, karte["RessNummer"] + "|" + karte["RessArt"] + "|" + karte["RessBezeichnung"] + "|" + karte["RessBarcode"]);
		}

		/// <summary>
		/// Month load of new machines: two machines saved as the machine window saves them
		/// (their first history row names the standard shift model 1 from today, starting with
		/// shift 1) show each day of next month: a working day (Monday to Friday) of the standard
		/// shift 07:00–15:30 has 510 minutes, Saturday and Sunday none.
		/// </summary>
		[Fact]
		public void MonatsauslastungNeuerMaschinen()
		{
			User u = Datenbank.User;
			DateTime monat = Db.GetDate().AddMonths(1);
			monat = new DateTime(monat.Year, monat.Month, 1);
			BindingFlags privat = BindingFlags.NonPublic | BindingFlags.Instance;
			int[] erwartet = Enumerable.Range(0, DateTime.DaysInMonth(monat.Year, monat.Month))
				.Select(t => monat.AddDays(t).DayOfWeek == DayOfWeek.Saturday || monat.AddDays(t).DayOfWeek == DayOfWeek.Sunday ? 0 : 510).ToArray();

			foreach (string name in new[] { "Fräse 1", "Fräse 2" })
			{
				Maschine m = MaschineImFenster(name, null);

				PPS.Ressourcen.Kapazitätsübersicht.Kapazitätressourcenauslastung last = new PPS.Ressourcen.Kapazitätsübersicht.Kapazitätressourcenauslastung();
				Assert.Throws<TypeInitializationException>(() => last.InitKapazitätMonatauslastung(new Maschine(m.ID), new FenvitoDate(monat)));
				object kap = last.GetType().GetField("kapDataset", privat).GetValue(last);
				DataSet tage = (DataSet)kap.GetType().GetField("ds", privat).GetValue(kap);
				Assert.Equal(erwartet, tage.Tables["dtWoTagesWerte"].Rows.Cast<DataRow>().Select(r => (int)r["SollTagesKapa"]));
			}
		}

		/// <summary>
		/// Capacity load: bookings only partly in Monday's shift (07:00–15:30) count their
		/// part of it: 06:00–11:00 gives 240 minutes (47 %), 13:00–14:00 gives 60 (11 %).
		/// </summary>
		[Fact]
		public void KapazitätsauslastungZähltNurDenTeilInDerSchicht()
		{
			User u = Datenbank.User;
			Maschine m = PPSKapazitaetsplanungTests.MaschineMitSchicht();
			Belegen(m, new DateTime(2027, 1, 4, 6, 0, 0), new DateTime(2027, 1, 4, 11, 0, 0));
			Belegen(m, new DateTime(2027, 1, 4, 13, 0, 0), new DateTime(2027, 1, 4, 14, 0, 0));
			FenvitoDatePicker picker = new FenvitoDatePicker();
			picker.Value = new DateTime(2027, 1, 4);

			System.Collections.ArrayList woche = new PPS.Ressourcen.Kapazitätsübersicht.Kapazitätressourcenauslastung().InitKapazitätressourcenauslastung(m, picker);

			Assert.Equal(new[] { "240|47", "60|11" }, woche.Cast<PPS.Ressourcen.Kapazitätsübersicht.Kapazitätswerte>()
				.Where(k => k.TeilTagesAuslastungsMinuten != 0).Select(k => k.TeilTagesAuslastungsMinuten + "|" + k.Prozentanteil));
		}

		/// <summary>
		/// Capacity load: the picker on Sunday 2027-01-10 shows the week it ends (Monday 2027-01-04 on), and a
		/// booking exactly Monday's shift (07:00–15:30) counts once: 510 minutes (100 %).
		/// </summary>
		[Fact]
		public void KapazitätsauslastungAmSonntagMitSchichtgenauerBelegung()
		{
			User u = Datenbank.User;
			Maschine m = PPSKapazitaetsplanungTests.MaschineMitSchicht();
			Belegen(m, new DateTime(2027, 1, 4, 7, 0, 0), new DateTime(2027, 1, 4, 15, 30, 0));
			FenvitoDatePicker picker = new FenvitoDatePicker();
			picker.Value = new DateTime(2027, 1, 10);

			System.Collections.ArrayList woche = new PPS.Ressourcen.Kapazitätsübersicht.Kapazitätressourcenauslastung().InitKapazitätressourcenauslastung(m, picker);

			Assert.Equal(new[] { "510|100" }, woche.Cast<PPS.Ressourcen.Kapazitätsübersicht.Kapazitätswerte>()
				.Where(k => k.Schichtbeginn.Date == new DateTime(2027, 1, 4)).Select(k => k.TeilTagesAuslastungsMinuten + "|" + k.Prozentanteil));
		}

		/// <summary>A booking of the machine by position 10 ("Drehen") of order 4711.</summary>
		private static void Belegen(Maschine m, DateTime von, DateTime bis)
		{
			int ag = Db.InsertValues_ID("Arbeitsgang", new Parameter("aBezeichnung", "Drehen"));
			int pos = Db.InsertValues_ID("techPosition", new Parameter("KomponentID", ag));
			int auftrag = Db.InsertValues_ID("fertigungsauftrag", new Parameter("aAuftragNummer", 4711));
			int rb = Db.InsertValues_ID("ressourcenbelegung", new Parameter("FeAuID", auftrag), new Parameter("PosID", pos),
				new Parameter("datevon", von), new Parameter("datebis", bis));
			Db.InsertValues_ID("ressourcenzuordnung", new Parameter("ressourcenBelegungsID", rb), new Parameter("ressourcenHeaderID", m.RessourcenHeaderID));
		}

		/// <summary>Runs the action; a message box it shows meanwhile is closed.</summary>
		private static void MitMeldung(Action aktion)
		{
			FenvitoTests.MitAntwort(f => f.GetType().FullName.Contains("MessageBox"), f => f.Close(), aktion);
		}

		private static DB_Connection Db
		{
			get { return Datenbank.User.Datenbankverbindung; }
		}

		/// <summary>
		/// Employee persID ("Muster", first name vorname) with a free personnel number
		/// (Datenbank.FreiePersonalnummer), which it returns.
		/// </summary>
		internal static string Mitarbeiter(int persID, string vorname)
		{
			string nummer = Db.gettext("SELECT " + Datenbank.FreiePersonalnummer + " FROM personal");
			Db.nonquery("INSERT INTO personal (PersID, Nummer, aName, aVName) VALUES (@p, @n, 'Muster', @v)",
				new Parameter("p", persID), new Parameter("n", nummer), new Parameter("v", vorname));
			return nummer;
		}

		/// <summary>
		/// In the machine window: a new machine ("Neu") gets its header (TypID Maschine, the next
		/// number), its detail and maintenance rows and its shift history (model 1 from today).
		/// Named, its sub-type picked in the mask's list and the work area "Dreherei" entered by its
		/// number, the window's Speichern saves it; reloaded it has type and sub-type Maschine (3) and
		/// the work area. (Saving reads the status again through capacity planning's
		/// RessourcenChecker: no booking now, Frei.)
		/// </summary>
		[Fact]
		public void MaschineAnlegen()
		{
			User u = Datenbank.User;
			Werkbereich dreherei = new Werkbereich();
			dreherei.Bezeichnung = "Dreherei";
			dreherei.Save();
			Maschine m = MaschineImFenster("Drehbank 1", feld => ((OrganisationseinheitPicker)feld("ucWerkbereich")).OrganisationseinheitNummer = dreherei.Nummer);

			Maschine geladen = new Maschine(m.ID);
			Assert.Equal("3|3|Drehbank 1|" + dreherei.Bezeichnung, geladen.Typ.StrukturID + "|" + geladen.UnterTyp.StrukturID + "|" + geladen.Bezeichnung + "|" + geladen.Werkbereich.Bezeichnung);
			Assert.Equal(m.Nummer + "|" + m.ID + "|" + RessourcenStatus.Frei.ID, Db.gettext("SELECT CONCAT(aNummer,'|',RessourcenID,'|',eStatus) FROM RessourcenHeader WHERE RessourcenHeaderID=@h", new Parameter("h", m.RessourcenHeaderID)));
			Assert.Equal("1", Db.gettext("SELECT SchichtModellID FROM SchichtModellHistorySet WHERE SchichtModellSetID=@s AND DATE(Eintrittsdatum)=CURDATE()", new Parameter("s", m.SchichtModellSetID)));
			Assert.Equal(long.Parse(m.Nummer) + 1, long.Parse(new Maschine().Nummer));
		}

		/// <summary>
		/// The machine window (licensed) made without its constructors: what its base's constructor
		/// gives it, then its own set-up (InitForm, InitAuftrag) as its constructor calls it.
		/// </summary>
		private static MaschinenFormular MaschinenFenster()
		{
			MaschinenFormular f = Fenster<MaschinenFormular>();
			typeof(MaschinenFormular).GetMethod("InitForm", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { false, false, null });
			typeof(MaschinenFormular).GetMethod("InitAuftrag", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, null);
			return f;
		}

		/// <summary>
		/// A machine made in the machine window as its user makes it: "Neu", the name entered, the
		/// sub-type "Maschine" picked in the mask's list, what eingeben enters in the mask (by field
		/// name), saved by the window's Speichern.
		/// </summary>
		internal static Maschine MaschineImFenster(string bezeichnung, Action<Func<string, object>> eingeben)
		{
			using (MaschinenFormular f = MaschinenFenster())
				return NeueMaschineImFenster(f, bezeichnung, eingeben);
		}

		private static Maschine NeueMaschineImFenster(MaschinenFormular f, string bezeichnung, Action<Func<string, object>> eingeben)
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Func<string, object> feld = name => typeof(MaschinenFormular).GetField(name, alle).GetValue(f);
			typeof(MaschinenFormular).GetMethod("Neu", alle).Invoke(f, null);
			((System.Windows.Forms.TextBox)feld("tbBezeichnung")).Text = bezeichnung;
			UntertypWählen(feld("ucUnterTyp"), "Maschine");
			if (eingeben != null)
				eingeben(feld);
			ImFensterSpeichern(f);
			return (Maschine)feld("aktMaschine");
		}

		/// <summary>The node of the given name picked in the list of a sub-type picker of a mask.</summary>
		private static void UntertypWählen(object picker, string name)
		{
			System.Windows.Forms.ComboBox liste = ((System.Windows.Forms.Control)picker).Controls.OfType<System.Windows.Forms.ComboBox>().Single();
			typeof(System.Windows.Forms.ComboBox).GetMethod("OnDropDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(liste, new object[] { EventArgs.Empty });
			liste.SelectedItem = liste.Items.Cast<object>().Single(s => s.ToString() == name);
		}

		/// <summary>
		/// The machine picked in the shown machine window's search list (searched again): the old
		/// row's deselection, then the new row's selection, each through the list's handler.
		/// </summary>
		private static Maschine MaschineLadenImFenster(MaschinenFormular f, int id)
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			f.Show();
			SuchPanel suche = (SuchPanel)typeof(MaschinenFormular).GetField("maschinenSuchPanel1", alle).GetValue(f);
			suche.SucheBeginnen();
			suche.ActiveListView.SelectedItems.Clear();
			suche.ActiveListView.Items.Cast<System.Windows.Forms.ListViewItem>().Single(i => (int)i.Tag == id).Selected = true;
			return (Maschine)typeof(MaschinenFormular).GetField("aktMaschine", alle).GetValue(f);
		}

		/// <summary>
		/// The machine window fills its mask with edit mode off: a machine loaded as its list loads
		/// it is not changed, so moving on in the list or copying it asks nothing.
		/// </summary>
		[Fact]
		public void GeladeneMaschineIstUnverändert()
		{
			Maschine m = MaschineImFenster("Drehbank 5", null);
			using (MaschinenFormular f = MaschinenFenster())
				Assert.False(MaschineLadenImFenster(f, m.ID).Modified);
		}

		/// <summary>
		/// The machine window: "Drehbank 8" (sub-type Maschine) and then "Drehbank 9" (none) made
		/// there, it shows the first and the second again as its list loads them (leaving a machine
		/// leaves its edit lock, so the one made last can be edited again); edited and saved, the
		/// second is renamed and keeps no sub-type (0).
		/// </summary>
		[Fact]
		public void MaschinenImFensterWechselnUndSpeichern()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Func<MaschinenFormular, string, object> feld = (f, name) => typeof(MaschinenFormular).GetField(name, alle).GetValue(f);
			using (MaschinenFormular f = MaschinenFenster())
			{
				Maschine a = NeueMaschineImFenster(f, "Drehbank 8", null);
				typeof(MaschinenFormular).GetMethod("Neu", alle).Invoke(f, null);
				((System.Windows.Forms.TextBox)feld(f, "tbBezeichnung")).Text = "Drehbank 9";
				ImFensterSpeichern(f);
				Maschine b = (Maschine)feld(f, "aktMaschine");
				MaschineLadenImFenster(f, a.ID);
				MaschineLadenImFenster(f, b.ID);
				typeof(MaschinenFormular).GetMethod("Bearbeiten", alle).Invoke(f, null);
				((System.Windows.Forms.TextBox)feld(f, "tbBezeichnung")).Text = "Bohrwerk";
				ImFensterSpeichern(f);
				Assert.Equal("Bohrwerk|0", Db.gettext("SELECT CONCAT(h.aBezeichnung,'|',m.UnterTypID) FROM Maschine m JOIN RessourcenHeader h ON h.RessourcenHeaderID=m.RessourcenHeaderID WHERE m.MaschinenID=@m", new Parameter("m", b.ID)));
			}
		}

		/// <summary>
		/// The machine window: a machine made there, picked again in its list and
		/// Bearbeiten: in its shift-model list model 1 is added from Monday 3 Feb 2031 ("Neu",
		/// SchichtModellZuordnungDialog); its row double-clicked opens in the dialog, and an end
		/// date with OK stores it with its first shift kept, without a message. Double-clicked
		/// again, a start on Monday 6 Jan 2031 overlaps the standard model: asked whether to
		/// delete it, No keeps the dialog open (then Abbrechen) and nothing is stored.
		/// </summary>
		[Fact]
		public void SchichtmodellDerMaschineDoppelklicken()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			using (MaschinenFormular f = MaschinenFenster())
			{
				Maschine m = MaschineLadenImFenster(f, NeueMaschineImFenster(f, "Drehbank 12", null).ID);
				Knopf(f, "buBearbeiten");
				EditableListView liste = f.lvSchichtModell;
				// the dialog's entries and OK; still open on the next tick (refused), Abbrechen
				Func<Action<Func<string, object>>, Action, string> dialog = (eingeben, aktion) =>
				{
					int klicks = 0;
					return FenvitoTests.Hinweis(() => FenvitoTests.MitAntwort(d => d is PPS.Ressourcen.Maschinen.SchichtModellZuordnungDialog, d =>
					{
						Func<string, object> feld = name => d.GetType().GetField(name, alle | BindingFlags.Public).GetValue(d);
						if (klicks++ == 0)
							eingeben(feld);
						((System.Windows.Forms.Button)feld(klicks == 1 ? "buOK" : "buAbbrechen")).PerformClick();
					}, aktion));
				};
				Assert.Null(dialog(feld =>
				{
					((Betriebskalender.SchichtModellPicker)feld("ucSM")).SchichtModell = new Betriebskalender.SchichtModell.SchichtModell(1);
					((FenvitoDatePicker)feld("dataStartdatum")).FenvitoValue = new FenvitoDate(new DateTime(2031, 2, 3));
				}, liste.MiNeu.PerformClick));
				Assert.Null(dialog(feld => ((FenvitoDatePicker)feld("dateEnddatum")).FenvitoValue = new FenvitoDate(new DateTime(2031, 6, 30)), () => Doppelklick(liste, 1)));
				Assert.Equal("Für diesen Zeitraum ist schon ein Standardschichtmodell angelegt.\nMöchten Sie dieses löschen?",
					dialog(feld => ((FenvitoDatePicker)feld("dataStartdatum")).FenvitoValue = new FenvitoDate(new DateTime(2031, 1, 6)), () => Doppelklick(liste, 1)));
				Assert.Equal("2031-06-30|1", Db.gettext("SELECT CONCAT(DATE(Austrittsdatum),'|',AnfangsschichtID) FROM SchichtModellHistorySet WHERE SchichtModellSetID=@s AND DATE(Eintrittsdatum)='2031-02-03'",
					new Parameter("s", m.SchichtModellSetID)));
			}
		}

		/// <summary>
		/// The record without sub-type the window shows: Bearbeiten, a sub-type picked in the mask's
		/// list and discarded (Verwerfen), Bearbeiten again, the text field changed, Speichern.
		/// </summary>
		private static void UntertypVerwerfenUndSpeichern(FenvitoBaseForm f, string picker, string untertyp, string textfeld)
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Action<string> aufruf = name => f.GetType().GetMethod(name, alle, null, Type.EmptyTypes, null).Invoke(f, null);
			aufruf("Bearbeiten");
			UntertypWählen(f.GetType().GetField(picker, alle).GetValue(f), untertyp);
			aufruf("Verwerfen");
			aufruf("Bearbeiten");
			((System.Windows.Forms.Control)f.GetType().GetField(textfeld, alle).GetValue(f)).Text = "geändert";
			ImFensterSpeichern(f);
		}

		/// <summary>
		/// The machine window: a machine saved there without sub-type, loaded again as its list loads
		/// it, whose sub-type "Maschine" is picked and discarded, shows none again: edited and saved,
		/// it keeps none (0).
		/// </summary>
		[Fact]
		public void MaschineBehältVerworfenenUntertypNicht()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Maschine m;
			using (MaschinenFormular f = MaschinenFenster())
			{
				typeof(MaschinenFormular).GetMethod("Neu", alle).Invoke(f, null);
				((System.Windows.Forms.TextBox)typeof(MaschinenFormular).GetField("tbBezeichnung", alle).GetValue(f)).Text = "Drehbank 6";
				ImFensterSpeichern(f);
				m = MaschineLadenImFenster(f, ((Maschine)typeof(MaschinenFormular).GetField("aktMaschine", alle).GetValue(f)).ID);
				UntertypVerwerfenUndSpeichern(f, "ucUnterTyp", "Maschine", "tbBezeichnung");
			}
			Assert.Equal("geändert|0", Db.gettext("SELECT CONCAT(h.aBezeichnung,'|',m.UnterTypID) FROM Maschine m JOIN RessourcenHeader h ON h.RessourcenHeaderID=m.RessourcenHeaderID WHERE m.MaschinenID=@m", new Parameter("m", m.ID)));
		}

		/// <summary>A machine made in the shown machine window with the Neu button, its name entered and the Speichern button.</summary>
		private static Maschine MaschineMitKnöpfen(MaschinenFormular f, string bezeichnung)
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Knopf(f, "buNeu");
			((System.Windows.Forms.TextBox)typeof(MaschinenFormular).GetField("tbBezeichnung", alle).GetValue(f)).Text = bezeichnung;
			Knopf(f, "buSpeichern");
			return (Maschine)typeof(MaschinenFormular).GetField("aktMaschine", alle).GetValue(f);
		}

		/// <summary>The tab pages the control stands on shown.</summary>
		internal static void ReiterZeigen(System.Windows.Forms.Control control)
		{
			for (System.Windows.Forms.Control c = control; c != null; c = c.Parent)
				if (c is System.Windows.Forms.TabPage)
					((System.Windows.Forms.TabControl)c.Parent).SelectedTab = (System.Windows.Forms.TabPage)c;
		}

		/// <summary>A double click on the list's row: its tab pages shown, the row alone picked by the click.</summary>
		internal static void Doppelklick(System.Windows.Forms.ListView liste, int zeile)
		{
			ReiterZeigen(liste);
			liste.SelectedItems.Clear();
			liste.Items[zeile].Selected = true;
			typeof(System.Windows.Forms.Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(liste, new object[] { EventArgs.Empty });
		}

		/// <summary>
		/// A double click with the mouse on the list's row where it is drawn (its tab pages shown): the list's rows get the
		/// left button's messages (down, up, double click, up) as Mono's list gets them from the mouse.
		/// </summary>
		internal static void MausDoppelklick(System.Windows.Forms.ListView liste, int zeile)
		{
			MausKlick(liste, zeile, 20, true);
		}

		/// <summary>A click with the mouse on the list's row x pixels right of its left edge, as MausDoppelklick's (doppelt: its double click).</summary>
		internal static void MausKlick(System.Windows.Forms.ListView liste, int zeile, int x, bool doppelt)
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			ReiterZeigen(liste);
			AufDenBildschirm(liste);
			System.Windows.Forms.Control zeilen = (System.Windows.Forms.Control)typeof(System.Windows.Forms.ListView).GetField("item_control", alle).GetValue(liste);
			System.Drawing.Rectangle r = liste.Items[zeile].Bounds;
			System.Drawing.Point p = zeilen.PointToClient(liste.PointToScreen(new System.Drawing.Point(r.X + x, r.Y + r.Height / 2)));
			// The pointer is there too: Mono's list hands its own mouse events the pointer's place.
			System.Windows.Forms.Cursor.Position = zeilen.PointToScreen(p);
			MausNachrichten(zeilen, p, doppelt);
		}

		/// <summary>
		/// The control's window at the screen's top left corner: the windows a run shows one after another stand lower
		/// and lower (Mono's default places), and the pointer, which Mono's list reads, can't go below the screen.
		/// </summary>
		internal static void AufDenBildschirm(System.Windows.Forms.Control c)
		{
			c.FindForm().Location = System.Drawing.Point.Empty;
		}

		/// <summary>The left button's messages of a click (doppelt: a double click) at the control's point, as its window gets them.</summary>
		internal static void MausNachrichten(System.Windows.Forms.Control c, System.Drawing.Point p, bool doppelt)
		{
			MethodInfo wndProc = typeof(System.Windows.Forms.Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
			foreach (int m in doppelt ? new[] { 0x201, 0x202, 0x203, 0x202 } : new[] { 0x201, 0x202 })
				wndProc.Invoke(c, new object[] { System.Windows.Forms.Message.Create(c.Handle, m, (IntPtr)(m == 0x202 ? 0 : 1), (IntPtr)((p.Y << 16) | p.X)) });
		}

		/// <summary>A click on the window's tool-bar button of the given name.</summary>
		internal static void Knopf(FenvitoBaseForm f, string knopf)
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			typeof(FenvitoBaseForm).GetMethod("OnToolbarButtonClick", alle).Invoke(f, new object[] {
				new System.Windows.Forms.ToolBarButtonClickEventArgs((System.Windows.Forms.ToolBarButton)typeof(FenvitoBaseForm).GetField(knopf, alle).GetValue(f)) });
		}

		/// <summary>
		/// The shown window's tool bar clicked with the mouse where the button of the given name
		/// shows, as its user clicks it: a button not shown is not hit.
		/// </summary>
		internal static void Klicken(FenvitoBaseForm f, string knopf)
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			System.Windows.Forms.ToolBar leiste = (System.Windows.Forms.ToolBar)typeof(FenvitoBaseForm).GetField("toolBar", alle).GetValue(f);
			System.Drawing.Rectangle r = ((System.Windows.Forms.ToolBarButton)f.GetType().GetField(knopf, alle).GetValue(f)).Rectangle;
			System.Windows.Forms.MouseEventArgs maus = new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
			typeof(System.Windows.Forms.Control).GetMethod("OnMouseDown", alle).Invoke(leiste, new object[] { maus });
			typeof(System.Windows.Forms.Control).GetMethod("OnMouseUp", alle).Invoke(leiste, new object[] { maus });
		}

		/// <summary>
		/// The machine window: a machine made with Neu and saved with the Speichern button leaves
		/// edit mode and its lock (the window's Speichern leaves that to the button), so Bearbeiten is
		/// offered again, and its mask is read-only but for its time list's filters (ticked here).
		/// </summary>
		[Fact]
		public void MaschineNachSpeichernknopfNichtMehrInBearbeitung()
		{
			using (MaschinenFormular f = MaschinenFenster())
			{
				f.Show();
				Maschine m = MaschineMitKnöpfen(f, "Drehbank 11");
				Assert.True(((System.Windows.Forms.ToolBarButton)typeof(FenvitoBaseForm).GetField("buBearbeiten", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).Enabled);
				Assert.True(((System.Windows.Forms.TextBox)typeof(MaschinenFormular).GetField("tbBezeichnung", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).ReadOnly);
				System.Windows.Forms.CheckBox nurLaufende = (System.Windows.Forms.CheckBox)typeof(MaschinenFormular).GetField("cbZeitNurLaufend", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
				Anklicken(nurLaufende);
				Assert.True(nurLaufende.Checked);
				Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM datensatzsperre WHERE aTabelle='ressourcenheader' AND DatensatzID=@h", new Parameter("h", m.RessourcenHeaderID)));
			}
		}

		/// <summary>
		/// The machine window: a machine picked in its list, not edited; on its orders tab the order
		/// tracking's archive filter can be ticked off (the tracking keeps its filters open outside edit
		/// mode, its Protected switches its list only).
		/// </summary>
		[Fact]
		public void AuftragsfilterDerMaschineOhneBearbeiten()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Maschine m = MaschineImFenster("Drehbank 15", null);
			using (MaschinenFormular f = MaschinenFenster())
			{
				MaschineLadenImFenster(f, m.ID);
				object verfolgung = typeof(MaschinenFormular).GetField("ucAuftragsverfolgung", alle).GetValue(f);
				System.Windows.Forms.CheckBox archiv = (System.Windows.Forms.CheckBox)typeof(Auftragsverfolgung).GetField("cbArchiv", alle).GetValue(verfolgung);
				Anklicken(archiv);
				Assert.False(archiv.Checked);
			}
		}

		/// <summary>A click of the user on the control (a check box ticks or unticks as it allows).</summary>
		internal static void Anklicken(System.Windows.Forms.Control c)
		{
			typeof(System.Windows.Forms.Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
		}

		/// <summary>
		/// The machine window: Bearbeiten on one machine, then a new search and another machine picked
		/// in the list (the refilled list reports only the new row): the window leaves edit mode with
		/// the first machine, so the second is not changed by its fields and Bearbeiten is offered.
		/// </summary>
		[Fact]
		public void MaschineNachNeuerSucheNichtInBearbeitung()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			using (MaschinenFormular f = MaschinenFenster())
			{
				f.Show();
				Maschine a = MaschineMitKnöpfen(f, "Drehbank 12");
				Maschine b = MaschineMitKnöpfen(f, "Drehbank 13");
				MaschineLadenImFenster(f, a.ID);
				Knopf(f, "buBearbeiten");
				MaschineLadenImFenster(f, b.ID);
				((System.Windows.Forms.TextBox)typeof(MaschinenFormular).GetField("tbBezeichnung", alle).GetValue(f)).Text = "Bohrwerk";
				Assert.False(((Maschine)typeof(MaschinenFormular).GetField("aktMaschine", alle).GetValue(f)).Modified);
				Assert.True(((System.Windows.Forms.ToolBarButton)typeof(FenvitoBaseForm).GetField("buBearbeiten", alle).GetValue(f)).Enabled);
			}
		}

		/// <summary>
		/// The machine window: a right click on a machine in its list (the list's menu opening) offers
		/// the window's own entry Verwendung (OnContextMenuAnpassen), which opens the machine's usage.
		/// </summary>
		[Fact]
		public void MaschinenverwendungImKontextmenü()
		{
			Maschine m = MaschineImFenster("Drehbank 14", null);
			System.Windows.Forms.Form geöffnet = null;
			using (MaschinenFormular f = MaschinenFenster())
			{
				MaschineLadenImFenster(f, m.ID);
				System.Windows.Forms.ContextMenu menü = ((SuchPanel)typeof(MaschinenFormular).GetField("maschinenSuchPanel1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).ActiveListView.ContextMenu;
				typeof(System.Windows.Forms.ContextMenu).GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menü, new object[] { EventArgs.Empty });
				FenvitoTests.MitAntwort(d => d is RessourcenVerwendungsDlg, d => { geöffnet = d; d.Close(); },
					() => menü.MenuItems.Cast<System.Windows.Forms.MenuItem>().Single(i => i.Text == "Verwendung").PerformClick());
			}
			Assert.NotNull(geöffnet);
		}

		/// <summary>
		/// A free machine that capacity planning has booked for the present time is in
		/// production once its status is read again on saving (RessourcenChecker.IsBelegt).
		/// </summary>
		[Fact]
		public void MaschineMitBelegungJetztIstInProduktion()
		{
			DateTime jetzt = Db.GetDateTime();
			Maschine m = MaschineImFenster("Drehbank 3", feld =>
			{
				int belegung = Db.InsertValues_ID("ressourcenbelegung", new Parameter("datevon", jetzt.AddHours(-1)), new Parameter("datebis", jetzt.AddHours(1)));
				Db.InsertValues("ressourcenzuordnung", new Parameter("ressourcenBelegungsID", belegung), new Parameter("ressourcenHeaderID", ((Maschine)feld("aktMaschine")).RessourcenHeaderID));
			});

			Assert.Equal(RessourcenStatus.InProd.ID.ToString(), Db.gettext("SELECT eStatus FROM RessourcenHeader WHERE RessourcenHeaderID=@h", new Parameter("h", m.RessourcenHeaderID)));
		}

		/// <summary>
		/// A worker is created for an employee (as the personnel window and import do): the
		/// worker row points at the employee, its header carries "P" + the personnel number, and
		/// the factory builds an Arbeitskraft from that header; its wage is in hours (unit 12).
		/// </summary>
		[Fact]
		public void ArbeitskraftFürPersonalAnlegen()
		{
			User u = Datenbank.User;
			Db.nonquery("INSERT INTO personal (PersID, Nummer, aName, aVName) VALUES (21, 4711, 'Muster', 'Erika')");

			Arbeitskraft.PPSArbeitskraftAnlegen(21, 1);
			Assert.Equal("12", Db.gettext("SELECT EinheitLohnID FROM Arbeitskraft WHERE PersID=21"));

			string hdr = Db.gettext("SELECT RessourcenHeaderID FROM Arbeitskraft WHERE PersID=21");
			Assert.Equal("P4711", Db.gettext("SELECT aNummer FROM RessourcenHeader WHERE RessourcenHeaderID=" + hdr));
			Assert.Equal("4", Db.gettext("SELECT UntertypID FROM Arbeitskraft WHERE PersID=21"));
			Assert.IsType<Arbeitskraft>(RessourcenFactory.CreateRessource(int.Parse(hdr)));
		}

		/// <summary>
		/// A temporary worker who left yesterday, saved with his planning worker as the temp workers'
		/// window saves him: with the cache off (as the plan board asks) his worker counts as departed.
		/// </summary>
		[Fact]
		public void AusgeschiedenerLeiharbeiterIstAusgeschieden()
		{
			User u = Datenbank.User;
			PersonalModul.Leiharbeiter l = PersonalModulTests.ZweiLeiharbeiter("Weg")[0];
			l.AustrittsDatum = new FenvitoDate(DateTime.Today.AddDays(-1));
			l.PPSArbeitskraftAnlegen = true;
			l.Save();
			Assert.True(Arbeitskraft.ArbeitskraftAusgeschieden(int.Parse(Db.gettext("SELECT ArbeitskraftID FROM Arbeitskraft WHERE LeiharbeiterID=@l", new Parameter("l", l.ID)))));
		}

		/// <summary>
		/// A worker made for employee 3121 after one for employee 3120, his wage cost set to 0.75 per
		/// minute as the worker window sets it and saved: built from his staff record, the worker has
		/// his own detail row and cost, not those of the other worker. (The window's
		/// Speichern hands the worker the employee its picker shows.)
		/// </summary>
		[Fact]
		public void ArbeitskraftNachPersonalHatIhreKosten()
		{
			Mitarbeiter(3120, "Uwe");
			string nummer = Mitarbeiter(3121, "Ute");
			Arbeitskraft.PPSArbeitskraftAnlegen(3120, 1);
			Arbeitskraft.PPSArbeitskraftAnlegen(3121, 1);
			Arbeitskraft ak = new Arbeitskraft(int.Parse(Db.gettext("SELECT ArbeitskraftID FROM Arbeitskraft WHERE PersID=3121")));
			ak.QueryEditmode();
			ak.Personal = PersonalModul.Personal.PersonalLaden(int.Parse(nummer));
			ak.Kostenobjekt.KostenTSLohn = 0.75M;
			ak.Save();
			ak.LeaveEditmode();

			Arbeitskraft geladen = Arbeitskraft.GetArbeitskraftNachPersonal(3121);
			Assert.Equal(ak.ID, geladen.ID);
			Assert.Equal(0.75M, geladen.Kostenobjekt.KostenTSLohn);
		}

		/// <summary>
		/// In the worker window: a new worker ("Neu") for employee 3101, its sub-type picked in the
		/// mask's list (the worker kind's node Mitarbeiter, 4), is saved by the window's Speichern with
		/// the type and sub-type its mask shows; changed and saved again, it keeps them.
		/// </summary>
		[Fact]
		public void ArbeitskraftImFensterAnlegen()
		{
			string nummer = Mitarbeiter(3101, "Erik");
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(ArbeitskraftFormular);
			using (ArbeitskraftFormular f = ArbeitskraftFenster())
			{
				t.GetMethod("Neu", alle).Invoke(f, null);
				((PersonalModul.PersonalPicker)t.GetField("ucPersonal", alle).GetValue(f)).Mitarbeiter = PersonalModul.Personal.PersonalLaden(int.Parse(nummer));
				UntertypWählen(t.GetField("ucUntertyp", alle).GetValue(f), "Mitarbeiter");
				ImFensterSpeichern(f);
				((System.Windows.Forms.TextBox)t.GetField("tbMatchCode", alle).GetValue(f)).Text = "Erik";
				ImFensterSpeichern(f);
			}
			Assert.Equal("4|4|Erik", Db.gettext("SELECT CONCAT(h.TypID,'|',a.UntertypID,'|',h.aMatchCode) FROM Arbeitskraft a JOIN RessourcenHeader h ON h.RessourcenHeaderID=a.RessourcenHeaderID WHERE a.PersID=3101"));
		}

		/// <summary>
		/// In the worker window: the worker made for employee 3102 (type and sub-type Mitarbeiter),
		/// loaded as the window's list loads it, edited and saved keeps its type: the type picker holds
		/// the root of the worker's type tree (Typ.Root), whose structure the window hands back.
		/// </summary>
		[Fact]
		public void ArbeitskraftImFensterBehältIhrenTyp()
		{
			Mitarbeiter(3102, "Eva");
			Arbeitskraft.PPSArbeitskraftAnlegen(3102, 1);
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(ArbeitskraftFormular);
			using (ArbeitskraftFormular f = ArbeitskraftFenster())
			{
				t.GetField("aktArbeitskraft", alle).SetValue(f, new Arbeitskraft(int.Parse(Db.gettext("SELECT ArbeitskraftID FROM Arbeitskraft WHERE PersID=3102"))));
				t.GetMethod("MaskenLaden", alle).Invoke(f, null);
				t.GetMethod("Bearbeiten", alle).Invoke(f, null);
				((System.Windows.Forms.TextBox)t.GetField("tbMatchCode", alle).GetValue(f)).Text = "Eva";
				ImFensterSpeichern(f);
			}
			Assert.Equal("4|4|Eva", Db.gettext("SELECT CONCAT(h.TypID,'|',a.UntertypID,'|',h.aMatchCode) FROM Arbeitskraft a JOIN RessourcenHeader h ON h.RessourcenHeaderID=a.RessourcenHeaderID WHERE a.PersID=3102"));
		}

		/// <summary>
		/// The worker window: a worker for employee 3103 saved there without sub-type, loaded again as
		/// its list loads it (KeinDatensatzAusgewählt, then the worker and MaskenLaden), whose sub-type
		/// "Mitarbeiter" is picked and discarded: edited and saved, it keeps none (0).
		/// </summary>
		[Fact]
		public void ArbeitskraftBehältVerworfenenUntertypNicht()
		{
			string nummer = Mitarbeiter(3103, "Ute");
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(ArbeitskraftFormular);
			using (ArbeitskraftFormular f = ArbeitskraftFenster())
			{
				t.GetMethod("Neu", alle).Invoke(f, null);
				((PersonalModul.PersonalPicker)t.GetField("ucPersonal", alle).GetValue(f)).Mitarbeiter = PersonalModul.Personal.PersonalLaden(int.Parse(nummer));
				ImFensterSpeichern(f);
				Arbeitskraft a = (Arbeitskraft)t.GetField("aktArbeitskraft", alle).GetValue(f);
				t.GetMethod("KeinDatensatzAusgewählt", alle).Invoke(f, null);
				t.GetField("aktArbeitskraft", alle).SetValue(f, new Arbeitskraft(a.ID));
				t.GetMethod("MaskenLaden", alle).Invoke(f, null);
				UntertypVerwerfenUndSpeichern(f, "ucUntertyp", "Mitarbeiter", "tbMatchCode");
			}
			Assert.Equal("geändert|0", Db.gettext("SELECT CONCAT(h.aMatchCode,'|',a.UntertypID) FROM Arbeitskraft a JOIN RessourcenHeader h ON h.RessourcenHeaderID=a.RessourcenHeaderID WHERE a.PersID=3103"));
		}

		/// <summary>
		/// The worker window: the worker of employee 3107, loaded as its list loads it and
		/// edited, gets the team "Team W15b" by its number typed in the team picker (ucTeam): the
		/// picker names the team, and Speichern stores it (Arbeitskraft.TeamID).
		/// </summary>
		[Fact]
		public void TeamDerArbeitskraftImFensterSetzen()
		{
			Mitarbeiter(3107, "Tom");
			Arbeitskraft.PPSArbeitskraftAnlegen(3107, 1);
			ArbeitskraftGruppe team = new ArbeitskraftGruppe();
			team.Bezeichnung = "Team W15b";
			team.Save();
			team.LeaveEditmode();
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(ArbeitskraftFormular);
			using (ArbeitskraftFormular f = ArbeitskraftFenster())
			{
				t.GetField("aktArbeitskraft", alle).SetValue(f, new Arbeitskraft(int.Parse(Db.gettext("SELECT ArbeitskraftID FROM Arbeitskraft WHERE PersID=3107"))));
				t.GetMethod("MaskenLaden", alle).Invoke(f, null);
				t.GetMethod("Bearbeiten", alle).Invoke(f, null);
				RessourcenPicker picker = (RessourcenPicker)t.GetField("ucTeam", alle).GetValue(f);
				picker.Text = team.Nummer;
				Assert.Equal("Team W15b", ((System.Windows.Forms.TextBox)typeof(BasePicker).GetField("tbBezeichnung", alle).GetValue(picker)).Text);
				ImFensterSpeichern(f);
			}
			Assert.Equal(team.ID.ToString(), Db.gettext("SELECT TeamID FROM Arbeitskraft WHERE PersID=3107"));
		}

		/// <summary>
		/// The worker window as the menu opens it, no worker shown, closed at once: it closes, with no
		/// message; so does it with the worker of employee 3105 picked in its list, not edited. Its wage
		/// unit picker (Faktura tab, no empty unit allowed) is empty in both: the mask fills it only when
		/// that tab is shown.
		/// </summary>
		[Fact]
		public void ArbeitskraftFensterOhneBearbeitenSchließen()
		{
			Mitarbeiter(3105, "Ida");
			Arbeitskraft.PPSArbeitskraftAnlegen(3105, 1);
			int id = int.Parse(Db.gettext("SELECT ArbeitskraftID FROM Arbeitskraft WHERE PersID=3105"));
			foreach (bool gewählt in new[] { false, true })
				using (ArbeitskraftFormular f = ArbeitskraftFenster())
				{
					f.Show();
					if (gewählt)
						f.ActiveListView.Items.Cast<System.Windows.Forms.ListViewItem>().Single(i => (int)i.Tag == id).Selected = true;
					Assert.Null(FenvitoTests.Hinweis(f.Close));
					Assert.False(f.Visible);
				}
		}

		/// <summary>
		/// The machine pool window: a pool saved there without sub-type, loaded again as its list loads
		/// it (KeinPoolAusgewaehlt, then PoolManager.CreatePool and MaskenLaden), whose sub-type
		/// "Maschinenpool" is picked and discarded: edited and saved, it keeps none (0).
		/// </summary>
		[Fact]
		public void PoolBehältVerworfenenUntertypNicht()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(ResPoolFormular);
			PoolBase p;
			using (ResPoolFormular f = PoolFenster(PoolTyp.MaschinenPool))
			{
				t.GetMethod("Neu", alle).Invoke(f, null);
				((System.Windows.Forms.TextBox)t.GetField("tbBezeichnung", alle).GetValue(f)).Text = "Fräsen";
				ImFensterSpeichern(f);
				p = (PoolBase)t.GetField("baseDatensatz", alle).GetValue(f);
				t.GetMethod("KeinPoolAusgewaehlt", alle).Invoke(f, null);
				t.GetField("baseDatensatz", alle).SetValue(f, PoolManager.CreatePool(p.ID));
				t.GetMethod("MaskenLaden", alle).Invoke(f, null);
				UntertypVerwerfenUndSpeichern(f, "ucUnterTyp", "Maschinenpool", "tbBezeichnung");
			}
			Assert.Equal("geändert|0", Db.gettext("SELECT CONCAT(h.aBezeichnung,'|',p.eResUnterTyp) FROM poolRessourcen p JOIN RessourcenHeader h ON h.RessourcenHeaderID=p.RessourcenHeaderID WHERE p.PoolID=@p", new Parameter("p", p.ID)));
		}

		/// <summary>
		/// The wage pool window: a pool "Dreher" saved there gets the worker of employee
		/// 3104 through its member list's "Neu", his personnel number typed in the dialog's picker
		/// (PoolRessAddDlg) and OK: the pool holds him, and its member list shows him.
		/// </summary>
		[Fact]
		public void LohnpoolMitgliedImFensterHinzufügen()
		{
			string nummer = Mitarbeiter(3104, "Jan");
			Arbeitskraft.PPSArbeitskraftAnlegen(3104, 1);
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(ResPoolFormular);
			using (ResPoolFormular f = PoolFenster(PoolTyp.LohnPool))
			{
				t.GetMethod("Neu", alle).Invoke(f, null);
				((System.Windows.Forms.TextBox)t.GetField("tbBezeichnung", alle).GetValue(f)).Text = "Dreher";
				ImFensterSpeichern(f);
				EditableListView liste = (EditableListView)t.GetField("lvResPoolMember", alle).GetValue(f);
				FenvitoTests.MitAntwort(d => d is PoolRessAddDlg, d =>
				{
					((RessourcenPicker)d.GetType().GetField("ucRessource", alle).GetValue(d)).Text = nummer;
					((System.Windows.Forms.Button)typeof(FenvitoDialog).GetField("buOK", alle).GetValue(d)).PerformClick();
				}, () => liste.MiNeu.PerformClick());
				Assert.Equal("P" + nummer, Assert.Single(liste.Items.Cast<System.Windows.Forms.ListViewItem>()).Text);
				Assert.Equal(1, ((PoolBase)t.GetField("baseDatensatz", alle).GetValue(f)).AnzahlMember);
			}
		}

		/// <summary>The pool window (licensed) of the kind made without its constructors, then its own set-up (InitForm, InitAuftrag).</summary>
		private static ResPoolFormular PoolFenster(PoolTyp pt)
		{
			ResPoolFormular f = Fenster<ResPoolFormular>();
			typeof(ResPoolFormular).GetMethod("InitForm", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { false, null, pt });
			typeof(ResPoolFormular).GetMethod("InitAuftrag", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, null);
			return f;
		}

		/// <summary>
		/// The worker window (licensed) made without its constructors: the connection, tool bar and
		/// buttons its base's constructor gives it, then its own set-up (InitForm, InitAuftrag) as its
		/// constructor calls it.
		/// </summary>
		private static ArbeitskraftFormular ArbeitskraftFenster()
		{
			ArbeitskraftFormular f = Fenster<ArbeitskraftFormular>();
			typeof(ArbeitskraftFormular).GetMethod("InitForm", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { false, null });
			typeof(ArbeitskraftFormular).GetMethod("InitAuftrag", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, null);
			return f;
		}

		/// <summary>
		/// A licensed window made without its constructors: the connection, tool bar (with the
		/// base's buttons), dialog buttons, menus, lists and images its base's constructor gives it.
		/// </summary>
		internal static T Fenster<T>() where T : FenvitoBaseForm
		{
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			Type b = typeof(FenvitoBaseForm);
			T f = (T)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(T));
			GC.SuppressFinalize(f);
			typeof(System.Windows.Forms.Form).GetConstructor(Type.EmptyTypes).Invoke(f, null);
			b.GetField("user", alle).SetValue(f, Datenbank.User);
			b.GetField("dbConn", alle).SetValue(f, Db);
			foreach (FieldInfo feld in b.GetFields(alle))
				if (feld.GetValue(f) == null && (feld.FieldType.Namespace == "System.Windows.Forms" || feld.FieldType.Namespace == "System.Collections.Generic") && feld.FieldType.GetConstructor(Type.EmptyTypes) != null)
					feld.SetValue(f, Activator.CreateInstance(feld.FieldType));
			b.GetMethod("Aufbauen", alle).Invoke(f, null);
			return f;
		}

		/// <summary>The window's Speichern, which saves without a message.</summary>
		internal static void ImFensterSpeichern(FenvitoBaseForm f)
		{
			bool gespeichert = false;
			Assert.Null(FenvitoTests.Hinweis(() => gespeichert = (bool)f.GetType().GetMethod("Speichern", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, null)));
			Assert.True(gespeichert);
		}

		/// <summary>
		/// From the machine window: a user whose record names his staff record (Max Melder, saved as the employee window
		/// saves him; the bare user management would name him) makes "Drehbank 15" there (Neu, Speichern) and clicks "Meldung";
		/// a repair today 08:00–12:00 entered and OK: it is stored with his staff record and listed with him as its reporter.
		/// </summary>
		[Fact]
		public void MeldungNenntPersonalDesBenutzers()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			User u = Datenbank.User;
			PersonalModul.Personal max = new PersonalModul.Personal { Name = "Melder", Vorname = "Max" };
			max.Save();
			Db.nonquery("UPDATE User SET PersID=@p WHERE UserID=@u", new Parameter("p", max.ID), new Parameter("u", u.UserID));
			try
			{
				using (MaschinenFormular f = MaschinenFenster())
				{
					Func<string, object> feld = name => typeof(MaschinenFormular).GetField(name, alle).GetValue(f);
					typeof(MaschinenFormular).GetMethod("Neu", alle).Invoke(f, null);
					((System.Windows.Forms.TextBox)feld("tbBezeichnung")).Text = "Drehbank 15";
					UntertypWählen(feld("ucUnterTyp"), "Maschine");
					Knopf(f, "buSpeichern");
					Maschine m = (Maschine)feld("aktMaschine");
					FenvitoTests.MitAntwort(d => d is MeldeDialog && d.DialogResult == System.Windows.Forms.DialogResult.None, d =>
					{
						Func<string, object> dfeld = name => typeof(MeldeDialog).GetField(name, alle).GetValue(d);
						((System.Windows.Forms.ComboBox)dfeld("cbTyp")).SelectedItem = PPS.Enumerations.MeldungsTyp.Reparatur;
						((System.Windows.Forms.DateTimePicker)dfeld("dtVon")).Value = DateTime.Today.AddHours(8);
						((System.Windows.Forms.DateTimePicker)dfeld("dtBis")).Value = DateTime.Today.AddHours(12);
						((System.Windows.Forms.Button)dfeld("buOK")).PerformClick();
					}, () => typeof(MaschinenFormular).GetMethod("OnToolbarButtonClick", alle).Invoke(f, new object[] {
						new System.Windows.Forms.ToolBarButtonClickEventArgs((System.Windows.Forms.ToolBarButton)feld("buMaschMeldung")) }));

					Assert.Equal(max.ID.ToString(), Db.gettext("SELECT PersID FROM MaschinenMeldung WHERE RessourcenHeaderID=@h", new Parameter("h", m.RessourcenHeaderID)));
					System.Windows.Forms.ListView liste = (System.Windows.Forms.ListView)typeof(MeldungControl).GetField("lvMeldungen", alle).GetValue(feld("ucMeldungen"));
					System.Windows.Forms.ListViewItem zeile = Assert.Single(liste.Items.Cast<System.Windows.Forms.ListViewItem>());
					Assert.Equal("Reparatur|Max Melder", zeile.SubItems[0].Text + "|" + zeile.SubItems[3].Text);
				}
			}
			finally
			{
				Db.nonquery("UPDATE User SET PersID=NULL WHERE UserID=@u", new Parameter("u", u.UserID));
			}
		}

		/// <summary>A repair is stored; a maintenance overlapping it on the same machine is refused.</summary>
		[Fact]
		public void MeldungUeberschneidungWirdAbgewiesen()
		{
			User u = Datenbank.User;
			int persID = 7;
			Db.nonquery("INSERT IGNORE INTO personal (PersID, Nummer, aName, aVName) VALUES (7, 7, 'Muster', 'Max')");
			Maschine m = new Maschine();

			Meldung.SaveNewMeldung(m.RessourcenHeaderID, persID, new DateTime(2024, 3, 1, 8, 0, 0), new DateTime(2024, 3, 1, 12, 0, 0), "Lager getauscht", MeldungsTyp.Reparatur);
			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM MaschinenMeldung WHERE RessourcenHeaderID=@h", new Parameter("h", m.RessourcenHeaderID)));

			Assert.Throws<ArgumentException>(() => Meldung.SaveNewMeldung(m.RessourcenHeaderID, persID,
				new DateTime(2024, 3, 1, 10, 0, 0), new DateTime(2024, 3, 1, 11, 0, 0), "Wartung", MeldungsTyp.Wartung));
		}

		/// <summary>
		/// A repair from yesterday until the day after tomorrow: the machine's status read now is
		/// Reparatur, and so stored in its header.
		/// </summary>
		[Fact]
		public void MaschineMitLaufenderReparaturIstInReparatur()
		{
			User u = Datenbank.User;
			Db.nonquery("INSERT IGNORE INTO personal (PersID, Nummer, aName, aVName) VALUES (7, 7, 'Muster', 'Max')");
			Maschine m = new Maschine();
			DateTime heute = Db.GetDateTime().Date;
			Meldung.SaveNewMeldung(m.RessourcenHeaderID, 7, heute.AddDays(-1), heute.AddDays(2), "Spindel defekt", MeldungsTyp.Reparatur);

			Assert.Equal(RessourcenStatus.Reparatur, new Maschine(m.ID).StatusRessource);
			Assert.Equal(RessourcenStatus.Reparatur.ID.ToString(), Db.gettext("SELECT eStatus FROM RessourcenHeader WHERE RessourcenHeaderID=@h", new Parameter("h", m.RessourcenHeaderID)));
		}

		/// <summary>A new work area is inserted at once with the next number.</summary>
		[Fact]
		public void WerkbereichAnlegen()
		{
			User u = Datenbank.User;
			Werkbereich w = new Werkbereich();
			w.Bezeichnung = "Dreherei";
			w.Save();

			Werkbereich geladen = new Werkbereich(w.Nummer);
			Assert.Equal("Dreherei", geladen.Bezeichnung);
			Werkbereich zweiter = new Werkbereich();
			Assert.Equal(long.Parse(w.Nummer) + 1, long.Parse(zweiter.Nummer));
		}

		/// <summary>
		/// A machine "Fräse" saved in the shown machine window with its buttons, no sub-type picked
		/// (standard work area), and a new work area of the given name.
		/// </summary>
		private static Werkbereich MaschineUndWerkbereich(string name, out Maschine maschine)
		{
			using (MaschinenFormular f = MaschinenFenster())
			{
				f.Show();
				maschine = new Maschine(MaschineMitKnöpfen(f, "Fräse").ID);
			}
			Werkbereich w = new Werkbereich();
			w.Bezeichnung = name;
			w.Save();
			w.LeaveEditmode();
			return w;
		}

		/// <summary>
		/// Work areas window, "Zuordnen": the window made as its constructor makes it, the new
		/// area picked, shown on its Ressourcen tab: the list and the Zuordnen and Verschieben buttons
		/// lie inside the page and the buttons are the controls at their middles, also with the window
		/// grown by 200 x 100. Zuordnen clicked with the mouse opens the assignment dialog, where a
		/// machine saved without sub-type and then a worker saved in the worker window without
		/// sub-type are picked by type and number and OK: no message, the area's list shows both,
		/// their headers name the area, they keep no sub-type (0) and no edit lock. Loaded and saved
		/// again, the machine stays in the area.
		/// </summary>
		[Fact]
		public void RessourceDemWerkbereichZuordnen()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Maschine m;
			Werkbereich montage = MaschineUndWerkbereich("Montage", out m);
			string personalnummer = Mitarbeiter(3106, "Olaf");
			Arbeitskraft a;
			using (ArbeitskraftFormular f = ArbeitskraftFenster())
			{
				typeof(ArbeitskraftFormular).GetMethod("Neu", alle).Invoke(f, null);
				((PersonalModul.PersonalPicker)typeof(ArbeitskraftFormular).GetField("ucPersonal", alle).GetValue(f)).Mitarbeiter = PersonalModul.Personal.PersonalLaden(int.Parse(personalnummer));
				ImFensterSpeichern(f);
				a = (Arbeitskraft)typeof(ArbeitskraftFormular).GetField("aktArbeitskraft", alle).GetValue(f);
			}
			using (WerkbereichFormular f = Fenster<WerkbereichFormular>())
			{
				Type t = typeof(WerkbereichFormular);
				Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
				Action<string, object[]> aufruf = (name, args) => t.GetMethods(alle).Single(x => x.Name == name && x.GetParameters().Length == args.Length).Invoke(f, args);
				aufruf("InitializeComponent", new object[0]);
				aufruf("InitFenvitoBaseClass", new[] { null, feld("tcWerkbereich"), false });
				aufruf("PrepareButtons", new object[] { false });
				f.UpdateButtonLocation();
				f.ChangedHandlerInstallieren((System.Windows.Forms.Control)feld("tabWerkbereich"));
				foreach (string knopf in new[] { "buZuordnen", "buVerschieben" })
					((System.Windows.Forms.Button)feld(knopf)).Click += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, t.GetMethod(knopf + "_Click", alle));
				aufruf("ListeFüllen", new object[0]);
				t.GetField("werkbereich", alle).SetValue(f, new Werkbereich(montage.ID));
				((System.Windows.Forms.ListView)feld("lvWerkbereiche")).Items.Cast<System.Windows.Forms.ListViewItem>().Single(i => (int)i.Tag == montage.ID).Selected = true;
				aufruf("MaskenLaden", new object[0]);
				aufruf("Editiermodus", new object[] { false });
				f.Show();
				System.Windows.Forms.Control seite = (System.Windows.Forms.Control)feld("tabRessourcen"), zuordnen = (System.Windows.Forms.Control)feld("buZuordnen");
				ReiterZeigen(zuordnen);
				foreach (System.Drawing.Size größe in new[] { f.Size, f.Size + new System.Drawing.Size(200, 100) })
				{
					f.Size = größe;
					foreach (string name in new[] { "lvRessourcen", "buZuordnen", "buVerschieben" })
					{
						System.Windows.Forms.Control c = (System.Windows.Forms.Control)feld(name);
						Assert.True(seite.ClientRectangle.Contains(c.Bounds), name + " " + c.Bounds + " in " + seite.ClientSize);
						if (c is System.Windows.Forms.Button)
							Assert.Same(c, seite.GetChildAtPoint(new System.Drawing.Point(c.Left + c.Width / 2, c.Top + c.Height / 2)));
					}
				}
				// the dialog's type and number picked and OK; still open on the next tick (refused), Abbrechen
				Func<WindowsControlLibrary.SpecialControls.StrukturTyp, string, string> zuordnung = (typ, nummer) =>
				{
					int klicks = 0;
					return FenvitoTests.Hinweis(() => FenvitoTests.MitAntwort(d => d is PPS.Organisationseinheiten.RessourcenZuordnungDialog, d =>
					{
						Func<string, object> dialogfeld = name => d.GetType().GetField(name, alle).GetValue(d);
						if (klicks++ == 0)
						{
							((System.Windows.Forms.ComboBox)dialogfeld("cobTyp")).SelectedItem = typ;
							((RessourcenPicker)dialogfeld("ucRessPicker")).Text = nummer;
						}
						((System.Windows.Forms.Button)dialogfeld(klicks == 1 ? "buOK" : "buAbbrechen")).PerformClick();
					}, () => MausNachrichten(zuordnen, new System.Drawing.Point(zuordnen.Width / 2, zuordnen.Height / 2), false)));
				};
				Assert.Null(zuordnung(WindowsControlLibrary.SpecialControls.StrukturTyp.Maschine, m.Nummer));
				Assert.Null(zuordnung(WindowsControlLibrary.SpecialControls.StrukturTyp.Arbeitskraft, personalnummer));
				Assert.Equal(new[] { m.Nummer, a.Nummer }.OrderBy(n => n), ((System.Windows.Forms.ListView)feld("lvRessourcen")).Items.Cast<System.Windows.Forms.ListViewItem>().Select(i => i.Text).OrderBy(n => n));
			}
			foreach (Tuple<string, int> r in new[] { Tuple.Create("Maschine", m.RessourcenHeaderID), Tuple.Create("Arbeitskraft", a.RessourcenHeaderID) })
				Assert.Equal(montage.ID + "|0|0", Db.gettext("SELECT CONCAT(h.werkbereichID,'|',x.UnterTypID,'|',(SELECT COUNT(*) FROM datensatzsperre s WHERE s.aTabelle='ressourcenheader' AND s.DatensatzID=h.RessourcenHeaderID))"
					+ " FROM RessourcenHeader h JOIN " + r.Item1 + " x ON x.RessourcenHeaderID=h.RessourcenHeaderID WHERE h.RessourcenHeaderID=@h", new Parameter("h", r.Item2)));

			// Saved again after loading, the machine stays in the area.
			Maschine geladen = new Maschine(m.ID);
			geladen.QueryEditmode();
			geladen.Save();
			geladen.LeaveEditmode();
			Assert.Equal(montage.ID.ToString(), Db.gettext("SELECT werkbereichID FROM RessourcenHeader WHERE RessourcenHeaderID=@h", new Parameter("h", m.RessourcenHeaderID)));
		}

		/// <summary>
		/// Work areas window, "Verschieben": a resource of the standard area moved to
		/// "Lackiererei" names that area in its header and its row leaves the area's list; the area
		/// it is in can't be deleted then.
		/// </summary>
		[Fact]
		public void RessourceInAnderenWerkbereichVerschieben()
		{
			Maschine m;
			Werkbereich lack = MaschineUndWerkbereich("Lackiererei", out m);
			System.Windows.Forms.ListView liste = new System.Windows.Forms.ListView();
			System.Windows.Forms.ListViewItem zeile = liste.Items.Add(m.Nummer);
			using (PPS.Organisationseinheiten.Werkbereichsverschiebung dlg = new PPS.Organisationseinheiten.Werkbereichsverschiebung(
				new System.Collections.ArrayList { m.RessourcenHeaderID }, new[] { zeile }, 1))
			{
				System.Windows.Forms.ComboBox ziel = (System.Windows.Forms.ComboBox)dlg.GetType().GetField("cbWerkbereich", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
				ziel.SelectedItem = ziel.Items.Cast<Werkbereich>().Single(w => w.ID == lack.ID);
				dlg.GetType().GetMethod("buOk_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { null, EventArgs.Empty });
			}
			Assert.Equal(lack.ID.ToString(), Db.gettext("SELECT werkbereichID FROM RessourcenHeader WHERE RessourcenHeaderID=@h", new Parameter("h", m.RessourcenHeaderID)));
			Assert.Empty(liste.Items);

			// The area the machine is in now can't be deleted.
			Assert.Equal("Datensatz wird noch verwendet!", Assert.Throws<ApplicationException>(() => new Werkbereich(lack.ID).Delete()).Message);
			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM Werkbereich WHERE WerkbereichID=@w", new Parameter("w", lack.ID)));
		}

		/// <summary>
		/// A PPS setting survives saving and reloading, in the test tenant registered, as
		/// sql/demo-tenant.sh registers the demo tenant, without naming its version.
		/// </summary>
		[Fact]
		public void PPSEinrichtungSpeichernUndLaden()
		{
			User u = Datenbank.User;
			PPSEinrichtung e = new PPSEinrichtung();
			e.AutomatischAuslagernBeiBDE = true;
			e.Save();

			Assert.True(new PPSEinrichtung().AutomatischAuslagernBeiBDE);
		}

		/// <summary>The factory builds the resource its header names (a machine here).</summary>
		[Fact]
		public void RessourcenFactoryBautMaschine()
		{
			User u = Datenbank.User;
			Maschine m = new Maschine();

			IRessourcenInterface r = RessourcenFactory.CreateRessource(m.RessourcenHeaderID);
			Assert.IsType<Maschine>(r);
			Assert.Equal(m.ID, r.ID);
		}

		/// <summary>A machine used by the own work of two operations is listed twice where-used.</summary>
		[Fact]
		public void RessourcenverwendungsnachweisZweiArbeitsgaenge()
		{
			User u = Datenbank.User;
			Maschine m = new Maschine();
			foreach (string nr in new string[] { "AG10", "AG20" })
			{
				int ag = Db.InsertValues_ID("Arbeitsgang", new Parameter("aArbeitsgangnummer", nr), new Parameter("aBezeichnung", "Drehen " + nr));
				int el = Db.InsertValues_ID("Eigenleistung", new Parameter("ArbeitsgangID", ag));
				Db.InsertValues("EigenLeistungRessZuO", new Parameter("EigenleistungID", el), new Parameter("RessourcenHeaderID", m.RessourcenHeaderID));
			}

			using (Ressourcenverwendungsnachweis nachweis = new Ressourcenverwendungsnachweis())
			{
				nachweis.Init(m.RessourcenHeaderID);
				System.Windows.Forms.ListView lv = (System.Windows.Forms.ListView)nachweis.Controls.Find("lvRessVerwendung", true)[0];
				Assert.Equal(2, lv.Items.Count);
			}
		}

		/// <summary>
		/// Pools: planning for the earliest start, a machine pool hands out the member that
		/// is free now rather than the one capacity planning has booked for the next two hours.
		/// </summary>
		[Fact]
		public void MaschinenpoolGibtFreieMaschine()
		{
			User u = Datenbank.User;
			Maschine belegt = new Maschine();
			Maschine frei = new Maschine();
			DateTime jetzt = Db.GetDateTime();
			int belegung = Db.InsertValues_ID("ressourcenbelegung", new Parameter("datevon", jetzt.AddMinutes(-30)), new Parameter("datebis", jetzt.AddHours(2)));
			Db.InsertValues("ressourcenzuordnung", new Parameter("ressourcenBelegungsID", belegung), new Parameter("ressourcenHeaderID", belegt.RessourcenHeaderID));

			PPS.Ressourcen.Pool.Maschinenpool pool = new PPS.Ressourcen.Pool.Maschinenpool();
			pool.PoolMemberHinzufügen(belegt);
			pool.PoolMemberHinzufügen(frei);

			IRessourcenInterface gewählt = pool.GetBestFitMember(jetzt, 60, true);
			Assert.Equal(frei.RessourcenHeaderID, gewählt.RessourcenHeaderID);
		}

		/// <summary>Delete: a machine still in a machine pool is refused; out of it, it is deleted with its header.</summary>
		[Fact]
		public void MaschineImPoolWirdNichtGeloescht()
		{
			User u = Datenbank.User;
			Maschine m = new Maschine();
			PPS.Ressourcen.Pool.Maschinenpool pool = new PPS.Ressourcen.Pool.Maschinenpool();
			pool.PoolMemberHinzufügen(m);

			Assert.Throws<ApplicationException>(() => m.Delete());
			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM RessourcenHeader WHERE RessourcenHeaderID=@h", new Parameter("h", m.RessourcenHeaderID)));

			pool.PoolMemberEntfernen(m);
			m.Delete();
			Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM RessourcenHeader WHERE RessourcenHeaderID=@h", new Parameter("h", m.RessourcenHeaderID)));
		}

		/// <summary>
		/// Decommission: a machine decommissioned on 30.06.2027, as the form's delete offers
		/// it, is archived with that date (the edit lock's reload must not drop it).
		/// </summary>
		[Fact]
		public void MaschineStillegen()
		{
			User u = Datenbank.User;
			Maschine m = new Maschine();
			m.DatumStillegung = new FenvitoDate(new DateTime(2027, 6, 30));

			m.MaschineStillegen();

			Assert.Equal("1|2027-06-30", Db.gettext("SELECT CONCAT(bArchiv,'|',DATE(dateStillgelegt)) FROM Maschine WHERE MaschinenID=@m", new Parameter("m", m.ID)));
		}

		/// <summary>
		/// Copy in the machine window (made as MaschinenFenster makes it): a machine "Drehbank 2"
		/// with a picture, saved in the window and picked in its list, is copied with the window's
		/// Kopieren button, clicked where the tool bar shows it (the window inserts it there), its
		/// question answered Yes: the list's row of the copy shows its name. Saved by the window's
		/// Speichern, the copy "Kopie von Drehbank 2" has the source's picture (stored and read again),
		/// sub-type (3) and work area (the standard one, 1).
		/// </summary>
		[Fact]
		public void MaschineKopieren()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(MaschinenFormular);
			System.IO.MemoryStream bild = new System.IO.MemoryStream();
			new System.Drawing.Bitmap(1, 1).Save(bild, System.Drawing.Imaging.ImageFormat.Png);
			using (MaschinenFormular f = MaschinenFenster())
			{
				Maschine quelle = NeueMaschineImFenster(f, "Drehbank 2", feld => ((PictureHolder)feld("ucMaschinenbild")).ImageData = bild.ToArray());
				MaschineLadenImFenster(f, quelle.ID);
				FenvitoTests.MitAntwort(m => m.GetType().Name == "MessageBoxForm" && m.DialogResult == System.Windows.Forms.DialogResult.None,
					m => m.DialogResult = System.Windows.Forms.DialogResult.Yes, () => Klicken(f, "buKopieren"));
				Maschine kopie = (Maschine)t.GetField("aktMaschine", alle).GetValue(f);
				Assert.Equal("Kopie von Drehbank 2", ((SuchPanel)t.GetField("maschinenSuchPanel1", alle).GetValue(f)).ActiveListView.FindByTag(kopie.ID).SubItems[1].Text);
				ImFensterSpeichern(f);

				Maschine neu = new Maschine(kopie.ID);
				Assert.Equal("Kopie von Drehbank 2|3|1", neu.Bezeichnung + "|" + neu.UnterTyp.StrukturID + "|" + neu.Werkbereich.ID);
				Assert.Equal(bild.ToArray(), neu.ImageData);
			}
		}

		/// <summary>
		/// Copy: the machine window (made as MaschinenFenster makes it) puts its own Kopieren
		/// button on its tool bar, whose click copies the machine: the tool bar holds that one, not
		/// the base's beside it; shown, the window shows it right after Bearbeiten.
		/// </summary>
		[Fact]
		public void MaschinenfensterHatEinenKopierenKnopf()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			using (MaschinenFormular f = MaschinenFenster())
			{
				System.Windows.Forms.ToolBar leiste = (System.Windows.Forms.ToolBar)typeof(FenvitoBaseForm).GetField("toolBar", alle).GetValue(f);
				System.Windows.Forms.ToolBarButton kopieren = Assert.Single(leiste.Buttons.Cast<System.Windows.Forms.ToolBarButton>(), b => b.Text == "Kopieren");
				Assert.Same(typeof(FenvitoBaseForm).GetField("buKopieren", alle).GetValue(f), kopieren);
				f.Show();
				Assert.Equal(((System.Windows.Forms.ToolBarButton)typeof(FenvitoBaseForm).GetField("buBearbeiten", alle).GetValue(f)).Rectangle.Right, kopieren.Rectangle.Left);
			}
		}

		/// <summary>
		/// Maintenance: with maintenance every 4 weeks, a machine whose last maintenance
		/// ended 5 weeks ago is due, one serviced a week ago is not.
		/// </summary>
		[Fact]
		public void WartungNachWochenFaellig()
		{
			User u = Datenbank.User;
			Db.nonquery("INSERT IGNORE INTO personal (PersID, Nummer, aName, aVName) VALUES (7, 7, 'Muster', 'Max')");
			DateTime heute = Db.GetDateTime().Date;
			Maschine alt = new Maschine();
			Maschine neu = new Maschine();
			foreach (Maschine m in new Maschine[] { alt, neu })
			{
				m.Wartungsdaten.WartungNachWochen = 4;
				m.Wartungsdaten.Save();
			}
			Meldung.SaveNewMeldung(alt.RessourcenHeaderID, 7, heute.AddDays(-36), heute.AddDays(-35), "Wartung", MeldungsTyp.Wartung);
			Meldung.SaveNewMeldung(neu.RessourcenHeaderID, 7, heute.AddDays(-8), heute.AddDays(-7), "Wartung", MeldungsTyp.Wartung);

			Assert.True(new Maschine(alt.ID).WartungFällig());
			Assert.False(new Maschine(neu.ID).WartungFällig());
		}

		/// <summary>Teams: a new team gets its header at once, and the factory builds the team from it.</summary>
		[Fact]
		public void RessourcenFactoryBautTeam()
		{
			User u = Datenbank.User;
			ArbeitskraftGruppe team = new ArbeitskraftGruppe();
			team.LeaveEditmode();

			Assert.IsType<ArbeitskraftGruppe>(RessourcenFactory.CreateRessource(team.RessourcenHeaderID));
		}

		/// <summary>
		/// Teams window: a new team has its rows at once; saved with name, match code and the
		/// specification TEAM, the team search panel lists it under its number and it loads by it. A
		/// worker is put into it once (a second time is refused); he stays when the team is deleted,
		/// out of the team; the team's rows go.
		/// </summary>
		[Fact]
		public void TeamAnlegenSuchenUndLoeschen()
		{
			User u = Datenbank.User;
			Db.nonquery("INSERT INTO personal (PersID, Nummer, aName, aVName) VALUES (29, 2901, 'Muster', 'Jan')");
			Arbeitskraft.PPSArbeitskraftAnlegen(29, 1);
			Arbeitskraft ak = new Arbeitskraft(int.Parse(Db.gettext("SELECT ArbeitskraftID FROM Arbeitskraft WHERE PersID=29")));
			ArbeitskraftGruppe team = new ArbeitskraftGruppe();
			team.Bezeichnung = "Montageteam";
			team.MatchCode = "MONT";
			team.SpStatus = SpezifikationStatus.Team;
			team.Save();
			team.LeaveEditmode();

			TeamSuchPanel panel = new TeamSuchPanel();
			panel.AbfrageBeginnen(team.Nummer, "Nummer");
			System.Windows.Forms.ListViewItem zeile = Assert.Single(panel.ActiveListView.Items.Cast<System.Windows.Forms.ListViewItem>());
			Assert.Equal(team.ID, zeile.Tag);
			Assert.Equal("Montageteam", zeile.SubItems[2].Text);
			ArbeitskraftGruppe geladen = new ArbeitskraftGruppe(team.Nummer);
			Assert.Equal("MONT", geladen.MatchCode);
			Assert.Equal(SpezifikationStatus.Team, geladen.SpStatus);

			geladen.CheckZuordnung(ak);
			geladen.SaveArbeitskraftZuordnung(ak);
			Assert.Equal(team.ID.ToString(), Db.gettext("SELECT TeamID FROM Arbeitskraft WHERE ArbeitskraftID=@a", new Parameter("a", ak.ID)));
			Assert.Throws<ApplicationException>(() => geladen.CheckZuordnung(ak));
			geladen.Delete();
			Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM RessourcenHeader WHERE RessourcenHeaderID=@h", new Parameter("h", team.RessourcenHeaderID)));
			Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM Arbeitskraftgruppe WHERE ArbeitskraftGruppenID=@t", new Parameter("t", team.ID)));
			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM Arbeitskraft WHERE ArbeitskraftID=@a AND TeamID IS NULL", new Parameter("a", ak.ID)));
		}

		/// <summary>
		/// Team search with "Nur NICHT zugeordnete Team": a team without workers is listed, a team
		/// into which a worker was put is not.
		/// </summary>
		[Fact]
		public void TeamsucheNurNichtZugeordnete()
		{
			Mitarbeiter(3122, "Kai");
			Arbeitskraft.PPSArbeitskraftAnlegen(3122, 1);
			Arbeitskraft ak = new Arbeitskraft(int.Parse(Db.gettext("SELECT ArbeitskraftID FROM Arbeitskraft WHERE PersID=3122")));
			ArbeitskraftGruppe leer = TeamAnlegen("Team ohne");
			ArbeitskraftGruppe besetzt = TeamAnlegen("Team mit");
			besetzt.SaveArbeitskraftZuordnung(ak);

			TeamSuchPanel panel = new TeamSuchPanel();
			panel.NichtzugeordneteAnzeigen = true;
			int[] teams = panel.ActiveListView.Items.Cast<System.Windows.Forms.ListViewItem>().Select(i => (int)i.Tag).ToArray();
			Assert.Contains(leer.ID, teams);
			Assert.DoesNotContain(besetzt.ID, teams);
		}

		/// <summary>
		/// Teams window, "Zuordnen": into a TEAM whose member works shift model 1, a worker made
		/// for an employee without a current shift model is refused with its message, not put in.
		/// </summary>
		[Fact]
		public void ArbeitskraftOhneSchichtmodellWirdAbgewiesen()
		{
			User u = Datenbank.User;
			Db.nonquery("INSERT INTO personal (PersID, Nummer, aName, aVName, SchichtModellSetID) VALUES (3301, 3301, 'Muster', 'Ida', 3301), (3302, 3302, 'Muster', 'Ole', NULL);"
				+ "INSERT INTO SchichtModellHistorySet (SchichtModellSetID, SchichtModellID, Eintrittsdatum, AnfangsschichtID) VALUES (3301, 1, '2020-01-06', 1)");
			Arbeitskraft.PPSArbeitskraftAnlegen(3301, 1);
			Arbeitskraft.PPSArbeitskraftAnlegen(3302, 1);
			Arbeitskraft mitModell = new Arbeitskraft(int.Parse(Db.gettext("SELECT ArbeitskraftID FROM Arbeitskraft WHERE PersID=3301")));
			Arbeitskraft ohneModell = new Arbeitskraft(int.Parse(Db.gettext("SELECT ArbeitskraftID FROM Arbeitskraft WHERE PersID=3302")));
			ArbeitskraftGruppe team = new ArbeitskraftGruppe();
			team.SpStatus = SpezifikationStatus.Team;
			team.Save();
			team.SaveArbeitskraftZuordnung(mitModell);

			Assert.Equal("Die Arbeitskraft P3302 hat kein aktuelles Schichtmodell!", Assert.Throws<ApplicationException>(() => team.CheckZuordnung(ohneModell)).Message);
			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM Arbeitskraft WHERE TeamID=@t", new Parameter("t", team.ID)));
			team.LeaveEditmode();
		}

		/// <summary>
		/// A resource's number is taken once per kind: a second team or tool with a taken number is
		/// refused on saving (the new tool stays new); a tool may have a team's number.
		/// </summary>
		[Fact]
		public void VergebeneNummerWirdAbgewiesen()
		{
			User u = Datenbank.User;
			ArbeitskraftGruppe erstes = new ArbeitskraftGruppe();
			erstes.LeaveEditmode();
			ArbeitskraftGruppe zweites = new ArbeitskraftGruppe();
			zweites.Nummer = erstes.Nummer;
			Assert.StartsWith("Die Teamnummer ist bereits vergeben!", Assert.Throws<ApplicationException>(() => zweites.Save()).Message);
			zweites.Reject();

			Werkzeug wz = new Werkzeug();
			wz.Nummer = erstes.Nummer;
			wz.Save();
			Werkzeug doppelt = new Werkzeug();
			doppelt.Nummer = erstes.Nummer;
			Assert.StartsWith("Die Werkzeugnummer ist bereits vergeben!", Assert.Throws<ApplicationException>(() => doppelt.Save()).Message);
			Assert.True(doppelt.IsNew);
		}

		/// <summary>
		/// Teams window, Speichern: a name longer than the header's 100 characters is refused with
		/// the program's message; shortened, the team is saved and another user sees it (the refused
		/// save leaves no transaction open that holds the next one back).
		/// </summary>
		[Fact]
		public void TeamMitZuLangerBezeichnungWirdAbgewiesen()
		{
			User u = Datenbank.User;
			ArbeitskraftGruppe team = new ArbeitskraftGruppe();
			team.Bezeichnung = new string('M', 101);
			Assert.Throws<ApplicationException>(() => team.Save());
			team.Bezeichnung = "Montage 122";
			team.Save();
			team.LeaveEditmode();
			DB_Connection fremd = new DB_Connection("MySQL_Direct", Datenbank.Tenant, Datenbank.Server, Datenbank.Port, Datenbank.Login, Datenbank.Password);
			try
			{
				Assert.Equal("Montage 122", fremd.gettext("SELECT aBezeichnung FROM RessourcenHeader WHERE RessourcenHeaderID=@h", new Parameter("h", team.RessourcenHeaderID)));
			}
			finally
			{
				fremd.Close();
			}
		}

		/// <summary>
		/// Tools window, "Neu": a new tool takes the next tool number, as a new team does; two
		/// new tools saved as they come are both stored, the second with the number after the first's.
		/// </summary>
		[Fact]
		public void NeuesWerkzeugNimmtDieNaechsteNummer()
		{
			User u = Datenbank.User;
			Werkzeug erstes = new Werkzeug();
			erstes.Save();
			Werkzeug zweites = new Werkzeug();
			zweites.Save();

			Assert.Equal(long.Parse(erstes.Nummer) + 1, long.Parse(zweites.Nummer));
			Assert.Equal(zweites.Nummer, Db.gettext("SELECT aNummer FROM RessourcenHeader WHERE RessourcenHeaderID=@h", new Parameter("h", zweites.RessourcenHeaderID)));
		}

		/// <summary>
		/// Tools window: a new tool gets its header on saving; loaded by its number it has its
		/// name, costs and note. Locked by another user it can't be edited or deleted; once free it is
		/// deleted with its header and its row.
		/// </summary>
		[Fact]
		public void WerkzeugAnlegenSperrenUndLoeschen()
		{
			User u = Datenbank.User;
			Werkzeug wz = new Werkzeug();
			wz.Nummer = "WZ-2901";
			wz.Bezeichnung = "Bohrer 8 mm";
			wz.Kostenobjekt.KostenTA = 12.5m;
			wz.Kostenobjekt.KostenTSMasch = 0.75m;
			wz.Bemerkung = "HSS";
			wz.Save();

			Werkzeug geladen = new Werkzeug("WZ-2901");
			Assert.Equal(wz.ID, geladen.ID);
			Assert.Equal("Bohrer 8 mm", geladen.Bezeichnung);
			Assert.Equal(12.5m, geladen.Kostenobjekt.KostenTA);
			Assert.Equal(0.75m, geladen.Kostenobjekt.KostenTSMasch);
			Assert.Equal("HSS", geladen.Bemerkung);

			Db.InsertValues("datensatzsperre", new Parameter("aTabelle", "ressourcenheader"), new Parameter("DatensatzID", geladen.RessourcenHeaderID), new Parameter("UserID", 999));
			Assert.Throws<ApplicationException>(() => geladen.QueryEditmode());
			Assert.Throws<ApplicationException>(() => geladen.Delete());
			Db.nonquery("DELETE FROM datensatzsperre WHERE aTabelle='ressourcenheader' AND UserID=999");
			geladen.Delete();
			Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM RessourcenHeader WHERE RessourcenHeaderID=@h", new Parameter("h", wz.RessourcenHeaderID)));
			Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM Werkzeug WHERE WerkzeugID=@w", new Parameter("w", wz.ID)));
		}

		/// <summary>
		/// Work areas window, "Zuordnen", for a tool: picked in the assignment dialog, the tool
		/// is put into the work area; loaded and saved again (as the tools window does), it stays in it.
		/// </summary>
		[Fact]
		public void WerkzeugDemWerkbereichZuordnen()
		{
			User u = Datenbank.User;
			Werkzeug wz = new Werkzeug();
			wz.Nummer = "WZ-2902";
			wz.Save();
			Werkbereich halle = new Werkbereich();
			halle.Bezeichnung = "Werkzeugausgabe";
			halle.Save();
			halle.LeaveEditmode();
			using (PPS.Organisationseinheiten.RessourcenZuordnungDialog dlg = new PPS.Organisationseinheiten.RessourcenZuordnungDialog(halle))
			{
				((RessourcenPicker)dlg.GetType().GetField("ucRessPicker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg)).Ressource = wz;
				MitMeldung(() => dlg.GetType().GetMethod("buOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { null, EventArgs.Empty }));
				Assert.Equal(System.Windows.Forms.DialogResult.OK, dlg.DialogResult);
			}

			Werkzeug geladen = new Werkzeug(wz.ID);
			geladen.QueryEditmode();
			geladen.Save();
			geladen.LeaveEditmode();
			Assert.Equal(halle.ID.ToString(), Db.gettext("SELECT werkbereichID FROM RessourcenHeader WHERE RessourcenHeaderID=@h", new Parameter("h", wz.RessourcenHeaderID)));
		}

		/// <summary>
		/// Assignment dialog opened for a tool: the tool picked in it and OK is put into that tool's work area.
		/// </summary>
		[Fact]
		public void WerkzeugDemWerkbereichEinerRessourceZuordnen()
		{
			User u = Datenbank.User;
			Werkbereich halle = new Werkbereich();
			halle.Bezeichnung = "Schleiferei";
			halle.Save();
			halle.LeaveEditmode();
			Werkzeug vorhanden = new Werkzeug();
			vorhanden.Nummer = "WZ-2903";
			vorhanden.Werkbereich = halle;
			vorhanden.Save();
			Werkzeug wz = new Werkzeug();
			wz.Nummer = "WZ-2904";
			wz.Save();
			using (PPS.Organisationseinheiten.RessourcenZuordnungDialog dlg = new PPS.Organisationseinheiten.RessourcenZuordnungDialog(vorhanden))
			{
				((RessourcenPicker)dlg.GetType().GetField("ucRessPicker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg)).Ressource = wz;
				MitMeldung(() => dlg.GetType().GetMethod("buOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { null, EventArgs.Empty }));
				Assert.Equal(System.Windows.Forms.DialogResult.OK, dlg.DialogResult);
			}

			Assert.Equal(halle.ID.ToString(), Db.gettext("SELECT werkbereichID FROM RessourcenHeader WHERE RessourcenHeaderID=@h", new Parameter("h", wz.RessourcenHeaderID)));
		}

		/// <summary>
		/// The work areas', tools' and teams' windows (licensed; made as the tests
		/// make licensed windows, then their constructors' steps), each with two records: the first
		/// picked in the list, Bearbeiten, its name changed, the second picked and the save question
		/// answered Yes: the change is stored and the second record is shown.
		/// </summary>
		[Fact]
		public void AndereZeileNachÄnderungWählen()
		{
			User u = Datenbank.User;
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Func<object, string, object[], object> aufruf = (f, name, args) => f.GetType().GetMethods(alle).Single(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(f, args);
			Func<object, string, object> feld = (f, name) => f.GetType().GetField(name, alle).GetValue(f);
			Action<FenvitoBaseForm, System.Windows.Forms.ListView, string, object, object, Func<string>> wechseln = (f, lv, handler, erste, zweite, gespeichert) =>
			{
				Action<object> wählen = id =>
				{
					lv.SelectedItems.Clear();
					lv.Items.Cast<System.Windows.Forms.ListViewItem>().Single(i => i.Tag.Equals(id)).Selected = true;
				};
				lv.SelectedIndexChanged += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, f.GetType().GetMethod(handler, alle));
				aufruf(f, "MaskenLaden", new object[0]);
				aufruf(f, "Editiermodus", new object[] { false });
				f.Show();
				wählen(erste);
				Knopf(f, "buBearbeiten");
				System.Windows.Forms.TextBox name = (System.Windows.Forms.TextBox)feld(f, "tbBezeichnung");
				name.Text = "Geändert";
				FenvitoTests.MitAntwort(m => m.GetType().Name == "MessageBoxForm" && m.DialogResult == System.Windows.Forms.DialogResult.None, m => m.DialogResult = System.Windows.Forms.DialogResult.Yes, () => wählen(zweite));
				Assert.Equal("Geändert|Zweiter", gespeichert() + "|" + name.Text);
			};
			Werkbereich[] bereiche = { new Werkbereich(), new Werkbereich() };
			ArbeitskraftGruppe[] teams = { new ArbeitskraftGruppe(), new ArbeitskraftGruppe() };
			Werkzeug[] werkzeuge = { new Werkzeug(), new Werkzeug() };
			for (int i = 0; i < 2; i++)
			{
				bereiche[i].Bezeichnung = teams[i].Bezeichnung = werkzeuge[i].Bezeichnung = i == 0 ? "Erster" : "Zweiter";
				werkzeuge[i].Nummer = "WZ-530" + i;
				teams[i].SpStatus = SpezifikationStatus.Team;
				teams[i].StatusRessource = RessourcenStatus.Frei;
				foreach (ILockableDatensatz d in new ILockableDatensatz[] { bereiche[i], teams[i], werkzeuge[i] })
				{
					d.Save();
					d.LeaveEditmode();
				}
			}
			using (WerkbereichFormular f = Fenster<WerkbereichFormular>())
			{
				aufruf(f, "InitializeComponent", new object[0]);
				aufruf(f, "InitFenvitoBaseClass", new[] { null, feld(f, "tcWerkbereich"), false });
				f.ChangedHandlerInstallieren((System.Windows.Forms.Control)feld(f, "tabWerkbereich"));
				aufruf(f, "ListeFüllen", new object[0]);
				wechseln(f, (System.Windows.Forms.ListView)feld(f, "lvWerkbereiche"), "lvWerkbereiche_SelectedIndexChanged", bereiche[0].ID, bereiche[1].ID, () => new Werkbereich(bereiche[0].ID).Bezeichnung);
			}
			using (WerkzeugeFormular f = Fenster<WerkzeugeFormular>())
			{
				aufruf(f, "InitializeComponent", new object[0]);
				((OrganisationseinheitPicker)feld(f, "ucWerkbereich")).StrukturTyp = WindowsControlLibrary.SpecialControls.StrukturTyp.Werkbereich;
				f.ChangedHandlerInstallieren((System.Windows.Forms.Control)feld(f, "tabWerkzeug"));
				WerkzeugSuchPanel panel = (WerkzeugSuchPanel)feld(f, "ucSuchPanel");
				aufruf(f, "InitFenvitoBaseClass", new[] { panel, feld(f, "tcWerkzeug"), false });
				panel.SucheBeginnen();
				wechseln(f, panel.ActiveListView, "ListView_SelectedIndexChanged", werkzeuge[0].ID, werkzeuge[1].ID, () => new Werkzeug(werkzeuge[0].ID).Bezeichnung);
			}
			using (ArbeitskraftGruppeFormular f = Fenster<ArbeitskraftGruppeFormular>())
			{
				aufruf(f, "InitializeComponent", new object[0]);
				TeamSuchPanel panel = (TeamSuchPanel)feld(f, "ucSuchPanel");
				aufruf(f, "InitFenvitoBaseClass", new[] { panel, feld(f, "tcTeam"), false });
				((System.Windows.Forms.ComboBox)feld(f, "cobSpezifikation")).Items.AddRange(SpezifikationStatus.GetValues());
				((System.Windows.Forms.ComboBox)feld(f, "cobStatus")).Items.AddRange(RessourcenStatus.GetValues());
				f.ChangedHandlerInstallieren((System.Windows.Forms.Control)feld(f, "tabTeam"));
				aufruf(f, "ListeFüllen", new object[0]);
				wechseln(f, panel.ActiveListView, "ListView_SelectedIndexChanged", teams[0].ID, teams[1].ID, () => new ArbeitskraftGruppe(teams[0].ID).Bezeichnung);
			}
		}

		/// <summary>
		/// The teams' window (licensed) made as the tests make licensed windows, then its constructor's
		/// steps in their order, shown, with the team picked in its list as the user picks it.
		/// </summary>
		private static ArbeitskraftGruppeFormular TeamFenster(ArbeitskraftGruppe team)
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			ArbeitskraftGruppeFormular f = Fenster<ArbeitskraftGruppeFormular>();
			Type t = typeof(ArbeitskraftGruppeFormular);
			Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
			Action<string, object[]> aufruf = (name, args) => t.GetMethods(alle).Single(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(f, args);
			aufruf("InitializeComponent", new object[0]);
			TeamSuchPanel panel = (TeamSuchPanel)feld("ucSuchPanel");
			aufruf("InitFenvitoBaseClass", new[] { panel, feld("tcTeam"), false });
			aufruf("PrepareButtons", new object[] { false });
			f.UpdateButtonLocation();
			((System.Windows.Forms.ComboBox)feld("cobSpezifikation")).Items.AddRange(SpezifikationStatus.GetValues());
			((System.Windows.Forms.ComboBox)feld("cobStatus")).Items.AddRange(RessourcenStatus.GetValues());
			RessourcenPicker picker = (RessourcenPicker)feld("ucArbeitskraft");
			picker.User = Datenbank.User;
			picker.Typ = WindowsControlLibrary.SpecialControls.StrukturTyp.Arbeitskraft;
			f.ChangedHandlerInstallieren((System.Windows.Forms.Control)feld("tabTeam"));
			panel.ActiveListView.SelectedIndexChanged += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, t.GetMethod("ListView_SelectedIndexChanged", alle));
			foreach (string knopf in new[] { "buZuordnen", "buEntfernen" })
				((System.Windows.Forms.Button)feld(knopf)).Click += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, t.GetMethod(knopf + "_Click", alle));
			aufruf("ListeFüllen", new object[0]);
			aufruf("MaskenLaden", new object[0]);
			aufruf("Editiermodus", new object[] { false });
			f.Show();
			panel.ActiveListView.Items.Cast<System.Windows.Forms.ListViewItem>().Single(i => (int)i.Tag == team.ID).Selected = true;
			return f;
		}

		/// <summary>A team saved with the given name, as the teams' window saves a new one.</summary>
		private static ArbeitskraftGruppe TeamAnlegen(string bezeichnung)
		{
			ArbeitskraftGruppe team = new ArbeitskraftGruppe();
			team.Bezeichnung = bezeichnung;
			team.Save();
			team.LeaveEditmode();
			return team;
		}

		/// <summary>
		/// The teams' window, its team picked and Bearbeiten clicked, on its Arbeitskräfte tab: the list,
		/// the worker picker and the Zuordnen and Entfernen buttons lie inside the page and each is the
		/// control at its middle, also with the window grown by 200 x 100. The worker's number typed in the
		/// picker and Zuordnen clicked puts him into the team (Arbeitskraft.TeamID); his row picked and
		/// Entfernen clicked takes him out again.
		/// </summary>
		[Fact]
		public void TeamMitgliedImReiterZuordnenUndEntfernen()
		{
			string nummer = Mitarbeiter(3108, "Rolf");
			Arbeitskraft.PPSArbeitskraftAnlegen(3108, 1);
			ArbeitskraftGruppe team = TeamAnlegen("Team W15d");
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			using (ArbeitskraftGruppeFormular f = TeamFenster(team))
			{
				Func<string, System.Windows.Forms.Control> feld = name => (System.Windows.Forms.Control)typeof(ArbeitskraftGruppeFormular).GetField(name, alle).GetValue(f);
				System.Windows.Forms.Control seite = feld("tabArbeitskräfte");
				Klicken(f, "buBearbeiten");
				ReiterZeigen(seite);
				foreach (System.Drawing.Size größe in new[] { f.Size, f.Size + new System.Drawing.Size(200, 100) })
				{
					f.Size = größe;
					foreach (string name in new[] { "lvArbeitskräfte", "ucArbeitskraft", "buZuordnen", "buEntfernen" })
					{
						System.Windows.Forms.Control c = feld(name);
						Assert.True(seite.ClientRectangle.Contains(c.Bounds), name + " " + c.Bounds + " in " + seite.ClientSize);
						Assert.Same(c, seite.GetChildAtPoint(new System.Drawing.Point(c.Left + c.Width / 2, c.Top + c.Height / 2)));
					}
				}
				Func<string, string> klick = knopf => FenvitoTests.Hinweis(() => MausNachrichten(feld(knopf), new System.Drawing.Point(feld(knopf).Width / 2, feld(knopf).Height / 2), false));
				((RessourcenPicker)feld("ucArbeitskraft")).Text = "P" + nummer;
				Assert.Null(klick("buZuordnen"));
				Assert.Equal(team.ID.ToString(), Db.gettext("SELECT TeamID FROM Arbeitskraft WHERE PersID=3108"));
				((System.Windows.Forms.ListView)feld("lvArbeitskräfte")).Items.Cast<System.Windows.Forms.ListViewItem>().Single(i => i.Text == "P" + nummer).Selected = true;
				Assert.Null(klick("buEntfernen"));
			}
			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM Arbeitskraft WHERE PersID=3108 AND TeamID IS NULL"));
		}

		/// <summary>
		/// The teams' window, its team picked and Bearbeiten clicked (it goes off), nothing typed: the
		/// team is not marked changed (Speichern and Verwerfen stay off) and the window closes without
		/// a question.
		/// </summary>
		[Fact]
		public void TeamNachBearbeitenUnverändert()
		{
			ArbeitskraftGruppe team = TeamAnlegen("Team W15e");
			using (ArbeitskraftGruppeFormular f = TeamFenster(team))
			{
				Klicken(f, "buBearbeiten");
				foreach (string knopf in new[] { "buBearbeiten", "buSpeichern", "buVerwerfen" })
					Assert.False(((System.Windows.Forms.ToolBarButton)typeof(FenvitoBaseForm).GetField(knopf, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).Enabled, knopf);
				Assert.Null(FenvitoTests.Hinweis(f.Close));
			}
		}

		/// <summary>
		/// The shown window's record picked and Bearbeiten clicked (it goes off), nothing typed: the
		/// record is not marked changed (Speichern and Verwerfen stay off). Its name then typed marks it
		/// (both light), Speichern clicked stores it, and the window closes without a question.
		/// </summary>
		private static void NachBearbeitenUnverändertDannGetippt(FenvitoBaseForm f, string name)
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Func<string> knöpfe = () => string.Join("|", new[] { "buBearbeiten", "buSpeichern", "buVerwerfen" }.Select(k => ((System.Windows.Forms.ToolBarButton)typeof(FenvitoBaseForm).GetField(k, alle).GetValue(f)).Enabled));
			Klicken(f, "buBearbeiten");
			Assert.Equal("False|False|False", knöpfe());
			((System.Windows.Forms.TextBox)f.GetType().GetField("tbBezeichnung", alle).GetValue(f)).Text = name;
			Assert.Equal("False|True|True", knöpfe());
			Assert.Null(FenvitoTests.Hinweis(() => Klicken(f, "buSpeichern")));
			Assert.Null(FenvitoTests.Hinweis(f.Close));
		}

		/// <summary>
		/// The work areas' window, made as the tests make licensed windows, then its constructor's
		/// steps in their order, shown, its area picked in its list: Bearbeiten alone marks nothing,
		/// a typed name marks it and is stored, and the area keeps no lock.
		/// </summary>
		[Fact]
		public void WerkbereichNachBearbeitenUnverändert()
		{
			User u = Datenbank.User;
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Werkbereich w = new Werkbereich();
			w.Bezeichnung = "Halle W14";
			w.Save();
			w.LeaveEditmode();
			using (WerkbereichFormular f = Fenster<WerkbereichFormular>())
			{
				Type t = typeof(WerkbereichFormular);
				Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
				Action<string, object[]> aufruf = (name, args) => t.GetMethods(alle).Single(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(f, args);
				aufruf("InitializeComponent", new object[0]);
				aufruf("InitFenvitoBaseClass", new[] { null, feld("tcWerkbereich"), false });
				aufruf("PrepareButtons", new object[] { false });
				f.UpdateButtonLocation();
				f.ChangedHandlerInstallieren((System.Windows.Forms.Control)feld("tabWerkbereich"));
				System.Windows.Forms.ListView liste = (System.Windows.Forms.ListView)feld("lvWerkbereiche");
				liste.SelectedIndexChanged += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, t.GetMethod("lvWerkbereiche_SelectedIndexChanged", alle));
				aufruf("ListeFüllen", new object[0]);
				aufruf("MaskenLaden", new object[0]);
				aufruf("Editiermodus", new object[] { false });
				f.Show();
				liste.Items.Cast<System.Windows.Forms.ListViewItem>().Single(i => (int)i.Tag == w.ID).Selected = true;
				NachBearbeitenUnverändertDannGetippt(f, "Halle W14 B");
			}
			Assert.Equal("Halle W14 B|0", Db.gettext("SELECT CONCAT(aBezeichnung,'|',(SELECT COUNT(*) FROM datensatzsperre s WHERE s.aTabelle='werkbereich' AND s.DatensatzID=WerkbereichID)) FROM Werkbereich WHERE WerkbereichID=@w", new Parameter("w", w.ID)));
		}

		/// <summary>
		/// The tools' window, made as the tests make licensed windows, then its constructor's steps in
		/// their order, shown, its tool picked in its list: Bearbeiten alone marks nothing, a typed name
		/// marks it and is stored, and the tool keeps no lock.
		/// </summary>
		[Fact]
		public void WerkzeugNachBearbeitenUnverändert()
		{
			User u = Datenbank.User;
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Werkzeug wz = new Werkzeug();
			wz.Bezeichnung = "Bohrer W14";
			wz.Save();
			using (WerkzeugeFormular f = Fenster<WerkzeugeFormular>())
			{
				Type t = typeof(WerkzeugeFormular);
				Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
				Action<string, object[]> aufruf = (name, args) => t.GetMethods(alle).Single(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(f, args);
				aufruf("InitializeComponent", new object[0]);
				((OrganisationseinheitPicker)feld("ucWerkbereich")).StrukturTyp = WindowsControlLibrary.SpecialControls.StrukturTyp.Werkbereich;
				f.ChangedHandlerInstallieren((System.Windows.Forms.Control)feld("tabWerkzeug"));
				WerkzeugSuchPanel panel = (WerkzeugSuchPanel)feld("ucSuchPanel");
				panel.VorauswahlSetzen("");
				panel.ActiveListView.SelectedIndexChanged += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, t.GetMethod("ListView_SelectedIndexChanged", alle));
				aufruf("InitFenvitoBaseClass", new[] { panel, feld("tcWerkzeug"), false });
				panel.SucheBeginnen();
				aufruf("PrepareButtons", new object[] { false });
				f.UpdateButtonLocation();
				aufruf("MaskenLaden", new object[0]);
				aufruf("Editiermodus", new object[] { false });
				f.Show();
				panel.ActiveListView.Items.Cast<System.Windows.Forms.ListViewItem>().Single(i => (int)i.Tag == wz.ID).Selected = true;
				NachBearbeitenUnverändertDannGetippt(f, "Bohrer W14 B");
			}
			Assert.Equal("Bohrer W14 B|0", Db.gettext("SELECT CONCAT(aBezeichnung,'|',(SELECT COUNT(*) FROM datensatzsperre s WHERE s.aTabelle='ressourcenheader' AND s.DatensatzID=RessourcenHeaderID)) FROM RessourcenHeader WHERE RessourcenHeaderID=@h", new Parameter("h", wz.RessourcenHeaderID)));
		}
	}
}
