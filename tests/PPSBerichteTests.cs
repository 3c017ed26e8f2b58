using System;
using Benutzerverwaltung;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using PPS.Berichte;
using PPS.Produktionsartikel;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using Xunit;

namespace Fenvito.Tests
{
	public class PPSBerichteTests
	{
		/// <summary>
		/// Operation report: an order (no. 7, kind 0) finished on 10.03.2026 with wish start 01.03.
		/// and one position of operation "AG-77" (actual quantity 5) is found for that operation in
		/// March as order "FA" 7 from 01.03. to 10.03.; an order finished in April is not.
		/// </summary>
		[Fact]
		public void ArbeitsgangBerichtFindetFertigeAuftraege()
		{
			User user = Datenbank.User;
			Technologie t = PPSPlanungTests.NeueTechnologie("T-770", 10, 10);
			Arbeitsgang ag = new Arbeitsgang();
			ag.Nummer = "AG-77";
			ag.Bezeichnung = "Schleifen";
			ag.CanEigen = true;
			ag.Eigenleistung.Zeitobjekt.TA = new WertEinheit(10, Einheiten.GetEinheitByID((int)EEinheitenID.Minuten));
			ag.Eigenleistung.Modified = true;
			ag.Save(true);
			foreach (string fertig in new[] { "2026-03-10", "2026-04-02" })
			{
				Datenbank.Sql("INSERT INTO fertigungsauftrag (TechnologieID, aAuftragNummer, eArt, dateWunschStart, dateFertiggestellt) VALUES ("
					+ t.ID + ", 7, 0, '2026-03-01', '" + fertig + "')", Datenbank.Tenant);
				Datenbank.Sql("INSERT INTO fertigungsauftragsposition (AuftragID, KomponentenID, eTyp, fpIstMenge, aPositionsNummer) VALUES ((SELECT MAX(AuftragID) FROM fertigungsauftrag), "
					+ ag.ID + ", 1, 5, '10')", Datenbank.Tenant);
			}

			// The report and its light order classes are internal to the program.
			Type typ = typeof(Arbeitsgang).Assembly.GetType("PPS.Berichte.BerichtArbeitsgang");
			object bericht = Activator.CreateInstance(typ, ag, null, null, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31));

			Array fas = (Array)typ.GetProperty("LightWeightFertigungsaufträge").GetValue(bericht);
			object fa = Assert.Single(fas.Cast<object>());
			Func<object, string, object> feld = (o, name) => o.GetType().GetField(name).GetValue(o);
			Assert.Equal("FA", feld(fa, "Kürzel"));
			Assert.Equal("7", feld(fa, "Nummer"));
			Assert.Equal(new DateTime(2026, 3, 1), feld(fa, "Von"));
			Assert.Equal(new DateTime(2026, 3, 10), feld(fa, "Bis"));
			Assert.Equal(5M, ((WertEinheit)feld(feld(fa, "AGFap"), "IstMenge")).Wert);
		}

