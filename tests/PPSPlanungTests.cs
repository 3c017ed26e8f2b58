using System;
using System.Linq;
using Benutzerverwaltung;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Planung.Technologien.Kalkulation2;
using PPS.Planung.Technologien.Kalkulation2.Datenklassen;
using WindowsControlLibrary.SpecialControls;
using PPS.Planung.Technologien.Kalkulation2.Collections;
using PPS.Planung.Technologien.Kalkulation2.Dialogsteuerung;
using PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente;
using WindowsControlLibrary;
using System.Windows.Forms;
using Xunit;

namespace Fenvito.Tests
{
	public class PPSPlanungTests
	{
		/// <summary>
		/// A new operation with 10 min setup and no resource saves with the hint
		/// "times but no resources": Flags = saved (1) | KEINERESSOURCEN (64); reloaded by its number it has the same setup time.
		/// </summary>
		[Fact]
		public void ArbeitsgangSpeichernMitHinweis()
		{
			User user = Datenbank.User;
			Arbeitsgang ag = new Arbeitsgang();
			ag.Nummer = "AG-10";
			ag.Bezeichnung = "Drehen";
			ag.CanEigen = true;
			ag.Eigenleistung.Zeitobjekt.TA = new WertEinheit(10, Einheiten.GetEinheitByID((int)EEinheitenID.Minuten));
			ag.Eigenleistung.Modified = true;

			ArbeitsgangNotValidException hinweis = ag.Save(true);

			Assert.NotNull(hinweis);
			Assert.Equal(1 | Arbeitsgang.KEINERESSOURCEN, hinweis.Flags);
			Arbeitsgang geladen = new Arbeitsgang("AG-10");
			Assert.Equal(10M, geladen.Eigenleistung.Zeitobjekt.TA.Wert);
		}

