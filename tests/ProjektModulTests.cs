using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Benutzerverwaltung;
using ProjektModul;
using ProjektModul.Aufgaben;
using ProjektModul.ProjektPlan;
using ProjektModul.ProjektTagebuch;
using WindowsControlLibrary;
using WindowsControlLibrary.Interface;
using Xunit;

namespace Fenvito.Tests
{
	public class ProjektModulTests
	{
		[Fact]
		public void GebuchteStundenGebenPersonalkosten()
		{
			User u = Datenbank.User;
			Projekt p = new Projekt();
			Datenbank.Sql("DELETE FROM personal WHERE PersID=9002; INSERT INTO personal (PersID,Nummer,aName,Verrechnung) SELECT 9002," + Datenbank.FreiePersonalnummer + ",'Muster',50 FROM personal;"
				+ "INSERT INTO projektressourcen (ProjektRessourcenID,ProjektID,PersID,fpSollstunden) VALUES (" + (9000 + p.ID) + "," + p.ID + ",9002,40);"
				+ "INSERT INTO projektstunden (ProjektRessourcenID,dateDatum,fpStunden) VALUES (" + (9000 + p.ID) + ",'2024-03-01',10);", Datenbank.Tenant);

			Assert.Equal(500m, ProjektBudgets.Personalkosten(p, new DateTime(2024, 1, 1), new DateTime(2024, 12, 31)));
			// Against a plan of 800 for 2024, 300 are left.
			ProjektPlanung plan = new ProjektPlanung(p, 2024);
			plan.Personalkosten = 800;
			plan.Save();
			Assert.Equal(300m, ProjektBudgets.SaldoPersonalkosten(p, new DateTime(2024, 1, 1), new DateTime(2024, 12, 31)));
			// Hours outside the period count nothing.
			Assert.Equal(0m, ProjektBudgets.Personalkosten(p, new DateTime(2024, 4, 1), new DateTime(2024, 12, 31)));
		}

		[Fact]
		public void MaterialverbrauchGibtMaterialkosten()
		{
			User u = Datenbank.User;
			Projekt p = new Projekt();
			// A posted material withdrawal (document kind 1610612741) whose line comes from an
			// order line of 120 booked on the project.
			Datenbank.Sql("INSERT INTO einkaufbeleg (BelegTyp,dateErstellung,bVerbucht) VALUES (1610612741,'2024-03-01',1);"
				+ "SET @beleg=LAST_INSERT_ID();"
				+ "INSERT INTO bestellungartikelpositionen (ProjektID,fpGesamtpreis) VALUES (" + p.ID + ",120);"
				+ "INSERT INTO einkaufartikelpositionen (BelegID,BestellungArtikelPositionenID) VALUES (@beleg,LAST_INSERT_ID());", Datenbank.Tenant);

			Assert.Equal(120m, ProjektBudgets.Materialkosten(p, new DateTime(2024, 1, 1), new DateTime(2024, 12, 31)));
			// Against a plan of 200 for 2024, 80 are left.
			ProjektPlanung plan = new ProjektPlanung(p, 2024);
			plan.Materialkosten = 200;
			plan.Save();
			Assert.Equal(80m, ProjektBudgets.SaldoMaterialkosten(p, new DateTime(2024, 1, 1), new DateTime(2024, 12, 31)));
		}

		[Fact]
		public void ProjektWirdGespeichertUndGeladen()
		{
			User u = Datenbank.User;
			Projekt p = new Projekt();
			p.Nummer = "P-" + p.ID;
			p.Bezeichnung = "Umbau";
			p.Start = new FenvitoDate(new DateTime(2024, 1, 1));
			p.Abschluss = new FenvitoDate(new DateTime(2024, 6, 30));
			p.Sperre = true;
			p.Sollstunden = 120;
			p.ProjektPlanung.Personalkosten = 3000;
			Assert.True(p.SaveFirst());

			Projekt geladen = new Projekt(p.ID);
			Assert.Contains(geladen.History.Einträge, e => e.Feld == "Bezeichnung" && (string)e.NeuerWert == "Umbau");
			Assert.Equal("Umbau", geladen.Bezeichnung);
			Assert.Equal(new DateTime(2024, 6, 30), geladen.Abschluss.Date);
			Assert.True(geladen.Sperre);
			Assert.Equal(120m, geladen.Sollstunden);
			Assert.Equal(geladen.ID, Projekt.GetProjektbyNumber(u, "P-" + p.ID).ID);
			Assert.Equal(StatusTyp.abgeschlossen, Projekt.GetStatus(geladen.Start, geladen.Abschluss, new DateTime(2024, 7, 1)));

			// A second project may not take the same number.
			Projekt zweites = new Projekt();
			zweites.Nummer = "P-" + p.ID;
			Assert.Throws<ApplicationException>(() => zweites.SaveFirst());
			zweites.Reject();
			Assert.True(zweites.Deleted);
		}

		[Fact]
		public void TagebuchEintragWirdGespeichertUndBeiSperreAbgelehnt()
		{
			User u = Datenbank.User;
			Projekt p = new Projekt();
			ProjektTagebuch tb = new ProjektTagebuch(p, u.Datenbankverbindung);
			tb.AddEintragToTagebuch("Kickoff", "Auftakt", new FenvitoDate(new DateTime(2024, 3, 1)), 1);
			tb.Save();
			Assert.Equal("1", u.Datenbankverbindung.gettext("SELECT COUNT(*) FROM ProjektTagebuchEintrag WHERE ProjektID=" + p.ID + " AND aName='Kickoff'"));

			p.Sperre = true;
			Assert.Throws<Exception>(() => tb.AddEintragToTagebuch("Später", "", new FenvitoDate(new DateTime(2024, 3, 2)), 1));
		}

		/// <summary>
		/// A loaded diary copied to another project: the original saved first keeps its one
		/// entry, and the copy saved then has its own.
		/// </summary>
		[Fact]
		public void TagebuchKopieLässtDasOriginalUnverändert()
		{
			User u = Datenbank.User;
			Projekt p = new Projekt();
			ProjektTagebuch tb = new ProjektTagebuch(p, u.Datenbankverbindung);
			tb.AddEintragToTagebuch("Kickoff", "Auftakt", new FenvitoDate(new DateTime(2024, 3, 1)), 1);
			tb.Save();
			tb.Load();
			Projekt ziel = new Projekt();
			ProjektTagebuch kopie = new ProjektTagebuch(ziel, u.Datenbankverbindung, tb);
			tb.Save();
			kopie.Save();
			Assert.Equal("1", u.Datenbankverbindung.gettext("SELECT COUNT(*) FROM ProjektTagebuchEintrag WHERE ProjektID=@p", new Parameter("p", p.ID)));
			Assert.Equal("1", u.Datenbankverbindung.gettext("SELECT COUNT(*) FROM ProjektTagebuchEintrag WHERE ProjektID=@p AND aName='Kickoff'", new Parameter("p", ziel.ID)));
		}

