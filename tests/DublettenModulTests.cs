/*
 * Tests duplicate search and merging for customers, articles and supplier catalog rows. Each test
 * writes its rows by SQL into the tenant, then calls Testen with a percentage threshold and a list
 * of column names. Testen fills Dubletten with groups, each holding the id of the first row and
 * the ids found to match it. The master-choice and merge dialogs are then checked against the same
 * rows, and merged values are read back from the database. Every test attaches handlers to
 * fortgeschritten and thexit before searching; thexit fires once per Testen call.
 */
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Benutzerverwaltung;
using DublettenModul;
using DublettenModul.ArtikelDubl;
using DublettenModul.Base;
using DublettenModul.Kunden;
using DublettenModul.LieferantenKatalogDubl;
using Xunit;

namespace Fenvito.Tests
{
	public class DublettenModulTests
	{
		/// <summary>The given customers in place of those tests made, with their contact persons (the shipped addresses 1 and 2 of the personnel templates stay).</summary>
		private static void KundenAnlegen(string werte)
		{
			// Customers, contacts and addresses with ids above 2 are deleted before the given
			// tuples are inserted. Each tuple is ordered KundenID, Nummer, eTyp, aFirm1, aFirm2,
			// AnschriftID.
			Datenbank.Sql("DELETE FROM kunden WHERE KundenID>2; DELETE FROM ansprechpartner WHERE KundenID>2; DELETE FROM anschrift WHERE AnschriftID>2;"
				+ "INSERT INTO kunden (KundenID,Nummer,eTyp,aFirm1,aFirm2,AnschriftID) VALUES " + werte + ";", Datenbank.Tenant);
		}

		[Fact]
		public void KundendublettenFinden()
		{
			User u = Datenbank.User;
			// Customers 3 and 4 differ only in how their town is spelled. Customer 5 has another
			// name, and customer 6 has eTyp 2.
			KundenAnlegen("(3,10001,1,'Meier GmbH','',3),(4,10002,1,'Meier GmbH','',4),"
				+ "(5,10003,1,'Schulze KG','',5),(6,70001,2,'Meier GmbH','',6)");
			Datenbank.Sql("INSERT INTO anschrift (AnschriftID,aOrt) VALUES (3,'Köln'),(4,'Koeln'),(5,'Bonn'),(6,'Köln');", Datenbank.Tenant);

			DubletteKunden d = new DubletteKunden();
			int beendet = 0;
			d.fortgeschritten += delegate { };
			// Counting the end events shows below that each of the two searches raises thexit
			// once.
			d.thexit += delegate { beendet++; };
			// The chooser offers the customers' text columns by their names without prefix.
			Assert.Equal("Firm1", d.textColumns[1][d.textColumns[0].IndexOf("aFirm1")]);
			// In the search window, three of them selected and moved at once all go to the chosen fields.
			using (DublettenFormular f = PPSRessourcenTests.Fenster<DublettenFormular>())
			{
				// The window is set up through reflection with its designer controls and the
				// customers table as its key table.
				System.Reflection.BindingFlags privat = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
				System.Func<string, object> feld = name => typeof(DublettenFormular).GetField(name, privat).GetValue(f);
				typeof(DublettenFormular).GetMethod("InitializeComponent", privat).Invoke(f, null);
				typeof(DublettenFormular).GetField("ktab", privat).SetValue(f, Fenvito.Dal.Schema.Tables.Kunden);
				ComboBox tabelle = (ComboBox)feld("cobTabelle");
				tabelle.Items.Add("Kunden");
				tabelle.SelectedIndex = 0;
				ListView verfügbar = (ListView)feld("lvVerfügbareFelder");
				// Reading Handle creates the native list before its items are selected. The same
				// is done for the chosen list further down.
				System.IntPtr handle = verfügbar.Handle;
				foreach (ListViewItem i in verfügbar.Items)
					i.Selected = new[] { "aFirm1", "aFirm2", "aOrt" }.Contains((string)i.Tag);
				// btneinzeln moves every selected item, so all three land in the chosen list in
				// one click. Pressed again with the chosen items selected, it moves them all back.
				PPSRessourcenTests.Anklicken((Control)feld("btneinzeln"));
				ListView gewählt = (ListView)feld("lvGewählteFelder");
				Assert.Equal(new[] { "aFirm1", "aFirm2", "aOrt" }, gewählt.Items.Cast<ListViewItem>().Select(i => (string)i.Tag).OrderBy(t => t));
				// and back
				handle = gewählt.Handle;
				foreach (ListViewItem i in gewählt.Items)
					i.Selected = true;
				PPSRessourcenTests.Anklicken((Control)feld("btneinzeln"));
				Assert.Empty(gewählt.Items);
			}

			// "MeierGmbHKöln" and "MeierGmbHKoeln" agree in 10 of 14 places: 71 %. The supplier
			// (eTyp 2) is not searched.
			d.Testen(70, new ArrayList { "aFirm1", "aOrt" });
			// At a 70 threshold only the 71 % pair of customers 3 and 4 forms a group, under the
			// first customer's id.
			Basis.dublette gruppe = (Basis.dublette)Assert.Single(d.Dubletten);
			Assert.Equal(3, gruppe.id);
			Assert.Equal(new object[] { 4 }, gruppe.Dubletten.ToArray());

			// At 90 the same pair, at 71 %, falls below the threshold, so no group is left.
			d.Testen(90, new ArrayList { "aFirm1", "aOrt" });
			Assert.Empty(d.Dubletten);
			Assert.Equal(2, beendet);
		}

