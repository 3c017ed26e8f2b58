using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;
using Xunit;
using Zahlungsverkehr;

namespace Fenvito.Tests
{
	public class ZahlungsverkehrTests
	{
		private static string Wert(string sql)
		{
			return Datenbank.User.Datenbankverbindung.gettext(sql);
		}

		[Fact]
		public void ZahlParameterSpeichernBerechnetZahlungsvorschlag()
		{
			User u = Datenbank.User;
			CultureInfo kultur = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				Datenbank.Sql("DELETE FROM offene_posten; DELETE FROM kunden WHERE KundenID>2; DELETE FROM zahlverkehreinrichtung;"
					+ "INSERT INTO zahlverkehreinrichtung (bVZweckAutomatisch,bVZwKundenNr,bVZwBelegNr,bVZwBetrag,bVZwSkonto,waehrungID) VALUES (1,1,1,1,1,1);"
					+ "INSERT INTO kunden (KundenID,Nummer,eTyp,aEigeneNummer) VALUES (3,'70001',2,'K-77'),(4,'10001',1,'');"
					// a supplier's item of 100 (Haben), discount 2 until in five days
					+ "INSERT INTO offene_posten (OPID,KundenID,WaehrungID,aBelegNr1,aBelegNr2,fpRestbetragHaben,fpSkontoBetrag1,dateFaelligmitSK1)"
					+ " VALUES (1,3,1,'B1','ER-5',100,2,ADDDATE(CURDATE(),5));"
					// a customer's item of 100 (Soll) whose discount date has passed
					+ "INSERT INTO offene_posten (OPID,KundenID,WaehrungID,aBelegNr1,fpRestbetragSoll,fpSkontoBetrag1,dateFaelligmitSK1)"
					+ " VALUES (2,4,1,'R7',100,3,SUBDATE(CURDATE(),1));", Datenbank.Tenant);

				ZahlParameter zp = ZahlParameter.GetZahlungsParameter(u);
				Assert.True(zp.VZweckAutomatisch);
				zp.Save();

				Assert.Equal(2m, Convert.ToDecimal(Wert("SELECT fpSkontoAbzug FROM offene_posten WHERE OPID=1")));
				Assert.Equal(98m, Convert.ToDecimal(Wert("SELECT fpZahlungsBetrag FROM offene_posten WHERE OPID=1")));
				Assert.Equal("KNr.K-77 RNr.ER-5 ZB 98,00", Wert("SELECT aVerwZweck1 FROM offene_posten WHERE OPID=1"));
				Assert.Equal("SK 2,00", Wert("SELECT aVerwZweck2 FROM offene_posten WHERE OPID=1"));
				Assert.Equal(0m, Convert.ToDecimal(Wert("SELECT fpSkontoAbzug FROM offene_posten WHERE OPID=2")));
				Assert.Equal(-100m, Convert.ToDecimal(Wert("SELECT fpZahlungsBetrag FROM offene_posten WHERE OPID=2")));
				Assert.Equal("KNr.10001 RNr.R7 ZB 100,00", Wert("SELECT aVerwZweck1 FROM offene_posten WHERE OPID=2"));
				Assert.Equal("1", Wert("SELECT waehrungID FROM zahlverkehreinrichtung"));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = kultur;
			}
		}