		/// <summary>
		/// Operation report stored and loaded again (its page is missing; the report class as a page hands
		/// it its two lists): the report on "AG-78" for March 2026 with one overview line (labour, 30,00
		/// of 25,00 planned) and order FA 7 with its labour line at cost centre 4711 is saved; loaded by
		/// its number into new lists, it gives back the period, the operation and both lines.
		/// </summary>
		[Fact]
		public void ArbeitsgangBerichtSpeichernUndLaden()
		{
			User user = Datenbank.User;
			Arbeitsgang ag = new Arbeitsgang();
			ag.Nummer = "AG-78";
			ag.Bezeichnung = "Entgraten";
			ag.CanEigen = true;
			ag.Eigenleistung.Zeitobjekt.TA = new WertEinheit(5, Einheiten.GetEinheitByID((int)EEinheitenID.Minuten));
			ag.Eigenleistung.Modified = true;
			ag.Save(true);
			Type typ = typeof(Arbeitsgang).Assembly.GetType("PPS.Berichte.BerichtArbeitsgang");
			object bericht = Activator.CreateInstance(typ, ag, null, null, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31));
			FenvitoListView übersicht = Liste<FenvitoListView>(4);
			PPSComponentTreeView positionen = Liste<PPSComponentTreeView>(5);
			typ.GetField("LvÜbersicht").SetValue(bericht, übersicht);
			typ.GetField("TlvEinzelpositionen").SetValue(bericht, positionen);
			übersicht.Items.Add(new ListViewItem(new[] { "Lohn", "AG-78", "30,00", "25,00" })).SubItems[2].Tag = 30m;
			TreeListViewItem fa = new TreeListViewItem(new[] { "FA 7", "Entgraten", "", "30,00", "25,00" });
			positionen.Items.Add(fa);
			fa.Items.Add(new TreeListViewItem(new[] { "Lohn", "Entgraten", "4711", "30,00", "25,00" }));
			((SpezialBericht)bericht).Save();

			FenvitoListView übersicht2 = Liste<FenvitoListView>(4);
			PPSComponentTreeView positionen2 = Liste<PPSComponentTreeView>(5);
			object geladen = Activator.CreateInstance(typ, ((SpezialBericht)bericht).ID, übersicht2, positionen2, new Font("Arial", 9, FontStyle.Bold));

