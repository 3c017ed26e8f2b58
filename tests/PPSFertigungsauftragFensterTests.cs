using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Reflection;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	/// <summary>
	/// The jobs of the order windows and dialogs (022 Fertigungsaufträge): completing,
	/// deleting old orders in bulk, the print data, releasing. The windows themselves are licensed; the
	/// jobs run through the classes and unlicensed dialogs they use.
	/// </summary>
	public class PPSFertigungsauftragFensterTests
	{
		private static DB_Connection Db
		{
			get { return Datenbank.User.Datenbankverbindung; }
		}

		/// <summary>
		/// An order of 10 whose operation reported 6 is completed with 8 pieces produced
		/// (the completion dialog's manual matching): the operation's target becomes 8, matching
		/// sets its actual quantity to 8, and the order is stored as Abgeschlossen.
		/// </summary>
		[Fact]
		public void AbschliessenMitIstSollAbgleich()
		{
			FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9301, 10m, 6m);
			int id = ag.FEAuftrag.ID;
			Db.nonquery("DELETE FROM Fertigungsauftragsposition WHERE AuftragID=@a AND aPositionsNummer='1.1'", new Parameter("a", id));
			Fertigungsauftrag fa = new Fertigungsauftrag(id);
			Einheit stück = fa.Sollmenge.AktEinheit;

			Hashtable mengen = new PPS.FertigungsauftragsMatrix(fa).BerechneSollMengenRückwärtsOhneSpeichern(new WertEinheit(8m, stück), true, fa.AusschussNachProduktionsmenge);
			Assert.Equal(8m, ((WertEinheit)mengen[ag.ID]).Wert);
			// the completion's manual matching (internal to the program)
			typeof(Fertigungsauftrag).GetMethod("IstSollAbgleichUnterpositionen", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(ArrayList), typeof(Hashtable) }, null)
				.Invoke(fa, new object[] { new ArrayList(), mengen });
			FAStatiChanger.Eingesteuert2Abgeschlossen(fa);

			Assert.Equal("8,0000", Db.gettext("SELECT fpIstMenge FROM Fertigungsauftragsposition WHERE PositionID=@p", new Parameter("p", ag.ID)));
			Assert.Equal(FertigungsauftragStatus.Abgeschlossen.ID.ToString(), Db.gettext("SELECT eStatus FROM Fertigungsauftrag WHERE AuftragID=@a", new Parameter("a", id)));
		}

		/// <summary>
		/// Without a pre-calculation: completing asks whether one of the order's quantity is to be
		/// made, naming it ("10,0000 Stück"); answered No, the order is not completed.
		/// </summary>
		[Fact]
		public void AbschliessenOhneVorkalkulationFragtNachDerMenge()
		{
			Fertigungsauftrag fa = new Fertigungsauftrag(PPSFertigungsauftragTests.AuftragMitArbeitsgang(9307, 10m, 10m).FEAuftrag.ID);
			System.Collections.Generic.List<string> fragen = new System.Collections.Generic.List<string>();
			bool abgeschlossen = true;

			FenvitoTests.MitAntwort(f => f.GetType().Name == "MessageBoxForm", f =>
				{
					fragen.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
					f.DialogResult = System.Windows.Forms.DialogResult.No;
				}, () => abgeschlossen = FertigungsauftragAktionen.Abschliessen(fa, null));

			Assert.Equal("Es ist noch keine Vorkalkulation vorhanden.\nSoll automatisch eine Vorkalkulation der Staffelgröße 10,0000 Stück generiert werden.", fragen[0]);
			Assert.False(abgeschlossen);
			Assert.Equal(FertigungsauftragStatus.Eingesteuert.ID.ToString(), Db.gettext("SELECT eStatus FROM Fertigungsauftrag WHERE AuftragID=@a", new Parameter("a", fa.ID)));
		}

		/// <summary>
		/// Bulk: the delete dialog with "created up to" (31.12.2007) finds the stock order
		/// created in 2007 as "LA9302", not the one created today; deleting the found orders as its
		/// OK button does removes it.
		/// </summary>
		[Fact]
		public void AlteAufträgeLöschen()
		{
			int alt = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9302, 10m, 0m).FEAuftrag.ID;
			int neu = PPSFertigungsauftragTests.NeuerAuftrag(9303, FertigungsauftragStatus.Erstellt.ID);
			Db.nonquery("UPDATE Fertigungsauftrag SET dateAngelegt='2007-06-01' WHERE AuftragID=@a", new Parameter("a", alt));

			ArrayList gefunden = new ArrayList();
			using (FertigungsaufträgeLöschenDlg dlg = new FertigungsaufträgeLöschenDlg())
			{
				BindingFlags f = BindingFlags.NonPublic | BindingFlags.Instance;
				((System.Windows.Forms.CheckBox)typeof(FertigungsaufträgeLöschenDlg).GetField("cbErstellt", f).GetValue(dlg)).Checked = true;
				foreach (object faw in (ArrayList)typeof(FertigungsaufträgeLöschenDlg).GetField("aufträge", f).GetValue(dlg))
				{
					int faID = (int)faw.GetType().GetField("ID").GetValue(faw);
					if (faID == alt || faID == neu)
						gefunden.Add(faID + ":" + faw.GetType().GetField("Nummer").GetValue(faw));
				}
			}

			Assert.Equal(new object[] { alt + ":LA9302" }, gefunden.ToArray());
			new Fertigungsauftrag(alt).Delete(false);
			Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM Fertigungsauftrag WHERE AuftragID=@a", new Parameter("a", alt)));
		}

		/// <summary>
		/// The data the print of the order of operation ag (made by AuftragMitArbeitsgang) hands the report, in a data
		/// set of this name: its material 1.1 deleted, the operation's times all with a unit (as the operation form
		/// stores them), the order loaded and, when given, these print options set on it.
		/// </summary>
		private static DataSet Druckdaten(FertigungsauftragPosition ag, string name, int? druckoptionen = null)
		{
			Db.nonquery("DELETE FROM Fertigungsauftragsposition WHERE AuftragID=@a AND aPositionsNummer='1.1'", new Parameter("a", ag.FEAuftrag.ID));
			Db.nonquery("UPDATE Eigenleistung SET fpdurchlaufzeit=0, fpdurchlaufzeitWE=12, fpDurchlaufzeitMasch=0, fpDurchlaufzeitMaschWE=12, fpLiegezeit=0, fpLiegezeitWE=12, fptransportzeit=0, fptransportzeitWE=12 WHERE ArbeitsgangID=@g",
				new Parameter("g", ag.KomponentenID));
			Fertigungsauftrag fa = new Fertigungsauftrag(ag.FEAuftrag.ID);
			if (druckoptionen.HasValue)
				fa.Druckoptionen = druckoptionen.Value;
			DataSet ds = new DataSet(name);
			typeof(FertigungsauftragDruck).GetMethod("AlleTablesDrucken", BindingFlags.NonPublic | BindingFlags.Static)
				.Invoke(null, new object[] { ds, fa, 0, 0, 0, false });
			return ds;
		}

		/// <summary>
		/// The material list's data handed to the report (13/2/5): the order's row with the
		/// order's barcode, and below it its operation "Drehen" (target 10) with the operation's
		/// barcode.
		/// </summary>
		[Fact]
		public void MateriallisteDruckdaten()
		{
			FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9304, 10m, 0m);
			int id = ag.FEAuftrag.ID;

			DataSet ds = Druckdaten(ag, "Materialliste");

			DataRow auftrag = Assert.Single(ds.Tables["Fertigungsauftrag"].Rows.Cast<DataRow>());
			Assert.Equal(id, auftrag["FEA_ID"]);
			Assert.Equal("PPS_FEAuftragLohn" + id, auftrag["AuftragBarcode"]);
			DataRow op = Assert.Single(auftrag.GetChildRows("Auftrag-Material"));
			Assert.Equal("Drehen", op["MA_Bezeichnung"]);
			Assert.StartsWith("10", op["MA_Sollmenge"].ToString());
			Assert.Equal("PPS_Arbeitsgang" + ag.KomponentenID, op["MatBarcode"]);
		}

		/// <summary>
		/// The order printed with its operations but without the deleted ones (print option
		/// Arbeitsgang alone): the operations table lists the operation "Drehen" (target 10).
		/// </summary>
		[Fact]
		public void ArbeitsgängeImDruckOhneGelöschte()
		{
			FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9320, 10m, 0m);

			DataSet ds = Druckdaten(ag, "Fertigungsauftrag", (int)PPS.Fertigungsauftrag.Druckoptionen.FADruckOptionen.Arbeitsgang);

			DataRow op = Assert.Single(ds.Tables["Arbeitsgang"].Rows.Cast<DataRow>());
			Assert.Equal("Drehen", op["Bezeichung"]);
			Assert.StartsWith("10", op["Sollmenge"].ToString());
		}

		/// <summary>
		/// Release, after the release dialog: a disposed order of 10 is released: status
		/// Eingesteuert is stored and the receipt of its product is planned (lagerplanung
		/// "Produziert", 10 pieces, for the order).
		/// </summary>
		[Fact]
		public void AuftragEinsteuern()
		{
			int id = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9305, 10m, 0m).FEAuftrag.ID;
			Db.nonquery("UPDATE Fertigungsauftrag SET eStatus=@s WHERE AuftragID=@a", new Parameter("s", FertigungsauftragStatus.Disponiert.ID), new Parameter("a", id));
			// the product's default storage place, where the receipt is planned
			int platz = Db.InsertValues_ID("lagerplatz", new Parameter("aNummer", "F-05"), new Parameter("fpMenge", 0m));
			Db.nonquery("UPDATE basisartikel SET LagerplatzID=@p WHERE BasisArtikelID=@b", new Parameter("p", platz), new Parameter("b", new Fertigungsauftrag(id).Technologie.BasisArtikel.ArtikelID));
			Fertigungsauftrag fa = new Fertigungsauftrag(id);

			FAStatiChanger.Disponiert2Eingesteuert(fa);

			Assert.Equal(FertigungsauftragStatus.Eingesteuert.ID.ToString(), Db.gettext("SELECT eStatus FROM Fertigungsauftrag WHERE AuftragID=@a", new Parameter("a", id)));
			Assert.Equal("1|10.0000", Db.gettext("SELECT CONCAT(ePlanungstyp,'|',fpMenge) FROM lagerplanung WHERE FertigungsauftragID=@a", new Parameter("a", id)));
		}

		/// <summary>
		/// A new order in the edit window, as the order window's Neu (NeuLagerauftrag) opens it: its
		/// Bearbeiter picked, technology W-4711 (certified, one operation made in house) typed and the field
		/// left, which makes the order from it and copies the technology's documents; 25 typed as target
		/// quantity and the field left (the window, loaded again, keeps the field open); Speichern stores
		/// the order of 25 without a message, and leaving the date fields then changes nothing. Then 5 typed as extra quantity and the field left, and a
		/// latest start entered and its field left: each enables Speichern, which stores it; leaving the
		/// date fields then and closing the window asks nothing.
		/// </summary>
		[Fact]
		public void NeuerAuftragImEditFenster()
		{
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			PPS.Planung.Technologien.Technologie t;
			Fertigungsauftrag fa = NeuerLagerauftrag("W-4711", out t);
			DateTime spätester = DateTime.Today.AddDays(14).AddHours(8);

			using (FertigungsauftragEditForm f = EditFenster(fa))
			{
				f.Show();
				Func<string, object> feld = name => typeof(FertigungsauftragEditForm).GetField(name, alle).GetValue(f);
				TechnologieWählen(f, "W-4711");
				((EinheitenControl)feld("ucSollmenge")).Wert = 25m;
				typeof(FertigungsauftragEditForm).GetMethod("ucSollmenge_Validating", alle).Invoke(f, new object[] { feld("ucSollmenge"), new System.ComponentModel.CancelEventArgs() });
				Assert.False(((EinheitenControl)feld("ucSollmenge")).TextboxProtected);
				System.Windows.Forms.ToolBarButton speichern = (System.Windows.Forms.ToolBarButton)typeof(FenvitoBaseForm).GetField("buSpeichern", alle).GetValue(f);
				Func<string, Action> verlasse = name => () => typeof(FertigungsauftragEditForm).GetMethod(name + "_Validating", alle).Invoke(f, new object[] { feld(name), new System.ComponentModel.CancelEventArgs() });
				string[] datumsfelder = { "dtWunschstart", "dtWunschFertig", "dtFrühester", "dtSpätester", "dtEinsteuernBis" };
				Action speichernKlicken = () => Assert.Null(FenvitoTests.Hinweis(() => typeof(FenvitoBaseForm).GetMethod("OnToolbarButtonClick", alle).Invoke(f, new object[] {
					new System.Windows.Forms.ToolBarButtonClickEventArgs(speichern) })));
				speichernKlicken();
				foreach (string datum in datumsfelder)
					verlasse(datum)();
				Assert.False(speichern.Enabled);

				((EinheitenControl)feld("ucZusatzmenge")).Wert = 5m;
				verlasse("ucZusatzmenge")();
				Assert.True(speichern.Enabled);
				speichernKlicken();
				((FenvitoDateTimePicker)feld("dtSpätester")).FenvitoValue = new FenvitoDate(spätester);
				verlasse("dtSpätester")();
				Assert.True(speichern.Enabled);
				speichernKlicken();

				foreach (string datum in datumsfelder)
					verlasse(datum)();
				Assert.Null(FenvitoTests.Hinweis(f.Close));
			}

			Assert.Equal("25.0000|5.0000|" + spätester.ToString("yyyy-MM-dd HH:mm:ss") + "|" + t.ID, Db.gettext("SELECT CONCAT(fpSollmenge,'|',fpZusatzmenge,'|',dateSpaetester,'|',OriginalTechnologieID) FROM Fertigungsauftrag WHERE AuftragID=@a", new Parameter("a", fa.ID)));
		}

		/// <summary>
		/// A new order in the edit window with technology W-4712 typed and its field left before a
		/// Bearbeiter is picked: the note "Geben Sie bitte einen Bearbeiter ein." comes alone; the
		/// Bearbeiter then picked and 10 typed as target quantity, Speichern stores the order of 10
		/// made from W-4712 without a message.
		/// </summary>
		[Fact]
		public void NeuerAuftragTechnologieVorDemBearbeiter()
		{
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			PPS.Planung.Technologien.Technologie t;
			Fertigungsauftrag fa = NeuerLagerauftrag("W-4712", out t);
			try
			{
				using (FertigungsauftragEditForm f = EditFenster(fa))
				{
					f.Show();
					Func<string, object> feld = name => typeof(FertigungsauftragEditForm).GetField(name, alle).GetValue(f);
					PPS.Planung.Technologien.TechnologiePicker technologie = (PPS.Planung.Technologien.TechnologiePicker)feld("ucTechnologie");
					technologie.Nummer = "W-4712";
					Assert.Equal("Geben Sie bitte einen Bearbeiter ein.", FenvitoTests.Hinweis(() => typeof(PPS.Planung.Technologien.TechnologiePicker).GetMethod("PickerValidating", alle).Invoke(technologie, null)));
					((Benutzerverwaltung.UserPicker)feld("ucBearbeiter")).Nummer = Datenbank.Login;
					((EinheitenControl)feld("ucSollmenge")).Wert = 10m;
					System.Windows.Forms.ToolBarButton speichern = (System.Windows.Forms.ToolBarButton)typeof(FenvitoBaseForm).GetField("buSpeichern", alle).GetValue(f);
					Assert.Null(FenvitoTests.Hinweis(() => typeof(FenvitoBaseForm).GetMethod("OnToolbarButtonClick", alle).Invoke(f, new object[] {
						new System.Windows.Forms.ToolBarButtonClickEventArgs(speichern) })));
				}
				Assert.Equal("10.0000|" + t.ID, Db.gettext("SELECT CONCAT(fpSollmenge,'|',OriginalTechnologieID) FROM Fertigungsauftrag WHERE AuftragID=@a", new Parameter("a", fa.ID)));
			}
			finally
			{
				// The tenant holds at most 100 technologies: the order, with its copy, and W-4712 are deleted again.
				if (fa.ID != 0)
					new Fertigungsauftrag(fa.ID).Delete();
				new PPS.Planung.Technologien.Technologie(t.ID).Delete();
			}
		}

		/// <summary>
		/// A stored order of 10 in the edit window, as the order window's Bearbeiten opens it: Z-1501 typed
		/// as drawing number lights Speichern; 2 typed as extra quantity and the field left keeps Z-1501
		/// shown; 0 as target and extra quantity and Speichern give the save's note; 5 as target quantity
		/// and the window closed, its question answered Yes, store Z-1501 with 5 and 0.
		/// </summary>
		[Fact]
		public void GetippteFelderImEditFenster()
		{
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			Fertigungsauftrag fa = new Fertigungsauftrag(PPSFertigungsauftragTests.AuftragMitArbeitsgang(9308, 10m, 0m).FEAuftrag.ID);
			fa.QueryEditmode();
			using (FertigungsauftragEditForm f = EditFenster(fa))
			{
				f.Show();
				Func<string, System.Windows.Forms.Control> feld = name => (System.Windows.Forms.Control)typeof(FertigungsauftragEditForm).GetField(name, alle).GetValue(f);
				Func<string, System.Windows.Forms.Control> wert = name => (System.Windows.Forms.Control)typeof(EinheitenControl).GetField("tbWert", alle).GetValue(feld(name));
				System.Windows.Forms.ToolBarButton speichern = (System.Windows.Forms.ToolBarButton)typeof(FenvitoBaseForm).GetField("buSpeichern", alle).GetValue(f);
				feld("tbZeichnungsNummer").Text = "Z-1501";
				Assert.True(speichern.Enabled);
				Assert.Null(FenvitoTests.Eintippen(wert("ucZusatzmenge"), "2", System.Windows.Forms.DialogResult.OK,
					() => typeof(FertigungsauftragEditForm).GetMethod("ucZusatzmenge_Validating", alle).Invoke(f, new object[] { feld("ucZusatzmenge"), new System.ComponentModel.CancelEventArgs() })));
				Assert.Equal("Z-1501", feld("tbZeichnungsNummer").Text);
				wert("ucSollmenge").Text = "0";
				wert("ucZusatzmenge").Text = "0";
				Assert.Equal("Bitte geben Sie eine Sollmenge für den Auftrag an.", FenvitoTests.Hinweis(() => typeof(FenvitoBaseForm).GetMethod("OnToolbarButtonClick", alle).Invoke(f, new object[] {
					new System.Windows.Forms.ToolBarButtonClickEventArgs(speichern) })));
				Assert.Equal("Wollen Sie die vorgenommenen Änderungen speichern?", FenvitoTests.Eintippen(wert("ucSollmenge"), "5", System.Windows.Forms.DialogResult.Yes, f.Close));
			}
			Assert.Equal("Z-1501|5.0000|0.0000", Db.gettext("SELECT CONCAT(aZeichnungsNummer,'|',fpSollmenge,'|',fpZusatzmenge) FROM Fertigungsauftrag WHERE AuftragID=@a", new Parameter("a", fa.ID)));
			AuftragUndTechnologieLöschen(fa.ID, "T-9308");
		}

		/// <summary>
		/// The edit window on a released order (as the order window's Bearbeiten opens it) whose operation 2 has its
		/// setup clock running: Bearbeiten with no position picked does nothing; its Faktura tab lists operation 2's
		/// time recording, running, and the total; its position list shows the order's operations 2 and 3 under the
		/// order's row; operation 2 picked and right-clicked, the list's menu offers "Betriebsdatenerfassung", which
		/// opens the BDE dialog.
		/// </summary>
		[Fact]
		public void EditFensterPositionslisteUndZeiterfassung()
		{
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9317, 10m, 0m, "3");
			new PPS.Fertigungsaufträge.BDE.Zeiterfassung(ag, 0, 0).StarteTA();
			// the clock runs a second (the database's time counts whole seconds)
			System.Threading.Thread.Sleep(1100);
			Fertigungsauftrag fa = new Fertigungsauftrag(ag.FEAuftrag.ID);
			using (FertigungsauftragEditForm f = EditFenster(fa))
			{
				f.Show();
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buBearbeiten")));
				Func<string, object> feld = name => typeof(FertigungsauftragEditForm).GetField(name, alle).GetValue(f);
				((System.Windows.Forms.TabControl)feld("tcFormular")).SelectedTab = (System.Windows.Forms.TabPage)feld("tabFaktura");
				object panel = feld("ucZeiterfassung");
				System.Windows.Forms.ListView zeiten = (System.Windows.Forms.ListView)panel.GetType().GetField("lvZeiterfassung", alle).GetValue(panel);
				Assert.Equal(new[] { "2 Drehen seit", "Summe  " }, zeiten.Items.Cast<System.Windows.Forms.ListViewItem>().Select(i => i.SubItems[0].Text + " " + i.SubItems[2].Text + " "
					+ i.SubItems[i.SubItems.Count - 1].Text.Split(' ')[0]));

				FertigungsauftragListView positionen = (FertigungsauftragListView)feld("lvPositionen");
				System.Windows.Forms.TreeListViewItem[] unter = positionen.Items[0].Items.Cast<System.Windows.Forms.TreeListViewItem>().ToArray();
				Assert.Equal(new[] { "2", "3" }, unter.Select(i => (FertigungsauftragPosition)i.Tag).Where(p => p.Typ == PPS.Planung.Technologien.PositionsTyp.Arbeitsgang).Select(p => p.PositionsNummer));
				System.Windows.Forms.TreeListViewItem ag2 = unter.Single(i => ((FertigungsauftragPosition)i.Tag).ID == ag.ID);
				PPSRessourcenTests.MausKlick(positionen, ag2.Index, 8, false);
				System.Windows.Forms.ContextMenu menü = (System.Windows.Forms.ContextMenu)typeof(FertigungsauftragListView).GetField("contextMenu", alle).GetValue(positionen);
				System.Windows.Forms.MenuItem bde = (System.Windows.Forms.MenuItem)typeof(FertigungsauftragListView).GetField("miBde", alle).GetValue(positionen);
				bool angeboten = false;
				menü.Popup += delegate { angeboten = bde.Enabled; positionen.BeginInvoke((Action)(() => typeof(System.Windows.Forms.ContextMenu).GetMethod("Hide", alle).Invoke(menü, null))); };
				System.Drawing.Rectangle r = ag2.Bounds;
				typeof(System.Windows.Forms.Control).GetMethod("OnMouseUp", alle).Invoke(positionen, new object[] {
					new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Right, 1, r.X + 8, r.Y + r.Height / 2, 0) });
				Assert.True(angeboten);
				PPS.Fertigungsaufträge.BDE.BDEDialog dialog = null;
				FenvitoTests.MitAntwort(d => d is PPS.Fertigungsaufträge.BDE.BDEDialog && d.DialogResult == System.Windows.Forms.DialogResult.None,
					d => { dialog = (PPS.Fertigungsaufträge.BDE.BDEDialog)d; d.DialogResult = System.Windows.Forms.DialogResult.Cancel; }, bde.PerformClick);
				Assert.Equal("Betriebsdatenerfassung für Drehen", dialog.Text);
			}
			AuftragUndTechnologieLöschen(fa.ID, "T-9317");
		}

		/// <summary>
		/// The edit window's time recording with a 'bis' date three days back: operation 2 holds 600 closed setup
		/// seconds and no clock runs, so its row and the total show 600 seconds of setup time.
		/// </summary>
		[Fact]
		public void ZeiterfassungMitBisDatumZeigtAbgeschlosseneZeit()
		{
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9321, 10m, 0m);
			Db.InsertValues_ID("fertigungsauftragpositionzeiterfassung", new Parameter("PositionID", ag.ID), new Parameter("TASec", 600));
			Fertigungsauftrag fa = new Fertigungsauftrag(ag.FEAuftrag.ID);
			using (FertigungsauftragZeiterfassungPanel panel = new FertigungsauftragZeiterfassungPanel())
			{
				panel.Init(null, fa);
				typeof(FertigungsauftragZeiterfassungPanel).GetField("dtZeitBis", alle).SetValue(panel, DateTime.Today.AddDays(-3));
				panel.ZeiterfassungBerechnen();
				System.Windows.Forms.ListView zeiten = (System.Windows.Forms.ListView)typeof(FertigungsauftragZeiterfassungPanel).GetField("lvZeiterfassung", alle).GetValue(panel);
				int spalte = ((System.Windows.Forms.ColumnHeader)typeof(FertigungsauftragZeiterfassungPanel).GetField("chTAZE", alle).GetValue(panel)).Index;
				Assert.Equal(new[] { WertEinheit.Time2String(600u), WertEinheit.Time2String(600u) },
					zeiten.Items.Cast<System.Windows.Forms.ListViewItem>().Select(i => i.SubItems[spalte].Text));
			}
			AuftragUndTechnologieLöschen(fa.ID, "T-9321");
		}

		/// <summary>
		/// The edit window's position list: a right click on operation 2's row (at its first column, the press and release
		/// as the list's rows get them) picks the row alone, as the Windows list does before its menu opens, and the menu's
		/// "Betriebsdatenerfassung" opens the BDE dialog for it.
		/// </summary>
		[Fact]
		public void RechtsklickWähltDieZeileFürDasMenü()
		{
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9318, 10m, 0m);
			Fertigungsauftrag fa = new Fertigungsauftrag(ag.FEAuftrag.ID);
			using (FertigungsauftragEditForm f = EditFenster(fa))
			{
				f.Show();
				FertigungsauftragListView positionen = (FertigungsauftragListView)typeof(FertigungsauftragEditForm).GetField("lvPositionen", alle).GetValue(f);
				System.Windows.Forms.TreeListViewItem zeile = positionen.Items[0].Items.Cast<System.Windows.Forms.TreeListViewItem>().Single(i => ((FertigungsauftragPosition)i.Tag).ID == ag.ID);
				System.Windows.Forms.ContextMenu menü = (System.Windows.Forms.ContextMenu)typeof(FertigungsauftragListView).GetField("contextMenu", alle).GetValue(positionen);
				menü.Popup += delegate { positionen.BeginInvoke((Action)(() => typeof(System.Windows.Forms.ContextMenu).GetMethod("Hide", alle).Invoke(menü, null))); };
				System.Windows.Forms.Control zeilen = (System.Windows.Forms.Control)typeof(System.Windows.Forms.ListView).GetField("item_control", alle).GetValue(positionen);
				PPSRessourcenTests.AufDenBildschirm(f);
				System.Drawing.Point p = zeilen.PointToClient(positionen.PointToScreen(new System.Drawing.Point(zeile.Bounds.X + 8, zeile.Bounds.Y + zeile.Bounds.Height / 2)));
				// The pointer is there too: Mono's list hands its own mouse events the pointer's place.
				System.Windows.Forms.Cursor.Position = zeilen.PointToScreen(p);
				foreach (string m in new[] { "OnMouseDown", "OnMouseUp" })
					typeof(System.Windows.Forms.Control).GetMethod(m, alle).Invoke(zeilen, new object[] { new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Right, 1, p.X, p.Y, 0) });
				Assert.Equal(new[] { zeile }, positionen.SelectedItems);
				Assert.Same(zeile, positionen.FocusedItem);
				PPS.Fertigungsaufträge.BDE.BDEDialog dialog = null;
				FenvitoTests.MitAntwort(d => d is PPS.Fertigungsaufträge.BDE.BDEDialog && d.DialogResult == System.Windows.Forms.DialogResult.None,
					d => { dialog = (PPS.Fertigungsaufträge.BDE.BDEDialog)d; d.DialogResult = System.Windows.Forms.DialogResult.Cancel; },
					((System.Windows.Forms.MenuItem)typeof(FertigungsauftragListView).GetField("miBde", alle).GetValue(positionen)).PerformClick);
				Assert.Equal("Betriebsdatenerfassung für Drehen", dialog.Text);
			}
			AuftragUndTechnologieLöschen(fa.ID, "T-9318");
		}

		/// <summary>
		/// Deletes the order, then its master technology (found by its number): the tenant holds at
		/// most 100 technologies (the demo limit), and the suite's other tests keep nearly as many.
		/// </summary>
		internal static void AuftragUndTechnologieLöschen(int auftragID, string technologieNummer)
		{
			new Fertigungsauftrag(auftragID).Delete();
			new PPS.Planung.Technologien.Technologie(int.Parse(Db.gettext("SELECT TechnologieID FROM Technologie WHERE aTechnologieNummer=@n AND Kopienummer=0", new Parameter("n", technologieNummer)))).Delete();
		}

		/// <summary>The edit window on the order, made as its constructor makes it (the licensed window made as the tests make it, then its constructor's steps).</summary>
		internal static FertigungsauftragEditForm EditFenster(Fertigungsauftrag fa)
		{
			Type t = typeof(FertigungsauftragEditForm);
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			FertigungsauftragEditForm f = PPSRessourcenTests.Fenster<FertigungsauftragEditForm>();
			typeof(FenvitoBaseForm).GetMethod("InitializeCustomizing", alle).Invoke(f, new object[] { Fenvito.Dal.Schema.Tables.Fertigungsauftrag });
			t.GetMethod("InitializeComponent", alle).Invoke(f, null);
			((PPS.Planung.Technologien.TechnologiePicker)t.GetField("ucTechnologie", alle).GetValue(f)).NurZertifizierteAnzeigen = true;
			typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(System.Windows.Forms.TabControl), typeof(bool) }, null)
				.Invoke(f, new object[] { null, t.GetField("tcFormular", alle).GetValue(f), false });
			t.GetField("aktAuftrag", alle).SetValue(f, fa);
			typeof(Fertigungsauftrag).GetProperty("InEditFormGeladen").SetValue(fa, true);
			t.GetMethod("Initialisieren", alle).Invoke(f, null);
			t.GetMethod("FertigungsauftragLaden", alle).Invoke(f, new object[] { false });
			return f;
		}

		/// <summary>
		/// The operation, stock-withdrawal correction and storage windows (licensed, made as the tests
		/// make licensed windows) build their controls: the operation window with its own set-up
		/// (Initialize, as its menu's constructor calls it) and shown, the other two their designers
		/// (the first step of their constructors), whose image lists name 21, 25 and 21 pictures.
		/// </summary>
		[Fact]
		public void FensterMitBildlistenÖffnen()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			using (PPS.Planung.Arbeitsgänge.ArbeitsgangFormular f = PPSRessourcenTests.Fenster<PPS.Planung.Arbeitsgänge.ArbeitsgangFormular>())
			{
				typeof(PPS.Planung.Arbeitsgänge.ArbeitsgangFormular).GetMethod("Initialize", alle).Invoke(f, new object[] { false, null, null, false });
				f.Show();
			}
			using (PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeKorrekturFormular f = PPSRessourcenTests.Fenster<PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeKorrekturFormular>())
				typeof(PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeFormular).GetMethod("InitializeComponent", alle).Invoke(f, null);
			using (PPS.Fertigungsaufträge.Lagerverwaltung.EinlagerungsverwaltungFormular f = PPSRessourcenTests.Fenster<PPS.Fertigungsaufträge.Lagerverwaltung.EinlagerungsverwaltungFormular>())
				typeof(PPS.Fertigungsaufträge.Lagerverwaltung.EinlagerungsverwaltungFormular).GetMethod("InitializeComponent", alle).Invoke(f, null);
		}

		/// <summary>
		/// Loading the edit window (its MaskenLaden, on its designer's controls; the licensed window is
		/// made without its constructors): an order of 10 pieces, Eingesteuert, shows its number,
		/// quantity and status in the fields. Its operation 2 reported by two workers (employees saved
		/// with their PPS worker) on two machines (made in the machine window), Anna 4 on the first,
		/// Bernd 3 and Anna 2 on the second, its operation 3 by Anna 1 on the first: on the BDE history
		/// tab Anna's number typed in the worker filter (without its "P") leaves her three entries, the
		/// operations still shown in their order (2, 3), as again once the filter is emptied; the second
		/// machine's number in the machine filter the two made on it; an unknown worker's number and an
		/// unknown machine's are refused with their error, and the history stays whole; "..." of
		/// either filter opens its search window (refused here by its licence).
		/// </summary>
		[Fact]
		public void EditFensterZeigtAuftrag()
		{
			FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9306, 10m, 0m, "3");
			PPS.PPSEinrichtung.GetEinrichtung().AutomatischAuslagernBeiBDE = false;
			PersonalModul.Personal anna = new PersonalModul.Personal { Name = "Muster", Vorname = "Anna", PPSArbeitskraftAnlegen = true };
			PersonalModul.Personal bernd = new PersonalModul.Personal { Name = "Beispiel", Vorname = "Bernd", PPSArbeitskraftAnlegen = true };
			anna.Save();
			bernd.Save();
			PPS.Ressourcen.Arbeitskraft akAnna = new PPS.Ressourcen.Arbeitskraft("P" + anna.Nummer), akBernd = new PPS.Ressourcen.Arbeitskraft("P" + bernd.Nummer);
			PPS.Ressourcen.Maschine fräse = PPSRessourcenTests.MaschineImFenster("Fräse 9306", null), drehbank = PPSRessourcenTests.MaschineImFenster("Drehbank 9306", null);
			WertEinheit null0 = new WertEinheit(0m, ag.SollMenge.AktEinheit);
			ag.MengenMelden(new WertEinheit(4m, ag.SollMenge.AktEinheit), null0, null0, null0, akAnna, fräse, false);
			ag.MengenMelden(new WertEinheit(3m, ag.SollMenge.AktEinheit), null0, null0, null0, akBernd, drehbank, false);
			ag.MengenMelden(new WertEinheit(2m, ag.SollMenge.AktEinheit), null0, null0, null0, akAnna, drehbank, false);
			ag.SaveMengen();
			// the order's second operation (3): Anna 1 on the milling machine
			FertigungsauftragPosition ag3 = new Fertigungsauftrag(ag.FEAuftrag.ID).GetAllePositionen().Cast<FertigungsauftragPosition>().Single(p => p.PositionsNummer == "3");
			ag3.MengenMelden(new WertEinheit(1m, ag3.SollMenge.AktEinheit), null0, null0, null0, akAnna, fräse, false);
			ag3.SaveMengen();
			Fertigungsauftrag fa = new Fertigungsauftrag(ag.FEAuftrag.ID);
			Type t = typeof(FertigungsauftragEditForm);
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			using (FertigungsauftragEditForm f = PPSRessourcenTests.Fenster<FertigungsauftragEditForm>())
			{
				typeof(FenvitoBaseForm).GetMethod("InitializeCustomizing", alle).Invoke(f, new object[] { Fenvito.Dal.Schema.Tables.Fertigungsauftrag });
				t.GetMethod("InitializeComponent", alle).Invoke(f, null);
				t.GetField("aktAuftrag", alle).SetValue(f, fa);

				t.GetMethod("MaskenLaden", alle, null, Type.EmptyTypes, null).Invoke(f, null);

				Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
				Assert.Equal(fa.VolleNummer, ((System.Windows.Forms.Control)feld("tbAuftragsnummer")).Text);
				Assert.Equal(10m, ((EinheitenControl)feld("ucSollmenge")).WertEinheit.Wert);
				Assert.Equal(FertigungsauftragStatus.Eingesteuert.Bezeichnung, ((System.Windows.Forms.Control)feld("tbStatus")).Text);

				f.Show();
				System.Windows.Forms.TabControl tc = (System.Windows.Forms.TabControl)feld("tcFormular");
				tc.SelectedTab = (System.Windows.Forms.TabPage)feld("tabHistory");
				PPS.RessourcenPicker personal = (PPS.RessourcenPicker)feld("ucFilterPersonal"), maschine = (PPS.RessourcenPicker)feld("ucHistoryMaschine");
				// the entries under the history's rows shown, as "worker/machine amount"
				Func<string> gezeigt = () =>
				{
					System.Collections.Generic.List<string> einträge = new System.Collections.Generic.List<string>();
					Action<System.Collections.IEnumerable> sammeln = null;
					sammeln = items =>
					{
						foreach (System.Windows.Forms.TreeListViewItem i in items)
						{
							if (i.Tag is FertigungsauftragHistory h)
								einträge.Add((h.ArbeitskraftID == akAnna.ID ? "Anna" : h.ArbeitskraftID == akBernd.ID ? "Bernd" : "?") + "/"
									+ (h.MaschinenID == fräse.ID ? "Fräse" : h.MaschinenID == drehbank.ID ? "Drehbank" : "?") + " " + h.Wert.Wert.ToString("0"));
							sammeln(i.Items);
						}
					};
					sammeln(((System.Windows.Forms.ListView)feld("lvHistory")).Items.OfType<System.Windows.Forms.TreeListViewItem>().Where(i => i.Parent == null).ToList());
					einträge.Sort(StringComparer.Ordinal);
					return string.Join(", ", einträge);
				};
				// a number typed into a filter and the field left (its Validating); whether it was refused
				Func<PPS.RessourcenPicker, string, bool> tippen = (picker, nummer) =>
				{
					System.Windows.Forms.Control box = (System.Windows.Forms.Control)typeof(BasePicker).GetField("tbNummer", alle).GetValue(picker);
					box.Text = nummer;
					System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
					typeof(System.Windows.Forms.Control).GetMethod("OnValidating", alle).Invoke(box, new object[] { e });
					return e.Cancel;
				};
				// the operations' rows shown, by their position numbers
				Func<string> positionen = () => string.Join(" ", ((System.Windows.Forms.ListView)feld("lvHistory")).Items.OfType<System.Windows.Forms.TreeListViewItem>()
					.Where(i => i.Parent == null).Select(i => i.SubItems[((System.Windows.Forms.ColumnHeader)feld("chPositionenHistory")).Index].Text));
				string alles = "Anna/Drehbank 2, Anna/Fräse 1, Anna/Fräse 4, Bernd/Drehbank 3";
				Assert.Equal(alles, gezeigt());
				Assert.Equal("2 3", positionen());

				Assert.Null(FenvitoTests.Hinweis(() => Assert.False(tippen(personal, anna.Nummer.ToString()))));
				Assert.Equal("P" + anna.Nummer, personal.RessourcenNummer);
				Assert.Equal("Anna/Drehbank 2, Anna/Fräse 1, Anna/Fräse 4", gezeigt());
				Assert.Equal("2 3", positionen());
				Assert.False(tippen(personal, ""));
				Assert.Equal(alles, gezeigt());
				Assert.Equal("2 3", positionen());
				Assert.False(tippen(maschine, drehbank.Nummer));
				Assert.Equal("Anna/Drehbank 2, Bernd/Drehbank 3", gezeigt());
				Assert.False(tippen(maschine, ""));
				Assert.Equal(alles, gezeigt());

				Assert.Null(FenvitoTests.Hinweis(() => Assert.True(tippen(personal, "99306"))));
				Assert.Equal("Die Arbeitskraft wurde nicht gefunden!", ((System.Windows.Forms.ErrorProvider)typeof(BasePicker).GetField("error", alle).GetValue(personal)).GetError(personal));
				Assert.Equal(alles, gezeigt());
				Assert.True(tippen(maschine, "99306"));
				Assert.Equal("Die Maschine wurde nicht gefunden!", ((System.Windows.Forms.ErrorProvider)typeof(BasePicker).GetField("error", alle).GetValue(maschine)).GetError(maschine));
				Assert.Equal(alles, gezeigt());

				foreach (PPS.RessourcenPicker picker in new[] { personal, maschine })
				{
					System.Windows.Forms.Button knopf = (System.Windows.Forms.Button)typeof(BasePicker).GetField("buSuchen", alle).GetValue(picker);
					Assert.StartsWith("Sie haben keine Lizenz", FenvitoTests.Hinweis(() => Assert.Throws<CallaTia.LicenseException>(() => knopf.PerformClick())));
				}
			}
		}

		/// <summary>
		/// The order window (made as the tests make licensed windows, then its constructor's steps, shown): an order
		/// picked in the Aufträge list with the mouse is loaded beside a progress window; once that closes the window
		/// holds the focus again, so a click on an operation row gives it to the position list, where "+" opens the row.
		/// </summary>
		[Fact]
		public void PositionslisteNachAuftragswahlImFokus()
		{
			int id = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9314, 10m, 0m, "3").FEAuftrag.ID;
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			using (FertigungsauftragFormular f = PPSRessourcenTests.Fenster<FertigungsauftragFormular>())
			{
				typeof(FertigungsauftragFormular).GetMethod("Initialisieren", alle, null, new[] { typeof(bool), typeof(string) }, null).Invoke(f, new object[] { false, null });
				f.Show();
				System.Windows.Forms.ListView aufträge = (System.Windows.Forms.ListView)typeof(FertigungsauftragSuchPanel).GetProperty("AufträgeListView", alle).GetValue(typeof(FertigungsauftragFormular).GetField("ucSuchPanel", alle).GetValue(f));
				int zeile = Enumerable.Range(0, aufträge.Items.Count).Single(i => (int)aufträge.Items[i].Tag == id);
				aufträge.EnsureVisible(zeile);
				PPSRessourcenTests.MausKlick(aufträge, zeile, 8, false);
				System.Windows.Forms.Application.DoEvents();
				FertigungsauftragListView positionen = (FertigungsauftragListView)typeof(FertigungsauftragFormular).GetField("lvPositionen", alle).GetValue(f);
				System.Windows.Forms.TreeListViewItem ag3 = positionen.Items[0].Items.Cast<System.Windows.Forms.TreeListViewItem>().Single(i => ((FertigungsauftragPosition)i.Tag).PositionsNummer == "3");

				PPSRessourcenTests.MausKlick(positionen, ag3.Index, 8, false);
				Assert.True(positionen.Focused);
				Assert.Same(ag3, positionen.FocusedItem);
				typeof(System.Windows.Forms.Control).GetMethod("OnKeyDown", alle).Invoke(positionen, new object[] { new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Add) });
				Assert.True(ag3.IsExpanded);
			}
			AuftragUndTechnologieLöschen(id, "T-9314");
		}

		/// <summary>
		/// The order window (made as the tests make licensed windows, then its constructor's steps, shown): "+" on
		/// operation 2 (not the last operation, whose row holds the list's one placeholder) opens it, the window stays.
		/// </summary>
		[Fact]
		public void PlusÖffnetNichtLetztenArbeitsgang()
		{
			int id = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9315, 10m, 0m, "3").FEAuftrag.ID;
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			using (FertigungsauftragFormular f = PPSRessourcenTests.Fenster<FertigungsauftragFormular>())
			{
				typeof(FertigungsauftragFormular).GetMethod("Initialisieren", alle, null, new[] { typeof(bool), typeof(string) }, null).Invoke(f, new object[] { false, null });
				f.Show();
				System.Windows.Forms.ListView aufträge = (System.Windows.Forms.ListView)typeof(FertigungsauftragSuchPanel).GetProperty("AufträgeListView", alle).GetValue(typeof(FertigungsauftragFormular).GetField("ucSuchPanel", alle).GetValue(f));
				int zeile = Enumerable.Range(0, aufträge.Items.Count).Single(i => (int)aufträge.Items[i].Tag == id);
				aufträge.EnsureVisible(zeile);
				PPSRessourcenTests.MausKlick(aufträge, zeile, 8, false);
				System.Windows.Forms.Application.DoEvents();
				FertigungsauftragListView positionen = (FertigungsauftragListView)typeof(FertigungsauftragFormular).GetField("lvPositionen", alle).GetValue(f);
				System.Windows.Forms.TreeListViewItem ag2 = positionen.Items[0].Items.Cast<System.Windows.Forms.TreeListViewItem>().Single(i => ((FertigungsauftragPosition)i.Tag).PositionsNummer == "2");

				PPSRessourcenTests.MausKlick(positionen, ag2.Index, 8, false);
				typeof(System.Windows.Forms.Control).GetMethod("OnKeyDown", alle).Invoke(positionen, new object[] { new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Add) });
				Assert.True(ag2.IsExpanded);
			}
			AuftragUndTechnologieLöschen(id, "T-9315");
		}

		/// <summary>
		/// The order window (made as the tests make licensed windows, then its constructor's steps, shown; its position
		/// list shows no context menu, so its OnMouseUp skips its base): a click in an operation row's first column (blank
		/// text) with the mouse picks the row.
		/// </summary>
		[Fact]
		public void KlickInErsteSpaltePicktArbeitsgang()
		{
			int id = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9316, 10m, 0m, "3").FEAuftrag.ID;
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			using (FertigungsauftragFormular f = PPSRessourcenTests.Fenster<FertigungsauftragFormular>())
			{
				typeof(FertigungsauftragFormular).GetMethod("Initialisieren", alle, null, new[] { typeof(bool), typeof(string) }, null).Invoke(f, new object[] { false, null });
				f.Show();
				System.Windows.Forms.ListView aufträge = (System.Windows.Forms.ListView)typeof(FertigungsauftragSuchPanel).GetProperty("AufträgeListView", alle).GetValue(typeof(FertigungsauftragFormular).GetField("ucSuchPanel", alle).GetValue(f));
				int zeile = Enumerable.Range(0, aufträge.Items.Count).Single(i => (int)aufträge.Items[i].Tag == id);
				aufträge.EnsureVisible(zeile);
				PPSRessourcenTests.MausKlick(aufträge, zeile, 8, false);
				System.Windows.Forms.Application.DoEvents();
				FertigungsauftragListView positionen = (FertigungsauftragListView)typeof(FertigungsauftragFormular).GetField("lvPositionen", alle).GetValue(f);
				System.Windows.Forms.TreeListViewItem ag2 = positionen.Items[0].Items.Cast<System.Windows.Forms.TreeListViewItem>().Single(i => ((FertigungsauftragPosition)i.Tag).PositionsNummer == "2");

				PPSRessourcenTests.MausKlick(positionen, ag2.Index, 8, false);
				Assert.Equal(new[] { ag2 }, positionen.SelectedItems);
			}
			AuftragUndTechnologieLöschen(id, "T-9316");
		}

		/// <summary>
		/// A stored order's edit window, its row menu "Bemerkungen" on the order's row: the remarks dialog shows a page of the
		/// tenant's language (Deutsch) with its text box, empty; "Erst entgraten" typed and OK stores it, and the dialog opened
		/// again from a new edit window on the order shows it.
		/// </summary>
		[Fact]
		public void BemerkungenEintippenUndWiederSehen()
		{
			Fertigungsauftrag fa = new Fertigungsauftrag(PPSFertigungsauftragTests.AuftragMitArbeitsgang(9319, 10m, 0m).FEAuftrag.ID);
			// stored as the window's Speichern stores it, which gives the order its text
			fa.QueryEditmode();
			fa.Save();
			fa.LeaveEditmode();
			Assert.Equal("Deutsch:", Bemerkungen(fa.ID, "Erst entgraten"));
			Assert.Equal("Deutsch:Erst entgraten", Bemerkungen(fa.ID, null));
			AuftragUndTechnologieLöschen(fa.ID, "T-9319");
		}

		/// <summary>
		/// The remarks dialog opened from the row menu of the order's row in its edit window: its pages' names with their
		/// texts; with a text given it is typed into the first page and OK clicked, else the dialog is cancelled.
		/// </summary>
		private static string Bemerkungen(int auftragID, string eintippen)
		{
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			string gesehen = null;
			using (FertigungsauftragEditForm f = EditFenster(new Fertigungsauftrag(auftragID)))
			{
				f.Show();
				FertigungsauftragListView positionen = (FertigungsauftragListView)typeof(FertigungsauftragEditForm).GetField("lvPositionen", alle).GetValue(f);
				PPSRessourcenTests.MausKlick(positionen, 0, 8, false);
				FenvitoTests.MitAntwort(d => d is PPS.FertigungsauftragsLangtextDlg && d.DialogResult == System.Windows.Forms.DialogResult.None, d =>
				{
					MehrsprachenTextTab tab = d.Controls.OfType<MehrsprachenTextTab>().Single();
					gesehen = string.Join("|", tab.TabPages.Cast<System.Windows.Forms.TabPage>().Select(p => p.Text + ":" + p.Controls.OfType<System.Windows.Forms.TextBoxBase>().Single().Text));
					if (eintippen != null && tab.TabCount > 0)
						tab.TabPages[0].Controls[0].Text = eintippen;
					((System.Windows.Forms.Button)typeof(FenvitoDialog).GetField(eintippen != null ? "buOK" : "buAbbrechen", alle).GetValue(d)).PerformClick();
				}, ((System.Windows.Forms.MenuItem)typeof(FertigungsauftragListView).GetField("miBemerkungen", alle).GetValue(positionen)).PerformClick);
			}
			return gesehen;
		}

		/// <summary>
		/// A new order in the edit window made from the certified technology W-4793 (Bearbeiter and
		/// technology typed): its Dokumente tab offers Hinzufügen, and a file added (as the button's file dialog hands it
		/// over) lies in the tenant's folder of production documents (here /Temp/…) under the order's key. The order
		/// window, the order picked, lists it on its Dokumente tab beside its article's documents. The stored order's
		/// edit window hands its tab no record: it lists nothing and offers no Hinzufügen.
		/// </summary>
		[Fact]
		public void AuftragsDokumente()
		{
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			PPS.Planung.Technologien.Technologie t;
			Fertigungsauftrag fa = NeuerLagerauftrag("W-4793", out t);
			string datei = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Auftrag-" + Datenbank.Tenant + ".txt");
			System.IO.File.WriteAllText(datei, "W-4793");
			Func<FenvitoBaseForm, System.Windows.Forms.Control> dokumente = f => (System.Windows.Forms.Control)f.GetType().GetField("docControl", alle).GetValue(f);
			Func<FenvitoBaseForm, string[]> gezeigt = f => ((System.Windows.Forms.ListView)dokumente(f).GetType().GetField("lvDokumente", alle).GetValue(dokumente(f))).Items.Cast<System.Windows.Forms.ListViewItem>().Select(i => i.Text).ToArray();
			Func<FenvitoBaseForm, bool> hinzufügen = f => dokumente(f).Enabled && ((System.Windows.Forms.Button)dokumente(f).GetType().GetField("buHinzufügen", alle).GetValue(dokumente(f))).Enabled;
			using (FertigungsauftragEditForm f = EditFenster(fa))
			{
				f.Show();
				TechnologieWählen(f, "W-4793");
				Assert.True(hinzufügen(f));
				dokumente(f).GetType().GetMethod("Hinzufügen", alle).Invoke(dokumente(f), new object[] { datei });
				Assert.Equal("W-4793", System.IO.File.ReadAllText("/Temp/FENVITO_GmbH_Dok/PPS/Fertigung/" + fa.ID + "/" + System.IO.Path.GetFileName(datei)));
			}
			using (FertigungsauftragFormular f = PPSRessourcenTests.Fenster<FertigungsauftragFormular>())
			{
				typeof(FertigungsauftragFormular).GetMethod("Initialisieren", alle, null, new[] { typeof(bool), typeof(string) }, null).Invoke(f, new object[] { false, null });
				f.Show();
				System.Windows.Forms.ListView aufträge = (System.Windows.Forms.ListView)typeof(FertigungsauftragSuchPanel).GetProperty("AufträgeListView", alle).GetValue(typeof(FertigungsauftragFormular).GetField("ucSuchPanel", alle).GetValue(f));
				PPSRessourcenTests.MausKlick(aufträge, Enumerable.Range(0, aufträge.Items.Count).Single(i => (int)aufträge.Items[i].Tag == fa.ID), 8, false);
				PPSRessourcenTests.ReiterZeigen(dokumente(f));
				Assert.Contains(System.IO.Path.GetFileName(datei), gezeigt(f));
			}
			using (FertigungsauftragEditForm f = EditFenster(new Fertigungsauftrag(fa.ID)))
			{
				f.Show();
				Assert.Empty(gezeigt(f));
				Assert.False(hinzufügen(f));
			}
			System.IO.Directory.Delete("/Temp/FENVITO_GmbH_Dok/PPS/Fertigung/" + fa.ID, true);
			AuftragUndTechnologieLöschen(fa.ID, "W-4793");
		}

		/// <summary>
		/// In the shown edit window of a new order: the login as its user, the technology of the number typed and taken
		/// by the picker's check, with no note.
		/// </summary>
		private static void TechnologieWählen(FertigungsauftragEditForm f, string nummer)
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			((Benutzerverwaltung.UserPicker)typeof(FertigungsauftragEditForm).GetField("ucBearbeiter", alle).GetValue(f)).Nummer = Datenbank.Login;
			PPS.Planung.Technologien.TechnologiePicker technologie = (PPS.Planung.Technologien.TechnologiePicker)typeof(FertigungsauftragEditForm).GetField("ucTechnologie", alle).GetValue(f);
			technologie.Nummer = nummer;
			Assert.Null(FenvitoTests.Hinweis(() => typeof(PPS.Planung.Technologien.TechnologiePicker).GetMethod("PickerValidating", alle).Invoke(technologie, null)));
		}

		/// <summary>
		/// The technology of the number, certified, its one operation made in house, and a new stock order to be made
		/// from it in the edit window, as the order window's Neu (NeuLagerauftrag) hands it over.
		/// </summary>
		private static Fertigungsauftrag NeuerLagerauftrag(string technologieNummer, out PPS.Planung.Technologien.Technologie t)
		{
			Benutzerverwaltung.User u = Datenbank.User;
			t = PPSPlanungTests.NeueTechnologie(technologieNummer, 1, 10);
			t.QueryEditmode();
			t.Positioncollection[0].CanEigenleistung = true;
			t.Positioncollection.Update();
			t.Save();
			t.LeaveEditmode();
			Db.nonquery("UPDATE technologie SET eStatus=@s WHERE TechnologieID=@t", new Parameter("s", PPS.Enumerations.TechnologieStatus.Zertifiziert.ID), new Parameter("t", t.ID));
			Fertigungsauftrag fa = new Fertigungsauftrag();
			fa.Art = FertigungsauftragArt.Lagerauftrag;
			fa.Fertigungsauftragtyp = FertigungsauftragTyp.Lagerfertigung;
			fa.Druckoptionen = PPS.PPSEinrichtung.GetEinrichtung().FAPrintOptions.ID;
			return fa;
		}
	}
}
