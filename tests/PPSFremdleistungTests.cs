using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelegeModul;
using ArtikelModul.Rabatte;
using Benutzerverwaltung;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Fremdleistung;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	/// <summary>
	/// The outsourced operation's price request and purchase order, through
	/// FremdleistungController as the dialogs call it, and the documents outsourcing's dialog lists
	/// for the chosen supplier.
	/// </summary>
	public class PPSFremdleistungTests
	{
		private static DB_Connection Db
		{
			get { return Datenbank.User.Datenbankverbindung; }
		}

		/// <summary>An operation of a released order that may be outsourced, 10 pieces of it, with its outsourcing data, and a supplier.</summary>
		private static FertigungsauftragPosition FremdArbeitsgang(int nummer, out int lieferantID)
		{
			FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(nummer, 10m, 0m);
			Db.nonquery("UPDATE techposition SET bCanFremd=1 WHERE PositionID=@p", new Parameter("p", ag.TechPosID));
			Db.nonquery("UPDATE Arbeitsgang SET bFremd=1 WHERE ArbeitsgangID=@g", new Parameter("g", ag.KomponentenID));
			Db.nonquery("UPDATE Fertigungsauftragsposition SET fpMengeFF=10, fpMengeFFWE=@we WHERE PositionID=@f", new Parameter("we", (int)EEinheitenID.Stück), new Parameter("f", ag.ID));
			Db.InsertValues("fremdleistungtechposzuo", new Parameter("techPosID", ag.TechPosID), new Parameter("aArtikelBezeichnung", "Verzinken"));
			Db.nonquery("DELETE FROM kunden WHERE Nummer=@n", new Parameter("n", 70000 + nummer % 1000));
			lieferantID = Db.InsertValues_ID("kunden", new Parameter("Nummer", 70000 + nummer % 1000), new Parameter("eTyp", 2), new Parameter("aFirm1", "Verzinkerei"), new Parameter("aFirmBez1", "Verzinkerei"));
			foreach (FertigungsauftragPosition fap in new Fertigungsauftrag(ag.FEAuftrag.ID).GetAllePositionen())
				if (fap.ID == ag.ID)
					return fap;
			return null;
		}

		/// <summary>
		/// Price request: a price request is made only for "Festpreis ab" tiers. A tier "Rabatt
		/// ab" → ApplicationException before any window opens, and the request document already
		/// begun is rolled back.
		/// </summary>
		[Fact]
		public void PreisAnfrageNurFürFestpreisStaffeln()
		{
			int lieferant;
			FertigungsauftragPosition ag = FremdArbeitsgang(9161, out lieferant);
			Rabatt staffel = new Rabatt(RabattCollection.TechnologiePositionStaffelpreise(ag.TechPosID));
			staffel.LieferantID = lieferant;
			staffel.Menge = 10m;
			staffel.Wert = 5m;
			staffel.Save();
			string anfragen = "SELECT COUNT(*) FROM EinkaufBeleg WHERE BelegTyp=" + (int)BelegeModul.BelegTyp.Aufwandspreisanfrage;
			string vorher = Db.gettext(anfragen);

			Assert.Throws<ApplicationException>(() => FremdleistungController.PreisAnfrageAuslösen(ag.TechPosition, "", "Verzinken", "", "", ""));

			Assert.Equal(vorher, Db.gettext(anfragen));
		}

		/// <summary>
		/// The outsourced operation of order nummer ordered, as the outsourcing dialog does, in a new
		/// purchase order from a "Festpreis ab" tier of 10 × 5 €, 10 pieces for delivery on the date given.
		/// </summary>
		private static FertigungsauftragPosition Bestellen(int nummer, DateTime termin)
		{
			FertigungsauftragPosition ag;
			Rabatt staffel = FestpreisStaffel(nummer, out ag);
			FremdleistungController.BestellungAuslösen(staffel, new FenvitoDate(termin), ag, null, "", "", "", 10m, -1, true);
			return ag;
		}

		/// <summary>The outsourced operation of order nummer with a "Festpreis ab" tier of its supplier, 10 × 5 €, and the tenant's purchase tax key.</summary>
		private static Rabatt FestpreisStaffel(int nummer, out FertigungsauftragPosition ag)
		{
			User u = Datenbank.User;
			Datenbank.Sql("SET FOREIGN_KEY_CHECKS=0; DELETE FROM fibuparameter; DELETE FROM steuerschluessel WHERE Nummer=9;"
				+ "INSERT INTO steuerschluessel (SteuerschluesselID,Nummer,aBezeichnung,fpSteuersatz) VALUES (9,9,'Vorsteuer 19 %',19);"
				+ "INSERT INTO fibuparameter (FiBuParameterID,eSKR,eKontonummern,GeschaeftsJahrID,bEingerichtet,StSchlEinkaufID) VALUES (1,3,4,1,1,9);"
				+ "INSERT IGNORE INTO geschaeftsjahr (JahrID,dateBeginn,dateEnde,eJahrTyp) VALUES (1,'2024-01-01','2024-12-31',1);", Datenbank.Tenant);
			BuchungModulTests.FiBuParameterNeuLaden();
			int lieferant;
			ag = FremdArbeitsgang(nummer, out lieferant);
			Rabatt staffel = new Rabatt(RabattCollection.TechnologiePositionStaffelpreise(ag.TechPosID));
			staffel.LieferantID = lieferant;
			staffel.RabattTyp = RabattTyp.FestpreisAbMenge;
			// a purchase price, as the technology's position dialog enters its outsourcing tiers
			staffel.WaWiBereich = WaWiBereich.Einkauf;
			staffel.Menge = 10m;
			staffel.Wert = 5m;
			staffel.Save();
			return staffel;
		}

		/// <summary>
		/// In the outsourcing dialog (as the order's position list opens it for the operation): its supplier and
		/// tier "ab 10" marked, delivery in 7 days, "Neuer Beleg": the purchase order is made in the tenant's currency,
		/// and the dialog shows it as made: the button opens it ("BE n öffnen"), its price is shown in the currency
		/// (50,00 EUR), the delivery date can't be changed.
		/// </summary>
		[Fact]
		public void BestellenImDialog()
		{
			FertigungsauftragPosition ag;
			FestpreisStaffel(9165, out ag);
			using (FremdfertigungsDialog dlg = new FremdfertigungsDialog(ag))
			{
				dlg.Show();
				Func<string, object> feld = name => typeof(FremdfertigungsDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
				FenvitoDatePicker termin = (FenvitoDatePicker)feld("ucLiefertermin");
				termin.FenvitoValue = new FenvitoDate(DateTime.Today.AddDays(7));
				Button bestellen = (Button)feld("buBestellen");
				Assert.Equal("Neuer Beleg", bestellen.Text);

				Assert.Null(FenvitoTests.Hinweis(bestellen.PerformClick));

				string beleg = Db.gettext("SELECT b.BelegNummer FROM Fremdleistung f JOIN bestellungartikelpositionen p ON p.BestellungArtikelPositionenID=f.BAPID JOIN EinkaufBeleg b ON b.BelegID=p.BestellungID WHERE f.FAPID=@f", new Parameter("f", ag.ID));
				Assert.Equal("BE " + beleg + " öffnen", bestellen.Text);
				ListView staffeln = (ListView)feld("lvStaffeln");
				Assert.Equal("50,00 EUR", staffeln.Items[0].SubItems[((ColumnHeader)feld("chPreis")).Index].Text);
				Assert.True(termin.Protected);
				Assert.Equal(Datenbank.User.Mandant.WährungID.ToString(), Db.gettext("SELECT WaehrungID FROM EinkaufBeleg WHERE BelegNummer=@b", new Parameter("b", beleg)));
			}
		}

		/// <summary>
		/// The outsourcing dialog, the tier of supplier 2 "Standardlieferant" marked, "Neuer Beleg": the dialog shows the
		/// ordered operation's supplier by its name, which the purchase order stores.
		/// </summary>
		[Fact]
		public void BestellungMitLieferantenname()
		{
			FertigungsauftragPosition ag;
			Rabatt staffel = FestpreisStaffel(9168, out ag);
			staffel.LieferantID = 2;
			staffel.Save();
			using (FremdfertigungsDialog dlg = new FremdfertigungsDialog(ag))
			{
				dlg.Show();
				Func<string, object> feld = name => typeof(FremdfertigungsDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
				((FenvitoDatePicker)feld("ucLiefertermin")).FenvitoValue = new FenvitoDate(DateTime.Today.AddDays(7));

				Assert.Null(FenvitoTests.Hinweis(((Button)feld("buBestellen")).PerformClick));

				Assert.Equal("Standardlieferant", ((ListView)feld("rlvLieferanten")).Items[0].SubItems[((ColumnHeader)feld("chLieferant")).Index].Text);
			}
			Assert.Equal("Standardlieferant", Db.gettext("SELECT b.aLieferantenBez FROM Fremdleistung f JOIN bestellungartikelpositionen p ON p.BestellungArtikelPositionenID=f.BAPID JOIN EinkaufBeleg b ON b.BelegID=p.BestellungID WHERE f.FAPID=@f", new Parameter("f", ag.ID)));
			PPSFertigungsauftragFensterTests.AuftragUndTechnologieLöschen(ag.FEAuftrag.ID, "T-9168");
		}

		/// <summary>The outsourced operation of order nummer with its supplier's tier, its article FL-nummer with the supplier's catalogue item K-nummer (imported as the import window imports it).</summary>
		private static FertigungsauftragPosition MitKatalogartikel(int nummer)
		{
			FertigungsauftragPosition ag;
			FestpreisStaffel(nummer, out ag);
			ArtikelModul.BasisArtikel artikel = new ArtikelModul.BasisArtikel(User.Current);
			artikel.Matchcode = "Verzinken";
			artikel.DefaultVariante.Artikelnummer = "FL-" + nummer;
			artikel.Save();
			Db.nonquery("UPDATE fremdleistungtechposzuo SET aArtikelNummer=@a WHERE techPosID=@p", new Parameter("a", "FL-" + nummer), new Parameter("p", ag.TechPosID));
			Import.DataSetKlassen.WaWi.WaWiDataSet katalog = new Import.DataSetKlassen.WaWi.WaWiDataSet();
			var zeile = katalog.Katalogartikel.NewKatalogartikelRow();
			zeile.LieferantenNr = (70000 + nummer % 1000).ToString();
			zeile.BestellNr = "K-" + nummer;
			zeile.ArtikelNr = "FL-" + nummer;
			zeile.Einheit = "Karton";
			katalog.Katalogartikel.AddKatalogartikelRow(zeile);
			Import.ImportFactorys.WaWi.WaWiImport.ImportKatalogartikel(katalog);
			return ag;
		}

		/// <summary>
		/// The operation's article FL-9169 with the supplier's catalogue item K-9169,
		/// picked in the outsourcing dialog, "Neuer Beleg": the purchase line keeps the catalogue item (the planning board
		/// joins it for its purchase factor), and the dialog opened again shows the ordered catalogue item.
		/// </summary>
		[Fact]
		public void BestellungMitKatalogartikel()
		{
			FertigungsauftragPosition ag = MitKatalogartikel(9169);
			Func<FremdfertigungsDialog, string, object> feld = (d, name) => typeof(FremdfertigungsDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d);
			using (FremdfertigungsDialog dlg = new FremdfertigungsDialog(ag))
			{
				dlg.Show();
				((FenvitoDatePicker)feld(dlg, "ucLiefertermin")).FenvitoValue = new FenvitoDate(DateTime.Today.AddDays(7));
				ComboBox artikelwahl = (ComboBox)feld(dlg, "cobArtikel");
				artikelwahl.SelectedItem = artikelwahl.Items.Cast<string>().Single(a => a.StartsWith("K-9169"));
				Assert.Null(FenvitoTests.Hinweis(((Button)feld(dlg, "buBestellen")).PerformClick));
			}
			Assert.Equal(Db.gettext("SELECT LieferantenArtikelstammID FROM lieferantenartikelstamm WHERE aBestellnummer='K-9169'"),
				Db.gettext("SELECT p.LieferantenArtikelstammID FROM Fremdleistung f JOIN bestellungartikelpositionen p ON p.BestellungArtikelPositionenID=f.BAPID WHERE f.FAPID=@f", new Parameter("f", ag.ID)));
			using (FremdfertigungsDialog dlg = new FremdfertigungsDialog(new Fertigungsauftrag(ag.FEAuftrag.ID).GetAllePositionen().Cast<FertigungsauftragPosition>().Single(p => p.ID == ag.ID)))
			{
				dlg.Show();
				Assert.Equal("K-9169 (Katalogartikel)", ((ComboBox)feld(dlg, "cobArtikel")).SelectedItem);
			}
			PPSFertigungsauftragFensterTests.AuftragUndTechnologieLöschen(ag.FEAuftrag.ID, "T-9169");
		}

		/// <summary>
		/// The outsourcing dialog of an operation whose article has a catalogue item of the supplier "Verzinkerei": its article box
		/// lists the item by its order number and its supplier's name.
		/// </summary>
		[Fact]
		public void KatalogartikelMitLieferantenname()
		{
			FertigungsauftragPosition ag = MitKatalogartikel(9170);
			using (FremdfertigungsDialog dlg = new FremdfertigungsDialog(ag))
			{
				dlg.Show();
				ComboBox artikelwahl = (ComboBox)typeof(FremdfertigungsDialog).GetField("cobArtikel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
				Assert.Contains("K-9170 - Verzinkerei  (Katalogartikel)", artikelwahl.Items.Cast<string>());
			}
			PPSFertigungsauftragFensterTests.AuftragUndTechnologieLöschen(ag.FEAuftrag.ID, "T-9170");
		}

		/// <summary>
		/// A second operation outsourced to a supplier whose first outsourced order is still open: the
		/// outsourcing dialog opens with that purchase order picked, shown by its number, and
		/// "Hinzufügen" adds the operation to it.
		/// </summary>
		[Fact]
		public void ZweiteFremdleistungZurOffenenBestellung()
		{
			FertigungsauftragPosition erster, zweiter;
			Rabatt staffel = FestpreisStaffel(9166, out erster);
			FremdleistungController.BestellungAuslösen(staffel, new FenvitoDate(DateTime.Today.AddDays(7)), erster, null, "", "", "", 10m, -1, true);
			Rabatt zweite = FestpreisStaffel(9167, out zweiter);
			zweite.LieferantID = staffel.LieferantID;
			zweite.Save();
			string bestellung = "SELECT p.BestellungID FROM Fremdleistung f JOIN bestellungartikelpositionen p ON p.BestellungArtikelPositionenID=f.BAPID WHERE f.FAPID=@f";
			using (FremdfertigungsDialog dlg = new FremdfertigungsDialog(zweiter))
			{
				dlg.Show();
				Func<string, object> feld = name => typeof(FremdfertigungsDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
				ListView offene = (ListView)feld("lvOffeneBelege");
				Assert.Equal("Belegnr.", offene.Columns[0].Text);
				Assert.Equal(Db.gettext("SELECT aBelegNummer FROM EinkaufBeleg WHERE BelegID=(" + bestellung + ")", new Parameter("f", erster.ID)), offene.SelectedItems[0].Text);
				((FenvitoDatePicker)feld("ucLiefertermin")).FenvitoValue = new FenvitoDate(DateTime.Today.AddDays(7));

				Assert.Null(FenvitoTests.Hinweis(((Button)feld("buHinzufügen")).PerformClick));
			}

			Assert.Equal(Db.gettext(bestellung, new Parameter("f", erster.ID)), Db.gettext(bestellung, new Parameter("f", zweiter.ID)));
			PPSFertigungsauftragFensterTests.AuftragUndTechnologieLöschen(erster.FEAuftrag.ID, "T-9166");
			PPSFertigungsauftragFensterTests.AuftragUndTechnologieLöschen(zweiter.FEAuftrag.ID, "T-9167");
		}

		/// <summary>
		/// Purchase order: a "Festpreis ab" tier of 10 × 5 € for delivery in 7 days, new
		/// document → one order with one position of 10 × 5 €, and one outsourcing row for the
		/// operation.
		/// </summary>
		[Fact]
		public void BestellungAuslösen()
		{
			FertigungsauftragPosition ag = Bestellen(9162, DateTime.Today.AddDays(7));

			string beleg = Db.gettext("SELECT MAX(BelegID) FROM EinkaufBeleg WHERE BelegTyp=@t", new Parameter("t", (int)BelegeModul.BelegTyp.Bestellung));
			Assert.Equal("10.0000 5.0000", Db.gettext("SELECT CONCAT(fpMenge,' ',fpEinzelPreis) FROM bestellungartikelpositionen WHERE BestellungID=@b", new Parameter("b", beleg)));
			Assert.Equal("1", Db.gettext("SELECT COUNT(*) FROM Fremdleistung WHERE FAPID=@f", new Parameter("f", ag.ID)));
		}

		/// <summary>
		/// The outsourced-orders report (BerichtFLBestellungenPanel) for the delivery day lists the
		/// purchase order line outsourcing made: 10 to receive and to invoice, in the operation's unit
		/// (a purchase factor of the tenant's, whose unit may differ in case), delivered to the tenant's own address.
		/// </summary>
		[Fact]
		public void BestellungImBerichtDerFremdleistungsbestellungen()
		{
			DateTime termin = DateTime.Today.AddDays(9);
			FertigungsauftragPosition ag = Bestellen(9163, termin);
			PPS.Berichte.BerichtFLBestellungenPanel bericht = new PPS.Berichte.BerichtFLBestellungenPanel();
			Func<string, object> feld = name => typeof(PPS.Berichte.BerichtFLBestellungenPanel).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(bericht);
			((FenvitoDatePicker)feld("dtLiefer")).Value = termin;
			((FenvitoDatePicker)feld("dtBestätigt")).AllowEmpty = true;

			FenvitoTests.MitAntwort(f => f.GetType().FullName.Contains("MessageBox"), f => f.Close(), bericht.BerichtErstellen);

			int fa = ag.FEAuftrag.ID;
			ListViewItem item = Assert.Single(((FenvitoListView)feld("lvAusgabe")).Items.Cast<ListViewItem>(), i => (int)i.SubItems[((ColumnHeader)feld("chFA")).Index].Tag == fa);
			Func<string, string> text = name => item.SubItems[((ColumnHeader)feld(name)).Index].Text;
			Assert.Equal("10|10|" + ag.MengeFF.AktEinheit.MatchCode + "|Testfirma", text("chWarenrest") + "|" + text("chRechRest") + "|" + text("chEinheit") + "|" + text("chLieferanschrift").Trim(), true);
		}

		/// <summary>
		/// The outsourced operation's lead time as planning reads it (Einplaner): not calculated, its one
		/// price tier, without lead time, names its supplier's catalogue article, which the catalogue import
		/// made with a delivery time of 3 (days): 3 days, 4320 minutes.
		/// </summary>
		[Fact]
		public void VorlaufzeitAusDemLieferantenkatalog()
		{
			int lieferant;
			FertigungsauftragPosition ag = FremdArbeitsgang(9164, out lieferant);
			Import.DataSetKlassen.WaWi.WaWiDataSet ds = new Import.DataSetKlassen.WaWi.WaWiDataSet();
			var zeile = ds.Katalogartikel.NewKatalogartikelRow();
			zeile.LieferantenNr = "70164";
			zeile.BestellNr = "VZ-164";
			zeile.Lieferfrist = 3;
			ds.Katalogartikel.AddKatalogartikelRow(zeile);
			Import.ImportFactorys.WaWi.WaWiImport.ImportKatalogartikel(ds);
			Rabatt staffel = new Rabatt(RabattCollection.TechnologiePositionStaffelpreise(ag.TechPosID));
			staffel.LieferantID = lieferant;
			staffel.lieferantenartikelID = System.Convert.ToInt32(Db.gettext("SELECT LieferantenArtikelstammID FROM lieferantenartikelstamm WHERE aBestellnummer='VZ-164'"));
			staffel.Save();

			decimal preis;
			string name;
			bool kalkuliert;
			Assert.Equal(4320, PPS.Planung.Kapazitätsplanung.Einplanung.Einplaner.GetFLDauerInMinStatic(ag.TechPosition, ag.FEAuftrag, true,
				new System.Collections.Hashtable(), new System.Collections.Hashtable(), new System.Collections.Hashtable(), out preis, out name, out kalkuliert));
		}

		private static List<int> Belege(string sql)
		{
			List<int> ids = new List<int>();
			foreach (object id in Db.getSingleColumn(sql + " ORDER BY BelegID"))
				ids.Add(System.Convert.ToInt32(id));
			return ids;
		}

		/// <summary>
		/// The supplier's unprinted order is offered to add the outsourced work to; its printed order,
		/// another supplier's order and its price request are not. Its price requests are those
		/// with a line of the variant.
		/// </summary>
		[Fact]
		public void OffeneBelegeDesLieferanten()
		{
			DB_Connection db = Db; // the fresh tenant first (its creation drops the database)
			Datenbank.Sql("DELETE FROM kunden WHERE Nummer=70115; INSERT INTO kunden (Nummer,eTyp,aFirm1) VALUES (70115,2,'Fremd GmbH');", Datenbank.Tenant);
			int lieferant = System.Convert.ToInt32(Db.gettext("SELECT KundenID FROM kunden WHERE Nummer=70115"));
			int offen = Db.InsertValues_ID("EinkaufBeleg", new Parameter("BelegTyp", (int)BelegTyp.Bestellung), new Parameter("GeschaeftspartnerID", lieferant));
			Db.InsertValues_ID("EinkaufBeleg", new Parameter("BelegTyp", (int)BelegTyp.Bestellung), new Parameter("GeschaeftspartnerID", lieferant), new Parameter("bAusgedruckt", true));
			Db.InsertValues_ID("EinkaufBeleg", new Parameter("BelegTyp", (int)BelegTyp.Bestellung), new Parameter("GeschaeftspartnerID", lieferant + 1000));
			int anfrage = Db.InsertValues_ID("EinkaufBeleg", new Parameter("BelegTyp", (int)BelegTyp.Lieferantenanfrage), new Parameter("GeschaeftspartnerID", lieferant));
			Db.InsertValues("bestellungartikelpositionen", new Parameter("BestellungID", anfrage), new Parameter("ArtikelID", 70115));
			Db.InsertValues_ID("EinkaufBeleg", new Parameter("BelegTyp", (int)BelegTyp.Lieferantenanfrage), new Parameter("GeschaeftspartnerID", lieferant));
			GeschäftspartnerModul.Geschäftspartner gp = GeschäftspartnerModul.Geschäftspartner.GeschäftspartnerLaden(lieferant);

			string sql = BelegSuche.BelegeLaden("*", null, gp, null, 0, null, null, WaWiBereich.Einkauf, false, false, false, Suchart.AlleFelder,
				BelegTyp.Bestellungen | BelegTyp.Aufträge | BelegTyp.Lieferungen | BelegTyp.Lieferanten_Rechnungen, null, 0) + " and druckstatus=0 ";
			string anfragen = BelegSuche.BelegeLaden("*", null, gp, null, 0, null, null, WaWiBereich.Einkauf, true, true, false, Suchart.AlleFelder,
				BelegTyp.Preisanfragen, null, 70115, true, 0);

			Assert.Equal(new List<int> { offen }, Belege(sql));
			Assert.Equal(new List<int> { anfrage }, Belege(anfragen));
		}
	}
}