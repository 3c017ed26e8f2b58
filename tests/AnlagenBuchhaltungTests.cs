/*
 * Tests the asset accounting module against a shared tenant database: depreciation plans, cost
 * changes, write-downs, categories, inventory numbers, settings, windows and prints. Most tests
 * first call Leer so that assets, parts, write-downs and categories start from one known state.
 * Gut then stores an asset and reloads it by ID, so each check works on what was saved rather than
 * on the object in memory. Window tests rebuild a form's constructor steps through reflection and
 * drive its private fields and buttons. Values are read back through Wert as text, so the
 * assertions compare strings such as "0" or "500.0000".
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using AnlagenBuchhaltung.AbZuschreibungen;
using AnlagenBuchhaltung.AbuEinrichtung;
using AnlagenBuchhaltung.AnlageTeile;
using AnlagenBuchhaltung.AnlagenGüter;
using AnlagenBuchhaltung.Abschreibungsplan;
using AnlagenBuchhaltung.Kategorien;
using AnlagenBuchhaltung.Berichte;
using Benutzerverwaltung;
using WindowsControlLibrary;
using Xunit;
using Kategorie = AnlagenBuchhaltung.Kategorien.Kategorie;

namespace Fenvito.Tests
{
	public class AnlagenBuchhaltungTests
	{
		/// <summary>
		/// Runs a query on the test user's connection and gives back its result as text; every
		/// database check below goes through it.
		/// </summary>
		private static string Wert(string sql)
		{
			return Datenbank.User.Datenbankverbindung.gettext(sql);
		}

		/// <summary>Empty asset tables and only the shipped root category (ID 1), numbered 3255.</summary>
		private static User Leer()
		{
			// All tests use the same user and tenant, so a test must not rely on rows from one
			// that ran before.
			User u = Datenbank.User;
			// Assets, parts and write-downs are deleted before the categories they point to.
			// Resetting the root to lft=1, rgt=2 gives AddChild a known nested-set start, and
			// number 3255 is the prefix that InventarNr_Bestimmen builds numbers from.
			Datenbank.Sql("DELETE FROM anlagegut; DELETE FROM anlageteile; DELETE FROM abzuschreibung; DELETE FROM anlagenkategorien WHERE KategorieID<>1;"
				+ "UPDATE anlagenkategorien SET KategorieNr=3255, aKategorieName='EDV', lft=1, rgt=2 WHERE KategorieID=1;", Datenbank.Tenant);
			return u;
		}

		/// <summary>
		/// The module's first setup, as its settings window makes it on a tenant without settings (the
		/// settings the class keeps for the process dropped first).
		/// </summary>
		internal static AbuParameter ErsteEinrichtung()
		{
			// The static field holds the settings loaded earlier in the process; clearing it makes
			// GetAbuParameter read, or first create, the tenant's row again.
			typeof(AbuParameter).GetField("staticParameter", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
			return AbuParameter.GetAbuParameter(Datenbank.User, true);
		}

		private static Anlagengut Gut(string nr, decimal ek, int jahre, DateTime kauf)
		{
			// Linear depreciation with no declining rate is the default for most plan tests.
			return Gut(nr, ek, jahre, kauf, AbschreibungsMethode.linear, 0);
		}

		private static Anlagengut Gut(string nr, decimal ek, int jahre, DateTime kauf, AbschreibungsMethode methode, decimal satzDegressiv)
		{
			Anlagengut g = new Anlagengut();
			g.AbschreibungsMethode = methode;
			g.AfaSatzDegressiv = satzDegressiv;
			// Every test asset goes into root category 1, which is why inventory numbers in these
			// tests start with 3255.
			g.Kategorie = new Kategorie(Datenbank.User, 1);
			g.InventarNr = nr;
			g.Bezeichnung = "Server";
			g.Einkaufspreis = ek;
			g.Nutzungsdauer = jahre;
			g.DateKaufdatum = new FenvitoDate(kauf);
			g.DateVerkaufsdatum = null;
			// Called before Save, so the stored row already carries the cost the plan is built
			// from.
			g.AnschaffungskostenBerechnen();
			g.Save();
			// Reloading by ID makes the plan and later checks see only what Save stored.
			return new Anlagengut(g.ID);
		}

		[Fact]
		public void AnlagegutLinearJährlicherPlan()
		{
			Leer();
			Anlagengut g = Gut("3255.10000", 12000m, 3, new DateTime(2020, 1, 1));

			// Yearly periods: 12000 over 3 years from January 2020 gives 4000 a year.
			AbschreibungsPeriode[] p = new AbschreibungsplanListe(g, PeriodenTyp.Jährlich).AbschreibungsPerioden;

			Assert.Equal(new[] { 2020, 2021, 2022 }, Array.ConvertAll(p, x => x.Jahr));
			Assert.Equal(new[] { 4000m, 4000m, 4000m }, Array.ConvertAll(p, x => x.Abschreibungsbetrag));
			// The book value falls by 4000 each year: 12000 minus 4000 is 8000, then 4000, then 0
			// at the end of 2022.
			Assert.Equal(new[] { 8000m, 4000m, 0m }, Array.ConvertAll(p, x => x.Buchwert));
		}

		[Fact]
		public void AnlagegutImAprilAnteiligeErsteUndLetzteAbschreibung()
		{
			Leer();
			// With a purchase on 1 April, 2020 holds 9 of 12 months.
			Anlagengut g = Gut("A-2", 12000m, 5, new DateTime(2020, 4, 1));

			AbschreibungsPeriode[] p = new AbschreibungsplanListe(g, PeriodenTyp.Jährlich).AbschreibungsPerioden;

			// 12000 / 5 = 2400 a year. The first year gets 2400 * 9/12 = 1800 and the four full
			// years 2400 each. The three months left over fall into a sixth year, 2025: 2400 *
			// 3/12 = 600, so the total is again 12000.
			Assert.Equal(new[] { 1800m, 2400m, 2400m, 2400m, 2400m, 600m }, Array.ConvertAll(p, x => x.Abschreibungsbetrag));
		}

		[Fact]
		public void ZugangErhöhtAnschaffungskostenImJahr()
		{
			Leer();
			Anlagengut g = Gut("A-3", 10000m, 5, new DateTime(2020, 1, 1));
			// A part attached to the asset; with AkVeränderung.Zugang it adds to the asset's
			// acquisition cost from its purchase date on.
			AnlageTeil t = new AnlageTeil(g);
			t.AkVeränderung = AkVeränderung.Zugang;
			t.Bezeichnung = "Speicher";
			t.Einkaufspreis = 1000m;
			t.DateKaufdatum = new FenvitoDate(new DateTime(2021, 1, 1));
			t.Save();

			// The asset is reloaded so the plan includes the part that was just saved.
			AbschreibungsPeriode[] p = new AbschreibungsplanListe(new Anlagengut(g.ID), PeriodenTyp.Jährlich).AbschreibungsPerioden;

			// p[0] is 2020, the purchase year, so p[1] is 2021, the year of the addition.
			Assert.Equal(2021, p[1].Jahr);
			Assert.Equal(1000m, p[1].Zugänge);
			// 10000 original cost plus 1000 from the addition.
			Assert.Equal(11000m, p[1].Anschaffungskosten);
		}

		/// <summary>A cost change just saved (the asset window keeps the object it saved) can be deleted.</summary>
		[Fact]
		public void GespeicherteVeränderungGleichLöschen()
		{
			Leer();
			Anlagengut g = Gut("A-6", 10000m, 5, new DateTime(2020, 1, 1));
			AnlageTeil t = new AnlageTeil(g);
			t.AkVeränderung = AkVeränderung.Zugang;
			t.Bezeichnung = "Netzteil";
			t.Einkaufspreis = 200m;
			t.DateKaufdatum = new FenvitoDate(new DateTime(2021, 1, 1));
			t.Save();

			// Delete is called on the same object that Save just stored, without loading it again.
			t.Delete();

			Assert.Equal("0", Wert("SELECT COUNT(*) FROM anlageteile WHERE AnlageTeileID=" + t.ID));
		}

		/// <summary>A cost change just saved (a new row's save takes no lock) reads as not being edited.</summary>
		[Fact]
		public void GespeicherteVeränderungNichtImEditiermodus()
		{
			Leer();
			Anlagengut g = Gut("A-10", 10000m, 5, new DateTime(2020, 1, 1));
			AnlageTeil t = new AnlageTeil(g);
			t.AkVeränderung = AkVeränderung.Zugang;
			t.Bezeichnung = "Lüfter";
			t.Einkaufspreis = 50m;
			t.DateKaufdatum = new FenvitoDate(new DateTime(2021, 1, 1));
			t.Save();

			// A new row's save takes no lock, so the object reads as not being edited.
			Assert.False(t.Editiermodus);
		}

		[Fact]
		public void TeilabgangMindertZusatzkostenUmNettokosten()
		{
			Leer();
			Anlagengut g = Gut("A-4", 10000m, 5, new DateTime(2020, 1, 1));
			AnlageTeil t = new AnlageTeil(g);
			// A partial disposal takes its net cost away from the asset.
			t.AkVeränderung = AkVeränderung.Teilabgang;
			t.Bezeichnung = "Laufwerk";
			t.Einkaufspreis = 100m;
			t.Anschaffungsnebenkosten = 10m;
			t.Preisnachlass = 5m;
			t.DateKaufdatum = new FenvitoDate(new DateTime(2021, 1, 1));
			t.Save();

			// Net cost is 100 price + 10 incidental costs - 5 discount = 105; as a disposal it
			// counts as -105.
			Assert.Equal(-105m, new Anlagengut(g.ID).ZusatzkostenBerechnen());
		}

		[Fact]
		public void VerkaufBeendetPlanImVerkaufsjahr()
		{
			Leer();
			Anlagengut g = Gut("A-5", 12000m, 3, new DateTime(2020, 1, 1));
			AbZuschreibung v = new AbZuschreibung(g);
			// A sale dated mid-2021 ends a plan that would otherwise run into 2022.
			v.AbZuschrArt = AbZuschreibungsArt.Verkauf;
			v.dateAbZuschr = new FenvitoDate(new DateTime(2021, 6, 15));
			v.Save();

			AbschreibungsPeriode[] p = new AbschreibungsplanListe(new Anlagengut(g.ID), PeriodenTyp.Jährlich).AbschreibungsPerioden;

			// The last period is the year of sale, not the last year of the three-year useful
			// life.
			Assert.Equal(2021, p[p.Length - 1].Jahr);
		}

		/// <summary>A write-down just saved (the asset window keeps the object it saved) can be deleted.</summary>
		[Fact]
		public void GespeicherteAbschreibungGleichLöschen()
		{
			Leer();
			Anlagengut g = Gut("A-11", 12000m, 3, new DateTime(2020, 1, 1));
			AbZuschreibung v = new AbZuschreibung(g);
			// An unscheduled write-down of 500, stored and then deleted straight away.
			v.AbZuschrArt = AbZuschreibungsArt.Außerplanmäßig;
			v.AbZuschrBetrag = 500m;
			v.dateAbZuschr = new FenvitoDate(new DateTime(2021, 6, 30));
			v.Save();

			v.Delete();

			Assert.Equal("0", Wert("SELECT COUNT(*) FROM abzuschreibung WHERE AbZuschreibungID=" + v.ID));
		}

		/// <summary>
		/// The asset window's write-down dialog (AbZuschreibungForm, as the window's write-down list
		/// opens it for a new one): an amount typed as "abc" is refused by OK, its field shows the note
		/// and nothing is stored; typed as 500, OK stores the write-down.
		/// </summary>
		[Fact]
		public void AbschreibungImDialogEingeben()
		{
			Leer();
			Anlagengut g = Gut("A-8", 12000m, 3, new DateTime(2020, 1, 1));
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			// The dialog is built as the write-down list builds it for a new entry: for this
			// asset, with an empty write-down.
			using (AnlagenBuchhaltung.AbZuschreibungForm dlg = new AnlagenBuchhaltung.AbZuschreibungForm(g, new AbZuschreibung(g)))
			{
				Func<string, System.Windows.Forms.Control> feld = name => (System.Windows.Forms.Control)dlg.GetType().GetField(name, alle).GetValue(dlg);
				// buOK is declared on the base dialog type, so the field is looked up there and
				// not on the dialog's own type.
				System.Windows.Forms.Button ok = (System.Windows.Forms.Button)typeof(AnlagenBuchhaltung.AnlagenEingabeDialog).GetField("buOK", alle).GetValue(dlg);
				// The dialog has to be shown before the button clicks and field checks that
				// follow.
				dlg.Show();
				((FenvitoDatePicker)feld("dateDatum")).FenvitoValue = new FenvitoDate(new DateTime(2021, 6, 30));
				feld("tbBetrag").Text = "abc";
				ok.PerformClick();
				// DialogResult None means OK refused the input and the dialog stays open.
				Assert.Equal(System.Windows.Forms.DialogResult.None, dlg.DialogResult);
				// The text box keeps its ErrorProvider in a private field named error; the note is
				// read from it for the amount field.
				Assert.Equal("Bitte geben Sie eine gültige Zahl ein.", ((System.Windows.Forms.ErrorProvider)typeof(FenvitoTextBox).GetField("error", alle).GetValue(feld("tbBetrag"))).GetError(feld("tbBetrag")));
				// The refused input has not stored anything.
				Assert.Equal("0", Wert("SELECT COUNT(*) FROM abzuschreibung"));
				feld("tbBetrag").Text = "500";
				ok.PerformClick();
				Assert.Equal(System.Windows.Forms.DialogResult.OK, dlg.DialogResult);
			}
			// CONCAT shows the stored decimal with four decimal places, hence "500.0000". This is
			// checked after the dialog is disposed.
			Assert.Equal("500.0000", Wert("SELECT CONCAT(fpBetrag) FROM abzuschreibung WHERE AnlagegutID=" + g.ID));
		}

		/// <summary>
		/// The asset window (licensed) made as its constructor makes it, shown, with the given asset
		/// picked in its list (0: none).
		/// </summary>
		internal static AnlagenBuchhaltung.AnlagenGutForm AnlagenFenster(int id)
		{
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			Type t = typeof(AnlagenBuchhaltung.AnlagenGutForm);
			// The window is made without its usual constructor work; the steps below redo that
			// work one by one through reflection.
			AnlagenBuchhaltung.AnlagenGutForm f = PPSRessourcenTests.Fenster<AnlagenBuchhaltung.AnlagenGutForm>();
			t.GetMethod("InitializeComponent", alle).Invoke(f, null);
			SuchPanel suche = (SuchPanel)t.GetField("ucSuchPanel", alle).GetValue(f);
			System.Windows.Forms.TabControl tc = (System.Windows.Forms.TabControl)t.GetField("tcFormular", alle).GetValue(f);
			// The base setup is given the window's search panel and its tab control. The overload
			// is picked by its parameter types.
			t.GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(System.Windows.Forms.TabControl), typeof(bool) }, null).Invoke(f, new object[] { suche, tc, false });
			foreach (string knopf in new[] { "buOK", "buAbbrechen" })
				((System.Windows.Forms.Control)typeof(FenvitoBaseForm).GetField(knopf, alle).GetValue(f)).Visible = false;
			foreach (System.Windows.Forms.TabPage tp in tc.TabPages)
			{
				// Each tab gets change handlers and is made read-only, as when the window opens
				// with nothing being edited.
				f.ChangedHandlerInstallieren(tp);
				typeof(FenvitoBaseForm).GetMethod("SetEditable", alle).Invoke(f, new object[] { tp, false });
			}
			// The search fills the list before UpdateButtons runs, so the buttons match a window
			// that has rows.
			suche.SucheBeginnen();
			t.GetMethod("UpdateButtons", alle).Invoke(f, null);
			f.Show();
			// Only the row whose Tag equals the asset ID stays selected.
			foreach (System.Windows.Forms.ListViewItem i in suche.ActiveListView.Items)
				i.Selected = (int)i.Tag == id;
			return f;
		}

		/// <summary>
		/// The asset window: a saved asset picked in its list, Bearbeiten, its name changed, Speichern:
		/// the asset is stored with the new name.
		/// </summary>
		[Fact]
		public void AnlagegutImFensterBearbeiten()
		{
			Leer();
			Anlagengut g = Gut("A-9", 12000m, 3, new DateTime(2020, 1, 1));
			// Fresh settings are created before the window opens.
			ErsteEinrichtung();
			using (AnlagenBuchhaltung.AnlagenGutForm f = AnlagenFenster(g.ID))
			{
				// Bearbeiten makes the fields editable before the name is changed.
				PPSRessourcenTests.Klicken(f, "buBearbeiten");
				((System.Windows.Forms.Control)typeof(AnlagenBuchhaltung.AnlagenGutForm).GetField("tbBezeichnung", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(f)).Text = "Drucker";
				// Hinweis returning null means saving showed no message.
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Klicken(f, "buSpeichern")));
			}
			Assert.Equal("Drucker", Wert("SELECT aBezeichnung FROM anlagegut WHERE AnlagegutID=" + g.ID));
		}

		/// <summary>
		/// The asset window: Neu, the asset's user type, category, name and useful life entered, a
		/// write-down entered in its list (date and 500, OK) before the first Speichern is not stored
		/// yet; Speichern stores it with the asset's ID.
		/// </summary>
		[Fact]
		public void AbschreibungEinesNeuenAnlageguts()
		{
			Leer();
			ErsteEinrichtung();
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			// 0 picks no row, so the window starts with no asset loaded.
			using (AnlagenBuchhaltung.AnlagenGutForm f = AnlagenFenster(0))
			{
				Func<string, object> feld = name => typeof(AnlagenBuchhaltung.AnlagenGutForm).GetField(name, alle).GetValue(f);
				// Neu clears the form for a new asset. The user type, category, name and useful
				// life below are filled in before saving.
				PPSRessourcenTests.Klicken(f, "buNeu");
				((System.Windows.Forms.ComboBox)feld("cobNutzer")).SelectedItem = NutzerTyp.Benutzer;
				((EditableComboBox)feld("cobKategorie")).SetSelectedValueDBKey(1);
				((System.Windows.Forms.Control)feld("tbBezeichnung")).Text = "Server";
				((System.Windows.Forms.Control)feld("tbNutzungsd")).Text = "3";
				// MitAntwort fills in the write-down dialog that the list's Neu menu item opens: a
				// date and 500, then OK.
				Assert.Null(FenvitoTests.Hinweis(() => FenvitoTests.MitAntwort(d => d is AnlagenBuchhaltung.AbZuschreibungForm, d =>
				{
					((FenvitoDatePicker)typeof(AnlagenBuchhaltung.AbZuschreibungForm).GetField("dateDatum", alle).GetValue(d)).FenvitoValue = new FenvitoDate(new DateTime(2021, 6, 30));
					((System.Windows.Forms.Control)typeof(AnlagenBuchhaltung.AbZuschreibungForm).GetField("tbBetrag", alle).GetValue(d)).Text = "500";
					((System.Windows.Forms.Button)typeof(AnlagenBuchhaltung.AnlagenEingabeDialog).GetField("buOK", alle).GetValue(d)).PerformClick();
				}, () => ((EditableListView)feld("lvAbZuschreibung")).MiNeu.PerformClick())));
				// Before the asset's first save the write-down exists only in the window, not in
				// the database.
				Assert.Equal("0", Wert("SELECT COUNT(*) FROM abzuschreibung"));
				// Speichern stores the asset first and then the pending write-down with the new
				// asset ID.
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Klicken(f, "buSpeichern")));
			}
			// The two strings match only when there is exactly one write-down and it points to the
			// single asset. A write-down without an asset would show "NULL", and a second one
			// would add another entry to the list.
			Assert.Equal(Wert("SELECT CONCAT(AnlagegutID, '|500.0000') FROM anlagegut"), Wert("SELECT GROUP_CONCAT(IFNULL(AnlagegutID, 'NULL'), '|', fpBetrag) FROM abzuschreibung"));
		}

		/// <summary>
		/// The asset categories window (licensed; made as the tests make licensed windows, then its
		/// constructor's steps), shown: the category Maschinen (below the root, as its Neu adds one)
		/// picked in its tree, Bearbeiten, the accounts 440 and 4830 typed into its account pickers,
		/// Speichern: the category stores both accounts. The asset window, Neu and the category picked,
		/// shows them.
		/// </summary>
		[Fact]
		public void KategorieKontenImFenster()
		{
			Leer();
			// The ledger accounts are inserted next with fixed IDs 20 and 21, for numbers 440 and
			// 4830.
			User u = BuchungModulTests.Einrichten();
			Datenbank.Sql("INSERT INTO sachkonto (SachKontoID,Nummer,SKRNummer,aBezeichnung,eFunktion,KontoKlasse) VALUES"
				+ " (20,440,3,'Maschinen',0,0),(21,4830,3,'Abschreibungen auf Sachanlagen',0,4);", Datenbank.Tenant);
			// Maschinen is added below the root, as the window's Neu adds a category.
			Kategorie maschinen = new Kategorie(u, 1).AddChild("Maschinen");
			ErsteEinrichtung();
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			Type t = typeof(KategorienForm);
			using (KategorienForm f = PPSRessourcenTests.Fenster<KategorienForm>())
			{
				Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
				t.GetMethod("InitializeComponent", alle).Invoke(f, null);
				KategorieSuchPanel panel = (KategorieSuchPanel)feld("kategorieSuchPanel1");
				// The categories window's base setup gets its category search panel and its tab
				// control, then its own Init.
				typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(System.Windows.Forms.TabControl), typeof(bool) }, null).Invoke(f, new[] { panel, feld("tcKategorien"), false });
				t.GetMethod("Init", alle).Invoke(f, new object[] { false });
				((EditableListView)feld("lvAnlagegut")).Empty();
				// The panel needs its user before Init and the search that fills the tree.
				panel.User = u;
				panel.Init();
				panel.SucheBeginnen();
				System.Windows.Forms.TreeView baum = panel.treeKategorien;
				// Both tree handlers are attached by hand because the constructor that would
				// attach them did not run.
				baum.AfterSelect += (System.Windows.Forms.TreeViewEventHandler)Delegate.CreateDelegate(typeof(System.Windows.Forms.TreeViewEventHandler), f, t.GetMethod("treeKategorien_AfterSelect", alle));
				baum.BeforeSelect += (System.Windows.Forms.TreeViewCancelEventHandler)Delegate.CreateDelegate(typeof(System.Windows.Forms.TreeViewCancelEventHandler), f, t.GetMethod("treeKategorien_BeforeSelect", alle));
				t.GetMethod("Editiermodus", alle).Invoke(f, new object[] { false });
				f.Show();
				// The root has no node of its own, so Maschinen is among the top-level nodes and
				// is found by its Tag.
				baum.SelectedNode = baum.Nodes.Cast<System.Windows.Forms.TreeNode>().Single(n => (int)n.Tag == maschinen.ID);
				PPSRessourcenTests.Klicken(f, "buBearbeiten");
				foreach (string[] konto in new[] { new[] { "ucAnlagekonto", "440" }, new[] { "ucAbschreibungskonto", "4830" } })
					FenvitoTests.Eintippen((System.Windows.Forms.Control)typeof(BasePicker).GetField("tbNummer", alle).GetValue(feld(konto[0])), konto[1], System.Windows.Forms.DialogResult.None);
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Klicken(f, "buSpeichern")));
			}
			// Stored as account IDs: 440 is row 20 and 4830 is row 21.
			Assert.Equal("20|21", Wert("SELECT CONCAT(IFNULL(AnlageKontoID,'NULL'),'|',IFNULL(AbschrKontoID,'NULL')) FROM anlagenkategorien WHERE KategorieID=" + maschinen.ID));
			using (AnlagenBuchhaltung.AnlagenGutForm f = AnlagenFenster(0))
			{
				Func<string, object> feld = name => typeof(AnlagenBuchhaltung.AnlagenGutForm).GetField(name, alle).GetValue(f);
				PPSRessourcenTests.Klicken(f, "buNeu");
				((EditableComboBox)feld("cobKategorie")).SetSelectedValueDBKey(maschinen.ID);
				BasePicker anlagekonto = (BasePicker)feld("ucAnlagenkonto");
				// The asset account shows its number and name, and the depreciation account shows
				// its number.
				Assert.Equal("440|Maschinen|4830", anlagekonto.Nummer + "|" + anlagekonto.Bezeichnung + "|" + ((BasePicker)feld("ucAbschreibungskonto")).Nummer);
			}
		}

		[Fact]
		public void KategorieUnterkategorieImNestedSet()
		{
			Leer();
			Kategorie root = new Kategorie(Datenbank.User, 1);

			Kategorie kind = root.AddChild("Notebooks");

			// With the root at 1..2, its first child gets lft=2, rgt=3.
			Assert.Equal("2 3", Wert("SELECT CONCAT(lft,' ',rgt) FROM anlagenkategorien WHERE KategorieID=" + kind.ID));
			// The root's right bound moves from 2 to 4 to enclose the new child.
			Assert.Equal("4", Wert("SELECT rgt FROM anlagenkategorien WHERE KategorieID=1"));
		}

		/// <summary>A new tenant's category tree (the schema's root, ID 1) shows a category added under the root.</summary>
		[Fact]
		public void KategorieBaumEinesNeuenMandanten()
		{
			// The categories are rebuilt from the tenant schema script, which recreates root ID 1
			// as on a new tenant.
			Datenbank.Sql("DELETE FROM anlagegut; DELETE FROM anlagenkategorien;" + Datenbank.SqlFile("tenant/001_AnlagenBuchhaltung.sql"), Datenbank.Tenant);
			new Kategorie(Datenbank.User, 1).AddChild("Drucker");
			using (KategorieTreeView baum = new KategorieTreeView())
			{
				baum.User = Datenbank.User;
				baum.Init();
				// Exactly one node: the root itself is not shown in the tree, only the category
				// added below it.
				Assert.Equal("Drucker", Assert.Single(baum.Nodes.Cast<System.Windows.Forms.TreeNode>()).Text);
			}
		}

		/// <summary>A category that an asset uses is refused by the database and stays.</summary>
		[Fact]
		public void KategorieInGebrauchWirdNichtGelöscht()
		{
			Leer();
			Kategorie k = new Kategorie(Datenbank.User, 1).AddChild("Drucker");
			Anlagengut g = Gut("A-7", 500m, 3, new DateTime(2020, 1, 1));
			// The asset is moved into the new category directly in SQL.
			Datenbank.Sql("UPDATE anlagegut SET KategorieID=" + k.ID + " WHERE AnlagegutID=" + g.ID + ";", Datenbank.Tenant);

			// The category is loaded again by ID before Delete is called.
			ApplicationException e = Assert.Throws<ApplicationException>(() => new Kategorie(Datenbank.User, k.ID).Delete());
			Assert.Equal("Die Kategorie kann nicht gelöscht werden da sie bereits verwendet wird.", e.Message);
			// The refused delete leaves the row in place.
			Assert.Equal("1", Wert("SELECT COUNT(*) FROM anlagenkategorien WHERE KategorieID=" + k.ID));
		}

		/// <summary>
		/// Deleting, in the tree (its question answered OK), a category whose sub-category an asset
		/// uses is refused with its message; parent and sub-category stay, in the database and the tree.
		/// </summary>
		[Fact]
		public void KategorieMitVerwendeterUnterkategorieBleibtImBaum()
		{
			Leer();
			Kategorie drucker = new Kategorie(Datenbank.User, 1).AddChild("Drucker");
			Kategorie laser = new Kategorie(Datenbank.User, drucker.ID).AddChild("Laser");
			Anlagengut g = Gut("A-8", 500m, 3, new DateTime(2020, 1, 1));
			// Only the sub-category Laser is in use, but that is enough to block deleting its
			// parent Drucker.
			Datenbank.Sql("UPDATE anlagegut SET KategorieID=" + laser.ID + " WHERE AnlagegutID=" + g.ID + ";", Datenbank.Tenant);
			using (KategorieTreeView baum = new KategorieTreeView())
			{
				// the window's user: Kategorie works on User.Current's connection
				baum.User = User.Current;
				baum.Init();
				baum.SelectedNode = baum.Nodes[0];
				string meldung = null;
				// Every message box is answered as it opens. The confirmation titled "Kategorie
				// löschen" gets OK; any other box is taken to be the error, and its title and text
				// are recorded before it is closed.
				FenvitoTests.MitAntwort(f => f.GetType().Name == "MessageBoxForm", f =>
				{
					if (f.Text == "Kategorie löschen")
						f.DialogResult = System.Windows.Forms.DialogResult.OK;
					else
					{
						meldung = f.Text + "|" + f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(f);
						f.Close();
					}
				}, baum.DeleteSelected);

				Assert.Equal("Fehler beim Löschen|Die Kategorie kann nicht gelöscht werden da sie bereits verwendet wird.", meldung);
				// The tree still shows Drucker with Laser as its only child.
				Assert.Equal("Drucker/Laser", baum.Nodes[0].Text + "/" + Assert.Single(baum.Nodes[0].Nodes.Cast<System.Windows.Forms.TreeNode>()).Text);
			}
			// Both rows are still in the database.
			Assert.Equal("2", Wert("SELECT COUNT(*) FROM anlagenkategorien WHERE KategorieID IN (" + drucker.ID + "," + laser.ID + ")"));
		}

		/// <summary>
		/// Categories window, Neu on a third-level category: the depth error is shown, and the
		/// refused fourth level is neither stored nor put in the tree.
		/// </summary>
		[Fact]
		public void VierteKategorieEbeneWirdNichtGespeichert()
		{
			Leer();
			Kategorie a = new Kategorie(Datenbank.User, 1).AddChild("A");
			Kategorie b = new Kategorie(Datenbank.User, a.ID).AddChild("B");
			Kategorie c = new Kategorie(Datenbank.User, b.ID).AddChild("C");
			using (KategorieTreeView baum = new KategorieTreeView())
			{
				baum.User = User.Current;
				baum.Init();
				// The node for C, which is three levels down.
				baum.SelectedNode = baum.Nodes[0].Nodes[0].Nodes[0];
				string meldung = null;
				FenvitoTests.MitAntwort(f => f.GetType().Name == "MessageBoxForm", f => { meldung = (string)f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(f); f.Close(); },
					() => baum.InsertNode("Neue Kategorie", c.ID));
				Assert.Equal("Kategorien dürfen nicht mehr als 3 Ebenen tief geschachtelt werden.", meldung);
				Assert.Empty(baum.Nodes[0].Nodes[0].Nodes[0].Nodes);
			}
			// Four rows stay: the root plus A, B and C.
			Assert.Equal("4", Wert("SELECT COUNT(*) FROM anlagenkategorien"));
		}

		/// <summary>
		/// A deleted category leaves its edit lock (Delete's remarks): the next new category, which
		/// takes the freed ID, is not held locked by the user who deleted the old one.
		/// </summary>
		[Fact]
		public void GelöschteKategorieGibtIhreSperreFrei()
		{
			Leer();
			// Locks left by earlier runs are removed so the check below sees only what this test
			// does.
			Datenbank.Sql("DELETE FROM datensatzsperre WHERE aTabelle='anlagenkategorien';", Datenbank.Tenant);
			Kategorie alt = new Kategorie(Datenbank.User, 1).AddChild("Scanner");
			new Kategorie(Datenbank.User, alt.ID).Delete();

			Kategorie neu = new Kategorie(Datenbank.User, 1).AddChild("Kopierer");

			// The new category reuses the deleted one's ID, so any lock left on that ID would
			// apply to it.
			Assert.Equal(alt.ID, neu.ID);
			Assert.False(neu.Editiermodus);
		}

		[Fact]
		public void InventarNummerZähltJeKategorieHoch()
		{
			Leer();
			Kategorie k = new Kategorie(Datenbank.User, 1);
			// The first number in category 3255 is 3255.10000.
			Assert.Equal("3255.10000", new Anlagengut().InventarNr_Bestimmen(k));
			Gut("3255.10000", 500m, 3, new DateTime(2020, 1, 1));

			// Once an asset uses that number, the next one goes up by one.
			Assert.Equal("3255.10001", new Anlagengut().InventarNr_Bestimmen(k));
		}

		[Fact]
		public void AbuParameterErsteEinrichtungUndGwgGrenze()
		{
			// With no settings row, the first setup has to create one.
			Datenbank.Sql("DELETE FROM abuparameter;", Datenbank.Tenant);
			AbuParameter p = ErsteEinrichtung();
			Assert.Equal("1", Wert("SELECT COUNT(*) FROM abuparameter"));

			p.BetragGwG = 410m;
			p.Save();

			Assert.Equal(410m, Convert.ToDecimal(Wert("SELECT fpBetragGwg FROM abuparameter")));
		}

		[Fact]
		public void DegressivImAprilNeunZwölftelDesSatzes()
		{
			Leer();
			// Declining balance at 25% from 1 April 2010.
			Anlagengut g = Gut("D-1", 10000m, 10, new DateTime(2010, 4, 1), AbschreibungsMethode.degressiv, 25m);

			AbschreibungsPeriode[] p = new AbschreibungsplanListe(g, PeriodenTyp.Jährlich).AbschreibungsPerioden;

			// 10000 * 25% = 2500 for a full year; 9/12 of that for April to December gives 1875.
			Assert.Equal(1875m, p[0].Abschreibungsbetrag);
		}

		[Fact]
		public void GwgPoolFünfGleicheJahresbeträge()
		{
			Leer();
			Anlagengut g = Gut("P-1", 1000m, 5, new DateTime(2010, 1, 1), AbschreibungsMethode.AbschreibungGWGseit2008, 0);

			AbschreibungsPeriode[] p = new AbschreibungsplanListe(g, PeriodenTyp.Jährlich).AbschreibungsPerioden;

			// 1000 spread evenly over 5 years gives 200 a year, with no share taken off for part
			// years.
			Assert.Equal(new[] { 200m, 200m, 200m, 200m, 200m }, Array.ConvertAll(p, x => x.Abschreibungsbetrag));
		}

		[Fact]
		public void AnlagegutPickerFindetInventarnummer()
		{
			Leer();
			Anlagengut g = Gut("PC-9", 900m, 3, new DateTime(2020, 1, 1));
			using (AnlagengutPicker p = new AnlagengutPicker())
			{
				// Setting the number makes the picker look up the asset.
				p.AnlagengutNummer = "PC-9";

				Assert.Equal(g.ID, p.Anlagengut.ID);
				// Every test asset is named "Server" by Gut.
				Assert.Equal("Server", p.Bezeichnung);
			}
		}

		/// <summary>The prints build their data and end at the report kernel's host check.</summary>
		private static void EndetAmKernel(Action druck)
		{
			Exception e = Record.Exception(druck);
			// IsType checks the exact type, so no exception at all, or any other exception, fails
			// the test.
			Assert.IsType<TypeInitializationException>(e);
		}

		[Fact]
		public void AnlagespiegelEndetAmKernel()
		{
			Leer();
			Gut("S-1", 12000m, 3, new DateTime(2020, 1, 1));
			// Both prints of the dialog, the asset overview and the yearly schedule, are run
			// against the same range, 2020 to 2021.
			EndetAmKernel(() => AnlagespiegelDruck.Anlagespiegel(new DateTime(2020, 1, 1), new DateTime(2021, 12, 31),
				"SELECT 1 FROM anlagegut a LEFT JOIN anlagenkategorien k ON a.KategorieID=k.KategorieID LEFT JOIN sachkonto sk ON k.AnlageKontoID=sk.SachkontoID"));
			// the dialog's other choice, the yearly schedule
			EndetAmKernel(() => AnlagespiegelDruck.AnlageJahresSpiegel(new DateTime(2020, 1, 1), new DateTime(2021, 12, 31), "", false));
		}

		[Fact]
		public void AbschreibungsplanDruckEndetAmKernel()
		{
			Leer();
			Anlagengut g = Gut("S-2", 12000m, 3, new DateTime(2020, 1, 1));
			EndetAmKernel(() => AnlagespiegelDruck.Abschreibungsplan(g, false));
		}

		[Fact]
		public void ZugängeDruckEndetAmKernel()
		{
			Leer();
			Gut("S-3", 12000m, 3, new DateTime(2020, 1, 1));
			EndetAmKernel(() => ZugängeDruck.Zugänge(new DateTime(2020, 1, 1), new DateTime(2020, 12, 31), "", true));
		}

		[Fact]
		public void VerschrottungslisteEndetAmKernel()
		{
			Leer();
			Anlagengut g = Gut("S-4", 12000m, 3, new DateTime(2020, 1, 1));
			AbZuschreibung v = new AbZuschreibung(g);
			v.AbZuschrArt = AbZuschreibungsArt.Verschrottung;
			v.dateAbZuschr = new FenvitoDate(new DateTime(2021, 3, 10));
			// A scrapping dated in 2021 gives the list something to print.
			v.Save();
			// The dialog offers the first purchase date until today and prints on OK.
			using (VerschrottungslisteDruckDialog d = new VerschrottungslisteDruckDialog())
			{
				d.Show();
				// The dialog's accept button is clicked through IButtonControl.
				EndetAmKernel(() => ((System.Windows.Forms.IButtonControl)d.AcceptButton).PerformClick());
			}
		}

		[Fact]
		public void VerschrottungsprotokollEndetAmKernel()
		{
			Leer();
			// Rows 31 are deleted before being inserted so the test can run again. The asset gets
			// this location and workplace for its protocol.
			Datenbank.Sql("DELETE FROM bereiche WHERE BereicheID=31; DELETE FROM arbeitsplaetze WHERE ArbeitsplatzID=31;"
				+ "INSERT INTO bereiche (BereicheID,aBez,lft,rgt,root) VALUES (31,'Werk 1',1,2,31);"
				+ "INSERT INTO arbeitsplaetze (ArbeitsplatzID,Nummer,aBezeichnung,BereicheID) VALUES (31,'31','Leitstand',31);", Datenbank.Tenant);
			Anlagengut g = Gut("S-5", 12000m, 3, new DateTime(2020, 1, 1));
			g.StandortID = 31;
			g.ArbeitsplatzID = 31;
			g.Save();
			AbZuschreibung v = new AbZuschreibung(g);
			v.AbZuschrArt = AbZuschreibungsArt.Verschrottung;
			v.dateAbZuschr = new FenvitoDate(new DateTime(2021, 3, 10));
			v.Save();
			// The dialog offers the scrapped assets by name and prints the chosen one's protocol on OK.
			using (VerschrottungsprotokollDruckDialog d = new VerschrottungsprotokollDruckDialog())
			{
				d.Show();
				// The one scrapped asset is already chosen in the combo box.
				Assert.Equal("Server", d.Controls["cobAnlagegut"].Text);
				EndetAmKernel(() => ((System.Windows.Forms.Button)d.Controls["buOK"]).PerformClick());
			}
		}

		[Fact]
		public void AnlagenlisteDerSucheEndetAmKernel()
		{
			Leer();
			Gut("L-1", 500m, 3, new DateTime(2020, 1, 1));
			using (AnlagenBuchhaltung.AnlagenGutSuchPanel suche = new AnlagenBuchhaltung.AnlagenGutSuchPanel())
			{
				suche.User = Datenbank.User;
				suche.SucheBeginnen();
				// The search finds the single asset saved above.
				Assert.Single(suche.AnlageGutListView.Items);
				// Building the print dialog from the search's query already ends at the report
				// kernel.
				EndetAmKernel(() => new AnlageGutDruckDialog(suche.Query));
			}
		}

		[Fact]
		public void GebäudeAfaMitStufenSpeichern()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM sondergebaeudeafa; DELETE FROM gebaeudeafastufe;", Datenbank.Tenant);
			SonderGebäudeAfa g = new SonderGebäudeAfa();
			g.AfaArt = "§ 7 Abs. 5 EStG";
			g.SonderAfa = false;
			g.Save();
			// One stage: 5% for 8 years.
			GebäudeAfaStufe st = new GebäudeAfaStufe(g);
			st.Nr = 1;
			st.AfaProzent = 5m;
			st.Dauer = 8;
			st.Save();

			System.Collections.IList gebäude = SonderGebäudeAfa.GetGebäudeAfaListe(u);
			Assert.Single(gebäude);
			Assert.Equal("§ 7 Abs. 5 EStG", ((SonderGebäudeAfa)gebäude[0]).AfaArt);
			Assert.Equal(1, ((SonderGebäudeAfa)gebäude[0]).GetStufenAnzahl());
			// The only type saved has SonderAfa set to false, and the special list is empty.
			Assert.Empty(SonderGebäudeAfa.GetSonderAfaListe(u));
		}

		[Fact]
		public void AnlagegutOhneKategorieWirdNichtGespeichert()
		{
			Leer();
			Anlagengut g = new Anlagengut();
			g.InventarNr = "X-1";
			g.Nutzungsdauer = 3;

			// Save refuses an asset without a category and stores nothing.
			Assert.Throws<FenvitoIllegalOperationException>(() => g.Save());
			Assert.Equal("0", Wert("SELECT COUNT(*) FROM anlagegut"));
		}

		[Fact]
		public void InventarnummerDoppeltWirdAbgewiesen()
		{
			Leer();
			Gut("D-7", 500m, 3, new DateTime(2020, 1, 1));

			// The second asset with the same number is refused while it is being saved.
			FenvitoDuplicateEntryException e = Assert.Throws<FenvitoDuplicateEntryException>(() => Gut("D-7", 700m, 3, new DateTime(2020, 1, 1)));
			Assert.Equal("Es existiert bereits ein Anlagegut mit dieser Nummer", e.Message);
		}
	}
}