		[Fact]
		public void KundenMasterAuswahlZeigtAnschrift()
		{
			User u = Datenbank.User;
			// Customer 3 has no address. Customer 4 has a street and a town, which the dialog
			// should show.
			KundenAnlegen("(3,10001,1,'Meier GmbH','',NULL),(4,10002,1,'Meier GmbH','',4)");
			Datenbank.Sql("INSERT INTO anschrift (AnschriftID,aStrasse,aOrt) VALUES (4,'Ringstr. 1','Köln');", Datenbank.Tenant);

			using (KundenMasterfestlegenDlg dlg = new KundenMasterfestlegenDlg(new ArrayList { 3, 4 }))
			{
				Assert.Equal(2, dlg.lvMasters.Items.Count);
				ListViewItem zweiter = dlg.lvMasters.Items[1];
				Assert.Equal(4, zweiter.Tag);
				// A master row's columns run number, company name, town, street.
				Assert.Equal(new[] { "10002", "Meier GmbH", "Köln", "Ringstr. 1" },
					new[] { zweiter.SubItems[0].Text, zweiter.SubItems[1].Text, zweiter.SubItems[2].Text, zweiter.SubItems[3].Text });
			}
		}

		[Fact]
		public void KundenZusammenführenÜbernimmtFeldDerDublette()
		{
			User u = Datenbank.User;
			KundenAnlegen("(3,10001,1,'Meier GmbH','',NULL),(4,10002,1,'Meier GmbH','Köln',NULL)");
			// Customer 4 is the duplicate and customer 3 the master; only the duplicate has a
			// second company line.
			using (KundenzusammenführungDlg dlg = new KundenzusammenführungDlg(new ArrayList { 4 }, 3))
			{
				dlg.Show();
				ComboBox feld = (ComboBox)dlg.Controls.Find("cobFeldname", true)[0];
				ListView inhalt = (ListView)dlg.Controls.Find("lvFeldinhalt", true)[0];
				// The field's values are listed duplicate first, the master's last.
				feld.SelectedIndex = feld.Items.IndexOf("FirmBez2");
				// The master's empty value is listed last.
				Assert.Equal(new[] { "Köln", "" }, new[] { inhalt.Items[0].SubItems[0].Text, inhalt.Items[1].SubItems[0].Text });
				inhalt.Items[0].Selected = true;
				((Button)dlg.Controls.Find("btnZuweisen", true)[0]).PerformClick();
				Assert.Equal("Köln", dlg.MasterKunde.FirmBez2);

				// Saving the master writes the value taken from the duplicate into its aFirm2
				// column, as the query below confirms.
				dlg.MasterKunde.Save();
			}
			Assert.Equal("Köln", u.Datenbankverbindung.gettext("SELECT aFirm2 FROM kunden WHERE KundenID=3"));
		}

