/*
 * Tests for the master data: salutations, contacts, countries with their states, places and raw
 * material prices. Most tests save an entity with its own Save, load it again by ID and compare
 * fields, or check that Save throws FenvitoIllegalOperationException with a given message. The
 * window tests build a licensed form through reflection: they call its InitializeComponent (or
 * MaskeAufbauen), InitFenvitoBaseClass and event wiring in that order, show it, then click buttons
 * and answer the save question through FenvitoTests helpers. NeuesLand and Kontaktfenster give
 * them a saved country and a contacts window already in Neu mode.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AnredeModul;
using Benutzerverwaltung;
using Stammdaten.Kontaktadressen;
using Stammdaten.Länder;
using Stammdaten.Orte;
using Stammdaten.Rohstoffpreise;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using Xunit;

namespace Fenvito.Tests
{
	public class StammdatenTests
	{
		/// <summary>
		/// Read from Datenbank.User on every access, so it always uses the connection of the
		/// current test user.
		/// </summary>
		private static DB_Connection Db { get { return Datenbank.User.Datenbankverbindung; } }

		/// <summary>
		/// Saves a country with language 17 and currency 1, so it passes the currency check in
		/// LandOhneWährungWirdAbgelehnt. The short sign is the first letter of the name, so an
		/// empty name makes Substring throw. The country is saved before it is returned, so its ID
		/// can be used for states and places.
		/// </summary>
		private static Land NeuesLand(string name)
		{
			Land land = new Land { SpracheID = 17, WährungID = 1, Ländername = name, KurzZeichen = name.Substring(0, 1) };
			land.Save();
			return land;
		}

		/// <summary>
		/// The name set through Bezeichnung is read back as AllgemeineAnrede, and Weiblich is read
		/// back as IntGeschlecht 1.
		/// </summary>
		[Fact]
		public void AnredeSpeichernUndLaden()
		{
			User u = Datenbank.User;
			Anrede a = new Anrede(u);
			a.Bezeichnung = "Frau";
			a.Geschlecht = Anrede.Geschlechter.Weiblich;
			a.Briefanrede = "Sehr geehrte Frau";
			a.Save();

			Anrede geladen = new Anrede(u, a.ID);
			Assert.Equal("Frau", geladen.AllgemeineAnrede);
			Assert.Equal(1, geladen.IntGeschlecht);
			Assert.Equal("Sehr geehrte Frau", geladen.Briefanrede);
			Assert.False(a.IsNew);
		}

		/// <summary>
		/// The query runs before any Save, which shows that the constructor already inserts the
		/// row. Reject has to delete it again and set Deleted.
		/// </summary>
		[Fact]
		public void NeueAnredeVerwerfenLöschtDieZeile()
		{
			User u = Datenbank.User;
			Anrede a = new Anrede(u);
			Assert.NotNull(Db.gettext("SELECT AnredeID FROM Anrede WHERE AnredeID=" + a.ID));
			a.Reject();
			Assert.Null(Db.gettext("SELECT AnredeID FROM Anrede WHERE AnredeID=" + a.ID));
			Assert.True(a.Deleted);
		}

		/// <summary>
		/// The salutations window (licensed, made as its constructor makes it), shown: a salutation
		/// picked, Bearbeiten, its letter salutation changed, another row picked and the save
		/// question answered Yes: the change is stored and the picked salutation shown.
		/// </summary>
		[Fact]
		public void AnredeÄndernUndAndereWählen()
		{
			User u = Datenbank.User;
			// Private instance members of the form are reached by reflection with these flags.
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			// Both salutations are saved first, so they are rows in the list the window will show.
			Anrede[] anreden = { new Anrede(u) { Bezeichnung = "Frau Dr." }, new Anrede(u) { Bezeichnung = "Herr Dr." } };
			foreach (Anrede a in anreden)
				a.Save();
			Type t = typeof(AnredeFormular);
			using (AnredeFormular f = PPSRessourcenTests.Fenster<AnredeFormular>())
			{
				Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
				// Creates the controls. The feld lookups below would return null before this call.
				t.GetMethod("InitializeComponent", alle).Invoke(f, null);
				((ComboBox)feld("cbGeschlecht")).Items.AddRange(Enum.GetNames(typeof(Anrede.Geschlechter)));
				AnredeSuchPanel suche = (AnredeSuchPanel)feld("ucSuchPanel");
				// The trailing true is passed as the InitFenvitoBaseClass bool; the places and
				// contacts windows pass false.
				t.GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new[] { suche, feld("tcAnrede"), true });
				// Binds the form's private handler, so a selection in the list loads that
				// salutation into the mask.
				suche.AnredeListView.SelectedIndexChanged += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, t.GetMethod("AnredeListView_SelectedIndexChanged", alle));
				suche.AnredeListView.ItemActivate += delegate { t.GetMethod("Bearbeiten", alle).Invoke(f, null); };
				// Makes the tab read-only, so typing in it only works after Bearbeiten.
				typeof(FenvitoBaseForm).GetMethod("SetEditable", alle).Invoke(f, new[] { feld("tcAnrede"), false });
				f.Show();
				// Clears the old selection first, so exactly one item stays selected. Single
				// throws unless exactly one list item has this ID as its Tag.
				Action<Anrede> wählen = a =>
				{
					suche.AnredeListView.SelectedItems.Clear();
					suche.AnredeListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == a.ID).Selected = true;
				};
				wählen(anreden[0]);
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				((TextBox)feld("tbBriefanrede")).Text = "Sehr geehrte Frau Doktor";
				// Picking the second row while the first is changed brings up the save question;
				// MitAntwort answers the matching open MessageBoxForm with Yes while the action
				// runs.
				FenvitoTests.MitAntwort(m => m.GetType().Name == "MessageBoxForm" && m.DialogResult == DialogResult.None, m => m.DialogResult = DialogResult.Yes, () => wählen(anreden[1]));
				Assert.Equal("Herr Dr.", ((TextBox)feld("tbBezeichnung")).Text);
			}
			// Loaded again after the window is disposed, so the value comes from the database, not
			// from the mask.
			Assert.Equal("Sehr geehrte Frau Doktor", new Anrede(u, anreden[0].ID).Briefanrede);
		}

		[Fact]
		public void KontaktadresseMitBildSpeichern()
		{
			User u = Datenbank.User;
			// Privat is false, so the contact is public; KontaktlisteZeigtFremdeNurÖffentlich
			// checks how that flag filters the list.
			Kontaktadressen k = new Kontaktadressen(u) { Name = "Muster", Vorname = "Anna", Firma = "Muster GmbH", Privat = false };
			k.Anschrift.Ort = "Leipzig";
			k.Image = new byte[] { 1, 2, 3 };
			k.Save();

			Kontaktadressen geladen = new Kontaktadressen(u, k.ID);
			// VollName puts the first name before the last name: "Anna" and "Muster" give "Anna
			// Muster".
			Assert.Equal("Anna Muster", geladen.VollName);
			// Save fills UserID with the saving user, although the test never sets it.
			Assert.Equal(u.UserID, geladen.UserID);
			Assert.False(geladen.Privat);
			Assert.Equal("Leipzig", geladen.Anschrift.Ort);
			// The image bytes must come back unchanged from the database.
			Assert.Equal(new byte[] { 1, 2, 3 }, geladen.Image);
		}

		[Fact]
		public void KontaktadresseOhneNamenWirdAbgelehnt()
		{
			Kontaktadressen k = new Kontaktadressen(Datenbank.User);
			// With no name set, Save throws before anything is stored, so the contact stays new.
			Assert.Throws<FenvitoIllegalOperationException>(() => k.Save());
			Assert.True(k.IsNew);
		}

		[Fact]
		public void KontaktlisteZeigtFremdeNurÖffentlich()
		{
			User u = Datenbank.User;
			// A new Anschrift already has a row and an ID; both inserted contacts point to it.
			int anschrift = new Anschrift(u).ID;
			// Written straight into the table with another user's ID (the current one plus 100),
			// so these rows belong to someone else.
			int öffentlich = Db.InsertValues_ID("kontaktadressen", new Parameter("UserID", u.UserID + 100), new Parameter("AnschriftID", anschrift),
				new Parameter("bPrivat", false), new Parameter("aName", "Öffentlich"));
			int privat = Db.InsertValues_ID("kontaktadressen", new Parameter("UserID", u.UserID + 100), new Parameter("AnschriftID", anschrift),
				new Parameter("bPrivat", true), new Parameter("aName", "Geheim"));
			Kontaktadressen eigene = new Kontaktadressen(u) { Name = "Eigene" };
			eigene.Save();

			using (KontaktadressenSuchPanel panel = new KontaktadressenSuchPanel())
			{
				((CheckBox)panel.Controls.Find("cbMKontakte", true)[0]).Checked = false;
				// An empty term in "Alle Felder" lists every contact the filter allows.
				panel.Suche("", "Alle Felder");
				// Each list item's Tag holds the contact ID.
				int[] ids = panel.lvBenutzer.Items.Cast<ListViewItem>().Select(i => (int)i.Tag).ToArray();
				Assert.Contains(öffentlich, ids);
				Assert.Contains(eigene.ID, ids);
				Assert.DoesNotContain(privat, ids);
			}
		}

		// Another search field picked in the panel's combo box searches again in that field.
		[Fact]
		public void KontaktlisteSuchtImGewähltenFeld()
		{
			// Assert.Single below requires this to be the only contact the list shows for
			// "Feldwahl".
			new Kontaktadressen(Datenbank.User) { Name = "Feldwahl", Vorname = "Lena" }.Save();
			using (KontaktadressenSuchPanel panel = new KontaktadressenSuchPanel())
			{
				// Setting the text alone starts the search; no search method is called.
				panel.tbSuchbegriff.Text = "Feldwahl";
				Assert.Single(panel.lvBenutzer.Items);
				((ComboBox)panel.Controls.Find("cobAuswahl", true)[0]).SelectedItem = "Vorname";
				// "Feldwahl" is a last name and no first name, so the search in the Vorname column
				// finds nothing.
				Assert.Empty(panel.lvBenutzer.Items);
			}
		}

		[Fact]
		public void LandMitBundesländern()
		{
			Land land = NeuesLand("Deutschland");
			new Bundesland(land) { Name = "Sachsen" }.Save();
			new Bundesland(land) { Name = "Bayern" }.Save();

			Land geladen = new Land(land.ID);
			Assert.Equal("Deutschland", geladen.Ländername);
			// Sorted before comparing, because the order in which Bundesländer loads is not
			// checked.
			Assert.Equal(new[] { "Bayern", "Sachsen" }, geladen.Bundesländer.Select(b => b.Name).OrderBy(n => n).ToArray());
		}

		// A new state, saved, renamed and saved again, then deleted: the one row is updated and removed.
		[Fact]
		public void BundeslandUmbenennenUndLöschen()
		{
			Land land = NeuesLand("Österreich");
			Bundesland b = new Bundesland(land) { Name = "Tirol" };
			b.Save();
			b.Name = "Salzburg";
			// The second Save of the same object must update its row: only "Salzburg" is listed
			// afterwards, not a second state.
			b.Save();
			Assert.Equal(new[] { "Salzburg" }, new Land(land.ID).Bundesländer.Select(x => x.Name).ToArray());
			b.Delete();
			Assert.Empty(new Land(land.ID).Bundesländer);
		}

		[Fact]
		public void LandOhneWährungWirdAbgelehnt()
		{
			// WährungID is left unset, so Save must reject the country with the currency message.
			Land land = new Land { SpracheID = 17, Ländername = "Ohne" };
			var ex = Assert.Throws<FenvitoIllegalOperationException>(() => land.Save());
			Assert.Equal("Währung muss ausgewählt werden", ex.Message);
		}

		[Fact]
		public void OrtSpeichernUndLaden()
		{
			Land land = NeuesLand("Österreich");
			new Bundesland(land) { Name = "Tirol" }.Save();
			// The state's ID is taken from a freshly loaded country, because the Bundesland object
			// above is not kept.
			int bundID = new Land(land.ID).Bundesländer[0].ID;
			Ort ort = new Ort { Ortsname = "Innsbruck", PLZ = "6020", Vorwahl = "0512", Staat = "Österreich", Bundesland = "Tirol", LandID = land.ID, BundeslandID = bundID };
			ort.Save();

			Ort geladen = new Ort(ort.ID);
			Assert.Equal("6020", geladen.PLZ);
			Assert.Equal("Tirol", geladen.Bundesland);
			Assert.Equal("Österreich", geladen.Staat);
			// "+0" turns the flag into a number, so a place saved through Ort reads as "1", that
			// is, user-defined.
			Assert.Equal("1", Db.gettext("SELECT bBenutzerdefiniert+0 FROM ort WHERE OrtID=" + ort.ID));
		}

		/// <summary>
		/// The places window (licensed) made as its constructor makes it: a place picked in its list,
		/// Bearbeiten makes its fields editable and the name typed there enables Speichern; picking
		/// another place asks to save the changed one, and Yes stores the new name.
		/// </summary>
		[Fact]
		public void OrtImFensterÄndernUndVerlassen()
		{
			User u = Datenbank.User;
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Land land = NeuesLand("Schweiz");
			new Bundesland(land) { Name = "Bern" }.Save();
			int bundID = new Land(land.ID).Bundesländer[0].ID;
			Ort[] orte = { new Ort { Ortsname = "Thun", PLZ = "3600", Vorwahl = "033", Staat = "Schweiz", Bundesland = "Bern", LandID = land.ID, BundeslandID = bundID },
				new Ort { Ortsname = "Biel", PLZ = "2500", Vorwahl = "032", Staat = "Schweiz", Bundesland = "Bern", LandID = land.ID, BundeslandID = bundID } };
			foreach (Ort o in orte)
				o.Save();
			Type t = typeof(OrteFormular);
			using (OrteFormular f = PPSRessourcenTests.Fenster<OrteFormular>())
			{
				Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
				// Builds an EventHandler bound to one of the form's private methods, for wiring
				// the list events below.
				Func<string, EventHandler> handler = name => (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, t.GetMethod(name, alle));
				t.GetMethod("InitializeComponent", alle).Invoke(f, null);
				OrteSuchPanel suche = (OrteSuchPanel)feld("ucSuchPanel");
				t.GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new[] { suche, feld("tcOrt"), false });
				suche.ActiveListView.SelectedIndexChanged += handler("ActiveListView_SelectedIndexChanged");
				suche.ActiveListView.ItemActivate += handler("ActiveListView_ItemActivate");
				((EditableComboBox)feld("cbStaat")).SetContent("Staaten", Db, "Land", "Landid", "aLandname");
				((EditableComboBox)feld("cbLand")).SetContent("Land", Db, "Bundesland", "Bundid", "aBundname", "where Landid=0");
				((TabLoader)typeof(FenvitoFormular).GetProperty("TabLoader", alle).GetValue(f, null)).Add((TabPage)feld("tabOrt"), (MethodInvoker)Delegate.CreateDelegate(typeof(MethodInvoker), f, t.GetMethod("TabAllgemeinLaden", alle)));
				f.Show();
				Action<Ort> wählen = o =>
				{
					// Searches again before each pick, so the list holds both saved places.
					suche.SucheBeginnen();
					suche.ActiveListView.SelectedItems.Clear();
					suche.ActiveListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == o.ID).Selected = true;
				};
				wählen(orte[0]);
				// Called directly instead of through a button. The next assertion checks that the
				// name field is then writable.
				t.GetMethod("Bearbeiten", alle).Invoke(f, null);
				TextBox tbOrt = (TextBox)feld("tbOrt");
				Assert.False(tbOrt.ReadOnly);
				tbOrt.Text = "Spiez";
				// buSpeichern is a field of the base class FenvitoBaseForm, so it is looked up
				// there. Typing in the field must enable it.
				Assert.True(((ToolBarButton)typeof(FenvitoBaseForm).GetField("buSpeichern", alle).GetValue(f)).Enabled);
				FenvitoTests.MitAntwort(m => m.GetType().Name == "MessageBoxForm" && m.DialogResult == DialogResult.None, m => m.DialogResult = DialogResult.Yes, () => wählen(orte[1]));
			}
			// Loaded from the database after the window is disposed: the Yes answer must have
			// saved the first place as "Spiez".
			Assert.Equal("Spiez", new Ort(orte[0].ID).Ortsname);
		}

		/// <summary>
		/// The contacts window (licensed, made as its constructor makes it: its designer part, its list
		/// and mask, the salutations and the address field's user), shown, Neu clicked.
		/// </summary>
		private static KontaktadressenFormular Kontaktfenster()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(KontaktadressenFormular);
			KontaktadressenFormular f = PPSRessourcenTests.Fenster<KontaktadressenFormular>();
			Func<string, Control> feld = name => (Control)t.GetField(name, alle).GetValue(f);
			t.GetMethod("InitializeComponent", alle).Invoke(f, null);
			// The contacts list panel and tcKontakt are passed to the base class, with false as
			// its bool.
			t.GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new object[] { feld("kontaktadressenSuchPanel1"), feld("tcKontakt"), false });
			((EditableComboBox)feld("cobAnrede")).SetContent("Anrede", Db, "Anrede", "AnredeID", "aAnrede");
			((AnschriftsFeld)feld("ucKontaktadressenAnschrift")).User = Datenbank.User;
			f.Show();
			// Clicking Neu here means every caller starts on an empty new contact. The caller must
			// dispose the returned window.
			PPSRessourcenTests.Knopf(f, "buNeu");
			return f;
		}

		/// <summary>
		/// The contacts window (licensed, made as its constructor makes it), shown:
		/// Neu, a name, "Divers" typed as salutation (a table whose key the database doesn't make),
		/// the box left and its question answered Yes, Speichern: the salutation is a new row with
		/// the next key, stored as the contact's AnredeID.
		/// </summary>
		[Fact]
		public void NeueAnredeImKontaktfenster()
		{
			// Read before the window makes the salutation, so it is the key the new row is
			// expected to get.
			int frei = Db.NextAvailableID("Anrede", "AnredeID");
			using (KontaktadressenFormular f = Kontaktfenster())
			{
				Func<string, Control> feld = name => (Control)typeof(KontaktadressenFormular).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
				feld("tbName").Text = "Anders";
				// Eintippen types "Divers" and answers the question with Yes; its result must not
				// be null.
				Assert.NotNull(FenvitoTests.Eintippen(feld("cobAnrede"), "Divers", DialogResult.Yes));
				// Hinweis must return null here, so saving must not bring up a notice.
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buSpeichern")));
			}
			// The key and the text are joined with a space: if frei is 7, the expected value is "7
			// Divers".
			Assert.Equal(frei + " Divers", Db.gettext("SELECT CONCAT(a.AnredeID,' ',a.aAnrede) FROM kontaktadressen k JOIN Anrede a ON a.AnredeID=k.AnredeID WHERE k.aName='Anders'"));
		}

		/// <summary>
		/// The contacts window, shown: Neu, "Familie" typed as salutation and the name
		/// field's button down alone: the question shows as the box is left, Yes, and the button goes
		/// up while it is open; the window's queue run, the next click, into the first name, lands
		/// there (its messages given to the control holding the mouse if one does, as Mono's driver gives them).
		/// </summary>
		[Fact]
		public void KlickNachFrageDerAnrede()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			using (KontaktadressenFormular f = Kontaktfenster())
			{
				Func<string, Control> feld = name => (Control)typeof(KontaktadressenFormular).GetField(name, alle).GetValue(f);
				Control name = feld("tbName"), vorname = feld("tbVorname");
				feld("cobAnrede").Focus();
				// 0x201 is the Windows WM_LBUTTONDOWN message and wParam 1 is MK_LBUTTON. lParam
				// packs y into the high word and x into the low word: a box 100 by 20 pixels gives
				// (10 << 16) | 50, its centre. The message goes straight to the name box's WndProc
				// while the question is handled.
				Assert.NotNull(FenvitoTests.Eintippen(feld("cobAnrede"), "Familie", DialogResult.Yes, () => typeof(Control).GetMethod("WndProc", alle).Invoke(name, new object[] {
					Message.Create(name.Handle, 0x201, (IntPtr)1, (IntPtr)((name.Height / 2 << 16) | name.Width / 2)) })));
				// Runs the queued window messages before the next click.
				Application.DoEvents();
				Func<Control, Control> fänger = null;
				// Searches the control tree depth first for the control that holds the mouse
				// capture, or returns null.
				fänger = c => c.Capture ? c : c.Controls.Cast<Control>().Select(fänger).FirstOrDefault(k => k != null);
				// If no control holds the mouse, the messages go to the first-name field itself.
				Control maus = fänger(f) ?? vorname;
				// The centre of the first-name field is converted to screen coordinates and then
				// into the client coordinates of the receiving control.
				PPSRessourcenTests.MausNachrichten(maus, maus.PointToClient(vorname.PointToScreen(new System.Drawing.Point(vorname.Width / 2, vorname.Height / 2))), false);
				Assert.True(vorname.Focused);
			}
		}

		/// <summary>
		/// The countries window (licensed, made as its constructor makes it): two countries made there
		/// with Neu, a name, language and currency and the Speichern button; searched again, its list
		/// shows them, and the first picked there is shown in the mask.
		/// </summary>
		[Fact]
		public void LänderImFensterAnlegen()
		{
			User u = Datenbank.User;
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(LänderFormular);
			using (LänderFormular f = PPSRessourcenTests.Fenster<LänderFormular>())
			{
				Func<string, object> feld = name => t.GetField(name, alle).GetValue(f);
				// This window builds its mask through MaskeAufbauen, not through the
				// InitializeComponent and InitFenvitoBaseClass calls the other windows use.
				t.GetMethod("MaskeAufbauen", alle).Invoke(f, null);
				f.Show();
				foreach (string name in new[] { "Belgien", "Dänemark" })
				{
					PPSRessourcenTests.Knopf(f, "buNeu");
					((TextBox)feld("tbName")).Text = name;
					((EditableComboBox)feld("cbSprache")).SetSelectedValueDBKey(17);
					((EditableComboBox)feld("cbWährung")).SetSelectedValueDBKey(1);
					PPSRessourcenTests.Knopf(f, "buSpeichern");
				}
				LänderSuchPanel suche = (LänderSuchPanel)feld("ucSuchPanel");
				suche.SucheBeginnen();
				// SubItems[1] holds the country name. Single throws unless exactly one listed
				// country is named "Belgien".
				suche.ActiveListView.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == "Belgien").Selected = true;
				// Picking the row in the list loads that country into the mask.
				Assert.Equal("Belgien", ((TextBox)feld("tbName")).Text);
			}
		}

		[Fact]
		public void OrtOhneLandWirdAbgelehnt()
		{
			// LandID and BundeslandID are left unset, so Save must reject the place.
			Ort ort = new Ort { Ortsname = "Nirgendwo", PLZ = "00000", Vorwahl = "0", Staat = "X", Bundesland = "Y" };
			var ex = Assert.Throws<FenvitoIllegalOperationException>(() => ort.Save());
			Assert.Equal("Sie müssen ein Land und ein Bundesland auswählen", ex.Message);
		}

		[Fact]
		public void RohstoffpreisSpeichernUndAuflisten()
		{
			User u = Datenbank.User;
			Rohstoffpreis rp = new Rohstoffpreis { Bezeichnung = "Kupfer", Wert = 8.50m, ProKilogramm = 1m, LetzteÄnderung = new FenvitoDate(new DateTime(2024, 3, 1)) };
			rp.Save();
			rp.Wert = 8.75m;
			// The second Save changes the same row: GetAll then returns one "Kupfer" with this ID
			// and the new price.
			rp.Save();

			Rohstoffpreis kupfer = Rohstoffpreis.GetAll().Single(r => r.Bezeichnung == "Kupfer");
			Assert.Equal(rp.ID, kupfer.ID);
			Assert.Equal(8.75m, kupfer.Wert);
			Assert.Equal(1m, kupfer.ProKilogramm);
			// Only the date part is compared.
			Assert.Equal(new DateTime(2024, 3, 1), kupfer.LetzteÄnderung.Date);

			using (RohstoffpreiseForm form = new RohstoffpreiseForm())
			{
				ListView lv = (ListView)form.Controls.Find("lvRohstoffe", true)[0];
				ListViewItem zeile = lv.Items.Cast<ListViewItem>().Single(i => i.Tag is Rohstoffpreis && ((Rohstoffpreis)i.Tag).ID == rp.ID);
				Assert.Equal("Kupfer", zeile.SubItems[0].Text);
				// "n2" formats with the current culture, so 8.75 shows as "8.75" or "8,75"; the
				// expected text is built the same way.
				Assert.Equal(8.75m.ToString("n2"), zeile.SubItems[1].Text);
			}
		}

		[Fact]
		public void RohstoffpreisDialogLehntPreisNullAb()
		{
			User u = Datenbank.User;
			Rohstoffpreis rp = new Rohstoffpreis { Bezeichnung = "Silber", Wert = 0.70m };
			using (RohstoffpreiseEingabeDlg dlg = new RohstoffpreiseEingabeDlg(rp))
			{
				// OnClosing is protected on Form, so it is called by reflection with
				// CancelEventArgs to run the dialog's closing check.
				MethodInfo closing = typeof(Form).GetMethod("OnClosing", BindingFlags.NonPublic | BindingFlags.Instance);
				dlg.Controls.Find("tbBezeichnung", true)[0].Text = "Gold";
				dlg.Controls.Find("tbWert", true)[0].Text = "0";
				// With DialogResult OK, closing checks the entered values.
				dlg.DialogResult = DialogResult.OK;
				CancelEventArgs e = new CancelEventArgs();
				closing.Invoke(dlg, new object[] { e });
				Assert.True(e.Cancel);
				// The rejected price 0 leaves the record unchanged, even though a new name was
				// typed.
				Assert.Equal("Silber", rp.Bezeichnung);

				// Formatted with the current culture, so the dialog can parse the text back into
				// 52.5.
				dlg.Controls.Find("tbWert", true)[0].Text = 52.5m.ToString();
				e = new CancelEventArgs();
				closing.Invoke(dlg, new object[] { e });
				Assert.False(e.Cancel);
				// Once accepted, the name, the price and a change date are written into the
				// record.
				Assert.Equal("Gold", rp.Bezeichnung);
				Assert.Equal(52.5m, rp.Wert);
				Assert.NotNull(rp.LetzteÄnderung);
			}
		}
	}
}