		/// <summary>
		/// The master operation of T-150's position 10 is used in T-150 at position 10 only; the technology's copy for
		/// a production order is filtered out.
		/// </summary>
		[Fact]
		public void ArbeitsgangVerwendung()
		{
			User user = Datenbank.User;
			Technologie kopie = NeueTechnologie("T-150", 10, 10).CopyForAuftrag();
			user.Datenbankverbindung.InsertValues_ID("fertigungsauftrag", new Parameter("TechnologieID", kopie.ID));
			Arbeitsgang stamm = new Arbeitsgang("T-150/10");

			System.Collections.ArrayList einträge = (System.Collections.ArrayList)typeof(Arbeitsgang).GetMethod("VerwendetInTechnologieEntries",
				System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(stamm, null);

			object eintrag = Assert.Single(einträge);
			string[] zeile = (string[])eintrag.GetType().GetMethod("ToStringArray", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(eintrag, null);
			Assert.Equal("T-150", zeile[0]);
			Assert.Equal("10", zeile[2]);
		}

		/// <summary>
		/// The master operation of T-160's position 10 gets 15 min setup instead of 10 (and a new name); synchronising the position
		/// gives it a fresh copy with 15 min and deletes the old copy.
		/// </summary>
		[Fact]
		public void TechnologieSynchronisieren()
		{
			User user = Datenbank.User;
			Technologie t = NeueTechnologie("T-160", 10, 10);
			TechnologiePosition pos = t.Positioncollection[0];
			int alteKopie = pos.KomponentID;
			Arbeitsgang stamm = new Arbeitsgang("T-160/10");
			stamm.Eigenleistung.Zeitobjekt.TA = new WertEinheit(15, Minute());
			stamm.Eigenleistung.Modified = true;
			stamm.Bezeichnung = "Drehen lang";
			stamm.AGHash = Arbeitsgang.GetHashCodeAG(stamm);
			stamm.Save(true);

			t.KomplettSynchronisation(new[] { pos.ID });

			Assert.Equal(15M, new Technologie("T-160").Positioncollection[0].Arbeitsgang.Eigenleistung.Zeitobjekt.TA.Wert);
			Assert.Equal("0", user.Datenbankverbindung.gettext("SELECT COUNT(*) FROM arbeitsgang WHERE ArbeitsgangID=" + alteKopie));
		}

		/// <summary>
		/// Scrap added (10 + 2, +5 % → 12.6, up to 13) and taken off ((10 - 2) × 0.95 = 7.6, down to 7; never
		/// below 0); an operation's target for lot 100, quantity 200, 3 needed per 2 processed plus 1 fixed: 2 × 1.5 + 1 = 4.
		/// </summary>
		[Fact]
		public void Mengenverrechnung()
		{
			Assert.Equal(13M, MengenVerrechner.CalcSollMenge(10, 2, 5));
			Assert.Equal(7M, MengenVerrechner.CalcRestMenge(10, 2, 5));
			Assert.Equal(0M, MengenVerrechner.CalcRestMenge(10, 12, 0));
			Einheit stück = new Einheit("Stück", EinheitKategorie.Menge, 1);
			Assert.Equal(4M, MengenVerrechner.ArbeitsgangSollMengeBerechnen(new WertEinheit(100, stück), new WertEinheit(200, stück),
				new WertEinheit(2, stück), new WertEinheit(3, stück), 1, new WertEinheit(0, stück), 0, true));
		}

		/// <summary>
		/// Quantity breaks from 10 in steps of 10 up to 50 are 10, 20, 30, 40, 50 (steps 1..5); in steps of 15
		/// they stop below the maximum, as the template's break generator does: 10, 25, 40.
		/// </summary>
		[Fact]
		public void MengenstaffelnErzeugen()
		{
			Schrittweitencollection staffeln = new Schrittweitencollection();
			staffeln.CollectionFüllen(10, 10, 50);
			Assert.Equal(new[] { 10M, 20M, 30M, 40M, 50M }, Mengen(staffeln));
			Assert.Equal(5M, staffeln[4].Schritt);
			staffeln.CollectionFüllen(10, 15, 50);
			Assert.Equal(new[] { 10M, 25M, 40M }, Mengen(staffeln));
		}

		private static decimal[] Mengen(Schrittweitencollection staffeln)
		{
			System.Collections.Generic.List<decimal> mengen = new System.Collections.Generic.List<decimal>();
			foreach (Staffelmenge sm in staffeln)
				mengen.Add(sm.Menge);
			return mengen.ToArray();
		}

		/// <summary>
		/// Multi-stage full-cost surcharge calculation: material 200 at 15 %, labour 100 at 50 %, administration
		/// 10 %, sales 5 % → material 230, production 150, manufacturing cost 380, + 38 + 19 → cost price 437.
		/// </summary>
		[Fact]
		public void MehrstufigeZuschlagskalkulation()
		{
			AG_mit_Technologiedaten ag = new AG_mit_Technologiedaten();
			ag.MaterialCollectionProAG = new MaterialCollectionProAG();
			ag.MaterialCollectionProAG.Add(new MaterialDaten { DecBetrag = 200 });
			ag.FertigungsCollectionProAG = new FertigungsCollectionProAG();
			ag.FertigungsCollectionProAG.Add(new FertigungsDaten { Lohn = new WertEinheit(100, null) });
			ag.LohnPoolCollectionProAG = new LohnPoolCollectionProAG();
			MehrstufigeZuschlagskalkulationVK kalk = new MehrstufigeZuschlagskalkulationVK();
			kalk.Technologiegrößen = new Technologiegrößen();
			kalk.Technologiegrößen.Add(ag);
			kalk.Materialgemeinkostenzuschlagssatz = 15;
			kalk.Fertigungsgemeinkostenzuschlagssatz = 50;
			kalk.Verwaltungsgemeinkostenzuschlagssatz = 10;
			kalk.Vertriebsgemeinkostenzuschlagssatz = 5;

			kalk.Kalkulieren();

			Assert.Equal(230M, kalk.Materialkosten);
			Assert.Equal(150M, kalk.Fertigungskosten);
			Assert.Equal(380M, kalk.Herstellkosten);
			Assert.Equal(437M, kalk.Selbstkosten);
		}
	

		/// <summary>
		/// A new technology "T-100" with lot size 10 pieces and two positions (10, 20) gives one technologie row in
		/// version 1 and two techposition rows; loaded by its number it has both positions.
		/// </summary>
		[Fact]
		public void TechnologieAnlegen()
		{
			User user = Datenbank.User;
			Technologie t = NeueTechnologie("T-100", 10, 10, 20);

			Assert.Equal("1", user.Datenbankverbindung.gettext("SELECT Version FROM technologie WHERE aTechnologienummer='T-100'"));
			Assert.Equal("2", user.Datenbankverbindung.gettext("SELECT COUNT(*) FROM techposition WHERE TechnologieID=" + t.ID));
			Assert.Equal(2, new Technologie("T-100").Positioncollection.Count);
		}

		/// <summary>An archived technology loaded by its ID and saved again stays archived.</summary>
		[Fact]
		public void ArchivierteTechnologieSpeichern()
		{
			User user = Datenbank.User;
			Technologie t = NeueTechnologie("T-103", 10, 10);
			t.QueryEditmode();
			t.IstArchiviert = true;
			t.Save();

			Technologie geladen = new Technologie(t.ID);
			geladen.QueryEditmode();
			geladen.Save();

			Assert.Equal("1", user.Datenbankverbindung.gettext("SELECT COUNT(*) FROM technologie WHERE bArchiv=1 AND TechnologieID=" + t.ID));
		}

		/// <summary>A valid-until date set on a technology without a valid-from date is stored with it.</summary>
		[Fact]
		public void TechnologieGültigBisOhneGültigAb()
		{
			User user = Datenbank.User;
			Technologie t = NeueTechnologie("T-104", 10, 10);
			t.QueryEditmode();
			t.GültigBis = new FenvitoDate(new DateTime(2027, 6, 30));
			t.Save();

			Assert.Equal("2027-06-30", user.Datenbankverbindung.gettext("SELECT DATE_FORMAT(dateGueltigBis, '%Y-%m-%d') FROM technologie WHERE TechnologieID=" + t.ID));
		}

		/// <summary>The rule: a second master technology under a number already taken (T-102) is refused with the message naming it, and is not stored.</summary>
		[Fact]
		public void TechnologieNummerVergeben()
		{
			User user = Datenbank.User;
			NeueTechnologie("T-102", 10, 10);
			Technologie zweite = new Technologie(false);
			zweite.TechnologieNummer = "T-102";
			zweite.Bearbeiter = User.Current;
			zweite.Losgröße = new WertEinheit(10, Einheiten.GetEinheitByID(32));

			ApplicationException ex = Assert.Throws<ApplicationException>(() => zweite.Save());

			Assert.Contains("Es existiert bereits eine Technologie bzw. ein Warenartikel mit der Nummer 'T-102'", ex.Message);
			Assert.Equal("1", user.Datenbankverbindung.gettext("SELECT COUNT(*) FROM technologie WHERE aTechnologienummer='T-102'"));
		}

		/// <summary>
		/// T-100 copied as T-101 gives a new master technology with both positions; its number now exists.
		/// </summary>
		[Fact]
		public void TechnologieKopieren()
		{
			User user = Datenbank.User;
			Technologie t = NeueTechnologie("T-110", 10, 10, 20);

			Technologie kopie = t.Copy("T-111");

			Assert.True(Technologie.ExistsTechNummer("T-111"));
			Assert.NotEqual(t.ID, kopie.ID);
			Assert.Equal("2", user.Datenbankverbindung.gettext("SELECT COUNT(*) FROM techposition p JOIN technologie t ON t.TechnologieID=p.TechnologieID WHERE t.aTechnologienummer='T-111' AND t.KopieNummer=0"));
		}

		/// <summary>
		/// An unused technology is deleted with its position and the position's material; a master that still
		/// has a copy (for an order) is refused.
		/// </summary>
		[Fact]
		public void TechnologieLöschen()
		{
			User user = Datenbank.User;
			Technologie frei = NeueTechnologie("T-120", 10, 10);
			int id = frei.ID;
			int variante = user.Datenbankverbindung.InsertValues_ID("varianten", new Parameter("aArtikelNummer", "M-120"), new Parameter("aBez", "Blech"));
			TechnologiePosition pos = frei.Positioncollection[0];
			new MaterialPosition(pos, variante).MengeVar = new WertEinheit(1, Einheiten.GetEinheitByID(32));
			pos.MaterialCollection.Table.Update();
			frei.Delete();
			Assert.Equal("0 0 0", user.Datenbankverbindung.gettext("SELECT CONCAT_WS(' ', (SELECT COUNT(*) FROM technologie WHERE TechnologieID=@t), "
				+ "(SELECT COUNT(*) FROM techposition WHERE TechnologieID=@t), (SELECT COUNT(*) FROM techposmatzuordnung WHERE TechPosID=@p))", new Parameter("t", id), new Parameter("p", pos.PosID)));

			Technologie stamm = NeueTechnologie("T-121", 10, 10);
			stamm.CopyForAuftrag();
			ApplicationException ex = Assert.Throws<ApplicationException>(() => stamm.Delete());
			Assert.Contains("noch als Baugruppe oder in einem Fertigungsauftrag verwendet", ex.Message);
		}

		/// <summary>
		/// The area "Prüfen" of the logged-in user on a technology is stored with it (one row), and the user's
		/// overview of unfinished areas lists the technology.
		/// </summary>
		[Fact]
		public void Verantwortungsbereich()
		{
			User user = Datenbank.User;
			Technologie t = NeueTechnologie("T-130", 10, 10);
			t.VerantwortBereiche.Add(new VerantwortungsBereich("Prüfen", user, null, StatusVerantwortungsBereich.Unfertig, t.ID));

			t.VerantwortBereiche.UpdateDB(t.ID);

			Assert.Equal("1", user.Datenbankverbindung.gettext("SELECT COUNT(*) FROM verantwortungsbereich WHERE TechnologieID=" + t.ID));
			Assert.Contains(VerantwortBereicheÜbersicht.getVerantwortungsbereichÜbersicht(user).ToArray(),
				z => ((VerantwortBereicheÜbersicht)z).TechnologieNummer == "T-130");
		}

		/// <summary>
		/// The overview of open responsibility areas (a licensed form, built as its constructor builds it) lists T-132,
		/// created on 6.1.2020 and saved again today with the user's area "Prüfen", with today under "letzte Änderung".
		/// </summary>
		[Fact]
		public void VerantwortungsbereichÜbersichtLetzteÄnderung()
		{
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			Type typ = typeof(VerantwortungsBereichÜbersichtFormular);
			User user = Datenbank.User;
			Technologie t = NeueTechnologie("T-132", 10);
			user.Datenbankverbindung.nonquery("UPDATE technologie SET dateAngelegtAm='2020-01-06' WHERE TechnologieID=" + t.ID);
			t = new Technologie(t.ID);
			t.QueryEditmode();
			t.VerantwortBereiche.Add(new VerantwortungsBereich("Prüfen", user, null, StatusVerantwortungsBereich.Unfertig, t.ID));
			t.Save();
			t.LeaveEditmode();
			try
			{
				using (VerantwortungsBereichÜbersichtFormular f = PPSRessourcenTests.Fenster<VerantwortungsBereichÜbersichtFormular>())
				{
					typ.GetMethod("InitializeComponent", alle).Invoke(f, null);
					typ.GetMethod("Initialize", alle).Invoke(f, null);
					// its row, as Init fills the list with the overview's rows (other tests leave areas of deleted technologies)
					typ.GetMethod("AddListViewItem", alle).Invoke(f, new object[] { VerantwortBereicheÜbersicht.getVerantwortungsbereichÜbersicht(null).Cast<VerantwortBereicheÜbersicht>().Single(z => z.TechnologieID == t.ID) });
					ListView liste = (ListView)typ.GetField("lvVerantwortBereiche", alle).GetValue(f);
					ListViewItem zeile = liste.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == t.ID);
					Assert.Equal(DateTime.Today.ToString("dd.MM.yyyy"), zeile.SubItems[((ColumnHeader)typ.GetField("chletzteAenderung", alle).GetValue(f)).Index].Text);
				}
			}
			finally
			{
				// The tenant holds at most 100 technologies.
				new Technologie(t.ID).Delete();
			}
		}

		/// <summary>
		/// On the technology's responsibility tab (its panel TechVerantwortungBereich on the
		/// technology's areas): Neu, in the dialog the Bearbeiter list offers the tenant's users from
		/// the start, the logged-in user picked, "Zeichnung pruefen" typed, OK; saved with the
		/// technology: the area names the user as Bearbeiter and the user's overview lists it.
		/// </summary>
		[Fact]
		public void VerantwortungsbereichImFenster()
		{
			User user = Datenbank.User;
			Technologie t = NeueTechnologie("T-131", 10, 10);
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			string[] angeboten = null;
			using (Form f = new Form())
			{
				TechVerantwortungBereich reiter = new TechVerantwortungBereich();
				f.Controls.Add(reiter);
				f.Show();
				reiter.InitTechnologie(t.VerantwortBereiche);
				Assert.Null(FenvitoTests.Hinweis(() => FenvitoTests.MitAntwort(d => d is TechVerantwortungsBereichAddDialog, d =>
				{
					Func<string, object> feld = name => typeof(TechVerantwortungsBereichAddDialog).GetField(name, alle).GetValue(d);
					// a dialog still open after its OK (refused) is cancelled
					if (angeboten != null)
					{
						((Button)typeof(FenvitoDialog).GetField("buAbbrechen", alle).GetValue(d)).PerformClick();
						return;
					}
					ComboBox bearbeiter = (ComboBox)typeof(UserPicker).GetField("cob", alle).GetValue(feld("ucUser"));
					angeboten = bearbeiter.Items.Cast<object>().Select(i => i.ToString()).ToArray();
					bearbeiter.SelectedIndex = Array.IndexOf(angeboten, user.Username);
					((Control)feld("tbTätigkeit")).Text = "Zeichnung pruefen";
					((Button)typeof(FenvitoDialog).GetField("buOK", alle).GetValue(d)).PerformClick();
				}, ((EditableListView)typeof(TechVerantwortungBereich).GetField("lvBereichszuweisung", alle).GetValue(reiter)).MiNeu.PerformClick)));
			}
			t.VerantwortBereiche.UpdateDB(t.ID);

			Assert.Contains(user.Username, angeboten);
			Assert.Equal(user.ID.ToString(), user.Datenbankverbindung.gettext("SELECT BearbeiterID FROM verantwortungsbereich WHERE TechnologieID=" + t.ID));
			Assert.Contains(VerantwortBereicheÜbersicht.getVerantwortungsbereichÜbersicht(user).ToArray(),
				z => ((VerantwortBereicheÜbersicht)z).TechnologieNummer == "T-131");
			// The tenant holds at most 100 technologies.
			new Technologie(t.ID).Delete();
		}

		/// <summary>
		/// A price request of purchase order line 5 for technology position 77 is listed for the position once, with
		/// the supplier and price of the line; asking again adds none.
		/// </summary>
		[Fact]
		public void FremdleistungPreisanfrage()
		{
			User user = Datenbank.User;
			DB_Connection db = user.Datenbankverbindung;
			int lieferant = db.InsertValues_ID("kunden", new Parameter("aFirm1", "Härterei Nord"));
			int faktor = db.InsertValues_ID("einkauffaktor", new Parameter("aEKEinheit", "Stk"));
			int bestellung = db.InsertValues_ID("einkaufbeleg", new Parameter("GeschaeftspartnerID", lieferant), new Parameter("BelegNummer", 4711));
			int zeile = db.InsertValues_ID("bestellungartikelpositionen", new Parameter("BestellungID", bestellung), new Parameter("EKFaktorID", faktor),
				new Parameter("fpMenge", 10), new Parameter("fpEinzelpreis", 2.5M), new Parameter("fpGesamtpreis", 25), new Parameter("aBez1", "Härten"),
				new Parameter("dateLieferfrist", new System.DateTime(2026, 12, 20)));

			PPS.Planung.Technologien.FremdleistungPreisanfrage.CreateFremdleistungPreisanfrage(zeile, 77);
			PPS.Planung.Technologien.FremdleistungPreisanfrage.CreateFremdleistungPreisanfrage(zeile, 77);

			System.Collections.ArrayList anfragen = PPS.Planung.Technologien.FremdleistungPreisanfrage.GetFremdleistungPreisanfragen(77);
			Assert.Single(anfragen);
			PPS.Planung.Technologien.FremdleistungPreisanfrage anfrage = (PPS.Planung.Technologien.FremdleistungPreisanfrage)anfragen[0];
			Assert.Equal("Härterei Nord", anfrage.LieferantBezeichnung);
			Assert.Equal(2.5M, anfrage.Einzelpreis);
			Assert.Equal(4711, anfrage.BelegNummer);
		}

		/// <summary>
		/// A price request of an order line without a purchase unit (not listed, as Load joins it) for technology
		/// position 78 is stored once; asking again adds none.
		/// </summary>
		[Fact]
		public void FremdleistungPreisanfrageOhneEinkaufsfaktor()
		{
			DB_Connection db = Datenbank.User.Datenbankverbindung;
			int bestellung = db.InsertValues_ID("einkaufbeleg", new Parameter("GeschaeftspartnerID", db.InsertValues_ID("kunden", new Parameter("aFirm1", "Beizerei Süd"))), new Parameter("BelegNummer", 4712));
			int zeile = db.InsertValues_ID("bestellungartikelpositionen", new Parameter("BestellungID", bestellung), new Parameter("fpMenge", 5), new Parameter("aBez1", "Beizen"));

			PPS.Planung.Technologien.FremdleistungPreisanfrage.CreateFremdleistungPreisanfrage(zeile, 78);
			PPS.Planung.Technologien.FremdleistungPreisanfrage.CreateFremdleistungPreisanfrage(zeile, 78);

			Assert.Equal("1", db.gettext("SELECT COUNT(*) FROM fremdleistungpreisanfrage WHERE techposid = 78"));
		}

		/// <summary>
		/// The correction list (a licensed form; its query driven as the form's list does) names the position of T-190
		/// whose outsourcing carries the technology's own number: "Fräsen (Position 20)"; position 10, outsourced as X-190, is not listed.
		/// </summary>
		[Fact]
		public void FremdleistungenKorrekturliste()
		{
			User user = Datenbank.User;
			Technologie t = NeueTechnologie("T-190", 10, 10, 20);
			user.Datenbankverbindung.InsertValues("fremdleistungtechposzuo", new Parameter("techPosID", t.Positioncollection[0].PosID), new Parameter("aArtikelNummer", "X-190"));
			user.Datenbankverbindung.InsertValues("fremdleistungtechposzuo", new Parameter("techPosID", t.Positioncollection[1].PosID), new Parameter("aArtikelNummer", "T-190"));
			Func<int, IDataReaderEx> query = (Func<int, IDataReaderEx>)Delegate.CreateDelegate(typeof(Func<int, IDataReaderEx>), null,
				typeof(FremdleistungenkorrekturDialog).GetMethod("Query", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));

			System.Collections.Generic.List<string> zeilen = new System.Collections.Generic.List<string>();
			using (IDataReaderEx reader = query(0))
				while (reader.Read())
					if (reader.GetInt32("technologieid") == t.ID)
						zeilen.Add(reader.GetNullsafeString("aartikelnummer") + " " + reader.GetNullsafeString("abezeichnung") + " (Position " + reader.GetNullsafeInt("posnummer") + ") " + reader.GetInt32("kopienummer"));

			Assert.Equal(new[] { "T-190 Fräsen (Position 20) 0" }, zeilen);
		}

		/// <summary>
		/// T-310 calculated for 10, 50 and 100 pieces (30, 110, 210): the graph's cost curve runs through 3, 2.2 and 2.1 a
		/// piece; the large view lists the three breaks with these piece costs and shows the first break's one operation at 3 a piece.
		/// </summary>
		[Fact]
		public void KalkulationGrafikUndGrossansicht()
		{
			User user = Datenbank.User;
			Kalkulation kalk = NeueKalkulation("T-310");
			foreach (decimal menge in new[] { 10M, 50M, 100M })
			{
				KalkMengenStaffel staffel = new KalkMengenStaffel(kalk.KalkulationCollection, kalk);
				staffel.MengeAb = new WertEinheit(menge, Einheiten.GetEinheitByID(32));
				Kalkulator.KalkulierenOptional(staffel, kalk, false, null, new System.Text.StringBuilder(), false);
			}
			kalk = new Kalkulation(kalk.ID);
			System.Reflection.BindingFlags privat = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;

			using (GrafikAuswertungDialog grafik = new GrafikAuswertungDialog(kalk))
			{
				object fläche = typeof(PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationGrafikAuswertung).GetField("ucGrafik", privat)
					.GetValue(typeof(GrafikAuswertungDialog).GetField("ucGrafik", privat).GetValue(grafik));
				NPlot.LinePlot kurve = (NPlot.LinePlot)((System.Collections.ArrayList)fläche.GetType().GetField("drawables", privat).GetValue(fläche))[1];
				Assert.Equal(new[] { 10M, 50M, 100M }, (decimal[])kurve.AbscissaData);
				Assert.Equal(new[] { 3M, 2.2M, 2.1M }, (decimal[])kurve.OrdinateData);
			}
			using (KalkulationGrossAnsichtDialog ansicht = new KalkulationGrossAnsichtDialog(kalk))
			{
				ListView staffeln = ((PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationStaffelErgebnisControl)typeof(KalkulationGrossAnsichtDialog).GetField("ucKalkStaffelErgebnis", privat).GetValue(ansicht)).ActiveListView;
				Assert.Equal(3, staffeln.Items.Count);
				Assert.Equal(new[] { 3M, 2.2M, 2.1M }, new[] { Zahl(staffeln.Items[0].SubItems[6].Text), Zahl(staffeln.Items[1].SubItems[6].Text), Zahl(staffeln.Items[2].SubItems[6].Text) });
				// The first break's selection takes effect once the list has its window (as when the dialog is shown).
				Assert.NotEqual(IntPtr.Zero, staffeln.Handle);
				TreeListView detail = ((PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationErgebnisControl)typeof(KalkulationGrossAnsichtDialog).GetField("ucKalkulationErgebnis", privat).GetValue(ansicht)).TreeListView;
				Assert.Equal(1, detail.Items.Count);
				Assert.StartsWith(3M.ToString("n2"), detail.Items[0].SubItems[7].Text);
			}
		}

		private static decimal Zahl(string text)
		{
			return decimal.Parse(text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Without the extended feature (no licence here) a technology's transfer text is the names of its positions'
		/// operations, one a line.
		/// </summary>
		[Fact]
		public void TechnologieÜberführen()
		{
			User user = Datenbank.User;
			Technologie t = NeueTechnologie("T-140", 10, 10, 20);

			Assert.Equal("Drehen\nFräsen\n", new Technologie("T-140").Überführen());
		}

		/// <summary>
		/// Printing a technology with the position option hands the report one line a position, numbered 10, 20 under
		/// no prefix, with its operation's name (the print itself ends at the report kernel's host check, after the data).
		/// </summary>
		[Fact]
		public void TechnologieDrucken()
		{
			User user = Datenbank.User;
			Technologie t = NeueTechnologie("T-170", 10, 10, 20);
			t.Druckoptionen = (int)PPS.Planung.Technologien.Druckoptionen.TechPrintOptions.TechPosition;
			PPS.Planung.Technologien.Druckoptionen.TechnologieDataSet daten = new PPS.Planung.Technologien.Druckoptionen.TechnologieDataSet();

			typeof(TechnologieDruck).GetMethod("TechDrucken", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
				.Invoke(null, new object[] { t, "", daten });

			Assert.Equal(2, daten.TechnologiePosition.Rows.Count);
			Assert.Equal("10", daten.TechnologiePosition[0].PositionsNummer);
			Assert.Equal("Drehen", daten.TechnologiePosition[0].Bezeichnung);
			Assert.Equal("20", daten.TechnologiePosition[1].PositionsNummer);
			Assert.Equal("Fräsen", daten.TechnologiePosition[1].Bezeichnung);
		}

		/// <summary>
		/// The quantity list of a technology for 10 pieces, whose two positions each take 2 pieces of the same
		/// article per piece, shows that article once below the technology, with the summed quantity 40 (20 + 20).
		/// </summary>
		[Fact]
		public void TechnologieMengenstückliste()
		{
			User user = Datenbank.User;
			Technologie t = NeueTechnologie("T-180", 10, 10, 20);
			user.Datenbankverbindung.nonquery("INSERT INTO basisartikel () VALUES (); INSERT INTO varianten (aArtikelNummer, aBez, BasisArtikelID) VALUES ('M-180', 'Blech', LAST_INSERT_ID())");
			int variante = System.Convert.ToInt32(user.Datenbankverbindung.gettext("SELECT VariantenID FROM varianten WHERE aArtikelNummer='M-180'"));
			foreach (TechnologiePosition pos in t.Positioncollection)
			{
				new MaterialPosition(pos, variante).MengeVar = new WertEinheit(2, Einheiten.GetEinheitByID(32));
				pos.MaterialCollection.Table.Update();
			}

			MengenAuswertControl ansicht = new MengenAuswertControl();
			ansicht.InitAuswahl(new Technologie("T-180"), new WertEinheit(10, Einheiten.GetEinheitByID(32)), null, PPS.Enumerations.MengenAuswertArt.MengenStückliste);

			PPSComponentTreeView liste = (PPSComponentTreeView)typeof(MengenAuswertControl).GetField("tlvAnsicht", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ansicht);
			Assert.Equal(1, liste.Items.Count);
			Assert.Equal(1, liste.Items[0].Items.Count);
			ListViewItem zeile = liste.Items[0].Items[0];
			Assert.Equal("M-180", zeile.SubItems[1].Text);
			Assert.StartsWith("40", zeile.SubItems[8].Text);
		}

		/// <summary>
		/// A sub-assembly is added to a technology position through the position's sub-assembly dialog (T-221 into
		/// T-220's position 10); the same technology is refused a second time for that position.
		/// </summary>
		[Fact]
		public void BaugruppeZuordnen()
		{
			User user = Datenbank.User;
			Technologie t = NeueTechnologie("T-220", 10, 10);
			Technologie baugruppe = NeueTechnologie("T-221", 1, 10);
			TechnologiePosition pos = t.Positioncollection[0];

			Assert.True(BaugruppeÜbernehmen(pos, baugruppe));
			Assert.Equal(1, pos.BaugruppenCollection.Count);
			bool übernommen = true;
			Assert.Equal("Die Technologie ist dieser Position bereits als Baugruppe zugeordnet.", FenvitoTests.Hinweis(() => übernommen = BaugruppeÜbernehmen(pos, baugruppe)));
			Assert.False(übernommen);
			Assert.Equal(1, pos.BaugruppenCollection.Count);
		}

		/// <summary>Chooses the technology in a new sub-assembly dialog of the position and confirms it (as OK does).</summary>
		internal static bool BaugruppeÜbernehmen(TechnologiePosition pos, Technologie technologie)
		{
			System.Reflection.BindingFlags privat = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			using (TechBaugruppenDialog dialog = new TechBaugruppenDialog(pos, new System.Collections.Hashtable()))
			{
				((TechnologiePicker)typeof(TechBaugruppenDialog).GetField("ucTechnologie", privat).GetValue(dialog)).Technologie = technologie;
				return (bool)typeof(TechBaugruppenDialog).GetMethod("Übernehmen", privat).Invoke(dialog, null);
			}
		}

		/// <summary>
		/// The position dialog of T-230's position 10 shows the position's sub-assembly T-231 in its technology tree,
		/// below the row for a new one. A material without an article added with "Neu" in its material list
		/// (its name typed in AGMaterialDialog, OK), then double-clicked, opens with its name in the dialog.
		/// </summary>
		[Fact]
		public void PositionsdialogBaugruppe()
		{
			User user = Datenbank.User;
			Technologie t = NeueTechnologie("T-230", 10, 10);
			TechnologiePosition pos = t.Positioncollection[0];
			BaugruppeÜbernehmen(pos, NeueTechnologie("T-231", 1, 10));
			// The dialog's supplied-material list reads the tenant's currency (the shipped euro).
			try
			{
				using (TechArbeitsgangAddDlg dialog = new TechArbeitsgangAddDlg(t, pos))
				{
					TreeListView baum = (TreeListView)typeof(TechArbeitsgangAddDlg).GetField("lvTechnologieZuordnung", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dialog);
					Assert.Equal(2, baum.Items.Count);
					Assert.Equal("T-231", ((BaugruppenPosition)baum.Items[1].Tag).Technologie.TechnologieNummer);
					dialog.Show();
					EditableListView liste = (EditableListView)typeof(TechArbeitsgangAddDlg).GetField("lvMaterialZuordnung", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dialog);
					System.Func<Form, TextBox> name = d => (TextBox)typeof(AGMaterialDialog).GetField("tbBezeichnung", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(d);
					FenvitoTests.MitAntwort(d => d is AGMaterialDialog, d => { name(d).Text = "Schmierfett"; ((Button)d.AcceptButton).PerformClick(); }, liste.MiNeu.PerformClick);
					string gezeigt = null;
					FenvitoTests.MitAntwort(d => d is AGMaterialDialog, d => { gezeigt = name(d).Text; d.DialogResult = DialogResult.Cancel; },
						() => PPSRessourcenTests.Doppelklick(liste, liste.Items.Cast<ListViewItem>().Single(i => i.Tag is MaterialPosition).Index));
					Assert.Equal("Schmierfett", gezeigt);
				}
			}
			finally
			{
				Technologie.CacheDataFromDB_StammtechnologieID = false;
			}
		}

		/// <summary>
		/// The position dialog of T-240's position 10, whose material is article M-240, opens
		/// and lists the material; the position takes over the article's lead time as the list is filled.
		/// </summary>
		[Fact]
		public void PositionsdialogMitArtikelmaterial()
		{
			DB_Connection db = Datenbank.User.Datenbankverbindung;
			Technologie t = NeueTechnologie("T-240", 10, 10);
			TechnologiePosition pos = t.Positioncollection[0];
			int material = db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", db.InsertValues_ID("basisartikel", new Parameter("PPSEinheitID", 32))), new Parameter("aArtikelNummer", "M-240"), new Parameter("aBez", "Blech"));
			new MaterialPosition(pos, material).MengeVar = new WertEinheit(1, Einheiten.GetEinheitByID(32));
			pos.MaterialCollection.Table.Update();
			try
			{
				using (TechArbeitsgangAddDlg dialog = new TechArbeitsgangAddDlg(t, pos))
				{
					EditableListView liste = (EditableListView)typeof(TechArbeitsgangAddDlg).GetField("lvMaterialZuordnung", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dialog);
					Assert.Equal("M-240", ((MaterialPosition)Assert.Single(liste.Items.Cast<ListViewItem>(), i => i.Tag is MaterialPosition).Tag).PrintNummer);
				}
			}
			finally
			{
				Technologie.CacheDataFromDB_StammtechnologieID = false;
				// The tenant holds at most 100 technologies (the demo limit), and the suite's other tests keep nearly as many.
				t.Delete();
			}
		}

		/// <summary>
		/// The position dialog of T-241's position 10, whose material is article M-241 (Blech): the material
		/// double-clicked, article M-242 (Rohr) picked in AGMaterialDialog and OK: the list names the material Rohr.
		/// </summary>
		[Fact]
		public void PositionsdialogMaterialArtikelGewechselt()
		{
			DB_Connection db = Datenbank.User.Datenbankverbindung;
			Technologie t = NeueTechnologie("T-241", 10, 10);
			TechnologiePosition pos = t.Positioncollection[0];
			int blech = db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", db.InsertValues_ID("basisartikel", new Parameter("PPSEinheitID", 32))), new Parameter("aArtikelNummer", "M-241"), new Parameter("aBez", "Blech"));
			int rohr = db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", db.InsertValues_ID("basisartikel", new Parameter("PPSEinheitID", 32))), new Parameter("aArtikelNummer", "M-242"), new Parameter("aBez", "Rohr"));
			new MaterialPosition(pos, blech).MengeVar = new WertEinheit(1, Einheiten.GetEinheitByID(32));
			pos.MaterialCollection.Table.Update();
			try
			{
				using (TechArbeitsgangAddDlg dialog = new TechArbeitsgangAddDlg(t, pos))
				{
					dialog.Show();
					EditableListView liste = (EditableListView)typeof(TechArbeitsgangAddDlg).GetField("lvMaterialZuordnung", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dialog);
					FenvitoTests.MitAntwort(d => d is AGMaterialDialog, d =>
					{
						((ArtikelModul.ArtikelPicker)typeof(AGMaterialDialog).GetField("ucArtikel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(d)).Artikel = ArtikelModul.Artikel.Load(rohr);
						((Button)d.AcceptButton).PerformClick();
					}, () => PPSRessourcenTests.Doppelklick(liste, liste.Items.Cast<ListViewItem>().Single(i => i.Tag is MaterialPosition).Index));
					Assert.Equal("Rohr", ((MaterialPosition)Assert.Single(liste.Items.Cast<ListViewItem>(), i => i.Tag is MaterialPosition).Tag).PrintBezeichnung);
				}
			}
			finally
			{
				Technologie.CacheDataFromDB_StammtechnologieID = false;
				// The tenant holds at most 100 technologies.
				t.Delete();
			}
		}

		/// <summary>
		/// An order's share of the stock is taken first come, first served: with 10 in stock and two earlier orders
		/// reserving 3 each, the order reserving 8 gets 4 (what the stock views show as available to it).
		/// </summary>
		[Fact]
		public void MaterialverfügbarkeitNachEingang()
		{
			User user = Datenbank.User;
			DB_Connection db = user.Datenbankverbindung;
			int basis = db.InsertValues_ID("basisartikel", new Parameter("aMatchcode", "Stange"));
			int variante = db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "S-260"), new Parameter("aBez", "Stange"));
			int auftrag = 0;
			decimal[] reserviert = { 3, 3, 8 };
			for (int i = 0; i < reserviert.Length; i++)
			{
				auftrag = db.InsertValues_ID("Fertigungsauftrag",
					new Parameter("aAuftragNummer", 9260 + i), new Parameter("eStatus", PPS.Fertigungsaufträge.Enum.FertigungsauftragStatus.Erstellt.ID),
					new Parameter("eArt", PPS.Fertigungsaufträge.Enum.FertigungsauftragArt.Lagerauftrag.ID),
					new Parameter("fpSollmenge", 10m), new Parameter("fpSollmengeWE", (int)EEinheitenID.Stück),
					new Parameter("fpZusatzmenge", 0m), new Parameter("fpZusatzmengeWE", (int)EEinheitenID.Stück),
					new Parameter("Bearbeiter", user.ID), new Parameter("dateAngelegt", new DateTime(2026, 1, 1 + i)));
				db.InsertValues_ID("lagerplanung", new Parameter("VariantenID", variante), new Parameter("fpMenge", reserviert[i]),
					new Parameter("ePlanungstyp", (int)LagerModul.LagerplanungsTyp.Reserviert), new Parameter("FertigungsauftragID", auftrag));
			}
			decimal gemerkt;

			decimal anteil = MengenAuswertControl.BerechneMaterialverfügbarkeitFIFO(0, new PPS.Fertigungsaufträge.Fertigungsauftrag(auftrag),
				ArtikelModul.Artikel.Load(variante), 8, 10, true, null, out gemerkt);

			Assert.Equal(4m, anteil);
		}

		/// <summary>
		/// One operation with 10 min setup and 2 min per piece on a machine at 60 €/h, quantity 10, no surcharges:
		/// cost price 30 (10 setup + 20 run); with 10 % on machines 33.
		/// </summary>
		[Fact]
		public void TechnologieKalkulieren()
		{
			User user = Datenbank.User;
			Kalkulation kalk = NeueKalkulation("T-200");
			KalkMengenStaffel staffel = new KalkMengenStaffel(kalk.KalkulationCollection, kalk);
			staffel.MengeAb = new WertEinheit(10, Einheiten.GetEinheitByID(32));

			Assert.True(Kalkulator.KalkulierenOptional(staffel, kalk, false, null, new System.Text.StringBuilder(), false));
			Assert.Equal(30M, staffel.Selbstkosten);
			Assert.Equal(30M, staffel.SelbstkostenMitZuschlag);
			kalk.FaktorRessourcen = 10;
			Kalkulator.KalkulierenOptional(staffel, kalk, false, null, new System.Text.StringBuilder(), false);
			Assert.Equal(33M, staffel.SelbstkostenMitZuschlag);
		}

		/// <summary>
		/// The production cost of a calculated break (from 10 pieces, 33 with surcharge) goes to the production
		/// article: one fertigungskosten row of its variant, from 10 at 3.30 a piece.
		/// </summary>
		[Fact]
		public void ProduktionskostenInArtikel()
		{
			User user = Datenbank.User;
			Kalkulation kalk = NeueKalkulation("T-300");
			KalkMengenStaffel staffel = new KalkMengenStaffel(kalk.KalkulationCollection, kalk);
			staffel.MengeAb = new WertEinheit(10, Einheiten.GetEinheitByID(32));
			kalk.FaktorRessourcen = 10;
			Kalkulator.KalkulierenOptional(staffel, kalk, false, null, new System.Text.StringBuilder(), false);

			Assert.True(kalk.KalkulationInWaWi());

			int variante = kalk.AktuelleTechnologie.BasisArtikel.DefaultVariante.ID;
			Assert.Equal("1", user.Datenbankverbindung.gettext("SELECT COUNT(*) FROM fertigungskosten WHERE VariantenID=" + variante));
			Assert.Equal(3.3M, System.Convert.ToDecimal(user.Datenbankverbindung.gettext("SELECT fpKostenHerstellungSt FROM fertigungskosten WHERE VariantenID=" + variante + " AND fpMengeAb=10")));
		}

		/// <summary>
		/// A calculation of a new technology (lot size 1 piece, one position) whose one operation has 10 min setup and
		/// 2 min per piece on a machine that costs 60 €/h for setup and run.
		/// </summary>
		private static Kalkulation NeueKalkulation(string nummer)
		{
			Technologie t = NeueTechnologie(nummer, 1, 10);
			Kalkulation kalk = new Kalkulation(t, true);
			Einheit minute = Minute();
			KalkAGGrundlagen ag = new KalkAGGrundlagen(kalk);
			ag.TechnologiePositionID = t.Positioncollection[0].PosID;
			ag.KalkulationID = kalk.ID;
			ag.TA = new WertEinheit(10, minute);
			ag.TSLohn = new WertEinheit(0, minute);
			ag.TSMaschine = new WertEinheit(2, minute);
			ag.Wartezeit = new WertEinheit(0, minute);
			ag.Transportzeit = new WertEinheit(0, minute);
			ag.Ausschuss = new WertEinheit(0, Einheiten.GetEinheitByID(32));
			ag.MengeVar = 1;
			ag.Save();
			KalkResGrundlagen maschine = new KalkResGrundlagen(ag);
			maschine.KalkAGGrundlagenID = ag.ID;
			maschine.RessourcenTyp = StrukturTyp.Maschinenrüster;
			maschine.IsRüster = true;
			maschine.IsBearbeiter = true;
			maschine.KostenTA = 1;
			maschine.KostenTS = 1;
			maschine.Save();
			return new Kalkulation(kalk.ID);
		}

		/// <summary>
		/// The technology edit window on a new technology, as the technology window's Neu opens it
		/// (the licensed window made as the tests make it, then its set-up InitBase): it opens with
		/// the technology's number in its title and its changes button as a push button without
		/// menu entries.
		/// </summary>
		[Fact]
		public void TechnologieEditFensterÖffnetNeueTechnologie()
		{
			User user = Datenbank.User;
			Technologie t = new Technologie(true);
			t.IsNew = true;
			using (TechnologieEditForm f = PPSRessourcenTests.Fenster<TechnologieEditForm>())
			{
				typeof(TechnologieEditForm).GetMethod("InitBase", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(f, new object[] { t });
				f.Show();
				ToolBarButton änderungen = (ToolBarButton)typeof(FenvitoBaseForm).GetField("buÄnderungen", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(f);
				Assert.Equal("Technologie " + t.Nummer, f.Text);
				Assert.Equal(ToolBarButtonStyle.PushButton, änderungen.Style);
				Assert.Empty(änderungen.DropDownMenu.MenuItems);
			}
			// The tenant holds at most 100 technologies, and the suite's other tests keep nearly as many.
			t.Delete();
		}

		/// <summary>
		/// The technology edit window (made as TechnologieEditFensterÖffnetNeueTechnologie
		/// makes it, on T-570 loaded from the database, shown), its tree used as with the
		/// mouse (a row picked in the list as a click picks it): position 10, whose operation takes the
		/// sub-assembly T-571, clicked shows its note in the details and double-clicked with the mouse opens
		/// its position dialog once; picked, the tree's menu "Ebene aufklappen" shows the sub-assembly's row beneath it (before
		/// position 20), "Alle aufklappen" the sub-assembly's position beneath that, which clicked shows its
		/// note and double-clicked opens its own position dialog.
		/// </summary>
		[Fact]
		public void TechnologieEditFensterBaumMitDerMaus()
		{
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			User user = Datenbank.User;
			Technologie baugruppe = NeueTechnologie("T-571", 1, 10);
			baugruppe.Positioncollection[0].Bemerkung = "Zapfen drehen";
			baugruppe.Positioncollection.Update();
			Technologie t = NeueTechnologie("T-570", 10, 10, 20);
			TechnologiePosition pos = t.Positioncollection[0];
			pos.Bemerkung = "Welle drehen";
			// Made in-house, as the position dialog ticks it for an in-house operation.
			pos.CanEigenleistung = true;
			Assert.True(BaugruppeÜbernehmen(pos, baugruppe));
			t.Positioncollection.UpdateSinglePosition(pos, false);
			Technologie geladen = new Technologie(t.ID);
			geladen.IsNew = false;
			try
			{
				using (TechnologieEditForm f = PPSRessourcenTests.Fenster<TechnologieEditForm>())
				{
					typeof(TechnologieEditForm).GetMethod("InitBase", alle).Invoke(f, new object[] { geladen });
					f.Show();
					TechnologieTreeView baum = (TechnologieTreeView)typeof(TechnologieEditForm).GetField("tlvArbeitsgänge", alle).GetValue(f);
					ListView liste = baum;
					object details = typeof(TechnologieEditForm).GetField("techPosDetailInfoPanel", alle).GetValue(f);
					RichTextBox notiz = (RichTextBox)details.GetType().GetField("riBemerkung", alle).GetValue(details);
					Action<int> klicken = i =>
					{
						liste.SelectedItems.Clear();
						liste.Items[i].Selected = true;
						liste.Items[i].Focused = true;
					};
					Func<int, TechnologiePosition> dialog = i =>
					{
						System.Collections.Generic.List<TechnologiePosition> geöffnet = new System.Collections.Generic.List<TechnologiePosition>();
						Assert.Null(FenvitoTests.Hinweis(() => FenvitoTests.MitAntwort(d => d is TechArbeitsgangAddDlg,
							d => { geöffnet.Add(((TechArbeitsgangAddDlg)d).TechPos); d.DialogResult = DialogResult.Cancel; }, () => PPSRessourcenTests.MausDoppelklick(liste, i))));
						return Assert.Single(geöffnet);
					};
					Func<string> zeilen = () => string.Join("|", liste.Items.Cast<ListViewItem>().Select(i => i.SubItems[baum.chBezeichnung.Index].Text));

					klicken(0);
					Assert.Equal("Welle drehen", notiz.Text.Trim());
					Assert.Equal(pos.ID, dialog(0).ID);
					((MenuItem)typeof(TechnologieTreeView).GetField("menuAufklappen3", alle).GetValue(baum)).PerformClick();
					Assert.Equal("Drehen|Welle|Fräsen", zeilen());
					((MenuItem)typeof(TechnologieTreeView).GetField("menuAufklappen2", alle).GetValue(baum)).PerformClick();
					Assert.Equal("Drehen|Welle|Drehen|Fräsen", zeilen());
					klicken(2);
					Assert.Equal("Zapfen drehen", notiz.Text.Trim());
					Assert.Equal("Zapfen drehen", dialog(2).Bemerkung);
				}
			}
			finally
			{
				Technologie.CacheDataFromDB_StammtechnologieID = false;
				// The tenant holds at most 100 technologies (Technologie's constructor refuses more, the
				// other tests make nearly as many): both are deleted again, T-570 with its copy of T-571.
				new Technologie(t.ID).Delete();
				new Technologie(baugruppe.ID).Delete();
			}
		}

		/// <summary>
		/// The technology edit window on T-572 (positions 10 Drehen, 20 Fräsen), in edit mode: position 10 selected,
		/// the move-down key (Ctrl+Plus) puts it behind 20, and the move-up key brings it back before 20.
		/// </summary>
		[Fact]
		public void PositionMitTastenVerschieben()
		{
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			User user = Datenbank.User;
			Technologie t = NeueTechnologie("T-572", 10, 10, 20);
			try
			{
				using (TechnologieEditForm f = PPSRessourcenTests.Fenster<TechnologieEditForm>())
				{
					Technologie geladen = new Technologie(t.ID);
					geladen.IsNew = false;
					typeof(TechnologieEditForm).GetMethod("InitBase", alle).Invoke(f, new object[] { geladen });
					f.Show();
					TechnologieTreeView baum = (TechnologieTreeView)typeof(TechnologieEditForm).GetField("tlvArbeitsgänge", alle).GetValue(f);
					typeof(TechnologieEditForm).GetMethod("Bearbeiten", alle).Invoke(f, null);
					System.Reflection.MethodInfo taste = typeof(TechnologieTreeView).GetMethod("ProcessCmdKey", alle);
					Func<string> zeilen = () => string.Join("|", baum.Items.Cast<ListViewItem>().Select(i => i.SubItems[baum.chBezeichnung.Index].Text));
					Assert.Equal("Drehen|Fräsen", zeilen());
					baum.Items[0].Selected = true;
					taste.Invoke(baum, new object[] { new Message(), FenvitoTastenBelegung.GetKey(FenvitoKeyActions.MoveDownAlternative) });
					Assert.Equal("Fräsen|Drehen", zeilen());
					taste.Invoke(baum, new object[] { new Message(), FenvitoTastenBelegung.GetKey(FenvitoKeyActions.MoveUpAlternative) });
					Assert.Equal("Drehen|Fräsen", zeilen());
				}
			}
			finally
			{
				// The tenant holds at most 100 technologies.
				new Technologie(t.ID).Delete();
			}
		}

		/// <summary>
		/// The technology edit window (made as TechnologieEditFensterÖffnetNeueTechnologie makes it, on
		/// T-133 loaded from the database, shown): the keys its synchronisation menu names open their
		/// dialogs, Ctrl+S the complete synchronisation, Ctrl+Shift+S the resource cost synchronisation
		/// (each cancelled).
		/// </summary>
		[Fact]
		public void TechnologieEditFensterSynchronisiertPerTaste()
		{
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			User user = Datenbank.User;
			Technologie t = NeueTechnologie("T-133", 10, 10);
			Technologie geladen = new Technologie(t.ID);
			geladen.IsNew = false;
			try
			{
				using (TechnologieEditForm f = PPSRessourcenTests.Fenster<TechnologieEditForm>())
				{
					typeof(TechnologieEditForm).GetMethod("InitBase", alle).Invoke(f, new object[] { geladen });
					f.Show();
					// the key pressed in the window (its ProcessCmdKey, which gets the keys with their modifiers)
					Func<Keys, string> taste = k =>
					{
						string dialog = null;
						Assert.Null(FenvitoTests.Hinweis(() => FenvitoTests.MitAntwort(d => d is KomplettSynchronisationDialog || d is KostenSynchronisationDialog,
							d => { dialog = d.GetType().Name; d.DialogResult = DialogResult.Cancel; },
							() => typeof(TechnologieEditForm).GetMethod("ProcessCmdKey", alle).Invoke(f, new object[] { Message.Create(f.Handle, 0x100, (IntPtr)(int)(k & Keys.KeyCode), IntPtr.Zero), k }))));
						return dialog;
					};
					Assert.Equal("KomplettSynchronisationDialog", taste(Keys.Control | Keys.S));
					Assert.Equal("KostenSynchronisationDialog", taste(Keys.Control | Keys.Shift | Keys.S));
				}
			}
			finally
			{
				// The tenant holds at most 100 technologies.
				new Technologie(t.ID).Delete();
			}
		}

		private static Einheit Minute()
		{
			return Einheiten.GetEinheitByID((int)EEinheitenID.Minuten);
		}

		/// <summary>
		/// The technology window (licensed, made as its constructor makes it) searches at its start,
		/// as the user's kept settings have it by default, over all fields and with its validity dates
		/// empty: it lists the stored technology T-900, whose lot-size unit (pieces) the search joins
		/// from the PPS units.
		/// </summary>
		[Fact]
		public void TechnologiefensterListetTechnologien()
		{
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			User user = Datenbank.User;
			Technologie t = NeueTechnologie("T-900", 10);
			using (TechnologieFormular f = PPSRessourcenTests.Fenster<TechnologieFormular>())
			{
				typeof(TechnologieFormular).GetMethod("Initialize", alle).Invoke(f, new object[] { false, null, false });
				ListView liste = ((TechnologieSuchPanel)typeof(TechnologieFormular).GetField("technologieSuchPanel", alle).GetValue(f)).LvTechnologie;
				Assert.Contains(liste.Items.Cast<ListViewItem>(), i => (int)i.Tag == t.ID && i.Text == "T-900");
			}
		}

		/// <summary>
		/// In the technology window (made as TechnologiefensterListetTechnologien makes it, shown):
		/// T-920 picked in its list, the Kopieren button, its question answered Yes and the number
		/// T-921 given in the number dialog: the copy is listed with its lot size, status and version
		/// under their columns (the copy's edit window, which it then opens, is licensed and refused).
		/// </summary>
		[Fact]
		public void TechnologieImFensterKopieren()
		{
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			User user = Datenbank.User;
			Technologie t = NeueTechnologie("T-920", 10, 10);
			using (TechnologieFormular f = PPSRessourcenTests.Fenster<TechnologieFormular>())
			{
				typeof(TechnologieFormular).GetMethod("Initialize", alle).Invoke(f, new object[] { false, null, false });
				f.Show();
				ListView liste = ((TechnologieSuchPanel)typeof(TechnologieFormular).GetField("technologieSuchPanel", alle).GetValue(f)).LvTechnologie;
				liste.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == t.ID).Selected = true;
				FenvitoTests.MitAntwort(d => d.Modal, d =>
				{
					if (d is NummernVergabeDlg)
					{
						((TextBox)typeof(NummernVergabeDlg).GetField("tbNummer", alle).GetValue(d)).Text = "T-921";
						d.DialogResult = DialogResult.OK;
					}
					else if ((string)d.GetType().GetField("msgbox_text", alle).GetValue(d) == "Diese Technologie kopieren?")
						d.DialogResult = DialogResult.Yes;
					else
						d.Close();
				}, () => PPSRessourcenTests.Knopf(f, "buKopieren"));
				ListViewItem kopie = liste.Items.Cast<ListViewItem>().Single(i => i.Text == "T-921");
				Func<string, string> spalte = name => kopie.SubItems[liste.Columns.Cast<ColumnHeader>().Single(c => c.Text == name).Index].Text;
				Assert.Equal("10|In Entwicklung|1", spalte("Losgröße") + "|" + spalte("Status") + "|" + spalte("Version"));
			}
		}

		/// <summary>
		/// The number dialog of a technology's copy (NummernVergabeDlg), made and shown as the technology window's
		/// Kopieren makes it: it opens with its number field focused, where the new number is typed, and Tab goes on
		/// to OK and Abbrechen, which it gives the tab indexes after the field.
		/// </summary>
		[Fact]
		public void NummernVergabeFokusImNummernfeld()
		{
			User user = Datenbank.User;
			Technologie t = NeueTechnologie("T-923", 10);
			System.Collections.Generic.List<string> folge = new System.Collections.Generic.List<string>();
			using (NummernVergabeDlg d = new NummernVergabeDlg(t))
				FenvitoTests.MitAntwort(f => f == d && folge.Count == 0, f =>
				{
					object nummer = typeof(NummernVergabeDlg).GetField("tbNummer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(d);
					for (int i = 0; i < 3; i++)
					{
						folge.Add(d.ActiveControl == nummer ? "Nummer" : d.ActiveControl?.Text);
						d.SelectNextControl(d.ActiveControl, true, true, true, true);
					}
					d.DialogResult = DialogResult.Cancel;
				}, () => d.ShowDialog());
			Assert.Equal("Nummer|OK|Abbrechen", string.Join("|", folge));
		}

		/// <summary>
		/// The number dialog of a technology's copy with the number T-925 typed, Tab gone on to Abbrechen and Return
		/// pressed there: it closes cancelled and no copy T-925 is made.
		/// </summary>
		[Fact]
		public void NummernVergabeReturnAufAbbrechen()
		{
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			User user = Datenbank.User;
			Technologie t = NeueTechnologie("T-924", 10);
			DialogResult ergebnis = DialogResult.None;
			int schritt = 0;
			using (NummernVergabeDlg d = new NummernVergabeDlg(t))
				FenvitoTests.MitAntwort(f => f == d, f =>
				{
					Button abbrechen = (Button)typeof(FenvitoDialog).GetProperty("AbbrechenButton", alle).GetValue(d);
					schritt++;
					if (schritt == 1)
					{
						((TextBox)typeof(NummernVergabeDlg).GetField("tbNummer", alle).GetValue(d)).Text = "T-925";
						abbrechen.Focus();
					}
					else if (schritt == 2)
					{
						// Return as the program's message loop hands it to the focused button
						Message m = Message.Create(abbrechen.Handle, 0x100, (IntPtr)(int)Keys.Enter, IntPtr.Zero);
						abbrechen.PreProcessMessage(ref m);
					}
					else if (schritt == 20)
						d.DialogResult = DialogResult.Abort;
				}, () => ergebnis = d.ShowDialog());
			Assert.Equal(DialogResult.Cancel, ergebnis);
			Assert.False(Technologie.ExistsTechNummer("T-925"));
		}

		/// <summary>A saved technology with this number, lot size (pieces) and positions with these numbers.</summary>
		internal static Technologie NeueTechnologie(string nummer, decimal losgröße, params int[] positionen)
		{
			Technologie t = new Technologie(false);
			t.TechnologieNummer = nummer;
			t.Bezeichnung = "Welle";
			t.Bearbeiter = User.Current;
			t.Losgröße = new WertEinheit(losgröße, Einheiten.GetEinheitByID(32));
			string[] namen = { "Drehen", "Fräsen", "Schleifen" };
			for (int i = 0; i < positionen.Length; i++)
			{
				int nr = positionen[i];
				// Each position works a copy of a master operation (as the position dialog adds it).
				Arbeitsgang ag = new Arbeitsgang();
				ag.Nummer = nummer + "/" + nr;
				ag.Bezeichnung = namen[i % namen.Length];
				ag.CanEigen = true;
				ag.Eigenleistung.Zeitobjekt.TA = new WertEinheit(10, Minute());
				ag.Eigenleistung.Modified = true;
				ag.Save(true);
				TechnologiePosition pos = new TechnologiePosition(t.Positioncollection, t);
				pos.PositionsNummer = nr;
				pos.Arbeitsgang = ag.CopyForAuftrag();
				pos.KomponentID = pos.Arbeitsgang.ID;
			}
			t.Positioncollection.Update();
			t.Save();
			// The first save makes the technology's production article; it is stored with it (as the edit form's next save does).
			t.BasisArtikel.Save();
			return t;
		}
	}
}