		[Fact]
		public void LeeresFeldDerVorlageZähltNicht()
		{
			User u = Datenbank.User;
			// A field empty in the pattern row is left out; empty only in the later row, it counts
			// as blanks: "MeierGmbH" + 4 blanks against "MeierGmbHKöln" is 9 of 13 (69 %).
			KundenAnlegen("(3,10001,1,'Meier GmbH','',NULL),(4,10002,1,'Meier GmbH','Köln',NULL)");
			// In the first rows the pattern customer 3 has an empty aFirm2, so only aFirm1 is
			// compared and the pair groups at 70.
			DubletteKunden d = new DubletteKunden();
			d.fortgeschritten += delegate { };
			d.thexit += delegate { };
			d.Testen(70, new ArrayList { "aFirm1", "aFirm2" });
			Assert.Equal(3, ((Basis.dublette)Assert.Single(d.Dubletten)).id);

			// With the values swapped, the later row's field is the empty one. That gives the 69 %
			// of the note above, just under 70, so there is no group.
			KundenAnlegen("(3,10001,1,'Meier GmbH','Köln',NULL),(4,10002,1,'Meier GmbH','',NULL)");
			d.Testen(70, new ArrayList { "aFirm1", "aFirm2" });
			Assert.Empty(d.Dubletten);
		}

		[Fact]
		public void KundeOhneAnschriftWirdMitVerglichen()
		{
			User u = Datenbank.User;
			// The address columns come from the left join: a customer without address has NULL there.
			KundenAnlegen("(3,10001,1,'Meier GmbH','',NULL),(4,10002,1,'Meier GmbH','',4)");
			// Only customer 4 has an aBundesland. Customer 3's NULL from the join does not keep
			// the pair apart at 90 %.
			Datenbank.Sql("INSERT INTO anschrift (AnschriftID,aBundesland) VALUES (4,'NRW');", Datenbank.Tenant);
			DubletteKunden d = new DubletteKunden();
			d.fortgeschritten += delegate { };
			d.thexit += delegate { };
			d.Testen(90, new ArrayList { "aFirm1", "aBundesland" });
			Assert.Equal(new object[] { 4 }, ((Basis.dublette)Assert.Single(d.Dubletten)).Dubletten.ToArray());
		}

		[Fact]
		public void AbgebrocheneSucheVerwirftGruppen()
		{
			User u = Datenbank.User;
			KundenAnlegen("(3,10001,1,'Meier GmbH','Köln',NULL),(4,10002,1,'Meier GmbH','Köln',NULL),(5,10003,1,'Meier GmbH','Köln',NULL)");
			DubletteKunden d = new DubletteKunden();
			bool beendet = false, abbrechen = true;
			// The search is stopped when progress step 2 is reported. thexit still fires, and the
			// groups found so far are discarded.
			d.fortgeschritten += delegate (int schritt, int anzahl, int gruppen) { if (abbrechen && schritt == 2) d.SetExit(); };
			d.thexit += delegate { beendet = true; };
			d.Testen(90, new ArrayList { "aFirm1" });
			Assert.True(beendet);
			Assert.Empty(d.Dubletten);

			// The next search runs in full again.
			abbrechen = false;
			d.Testen(90, new ArrayList { "aFirm1" });
			Assert.Equal(new object[] { 4, 5 }, ((Basis.dublette)Assert.Single(d.Dubletten)).Dubletten.ToArray());
		}

		[Fact]
		public void ArtikeldublettenFinden()
		{
			User u = Datenbank.User;
			// All base articles and variants are replaced: variants 11 to 13 belong to base
			// articles 1 to 3.
			Datenbank.Sql("DELETE FROM basisartikel; DELETE FROM varianten;"
				+ "INSERT INTO basisartikel (BasisArtikelID) VALUES (1),(2),(3);"
				+ "INSERT INTO varianten (VariantenID,BasisArtikelID,aArtikelNummer,aBez) VALUES (11,1,'A-1','Schraube M6'),(12,2,'A-2','Schraube M 6'),(13,3,'A-3','Mutter M6');", Datenbank.Tenant);

			DubletteArtikel d = new DubletteArtikel();
			d.fortgeschritten += delegate { };
			d.thexit += delegate { };
			// The variants' columns are offered beside the article's.
			Assert.Contains("aBez", d.textColumns[0].ToArray());
			// "Schraube M6" and "Schraube M 6" match at 90; "Mutter M6" does not. The group holds
			// base article ids, not variant ids.
			d.Testen(90, new ArrayList { "aBez" });
			Basis.dublette gruppe = (Basis.dublette)Assert.Single(d.Dubletten);
			Assert.Equal(1, gruppe.id);
			Assert.Equal(new object[] { 2 }, gruppe.Dubletten.ToArray());

			// The master is chosen from the group's articles, shown by their default variant.
			using (ArtikelMasterfestlegenDlg dlg = new ArtikelMasterfestlegenDlg(new ArrayList { 1, 2 }))
			{
				Assert.Equal(2, dlg.lvMasters.Items.Count);
				Assert.Equal(2, dlg.lvMasters.Items[1].Tag);
				// The second master row shows the article number of base article 2's variant.
				Assert.Equal("A-2", dlg.lvMasters.Items[1].SubItems[0].Text);
			}
		}