		[Fact]
		public void ProjektplanSchritteWerdenFortlaufendNummeriert()
		{
			User u = Datenbank.User;
			Projekt p = new Projekt();
			ProjektSchritt a = new ProjektSchritt { ProjektPlanID = p.ID, Bezeichnung = "Planung", Notizen = "" };
			a.Save();
			ProjektSchritt b = new ProjektSchritt { ProjektPlanID = p.ID, Bezeichnung = "Bau", Notizen = "" };
			b.Save();

			var schritte = Projektplan.Load(p.ID);
			Assert.Equal(2, schritte.Count);
			Assert.Equal("2", b.Nummer);
			Assert.Contains(schritte, s => s.Bezeichnung == "Bau" && s.Nummer == "2");
		}

		/// <summary>
		/// The dialog asking who of a step's Bearbeiter and Zuarbeiter worked on it (AuswahlDLG), for a
		/// step of two temporary workers: it names each, read from its temp-worker picker right after
		/// the picker's LeihArbID is set.
		/// </summary>
		[Fact]
		public void AuswahlDialogNenntLeiharbeiter()
		{
			User u = Datenbank.User;
			PersonalModul.Leiharbeiter[] leih = PersonalModulTests.ZweiLeiharbeiter("Leih");
			int typ = (int)ProjektSchritt.AusführendPersonTyp.LEIHARBEITER;
			using (AuswahlDLG d = new AuswahlDLG(new ProjektSchritt { BearbeiterTyp = typ, BearbeiterID = leih[0].ID, ZuarbeiterTyp = typ, ZuarbeiterID = leih[1].ID }))
			{
				Func<string, string> text = name => ((CheckBox)typeof(AuswahlDLG).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d)).Text;
				Assert.Equal("Lea Leih|Leo Leih", text("cbBearbeiter") + "|" + text("cbZuarbeiter"));
			}
		}

		[Fact]
		public void ProjektSucheFindetNachNummer()
		{
			User u = Datenbank.User;
			Projekt p = new Projekt();
			p.Nummer = "SUCH-" + p.ID;
			p.SaveFirst();

			string sql = ProjektSuche.Suchen("SUCH-" + p.ID, ProjektSuche.Nummer, true, true, true, null, null, null);
			Assert.StartsWith("Select pr.ProjektID,pr.Nummer,pr.aBezeichnung,pr.aBeschreibung,pr.dateStart,pr.dateAbschluss,p.aVName,p.aName from Projekte pr left join Personal p on pr.BearbeiterID=p.PersID  where 0=0 and ", sql);
			Assert.Equal(p.ID.ToString(), u.Datenbankverbindung.gettext(sql));

			// A project that starts in the future is open: a search for active ones leaves it out.
			p.Start = new FenvitoDate(DateTime.Today.AddDays(10));
			p.Abschluss = new FenvitoDate(new DateTime(9999, 1, 1));
			p.SaveFirst();
			Assert.Null(u.Datenbankverbindung.gettext(ProjektSuche.Suchen("SUCH-" + p.ID, ProjektSuche.Nummer, true, false, false, null, null, null)));
			Assert.Equal(p.ID.ToString(), u.Datenbankverbindung.gettext(ProjektSuche.Suchen("SUCH-" + p.ID, ProjektSuche.Nummer, false, true, false, null, null, null)));
		}
	
		[Fact]
		public void AufgabenWerdenFortlaufendNummeriert()
		{
			User u = Datenbank.User;
			Aufgabe a = new Aufgabe();
			a.Bezeichnung = "Angebot schreiben";
			a.Save();
			Aufgabe b = new Aufgabe();
			b.Save();

			Assert.Equal(a.Nummer + 1, b.Nummer);
			Assert.Equal("Angebot schreiben", u.Datenbankverbindung.gettext("SELECT aBezeichnung FROM aufgaben WHERE AufgabenID=" + a.ID));
		}
	
		[Fact]
		public void ProjektakteEnthältProjektUndSeineTermine()
		{
			User u = Datenbank.User;
			Projekt p = new Projekt();
			p.Nummer = "AKTE-" + p.ID;
			// The mask always gives both dates (an empty completion date becomes 9999-01-01).
			p.Start = new FenvitoDate(new DateTime(2024, 2, 1));
			p.Abschluss = new FenvitoDate(new DateTime(9999, 1, 1));
			p.SaveFirst();
			PIMModul.Termin t = new PIMModul.Termin(u);
			t.Betreff = "Abnahme";
			t.TerminBeginn = new DateTime(2024, 5, 2, 10, 0, 0);
			t.TerminEnde = new DateTime(2024, 5, 2, 11, 0, 0);
			t.ProjektID = p.ID;
			t.Save();

			ProjektDruck druck = new ProjektDruck();
			druck.SetSuchParams("AKTE-" + p.ID, ProjektSuche.Nummer, true, false, false, null, null, null);
			druck.AktProjekt = p;
			druck.NurAusgewähltesProjektAnzeigen = true;
			druck.ProjektInfo = true;
			druck.ProjektTermine = true;
			druck.TermineVon = new DateTime(2024, 5, 1);
			druck.TermineBis = new DateTime(2024, 5, 31);
			System.Data.DataSet ds = druck.DataSetErzeugen();

			Assert.Equal("AKTE-" + p.ID, ds.Tables["Projekt"].Rows[0]["nummer"]);
			Assert.Equal(1, ds.Tables["Termine"].Rows.Count);
			Assert.Equal("Abnahme", ds.Tables["Termine"].Rows[0]["Betreff"]);
			Assert.StartsWith("Projektakte\r\nAlle aktiven Projekte", druck.BerichtsInformationen);
		}
	
		/// <summary>
		/// The project file of a project as Neu writes it, without start and completion date:
		/// its project row holds the number and no dates.
		/// </summary>
		[Fact]
		public void ProjektakteOhneDaten()
		{
			User u = Datenbank.User;
			Projekt p = new Projekt();
			p.Nummer = "AKTE-OD-" + p.ID;
			p.SaveFirst();

			ProjektDruck druck = new ProjektDruck();
			druck.SetSuchParams("AKTE-OD-" + p.ID, ProjektSuche.Nummer, false, true, false, null, null, null);
			druck.AktProjekt = p;
			druck.NurAusgewähltesProjektAnzeigen = true;
			druck.ProjektInfo = true;
			System.Data.DataRow zeile = druck.DataSetErzeugen().Tables["Projekt"].Rows[0];

			Assert.Equal("AKTE-OD-" + p.ID, zeile["nummer"]);
			Assert.True(zeile.IsNull("DateStart") && zeile.IsNull("DateEnde"));
		}
	