			Assert.Equal(new DateTime(2026, 3, 1), typ.GetField("DtVon").GetValue(geladen));
			Assert.Equal(ag.ID, ((Arbeitsgang)typ.GetField("Arbeitsgang").GetValue(geladen)).ID);
			Assert.Equal(new[] { "Lohn", "AG-78", "30,00", "25,00" }, übersicht2.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(i => i.Text));
			Assert.Equal(30m, übersicht2.Items[0].SubItems[2].Tag);
			TreeListViewItem fa2 = Assert.Single(positionen2.Items.Cast<TreeListViewItem>());
			Assert.Equal("FA 7", fa2.Text);
			Assert.Equal("4711", Assert.Single(fa2.Items.Cast<TreeListViewItem>()).SubItems[2].Text);
		}

		/// <summary>A list of the operation report with this many columns (overview 4, positions 5).</summary>
		private static T Liste<T>(int spalten) where T : ListView, new()
		{
			T liste = new T();
			for (int i = 0; i < spalten; i++)
				liste.Columns.Add("");
			return liste;
		}

		/// <summary>
		/// Special reports (window Spezialberichte, its zero-fixed-cost page as the window hosts it):
		/// with the window's buttons handed to the page, the export starts disabled; the report lists
		/// technology T-880's in-house operation AG-88 at position 10 (no fixed costs, a staff resource
		/// without wage cost) and enables the export.
		/// </summary>
		[Fact]
		public void NullFixkostenBerichtAufDerSeiteDesFensters()
		{
			User user = Datenbank.User;
			Datenbank.Sql("INSERT INTO technologie (aTechnologieNummer, aBezeichnung) VALUES ('T-880', 'Welle'); SET @t = LAST_INSERT_ID();"
				+ "INSERT INTO arbeitsgang (aArbeitsgangnummer, aBezeichnung, bEigenleistbar, fpFixeKosten) VALUES ('AG-88', 'Drehen', 1, 0); SET @a = LAST_INSERT_ID();"
				+ "INSERT INTO techposition (TechnologieID, PosNummer, KomponentID) VALUES (@t, 10, @a);"
				+ "INSERT INTO eigenleistung (ArbeitsgangID, fpdurchlaufzeit) VALUES (@a, 5); SET @e = LAST_INSERT_ID();"
				+ "INSERT INTO ressourcenheader (TypID) VALUES (4);"
				+ "INSERT INTO eigenleistungresszuo (EigenleistungID, RessourcenHeaderID, fpKostenTSLohn) VALUES (@e, LAST_INSERT_ID(), 0);", Datenbank.Tenant);
			SpezialBerichtKnöpfe knöpfe = new SpezialBerichtKnöpfe();
			BerichtNullFixkostenAGPanel bericht = new BerichtNullFixkostenAGPanel();
			bericht.form = knöpfe;
			bericht.InitForm();
			Assert.False(knöpfe.BuSpeichern.Enabled);
			Assert.Equal("Exportieren", knöpfe.BuSpeichern.Text);

			bericht.BerichtErstellen();

			ListViewItem item = Assert.Single(((FenvitoListView)typeof(BerichtNullFixkostenAGPanel).GetField("lvAusgabe", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(bericht))
				.Items.Cast<ListViewItem>().Where(i => i.Text == "T-880"));
			Assert.Equal(new[] { "T-880", "Welle", "10", "AG-88", "Drehen" }, item.SubItems.Cast<ListViewItem.ListViewSubItem>().Take(5).Select(s => s.Text));
			Assert.True(knöpfe.BuSpeichern.Enabled);
		}

		/// <summary>
		/// Outsourced-orders report: of three outsourced order lines of one document for order FA 7 (10 pieces,
		/// 4 received, none invoiced), the two due on 05.03.2019 are listed for that day, FL-5 with its rests,
		/// unit, address, cost centre and tax key, in red as overdue; the one due the day before is not.
		/// </summary>
		[Fact]
		public void FLBestellungenBerichtListetFaelligeZeilen()
		{
			User user = Datenbank.User;
			string zeile = "INSERT INTO bestellungartikelpositionen (BestellungID, aBelegPositionsnummer, aArtikelNummer, fpMenge, fpAbgerufeneMenge, dateLieferfrist, LieferanschriftID, SteuerschluesselID, EKFaktorID, KostenstelleID)"
				+ " VALUES (@b, '{0}', '{1}', 10, 4, '{2}', @l, @s, @e, @k); INSERT INTO fremdleistung (BAPID, FAPID) VALUES (LAST_INSERT_ID(), @p);";
			Datenbank.Sql("INSERT INTO steuerschluessel (Nummer) VALUES (919); SET @s = LAST_INSERT_ID();"
				+ "INSERT INTO kostenstelle (Nummer, eTyp) VALUES (4711, 9); SET @k = LAST_INSERT_ID();"
				+ "INSERT INTO einkauffaktor (aEKEinheit) VALUES ('Stk'); SET @e = LAST_INSERT_ID();"
				+ "INSERT INTO bestellunglieferanschriften (aBez, aBez2, aBez3) VALUES ('Werk', 'Nord', 'Halle 2'); SET @l = LAST_INSERT_ID();"
				+ "INSERT INTO fertigungsauftrag (aAuftragNummer, eArt) VALUES (7, 0); INSERT INTO fertigungsauftragsposition (AuftragID) VALUES (LAST_INSERT_ID()); SET @p = LAST_INSERT_ID();"
				+ "INSERT INTO einkaufbeleg (BelegTyp, BelegNummer) VALUES (6, 5001); SET @b = LAST_INSERT_ID();"
				+ string.Format(zeile, "1", "FL-5", "2019-03-05 17:00") + string.Format(zeile, "2", "FL-4", "2019-03-04 08:00")
				+ string.Format(zeile, "3", "FL-6", "2019-03-05 09:00"), Datenbank.Tenant);

			BerichtFLBestellungenPanel bericht = new BerichtFLBestellungenPanel();
			Func<string, object> feld = name => typeof(BerichtFLBestellungenPanel).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(bericht);
			((FenvitoDatePicker)feld("dtLiefer")).Value = new DateTime(2019, 3, 5);
			// The confirmation date left empty, as the user clears it.
			((FenvitoDatePicker)feld("dtBestätigt")).AllowEmpty = true;
			bericht.BerichtErstellen();

			// Both lines of the document due that day, each its own row.
			ListViewItem[] items = ((FenvitoListView)feld("lvAusgabe")).Items.Cast<ListViewItem>().ToArray();
			Assert.Equal(2, items.Length);
			ListViewItem item = Assert.Single(items, i => i.SubItems[((ColumnHeader)feld("chArtNr")).Index].Text == "FL-5");
			Func<string, string> text = name => item.SubItems[((ColumnHeader)feld(name)).Index].Text;
			Assert.Equal("FA7", text("chFA"));
			Assert.Equal("FL-5", text("chArtNr"));
			Assert.Equal("1", text("chPos"));
			Assert.Equal("6", text("chWarenrest"));
			Assert.Equal("10", text("chRechRest"));
			Assert.Equal("Stk", text("chEinheit"));
			Assert.Equal("Werk Nord Halle 2", text("chLieferanschrift"));
			Assert.Equal("4711", text("chKST"));
			Assert.Equal("919", text("chStSchl"));
			Assert.Equal(Color.Red, item.ForeColor);
		}

		/// <summary>
		/// Outsourced-article history of a production article: of the outsourced order lines of its
		/// orders FA 41 (entered) and FA 42 (closed) and of FA 43 of another article, the mask lists with
		/// its default status boxes only the line of FA 41; checking "abgeschlossene" adds FA 42's.
		/// </summary>
		[Fact]
		public void FremdleistungHistorieListetAuftraegeDesArtikels()
		{
			User user = Datenbank.User;
			string auftrag = "INSERT INTO fertigungsauftrag (aAuftragNummer, eArt, eStatus, OriginalTechnologieID) VALUES ({0}, 0, {1}, {2});"
				+ "INSERT INTO fertigungsauftragsposition (AuftragID) VALUES (LAST_INSERT_ID()); SET @p = LAST_INSERT_ID();"
				+ "INSERT INTO einkaufbeleg (BelegTyp, BelegNummer) VALUES (6, 60{0}); SET @b = LAST_INSERT_ID();"
				+ "INSERT INTO bestellungartikelpositionen (BestellungID, aBelegPositionsnummer, aArtikelNummer, fpMenge) VALUES (@b, '1', 'FL-VZ', 10);"
				+ "INSERT INTO fremdleistung (BAPID, FAPID) VALUES (LAST_INSERT_ID(), @p);";
			Datenbank.Sql("INSERT INTO technologie (aTechnologieNummer) VALUES ('P-41'); SET @t = LAST_INSERT_ID();"
				+ "INSERT INTO varianten (aArtikelNummer, aBez, TechnologieID) VALUES ('P-41', 'Welle', @t);"
				+ string.Format(auftrag, 41, 3, "@t") + string.Format(auftrag, 42, 5, "@t") + string.Format(auftrag, 43, 3, "@t + 1000"), Datenbank.Tenant);
			int varianteID = 0;
			using (var rd = user.Datenbankverbindung.getResultReaderEx("SELECT MAX(VariantenID) AS id FROM varianten WHERE aArtikelNummer = 'P-41'"))
				if (rd.Read())
					varianteID = rd.GetInt32("id");

			FremdleistungArtikelHistorieMaske maske = new FremdleistungArtikelHistorieMaske();
			maske.LadenProdArtDaten(new ArtikelModul.Artikel(null, varianteID));
			maske.CreateControl();
			Func<string, object> feld = name => typeof(ArtikelModul.AuswertungMaske).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(maske);
			Func<string[]> aufträge = () => ((FenvitoListView)feld("lvBelege")).Items.Cast<ListViewItem>().Select(i => i.SubItems[i.SubItems.Count - 1].Text).OrderBy(t => t).ToArray();
			Assert.Equal(new[] { "FA41" }, aufträge());

			((CheckBox)typeof(FremdleistungArtikelHistorieMaske).GetField("cbAbgeschlossen", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(maske)).Checked = true;
			Assert.Equal(new[] { "FA41", "FA42" }, aufträge());
		}
	}
}