		[Fact]
		public void ArtikelZusammenführenÜbernimmtPreisDerDublette()
		{
			User u = Datenbank.User;
			// The master's fpPreis2 is 0 and the duplicate's is 4.5. The check at the end shows
			// that the field offered as "Preisliste 1" writes fpPreis2.
			Datenbank.Sql("DELETE FROM basisartikel; DELETE FROM varianten;"
				+ "INSERT INTO basisartikel (BasisArtikelID) VALUES (1),(2);"
				+ "INSERT INTO varianten (VariantenID,BasisArtikelID,aArtikelNummer,aBez,fpPreis2) VALUES (11,1,'A-1','Schraube M6',0),(12,2,'A-2','Schraube M6',4.5);", Datenbank.Tenant);
			using (ArtikelzusammenführungDlg dlg = new ArtikelzusammenführungDlg(new ArrayList { 2 }, 1))
			{
				dlg.Show();
				ComboBox feld = (ComboBox)dlg.Controls.Find("cobFeldname", true)[0];
				ListView inhalt = (ListView)dlg.Controls.Find("lvFeldinhalt", true)[0];
				feld.SelectedIndex = feld.Items.IndexOf("Preisliste 1");
				// A text that is no number is refused with a note.
				inhalt.Items[1].Selected = true;
				dlg.Controls.Find("tbManuell", true)[0].Text = "viel";
				Assert.Equal("Die Eingabe passt nicht zum Feldtyp.", FenvitoTests.Hinweis(((Button)dlg.Controls.Find("btnZuweisen", true)[0]).PerformClick));
				inhalt.Items[1].Selected = false;
				// The first row holds the duplicate's 4.5, which is assigned to the master and
				// saved.
				inhalt.Items[0].Selected = true;
				((Button)dlg.Controls.Find("btnZuweisen", true)[0]).PerformClick();
				dlg.MasterArtikel.Save();
			}
			Assert.Equal(4.5m, System.Convert.ToDecimal(u.Datenbankverbindung.getSingleColumn_Raw("SELECT fpPreis2 FROM varianten WHERE VariantenID=11")[0]));
		}

		[Fact]
		public void KatalogdublettenEinesLieferantenFinden()
		{
			User u = Datenbank.User;
			// Rows 1 and 3 belong to supplier 5 and are identical. Row 2 is the same text under
			// supplier 6, and row 4 differs.
			Datenbank.Sql("DELETE FROM lieferantenartikelstamm;"
				+ "INSERT INTO lieferantenartikelstamm (LieferantenArtikelstammID,LieferantID,aBestellnummer,aBezeichnung1) VALUES "
				+ "(1,5,'B-100','Schraube M6'),(2,6,'B-100','Schraube M6'),(3,5,'B-100','Schraube M6'),(4,5,'C-7','Mutter');", Datenbank.Tenant);

			DubletteLieferantenKatalog d = new DubletteLieferantenKatalog();
			d.fortgeschritten += delegate { };
			d.thexit += delegate { };
			// The chooser limits the search to the picked supplier.
			d.Append = " where LieferantID = 5";
			// Because Append limits the search to supplier 5, row 2 is never compared and only row
			// 3 joins row 1's group.
			d.Testen(90, new ArrayList { "aBestellnummer", "aBezeichnung1" });
			Basis.dublette gruppe = (Basis.dublette)Assert.Single(d.Dubletten);
			Assert.Equal(1, gruppe.id);
			Assert.Equal(new object[] { 3 }, gruppe.Dubletten.ToArray());
		}
	}
}