		[Fact]
		public void ProjektakteMitKontaktenUndBelegenEndetAmKernel()
		{
			User u = Datenbank.User;
			Projekt p = new Projekt();
			p.Nummer = "AKTE-KB-" + p.ID;
			p.Start = new FenvitoDate(new DateTime(2024, 2, 1));
			p.Abschluss = new FenvitoDate(new DateTime(9999, 1, 1));
			p.SaveFirst();
			// A contact kept for the project today, and an invoice whose line comes from an order
			// line booked on the project: 100.00 gross plus 19.00 tax.
			BelegeModul.Beleg_aus_DB beleg = new BelegeModul.Beleg_aus_DB(u, BelegeModul.BelegTyp.Ausgangsrechnung);
			Datenbank.Sql("INSERT INTO kontakte (TeilnehmerID,ProjektID,dateDatum,dateUhrzeit,aKontaktart,aBetreff,aBemerkungen) VALUES (0," + p.ID + ",CURDATE(),'2024-01-01 14:30','Telefon','Rückfrage','Termin bestätigt');"
				+ "UPDATE einkaufbeleg SET aLieferantenBez='Muster GmbH',fpGesamtwert=100,fpSteuerBetrag=19,eBruttoNetto=1 WHERE BelegID=" + beleg.ID + ";"
				+ "INSERT INTO bestellungartikelpositionen (ProjektID) VALUES (" + p.ID + ");"
				+ "INSERT INTO einkaufartikelpositionen (BelegID,BestellungArtikelPositionenID) VALUES (" + beleg.ID + ",LAST_INSERT_ID());", Datenbank.Tenant);

			// As the project mask prints: the settings dialog with contacts and documents ticked.
			Func<ProjektDruck> einstellen = () =>
			{
				ProjektDruck d = new ProjektDruck();
				d.SetSuchParams("AKTE-KB-" + p.ID, ProjektSuche.Nummer, true, false, false, null, null, null);
				d.AktProjekt = p;
				d.NurAusgewähltesProjektAnzeigen = true;
				using (ProjektDruckeinstellungen dlg = new ProjektDruckeinstellungen(d, 1))
				{
					dlg.Show();
					foreach (System.Windows.Forms.Control c in dlg.Controls)
						if (c.Text == "Kontakte" || c.Text == "Belege")
							((System.Windows.Forms.CheckBox)c).Checked = true;
					dlg.Controls.OfType<System.Windows.Forms.Button>().Single(b => b.Text == "Vorschau").PerformClick();
				}
				return d;
			};
			ProjektDruck druck = einstellen();
			System.Data.DataSet ds = druck.DataSetErzeugen();
			// The mask keeps the choice for next time.
			druck.Save();
			Assert.True(new ProjektDruck().ProjektKontakte && new ProjektDruck().ProjektBelege);

			System.Data.DataRow k = ds.Tables["Kontakte"].Rows.Cast<System.Data.DataRow>().Single();
			Assert.Equal("Rückfrage", k["Betreff"]);
			Assert.Equal("Telefon", k["Art"]);
			Assert.Equal(DateTime.Today.ToShortDateString() + " " + new DateTime(2024, 1, 1, 14, 30, 0).ToShortTimeString(), k["Zeit"]);
			System.Data.DataRow b1 = ds.Tables["Belege"].Rows.Cast<System.Data.DataRow>().Single();
			Assert.Equal("AR", b1["BelegTyp"]);
			Assert.Equal(beleg.BelegNummer, b1["Belegnummer"]);
			Assert.Equal("Muster GmbH", b1["Objekt"]);
			Assert.Equal(1, b1["Positionen"]);
			Assert.Equal(119m, b1["Gesamtwert"]);
			// The XML export writes the same set.
			System.IO.StringWriter xml = new System.IO.StringWriter();
			ds.WriteXml(xml);
			Assert.Contains("<Betreff>Rückfrage</Betreff>", xml.ToString());

			// The preview hands these sets to the report, which ends at the kernel's host check.
			Assert.IsType<TypeInitializationException>(Record.Exception(() => einstellen().DruckVorschau()));
			druck.ProjektKontakte = druck.ProjektBelege = false;
			druck.Save();
		}

		/// <summary>
		/// The project window's search panel (its designer's von and bis date fields untouched) finds a
		/// running project that neither starts nor ends today by its number.
		/// </summary>
		[Fact]
		public void ProjektsucheOhneZeitraum()
		{
			User u = Datenbank.User;
			Projekt p = new Projekt();
			p.Nummer = "P-" + p.ID;
			p.Start = new FenvitoDate(DateTime.Today.AddDays(-30));
			p.Abschluss = new FenvitoDate(DateTime.Today.AddDays(30));
			Assert.True(p.SaveFirst());
			using (ProjektSuchPanel panel = new ProjektSuchPanel())
			{
				panel.User = u;
				panel.AbfrageBeginnen(p.Nummer, ProjektSuche.Nummer);
				Assert.Contains(panel.ProjektListView.Items.Cast<ListViewItem>(), i => (int)i.Tag == p.ID);
			}
		}

