using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using Benutzerverwaltung;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.BDE;
using PPS.Fertigungsaufträge.Enum;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	/// <summary>
	/// Production orders' operating data, stock movements and post-calculation (022
	/// Fertigungsaufträge: BDE, Lagerverwaltung, Kalkulation), driven through the data
	/// classes the dialogs use.
	/// </summary>
	public class PPSFertigungsauftragBDELagerTests
	{
		/// <summary>
		/// Material "Schraube" S-nummer, one a piece of the order's operation ag, on place B-03 holding 25 (in the
		/// storage area given, or none): its row at ag's technology position (matPos) and the order's material
		/// position 2.1 of 10 under ag, returned, with ag's technology position and the further columns given
		/// (@we is the piece unit).
		/// </summary>
		private static int Schraube(FertigungsauftragPosition ag, int nummer, object bereich, string spalten, out int variante, out int platz, out int matPos)
		{
			Fertigungsauftrag fa = ag.FEAuftrag;
			int basis = Db.InsertValues_ID("basisartikel", new Parameter("aMatchcode", "Schraube"), new Parameter("bBestandfuehrung", true),
				new Parameter("PPSEinheitID", (int)EEinheitenID.Stück), new Parameter("fpFaktorVkZuPPS", 1m));
			variante = Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "S-" + nummer), new Parameter("aBez", "Schraube"));
			platz = Db.InsertValues_ID("lagerplatz", new Parameter("aNummer", "B-03"), new Parameter("ArtikelID", variante), new Parameter("fpMenge", 25m), new Parameter("LagerbereichID", bereich));
			matPos = Db.InsertValues_ID("TechPosMatZuordnung", new Parameter("TechPosID", ag.TechPosition.PosID), new Parameter("VariantenID", variante),
				new Parameter("ObertechnologieID", fa.Technologie.ID),
				new Parameter("fpMengeVar", 1m), new Parameter("fpMengeVarWE", (int)EEinheitenID.Stück), new Parameter("fpMengeFix", 0m), new Parameter("fpMengeFixWE", (int)EEinheitenID.Stück));
			int mat = PPSFertigungsauftragTests.Position(fa.ID, ag.ID, PPS.Planung.Technologien.PositionsTyp.Material.ID, "2.1", variante, 10m);
			Db.nonquery("UPDATE Fertigungsauftragsposition SET TechPosID=@t" + spalten + " WHERE PositionID=@p",
				new Parameter("t", ag.TechPosition.PosID), new Parameter("we", (int)EEinheitenID.Stück), new Parameter("p", mat));
			return mat;
		}

		/// <summary>The order's position with this ID.</summary>
		private static FertigungsauftragPosition MitID(Fertigungsauftrag fa, int id)
		{
			foreach (FertigungsauftragPosition fap in fa.GetAllePositionen())
				if (fap.ID == id)
					return fap;
			return null;
		}

		private static DB_Connection Db
		{
			get { return Datenbank.User.Datenbankverbindung; }
		}

		/// <summary>
		/// Automatic: a released order of 10 pieces whose product goes to place A-02:
		/// AutoEinlagern stores the 10 pieces there; once the order is saved the main position counts
		/// 10 stored and no further storing is needed.
		/// </summary>
		[Fact]
		public void AuftragAutomatischEinlagern()
		{
			int id = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9101, 10m, 10m).FEAuftrag.ID;
			int platz = Db.InsertValues_ID("lagerplatz", new Parameter("aNummer", "A-02"), new Parameter("fpMenge", 0m));
			Db.nonquery("UPDATE Fertigungsauftragsposition SET LagerplatzID=@p WHERE AuftragID=@a AND OberPositionID IS NULL",
				new Parameter("p", platz), new Parameter("a", id));
			Fertigungsauftrag fa = new Fertigungsauftrag(id);

			PPS.Fertigungsaufträge.Lagerverwaltung.AutoEinlagern.Einlagern(fa);
			// The completion saves the order afterwards.
			fa.Save(true);

			Assert.Equal("10,0000", Db.gettext("SELECT fpMenge FROM lagerplatz WHERE LagerplatzID=@p", new Parameter("p", platz)));
			Fertigungsauftrag neu = new Fertigungsauftrag(id);
			Assert.Equal(10m, neu.HauptPosition.Eingelagert.Wert);
			Assert.False(PPS.Fertigungsaufträge.Lagerverwaltung.AutoEinlagern.EinlagerungNotwendig(neu));
		}

		/// <summary>
		/// With batch numbers: 5 finished pieces of a batch-tracked article go to place A-03:
		/// the number dialog's batch "CH-7" reaches every row, and storing its list puts 5 pieces on
		/// the place and one stock item of batch CH-7 tied to the main position.
		/// </summary>
		[Fact]
		public void EinlagernMitChargennummer()
		{
			int id = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9121, 5m, 5m).FEAuftrag.ID;
			int basis = Db.InsertValues_ID("basisartikel", new Parameter("aMatchcode", "Welle"), new Parameter("bBestandfuehrung", true),
				new Parameter("eChargenNrVerw", (int)ArtikelModul.ChargenNrVerw.LagerPlusVerkauf), new Parameter("PPSEinheitID", (int)EEinheitenID.Stück), new Parameter("fpFaktorVkZuPPS", 1m));
			int tech = int.Parse(Db.gettext("SELECT TechnologieID FROM technologie WHERE aTechnologienummer='T-9121' AND kopienummer=0"));
			Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "W-9121"), new Parameter("aBez", "Welle"), new Parameter("TechnologieID", tech));
			int platz = Db.InsertValues_ID("lagerplatz", new Parameter("aNummer", "A-03"), new Parameter("fpMenge", 0m));
			Db.nonquery("UPDATE Fertigungsauftragsposition SET LagerplatzID=@p WHERE AuftragID=@a AND OberPositionID IS NULL",
				new Parameter("p", platz), new Parameter("a", id));
			FertigungsauftragPosition haupt = new Fertigungsauftrag(id).HauptPosition;
			haupt.EinlagerVorschlag = new WertEinheit(5m, haupt.SollMenge.AktEinheit);

			PPS.Fertigungsaufträge.Lagerverwaltung.NummernvergabeDialog dialog = new PPS.Fertigungsaufträge.Lagerverwaltung.NummernvergabeDialog(haupt);
			System.Reflection.BindingFlags privat = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			((System.Windows.Forms.TextBox)typeof(PPS.Fertigungsaufträge.Lagerverwaltung.NummernvergabeDialog).GetField("tbChargennr", privat).GetValue(dialog)).Text = "CH-7";
			typeof(PPS.Fertigungsaufträge.Lagerverwaltung.NummernvergabeDialog).GetMethod("tbChargennr_Validated", privat).Invoke(dialog, new object[] { null, null });
			dialog.DialogResult = System.Windows.Forms.DialogResult.OK;
			typeof(PPS.Fertigungsaufträge.Lagerverwaltung.NummernvergabeDialog).GetMethod("OnClosing", privat).Invoke(dialog, new object[] { new System.ComponentModel.CancelEventArgs() });
			foreach (PPS.Fertigungsaufträge.Lagerverwaltung.NummernvergabeMenge nm in dialog.Nummernliste)
				haupt.ProduktEinlagern(nm.Menge, nm.SerienNr, nm.ChargenNr);

			Assert.Single(dialog.Nummernliste);
			Assert.Equal("5,0000", Db.gettext("SELECT fpMenge FROM lagerplatz WHERE LagerplatzID=@p", new Parameter("p", platz)));
			Assert.Equal("CH-7|5.0000", Db.gettext("SELECT CONCAT(aCharge,'|',fpMenge) FROM lagereinzelobjekte WHERE FapID=@f", new Parameter("f", haupt.ID)));
		}

		/// <summary>
		/// In the storing window (EinlagerungsverwaltungFormular, licensed: made as the tests
		/// make licensed windows, then as its constructor makes it): a released order of 10 pieces
		/// of a batch-tracked article, its number typed in the order field, the standard
		/// place's area picked, 3 typed, Einlagern clicked, the question answered Yes, batch "CH-1973"
		/// typed in the number dialog, OK: the place holds 3 more, a batch item CH-1973 of 3 is tied
		/// to the main position, the storing entry names the user, the order keeps 3 stored;
		/// Einlagern of 8 more is refused, only 7 are left.
		/// </summary>
		[Fact]
		public void EinlagernImFenster()
		{
			int id = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9851, 5m, 5m).FEAuftrag.ID;
			// the technology's article kept in batches (the article window is bare)
			Db.nonquery("UPDATE basisartikel b JOIN varianten v ON v.BasisArtikelID=b.BasisArtikelID JOIN technologie t ON t.TechnologieID=v.TechnologieID "
				+ "SET b.eChargenNrVerw=@c, b.bBestandfuehrung=1 WHERE t.aTechnologienummer='T-9851' AND t.kopienummer=0", new Parameter("c", (int)ArtikelModul.ChargenNrVerw.LagerPlusVerkauf));
			int platz = LagerModul.LagerEinrichtung.GetEinrichtung().Standardlager.ID;
			decimal bestand = decimal.Parse(Db.gettext("SELECT fpMenge FROM lagerplatz WHERE LagerplatzID=@p", new Parameter("p", platz)));
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(PPS.Fertigungsaufträge.Lagerverwaltung.EinlagerungsverwaltungFormular);
			using (PPS.Fertigungsaufträge.Lagerverwaltung.EinlagerungsverwaltungFormular f = PPSRessourcenTests.Fenster<PPS.Fertigungsaufträge.Lagerverwaltung.EinlagerungsverwaltungFormular>())
			{
				Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
				t.GetMethod("InitializeComponent", alle).Invoke(f, null);
				typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(System.Windows.Forms.TabControl), typeof(bool) }, null)
					.Invoke(f, new[] { null, feld("tcFormular"), false });
				System.Windows.Forms.ToolBarButton einlagern = new System.Windows.Forms.ToolBarButton("Einlagern");
				((System.Windows.Forms.ToolBar)typeof(FenvitoBaseForm).GetField("toolBar", alle).GetValue(f)).Buttons.Insert(2, einlagern);
				t.GetField("einlagern", alle).SetValue(f, einlagern);
				((EinheitenControl)feld("ucEinlagerungsmenge")).MinValue = 0;
				f.Show();
				FenvitoTests.Eintippen((System.Windows.Forms.Control)typeof(BasePicker).GetField("tbNummer", alle).GetValue(feld("ucAuftrag")), "9851", System.Windows.Forms.DialogResult.OK);
				System.Windows.Forms.ComboBox bereich = (System.Windows.Forms.ComboBox)typeof(LagerModul.LagerPicker).GetField("cobBereich", alle).GetValue(feld("ucLager"));
				// the standard place's area picked (the first location's, if another test made one before)
				foreach (object eintrag in bereich.Items)
					if (((LagerModul.LagerBereich)eintrag.GetType().GetField("Bereich").GetValue(eintrag)).ID == LagerModul.LagerEinrichtung.GetEinrichtung().Standardlager.LagerBereich.ID)
						bereich.SelectedItem = eintrag;
				Func<decimal, string> einlagernMit = menge =>
				{
					((EinheitenControl)feld("ucEinlagerungsmenge")).Wert = menge;
					string hinweis = null;
					FenvitoTests.MitAntwort(d => d.GetType().Name == "MessageBoxForm" || d is PPS.Fertigungsaufträge.Lagerverwaltung.NummernvergabeDialog, d =>
					{
						if (d is PPS.Fertigungsaufträge.Lagerverwaltung.NummernvergabeDialog)
						{
							System.Windows.Forms.Control charge = (System.Windows.Forms.Control)typeof(PPS.Fertigungsaufträge.Lagerverwaltung.NummernvergabeDialog).GetField("tbChargennr", alle).GetValue(d);
							charge.Text = "CH-1973";
							typeof(System.Windows.Forms.Control).GetMethod("OnValidated", alle).Invoke(charge, new object[] { EventArgs.Empty });
							((System.Windows.Forms.Button)typeof(FenvitoDialog).GetProperty("OkButton", alle).GetValue(d)).PerformClick();
						}
						else
						{
							hinweis = (string)d.GetType().GetField("msgbox_text", alle).GetValue(d);
							d.DialogResult = hinweis.StartsWith("Möchten") ? System.Windows.Forms.DialogResult.Yes : System.Windows.Forms.DialogResult.OK;
						}
					}, () => PPSRessourcenTests.Klicken(f, "einlagern"));
					return hinweis;
				};

				einlagernMit(3m);
				Assert.StartsWith("Es können maximal nur noch 7", einlagernMit(8m));
			}
			Assert.Equal(bestand + 3m, decimal.Parse(Db.gettext("SELECT fpMenge FROM lagerplatz WHERE LagerplatzID=@p", new Parameter("p", platz))));
			FertigungsauftragPosition haupt = new Fertigungsauftrag(id).HauptPosition;
			Assert.Equal(3m, haupt.Eingelagert.Wert);
			Assert.Equal("CH-1973|3.0000", Db.gettext("SELECT CONCAT(aCharge,'|',fpMenge) FROM lagereinzelobjekte WHERE FapID=@f", new Parameter("f", haupt.ID)));
			Assert.Equal("Test Benutzer", Db.gettext("SELECT aBearbeiter FROM EntnahmeEinlagerungZuo WHERE PositionID=@f", new Parameter("f", haupt.ID)));
			PPSFertigungsauftragFensterTests.AuftragUndTechnologieLöschen(id, "T-9851");
		}

		/// <summary>
		/// A worker's processing clock on an operation is started and, 60 seconds later,
		/// stopped: 60 seconds are added up, the clock is stopped, and the record is stored once.
		/// </summary>
		[Fact]
		public void ZeiterfassungStartenUndStoppen()
		{
			FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9102, 10m, 0m);
			Fenvito.Dal.Schema.FertigungsauftragpositionzeiterfassungTable tab = Fenvito.Dal.Schema.Tables.Fertigungsauftragpositionzeiterfassung;
			Zeiterfassung z = new Zeiterfassung(ag, 7, 0);

			z.StarteTSLohn();
			// The clock was started a minute ago.
			Db.nonquery("UPDATE " + tab.TableName + " SET " + tab.DatetimeStartTSLohn.ColumnName + "=" + tab.DatetimeStartTSLohn.ColumnName + " - INTERVAL 60 SECOND WHERE " + tab.FapzID.ColumnName + "=" + z.ID);
			z = new Zeiterfassung(z.ID);
			Assert.True(z.TSLohnRunning);
			z.StoppeTSLohn();

			Zeiterfassung gelesen = new Zeiterfassung(Zeiterfassung.GetID(ag.ID, 7, 0));
			Assert.False(gelesen.TSLohnRunning);
			Assert.InRange(gelesen.TSLohnNichtAbgeschlossen, 60, 61);
		}

		/// <summary>
		/// As completing an operation ends its clocks: two workers' processing clocks run on
		/// one operation; ending the operation's time records stops both.
		/// </summary>
		[Fact]
		public void ZeiterfassungenBeendenStopptAlleUhren()
		{
			FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9507, 10m, 0m);
			Zeiterfassung erste = new Zeiterfassung(ag, 7, 0);
			erste.StarteTSLohn();
			Zeiterfassung zweite = new Zeiterfassung(ag, 8, 0);
			zweite.StarteTSLohn();

			Zeiterfassung.ZeiterfassungenBeenden(ag);

			Assert.False(new Zeiterfassung(erste.ID).TSLohnRunning);
			Assert.False(new Zeiterfassung(zweite.ID).TSLohnRunning);
		}

		/// <summary>
		/// 30 seconds of setup on a machine the operation doesn't list, without asking: the
		/// machine's own setup rate of 72 a minute gives 36.00.
		/// </summary>
		[Fact]
		public void NachkalkulationRüstkosten()
		{
			PPS.Planung.Technologien.TechnologiePosition tp = PPSPlanungTests.NeueTechnologie("T-9104", 1, 10).Positioncollection[0];
			PPS.Ressourcen.Maschine m = new PPS.Ressourcen.Maschine();
			m.Kostenobjekt.KostenTA = 72m;

			decimal kosten = PPS.Fertigungsaufträge.Kalkulation.NachKalkulation.GetRüstKostenForRessource(
				new WertEinheit(30m, Einheiten.GetEinheitByID(11)), tp, m, true);

			Assert.Equal(36m, kosten);
		}

		/// <summary>
		/// The question for a resource the operation doesn't list, as the post-calculation dialog has NachKalkulation
		/// price each booking: for 30 minutes of processing by Karl Kalk on operation 10 "Drehen" the question names him and
		/// the operation and gives the rates per minute; 0,50 typed as processing rate and OK: 15,00 (30 minutes at 0,50 a
		/// minute).
		/// </summary>
		[Fact]
		public void NachkalkulationFragtNachRessourceUndMinutensatz()
		{
			User u = Datenbank.User;
			PPS.Planung.Technologien.Technologie t = PPSPlanungTests.NeueTechnologie("T-9106", 1, 10);
			PersonalModul.Personal karl = new PersonalModul.Personal { Name = "Kalk", Vorname = "Karl", PPSArbeitskraftAnlegen = true };
			karl.Save();
			PPS.Ressourcen.Arbeitskraft ak = new PPS.Ressourcen.Arbeitskraft("P" + karl.Nummer);
			string frage = null;
			decimal kosten = 0;

			FenvitoTests.MitAntwort(f => f is PPS.Fertigungsaufträge.Kalkulation.Kostenquellenwahl && f.DialogResult == System.Windows.Forms.DialogResult.None, f =>
			{
				System.Windows.Forms.Control.ControlCollection felder = f.Controls[0].Controls;
				frage = string.Join("|", felder.OfType<System.Windows.Forms.Label>().Select(l => l.Text));
				felder.OfType<System.Windows.Forms.NumericUpDown>().ElementAt(1).Value = 0.5m;
				felder.OfType<System.Windows.Forms.Button>().Single().PerformClick();
			}, () => kosten = PPS.Fertigungsaufträge.Kalkulation.NachKalkulation.GetBearbeitungsKostenForRessource(
				new WertEinheit(30m, Einheiten.GetEinheitByID((int)EEinheitenID.Minuten)), t.Positioncollection[0], ak, false));

			Assert.Equal("Ressource|P" + karl.Nummer + " Kalk, Karl|Arbeitsgang|T-9106/10 Drehen|Rüstkosten (pro Minute)|Bearbeitungskosten (pro Minute)|Fixkosten", frage);
			Assert.Equal(15m, kosten, 4);
			new PPS.Planung.Technologien.Technologie(t.ID).Delete();
		}

		/// <summary>
		/// The question takes a rate per minute as the machine hour rate gives it: 0,2175 typed as a machine's processing
		/// rate is shown as typed (the question showed two decimals, "0,22"), and OK prices 30 minutes at it: 6,525.
		/// </summary>
		[Fact]
		public void NachkalkulationNimmtMinutensatzMitVierStellen()
		{
			User u = Datenbank.User;
			PPS.Planung.Technologien.Technologie t = PPSPlanungTests.NeueTechnologie("T-9107", 1, 10);
			string gezeigt = null;
			decimal kosten = 0;

			FenvitoTests.MitAntwort(f => f is PPS.Fertigungsaufträge.Kalkulation.Kostenquellenwahl && f.DialogResult == System.Windows.Forms.DialogResult.None, f =>
			{
				System.Windows.Forms.NumericUpDown satz = f.Controls[0].Controls.OfType<System.Windows.Forms.NumericUpDown>().ElementAt(1);
				satz.Text = "0,2175";
				gezeigt = satz.Text;
				f.Controls[0].Controls.OfType<System.Windows.Forms.Button>().Single().PerformClick();
			}, () => kosten = PPS.Fertigungsaufträge.Kalkulation.NachKalkulation.GetBearbeitungsKostenForRessource(
				new WertEinheit(30m, Einheiten.GetEinheitByID((int)EEinheitenID.Minuten)), t.Positioncollection[0], new PPS.Ressourcen.Maschine(), false));

			Assert.Equal("0,2175", gezeigt);
			Assert.Equal(6.525m, kosten, 4);
			new PPS.Planung.Technologien.Technologie(t.ID).Delete();
		}

		/// <summary>Post-calculation is for single resources: a team is refused.</summary>
		[Fact]
		public void NachkalkulationNurAtomareRessourcen()
		{
			User u = Datenbank.User;
			PPS.Planung.Technologien.TechnologiePosition tp = PPSPlanungTests.NeueTechnologie("T-9105", 1, 10).Positioncollection[0];
			PPS.Ressourcen.ArbeitskraftGruppe team = new PPS.Ressourcen.ArbeitskraftGruppe();

			Assert.Throws<ApplicationException>(() => PPS.Fertigungsaufträge.Kalkulation.NachKalkulation.GetFixeKostenForRessource(tp, team, true));
		}

		/// <summary>
		/// Of an operation's material (stock 25 on B-03, 10 reserved for the order) 4 pieces
		/// are withdrawn on a slip: the place keeps 21, the entry is done and the reservation
		/// drops to 6.
		/// </summary>
		[Fact]
		public void MaterialEntnehmen()
		{
			FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9111, 10m, 0m);
			Fertigungsauftrag fa = ag.FEAuftrag;
			int variante, platz, matPos;
			int mat = Schraube(ag, 9111, null, "", out variante, out platz, out matPos);
			int reserv = Db.InsertValues_ID("lagerplanung", new Parameter("VariantenID", variante), new Parameter("LagerplatzID", platz), new Parameter("fpMenge", 10m),
				new Parameter("ePlanungstyp", (int)LagerModul.LagerplanungsTyp.Reserviert), new Parameter("FertigungsauftragID", fa.ID));
			int vorschlag = Db.InsertValues_ID("EntnahmeVorschlag", new Parameter("VARID", variante), new Parameter("LagerplatzID", platz), new Parameter("FAPID", mat),
				new Parameter("matPosID", matPos), new Parameter("reservID", reserv), new Parameter("fpMenge", 4m), new Parameter("fpMengeWE", (int)EEinheitenID.Stück));
			fa = new Fertigungsauftrag(fa.ID);
			FertigungsauftragPosition material = MitID(fa, mat);

			PPS.Fertigungsaufträge.Lagerverwaltung.Materialentnahmeschein schein = new PPS.Fertigungsaufträge.Lagerverwaltung.Materialentnahmeschein();
			schein.Fertigungsauftrag = fa;
			PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo zuo = new PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo(material, fa.ID, platz, new WertEinheit(4m, material.SollMenge.AktEinheit));
			zuo.EntnahmeVorschlagID = vorschlag;
			schein.Positionen.Add(zuo);
			schein.Save();
			schein.Entnahme(false);

			Assert.Equal("21,0000", Db.gettext("SELECT fpMenge FROM lagerplatz WHERE LagerplatzID=@p", new Parameter("p", platz)));
			Assert.Equal("1|1", Db.gettext("SELECT CONCAT(bEntnahme,'|',bDurchgefuehrt) FROM EntnahmeEinlagerungZuo WHERE PositionID=@f", new Parameter("f", mat)));
			Assert.Equal("6,0000", Db.gettext("SELECT fpMenge FROM lagerplanung WHERE LagerplanungID=@r", new Parameter("r", reserv)));
		}

		/// <summary>
		/// On a tenant made from sql/tenant alone: the first article made (as the import makes
		/// articles) is real material, not article 1, the placeholder of free-text material whose
		/// stock the withdrawal slip never books: taken as an operation's material (as the material
		/// dialog takes a picked article) it is no direct article, and a free-text material reads
		/// the placeholder.
		/// </summary>
		[Fact]
		public void ErsterArtikelImNeuenMandantenIstKeinDirektartikel()
		{
			Datenbank.ImNeuenMandanten("artikel", u =>
			{
				ArtikelModul.BasisArtikel blech = new ArtikelModul.BasisArtikel(User.Current);
				blech.DefaultVariante.Artikelnummer = "B-1";
				blech.DefaultVariante.Bezeichnung = "Blech";
				blech.PPSEinheit = Einheiten.GetEinheitByID((int)EEinheitenID.Stück);
				blech.Save();
				PPS.Planung.Arbeitsgänge.EigenleistungMaterial material = new PPS.Planung.Arbeitsgänge.EigenleistungMaterial();

				material.InitArtikel(blech.DefaultVariante, PPS.Enumerations.MatBgBezug.BezugAufAusbringgröße, false);

				Assert.False(material.IsDirektArtikel);
				Assert.Equal("Grundartikel", new PPS.Planung.Arbeitsgänge.EigenleistungMaterial().Artikel.Bezeichnung);
			});
		}

		/// <summary>
		/// 4 pieces are to be withdrawn from B-03, which holds 4 of which 1.5 are reserved for
		/// another order, of an article whose stock may not go negative: the slip offers the 2.5
		/// available, and with Yes takes them.
		/// </summary>
		[Fact]
		public void MaterialEntnehmenÜberDenBestand()
		{
			FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9119, 10m, 0m);
			Fertigungsauftrag fa = ag.FEAuftrag;
			int variante, platz, matPos;
			int mat = Schraube(ag, 9119, null, "", out variante, out platz, out matPos);
			Db.nonquery("UPDATE lagerplatz SET fpMenge=4 WHERE LagerplatzID=@p", new Parameter("p", platz));
			Db.InsertValues("lagerplanung", new Parameter("VariantenID", variante), new Parameter("LagerplatzID", platz), new Parameter("fpMenge", 1.5m),
				new Parameter("ePlanungstyp", (int)LagerModul.LagerplanungsTyp.Reserviert));
			int vorschlag = Db.InsertValues_ID("EntnahmeVorschlag", new Parameter("VARID", variante), new Parameter("LagerplatzID", platz), new Parameter("FAPID", mat),
				new Parameter("matPosID", matPos), new Parameter("fpMenge", 4m), new Parameter("fpMengeWE", (int)EEinheitenID.Stück));
			fa = new Fertigungsauftrag(fa.ID);
			PPS.Fertigungsaufträge.Lagerverwaltung.Materialentnahmeschein schein = new PPS.Fertigungsaufträge.Lagerverwaltung.Materialentnahmeschein();
			schein.Fertigungsauftrag = fa;
			PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo zuo = new PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo(MitID(fa, mat), fa.ID, platz, new WertEinheit(4m, MitID(fa, mat).SollMenge.AktEinheit));
			zuo.EntnahmeVorschlagID = vorschlag;
			schein.Positionen.Add(zuo);
			schein.Save();
			string frage = null;

			FenvitoTests.MitAntwort(f => f.GetType().Name == "MessageBoxForm", f => { frage = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f); f.DialogResult = System.Windows.Forms.DialogResult.Yes; },
				() => schein.Entnahme(false));

			Assert.Contains("(2,5000", frage);
			Assert.Equal("1,5000", Db.gettext("SELECT fpMenge FROM lagerplatz WHERE LagerplatzID=@p", new Parameter("p", platz)));
		}

		/// <summary>
		/// Return: 3 pieces of an operation's material go back to place B-03 (stock 25) on a
		/// slip: the place holds 28 and a carried-out storing entry (no withdrawal) is written.
		/// </summary>
		[Fact]
		public void MaterialZurückgeben()
		{
			FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9131, 10m, 0m);
			Fertigungsauftrag fa = ag.FEAuftrag;
			int variante, platz, matPos;
			// 4 pieces were withdrawn before.
			int mat = Schraube(ag, 9131, null, ", fpEntnahme=4, fpEntnahmeWE=@we", out variante, out platz, out matPos);
			int reserv = Db.InsertValues_ID("lagerplanung", new Parameter("VariantenID", variante), new Parameter("LagerplatzID", platz), new Parameter("fpMenge", 10m),
				new Parameter("ePlanungstyp", (int)LagerModul.LagerplanungsTyp.Reserviert), new Parameter("FertigungsauftragID", fa.ID));
			int vorschlag = Db.InsertValues_ID("EntnahmeVorschlag", new Parameter("VARID", variante), new Parameter("LagerplatzID", platz), new Parameter("FAPID", mat),
				new Parameter("matPosID", matPos), new Parameter("reservID", reserv), new Parameter("fpMenge", 4m), new Parameter("fpMengeWE", (int)EEinheitenID.Stück));
			fa = new Fertigungsauftrag(fa.ID);
			FertigungsauftragPosition material = MitID(fa, mat);

			PPS.Fertigungsaufträge.Lagerverwaltung.Materialentnahmeschein schein = new PPS.Fertigungsaufträge.Lagerverwaltung.Materialentnahmeschein();
			schein.Fertigungsauftrag = fa;
			PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo zuo = new PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo(material, fa.ID, platz, new WertEinheit(3m, material.SollMenge.AktEinheit));
			zuo.EntnahmeVorschlagID = vorschlag;
			schein.Rückgabe(zuo);

			Assert.Equal("28,0000", Db.gettext("SELECT fpMenge FROM lagerplatz WHERE LagerplatzID=@p", new Parameter("p", platz)));
			Assert.Equal("0|1|3.0000", Db.gettext("SELECT CONCAT(bEntnahme,'|',bDurchgefuehrt,'|',fpMenge) FROM EntnahmeEinlagerungZuo WHERE PositionID=@f", new Parameter("f", mat)));
		}

		/// <summary>
		/// Order nummer, entered, whose operation (returned) needs 10 screws: the material position mat joined to
		/// its technology position matPos, the screws on place B-03 (Schraube).
		/// </summary>
		private static FertigungsauftragPosition ErfassterAuftragMitSchrauben(int nummer, out int variante, out int platz, out int matPos, out int mat)
		{
			FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(nummer, 10m, 0m);
			mat = Schraube(ag, nummer, null, ", fpIstMengeWE=@we, fpMehrarbeitWE=@we", out variante, out platz, out matPos);
			Db.nonquery("UPDATE Fertigungsauftragsposition SET TechPosMatID=@z WHERE PositionID=@p", new Parameter("z", matPos), new Parameter("p", mat));
			Db.nonquery("UPDATE Fertigungsauftrag SET eStatus=@s WHERE AuftragID=@a", new Parameter("s", FertigungsauftragStatus.Erstellt.ID), new Parameter("a", ag.FEAuftrag.ID));
			return ag;
		}

		/// <summary>
		/// Automatic: an entered order's material on place B-03, which lies in no storage area
		/// of a kind, of an article without a default place: AutoDispo reserves its 10 pieces on the
		/// standard place (none set: the standard area's default place) and the order is disposed.
		/// </summary>
		[Fact]
		public void DisponierenOhneLagerbereichAufsStandardlager()
		{
			int variante, platz, matPos, mat;
			FertigungsauftragPosition ag = ErfassterAuftragMitSchrauben(9142, out variante, out platz, out matPos, out mat);
			Fertigungsauftrag fa = new Fertigungsauftrag(ag.FEAuftrag.ID);
			bool disponiert = false;

			FenvitoTests.MitAntwort(f => f.GetType().FullName.Contains("MessageBox"), f => f.Close(),
				() => disponiert = PPS.Fertigungsaufträge.Disposition.Programmgesteuert.AutoDispo.Disponieren(fa));

			Assert.True(disponiert);
			Assert.Equal(LagerModul.LagerEinrichtung.GetEinrichtung().Standardlager.ID + "|10.0000",
				Db.gettext("SELECT CONCAT(LagerplatzID,'|',fpMenge) FROM EntnahmeVorschlag WHERE FAPID=@m", new Parameter("m", mat)));
		}

		/// <summary>
		/// Deleting a disposition: an order disposed by AutoDispo with a further proposal of 5 pieces
		/// on B-03 not yet reserved (as the disposition dialog adds one): both proposals are deleted.
		/// </summary>
		[Fact]
		public void DispositionLöschenOhneReservierung()
		{
			int variante, platz, matPos, mat;
			FertigungsauftragPosition ag = ErfassterAuftragMitSchrauben(9145, out variante, out platz, out matPos, out mat);
			int auftrag = ag.FEAuftrag.ID;
			FenvitoTests.MitAntwort(f => f.GetType().FullName.Contains("MessageBox"), f => f.Close(),
				() => Assert.True(PPS.Fertigungsaufträge.Disposition.Programmgesteuert.AutoDispo.Disponieren(new Fertigungsauftrag(auftrag))));
			new PPS.Fertigungsaufträge.Disposition.Programmgesteuert.Entnahmevorschlag(variante, platz, mat, new WertEinheit(5m, ag.SollMenge.AktEinheit), matPos);

			PPS.Fertigungsaufträge.Disposition.Programmgesteuert.DispoLöschen.Löschen(new Fertigungsauftrag(auftrag), false, true);

			Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM EntnahmeVorschlag WHERE FAPID=@m", new Parameter("m", mat)));
		}

		/// <summary>
		/// By hand, without scheduled times: in the disposition dialog the material picked, its start set
		/// 10 days ahead, a lead time of 2 days, Weiter, the missing quantity disposed automatically: no
		/// message of a start in the past, and the order is disposed.
		/// </summary>
		[Fact]
		public void DispositionOhneTerminierungMitBereitstellungsvorlauf()
		{
			int variante, platz, matPos, mat;
			FertigungsauftragPosition ag = ErfassterAuftragMitSchrauben(9144, out variante, out platz, out matPos, out mat);
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(PPS.Fertigungsaufträge.Disposition.Programmgesteuert.DispoControlFormular);
			string hinweis = null;
			using (PPS.Fertigungsaufträge.Disposition.Programmgesteuert.DispoControlFormular f = new PPS.Fertigungsaufträge.Disposition.Programmgesteuert.DispoControlFormular(false, new Fertigungsauftrag(ag.FEAuftrag.ID)))
			{
				f.Show();
				((System.Windows.Forms.ListView)t.GetField("lvMaterial", alle).GetValue(f)).Items[0].Selected = true;
				((System.Windows.Forms.DateTimePicker)t.GetField("dtStartdatum", alle).GetValue(f)).Value = DateTime.Now.AddDays(10);
				((EinheitenControl)t.GetField("ecBereitstellungsvorlauf", alle).GetValue(f)).Wert = 2m;
				FenvitoTests.MitAntwort(m => m.GetType().Name == "MessageBoxForm" && m.DialogResult == System.Windows.Forms.DialogResult.None, m =>
				{
					string text = (string)m.GetType().GetField("msgbox_text", alle).GetValue(m);
					if (text.Contains("automatisch"))
						m.DialogResult = System.Windows.Forms.DialogResult.Yes;
					else
					{
						hinweis = text;
						m.Close();
					}
				}, () => PPSRessourcenTests.Anklicken((System.Windows.Forms.Control)t.GetField("buWeiter", alle).GetValue(f)));
			}

			Assert.Null(hinweis);
			Assert.Equal(FertigungsauftragStatus.Disponiert.ID.ToString(), Db.gettext("SELECT eStatus FROM Fertigungsauftrag WHERE AuftragID=@a", new Parameter("a", ag.FEAuftrag.ID)));
		}

		/// <summary>
		/// The return dialog (MaterialEntnahmeDialog for a position) shows the 25 pieces on the
		/// proposal's place B-03; of 4 pieces taken, 3 are entered and OK closes it: it hands out a
		/// return of 3 pieces to B-03 with a new proposal of 3 there for the slip to book.
		/// </summary>
		[Fact]
		public void RückgabeDialogErzeugtRückgabe()
		{
			FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9141, 10m, 0m);
			Fertigungsauftrag fa = ag.FEAuftrag;
			int variante, platz, matPos;
			int mat = Schraube(ag, 9141, Db.InsertValues_ID("lagerbereich", new Parameter("aBez", "Halle")), ", fpEntnahme=4, fpEntnahmeWE=@we, fpIstMenge=4, fpIstMengeWE=@we",
				out variante, out platz, out matPos);
			int vorschlag = Db.InsertValues_ID("EntnahmeVorschlag", new Parameter("VARID", variante), new Parameter("LagerplatzID", platz), new Parameter("FAPID", mat),
				new Parameter("matPosID", matPos), new Parameter("fpMenge", 4m), new Parameter("fpMengeWE", (int)EEinheitenID.Stück));
			fa = new Fertigungsauftrag(fa.ID);
			FertigungsauftragPosition material = MitID(fa, mat);

			using (PPS.Fertigungsaufträge.Lagerverwaltung.MaterialEntnahmeDialog dlg = new PPS.Fertigungsaufträge.Lagerverwaltung.MaterialEntnahmeDialog(material,
				new PPS.Fertigungsaufträge.Disposition.Programmgesteuert.Entnahmevorschlag(vorschlag)))
			{
				BindingFlags privat = BindingFlags.NonPublic | BindingFlags.Instance;
				Assert.Equal(25m, ((EinheitenControl)typeof(PPS.Fertigungsaufträge.Lagerverwaltung.MaterialEntnahmeDialog).GetField("ecVerfügbareMenge", privat).GetValue(dlg)).Wert);
				((EinheitenControl)typeof(PPS.Fertigungsaufträge.Lagerverwaltung.MaterialEntnahmeDialog).GetField("ecEntnahmeMenge", privat).GetValue(dlg)).Wert = 3m;
				dlg.DialogResult = System.Windows.Forms.DialogResult.OK;
				System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
				typeof(System.Windows.Forms.Form).GetMethod("OnClosing", privat).Invoke(dlg, new object[] { e });

				Assert.False(e.Cancel);
				Assert.Equal(platz, dlg.EntnahmeZuordnung.LagerPlatzID);
				Assert.Equal(3m, dlg.EntnahmeZuordnung.Menge.Wert);
				Assert.Equal(platz + "|3.0000", Db.gettext("SELECT CONCAT(LagerplatzID,'|',fpMenge) FROM EntnahmeVorschlag WHERE EntnahmeVorschlagID=@v",
					new Parameter("v", dlg.EntnahmeZuordnung.EntnahmeVorschlagID)));
			}
		}

		/// <summary>
		/// In the material withdrawal window (EntnahmescheinImFenster): the tree lists the screws under the operation,
		/// 10 still to take. Bearbeiten, the screws' row picked, Entnahme, OK (10): the place holds 15; the row picked again,
		/// Rückgabe, 3 typed, OK: the place holds 18 and the return is written.
		/// </summary>
		[Fact]
		public void MaterialentnahmeImFenster()
		{
			FertigungsauftragPosition ag;
			int mat;
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			int standard = LagerModul.LagerEinrichtung.GetEinrichtung().Standardlager.ID;
			using (PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeFormular f = EntnahmescheinImFenster(9861, out ag, out mat))
			{
				PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeTreeListView baum = Baum(f);
				Func<System.Windows.Forms.TreeListViewItem> schrauben = () => Schrauben(baum);
				Assert.Equal("Material|S-9861|10", schrauben().Text + "|" + schrauben().SubItems[3].Text + "|" + schrauben().SubItems[5].Text);
				PPSRessourcenTests.Klicken(f, "buBearbeiten");
				// the screws' row picked, the tool bar button clicked, the dialog answered (a return of 3)
				Action<string, decimal> buchen = (knopf, menge) =>
				{
					baum.SelectedItems.Clear();
					schrauben().Selected = true;
					FenvitoTests.Hinweis(() => FenvitoTests.MitAntwort(d => d is PPS.Fertigungsaufträge.Lagerverwaltung.MaterialEntnahmeDialog, d =>
					{
						EinheitenControl eingabe = (EinheitenControl)typeof(PPS.Fertigungsaufträge.Lagerverwaltung.MaterialEntnahmeDialog).GetField("ecEntnahmeMenge", alle).GetValue(d);
						// a dialog still open after its OK (the return refused) is left with 0
						eingabe.Wert = d.Tag == null ? menge : 0m;
						d.DialogResult = d.Tag == null ? System.Windows.Forms.DialogResult.OK : System.Windows.Forms.DialogResult.Cancel;
						d.Tag = knopf;
					}, () => PPSRessourcenTests.Klicken(f, knopf)));
				};
				buchen("buMaterialentnahme", 10m);
				Assert.Equal("15,0000", Db.gettext("SELECT fpMenge FROM lagerplatz WHERE LagerplatzID=@p", new Parameter("p", standard)));
				buchen("buMaterialrückgabe", 3m);
			}
			Assert.Equal("18,0000", Db.gettext("SELECT fpMenge FROM lagerplatz WHERE LagerplatzID=@p", new Parameter("p", standard)));
			Assert.Equal("1|1|10.0000;0|1|3.0000", Db.gettext("SELECT GROUP_CONCAT(CONCAT(bEntnahme,'|',bDurchgefuehrt,'|',fpMenge) ORDER BY ZuoID SEPARATOR ';') FROM EntnahmeEinlagerungZuo WHERE PositionID=@f", new Parameter("f", mat)));
			PPSFertigungsauftragFensterTests.AuftragUndTechnologieLöschen(ag.FEAuftrag.ID, "T-9861");
		}

		/// <summary>
		/// The withdrawal window's tree in edit mode, the operation's row picked: a right click on the screws' row at its
		/// "Bezeichnung 1" (off its first column) picks that row, as the Windows list does before its menu opens, and the
		/// menu's Entnahme opens the dialog for the screws; a right click below the rows leaves no row picked and the menu
		/// offers no Entnahme.
		/// </summary>
		[Fact]
		public void RechtsklickWähltDieZeileFürDasEntnahmemenü()
		{
			FertigungsauftragPosition ag;
			int mat;
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			using (PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeFormular f = EntnahmescheinImFenster(9862, out ag, out mat))
			{
				PPSRessourcenTests.Klicken(f, "buBearbeiten");
				PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeTreeListView baum = Baum(f);
				System.Windows.Forms.TreeListViewItem schrauben = Schrauben(baum), arbeitsgang = schrauben.Parent;
				System.Windows.Forms.MenuItem entnahme = (System.Windows.Forms.MenuItem)f.GetType().GetField("miMaterialentnahme", alle).GetValue(f);
				bool angeboten = false;
				// the menu, once open, answered with its Entnahme where it is offered
				baum.ContextMenu.Popup += delegate
				{
					angeboten = entnahme.Enabled;
					baum.BeginInvoke((Action)(() =>
					{
						typeof(System.Windows.Forms.ContextMenu).GetMethod("Hide", alle).Invoke(baum.ContextMenu, null);
						if (entnahme.Enabled)
							entnahme.PerformClick();
					}));
				};
				baum.FocusedItem = arbeitsgang;
				System.Windows.Forms.Form dialog = null;
				FenvitoTests.MitAntwort(d => d is PPS.Fertigungsaufträge.Lagerverwaltung.MaterialEntnahmeDialog && d.DialogResult == System.Windows.Forms.DialogResult.None,
					d => { dialog = d; d.DialogResult = System.Windows.Forms.DialogResult.Cancel; },
					() => Rechtsklick(baum, schrauben.SubItems[baum.Columns.Cast<System.Windows.Forms.ColumnHeader>().Single(c => c.Text == "Bezeichnung 1").Index].Bounds.Location));
				Assert.Equal(new[] { schrauben }, baum.SelectedItems);
				Assert.Equal("S-9862", ((System.Windows.Forms.Control)dialog.GetType().GetField("tbArtikelnummer", alle).GetValue(dialog)).Text);
				Rechtsklick(baum, new System.Drawing.Point(40, schrauben.Bounds.Bottom + 3 * schrauben.Bounds.Height));
				Assert.Empty(baum.SelectedItems);
				Assert.False(angeboten);
			}
			PPSFertigungsauftragFensterTests.AuftragUndTechnologieLöschen(ag.FEAuftrag.ID, "T-9862");
		}

		/// <summary>A right click with the mouse 5 pixels right and below the list's point: its rows get the right button's
		/// messages (down, up) as from the mouse, the pointer there too.</summary>
		private static void Rechtsklick(System.Windows.Forms.ListView liste, System.Drawing.Point p)
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			System.Windows.Forms.Control zeilen = (System.Windows.Forms.Control)typeof(System.Windows.Forms.ListView).GetField("item_control", alle).GetValue(liste);
			PPSRessourcenTests.AufDenBildschirm(liste);
			p = zeilen.PointToClient(liste.PointToScreen(new System.Drawing.Point(p.X + 5, p.Y + 5)));
			System.Windows.Forms.Cursor.Position = zeilen.PointToScreen(p);
			foreach (int m in new[] { 0x204, 0x205 })
				typeof(System.Windows.Forms.Control).GetMethod("WndProc", alle).Invoke(zeilen, new object[] {
					System.Windows.Forms.Message.Create(zeilen.Handle, m, (IntPtr)(m == 0x204 ? 2 : 0), (IntPtr)((p.Y << 16) | p.X)) });
		}

		/// <summary>The screws' row (position 2.1) under their operation in the withdrawal window's tree.</summary>
		private static System.Windows.Forms.TreeListViewItem Schrauben(PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeTreeListView baum)
		{
			foreach (System.Windows.Forms.TreeListViewItem ag in baum.Items[0].Items)
				foreach (System.Windows.Forms.TreeListViewItem m in ag.Items)
					if (m.SubItems[2].Text == "2.1")
						return m;
			return null;
		}

		/// <summary>The withdrawal window's material tree.</summary>
		private static PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeTreeListView Baum(PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeFormular f)
		{
			return (PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeTreeListView)f.GetType().GetField("tlvLagerplanung", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
		}

		/// <summary>
		/// The material withdrawal window (licensed; made as the tests make licensed windows, then as its constructor makes
		/// it: its field initialisers, Initialisieren).
		/// </summary>
		private static PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeFormular Entnahmefenster()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeFormular);
			PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeFormular f = PPSRessourcenTests.Fenster<PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeFormular>();
			t.GetField("LvMaterialkorrektur_SelectedIndexChanged_Active", alle).SetValue(f, true);
			t.GetField("miSep", alle).SetValue(f, new System.Windows.Forms.MenuItem("-"));
			t.GetField("miMaterialrückgabe", alle).SetValue(f, new System.Windows.Forms.MenuItem("Rückgabe"));
			t.GetField("miMaterialentnahme", alle).SetValue(f, new System.Windows.Forms.MenuItem("Entnahme"));
			t.GetField("buMaterialentnahme", alle).SetValue(f, new System.Windows.Forms.ToolBarButton());
			t.GetField("buMaterialrückgabe", alle).SetValue(f, new System.Windows.Forms.ToolBarButton());
			t.GetMethod("Initialisieren", alle).Invoke(f, new object[] { false, "", true });
			return f;
		}

		/// <summary>
		/// Order nummer's operation ag needs 10 screws (S-nummer, position mat), 25 lie on the standard place, the
		/// disposition reserves them there and the order is released; the withdrawal window shown, Neu, the order's number
		/// typed, Speichern: the window with the order's slip.
		/// </summary>
		private static PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeFormular EntnahmescheinImFenster(int nummer, out FertigungsauftragPosition ag, out int mat)
		{
			ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(nummer, 10m, 0m);
			int variante, platz, matPos;
			mat = Schraube(ag, nummer, null, ", fpIstMengeWE=@we, fpMehrarbeitWE=@we", out variante, out platz, out matPos);
			Db.nonquery("UPDATE Fertigungsauftragsposition SET TechPosMatID=@z WHERE PositionID=@p", new Parameter("z", matPos), new Parameter("p", mat));
			int standard = LagerModul.LagerEinrichtung.GetEinrichtung().Standardlager.ID;
			Db.nonquery("UPDATE lagerplatz SET ArtikelID=@v, fpMenge=25 WHERE LagerplatzID=@p", new Parameter("v", variante), new Parameter("p", standard));
			Db.nonquery("UPDATE Fertigungsauftrag SET eStatus=@s WHERE AuftragID=@a", new Parameter("s", FertigungsauftragStatus.Erstellt.ID), new Parameter("a", ag.FEAuftrag.ID));
			int auftrag = ag.FEAuftrag.ID;
			FenvitoTests.MitAntwort(f => f.GetType().FullName.Contains("MessageBox"), f => f.Close(),
				() => Assert.True(PPS.Fertigungsaufträge.Disposition.Programmgesteuert.AutoDispo.Disponieren(new Fertigungsauftrag(auftrag))));
			Db.nonquery("UPDATE Fertigungsauftrag SET eStatus=@s WHERE AuftragID=@a", new Parameter("s", FertigungsauftragStatus.Eingesteuert.ID), new Parameter("a", auftrag));
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeFormular fenster = Entnahmefenster();
			fenster.Show();
			PPSRessourcenTests.Klicken(fenster, "buNeu");
			FenvitoTests.Eintippen((System.Windows.Forms.Control)typeof(BasePicker).GetField("tbNummer", alle).GetValue(fenster.GetType().GetField("ucAuftrag", alle).GetValue(fenster)),
				nummer.ToString(), System.Windows.Forms.DialogResult.OK);
			Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Klicken(fenster, "buSpeichern")));
			return fenster;
		}

		/// <summary>
		/// The material withdrawal window (Entnahmefenster), shown with its slips:
		/// its search panel switched to the correction list (the radio button clicked) puts
		/// Aktualisieren and Korrigieren on its tool bar; Korrigieren, clicked where the tool bar
		/// shows it with no position checked, answers that none is chosen.
		/// </summary>
		[Fact]
		public void KorrigierenNachUmschaltenImEntnahmefenster()
		{
			using (PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeFormular f = Entnahmefenster())
			{
				f.Show();
				((PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeSuchPanel)f.GetType().GetField("ucSuchPanel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).RbMatkorrektur.PerformClick();
				Assert.Equal("Es wurden keine Materialpositionen für die Korrektur ausgewählt.", FenvitoTests.Hinweis(() => PPSRessourcenTests.Klicken(f, "buKorrigieren")));
			}
		}

		/// <summary>
		/// The withdrawal window with the slip of a released order's screws (EntnahmescheinImFenster, 9872), switched
		/// to the correction list ("Eingesteuert" ticked, by plan, "987*" searched) beside the screws of a completed
		/// order 9871, all checked; Korrigieren, Ja, and Abbrechen in its progress window while the completed order's
		/// screws, booked first, are on: the released order's screws, left for later, stay untaken (25 on the place).
		/// </summary>
		[Fact]
		public void KorrekturAbbrechenBeendetAlleListen()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9871, 10m, 10m);
			int abgeschlossen = ag.FEAuftrag.ID;
			int variante, platz, matPos;
			int mat = Schraube(ag, 9871, null, ", fpIstMengeWE=@we", out variante, out platz, out matPos);
			Db.nonquery("UPDATE Fertigungsauftragsposition SET TechPosMatID=@z WHERE PositionID=@p", new Parameter("z", matPos), new Parameter("p", mat));
			Db.nonquery("UPDATE Fertigungsauftrag SET eStatus=@s, dateFertiggestellt=NOW() WHERE AuftragID=@a",
				new Parameter("s", FertigungsauftragStatus.Abgeschlossen.ID), new Parameter("a", ag.FEAuftrag.ID));
			using (PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeFormular f = EntnahmescheinImFenster(9872, out ag, out mat))
			{
				Db.nonquery("UPDATE Fertigungsauftrag SET dateEingesteuert=NOW() WHERE AuftragID=@a", new Parameter("a", ag.FEAuftrag.ID));
				PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeSuchPanel suche = (PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeSuchPanel)f.GetType().GetField("ucSuchPanel", alle).GetValue(f);
				suche.RbMatkorrektur.PerformClick();
				((System.Windows.Forms.CheckBox)suche.GetType().GetField("cbEingesteuert", alle).GetValue(suche)).Checked = true;
				((System.Windows.Forms.RadioButton)suche.GetType().GetField("rbPlanung", alle).GetValue(suche)).PerformClick();
				((System.Windows.Forms.TextBox)suche.GetType().GetField("tbSuchbegriff", alle).GetValue(suche)).Text = "987*";
				suche.SucheBeginnen();
				foreach (System.Windows.Forms.ListViewItem zeile in suche.LvMaterialkorrektur.Items)
					zeile.Checked = true;
				// its questions answered Ja; Abbrechen clicked as the progress window shows (behind the first message)
				FenvitoTests.MitAntwort(d => d.GetType().Name == "MessageBoxForm" || d is PPS.TimeProgress, d =>
				{
					if (d is PPS.TimeProgress)
						typeof(System.Windows.Forms.Button).GetMethod("OnClick", alle).Invoke(d.Controls.OfType<System.Windows.Forms.Button>().First(), new object[] { EventArgs.Empty });
					else
						d.DialogResult = System.Windows.Forms.DialogResult.Yes;
				}, () => PPSRessourcenTests.Klicken(f, "buKorrigieren"));
			}
			Assert.Equal("25,0000", Db.gettext("SELECT fpMenge FROM lagerplatz WHERE LagerplatzID=@p", new Parameter("p", LagerModul.LagerEinrichtung.GetEinrichtung().Standardlager.ID)));
			PPSFertigungsauftragFensterTests.AuftragUndTechnologieLöschen(abgeschlossen, "T-9871");
			PPSFertigungsauftragFensterTests.AuftragUndTechnologieLöschen(ag.FEAuftrag.ID, "T-9872");
		}

		/// <summary>
		/// The withdrawal window with the slip of a released order's screws (EntnahmescheinImFenster, 9873), switched to
		/// the correction list, the order's row picked and left again; the screws' article deleted: the row picked once
		/// more fails to load the slip, and the list still answers: with the row left, the mask holds no slip.
		/// </summary>
		[Fact]
		public void KorrekturlisteNachFehlerBeimLaden()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			FertigungsauftragPosition ag;
			int mat;
			using (PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeFormular f = EntnahmescheinImFenster(9873, out ag, out mat))
			{
				Db.nonquery("UPDATE Fertigungsauftrag SET dateEingesteuert=NOW() WHERE AuftragID=@a", new Parameter("a", ag.FEAuftrag.ID));
				PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeSuchPanel suche = (PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeSuchPanel)f.GetType().GetField("ucSuchPanel", alle).GetValue(f);
				suche.RbMatkorrektur.PerformClick();
				((System.Windows.Forms.CheckBox)suche.GetType().GetField("cbEingesteuert", alle).GetValue(suche)).Checked = true;
				((System.Windows.Forms.RadioButton)suche.GetType().GetField("rbPlanung", alle).GetValue(suche)).PerformClick();
				((System.Windows.Forms.TextBox)suche.GetType().GetField("tbSuchbegriff", alle).GetValue(suche)).Text = "9873";
				suche.SucheBeginnen();
				System.Windows.Forms.ListViewItem zeile = suche.LvMaterialkorrektur.Items[0];
				zeile.Selected = true;
				zeile.Selected = false;
				new ArtikelModul.BasisArtikel(User.Current, int.Parse(Db.gettext("SELECT BasisArtikelID FROM varianten WHERE aArtikelNummer=@n", new Parameter("n", "S-9873")))).Delete();
				Assert.NotNull(Record.Exception(() => zeile.Selected = true));
				zeile.Selected = false;
				Assert.Null(f.GetType().GetField("aktSchein", alle).GetValue(f));
			}
			PPSFertigungsauftragFensterTests.AuftragUndTechnologieLöschen(ag.FEAuftrag.ID, "T-9873");
		}

		/// <summary>
		/// The material of a released order with this number (target 20, in pieces) with 15 used, reserved for the
		/// order once for each quantity given, in turn, each with its withdrawal proposal; the clean-up's note of its
		/// run removed. The reservations' IDs, in that order.
		/// </summary>
		private static int[] MaterialReservieren(int nummer, params decimal[] mengen)
		{
			int id = PPSFertigungsauftragTests.NeuerAuftrag(nummer, FertigungsauftragStatus.Eingesteuert.ID);
			Fertigungsauftrag fa = new Fertigungsauftrag(id);
			FertigungsauftragPosition mat = (FertigungsauftragPosition)fa.HauptPosition.UnterPositionen[0];
			Db.nonquery("UPDATE Fertigungsauftragsposition SET fpIstMenge=15, fpIstMengeWE=@we WHERE PositionID=@p", new Parameter("we", (int)EEinheitenID.Stück), new Parameter("p", mat.ID));
			Db.nonquery("UPDATE basisartikel b JOIN varianten v ON v.BasisArtikelID=b.BasisArtikelID SET b.PPSEinheitID=@we, b.fpFaktorVkZuPPS=1 WHERE v.VariantenID=@v",
				new Parameter("we", (int)EEinheitenID.Stück), new Parameter("v", mat.KomponentenID));
			int[] reserv = new int[mengen.Length];
			for (int i = 0; i < mengen.Length; i++)
			{
				reserv[i] = Db.InsertValues_ID("lagerplanung", new Parameter("VariantenID", mat.KomponentenID), new Parameter("fpMenge", mengen[i]),
					new Parameter("ePlanungstyp", (int)LagerModul.LagerplanungsTyp.Reserviert), new Parameter("FertigungsauftragID", id));
				Db.InsertValues("EntnahmeVorschlag", new Parameter("VARID", mat.KomponentenID), new Parameter("FAPID", mat.ID), new Parameter("reservID", reserv[i]), new Parameter("fpMenge", mengen[i]));
			}
			Db.nonquery("DELETE FROM dbwartung WHERE aVersion='2.1.02'");
			return reserv;
		}

		/// <summary>
		/// A released order's material with target 20, 15 used and 10 still reserved: the
		/// one-off clean-up cuts the reservation to the 5 still needed and notes its run; a second
		/// call changes nothing.
		/// </summary>
		[Fact]
		public void ReservierungenEinmaligKorrigieren()
		{
			int reserv = MaterialReservieren(9112, 10m)[0];

			PPS.Fertigungsaufträge.Lagerverwaltung.Materialentnahmeschein.KorrigiereReservierungen();

			Assert.Equal("5,0000", Db.gettext("SELECT fpMenge FROM lagerplanung WHERE LagerplanungID=@r", new Parameter("r", reserv)));
			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM dbwartung WHERE aVersion='2.1.02' AND eTyp=2"));
			Db.nonquery("UPDATE lagerplanung SET fpMenge=10 WHERE LagerplanungID=@r", new Parameter("r", reserv));
			PPS.Fertigungsaufträge.Lagerverwaltung.Materialentnahmeschein.KorrigiereReservierungen();
			Assert.Equal("10,0000", Db.gettext("SELECT fpMenge FROM lagerplanung WHERE LagerplanungID=@r", new Parameter("r", reserv)));
		}

		/// <summary>
		/// The same clean-up with two reservations, 3 and then 4, for the 5 still needed: the
		/// newer 4 is kept and the older 3 cut to the 1 left, so 5 stay reserved.
		/// </summary>
		[Fact]
		public void ReservierungenKorrigierenBehältBenötigte()
		{
			int[] reserv = MaterialReservieren(9113, 3m, 4m);

			PPS.Fertigungsaufträge.Lagerverwaltung.Materialentnahmeschein.KorrigiereReservierungen();

			Assert.Equal("4,0000", Db.gettext("SELECT fpMenge FROM lagerplanung WHERE LagerplanungID=@r", new Parameter("r", reserv[1])));
			Assert.Equal("1,0000", Db.gettext("SELECT fpMenge FROM lagerplanung WHERE LagerplanungID=@r", new Parameter("r", reserv[0])));
		}

		/// <summary>
		/// A production article with minimum stock 20 and 5 in stock (no open order): the
		/// finder proposes it once, with its stock figures, under the minimum-stock rule.
		/// </summary>
		[Fact]
		public void ProduktionsvorschlagAusLagerbestand()
		{
			User u = Datenbank.User;
			int basis = Db.InsertValues_ID("basisartikel", new Parameter("aMatchcode", "Ventil"), new Parameter("eArtikelTyp", ArtikelModul.ArtikelTyp.Produktionsartikel.ID),
				new Parameter("PPSEinheitID", (int)EEinheitenID.Stück), new Parameter("fpFaktorVkZuPPS", 1m));
			int variante = Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "V-9113"), new Parameter("aBez", "Ventil"));
			int ort = Db.InsertValues_ID("LagerOrt", new Parameter("aBez", "Hauptlager"));
			int bereich = Db.InsertValues_ID("lagerbereich", new Parameter("LagerOrtID", ort), new Parameter("aBez", "Halle"));
			int platz = Db.InsertValues_ID("lagerplatz", new Parameter("aNummer", "C-01"), new Parameter("LagerbereichID", bereich), new Parameter("ArtikelID", variante), new Parameter("fpMenge", 5m));
			Db.InsertValues("lagervariante", new Parameter("VariantenID", variante), new Parameter("LagerplatzID", platz), new Parameter("fpBestand", 5m), new Parameter("fpMinbestand", 20m));

			System.Collections.Generic.List<ProduktionsvorschlagPPS> vorschläge = new VerfügtArtikelFinder().VerfügteMengenFindenFürPPS(
				PPSArtikelBedarfsAlgorithmus.MinBestand, null, null, ArtikelModul.Artikel.Load(variante), null, null, null, null, 0, false, null);

			Assert.Single(vorschläge);
			Assert.Equal(variante, vorschläge[0].ArtikelID);
			Assert.Equal(5m, vorschläge[0].Bestand);
			Assert.Equal(20m, vorschläge[0].MinBestand);
		}

		/// <summary>
		/// The same kind of production article (minimum stock 20, 5 in stock) with one open
		/// customer order line of 10, which commits 10: the finder proposes it once, 10 committed +
		/// 20 minimum - 5 in stock = 25, with the order's 10 behind it and the other 15 from stock.
		/// </summary>
		[Fact]
		public void ProduktionsvorschlagAusAuftragUndLagerbestand()
		{
			User u = Datenbank.User;
			int basis = Db.InsertValues_ID("basisartikel", new Parameter("aMatchcode", "Schieber"), new Parameter("eArtikelTyp", ArtikelModul.ArtikelTyp.Produktionsartikel.ID),
				new Parameter("PPSEinheitID", (int)EEinheitenID.Stück), new Parameter("fpFaktorVkZuPPS", 1m));
			// The order's committed quantity, as booking the order line leaves it on the variant.
			int variante = Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "V-9117"), new Parameter("aBez", "Schieber"),
				new Parameter("fpVerfuegt", 10m));
			int ort = Db.InsertValues_ID("LagerOrt", new Parameter("aBez", "Hauptlager"));
			int bereich = Db.InsertValues_ID("lagerbereich", new Parameter("LagerOrtID", ort), new Parameter("aBez", "Halle"));
			int platz = Db.InsertValues_ID("lagerplatz", new Parameter("aNummer", "C-02"), new Parameter("LagerbereichID", bereich), new Parameter("ArtikelID", variante), new Parameter("fpMenge", 5m));
			Db.InsertValues("lagervariante", new Parameter("VariantenID", variante), new Parameter("LagerplatzID", platz), new Parameter("fpBestand", 5m), new Parameter("fpMinbestand", 20m));
			int auftrag = Db.InsertValues_ID("EinkaufBeleg", new Parameter("BelegTyp", (int)BelegeModul.BelegTyp.Bestellung), new Parameter("BelegNummer", 9117));
			Db.InsertValues("bestellungartikelpositionen", new Parameter("BestellungID", auftrag), new Parameter("ArtikelID", variante), new Parameter("fpMenge", 10m));

			System.Collections.Generic.List<ProduktionsvorschlagPPS> vorschläge = new VerfügtArtikelFinder().VerfügteMengenFindenFürPPS(
				PPSArtikelBedarfsAlgorithmus.MinBestand, null, null, ArtikelModul.Artikel.Load(variante), null, null, null, null, 0, false, null);

			Assert.Single(vorschläge);
			Assert.Equal(variante, vorschläge[0].ArtikelID);
			Assert.Equal(25m, vorschläge[0].ProduktionMenge.Wert);
			Assert.Equal(auftrag, vorschläge[0].Aufträge[0].BelegID);
			Assert.Equal(10m, vorschläge[0].Aufträge[0].Restmenge.Wert);
			Assert.Equal(15m, vorschläge[0].Aufträge[1].Restmenge.Wert);
		}

		/// <summary>
		/// Goods receipt: an outsourced operation ordered on a purchase order line, of which
		/// two receipts of 3 and 4 pieces came in: the operation counts 7 pieces delivered.
		/// </summary>
		[Fact]
		public void FremdleistungWareneingang()
		{
			FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9114, 10m, 0m);
			int bestellung = Db.InsertValues_ID("EinkaufBeleg", new Parameter("BelegTyp", (int)BelegeModul.BelegTyp.Bestellung), new Parameter("BelegNummer", 9114));
			int zeile = 91140; // a number no other test's order line (bestellungartikelpositionen) takes
			Db.InsertValues("bestellungartikelpositionen", new Parameter("BestellungArtikelPositionenID", zeile), new Parameter("BestellungID", bestellung), new Parameter("fpMenge", 10m));
			int eingang = Db.InsertValues_ID("EinkaufBeleg", new Parameter("BelegTyp", (int)BelegeModul.BelegTyp.Eingangsrechnung), new Parameter("BelegNummer", 9115));
			Db.InsertValues("einkaufartikelpositionen", new Parameter("BelegID", eingang), new Parameter("BestellungArtikelPositionenID", zeile), new Parameter("fpMenge", 3m));
			Db.InsertValues("einkaufartikelpositionen", new Parameter("BelegID", eingang), new Parameter("BestellungArtikelPositionenID", zeile), new Parameter("fpMenge", 4m));
			Db.InsertValues("Fremdleistung", new Parameter("FAPID", ag.ID), new Parameter("BestellBelegID", bestellung), new Parameter("BAPID", zeile), new Parameter("BTPID", 0));
			FertigungsauftragPosition fremd = MitID(new Fertigungsauftrag(ag.FEAuftrag.ID), ag.ID);

			Assert.Equal(2, fremd.Fremdleistung.FolgeArtikelPositionen.Count);
			Assert.Equal(7m, fremd.FremdleistungsMenge.Wert);
		}
	
		/// <summary>
		/// Post-calculation of an outsourced operation: the invoice line booked against the order
		/// line (3 pieces at 12.345) is found with its price, net amount 37.04, its invoice's number
		/// and currency.
		/// </summary>
		[Fact]
		public void NachKalkulationFremdleistungRechnungspreise()
		{
			// the invoice in the shipped euro (currency 1)
			int rechnung = Db.InsertValues_ID("EinkaufBeleg", new Parameter("BelegTyp", (int)BelegeModul.BelegTyp.Eingangsrechnung),
				new Parameter("aBelegNummer", "9116"), new Parameter("WaehrungID", 1));
			// an order line of its own, which no other test's line takes
			int zeile = Db.InsertValues_ID("bestellungartikelpositionen", new Parameter("fpMenge", 3m));
			Db.InsertValues("einkaufartikelpositionen", new Parameter("BelegID", rechnung), new Parameter("BestellungArtikelPositionenID", zeile),
				new Parameter("fpMenge", 3m), new Parameter("fpEinzelPreis", 12.345m));

			ArrayList folge = BelegeModul.BelegSuche.FolgeBelegPositionenFinden(zeile, BelegeModul.BelegTyp.Eingangsrechnung);

			BelegeModul.FolgeArtikelPosition f = Assert.IsType<BelegeModul.FolgeArtikelPosition>(Assert.Single(folge));
			Assert.Equal(12.345m, f.EinzelPreis);
			Assert.Equal(37.04m, f.GesamtPreisNetto);
			Assert.Equal("9116", f.Beleg.BelegNummer);
			Assert.Equal("EUR", f.Beleg.Währung.WKZ);
		}

		/// <summary>
		/// A BDE report as the BDE dialog's OK button books it (buCommit_Click) in one transaction:
		/// the report of worker nummer (his PersID; his personnel number the next free one) of the
		/// quantities and time given on operation ag, its quantities and time booked on the position
		/// (no automatic withdrawal of material), the report saved, then the position's quantities.
		/// Returns the saved report.
		/// </summary>
		private static BDE_Meldung BDEMelden(FertigungsauftragPosition ag, int nummer, WertEinheit zurück, WertEinheit ausschuss, WertEinheit zeit)
		{
			string frei = PPSRessourcenTests.Mitarbeiter(nummer, "Moritz");
			PPS.Ressourcen.Arbeitskraft.PPSArbeitskraftAnlegen(nummer, 1);
			PPS.Ressourcen.Arbeitskraft ak = new PPS.Ressourcen.Arbeitskraft("P" + frei);
			PPS.PPSEinrichtung.GetEinrichtung().AutomatischAuslagernBeiBDE = false;
			WertEinheit null0 = new WertEinheit(0m, ag.SollMenge.AktEinheit);
			Db.BeginTransaction();
			try
			{
				BDE_Meldung meldung = new BDE_Meldung(ag);
				meldung.RessourcenHeaderID = ak.RessourcenHeaderID;
				meldung.RessourcenHeaderIDSoll = 0;
				meldung.Menge = zurück;
				meldung.Nacharbeit = null0;
				meldung.Ausschuss = ausschuss;
				meldung.IstZeit = zeit;
				meldung.Rueckmeldezeit = DateTime.Now;
				ag.MengenMelden(zurück, ausschuss, null0, null0, ak, null, false);
				ag.ZeitErfassen(zeit, ak, null, false);
				meldung.Save();
				ag.SaveMengen();
				Db.Commit();
				return meldung;
			}
			catch
			{
				Db.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Through the BDE dialog's save: a worker reports 10 pieces, 2 of them scrap, and a time
		/// of 30 on an operation (target 100) → the report read back names the worker and the
		/// position and holds 10 and 2 pieces and the time 30, no machine or setup time; the
		/// position stores the time.
		/// </summary>
		[Fact]
		public void BDEMeldungSpeichern()
		{
			FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9155, 100m, 0m);
			Einheit stück = ag.SollMenge.AktEinheit;

			BDE_Meldung meldung = BDEMelden(ag, 4716, new WertEinheit(10m, stück), new WertEinheit(2m, stück), new WertEinheit(30m, ag.IstZeit.AktEinheit));

			BDE_Meldung gelesen = new BDE_Meldung(ag, meldung.ID);
			Assert.Equal(ag.ID, gelesen.FAPID);
			Assert.Equal(new PPS.Ressourcen.Arbeitskraft("P" + Db.gettext("SELECT Nummer FROM personal WHERE PersID=4716")).RessourcenHeaderID, gelesen.RessourcenHeaderID);
			Assert.Equal("10 2 30", gelesen.Menge.Wert.ToString("0") + " " + gelesen.Ausschuss.Wert.ToString("0") + " " + gelesen.IstZeit.Wert.ToString("0"));
			Assert.Equal(stück.ID, gelesen.Menge.AktEinheit.ID);
			Assert.Null(gelesen.IstZeitMaschine);
			Assert.Null(gelesen.Ruestzeit);
			Assert.Equal("30,0000", Db.gettext("SELECT fpIstZeit FROM Fertigungsauftragsposition WHERE PositionID=@f", new Parameter("f", ag.ID)));
		}

		/// <summary>
		/// The BDE dialog of an operation (target 10) shown modally, as the order edit
		/// window's "Betriebsdatenerfassung" shows it: a machine picked but no worker, 2 pieces, OK: the
		/// message once, and the dialog is still shown with the 2 pieces; the worker picked and 12 minutes,
		/// OK: the report is stored and the dialog closes with OK.
		/// </summary>
		[Fact]
		public void AbgelehnteBDEMeldungLässtDialogOffen()
		{
			FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9157, 10m, 0m);
			PPS.Ressourcen.Maschine m = PPSRessourcenTests.MaschineImFenster("Drehbank 9157", null);
			string frei = PPSRessourcenTests.Mitarbeiter(4718, "Rita");
			PPS.Ressourcen.Arbeitskraft.PPSArbeitskraftAnlegen(4718, 1);
			PPS.PPSEinrichtung.GetEinrichtung().AutomatischAuslagernBeiBDE = false;
			var meldungen = new System.Collections.Generic.List<string>();
			int schritt = 0;
			decimal? offen = null;
			System.Windows.Forms.DialogResult antwort = System.Windows.Forms.DialogResult.None;
			using (BDEDialog d = new BDEDialog(ag))
			{
				Func<string, object> feld = name => typeof(BDEDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d);
				System.Windows.Forms.Button ok = (System.Windows.Forms.Button)typeof(FenvitoDialog).GetField("buOK", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d);
				Action okKlicken = () => FenvitoTests.MitAntwort(f => f.GetType().Name == "MessageBoxForm",
					f => { meldungen.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)); f.Close(); }, ok.PerformClick);
				// one step a tick of the shown dialog: the second comes only while it is still shown
				FenvitoTests.MitAntwort(f => f == d, f =>
				{
					if (++schritt == 1)
					{
						((PPS.RessourcenPicker)feld("ucMaschine")).Ressource = m;
						((EinheitenControl)feld("ucZurückgemeldet")).Wert = 2m;
						okKlicken();
					}
					else if (schritt == 2)
					{
						offen = ((EinheitenControl)feld("ucZurückgemeldet")).Wert;
						((PPS.RessourcenPicker)feld("ucMitarbeiter")).Ressource = new PPS.Ressourcen.Arbeitskraft("P" + frei);
						((EinheitenControl)feld("ucZeit")).Wert = 12m;
						okKlicken();
					}
					else
						f.Hide();
				}, () => antwort = d.ShowDialog());
			}
			Assert.Equal("Bitte einen Mitarbeiter für die BDE - Meldung auswählen!", Assert.Single(meldungen));
			Assert.Equal(2m, offen);
			Assert.Equal(System.Windows.Forms.DialogResult.OK, antwort);
			Assert.Equal("2.0000|12.0000", Db.gettext("SELECT CONCAT(fpIstMenge,'|',fpIstZeit) FROM Fertigungsauftragsposition WHERE PositionID=@f", new Parameter("f", ag.ID)));
		}

		/// <summary>
		/// The BDE dialog shown modally with nothing picked (OK greyed), closed by its close box: it closes with
		/// Cancel, as on Windows, instead of taking the close for an OK its check refuses.
		/// </summary>
		[Fact]
		public void BDEDialogSchließfeldSchließt()
		{
			FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9158, 10m, 0m);
			int ticks = 0;
			System.Windows.Forms.DialogResult antwort = System.Windows.Forms.DialogResult.None;
			using (BDEDialog d = new BDEDialog(ag))
				// the close box's message at the first tick of the shown dialog; a second tick finds it still open
				FenvitoTests.MitAntwort(f => f == d, f => { if (++ticks == 1) f.Close(); else f.Hide(); }, () => antwort = d.ShowDialog());
			Assert.Equal(1, ticks);
			Assert.Equal(System.Windows.Forms.DialogResult.Cancel, antwort);
		}

		/// <summary>
		/// An operation completed overwriting its BDE (BDEIstSollAbgleich(true), as the
		/// completion dialog's "overwrite" and the list's "complete operation" call it): the
		/// operation's BDE report of 10 pieces is deleted with its history, which then holds the
		/// target of 100 as reported.
		/// </summary>
		[Fact]
		public void BDEÜberschreibenLöschtMeldungen()
		{
			FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9156, 100m, 0m);
			Einheit stück = ag.SollMenge.AktEinheit;
			BDEMelden(ag, 4717, new WertEinheit(10m, stück), new WertEinheit(0m, stück), new WertEinheit(30m, ag.IstZeit.AktEinheit));

			ag.BDEIstSollAbgleich(true);

			Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM fertigungsauftragspositionsrueckmeldung WHERE PositionID=@f", new Parameter("f", ag.ID)));
			Assert.Equal("1:100.0000", Db.gettext("SELECT GROUP_CONCAT(CONCAT(eStatus,':',Positionen) ORDER BY ArbeitsgangStatusID SEPARATOR ';') FROM ArbeitsgangStatus WHERE PositionID=@f", new Parameter("f", ag.ID)));
		}

		/// <summary>
		/// The BDE correction dialog as the main window's menu opens it, shown: the order's number typed in its
		/// order field (then nachAuftrag given the dialog's fields by name), its first report picked, the
		/// correction field named set to wert and left, and OK clicked without a message.
		/// </summary>
		private static void BDEKorrigieren(int nummer, string korrektur, decimal wert, Action<Func<string, object>> nachAuftrag = null)
		{
			// the right to correct BDE (56), which the menu item asks for
			Db.nonquery("REPLACE INTO UserRecht (UserID,aRecht,eZugriff) VALUES (@u,'56',@z)", new Parameter("u", Datenbank.User.ID), new Parameter("z", (int)CallaTia.RoleAccess.Full));
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(BDEKorrekturDialog);
			using (BDEKorrekturDialog dialog = new BDEKorrekturDialog())
			{
				Func<string, object> feld = name => t.GetField(name, alle).GetValue(dialog);
				dialog.Show();
				FenvitoTests.Eintippen((System.Windows.Forms.Control)typeof(BasePicker).GetField("tbNummer", alle).GetValue(feld("ucAuftrag")), nummer.ToString(), System.Windows.Forms.DialogResult.OK);
				nachAuftrag?.Invoke(feld);
				((System.Windows.Forms.ListView)feld("lvMeldungen")).Items[0].Selected = true;
				EinheitenControl korrigiert = (EinheitenControl)feld(korrektur);
				korrigiert.Wert = wert;
				typeof(System.Windows.Forms.Control).GetMethod("OnLeave", alle).Invoke(korrigiert, new object[] { EventArgs.Empty });
				Assert.Null(FenvitoTests.Hinweis(((System.Windows.Forms.Button)typeof(FenvitoDialog).GetProperty("OkButton", alle).GetValue(dialog)).PerformClick));
			}
		}

		/// <summary>
		/// In the BDE correction dialog (as the main window's menu opens it): the order of an
		/// operation reported with 10, its number typed in the order field: the operation filter
		/// offers the operation as "2 Drehen"; the report picked, 7 typed and the field left, OK:
		/// the order's log names "Arbeitsgang 2 Drehen".
		/// </summary>
		[Fact]
		public void BDEKorrekturZeigtArbeitsgang()
		{
			FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9152, 100m, 0m);
			PPS.PPSEinrichtung.GetEinrichtung().AutomatischAuslagernBeiBDE = false;
			WertEinheit null0 = new WertEinheit(0m, ag.SollMenge.AktEinheit);
			ag.MengenMelden(new WertEinheit(10m, ag.SollMenge.AktEinheit), null0, null0, null0, null, null, false);
			ag.SaveMengen();
			BDEKorrigieren(9152, "ucAktAusbring", 7m, feld =>
			{
				System.Windows.Forms.ComboBox arbeitsgang = (System.Windows.Forms.ComboBox)feld("cobArbeitsgang");
				Assert.Equal("Alle|2 Drehen", arbeitsgang.GetItemText(arbeitsgang.Items[0]) + "|" + arbeitsgang.GetItemText(arbeitsgang.Items[1]));
			});
			Assert.EndsWith("BDE-Korrektur, Arbeitsgang 2 Drehen", Db.gettext("SELECT aBemerkung FROM LoggingTabelle WHERE DatensatzID=@a AND aBemerkung LIKE '%BDE-Korrektur%'", new Parameter("a", ag.FEAuftrag.ID)));
			PPSFertigungsauftragFensterTests.AuftragUndTechnologieLöschen(ag.FEAuftrag.ID, "T-9152");
		}

		/// <summary>
		/// In the BDE correction dialog: an operation's machine time of 30 is corrected to 20 in
		/// its report row and the field left, OK → the operation stores machine time 20 and its
		/// worker time stays 0.
		/// </summary>
		[Fact]
		public void BDEKorrekturMaschinenzeit()
		{
			FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9508, 100m, 0m);
			PPS.Ressourcen.Maschine m = new PPS.Ressourcen.Maschine();
			ag.ZeitErfassen(new WertEinheit(30m, Einheiten.GetEinheitByID((int)EEinheitenID.Minuten)), null, m, false);
			ag.SaveMengen();
			BDEKorrigieren(9508, "ucAktMaschine", 20m);
			Assert.Equal("20.0000|0.0000", Db.gettext("SELECT CONCAT(fpIstzeitMaschine,'|',fpIstZeit) FROM Fertigungsauftragsposition WHERE PositionID=@f", new Parameter("f", ag.ID)));
			PPSFertigungsauftragFensterTests.AuftragUndTechnologieLöschen(ag.FEAuftrag.ID, "T-9508");
		}

		/// <summary>
		/// The BDE correction opened for a released order, as the order window's button opens it, and shown:
		/// its buttons, which it widens and moves left for "Änderungen übernehmen" and "Änderungen verwerfen",
		/// stand side by side at the bottom right inside the dialog, apart.
		/// </summary>
		[Fact]
		public void BDEKorrekturKnöpfeNebeneinander()
		{
			FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9159, 100m, 0m);
			Db.nonquery("REPLACE INTO UserRecht (UserID,aRecht,eZugriff) VALUES (@u,'56',@z)", new Parameter("u", Datenbank.User.ID), new Parameter("z", (int)CallaTia.RoleAccess.Full));
			// a button's place in the dialog's client area
			Func<System.Windows.Forms.Form, string, System.Drawing.Rectangle> knopf = (f, name) =>
			{
				System.Windows.Forms.Button b = (System.Windows.Forms.Button)typeof(FenvitoDialog).GetProperty(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
				return f.RectangleToClient(b.RectangleToScreen(b.ClientRectangle));
			};
			System.Drawing.Rectangle ok = default, abbrechen = default, innen = default;
			using (BDEKorrekturDialog d = new BDEKorrekturDialog(ag.FEAuftrag, true))
				FenvitoTests.MitAntwort(f => f == d, f => { ok = knopf(f, "OkButton"); abbrechen = knopf(f, "AbbrechenButton"); innen = f.ClientRectangle; f.Close(); }, () => d.ShowDialog());
			Assert.True(innen.Contains(ok) && innen.Contains(abbrechen), ok + " " + abbrechen + " in " + innen);
			Assert.True(ok.Right <= abbrechen.Left && ok.Top == abbrechen.Top, ok + " " + abbrechen);
			Assert.InRange(innen.Right - abbrechen.Right, 0, 20);
			Assert.InRange(innen.Bottom - abbrechen.Bottom, 0, 20);
			PPSFertigungsauftragFensterTests.AuftragUndTechnologieLöschen(ag.FEAuftrag.ID, "T-9159");
		}

		/// <summary>
		/// As the BDE correction dialog does it: of an operation (target 100) with one report of
		/// 10 the report is corrected to 7 in the order's history copy and saved → one history row
		/// of 7 and the operation's actual quantity 7.
		/// </summary>
		[Fact]
		public void BDEHistorieKorrigieren()
		{
			FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9151, 100m, 0m);
			PPS.PPSEinrichtung.GetEinrichtung().AutomatischAuslagernBeiBDE = false;
			WertEinheit null0 = new WertEinheit(0m, ag.SollMenge.AktEinheit);
			ag.MengenMelden(new WertEinheit(10m, ag.SollMenge.AktEinheit), null0, null0, null0, null, null, false);
			ag.SaveMengen();
			Fertigungsauftrag fa = new Fertigungsauftrag(ag.FEAuftrag.ID);
			fa.GetAllePositionen();
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			Type cachedFA = typeof(BDEKorrekturDialog).Assembly.GetType("PPS.Fertigungsaufträge.BDE.CachedFA");
			object kopie = Activator.CreateInstance(cachedFA, new object[] { fa });
			FertigungsauftragHistory meldung = (FertigungsauftragHistory)Assert.Single((ArrayList)cachedFA.GetProperty("History").GetValue(kopie));
			object cfap = cachedFA.GetMethod("GetLwFap").Invoke(kopie, new object[] { meldung.FapID });

			// ucAktAusbring_Leave with 7 entered
			WertEinheit änderung = new WertEinheit(7m, meldung.Wert.AktEinheit) - meldung.Wert;
			meldung.Wert = new WertEinheit(7m, meldung.Wert.AktEinheit);
			cachedFA.GetMethod("UpdateHistory").Invoke(kopie, new object[] { meldung, änderung });
			foreach (string summe in new string[] { "IstUndMehrMenge", "IstUndMehrMengeLtHistorie" })
				cfap.GetType().GetField(summe).SetValue(cfap, (WertEinheit)cfap.GetType().GetField(summe).GetValue(cfap) + änderung);
			cfap.GetType().GetMethod("SetModified").Invoke(cfap, null);
			// OK: OnClosing saves the history copy
			BDEKorrekturDialog dialog = (BDEKorrekturDialog)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(BDEKorrekturDialog));
			GC.SuppressFinalize(dialog);
			typeof(BDEKorrekturDialog).GetField("kopieDerHistorie", alle).SetValue(dialog, kopie);
			typeof(BDEKorrekturDialog).GetField("auftrag", alle).SetValue(dialog, fa);
			Assert.True((bool)typeof(BDEKorrekturDialog).GetMethod("FaHistorySpeichern", alle).Invoke(dialog, null));

			Assert.Equal("1:7.0000", Db.gettext("SELECT GROUP_CONCAT(CONCAT(eStatus,':',Positionen) SEPARATOR ';') FROM ArbeitsgangStatus WHERE PositionID=@f", new Parameter("f", ag.ID)));
			Assert.Equal("7,0000", Db.gettext("SELECT fpIstMenge FROM Fertigungsauftragsposition WHERE PositionID=@f", new Parameter("f", ag.ID)));
		}

		/// <summary>
		/// The change overview searched for "(Stück" (a remark logged as "Menge (Stück) von 5 auf 6"):
		/// the entry is found.
		/// </summary>
		[Fact]
		public void ÄnderungssucheMitKlammer()
		{
			Assert.NotNull(Datenbank.User);
			WindowsControlLibrary.Logging.History.SaveLogInfo("Menge (Stück) von 5 auf 6", 9153, WindowsControlLibrary.Logging.HistoryTables.Werkbereich);
			ArrayList gefunden = WindowsControlLibrary.Logging.History.GetHistoryObjekteByOptionen(WindowsControlLibrary.Logging.HistoryTables.Werkbereich,
				new DateTime(), new DateTime(), null, "(Stück", "1");
			Assert.Equal("Menge (Stück) von 5 auf 6", ((WindowsControlLibrary.Logging.HistoryObjekt)Assert.Single(gefunden)).Bezeichnung);
		}

		/// <summary>
		/// A record's change log filtered for "(netto" (a remark logged as "Preis (netto) von 5 auf 6"):
		/// the list shows the entry.
		/// </summary>
		[Fact]
		public void ÄnderungsfilterMitKlammer()
		{
			Assert.NotNull(Datenbank.User);
			WindowsControlLibrary.Logging.History.SaveLogInfo("Preis (netto) von 5 auf 6", 9154, WindowsControlLibrary.Logging.HistoryTables.Werkbereich);
			using (WindowsControlLibrary.Logging.LogControl log = new WindowsControlLibrary.Logging.LogControl())
			{
				log.Filtern(9154, WindowsControlLibrary.Logging.HistoryTables.Werkbereich, "(netto", "");
				Assert.Single(((System.Windows.Forms.ListView)log.Controls[0]).Items);
			}
		}
}
}
