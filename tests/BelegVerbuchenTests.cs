using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Benutzerverwaltung;
using BelegeModul;
using BelegVerbuchen;
using BuchungModul;
using FiBuModul;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	/// <summary>
	/// Posting finished documents (004): a sales invoice goes into the ledger with its open item.
	/// </summary>
	public class BelegVerbuchenTests : IDisposable
	{
		public void Dispose()
		{
			BuchungModulTests.FiBuParameterNeuLaden();
		}

		private static string Wert(string sql)
		{
			return User.Current.Datenbankverbindung.gettext(sql);
		}

		private static decimal Betrag(string sql)
		{
			string w = Wert(sql);
			return string.IsNullOrEmpty(w) ? 0m : Convert.ToDecimal(w);
		}

		/// <summary>A finished document of customer 10001 with one line of 100 net on 8400 at the 19 % key.</summary>
		private static int Rechnung(BelegTyp typ)
		{
			Datenbank.Sql("DELETE FROM einkaufbeleg; DELETE FROM einkaufartikelpositionen;"
				+ "INSERT INTO einkaufbeleg (BelegID,BelegTyp,aBelegNummer,dateAusgang,GeschaeftspartnerID,ZahlungsbedingungID,WaehrungID,bGebucht) VALUES"
				+ " (1," + (int)typ + ",'RE1','2024-03-15',3,1,1,1);"
				+ "INSERT INTO einkaufartikelpositionen (BelegID,SachkontoID,SteuerschluesselID,fpMenge,fpEinzelPreis) VALUES (1,2,3,1,100);",
				Datenbank.Tenant);
			return 1;
		}

		// A sales invoice of 100 net at 19 % for customer 10001 → header 10001 / 8400 with
		// 119; lines 10001 S 119, 1400 S 119, 8400 H 100, 1776 H 19; an open item of 119 of type
		// Rechnung; the document is marked posted.
		[Fact]
		public void AusgangsrechnungVerbuchen()
		{
			User u = BuchungModulTests.Einrichten();
			BuchungModulTests.Kunde(u);
			Rechnung(BelegTyp.Ausgangsrechnung);

			BelegBuchung buchung = new BelegBuchung(u);
			buchung.aktSitzung = new Sitzung(u);
			buchung.VerbuchenEinzelbeleg(new Beleg_aus_DB(u, 1));

			Assert.Equal("10001/8400", Wert("SELECT CONCAT(KontoSoll,'/',KontoHaben) FROM buchung"));
			Assert.Equal(119m, Betrag("SELECT fpBetrag FROM buchung"));
			Assert.Equal(119m, Betrag("SELECT SUM(fpUmsatzSoll) FROM buchungsvorgang WHERE Konto=10001"));
			Assert.Equal(119m, Betrag("SELECT SUM(fpUmsatzSoll) FROM buchungsvorgang WHERE Konto=1400"));
			Assert.Equal(100m, Betrag("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=8400"));
			Assert.Equal(19m, Betrag("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=1776"));
			Assert.Equal(119m, Betrag("SELECT fpUmsatzSoll FROM offene_posten"));
			Assert.Equal(OPTyp.Rechnung.ID.ToString(), Wert("SELECT eOPTyp FROM offene_posten"));
			Assert.Equal("1", Wert("SELECT bVerbucht+0 FROM einkaufbeleg WHERE BelegID=1"));
		}

		// The offsetting dialog opens on the posted invoice as the posting screen opens it;
		// shown, it picks the invoice's item, and its remainder field shows the item's debit, -119,
		// read-only (the dialog's Editiermodus made the field editable, and the check refused the
		// negative amount: booking stopped); its customer field shows the account's kind and number,
		// Kunde 10001 (its description box, shown, lay over them). Its check of the fields before
		// booking passes and comes to an end (it walked the live list of controls, to which the error
		// provider adds an icon for each control it clears, and never ended); the invoice offset
		// against its open item as the dialog hands it to the posting (DatenfürBuchung: bank S /
		// customer H, the document as origin, settled in full) → the item is settled and the
		// document is paid with 119.
		[Fact]
		public void BelegGegenOffenenPostenVerrechnen()
		{
			User u = BuchungModulTests.Einrichten();
			BuchungModulTests.Kunde(u);
			Rechnung(BelegTyp.Ausgangsrechnung);
			IKontoInterface kunde = PersonKonto.PersonKontoLaden(u, 10001, KontoArt.Kunde);
			Sitzung s = new Sitzung(u);
			BelegBuchung buchung = new BelegBuchung(u);
			buchung.aktSitzung = s;
			buchung.VerbuchenEinzelbeleg(new Beleg_aus_DB(u, 1));
			using (OPVerrechnungDialog dlg = new OPVerrechnungDialog(u, Belege.BelegLaden(u, 1), s))
			{
				dlg.Show();
				Application.DoEvents();
				Control rest = (Control)typeof(OPVerrechnungDialog).GetField("tbRestbetrag", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
				Assert.Equal(-119m, ((BetragAnzeigePicker)rest).Betrag);
				Assert.True(((TextBox)rest.Controls[0]).ReadOnly);
				// the customer field (KontoPicker, its description shown): its kind, number and search
				// button are drawn where its designer places them, above the description
				KontoPicker konto = (KontoPicker)typeof(OPVerrechnungDialog).GetField("ucPersKonto", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
				Control nummer = konto.Controls.OfType<IntegerTextBox>().Single();
				Assert.Equal("Kunde 10001", konto.cobKontoKennz.Text + " " + nummer.Text);
				foreach (Control feld in new[] { konto.cobKontoKennz, nummer, konto.Controls.OfType<FenvitoButton>().Single() })
					Assert.Same(feld, konto.GetChildAtPoint(new System.Drawing.Point(feld.Left + feld.Width / 2, feld.Top + feld.Height / 2)));
				object felder = typeof(OPVerrechnungDialog).GetField("gbEingabe", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
				MethodInfo prüfen = typeof(OPVerrechnungDialog).GetMethod("ValidateAllControlsError", BindingFlags.NonPublic | BindingFlags.Instance);
				bool gültig = false;
				Thread t = new Thread(() => gültig = (bool)prüfen.Invoke(dlg, new object[] { felder }));
				t.IsBackground = true;
				t.Start();
				Assert.True(t.Join(20000) && gültig);
			}
			int opID = int.Parse(Wert("SELECT OPID FROM offene_posten"));

			Standardbuchung verrechnung = BuchungModulTests.Buchung(u, s, 1200, 1200, 119m, 0);
			verrechnung.KontoHaben = kunde;
			verrechnung.UrBelegID = 1;
			verrechnung.Herkunft = Herkunft.StandardBuchung;
			verrechnung.OPs.Add(opID);
			Assert.True(verrechnung.OPBuchung(RestbetragDialogResult.Closed, ZahlungsArt.Lastschrift, 0m, false));

			Assert.Equal("0", Wert("SELECT eStatus FROM offene_posten WHERE OPID=" + opID));
			Assert.Equal("1", Wert("SELECT bBezahlt+0 FROM einkaufbeleg WHERE BelegID=1"));
			Assert.Equal(119m, Betrag("SELECT fpBereitsBezahlt FROM einkaufbeleg WHERE BelegID=1"));
		}

		// Through the dialog's own Buchen, the remainder kept as an open item: an invoice of
		// 238 and a credit note of 119 to customer 10001 (payment terms without discount), made
		// through BelegeModul's classes and posted as the screen's Verbuchen posts them; the dialog
		// opened on the invoice, both items picked (remainder -119), bank 1200, Buchen, both
		// questions answered Yes → both items settled and the remainder one new item of 119 on the
		// customer's debit side, blocked for payment: the customer's balance stays 119 debit (-119
		// as the program counts it), as its open items, and the bank's stays 0 (the dialog's Yes
		// went into the partial-payment branch: 119 booked from the bank to the customer, both items
		// left open with 119 debit each, balance 238). Without a remainder (an invoice of 119 against the
		// credit note, only "Buchung starten?" asked) both are settled, balance 0.
		[Fact]
		public void VerrechnenMitRestbetragAlsOffenerPosten()
		{
			foreach (var fall in new[] { Tuple.Create(200m, -119m, 1), Tuple.Create(100m, 0m, 0) })
			{
				User u = BuchungModulTests.Einrichten();
				BuchungModulTests.Kunde(u);
				Datenbank.Sql("DELETE FROM einkaufbeleg; DELETE FROM einkaufartikelpositionen; UPDATE zahlungsbedingungen SET fpSkonto=0;", Datenbank.Tenant);
				Sitzung s = Sitzung.SitzungAktPeriode() ?? new Sitzung(u);
				IBeleg rechnung = Beleg(u, BelegTyp.Ausgangsrechnung, 3, 3, fall.Item1);
				IBeleg gutschrift = Beleg(u, BelegTyp.Gutschrift, 3, 3, 100m);
				BelegBuchung buchung = new BelegBuchung(u);
				buchung.aktSitzung = s;
				Assert.Equal(2, buchung.VerbuchenBelegListe(new List<IBeleg> { Belege.BelegLaden(u, rechnung.ID), Belege.BelegLaden(u, gutschrift.ID) }).Count);
				List<string> fragen = new List<string>();
				using (OPVerrechnungDialog dlg = new OPVerrechnungDialog(u, Belege.BelegLaden(u, rechnung.ID), s))
				{
					dlg.Show();
					Application.DoEvents();
					Func<string, object> feld = name => typeof(OPVerrechnungDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
					foreach (ListViewItem op in ((OffenePostenSuchPanel)feld("opSuchPanel")).OPListView.Items)
						op.Selected = true;
					((SachKontoPicker)feld("ucSachkonto")).Konto = KontoFactory.CreateKonto(u, 1200, KontoArt.Sachkonto);
					Assert.Equal(fall.Item2, ((BetragAnzeigePicker)feld("tbRestbetrag")).Betrag);
					FenvitoTests.MitAntwort(m => m.GetType().Name == "MessageBoxForm" && m.DialogResult == DialogResult.None, m =>
					{
						fragen.Add((string)m.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m));
						m.DialogResult = DialogResult.Yes;
					}, () => ((Button)feld("buOPBuchen")).PerformClick());
					Assert.Equal(DialogResult.OK, dlg.DialogResult);
				}
				Assert.Equal(fall.Item3 + 1, fragen.Count);
				Assert.Equal("Buchung starten?", fragen.Last());
				Assert.Equal(fall.Item2, PersonKonto.PersonKontoLaden(u, 10001, KontoArt.Kunde).SaldoAktuell);
				Assert.Equal(-fall.Item2, Betrag("SELECT SUM(fpRestbetragSoll-fpRestbetragHaben) FROM offene_posten WHERE eStatus<>0"));
				Assert.Equal(fall.Item3.ToString(), Wert("SELECT COUNT(*) FROM offene_posten WHERE eStatus<>0"));
				Assert.Equal(fall.Item3.ToString(), Wert("SELECT COUNT(*) FROM offene_posten WHERE eStatus<>0 AND bZahlungGesperrt=1"));
				Assert.Equal(0m, SachKonto.SachKontoLaden(u, 1200).SaldoAktuell);
			}
		}

		/// <summary>
		/// A finished document of the partner with one line of the price net at the tax key, made
		/// through BelegeModul's document classes, dated 15.03.2024.
		/// </summary>
		private static IBeleg Beleg(User u, BelegTyp typ, int partner, int stSchl, decimal preis)
		{
			IBeleg beleg = Belege.BelegErzeugen(u, typ);
			beleg.QueryEditmode();
			beleg.Geschäftspartner = GeschäftspartnerModul.Geschäftspartner.CreateGeschäftspartner(partner);
			beleg.Zahlungsbedingung = new Zahlungsbedingung(u, 1);
			beleg.BelegDatum = new FenvitoDate(new DateTime(2024, 3, 15));
			beleg.FälligkeitsDatum = new FenvitoDate(new DateTime(2024, 4, 14));
			BasisArtikelPosition zeile = new BasisArtikelPosition(beleg, PositionsTyp.Artikel);
			zeile.Steuerschlüssel = new Steuerschlüssel(u, stSchl);
			zeile.Menge = 1;
			zeile.EinzelPreis = preis;
			beleg.Positionen.Add(zeile);
			beleg.Abgeschlossen = true;
			beleg.Save();
			beleg.LeaveEditmode();
			// the currency, which the (absent) sales and purchase windows give a document
			Datenbank.Sql("UPDATE einkaufbeleg SET WaehrungID=1;", Datenbank.Tenant);
			return beleg;
		}

		// As the posting screen runs it: the documents chosen in its list go through
		// VerbuchenBelegListe in the user's open session of the period (a new one where there is
		// none); the finished one is posted, the unfinished one is skipped and named in Fehler.
		[Fact]
		public void GewählteBelegeVerbuchen()
		{
			User u = BuchungModulTests.Einrichten();
			BuchungModulTests.Kunde(u);
			Rechnung(BelegTyp.Ausgangsrechnung);
			Datenbank.Sql("INSERT INTO einkaufbeleg (BelegID,BelegTyp,aBelegNummer,dateAusgang,GeschaeftspartnerID,ZahlungsbedingungID,WaehrungID,bGebucht) VALUES"
				+ " (2," + (int)BelegTyp.Ausgangsrechnung + ",'RE2','2024-03-15',3,1,1,0);", Datenbank.Tenant);
			BelegBuchung buchung = new BelegBuchung(u);
			buchung.aktSitzung = Sitzung.SitzungAktPeriode() ?? new Sitzung(u);
			List<IBeleg> gebucht = buchung.VerbuchenBelegListe(new List<IBeleg> { Belege.BelegLaden(u, 1), Belege.BelegLaden(u, 2) });
			Assert.Equal(1, Assert.Single(gebucht).ID);

			Assert.Contains("RE2", buchung.Fehler);
			Assert.Equal("1", Wert("SELECT COUNT(*) FROM buchung"));
			Assert.Equal("1,0", Wert("SELECT GROUP_CONCAT(bVerbucht+0 ORDER BY BelegID) FROM einkaufbeleg"));
		}

		// The posting screen's list of unposted sales documents (BelegeSuchPanel, searched with
		// "*") shows a finished invoice, of the kind its filter names (536870917), with its second
		// number, discount and printed flag; with no date entered it sets no date bound.
		[Fact]
		public void BelegeListeZeigtUngebuchteBelege()
		{
			User u = BuchungModulTests.Einrichten();
			BuchungModulTests.Kunde(u);
			Datenbank.Sql("DELETE FROM einkaufbeleg; INSERT INTO einkaufbeleg (BelegID,BelegTyp,BelegNummer,aBelegNummer2,dateAusgang,dateFaellig,GeschaeftspartnerID,fpGesamtwert,fpSteuerBetrag,fpBelegRabatt,bAusgedruckt,bGebucht)"
				+ " VALUES (1,536870917,5,'AB7','2024-03-15','2024-04-15',3,100,19,3,1,1);", Datenbank.Tenant);
			using (BelegeSuchPanel p = new BelegeSuchPanel())
			{
				p.Bereich = WaWiBereich.Verkauf;
				p.User = u;
				p.tbSuche.Text = "*";
				p.SucheBeginnen();
				ListViewItem item = Assert.Single(p.BelegeListView.Items.Cast<ListViewItem>());
				Assert.Equal(1, Convert.ToInt32(item.Tag));
				string[] zellen = item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(z => z.Text).ToArray();
				Assert.Contains("AB7", zellen);
				Assert.Contains(3m.ToString("n2"), zellen);
				Assert.Contains("ja", zellen);
			}
		}

		// The sales posting screen (its base is the purchase screen's too), made as
		// the tests make licensed windows, then its constructor's steps up to its first search, with
		// an invoice made through the document classes, shown at its opening size:
		// the search panel's date fields lie within the window, and both lists (unposted and posted
		// documents) hold ten rows of the listed invoice's row height (it opened 684 x 300: one row,
		// the date fields past its right edge).
		[Fact]
		public void BuchungsfensterZeigtSuchfelderUndZeilen()
		{
			User u = BuchungModulTests.Einrichten();
			BuchungModulTests.Kunde(u);
			Beleg(u, BelegTyp.Ausgangsrechnung, 3, 3, 100);
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(BelegVerbuchenFormBase);
			using (VerkaufbelegverbuchenForm f = PPSRessourcenTests.Fenster<VerkaufbelegverbuchenForm>())
			{
				t.GetField("bereich", alle).SetValue(f, WaWiBereich.Verkauf);
				t.GetMethod("InitializeComponent", alle).Invoke(f, null);
				BelegeSuchPanel p = (BelegeSuchPanel)t.GetField("ucSuchPanel", alle).GetValue(f);
				typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new object[] { p, null, true });
				f.Show();
				Application.DoEvents();
				foreach (string datum in new[] { "tbdatumvon", "tbDatumBis" })
				{
					Control d = (Control)typeof(BelegeSuchPanel).GetField(datum, alle).GetValue(p);
					Assert.True(f.ClientRectangle.Contains(f.RectangleToClient(d.RectangleToScreen(d.ClientRectangle))), datum);
				}
				System.Drawing.Rectangle zeile = p.BelegeListView.GetItemRect(0);
				foreach (ListView lv in new ListView[] { p.BelegeListView, p.GebuchteBelegeListView })
					Assert.True(lv.ClientSize.Height >= zeile.Top + 10 * zeile.Height, lv.ClientSize.Height + " / " + zeile);
			}
		}

		// As the program joins it, sales and purchase: an invoice of 100 net at 19 % made and
		// finished through BelegeModul's document classes is stored under the kind number the
		// posting screen's list filters by (536870917, 1610612741), with its totals and its creation
		// date (the ledger's start date bounds the list), so the list of unposted documents shows it;
		// the screen's Verbuchen loads it by the list's key and posts it through BelegBuchung
		// (10001 / 8400 and 4400 / 70001, 119). Till then the month close counts the purchase invoice.
		[Fact]
		public void GespeicherteRechnungenListenUndVerbuchen()
		{
			User u = BuchungModulTests.Einrichten();
			BuchungModulTests.Kunde(u);
			PersonKonto lieferant = new PersonKonto(u, KontoArt.Lieferant);
			Datenbank.Sql("DELETE FROM einkaufbeleg; DELETE FROM einkaufartikelpositionen; UPDATE fibuparameter SET dateStartFibu='2024-01-01';"
				+ "INSERT INTO kunden (KundenID,Nummer,eTyp,aFirm1,aFirmBez1,KontoID,ZBedID) VALUES (4,70001,2,'Lieferant AG','Lieferant AG'," + lieferant.ID + ",1);", Datenbank.Tenant);
			BuchungModulTests.FiBuParameterNeuLaden();
			BelegBuchung buchung = new BelegBuchung(u);
			buchung.aktSitzung = Sitzung.SitzungAktPeriode() ?? new Sitzung(u);
			foreach (var fall in new[] { Tuple.Create(BelegTyp.Ausgangsrechnung, 3, 3, WaWiBereich.Verkauf, "10001/8400"),
				Tuple.Create(BelegTyp.Eingangsrechnung, 4, 9, WaWiBereich.Einkauf, "4400/70001") })
			{
				IBeleg beleg = Beleg(u, fall.Item1, fall.Item2, fall.Item3, 100);
				int offen = new BuchungPeriode(u, BPStatus.Aktuell).BelegeAll;
				using (BelegeSuchPanel p = new BelegeSuchPanel())
				{
					p.Bereich = fall.Item4;
					p.User = u;
					p.tbSuche.Text = "*";
					p.SucheBeginnen();
					ListViewItem item = Assert.Single(p.BelegeListView.Items.Cast<ListViewItem>());
					Assert.Single(buchung.VerbuchenBelegListe(new List<IBeleg> { Belege.BelegLaden(u, Convert.ToInt32(item.Tag)) }));
				}
				Assert.Equal(fall.Item5 + "/119", Wert("SELECT CONCAT(KontoSoll,'/',KontoHaben,'/',ROUND(fpBetrag)) FROM buchung WHERE UrBelegID=" + beleg.ID));
				Assert.Equal(fall.Item4 == WaWiBereich.Einkauf ? "1/0" : "0/0", offen + "/" + new BuchungPeriode(u, BPStatus.Aktuell).BelegeAll);
			}
		}

		// An unfinished document and one already posted are refused.
		[Fact]
		public void NurAbgeschlosseneUngebuchteBelege()
		{
			User u = BuchungModulTests.Einrichten();
			BuchungModulTests.Kunde(u);
			Rechnung(BelegTyp.Ausgangsrechnung);
			BelegBuchung buchung = new BelegBuchung(u);
			buchung.aktSitzung = new Sitzung(u);
			Datenbank.Sql("UPDATE einkaufbeleg SET bGebucht=0;", Datenbank.Tenant);
			Assert.Throws<ApplicationException>(() => buchung.VerbuchenEinzelbeleg(new Beleg_aus_DB(u, 1)));
			Datenbank.Sql("UPDATE einkaufbeleg SET bGebucht=1, bVerbucht=1;", Datenbank.Tenant);
			Assert.Throws<ApplicationException>(() => buchung.VerbuchenEinzelbeleg(new Beleg_aus_DB(u, 1)));
			Assert.Equal("0", Wert("SELECT COUNT(*) FROM buchung"));
		}

		// A receipt of 20 net (23.80 gross) put into the till: a closed copy of type KassenBon
		// is made, the cash sheet gets an income receipt of 23.80 and its balance grows by it.
		[Fact]
		public void KassenbonInKasseBuchen()
		{
			User u = BuchungModulTests.Einrichten();
			BuchungModulTests.Kunde(u);
			Rechnung(BelegTyp.Ausgangsrechnung);
			Datenbank.Sql("UPDATE einkaufartikelpositionen SET fpEinzelPreis=20;"
				+ "DELETE FROM kassenbeleg; DELETE FROM kassenblatt; DELETE FROM kassenbuch;", Datenbank.Tenant);
			Kassenbuch buch = new Kassenbuch(u);
			buch.Endbestand = 500m;
			Kassenblatt blatt = new Kassenblatt(u, buch);
			blatt.Save();

			blatt.BelegInKasseBuchen(new Beleg_aus_DB(u, 1));

			Assert.Equal(23.80m, Betrag("SELECT fpEinnahmen FROM kassenbeleg"));
			Assert.Equal("1", Wert("SELECT COUNT(*) FROM einkaufbeleg WHERE bGebucht=1 AND BelegTyp=" + (int)BelegTyp.KassenBon));
			Assert.Equal(523.80m, Betrag("SELECT fpEndbestand FROM kassenblatt WHERE KassenblattID=" + blatt.ID));
		}

		// For a posted document: deleting its booking removes its open item and reopens the
		// document (Verbucht false), so it can be posted again.
		[Fact]
		public void BelegbuchungLöschenÖffnetBeleg()
		{
			User u = BuchungModulTests.Einrichten();
			BuchungModulTests.Kunde(u);
			Rechnung(BelegTyp.Ausgangsrechnung);
			BelegBuchung buchung = new BelegBuchung(u);
			buchung.aktSitzung = new Sitzung(u);
			buchung.VerbuchenEinzelbeleg(new Beleg_aus_DB(u, 1));

			new Standardbuchung(u, int.Parse(Wert("SELECT BuchungID FROM buchung"))).Delete();

			Assert.Equal("0", Wert("SELECT COUNT(*) FROM offene_posten"));
			Assert.Equal("0", Wert("SELECT bVerbucht+0 FROM einkaufbeleg WHERE BelegID=1"));
			Assert.Equal(0m, PersonKonto.PersonKontoLaden(u, 10001, KontoArt.Kunde).SaldoAktuell);
		}

		// Under Ist-Versteuerung: the invoice's VAT goes to the key's account for tax not yet
		// due (1766), as the journal entry does, not to 1776.
		[Fact]
		public void AusgangsrechnungIstVersteuerung()
		{
			User u = BuchungModulTests.Einrichten();
			Datenbank.Sql("UPDATE fibuparameter SET bSollBesteuerung=0;"
				+ "INSERT INTO sachkonto (SachKontoID,Nummer,SKRNummer,aBezeichnung,eFunktion,KontoKlasse) VALUES (20,1766,3,'USt nicht fällig',1,1);"
				+ "UPDATE steuerschluessel SET MwStNFKonto=20 WHERE SteuerschluesselID=3;", Datenbank.Tenant);
			BuchungModulTests.FiBuParameterNeuLaden();
			BuchungModulTests.Kunde(u);
			Rechnung(BelegTyp.Ausgangsrechnung);
			BelegBuchung buchung = new BelegBuchung(u);
			buchung.aktSitzung = new Sitzung(u);
			buchung.VerbuchenEinzelbeleg(new Beleg_aus_DB(u, 1));

			Assert.Equal(19m, Betrag("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=1766"));
			Assert.Equal(0m, Betrag("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=1776"));
		}
	}
}
