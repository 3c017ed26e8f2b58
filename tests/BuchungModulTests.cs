using System;
using System.Linq;
using System.Reflection;
using Benutzerverwaltung;
using BuchungModul;
using FiBuModul;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	/// <summary>
	/// The posting engine (025): journal entries with tax and open items, split postings, paying
	/// open items, reversing bookings, posting sessions, recurring bookings, due dates and cash
	/// discount, payment runs, the cash book and dunning.
	/// </summary>
	public class BuchungModulTests : IDisposable
	{
		/// <summary>The cached ledger set-up of these tests is not left to the next test class.</summary>
		public void Dispose()
		{
			FiBuParameterNeuLaden();
		}

		internal static void FiBuParameterNeuLaden()
		{
			typeof(FiBuParameter).GetField("staticParameter", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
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

		/// <summary>
		/// SKR03 in fiscal year 2024, period 03/2024 current and 04/2024 next; accounts 1200 bank,
		/// 8400 revenue 19 %, 8300 revenue 7 %, 1776 VAT 19 %, 1771 VAT 7 %, 4400 costs, 1400
		/// receivables, 1576 input tax, 3736 discount received; tax keys 3 (19 %) and 2 (7 %); an open
		/// session.
		/// </summary>
		internal static User Einrichten()
		{
			// the program's classes work on the current login's connection
			User u = Datenbank.User == null ? null : User.Current;
			Datenbank.Sql("SET FOREIGN_KEY_CHECKS=0; DELETE FROM fibuparameter; DELETE FROM geschaeftsjahr; DELETE FROM buchungsperiode; DELETE FROM sachkonto WHERE SachKontoID<>0;"
				+ "DELETE FROM monatsabschluss; DELETE FROM steuerschluessel WHERE SteuerschluesselID<>0; DELETE FROM personenkonto; DELETE FROM kunden WHERE KundenID>2;"
				+ "DELETE FROM buchung; DELETE FROM buchungsvorgang; DELETE FROM sitzung; DELETE FROM offene_posten;"
				+ "DELETE FROM zahlung; DELETE FROM zahlungsposition; DELETE FROM opzahlungzuordnung;"
				+ "DELETE FROM wiederkehrendebuchung; DELETE FROM wksachkonto; DELETE FROM kostenstelle; DELETE FROM kstkontozuordnung;"
				+ "DELETE FROM zahlungsbedingungen; DELETE FROM datensatzsperre;"
				+ "INSERT INTO steuerschluessel (SteuerschluesselID,Nummer,eSchluesselart,aBezeichnung,fpSteuersatz,Erloeskonto,MwStKonto,SkontoKonto) VALUES"
				+ " (3,3,1,'USt 19 %',19,2,3,9),(2,2,1,'USt 7 %',7,5,6,9),(9,9,2,'VSt 19 %',19,NULL,NULL,9);"
				+ "UPDATE steuerschluessel SET VStKonto=8, Kostenkonto=4 WHERE SteuerschluesselID=9;"
				+ "INSERT INTO geschaeftsjahr (JahrID,dateBeginn,dateEnde,eJahrTyp) VALUES (1,'2024-01-01','2024-12-31',1);"
				+ "INSERT INTO buchungsperiode (PeriodeID,JahrID,Monat,Jahr,Quartal,eStatus) VALUES (3,1,3,2024,1,1),(4,1,4,2024,2,2);"
				+ "INSERT INTO fibuparameter (FiBuParameterID,eSKR,eKontonummern,GeschaeftsJahrID,bEingerichtet,bSollBesteuerung) VALUES (1,3,4,1,1,1);"
				+ "INSERT INTO sachkonto (SachKontoID,Nummer,SKRNummer,aBezeichnung,eFunktion,KontoKlasse) VALUES"
				+ " (1,1200,3,'Bank',3,1),(2,8400,3,'Erlöse 19 %',1,8),(3,1776,3,'Umsatzsteuer 19 %',1,1),(4,4400,3,'Kosten',0,4),"
				+ " (5,8300,3,'Erlöse 7 %',1,8),(6,1771,3,'Umsatzsteuer 7 %',1,1),(7,1400,3,'Forderungen',0,1),(8,1576,3,'Vorsteuer 19 %',2,1),"
				+ " (9,3736,3,'Skonto',0,3),(10,1600,3,'Verbindlichkeiten',0,1),(11,9000,3,'Saldenvorträge Sachkonten',0,9),(12,9008,3,'Saldenvorträge Debitoren',0,9),(13,9009,3,'Saldenvorträge Kreditoren',0,9);"
				+ "UPDATE fibuparameter SET KontoForderungen=7, KontoVerbindlichkeiten=10, KontoSaldenvortragSK=11, KontoSaldenvortragKu=12, KontoSaldenvortragLi=13;"
				+ "INSERT INTO zahlungsbedingungen (ZBedID,aMatchcode,aBezeichnung,SkontoTage,NettoTage,fpSkonto) VALUES (1,'1','2 % 10 Tage, 30 Tage netto',10,30,2);",
				Datenbank.Tenant);
			// the ledger set-up is cached per program run: load it again from the new tables
			FiBuParameterNeuLaden();
			FiBuParameter.GetFibuParameter(u);
			return u;
		}

		/// <summary>Customer 10001 (KundenID 3; 1 and 2 are the default partners) with its person account and payment terms 1 (2 % 10 days, 30 net).</summary>
		internal static IKontoInterface Kunde(User u)
		{
			PersonKonto neu = new PersonKonto(u, KontoArt.Kunde);
			Datenbank.Sql("INSERT INTO kunden (KundenID,Nummer,eTyp,aFirm1,aFirmBez1,KontoID,ZBedID) VALUES (3,10001,1,'Muster GmbH','Muster GmbH'," + neu.ID + ",1);",
				Datenbank.Tenant);
			return PersonKonto.PersonKontoLaden(u, 10001, KontoArt.Kunde);
		}

		private static IKontoInterface Konto(User u, int nummer)
		{
			return KontoFactory.CreateKonto(u, nummer, KontoArt.Sachkonto);
		}

		internal static Standardbuchung Buchung(User u, Sitzung s, int soll, int haben, decimal betrag, int stSchl)
		{
			Standardbuchung b = new Standardbuchung(u);
			b.AktPeriode = new BuchungPeriode(u, BPStatus.Aktuell);
			b.SitzungID = s.ID;
			b.KontoSoll = Konto(u, soll);
			b.KontoHaben = Konto(u, haben);
			b.AktStSchl = Steuerschlüssel.SteuerschlüsselLaden(u, stSchl);
			b.Betrag = betrag;
			b.Belegdatum = new DateTime(2024, 3, 15);
			b.BuchungDatum = new DateTime(2024, 3, 15);
			return b;
		}

		// 119.00 from 1200 to 8400 with the 19 % key → 1200 S 119, 8400 H 100, 1776 H 19, and
		// the account balances follow.
		[Fact]
		public void StandardbuchungMitSteuer()
		{
			User u = Einrichten();
			Sitzung s = new Sitzung(u);
			Buchung(u, s, 1200, 8400, 119m, 3).StandardBuchungVerbuchen();

			Assert.Equal(19m, Betrag("SELECT fpSteuerBetrag1 FROM buchung"));
			Assert.Equal(100m, Betrag("SELECT fpStSchlWert1 FROM buchung"));
			Assert.Equal(119m, Betrag("SELECT SUM(fpUmsatzSoll) FROM buchungsvorgang WHERE Konto=1200"));
			Assert.Equal(100m, Betrag("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=8400"));
			Assert.Equal(19m, Betrag("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=1776"));
			Assert.Equal(100m, SachKonto.SachKontoLaden(u, 8400).SaldoAktuell);
			Assert.Equal(-119m, SachKonto.SachKontoLaden(u, 1200).SaldoAktuell);
			Assert.Equal(19m, SachKonto.SachKontoLaden(u, 1776).SaldoAktuell);
		}

		// In the posting dialog, as the main menu's posting opens it, as its user enters postings:
		// Neu, the open session, the accounts typed as ledger accounts (1200 to 8400), the 19 % key (as
		// its search picks it) and 119.00 entered, booked with Buchen-F2 → stored with its tax; Neu
		// again, 4400 to 1200 and 50.00 without a key, booked → stored without tax; one of 70.00 booked
		// and deleted at once (Löschen: gone, its lines no longer shown). The dialog shown,
		// its fields are the controls at their middles: no picker lies over them (a session, tax-key or
		// amount picker kept a user control's height of 150). On the OP tab after Neu, a customer's
		// open item (an invoice without tax) is listed inside the page, its row the control at its
		// place, with the list collapsed and expanded (the list lay below the page's edge), the expand
		// button over the expanded list, and a click on the row picks the item.
		[Fact]
		public void BuchungImDialog()
		{
			User u = Einrichten();
			Sitzung s = new Sitzung(u);
			Standardbuchung rechnung = Buchung(u, s, 1200, 8400, 119m, 0);
			rechnung.KontoSoll = Kunde(u);
			rechnung.StandardBuchungVerbuchen();
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			using (StandardbuchungDialog1 f = Buchungsdialog(u))
			{
				Func<string, object> feld = name => typeof(StandardbuchungDialog1).GetField(name, alle).GetValue(f);
				f.Show();
				foreach (string name in new[] { "tbBelegNr1", "cbPeriodischbuchen", "tbBearbeiter", "tbSoAktJSaldo", "tbZahlungsbetrag", "buErweiternOP" })
				{
					System.Windows.Forms.Control c = (System.Windows.Forms.Control)feld(name);
					Assert.Same(c, c.Parent.GetChildAtPoint(new System.Drawing.Point(c.Left + c.Width / 2, c.Top + c.Height / 2)));
				}
				Action<int, int, Steuerschlüssel, decimal> buchen = (soll, haben, schlüssel, betrag) =>
				{
					Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buNeu")));
					((SitzungPicker)feld("ucSitzung1")).Sitzung = s;
					foreach (KontoPicker picker in new[] { (KontoPicker)feld("ucKontoSoll"), (KontoPicker)feld("ucKontoHaben") })
					{
						picker.cobKontoKennz.SelectedItem = KontoArt.Sachkonto;
						picker.Nummer = (picker == feld("ucKontoSoll") ? soll : haben).ToString();
						typeof(KontoPicker).GetMethod("PickerValidating", alle).Invoke(picker, null);
					}
					if (schlüssel != null)
						((SteuerschlüsselPicker)feld("ucStSchl1")).Steuerschlüssel = schlüssel;
					DecimalTextBox tbBetrag = (DecimalTextBox)feld("tbBetrag");
					tbBetrag.Value = betrag;
					typeof(System.Windows.Forms.Control).GetMethod("OnValidated", alle).Invoke(tbBetrag, new object[] { EventArgs.Empty });
					Assert.True(((System.Windows.Forms.ToolBarButton)typeof(FenvitoBaseForm).GetField("buSpeichern", alle).GetValue(f)).Enabled);
					Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
				};
				buchen(1200, 8400, Steuerschlüssel.SteuerschlüsselLaden(u, 3), 119m);
				buchen(4400, 1200, null, 50m);
				buchen(4400, 1200, null, 70m);
				// the entry just booked is deleted at once, its lines no longer shown
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buLöschen")));
				Assert.Empty(((BuchungSuchPanel1)feld("ucSuchPanel")).Buchungnachweis.Items);
				System.Windows.Forms.TabPage tabOP = (System.Windows.Forms.TabPage)feld("tabOP");
				((System.Windows.Forms.TabControl)feld("tcFormular")).SelectedTab = tabOP;
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buNeu")));
				((KontoPicker)feld("ucPersKonto")).Konto = rechnung.KontoSoll;
				System.Windows.Forms.ListView liste = ((OffenePostenSuchPanel)feld("opSuchPanel")).OPListView;
				foreach (bool erweitert in new[] { false, true })
				{
					if (erweitert)
						((System.Windows.Forms.Button)feld("buErweiternOP")).PerformClick();
					System.Drawing.Rectangle r = liste.Items[0].Bounds;
					System.Drawing.Point p = tabOP.PointToClient(liste.PointToScreen(new System.Drawing.Point(r.X + 20, r.Y + r.Height / 2)));
					Assert.True(tabOP.ClientRectangle.Contains(p));
					Assert.Same(feld("opSuchPanel"), tabOP.GetChildAtPoint(p));
				}
				PPSRessourcenTests.MausKlick(liste, 0, 20, false);
				Assert.Equal(119m, ((BetragAnzeigePicker)feld("tbRestbetrag")).Betrag);
			}
			// the invoice and the two postings
			Assert.Equal("3", Wert("SELECT COUNT(*) FROM buchung"));
			Assert.Equal(19m, Betrag("SELECT SUM(fpSteuerBetrag1) FROM buchung"));
			Assert.Equal(119m, Betrag("SELECT SUM(fpUmsatzSoll) FROM buchungsvorgang WHERE Konto=1200"));
		}

		/// <summary>The posting dialog as the main menu opens it, made as the tests make licensed windows, then its constructor's step.</summary>
		private static StandardbuchungDialog1 Buchungsdialog(User u)
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			StandardbuchungDialog1 f = PPSRessourcenTests.Fenster<StandardbuchungDialog1>();
			// the menu hands the dialog the current login, on whose connection the posting classes work
			typeof(FenvitoBaseForm).GetField("user", alle).SetValue(f, u);
			typeof(FenvitoBaseForm).GetField("dbConn", alle).SetValue(f, u.Datenbankverbindung);
			typeof(StandardbuchungDialog1).GetMethod("Einrichten", alle).Invoke(f, null);
			return f;
		}

		// Two bookings stored in a session, the dialog shown, the session picked: the
		// first clicked in the list (its three lines shown), Bearbeiten, a new Beleg-Nr. typed marks it changed and Speichern
		// stores it; the second clicked, Bearbeiten: its amount stays locked and leaving it marks nothing;
		// a new Beleg-Nr. typed and Verwerfen (Yes) shows the stored one; a new Beleg-Nr. typed and the
		// first clicked, answered No: nothing stored, the first shown, no edit lock left; its Beleg-Nr.
		// changed and the dialog closed, answered Yes: stored.
		[Fact]
		public void GespeicherteBuchungImDialogÄndern()
		{
			User u = Einrichten();
			Sitzung s = new Sitzung(u);
			Standardbuchung[] b = { Buchung(u, s, 1200, 8400, 119m, 3), Buchung(u, s, 4400, 1200, 50m, 0) };
			foreach (Standardbuchung x in b)
				x.StandardBuchungVerbuchen();
			Func<int, string> beleg = i => Wert("SELECT CONCAT(aBelegnr1,'|',fpBetrag) FROM buchung WHERE BuchungID=" + b[i].ID);
			using (StandardbuchungDialog1 f = Buchungsdialog(u))
			{
				f.Show();
				((SitzungPicker)Feld(f, "ucSitzung1")).Sitzung = s;
				System.Windows.Forms.ListView liste = ((BuchungSuchPanel1)Feld(f, "ucSuchPanel")).BuchungListView;
				System.Windows.Forms.Control belegNr = (System.Windows.Forms.Control)Feld(f, "tbBelegNr1");
				DecimalTextBox betrag = (DecimalTextBox)Feld(f, "tbBetrag");
				int fragen = 0;
				Action<System.Windows.Forms.DialogResult, Action> antwort = (a, aktion) => FenvitoTests.MitAntwort(m => m.GetType().Name == "MessageBoxForm"
					&& m.DialogResult == System.Windows.Forms.DialogResult.None, m => { fragen++; m.DialogResult = a; }, aktion);
				Action<int> bearbeiten = zeile =>
				{
					PPSRessourcenTests.MausKlick(liste, zeile, 20, false);
					PPSRessourcenTests.Klicken(f, "buBearbeiten");
				};
				bearbeiten(0);
				// the picked booking's lines are shown: the revenue, the tax and the bank account
				Assert.Equal(3, ((BuchungSuchPanel1)Feld(f, "ucSuchPanel")).Buchungnachweis.Items.Count);
				belegNr.Text = "R-100X";
				PPSRessourcenTests.Klicken(f, "buSpeichern");
				Assert.Equal("R-100X|119.0000", beleg(0));
				bearbeiten(1);
				// the posted amount is not opened, and leaving it marks nothing, as a stored entry keeps its posting
				typeof(System.Windows.Forms.Control).GetMethod("OnValidated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(betrag, new object[] { EventArgs.Empty });
				Assert.Equal("True|False|False", betrag.Protected + "|" + ((FenvitoTextBox)belegNr).Protected + "|" + ((System.Windows.Forms.ToolBarButton)Feld(f, "buSpeichern")).Enabled);
				belegNr.Text = "R-101V";
				antwort(System.Windows.Forms.DialogResult.Yes, () => PPSRessourcenTests.Klicken(f, "buVerwerfen"));
				Assert.Equal("", belegNr.Text);
				bearbeiten(1);
				belegNr.Text = "R-101X";
				antwort(System.Windows.Forms.DialogResult.No, () => PPSRessourcenTests.MausKlick(liste, 0, 20, false));
				// each booking left (picked over, Verwerfen, No) left its edit lock
				Assert.Equal("2|R-100X|0", fragen + "|" + belegNr.Text + "|" + Wert("SELECT COUNT(*) FROM datensatzsperre WHERE aTabelle='buchung'"));
				bearbeiten(0);
				belegNr.Text = "R-100Y";
				antwort(System.Windows.Forms.DialogResult.Yes, f.Close);
				Assert.Equal(3, fragen);
			}
			Assert.Equal("R-100Y|119.0000", beleg(0));
			Assert.Equal("|50.0000", beleg(1));
		}

		// Deleting booking no. 2 of 3 reverses its turnover; no. 3 becomes no. 2. Bookings of
		// another fiscal year keep their numbers, and so do their lines.
		[Fact]
		public void BuchungLöschenNummernAufrücken()
		{
			User u = Einrichten();
			Sitzung s = new Sitzung(u);
			Buchung(u, s, 1200, 8400, 119m, 3).StandardBuchungVerbuchen();
			Standardbuchung zweite = Buchung(u, s, 1200, 8400, 238m, 3);
			zweite.StandardBuchungVerbuchen();
			Standardbuchung dritte = Buchung(u, s, 1200, 8300, 107m, 2);
			dritte.StandardBuchungVerbuchen();
			// a later booking of another fiscal year
			Datenbank.Sql("INSERT INTO buchungsperiode (PeriodeID,JahrID,Monat,Jahr,Quartal,eStatus) VALUES (99,2,1,2025,1,0);"
				+ "INSERT INTO buchung (BuchungID,PeriodeID,Nummer) VALUES (1000,99,7);"
				+ "INSERT INTO buchungsvorgang (BuchungvorgangID,BuchungID,Nummer) VALUES (1000,1000,7);", Datenbank.Tenant);

			new Standardbuchung(u, zweite.ID).Delete();

			Assert.Equal(100m, SachKonto.SachKontoLaden(u, 8400).SaldoAktuell);
			Assert.Equal(-226m, SachKonto.SachKontoLaden(u, 1200).SaldoAktuell);
			Assert.Equal("1,2", Wert("SELECT GROUP_CONCAT(Nummer ORDER BY BuchungID) FROM buchung WHERE PeriodeID=3"));

			// the last booking of the year: no later one to renumber in it
			new Standardbuchung(u, dritte.ID).Delete();
			Assert.Equal("7|7", Wert("SELECT CONCAT(b.Nummer,'|',bv.Nummer) FROM buchung b JOIN buchungsvorgang bv ON bv.BuchungID=b.BuchungID WHERE b.BuchungID=1000"));
		}

		// On a set-up whose carry-forward accounts are left empty (a new chart without them):
		// deleting a booking reverses its turnover.
		[Fact]
		public void BuchungLöschenOhneVortragskonten()
		{
			User u = Einrichten();
			Datenbank.Sql("UPDATE fibuparameter SET KontoSaldenvortragSK=NULL, KontoSaldenvortragKu=NULL, KontoSaldenvortragLi=NULL;", Datenbank.Tenant);
			FiBuParameterNeuLaden();
			Standardbuchung b = Buchung(u, new Sitzung(u), 1200, 8400, 119m, 3);
			b.StandardBuchungVerbuchen();

			new Standardbuchung(u, b.ID).Delete();

			Assert.Equal(0m, SachKonto.SachKontoLaden(u, 8400).SaldoAktuell);
			Assert.Equal("0", Wert("SELECT COUNT(*) FROM buchung"));
		}

		// Closing a session marks its bookings posted (eStapelKennzeichen 1) and the session
		// inactive; a posted booking can no longer be deleted.
		[Fact]
		public void SitzungBeenden()
		{
			User u = Einrichten();
			Sitzung s = new Sitzung(u);
			Standardbuchung b = Buchung(u, s, 1200, 8400, 119m, 3);
			b.StandardBuchungVerbuchen();
			Buchung(u, s, 4400, 1200, 50m, 0).StandardBuchungVerbuchen();

			Sitzung.SitzungBeenden(u, s);

			Assert.Equal("0", Wert("SELECT bAktiv+0 FROM sitzung WHERE SitzungID=" + s.ID));
			Assert.Equal("2", Wert("SELECT COUNT(*) FROM buchung WHERE eStapelKennzeichen=1 AND SitzungID=" + s.ID));
			Assert.Throws<ApplicationException>(() => new Standardbuchung(u, b.ID).Delete());
		}

		// A booking posted periodically stores its recurring booking with the number of
		// repetitions.
		[Fact]
		public void WiederkehrendeBuchungSpeichern()
		{
			User u = Einrichten();
			Standardbuchung b = Buchung(u, new Sitzung(u), 4400, 1200, 50m, 0);
			b.PeriodischVerbuchen = true;
			b.AnzWiederholungen = 12;
			b.WiederkehrendeZBEDID = -1;
			b.StandardBuchungVerbuchen();

			Assert.Equal("12", Wert("SELECT AnzahlWiederholung FROM wiederkehrendebuchung WHERE UrsprungBuchungID=" + b.ID));
			Assert.Equal("4400", Wert("SELECT KontoSoll FROM wiederkehrendebuchung"));
		}

		// A recurring booking given its start (01.04.2024) stores that start.
		[Fact]
		public void WiederkehrendeBuchungMitAnfang()
		{
			User u = Einrichten();
			Standardbuchung b = Buchung(u, new Sitzung(u), 4400, 1200, 50m, 0);
			b.BuchungVerbuchen();
			WiederkehrendeBuchung w = new WiederkehrendeBuchung(u, b, null);
			w.wdhZahlbedingungID = 1;
			w.Anfang = new DateTime(2024, 4, 1);
			w.Save();

			Assert.Equal("2024-04-01", Wert("SELECT DATE_FORMAT(dateAnfang,'%Y-%m-%d') FROM wiederkehrendebuchung WHERE ID=" + w.ID));
		}

		// A customer booking creates its open item with the due dates and discount of the
		// customer's terms: 2 %/10 days, 30 net, document date 01.03.2024, 1000 → discount date
		// 11.03., due 31.03., discount 20.
		[Fact]
		public void OffenerPostenFälligkeitUndSkonto()
		{
			User u = Einrichten();
			IKontoInterface kunde = Kunde(u);
			Standardbuchung b = Buchung(u, new Sitzung(u), 1200, 8400, 1000m, 0);
			b.KontoSoll = kunde;
			b.Belegdatum = new DateTime(2024, 3, 1);
			b.StandardBuchungVerbuchen();

			Assert.Equal("2024-03-11", Wert("SELECT DATE_FORMAT(dateFaelligmitSK1,'%Y-%m-%d') FROM offene_posten"));
			Assert.Equal("2024-03-31", Wert("SELECT DATE_FORMAT(dateFaelligOhneSK,'%Y-%m-%d') FROM offene_posten"));
			Assert.Equal(20m, Betrag("SELECT fpSkontoBetrag1 FROM offene_posten"));
			Assert.Equal(1000m, Betrag("SELECT fpRestbetragSoll FROM offene_posten"));
			// the customer line and the receivables line
			Assert.Equal(1000m, Betrag("SELECT fpUmsatzSoll FROM buchungsvorgang WHERE Konto=1400"));
		}

		// A cash sheet opened with 500 takes +120 and -80 → closing balance 540; a receipt
		// that would take the till below zero fails the balance check; the tax in 119 at 19 % is 19.
		[Fact]
		public void KassenbuchBestand()
		{
			User u = Einrichten();
			Datenbank.Sql("DELETE FROM kassenbeleg; DELETE FROM kassenblatt; DELETE FROM kassenbuch;", Datenbank.Tenant);
			Kassenbuch buch = new Kassenbuch(u);
			buch.Endbestand = 500m;
			Kassenblatt blatt = new Kassenblatt(u, buch);
			Assert.Equal(500m, blatt.Anfangsbestand);

			Kassenbeleg einnahme = new Kassenbeleg(u, blatt);
			einnahme.BetragEinnahme = 120m;
			einnahme.Save();
			Kassenbeleg ausgabe = new Kassenbeleg(u, blatt);
			ausgabe.BetragAusgabe = 80m;
			ausgabe.Save();

			Assert.Equal(540m, blatt.Ausrechnen_Kassenblatt());
			Assert.Equal(540m, Betrag("SELECT fpEndbestand FROM kassenblatt WHERE KassenblattID=" + blatt.ID));
			Assert.True(blatt.BeständePrüfen());

			Kassenbeleg zuviel = new Kassenbeleg(u, blatt);
			zuviel.BetragAusgabe = 600m;
			zuviel.Save();
			Assert.False(blatt.BeständePrüfen());

			Assert.Equal(19m, einnahme.SteuerBerechnen(119m, Steuerschlüssel.SteuerschlüsselLaden(u, 3)));
		}

		// Worked on later: a sheet on 1200 taken up again as the till resumes its session (loaded,
		// edit mode, saved) keeps its account number "S 1200"; opened with 100, receipts +50, -30,
		// +20 each stored as KassenblattFormular stores them (saved, balance worked out, saved), then
		// the second changed to -40 → it keeps its own amounts and balance 110, the third gets 130.
		[Fact]
		public void KassenblattNachträglichBearbeiten()
		{
			User u = Einrichten();
			Datenbank.Sql("DELETE FROM kassenbeleg; DELETE FROM kassenblatt; DELETE FROM kassenbuch;", Datenbank.Tenant);
			Kassenbuch buch = new Kassenbuch(u);
			buch.Sachkonto = Konto(u, 1200);
			Kassenblatt blatt = new Kassenblatt(u, buch);
			blatt.QueryEditmode();
			blatt.Anfangsbestand = 100m;
			blatt.Save();
			blatt.LeaveEditmode();
			Kassenblatt wieder = new Kassenblatt(u, blatt.ID);
			wieder.QueryEditmode();
			wieder.Save();
			wieder.LeaveEditmode();
			Assert.Equal("S 1200", Wert("SELECT aKontoNr FROM kassenblatt WHERE KassenblattID=" + blatt.ID));

			Kassenbeleg[] belege = { new Kassenbeleg(u, wieder), new Kassenbeleg(u, wieder), new Kassenbeleg(u, wieder) };
			belege[0].BetragEinnahme = 50m;
			belege[1].BetragAusgabe = 30m;
			belege[2].BetragEinnahme = 20m;
			foreach (Kassenbeleg b in belege)
			{
				b.Save();
				b.Bestandausrechnen();
				b.Save();
			}
			Kassenbeleg zweiter = new Kassenbeleg(u, belege[1].ID);
			zweiter.BetragAusgabe = 40m;
			zweiter.Save();
			zweiter.Bestandausrechnen();
			zweiter.Save();

			Assert.Equal(40m, Betrag("SELECT fpAusgaben FROM kassenbeleg WHERE KassenbelegID=" + zweiter.ID));
			Assert.Equal(0m, Betrag("SELECT fpEinnahmen FROM kassenbeleg WHERE KassenbelegID=" + zweiter.ID));
			Assert.Equal(110m, Betrag("SELECT fpBestand FROM kassenbeleg WHERE KassenbelegID=" + zweiter.ID));
			Assert.Equal(130m, Betrag("SELECT fpBestand FROM kassenbeleg WHERE KassenbelegID=" + belege[2].ID));
		}

		// A customer's open item of 119 paid in full from the bank → the item is settled
		// (eStatus 0, nothing left), a payment of 119 is recorded, the customer's balance is 0.
		[Fact]
		public void OffenenPostenBezahlen()
		{
			User u = Einrichten();
			IKontoInterface kunde = Kunde(u);
			Sitzung s = new Sitzung(u);
			Standardbuchung rechnung = Buchung(u, s, 1200, 8400, 119m, 3);
			rechnung.KontoSoll = kunde;
			rechnung.StandardBuchungVerbuchen();
			int opID = int.Parse(Wert("SELECT OPID FROM offene_posten"));

			Standardbuchung zahlung = Buchung(u, s, 1200, 1200, 119m, 0);
			zahlung.KontoHaben = kunde;
			zahlung.OPs.Add(opID);
			Assert.True(zahlung.OPBuchung(RestbetragDialogResult.OKStandard, ZahlungsArt.Überweisung, 0m, false));

			Assert.Equal("0", Wert("SELECT eStatus FROM offene_posten WHERE OPID=" + opID));
			Assert.Equal(0m, Betrag("SELECT fpRestbetragSoll-fpRestbetragHaben FROM offene_posten WHERE OPID=" + opID));
			Assert.Equal(119m, Betrag("SELECT fpGesamtBetrag FROM zahlung"));
			Assert.Equal(0m, PersonKonto.PersonKontoLaden(u, 10001, KontoArt.Kunde).SaldoAktuell);
		}

		// A customer's open item of 1000, due 40 days ago, level-1 rate 9 % → interest
		// 1000 × 9 / 100 / 360 × 40 = 10.00, and it is proposed for dunning; a blocked customer's
		// item is not.
		[Fact]
		public void MahnvorschlagZinsen()
		{
			User u = Einrichten();
			Kunde(u);
			Datenbank.Sql("DELETE FROM mahnstufe; INSERT INTO mahnstufe (MahnStufeID,Nummer,aBezeichnung,Kulanztage,fpZinssatz,fpGebuehr)"
				+ " VALUES (1,1,'1. Mahnung',5,9,2.5);"
				+ "INSERT INTO offene_posten (OPID,KundenID,eStatus,fpUmsatzSoll,fpRestbetragSoll,dateFaelligOhneSK,MahnStufe)"
				+ " VALUES (1,3,1,1000,1000,CURDATE() - INTERVAL 40 DAY,0);", Datenbank.Tenant);

			MahnwesenModul.MahnVorschlag.UpdateOP(u, GeschäftspartnerTyp.Kunde);

			Assert.Equal(10m, Betrag("SELECT fpZinsen FROM offene_posten WHERE OPID=1"));
			Assert.Equal("1,1", Wert("SELECT CONCAT(bMahnVorschlag+0,',',bMahnstatus+0) FROM offene_posten WHERE OPID=1"));

			Datenbank.Sql("UPDATE kunden SET bMahnsperre=1 WHERE KundenID=3;", Datenbank.Tenant);
			MahnwesenModul.MahnVorschlag.UpdateOP(u, GeschäftspartnerTyp.Kunde);
			Assert.Equal("0", Wert("SELECT bMahnstatus+0 FROM offene_posten WHERE OPID=1"));
		}

		private static Hilfskonto Teil(User u, int konto, decimal brutto, KontoSeite seite, int stSchl)
		{
			Hilfskonto h = new Hilfskonto();
			h.Konto = Konto(u, konto);
			h.BruttoNetto = BruttoNetto.Brutto;
			h.Betrag = brutto;
			h.KontoSeite = seite;
			h.Steuerschlüssel = Steuerschlüssel.SteuerschlüsselLaden(u, stSchl);
			return h;
		}

		// 226 split: Soll 1200 226 / Haben 8400 119 at 19 % and 8300 107 at 7 % → 8400 H 100
		// with 19 VAT, 8300 H 100 with 7 VAT, the header's tax slots 19 and 7; the 8400 part's cost
		// centre gets Haben turnover. A Haben side of 225 is refused as not balanced.
		[Fact]
		public void AufteilenBuchen()
		{
			User u = Einrichten();
			Standardbuchung b = Buchung(u, new Sitzung(u), 1200, 8400, 226m, 0);
			BuchungModul.AufteilenBuchen a = new BuchungModul.AufteilenBuchen(b, b.KontoSoll, b.KontoHaben);
			a.Steuerschlüssel[0] = Steuerschlüssel.SteuerschlüsselLaden(u, 3);
			a.Steuerschlüssel[1] = Steuerschlüssel.SteuerschlüsselLaden(u, 2);
			a.Konten.Add(Teil(u, 1200, 226m, KontoSeite.Soll, 0));
			// the 8400 part on cost centre 100
			Datenbank.Sql("INSERT INTO kostenstelle (KostenstelleID,Nummer,eTyp,aName) VALUES (1,100,0,'Vertrieb');", Datenbank.Tenant);
			Hilfskonto neunzehn = Teil(u, 8400, 119m, KontoSeite.Haben, 3);
			neunzehn.Kostenstelle = new Kostenstelle(u, 1);
			a.Konten.Add(neunzehn);
			Hilfskonto sieben = Teil(u, 8300, 107m, KontoSeite.Haben, 2);
			a.Konten.Add(sieben);

			sieben.Betrag = 106m;
			Assert.Throws<ApplicationException>(() => a.Verbuchen());
			sieben.Betrag = 107m;
			a.Verbuchen();

			Assert.Equal(100m, Betrag("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=8400"));
			Assert.Equal(19m, Betrag("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=1776"));
			Assert.Equal(100m, Betrag("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=8300"));
			Assert.Equal(7m, Betrag("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=1771"));
			Assert.Equal(226m, Betrag("SELECT SUM(fpUmsatzSoll) FROM buchungsvorgang WHERE Konto=1200"));
			Assert.Equal("19.0000/7.0000", Wert("SELECT CONCAT(fpSteuerBetrag1,'/',fpSteuerBetrag2) FROM buchung"));
			// a Haben part's cost centre takes Haben turnover (the part's amount as entered)
			Assert.Equal("0.0000|119.0000", Wert("SELECT CONCAT(fpUmsatzSollAktPeriode,'|',fpUmsatzHabenAktPeriode) FROM kostenstelle WHERE KostenstelleID=1"));
		}

		// A transfer paying a supplier's item of 119 with 116.62 and 2.38 discount (19 % key)
		// → supplier S 119, discount account H 2.00, input tax H 0.38, bank H 116.62; the item is
		// settled.
		[Fact]
		public void ZahlungslaufVerbuchen()
		{
			User u = Einrichten();
			// costs booked with input tax
			Datenbank.Sql("UPDATE sachkonto SET eFunktion=2 WHERE Nummer=4400;", Datenbank.Tenant);
			PersonKonto neu = new PersonKonto(u, KontoArt.Lieferant);
			Datenbank.Sql("INSERT INTO kunden (KundenID,Nummer,eTyp,aFirm1,aFirmBez1,KontoID,ZBedID) VALUES (4,70001,2,'Lieferant AG','Lieferant AG'," + neu.ID + ",1);",
				Datenbank.Tenant);
			IKontoInterface lieferant = PersonKonto.PersonKontoLaden(u, 70001, KontoArt.Lieferant);
			Sitzung s = new Sitzung(u);
			Standardbuchung rechnung = Buchung(u, s, 4400, 1200, 119m, 9);
			rechnung.KontoHaben = lieferant;
			rechnung.StandardBuchungVerbuchen();
			int opID = int.Parse(Wert("SELECT OPID FROM offene_posten"));
			// the payment proposal's amounts
			Datenbank.Sql("UPDATE offene_posten SET fpZahlungsBetrag=116.62, fpSkontoAbzug=2.38 WHERE OPID=" + opID, Datenbank.Tenant);

			Zahlung zahlung = new Zahlung(u, ZahlungsArt.Überweisung);
			zahlung.GesamtBetrag = 116.62m;
			zahlung.Save();
			Zahlungsposition position = new Zahlungsposition(u, zahlung);
			new OPZahlungZuordnung(u, position, new OffenePosten(u, opID));
			zahlung.Verbuchen(s, Konto(u, 1200), new DateTime(2024, 3, 20), "Z1", "Zahlungslauf");

			int buchung = int.Parse(Wert("SELECT MAX(BuchungID) FROM buchung"));
			Assert.Equal(119m, Betrag("SELECT SUM(fpUmsatzSoll) FROM buchungsvorgang WHERE Konto=70001 AND BuchungID=" + buchung));
			Assert.Equal(2m, Betrag("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=3736 AND BuchungID=" + buchung));
			Assert.Equal(0.38m, Betrag("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=1576 AND BuchungID=" + buchung));
			Assert.Equal(116.62m, Betrag("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=1200 AND BuchungID=" + buchung));
			Assert.Equal("0", Wert("SELECT eStatus FROM offene_posten WHERE OPID=" + opID));
		}

		// Then the posted payment loaded and saved again (its file name set) → it keeps its
		// bank account 1200.
		[Fact]
		public void GebuchteZahlungErneutSpeichern()
		{
			ZahlungslaufVerbuchen();
			Zahlung zahlung = new Zahlung(User.Current, int.Parse(Wert("SELECT ZahlungID FROM zahlung")));
			zahlung.Dateiname = "DTAUS0.TXT";
			zahlung.Save();

			Assert.Equal("1", Wert("SELECT SachKontoID FROM zahlung"));
		}

		// Then the payment it records loaded again → its line (saved without purpose lines)
		// loads with the 119 paid.
		[Fact]
		public void ZahlungMitPositionLaden()
		{
			OffenenPostenBezahlen();
			Zahlung zahlung = new Zahlung(User.Current, int.Parse(Wert("SELECT ZahlungID FROM zahlung")));

			Assert.Equal(119m, Assert.Single(zahlung.Zahlungsposition).Betrag);
		}

		// Deleting an open session deletes its bookings (turnover reversed) and the session.
		[Fact]
		public void SitzungLöschen()
		{
			User u = Einrichten();
			Sitzung s = new Sitzung(u);
			Buchung(u, s, 1200, 8400, 119m, 3).StandardBuchungVerbuchen();
			Buchung(u, s, 4400, 1200, 50m, 0).StandardBuchungVerbuchen();

			new Sitzung(u, s.ID).Delete();

			Assert.Equal("0", Wert("SELECT COUNT(*) FROM buchung"));
			Assert.Equal("0", Wert("SELECT COUNT(*) FROM sitzung WHERE SitzungID=" + s.ID));
			Assert.Equal(0m, SachKonto.SachKontoLaden(u, 1200).SaldoAktuell);
			Assert.Equal(0m, SachKonto.SachKontoLaden(u, 8400).SaldoAktuell);
		}

		// Deleting an unposted payment (a cancelled payment run) releases its open items' payment
		// block and collection flag.
		[Fact]
		public void ZahlungLöschenGibtOffenePostenFrei()
		{
			User u = Einrichten();
			Kunde(u);
			Datenbank.Sql("INSERT INTO offene_posten (OPID,KundenID,eStatus,fpRestbetragSoll,bZahlungGesperrt,bZVSammel) VALUES (5,3,1,100,1,1);", Datenbank.Tenant);
			Zahlung zahlung = new Zahlung(u, ZahlungsArt.Lastschrift);
			zahlung.Save();
			Zahlungsposition position = new Zahlungsposition(u, zahlung);
			new OPZahlungZuordnung(u, position, new OffenePosten(u, 5));

			new Zahlung(u, zahlung.ID).Delete();

			Assert.Equal("0,0", Wert("SELECT CONCAT(bZahlungGesperrt+0,',',bZVSammel+0) FROM offene_posten WHERE OPID=5"));
			Assert.Equal("0", Wert("SELECT COUNT(*) FROM zahlung"));
		}

		// Part payment: 100 of the customer's 119 → the item stays open with 19 left, the
		// customer's balance is -19.
		[Fact]
		public void OffenenPostenTeilweiseBezahlen()
		{
			User u = Einrichten();
			IKontoInterface kunde = Kunde(u);
			Sitzung s = new Sitzung(u);
			Standardbuchung rechnung = Buchung(u, s, 1200, 8400, 119m, 3);
			rechnung.KontoSoll = kunde;
			rechnung.StandardBuchungVerbuchen();
			int opID = int.Parse(Wert("SELECT OPID FROM offene_posten"));

			Standardbuchung zahlung = Buchung(u, s, 1200, 1200, 100m, 0);
			zahlung.KontoHaben = kunde;
			zahlung.OPs.Add(opID);
			Assert.True(zahlung.OPBuchung(RestbetragDialogResult.UnbezahltNetto, ZahlungsArt.Überweisung, -19m, false));

			Assert.Equal("1", Wert("SELECT eStatus FROM offene_posten WHERE OPID=" + opID));
			Assert.Equal(19m, Betrag("SELECT fpRestbetragSoll-fpRestbetragHaben FROM offene_posten WHERE OPID=" + opID));
			Assert.Equal(-19m, PersonKonto.PersonKontoLaden(u, 10001, KontoArt.Kunde).SaldoAktuell);
		}

		// With cash discount: the customer's item of 119 paid with 116.62 and 2.38 discount
		// (19 % key) → discount account S 2.00, VAT account S 0.38, the item is settled.
		[Fact]
		public void OffenenPostenMitSkontoBezahlen()
		{
			User u = Einrichten();
			IKontoInterface kunde = Kunde(u);
			Sitzung s = new Sitzung(u);
			Standardbuchung rechnung = Buchung(u, s, 1200, 8400, 119m, 3);
			rechnung.KontoSoll = kunde;
			rechnung.StandardBuchungVerbuchen();
			int opID = int.Parse(Wert("SELECT OPID FROM offene_posten"));
			Datenbank.Sql("UPDATE offene_posten SET fpSkontoAbzug=2.38 WHERE OPID=" + opID, Datenbank.Tenant);

			Standardbuchung zahlung = Buchung(u, s, 1200, 1200, 116.62m, 0);
			zahlung.KontoHaben = kunde;
			zahlung.OPs.Add(opID);
			Assert.True(zahlung.OPBuchung(RestbetragDialogResult.OKStandard, ZahlungsArt.Überweisung, 0m, false));

			Assert.Equal(2m, Betrag("SELECT SUM(fpUmsatzSoll) FROM buchungsvorgang WHERE Konto=3736 AND BuchungID=" + zahlung.ID));
			Assert.Equal(0.38m, Betrag("SELECT SUM(fpUmsatzSoll) FROM buchungsvorgang WHERE Konto=1776 AND BuchungID=" + zahlung.ID));
			Assert.Equal("0", Wert("SELECT eStatus FROM offene_posten WHERE OPID=" + opID));
			Assert.Equal(0m, PersonKonto.PersonKontoLaden(u, 10001, KontoArt.Kunde).SaldoAktuell);
		}

		// Cost centres through a posting: 119 at 19 % from 4400 (cost centre 100) to 1200 → the cost centre's
		// Soll turnover of the period rises by the net 100.
		[Fact]
		public void BuchungMitKostenstelle()
		{
			User u = Einrichten();
			Datenbank.Sql("UPDATE sachkonto SET eFunktion=2 WHERE Nummer=4400;"
				+ "INSERT INTO kostenstelle (KostenstelleID,Nummer,eTyp,aName) VALUES (1,100,0,'Vertrieb');", Datenbank.Tenant);
			Standardbuchung b = Buchung(u, new Sitzung(u), 4400, 1200, 119m, 9);
			b.KSTSoll = new Kostenstelle(u, 1);
			b.StandardBuchungVerbuchen();

			Assert.Equal(100m, new Kostenstelle(u, 1).UmsatzSollAktPeriode);
		}

		// The letter: the proposal for customer 10001 (one overdue item of 1000) is level 1
		// with 1000; the reminder made from it raises the item's dunning level to 1.
		[Fact]
		public void MahnungErhöhtMahnstufe()
		{
			User u = Einrichten();
			Kunde(u);
			Datenbank.Sql("DELETE FROM mahnstufe; DELETE FROM mahnvorschlag; DELETE FROM opmahnungzuordnung; DELETE FROM gedrucktemahn;"
				+ "INSERT INTO offene_posten (OPID,KundenID,eStatus,fpUmsatzSoll,fpRestbetragSoll,dateFaelligOhneSK,MahnStufe,WaehrungID,fpKurs)"
				+ " VALUES (1,3,1,1000,1000,CURDATE() - INTERVAL 40 DAY,0,1,1);", Datenbank.Tenant);
			// level 1 with its letter text
			new MahnStufe(u, 1);
			MahnwesenModul.MahnVorschlag.UpdateOP(u, GeschäftspartnerTyp.Kunde);

			// the list query as the dunning list builds it for one customer
			MahnwesenModul.MahnVorschlag vorschlag = new MahnwesenModul.MahnVorschlag(u, GeschäftspartnerModul.Geschäftspartner.CreateGeschäftspartner(3),
				"select max(op.MahnStufe) as Stufe, sum(ROUND(fpZinsen*op.fpKurs,2)) as Zinsen, sum(ROUND((fpRestbetragSoll - fpRestbetragHaben)*op.fpKurs,2)) as Restbetrag,"
				+ " count(*) as anzahl, op.WaehrungID as WaehrungID from offene_posten op left join kunden ku on ku.KundenID = op.KundenID"
				+ " where op.KundenID = 3 and bMahnstatus=1 group by op.KundenID", 14);
			Assert.Equal(1, vorschlag.MahnStufe);
			Assert.Equal(1000m, vorschlag.BetragOPs);

			new MahnwesenModul.Mahnung(u, vorschlag, new System.Collections.ArrayList { "1" });

			Assert.Equal("1", Wert("SELECT MahnStufe FROM offene_posten WHERE OPID=1"));
			Assert.Equal("1|1000.0000", Wert("SELECT CONCAT(MAHNSTUFE,'|',FPBETRAGM) FROM gedrucktemahn"));
		}

		// An item deferred to a date still ahead (bStunden) stays held back on every run; the
		// proposal for customer 10001, loaded again and saved, keeps its contact person for letters.
		[Fact]
		public void MahnvorschlagBehältStundungUndAnsprechpartner()
		{
			User u = Einrichten();
			Kunde(u);
			Datenbank.Sql("DELETE FROM mahnstufe; DELETE FROM mahnvorschlag; DELETE FROM ansprechpartner WHERE KundenID=3;"
				+ "INSERT INTO offene_posten (OPID,KundenID,eStatus,fpUmsatzSoll,fpRestbetragSoll,dateFaelligOhneSK,MahnStufe,WaehrungID,fpKurs,bStunden,dateNeuFaellig)"
				+ " VALUES (1,3,1,1000,1000,CURDATE() - INTERVAL 40 DAY,0,1,1,0,NULL),(2,3,1,500,500,CURDATE() - INTERVAL 40 DAY,0,1,1,1,CURDATE() + INTERVAL 10 DAY);", Datenbank.Tenant);
			new MahnStufe(u, 1);
			GeschäftspartnerModul.Ansprechpartner erika = new GeschäftspartnerModul.Ansprechpartner(3) { Vorname = "Erika", Nachname = "Muster", Mahnung = true };
			erika.Save();
			MahnwesenModul.MahnVorschlag.UpdateOP(u, GeschäftspartnerTyp.Kunde);
			MahnwesenModul.MahnVorschlag.UpdateOP(u, GeschäftspartnerTyp.Kunde);
			Assert.Equal("0,1", Wert("SELECT CONCAT(bMahnstatus+0,',',bStunden+0) FROM offene_posten WHERE OPID=2"));

			new MahnwesenModul.MahnVorschlag(u, GeschäftspartnerModul.Geschäftspartner.CreateGeschäftspartner(3),
				"select max(op.MahnStufe) as Stufe, sum(ROUND(fpZinsen*op.fpKurs,2)) as Zinsen, sum(ROUND((fpRestbetragSoll - fpRestbetragHaben)*op.fpKurs,2)) as Restbetrag,"
				+ " count(*) as anzahl, op.WaehrungID as WaehrungID from offene_posten op left join kunden ku on ku.KundenID = op.KundenID"
				+ " where op.KundenID = 3 and bMahnstatus=1 group by op.KundenID", 14);
			new MahnwesenModul.MahnVorschlag(u, GeschäftspartnerModul.Geschäftspartner.CreateGeschäftspartner(3)).Save();
			Assert.Equal(erika.ID.ToString(), Wert("SELECT AnspID FROM mahnvorschlag WHERE KundenID=3"));
			// the picker's empty entry, as the dialog's Speichern hands it on: no contact person
			new MahnwesenModul.MahnVorschlag(u, GeschäftspartnerModul.Geschäftspartner.CreateGeschäftspartner(3)) { Ansprechpartner = null }.Save();
			Assert.Equal("", Wert("SELECT IFNULL(AnspID,'') FROM mahnvorschlag WHERE KundenID=3"));
		}

		// Opening the till as the main menu's Kasse does: the dialog shown, cash book 1 typed in
		// its picker and OK → a new sheet of that book stored with its name "Kassensitzung <cashier>,
		// <start>". The book's template receipt names the default customer 1, as the sales document
		// window (bare) would enter it.
		[Fact]
		public void KassensitzungEröffnen()
		{
			User u = Einrichten();
			Datenbank.Sql("DELETE FROM kassenbeleg; DELETE FROM kassenblatt; DELETE FROM kassenbuch;", Datenbank.Tenant);
			Kassenbuch buch = new Kassenbuch(u);
			buch.Save();
			Datenbank.Sql("UPDATE einkaufbeleg SET GeschaeftspartnerID=1 WHERE BelegID=" + buch.VorlageBeleg.ID, Datenbank.Tenant);
			buch.Save();
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			string name = null;
			using (BelegeModul.Kasse.KassensitzungEröffnenDlg dlg = new BelegeModul.Kasse.KassensitzungEröffnenDlg())
			{
				Assert.Null(FenvitoTests.Hinweis(() => FenvitoTests.MitAntwort(d => d == dlg, d =>
				{
					// a second time only where OK left it open: Abbrechen
					if (name != null)
					{
						((System.Windows.Forms.Button)typeof(FenvitoDialog).GetField("buAbbrechen", alle).GetValue(dlg)).PerformClick();
						return;
					}
					name = "Kassensitzung " + ((System.Windows.Forms.Control)Feld(dlg, "tbKassierer")).Text + ", " + ((System.Windows.Forms.Control)Feld(dlg, "tbStart")).Text;
					FenvitoTests.Eintippen((System.Windows.Forms.Control)typeof(BasePicker).GetField("tbNummer", alle).GetValue(Feld(dlg, "ucKassenbuch")),
						buch.Nummer.ToString(), System.Windows.Forms.DialogResult.None);
					((System.Windows.Forms.Button)typeof(FenvitoDialog).GetField("buOK", alle).GetValue(dlg)).PerformClick();
				}, () => dlg.ShowDialog())));
				Assert.Equal(System.Windows.Forms.DialogResult.OK, dlg.DialogResult);
			}
			Assert.Equal("1|" + name, Wert("SELECT CONCAT(COUNT(*),'|',MAX(aBezeichnung)) FROM kassenblatt WHERE KassenbuchID=" + buch.ID));
		}

		// The till-closing dialog (first commit) shown: the "..." of its account
		// picker, 20 pixels high as the dialog's designer makes the picker, is drawn with its text
		// (Mono draws none in a button under 22 pixels).
		[Fact]
		public void KassensitzungAbschlussZeigtSuchknopf()
		{
			User u = Einrichten();
			Datenbank.Sql("DELETE FROM kassenbeleg; DELETE FROM kassenblatt; DELETE FROM kassenbuch;", Datenbank.Tenant);
			Kassenbuch buch = new Kassenbuch(u);
			buch.Save();
			using (BelegeModul.Kasse.KassensitzungAbschlußDlg dlg = new BelegeModul.Kasse.KassensitzungAbschlußDlg(new Kassenblatt(u, buch)))
			{
				dlg.Show();
				System.Windows.Forms.Control knopf = (System.Windows.Forms.Control)typeof(BasePicker).GetField("buSuchen", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Feld(dlg, "ucSachKonto"));
				Assert.Equal(20, knopf.Height);
				Assert.True(ZahlungsverkehrTests.Schriftpunkte(knopf) > 0);
			}
		}

		// Closing the till: 523.80 in the till, 100 kept → an expense receipt of 423.80 to the
		// chosen account; the sheet is closed and posted.
		[Fact]
		public void KassensitzungAbschliessen()
		{
			User u = Einrichten();
			Datenbank.Sql("DELETE FROM kassenbeleg; DELETE FROM kassenblatt; DELETE FROM kassenbuch;", Datenbank.Tenant);
			Kassenbuch buch = new Kassenbuch(u);
			buch.Endbestand = 500m;
			buch.Save();
			Kassenblatt blatt = new Kassenblatt(u, buch);
			Kassenbeleg bon = new Kassenbeleg(u, blatt);
			bon.BetragEinnahme = 23.80m;
			bon.Save();
			blatt.Ausrechnen_Kassenblatt();
			buch.Ausrechnen_Kassenbuch();

			using (BelegeModul.Kasse.KassensitzungAbschlußDlg dlg = new BelegeModul.Kasse.KassensitzungAbschlußDlg(blatt))
			{
				Func<string, object> feld = name => typeof(BelegeModul.Kasse.KassensitzungAbschlußDlg).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
				((SachKontoPicker)feld("ucSachKonto")).Konto = Konto(u, 1200);
				((DecimalTextBox)feld("tbRestbetrag")).Value = 100m;
				dlg.DialogResult = System.Windows.Forms.DialogResult.OK;
				System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
				typeof(System.Windows.Forms.Form).GetMethod("OnClosing", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { e });
				Assert.False(e.Cancel);
			}

			Assert.Equal(423.80m, Betrag("SELECT fpAusgaben FROM kassenbeleg WHERE GegenkontoID=1"));
			Assert.Equal("1|1", Wert("SELECT CONCAT(bAbgeschlossen+0,'|',bVerbucht+0) FROM kassenblatt WHERE KassenblattID=" + blatt.ID));
		}

		private static object Feld(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		// The sessions' window (SitzungDialog): a new session named "März" as the window makes and
		// saves it, with two bookings → the panel lists it among the open sessions, its two
		// bookings, and the three lines of the taxed one (BuchungsnachweisPanel); closed, it leaves
		// the open sessions.
		[Fact]
		public void SitzungenImFenster()
		{
			User u = Einrichten();
			Sitzung s = new Sitzung(u);
			s.QueryEditmode();
			s.Bezeichnung = "März";
			s.Save();
			s.LeaveEditmode();
			Standardbuchung b = Buchung(u, s, 1200, 8400, 119m, 3);
			b.StandardBuchungVerbuchen();
			Buchung(u, s, 4400, 1200, 50m, 0).StandardBuchungVerbuchen();

			using (SitzungSuchPanel panel = new SitzungSuchPanel())
			using (BuchungsnachweisPanel nachweis = new BuchungsnachweisPanel())
			{
				panel.User = u;
				panel.tbSuchText.Text = "*";
				panel.raOffenSitzungen.Checked = true;
				Assert.Equal(1, panel.SitzungListView.Items.Count);
				Assert.Equal("März|Aktiv", panel.SitzungListView.Items[0].SubItems[1].Text + "|" + panel.SitzungListView.Items[0].SubItems[3].Text);
				panel.SitzungBuchungFüllen((int)panel.SitzungListView.Items[0].Tag);
				Assert.Equal(2, panel.BuchungListView.Items.Count);
				nachweis.DataBase = u.Datenbankverbindung;
				nachweis.BuchungID = b.ID;
				Assert.Equal(3, nachweis.BuchungsnachweisListView.Items.Count);

				Sitzung.SitzungBeenden(u, new Sitzung(u, s.ID));
				panel.SucheBeginnen();
				Assert.Equal(0, panel.SitzungListView.Items.Count);
			}
		}

		// Into the ledger (KassenblattFormular's posting): a sheet on the cash account 1200
		// (opened as the till opens it: it keeps its account through edit mode's reload) with an
		// income of 119 from 8400 at 19 % and a spending of 50 to 4400, the session "Kasse" chosen in
		// the posting dialog (shown, its session picker shows the name beside the session's number,
		// then its label "Periode" and its period: its description box lay over them) → a cash-book
		// booking each (1200 S 119, 8400 H 100, 1776 H 19; 4400 S 50, 1200 H 50); the receipts keep
		// their bookings, the sheet is closed and posted, and the month close no longer counts it.
		// Deleting a booking reopens its receipt.
		[Fact]
		public void KassenblattVerbuchen()
		{
			User u = Einrichten();
			Datenbank.Sql("DELETE FROM kassenbeleg; DELETE FROM kassenblatt; DELETE FROM kassenbuch;", Datenbank.Tenant);
			Kassenbuch buch = new Kassenbuch(u);
			buch.Sachkonto = Konto(u, 1200);
			// opened as the till opens it (edit mode, its opening balance, saved)
			Kassenblatt blatt = new Kassenblatt(u, buch);
			blatt.QueryEditmode();
			blatt.Anfangsbestand = 0m;
			blatt.Save();
			blatt.LeaveEditmode();
			Kassenbeleg einnahme = new Kassenbeleg(u, blatt);
			einnahme.BetragEinnahme = 119m;
			einnahme.Konto = Konto(u, 8400);
			einnahme.Steuerschlüssel = Steuerschlüssel.SteuerschlüsselLaden(u, 3);
			einnahme.BuchungsText = "Barverkauf";
			einnahme.Save();
			Kassenbeleg ausgabe = new Kassenbeleg(u, blatt);
			ausgabe.BetragAusgabe = 50m;
			ausgabe.Konto = Konto(u, 4400);
			ausgabe.Save();
			Sitzung s = new Sitzung(u);
			s.QueryEditmode();
			s.Bezeichnung = "Kasse";
			s.Save();
			s.LeaveEditmode();

			Sitzung gewählt;
			using (KassenblattVerbuchenVerwaltung dlg = new KassenblattVerbuchenVerwaltung(u, s, new Kassenblatt(u, blatt.ID)))
			{
				// shown, the session picker's description shows the session's name beside its number,
				// beneath the picker's own label "Periode" and period, the search button on top
				dlg.Show();
				System.Windows.Forms.Application.DoEvents();
				SitzungPicker picker = (SitzungPicker)Feld(dlg, "ucSitzung1");
				System.Windows.Forms.Control nummer = picker.Controls.OfType<IntegerTextBox>().Single();
				Assert.Equal("Kasse", picker.GetChildAtPoint(new System.Drawing.Point(nummer.Right + 10, 10)).Text);
				foreach (System.Windows.Forms.Control feld in new[] { (System.Windows.Forms.Control)Feld(picker, "label1"), (System.Windows.Forms.Control)Feld(picker, "ucBuchPeriode") })
					Assert.Same(feld, picker.GetChildAtPoint(new System.Drawing.Point(feld.Left + 10, 10)));
				Assert.IsType<FenvitoButton>(picker.GetChildAtPoint(new System.Drawing.Point(picker.Width - 10, 10)));
				dlg.DialogResult = System.Windows.Forms.DialogResult.OK;
				System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
				typeof(System.Windows.Forms.Form).GetMethod("OnClosing", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { e });
				Assert.False(e.Cancel);
				gewählt = dlg.Sitzung;
			}
			new Kassenblatt(u, blatt.ID).Verbuchen(gewählt);

			Assert.Equal(119m, Betrag("SELECT SUM(fpUmsatzSoll) FROM buchungsvorgang WHERE Konto=1200"));
			Assert.Equal(100m, Betrag("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=8400"));
			Assert.Equal(19m, Betrag("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=1776"));
			Assert.Equal(50m, Betrag("SELECT SUM(fpUmsatzSoll) FROM buchungsvorgang WHERE Konto=4400"));
			Assert.Equal(50m, Betrag("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=1200"));
			Assert.Equal("2|" + (int)Herkunft.Kasse + "|" + s.ID, Wert("SELECT CONCAT(COUNT(*),'|',MIN(eHerkunft),'|',MAX(SitzungID)) FROM buchung"));
			Assert.Equal("0", Wert("SELECT COUNT(*) FROM kassenbeleg k LEFT JOIN buchung b ON b.BuchungID=k.BuchungID WHERE k.bVerbucht=0 OR b.BuchungID IS NULL"));
			Assert.Equal("1|1", Wert("SELECT CONCAT(bAbgeschlossen+0,'|',bVerbucht+0) FROM kassenblatt"));
			Assert.Equal(0, new BuchungPeriode(u, BPStatus.Aktuell).Kassenblätter);

			new Standardbuchung(u, new Kassenbeleg(u, einnahme.ID).BuchungID).Delete();
			Assert.Equal("0", Wert("SELECT bVerbucht+0 FROM kassenbeleg WHERE KassenbelegID=" + einnahme.ID));
		}

		// The cash sheet's posting dialog: picking a closed session (as the picker's search hands it over) is
		// refused with its note and leaves no session chosen.
		[Fact]
		public void KassenblattAbgeschlosseneSitzungAbgewiesen()
		{
			User u = Einrichten();
			Datenbank.Sql("DELETE FROM kassenbeleg; DELETE FROM kassenblatt; DELETE FROM kassenbuch;", Datenbank.Tenant);
			Kassenbuch buch = new Kassenbuch(u);
			buch.Sachkonto = Konto(u, 1200);
			Kassenblatt blatt = new Kassenblatt(u, buch);
			Sitzung s = new Sitzung(u);
			Sitzung.SitzungBeenden(u, s);

			using (KassenblattVerbuchenVerwaltung dlg = new KassenblattVerbuchenVerwaltung(u, null, new Kassenblatt(u, blatt.ID)))
			{
				FenvitoTests.MitAntwort(f => f.GetType().Name == "MessageBoxForm", f => f.Close(),
					() => ((SitzungPicker)Feld(dlg, "ucSitzung1")).Sitzung = new Sitzung(u, s.ID));
				Assert.Null(dlg.Sitzung);
			}
		}

		// The cash sheet's posting dialog: a session whose period (03/2024) was closed and is locked, the lock left as
		// it is, does not close with OK.
		[Fact]
		public void KassenblattGesperrtePeriodeAbgewiesen()
		{
			User u = Einrichten();
			Datenbank.Sql("DELETE FROM kassenbeleg; DELETE FROM kassenblatt; DELETE FROM kassenbuch;", Datenbank.Tenant);
			Kassenbuch buch = new Kassenbuch(u);
			buch.Sachkonto = Konto(u, 1200);
			Kassenblatt blatt = new Kassenblatt(u, buch);
			Sitzung s = new Sitzung(u);
			new BuchungPeriode(u, BPStatus.Aktuell).PeriodeAbschliessen();

			using (KassenblattVerbuchenVerwaltung dlg = new KassenblattVerbuchenVerwaltung(u, new Sitzung(u, s.ID), new Kassenblatt(u, blatt.ID)))
			{
				dlg.DialogResult = System.Windows.Forms.DialogResult.OK;
				System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
				typeof(System.Windows.Forms.Form).GetMethod("OnClosing", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { e });
				Assert.True(e.Cancel);
			}
		}

		// By hand (VortragsbuchungFormular): customer 10001's opening balance of 500 on the
		// Soll side against the customers' carry-forward account 9008 → a carry-forward booking
		// (eHerkunft SV) that goes to the accounts' carry-forward, not to this year's turnover, with
		// the customer's open item of 500; the session's list (BuchungSuchPanel1) shows it and its
		// lines.
		[Fact]
		public void Vortragsbuchung()
		{
			User u = Einrichten();
			IKontoInterface kunde = Kunde(u);
			Sitzung s = new Sitzung(u);
			Standardbuchung b = Buchung(u, s, 1200, 9008, 500m, 0);
			b.KontoSoll = kunde;
			b.Herkunft = Herkunft.SaldenvortragBestandKons;
			b.VortragBuchung = true;
			Assert.True(b.SaldenvortragsBuchung());

			Assert.Equal(((int)Herkunft.Saldenvortrag).ToString(), Wert("SELECT eHerkunft FROM buchung"));
			Assert.Equal(500m, Betrag("SELECT SUM(fpUmsatzSoll) FROM buchungsvorgang WHERE Konto=10001"));
			Assert.Equal(-500m, PersonKonto.PersonKontoLaden(u, 10001, KontoArt.Kunde).Vortrag);
			Assert.Equal(0m, PersonKonto.PersonKontoLaden(u, 10001, KontoArt.Kunde).UmsatzSollJahr);
			Assert.Equal(500m, SachKonto.SachKontoLaden(u, 9008).Vortrag);
			Assert.Equal(500m, Betrag("SELECT fpUmsatzSoll FROM offene_posten"));

			using (BuchungSuchPanel1 panel = new BuchungSuchPanel1())
			{
				panel.User = u;
				panel.SitzungID = s.ID;
				panel.SucheBeginnen();
				Assert.Equal(1, panel.BuchungListView.Items.Count);
				panel.BuchungsnachweisFüllen((int)panel.BuchungListView.Items[0].Tag);
				Assert.True(panel.Buchungnachweis.Items.Count >= 2);
			}
		}

		// The sessions' window (SitzungDialog), the cash sheets' window
		// (KassenblattFormular) and the carry-forward window (VortragsbuchungFormular), licensed, made
		// as the tests make licensed windows, then their constructors' steps, shown: the first of two
		// sessions and of two sheets picked, Bearbeiten, its name changed, and a new carry-forward of
		// 300 entered beside a stored one of 100; the other session, sheet or booking picked and the
		// save question answered Yes: the change is stored and the record picked is shown; the cash
		// sheets' window then closed with Beenden.
		[Fact]
		public void AndereZeileNachÄnderungWählen()
		{
			User u = Einrichten();
			Datenbank.Sql("DELETE FROM kassenbeleg; DELETE FROM kassenblatt; DELETE FROM kassenbuch;", Datenbank.Tenant);
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Func<object, string, object[], object> aufruf = (f, name, args) => f.GetType().GetMethods(alle).Single(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(f, args);
			Func<object, string, EventHandler> handler = (f, name) => (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, f.GetType().GetMethod(name, alle));
			Action<System.Windows.Forms.ListView, object> wählen = (lv, id) =>
			{
				lv.SelectedItems.Clear();
				lv.Items.Cast<System.Windows.Forms.ListViewItem>().Single(i => i.Tag.Equals(id)).Selected = true;
			};
			Action<FenvitoBaseForm, Action, System.Windows.Forms.ListView, object> wechseln = (f, ändern, lv, id) =>
			{
				aufruf(f, "Editiermodus", new object[] { false });
				f.Show();
				ändern();
				FenvitoTests.MitAntwort(m => m.GetType().Name == "MessageBoxForm" && m.DialogResult == System.Windows.Forms.DialogResult.None, m => m.DialogResult = System.Windows.Forms.DialogResult.Yes, () => wählen(lv, id));
			};
			// the window as the menu opens it: it is handed the current login, on whose connection the posting classes work
			T Fenster<T>() where T : FenvitoBaseForm
			{
				T f = PPSRessourcenTests.Fenster<T>();
				typeof(FenvitoBaseForm).GetField("user", alle).SetValue(f, u);
				typeof(FenvitoBaseForm).GetField("dbConn", alle).SetValue(f, u.Datenbankverbindung);
				aufruf(f, "InitializeComponent", new object[0]);
				return f;
			}
			Sitzung[] sitzungen = { new Sitzung(u), new Sitzung(u) };
			Kassenbuch buch = new Kassenbuch(u);
			buch.Sachkonto = Konto(u, 1200);
			buch.Save();
			// the second sheet, of the next period, with the note that the current one has its sheet
			Kassenblatt[] blätter = { new Kassenblatt(u, buch), null };
			FenvitoTests.Hinweis(() => blätter[1] = new Kassenblatt(u, buch));
			for (int i = 0; i < 2; i++)
			{
				sitzungen[i].QueryEditmode();
				blätter[i].QueryEditmode();
				sitzungen[i].Bezeichnung = blätter[i].Bezeichnung = i == 0 ? "Erste" : "Zweite";
				sitzungen[i].Save();
				blätter[i].Save();
				sitzungen[i].LeaveEditmode();
				blätter[i].LeaveEditmode();
			}
			Standardbuchung vortrag = Buchung(u, sitzungen[0], 1200, 9000, 100m, 0);
			vortrag.VortragBuchung = true;
			vortrag.SaldenvortragsBuchung();

			using (SitzungDialog f = Fenster<SitzungDialog>())
			{
				SitzungSuchPanel panel = (SitzungSuchPanel)Feld(f, "ucSuchPanel");
				panel.tbSuchText.Text = "*";
				panel.raOffenSitzungen.Checked = true;
				aufruf(f, "InitFenvitoBaseClass", new[] { panel, Feld(f, "tcSitzung"), false });
				((BuchungsnachweisPanel)Feld(f, "ucBuchungsnachweis")).DataBase = u.Datenbankverbindung;
				panel.SitzungListView.SelectedIndexChanged += handler(f, "SitzungListView_SelectedIndexChanged");
				f.ChangedHandlerInstallieren((System.Windows.Forms.Control)Feld(f, "tabSitzung"));
				panel.SucheBeginnen();
				System.Windows.Forms.Control name = (System.Windows.Forms.Control)Feld(f, "tbBezeichnung");
				wechseln(f, () =>
				{
					wählen(panel.SitzungListView, sitzungen[0].ID);
					PPSRessourcenTests.Knopf(f, "buBearbeiten");
					name.Text = "Geändert";
				}, panel.SitzungListView, sitzungen[1].ID);
				Assert.Equal("Geändert|Zweite", new Sitzung(u, sitzungen[0].ID).Bezeichnung + "|" + name.Text);
			}
			using (KassenblattFormular f = Fenster<KassenblattFormular>())
			{
				KassenblattSuchPanel panel = (KassenblattSuchPanel)Feld(f, "ucSuchPanel");
				KassenbuchPicker picker = (KassenbuchPicker)Feld(panel, "ucKassenbuch");
				picker.User = u;
				aufruf(f, "InitFenvitoBaseClass", new[] { panel, Feld(f, "tcFormular"), false });
				picker.AuswahlGeändert += delegate { panel.SucheBeginnen(); };
				panel.KassenblattListView.SelectedIndexChanged += handler(f, "KassenblattListView_SelectedIndexChanged");
				f.ChangedHandlerInstallieren((System.Windows.Forms.Control)Feld(f, "tabKassenblatt"));
				panel.tbSuchText.Text = "*";
				panel.VorauswahlSetzen();
				System.Windows.Forms.Control name = (System.Windows.Forms.Control)Feld(f, "tbKassenblattBez");
				wechseln(f, () =>
				{
					wählen(panel.KassenblattListView, blätter[0].ID);
					PPSRessourcenTests.Knopf(f, "buBearbeiten");
					name.Text = "Geändert";
				}, panel.KassenblattListView, blätter[1].ID);
				Assert.Equal("Geändert|Zweite", new Kassenblatt(u, blätter[0].ID).Bezeichnung + "|" + name.Text);
				// Beenden clicked closes it with no exception (the tool bar's handler set the
				// closed window's buttons, whose tab control had lost its pages: ArgumentOutOfRangeException)
				Assert.Null(Record.Exception(() => PPSRessourcenTests.Klicken(f, "buBeenden")));
				Assert.True(f.IsDisposed);
			}
			using (VortragsbuchungFormular f = Vortragsfenster(u))
			{
				SitzungPicker sitzung = (SitzungPicker)Feld(f, "ucSitzung");
				KontoPicker konto = (KontoPicker)Feld(f, "ucKonto");
				BuchungSuchPanel1 panel = (BuchungSuchPanel1)Feld(f, "ucSuchPanel");
				DecimalTextBox betrag = (DecimalTextBox)Feld(f, "tbBetrag");
				wechseln(f, () =>
				{
					PPSRessourcenTests.Knopf(f, "buNeu");
					sitzung.Sitzung = sitzungen[0];
					konto.Konto = Konto(u, 1200);
					betrag.Value = 300m;
				}, panel.BuchungListView, vortrag.ID);
				Assert.Equal("100.0000,300.0000|100,00|2", Wert("SELECT GROUP_CONCAT(fpBetrag ORDER BY BuchungID) FROM buchung") + "|" + betrag.Text + "|" + panel.Buchungnachweis.Items.Count);
				// Neu shows no lines of the booking left
				PPSRessourcenTests.Knopf(f, "buNeu");
				Assert.Empty(panel.Buchungnachweis.Items);
			}
		}

		/// <summary>
		/// The carry-forward window (VortragsbuchungFormular, licensed) as the menu opens it, made as
		/// the tests make licensed windows, handed the current login (on whose connection the posting
		/// classes work), then its constructor's steps in their order.
		/// </summary>
		private static VortragsbuchungFormular Vortragsfenster(User u)
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			VortragsbuchungFormular f = PPSRessourcenTests.Fenster<VortragsbuchungFormular>();
			Func<string, object[], object> aufruf = (name, args) => f.GetType().GetMethods(alle).Single(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(f, args);
			Func<Func<MethodInfo, bool>, EventHandler> handler = welche => (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, typeof(VortragsbuchungFormular).GetMethods(alle).Single(welche));
			typeof(FenvitoBaseForm).GetField("user", alle).SetValue(f, u);
			typeof(FenvitoBaseForm).GetField("dbConn", alle).SetValue(f, u.Datenbankverbindung);
			aufruf("InitializeComponent", new object[0]);
			SitzungPicker sitzung = (SitzungPicker)Feld(f, "ucSitzung");
			sitzung.User = u;
			KontoPicker konto = (KontoPicker)Feld(f, "ucKonto");
			konto.user = u;
			konto.SetKontoArt();
			((System.Windows.Forms.ComboBox)Feld(f, "cobSeite")).Items.AddRange(new object[] { KontoSeite.Soll, KontoSeite.Haben });
			BuchungSuchPanel1 panel = (BuchungSuchPanel1)Feld(f, "ucSuchPanel");
			aufruf("InitFenvitoBaseClass", new[] { panel, Feld(f, "tcFormular"), false });
			sitzung.AuswahlGeändert += handler(m => m.Name == "ucSitzung_AuswahlGeändert");
			konto.AuswahlGeändert += handler(m => m.Name.StartsWith("<.ctor>"));
			panel.BuchungListView.SelectedIndexChanged += handler(m => m.Name == "BuchungListView_SelectedIndexChanged");
			aufruf("Editiermodus", new object[] { false });
			return f;
		}

		// The carry-forward window shown, Neu and the number of an ended session
		// typed in the session field and left: refused, as before; a carry-forward of that session
		// picked in the list (the new one not saved: the mask protected) and its two lines shown, the focus in its session
		// number and Beenden clicked: the window closes (the session picker keeps its protection in
		// a flag of its own, which the picker base did not read, so the number was checked, the
		// ended session refused and the window stayed open).
		[Fact]
		public void GeschützteSitzungBeimBeendenNichtGeprüft()
		{
			User u = Einrichten();
			Sitzung s = new Sitzung(u);
			Standardbuchung vortrag = Buchung(u, s, 1200, 9000, 100m, 0);
			vortrag.VortragBuchung = true;
			vortrag.SaldenvortragsBuchung();
			Sitzung.SitzungBeenden(u, s);
			using (VortragsbuchungFormular f = Vortragsfenster(u))
			{
				BuchungSuchPanel1 panel = (BuchungSuchPanel1)Feld(f, "ucSuchPanel");
				System.Windows.Forms.Control nummer = ((SitzungPicker)Feld(f, "ucSitzung")).Controls.OfType<IntegerTextBox>().Single();
				System.ComponentModel.CancelEventArgs verlassen = new System.ComponentModel.CancelEventArgs();
				f.Show();
				PPSRessourcenTests.Klicken(f, "buNeu");
				nummer.Text = s.Nummer.Nummer;
				typeof(System.Windows.Forms.Control).GetMethod("OnValidating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(nummer, new object[] { verlassen });
				Assert.True(verlassen.Cancel);
				panel.SucheBeginnen();
				FenvitoTests.MitAntwort(m => m.GetType().Name == "MessageBoxForm" && m.DialogResult == System.Windows.Forms.DialogResult.None, m => m.DialogResult = System.Windows.Forms.DialogResult.No,
					() => panel.BuchungListView.Items[0].Selected = true);
				// the picked booking's lines are shown
				Assert.Equal(2, panel.Buchungnachweis.Items.Count);
				nummer.Focus();
				PPSRessourcenTests.Klicken(f, "buBeenden");
				Assert.True(f.IsDisposed);
			}
		}

		// The carry-forward window shown, Neu and the number of an ended session
		// typed in the session field, which keeps the focus; Verwerfen pressed with the mouse as
		// Mono hands the tool bar the press (its messages): asked, Yes discards and protects the
		// mask; Beenden pressed so: the window closes (Mono's tool bar took the focus, so the field
		// was checked first, refused, and the press never reached the button).
		[Fact]
		public void VerwerfenBeiAbgelehnterSitzung()
		{
			User u = Einrichten();
			Sitzung s = new Sitzung(u);
			Sitzung.SitzungBeenden(u, s);
			using (VortragsbuchungFormular f = Vortragsfenster(u))
			{
				System.Windows.Forms.ToolBar leiste = (System.Windows.Forms.ToolBar)Feld(f, "toolBar");
				Action<string> drücken = knopf => PPSRessourcenTests.MausNachrichten(leiste, System.Drawing.Point.Add(((System.Windows.Forms.ToolBarButton)Feld(f, knopf)).Rectangle.Location, new System.Drawing.Size(5, 5)), false);
				SitzungPicker sitzung = (SitzungPicker)Feld(f, "ucSitzung");
				System.Windows.Forms.Control nummer = sitzung.Controls.OfType<IntegerTextBox>().Single();
				f.Show();
				PPSRessourcenTests.Klicken(f, "buNeu");
				nummer.Focus();
				Assert.Equal("Wollen Sie Ihre Änderungen wirklich verwerfen?", FenvitoTests.Eintippen(nummer, s.Nummer.Nummer, System.Windows.Forms.DialogResult.Yes, () => drücken("buVerwerfen")));
				Assert.True(sitzung.Protected);
				drücken("buBeenden");
				Assert.True(f.IsDisposed);
			}
		}

		// Through the split window (AufteilenDialog; its account picker takes ledger accounts,
		// which are no default partner): 226 entered as Soll 1200 226 gross, Haben
		// 8400 100 net at 19 % and 8300 107 gross at 7 %; a line 4400 at the input-tax key added
		// and taken off again frees its key's slot; OK posts: 8400 H 100 + 19 VAT, 8300 H 100 + 7
		// VAT, the header's keys 19 % and 7 %.
		[Fact]
		public void AufteilenImFenster()
		{
			User u = Einrichten();
			Standardbuchung b = Buchung(u, new Sitzung(u), 1200, 8400, 226m, 0);
			BuchungModul.AufteilenBuchen aufteilen = new BuchungModul.AufteilenBuchen(b, b.KontoSoll, b.KontoHaben);
			using (AufteilenDialog dlg = new AufteilenDialog(u, aufteilen))
			{
				Func<int, KontoSeite, int, BruttoNetto, decimal, bool> zeile = (konto, seite, stSchl, art, betrag) =>
				{
					((FiBuModul.KontoPicker)Feld(dlg, "ucKonto")).Konto = Konto(u, konto);
					((System.Windows.Forms.ComboBox)Feld(dlg, "cobSeite")).SelectedItem = seite;
					((SteuerschlüsselPicker)Feld(dlg, "ucStSchl")).StSchlID = stSchl;
					((System.Windows.Forms.ComboBox)Feld(dlg, "cobBruttoNetto")).SelectedItem = art;
					((DecimalTextBox)Feld(dlg, "tbBetrag")).Value = betrag;
					return (bool)typeof(AufteilenDialog).GetMethod("Hinzufügen", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, null);
				};
				Assert.True(zeile(1200, KontoSeite.Soll, 0, BruttoNetto.Brutto, 226m));
				Assert.True(zeile(4400, KontoSeite.Haben, 9, BruttoNetto.Brutto, 10m));
				Assert.Equal(9, aufteilen.Steuerschlüssel[1].ID);
				System.Windows.Forms.ListView zeilen = (System.Windows.Forms.ListView)Feld(dlg, "lvKonten");
				IntPtr handle = zeilen.Handle;
				zeilen.Items[1].Selected = true;
				typeof(AufteilenDialog).GetMethod("Entfernen", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, null);
				Assert.Null(aufteilen.Steuerschlüssel[1]);
				Assert.True(zeile(8400, KontoSeite.Haben, 3, BruttoNetto.Netto, 100m));
				Assert.True(zeile(8300, KontoSeite.Haben, 2, BruttoNetto.Brutto, 107m));

				dlg.DialogResult = System.Windows.Forms.DialogResult.OK;
				System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
				typeof(System.Windows.Forms.Form).GetMethod("OnClosing", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { e });
				Assert.False(e.Cancel);
			}

			Assert.Equal(100m, Betrag("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=8400"));
			Assert.Equal(19m, Betrag("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=1776"));
			Assert.Equal(100m, Betrag("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=8300"));
			Assert.Equal(7m, Betrag("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=1771"));
			Assert.Equal("3/2", Wert("SELECT CONCAT(SteuerschluesselID2,'/',SteuerschluesselID3) FROM buchung"));
		}

		/// <summary>
		/// On a tenant made from sql/tenant alone, the first customer saved (as the WaWi import saves
		/// them) is no default partner: its person account, taken in the posting dialogs' account
		/// picker, is not refused as the null account.
		/// </summary>
		[Fact]
		public void ErsterKundeImNeuenMandantenIstBebuchbar()
		{
			Datenbank.ImNeuenMandanten("kunde", u =>
			{
				KundenModul.Kunden kunde = new KundenModul.Kunden();
				kunde.Nummer = 10010;
				kunde.FirmBez1 = "Erstkunde GmbH";
				kunde.SpeichernOhneHistorie();
				using (FiBuModul.KontoPicker picker = new FiBuModul.KontoPicker())
				{
					picker.Konto = PersonKonto.PersonKontoLaden(u, 10010, KontoArt.Kunde);
					Assert.Equal(10010, picker.Konto.KontoNr);
					// The default supplier's account is the null account, as the default customer's.
					Assert.Throws<InvalidOperationException>(() => picker.Konto = PersonKonto.PersonKontoLaden(u, 0, KontoArt.Lieferant));
					// the refused account is not taken: the picker keeps the customer's
					Assert.Equal(10010, picker.Konto.KontoNr);
				}
			});
		}

		// A periodic booking with its dialog (PeriodischVBDialog, asked when a periodic entry is posted): a
		// customer booking proposes the customer's terms, those the WaWi import saved with him through
		// his class (terms 1 by their match code; his person account made when the ledger first takes
		// him); 12 instalments end 12 months from today; the recurring booking keeps the terms, the
		// end and the count. A cost booking to a supplier the import gave new terms (14 days net)
		// proposes those; his credit limit (2500) is stored with him. A count typed, then endless
		// repetition checked: the box stays checked and the count is cleared.
		[Fact]
		public void WiederkehrendeBuchungMitDialog()
		{
			User u = Einrichten();
			Import.DataSetKlassen.WaWi.WaWiDataSet ds = new Import.DataSetKlassen.WaWi.WaWiDataSet();
			Import.DataSetKlassen.WaWi.WaWiDataSet.KundenRow kunde = ds.Kunden.NewKundenRow();
			kunde.Kundennummer = "10002";
			kunde.Firmenbezeichnung1 = "Import KG";
			kunde.Zahlungsbedingung = "1";
			ds.Kunden.AddKundenRow(kunde);
			Import.DataSetKlassen.WaWi.WaWiDataSet.LieferantenRow lieferant = ds.Lieferanten.NewLieferantenRow();
			lieferant.Lieferantennummer = "70002";
			lieferant.Firmenbezeichnung1 = "Holz AG";
			lieferant.Zahlungsbedingung = "14 Tage netto";
			lieferant.ZBedNetto = "14";
			lieferant.Kreditlimit = 2500m;
			ds.Lieferanten.AddLieferantenRow(lieferant);
			Import.ImportFactorys.WaWi.WaWiImport.ImportKunden(ds);
			Import.ImportFactorys.WaWi.WaWiImport.ImportLieferanten(ds);
			Assert.Equal(2500m, LieferantenModul.Lieferant.LieferantLaden(70002).Bonitaet.Kreditlimit);
			Standardbuchung b = Buchung(u, new Sitzung(u), 1200, 8400, 119m, 3);
			b.KontoSoll = PersonKonto.PersonKontoLaden(u, 10002, KontoArt.Kunde);
			b.PeriodischVerbuchen = true;
			using (PeriodischVBDialog dlg = new PeriodischVBDialog(u, b))
			{
				Assert.NotNull(dlg.Zahlungsbedingung);
				Assert.Equal(1, dlg.Zahlungsbedingung.ID);
				((IntegerTextBox)Feld(dlg, "tbAnzRaten")).Text = "12";
				Assert.Equal(DateTime.Today.AddMonths(12), dlg.DatumEnde.Date);
				b.AnzWiederholungen = dlg.AnzRaten;
				b.DatumletzteBuchung = dlg.DatumEnde;
				b.OhneEndZeitpunkt = dlg.Wiederholung;
				b.WiederkehrendeZBEDID = dlg.Zahlungsbedingung.ID;
			}
			b.StandardBuchungVerbuchen();

			Assert.Equal("1|12|0|" + DateTime.Today.AddMonths(12).ToString("yyyy-MM-dd"),
				Wert("SELECT CONCAT(zahlungsbedingungID,'|',AnzahlWiederholung,'|',bOhneEnde+0,'|',DATE_FORMAT(dateEnde,'%Y-%m-%d')) FROM wiederkehrendebuchung"));
			Standardbuchung kosten = Buchung(u, new Sitzung(u), 4400, 1200, 50m, 0);
			kosten.KontoHaben = PersonKonto.PersonKontoLaden(u, 70002, KontoArt.Lieferant);
			using (PeriodischVBDialog dlg = new PeriodischVBDialog(u, kosten))
			{
				Assert.NotNull(dlg.Zahlungsbedingung);
				Assert.Equal("14 Tage netto|14", dlg.Zahlungsbedingung.Bezeichnung + "|" + dlg.Zahlungsbedingung.NettoTage);
				((IntegerTextBox)Feld(dlg, "tbAnzRaten")).Text = "12";
				((System.Windows.Forms.CheckBox)Feld(dlg, "cbWiederholung")).Checked = true;
				Assert.Equal("True|0", dlg.Wiederholung + "|" + dlg.AnzRaten);
			}
		}

		// ProformaAnzahlungDialog, then the posting dialog's down payment: a pro-forma invoice
		// of customer 10001 (100 net on 8400 at 19 %, down payment 119) picked in the dialog gives
		// its 19 % key; the down payment from the bank, posted as the header, the customer's open
		// item and VerstAnzahlungBuchen's lines → 1200 S 119, customer H 119 with 1400 H 119,
		// down-payment account 1593 S 119 against 1717 H 100 and the VAT account 1776 H 19.
		[Fact]
		public void AnzahlungZurProformarechnung()
		{
			User u = Einrichten();
			IKontoInterface kunde = Kunde(u);
			Datenbank.Sql("DELETE FROM einkaufbeleg; DELETE FROM einkaufartikelpositionen;"
				+ "INSERT INTO einkaufbeleg (BelegID,BelegTyp,aBelegNummer,dateAusgang,GeschaeftspartnerID,ZahlungsbedingungID,fpProformaBetrag) VALUES"
				+ " (1," + (int)BelegeModul.BelegTyp.Verkaufsrechnung_Proforma + ",'PR1','2024-03-15',3,1,119);"
				+ "INSERT INTO einkaufartikelpositionen (BelegID,SachkontoID,SteuerschluesselID,fpMenge,fpEinzelPreis) VALUES (1,2,3,1,100);"
				+ "INSERT INTO sachkonto (SachKontoID,Nummer,SKRNummer,aBezeichnung,eFunktion,KontoKlasse) VALUES (15,1593,3,'Anzahlungen',0,1),(16,1717,3,'Erhaltene Anzahlungen',0,1);",
				Datenbank.Tenant);

			BelegeModul.IBeleg beleg;
			Steuerschlüssel schlüssel;
			using (ProformaAnzahlungDialog dlg = new ProformaAnzahlungDialog(u, kunde))
			{
				((BelegeModul.BelegPicker)Feld(dlg, "ucProforma")).Beleg = new BelegeModul.Beleg_aus_DB(u, 1);
				// the picker's choice, as its AuswahlGeändert hands it to the dialog
				string abgelehnt = null;
				FenvitoTests.MitAntwort(f => f.GetType().Name == "MessageBoxForm", f => { abgelehnt = f.Text; f.Close(); },
					() => typeof(ProformaAnzahlungDialog).GetMethod("ProformaAusgewählt", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { null, EventArgs.Empty }));
				Assert.Null(abgelehnt);
				beleg = dlg.Beleg;
				schlüssel = dlg.Steuerschlüssel;
			}
			Assert.Equal(3, schlüssel.ID);

			Standardbuchung b = Buchung(u, new Sitzung(u), 1200, 1200, beleg.ProformarechnungBetrag, 0);
			b.KontoHaben = kunde;
			b.AktStSchl = schlüssel;
			b.UrBelegID = beleg.ID;
			u.Datenbankverbindung.BeginTransaction();
			b.BuchungVerbuchen();
			b.OPVerbuchen();
			b.VerstAnzahlungBuchen();
			u.Datenbankverbindung.Commit();

			Assert.Equal(119m, Betrag("SELECT SUM(fpUmsatzSoll) FROM buchungsvorgang WHERE Konto=1200"));
			Assert.Equal(119m, Betrag("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=10001"));
			Assert.Equal(119m, Betrag("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=1400"));
			Assert.Equal(119m, Betrag("SELECT SUM(fpUmsatzSoll) FROM buchungsvorgang WHERE Konto=1593"));
			Assert.Equal(100m, Betrag("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=1717"));
			Assert.Equal(19m, Betrag("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=1776"));
			Assert.Equal("119.0000|1", Wert("SELECT CONCAT(fpUmsatzHaben,'|',b.UrBelegID) FROM offene_posten op JOIN buchung b ON b.BuchungID=op.BuchungID"));
		}

		/// <summary>
		/// From the posting dialog as its user runs it: the OP tab, Neu, the session picked, customer
		/// 10001 and the bank 1200, the Anzahlung button: in the down payment dialog the invoice number
		/// "99", which no invoice has, is refused; "1" (customer 10001's invoice of 1000 net at 19 %,
		/// pro-forma amount 238) fills the mask, and OK books the down payment: 1200 S 238, customer H
		/// 238 with its open item, 1593 S 238 against 1717 H 200 and 1776 H 38.
		/// </summary>
		[Fact]
		public void AnzahlungImBuchungsdialog()
		{
			User u = Einrichten();
			IKontoInterface kunde = Kunde(u);
			Datenbank.Sql("DELETE FROM einkaufbeleg; DELETE FROM einkaufartikelpositionen;"
				+ "INSERT INTO einkaufbeleg (BelegID,BelegTyp,aBelegNummer,dateAusgang,GeschaeftspartnerID,ZahlungsbedingungID,fpProformaBetrag) VALUES"
				+ " (1," + (int)BelegeModul.BelegTyp.Ausgangsrechnung + ",'1','2024-03-15',3,1,238);"
				+ "INSERT INTO einkaufartikelpositionen (BelegID,SachkontoID,SteuerschluesselID,fpMenge,fpEinzelPreis) VALUES (1,2,3,1,1000);"
				+ "INSERT INTO sachkonto (SachKontoID,Nummer,SKRNummer,aBezeichnung,eFunktion,KontoKlasse) VALUES (15,1593,3,'Anzahlungen',0,1),(16,1717,3,'Erhaltene Anzahlungen',0,1);",
				Datenbank.Tenant);
			Sitzung s = new Sitzung(u);
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			bool abgelehnt = false;
			decimal netto = 0;
			using (StandardbuchungDialog1 f = Buchungsdialog(u))
			{
				f.Show();
				((System.Windows.Forms.TabControl)Feld(f, "tcFormular")).SelectedTab = (System.Windows.Forms.TabPage)Feld(f, "tabOP");
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buNeu")));
				((SitzungPicker)Feld(f, "ucSitzung2")).Sitzung = s;
				((KontoPicker)Feld(f, "ucPersKonto")).Konto = kunde;
				((KontoPicker)Feld(f, "ucSachkonto")).Konto = Konto(u, 1200);
				Assert.Null(FenvitoTests.Hinweis(() => FenvitoTests.MitAntwort(d => d is ProformaAnzahlungDialog && d.DialogResult == System.Windows.Forms.DialogResult.None, d =>
				{
					BelegeModul.BelegPicker picker = (BelegeModul.BelegPicker)Feld(d, "ucProforma");
					System.Windows.Forms.Control nummer = (System.Windows.Forms.Control)typeof(BasePicker).GetField("tbNummer", alle).GetValue(picker);
					Func<string, bool> eintippen = text =>
					{
						nummer.Text = text;
						System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
						typeof(System.Windows.Forms.Control).GetMethod("OnValidating", alle).Invoke(nummer, new object[] { e });
						return e.Cancel;
					};
					abgelehnt = eintippen("99") && picker.Beleg == null;
					eintippen("1");
					netto = ((DecimalTextBox)Feld(d, "tbNetto")).Value;
					((System.Windows.Forms.Button)Feld(d, "buBuchen")).PerformClick();
				}, () => PPSRessourcenTests.Klicken(f, "buAnzahlung"))));
			}
			Assert.True(abgelehnt);
			Assert.Equal(1000m, netto);
			Assert.Equal(238m, Betrag("SELECT SUM(fpUmsatzSoll) FROM buchungsvorgang WHERE Konto=1200"));
			Assert.Equal(238m, Betrag("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=10001"));
			Assert.Equal(238m, Betrag("SELECT SUM(fpUmsatzSoll) FROM buchungsvorgang WHERE Konto=1593"));
			Assert.Equal(200m, Betrag("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=1717"));
			Assert.Equal(38m, Betrag("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=1776"));
			Assert.Equal("238.0000|1", Wert("SELECT CONCAT(fpUmsatzHaben,'|',b.UrBelegID) FROM offene_posten op JOIN buchung b ON b.BuchungID=op.BuchungID"));
		}

		/// <summary>
		/// The customers' dunning window (licensed) as its constructor sets it up: its search panel,
		/// handed the user, lists the currencies by their short name and holds the tenant's, the euro,
		/// which the window then loads: "EUR". Customer 10001's invoice of 1190 (March 2024) is
		/// proposed; picked in the proposal list, Bearbeiten gives no note (his items are invoices,
		/// no credit notes), and the fee 7,50 entered is saved with his name. Edited again, the fee
		/// "abc" is refused: Speichern stores nothing (7,50 stays) and the field shows "Bitte geben
		/// Sie eine gültige Zahl ein."; the edit is discarded. The letter made from the proposal, as
		/// the window's print makes it first, is found on the printed dunning letters' tab without
		/// a message, with his name and fee 7,50, and picking it lists its item as dunned.
		/// </summary>
		[Fact]
		public void MahnwesenFensterHältMandantenwährung()
		{
			User u = Mahnkunde();
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(MahnwesenModul.MahnwesenDialog);
			using (MahnwesenModul.KundenMahnwesenFormular f = MahnFenster(u))
			{
				MahnwesenModul.MahnwesenSuchPanel panel = (MahnwesenModul.MahnwesenSuchPanel)t.GetField("ucSuchPanel", alle).GetValue(f);
				EditableComboBox währung = (EditableComboBox)typeof(MahnwesenModul.MahnwesenSuchPanel).GetField("cobWährung", alle).GetValue(panel);
				Assert.Equal("EUR", währung.Text);
				Assert.Equal("EUR", WährungsModul.Währung.GetByID(währung.GetSelectedValueDBKey()).Kurzbez);
				panel.VorschlagKundenListView.Items[0].Selected = true;
				Assert.Null(FenvitoTests.Hinweis(() => t.GetMethod("Bearbeiten", alle).Invoke(f, null)));
				DecimalTextBox gebühr = (DecimalTextBox)t.GetField("tbGebührM", alle).GetValue(f);
				gebühr.Value = 7.5m;
				PPSRessourcenTests.ImFensterSpeichern(f);
				Assert.Null(FenvitoTests.Hinweis(() => t.GetMethod("Bearbeiten", alle).Invoke(f, null)));
				gebühr.Text = "abc";
				bool gespeichert = true;
				Assert.Null(FenvitoTests.Hinweis(() => gespeichert = (bool)t.GetMethod("Speichern", alle).Invoke(f, null)));
				Assert.False(gespeichert);
				Assert.Equal("Bitte geben Sie eine gültige Zahl ein.", ((System.Windows.Forms.ErrorProvider)typeof(FenvitoTextBox).GetField("error", alle).GetValue(gebühr)).GetError(gebühr));
				Assert.Equal(7.5m, Betrag("SELECT fpGebuehr FROM mahnvorschlag WHERE KundenID=3"));
				t.GetMethod("Verwerfen", alle).Invoke(f, null);
				new MahnwesenModul.Mahnung(u, new MahnwesenModul.MahnVorschlag(u, GeschäftspartnerModul.Geschäftspartner.CreateGeschäftspartner(3)), panel.OPList(3, true));
				System.Windows.Forms.TabControl reiter = (System.Windows.Forms.TabControl)typeof(MahnwesenModul.MahnwesenSuchPanel).GetField("tabControl1", alle).GetValue(panel);
				reiter.SelectedTab = (System.Windows.Forms.TabPage)typeof(MahnwesenModul.MahnwesenSuchPanel).GetField("tabMahnung", alle).GetValue(panel);
				Assert.Null(FenvitoTests.Hinweis(panel.SucheBeginnen));
				Assert.Equal("Muster GmbH|7,50", panel.GedruckteMahnListView.Items[0].SubItems[1].Text + "|" + panel.GedruckteMahnListView.Items[0].SubItems[6].Text);
				panel.GedruckteMahnListView.Items[0].Selected = true;
				Assert.Equal("1.190,00|ja", panel.GedruckteOPListView.Items[0].SubItems[3].Text + "|" + panel.GedruckteOPListView.Items[0].SubItems[9].Text);
			}
		}

		/// <summary>
		/// Customer 10001 (no contact persons) with his invoice of 1190 (March 2024) posted, dunning
		/// level 1 with its letter text, no proposals or letters yet.
		/// </summary>
		private static User Mahnkunde()
		{
			User u = Einrichten();
			Datenbank.Sql("DELETE FROM mahnstufe; DELETE FROM mahnvorschlag; DELETE FROM opmahnungzuordnung; DELETE FROM gedrucktemahn; DELETE FROM ansprechpartner WHERE KundenID=3;", Datenbank.Tenant);
			new MahnStufe(u, 1);
			Standardbuchung rechnung = Buchung(u, new Sitzung(u), 1200, 8400, 1190m, 3);
			rechnung.KontoSoll = Kunde(u);
			rechnung.StandardBuchungVerbuchen();
			return u;
		}

		/// <summary>
		/// The customers' dunning window (licensed; made as the tests make licensed windows, then its
		/// constructor's steps): its search panel handed the user, the customers' items refreshed for
		/// dunning, its change handlers, the proposal list's, printed list's and contact picker's
		/// handlers, the proposals searched, its buttons; shown.
		/// </summary>
		private static MahnwesenModul.KundenMahnwesenFormular MahnFenster(User u)
		{
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(MahnwesenModul.MahnwesenDialog);
			MahnwesenModul.KundenMahnwesenFormular f = PPSRessourcenTests.Fenster<MahnwesenModul.KundenMahnwesenFormular>();
			t.GetMethod("InitializeComponent", alle).Invoke(f, null);
			MahnwesenModul.MahnwesenSuchPanel panel = (MahnwesenModul.MahnwesenSuchPanel)t.GetField("ucSuchPanel", alle).GetValue(f);
			typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(System.Windows.Forms.TabControl), typeof(bool) }, null)
				.Invoke(f, new object[] { panel, t.GetField("tcFormular", alle).GetValue(f), false });
			panel.User = Datenbank.User;
			panel.Typ = GeschäftspartnerTyp.Kunde;
			MahnwesenModul.MahnVorschlag.UpdateOP(u, GeschäftspartnerTyp.Kunde);
			foreach (System.Windows.Forms.TabPage tp in ((System.Windows.Forms.TabControl)t.GetField("tcFormular", alle).GetValue(f)).TabPages)
				f.ChangedHandlerInstallieren(tp);
			Func<string, EventHandler> handler = name => (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, t.GetMethod(name, alle));
			panel.VorschlagKundenListView.SelectedIndexChanged += handler("VorschlagListView_SelectedIndexChanged");
			panel.GedruckteMahnListView.SelectedIndexChanged += handler("MahnungListView_SelectedIndexChanged");
			((AnsprechpartnerPicker)t.GetField("ucAnsprechpartner", alle).GetValue(f)).AuswahlGeändert += handler("ucAnsprechpartner_AuswahlGeändert");
			Assert.Null(FenvitoTests.Hinweis(panel.SucheBeginnen));
			t.GetMethod("LoadDefaultButtons", alle).Invoke(f, null);
			f.Show();
			return f;
		}

		/// <summary>
		/// Customer 10001 with an overdue invoice and two contact persons, made as
		/// the contact import makes them: Erika Muster, who takes the dunning letters, and Otto
		/// Zweiter. The customers' dunning window (MahnFenster): his proposal picked, the contact
		/// picker shows Erika (the proposal's contact) and the e-mail field her address. Bearbeiten,
		/// Otto picked in the picker's list: the window shows his address; Speichern stores him as
		/// the proposal's contact.
		/// </summary>
		[Fact]
		public void AnsprechpartnerImMahnfenster()
		{
			User u = Mahnkunde();
			GeschäftspartnerModul.Ansprechpartner[] leute = { new GeschäftspartnerModul.Ansprechpartner(3), new GeschäftspartnerModul.Ansprechpartner(3) };
			leute[0].Vorname = "Erika";
			leute[0].Nachname = "Muster";
			leute[0].EMail = "erika@muster.de";
			leute[0].Mahnung = true;
			leute[1].Vorname = "Otto";
			leute[1].Nachname = "Zweiter";
			leute[1].EMail = "otto@muster.de";
			foreach (GeschäftspartnerModul.Ansprechpartner a in leute)
				a.Save();
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(MahnwesenModul.MahnwesenDialog);
			using (MahnwesenModul.KundenMahnwesenFormular f = MahnFenster(u))
			{
				((MahnwesenModul.MahnwesenSuchPanel)t.GetField("ucSuchPanel", alle).GetValue(f)).VorschlagKundenListView.Items[0].Selected = true;
				System.Windows.Forms.ComboBox liste = ((AnsprechpartnerPicker)t.GetField("ucAnsprechpartner", alle).GetValue(f)).Controls.OfType<System.Windows.Forms.ComboBox>().Single();
				System.Windows.Forms.TextBox email = (System.Windows.Forms.TextBox)t.GetField("tbEmail", alle).GetValue(f);
				Assert.Equal("Erika Muster|erika@muster.de", liste.Text + "|" + email.Text);
				Assert.Null(FenvitoTests.Hinweis(() => t.GetMethod("Bearbeiten", alle).Invoke(f, null)));
				liste.SelectedItem = liste.Items.Cast<object>().Single(a => a.ToString() == "Otto Zweiter");
				Assert.Equal("otto@muster.de", email.Text);
				PPSRessourcenTests.ImFensterSpeichern(f);
			}
			Assert.Equal(leute[1].ID.ToString(), Wert("SELECT AnspID FROM mahnvorschlag WHERE KundenID=3"));
		}
	}
}
