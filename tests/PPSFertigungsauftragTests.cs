using System;
using System.Linq;
using Benutzerverwaltung;
using LagerModul;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using PPS.Planung.Technologien.Kalkulation2.Controls;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	/// <summary>
	/// Production orders (022 Fertigungsaufträge), driven through the order's data classes.
	/// The orders are stored rows; those with operations work the copy of a technology (Planung).
	/// </summary>
	public class PPSFertigungsauftragTests
	{
		private static DB_Connection Db
		{
			get { return Datenbank.User.Datenbankverbindung; }
		}

		/// <summary>
		/// A stored stock order for 10 pieces: its main position and one material (20 pieces of
		/// article "B-nummer") below it. (Operation positions read their operation through the
		/// technology.)
		/// </summary>
		internal static int NeuerAuftrag(int nummer, int status)
		{
			int basis = Db.InsertValues_ID("basisartikel", new Parameter("aMatchcode", "Blech"));
			int variante = Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "B-" + nummer), new Parameter("aBez", "Blech " + nummer));
			User u = Datenbank.User;
			int id = Db.InsertValues_ID("Fertigungsauftrag",
				new Parameter("aAuftragNummer", nummer), new Parameter("eStatus", status), new Parameter("eArt", FertigungsauftragArt.Lagerauftrag.ID),
				new Parameter("fpSollmenge", 10m), new Parameter("fpSollmengeWE", (int)EEinheitenID.Stück),
				new Parameter("fpZusatzmenge", 0m), new Parameter("fpZusatzmengeWE", (int)EEinheitenID.Stück),
				new Parameter("Bearbeiter", u.ID), new Parameter("dateAngelegt", DateTime.Now));
			int haupt = Position(id, 0, PPS.Planung.Technologien.PositionsTyp.Technologie.ID, "1", 0, 10m);
			Position(id, haupt, PPS.Planung.Technologien.PositionsTyp.Material.ID, "1.1", variante, 20m);
			return id;
		}

		internal static int Position(int auftragID, int oberPositionID, int typ, string nummer, int komponente, decimal soll)
		{
			return Db.InsertValues_ID("Fertigungsauftragsposition",
				new Parameter("AuftragID", auftragID), new Parameter("OberPositionID", oberPositionID == 0 ? null : (object)oberPositionID),
				new Parameter("eTyp", typ), new Parameter("aPositionsNummer", nummer), new Parameter("KomponentenID", komponente),
				new Parameter("fpSollMenge", soll), new Parameter("fpSollMengeWE", (int)EEinheitenID.Stück));
		}

		/// <summary>Load an order by its ID, set the target quantity to 12, save and reload → 12 in fpSollmenge.</summary>
		[Fact]
		public void AuftragLadenÄndernSpeichern()
		{
			int id = NeuerAuftrag(9001, FertigungsauftragStatus.Erstellt.ID);
			Fertigungsauftrag fa = new Fertigungsauftrag(id);
			Assert.Equal(10m, fa.Sollmenge.Wert);

			fa.Sollmenge = new WertEinheit(12m, fa.Sollmenge.AktEinheit);
			fa.Save(true);

			Assert.Equal("12,0000", Db.gettext("SELECT fpSollmenge FROM Fertigungsauftrag WHERE AuftragID=@id", new Parameter("id", id)));
			Assert.Equal(12m, new Fertigungsauftrag(id).Sollmenge.Wert);
		}

		/// <summary>The loaded order holds its main position with the material below it, named after its article.</summary>
		[Fact]
		public void AuftragPositionenGeladen()
		{
			Fertigungsauftrag fa = new Fertigungsauftrag(NeuerAuftrag(9002, FertigungsauftragStatus.Erstellt.ID));

			Assert.Equal(2, fa.GetAllePositionen().Count);
			FertigungsauftragPosition mat = (FertigungsauftragPosition)fa.HauptPosition.UnterPositionen[0];
			Assert.Equal("1.1", mat.PositionsNummer);
			Assert.Equal("Blech 9002", mat.Bezeichnung);
			Assert.Equal(20m, mat.SollMenge.Wert);
		}

		/// <summary>Erstellt → Terminiert is stored; releasing an order that is not disposed is refused.</summary>
		[Fact]
		public void StatuswechselUndFalscherStatus()
		{
			int id = NeuerAuftrag(9003, FertigungsauftragStatus.Erstellt.ID);
			Fertigungsauftrag fa = new Fertigungsauftrag(id);

			FAStatiChanger.Erstellt2Terminiert(fa);

			Assert.Equal(FertigungsauftragStatus.Terminiert.ID.ToString(), Db.gettext("SELECT eStatus FROM Fertigungsauftrag WHERE AuftragID=@id", new Parameter("id", id)));
			Assert.Throws<ApplicationException>(() => FAStatiChanger.Disponiert2Eingesteuert(new Fertigungsauftrag(id)));
		}

		/// <summary>
		/// Stock side: two reservations of the order's material are found by the order and
		/// sum into the variant's committed stock; deleting one lowers it.
		/// </summary>
		[Fact]
		public void ReservierungenDesAuftrags()
		{
			int id = NeuerAuftrag(9004, FertigungsauftragStatus.Erstellt.ID);
			Fertigungsauftrag fa = new Fertigungsauftrag(id);
			int variante = ((FertigungsauftragPosition)fa.HauptPosition.UnterPositionen[0]).KomponentenID;
			ArtikelModul.Artikel artikel = ArtikelModul.Artikel.Load(variante);

			Lagerplanung[] neu = new Lagerplanung[2];
			for (int i = 0; i < 2; i++)
			{
				neu[i] = new Lagerplanung();
				neu[i].Artikel = artikel;
				neu[i].Menge = 4m + i;
				neu[i].LagerplanungsTyp = LagerplanungsTyp.Reserviert;
				neu[i].FertigungsauftragID = id;
				neu[i].Termin = DateTime.Today.AddDays(i);
				neu[i].Save();
			}

			Assert.Equal(2, Fertigungsauftrag.GetLagerPlanung(fa, artikel).Length);
			Assert.Equal("9,0000", Db.gettext("SELECT fpVerfuegt FROM varianten WHERE VariantenID=@v", new Parameter("v", variante)));
			neu[0].Delete();
			Assert.Equal("5,0000", Db.gettext("SELECT fpVerfuegt FROM varianten WHERE VariantenID=@v", new Parameter("v", variante)));
		}

		/// <summary>
		/// 5 finished pieces with serial number "SN-5" put into stock from the main position:
		/// the place's stock rises by 5, a storing entry (no withdrawal) and a stock item with the
		/// serial number tied to the position are written, and the position counts 5 stored.
		/// </summary>
		[Fact]
		public void FertigteileEinlagernMitSeriennummer()
		{
			int id = NeuerAuftrag(9005, FertigungsauftragStatus.Eingesteuert.ID);
			int basis = Db.InsertValues_ID("basisartikel", new Parameter("aMatchcode", "Gehäuse"));
			Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "P-9005"), new Parameter("aBez", "Gehäuse"));
			int tech = Db.InsertValues_ID("Technologie", new Parameter("aTechnologieNummer", "P-9005"), new Parameter("aBezeichnung", "Gehäuse"));
			int platz = Db.InsertValues_ID("lagerplatz", new Parameter("aNummer", "A-01"), new Parameter("fpMenge", 0m));
			Db.nonquery("UPDATE Fertigungsauftragsposition SET KomponentenID=@t, LagerplatzID=@p WHERE AuftragID=@a AND OberPositionID IS NULL",
				new Parameter("t", tech), new Parameter("p", platz), new Parameter("a", id));
			Fertigungsauftrag fa = new Fertigungsauftrag(id);

			fa.HauptPosition.ProduktEinlagern(new WertEinheit(5m, fa.Sollmenge.AktEinheit), "SN-5", "");

			Assert.Equal("5,0000", Db.gettext("SELECT fpMenge FROM lagerplatz WHERE LagerplatzID=@p", new Parameter("p", platz)));
			Assert.Equal("False", Db.gettext("SELECT bEntnahme FROM EntnahmeEinlagerungZuo WHERE PositionID=@f", new Parameter("f", fa.HauptPosition.ID)));
			Assert.Equal(fa.HauptPosition.ID.ToString(), Db.gettext("SELECT FapID FROM lagereinzelobjekte WHERE aSerial='SN-5'"));
			Assert.Equal(5m, fa.HauptPosition.Eingelagert.Wert);
		}

		/// <summary>
		/// Archive: a completed order is archived with its stock items of the positions
		/// removed; an order not completed is left as it is.
		/// </summary>
		[Fact]
		public void AbgeschlossenenAuftragArchivieren()
		{
			int id = NeuerAuftrag(9006, FertigungsauftragStatus.Abgeschlossen.ID);
			Fertigungsauftrag fa = new Fertigungsauftrag(id);
			Db.InsertValues("lagereinzelobjekte", new Parameter("FapID", fa.HauptPosition.ID), new Parameter("aSerial", "SN-9006"));

			FertigungsauftragAktionen.Archivieren(fa);

			Assert.Equal("True", Db.gettext("SELECT bArchiv FROM Fertigungsauftrag WHERE AuftragID=@id", new Parameter("id", id)));
			Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM lagereinzelobjekte WHERE aSerial='SN-9006'"));
		}

		/// <summary>
		/// 5 pieces of a customer order's position linked to the order → one stored link,
		/// read back with the order's number and customer; the order names that customer.
		/// </summary>
		[Fact]
		public void AuftragMitKundenauftragVerknüpfen()
		{
			int id = NeuerAuftrag(9007, FertigungsauftragStatus.Erstellt.ID);
			int kunde = Db.InsertValues_ID("kunden", new Parameter("Nummer", 10007), new Parameter("aFirm1", "Kunde 10007"));
			int beleg = Db.InsertValues_ID("EinkaufBeleg", new Parameter("BelegTyp", (int)BelegeModul.BelegTyp.Auftrag), new Parameter("BelegNummer", 4711), new Parameter("GeschaeftspartnerID", kunde));
			int position = Db.InsertValues_ID("BestellungArtikelPositionen", new Parameter("BestellungID", beleg));
			Fertigungsauftrag fa = new Fertigungsauftrag(id);
			int variante = ((FertigungsauftragPosition)fa.HauptPosition.UnterPositionen[0]).KomponentenID;
			Einheit stück = fa.Sollmenge.AktEinheit;

			fa.AddBelegZuordnung(new BelegZuordnung(position, new WertEinheit(5m, stück), new WertEinheit(0m, stück), 4711, beleg, variante, kunde, 10007, "Kunde 10007", id, null));

			BelegZuordnungCollection geladen = BelegZuordnungCollection.GetBelegzuordnungenByFeAUID(id);
			Assert.Equal(1, geladen.Count);
			Assert.Equal(4711L, geladen[0].BelegNummer);
			Assert.Equal(5m, geladen[0].Menge.Wert);
			Assert.Equal(new[] { kunde }, fa.GetKundenIDs());
		}

		/// <summary>
		/// A withdrawal proposal of 10 pieces of the order's material becomes one reservation
		/// (Reserviert, 10, document number "LA" + order number) and the proposal keeps its key;
		/// a second run with noDuplicates reserves nothing more.
		/// </summary>
		[Fact]
		public void EntnahmevorschlagReservieren()
		{
			int id = NeuerAuftrag(9008, FertigungsauftragStatus.Terminiert.ID);
			Fertigungsauftrag fa = new Fertigungsauftrag(id);
			FertigungsauftragPosition mat = (FertigungsauftragPosition)fa.HauptPosition.UnterPositionen[0];
			int platz = Db.InsertValues_ID("lagerplatz", new Parameter("aNummer", "B-02"), new Parameter("ArtikelID", mat.KomponentenID), new Parameter("fpMenge", 50m));
			PPS.Fertigungsaufträge.Disposition.Programmgesteuert.EntnahmevorschlagCollection evc = new PPS.Fertigungsaufträge.Disposition.Programmgesteuert.EntnahmevorschlagCollection();
			evc.Add(new PPS.Fertigungsaufträge.Disposition.Programmgesteuert.Entnahmevorschlag(mat.KomponentenID, platz, mat.ID, new WertEinheit(10m, fa.Sollmenge.AktEinheit), 77));

			PPS.Fertigungsaufträge.Disposition.Programmgesteuert.LagerplanungGenerator.GenerateLagerplanungen(evc, fa, true);
			PPS.Fertigungsaufträge.Disposition.Programmgesteuert.LagerplanungGenerator.GenerateLagerplanungen(evc, fa, true);

			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM lagerplanung WHERE FertigungsauftragID=@a", new Parameter("a", id)));
			Assert.Equal("10.0000|3|LA9008", Db.gettext("SELECT CONCAT(fpMenge,'|',ePlanungstyp,'|',aBelegnummer) FROM lagerplanung WHERE FertigungsauftragID=@a", new Parameter("a", id)));
			Assert.Equal(Db.gettext("SELECT LagerplanungID FROM lagerplanung WHERE FertigungsauftragID=@a", new Parameter("a", id)),
				Db.gettext("SELECT reservID FROM EntnahmeVorschlag WHERE FAPID=@f", new Parameter("f", mat.ID)));
		}

		/// <summary>
		/// Withdraw: a released order is withdrawn from production: status Ausgesteuert is
		/// stored and the planned receipt of its product (lagerplanung "Produziert") is deleted.
		/// </summary>
		[Fact]
		public void AuftragAussteuern()
		{
			int id = NeuerAuftrag(9009, FertigungsauftragStatus.Eingesteuert.ID);
			int basis = Db.InsertValues_ID("basisartikel", new Parameter("aMatchcode", "Welle"));
			int variante = Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "P-9009"), new Parameter("aBez", "Welle"));
			int tech = Db.InsertValues_ID("Technologie", new Parameter("aTechnologieNummer", "P-9009"), new Parameter("aBezeichnung", "Welle"));
			Db.nonquery("UPDATE Fertigungsauftragsposition SET KomponentenID=@t WHERE AuftragID=@a AND OberPositionID IS NULL", new Parameter("t", tech), new Parameter("a", id));
			Db.InsertValues("lagerplanung", new Parameter("VariantenID", variante), new Parameter("FertigungsauftragID", id),
				new Parameter("ePlanungstyp", (int)LagerplanungsTyp.Produziert), new Parameter("fpMenge", 10m));
			Fertigungsauftrag fa = new Fertigungsauftrag(id);

			FAStatiChanger.Eingesteuert2Ausgesteuert(fa);

			Assert.Equal(FertigungsauftragStatus.Ausgesteuert.ID.ToString(), Db.gettext("SELECT eStatus FROM Fertigungsauftrag WHERE AuftragID=@id", new Parameter("id", id)));
			Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM lagerplanung WHERE FertigungsauftragID=@id", new Parameter("id", id)));
		}

		/// <summary>
		/// An order working the copy of a technology with one operation (T-nummer): the main
		/// position names the copy, the operation position (2) its technology position; with weitere,
		/// the technology's further operations as the order's positions of those numbers.
		/// </summary>
		internal static FertigungsauftragPosition AuftragMitArbeitsgang(int nummer, decimal soll, decimal ist, params string[] weitere)
		{
			User u = Datenbank.User;
			string[] nummern = new[] { "2" }.Concat(weitere).ToArray();
			PPS.Planung.Technologien.Technologie kopie = PPSPlanungTests.NeueTechnologie("T-" + nummer, 1, nummern.Select((n, i) => 10 * (i + 1)).ToArray()).CopyForAuftrag();
			int id = NeuerAuftrag(nummer, FertigungsauftragStatus.Eingesteuert.ID);
			Db.nonquery("UPDATE Fertigungsauftrag SET TechnologieID=@t WHERE AuftragID=@a", new Parameter("t", kopie.ID), new Parameter("a", id));
			Db.nonquery("UPDATE Fertigungsauftragsposition SET KomponentenID=@t WHERE AuftragID=@a AND OberPositionID IS NULL", new Parameter("t", kopie.ID), new Parameter("a", id));
			int haupt = int.Parse(Db.gettext("SELECT PositionID FROM Fertigungsauftragsposition WHERE AuftragID=@a AND OberPositionID IS NULL", new Parameter("a", id)));
			int ag = 0;
			for (int n = 0; n < nummern.Length; n++)
			{
				PPS.Planung.Technologien.TechnologiePosition tp = kopie.Positioncollection[n];
				int f = Position(id, haupt, PPS.Planung.Technologien.PositionsTyp.Arbeitsgang.ID, nummern[n], tp.KomponentID, soll);
				Db.nonquery("UPDATE Fertigungsauftragsposition SET TechPosID=@p, fpIstMenge=@i, fpIstMengeWE=@we, fpMehrarbeit=0, fpMehrarbeitWE=@we WHERE PositionID=@f",
					new Parameter("p", tp.PosID), new Parameter("i", ist), new Parameter("we", (int)EEinheitenID.Stück), new Parameter("f", f));
				ag = n == 0 ? f : ag;
			}
			foreach (FertigungsauftragPosition fap in new Fertigungsauftrag(id).GetAllePositionen())
			{
				if (fap.ID == ag)
				{
					return fap;
				}
			}
			return null;
		}

		/// <summary>
		/// 15 good pieces reported on an operation with target 100 and 90 reported → actual
		/// 100, extra work 5, and two history rows (10 reported, 5 extra work).
		/// </summary>
		[Fact]
		public void MengeZurückmelden()
		{
			FertigungsauftragPosition ag = AuftragMitArbeitsgang(9010, 100m, 90m);
			// No automatic withdrawal of material on BDE (the settings test may have switched it on).
			PPS.PPSEinrichtung.GetEinrichtung().AutomatischAuslagernBeiBDE = false;
			Assert.Equal(PPS.Planung.Technologien.PositionsTyp.Arbeitsgang, ag.Typ);
			Einheit stück = ag.SollMenge.AktEinheit;
			WertEinheit null0 = new WertEinheit(0m, stück);

			ag.MengenMelden(new WertEinheit(15m, stück), null0, null0, null0, null, null, false);

			Assert.Equal(100m, ag.IstMenge.Wert);
			Assert.Equal(5m, ag.Mehrarbeit.Wert);
			Assert.Equal("1:10.0000;13:5.0000", Db.gettext("SELECT GROUP_CONCAT(CONCAT(eStatus,':',Positionen) ORDER BY ArbeitsgangStatusID SEPARATOR ';') FROM ArbeitsgangStatus WHERE PositionID=@f", new Parameter("f", ag.ID)));
		}

		/// <summary>
		/// Time, as the BDE quick entry books it: the order found by its number, 30 minutes
		/// of a worker on its operation → IstZeit 30, stored, and one history row of status 7.
		/// </summary>
		[Fact]
		public void ZeitErfassenMitArbeitskraft()
		{
			AuftragMitArbeitsgang(9013, 10m, 0m);
			// the next free personnel number: employees the program numbers (MAX + 1) may hold any fixed one
			string nummer = Db.gettext("SELECT MAX(Nummer)+1 FROM personal");
			Db.nonquery("INSERT INTO personal (PersID, Nummer, aName, aVName) VALUES (22, @n, 'Muster', 'Max')", new Parameter("n", nummer));
			PPS.Ressourcen.Arbeitskraft.PPSArbeitskraftAnlegen(22, 1);
			PPS.Ressourcen.Arbeitskraft ak = new PPS.Ressourcen.Arbeitskraft("P" + nummer);
			FertigungsauftragPosition ag = null;
			foreach (FertigungsauftragPosition fap in new Fertigungsauftrag(9013, false).GetAllePositionen())
			{
				if (fap.Typ == PPS.Planung.Technologien.PositionsTyp.Arbeitsgang)
				{
					ag = fap;
				}
			}

			ag.ZeitErfassen(new WertEinheit(30m, ag.IstZeit.AktEinheit), ak, null, false);
			ag.SaveMengen();

			Assert.Equal(30m, ag.IstZeit.Wert);
			Assert.Equal("30,0000", Db.gettext("SELECT fpIstZeit FROM Fertigungsauftragsposition WHERE PositionID=@f", new Parameter("f", ag.ID)));
			Assert.Equal("7", Db.gettext("SELECT GROUP_CONCAT(eStatus) FROM ArbeitsgangStatus WHERE PositionID=@f", new Parameter("f", ag.ID)));
		}

		/// <summary>
		/// From a production proposal, as the production list takes a stock demand over: 10
		/// pieces of an article with a technology → a proposal producing 10 with that technology,
		/// and one assignment of the 10 without a document.
		/// </summary>
		[Fact]
		public void ProduktionsvorschlagAusBestandsbedingung()
		{
			PPS.Planung.Technologien.Technologie t = PPSPlanungTests.NeueTechnologie("T-9014", 1, 10);
			int basis = Db.InsertValues_ID("basisartikel", new Parameter("aMatchcode", "Welle"));
			int variante = Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "W-9014"), new Parameter("aBez", "Welle"), new Parameter("TechnologieID", t.ID));
			WertEinheit zehn = new WertEinheit(10m, Einheiten.GetEinheitByID((int)EEinheitenID.Stück));
			ArtikelBestandsbedingung bed = new ArtikelBestandsbedingung(0, 0, "", variante, zehn, null, null, 0, 0, BelegeModul.BelegTyp.Undefiniert, 0);

			Produktionsvorschlag pv = new Produktionsvorschlag(bed, zehn, new WertEinheit(0m, zehn.AktEinheit), 0);

			Assert.Equal(t.ID, pv.ProduzierteTechnologie.ID);
			Assert.Equal(10m, pv.ProduzierendeMenge.Wert);
			System.Collections.Generic.List<BelegZuordnung> liste = new System.Collections.Generic.List<BelegZuordnung>();
			foreach (BelegZuordnung z in pv.BelegZuordnungCollection)
			{
				liste.Add(z);
			}
			BelegZuordnung bz = Assert.Single(liste);
			Assert.Equal(0, bz.BelegID);
			Assert.Equal(10m, bz.Menge.Wert);
		}

		/// <summary>Deleting an order deletes its row, its positions (main, operation, material) and the copy of the technology it worked.</summary>
		[Fact]
		public void AuftragLöschenMitTechnologiekopie()
		{
			FertigungsauftragPosition ag = AuftragMitArbeitsgang(9011, 10m, 0m);
			Fertigungsauftrag fa = ag.FEAuftrag;
			int kopie = fa.Technologie.ID;

			fa.Delete();

			Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM Fertigungsauftrag WHERE AuftragID=@a", new Parameter("a", fa.ID)));
			Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM Fertigungsauftragsposition WHERE AuftragID=@a", new Parameter("a", fa.ID)));
			Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM technologie WHERE TechnologieID=@t", new Parameter("t", kopie)));
		}

		/// <summary>An operation position reads its operation through the order's technology copy: its name and technology position.</summary>
		[Fact]
		public void ArbeitsgangPositionGeladen()
		{
			FertigungsauftragPosition ag = AuftragMitArbeitsgang(9012, 10m, 0m);

			Assert.Equal("Drehen", ag.Bezeichnung);
			Assert.Equal(ag.FEAuftrag.Technologie.Positioncollection[0].PosID, ag.TechPosition.PosID);
		}

		/// <summary>A technology with operations of in-house work, 1 piece per piece (as the position dialog sets them), at the numbers given.</summary>
		private static PPS.Planung.Technologien.Technologie EigenTechnologie(string nummer, params int[] positionen)
		{
			PPS.Planung.Technologien.Technologie t = PPSPlanungTests.NeueTechnologie(nummer, 1, positionen);
			Db.nonquery("UPDATE techposition SET bCanEigen=1, fpBenoetigteMenge=1 WHERE TechnologieID=@t", new Parameter("t", t.ID));
			return new PPS.Planung.Technologien.Technologie(t.ID);
		}

		/// <summary>An order for 10 pieces (unless given) made from the technology as the order window makes it (no dialog needed).</summary>
		private static Fertigungsauftrag AuftragAusTechnologie(PPS.Planung.Technologien.Technologie t, decimal menge = 10m)
		{
			Fertigungsauftrag fa = new Fertigungsauftrag();
			Einheit stück = Einheiten.GetEinheitByID((int)EEinheitenID.Stück);
			fa.Sollmenge = new WertEinheit(menge, stück);
			fa.Zusatzmenge = new WertEinheit(0m, stück);
			fa.Bearbeiter = User.Current;
			fa.CreateFertigungsauftrag(t, false, false, false);
			fa.Save();
			return new Fertigungsauftrag(fa.ID);
		}

		/// <summary>The order's visible operation positions as "number name planned setup time target quantity", by number.</summary>
		private static string Arbeitsgänge(Fertigungsauftrag fa)
		{
			System.Collections.Generic.List<string> liste = new System.Collections.Generic.List<string>();
			foreach (FertigungsauftragPosition fap in fa.HauptPosition.UnterPositionen)
			{
				if (fap.Typ == PPS.Planung.Technologien.PositionsTyp.Arbeitsgang)
				{
					liste.Add(fap.PositionsNummer + " " + fap.Bezeichnung + " " + fap.RüstzeitSoll.Wert.ToString("0") + " " + fap.SollMenge.Wert.ToString("0"));
				}
			}
			liste.Sort();
			return string.Join("; ", liste);
		}

		/// <summary>The order's position of the given number.</summary>
		private static FertigungsauftragPosition Position(Fertigungsauftrag fa, string nummer)
		{
			foreach (FertigungsauftragPosition fap in fa.GetAllePositionen())
			{
				if (fap.PositionsNummer == nummer)
				{
					return fap;
				}
			}
			return null;
		}

		/// <summary>Runs the action; the modal dialog of the type given is answered with the result given as soon as it shows.</summary>
		private static void MitAntwort<T>(System.Windows.Forms.DialogResult antwort, Action aktion) where T : System.Windows.Forms.Form
		{
			FenvitoTests.MitAntwort(f => f is T, f => f.DialogResult = antwort, aktion);
		}

		/// <summary>
		/// An order of 10 made from a technology whose operation takes 10 min setup and 2 min
		/// per piece stores the operation's planned times: setup 10 min, processing 20 min (in minutes).
		/// </summary>
		[Fact]
		public void AuftragAusTechnologieMitSollzeiten()
		{
			User u = Datenbank.User;
			PPS.Planung.Technologien.Technologie t = EigenTechnologie("T-9024", 10);
			Db.nonquery("UPDATE eigenleistung SET fpdurchlaufzeit=2, fpdurchlaufzeitWE=12 WHERE arbeitsgangID IN (SELECT KomponentID FROM techposition WHERE TechnologieID=@t)", new Parameter("t", t.ID));

			Fertigungsauftrag fa = AuftragAusTechnologie(new PPS.Planung.Technologien.Technologie(t.ID));

			Assert.Equal("10.0000 12 20.0000 12", Db.gettext("SELECT CONCAT_WS(' ', fpRuestzeitSoll, fpRuestzeitSollWE, fpSollZeit, fpSollzeitWE) FROM fertigungsauftragsposition WHERE PositionID=" + Position(fa, "10").ID));
		}

		/// <summary>
		/// From a technology whose position 20 is optional (T-9030): the costing chooser shows, a click with the
		/// mouse on position 20's first box (its optional box, drawn as the row's icon) takes it in, OK clicked with the
		/// mouse where it shows (no box lies over it): the order holds operations 10 and 20.
		/// </summary>
		[Fact]
		public void OptionalePositionImAuswahldialogGeklickt()
		{
			User u = Datenbank.User;
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			PPS.Planung.Technologien.Technologie t = EigenTechnologie("T-9030", 10, 20);
			t.Positioncollection[1].IsOptional = true;
			t.Positioncollection.UpdateSinglePosition(t.Positioncollection[1], false);
			Fertigungsauftrag fa = null;
			bool geklickt = false;
			System.Windows.Forms.Button ok = null;
			System.Windows.Forms.Control getroffen = null;
			FenvitoTests.MitAntwort(d => d is TechnologieChoozerDialog && !geklickt, d =>
			{
				geklickt = true;
				object auswahl = typeof(TechnologieChoozerDialog).GetField("ucKalkulationsChoozer", alle).GetValue(d);
				PPSRessourcenTests.MausKlick((System.Windows.Forms.ListView)auswahl.GetType().GetField("tlvMaske", alle).GetValue(auswahl), 1, 8, false);
				ok = (System.Windows.Forms.Button)typeof(WindowsControlLibrary.FenvitoDialog).GetField("buOK", alle).GetValue(d);
				// the control at OK's middle, and in OK's bar the one there
				System.Drawing.Point mitte = ok.PointToScreen(new System.Drawing.Point(ok.Width / 2, ok.Height / 2));
				getroffen = d.GetChildAtPoint(d.PointToClient(mitte));
				getroffen = getroffen?.GetChildAtPoint(getroffen.PointToClient(mitte)) ?? getroffen;
				ok.PerformClick();
			}, () => fa = AuftragAusTechnologie(new PPS.Planung.Technologien.Technologie(t.ID)));
			try
			{
				// OK is clicked where it shows: the chooser's box, docked to fill, lies above the buttons' bar.
				Assert.Same(ok, getroffen);
				Assert.Equal("10 Drehen 10 10; 20 Fräsen 10 10", Arbeitsgänge(fa));
			}
			finally
			{
				// The tenant holds at most 100 technologies (Technologie's constructor refuses more, the
				// other tests make nearly as many): the order, with its copy, and T-9030 are deleted again.
				fa?.Delete();
				new PPS.Planung.Technologien.Technologie(t.ID).Delete();
			}
		}

		/// <summary>
		/// An order of 10 made from a technology with operation 10 (setup 10 min); in the
		/// technology operation 10 gets 25 min setup (and a new name) and operation 20 is added;
		/// synchronising the order (the dialog's own matching confirmed) keeps operation 10's
		/// position, now stored with 25 min planned setup, and adds operation 20, each for 10 pieces.
		/// </summary>
		[Fact]
		public void AuftragMitTechnologieSynchronisieren()
		{
			User u = Datenbank.User;
			PPS.Planung.Technologien.Technologie t = EigenTechnologie("T-9020", 10);
			Fertigungsauftrag fa = AuftragAusTechnologie(t);
			Assert.Equal("10 Drehen 10 10", Arbeitsgänge(fa));
			int ag10 = Position(fa, "10").ID;

			PPS.Planung.Arbeitsgänge.Arbeitsgang stamm = new PPS.Planung.Arbeitsgänge.Arbeitsgang("T-9020/10");
			stamm.Eigenleistung.Zeitobjekt.TA = new WertEinheit(25, stamm.Eigenleistung.Zeitobjekt.TA.AktEinheit);
			stamm.Eigenleistung.Modified = true;
			stamm.Bezeichnung = "Drehen lang";
			stamm.AGHash = PPS.Planung.Arbeitsgänge.Arbeitsgang.GetHashCodeAG(stamm);
			stamm.Save(true);
			t.KomplettSynchronisation(new[] { t.Positioncollection[0].ID });
			PPS.Planung.Technologien.Technologie zweite = EigenTechnologie("T-9021", 20);
			Db.nonquery("UPDATE techposition SET TechnologieID=@t WHERE TechnologieID=@z", new Parameter("t", t.ID), new Parameter("z", zweite.ID));

			MitAntwort<FertigungsauftragSynchronisierenDlg>(System.Windows.Forms.DialogResult.OK, () => new Fertigungsauftrag(fa.ID).Synchronisieren(false, false));

			fa = new Fertigungsauftrag(fa.ID);
			Assert.Equal("10 Drehen lang 25 10; 20 Drehen 10 10", Arbeitsgänge(fa));
			Assert.Equal(ag10, Position(fa, "10").ID);
		}

		/// <summary>
		/// Sub-order: T-9026's operation 10 takes sub-assembly T-9025 (1 per piece, made in-house
		/// only, certified), so the order of 10 made from T-9026 gets a sub-order of 11 (10 plus the
		/// operation's 10 % planned scrap) working T-9025's operation 10. Operation 20 is added to the
		/// sub-assembly in T-9026; synchronising the order with its sub-orders (each matching dialog
		/// confirmed) rebuilds the same sub-order with operations 10 and 20.
		/// </summary>
		[Fact]
		public void UnterauftragMitTechnologieSynchronisieren()
		{
			User u = Datenbank.User;
			PPS.Planung.Technologien.Technologie baugruppe = EigenTechnologie("T-9025", 10);
			Db.nonquery("UPDATE technologie SET eStatus=@s WHERE TechnologieID=@t", new Parameter("s", PPS.Enumerations.TechnologieStatus.Zertifiziert.ID), new Parameter("t", baugruppe.ID));
			PPS.Planung.Technologien.Technologie t = EigenTechnologie("T-9026", 10);
			PPS.Planung.Technologien.TechnologiePosition pos = t.Positioncollection[0];
			Assert.True(PPSPlanungTests.BaugruppeÜbernehmen(pos, baugruppe));
			pos.BaugruppenCollection[0].CanEinkauf = false;
			t.Positioncollection.UpdateSinglePosition(pos, false);
			Fertigungsauftrag fa = AuftragAusTechnologie(new PPS.Planung.Technologien.Technologie(t.ID));
			Fertigungsauftrag ua = (Fertigungsauftrag)Assert.Single(fa.UnterAufträge);
			Assert.Equal(FertigungsauftragArt.Unterauftrag, ua.Art);
			Assert.Equal("10 Drehen 10 11", Arbeitsgänge(ua));
			PPS.Planung.Technologien.Technologie zweite = EigenTechnologie("T-9027", 20);
			Db.nonquery("UPDATE techposition SET TechnologieID=@t WHERE TechnologieID=@z", new Parameter("t", pos.BaugruppenCollection[0].TechnologieID), new Parameter("z", zweite.ID));

			MitAntwort<FertigungsauftragSynchronisierenDlg>(System.Windows.Forms.DialogResult.OK, () => new Fertigungsauftrag(fa.ID).Synchronisieren(false, true));

			Assert.Equal(ua.ID, ((Fertigungsauftrag)Assert.Single(new Fertigungsauftrag(fa.ID).UnterAufträge)).ID);
			Assert.Equal("10 Drehen 10 11; 20 Drehen 10 11", Arbeitsgänge(new Fertigungsauftrag(ua.ID)));
		}

		/// <summary>
		/// Cancelled: the matching dialog cancelled ends the synchronisation with the user's
		/// abort; the working copy of the technology made for it is deleted again and the order
		/// keeps its technology and position.
		/// </summary>
		[Fact]
		public void SynchronisierenAbgebrochen()
		{
			User u = Datenbank.User;
			Fertigungsauftrag fa = AuftragAusTechnologie(EigenTechnologie("T-9023", 10));
			string technologien = Db.gettext("SELECT COUNT(*) FROM technologie");

			ApplicationException abbruch = Assert.Throws<ApplicationException>(() => MitAntwort<FertigungsauftragSynchronisierenDlg>(
				System.Windows.Forms.DialogResult.Cancel, () => new Fertigungsauftrag(fa.ID).Synchronisieren(false, false)));

			Assert.Equal(Fenvito.Globalization.Sprachtools.ABBRUCH_DURCH_BENUTZER, abbruch.Message);
			Assert.Equal(technologien, Db.gettext("SELECT COUNT(*) FROM technologie"));
			Fertigungsauftrag geladen = new Fertigungsauftrag(fa.ID);
			Assert.Equal(fa.Technologie.ID, geladen.Technologie.ID);
			Assert.Equal(Position(fa, "10").ID, Position(geladen, "10").ID);
		}

		/// <summary>
		/// Operation 20 of an order (technology with operations 10 and 20) is deleted: it is
		/// kept hidden; chosen in the restore dialog and restored as the order's list does it, the
		/// same position is back, visible, with its name, setup time and quantity, under the next
		/// free number (20).
		/// </summary>
		[Fact]
		public void GelöschtenArbeitsgangWiederherstellen()
		{
			User u = Datenbank.User;
			Fertigungsauftrag fa = AuftragAusTechnologie(EigenTechnologie("T-9022", 10, 20));
			int ag20 = Position(fa, "20").ID;
			Assert.True(fa.PositionLöschen(Position(fa, "20"), false));
			fa = new Fertigungsauftrag(fa.ID);
			Assert.Equal("10 Drehen 10 10", Arbeitsgänge(fa));

			using (ArbeitsgängeWiederherstellenDialog dlg = new ArbeitsgängeWiederherstellenDialog(fa))
			{
				System.Windows.Forms.ListView liste = (System.Windows.Forms.ListView)typeof(ArbeitsgängeWiederherstellenDialog)
					.GetField("zlv", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dlg);
				IntPtr handle = liste.Handle;
				liste.Items[0].Selected = true;
				dlg.DialogResult = System.Windows.Forms.DialogResult.OK;
				typeof(System.Windows.Forms.Form).GetMethod("OnClosing", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(dlg, new object[] { new System.ComponentModel.CancelEventArgs() });
				Assert.Equal("", fa.ArbeitsgangWiederherstellen((FertigungsauftragPosition)Assert.Single(dlg.Auswahl)));
			}
			fa.Save();

			fa = new Fertigungsauftrag(fa.ID);
			Assert.Equal("10 Drehen 10 10; 20 Fräsen 10 10", Arbeitsgänge(fa));
			Assert.Equal(ag20, Position(fa, "20").ID);
			Assert.Empty(fa.HauptPosition.VerdeckteUnterPositionen);
		}

		/// <summary>
		/// With material: operation 10 of an order of 10, whose operation takes 2 pieces of
		/// material M-9031 a run, is deleted and restored as the restore dialog chooses it: saved,
		/// the order loads with operation 10 and its material 10-10 of 22 pieces again.
		/// </summary>
		[Fact]
		public void GelöschtenArbeitsgangMitMaterialWiederherstellen()
		{
			User u = Datenbank.User;
			PPS.Planung.Technologien.Technologie t = EigenTechnologie("T-9031", 10);
			int material = Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", Db.InsertValues_ID("basisartikel", new Parameter("PPSEinheitID", 32))), new Parameter("aArtikelNummer", "M-9031"), new Parameter("aBez", "Blech"));
			PPS.Planung.Technologien.TechnologiePosition pos = t.Positioncollection[0];
			new PPS.Planung.Technologien.MaterialPosition(pos, material).MengeVar = new WertEinheit(2, Einheiten.GetEinheitByID(32));
			pos.MaterialCollection.Table.Update();
			Fertigungsauftrag fa = AuftragAusTechnologie(new PPS.Planung.Technologien.Technologie(t.ID));
			Assert.True(fa.PositionLöschen(Position(fa, "10"), false));
			fa = new Fertigungsauftrag(fa.ID);

			Assert.Equal("", fa.ArbeitsgangWiederherstellen((FertigungsauftragPosition)Assert.Single(fa.HauptPosition.VerdeckteUnterPositionen)));
			fa.Save();

			fa = new Fertigungsauftrag(fa.ID);
			Assert.Equal("10 Drehen 10 10", Arbeitsgänge(fa));
			Assert.Equal("Blech 22", Position(fa, "10-10").Bezeichnung + " " + Position(fa, "10-10").SollMenge.Wert.ToString("0"));
		}

		/// <summary>
		/// An operation edited in the order's list: operation 10 of an order of 10 (setup
		/// 10 min, 2 min per piece) has 25 min setup in the order's technology and is confirmed in
		/// the operation dialog; the order recalculates (NUR_POSITIONEN_SPEICHERN, no later save)
		/// and stores its planned setup 25 min, processing 20 min and target 10.
		/// </summary>
		[Fact]
		public void ArbeitsgangBearbeitenSpeichertSollwerte()
		{
			User u = Datenbank.User;
			PPS.Planung.Technologien.Technologie t = EigenTechnologie("T-9028", 10);
			Db.nonquery("UPDATE eigenleistung SET fpdurchlaufzeit=2, fpdurchlaufzeitWE=12 WHERE arbeitsgangID IN (SELECT KomponentID FROM techposition WHERE TechnologieID=@t)", new Parameter("t", t.ID));
			Db.nonquery("UPDATE techposition SET fpMengeVar=1 WHERE TechnologieID=@t", new Parameter("t", t.ID));
			Fertigungsauftrag fa = AuftragAusTechnologie(new PPS.Planung.Technologien.Technologie(t.ID));
			Db.nonquery("UPDATE eigenleistung SET fpruestzeit=25 WHERE arbeitsgangID IN (SELECT KomponentID FROM techposition WHERE TechnologieID=@t)", new Parameter("t", fa.Technologie.ID));
			fa = new Fertigungsauftrag(fa.ID);
			FertigungsauftragPosition ag = Position(fa, "10");

			// The dialog's supplied-material list reads the tenant's currency (the shipped euro).
			MitAntwort<PPS.Planung.Technologien.TechArbeitsgangAddDlg>(System.Windows.Forms.DialogResult.OK, () => fa.PositionBearbeiten(ag));

			Assert.Equal("25.0000 20.0000 10.0000", Db.gettext("SELECT CONCAT_WS(' ', fpRuestzeitSoll, fpSollZeit, fpSollMenge) FROM fertigungsauftragsposition WHERE PositionID=" + ag.ID));
		}

		/// <summary>
		/// The order's quantity changed: an order of 8 from a technology whose operation takes 2 min per piece
		/// and 2 pieces of material a run, recalculated for 12 and stored (POSITIONEN_UND_UA_SPEICHERN), stores the
		/// main position's target 12, the operation's 12 with 24 min processing and the material's 26 (2 × 12 + 2
		/// for the position's fixed run), as an order made for 12 has them.
		/// </summary>
		[Fact]
		public void AuftragsmengeÄndern()
		{
			User u = Datenbank.User;
			PPS.Planung.Technologien.Technologie t = EigenTechnologie("T-9029", 10);
			Db.nonquery("UPDATE eigenleistung SET fpdurchlaufzeit=2, fpdurchlaufzeitWE=12 WHERE arbeitsgangID IN (SELECT KomponentID FROM techposition WHERE TechnologieID=@t)", new Parameter("t", t.ID));
			int material = Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", Db.InsertValues_ID("basisartikel", new Parameter("PPSEinheitID", 32))), new Parameter("aArtikelNummer", "M-9029"), new Parameter("aBez", "Blech"));
			PPS.Planung.Technologien.TechnologiePosition pos = t.Positioncollection[0];
			new PPS.Planung.Technologien.MaterialPosition(pos, material).MengeVar = new WertEinheit(2, Einheiten.GetEinheitByID(32));
			pos.MaterialCollection.Table.Update();
			Fertigungsauftrag fa = AuftragAusTechnologie(new PPS.Planung.Technologien.Technologie(t.ID), 8m);

			fa.MengenVerrechnen(Fertigungsauftrag.POSITIONEN_UND_UA_SPEICHERN, new WertEinheit(12m, fa.Sollmenge.AktEinheit), fa.Zusatzmenge, fa.AusschussNachProduktionsmenge);

			Assert.Equal("12.0000; 10 12.0000 24.0000; 10-10 26.0000", Db.gettext("SELECT GROUP_CONCAT(CONCAT_WS(' ', NULLIF(aPositionsNummer, ''), fpSollMenge, IF(eTyp=@ag, fpSollZeit, NULL)) ORDER BY aPositionsNummer SEPARATOR '; ') FROM fertigungsauftragsposition WHERE AuftragID=" + fa.ID,
				new Parameter("ag", PPS.Planung.Technologien.PositionsTyp.Arbeitsgang.ID)));
		}

		/// <summary>
		/// An order holding a worker: an order from a technology whose operation has a
		/// machine (made in the machine window) and the worker of employee Kraft, Karl (saved with his PPS
		/// worker) as its resources loads, its positions 10-10 and 10-20 named by the machine's
		/// number and name and by Karl's personnel number and "Kraft, Karl".
		/// </summary>
		[Fact]
		public void AuftragMitArbeitskraftGeladen()
		{
			User u = Datenbank.User;
			PersonalModul.Personal karl = new PersonalModul.Personal { Name = "Kraft", Vorname = "Karl", PPSArbeitskraftAnlegen = true };
			karl.Save();
			PPS.Ressourcen.Maschine m = PPSRessourcenTests.MaschineImFenster("Drehbank 9032", null);
			PPS.Planung.Technologien.Technologie t = EigenTechnologie("T-9032", 10);
			PPSArbeitsgangTests.RessourceZuordnen(t.Positioncollection[0].Arbeitsgang, m);
			PPSArbeitsgangTests.RessourceZuordnen(t.Positioncollection[0].Arbeitsgang, new PPS.Ressourcen.Arbeitskraft("P" + karl.Nummer));

			Fertigungsauftrag fa = AuftragAusTechnologie(new PPS.Planung.Technologien.Technologie(t.ID));

			Assert.Equal(m.Nummer + " Drehbank 9032", Position(fa, "10-10").KomponentenNummer + " " + Position(fa, "10-10").Bezeichnung);
			Assert.Equal(karl.Nummer + " Kraft, Karl", Position(fa, "10-20").KomponentenNummer + " " + Position(fa, "10-20").Bezeichnung);
			// The tenant holds at most 100 technologies (the demo limit), and the suite's other tests keep nearly as many.
			fa.Delete();
			t.Delete();
		}
	}
}
