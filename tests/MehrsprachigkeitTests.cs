/*
 * Exercises the language administration against the shared test tenant. Each test first empties
 * the three language tables through Leeren, or seeds German and English with two keys through
 * ZweiSprachen. It then drives the importer, the report, the search panel, the source harvester, a
 * dialog or the language window, and reads results back as single text values through Wert.
 * Private controls, fields and handlers are reached by reflection through Privat, Klick and
 * Aufruf, and message boxes are answered through FenvitoTests.MitAntwort. Since all tests delete
 * and insert in the same tables, each one seeds what it needs before acting.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Benutzerverwaltung;
using Mehrsprachigkeit;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	/// <summary>
	/// Keeps no state of its own: everything a test checks lives in the tenant's tables, so each
	/// test reseeds instead of relying on what an earlier one left.
	/// </summary>
	public class MehrsprachigkeitTests
	{
		/// <summary>
		/// Deletes all rows of MandantenSprache, StringKey and SprachString in one batch, then runs
		/// rows in that same batch, so INSERTs appended by the caller land in empty tables. The
		/// default empty rows leaves the tables empty. Returns Datenbank.User so callers can query
		/// through its connection.
		/// </summary>
		private static User Leeren(string rows = "")
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM MandantenSprache; DELETE FROM StringKey; DELETE FROM SprachString;" + rows, Datenbank.Tenant);
			return u;
		}

		/// <summary>German (1) and English (2), keys Abbrechen (1) and Speichern (2) with both texts.</summary>
		private static User ZweiSprachen()
		{
			// The German row is named 'Deutsch - Standard' with SprachID 17, the pair the search
			// panel looks up as its DeutschID. Key 1 has Version 1 and key 2 Version 0, so the
			// Änderungen filter has exactly one key to find.
			return Leeren("INSERT INTO MandantenSprache (MandantenspracheID,SprachID,aBezeichnung) VALUES (1,17,'Deutsch - Standard'),(2,20,'EN');"
				+ "INSERT INTO StringKey (StringKeyID,aKey,Version,MaxPixelBreite) VALUES (1,'Abbrechen',1,100),(2,'Speichern',0,100);"
				+ "INSERT INTO SprachString (MandantenspracheID,StringKeyID,aText) VALUES (1,1,'Abbrechen'),(2,1,'Cancel'),(1,2,'Speichern'),(2,2,'Save');");
		}

		/// <summary>
		/// Returns one value of the query as text, so counts and IDs are compared as strings such
		/// as "2".
		/// </summary>
		private static string Wert(User u, string sql)
		{
			return u.Datenbankverbindung.gettext(sql);
		}

		/// <summary>
		/// Builds an import file for the language Englisch under the given aBezeichnung. schlüssel
		/// is read in triples of key, MaxPixel and text, so ("Abbrechen", "80", "Cancel") gives one
		/// Schlüssel element; a length that is not a multiple of three throws
		/// IndexOutOfRangeException on the incomplete last triple.
		/// </summary>
		private static string XmlDatei(string bezeichnung, params string[] schlüssel)
		{
			string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Sprachdatei><aSprache>Englisch</aSprache><aBezeichnung>" + bezeichnung + "</aBezeichnung>";
			for (int i = 0; i < schlüssel.Length; i += 3)
				xml += "<Schlüssel aKey=\"" + schlüssel[i] + "\"><MaxPixel>" + schlüssel[i + 1] + "</MaxPixel><Text>" + schlüssel[i + 2] + "</Text></Schlüssel>";
			// A new GUID in the name gives each call its own file in the temp folder.
			string datei = Path.Combine(Path.GetTempPath(), "sprache_" + Guid.NewGuid().ToString("N") + ".xml");
			File.WriteAllText(datei, xml + "</Sprachdatei>");
			return datei;
		}

		[Fact]
		public void ImportLegtNeueSpracheAn()
		{
			// Key 5 already exists with width 120 but no language exists, so the import has to
			// create the language and attach its text to the existing key.
			User u = Leeren("INSERT INTO StringKey (StringKeyID,aKey,Version,MaxPixelBreite) VALUES (5,'Abbrechen',1,120);");
			Importieren imp = new Importieren();

			imp.Import(XmlDatei("EN-Test", "Abbrechen", "80", "Cancel"));

			// The new language is found by the file's aBezeichnung together with SprachID 20, the
			// value the import is expected to store for a file whose aSprache is Englisch.
			string id = Wert(u, "SELECT MandantenspracheID FROM MandantenSprache WHERE aBezeichnung='EN-Test' AND SprachID=20");
			Assert.NotNull(id);
			Assert.Equal("Cancel", Wert(u, "SELECT aText FROM SprachString WHERE StringKeyID=5 AND MandantenspracheID=" + id));
			// The file's width 80 replaces the stored 120.
			Assert.Equal("80", Wert(u, "SELECT MaxPixelBreite FROM StringKey WHERE StringKeyID=5"));
			// Import also reports the created language through mandid and eigenesprache.
			Assert.Equal(Convert.ToInt32(id), imp.mandid);
			Assert.Equal("EN-Test", imp.eigenesprache);
		}

		/// <summary>A new language whose keys are all new too: the language is made and its texts stored.</summary>
		[Fact]
		public void ImportNeuerSpracheMitNurNeuenSchlüsseln()
		{
			// Only German exists and no key exists, so Drucken is a key the import must create
			// along with the language.
			User u = Leeren("INSERT INTO MandantenSprache (MandantenspracheID,SprachID,aBezeichnung) VALUES (1,17,'Deutsch - Standard');");
			Importieren imp = new Importieren();

			imp.Import(XmlDatei("EN-Neu", "Drucken", "90", "Print"));

			string id = Wert(u, "SELECT MandantenspracheID FROM MandantenSprache WHERE aBezeichnung='EN-Neu' AND SprachID=20");
			Assert.NotNull(id);
			// The new key's ID isn't known in advance, so the text is found by joining on aKey.
			Assert.Equal("Print", Wert(u, "SELECT s.aText FROM SprachString s JOIN StringKey k ON k.StringKeyID=s.StringKeyID WHERE k.aKey='Drucken' AND s.MandantenspracheID=" + id));
			Assert.Equal(Convert.ToInt32(id), imp.mandid);
		}

		[Fact]
		public void ImportLässtVomBenutzerGeänderteTexteStehenUndLöschtFehlendeSchlüssel()
		{
			User u = ZweiSprachen();
			// English Abbrechen becomes 'Abort' with aTextupdate '1', the mark of a user's own
			// text, and key 3 'Alt' is added, which the file below does not contain.
			Datenbank.Sql("UPDATE SprachString SET aText='Abort', aTextupdate='1' WHERE MandantenspracheID=2 AND StringKeyID=1;"
				+ "INSERT INTO StringKey (StringKeyID,aKey,Version,MaxPixelBreite) VALUES (3,'Alt',0,100);", Datenbank.Tenant);

			new Importieren().Import(XmlDatei("EN", "Abbrechen", "100", "Cancel", "Speichern", "100", "Store"));

			// The user's 'Abort' survives although the file offers Cancel.
			Assert.Equal("Abort", Wert(u, "SELECT aText FROM SprachString WHERE MandantenspracheID=2 AND StringKeyID=1"));
			Assert.Equal("Store", Wert(u, "SELECT aText FROM SprachString WHERE MandantenspracheID=2 AND StringKeyID=2"));
			// German is untouched, because only the file's language is written.
			Assert.Equal("Speichern", Wert(u, "SELECT aText FROM SprachString WHERE MandantenspracheID=1 AND StringKeyID=2"));
			// Two keys remain: Alt, absent from the file, is gone.
			Assert.Equal("2", Wert(u, "SELECT COUNT(*) FROM StringKey"));
		}

		[Fact]
		public void AuswertungListetSchlüsselMitDeutschUndAusgewählterSprache()
		{
			ZweiSprachen();
			Auswertung a = new Auswertung();
			// These two IDs choose the text columns: German from language 1, the chosen language
			// from 2.
			a.DeutschID = 1;
			a.MandantenSpracheID = 2;
			a.Auswahl = "Schlüssel";
			// Abb* matches Abbrechen but not Speichern, so one row is expected.
			a.Suchbegriff = "Abb*";
			// Empty strings turn the three filters off; the chained assignment gives all three the
			// same value.
			a.Version = a.LeereFelder = a.Nichgeändert = "";

			a.FillDataSet();

			DataTable liste = a.Daten.Tables["Liste"];
			Assert.Equal(1, liste.Rows.Count);
			// A Liste row holds a leading number, the key, the German text and the chosen
			// language's text. The leading value is 1 here and also for key 2 in the later report
			// test, so it is not the StringKeyID.
			Assert.Equal(new object[] { 1, "Abbrechen", "Abbrechen", "Cancel" }, liste.Rows[0].ItemArray);
		}

		[Fact]
		public void SprachSuchPanelSuchtSchlüssel()
		{
			ZweiSprachen();
			using (SprachSuchPanel panel = new SprachSuchPanel())
			{
				// The panel finds German (ID 1) by itself as it is created.
				Assert.Equal(1, panel.DeutschID);
				panel.MandSpID = 2;
				panel.ztbSuchen.Text = "Speich*";
				// No search method is called: the assertions right after rely on setting
				// zcbSuchen's index to fill lvSprachen with the current search text and language.
				panel.zcbSuchen.SelectedIndex = 1;

				Assert.Equal(1, panel.lvSprachen.Items.Count);
				Assert.Equal(new[] { "Speichern", "Speichern", "Save" }, new[] { panel.lvSprachen.Items[0].SubItems[0].Text,
					panel.lvSprachen.Items[0].SubItems[1].Text, panel.lvSprachen.Items[0].SubItems[2].Text });
				// Each item's Tag is the StringKeyID, 2 for Speichern, which the window tests use
				// to pick rows.
				Assert.Equal(2, panel.lvSprachen.Items[0].Tag);
			}
		}

		/// <summary>The review filters: keys whose text in the chosen language is empty, keys marked as changed (Version 1).</summary>
		[Fact]
		public void SprachSuchPanelFiltertLeereUndGeänderteTexte()
		{
			User u = ZweiSprachen();
			// English Speichern is emptied, so the empty-text filter has one key to return.
			Datenbank.Sql("UPDATE SprachString SET aText='' WHERE MandantenspracheID=2 AND StringKeyID=2;", Datenbank.Tenant);
			using (SprachSuchPanel panel = new SprachSuchPanel())
			{
				panel.MandSpID = 2;
				panel.zcbSuchen.SelectedIndex = 1;
				// With no filter checked, both keys are listed.
				Assert.Equal(2, panel.lvSprachen.Items.Count);
				// cbLeer is private, so it is read by reflection; checking it reloads the list at
				// once.
				CheckBox leer = (CheckBox)typeof(SprachSuchPanel).GetField("cbLeer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(panel);
				leer.Checked = true;
				Assert.Equal(1, panel.lvSprachen.Items.Count);
				Assert.Equal("Speichern", panel.lvSprachen.Items[0].SubItems[0].Text);
				// cbLeer is unchecked first so that only the Änderungen filter acts next;
				// Abbrechen is the one key with Version 1.
				leer.Checked = false;
				((CheckBox)typeof(SprachSuchPanel).GetField("cbÄnderungen", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(panel)).Checked = true;
				Assert.Equal(1, panel.lvSprachen.Items.Count);
				Assert.Equal("Abbrechen", panel.lvSprachen.Items[0].SubItems[0].Text);
			}
		}

		[Fact]
		public void SprachSuchPanelLegtDeutschAnWennEsFehlt()
		{
			// With every language table empty, creating the panel has to insert the German row
			// itself and take its new ID.
			User u = Leeren();
			using (SprachSuchPanel panel = new SprachSuchPanel())
			{
				Assert.NotEqual(0, panel.DeutschID);
				Assert.Equal(panel.DeutschID.ToString(), Wert(u, "SELECT MandantenspracheID FROM MandantenSprache WHERE aBezeichnung='Deutsch - Standard' AND SprachID=17"));
			}
		}

		[Fact]
		public void CodeDurchsuchungLegtSchlüsselAusTranslateAn()
		{
			User u = Leeren();
			string datei = Path.Combine(Path.GetTempPath(), "quelle_" + Guid.NewGuid().ToString("N") + ".cs");
			// A single line calling Sprachtools.Translate with a literal is enough input for the
			// harvester.
			File.WriteAllText(datei, "\t\t\tx = Fenvito.Globalization.Sprachtools.Translate(\"Hallo Welt\");\n");

			using (CodeDurchsuchung cd = new CodeDurchsuchung())
			{
				// The returned list holds the keys read; "Hallo Welt" is expected as "halloWelt",
				// without the space and with the first letter lowered.
				ArrayList gelesen = cd.Quellcode_Auslesen(new ArrayList(), datei, new Font(FontFamily.GenericSansSerif, 8.25f));
				Assert.Equal(new object[] { "halloWelt" }, gelesen.ToArray());
				// A key already known is not stored again.
				cd.Quellcode_Auslesen(gelesen, datei, new Font(FontFamily.GenericSansSerif, 8.25f));
			}

			// One row after two passes shows that passing gelesen back in makes the second pass
			// skip the known key.
			Assert.Equal("1", Wert(u, "SELECT COUNT(*) FROM StringKey"));
			// A key taken from Translate is expected with Version 1 and width 100000.
			Assert.Equal("100000", Wert(u, "SELECT MaxPixelBreite FROM StringKey WHERE aKey='halloWelt' AND Version=1"));
		}

		[Fact]
		public void CodeDurchsuchungNimmtDenTextEinesControlsMitSeinerBreite()
		{
			User u = Leeren();
			string datei = Path.Combine(Path.GetTempPath(), "maske_" + Guid.NewGuid().ToString("N") + ".cs");
			// A designer-style InitializeComponent in which btnOk has Size 83 by 23 and Text
			// Speichern.
			File.WriteAllText(datei, "\t\tprivate void InitializeComponent()\n\t\t{\n"
				+ "\t\t\tthis.btnOk = new System.Windows.Forms.Button();\n\t\t\t// \n\t\t\t// btnOk\n\t\t\t// \n"
				+ "\t\t\tthis.btnOk.Location = new System.Drawing.Point(72, 168);\n\t\t\tthis.btnOk.Size = new System.Drawing.Size(83, 23);\n"
				+ "\t\t\tthis.btnOk.Text = \"Speichern\";\n\t\t\t// \n\t\t\t// Maske\n\t\t\t// \n\t\t\tthis.ResumeLayout(false);\n\t\t}\n");

			using (CodeDurchsuchung cd = new CodeDurchsuchung())
				cd.Quellcode_Auslesen(new ArrayList(), datei, new Font(FontFamily.GenericSansSerif, 8.25f));

			// The key takes 83, the control's width from its Size, and its name is the text with
			// the first letter lowered, "speichern".
			Assert.Equal("83", Wert(u, "SELECT MaxPixelBreite FROM StringKey WHERE aKey='speichern'"));
		}

		[Fact]
		public void SprachverwaltungLädtSchlüsselUndText()
		{
			ZweiSprachen();
			// The one-argument constructor loads a key by StringKeyID: 2 gives Speichern.
			Sprachverwaltung sv = new Sprachverwaltung(2);
			Assert.Equal("Speichern", sv.Schlüssel);
			Assert.Equal(2, sv.StringKeyID);
		}

		/// <summary>
		/// Reads a private instance field declared on the object's runtime type. A private field
		/// declared in a base class is not found this way, which is why Fenster goes through
		/// typeof(FenvitoBaseForm) for those. An unknown name makes GetField return null and
		/// GetValue throw NullReferenceException.
		/// </summary>
		private static object Privat(object o, string name)
		{
			return o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);
		}

		/// <summary>
		/// Calls a private event handler with a null sender and EventArgs.Empty, as a click would,
		/// without the form being shown.
		/// </summary>
		private static void Klick(Form dlg, string handler)
		{
			dlg.GetType().GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(dlg, new object[] { null, EventArgs.Empty });
		}

		/// <summary>The window's edit: the text of the chosen language is saved and marked as the user's; German, unchanged, stays open to updates.</summary>
		[Fact]
		public void SprachverwaltungSpeichertDenTextDerAusgewähltenSprache()
		{
			User u = ZweiSprachen();
			// Loads key 1 with its German text and the text of English (2).
			Sprachverwaltung sv = new Sprachverwaltung(1, 1, 2);
			Assert.Equal(new[] { "Abbrechen", "Abbrechen", "Cancel" }, new[] { sv.Schlüssel, sv.Deutsch, sv.AusgeSprache });
			sv.AusgeSprache = "Abort";

			sv.Save();

			Assert.Equal("Abort", Wert(u, "SELECT aText FROM SprachString WHERE MandantenspracheID=2 AND StringKeyID=1"));
			// The saved text is marked aTextupdate 1 so a later import leaves it alone, while
			// German keeps 0.
			Assert.Equal("1", Wert(u, "SELECT aTextupdate FROM SprachString WHERE MandantenspracheID=2 AND StringKeyID=1"));
			Assert.Equal("0", Wert(u, "SELECT aTextupdate FROM SprachString WHERE MandantenspracheID=1 AND StringKeyID=1"));
			// Save does not rename the key itself.
			Assert.Equal("Abbrechen", Wert(u, "SELECT aKey FROM StringKey WHERE StringKeyID=1"));
		}

		[Fact]
		public void NeueSpracheHatFürJedenSchlüsselEinenLeerenText()
		{
			User u = ZweiSprachen();
			using (NeueSprache dlg = new NeueSprache())
			{
				((ComboBox)Privat(dlg, "cbNeueSprache")).SelectedItem = "Englisch";
				// Choosing Englisch and clicking OK is all the dialog needs to close with OK.
				Klick(dlg, "btnOk_Click");
				Assert.Equal(DialogResult.OK, dlg.DialogResult);

				// The dialog only gathers the choice; SpracheAnlegen inserts the language and
				// returns its ID.
				int id = SprachModul.SpracheAnlegen(u.Datenbankverbindung, dlg.GewählteSprache, dlg.EigeneSprache);

				Assert.Equal("20", Wert(u, "SELECT SprachID FROM MandantenSprache WHERE aBezeichnung='Englisch' AND MandantenspracheID=" + id));
				// One empty text per existing key: two keys give two rows.
				Assert.Equal("2", Wert(u, "SELECT COUNT(*) FROM SprachString WHERE aText='' AND MandantenspracheID=" + id));
			}
		}

		/// <summary>OK with a name but no language chosen is refused with a message; the dialog stays open.</summary>
		[Fact]
		public void NeueSpracheOhneGewählteSpracheWirdAbgewiesen()
		{
			ZweiSprachen();
			using (NeueSprache dlg = new NeueSprache())
			{
				((TextBox)Privat(dlg, "tbEigeneSprache")).Text = "Französisch";
				string meldung = null;
				// The matched box is the message form: its private text is kept and the form
				// closed, so the click returns. Only a name was given, not a language.
				FenvitoTests.MitAntwort(f => f.GetType().Name == "MessageBoxForm", f => { meldung = (string)Privat(f, "msgbox_text"); f.Close(); },
					() => Klick(dlg, "btnOk_Click"));

				Assert.Equal("Bitte wählen Sie eine Sprache aus.", meldung);
				// The refusal leaves DialogResult unset.
				Assert.NotEqual(DialogResult.OK, dlg.DialogResult);
			}
		}

		/// <summary>
		/// The language window made without its constructors (its licence is refused here), on its
		/// designer's controls, as its constructor sets them up for the logged-in user: English (2)
		/// chosen and key 1 shown, as a click in the list loads it.
		/// </summary>
		private static SprachModul Fenster()
		{
			User u = User.Current;
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			// GetUninitializedObject allocates the window without running any constructor, so
			// every field the tested methods use is set by hand in the lines below.
			SprachModul f = (SprachModul)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(SprachModul));
			// The object never went through normal construction, so it is kept off the finalizer
			// queue.
			GC.SuppressFinalize(f);
			// Runs Form's parameterless constructor on the existing object, so the base form state
			// such as its Controls collection exists before InitializeComponent adds controls.
			typeof(Form).GetConstructor(Type.EmptyTypes).Invoke(f, null);
			// user and dbConn belong to FenvitoBaseForm, so they are set through that type with
			// the current user and its connection.
			typeof(WindowsControlLibrary.FenvitoBaseForm).GetField("user", alle).SetValue(f, u);
			typeof(WindowsControlLibrary.FenvitoBaseForm).GetField("dbConn", alle).SetValue(f, u.Datenbankverbindung);
			// The four toolbar button fields get plain ToolBarButton objects, so code that reads
			// them finds no null.
			foreach (string knopf in new[] { "buBearbeiten", "buSpeichern", "buVerwerfen", "buLöschen" })
				typeof(WindowsControlLibrary.FenvitoBaseForm).GetField(knopf, alle).SetValue(f, new ToolBarButton());
			// sprachIDs gets a list before InitializeComponent and SprachenLaden run; both tests
			// that build the window do this in the same order.
			typeof(SprachModul).GetField("sprachIDs", alle).SetValue(f, new ArrayList());
			typeof(SprachModul).GetMethod("InitializeComponent", alle).Invoke(f, null);
			typeof(SprachModul).GetMethod("SprachenLaden", alle).Invoke(f, new object[] { 0 });
			typeof(SprachModul).GetField("sprache", alle).SetValue(f, new Sprachverwaltung(1, 1, 2));
			// MaskenLaden runs last, after sprache holds the key to show.
			Aufruf(f, "MaskenLaden");
			return f;
		}

		/// <summary>
		/// Invokes a private parameterless method of SprachModul; methods with arguments are
		/// invoked directly, as in Fenster.
		/// </summary>
		private static void Aufruf(SprachModul f, string methode)
		{
			typeof(SprachModul).GetMethod(methode, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(f, null);
		}

		/// <summary>Editing a key in the window takes its row lock; saving the edit leaves it.</summary>
		[Fact]
		public void SprachModulSperrtDenSchlüsselZumBearbeiten()
		{
			User u = ZweiSprachen();
			// Old stringkey locks are removed so the counts below see only this test's lock.
			Datenbank.Sql("DELETE FROM datensatzsperre WHERE aTabelle='stringkey';", Datenbank.Tenant);
			using (SprachModul f = Fenster())
			{
				Aufruf(f, "Bearbeiten");
				// GROUP_CONCAT returns just this user's ID when exactly one lock row exists for
				// key 1; two rows would give a comma-joined pair.
				Assert.Equal(u.ID.ToString(), Wert(u, "SELECT GROUP_CONCAT(UserID) FROM datensatzsperre WHERE aTabelle='stringkey' AND DatensatzID=1"));

				((TextBox)Privat(f, "tbAusgeSprache")).Text = "Abort";
				Aufruf(f, "Speichern");
			}
			Assert.Equal("Abort", Wert(u, "SELECT aText FROM SprachString WHERE MandantenspracheID=2 AND StringKeyID=1"));
			// No stringkey lock remains after Speichern.
			Assert.Equal("0", Wert(u, "SELECT COUNT(*) FROM datensatzsperre WHERE aTabelle='stringkey'"));
		}

		/// <summary>
		/// Closing the window while a key is edited asks to save: Cancel keeps the window open and
		/// the edit; No discards it and leaves the key's row lock.
		/// </summary>
		[Fact]
		public void SchließenMittenImBearbeitenFragtUndGibtDieSperreFrei()
		{
			User u = ZweiSprachen();
			Datenbank.Sql("DELETE FROM datensatzsperre WHERE aTabelle='stringkey';", Datenbank.Tenant);
			using (SprachModul f = Fenster())
			{
				Aufruf(f, "Bearbeiten");
				((TextBox)Privat(f, "tbAusgeSprache")).Text = "Abort";
				// OnClosing is protected, so it is reached by reflection, with a fresh
				// CancelEventArgs for each answer.
				System.Reflection.MethodInfo schließen = typeof(SprachModul).GetMethod("OnClosing", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
				// Cancel comes first because it keeps the edit and the lock, which leaves the No
				// pass something to discard.
				foreach (DialogResult antwort in new[] { DialogResult.Cancel, DialogResult.No })
				{
					System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
					FenvitoTests.MitAntwort(m => m.GetType().Name == "MessageBoxForm", m => m.DialogResult = antwort, () => schließen.Invoke(f, new object[] { e }));
					// e.Cancel true means the window stays open.
					Assert.Equal(antwort == DialogResult.Cancel, e.Cancel);
					Assert.Equal(antwort == DialogResult.Cancel ? "1" : "0", Wert(u, "SELECT COUNT(*) FROM datensatzsperre WHERE aTabelle='stringkey'"));
				}
			}
			// After No, 'Abort' never reached the database.
			Assert.NotEqual("Abort", Wert(u, "SELECT aText FROM SprachString WHERE MandantenspracheID=2 AND StringKeyID=1"));
		}

		/// <summary>
		/// The language window (licensed, made as its constructor makes it), shown: a key picked,
		/// Bearbeiten, its English text changed, another key picked and the save question answered
		/// Yes: the text is stored, the picked key shown and each row of the list shows its own key.
		/// </summary>
		[Fact]
		public void SchlüsselÄndernUndAnderenWählen()
		{
			User u = ZweiSprachen();
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(SprachModul);
			// PPSRessourcenTests.Fenster builds the window; the steps up to Show repeat its setup:
			// lists, controls, base class, handlers, read-only tab and language list.
			using (SprachModul f = PPSRessourcenTests.Fenster<SprachModul>())
			{
				t.GetField("sprachIDs", alle).SetValue(f, new ArrayList());
				t.GetMethod("InitializeComponent", alle).Invoke(f, null);
				SprachSuchPanel suche = (SprachSuchPanel)Privat(f, "ucSuchPanel");
				// The InitFenvitoBaseClass overload is chosen by its three parameter types,
				// SuchPanel, TabControl and bool.
				t.GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new[] { suche, Privat(f, "tcSprache"), false });
				// The private handler is bound to the window, so selection changes in the list run
				// the window's own code.
				suche.ActiveListView.SelectedIndexChanged += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, t.GetMethod("ListView_SelectedIndexChanged", alle));
				suche.ActiveListView.ItemActivate += delegate { Aufruf(f, "Bearbeiten"); };
				((ToolBarButton)typeof(FenvitoBaseForm).GetField("buLöschen", alle).GetValue(f)).Visible = false;
				// The tab control starts read-only until Bearbeiten.
				typeof(FenvitoBaseForm).GetMethod("SetEditable", alle).Invoke(f, new[] { Privat(f, "tcSprache"), false });
				t.GetMethod("SprachenLaden", alle).Invoke(f, new object[] { 0 });
				// Showing the window creates the handles the list needs to raise its selection
				// events.
				f.Show();
				ListView lv = suche.ActiveListView;
				// wählen clears the selection, then selects the item whose Tag is id; Single
				// throws if no item or more than one carries that id.
				Action<int> wählen = id =>
				{
					lv.SelectedItems.Clear();
					lv.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == id).Selected = true;
				};
				wählen(1);
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				((TextBox)Privat(f, "tbAusgeSprache")).Text = "Abort";
				// Only a message box still without a result is answered Yes, so boxes already
				// closed are left alone while key 2 is picked.
				FenvitoTests.MitAntwort(m => m.GetType().Name == "MessageBoxForm" && m.DialogResult == DialogResult.None, m => m.DialogResult = DialogResult.Yes, () => wählen(2));
				Assert.Equal("Speichern", ((TextBox)Privat(f, "tbSchlüssel")).Text);
				// After the reload, each row's Tag, key and third column must agree, with key 1
				// now showing Abort.
				Assert.Equal(new[] { "1|Abbrechen|Abort", "2|Speichern|Save" }, lv.Items.Cast<ListViewItem>().Select(i => i.Tag + "|" + i.SubItems[0].Text + "|" + i.SubItems[2].Text));
			}
			// The Yes answer stored the text.
			Assert.Equal("Abort", Wert(u, "SELECT aText FROM SprachString WHERE MandantenspracheID=2 AND StringKeyID=1"));
		}

		/// <summary>Choosing another language while a key is edited, and cancelling the question to save, keeps the language and the edit.</summary>
		[Fact]
		public void SprachwechselAbgebrochenBehältDieÄnderung()
		{
			User u = ZweiSprachen();
			using (SprachModul f = Fenster())
			{
				Aufruf(f, "Bearbeiten");
				((TextBox)Privat(f, "tbAusgeSprache")).Text = "Abort";
				ComboBox sprachen = (ComboBox)Privat(f, "cbSprache");

				// Index 0 is a language other than EN; answering Cancel must keep EN selected.
				FenvitoTests.MitAntwort(m => m.GetType().Name == "MessageBoxForm", m => m.DialogResult = DialogResult.Cancel, () => sprachen.SelectedIndex = 0);

				Assert.Equal("EN", sprachen.Text);
				Assert.Equal("Abort", ((TextBox)Privat(f, "tbAusgeSprache")).Text);
				// Modified stays true, so the edit is still pending.
				Assert.True(((Sprachverwaltung)Privat(f, "sprache")).Modified);
				// Verwerfen drops the edit, so English Abbrechen stays Cancel in the database.
				Aufruf(f, "Verwerfen");
			}
			Assert.Equal("Cancel", Wert(u, "SELECT aText FROM SprachString WHERE MandantenspracheID=2 AND StringKeyID=1"));
		}

		[Fact]
		public void SpracheUmbenennen()
		{
			User u = ZweiSprachen();
			using (SpracheUmbennen dlg = new SpracheUmbennen())
			{
				((TextBox)Privat(dlg, "textBox1")).Text = "Englisch (GB)";
				Klick(dlg, "btnOk_Click");
				Assert.Equal(DialogResult.OK, dlg.DialogResult);

				SprachModul.SpracheUmbenennen(u.Datenbankverbindung, 2, dlg.EigeneSprache);
			}
			Assert.Equal("Englisch (GB)", Wert(u, "SELECT aBezeichnung FROM MandantenSprache WHERE MandantenspracheID=2"));
		}

		/// <summary>An exported language file, read back by the import, gives the texts back (line breaks too) and keeps every key.</summary>
		[Fact]
		public void ExportierteSpracheLässtSichWiederImportieren()
		{
			User u = ZweiSprachen();
			// A line break inside the text checks that export and import both keep it.
			Datenbank.Sql("UPDATE SprachString SET aText='Spei-\nchern' WHERE MandantenspracheID=2 AND StringKeyID=2;", Datenbank.Tenant);
			string datei = Path.Combine(Path.GetTempPath(), "export_" + Guid.NewGuid().ToString("N") + ".xml");
			using (SpracheExportieren dlg = new SpracheExportieren())
			{
				((ComboBox)Privat(dlg, "cbSprache")).SelectedItem = "EN";
				Klick(dlg, "btnOK_Click");
				// Exportieren lists the chosen language names; the test then writes the file for
				// EN itself.
				Assert.Equal(new object[] { "EN" }, dlg.Exportieren.ToArray());
				SprachModul.Exportieren(u.Datenbankverbindung, "EN", datei);
			}
			// All English texts are emptied so that only the import can bring them back.
			Datenbank.Sql("UPDATE SprachString SET aText='' WHERE MandantenspracheID=2;", Datenbank.Tenant);

			new Importieren().Import(datei);

			Assert.Equal("Cancel", Wert(u, "SELECT aText FROM SprachString WHERE MandantenspracheID=2 AND StringKeyID=1"));
			Assert.Equal("Spei-\nchern", Wert(u, "SELECT aText FROM SprachString WHERE MandantenspracheID=2 AND StringKeyID=2"));
			Assert.Equal("2", Wert(u, "SELECT COUNT(*) FROM StringKey"));
		}

		/// <summary>Harvesting a folder: a new key gets its German text and an empty one in the other language, so the list shows it under Änderungen.</summary>
		[Fact]
		public void QuellcodeDurchsuchenGibtNeuenSchlüsselnIhrenDeutschenText()
		{
			User u = ZweiSprachen();
			// The source file sits in a subfolder, so the search has to descend into folders.
			string ordner = Path.Combine(Path.GetTempPath(), "quellen_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(ordner, "Unter"));
			File.WriteAllText(Path.Combine(ordner, "Unter", "Maske.cs"), "\t\t\tx = Fenvito.Globalization.Sprachtools.Translate(\"Hallo Welt\");\n");

			SprachModul.QuellcodeDurchsuchen(u.Datenbankverbindung, 1, ordner, new Font(FontFamily.GenericSansSerif, 8.25f));

			// Three keys: the two seeded ones plus halloWelt.
			Assert.Equal("3", Wert(u, "SELECT COUNT(*) FROM StringKey"));
			Assert.Equal("Hallo Welt", Wert(u, "SELECT s.aText FROM SprachString s JOIN StringKey k ON k.StringKeyID=s.StringKeyID WHERE k.aKey='halloWelt' AND s.MandantenspracheID=1"));
			// English gets an empty text, which the empty-text filter then finds.
			Assert.Equal("", Wert(u, "SELECT s.aText FROM SprachString s JOIN StringKey k ON k.StringKeyID=s.StringKeyID WHERE k.aKey='halloWelt' AND s.MandantenspracheID=2"));
		}

		/// <summary>The review print gets the panel's search and filters, as the window hands them to DruckenDlg.</summary>
		[Fact]
		public void AuswertungNimmtDieFilterDesSuchPanels()
		{
			ZweiSprachen();
			// Key 2's English text is marked aTextupdate 1, so the two keys differ for
			// cbNichtgeändert.
			Datenbank.Sql("UPDATE SprachString SET aTextupdate='1' WHERE MandantenspracheID=2 AND StringKeyID=2;", Datenbank.Tenant);
			using (SprachSuchPanel panel = new SprachSuchPanel())
			{
				panel.MandSpID = 2;
				((CheckBox)Privat(panel, "cbNichtgeändert")).Checked = true;
				Auswertung a = new Auswertung();
				// Each filter is copied from the panel's current state, one property for each.
				a.Suchbegriff = panel.ztbSuchen.Text;
				a.Auswahl = panel.zcbSuchen.SelectedItem.ToString();
				a.MandantenSpracheID = panel.MandSpID;
				a.Version = panel.Version;
				a.LeereFelder = panel.leereFelder;
				a.DeutschID = panel.DeutschID;
				a.Nichgeändert = panel.nichtgeändert;

				a.FillDataSet();

				// With cbNichtgeändert checked, only Speichern, the key marked above, is expected.
				Assert.Equal(new object[] { 1, "Speichern", "Speichern", "Save" }, Assert.Single(a.Daten.Tables["Liste"].Rows.Cast<DataRow>()).ItemArray);
			}
		}

		[Fact]
		public void TranslateNimmtDenTextDerMandantenSprache()
		{
			// The test tenant's language is German (mandant.SprachID 17): its stored text counts, the English one doesn't.
			ZweiSprachen();
			// Key 2 becomes 'Speichern {0}' with German text 'Sichern {0}', so Translate has to
			// find the key, take the tenant's text and fill the placeholder: 3 gives 'Sichern 3'.
			Datenbank.Sql("UPDATE SprachString SET aText='Sichern {0}' WHERE MandantenspracheID=1 AND StringKeyID=2;"
				+ "UPDATE StringKey SET aKey='Speichern {0}' WHERE StringKeyID=2;", Datenbank.Tenant);
			try
			{
				Assert.Equal("Sichern 3", Fenvito.Globalization.Sprachtools.Translate("Speichern {0}", 3));
				// Abbrechen returns the German text, not Cancel.
				Assert.Equal("Abbrechen", Fenvito.Globalization.Sprachtools.Translate("Abbrechen"));
				// A key with no row comes back unchanged.
				Assert.Equal("Schließen", Fenvito.Globalization.Sprachtools.Translate("Schließen"));
			}
			finally
			{
				// The tables are emptied even when an assertion fails, so later Translate calls
				// don't find these texts.
				Leeren();
			}
		}
	}
}
