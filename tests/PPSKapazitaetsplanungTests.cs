using System;
using System.Collections;
using System.Linq;
using PPS.Fertigungsaufträge.Enum;
using PPS.Planung.Kapazitätsplanung.Einplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Ressourcen;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	/// <summary>Capacity planning (src/PPS/Planung/Kapazitätsplanung).</summary>
	public class PPSKapazitaetsplanungTests
	{
		private static DB_Connection Db
		{
			get { return Datenbank.User.Datenbankverbindung; }
		}

		/// <summary>
		/// A machine working the standard shift 1 (Mon–Fri 07:00–15:30) of the standard model 1 that
		/// new machines get, with time off 12:00–12:30 as a deviation of the shift, from Monday
		/// 2026-01-05 on.
		/// </summary>
		internal static Maschine MaschineMitSchicht()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			Maschine m = new Maschine();
			Db.nonquery("DELETE FROM abweichung WHERE BetriebskalendarID=1");
			Db.nonquery("INSERT INTO abweichung (BetriebskalendarID, eStatus, VonInMinuten, BisInMinuten) VALUES (1, 1, 720, 750)");
			Db.nonquery("UPDATE SchichtModellHistorySet SET Eintrittsdatum='2026-01-05' WHERE SchichtModellSetID=" + m.SchichtModellSetID);
			return m;
		}

		/// <summary>
		/// Shift arithmetic on that machine: 480 minutes from Monday 07:00 end Monday 15:30
		/// (the break does not count), 600 minutes run into Tuesday 09:00, and 480 minutes back from
		/// Monday 15:30 start at 07:00.
		/// </summary>
		[Fact]
		public void SchichtkalenderEndeUndStart()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			SchichtKapazitätBuilder skb = new SchichtKapazitätBuilder(new ArrayList { MaschineMitSchicht() });
			DateTime montag = new DateTime(2027, 1, 4, 7, 0, 0);

			Assert.Equal(new DateTime(2027, 1, 4, 15, 30, 0), Einplaner.EndeBestimmen(480, montag, skb));
			Assert.Equal(new DateTime(2027, 1, 5, 9, 0, 0), Einplaner.EndeBestimmen(600, montag, skb));
			Assert.Equal(montag, Einplaner.StartBestimmen(480, new DateTime(2027, 1, 4, 15, 30, 0), skb));
		}

		/// <summary>
		/// The machine with a first time model that ended 2025-12-31 before the current one is
		/// in its shift on Monday 10:00 until 15:30, and off shift on a Friday before either model.
		/// </summary>
		[Fact]
		public void SchichtNachAbgelaufenemZeitmodell()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			Maschine m = MaschineMitSchicht();
			Db.nonquery("INSERT INTO SchichtModellHistorySet (SchichtModellSetID, SchichtModellID, Eintrittsdatum, Austrittsdatum, AnfangsschichtID) SELECT SchichtModellSetID, SchichtModellID, '2025-01-06', '2025-12-31', AnfangsschichtID FROM SchichtModellHistorySet WHERE SchichtModellSetID=" + m.SchichtModellSetID);
			SchichtKapazitätBuilder skb = new SchichtKapazitätBuilder(new ArrayList { m });
			DateTime ende = new DateTime();

			Assert.True(PPS.Planung.Kapazitätsplanung.Einplanung.Converter.InSchicht(skb, new DateTime(2027, 1, 4, 10, 0, 0), ref ende, false, false));
			Assert.Equal(new DateTime(2027, 1, 4, 15, 30, 0), ende);
			Assert.False(PPS.Planung.Kapazitätsplanung.Einplanung.Converter.InSchicht(skb, new DateTime(2025, 1, 3, 10, 0, 0), ref ende, false, false));
		}

		/// <summary>
		/// What the scheduler stores: the run of an order's position 10 booked on the machine
		/// Monday 07:00–15:30 is read back with its times and machine; another booking of the
		/// machine from 10:00 to 11:00 collides with it, one on Tuesday does not; unscheduling the
		/// order (DeleteTerminierung) removes its bookings.
		/// </summary>
		[Fact]
		public void RessourcenbelegungSpeichernKollisionAusplanen()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			Maschine m = new Maschine();
			int auftrag = Db.InsertValues_ID("fertigungsauftrag", new Parameter("bFertigungsauftragTyp", 1), new Parameter("eStatus", 1));
			DateTime montag = new DateTime(2027, 1, 4, 7, 0, 0);

			Ressourcenbelegung rb = new Ressourcenbelegung(auftrag, 10, System.Drawing.Color.Blue, Bearbeitungstyp.Durchlauf, FertigungsauftragTyp.Produktion, FertigungsauftragStatus.Terminiert);
			rb.DateVon = montag;
			rb.DateBis = montag.AddHours(8.5);
			rb.InvolvedRessourcen.Add(m.RessourcenHeaderID);
			rb.Save();

			Ressourcenbelegung geladen = new Ressourcenbelegung(rb.ID);
			Assert.Equal(montag, geladen.DateVon);
			Assert.Equal(new DateTime(2027, 1, 4, 15, 30, 0), geladen.DateBis);
			Assert.Equal(new ArrayList { m.RessourcenHeaderID }, geladen.InvolvedRessourcen);
			Assert.True(Ressourcenbelegung.Kollidiert(montag.AddHours(3), montag.AddHours(4), m.RessourcenHeaderID));
			Assert.False(Ressourcenbelegung.Kollidiert(montag.AddDays(1), montag.AddDays(1).AddHours(1), m.RessourcenHeaderID));

			Ressourcenbelegung.DeleteTerminierung(auftrag);
			Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM ressourcenbelegung WHERE FeAuID=" + auftrag));
		}

		/// <summary>
		/// The control centre's settings of user 5 start from the defaults (their row is
		/// written at once); with the colour by order switched off and costs from the resources
		/// switched on they are stored as display options 257, warnings 8 (MeldungPlanungAK starts
		/// off) and scroll speed 2. A global timer of 500 minutes is stored as 120.
		/// </summary>
		[Fact]
		public void LeitstandEinstellungenSpeichern()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			LeitstandEFNutzereinstellungen n = LeitstandEFNutzereinstellungen.GetNutzereinstellungen(5);
			n.FarbeNachFA = false;
			n.KostenAusRessourcen = true;
			n.Save();
			Assert.Equal("257;8;2", Db.gettext("SELECT CONCAT(anzeigeoptionen, ';', warnmeldungen, ';', scroll) FROM lefnutzereinstellungen WHERE UserID=5"));

			LeitstandEFGlobaleEinstellungen.Reset();
			LeitstandEFGlobaleEinstellungen g = LeitstandEFGlobaleEinstellungen.GetGlobaleEinstellungen();
			g.TimerInterval = 500;
			g.Save();
			Assert.Equal("120", Db.gettext("SELECT timer FROM lefglobaleeinstellungen"));
		}

		/// <summary>
		/// Machine time recording: starting the run of operation 55 on machine 1 by worker 7
		/// opens one entry, starting it again opens none, and without a worker nothing is started;
		/// ending it gives the entry its end. A recorded entry is counted within a time window.
		/// </summary>
		[Fact]
		public void MaschinenzeitErfassen()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			Db.nonquery("DELETE FROM LEFmaschZeiterfassung");
			DateTime start = DateTime.UtcNow.AddMinutes(-90);
			LEFmaschZeiterfassung.Beginnen(start, 1, 7, 55, Bearbeitungstyp.Durchlauf);
			LEFmaschZeiterfassung.Beginnen(start, 1, 7, 55, Bearbeitungstyp.Durchlauf);
			LEFmaschZeiterfassung.Beginnen(start, 1, 0, 55, Bearbeitungstyp.Durchlauf);
			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM LEFmaschZeiterfassung WHERE dateEndeUTC IS NULL"));
			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM LEFmaschZeiterfassung"));

			LEFmaschZeiterfassung.Beenden(1, 7, 55, Bearbeitungstyp.Durchlauf);
			Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM LEFmaschZeiterfassung WHERE dateEndeUTC IS NULL"));

			// A recorded run from 08:00 to 10:00 counts 3600 seconds in the window 09:00–12:00.
			int lefMaschine = Db.InsertValues_ID("lefmaschine", new Parameter("MaschineID", 1));
			Db.InsertValues("LEFmaschZeiterfassung", new Parameter("FAPagID", 56), new Parameter("MaschineID", 1), new Parameter("ArbeitskraftID", 7),
				new Parameter("bBearbTyp", 1), new Parameter("dateStartUTC", new DateTime(2027, 1, 4, 8, 0, 0)), new Parameter("dateEndeUTC", new DateTime(2027, 1, 4, 10, 0, 0)));
			LEFmaschZeiterfassung lauf = Assert.Single(LEFmaschZeiterfassung.LadeEinträgeSortiert(56, lefMaschine));
			Assert.Equal(3600u, lauf.SekundenVonBis(new DateTime(2027, 1, 4, 9, 0, 0), new DateTime(2027, 1, 4, 12, 0, 0), false));
		}

		/// <summary>
		/// Actual net times: 3600 seconds of operation 57 stored on a machine are read back
		/// by that machine's control-centre entry, whose ID is not the machine's.
		/// </summary>
		[Fact]
		public void NettoIstZeitenDerLeitstandMaschine()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			Maschine m = new Maschine();
			int lefMaschine = Db.InsertValues_ID("lefmaschine", new Parameter("LEFmaschineID", m.ID + 1000), new Parameter("MaschineID", m.ID));
			Db.InsertValues("lefistnettozeiten", new Parameter("FAPagID", 57), new Parameter("MaschineID", m.ID), new Parameter("bBearbTyp", (int)Bearbeitungstyp.Durchlauf),
				new Parameter("dateMonat", new DateTime(2027, 3, 1)), new Parameter("istzeitSekunden", 3600));

			LEFnettoIstZeit ist = Assert.Single(LEFnettoIstZeit.LadeEinträgeSortiert(57, lefMaschine));
			Assert.Equal(3600u, ist.IstNettoZeitSekunden);
			Assert.Equal(3600u, Assert.Single(LEFnettoIstZeit.LadeEinträgeSortiertNachFapID(new DateTime(2027, 3, 15), lefMaschine)).IstNettoZeitSekunden);
		}

		/// <summary>
		/// Machine 3's month March 2027 with a target of 9600 minutes (160 h) and a target
		/// cost of 8000 costs 50 an hour; stored, it is read back with the same rate.
		/// </summary>
		[Fact]
		public void MaschinenMonatSollkosten()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			// The control centre counts in unit 12, minutes.
			LEFmaschinenMonat monat = LEFmaschinenMonat.NeuerMaschinenMonat(new DateTime(2027, 3, 15), 3, false);
			monat.SollZeit = new WertEinheit(9600, Einheiten.GetEinheitByID(12));
			monat.SollKostenGesamt = 8000;
			Assert.Equal(50m, monat.SollKostenProStunde);
			monat.Save();

			LEFmaschinenMonat geladen = LEFmaschinenMonat.GetBelegung(new DateTime(2027, 3, 1), 3, false);
			Assert.False(geladen.IsNew);
			Assert.Equal(50m, geladen.SollKostenProStunde);
		}

		/// <summary>
		/// With the control centre's assignments: a machine's month March 2027 (target 8000)
		/// holds one in-house run of an order with 7680 net minutes (128 h) → plan 128 h net at
		/// 62.50 an hour; 120 minutes recorded on the machine for that operation are its actual
		/// time (net = gross, as planned) → 4000 an hour.
		/// </summary>
		[Fact]
		public void MaschinenMonatPlanUndIstAusZuordnungen()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			Maschine m = new Maschine();
			int lefMaschine = Db.InsertValues_ID("lefmaschine", new Parameter("MaschineID", m.ID));
			int basis = Db.InsertValues_ID("basisartikel", new Parameter("aMatchcode", "Welle"));
			int variante = Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "W-23"), new Parameter("aBez", "Welle"));
			int auftrag = Db.InsertValues_ID("fertigungsauftrag", new Parameter("bFertigungsauftragTyp", (int)FertigungsauftragTyp.Auftrag), new Parameter("eStatus", 1));
			int fap = Db.InsertValues_ID("Fertigungsauftragsposition", new Parameter("AuftragID", auftrag), new Parameter("aPositionsNummer", "1.1"));
			DateTime start = new DateTime(2027, 3, 8, 0, 0, 0, DateTimeKind.Local).ToUniversalTime();
			Db.InsertValues("lefzuordnung", new Parameter("VariantenID", variante), new Parameter("FAID", auftrag), new Parameter("FAPagID", fap),
				new Parameter("LEFmaschineID", lefMaschine), new Parameter("bEigenleistung", 1), new Parameter("bBearbTyp", (int)Bearbeitungstyp.Durchlauf),
				new Parameter("dateStartUTC", start), new Parameter("dateEndeUTC", start.AddMinutes(7680)), new Parameter("dauerNettoVorab", 7680));
			Db.InsertValues("LEFmaschZeiterfassung", new Parameter("FAPagID", fap), new Parameter("MaschineID", m.ID), new Parameter("bBearbTyp", (int)Bearbeitungstyp.Durchlauf),
				new Parameter("dateStartUTC", start.AddHours(8)), new Parameter("dateEndeUTC", start.AddHours(10)));

			LEFmaschinenMonat monat = MonatBerechnet(lefMaschine, 8000);
			Assert.Equal(7680m, monat.PlanZeitNetto.Wert);
			Assert.Equal(62.5m, monat.PlanKostenNettoProStunde);
			Assert.Equal(120m, monat.IstZeitNetto.Wert);
			Assert.Equal(4000m, monat.IstKostenNettoProStunde);
		}

		/// <summary>
		/// Placing an order: an order of 5 pieces whose one operation (setup 10 min, 3 min a
		/// piece of labour, no machine) is planned gives a setup assignment of 10 minutes and a run
		/// of 15 minutes, without a message; stored, the order's assignments load back.
		/// </summary>
		[Fact]
		public void ZuordnungenAusFertigungsauftrag()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			PPS.Planung.Technologien.Technologie t = new PPS.Planung.Technologien.Technologie(false);
			t.TechnologieNummer = "LEF-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			t.Bezeichnung = "Welle";
			t.Bearbeiter = u;
			t.Losgröße = new WertEinheit(1, Einheiten.GetEinheitByID(32));
			PPS.Planung.Arbeitsgänge.Arbeitsgang ag = new PPS.Planung.Arbeitsgänge.Arbeitsgang();
			ag.Nummer = t.TechnologieNummer + "/10";
			ag.Bezeichnung = "Drehen";
			ag.CanEigen = true;
			ag.Eigenleistung.Zeitobjekt.TA = new WertEinheit(10, Einheiten.GetEinheitByID(12));
			ag.Eigenleistung.Zeitobjekt.TSLohn = new WertEinheit(3, Einheiten.GetEinheitByID(12));
			ag.Eigenleistung.Modified = true;
			ag.Save(true);
			PPS.Planung.Technologien.TechnologiePosition pos = new PPS.Planung.Technologien.TechnologiePosition(t.Positioncollection, t);
			pos.PositionsNummer = 10;
			pos.Arbeitsgang = ag.CopyForAuftrag();
			pos.KomponentID = pos.Arbeitsgang.ID;
			pos.CanEigenleistung = true;
			t.Positioncollection.Update();
			t.Save();
			t.BasisArtikel.Save();

			int auftrag = Db.InsertValues_ID("fertigungsauftrag", new Parameter("bFertigungsauftragTyp", (int)FertigungsauftragTyp.Auftrag), new Parameter("eStatus", FertigungsauftragStatus.Erstellt.ID),
				new Parameter("TechnologieID", t.ID), new Parameter("fpSollmenge", 5m), new Parameter("fpSollmengeWE", 32), new Parameter("fpZusatzmenge", 0m), new Parameter("fpZusatzmengeWE", 32));
			int haupt = Db.InsertValues_ID("Fertigungsauftragsposition", new Parameter("AuftragID", auftrag), new Parameter("eTyp", PPS.Planung.Technologien.PositionsTyp.Technologie.ID), new Parameter("aPositionsNummer", "1"));
			Db.InsertValues("Fertigungsauftragsposition", new Parameter("AuftragID", auftrag), new Parameter("OberPositionID", haupt), new Parameter("eTyp", PPS.Planung.Technologien.PositionsTyp.Arbeitsgang.ID),
				new Parameter("aPositionsNummer", "1.10"), new Parameter("TechPosID", pos.PosID), new Parameter("KomponentenID", pos.Arbeitsgang.ID), new Parameter("fpMengeAGSoll", 5m),
				new Parameter("fpSollMenge", 5m), new Parameter("fpSollMengeWE", 32));

			string meldungen;
			System.Collections.Generic.List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung.LEFzuordnung> neu =
				PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung.LEFzuordnung.ErzeugeAusFA(new PPS.Fertigungsaufträge.Fertigungsauftrag(auftrag), out meldungen, null, LeitstandEFNutzereinstellungen.GetNutzereinstellungen(u.ID));

			Assert.Equal("", meldungen);
			Assert.Equal(2, neu.Count);
			Assert.Equal(Bearbeitungstyp.Rüst, neu[0].BearbTyp);
			Assert.Equal(10, neu[0].NettoMinuten);
			Assert.Equal(Bearbeitungstyp.Durchlauf, neu[1].BearbTyp);
			Assert.Equal(15, neu[1].NettoMinuten);

			foreach (var z in neu)
				z.Save();
			Assert.Equal(2, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung.LEFzuordnung.LadeEinträgeFA(auftrag, null, null, LeitstandEFNutzereinstellungen.GetNutzereinstellungen(u.ID), false).Count);
		}

		/// <summary>
		/// Placing an order on a machine: an order of 10 pieces whose operation runs 3 seconds
		/// a piece on weekdays only (net machine time: weekday 1, Saturday, Sunday and holidays 0)
		/// gives a run of 0 whole minutes; placed on the machine's row on Sunday 20:00 (as a drop
		/// does: the row, then the start), it runs 1 net minute, to Monday 00:01.
		/// </summary>
		[Fact]
		public void KurzerLaufAmSonntagPlatziert()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			Maschine m = new Maschine();
			PPS.Fertigungsaufträge.Fertigungsauftrag fa = AuftragAufMaschine(17010, m);
			PPS.Planung.Arbeitsgänge.Arbeitsgang ag = fa.Technologie.Positioncollection[0].Arbeitsgang;
			ag.QueryEditmode();
			ag.Eigenleistung.Zeitobjekt.TSMasch = new WertEinheit(0.05m, Einheiten.GetEinheitByID(12));
			ag.Eigenleistung.Zeitobjekt.TSMaschNettoEnabled = true;
			ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioWerktag = 1;
			ag.Eigenleistung.Modified = true;
			ag.Save(true);
			ag.LeaveEditmode();
			LEFmaschineCollection.NeueMaschinenEintragen();
			LEFmaschine lefMaschine = new LEFmaschine(int.Parse(Db.gettext("SELECT LEFmaschineID FROM lefmaschine WHERE MaschineID=" + m.ID)));

			string meldungen;
			PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung.LEFzuordnung lauf = System.Linq.Enumerable.Single(
				PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung.LEFzuordnung.ErzeugeAusFA(new PPS.Fertigungsaufträge.Fertigungsauftrag(fa.ID), out meldungen, null, LeitstandEFNutzereinstellungen.GetNutzereinstellungen(u.ID)),
				z => z.BearbTyp == Bearbeitungstyp.Durchlauf);
			Assert.Equal(0, lauf.NettoMinuten);
			lauf.SetZeichenObjekt(new MaschinenObjekt(lefMaschine));
			lauf.SetStartZeitUTC(new DateTime(2027, 1, 3, 20, 0, 0, DateTimeKind.Local).ToUniversalTime(), LEFzeitberechnung.ÄNDERE_ENDEZEIT);

			Assert.Equal(1, lauf.NettoMinuten);
			Assert.Equal(new DateTime(2027, 1, 4, 0, 1, 0), lauf.EndeZeitUTC.ToLocalTime());
		}

		/// <summary>
		/// March 2027 of this machine with this target cost, computed. (Apart from the test method,
		/// so the month class takes its minute unit only once the test has stored it.)
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static LEFmaschinenMonat MonatBerechnet(int lefMaschine, decimal sollKosten)
		{
			LEFmaschinenMonat monat = LEFmaschinenMonat.NeuerMaschinenMonat(new DateTime(2027, 3, 1), lefMaschine, false);
			monat.SollKostenGesamt = sollKosten;
			monat.BerechneFallsNotwendig();
			return monat;
		}

		/// <summary>
		/// What rough-cut planning stores: a backward plan of order 5 from Monday 07:00 to
		/// 15:30 is read back with its times and direction; deleting it removes its row.
		/// </summary>
		[Fact]
		public void GrobplanungSpeichernLadenLöschen()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			PPS.Planung.Kapazitätsplanung.Grobplanung gp = new PPS.Planung.Kapazitätsplanung.Grobplanung(5, PPS.Planung.Kapazitätsplanung.Planungstyp.rückwärts);
			gp.Start = new DateTime(2027, 1, 4, 7, 0, 0);
			gp.Ende = new DateTime(2027, 1, 4, 15, 30, 0);
			gp.Save();

			PPS.Planung.Kapazitätsplanung.Grobplanung geladen = new PPS.Planung.Kapazitätsplanung.Grobplanung(gp.ID);
			Assert.Equal(new DateTime(2027, 1, 4, 7, 0, 0), geladen.Start);
			Assert.Equal(new DateTime(2027, 1, 4, 15, 30, 0), geladen.Ende);
			Assert.Equal(PPS.Planung.Kapazitätsplanung.Planungstyp.rückwärts, geladen.Typ);

			geladen.Delete();
			Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM grobplanung WHERE GrPlID=@id", new Parameter("id", gp.ID)));
		}

		/// <summary>
		/// An operation's warnings: hiding the late-start warning of operation 55 keeps a row
		/// with its bit; the outsourcer and machine warnings share one bit; showing it again
		/// removes the row.
		/// </summary>
		[Fact]
		public void ArbeitsgangMeldungenAusblenden()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			Db.nonquery("DELETE FROM LEFfehler");
			LEFfehlerArbeitsgang f = new LEFfehlerArbeitsgang(55, 0, 0);
			f.AddMeldungTyp(LEFagMeldungTyp.VERSPÄTET_BEGONNEN, false);
			Assert.Equal("4", Db.gettext("SELECT optionen FROM LEFfehler WHERE FAPagID=55 AND BestellungArtikelPositionID IS NULL"));
			Assert.False(f.MeldungAnzeigen(LEFagMeldungTyp.VERSPÄTET_BEGONNEN));
			Assert.True(f.MeldungAnzeigen(LEFagMeldungTyp.NOCH_NICHT_BEGONNEN));

			f.AddMeldungTyp(LEFagMeldungTyp.EL_FREMDLEISTER, false);
			Assert.False(f.MeldungAnzeigen(LEFagMeldungTyp.FL_MASCHINE));

			f.AddMeldungTyp(LEFagMeldungTyp.VERSPÄTET_BEGONNEN, true);
			f.AddMeldungTyp(LEFagMeldungTyp.FL_MASCHINE, true);
			Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM LEFfehler"));
		}

		/// <summary>
		/// Days with too few workers: hiding the 10th keeps it in the hidden days of the 9th to
		/// 11th, and of the days 9th–11th only the 9th and 11th are shown.
		/// </summary>
		[Fact]
		public void ZuWenigAKTageAusblenden()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			Db.nonquery("DELETE FROM LEFfehlerZuWenigAK");
			new LEFfehlerZuWenigAK(new DateTime(2027, 3, 10)).SetAnzeigen(false);

			LeitstandEF leitstand = new LeitstandEF();
			leitstand.AuszublendendeAKfehler = LEFfehlerZuWenigAK.Auszublenden(new DateTime(2027, 3, 9), new DateTime(2027, 3, 11));
			Assert.Equal(new[] { new DateTime(2027, 3, 10) }, leitstand.AuszublendendeAKfehler);

			DateTime[] tage = { new DateTime(2027, 3, 9), new DateTime(2027, 3, 10), new DateTime(2027, 3, 11) };
			Assert.Equal(new[] { new DateTime(2027, 3, 9), new DateTime(2027, 3, 11) }, LEFfehlerZuWenigAK.Anzuzeigen(tage, leitstand));
		}

		/// <summary>
		/// Placement areas: a new outsourcer area goes after the last position; the outsourcer
		/// list holds only it; after deleting the first area the positions are renumbered 1..n.
		/// </summary>
		[Fact]
		public void AblagenAnlegenUndNummerieren()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			Db.nonquery("DELETE FROM LEFablage");
			LEFablage lager = new LEFablage(LEFablageTyp.LAGER, "Lager 1", "");
			LEFablage fl = new LEFablage(LEFablageTyp.FREMDLEISTER, "Härterei", "extern");
			Assert.Equal(1, lager.Position);
			Assert.Equal(2, fl.Position);

			LEFablageCollection fremdleister = new LEFablageCollection();
			fremdleister.LadeFremdleister();
			Assert.Single(fremdleister);
			Assert.Equal("Härterei", fremdleister[0].Bezeichnung);

			lager.Delete();
			LEFablageCollection.PositionsnummernÜberprüfen();
			Assert.Equal(1, new LEFablage(fl.ID).Position);
		}

		/// <summary>
		/// Placing an operation on a machine: weekday/Saturday/Sunday rates 1.0/0.5/0, 3000 net
		/// minutes from Friday 00:00 local, no holidays → the earliest end is Monday 14:00 local
		/// (1440 + 720 + 0 + 840).
		/// </summary>
		[Fact]
		public void FrühestesEndeNachTagesraten()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung.LEFzuordnung lefz =
				new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung.LEFzuordnung(null, LeitstandEFNutzereinstellungen.GetNutzereinstellungen(u.ID));
			lefz.LefMaschineID = 1;
			lefz.SetStartZeitUTC(new DateTime(2027, 1, 8, 0, 0, 0, DateTimeKind.Local).ToUniversalTime(), LEFzeitberechnung.ÄNDERE_ENDEZEIT);
			lefz.SetRaten(1.0m, 0.5m, 0m, 0m, 3000, LEFzeitberechnung.ÄNDERE_ENDEZEIT);

			Assert.Equal(new DateTime(2027, 1, 11, 14, 0, 0), lefz.FrühestesEndeUTCausNettoMinuten().ToLocalTime());
		}
	
		/// <summary>
		/// An order (status Erstellt, 10 pieces) working a copy of a technology with one operation
		/// of 48 min machine time per piece (480 min, no setup unless given) on that machine with shift 1.
		/// </summary>
		private static PPS.Fertigungsaufträge.Fertigungsauftrag AuftragAufMaschine(int nummer, Maschine m, int rüsten = 0)
		{
			Benutzerverwaltung.User u = Datenbank.User;
			PPS.Planung.Technologien.Technologie kopie = PPSPlanungTests.NeueTechnologie("T-" + nummer, 1, 10).CopyForAuftrag();
			PPS.Planung.Technologien.TechnologiePosition tp = kopie.Positioncollection[0];
			PPS.Planung.Arbeitsgänge.Arbeitsgang ag = tp.Arbeitsgang;
			Einheit minute = ag.Eigenleistung.Zeitobjekt.TA.AktEinheit;
			ag.QueryEditmode();
			ag.Eigenleistung.Zeitobjekt.TA = new WertEinheit(rüsten, minute);
			ag.Eigenleistung.Zeitobjekt.TSMasch = new WertEinheit(48, minute);
			ag.Eigenleistung.Modified = true;
			ag.Save(true);
			ag.LeaveEditmode();
			PPS.Planung.Arbeitsgänge.EigenleistungRessourcen elr = new PPS.Planung.Arbeitsgänge.EigenleistungRessourcen(ag, ag.Eigenleistung.EigenleistungID);
			elr.Ressource = m;
			elr.Einrichter = true;
			elr.Bearbeiter = true;
			elr.Save();
			// The position is the order's own work (as the position dialog marks an in-house operation).
			Db.nonquery("UPDATE techposition SET bCanEigen=1 WHERE PositionID=@p", new Parameter("p", tp.PosID));

			int stück = (int)EEinheitenID.Stück;
			int id = Db.InsertValues_ID("Fertigungsauftrag",
				new Parameter("aAuftragNummer", nummer), new Parameter("eStatus", FertigungsauftragStatus.Erstellt.ID), new Parameter("eArt", PPS.Fertigungsaufträge.Enum.FertigungsauftragArt.Lagerauftrag.ID),
				new Parameter("fpSollmenge", 10m), new Parameter("fpSollmengeWE", stück), new Parameter("fpZusatzmenge", 0m), new Parameter("fpZusatzmengeWE", stück),
				new Parameter("TechnologieID", kopie.ID), new Parameter("Bearbeiter", u.ID), new Parameter("dateAngelegt", DateTime.Now));
			int haupt = Db.InsertValues_ID("Fertigungsauftragsposition", new Parameter("AuftragID", id), new Parameter("OberPositionID", null),
				new Parameter("eTyp", PPS.Planung.Technologien.PositionsTyp.Technologie.ID), new Parameter("aPositionsNummer", "1"), new Parameter("KomponentenID", kopie.ID),
				new Parameter("fpSollMenge", 10m), new Parameter("fpSollMengeWE", stück));
			Db.InsertValues_ID("Fertigungsauftragsposition", new Parameter("AuftragID", id), new Parameter("OberPositionID", haupt),
				new Parameter("eTyp", PPS.Planung.Technologien.PositionsTyp.Arbeitsgang.ID), new Parameter("aPositionsNummer", "2"), new Parameter("KomponentenID", ag.ID),
				new Parameter("TechPosID", tp.PosID), new Parameter("fpMengeAGSoll", 10m), new Parameter("fpSollMenge", 10m), new Parameter("fpSollMengeWE", stück));
			return new PPS.Fertigungsaufträge.Fertigungsauftrag(id);
		}

		/// <summary>
		/// The order scheduled forward from Monday 07:00 onto its machine is Terminiert with
		/// one booking Monday 07:00–15:30 (480 min, the break not counted); unscheduling it
		/// deletes the booking and sets it back to Erstellt.
		/// </summary>
		[Fact]
		public void AuftragEinplanenUndAusplanen()
		{
			Maschine m = MaschineMitSchicht();
			PPS.Fertigungsaufträge.Fertigungsauftrag fa = AuftragAufMaschine(17001, m);
			DateTime montag = new DateTime(2027, 1, 4, 7, 0, 0);

			Assert.True(new Einplaner(ref fa, PPS.Planung.Kapazitätsplanung.Planungstyp.vorwärts, PPS.Planung.Kapazitätsplanung.Materialplanungstyp.aus, montag, false, false, false, true).EinplanungStarten());

			Assert.Equal(FertigungsauftragStatus.Terminiert, new PPS.Fertigungsaufträge.Fertigungsauftrag(fa.ID).Status);
			Assert.Equal("2027-01-04 07:00:00|2027-01-04 15:30:00", Db.gettext("SELECT GROUP_CONCAT(CONCAT(dateVon,'|',dateBis)) FROM ressourcenbelegung WHERE FeAuID=@id", new Parameter("id", fa.ID)));

			Ausplaner.Ausplanen(false, fa);

			Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM ressourcenbelegung WHERE FeAuID=@id", new Parameter("id", fa.ID)));
			Assert.Equal(FertigungsauftragStatus.Erstellt, new PPS.Fertigungsaufträge.Fertigungsauftrag(fa.ID).Status);
		}

		/// <summary>
		/// Backward: the order scheduled to end Monday 15:30 gets its booking Monday
		/// 07:00–15:30 and must start by Monday 07:00.
		/// </summary>
		[Fact]
		public void AuftragRückwärtsEinplanen()
		{
			PPS.Fertigungsaufträge.Fertigungsauftrag fa = AuftragAufMaschine(17005, MaschineMitSchicht());
			DateTime ende = new DateTime(2027, 1, 4, 15, 30, 0);

			Assert.True(new Einplaner(ref fa, PPS.Planung.Kapazitätsplanung.Planungstyp.rückwärts, PPS.Planung.Kapazitätsplanung.Materialplanungstyp.aus, ende, false, false, false, true).EinplanungStarten());

			Assert.Equal("2027-01-04 07:00:00|2027-01-04 15:30:00", Db.gettext("SELECT GROUP_CONCAT(CONCAT(dateVon,'|',dateBis)) FROM ressourcenbelegung WHERE FeAuID=@id", new Parameter("id", fa.ID)));
			Assert.Equal(new DateTime(2027, 1, 4, 7, 0, 0), (DateTime)fa.SpaetestensBeginnAm);
		}

		/// <summary>
		/// Finite capacity: a second order of a full shift scheduled on the same machine from
		/// Monday 07:00 is placed after the first: its booking begins where the first ends (Monday
		/// 15:30, the shift's end; the scheduler moves a start only to the end of the booking it
		/// collides with) and its 480 minutes end Tuesday 15:30.
		/// </summary>
		[Fact]
		public void ZweiterAuftragNachDemErsten()
		{
			Maschine m = MaschineMitSchicht();
			PPS.Fertigungsaufträge.Fertigungsauftrag fa1 = AuftragAufMaschine(17006, m);
			PPS.Fertigungsaufträge.Fertigungsauftrag fa2 = AuftragAufMaschine(17007, m);
			DateTime montag = new DateTime(2027, 1, 4, 7, 0, 0);

			Assert.True(new Einplaner(ref fa1, PPS.Planung.Kapazitätsplanung.Planungstyp.vorwärts, PPS.Planung.Kapazitätsplanung.Materialplanungstyp.aus, montag, false, false, false, true).EinplanungStarten());
			Assert.True(new Einplaner(ref fa2, PPS.Planung.Kapazitätsplanung.Planungstyp.vorwärts, PPS.Planung.Kapazitätsplanung.Materialplanungstyp.aus, montag, false, false, false, true).EinplanungStarten());

			Assert.Equal("2027-01-04 15:30:00|2027-01-05 15:30:00", Db.gettext("SELECT GROUP_CONCAT(CONCAT(dateVon,'|',dateBis)) FROM ressourcenbelegung WHERE FeAuID=@id", new Parameter("id", fa2.ID)));
		}

		/// <summary>
		/// The board: the control centre's drawing ground loaded by day from Monday with the
		/// machines shows the scheduled order's booking as a bar in its machine's row, from
		/// Monday 07:00 to 15:30 on the time axis (80 pixels a day).
		/// </summary>
		[Fact]
		public void PlantafelZeigtBelegung()
		{
			Maschine m = MaschineMitSchicht();
			PPS.Fertigungsaufträge.Fertigungsauftrag fa = AuftragAufMaschine(17008, m);
			DateTime montag = new DateTime(2027, 1, 4, 7, 0, 0);
			Assert.True(new Einplaner(ref fa, PPS.Planung.Kapazitätsplanung.Planungstyp.vorwärts, PPS.Planung.Kapazitätsplanung.Materialplanungstyp.aus, montag, false, false, false, true).EinplanungStarten());
			int rb = int.Parse(Db.gettext("SELECT RessourcenBelegungsID FROM ressourcenbelegung WHERE FeAuID=@id", new Parameter("id", fa.ID)));

			using (PPS.Planung.Kapazitätsplanung.Einplanung.Controls.PlanGround pg = new PPS.Planung.Kapazitätsplanung.Einplanung.Controls.PlanGround())
			{
				pg.LoadPlanGround(PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen.Anzeigemodus.Art.Tag, new ArrayList { WindowsControlLibrary.SpecialControls.StrukturTyp.Maschine }, false, montag.Date, 0);

				PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte.BalkenObjekt balken = null;
				foreach (PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte.BalkenObjekt b in pg.BalkenObjekte)
					if (b.RessourcenBelegungsID == rb)
						balken = b;
				Assert.NotNull(balken);
				Assert.Equal(m.RessourcenHeaderID, balken.RessourcenHeaderID);
				Assert.Equal(Umplaner.DatumInKoordinatenUmrechnen(montag, PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen.Anzeigemodus.Art.Tag, pg.AnzeigeStart), balken.BoundingRectangle.Left);
				Assert.Equal(Umplaner.DatumInKoordinatenUmrechnen(montag.AddHours(8.5), PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen.Anzeigemodus.Art.Tag, pg.AnzeigeStart), balken.BoundingRectangle.Right);
			}
		}

		/// <summary>
		/// The planning board (licensed) made as its constructor makes it (its field initialisers,
		/// InitializeComponent, Init) opens: the settings its user kept are loaded before Init shows
		/// them, so its time line starts, for a user who kept none, a year before today.
		/// </summary>
		[Fact]
		public void PlantafelÖffnetMitZeitstrahlDesBenutzers()
		{
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			using (Plantafel f = Plantafelfenster())
			{
				Assert.Equal(Db.GetDate().Date.AddYears(-1), ((FenvitoDatePicker)typeof(Plantafel).GetField("dtZeitAb", alle).GetValue(f)).Value.Date);
			}
		}

		/// <summary>The planning board made as its constructor makes it (its field initialisers, InitializeComponent, Init), shown.</summary>
		private static Plantafel Plantafelfenster()
		{
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			Plantafel f = PPSRessourcenTests.Fenster<Plantafel>();
			typeof(Plantafel).GetField("ressourcenFilter", alle).SetValue(f, new ArrayList());
			typeof(Plantafel).GetField("init", alle).SetValue(f, true);
			typeof(Plantafel).GetMethod("InitializeComponent", alle).Invoke(f, null);
			typeof(Plantafel).GetMethod("Init", alle).Invoke(f, null);
			f.Show();
			return f;
		}

		/// <summary>
		/// The rough plans of an order: choosing the order in the rough-cut search panel lists
		/// its one plan, a backward one, with the plan's ID in the row.
		/// </summary>
		[Fact]
		public void GrobplanungenDesAuftragsGelistet()
		{
			PPS.Fertigungsaufträge.Fertigungsauftrag fa = AuftragAufMaschine(17009, MaschineMitSchicht());
			PPS.Planung.Kapazitätsplanung.Grobplanung gp = new PPS.Planung.Kapazitätsplanung.Grobplanung(fa.ID, PPS.Planung.Kapazitätsplanung.Planungstyp.rückwärts);

			using (PPS.Planung.Kapazitätsplanung.GrobplanungSuchPanel panel = new PPS.Planung.Kapazitätsplanung.GrobplanungSuchPanel())
			{
				panel.ucAufträge.Fertigungsauftrag = fa;

				System.Windows.Forms.ListViewItem zeile = Assert.Single(panel.GrobplanungListView.Items.Cast<System.Windows.Forms.ListViewItem>());
				Assert.Equal(gp.ID, (int)zeile.Tag);
				Assert.Equal("rückwärts", zeile.SubItems[panel.chTyp.Index].Text);
			}
		}

		/// <summary>
		/// Rough-cut planning in its window (made as the tests make licensed windows, then its constructor's steps for one order, as the
		/// order window opens it; shown): from Monday 07:00 Vorwärts twice, Speichern, Rückwärts, the saved plan picked in the
		/// list (the backward one leaves it), Vorwärts again and the window closed: the order keeps the one saved plan,
		/// 07:00–15:30.
		/// </summary>
		[Fact]
		public void GrobplanungImFensterNurGespeicherte()
		{
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			PPS.Fertigungsaufträge.Fertigungsauftrag fa = AuftragAufMaschine(17013, MaschineMitSchicht());
			PPS.Planung.Kapazitätsplanung.GrobplanungFormular f = PPSRessourcenTests.Fenster<PPS.Planung.Kapazitätsplanung.GrobplanungFormular>();
			typeof(PPS.Planung.Kapazitätsplanung.GrobplanungFormular).GetMethod("InitializeComponent", alle).Invoke(f, null);
			Func<string, object> feld = name => typeof(PPS.Planung.Kapazitätsplanung.GrobplanungFormular).GetField(name, alle).GetValue(f);
			PPS.Planung.Kapazitätsplanung.GrobplanungSuchPanel panel = (PPS.Planung.Kapazitätsplanung.GrobplanungSuchPanel)feld("suchPanel");
			panel.ucAufträge.Fertigungsauftrag = fa;
			f.Show();
			((FenvitoDateTimePicker)feld("dtDatum")).Value = new DateTime(2027, 1, 4, 7, 0, 0);
			Action<string> klick = knopf => ((System.Windows.Forms.Button)feld(knopf)).PerformClick();

			klick("buVorwärts");
			klick("buVorwärts");
			klick("buSpeichern");
			int gespeichert = ((PPS.Planung.Kapazitätsplanung.Grobplanung)feld("planung")).ID;
			klick("buRückwärts");
			Assert.Equal(2, panel.GrobplanungListView.Items.Count);
			panel.GrobplanungListView.FindByTag(gespeichert).Selected = true;
			Assert.Equal(gespeichert, (int)Assert.Single(panel.GrobplanungListView.Items.Cast<System.Windows.Forms.ListViewItem>()).Tag);
			klick("buVorwärts");
			f.Close();

			Assert.Equal(gespeichert + "|2027-01-04 07:00:00|2027-01-04 15:30:00", Db.gettext("SELECT GROUP_CONCAT(CONCAT(GrPlID,'|',dateVon,'|',dateBis)) FROM grobplanung WHERE AuftragID=@a", new Parameter("a", fa.ID)));
			PPSFertigungsauftragFensterTests.AuftragUndTechnologieLöschen(fa.ID, "T-17013");
		}

		/// <summary>
		/// An order whose material is disposed can't be unscheduled (its disposition goes first);
		/// its status stays.
		/// </summary>
		[Fact]
		public void AusplanenDisponiertAbgelehnt()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			int id = Db.InsertValues_ID("fertigungsauftrag", new Parameter("aAuftragNummer", 17004), new Parameter("eStatus", FertigungsauftragStatus.Disponiert.ID));
			PPS.Fertigungsaufträge.Fertigungsauftrag fa = new PPS.Fertigungsaufträge.Fertigungsauftrag(id);

			Assert.Throws<ApplicationException>(() => Ausplaner.Ausplanen(false, fa));
			Assert.Equal(FertigungsauftragStatus.Disponiert.ID.ToString(), Db.gettext("SELECT eStatus FROM fertigungsauftrag WHERE AuftragID=@id", new Parameter("id", id)));
		}

		/// <summary>
		/// The scheduled order moved to Tuesday 07:00 (Umplaner, as the board does when its
		/// bar is dragged) has its booking Tuesday 07:00–15:30; undo puts it back on Monday,
		/// redo on Tuesday again.
		/// </summary>
		[Fact]
		public void AuftragUmplanenUndoRedo()
		{
			Maschine m = MaschineMitSchicht();
			PPS.Fertigungsaufträge.Fertigungsauftrag fa = AuftragAufMaschine(17002, m);
			DateTime montag = new DateTime(2027, 1, 4, 7, 0, 0);
			string sql = "SELECT GROUP_CONCAT(CONCAT(dateVon,'|',dateBis)) FROM ressourcenbelegung WHERE FeAuID=@id";
			Assert.True(new Einplaner(ref fa, PPS.Planung.Kapazitätsplanung.Planungstyp.vorwärts, PPS.Planung.Kapazitätsplanung.Materialplanungstyp.aus, montag, false, false, false, true).EinplanungStarten());
			fa = new PPS.Fertigungsaufträge.Fertigungsauftrag(fa.ID);
			int rb = int.Parse(Db.gettext("SELECT RessourcenBelegungsID FROM ressourcenbelegung WHERE FeAuID=@id", new Parameter("id", fa.ID)));
			System.Collections.ArrayList balken = new System.Collections.ArrayList {
				new PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte.BalkenObjekt(0, 0, 0, 80, 20, System.Drawing.Color.Blue, "", "", rb, m.RessourcenHeaderID, FertigungsauftragTyp.Produktion, fa.ID, System.Drawing.Color.Black) };

			Umplaner.Umplanen(fa, balken, montag, PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen.Anzeigemodus.Art.Tag, montag.AddDays(1),
				PPS.Planung.Kapazitätsplanung.Planungstyp.vorwärts, PPS.Planung.Kapazitätsplanung.Materialplanungstyp.aus);
			Assert.Equal("2027-01-05 07:00:00|2027-01-05 15:30:00", Db.gettext(sql, new Parameter("id", fa.ID)));

			fa.QueryEditmode();
			PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen.UndoRedoLog.Undo(fa);
			Assert.Equal("2027-01-04 07:00:00|2027-01-04 15:30:00", Db.gettext(sql, new Parameter("id", fa.ID)));
			PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen.UndoRedoLog.Redo(fa);
			Assert.Equal("2027-01-05 07:00:00|2027-01-05 15:30:00", Db.gettext(sql, new Parameter("id", fa.ID)));
			fa.LeaveEditmode();
		}

		/// <summary>
		/// A bar dropped on the board: the order with 60 min setup scheduled from Monday 07:00
		/// has its setup 07:00–08:00 and its run from 08:00; the setup moved to 08:00 (the board's
		/// CollisionDetector) pushes the run, which started before the setup's new end, to 09:00.
		/// </summary>
		[Fact]
		public void RüstenVerschiebenSchiebtDurchlauf()
		{
			PPS.Fertigungsaufträge.Fertigungsauftrag fa = AuftragAufMaschine(17011, MaschineMitSchicht(), 60);
			DateTime montag = new DateTime(2027, 1, 4, 7, 0, 0);
			Assert.True(new Einplaner(ref fa, PPS.Planung.Kapazitätsplanung.Planungstyp.vorwärts, PPS.Planung.Kapazitätsplanung.Materialplanungstyp.aus, montag, false, false, false, true).EinplanungStarten());
			string sql = "SELECT GROUP_CONCAT(CONCAT(eBearbeitungstyp,'|',dateVon,'|',dateBis) ORDER BY dateVon) FROM ressourcenbelegung WHERE FeAuID=@id";
			Assert.Equal("0|2027-01-04 07:00:00|2027-01-04 08:00:00,1|2027-01-04 08:00:00|2027-01-05 08:00:00", Db.gettext(sql, new Parameter("id", fa.ID)));
			int rüst = int.Parse(Db.gettext("SELECT RessourcenBelegungsID FROM ressourcenbelegung WHERE FeAuID=@id AND eBearbeitungstyp=0", new Parameter("id", fa.ID)));

			bool verschoben = false;
			Assert.Null(FenvitoTests.Hinweis(() => verschoben = new CollisionDetector(new Ressourcenbelegung(rüst), montag.AddHours(1), null, null).StartCollisionDetection(null, true)));
			Assert.True(verschoben);
			Assert.Equal("0|2027-01-04 08:00:00|2027-01-04 09:00:00,1|2027-01-04 09:00:00|2027-01-05 09:00:00", Db.gettext(sql, new Parameter("id", fa.ID)));
			PPSFertigungsauftragFensterTests.AuftragUndTechnologieLöschen(fa.ID, "T-17011");
		}

		/// <summary>
		/// The board's context menu: the order's bar on the shown planning board right-clicked
		/// with no left click before it, "Arbeitsgang verschieben" chosen while the menu shows (Mono
		/// runs the chosen item inside the menu's Show: MenuTracker closes the menu, then clicks the
		/// item) and Tuesday picked in its dialog: the run moves from Monday to Tuesday 07:00–15:30.
		/// </summary>
		[Fact]
		public void RechtsklickArbeitsgangVerschieben()
		{
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			PPS.Fertigungsaufträge.Fertigungsauftrag fa = AuftragAufMaschine(17012, MaschineMitSchicht());
			DateTime montag = new DateTime(2027, 1, 4, 7, 0, 0);
			Assert.True(new Einplaner(ref fa, PPS.Planung.Kapazitätsplanung.Planungstyp.vorwärts, PPS.Planung.Kapazitätsplanung.Materialplanungstyp.aus, montag, false, false, false, true).EinplanungStarten());
			using (Plantafel f = Plantafelfenster())
			{
				PPS.Planung.Kapazitätsplanung.Einplanung.Controls.PlanGround pg = (PPS.Planung.Kapazitätsplanung.Einplanung.Controls.PlanGround)typeof(Plantafel).GetField("planGround", alle).GetValue(f);
				pg.LoadPlanGround(PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen.Anzeigemodus.Art.Tag, new ArrayList { WindowsControlLibrary.SpecialControls.StrukturTyp.Maschine }, false, montag.Date, 0);
				System.Drawing.Rectangle balken = pg.BalkenObjekte.Cast<PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte.BalkenObjekt>().Single(b => b.AuftragID == fa.ID).BoundingRectangle;
				System.Windows.Forms.ContextMenu menü = (System.Windows.Forms.ContextMenu)typeof(PPS.Planung.Kapazitätsplanung.Einplanung.Controls.PlanGround).GetField("cmRightClick", alle).GetValue(pg);
				System.Windows.Forms.MenuItem verschieben = (System.Windows.Forms.MenuItem)typeof(PPS.Planung.Kapazitätsplanung.Einplanung.Controls.PlanGround).GetField("miArbeitsgangVerschieben", alle).GetValue(pg);
				menü.Popup += delegate { pg.BeginInvoke((Action)(() => { typeof(System.Windows.Forms.ContextMenu).GetMethod("Hide", alle).Invoke(menü, null); verschieben.PerformClick(); })); };
				System.Windows.Forms.Control fläche = (System.Windows.Forms.Control)typeof(PPS.Planung.Kapazitätsplanung.Einplanung.Controls.BaseDrawGround).GetField("panelDraw", alle).GetValue(pg);

				Assert.Null(FenvitoTests.Hinweis(() => FenvitoTests.MitAntwort(d => d is PPS.Planung.Kapazitätsplanung.Einplanung.Controls.ZeitverschiebungDialog && d.DialogResult == System.Windows.Forms.DialogResult.None, d =>
				{
					((FenvitoDateTimePicker)d.Controls.Find("dtVerschiebung", true)[0]).FenvitoValue = new FenvitoDate(montag.AddDays(1));
					((System.Windows.Forms.Button)d.Controls.Find("buOK", true)[0]).PerformClick();
				}, () => typeof(System.Windows.Forms.Control).GetMethod("OnMouseDown", alle).Invoke(fläche, new object[] {
					new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Right, 1, balken.X + 5, balken.Y + balken.Height / 2, 0) }))));
			}
			Assert.Equal("2027-01-05 07:00:00|2027-01-05 15:30:00", Db.gettext("SELECT GROUP_CONCAT(CONCAT(dateVon,'|',dateBis)) FROM ressourcenbelegung WHERE FeAuID=@id", new Parameter("id", fa.ID)));
			// The tenant holds at most 100 technologies (the demo limit), and the suite's other tests keep nearly as many.
			fa.Delete();
			new PPS.Planung.Technologien.Technologie("T-17012").Delete();
		}

		/// <summary>
		/// Moving that run on the shown board to a start a week ago, as the menu's dialog asks
		/// it (no exception, a note), is refused with the note and the run stays Monday 07:00–15:30.
		/// </summary>
		[Fact]
		public void ArbeitsgangNichtInVergangenheitVerschieben()
		{
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			PPS.Fertigungsaufträge.Fertigungsauftrag fa = AuftragAufMaschine(17014, MaschineMitSchicht());
			DateTime montag = new DateTime(2027, 1, 4, 7, 0, 0);
			Assert.True(new Einplaner(ref fa, PPS.Planung.Kapazitätsplanung.Planungstyp.vorwärts, PPS.Planung.Kapazitätsplanung.Materialplanungstyp.aus, montag, false, false, false, true).EinplanungStarten());
			Ressourcenbelegung rb = new Ressourcenbelegung(Convert.ToInt32(Db.gettext("SELECT ressourcenbelegungsid FROM ressourcenbelegung WHERE FeAuID=@id", new Parameter("id", fa.ID))));
			using (Plantafel f = Plantafelfenster())
			{
				object pg = typeof(Plantafel).GetField("planGround", alle).GetValue(f);
				object verschoben = null;
				Assert.Equal("Man kann Arbeitsgänge nicht in die Vergangenheit verschieben!", FenvitoTests.Hinweis(() => verschoben = pg.GetType().GetMethod("RessourcenBelegungVerschieben", alle).Invoke(pg, new object[] { rb, Db.GetDate().AddDays(-7), null, false, false })));
				Assert.Equal(false, verschoben);
			}
			Assert.Equal("2027-01-04 07:00:00|2027-01-04 15:30:00", Db.gettext("SELECT GROUP_CONCAT(CONCAT(dateVon,'|',dateBis)) FROM ressourcenbelegung WHERE FeAuID=@id", new Parameter("id", fa.ID)));
			fa.Delete();
			new PPS.Planung.Technologien.Technologie("T-17014").Delete();
		}

		/// <summary>
		/// Rough-cut planning of that order forward from Monday 07:00 ends its operation
		/// Monday 15:30; backward from Monday 15:30 it starts Monday 07:00.
		/// </summary>
		[Fact]
		public void GrobplanungVorwärtsUndRückwärts()
		{
			Maschine m = MaschineMitSchicht();
			PPS.Fertigungsaufträge.Fertigungsauftrag fa = AuftragAufMaschine(17003, m);
			DateTime montag = new DateTime(2027, 1, 4, 7, 0, 0);

			PPS.Planung.Kapazitätsplanung.Grobplanung vor = new PPS.Planung.Kapazitätsplanung.Grobplanung(fa.ID, PPS.Planung.Kapazitätsplanung.Planungstyp.vorwärts);
			vor = new PPS.Planung.Kapazitätsplanung.Vorwärtsterminierung(fa, montag, vor).Planung;
			PPS.Planung.Kapazitätsplanung.GrobplanungPosition p = (PPS.Planung.Kapazitätsplanung.GrobplanungPosition)Assert.Single(vor.Positionen);
			Assert.Equal(montag, p.Start);
			Assert.Equal(new DateTime(2027, 1, 4, 15, 30, 0), p.Ende);

			PPS.Planung.Kapazitätsplanung.Grobplanung rück = new PPS.Planung.Kapazitätsplanung.Grobplanung(fa.ID, PPS.Planung.Kapazitätsplanung.Planungstyp.rückwärts);
			rück = new PPS.Planung.Kapazitätsplanung.Rückwärtsterminierung(fa, montag.AddHours(8.5), rück).Planung;
			p = (PPS.Planung.Kapazitätsplanung.GrobplanungPosition)Assert.Single(rück.Positionen);
			Assert.Equal(montag, p.Start);
			Assert.Equal(new DateTime(2027, 1, 4, 15, 30, 0), p.Ende);
		}

		/// <summary>
		/// Resource availability: an operation on a machine pool without members is refused, and
		/// one planned next on a pool with a free machine gets a start.
		/// </summary>
		[Fact]
		public void LeererMaschinenpoolStörtNächsteVerfügbarkeitNicht()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			PPS.Ressourcen.Pool.Maschinenpool leer = new PPS.Ressourcen.Pool.Maschinenpool();
			PPS.Ressourcen.Pool.Maschinenpool pool = new PPS.Ressourcen.Pool.Maschinenpool();
			pool.PoolMemberHinzufügen(new Maschine());
			Func<PPS.Ressourcen.Pool.Maschinenpool, DateTime> verfügbar = p =>
			{
				PPS.Planung.Arbeitsgänge.EigenleistungRessourcen er = new PPS.Planung.Arbeitsgänge.EigenleistungRessourcen(null, 0);
				er.Ressource = p;
				return new RessourcenVerfügbarkeitZusammenfassung(new ArrayList { er }).VerfügbarkeitBerechnen(Db.GetDateTime(), 60);
			};

			Assert.Throws<ApplicationException>(() => verfügbar(leer));
			Assert.True(verfügbar(pool) > DateTime.MinValue);
		}
	}
}