		/// <summary>
		/// Neu in the project window (made as ProjektFensterMitSuche makes it): the new project, written
		/// at once without dates, is listed with empty date columns by a search the user starts before
		/// saving it. Neu opens the mask, but its sums (ProtectedSperre) stay locked.
		/// </summary>
		[Fact]
		public void NeuesProjektOhneDatumInDerListe()
		{
			User u = Datenbank.User;
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(ProjektFormular);
			using (ProjektFormular f = ProjektFensterMitSuche(null))
			{
				ProjektSuchPanel panel = (ProjektSuchPanel)t.GetField("ucSuchPanel", alle).GetValue(f);
				PPSRessourcenTests.Knopf(f, "buNeu");
				Assert.True(((TextBox)t.GetField("tbVorMonat", alle).GetValue(f)).ReadOnly);
				panel.SucheBeginnen();
				ListViewItem zeile = panel.ProjektListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == f.AktProjekt.ID);
				Assert.Equal(new[] { "", "" }, new[] { zeile.SubItems[3].Text, zeile.SubItems[4].Text });
			}
		}

		/// <summary>
		/// Kopieren in the project window (made as ProjektFensterMitSuche makes it) on a
		/// project without dates, as Neu writes it, picked in its list: the Kopieren button, the copy
		/// dialog's "Kopieren" with one year: the copy is saved without dates, the one new project,
		/// and shown.
		/// </summary>
		[Fact]
		public void ProjektOhneDatumKopieren()
		{
			User u = Datenbank.User;
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(ProjektFormular);
			Projekt p = new Projekt();
			using (ProjektFormular f = ProjektFensterMitSuche(p))
			{
				ProjektSuchPanel panel = (ProjektSuchPanel)t.GetField("ucSuchPanel", alle).GetValue(f);
				f.Show();
				panel.SucheBeginnen();
				panel.ProjektListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == p.ID).Selected = true;
				FenvitoTests.MitAntwort(d => d.GetType().Name == "ProjektKopierenDlg", d =>
				{
					((Control)d.GetType().GetField("itbYear", alle).GetValue(d)).Text = "1";
					d.DialogResult = DialogResult.Yes;
				}, () => PPSRessourcenTests.Knopf(f, "buKopieren"));
				Assert.Equal("1", u.Datenbankverbindung.gettext("SELECT COUNT(*) FROM Projekte WHERE ProjektID>@p", new Parameter("p", p.ID)));
				Assert.Equal("1", u.Datenbankverbindung.gettext("SELECT COUNT(*) FROM Projekte WHERE ProjektID=@k AND dateStart IS NULL AND dateAbschluss IS NULL", new Parameter("k", f.AktProjekt.ID)));
			}
		}

		/// <summary>
		/// The project window (made as ProjektFensterMitSuche makes it) shown, two projects of two
		/// employees (made through Personal and Projekt): its search panel's Erweitern clicked with the
		/// mouse: the panel reaches the window's right edge and the mask is hidden (the window's
		/// Bearbeiten reduces the panel where it finds the mask hidden); the Bearbeiter picker and the
		/// date bounds are the controls at their middles; the second employee's number typed in the
		/// picker, a search lists his project only. Reduzieren: the panel at its width again, the mask
		/// shown.
		/// </summary>
		[Fact]
		public void ProjektsucheErweitertNachBearbeiter()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Projekt[] projekte = new Projekt[2];
			PersonalModul.Personal[] bearbeiter = new PersonalModul.Personal[2];
			for (int i = 0; i < 2; i++)
			{
				bearbeiter[i] = PersonalModulTests.Neu("Projektleiter" + i);
				projekte[i] = new Projekt();
				projekte[i].Nummer = "B-" + projekte[i].ID;
				projekte[i].Bearbeiter = bearbeiter[i];
				Assert.True(projekte[i].SaveFirst());
			}
			using (ProjektFormular f = ProjektFensterMitSuche(null))
			{
				ProjektSuchPanel panel = (ProjektSuchPanel)typeof(ProjektFormular).GetField("ucSuchPanel", alle).GetValue(f);
				Control maske = (Control)typeof(ProjektFormular).GetField("tcProjekt", alle).GetValue(f);
				Func<string, Control> feld = name => (Control)typeof(ProjektSuchPanel).GetField(name, alle).GetValue(panel);
				f.Show();
				// The control drawn at the middle of the given one, which a click there reaches.
				Func<Control, Control> getroffen = c =>
				{
					System.Drawing.Point p = c.PointToScreen(new System.Drawing.Point(c.Width / 2, c.Height / 2));
					Control oben = f;
					for (Control k; (k = oben.GetChildAtPoint(oben.PointToClient(p), GetChildAtPointSkip.Invisible)) != null; )
						oben = k;
					return oben;
				};
				Action<Control> klicken = c =>
				{
					Control oben = getroffen(c);
					PPSRessourcenTests.MausNachrichten(oben, new System.Drawing.Point(oben.Width / 2, oben.Height / 2), false);
				};
				Control knopf = feld("buErweitert");
				klicken(knopf);
				Assert.Equal("Reduzieren", knopf.Text);
				Assert.Equal(f.ClientSize.Width, panel.Right);
				Assert.False(maske.Visible);
				foreach (string name in new[] { "ucBearbeiter", "datevon", "datebis" })
					Assert.True(feld(name).Contains(getroffen(feld(name))) || getroffen(feld(name)) == feld(name), name);
				Control nummer = (Control)typeof(BasePicker).GetField("tbNummer", alle).GetValue(feld("ucBearbeiter"));
				klicken(nummer);
				nummer.Text = bearbeiter[1].Nummer.ToString();
				typeof(PersonalModul.PersonalPicker).GetMethod("PickerValidating", alle).Invoke(feld("ucBearbeiter"), null);
				panel.SucheBeginnen();
				Assert.Equal(new[] { projekte[1].ID }, panel.ProjektListView.Items.Cast<ListViewItem>().Select(i => (int)i.Tag));
				klicken(knopf);
				Assert.Equal("Erweitern", knopf.Text);
				Assert.Equal(384, panel.Width);
				Assert.True(maske.Contains(getroffen(maske)));
			}
		}

		/// <summary>
		/// The project window (made as ProjektFenster makes it) with the parts of its constructor Neu
		/// and the search use: its tab loader and own tool bar buttons, and the base joined to its
		/// search panel and tab control.
		/// </summary>
		private static ProjektFormular ProjektFensterMitSuche(Projekt p)
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(ProjektFormular);
			ProjektFormular f = ProjektFenster(p);
			t.GetField("tabLoader", alle).SetValue(f, new TabPageLadeToolkit());
			t.GetField("buTagebuch", alle).SetValue(f, new ToolBarButton());
			t.GetField("buProjektPlan", alle).SetValue(f, new ToolBarButton());
			typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new[] { t.GetField("ucSuchPanel", alle).GetValue(f), t.GetField("tcProjekt", alle).GetValue(f), false });
			return f;
		}

		/// <summary>
		/// The project window (licensed: made without its constructors, on its designer's controls)
		/// with the controls its constructor loads by name from other modules in their placeholders'
		/// places, showing the project.
		/// </summary>
		private static ProjektFormular ProjektFenster(Projekt p)
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(ProjektFormular);
			ProjektFormular f = PPSRessourcenTests.Fenster<ProjektFormular>();
			t.GetMethod("InitializeComponent", alle).Invoke(f, null);
			Einsetzen(f, "ucEinkaufsRabatte", "ArtikelModul.Rabatte.EinkaufProjektArtikelpreiseControl", "laEinkaufsRabatteListView");
			Einsetzen(f, "ucVerkaufsRabatte", "ArtikelModul.Rabatte.VerkaufProjektArtikelpreiseControl", "laVerkaufsRabatteListView");
			Einsetzen(f, "belegInfoSuchPanel", "GeschäftspartnerModul.BelegInfoSuchPanel", "laBelege");
			Einsetzen(f, "kontakte", "MarketingModul.ucKontaktControl", "ucKontakteDummy");
			Einsetzen(f, "termine", "PIMModul.TermineControl", "ucTermineDummy");
			t.GetField("aktProjekt", alle).SetValue(f, p);
			return f;
		}

		/// <summary>
		/// A control of another module loaded by name, as a window's constructor loads it, in the
		/// place of the window's placeholder and held in the window's field (the fields of the window's
		/// class, or of the class given, which declares them).
		/// </summary>
		internal static object Einsetzen(Form f, string feld, string klasse, string platzhalter, Type typ = null)
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			object control = ObjectSupport.ObjectLoader(Dlls.WaWi, klasse);
			typ = typ ?? f.GetType();
			ObjectSupport.SwapControls((Control)typ.GetField(platzhalter, alle).GetValue(f), (Control)control);
			typ.GetField(feld, alle).SetValue(f, control);
			return control;
		}

		/// <summary>The rows of the list the control in the window's field shows, its cells joined by '|'.</summary>
		internal static string[] Zeilen(Form f, string feld)
		{
			Control control = (Control)f.GetType().GetField(feld, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
			return control.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>()
				.Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
		}

		/// <summary>The conditions tab lists the project's purchase and sales prices, each in its list.</summary>
		[Fact]
		public void ProjektfensterZeigtProjektpreise()
		{
			User u = Datenbank.User;
			Projekt p = new Projekt();
			Datenbank.Sql("INSERT INTO basisartikel (aMatchcode) VALUES ('Schraube'); INSERT INTO varianten (BasisArtikelID,aArtikelNummer,aBez) VALUES (LAST_INSERT_ID(),'PR-1','Schraube'); SET @v=LAST_INSERT_ID();"
				+ "INSERT INTO rabatte (VariantenID,ProjektID,eWaWiBereich,eRabattTyp,fpAbMenge,fpWert) VALUES (@v," + p.ID + ",0,4,10,9.5),(@v," + p.ID + ",1,0,5,3),(@v,NULL,1,0,1,2)", Datenbank.Tenant);
			using (ProjektFormular f = ProjektFenster(p))
			{
				typeof(ProjektFormular).GetMethod("TabKonditionenLaden", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, null);
				Assert.Equal(new[] { "PR-1|Schraube|ab 10|9,50" }, Zeilen(f, "ucEinkaufsRabatte"));
				Assert.Equal(new[] { "PR-1|Schraube|ab 5|3,00 %" }, Zeilen(f, "ucVerkaufsRabatte"));
			}
		}

		/// <summary>The documents tab lists the project's documents: an invoice whose line comes from an order line booked on the project.</summary>
		[Fact]
		public void ProjektfensterZeigtBelege()
		{
			User u = Datenbank.User;
			Projekt p = new Projekt();
			BelegeModul.Beleg_aus_DB beleg = new BelegeModul.Beleg_aus_DB(u, BelegeModul.BelegTyp.Ausgangsrechnung);
			Datenbank.Sql("UPDATE einkaufbeleg SET aLieferantenBez='Muster GmbH',fpGesamtwert=100,fpSteuerBetrag=19,eBruttoNetto=1,dateAusgang='2024-03-01',dateFaellig='2024-03-31' WHERE BelegID=" + beleg.ID + ";"
				+ "INSERT INTO bestellungartikelpositionen (ProjektID) VALUES (" + p.ID + ");"
				+ "INSERT INTO einkaufartikelpositionen (BelegID,BestellungArtikelPositionenID) VALUES (" + beleg.ID + ",LAST_INSERT_ID());", Datenbank.Tenant);
			using (ProjektFormular f = ProjektFenster(p))
			{
				typeof(ProjektFormular).GetMethod("TabPageBelegeLaden", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, null);
				Assert.Equal(new[] { "AR|" + beleg.BelegNummer + "|Muster GmbH|1|01.03.2024|31.03.2024|119,00" }, Zeilen(f, "belegInfoSuchPanel"));
			}
		}

		/// <summary>The contacts tab lists the contacts kept for the project.</summary>
		[Fact]
		public void ProjektfensterZeigtKontakte()
		{
			User u = Datenbank.User;
			Projekt p = new Projekt();
			Datenbank.Sql("INSERT INTO kontakte (TeilnehmerID,ProjektID,dateDatum,dateUhrzeit,aKontaktart,aBetreff) VALUES (0," + p.ID + ",'2024-05-02','2024-01-01 09:15','Telefon','Angebot')", Datenbank.Tenant);
			using (ProjektFormular f = ProjektFenster(p))
			{
				typeof(ProjektFormular).GetMethod("TabKontakteLaden", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, null);
				Assert.Equal(new[] { "02.05.2024|09:15|Telefon|Angebot" }, Zeilen(f, "kontakte"));
			}
		}

		[Fact]
		public void AufgabensucheFindetAufgabeNachBezeichnung()
		{
			User u = Datenbank.User;
			Datenbank.Sql("INSERT IGNORE INTO personal (PersID,Nummer,aName,aVName) VALUES (9001,9001,'Bearbeiter','');", Datenbank.Tenant);
			// A top-level task as the task mask leaves it (its own main task), assigned to an employee.
			Datenbank.Sql("DELETE FROM aufgaben WHERE AufgabenID=900; INSERT INTO aufgaben (AufgabenID,AufgabenNummer,HauptAufgabenID,aBezeichnung,BearbeiterID,eStatus,KategorienID) VALUES (900,900,900,'Dachrinne reinigen',9001,1,3);", Datenbank.Tenant);
			Kategorie alle = new Kategorie(u, (int)KategorienTyp.AufgabenKategorien);
			string sql = new Aufgabensuche().Suchen("Dachrinne*", AufgabenSuchfelder.Bezeichnung, null, null, null, null, null, null, true, false, alle);
			System.Collections.IList ids = u.Datenbankverbindung.getSingleColumn(sql);
			Assert.Contains("900", ids.Cast<object>().Select(x => x.ToString()));
			// Without a search field the term adds no condition: open tasks, then all tasks, are listed.
			Assert.Contains("900", u.Datenbankverbindung.getSingleColumn(new Aufgabensuche().Suchen("", null, null, null, null, null, null, null, true, false, alle)).Cast<object>().Select(x => x.ToString()));
			Assert.Contains("900", u.Datenbankverbindung.getSingleColumn(new Aufgabensuche().Suchen("", null, null, null, null, null, null, null, true, true, alle)).Cast<object>().Select(x => x.ToString()));

			// A finished task is left out unless finished ones are asked for.
			Datenbank.Sql("UPDATE aufgaben SET eStatus=" + AufgabenStatus.Abgeschlossen.ID + " WHERE AufgabenID=900", Datenbank.Tenant);
			ids = u.Datenbankverbindung.getSingleColumn(new Aufgabensuche().Suchen("Dachrinne*", AufgabenSuchfelder.Bezeichnung, null, null, null, null, null, null, true, false, alle));
			Assert.DoesNotContain("900", ids.Cast<object>().Select(x => x.ToString()));
		}
	
		/// <summary>A subtask found by the task search shows its own assignee, not its main task's.</summary>
		[Fact]
		public void AufgabensucheZeigtBearbeiterDerTeilaufgabe()
		{
			User u = Datenbank.User;
			PersonalModul.Personal chef = new PersonalModul.Personal(), helfer = new PersonalModul.Personal();
			chef.Name = "Chef";
			chef.Vorname = "Carl";
			chef.Save();
			helfer.Name = "Helfer";
			helfer.Vorname = "Hans";
			helfer.Save();
			Aufgabe haupt = new Aufgabe();
			haupt.Save();
			haupt.Bezeichnung = "Carport bauen";
			haupt.Bearbeiter = chef;
			haupt.Save();
			Aufgabe teil = new Aufgabe();
			teil.Save();
			teil.HauptaufgabenID = haupt.ID;
			teil.Bezeichnung = "Carportpfosten setzen";
			teil.Bearbeiter = helfer;
			teil.Save();
			string sql = new Aufgabensuche().Suchen("Carportpfosten*", AufgabenSuchfelder.Bezeichnung, null, null, null, null, null, null, true, false,
				new Kategorie(u, (int)KategorienTyp.AufgabenKategorien));
			Assert.Equal("Helfer Hans", u.Datenbankverbindung.gettext("SELECT GROUP_CONCAT(bearbeitername) FROM (" + sql + ") x WHERE AufgabenID=" + teil.ID));
		}
	
		[Fact]
		public void UnteraufgabenNurEineEbeneTief()
		{
			User u = Datenbank.User;
			Datenbank.Sql("INSERT IGNORE INTO personal (PersID,Nummer,aName,aVName) VALUES (9005,9005,'Bearbeiter','Bea');", Datenbank.Tenant);
			// As the task mask does: the new task is saved at once, then with its assignee.
			Aufgabe a = new Aufgabe();
			a.Save();
			a.Bearbeiter = new PersonalModul.Personal(9005);
			a.Save();
			Aufgabe b = new Aufgabe();
			b.Save();
			b.Bearbeiter = a.Bearbeiter;
			b.HauptaufgabenID = a.ID;
			b.Save();
			Assert.Equal(a.ID.ToString(), u.Datenbankverbindung.gettext("SELECT HauptAufgabenID FROM aufgaben WHERE AufgabenID=" + b.ID));

			// A sub-task can't be the main task of another one.
			Aufgabe c = new Aufgabe();
			Assert.Throws<WindowsControlLibrary.FenvitoIllegalOperationException>(() => c.HauptaufgabenID = b.ID);
		}
	
		/// <summary>A new task given its assignee before the first save is stored with that assignee.</summary>
		[Fact]
		public void NeueAufgabeMitBearbeiter()
		{
			User u = Datenbank.User;
			Datenbank.Sql("INSERT IGNORE INTO personal (PersID,Nummer,aName,aVName) VALUES (9005,9005,'Bearbeiter','Bea');", Datenbank.Tenant);
			Aufgabe a = new Aufgabe();
			a.Bezeichnung = "Rasen mähen";
			a.Bearbeiter = new PersonalModul.Personal(9005);
			a.Save();

			Assert.Equal("9005", u.Datenbankverbindung.gettext("SELECT BearbeiterID FROM aufgaben WHERE AufgabenID=" + a.ID));
		}
	
		[Fact]
		public void AufgabeWirdAlsTerminGespiegelt()
		{
			User u = Datenbank.User;
			Datenbank.Sql("INSERT IGNORE INTO personal (PersID,Nummer,aName,aVName) VALUES (9005,9005,'Bearbeiter','Bea');", Datenbank.Tenant);
			Aufgabe a = new Aufgabe();
			a.Save();
			// As the task mask saves: the fields, then the appointments of the task.
			a.Bezeichnung = "Wartung";
			a.Bearbeiter = new PersonalModul.Personal(9005);
			a.Aufgabenstatus = AufgabenStatus.Freigegeben;
			a.Start = new FenvitoDate(new DateTime(2024, 6, 3));
			a.Save();
			a.TerminZuweisungAnBearbeiter();

			// A released task starts on its start date; its appointments carry the task's name.
			Assert.Equal("2024-06-03|Wartung", u.Datenbankverbindung.gettext("SELECT CONCAT(DATE_FORMAT(MIN(dateDatum),'%Y-%m-%d'),'|',MIN(aBetreff)) FROM termine WHERE AufgabenID=" + a.ID));

			// A finished task has no appointments any more.
			a.Aufgabenstatus = AufgabenStatus.Abgeschlossen;
			a.Save();
			a.TerminZuweisungAnBearbeiter();
			Assert.Equal("0", u.Datenbankverbindung.gettext("SELECT COUNT(*) FROM termine WHERE AufgabenID=" + a.ID));
		}

		/// <summary>
		/// The task window (licensed, made as its constructor makes it), shown: Neu, a name, an
		/// assignee and as main task a sub-task (both typed into their pickers), the Speichern button: the
		/// refusal is shown as a message, the task stays in the mask in edit mode and its name is not
		/// stored; the main task taken out again, the Speichern button stores it, with the category
		/// the window shows for a new task ('Aufgaben', 3), and the search lists it once.
		/// </summary>
		[Fact]
		public void AufgabeImFensterMitUnteraufgabeAlsHauptaufgabe()
		{
			User u = Datenbank.User;
			PersonalModul.Personal bea = new PersonalModul.Personal();
			bea.Name = "Bearbeiter";
			bea.Save();
			Aufgabe haupt = new Aufgabe();
			haupt.Save();
			Aufgabe teil = new Aufgabe();
			teil.HauptaufgabenID = haupt.ID;
			teil.Save();
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(AufgabenFormular);
			using (AufgabenFormular f = PPSRessourcenTests.Fenster<AufgabenFormular>())
			{
				Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
				Action<string, string> tippen = (picker, nummer) =>
				{
					((BasePicker)feld(picker)).Nummer = nummer;
					feld(picker).GetType().GetMethod("PickerValidating", alle).Invoke(feld(picker), null);
				};
				t.GetMethod("InitializeComponent", alle).Invoke(f, null);
				typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new[] { feld("ucAufgabenSuchPanel"), feld("tcAufgaben"), false });
				((ComboBox)feld("cobPriorität")).Items.AddRange(AufgabenPriorität.GetValues());
				((ComboBox)feld("cobStatus")).Items.AddRange(AufgabenStatus.GetValues());
				((KategorienPicker)feld("ucKategorie")).User = u;
				((KategorienPicker)feld("ucKategorie")).KategorienTyp = KategorienTyp.AufgabenKategorien;
				WindowsControlLibrary.Base.TabLoader lader = (WindowsControlLibrary.Base.TabLoader)typeof(WindowsControlLibrary.Base.FenvitoFormular).GetProperty("TabLoader", alle).GetValue(f, null);
				foreach (string[] tab in new[] { new[] { "tabPageAufgaben", "TabAllgemeinLaden" }, new[] { "tabPageRessourcen", "TabRessourcenLaden" }, new[] { "tabPageAnhänge", "TabAnhängeLaden" } })
					lader.Add((TabPage)feld(tab[0]), (MethodInvoker)Delegate.CreateDelegate(typeof(MethodInvoker), f, t.GetMethod(tab[1], alle)));
				ListView liste = ((AufgabenSuchPanel)feld("ucAufgabenSuchPanel")).ActiveListView;
				liste.SelectedIndexChanged += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, typeof(WindowsControlLibrary.Base.FenvitoFormular).GetMethod("ActiveListView_SelectedIndexChanged", alle));
				liste.ItemActivate += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, t.GetMethod("ActiveListView_ItemActivate", alle));
				f.Show();
				PPSRessourcenTests.Knopf(f, "buNeu");
				TextBox name = (TextBox)feld("tbBezeichnung");
				name.Text = "Zaun streichen";
				tippen("ucBearbeiter", bea.Nummer.ToString());
				tippen("ucHauptaufgabe", teil.Nummer.ToString());
				Assert.Equal("Die zugewiesene Aufgabe darf selbst keine übergeordnete Aufgabe besitzen.", FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
				Assert.Equal("Zaun streichen", name.Text);
				Assert.False(name.ReadOnly);
				Assert.Equal("0", u.Datenbankverbindung.gettext("SELECT COUNT(*) FROM aufgaben WHERE aBezeichnung='Zaun streichen'"));

				tippen("ucHauptaufgabe", "");
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
				Assert.True(name.ReadOnly);
				((AufgabenSuchPanel)feld("ucAufgabenSuchPanel")).SucheBeginnen("Zaun streichen");
				Assert.Single(liste.Items);
			}
			Assert.Equal("3", u.Datenbankverbindung.gettext("SELECT KategorienID FROM aufgaben WHERE aBezeichnung='Zaun streichen'"));
		}

		[Fact]
		public void AufgabenanhangAusDemDialog()
		{
			User u = Datenbank.User;
			Datenbank.Sql("INSERT IGNORE INTO personal (PersID,Nummer,aName,aVName) VALUES (9005,9005,'Bearbeiter','Bea');", Datenbank.Tenant);
			Aufgabe a = new Aufgabe();
			a.Save();
			a.Bearbeiter = new PersonalModul.Personal(9005);
			a.Save();

			// As the task mask adds one: the dialog fills the attachment on OK, then it is saved.
			AufgabenAnhang anhang = new AufgabenAnhang(a);
			System.Reflection.BindingFlags privat = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			using (AufgabenAnhangDialog d = new AufgabenAnhangDialog(anhang))
			{
				WindowsControlLibrary.Interface.IObjektPicker picker = (WindowsControlLibrary.Interface.IObjektPicker)typeof(AufgabenAnhangDialog).GetField("ucObjektPicker", privat).GetValue(d);
				// The type chosen from the picker's list, as the user chooses it.
				System.Windows.Forms.ComboBox typ = ((System.Windows.Forms.Control)picker).Controls.OfType<System.Windows.Forms.ComboBox>().Single();
				typ.SelectedIndex = typ.Items.IndexOf(Fenvito.Berichtsgenerator.FeldTyp.Integer);
				picker.ObjektID = 42;
				((System.Windows.Forms.TextBox)typeof(AufgabenAnhangDialog).GetField("tbBemerkungen", privat).GetValue(d)).Text = "Zeichnung prüfen";
				((System.Windows.Forms.ComboBox)typeof(AufgabenAnhangDialog).GetField("cobStatus", privat).GetValue(d)).SelectedItem = AufgabenAnhangStatus.InBearbeitung;
				d.DialogResult = System.Windows.Forms.DialogResult.OK;
				System.ComponentModel.CancelEventArgs schließen = new System.ComponentModel.CancelEventArgs();
				Assert.Null(FenvitoTests.Hinweis(() => typeof(AufgabenAnhangDialog).GetMethod("OnClosing", privat).Invoke(d, new object[] { schließen })));
				Assert.False(schließen.Cancel);
			}
			anhang.Save();
			a.Anhänge.Add(anhang);

			AufgabenAnhang geladen = new Aufgabe(a.ID).Anhänge.Cast<AufgabenAnhang>().Single();
			Assert.Equal(42, geladen.ObjektID);
			Assert.Equal("Zeichnung prüfen", geladen.Bemerkungen);
			Assert.Equal(AufgabenAnhangStatus.InBearbeitung.ID, geladen.Status.ID);
		}

		/// <summary>
		/// A task's resources list (RessourcenListView, loaded as the task window's resources tab
		/// loads it): Insert, the resource dialog cancelled, adds nothing; Insert again, employee
		/// Albers typed into its picker with 5 hours and OK: he is stored and listed. Picked, Insert
		/// in his hours, that dialog cancelled, then 8 hours added: those alone are listed. Albers
		/// deleted: his hours are gone from the list, the task's hours and the database.
		/// </summary>
		[Fact]
		public void AufgabenressourceNachAbgebrochenemDialog()
		{
			User u = Datenbank.User;
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			PersonalModul.Personal albers = new PersonalModul.Personal();
			albers.Name = "Albers";
			albers.Save();
			Aufgabe a = new Aufgabe();
			a.Bezeichnung = "Hallenwartung R17";
			a.Save();
			using (Form fenster = new Form())
			using (ProjektModul.Ressourcen.RessourcenListView liste = new ProjektModul.Ressourcen.RessourcenListView())
			{
				fenster.Controls.Add(liste);
				fenster.Show();
				liste.Laden(0, a.ID, a.Ressourcen, a.Stunden);
				EditableListView lv = (EditableListView)liste.GetType().GetField("lvRessourcen", alle).GetValue(liste);
				Action<EditableListView, Action<Form>> einfügen = (l, antwort) => FenvitoTests.MitAntwort(d => d is FenvitoDialog, antwort,
					() => typeof(EditableListView).GetMethod("OnKeyDown", alle).Invoke(l, new object[] { new KeyEventArgs(Keys.Insert) }));
				Action<Form> abbrechen = d => ((Button)typeof(FenvitoDialog).GetField("buAbbrechen", alle).GetValue(d)).PerformClick();
				einfügen(lv, abbrechen);
				einfügen(lv, d =>
				{
					BasePicker picker = (BasePicker)d.GetType().GetField("ucPersonal", alle).GetValue(d);
					picker.Nummer = albers.Nummer.ToString();
					picker.GetType().GetMethod("PickerValidating", alle).Invoke(picker, null);
					((DecimalTextBox)d.GetType().GetField("tbSollstunden", alle).GetValue(d)).Value = 5;
					((Button)typeof(FenvitoDialog).GetField("buOK", alle).GetValue(d)).PerformClick();
				});
				Assert.Equal(new[] { "Albers 5,00" }, lv.Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + " " + i.SubItems[2].Text).ToArray());
				lv.Items[0].Selected = true;
				EditableListView stunden = (EditableListView)liste.GetType().GetField("lvProjektstunden", alle).GetValue(liste);
				einfügen(stunden, abbrechen);
				einfügen(stunden, d =>
				{
					((DecimalTextBox)d.GetType().GetField("tbStunden", alle).GetValue(d)).Value = 8;
					((Button)typeof(FenvitoDialog).GetField("buOK", alle).GetValue(d)).PerformClick();
				});
				Assert.Equal(new[] { "8" }, stunden.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text).ToArray());
				Assert.Equal("1", u.Datenbankverbindung.gettext("SELECT COUNT(*) FROM projektressourcen WHERE AufgabenID=@a", new Parameter("a", a.ID)));
				// Albers removed with his hours (Delete, the question answered Yes): none are left.
				string id = ((ProjektModul.Ressourcen.Ressource)lv.Items[0].Tag).ID.ToString();
				FenvitoTests.MitAntwort(d => d.GetType().Name == "MessageBoxForm" && d.DialogResult == DialogResult.None, d => d.DialogResult = DialogResult.Yes,
					() => typeof(EditableListView).GetMethod("OnKeyDown", alle).Invoke(lv, new object[] { new KeyEventArgs(Keys.Delete) }));
				Assert.Empty(lv.Items);
				Assert.Empty(stunden.Items);
				Assert.Empty(a.Stunden.Cast<object>());
				Assert.Equal("0", u.Datenbankverbindung.gettext("SELECT COUNT(*) FROM projektstunden WHERE ProjektRessourcenID=" + id));
			}
		}

		[Fact]
		public void RessourceMitGebuchtenStunden()
		{
			User u = Datenbank.User;
			Datenbank.Sql("INSERT IGNORE INTO personal (PersID,Nummer,aName,aVName) VALUES (9005,9005,'Bearbeiter','Bea');", Datenbank.Tenant);
			Projekt p = new Projekt();
			ProjektModul.Ressourcen.Ressource r = new ProjektModul.Ressourcen.Ressource(p.ID, 0);
			r.Mitarbeiter = new PersonalModul.Personal(9005);
			r.SollStunden = 40;
			r.Save();
			ProjektModul.Ressourcen.Projektstunde s = new ProjektModul.Ressourcen.Projektstunde(r);
			s.Stunden = 8;
			s.Save();

			Assert.Equal(8m, r.IstStunden);
			Assert.Single(ProjektModul.Ressourcen.RessourcenListen.GetProjektRessourcenListe(p.ID).Cast<object>());
			Assert.Throws<ArgumentException>(() => r.SollStunden = -1);
			Assert.Throws<ArgumentException>(() => new ProjektModul.Ressourcen.Projektstunde(r).Stunden = 0);
		}

		/// <summary>
		/// The project diary window (licensed) set up as its constructor does for project "Halle"
		/// (its entry's fields locked), shown: Neu gives an entry of the first type offered,
		/// 'Standardeintrag', its name and text open for typing; its subject "Abnahme" and text are
		/// saved with that type.
		/// </summary>
		[Fact]
		public void TagebuchFensterNeuerEintragMitTyp()
		{
			User u = Datenbank.User;
			Projekt p = new Projekt();
			p.Bezeichnung = "Halle";
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			Type t = typeof(ProjektTagebuchFormular);
			using (ProjektTagebuchFormular f = PPSRessourcenTests.Fenster<ProjektTagebuchFormular>())
			{
				t.GetField("isLoading", alle).SetValue(f, true);
				t.GetField("projekt", alle).SetValue(f, p);
				t.GetField("projektTagebuch", alle).SetValue(f, new ProjektTagebuch(p, u.Datenbankverbindung));
				t.GetMethod("init", alle).Invoke(f, null);
				t.GetMethod("ListViewAktualisieren", alle).Invoke(f, null);
				typeof(FenvitoBaseForm).GetMethod("SetEditable", alle).Invoke(f, new object[] { t.GetField("fgbFocusableGroupBoxDaten", alle).GetValue(f), false });
				t.GetField("isLoading", alle).SetValue(f, false);
				f.Show();

				Assert.Null(FenvitoTests.Hinweis(() => t.GetMethod("Neu", alle).Invoke(f, null)));
				Assert.Equal("Standardeintrag", ((System.Windows.Forms.Control)t.GetField("cobEintragTyp", alle).GetValue(f)).Text);
				foreach (string feld in new[] { "tbName", "riBeschreibung" })
					Assert.False(((TextBoxBase)t.GetField(feld, alle).GetValue(f)).ReadOnly);
				((System.Windows.Forms.Control)t.GetField("tbName", alle).GetValue(f)).Text = "Abnahme";
				((Control)t.GetField("riBeschreibung", alle).GetValue(f)).Text = "Halle abgenommen";
				PPSRessourcenTests.ImFensterSpeichern(f);
			}
			Assert.Equal("Abnahme|Standardeintrag", u.Datenbankverbindung.gettext("SELECT CONCAT(e.aName,'|',t.aTyp) FROM ProjektTagebuchEintrag e"
				+ " JOIN ProjektTagebuchEintragTyp t ON t.ProjektTagebuchEintragTypID=e.ProjektTagebuchEintragTypID WHERE e.ProjektID=" + p.ID));
			Assert.Contains("Halle abgenommen", u.Datenbankverbindung.gettext("SELECT aBeschreibung FROM ProjektTagebuchEintrag WHERE ProjektID=" + p.ID));
		}
	}
}