		[Fact]
		public void ZahlParameterImmerSkontoAbzugNachFrist()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM offene_posten; DELETE FROM zahlverkehreinrichtung;"
				+ "INSERT INTO zahlverkehreinrichtung (bSkontoAbzug,waehrungID) VALUES (1,1);"
				+ "INSERT INTO offene_posten (OPID,fpRestbetragHaben,fpSkontoBetrag1,fpSkontoBetrag2,dateFaelligmitSK1,dateFaelligmitSK2)"
				+ " VALUES (1,100,3,2,SUBDATE(CURDATE(),9),SUBDATE(CURDATE(),2));", Datenbank.Tenant);

			ZahlParameter.GetZahlungsParameter(u).Save();

			// both deadlines passed: the second discount is taken
			Assert.Equal(2m, Convert.ToDecimal(Wert("SELECT fpSkontoAbzug FROM offene_posten WHERE OPID=1")));
			Assert.Equal(98m, Convert.ToDecimal(Wert("SELECT fpZahlungsBetrag FROM offene_posten WHERE OPID=1")));
		}

		[Fact]
		public void ZahlParameterGesperrtVonAnderemBenutzer()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM datensatzsperre; INSERT INTO datensatzsperre VALUES ('zahlverkehreinrichtung',1,999);", Datenbank.Tenant);
			ZahlParameter zp = ZahlParameter.GetZahlungsParameter(u);
			Assert.Throws<EditmodeFailedException>(() => zp.QueryEditmode());

			Datenbank.Sql("DELETE FROM datensatzsperre;", Datenbank.Tenant);
			Assert.True(zp.QueryEditmode());
			Assert.True(zp.Editiermodus);
			zp.LeaveEditmode();
			Assert.Equal("0", Wert("SELECT COUNT(*) FROM datensatzsperre"));
		}

		// As the payment window's proposal runs it for an order in a foreign currency: the
		// bank's rate entered in KursDialog (shown from the currency's 1.2) becomes the payment rate
		// that saving the parameters writes to the items.
		[Fact]
		public void ZahlungsvorschlagMitKursDesKreditinstituts()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM offene_posten; DELETE FROM waehrung WHERE WaehrungID=2; DELETE FROM zahlverkehreinrichtung;"
				+ "INSERT INTO waehrung (WaehrungID,aWKZ,aKuerzel,aBezeichnung,fpKurs) VALUES (2,'USD','USD','US-Dollar',1.2);"
				+ "INSERT INTO zahlverkehreinrichtung (waehrungID) VALUES (2);"
				+ "INSERT INTO offene_posten (OPID,WaehrungID,fpKurs,fpRestbetragHaben) VALUES (1,2,1.2,100);", Datenbank.Tenant);
			try
			{
				FenvitoTests.MitAntwort(f => f is KursDialog, f =>
				{
					((DecimalTextBox)typeof(KursDialog).GetField("tbZahlungskurs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).Value = 1.25m;
					f.DialogResult = DialogResult.OK;
				}, () =>
				{
					using (KursDialog dlg = new KursDialog(1.2m))
						if (dlg.ShowDialog() == DialogResult.OK)
							ZahlParameter.Kurs = dlg.Kurs;
				});
				ZahlParameter.GetZahlungsParameter(u).Save();

				Assert.Equal(1.25m, Convert.ToDecimal(Wert("SELECT fpZahlungsKurs FROM offene_posten WHERE OPID=1")));
				Assert.Equal(100m, Convert.ToDecimal(Wert("SELECT fpZahlungsBetrag FROM offene_posten WHERE OPID=1")));
			}
			finally
			{
				ZahlParameter.Kurs = 0;
			}
		}

		/// <summary>
		/// Two invoices of 714 to a supplier with 2 % discount posted through
		/// Standardbuchung; the payment window, made as the tests make licensed windows, then as its
		/// constructor makes it (its field initialisers first), shown, "Überweisung" chosen. The
		/// first item picked, Bearbeiten, "Skonto 1" ticked: picking the second asks to save, Yes
		/// stores the discount 14,28 and the payment 699,72 and leaves no lock; the second,
		/// Bearbeiten, ticked, "Zahlungsvorschlag": asked, No drops the tick, closing asks no more.
		/// </summary>
		[Fact]
		public void SkontoÄnderungWirdGefragtUndGespeichert()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(ZahlungsverkehrFormular);
			User u = BuchungModulTests.Einrichten();
			try
			{
				FiBuModul.PersonKonto konto = new FiBuModul.PersonKonto(u, KontoArt.Lieferant);
				Datenbank.Sql("UPDATE sachkonto SET eFunktion=2 WHERE Nummer=4400; DELETE FROM zahlverkehreinrichtung;"
					+ "INSERT INTO kunden (KundenID,Nummer,eTyp,aFirm1,aFirmBez1,KontoID,ZBedID) VALUES (4,70001,2,'Lieferant AG','Lieferant AG'," + konto.ID + ",1);", Datenbank.Tenant);
				BuchungModul.Sitzung s = new BuchungModul.Sitzung(u);
				foreach (string beleg in new[] { "ER-1", "ER-2" })
				{
					BuchungModul.Standardbuchung rechnung = BuchungModulTests.Buchung(u, s, 4400, 1200, 714m, 9);
					rechnung.KontoHaben = FiBuModul.PersonKonto.PersonKontoLaden(u, 70001, KontoArt.Lieferant);
					rechnung.Belegnummer1 = beleg;
					rechnung.ZahlungsArt = ZahlungsArt.Überweisung;
					rechnung.StandardBuchungVerbuchen();
				}
				using (ZahlungsverkehrFormular f = PPSRessourcenTests.Fenster<ZahlungsverkehrFormular>())
				{
					Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
					t.GetField("OPs", alle).SetValue(f, new System.Collections.Generic.List<BuchungModul.OffenePosten>());
					t.GetField("währungsNKS", alle).SetValue(f, 2);
					t.GetMethod("InitializeComponent", alle).Invoke(f, null);
					ZahlParameter zp = ZahlParameter.GetZahlungsParameter(u);
					t.GetField("aktZahlParameter", alle).SetValue(f, zp);
					zp.QueryEditmode();
					foreach (BuchungModul.Weisungsschlüssel ws in BuchungModul.Weisungsschlüssel.GetValues())
						((CheckedListBox)feld("clbWeisungsschlüssel")).Items.Add(ws);
					ZahlungsverkehrSuchPanel panel = (ZahlungsverkehrSuchPanel)feld("ucSuchPanel");
					panel.Init(u, zp.Währung);
					t.GetMethod("KeinOPAusgewählt", alle).Invoke(f, null);
					t.GetMethod("Editiermodus", alle).Invoke(f, new object[] { false });
					f.Show();
					((ComboBox)typeof(ZahlungsverkehrSuchPanel).GetField("cobZahlungsArt", alle).GetValue(panel)).SelectedItem = ZahlungsArt.Überweisung;
					Assert.Equal(2, panel.OPListView.Items.Count);

					// the question asked meanwhile, answered so
					Func<Action, DialogResult, string> gefragt = (aktion, antwort) =>
					{
						string frage = null;
						FenvitoTests.MitAntwort(m => m.GetType().Name == "MessageBoxForm" && m.DialogResult == DialogResult.None,
							m => { frage = (string)m.GetType().GetField("msgbox_text", alle).GetValue(m); m.DialogResult = antwort; }, aktion);
						return frage;
					};
					PPSRessourcenTests.MausKlick(panel.OPListView, 0, 20, false);
					PPSRessourcenTests.Knopf(f, "buBearbeiten");
					PPSRessourcenTests.Anklicken((Control)feld("cbSkontoEinAus1"));
					Assert.Equal("Wollen Sie die vorgenommenen Änderungen speichern?", gefragt(() => PPSRessourcenTests.MausKlick(panel.OPListView, 1, 20, false), DialogResult.Yes));
					Assert.Equal("14.2800|699.7200", Wert("SELECT CONCAT(fpSkontoAbzug,'|',fpZahlungsBetrag) FROM offene_posten WHERE aBelegNr1='ER-1'"));
					Assert.Equal("0", Wert("SELECT COUNT(*) FROM datensatzsperre WHERE aTabelle='offene_posten'"));
					Assert.Equal("699,72", panel.OPListView.Items[0].SubItems[3].Text);

					PPSRessourcenTests.Knopf(f, "buBearbeiten");
					PPSRessourcenTests.Anklicken((Control)feld("cbSkontoEinAus1"));
					Assert.Equal("Wollen Sie die vorgenommenen Änderungen speichern?", gefragt(() => ((Button)feld("buZahlvorschlag")).PerformClick(), DialogResult.No));
					Assert.False(((CheckBox)feld("cbSkontoEinAus1")).Checked);
					Assert.Null(FenvitoTests.Hinweis(() => f.Close()));
				}
			}
			finally
			{
				BuchungModulTests.FiBuParameterNeuLaden();
			}
		}

		/// <summary>
		/// The payment window, an open item of a supplier with a bank account picked: its picker offers
		/// the supplier's account, drawn by its number and bank in the list and once picked.
		/// </summary>
		[Fact]
		public void BankverbindungenDesLieferantenImPicker()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(ZahlungsverkehrFormular);
			User u = BuchungModulTests.Einrichten();
			try
			{
				FiBuModul.PersonKonto konto = new FiBuModul.PersonKonto(u, KontoArt.Lieferant);
				BankenModul.Bankverbindungen bvs = new BankenModul.Bankverbindungen(u, 0);
				new BankenModul.Bankverbindung(bvs) { Kontonummer = "4711", Bank = new BankenModul.Bank("50010517", "Testbank 16") };
				bvs.Save();
				Datenbank.Sql("UPDATE sachkonto SET eFunktion=2 WHERE Nummer=4400; DELETE FROM zahlverkehreinrichtung;"
					+ "INSERT INTO kunden (KundenID,Nummer,eTyp,aFirm1,aFirmBez1,KontoID,ZBedID,BankVerbindungenID) VALUES (5,70002,2,'Bank AG','Bank AG'," + konto.ID + ",1," + bvs.ID + ");", Datenbank.Tenant);
				BuchungModul.Standardbuchung rechnung = BuchungModulTests.Buchung(u, new BuchungModul.Sitzung(u), 4400, 1200, 714m, 9);
				rechnung.KontoHaben = FiBuModul.PersonKonto.PersonKontoLaden(u, 70002, KontoArt.Lieferant);
				rechnung.ZahlungsArt = ZahlungsArt.Überweisung;
				rechnung.StandardBuchungVerbuchen();
				using (ZahlungsverkehrFormular f = PPSRessourcenTests.Fenster<ZahlungsverkehrFormular>())
				{
					Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
					t.GetField("OPs", alle).SetValue(f, new System.Collections.Generic.List<BuchungModul.OffenePosten>());
					t.GetMethod("InitializeComponent", alle).Invoke(f, null);
					ZahlParameter zp = ZahlParameter.GetZahlungsParameter(u);
					t.GetField("aktZahlParameter", alle).SetValue(f, zp);
					zp.QueryEditmode();
					ZahlungsverkehrSuchPanel panel = (ZahlungsverkehrSuchPanel)feld("ucSuchPanel");
					panel.Init(u, zp.Währung);
					t.GetMethod("KeinOPAusgewählt", alle).Invoke(f, null);
					t.GetMethod("Editiermodus", alle).Invoke(f, new object[] { false });
					f.Show();
					((ComboBox)typeof(ZahlungsverkehrSuchPanel).GetField("cobZahlungsArt", alle).GetValue(panel)).SelectedItem = ZahlungsArt.Überweisung;
					PPSRessourcenTests.MausKlick(panel.OPListView, 0, 20, false);
					ComboBox konten = (ComboBox)((Control)feld("ucBankverbindung")).Controls[0];
					Assert.Equal("4711", Assert.Single(konten.Items.Cast<BankenModul.Bankverbindung>()).Kontonummer);
					Assert.Equal("4711 (Testbank 16)", konten.GetItemText(konten.Items[0]));
					konten.SelectedIndex = 0;
					Assert.Equal("4711 (Testbank 16)", konten.Text);
					f.Close();
				}
			}
			finally
			{
				BuchungModulTests.FiBuParameterNeuLaden();
			}
		}

		[Fact]
		public void ZahlungsvorschlagLeertDieMaske()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(ZahlungsverkehrFormular);
			User u = BuchungModulTests.Einrichten();
			try
			{
				FiBuModul.PersonKonto konto = new FiBuModul.PersonKonto(u, KontoArt.Lieferant);
				Datenbank.Sql("UPDATE sachkonto SET eFunktion=2 WHERE Nummer=4400; DELETE FROM zahlverkehreinrichtung;"
					+ "INSERT INTO kunden (KundenID,Nummer,eTyp,aFirm1,aFirmBez1,KontoID,ZBedID) VALUES (6,70003,2,'Vorschlag AG','Vorschlag AG'," + konto.ID + ",1);", Datenbank.Tenant);
				BuchungModul.Standardbuchung rechnung = BuchungModulTests.Buchung(u, new BuchungModul.Sitzung(u), 4400, 1200, 714m, 9);
				rechnung.KontoHaben = FiBuModul.PersonKonto.PersonKontoLaden(u, 70003, KontoArt.Lieferant);
				rechnung.ZahlungsArt = ZahlungsArt.Überweisung;
				rechnung.StandardBuchungVerbuchen();
				using (ZahlungsverkehrFormular f = PPSRessourcenTests.Fenster<ZahlungsverkehrFormular>())
				{
					Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
					t.GetField("OPs", alle).SetValue(f, new System.Collections.Generic.List<BuchungModul.OffenePosten>());
					t.GetMethod("InitializeComponent", alle).Invoke(f, null);
					ZahlParameter zp = ZahlParameter.GetZahlungsParameter(u);
					t.GetField("aktZahlParameter", alle).SetValue(f, zp);
					zp.QueryEditmode();
					ZahlungsverkehrSuchPanel panel = (ZahlungsverkehrSuchPanel)feld("ucSuchPanel");
					panel.Init(u, zp.Währung);
					t.GetMethod("KeinOPAusgewählt", alle).Invoke(f, null);
					t.GetMethod("Editiermodus", alle).Invoke(f, new object[] { false });
					f.Show();
					((ComboBox)typeof(ZahlungsverkehrSuchPanel).GetField("cobZahlungsArt", alle).GetValue(panel)).SelectedItem = ZahlungsArt.Überweisung;
					PPSRessourcenTests.MausKlick(panel.OPListView, 0, 20, false);
					((Button)feld("buZahlvorschlag")).PerformClick();
					Assert.Empty(panel.OPListView.SelectedItems);
					Assert.Null(feld("aktOP"));
					f.Close();
				}
			}
			finally
			{
				BuchungModulTests.FiBuParameterNeuLaden();
			}
		}

		/// <summary>
		/// The payment window, made as the tests make licensed windows, then as its constructor makes
		/// it (its field initialisers first), shown: the foreign transfers' open items listed.
		/// </summary>
		private static ZahlungsverkehrFormular Zahlungsfenster(User u)
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(ZahlungsverkehrFormular);
			ZahlungsverkehrFormular f = PPSRessourcenTests.Fenster<ZahlungsverkehrFormular>();
			Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
			t.GetField("OPs", alle).SetValue(f, new System.Collections.Generic.List<BuchungModul.OffenePosten>());
			t.GetField("währungsNKS", alle).SetValue(f, 2);
			t.GetMethod("InitializeComponent", alle).Invoke(f, null);
			((BankenModul.BankverbindungPicker)feld("ucBankverbindung")).user = u;
			ZahlParameter zp = ZahlParameter.GetZahlungsParameter(u);
			t.GetField("aktZahlParameter", alle).SetValue(f, zp);
			zp.QueryEditmode();
			foreach (BuchungModul.Weisungsschlüssel ws in BuchungModul.Weisungsschlüssel.GetValues())
				((CheckedListBox)feld("clbWeisungsschlüssel")).Items.Add(ws);
			((ZahlungsverkehrSuchPanel)feld("ucSuchPanel")).Init(u, zp.Währung);
			t.GetMethod("KeinOPAusgewählt", alle).Invoke(f, null);
			t.GetMethod("Editiermodus", alle).Invoke(f, new object[] { false });
			f.Show();
			return f;
		}

		/// <summary>An invoice of 714 to the supplier, posted as a foreign transfer (Auslandsüberweisung).</summary>
		private static void Auslandsrechnung(User u, int lieferant)
		{
			BuchungModul.Standardbuchung rechnung = BuchungModulTests.Buchung(u, new BuchungModul.Sitzung(u), 4400, 1200, 714m, 9);
			rechnung.KontoHaben = FiBuModul.PersonKonto.PersonKontoLaden(u, lieferant, KontoArt.Lieferant);
			rechnung.ZahlungsArt = ZahlungsArt.Auslandsüberweisung;
			rechnung.StandardBuchungVerbuchen();
		}

		/// <summary>
		/// Supplier 70004 brought in by the WaWi import with account 4711 (not yet his
		/// default), an invoice to him as a foreign transfer. The payment window: Zahlungsvorschlag
		/// gives his item no account; the item picked, its account picker locked until Bearbeiten, the
		/// account picked, Speichern: it is his default account, and the next Zahlungsvorschlag puts it
		/// on his item (which the DTAZV file pays).
		/// </summary>
		[Fact]
		public void GewählteBankverbindungKommtInDenZahlungsvorschlag()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			User u = BuchungModulTests.Einrichten();
			try
			{
				Datenbank.Sql("UPDATE sachkonto SET eFunktion=2 WHERE Nummer=4400; DELETE FROM zahlverkehreinrichtung;", Datenbank.Tenant);
				Import.DataSetKlassen.WaWi.WaWiDataSet ds = new Import.DataSetKlassen.WaWi.WaWiDataSet();
				Import.DataSetKlassen.WaWi.WaWiDataSet.LieferantenRow l = ds.Lieferanten.NewLieferantenRow();
				l.Lieferantennummer = "70004";
				l.Firmenbezeichnung1 = "Ausland AG";
				l.BLZ = "50010517";
				l.Kontonummer = "4711";
				l.Bankname = "Testbank 16";
				ds.Lieferanten.AddLieferantenRow(l);
				Import.ImportFactorys.WaWi.WaWiImport.ImportLieferanten(ds);
				Auslandsrechnung(u, 70004);
				using (ZahlungsverkehrFormular f = Zahlungsfenster(u))
				{
					Func<string, object> feld = name => typeof(ZahlungsverkehrFormular).GetField(name, alle).GetValue(f);
					((Button)feld("buZahlvorschlag")).PerformClick();
					Assert.Equal("", Wert("SELECT IFNULL(BankverbindungID,'') FROM offene_posten"));
					PPSRessourcenTests.MausKlick(((ZahlungsverkehrSuchPanel)feld("ucSuchPanel")).OPListView, 0, 20, false);
					ComboBox konten = (ComboBox)((Control)feld("ucBankverbindung")).Controls[0];
					Assert.False(konten.Enabled);
					PPSRessourcenTests.Knopf(f, "buBearbeiten");
					konten.SelectedIndex = 0;
					Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
					((Button)feld("buZahlvorschlag")).PerformClick();
					Assert.Equal("4711|1", Wert("SELECT CONCAT(bv.aKontonummer,'|',bv.bStandard) FROM offene_posten op JOIN bankverbindung bv ON bv.BankverbindungID=op.BankverbindungID"));
					f.Close();
				}
			}
			finally
			{
				BuchungModulTests.FiBuParameterNeuLaden();
			}
		}

		/// <summary>
		/// Supplier nummer brought in by the WaWi import with account 4711, then by the bank-details
		/// import with account 123456, his default; an invoice to him as a foreign transfer.
		/// </summary>
		private static void ZweiKontenUndAuslandsrechnung(User u, int nummer, string name)
		{
			Datenbank.Sql("UPDATE sachkonto SET eFunktion=2 WHERE Nummer=4400; DELETE FROM zahlverkehreinrichtung;", Datenbank.Tenant);
			Import.DataSetKlassen.WaWi.WaWiDataSet ds = new Import.DataSetKlassen.WaWi.WaWiDataSet();
			Import.DataSetKlassen.WaWi.WaWiDataSet.LieferantenRow l = ds.Lieferanten.NewLieferantenRow();
			l.Lieferantennummer = nummer.ToString();
			l.Firmenbezeichnung1 = name;
			l.BLZ = "50010517";
			l.Kontonummer = "4711";
			l.Bankname = "Testbank 16";
			ds.Lieferanten.AddLieferantenRow(l);
			Import.ImportFactorys.WaWi.WaWiImport.ImportLieferanten(ds);
			Import.DataSetKlassen.WaWi.WaWiDataSet.BankverbindungenGPRow r = ds.BankverbindungenGP.NewBankverbindungenGPRow();
			r.GeschäftspartnerNr = nummer;
			r.Kontonummer = "123456";
			r.BLZ = "10070848";
			ds.BankverbindungenGP.Rows.Add(r);
			Import.ImportFactorys.WaWi.WaWiImport.ImportBankverbindungenGP(ds);
			Auslandsrechnung(u, nummer);
		}

		/// <summary>
		/// Supplier 70006 brought in by the WaWi import with account 4711, then by the
		/// bank-details import with account 123456, his default; an invoice to him as a foreign
		/// transfer. The payment window, his item picked: its picker shows his default account.
		/// </summary>
		[Fact]
		public void BankverbindungPickerZeigtDasStandardkonto()
		{
			User u = BuchungModulTests.Einrichten();
			try
			{
				ZweiKontenUndAuslandsrechnung(u, 70006, "Standard AG");
				using (ZahlungsverkehrFormular f = Zahlungsfenster(u))
				{
					Func<string, object> feld = name => typeof(ZahlungsverkehrFormular).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
					PPSRessourcenTests.MausKlick(((ZahlungsverkehrSuchPanel)feld("ucSuchPanel")).OPListView, 0, 20, false);
					ComboBox konten = (ComboBox)((Control)feld("ucBankverbindung")).Controls[0];
					Assert.Equal(2, konten.Items.Count);
					Assert.Equal("123456 (Berliner Bank Niederlassung der Deutsche Bank PGK (Berlin))", konten.Text);
					f.Close();
				}
			}
			finally
			{
				BuchungModulTests.FiBuParameterNeuLaden();
			}
		}

		/// <summary>
		/// Supplier 70007 brought in by the WaWi import with account 4711, then by
		/// the bank-details import with account 123456, his default; an invoice to him as a foreign
		/// transfer. The payment window: Zahlungsvorschlag gives his item 123456; the item picked,
		/// Bearbeiten, 4711 picked, Speichern: the item holds 4711, which the DTAZV file pays, with
		/// no new proposal.
		/// </summary>
		[Fact]
		public void GewählteBankverbindungKommtAufDenPosten()
		{
			User u = BuchungModulTests.Einrichten();
			try
			{
				ZweiKontenUndAuslandsrechnung(u, 70007, "Posten AG");
				using (ZahlungsverkehrFormular f = Zahlungsfenster(u))
				{
					Func<string, object> feld = name => typeof(ZahlungsverkehrFormular).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
					Func<string> postenkonto = () => Wert("SELECT bv.aKontonummer FROM offene_posten op JOIN bankverbindung bv ON bv.BankverbindungID=op.BankverbindungID");
					((Button)feld("buZahlvorschlag")).PerformClick();
					Assert.Equal("123456", postenkonto());
					PPSRessourcenTests.MausKlick(((ZahlungsverkehrSuchPanel)feld("ucSuchPanel")).OPListView, 0, 20, false);
					PPSRessourcenTests.Knopf(f, "buBearbeiten");
					ComboBox konten = (ComboBox)((Control)feld("ucBankverbindung")).Controls[0];
					konten.SelectedItem = konten.Items.Cast<BankenModul.Bankverbindung>().Single(bv => bv.Kontonummer == "4711");
					Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
					Assert.Equal("4711", postenkonto());
					f.Close();
				}
			}
			finally
			{
				BuchungModulTests.FiBuParameterNeuLaden();
			}
		}

		/// <summary>
		/// The payment window, a foreign transfer's item picked (its payment-type key
		/// shown "00"), Bearbeiten and Speichern without touching the key, twice: stored as "00"; after
		/// Bearbeiten, "5" typed, Speichern: "05".
		/// </summary>
		[Fact]
		public void ZahlungsartschlüsselZweistellig()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			User u = BuchungModulTests.Einrichten();
			try
			{
				FiBuModul.PersonKonto konto = new FiBuModul.PersonKonto(u, KontoArt.Lieferant);
				Datenbank.Sql("UPDATE sachkonto SET eFunktion=2 WHERE Nummer=4400; DELETE FROM zahlverkehreinrichtung;"
					+ "INSERT INTO kunden (KundenID,Nummer,eTyp,aFirm1,aFirmBez1,KontoID,ZBedID) VALUES (7,70005,2,'Schlüssel AG','Schlüssel AG'," + konto.ID + ",1);", Datenbank.Tenant);
				Auslandsrechnung(u, 70005);
				using (ZahlungsverkehrFormular f = Zahlungsfenster(u))
				{
					TextBox schlüssel = (TextBox)typeof(ZahlungsverkehrFormular).GetField("tbZahlungsart", alle).GetValue(f);
					PPSRessourcenTests.MausKlick(((ZahlungsverkehrSuchPanel)typeof(ZahlungsverkehrFormular).GetField("ucSuchPanel", alle).GetValue(f)).OPListView, 0, 20, false);
					Assert.Equal("00", schlüssel.Text);
					Func<string, string> speichern = eingabe =>
					{
						PPSRessourcenTests.Knopf(f, "buBearbeiten");
						if (eingabe != null)
							schlüssel.Text = eingabe;
						Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
						return Wert("SELECT z.aZahlungsartschluessel FROM opauslandszv z JOIN offene_posten op ON op.OPID=z.OPID");
					};
					Assert.Equal("00", speichern(null));
					Assert.Equal("00", speichern(null));
					Assert.Equal("05", speichern("5"));
					f.Close();
				}
			}
			finally
			{
				BuchungModulTests.FiBuParameterNeuLaden();
			}
		}

		/// <summary>The payment window's buttons "DTAZV-Datei" and "Zahlungsvorschlag" show their text under Mono.</summary>
		[Fact]
		public void KnöpfeZeigenIhrenText()
		{
			using (ZahlungsverkehrFormular f = Zahlungsfenster(Datenbank.User))
			{
				foreach (string name in new[] { "buDTAUS", "buZahlvorschlag" })
				{
					Control knopf = (Control)typeof(ZahlungsverkehrFormular).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
					Assert.True(Schriftpunkte(knopf) > 0, name);
				}
				f.Close();
			}
		}

		/// <summary>The pixels of the button's text as it is drawn: inside its border, those that differ from its face.</summary>
		internal static int Schriftpunkte(Control knopf)
		{
			using (System.Drawing.Bitmap bild = new System.Drawing.Bitmap(knopf.Width, knopf.Height))
			{
				knopf.DrawToBitmap(bild, new System.Drawing.Rectangle(0, 0, knopf.Width, knopf.Height));
				System.Drawing.Color fläche = bild.GetPixel(3, 3);
				int schrift = 0;
				for (int x = 3; x < knopf.Width - 3; x++)
					for (int y = 3; y < knopf.Height - 3; y++)
						if (bild.GetPixel(x, y) != fläche)
							schrift++;
				return schrift;
			}
		}

		[Fact]
		public void DatensatzHelperFelder()
		{
			StringBuilder sb = new StringBuilder();
			DatensatzHelper.StringFormatieren(sb, "Müller", 10);
			DatensatzHelper.NummernFormatieren(sb, "123", 5, false);
			DatensatzHelper.BetragToString(sb, 10, false, 1234.5m);
			Assert.Equal("MUELLER   " + "00123" + "0000123450", sb.ToString());

			Assert.Throws<ApplicationException>(() => DatensatzHelper.StringFormatieren(sb, "Café", 10));
			Assert.Throws<ApplicationException>(() => DatensatzHelper.StringFormatieren(sb, "A!B", 10));
			Assert.Throws<ApplicationException>(() => DatensatzHelper.NummernFormatieren(sb, "123456", 5, false));
		}

		// The DTAZV file's lead record Q and closing record Z over a payment (025's Zahlung):
		// 256 characters each, ordering party's bank code and account zero-padded, names in upper
		// case without umlauts, due date yyMMdd, AWV flag; Z with the total and the record count.
		[Fact]
		public void DTAZVVorlaufsatzUndEndsatz()
		{
			User u = Datenbank.User;
			BuchungModul.Zahlung z = new BuchungModul.Zahlung(User.Current, ZahlungsArt.Auslandsüberweisung);
			z.BLZ = 37040044;
			z.KontoNr = 532013000;
			z.Firmenname = "Testfirma GmbH";
			z.Firmenname2 = "";
			z.Strasse = "Hauptstraße 1";
			z.Ort = "Köln";
			z.DatumFällig = new FenvitoDate(new DateTime(2024, 3, 15));
			z.AWVMeldung = true;

			string q = new DatensatzQ(z, ZahlParameter.GetZahlungsParameter(User.Current)).Satz;
			Assert.Equal(256, q.Length);
			Assert.Equal("0256Q370400440532013000TESTFIRMA GMBH", q.Substring(0, 37));
			Assert.Equal("HAUPTSTRASSE 1", q.Substring(93, 35).TrimEnd());
			Assert.Equal("KOELN", q.Substring(128, 35).TrimEnd());
			Assert.Equal("01240315J", q.Substring(169, 9));

			z.GesamtBetragVorkommastellen = 1234.56m;
			z.AnzahlDatensätze = 2;
			string e = new DatensatzZ(z).Satz;
			Assert.Equal(256, e.Length);
			Assert.Equal("0256Z000000000001234000000000000002", e.Substring(0, 35));
		}
	}
}
