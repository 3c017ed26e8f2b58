using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using Benutzerverwaltung;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Planung.Technologien.Kalkulation2.Controls;
using PPS.Ressourcen;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	/// <summary>The calculation windows' jobs of PPS Planung: templates, calculating a technology.</summary>
	public class PPSKalkulationTests
	{
		private static DB_Connection Db { get { return User.Current.Datenbankverbindung; } }

		/// <summary>
		/// The break generator of a calculation template, from 10 to 50 in steps of 20, saves the breaks
		/// 10, 30 and 50 of the template.
		/// </summary>
		[Fact]
		public void VorlageMengenstaffelnGenerieren()
		{
			User u = Datenbank.User;
			Kalkulation vorlage = new Kalkulation();
			using (KalkStaffelGenerator dlg = new KalkStaffelGenerator(vorlage))
			{
				Generieren(dlg, 10, 50, 20);
			}
			Assert.Equal("10,30,50", Db.gettext("SELECT GROUP_CONCAT(ROUND(MengeAb) ORDER BY MengeAb) FROM kalkmengenstaffel WHERE KalkulationsID=" + vorlage.ID));
		}

		/// <summary>A 'from' value not below the 'to' value is refused: the dialog stays open and no break is saved.</summary>
		[Fact]
		public void VorlageMengenstaffelnVonNichtUnterBis()
		{
			User u = Datenbank.User;
			Kalkulation vorlage = new Kalkulation();
			using (KalkStaffelGenerator dlg = new KalkStaffelGenerator(vorlage))
			{
				bool abgewiesen = false;
				Assert.Equal("Der 'bis - Wert' muss größer als der 'von - Wert' sein!", FenvitoTests.Hinweis(() => abgewiesen = Generieren(dlg, 50, 50, 10)));
				Assert.True(abgewiesen);
			}
			Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM kalkmengenstaffel WHERE KalkulationsID=" + vorlage.ID));
		}

		/// <summary>
		/// A calculation made from the template with the breaks 10, 30, 50 for T-776 (NewKalkNachVorgabe) has these
		/// breaks itself, and saving it again (as the form does) keeps it one row: the technology has one calculation more.
		/// </summary>
		[Fact]
		public void KalkulationNachVorlage()
		{
			User u = Datenbank.User;
			Kalkulation vorlage = new Kalkulation();
			using (KalkStaffelGenerator dlg = new KalkStaffelGenerator(vorlage))
			{
				Generieren(dlg, 10, 50, 20);
			}
			Technologie t = PPSPlanungTests.NeueTechnologie("T-776", 10, 10);
			Kalkulation alt = new Kalkulation(t, true);
			int vorher = Convert.ToInt32(Db.gettext("SELECT COUNT(*) FROM kalkulation WHERE TechnologieID=" + t.ID));
			Kalkulation kopie = alt.NewKalkNachVorgabe(vorlage, alt);
			kopie.Save();
			Assert.Equal("10,30,50", Db.gettext("SELECT GROUP_CONCAT(ROUND(MengeAb) ORDER BY MengeAb) FROM kalkmengenstaffel WHERE KalkulationsID=" + kopie.ID));
			Assert.Equal((vorher + 1).ToString(), Db.gettext("SELECT COUNT(*) FROM kalkulation WHERE TechnologieID=" + t.ID));
		}

		/// <summary>Confirms the generator with these values (as its OK button closes it); true when it refused to close.</summary>
		private static bool Generieren(KalkStaffelGenerator dlg, decimal von, decimal bis, decimal schritt)
		{
			Feld(dlg, "dtbVon").Value = von;
			Feld(dlg, "dtbBis").Value = bis;
			Feld(dlg, "dtbSW").Value = schritt;
			dlg.DialogResult = System.Windows.Forms.DialogResult.OK;
			CancelEventArgs e = new CancelEventArgs();
			typeof(KalkStaffelGenerator).GetMethod("KalkStaffelGenerator_Closing", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { dlg, e });
			return e.Cancel;
		}

		private static DecimalTextBox Feld(KalkStaffelGenerator dlg, string name)
		{
			return (DecimalTextBox)typeof(KalkStaffelGenerator).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
		}

		/// <summary>
		/// As an order calculates its technology: one in-house operation with 10 min setup and 2 min per piece
		/// on a machine at 60 €/h (no labour, waiting or transport time: they count 0), 10 pieces: the chooser takes the operation and its machine into the
		/// calculation bases, and the one break (from 10) costs 30 (10 setup + 20 run).
		/// </summary>
		[Fact]
		public void TechnologieKalkulierenÜberAuswahl()
		{
			User u = Datenbank.User;
			Technologie t = TechnologieMitMaschine("T-700");

			StringBuilder fehler = new StringBuilder();
			Kalkulation kalk = KalkulationForm.CreateKalkulation(new WertEinheit(10, Einheiten.GetEinheitByID(32)), t, false, fehler, false);

			Assert.True(kalk != null, fehler.ToString());
			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM kalkaggrundlagen WHERE kalkulationID=" + kalk.ID));
			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM kalkresgrundlagen r JOIN kalkaggrundlagen a ON a.KalkAGGrundlagenID=r.kalkAGGrundlagenID WHERE a.kalkulationID=" + kalk.ID));
			Assert.Equal(1, kalk.KalkulationCollection.Count);
			Assert.Equal(30M, kalk.KalkulationCollection[0].Selbstkosten);
		}

		/// <summary>
		/// With a tool beside the machine (setup and run 0.2 €/min): 20 pieces cost the machine's 10 + 40 and the
		/// tool's 2 + 8, charged as machine time; no message box (the tool was an unknown resource kind and cost 0).
		/// </summary>
		[Fact]
		public void TechnologieKalkulierenMitWerkzeug()
		{
			User u = Datenbank.User;
			Technologie t = TechnologieMitMaschine("T-750");
			Werkzeug wz = new Werkzeug();
			wz.Save();
			Db.InsertValues("EigenLeistungRessZuO", new Parameter("EigenleistungID", t.Positioncollection[0].Arbeitsgang.Eigenleistung.EigenleistungID),
				new Parameter("RessourcenHeaderID", wz.RessourcenHeaderID), new Parameter("fpKostenTA", 0.2m), new Parameter("fpKostenTSMasch", 0.2m),
				new Parameter("bEinrichter", true), new Parameter("bBearbeiter", true));

			Kalkulation kalk = null;
			Assert.Null(FenvitoTests.Hinweis(() => kalk = KalkulationForm.CreateKalkulation(new WertEinheit(20, Einheiten.GetEinheitByID(32)), new Technologie(t.ID), false, new StringBuilder(), false)));
			Assert.Equal(60M, kalk.KalkulationCollection[0].Selbstkosten);
		}

		/// <summary>
		/// Up to the data handed to the report: printing that calculation (with its positions) hands on one
		/// break row (from 10, 30 without and with surcharges, the technology's number) and the operation's row
		/// with its cost 30.
		/// </summary>
		[Fact]
		public void KalkulationDruckdaten()
		{
			User u = Datenbank.User;
			Technologie t = TechnologieMitMaschine("T-720");
			Kalkulation kalk = KalkulationForm.CreateKalkulation(new WertEinheit(10, Einheiten.GetEinheitByID(32)), t, false, new StringBuilder(), false);
			kalk.DruckFlags = (int)PPS.Planung.Technologien.Druckoptionen.KalkPrintOptions.TechnologiePosition;

			PPS.Planung.Technologien.Druckoptionen.KalkulationDataSet ds = TechnologieDruck.CreateDataSet(t, kalk, new System.Collections.ArrayList { kalk.KalkulationCollection[0] });

			Assert.Equal(1, ds.KalkulationsStaffel.Count);
			Assert.Equal(10M, ds.KalkulationsStaffel[0].MengeWert);
			Assert.Equal(30M, Math.Round(ds.KalkulationsStaffel[0].KostenGesamtOhneZuschlag, 4));
			Assert.Equal(30M, Math.Round(ds.KalkulationsStaffel[0].KostenGesamtMitZuschlag, 4));
			Assert.Equal("T-720", ds.KalkulationsStaffel[0].TechNummer);
			PPS.Planung.Technologien.Druckoptionen.KalkulationDataSet.KalkPositionenRow ag = null;
			foreach (PPS.Planung.Technologien.Druckoptionen.KalkulationDataSet.KalkPositionenRow r in ds.KalkPositionen)
				if (r.Typ == PositionsTyp.Arbeitsgang.Bezeichnung)
					ag = r;
			Assert.Equal("Drehen", ag.Bezeichnung);
			Assert.Equal(30M, Math.Round(ag.Summenkosten, 4));
		}

		/// <summary>
		/// The chooser's rule: an optional position the user has not chosen stays out of the calculation bases
		/// (position 10 in, optional position 20 out); the chooser must then be shown.
		/// </summary>
		[Fact]
		public void OptionalePositionNichtGewähltBleibtDraußen()
		{
			User u = Datenbank.User;
			Technologie t = TechnologieMitMaschine("T-730", false, true);
			Kalkulation kalk = new Kalkulation(t, true);

			using (TechnologieChoozerDialog dlg = new TechnologieChoozerDialog(kalk))
			{
				Assert.True(dlg.MustShow);
				dlg.CreateKalkulationGrundlagenFromKalkulationTreeView();
			}

			Assert.Equal("10", Db.gettext("SELECT GROUP_CONCAT(aPositionsnummer) FROM kalkaggrundlagen WHERE kalkulationID=" + kalk.ID));
		}

		/// <summary>
		/// An order's pre-calculation made again (the question answered Yes) and the selection for it cancelled: the
		/// run stops, and the order's earlier pre-calculation stays stored.
		/// </summary>
		[Fact]
		public void VorkalkulationNeuAbgebrochenBehältDieAlte()
		{
			User u = Datenbank.User;
			Technologie t = TechnologieMitMaschine("T-738", false, true);
			int id = PPSFertigungsauftragTests.NeuerAuftrag(9738, PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Erstellt.ID);
			Db.nonquery("UPDATE Fertigungsauftrag SET TechnologieID=@t WHERE AuftragID=@a", new Parameter("t", t.ID), new Parameter("a", id));
			FenvitoTests.MitAntwort(f => f is TechnologieChoozerDialog, f => f.DialogResult = System.Windows.Forms.DialogResult.OK,
				() => new PPS.Fertigungsaufträge.Kalkulation.VorkalkulationDialog(new PPS.Fertigungsaufträge.Fertigungsauftrag(id)).Dispose());
			int alt = new PPS.Fertigungsaufträge.Fertigungsauftrag(id).VorkalkulationID;

			FenvitoTests.MitAntwort(f => f is TechnologieChoozerDialog || f.GetType().Name == "MessageBoxForm",
				f => f.DialogResult = f is TechnologieChoozerDialog ? System.Windows.Forms.DialogResult.Cancel : System.Windows.Forms.DialogResult.Yes,
				() => Assert.Throws<ApplicationException>(() => new PPS.Fertigungsaufträge.Kalkulation.VorkalkulationDialog(new PPS.Fertigungsaufträge.Fertigungsauftrag(id))));

			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM kalkulation WHERE KalkulationsID=" + alt));
		}

		/// <summary>
		/// A position whose operation may be made neither in-house nor bought in can't be calculated: no
		/// calculation, the reason in the messages, and nothing of it stays stored.
		/// </summary>
		[Fact]
		public void TechnologieKalkulierenPositionOhneFertigungsart()
		{
			User u = Datenbank.User;
			Technologie t = PPSPlanungTests.NeueTechnologie("T-710", 1, 10);
			string vorher = Db.gettext("SELECT COUNT(*) FROM kalkulation");

			StringBuilder fehler = new StringBuilder();
			Kalkulation kalk = KalkulationForm.CreateKalkulation(new WertEinheit(10, Einheiten.GetEinheitByID(32)), t, false, fehler, false);

			Assert.Null(kalk);
			Assert.Contains("inkonsistent", fehler.ToString());
			Assert.Equal(vorher, Db.gettext("SELECT COUNT(*) FROM kalkulation"));
		}

		/// <summary>
		/// With a sub-assembly: T-741's operation takes T-740 (the same operation plus 1 piece of material M-740
		/// without PPS unit, stock average 2 €, 1 per piece, made in-house); calculated for 10 pieces the cost is the own
		/// operation's 30 plus 10 × the sub-assembly's 5 (3 operation + 2 material).
		/// </summary>
		[Fact]
		public void TechnologieKalkulierenMitBaugruppe()
		{
			User u = Datenbank.User;
			Technologie baugruppe = TechnologieMitMaschine("T-740");
			Db.nonquery("UPDATE technologie SET eStatus=@s WHERE TechnologieID=@t", new Parameter("s", PPS.Enumerations.TechnologieStatus.Zertifiziert.ID), new Parameter("t", baugruppe.ID));
			Db.nonquery("INSERT INTO basisartikel () VALUES (); INSERT INTO varianten (aArtikelNummer, aBez, BasisArtikelID, fpDurchschnittEKP) VALUES ('M-740', 'Blech', LAST_INSERT_ID(), 2)");
			TechnologiePosition bgPos = baugruppe.Positioncollection[0];
			new MaterialPosition(bgPos, Convert.ToInt32(Db.gettext("SELECT VariantenID FROM varianten WHERE aArtikelNummer='M-740'"))).MengeVar = new WertEinheit(1, Einheiten.GetEinheitByID(32));
			bgPos.MaterialCollection.Table.Update();
			Technologie t = TechnologieMitMaschine("T-741");
			TechnologiePosition pos = t.Positioncollection[0];
			Assert.True(PPSPlanungTests.BaugruppeÜbernehmen(pos, baugruppe));
			pos.BaugruppenCollection[0].CanEinkauf = false;
			t.Positioncollection.UpdateSinglePosition(pos, false);

			StringBuilder fehler = new StringBuilder();
			Kalkulation kalk = KalkulationForm.CreateKalkulation(new WertEinheit(10, Einheiten.GetEinheitByID(32)), new Technologie(t.ID), false, fehler, false);

			Assert.True(kalk != null, fehler.ToString());
			Assert.Equal(80M, kalk.KalkulationCollection[0].Selbstkosten);
		}

		/// <summary>
		/// With a material made through the article classes (as the production article and the WaWi import make
		/// theirs; the article window is bare): priced at its stock average (none yet: 0), the 10 pieces cost the
		/// operation's 30. A new article is bought in quantities of 1, as its table's default (it was 0: the stock
		/// average per purchase quantity divided by zero and no calculation was made).
		/// </summary>
		[Fact]
		public void TechnologieKalkulierenMitNeuemArtikel()
		{
			User u = Datenbank.User;
			Technologie t = TechnologieMitMaschine("T-743");
			ArtikelModul.BasisArtikel blech = new ArtikelModul.BasisArtikel(User.Current);
			blech.Matchcode = "Blech";
			blech.DefaultVariante.Artikelnummer = "M-743";
			blech.DefaultVariante.Bezeichnung = "Blech";
			blech.Save();
			TechnologiePosition pos = t.Positioncollection[0];
			new MaterialPosition(pos, blech.DefaultVariante.ID).MengeVar = new WertEinheit(1, Einheiten.GetEinheitByID(32));
			pos.MaterialCollection.Table.Update();

			StringBuilder fehler = new StringBuilder();
			Kalkulation kalk = KalkulationForm.CreateKalkulation(new WertEinheit(10, Einheiten.GetEinheitByID(32)), new Technologie(t.ID), false, fehler, false);

			Assert.True(kalk != null, fehler.ToString());
			Assert.Equal(30M, kalk.KalkulationCollection[0].Selbstkosten);
		}

		/// <summary>
		/// The calculation's chooser lists an in-house operation's material with its stock and the
		/// part of it not reserved: 25 in store, 10 reserved, 15 free.
		/// </summary>
		[Fact]
		public void AuswahlZeigtBestandUndFreienBestand()
		{
			User u = Datenbank.User;
			Technologie t = TechnologieMitMaschine("T-742");
			int variante = Db.InsertValues_ID("varianten", new Parameter("aArtikelNummer", "M-742"), new Parameter("aBez", "Blech"),
				new Parameter("BasisArtikelID", Db.InsertValues_ID("basisartikel", new Parameter("aMatchcode", "Blech"))));
			Db.InsertValues("lagerplatz", new Parameter("ArtikelID", variante), new Parameter("fpMenge", 25m));
			Db.InsertValues("lagerplanung", new Parameter("VariantenID", variante), new Parameter("fpMenge", 10m), new Parameter("ePlanungstyp", (int)LagerModul.LagerplanungsTyp.Reserviert));
			TechnologiePosition pos = t.Positioncollection[0];
			new MaterialPosition(pos, variante).MengeVar = new WertEinheit(1, Einheiten.GetEinheitByID(32));
			pos.MaterialCollection.Table.Update();

			KalkulationsChoozer auswahl = new KalkulationsChoozer();
			auswahl.Initialize(new Technologie(t.ID));

			System.Windows.Forms.TreeListViewItem material = auswahl.KalkulationTreeView.Items[0].Items[0];
			Func<string, decimal> spalte = name => decimal.Parse(material.SubItems[((System.Windows.Forms.ColumnHeader)typeof(KalkulationsChoozer).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(auswahl)).Index].Text);
			Assert.Equal(25m, spalte("chMengeLager"));
			Assert.Equal(15m, spalte("chMengeKBS"));
		}

		/// <summary>
		/// The calculation's chooser for a technology without positions yet: it starts with nothing
		/// listed and nothing to choose.
		/// </summary>
		[Fact]
		public void AuswahlOhnePositionen()
		{
			User u = Datenbank.User;
			Technologie t = PPSPlanungTests.NeueTechnologie("T-744", 10);

			KalkulationsChoozer auswahl = new KalkulationsChoozer();
			Assert.False(auswahl.Initialize(new Technologie(t.ID)));
			Assert.Equal(0, auswahl.KalkulationTreeView.Items.Count);
		}

		/// <summary>
		/// The costing-scheme window (licensed) as its constructor sets it up, shown: Neu, the name
		/// "Drehteile", Speichern; a scheme window opened next lists it by its name and, picked there,
		/// shows it in its mask.
		/// </summary>
		[Fact]
		public void KalkulationsschemaImFensterAnlegen()
		{
			User u = Datenbank.User;
			using (KalkSchemaForm f = SchemaFenster())
			{
				f.Show();
				Assert.Null(FenvitoTests.Hinweis(() => typeof(KalkSchemaForm).GetMethod("Neu", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, null)));
				((System.Windows.Forms.Control)typeof(KalkSchemaForm).GetField("tbBezeichnung", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).Text = "Drehteile";
				PPSRessourcenTests.ImFensterSpeichern(f);
			}
			using (KalkSchemaForm f = SchemaFenster())
			{
				f.Show();
				Assert.Null(FenvitoTests.Hinweis(() => ((KalkulationSuchPanel)typeof(KalkSchemaForm).GetField("kalkulationSuchPanel1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f))
					.KalkulationListView.Items.Cast<System.Windows.Forms.ListViewItem>().Single(i => i.SubItems[1].Text == "Drehteile").Selected = true));
				Assert.Equal("Drehteile", ((System.Windows.Forms.Control)typeof(KalkSchemaForm).GetField("tbBezeichnung", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).Text);
			}
		}

		/// <summary>
		/// With an operation outsourced ("Verzinken", 10 pieces) that two suppliers offer (tiers from
		/// 1 piece at 5 and 6 €): the calculation asks which one (FremdleisterAuswahlDialog); the second
		/// one picked, the next calculation of the technology offers it marked.
		/// </summary>
		[Fact]
		public void FremdleisterWahlWirdVorgeschlagen()
		{
			User u = Datenbank.User;
			Technologie t = FremdTechnologie("T-761");
			TechnologiePosition pos = t.Positioncollection[0];
			int zweiter = 0;
			foreach (decimal preis in new[] { 5m, 6m })
			{
				ArtikelModul.Rabatte.Rabatt staffel = new ArtikelModul.Rabatte.Rabatt(ArtikelModul.Rabatte.RabattCollection.TechnologiePositionStaffelpreise(pos.PosID));
				staffel.LieferantID = zweiter = Db.InsertValues_ID("kunden", new Parameter("Nummer", 76100 + (int)preis), new Parameter("eTyp", 2), new Parameter("aFirm1", "Verzinkerei " + preis));
				staffel.WaWiBereich = WaWiBereich.Einkauf;
				staffel.RabattTyp = ArtikelModul.Rabatte.RabattTyp.FestpreisAbMenge;
				staffel.Menge = 1;
				staffel.Preisliste[0] = preis;
				staffel.Save();
			}

			Assert.Equal(zweiter, ZweimalKalkulieren<FremdleisterAuswahlDialog>(t, zweiter));
		}

		/// <summary>A technology as TechnologieMitMaschine makes it whose operation is outsourced only ("Verzinken", FL-…).</summary>
		private static Technologie FremdTechnologie(string nummer)
		{
			Technologie t = TechnologieMitMaschine(nummer);
			TechnologiePosition pos = t.Positioncollection[0];
			FremdleistungTechPos fl = new FremdleistungTechPos(t);
			fl.TechPosID = pos.PosID;
			fl.ArtikelNummer = "FL-" + nummer.Substring(2);
			fl.ArtikelBezeichnung = "Verzinken";
			fl.Save();
			pos.CanEigenleistung = false;
			pos.CanFremdleistung = true;
			t.Positioncollection.UpdateSinglePosition(pos, false);
			return t;
		}

		/// <summary>
		/// The position dialog of an outsourced operation without supplier breaks
		/// (as the technology edit window opens it on its outsourcing tab), shown: on "Anbieterliste"
		/// Neu, the shipped supplier's number 0 typed, from 1 at 12.50, Übernehmen; OK saves the
		/// position without a message, the position's break stored (supplier 2, fixed price from 1,
		/// purchasing). The break picked with the mouse, its price 11 stored on the same row with
		/// Übernehmen; Löschen deletes it.
		/// </summary>
		[Fact]
		public void AnbieterstaffelImPositionsdialog()
		{
			User u = Datenbank.User;
			Technologie t = FremdTechnologie("T-763");
			TechnologiePosition pos = t.Positioncollection[0];
			Func<string> staffeln = () => Db.gettext("SELECT GROUP_CONCAT(CONCAT_WS(' ', RabatteID, LieferantID, eRabattTyp, eWaWiBereich, ROUND(fpAbMenge), ROUND(fpWert, 2))) FROM rabatte WHERE techPosID=@p", new Parameter("p", pos.PosID));
			try
			{
				using (TechArbeitsgangAddDlg d = new TechArbeitsgangAddDlg(t, pos))
				{
					Func<string, System.Windows.Forms.Control> feld = Anbieterliste(d);
					PPSRessourcenTests.Anklicken(feld("buNeu"));
					FenvitoTests.Eintippen((System.Windows.Forms.Control)typeof(BasePicker).GetField("tbNummer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(feld("ucLieferant")), "0", System.Windows.Forms.DialogResult.OK);
					feld("tbMenge").Text = "1";
					feld("tbPreis").Text = "12,50";
					PPSRessourcenTests.Anklicken(feld("buÜbernehmen"));
					d.DialogResult = System.Windows.Forms.DialogResult.OK;
					Assert.Null(FenvitoTests.Hinweis(d.Close));
					Assert.False(d.Visible);
				}
				string id = Db.gettext("SELECT MAX(RabatteID) FROM rabatte WHERE techPosID=@p", new Parameter("p", pos.PosID));
				Assert.Equal(id + " 2 4 0 1 12.50", staffeln());
				using (TechArbeitsgangAddDlg d = new TechArbeitsgangAddDlg(t, pos))
				{
					Func<string, System.Windows.Forms.Control> feld = Anbieterliste(d);
					PPSRessourcenTests.MausKlick((System.Windows.Forms.ListView)feld("lvPreise"), 0, 20, false);
					feld("tbPreis").Text = "11";
					PPSRessourcenTests.Anklicken(feld("buÜbernehmen"));
					Assert.Equal(id + " 2 4 0 1 11.00", staffeln());
					PPSRessourcenTests.Anklicken(feld("buLöschen"));
					Assert.Null(staffeln());
				}
			}
			finally
			{
				Technologie.CacheDataFromDB_StammtechnologieID = false;
				// The tenant holds at most 100 technologies, and the suite's other tests keep nearly as many.
				new Technologie(t.ID).Delete();
			}
		}

		/// <summary>
		/// The position dialog of an outsourced operation without supplier breaks
		/// shown modally, as the technology edit window shows it: OK is refused with one message and
		/// the dialog stays open; a break entered on "Anbieterliste", OK closes it with OK.
		/// </summary>
		[Fact]
		public void AbgelehntesOKLässtPositionsdialogOffen()
		{
			User u = Datenbank.User;
			Technologie t = FremdTechnologie("T-764");
			var meldungen = new System.Collections.Generic.List<string>();
			bool begonnen = false, fertig = false, offen = false;
			System.Windows.Forms.DialogResult antwort = System.Windows.Forms.DialogResult.None;
			try
			{
				using (TechArbeitsgangAddDlg d = new TechArbeitsgangAddDlg(t, t.Positioncollection[0]))
				{
					System.Windows.Forms.Button ok = (System.Windows.Forms.Button)typeof(TechArbeitsgangAddDlg).GetField("buOK", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d);
					FenvitoTests.MitAntwort(f => f == d, f =>
					{
						// a dialog still open when the steps are done is put away
						if (fertig)
							f.Hide();
						if (begonnen)
							return;
						begonnen = true;
						FenvitoTests.MitAntwort(m => m.GetType().Name == "MessageBoxForm", m => { meldungen.Add((string)m.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m)); m.Close(); }, ok.PerformClick);
						offen = d.Visible;
						if (offen)
						{
							Func<string, System.Windows.Forms.Control> feld = Anbieterliste(d);
							PPSRessourcenTests.Anklicken(feld("buNeu"));
							FenvitoTests.Eintippen((System.Windows.Forms.Control)typeof(BasePicker).GetField("tbNummer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(feld("ucLieferant")), "0", System.Windows.Forms.DialogResult.OK);
							feld("tbMenge").Text = "1";
							feld("tbPreis").Text = "12,50";
							PPSRessourcenTests.Anklicken(feld("buÜbernehmen"));
							ok.PerformClick();
						}
						fertig = true;
					}, () => antwort = d.ShowDialog());
				}
				Assert.StartsWith("Bitte hinterlegen Sie eine (gültige) Anbieterstaffel", Assert.Single(meldungen));
				Assert.True(offen);
				Assert.Equal(System.Windows.Forms.DialogResult.OK, antwort);
			}
			finally
			{
				Technologie.CacheDataFromDB_StammtechnologieID = false;
				new Technologie(t.ID).Delete();
			}
		}

		/// <summary>The position dialog shown on its outsourcing tab, as the technology edit window opens it there: the fields of its supplier list by name.</summary>
		private static Func<string, System.Windows.Forms.Control> Anbieterliste(TechArbeitsgangAddDlg d)
		{
			d.SelectedMainTab = 2;
			d.Show();
			object anbieter = typeof(TechArbeitsgangAddDlg).GetField("ucFremdleistungArtikelAnbieterliste", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d);
			PPSRessourcenTests.ReiterZeigen((System.Windows.Forms.Control)anbieter);
			return name => (System.Windows.Forms.Control)anbieter.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(anbieter);
		}

		/// <summary>
		/// Under the PPS setting "fester Anbieter" with material M-762 that two suppliers' catalogues
		/// offer (2 and 3 €): the calculation asks which supplier (LieferantenAuswahlDialog); the second
		/// one picked, the next calculation of the technology offers it marked.
		/// </summary>
		[Fact]
		public void MateriallieferantWahlWirdVorgeschlagen()
		{
			User u = Datenbank.User;
			Technologie t = TechnologieMitMaschine("T-762");
			ArtikelModul.BasisArtikel blech = new ArtikelModul.BasisArtikel(User.Current);
			blech.Matchcode = "Blech";
			blech.PPSEinheit = Einheiten.GetEinheitByID(32);
			blech.DefaultVariante.Artikelnummer = "M-762";
			blech.DefaultVariante.Bezeichnung = "Blech";
			blech.Save();
			TechnologiePosition pos = t.Positioncollection[0];
			new MaterialPosition(pos, blech.DefaultVariante.ID).MengeVar = new WertEinheit(1, Einheiten.GetEinheitByID(32));
			pos.MaterialCollection.Table.Update();
			Import.DataSetKlassen.WaWi.WaWiDataSet katalog = new Import.DataSetKlassen.WaWi.WaWiDataSet();
			int zweiter = 0;
			foreach (decimal preis in new[] { 2m, 3m })
			{
				zweiter = Db.InsertValues_ID("kunden", new Parameter("Nummer", 76200 + (int)preis), new Parameter("eTyp", 2), new Parameter("aFirm1", "Blechhandel " + preis));
				var zeile = katalog.Katalogartikel.NewKatalogartikelRow();
				zeile.LieferantenNr = (76200 + (int)preis).ToString();
				zeile.BestellNr = "B-" + preis;
				zeile.ArtikelNr = "M-762";
				zeile.PreisEK = preis;
				zeile.PreisPro = 1;
				katalog.Katalogartikel.AddKatalogartikelRow(zeile);
			}
			Import.ImportFactorys.WaWi.WaWiImport.ImportKatalogartikel(katalog);

			PPS.PPSEinrichtung einrichtung = PPS.PPSEinrichtung.GetEinrichtung();
			PPS.PPSEinrichtungKalkSchema schema = einrichtung.GetPPSKalkulationsSchema();
			einrichtung.SetPPSKalkulationsSchema(PPS.PPSEinrichtungKalkSchema.FesterAnbieter);
			try
			{
				Assert.Equal(zweiter, ZweimalKalkulieren<LieferantenAuswahlDialog>(new Technologie(t.ID), zweiter));
			}
			finally
			{
				einrichtung.SetPPSKalkulationsSchema(schema);
			}
		}

		/// <summary>
		/// Calculates the technology twice (10 pieces) as an order does, answering the supplier dialog D
		/// with OK: the first time after picking the given supplier; the supplier it offers marked the
		/// second time.
		/// </summary>
		private static int ZweimalKalkulieren<D>(Technologie t, int lieferant) where D : System.Windows.Forms.Form
		{
			int vorgeschlagen = 0;
			foreach (bool erste in new[] { true, false })
				FenvitoTests.MitAntwort(f => f is D, f =>
				{
					WindowsControlLibrary.BaseControls.FenvitoRadioListView liste = (WindowsControlLibrary.BaseControls.FenvitoRadioListView)typeof(D).GetField("rlvLieferanten", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
					if (erste)
						liste.MarkItem(liste.Items.Cast<System.Windows.Forms.ListViewItem>().Single(i => ((GeschäftspartnerModul.Geschäftspartner)i.Tag).ID == lieferant));
					else
						vorgeschlagen = ((GeschäftspartnerModul.Geschäftspartner)liste.GetMarkedItem().Tag).ID;
					f.DialogResult = System.Windows.Forms.DialogResult.OK;
				}, () =>
				{
					StringBuilder fehler = new StringBuilder();
					Assert.True(KalkulationForm.CreateKalkulation(new WertEinheit(10, Einheiten.GetEinheitByID(32)), new Technologie(t.ID), false, fehler, false) != null, fehler.ToString());
				});
			return vorgeschlagen;
		}

		/// <summary>
		/// The costing window (licensed; as the technology edit window's costing
		/// button opens it, made as the tests make licensed windows, then its constructor's steps) on
		/// T-775 with two stored current costings (10 and 20 pieces; the second's print options: the
		/// technology's positions) beside the one made with the technology (no breaks, no longer
		/// current), shown: it shows its own pick, the first costing (10) with its break and its
		/// result. The costing of 20 picked with the mouse in the list shows its print options and its
		/// break of 20, and that break clicked its result: the operation Drehen with its fixed costs
		/// and its machine's setup and run beneath it; the operation's row double-clicked with the
		/// mouse closes, again opens it. "akt. Kalkulation anzeigen" unchecked, the costing without
		/// breaks picked with the mouse shows no break and no result. Neu, in the quantity-break
		/// dialog a break added with its list's "Neu" (10 typed, Weiter, the next one's Abbrechen),
		/// the dialog answered OK (and the current costing's, which a failed costing's deletion asks):
		/// the costing is made on its worker while its progress window shows, the worker here ending
		/// before the progress window is shown (held while the window's ShowDialog disables the
		/// costing window, until the thread pool is idle again): no message, no progress window left,
		/// the new costing stored as the technology's only current one, shown and picked in the list
		/// of all its costings, with its break of 10 computed (30 €: 10 min setup and 10 x 2 min at
		/// 60 €/h), shown with its result.
		/// </summary>
		[Fact]
		public void KalkulationsfensterMitDerMaus()
		{
			User u = Datenbank.User;
			Technologie t = TechnologieMitMaschine("T-775");
			try
			{
				Kalkulation.SetKalksNotActual(t);
				Kalkulation zehn = KalkulationForm.CreateKalkulation(new WertEinheit(10, Einheiten.GetEinheitByID(32)), new Technologie(t.ID), false, new StringBuilder(), false);
				Kalkulation zweite = KalkulationForm.CreateKalkulation(new WertEinheit(20, Einheiten.GetEinheitByID(32)), new Technologie(t.ID), false, new StringBuilder(), false);
				Db.nonquery("UPDATE kalkulation SET xDruckoption=@d WHERE KalkulationsID=@k", new Parameter("d", (int)PPS.Planung.Technologien.Druckoptionen.KalkPrintOptions.TechnologiePosition), new Parameter("k", zweite.ID));
				using (KalkulationForm f = KalkulationsFenster(new Technologie(t.ID)))
				{
					f.Show();
					KalkulationSuchPanel panel = (KalkulationSuchPanel)KFeld(f, "kalkulationSuchPanel1");
					System.Windows.Forms.ListView liste = panel.KalkulationListView;
					System.Windows.Forms.ListView staffeln = ((KalkulationStaffelErgebnisControl)KFeld(f, "ucKalkStaffelErgebnis")).ActiveListView;
					KalkulationErgebnisTreeView ergebnis = ((KalkulationErgebnisControl)KFeld(f, "ucKalkulationErgebnis")).TreeListView;
					System.Windows.Forms.ListView zeilen = ergebnis;
					Func<string> gruppe = () => ergebnis.Items[0].SubItems[2].Text + " " + ergebnis.Items[0].IsExpanded + " " + zeilen.Items.Count;
					Assert.Equal(new[] { zehn.ID }, liste.SelectedItems.Cast<System.Windows.Forms.ListViewItem>().Select(i => (int)i.Tag));
					Assert.Equal(new[] { 10m }, staffeln.SelectedItems.Cast<System.Windows.Forms.ListViewItem>().Select(i => ((KalkMengenStaffel)i.Tag).MengeAb.Wert));
					Assert.Equal("Drehen True 4", gruppe());
					Assert.Equal("30,00 €", ergebnis.Items[0].SubItems[5].Text);

					PPSRessourcenTests.MausKlick(liste, liste.Items.Cast<System.Windows.Forms.ListViewItem>().Single(i => (int)i.Tag == zweite.ID).Index, 20, false);
					Assert.Equal((int)PPS.Planung.Technologien.Druckoptionen.KalkPrintOptions.TechnologiePosition, (int)((PPS.Planung.Technologien.Druckoptionen.KalkPrintCheckBoxes)KFeld(f, "ucKalkPrintOptions")).Flags);
					Assert.Equal(new[] { 20m }, staffeln.Items.Cast<System.Windows.Forms.ListViewItem>().Select(i => ((KalkMengenStaffel)i.Tag).MengeAb.Wert));
					PPSRessourcenTests.MausKlick(staffeln, 0, 20, false);
					Assert.Equal("Drehen True 4", gruppe());
					PPSRessourcenTests.MausDoppelklick(ergebnis, 0);
					Assert.Equal("Drehen False 1", gruppe());
					PPSRessourcenTests.MausDoppelklick(ergebnis, 0);
					Assert.Equal("Drehen True 4", gruppe());

					((System.Windows.Forms.CheckBox)typeof(KalkulationSuchPanel).GetField("cbAktKalk", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel)).Checked = false;
					PPSRessourcenTests.MausKlick(liste, liste.Items.Cast<System.Windows.Forms.ListViewItem>().Single(i => (int)i.Tag != zehn.ID && (int)i.Tag != zweite.ID).Index, 20, false);
					Assert.Empty(staffeln.Items);
					Assert.Empty(zeilen.Items);

					System.Threading.ThreadPool.GetAvailableThreads(out int ruhig, out int io);
					f.EnabledChanged += delegate
					{
						System.Diagnostics.Stopwatch uhr = System.Diagnostics.Stopwatch.StartNew();
						int frei;
						do
						{
							System.Threading.Thread.Sleep(10);
							System.Threading.ThreadPool.GetAvailableThreads(out frei, out io);
						}
						while (!f.Enabled && frei < ruhig && uhr.ElapsedMilliseconds < 30000);
					};
					string meldung = "";
					System.Windows.Forms.Form erste = null;
					bool hinzufügen = false;
					FenvitoTests.MitAntwort(d => d is MengenStaffelZuoDlg, d =>
					{
						if (erste == null)
						{
							erste = d;
							((System.Windows.Forms.TextBox)typeof(EinheitenControl).GetField("tbWert", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(typeof(MengenStaffelZuoDlg)
								.GetField("ucMenge", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d))).Text = "10";
							((System.Windows.Forms.Button)d.AcceptButton).PerformClick();
						}
						else if (d != erste)
							((System.Windows.Forms.Button)d.CancelButton).PerformClick();
					}, () => FenvitoTests.MitAntwort(d => (d is KalkulationStaffelDialog || d is SetAktuellDlg) && !hinzufügen, d =>
					{
						if (erste == null && d is KalkulationStaffelDialog)
						{
							hinzufügen = true;
							d.Controls.OfType<System.Windows.Forms.ListView>().Single().ContextMenu.MenuItems.Cast<System.Windows.Forms.MenuItem>().FirstOrDefault(m => m.Text == "Neu")?.PerformClick();
							hinzufügen = false;
						}
						d.DialogResult = System.Windows.Forms.DialogResult.OK;
					}, () => meldung = FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buNeu"))));
					Assert.Null(meldung);
					Assert.DoesNotContain(System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>(), o => o is TimeProgressDialog);
					int neu = ((Kalkulation)KFeld(f, "aktKalkulation")).ID;
					Assert.Equal(neu.ToString(), Db.gettext("SELECT GROUP_CONCAT(KalkulationsID) FROM kalkulation WHERE TechnologieID=@t AND bAktuell=1", new Parameter("t", t.ID)));
					Assert.Equal(new[] { neu }, liste.SelectedItems.Cast<System.Windows.Forms.ListViewItem>().Select(i => (int)i.Tag));
					Assert.Equal("10.0000|30.0000", Db.gettext("SELECT GROUP_CONCAT(CONCAT(MengeAb,'|',fpSelbstkosten)) FROM kalkmengenstaffel WHERE KalkulationsID=@k", new Parameter("k", neu)));
					Assert.Equal(new[] { 10m }, staffeln.Items.Cast<System.Windows.Forms.ListViewItem>().Select(i => ((KalkMengenStaffel)i.Tag).MengeAb.Wert));
					Assert.Equal("Drehen True 4", gruppe());
					Assert.Equal("30,00 €", ergebnis.Items[0].SubItems[5].Text);
				}
			}
			finally
			{
				// The tenant holds at most 100 technologies, and the suite's other tests keep nearly as many.
				new Technologie(t.ID).Delete();
			}
		}

		private static object KFeld(KalkulationForm f, string name)
		{
			return typeof(KalkulationForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
		}

		/// <summary>
		/// The costing window made as the tests make licensed windows, then its constructor's steps
		/// as the technology edit window's costing button (its menu entry Benutzerdefiniert) makes it:
		/// the technology's lot size, calculating and status change allowed, no costing started.
		/// </summary>
		private static KalkulationForm KalkulationsFenster(Technologie t)
		{
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			Type k = typeof(KalkulationForm);
			KalkulationForm f = PPSRessourcenTests.Fenster<KalkulationForm>();
			// The logged-in user's connection, as the window's constructor takes it (FenvitoBaseForm(lzt, recht)) and the
			// costing's classes use it: a test before may have logged in anew, and Neu's transaction would then lock the
			// rows the classes update on the other connection.
			typeof(FenvitoBaseForm).GetField("user", alle).SetValue(f, User.Current);
			typeof(FenvitoBaseForm).GetField("dbConn", alle).SetValue(f, User.Current.Datenbankverbindung);
			k.GetMethod("InitializeComponent", alle).Invoke(f, null);
			typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(System.Windows.Forms.TabControl), typeof(bool) }, null)
				.Invoke(f, new object[] { KFeld(f, "kalkulationSuchPanel1"), KFeld(f, "tabControl1"), false });
			PPS.Planung.Technologien.Kalkulation2.KalkulationLieferantenCache.ClearCache();
			k.GetField("optionen", alle).SetValue(f, KalkFormModus.KalkulierenUndStatusänderungErlauben);
			typeof(FenvitoBaseForm).GetField("isLoading", alle).SetValue(f, true);
			k.GetField("zeigemenge", alle).SetValue(f, t.Losgröße);
			k.GetField("aktTechnologie", alle).SetValue(f, t);
			k.GetMethod("Init", alle).Invoke(f, null);
			k.GetMethod("UpdateButtons", alle).Invoke(f, null);
			typeof(FenvitoBaseForm).GetField("isLoading", alle).SetValue(f, false);
			KalkulationSuchPanel panel = (KalkulationSuchPanel)KFeld(f, "kalkulationSuchPanel1");
			if (panel.ActiveListView.Items.Count > 0)
			{
				panel.ActiveListView.Items[0].Selected = true;
				KalkulationStaffelErgebnisControl staffeln = (KalkulationStaffelErgebnisControl)KFeld(f, "ucKalkStaffelErgebnis");
				if (!(bool)k.GetMethod("SelectListViewItem", alle).Invoke(f, new object[] { t.Losgröße }) && staffeln.ActiveListView.Items.Count > 0)
				{
					staffeln.ActiveListView.Select();
					staffeln.Focus();
					staffeln.ActiveListView.Items[0].Selected = true;
				}
			}
			return f;
		}

		/// <summary>The costing-scheme window made without its constructors, then its constructor's own steps.</summary>
		private static KalkSchemaForm SchemaFenster()
		{
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			KalkSchemaForm f = PPSRessourcenTests.Fenster<KalkSchemaForm>();
			typeof(KalkSchemaForm).GetMethod("InitializeComponent", alle).Invoke(f, null);
			typeof(WindowsControlLibrary.FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(System.Windows.Forms.TabControl), typeof(bool) }, null)
				.Invoke(f, new object[] { typeof(KalkSchemaForm).GetField("kalkulationSuchPanel1", alle).GetValue(f), typeof(KalkSchemaForm).GetField("tabControl1", alle).GetValue(f), false });
			typeof(KalkSchemaForm).GetMethod("Init", alle).Invoke(f, new object[] { false, null });
			return f;
		}

		/// <summary>
		/// A saved technology with in-house positions 10, 20 … (one unless given; optional as given) whose
		/// operations take 10 min setup and 2 min a piece (labour, waiting and transport time left empty) on a machine whose setup and run cost 60 €/h (a resource keeps its rates per minute); the operations approved ("freigeschaltet"), as the position dialog keeps only such a position on closing.
		/// </summary>
		private static Technologie TechnologieMitMaschine(string nummer, params bool[] optional)
		{
			Maschine maschine = new Maschine();
			Einheit minute = Minute();

			Technologie t = new Technologie(false);
			t.TechnologieNummer = nummer;
			t.Bezeichnung = "Welle";
			t.Bearbeiter = User.Current;
			t.Losgröße = new WertEinheit(1, Einheiten.GetEinheitByID(32));
			if (optional.Length == 0)
				optional = new bool[] { false };
			for (int i = 0; i < optional.Length; i++)
			{
				Arbeitsgang ag = new Arbeitsgang();
				ag.Nummer = nummer + "/" + (i + 1) * 10;
				ag.Bezeichnung = "Drehen";
				ag.CanEigen = true;
				ag.Status = true;
				ag.Eigenleistung.Zeitobjekt.TA = new WertEinheit(10, minute);
				ag.Eigenleistung.Zeitobjekt.TSMasch = new WertEinheit(2, minute);
				ag.Eigenleistung.Modified = true;
				ag.Save(true);
				TechnologiePosition pos = new TechnologiePosition(t.Positioncollection, t);
				pos.PositionsNummer = (i + 1) * 10;
				pos.IsOptional = optional[i];
				pos.Arbeitsgang = ag.CopyForAuftrag();
				pos.KomponentID = pos.Arbeitsgang.ID;
				pos.CanEigenleistung = true;
				pos.MengeVar = 1;
				Db.InsertValues("EigenLeistungRessZuO", new Parameter("EigenleistungID", pos.Arbeitsgang.Eigenleistung.EigenleistungID),
					new Parameter("RessourcenHeaderID", maschine.RessourcenHeaderID), new Parameter("fpKostenTA", 1), new Parameter("fpKostenTSMasch", 1),
					new Parameter("bEinrichter", true), new Parameter("bBearbeiter", true));
			}
			t.Positioncollection.Update();
			t.Save();
			t.BasisArtikel.Save();
			return new Technologie(t.ID);
		}

		private static Einheit Minute()
		{
			return Einheiten.GetEinheitByID((int)EEinheitenID.Minuten);
		}
	}
}
