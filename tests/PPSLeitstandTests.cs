using System;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	/// <summary>The manual control centre (src/PPS/Planung/Kapazitätsplanung/LeitstandEinzelfertigung).</summary>
	public class PPSLeitstandTests
	{
		private static DB_Connection Db
		{
			get { return Datenbank.User.Datenbankverbindung; }
		}

		/// <summary>An assignment on machine 1 with all day rates 1, from Monday 2027-01-04 08:00 local for 480 net minutes, stored.</summary>
		private static LEFzuordnung ZuordnungMontag(Benutzerverwaltung.User u)
		{
			return ZuordnungMontag(u, 8, 480);
		}

		/// <summary>An assignment on machine 1 (all day rates 1) from Monday 2027-01-04 at the given local hour for the given net minutes, stored.</summary>
		private static LEFzuordnung ZuordnungMontag(Benutzerverwaltung.User u, int stunde, int minuten)
		{
			LEFzuordnung lefz = new LEFzuordnung(null, LeitstandEFNutzereinstellungen.GetNutzereinstellungen(u.ID));
			lefz.LefMaschineID = 1;
			lefz.Bezeichnung = "Drehen";
			lefz.SetStartZeitUTC(new DateTime(2027, 1, 4, stunde, 0, 0, DateTimeKind.Local).ToUniversalTime(), LEFzeitberechnung.ÄNDERE_ENDEZEIT);
			lefz.SetRaten(1m, 1m, 1m, 1m, minuten, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
			lefz.Save();
			return lefz;
		}

		private static object Feld(object o, string name)
		{
			return o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);
		}

		/// <summary>
		/// Stock adjustment: an order's operations on a machine Monday 08:00–10:00 and
		/// 12:00–14:00 show a store row for the gap 10:00–12:00 between them; given the store
		/// "Lager 1" and confirmed, it is stored as a store assignment over the gap.
		/// </summary>
		[Fact]
		public void LagerAngleichenFülltLücke()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			Db.nonquery("DELETE FROM lefzuordnung");
			Db.nonquery("DELETE FROM LEFablage");
			LEFablage lager = new LEFablage(LEFablageTyp.LAGER, "Lager 1", "");
			LEFzuordnung vorher = ZuordnungMontag(u, 8, 120);
			LEFzuordnung nachher = ZuordnungMontag(u, 12, 120);

			using (LeitstandEFLagerAngleichenDialog dlg = new LeitstandEFLagerAngleichenDialog(new System.Collections.Generic.List<LEFzuordnung> { nachher, vorher }))
			{
				System.Windows.Forms.ListView lv = (System.Windows.Forms.ListView)Feld(dlg, "lv");
				Assert.Equal(3, lv.Items.Count);
				System.Windows.Forms.ListViewItem lücke = lv.Items[1];
				Assert.Null(lücke.Tag);
				Assert.Equal(vorher.EndeZeitUTC, lücke.SubItems[((System.Windows.Forms.ColumnHeader)Feld(dlg, "chZeitraumVon")).Index].Tag);
				Assert.Equal(nachher.StartZeitUTC, lücke.SubItems[((System.Windows.Forms.ColumnHeader)Feld(dlg, "chZeitraumBis")).Index].Tag);

				lücke.SubItems[((System.Windows.Forms.ColumnHeader)Feld(dlg, "chZuordnung")).Index].Tag = lager;
				dlg.DialogResult = System.Windows.Forms.DialogResult.OK;
				typeof(LeitstandEFLagerAngleichenDialog).GetMethod("OnClosing", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(dlg, new object[] { new System.ComponentModel.CancelEventArgs() });
			}

			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM lefzuordnung WHERE LEFablageID=" + lager.ID + " AND LEFmaschineID IS NULL AND dateStartUTC=@von AND dateEndeUTC=@bis",
				new Parameter("von", vorher.EndeZeitUTC), new Parameter("bis", nachher.StartZeitUTC)));
		}

		/// <summary>
		/// Stock adjustment: a store row 08:00–09:00 lying inside the order's first operation
		/// (machine, 08:00–10:00, followed by one 10:00–11:00) is dropped from the list; the
		/// dialog shows the two operations.
		/// </summary>
		[Fact]
		public void LagerAngleichenLagerImArbeitsgang()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			Db.nonquery("DELETE FROM lefzuordnung");
			Db.nonquery("DELETE FROM LEFablage");
			LEFablage lager = new LEFablage(LEFablageTyp.LAGER, "Lager 1", "");
			LEFzuordnung drehen = ZuordnungMontag(u, 8, 120);
			LEFzuordnung fräsen = ZuordnungMontag(u, 10, 60);
			LEFzuordnung imLager = drehen.KopieFürLagerErzeugen(lager.ID);
			imLager.SetStartUndEndeUTC(drehen.StartZeitUTC, drehen.StartZeitUTC.AddHours(1));
			imLager.Save();

			using (LeitstandEFLagerAngleichenDialog dlg = new LeitstandEFLagerAngleichenDialog(new System.Collections.Generic.List<LEFzuordnung> { imLager, drehen, fräsen }))
			{
				System.Windows.Forms.ListView lv = (System.Windows.Forms.ListView)Feld(dlg, "lv");
				Assert.Equal(2, lv.Items.Count);
				Assert.Same(drehen, lv.Items[0].Tag);
				Assert.Same(fräsen, lv.Items[1].Tag);
			}
		}

		/// <summary>
		/// Split and join: an assignment Monday 08:00–16:00 (480 net minutes) split at 12:00
		/// gives two stored parts of 240 minutes each, the second from 12:00; joined again, one row
		/// of 480 minutes 08:00–16:00 stays.
		/// </summary>
		[Fact]
		public void ZuordnungTeilenUndVerbinden()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			Db.nonquery("DELETE FROM lefzuordnung");
			LEFzuordnung lefz = ZuordnungMontag(u);
			DateTime start = lefz.StartZeitUTC;
			Assert.Equal(start.AddHours(8), lefz.EndeZeitUTC);

			LEFzuordnung zweiter = lefz.TeilenUndSpeichern(start, start.AddHours(4), start.AddHours(8));
			Assert.Equal(240, lefz.NettoMinuten);
			Assert.Equal(240, zweiter.NettoMinuten);
			Assert.Equal(start.AddHours(4), zweiter.StartZeitUTC);
			Assert.Equal("2", Db.gettext("SELECT COUNT(*) FROM lefzuordnung"));

			Assert.True(lefz.VerbindenUndSpeichern(zweiter, Bearbeitungstyp.Durchlauf));
			Assert.Equal(480, lefz.NettoMinuten);
			Assert.Equal(start.AddHours(8), lefz.EndeZeitUTC);
			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM lefzuordnung"));
		}

		/// <summary>
		/// Holidays: the board has loaded the holidays of 1–20 March 2027; an assignment on
		/// machine 1 from Good Friday, 26 March, 08:00 for 60 net minutes at holiday rate 0 (other
		/// days 1) reaches past them, so they are reloaded: it ends Saturday 01:00.
		/// </summary>
		[Fact]
		public void ZuordnungÜberFeiertagNachDemGeladenenBereich()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			LeitstandEFNutzereinstellungen einstellungen = LeitstandEFNutzereinstellungen.GetNutzereinstellungen(u.ID);
			// As ZeichenPanel leaves them when it shows 1–20 March.
			einstellungen.Feiertage = Betriebskalender.Betriebskalender.Betriebskalendar.FeiertageList(new DateTime(2027, 3, 1), new DateTime(2027, 3, 20), u.Mandant.DefaultBundID);
			einstellungen.FeiertageVonLokal = new DateTime(2027, 3, 1);
			einstellungen.FeiertageBisLokal = new DateTime(2027, 3, 20);
			LEFzuordnung lefz = new LEFzuordnung(null, einstellungen);
			lefz.SetRaten(1m, 1m, 1m, 0m, 60, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
			lefz.LefMaschineID = 1;
			lefz.SetStartZeitUTC(new DateTime(2027, 3, 26, 8, 0, 0, DateTimeKind.Local).ToUniversalTime(), LEFzeitberechnung.ÄNDERE_ENDEZEIT);
			Assert.Equal(new DateTime(2027, 3, 27, 1, 0, 0, DateTimeKind.Local).ToUniversalTime(), lefz.EndeZeitUTC);
		}

		/// <summary>
		/// Workers: every worker gets an entry; a worker who has left is archived and, on
		/// automatic visibility, not counted; one set to "never" is not counted either; the settings
		/// list holds them all.
		/// </summary>
		[Fact]
		public void ArbeitskräfteEintragenUndSichtbarkeit()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			Db.nonquery("DELETE FROM lefarbeitskraft");
			// Employees and workers with numbers of their own: other tests give them fixed numbers (607, 820 ...).
			int p1 = 32001, p2 = 32002;
			Db.nonquery("DELETE FROM personal WHERE PersID IN (32001, 32002)");
			Db.InsertValues("personal", new Parameter("PersID", p1), new Parameter("Nummer", p1), new Parameter("aName", "Meier"), new Parameter("dateEintritt", new DateTime(2020, 1, 1)));
			Db.InsertValues("personal", new Parameter("PersID", p2), new Parameter("Nummer", p2), new Parameter("aName", "Huber"), new Parameter("dateEintritt", new DateTime(2020, 1, 1)), new Parameter("dateAustritt", new DateTime(2021, 1, 1)));
			int rh1 = Db.InsertValues_ID("ressourcenheader", new Parameter("aNummer", "AK-1"), new Parameter("aBezeichnung", "Meier"));
			int rh2 = Db.InsertValues_ID("ressourcenheader", new Parameter("aNummer", "AK-2"), new Parameter("aBezeichnung", "Huber"));
			int ak1 = 32001, ak2 = 32002;
			Db.nonquery("DELETE FROM arbeitskraft WHERE ArbeitskraftID IN (32001, 32002)");
			Db.InsertValues("arbeitskraft", new Parameter("ArbeitskraftID", ak1), new Parameter("PersID", p1), new Parameter("RessourcenHeaderID", rh1));
			Db.InsertValues("arbeitskraft", new Parameter("ArbeitskraftID", ak2), new Parameter("PersID", p2), new Parameter("RessourcenHeaderID", rh2));

			LEFarbeitskraftCollection.NeueArbeitskräfteEintragen();
			LEFarbeitskraftCollection.NeueArbeitskräfteEintragen();
			LEFarbeitskraftCollection sichtbar = new LEFarbeitskraftCollection();
			sichtbar.LadeEinträge(false);
			LEFarbeitskraft meier = sichtbar.Find(a => a.ArbeitskraftID == ak1);
			Assert.Equal("AK-1", meier.ArbeitskraftNr);
			Assert.Equal(p1, sichtbar.Arbeitskräfte.Find(a => a.ID == ak1).PersonalID);
			Assert.DoesNotContain(sichtbar, a => a.ArbeitskraftID == ak2);

			meier.Sichtbarkeit = LEFsichtbarkeit.NIE;
			meier.Save();
			sichtbar.LadeEinträge(false);
			Assert.DoesNotContain(sichtbar, a => a.ArbeitskraftID == ak1);

			LEFarbeitskraftCollection alle = new LEFarbeitskraftCollection();
			alle.LadeEinträge(true);
			Assert.Equal(1, alle.FindAll(a => a.ArbeitskraftID == ak1).Count);
			Assert.True(alle.Find(a => a.ArbeitskraftID == ak2).Archiv);
		}
		/// <summary>The evaluation of March 2027 as the control centre's evaluation tab makes it (its loaders, then AuswertungFA.Init); apart, so the month class takes its minute unit once the test has stored it.</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static System.Collections.Generic.SortedList<int, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung.AuswertungFA> AuswertungMärz(Benutzerverwaltung.User u, int lefMaschine)
		{
			LEFmaschinenMonat monat = LEFmaschinenMonat.NeuerMaschinenMonat(new DateTime(2027, 3, 1), lefMaschine, false);
			monat.SollKostenGesamt = 8000;
			monat.Save();
			DateTime von = new DateTime(2027, 3, 1), bis = new DateTime(2027, 3, 31, 23, 59, 0);
			LeitstandEFNutzereinstellungen einstellungen = LeitstandEFNutzereinstellungen.GetNutzereinstellungen(u.ID);
			var fas = new System.Collections.Generic.SortedList<int, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung.LEFlightWeightFertigungsauftrag>();
			LEFzuordnung.LadeFaIDs(fas, von, bis, 0, 0, 0, 0, 0, null, einstellungen);
			LEFmaschZeiterfassung.LadeFaIDs(fas, von, bis, 0, 0, 0, 0, 0);
			var zuordnungen = LEFzuordnung.AufFertigungsaufträgeAufteilen(LEFzuordnung.ZurAuswertungLaden(fas.Keys, null, einstellungen, true, true));
			var erfasst = LEFmaschZeiterfassung.NachFertigungsaaufträgenSortiertLaden(fas.Keys);
			return PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung.AuswertungFA.Init(fas, zuordnungen, erfasst, von, bis, 0, 0, null);
		}

		/// <summary>
		/// Per order: an order of 5 pieces (no document lines: its value is stock at the
		/// purchase price 100) whose in-house run on a machine is planned with 7680 net minutes in
		/// March 2027 and recorded for 120 minutes; the machine's month costs 8000 → the order's
		/// plan 128 h cost 8000 (62.50 an hour), actual 2 h at 4000 an hour = 8000, value 500.
		/// </summary>
		[Fact]
		public void AuswertungJeAuftrag()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			// MaschinenzeitErfassen's run (position 56) is no position of this order's.
			Db.nonquery("DELETE FROM LEFmaschZeiterfassung");
			PPS.Ressourcen.Maschine m = new PPS.Ressourcen.Maschine();
			int lefMaschine = Db.InsertValues_ID("lefmaschine", new Parameter("MaschineID", m.ID));
			int basis = Db.InsertValues_ID("basisartikel", new Parameter("aMatchcode", "Welle"), new Parameter("fpFaktorVkZuPPS", 1m));
			int variante = Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "W-23"), new Parameter("aBez", "Welle"), new Parameter("fpEKPmanuell", 100m));
			int technologie = Db.InsertValues_ID("technologie", new Parameter("aTechnologieNummer", "T-23"));
			Db.nonquery("UPDATE varianten SET TechnologieID=" + technologie + " WHERE VariantenID=" + variante);
			Db.InsertValues("arbeitsgang", new Parameter("aArbeitsgangnummer", "AG-23"), new Parameter("aBezeichnung", "Drehen"), new Parameter("KopieNummer", 0));
			int agKopie = Db.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangnummer", "AG-23"), new Parameter("aBezeichnung", "Drehen"), new Parameter("KopieNummer", 1));
			int auftrag = Db.InsertValues_ID("fertigungsauftrag", new Parameter("bFertigungsauftragTyp", (int)PPS.Fertigungsaufträge.Enum.FertigungsauftragTyp.Auftrag), new Parameter("eStatus", 1),
				new Parameter("aAuftragNummer", 4711), new Parameter("fpSollmenge", 5m), new Parameter("fpZusatzmenge", 0m), new Parameter("OriginalTechnologieID", technologie));
			int fap = Db.InsertValues_ID("Fertigungsauftragsposition", new Parameter("AuftragID", auftrag), new Parameter("aPositionsNummer", "1.1"), new Parameter("KomponentenID", agKopie));
			DateTime start = new DateTime(2027, 3, 8, 0, 0, 0, DateTimeKind.Local).ToUniversalTime();
			Db.InsertValues("lefzuordnung", new Parameter("VariantenID", variante), new Parameter("FAID", auftrag), new Parameter("FAPagID", fap), new Parameter("ArbeitsgangID", agKopie),
				new Parameter("LEFmaschineID", lefMaschine), new Parameter("bEigenleistung", 1), new Parameter("bBearbTyp", (int)Bearbeitungstyp.Durchlauf),
				new Parameter("dateStartUTC", start), new Parameter("dateEndeUTC", start.AddMinutes(7680)), new Parameter("dauerNettoVorab", 7680));
			Db.InsertValues("LEFmaschZeiterfassung", new Parameter("FAPagID", fap), new Parameter("MaschineID", m.ID), new Parameter("bBearbTyp", (int)Bearbeitungstyp.Durchlauf),
				new Parameter("dateStartUTC", start.AddHours(8)), new Parameter("dateEndeUTC", start.AddHours(10)));

			var fa = AuswertungMärz(u, lefMaschine)[auftrag];

			Assert.Equal("FA4711", fa.FAnummer);
			Assert.Single(fa.Values);
			Assert.Equal(460800m, fa.PlanNettoSekunden);
			Assert.Equal(8000m, fa.Plankosten);
			Assert.Equal(7200m, fa.IstNettoSekunden);
			Assert.Equal(8000m, fa.Istkosten);
			Assert.Equal(8000m, fa.Plankosten_Zeitraum_Filter);
			Assert.Equal(500m, fa.Auftragswert);
		}

		/// <summary>
		/// Period over two months: an in-house run planned with 7680 net minutes from Tuesday
		/// 2027-03-30 00:00 to Sunday 2027-04-04 08:00, evaluated over March and April, counts
		/// both months toward the period: 460800 seconds, as in all.
		/// </summary>
		[Fact]
		public void AuswertungÜberZweiMonate()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			PPS.Ressourcen.Maschine m = new PPS.Ressourcen.Maschine();
			int lefMaschine = Db.InsertValues_ID("lefmaschine", new Parameter("MaschineID", m.ID));
			Db.InsertValues("arbeitsgang", new Parameter("aArbeitsgangnummer", "AG-27"), new Parameter("aBezeichnung", "Fräsen"), new Parameter("KopieNummer", 0));
			int agKopie = Db.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangnummer", "AG-27"), new Parameter("aBezeichnung", "Fräsen"), new Parameter("KopieNummer", 1));
			int auftrag = Db.InsertValues_ID("fertigungsauftrag", new Parameter("bFertigungsauftragTyp", (int)PPS.Fertigungsaufträge.Enum.FertigungsauftragTyp.Auftrag), new Parameter("eStatus", 1),
				new Parameter("aAuftragNummer", 4727), new Parameter("fpSollmenge", 5m), new Parameter("fpZusatzmenge", 0m));
			int fap = Db.InsertValues_ID("Fertigungsauftragsposition", new Parameter("AuftragID", auftrag), new Parameter("aPositionsNummer", "1.1"), new Parameter("KomponentenID", agKopie));
			DateTime start = new DateTime(2027, 3, 30, 0, 0, 0, DateTimeKind.Local).ToUniversalTime();
			Db.InsertValues("lefzuordnung", new Parameter("FAID", auftrag), new Parameter("FAPagID", fap), new Parameter("ArbeitsgangID", agKopie),
				new Parameter("LEFmaschineID", lefMaschine), new Parameter("bEigenleistung", 1), new Parameter("bBearbTyp", (int)Bearbeitungstyp.Durchlauf),
				new Parameter("dateStartUTC", start), new Parameter("dateEndeUTC", start.AddMinutes(7680)), new Parameter("dauerNettoVorab", 7680));
			DateTime von = new DateTime(2027, 3, 1), bis = new DateTime(2027, 4, 30, 23, 59, 0);
			LeitstandEFNutzereinstellungen einstellungen = LeitstandEFNutzereinstellungen.GetNutzereinstellungen(u.ID);
			var fas = new System.Collections.Generic.SortedList<int, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung.LEFlightWeightFertigungsauftrag>();
			LEFzuordnung.LadeFaIDs(fas, von, bis, 0, 0, 0, auftrag, 0, null, einstellungen);
			var zuordnungen = LEFzuordnung.AufFertigungsaufträgeAufteilen(LEFzuordnung.ZurAuswertungLaden(fas.Keys, null, einstellungen, true, true));
			var erfasst = LEFmaschZeiterfassung.NachFertigungsaaufträgenSortiertLaden(fas.Keys);

			var fa = PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung.AuswertungFA.Init(fas, zuordnungen, erfasst, von, bis, 0, 0, null)[auftrag];

			Assert.Equal(2, Assert.Single(fa.Values).Count);
			Assert.Equal(460800m, fa.PlanNettoSekunden);
			Assert.Equal(460800m, fa.PlanNettoSekunden_Zeitraum);
		}

		/// <summary>
		/// Day overview: Monday 2027-01-04 with two workers 07:00–15:30 in the time model,
		/// one planned 08:00–12:00, and an assignment from Sunday 20:00 to Monday 10:00 → one row
		/// in each list; the assignment is shown from 00:00 to 10:00 of the day.
		/// </summary>
		[Fact]
		public void TagesübersichtZeigtTagAusschnitt()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			DateTime montag = new DateTime(2027, 1, 4);
			LEFzuordnung lefz = new LEFzuordnung(null, LeitstandEFNutzereinstellungen.GetNutzereinstellungen(u.ID));
			lefz.LefMaschineID = 1;
			lefz.Bezeichnung = "Drehen";
			lefz.SetStartZeitUTC(montag.AddHours(-4).ToUniversalTime(), LEFzeitberechnung.ÄNDERE_ENDEZEIT);
			lefz.SetRaten(1m, 1m, 1m, 1m, 840, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
			var zm = new System.Collections.Generic.List<ArbeitskraftVerfügbarkeit> { ArbeitskraftVerfügbarkeit.Create(montag.AddHours(7), montag.AddHours(15.5), 2, LEFzeitmodellTyp.KEIN) };
			var plan = new System.Collections.Generic.List<ArbeitskraftVerfügbarkeit> { ArbeitskraftVerfügbarkeit.Create(montag.AddHours(8), montag.AddHours(12), 1, LEFzeitmodellTyp.KEIN) };

			using (LeitstandEFTagesÜbersichtDialog dlg = new LeitstandEFTagesÜbersichtDialog(montag, zm, plan, new System.Collections.Generic.List<LEFzuordnung> { lefz }))
			{
				Assert.Single(((System.Windows.Forms.ListView)Feld(dlg, "lvZeitmodell")).Items);
				Assert.Single(((System.Windows.Forms.ListView)Feld(dlg, "lvPlan")).Items);
				System.Windows.Forms.ListView zuordnungen = (System.Windows.Forms.ListView)Feld(dlg, "lvZuordnungen");
				Assert.Single(zuordnungen.Items);
				Assert.Equal("00:00", zuordnungen.Items[0].SubItems[((System.Windows.Forms.ColumnHeader)Feld(dlg, "chZRvon")).Index].Text);
				Assert.Equal(new DateTime(2027, 1, 4, 10, 0, 0).ToShortTimeString(), zuordnungen.Items[0].SubItems[((System.Windows.Forms.ColumnHeader)Feld(dlg, "chZRbis")).Index].Text);
			}
		}

		/// <summary>
		/// Days with too few workers: two assignments on machine 1 of one worker each, both
		/// from Monday 2027-01-04 08:00 to Wednesday 12:00, need two workers over that span; with
		/// one worker all week in the time model, Monday, Tuesday and Wednesday lack workers.
		/// </summary>
		[Fact]
		public void ZuWenigArbeitskräfteÜberMehrereTage()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			DateTime montag = new DateTime(2027, 1, 4);
			System.Collections.Generic.List<LEFzuordnung> zuordnungen = new System.Collections.Generic.List<LEFzuordnung>();
			for (int i = 0; i < 2; i++)
			{
				LEFzuordnung lefz = new LEFzuordnung(null, LeitstandEFNutzereinstellungen.GetNutzereinstellungen(u.ID));
				lefz.LefMaschineID = 1;
				lefz.AnzahlMitarbeiter = 1;
				lefz.SetStartZeitUTC(montag.AddHours(8).ToUniversalTime(), LEFzeitberechnung.ÄNDERE_ENDEZEIT);
				lefz.SetRaten(1m, 1m, 1m, 1m, 3120, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
				zuordnungen.Add(lefz);
			}
			ArbeitskraftVerfügbarkeitHelper plan = ArbeitskraftVerfügbarkeitHelper.GetIstWerte(zuordnungen, montag, montag.AddDays(4));
			ArbeitskraftVerfügbarkeitHelper zeitmodell = new ArbeitskraftVerfügbarkeitHelper { ArbeitskraftVerfügbarkeit.Create(montag, montag.AddDays(4), 1, LEFzeitmodellTyp.KEIN) };

			Assert.Equal(new[] { montag, montag.AddDays(1), montag.AddDays(2) }, ArbeitskraftVerfügbarkeitHelper.ÜberschreitungenTage(zeitmodell, plan, montag, montag.AddDays(4)));
		}

		/// <summary>
		/// Block shift: on machine 1 Monday 08:00–10:00 and 11:00–13:00; clearing 09:00–12:00
		/// moves the first to 12:00–14:00 and the second, which follows it, to 14:00–16:00.
		/// </summary>
		[Fact]
		public void BlockVerschiebenRäumtZeitfenster()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			Db.nonquery("DELETE FROM lefzuordnung");
			int basis = Db.InsertValues_ID("basisartikel", new Parameter("aMatchcode", "Welle"));
			int variante = Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "W-20"), new Parameter("aBez", "Welle"));
			DateTime montag = new DateTime(2027, 1, 4, 0, 0, 0, DateTimeKind.Local);
			int erste = Db.InsertValues_ID("lefzuordnung", new Parameter("VariantenID", variante), new Parameter("LEFmaschineID", 1), new Parameter("bEigenleistung", 1),
				new Parameter("dateStartUTC", montag.AddHours(8).ToUniversalTime()), new Parameter("dateEndeUTC", montag.AddHours(10).ToUniversalTime()), new Parameter("dauerNettoVorab", 120));
			int zweite = Db.InsertValues_ID("lefzuordnung", new Parameter("VariantenID", variante), new Parameter("LEFmaschineID", 1), new Parameter("bEigenleistung", 1),
				new Parameter("dateStartUTC", montag.AddHours(11).ToUniversalTime()), new Parameter("dateEndeUTC", montag.AddHours(13).ToUniversalTime()), new Parameter("dauerNettoVorab", 120));

			LEFzuordnung.BlockVerschieben(montag.AddHours(9), montag.AddHours(12), new System.Collections.Generic.List<int> { 1 }, new System.Collections.Generic.List<int>(), null, false, false).Schnellspeichern();

			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM lefzuordnung WHERE LEFzuordnungID=" + erste + " AND dateStartUTC=@von AND dateEndeUTC=@bis",
				new Parameter("von", montag.AddHours(12).ToUniversalTime()), new Parameter("bis", montag.AddHours(14).ToUniversalTime())));
			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM lefzuordnung WHERE LEFzuordnungID=" + zweite + " AND dateStartUTC=@von AND dateEndeUTC=@bis",
				new Parameter("von", montag.AddHours(14).ToUniversalTime()), new Parameter("bis", montag.AddHours(16).ToUniversalTime())));
		}

		/// <summary>
		/// Machines: every machine gets a control-centre entry once, placed after the last;
		/// on automatic visibility an archived machine is not shown, the others are.
		/// </summary>
		[Fact]
		public void MaschinenEintragenUndSichtbarkeit()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			Db.nonquery("DELETE FROM lefmaschine");
			PPS.Ressourcen.Maschine aktiv = new PPS.Ressourcen.Maschine();
			PPS.Ressourcen.Maschine archiviert = new PPS.Ressourcen.Maschine();
			Db.nonquery("UPDATE maschine SET bArchiv=1 WHERE MaschinenID=" + archiviert.ID);

			LEFmaschineCollection.NeueMaschinenEintragen();
			LEFmaschineCollection.NeueMaschinenEintragen();
			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM lefmaschine WHERE MaschineID=" + aktiv.ID));
			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM lefmaschine WHERE MaschineID=" + archiviert.ID));

			LEFmaschineCollection sichtbar = new LEFmaschineCollection();
			sichtbar.LadeEinträge(true);
			Assert.Contains(sichtbar, m => m.MaschID == aktiv.ID);
			Assert.DoesNotContain(sichtbar, m => m.MaschID == archiviert.ID);
		}

		/// <summary>
		/// A day's time model: Monday 2027-01-04 with two workers 07:00–15:30 is stored and
		/// read back as that slot between two empty ones; a second model for the same day is
		/// refused unless it overwrites.
		/// </summary>
		[Fact]
		public void EinzeltagZeitmodellSpeichern()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			Db.nonquery("DELETE FROM LEFzeitmodell");
			DateTime montag = new DateTime(2027, 1, 4);
			LEFzeitmodellTag tag = new LEFzeitmodellTag { Datum = montag };
			tag.Add(ArbeitskraftVerfügbarkeit.Create(montag.AddHours(7), montag.AddHours(15.5), 2, LEFzeitmodellTyp.EINZELTAG));
			Assert.Equal(LEFzeitmodellErrorLevel.OK, tag.Save(false));

			LEFzeitmodellTag geladen = System.Linq.Enumerable.Single(LEFzeitmodellTag.LadeEinzeltage(montag, montag));
			Assert.Equal(3, geladen.Count);
			Assert.Equal(montag.AddHours(7), geladen[1].von);
			Assert.Equal(montag.AddHours(15.5), geladen[1].bis);
			Assert.Equal(2, geladen[1].Anzahl);

			LEFzeitmodellTag zweiter = new LEFzeitmodellTag { Datum = montag };
			zweiter.Add(ArbeitskraftVerfügbarkeit.Create(montag.AddHours(6), montag.AddHours(14), 1, LEFzeitmodellTyp.EINZELTAG));
			Assert.Equal(LEFzeitmodellErrorLevel.DATENSATZ_IM_WEG, zweiter.Save(false));
			Assert.Equal(LEFzeitmodellErrorLevel.OK, zweiter.Save(true));
			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM LEFzeitmodell"));
		}

		/// <summary>
		/// Time model ranges: with "Früh" valid all of March 2027, "Spät" saved for the
		/// 10th to the 20th leaves "Früh" for the 1st to the 9th and the 21st to the 31st.
		/// </summary>
		[Fact]
		public void ZeitmodellInnerhalbEinesLängerenGültig()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			Db.nonquery("DELETE FROM LEFzeitmodell");
			Db.nonquery("DELETE FROM LEFzeitmodellGueltigkeit");
			Db.InsertValues("LEFzeitmodell", new Parameter("aBezeichnung", "Früh"), new Parameter("eTyp", (int)LEFzeitmodellTyp.WOCHENTAG));
			Db.InsertValues("LEFzeitmodell", new Parameter("aBezeichnung", "Spät"), new Parameter("eTyp", (int)LEFzeitmodellTyp.WOCHENTAG));
			System.Collections.Generic.IList<LEFzeitmodell> modelle = LEFzeitmodell.LadeModellNamen();
			// The range class is internal to the program (the options dialog saves it).
			Type gültigkeit = typeof(LEFzeitmodell).Assembly.GetType("PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzeitmodellGueltigkeit");
			Func<string, DateTime, DateTime, bool> speichern = (name, von, bis) =>
			{
				object g = Activator.CreateInstance(gültigkeit);
				gültigkeit.GetProperty("Von").SetValue(g, von);
				gültigkeit.GetProperty("Bis").SetValue(g, bis);
				gültigkeit.GetProperty("LEFzeitmodell").SetValue(g, System.Linq.Enumerable.Single(modelle, m => m.Bezeichnung == name));
				return (bool)gültigkeit.GetMethod("Save").Invoke(g, null);
			};

			Assert.True(speichern("Früh", new DateTime(2027, 3, 1), new DateTime(2027, 3, 31)));
			Assert.True(speichern("Spät", new DateTime(2027, 3, 10), new DateTime(2027, 3, 20)));

			Assert.Equal("Früh 2027-03-01 2027-03-09|Spät 2027-03-10 2027-03-20|Früh 2027-03-21 2027-03-31",
				Db.gettext("SELECT GROUP_CONCAT(CONCAT(aLEFzeitmodellBezeichnung,' ',DATE(dateVon),' ',DATE(dateBis)) ORDER BY dateVon SEPARATOR '|') FROM LEFzeitmodellGueltigkeit"));
		}

		/// <summary>
		/// An offer (through BelegeModul) with one line of 4 pieces at 25.00 whose article's technology
		/// holds one operation of 30 min setup and 120 min machine time on a machine, in-house or
		/// (with an outsourcing article number) outsourced; taken into the offer dialog and placed
		/// and saved as the control centre does (LeitstandEinzelfertigungFormular.AngebotEinplanen).
		/// </summary>
		private static System.Collections.Generic.List<LEFzuordnung> AngebotEinplanen(Benutzerverwaltung.User u, string nummer, string fremdArtikel,
			out BelegeModul.BasisArtikelPosition zeile, out int agID, out string meldungen)
		{
			WindowsControlLibrary.Einheit minute = WindowsControlLibrary.Einheiten.GetEinheitByID(12);
			int basis = Db.InsertValues_ID("basisartikel", new Parameter("aMatchcode", "Flansch"), new Parameter("PPSEinheitID", 32), new Parameter("fpFaktorVkZuPPS", 1m));
			ArtikelModul.Artikel artikel = ArtikelModul.Artikel.Load(Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", nummer), new Parameter("aBez", "Flansch")));
			PPS.Planung.Arbeitsgänge.Arbeitsgang ag = new PPS.Planung.Arbeitsgänge.Arbeitsgang();
			ag.Nummer = "AG-" + nummer;
			ag.Bezeichnung = "Fräsen";
			ag.CanEigen = true;
			ag.Eigenleistung.Zeitobjekt.TA = new WertEinheit(30, minute);
			ag.Eigenleistung.Zeitobjekt.TSMasch = new WertEinheit(120, minute);
			ag.Eigenleistung.Modified = true;
			ag.Save(true);
			PPS.Planung.Technologien.Technologie t = new PPS.Planung.Technologien.Technologie(artikel);
			t.QueryEditmode();
			PPS.Planung.Technologien.TechnologiePosition pos = new PPS.Planung.Technologien.TechnologiePosition(t.Positioncollection, t);
			pos.PositionsNummer = 10;
			pos.Arbeitsgang = ag.CopyForAuftrag();
			pos.KomponentID = pos.Arbeitsgang.ID;
			pos.CanEigenleistung = fremdArtikel == null;
			pos.CanFremdleistung = fremdArtikel != null;
			pos.MengeVar = 1;
			PPS.Planung.Arbeitsgänge.EigenleistungRessourcen elr = new PPS.Planung.Arbeitsgänge.EigenleistungRessourcen(pos.Arbeitsgang, pos.Arbeitsgang.Eigenleistung.EigenleistungID);
			elr.Ressource = new PPS.Ressourcen.Maschine();
			elr.Einrichter = true;
			elr.Bearbeiter = true;
			elr.Save();
			t.Positioncollection.Update();
			t.Save();
			t.LeaveEditmode();
			agID = pos.Arbeitsgang.ID;
			if (fremdArtikel != null)
			{
				PPS.Planung.Technologien.FremdleistungTechPos fl = new PPS.Planung.Technologien.FremdleistungTechPos(t);
				fl.TechPosID = pos.PosID;
				fl.ArtikelNummer = fremdArtikel;
				fl.ArtikelBezeichnung = "Verzinken";
				fl.Save();
			}

			BelegeModul.IBeleg angebot = BelegeModul.Belege.BelegErzeugen(u, BelegeModul.BelegTyp.Angebot);
			zeile = new BelegeModul.BasisArtikelPosition(angebot, BelegeModul.PositionsTyp.Artikel);
			zeile.Artikel = artikel;
			zeile.ArtikelNummer = artikel.Artikelnummer;
			zeile.BelegPositionsNummer = "1";
			zeile.Menge = 4;
			zeile.EinzelPreis = 25;
			angebot.Positionen.Add(zeile);
			angebot.Save();

			LeitstandEFNutzereinstellungen einstellungen = LeitstandEFNutzereinstellungen.GetNutzereinstellungen(u.ID);
			System.Collections.Generic.List<LEFzuordnung> neu;
			using (LeitstandEFAngebotDialog dlg = new LeitstandEFAngebotDialog())
			{
				dlg.Prepare(zeile, einstellungen);
				neu = LEFzuordnung.ErzeugeAusAngebot(dlg.AGzuordnungen, zeile, out meldungen, null, einstellungen);
			}
			foreach (LEFzuordnung lefz in neu)
			{
				lefz.SetZeichenObjekt(null);
				lefz.Save();
			}
			return neu;
		}

		/// <summary>
		/// Offer: the offer line's in-house operation (30 min setup, 120 min machine time)
		/// placed from the offer → two saved entries of that line, not yet scheduled: setup 30 min
		/// and run 120 min (all day rates 1), each with the line's quantity 4 at 25.00 a piece, which
		/// the control centre's loader finds again by the offer line.
		/// </summary>
		[Fact]
		public void AngebotEinplanenErzeugtZuordnungen()
		{
			Benutzerverwaltung.User u = Datenbank.User;
			BelegeModul.BasisArtikelPosition zeile;
			int agID;
			string meldungen;
			System.Collections.Generic.List<LEFzuordnung> neu = AngebotEinplanen(u, "FL-20", null, out zeile, out agID, out meldungen);

			Assert.Equal("", meldungen);
			Assert.Equal(2, neu.Count);
			LEFzuordnung rüsten = neu.Find(z => z.BearbTyp == Bearbeitungstyp.Rüst);
			LEFzuordnung laufen = neu.Find(z => z.BearbTyp == Bearbeitungstyp.Durchlauf);
			Assert.Equal(30, rüsten.NettoMinuten);
			Assert.Equal(120, laufen.NettoMinuten);
			Assert.Equal(agID, laufen.ArbeitsgangID);
			Assert.Equal(LeitstandEF.MINDATE, laufen.StartZeitUTC);
			LEFbelegZuordnung beleg = Assert.Single(laufen.BelegZuordnungen);
			Assert.Equal(4m, beleg.MengeVKE);
			Assert.Equal(25m, beleg.PreisProVKE);
			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM lefzuordnung WHERE BestellungArtikelPositionID=" + zeile.ID + " AND bBearbTyp=" + (int)Bearbeitungstyp.Rüst
				+ " AND dauerNettoVorab=30 AND ArbeitsgangID=" + agID + " AND IFNULL(LEFmaschineID,0)=0"));
			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM lefzuordnung WHERE BestellungArtikelPositionID=" + zeile.ID + " AND bBearbTyp=" + (int)Bearbeitungstyp.Durchlauf
				+ " AND dauerNettoVorab=120 AND tsMaschNettoRatioWerktag=1000000"));
			// The control centre's loader finds both entries again by the offer line (document line in bestellungartikelpositionen).
			System.Collections.Generic.IList<LEFzuordnung> geladen = LEFzuordnung.LadeEinträgeBelegPosition(zeile.ID, null, null, LeitstandEFNutzereinstellungen.GetNutzereinstellungen(u.ID), false);
			Assert.Equal(new[] { rüsten.ID, laufen.ID }, System.Linq.Enumerable.OrderBy(System.Linq.Enumerable.Select(geladen, z => z.ID), i => i));
			Assert.Equal(25m, Assert.Single(System.Linq.Enumerable.First(geladen, z => z.ID == laufen.ID).BelegZuordnungen).PreisProVKE);
		}

		/// <summary>
		/// Offer, outsourced: the same operation outsourced to article FL-V ("Verzinken")
		/// whose order lead time is 2880 min → one saved run entry of 2880 min, not in-house; the
		/// in-house times are not used.
		/// </summary>
		[Fact]
		public void AngebotFremdleistungWirdEinDurchlauf()
		{
			BelegeModul.BasisArtikelPosition zeile;
			int agID;
			string meldungen;
			Db.InsertValues("varianten", new Parameter("aArtikelNummer", "FL-V"), new Parameter("aBez", "Verzinken"), new Parameter("fpOffsetBestell", 2880m), new Parameter("fpOffsetBestellWE", 12));
			LEFzuordnung fremd = Assert.Single(AngebotEinplanen(Datenbank.User, "FL-21", "FL-V", out zeile, out agID, out meldungen));

			Assert.Equal(Bearbeitungstyp.Durchlauf, fremd.BearbTyp);
			Assert.False(fremd.IsEigenleistung);
			Assert.Equal(2880, fremd.NettoMinuten);
			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM lefzuordnung WHERE bEigenleistung=0 AND LEFzuordnungID=" + fremd.ID + " AND BestellungArtikelPositionID=" + zeile.ID));
		}
	}
}
