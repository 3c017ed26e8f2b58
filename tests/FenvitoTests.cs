using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using Microsoft.Win32;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	/// <summary>The shell (Fenvito): login, settings file, start repair, quitting, user list, price copy.</summary>
	public class FenvitoTests
	{
		private const string Key = @"Software\Valnefen\FENVITO DEMO\";

		private static object Feld(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).GetValue(o);
		}

		private static void Setze(object o, string name, object wert)
		{
			o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, wert);
		}

		private static void Aufruf(object o, string methode, params object[] args)
		{
			o.GetType().GetMethod(methode, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
		}

		/// <summary>Runs the action; every modal window the test matches meanwhile is answered.</summary>
		internal static void MitAntwort(Func<Form, bool> passt, Action<Form> antwort, Action aktion)
		{
			Timer t = new Timer();
			t.Interval = 100;
			t.Tick += delegate
			{
				foreach (Form f in new List<Form>(EnumForms()))
				{
					if (f.Visible && passt(f))
						antwort(f);
				}
			};
			t.Start();
			try
			{
				aktion();
			}
			finally
			{
				t.Stop();
				t.Dispose();
			}
		}

		/// <summary>Runs the action, closing each message box it shows; the text of the last one, or null.</summary>
		internal static string Hinweis(Action aktion)
		{
			string text = null;
			MitAntwort(f => f.GetType().Name == "MessageBoxForm", f => { text = (string)Feld(f, "msgbox_text"); f.Close(); }, aktion);
			return text;
		}

		/// <summary>
		/// The text typed into the field, then the field left (its Validating) or the given action
		/// done, the question asked meanwhile answered so; the question's text, or null.
		/// </summary>
		internal static string Eintippen(Control feld, string text, DialogResult antwort, Action danach = null)
		{
			string frage = null;
			feld.Text = text;
			MitAntwort(f => f.GetType().Name == "MessageBoxForm" && f.DialogResult == DialogResult.None, f => { frage = (string)Feld(f, "msgbox_text"); f.DialogResult = antwort; },
				danach ?? (() => typeof(Control).GetMethod("OnValidating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(feld, new object[] { new CancelEventArgs() })));
			return frage;
		}

		/// <summary>
		/// Closes the window (its close message, as its close box sends it) with a thread-exception
		/// handler hooked, as Main hooks the program's error dialog; the exceptions it was given.
		/// </summary>
		internal static List<Exception> Schließen(Form f)
		{
			List<Exception> fehler = new List<Exception>();
			System.Threading.ThreadExceptionEventHandler h = (s, e) => fehler.Add(e.Exception);
			Application.ThreadException += h;
			try
			{
				f.Close();
			}
			finally
			{
				Application.ThreadException -= h;
			}
			return fehler;
		}

		/// <summary>
		/// Closes a file dialog after it has shown for a second: Mono's dialog reads its folder on a
		/// worker thread, which fails the whole run when the dialog is gone before it is done.
		/// </summary>
		private static Action<Form> DateidialogSchließen()
		{
			int ticks = 0;
			return f => { if (++ticks > 10) f.Close(); };
		}

		private static IEnumerable<Form> EnumForms()
		{
			foreach (Form f in Application.OpenForms)
				yield return f;
		}

		/// <summary>The login window on the tenant "Test", with the given password entered and OK pressed.</summary>
		private static Startseite Anmelden(string kennwort)
		{
			Datenbank.Sql("DELETE FROM mandant WHERE aName='Test';"
				+ "INSERT INTO mandant (aName,aDbName,aHostname_IP,Port,eInterface) VALUES ('Test','" + Datenbank.Tenant + "','" + Datenbank.Server + "'," + Datenbank.Port + ",'MySQL_Direct')", "mandanten");
			using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(Key + "Mandant"))
				rk.SetValue("Mandant", "Test");
			using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(Key + "Updater"))
				rk.SetValue("Aktiv", "0");
			typeof(Startseite).GetField("user", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

			Startseite start = new Startseite(false);
			((TextBox)Feld(start, "tbUser")).Text = Datenbank.Login;
			((TextBox)Feld(start, "tbPw")).Text = kennwort;
			Aufruf(start, "buOK_Click", null, EventArgs.Empty);
			return start;
		}

		[Fact]
		public void AnmeldungMitRichtigemKennwortMerktMandantUndBenutzer()
		{
			User u = Datenbank.User;
			using (Startseite start = Anmelden(Datenbank.Password))
			{
				Assert.Equal(DialogResult.OK, start.DialogResult);
				Assert.Equal(Datenbank.Login, start.User.Username);
			}
			using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(Key + "Mandant"))
			{
				Assert.Equal("Test", rk.GetValue("Mandant"));
				Assert.Equal(Datenbank.Login, rk.GetValue("User1"));
				Assert.Equal("1", rk.GetValue("Password").ToString());
			}
		}

		[Fact]
		public void AnmeldungMitFalschemKennwortWirdAbgewiesen()
		{
			User u = Datenbank.User;
			// As at the program's start nobody is logged in (the login closes the connection of a
			// user it finds after a failure).
			FieldInfo current = typeof(User).GetField("current", BindingFlags.NonPublic | BindingFlags.Static);
			current.SetValue(null, null);
			try
			{
				// The login's error is answered "Wiederholen": back to the login, nobody logged in.
				string fehler = null;
				Startseite start = null;
				MitAntwort(f => f.GetType().FullName.Contains("MessageBox") && fehler == null, f => { fehler = f.Text.Trim(); f.DialogResult = DialogResult.Retry; },
					() => start = Anmelden("falsch"));
				using (start)
				{
					Assert.Equal("Fehler bei der Anmeldung", fehler);
					Assert.NotEqual(DialogResult.OK, start.DialogResult);
					Assert.Null(start.User);
				}
				Assert.Null(User.Current);
			}
			finally
			{
				current.SetValue(null, u);
			}
		}

		[Fact]
		public void VerbindungseinstellungenÜberFenvitoRegWeitergeben()
		{
			string datei = Path.GetTempFileName();
			try
			{
				using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(Key))
				{
					rk.SetValue("User", "client");
					rk.SetValue("Port", "3306");
					rk.SetValue("Database", "mandanten");
					rk.SetValue("Interface", "MySQL_Direct");
					rk.SetValue("Server", "db1");
					rk.SetValue("StationKey", "ABC");
				}
				Assert.True(Startseite.RegUtils.ExportFenvitoFile(datei));
				string text = File.ReadAllText(datei);
				Assert.Contains("\"Server\"=\"db1\"", text);
				Assert.Contains("\"Password\"=\"\"", text);
				Assert.Contains("\"StationKey\"=\"\"", text);
				Assert.Contains("[HKEY_CURRENT_USER\\Software\\Valnefen\\FENVITO DEMO\\Updater]\r\n\"Aktiv\"=dword:00000001", text.Replace("\r\n", "\n").Replace("\n", "\r\n"));

				using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(Key))
					foreach (string name in new string[] { "User", "Port", "Database", "Interface", "Server" })
						rk.DeleteValue(name, false);
				Assert.True(Startseite.RegUtils.ImportFile(datei));
				using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(Key))
				{
					Assert.Equal("db1", rk.GetValue("Server"));
					Assert.Equal("3306", rk.GetValue("Port"));
					Assert.Equal("mandanten", rk.GetValue("Database"));
					Assert.Equal("MySQL_Direct", rk.GetValue("Interface"));
					Assert.Equal("client", rk.GetValue("User"));
					Assert.Equal("", rk.GetValue("StationKey"));
				}
			}
			finally
			{
				File.Delete(datei);
				Datenbank.ImportFenvitoReg();
			}
		}

		[Fact]
		public void KorrigiereDBLäuftEinmal()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM dbwartung; DELETE FROM laufendenummern;"
				+ "INSERT INTO laufendenummern (aBez,aBeschreibung,aWert,eKategorie,Nummernindex) VALUES ('Alt','Alt','7',0,14);", Datenbank.Tenant);

			MainWindow.KorrigiereDB();
			DB_Connection db = u.Datenbankverbindung;
			Assert.Equal("1", db.gettext("SELECT COUNT(*) FROM dbwartung WHERE aVersion='2.2.12' AND eTyp=2"));
			Assert.Equal("RüstscheinLBS|7", db.gettext("SELECT CONCAT(aBez,'|',aWert) FROM laufendenummern WHERE eKategorie=0 AND Nummernindex=14"));
			Assert.Equal("EinlagerungKBS|1", db.gettext("SELECT CONCAT(aBez,'|',aWert) FROM laufendenummern WHERE eKategorie=6 AND Nummernindex=14"));

			db.nonquery("UPDATE laufendenummern SET aBez='Geändert'");
			MainWindow.KorrigiereDB();
			Assert.Equal("1", db.gettext("SELECT COUNT(*) FROM dbwartung"));
			Assert.Equal("2", db.gettext("SELECT COUNT(*) FROM laufendenummern WHERE aBez='Geändert'"));
		}

		/// <summary>
		/// Running numbers (menu Nummernkreise, StammEinrichtung as its window saves them): under the
		/// settings row's lock a changed value is stored; while another user holds the lock, editing
		/// is refused.
		/// </summary>
		[Fact]
		public void NummernkreiseSpeichern()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM datensatzsperre WHERE aTabelle='lagereinrichtung'; DELETE FROM laufendenummern WHERE eKategorie=9;"
				+ "INSERT INTO laufendenummern (aBez,aWert,eKategorie,Nummernindex) VALUES ('Prüfnummer','100',9,1);", Datenbank.Tenant);
			StammEinrichtung se = StammEinrichtung.GetAktuelleEinrichtung(u);
			Assert.True(se.QueryEditmode());
			Array.Find(se.LaufendeNummern, n => n.Bezeichnung == "Prüfnummer").Wert = "250";
			se.Save();
			se.LeaveEditmode();
			Assert.Equal("250", u.Datenbankverbindung.gettext("SELECT aWert FROM laufendenummern WHERE eKategorie=9"));
			// A change discarded (Reject) is not stored by a later save.
			Array.Find(se.LaufendeNummern, n => n.Bezeichnung == "Prüfnummer").Wert = "300";
			se.Reject();
			se.Save();
			Assert.Equal("250", u.Datenbankverbindung.gettext("SELECT aWert FROM laufendenummern WHERE eKategorie=9"));

			Datenbank.Sql("INSERT INTO datensatzsperre VALUES ('lagereinrichtung',1,999);", Datenbank.Tenant);
			Assert.Throws<ApplicationException>(() => StammEinrichtung.GetAktuelleEinrichtung(u).QueryEditmode());
			Datenbank.Sql("DELETE FROM datensatzsperre WHERE aTabelle='lagereinrichtung';", Datenbank.Tenant);
		}

		/// <summary>
		/// The start after the login: the missing report runtime is reported ("Nein" goes on), the
		/// demo notice is shown, then the licence is refused with its message and the main window
		/// is not run.
		/// </summary>
		[Fact]
		public void StartEndetAnDerLizenzprüfung()
		{
			User u = Datenbank.User;
			List<string> fenster = new List<string>();
			List<Form> beantwortet = new List<Form>();
			Form main = FenvitoBaseForm.MainWindow;
			try
			{
				using (MainWindow mw = new MainWindow())
				{
					bool läuft = true;
					MitAntwort(f => (f is DemoInfoForm || f.GetType().FullName.Contains("MessageBox")) && !beantwortet.Contains(f), f =>
						{
							beantwortet.Add(f);
							fenster.Add(f.Text.Trim());
							f.DialogResult = f.Text.Contains("Fehlerhafte Installation") ? DialogResult.No : DialogResult.OK;
						},
						() => läuft = mw.MainWindow_Init(u));
					Assert.False(läuft);
				}
			}
			finally
			{
				FenvitoBaseForm.MainWindow = main;
			}
			Assert.Equal(new[] { "Fehlerhafte Installation", "FENVITO Avenue DEMO", "Lizenzfehler" }, fenster.ToArray());
		}

		[Fact]
		public void BeendenGibtGesperrteDokumenteFrei()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM kundendokumente; DELETE FROM artikeldokumente;"
				+ "INSERT INTO kundendokumente (aUser) VALUES ('" + u.ID + "'),('999');"
				+ "INSERT INTO artikeldokumente (aUser) VALUES ('" + u.ID + "');", Datenbank.Tenant);
			using (MainWindow mw = new MainWindow())
			{
				typeof(MainWindow).GetField("user", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(mw, u);
				CancelEventArgs e = new CancelEventArgs();
				MitAntwort(f => f is BeendenDlg, f => f.DialogResult = DialogResult.OK,
					() => Aufruf(mw, "OnClosing", e));
				Assert.False(e.Cancel);
			}
			DB_Connection db = u.Datenbankverbindung;
			Assert.Equal("0,999", db.gettext("SELECT GROUP_CONCAT(aUser ORDER BY aUser) FROM kundendokumente"));
			Assert.Equal("0", db.gettext("SELECT aUser FROM artikeldokumente"));
		}

		[Fact]
		public void BenutzerdialogZeigtAngemeldeteBenutzerUndLizenzen()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM Aktive_Lizenzen; DELETE FROM Lizenzen WHERE LizenzCode<>0;"
				+ "INSERT INTO Lizenzen (LizenzCode,Programm,Lizenzen,aBezeichnung) VALUES (65537,1,3,'WaWi');"
				+ "INSERT INTO Aktive_Lizenzen (LizenzCode,UID,aMandant,UserID,aUser,MandConnID,Programm,dateAlive) VALUES "
				+ "(0,'X','" + Datenbank.Tenant + "'," + u.ID + ",'" + u.Username + "'," + u.VerbindungsID + ",0,NOW()),"
				+ "(65537,'X','" + Datenbank.Tenant + "'," + u.ID + ",'" + u.Username + "'," + u.VerbindungsID + ",1,NOW());", "mandanten");
			Assert.True(Lizenzen.Init(new User2(u.Datenbankverbindung, u.Username, u.ID, u.VerbindungsID, u.LoginTime, u.Mandant)));
			Form main = FenvitoBaseForm.MainWindow;
			FenvitoBaseForm.MainWindow = new Form();
			try
			{
				using (Benutzerverwaltung.UserDialog dlg = new Benutzerverwaltung.UserDialog(u))
				{
					dlg.Aktualisieren();
					ListView benutzer = (ListView)Feld(dlg, "listView1");
					Assert.Single(benutzer.Items);
					Assert.Equal(Datenbank.Login, benutzer.Items[0].Text);
					Assert.Equal(u.ID.ToString(), benutzer.Items[0].SubItems[2].Text);
					ListView lizenzen = (ListView)Feld(dlg, "lvLizenz");
					Assert.Single(lizenzen.Items);
					Assert.Equal("WaWi", lizenzen.Items[0].Text);
					Assert.Equal("1", lizenzen.Items[0].SubItems[2].Text);
				}
			}
			finally
			{
				FenvitoBaseForm.MainWindow.Dispose();
				FenvitoBaseForm.MainWindow = main;
			}
		}

		/// <summary>
		/// Ending another user's connection: its row activated with Ctrl held, the warning answered
		/// "Ja". The server connection is killed, the user marked logged out, the row leaves the list.
		/// </summary>
		[Fact]
		public void BenutzerdialogBeendetEineFremdeVerbindung()
		{
			User u = Datenbank.User;
			DB_Connection fremd = new DB_Connection("MySQL_Direct", Datenbank.Tenant, Datenbank.Server, Datenbank.Port, Datenbank.Login, Datenbank.Password);
			string conn = fremd.gettext("SELECT CONNECTION_ID()");
			Datenbank.Sql("DELETE FROM DbVerbindungen; DELETE FROM User WHERE UserID=900 OR aUsername='fremd';"
				+ "INSERT INTO User (UserID,aUsername,bEingeloggt,CurrentPort,dateEingeloggt) VALUES (900,'fremd',1," + conn + ",NOW());"
				+ "INSERT INTO DbVerbindungen (ConnID,UserID,aHost) VALUES (" + conn + ",900,'pc2');", Datenbank.Tenant);
			Datenbank.Sql("DELETE FROM Aktive_Lizenzen;"
				+ "INSERT INTO Aktive_Lizenzen (LizenzCode,UID,aMandant,UserID,aUser,MandConnID,Programm,dateAlive) VALUES (0,'Y','" + Datenbank.Tenant + "',900,'fremd'," + conn + ",0,NOW());", "mandanten");
			Assert.True(Lizenzen.Init(new User2(u.Datenbankverbindung, u.Username, u.ID, u.VerbindungsID, u.LoginTime, u.Mandant)));
			// Mono's keyboard state: the Ctrl key held.
			Type x11 = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11");
			object tastatur = x11.GetField("Keyboard", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			byte[] tasten = (byte[])Feld(tastatur, "key_state_table");
			Form main = FenvitoBaseForm.MainWindow;
			FenvitoBaseForm.MainWindow = new Form();
			List<string> fenster = new List<string>();
			List<Form> beantwortet = new List<Form>();
			try
			{
				using (Benutzerverwaltung.UserDialog dlg = new Benutzerverwaltung.UserDialog(u))
				{
					dlg.Show();
					dlg.Aktualisieren();
					ListView benutzer = (ListView)Feld(dlg, "listView1");
					Assert.Single(benutzer.Items);
					benutzer.Items[0].Selected = true;
					tasten[0x11] = 0x80;
					MitAntwort(f => f.GetType().FullName.Contains("MessageBox") && !beantwortet.Contains(f), f =>
						{
							beantwortet.Add(f);
							fenster.Add(f.Text.Trim());
							f.DialogResult = DialogResult.Yes;
						},
						() => Aufruf(dlg, "listView1_ItemActivate", null, EventArgs.Empty));
					Assert.Empty(benutzer.Items);
				}
			}
			finally
			{
				tasten[0x11] = 0;
				FenvitoBaseForm.MainWindow.Dispose();
				FenvitoBaseForm.MainWindow = main;
			}
			Assert.Equal(new[] { "A C H T U N G", "Status" }, fenster.ToArray());
			Assert.Equal("0|0", u.Datenbankverbindung.gettext("SELECT CONCAT(bEingeloggt,'|',CurrentPort) FROM User WHERE UserID=900"));
			Assert.Equal("0", u.Datenbankverbindung.gettext("SELECT COUNT(*) FROM DbVerbindungen"));
			Assert.Equal("0", u.Datenbankverbindung.gettext("SELECT COUNT(*) FROM information_schema.PROCESSLIST WHERE ID=" + conn));
		}

		[Fact]
		public void MehrsprachentexteEntflechten()
		{
			// Two text modules share a text: the second gets its own copy, the first keeps it.
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM Textmodul; DELETE FROM SprachText WHERE TexteID=98765;"
				+ "INSERT INTO Textmodul (glTextModulID,aTextNr,TexteID) VALUES (1,'T1',98765),(2,'T2',98765);"
				+ "INSERT INTO SprachText (TexteID,SprachID,aText) VALUES (98765," + u.Mandant.SprachID + ",'MfG');", Datenbank.Tenant);
			string meldung = null;
			using (MainWindow mw = new MainWindow())
			{
				Setze(mw, "user", u);
				MitAntwort(f => f.GetType().Name == "MessageBoxForm", f => { meldung = f.Text + "|" + Feld(f, "msgbox_text"); f.Close(); },
					() => Aufruf(mw, "Fix_Mehrsprachentext"));
			}
			// Records of other tests may share texts too: the run ends with its summary, not an error.
			Assert.StartsWith(" Mehrsprachenprüfung|Es wurden ", meldung);
			DB_Connection db = u.Datenbankverbindung;
			Assert.Equal("1", db.gettext("SELECT COUNT(*) FROM Textmodul WHERE TexteID=98765"));
			Assert.Equal("MfG", db.gettext("SELECT s.aText FROM Textmodul t JOIN SprachText s ON s.TexteID=t.TexteID WHERE t.TexteID<>98765"));
		}

		[Fact]
		public void Stamm2KatalogÜbernimmtDenEinkaufspreis()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM lieferantenartikelstamm; DELETE FROM varianten; DELETE FROM basisartikel; DELETE FROM einkauffaktor;"
				+ "INSERT INTO basisartikel (BasisArtikelID,fpEKMenge,aEKEinheit,fpFaktorEKzuVK) VALUES (1,10,'kg',2);"
				+ "INSERT INTO varianten (VariantenID,BasisArtikelID,fpEKP) VALUES (10,1,2.5);"
				+ "INSERT INTO einkauffaktor (EKFaktorID,fpEKMenge,aEKEinheit,fpFaktorEKzuVK) VALUES (3,1,'St',1),(4,10,'kg',2);"
				+ "INSERT INTO lieferantenartikelstamm (VariantenID,aBestellnummer,fpPreis,EKFaktorID) VALUES (10,'B-1',9.99,3);", Datenbank.Tenant);
			// The window starts on "Alle".
			using (Stamm2Katalog s2k = new Stamm2Katalog())
				MitAntwort(f => f.GetType().FullName.StartsWith("System.Windows.Forms.CommonDialog"), DateidialogSchließen(),
					() => Aufruf(s2k, "PreiseÜbernehmen"));
			Assert.Equal("2.5000|4", u.Datenbankverbindung.gettext("SELECT CONCAT(fpPreis,'|',EKFaktorID) FROM lieferantenartikelstamm"));
		}

		/// <summary>"Auswahl" restricted to one supplier: only that supplier's catalogue item takes the price.</summary>
		[Fact]
		public void Stamm2KatalogNurFürDenGewähltenLieferanten()
		{
			Assert.Equal("A-1|2.5000,B-1|9.9900", Stamm2KatalogAuswahl(s2k => ((LieferantenModul.LieferantenPicker)Feld(s2k, "ucLieferant")).LieferantID = 5));
		}

		/// <summary>"Auswahl" with a catalogue item's order number typed: only that item takes the price.</summary>
		[Fact]
		public void Stamm2KatalogNurFürDenGetipptenKatalogartikel()
		{
			Assert.Equal("A-1|9.9900,B-1|2.5000", Stamm2KatalogAuswahl(s2k =>
				Eintippen((Control)typeof(BasePicker).GetField("tbNummer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Feld(s2k, "ucArtikel")), "B-1", DialogResult.None)));
		}

		/// <summary>
		/// Both suppliers' catalogues hold an item B-1; B-1 typed, then supplier B
		/// (70006) typed: the number is looked up in B's catalogue, and only B's item takes the price.
		/// </summary>
		[Fact]
		public void Stamm2KatalogArtikelDesGewähltenLieferanten()
		{
			Func<object, Control> nummer = picker => (Control)typeof(BasePicker).GetField("tbNummer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(picker);
			Assert.Equal("B-1|9.9900,B-1|2.5000", Stamm2KatalogAuswahl(s2k =>
			{
				Datenbank.Sql("UPDATE lieferantenartikelstamm SET aBestellnummer='B-1'", Datenbank.Tenant);
				Eintippen(nummer(Feld(s2k, "ucArtikel")), "B-1", DialogResult.None);
				Eintippen(nummer(Feld(s2k, "ucLieferant")), "70006", DialogResult.None);
			}));
		}

		/// <summary>
		/// The article K20 and it in both suppliers' catalogues (priced per 10),
		/// imported as the import window runs its profiles (K20-100 and K20-200 from 70005, K20-100 from
		/// 70006); then supplier 70005 and K20-200 typed: the imported item is found and takes the
		/// article's purchase price (none yet). It takes the article's purchase factor
		/// too (per 1), which no row held yet, so the same transfer again finds it.
		/// </summary>
		[Fact]
		public void Stamm2KatalogFindetImportierteKatalogartikel()
		{
			Func<object, Control> nummer = picker => (Control)typeof(BasePicker).GetField("tbNummer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(picker);
			Action<Stamm2Katalog> filter = s2k =>
			{
				Eintippen(nummer(Feld(s2k, "ucLieferant")), "70005", DialogResult.None);
				Eintippen(nummer(Feld(s2k, "ucArtikel")), "K20-200", DialogResult.None);
			};
			Assert.Equal("A-1|9.9900,B-1|9.9900,K20-100|9.9900,K20-100|9.9900,K20-200|0.0000", Stamm2KatalogAuswahl(filter, () =>
			{
				BenutzerimportTests.Anmelden();
				Benutzerimport.Base.Profil a = BenutzerimportTests.Profil(Benutzerimport.Base.ImportTyp.ARTIKEL, new Import.DataSetKlassen.WaWi.WaWiDataSet().Artikel,
					BenutzerimportTests.Datei("K20;Kappe"), "Artikelnummer1", "Artikelbezeichnung1");
				Benutzerimport.Dialoge.ImportDialog.Importieren(new Benutzerimport.Base.Profil(a.ID, Benutzerimport.Base.ImportModus.Optional));
				Benutzerimport.Base.Profil p = BenutzerimportTests.Profil(Benutzerimport.Base.ImportTyp.KATALOGARTIKEL, new Import.DataSetKlassen.WaWi.WaWiDataSet().Katalogartikel,
					BenutzerimportTests.Datei("K20;70005;K20-100;9,99;10", "K20;70005;K20-200;9,99;10", "K20;70006;K20-100;9,99;10"), "ArtikelNr", "LieferantenNr", "BestellNr", "PreisEK", "PreisPro");
				Benutzerimport.Dialoge.ImportDialog.Importieren(new Benutzerimport.Base.Profil(p.ID, Benutzerimport.Base.ImportModus.Optional));
			}));
			Assert.StartsWith("1 Katalogartikel gefunden", Stamm2KatalogÜbernehmen(filter));
		}

		/// <summary>
		/// Two suppliers' catalogue items A-1 and B-1 (9.99, the article's purchase price 2.50), and
		/// those the katalog step adds; the transfer run on "Auswahl" with the filter set; the items'
		/// order numbers and prices after it (by number and supplier).
		/// </summary>
		private static string Stamm2KatalogAuswahl(Action<Stamm2Katalog> filter, Action katalog = null)
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM lieferantenartikelstamm; DELETE FROM varianten; DELETE FROM basisartikel; DELETE FROM einkauffaktor; DELETE FROM kunden WHERE KundenID>2;"
				+ "INSERT INTO kunden (KundenID,Nummer,eTyp,aFirm1) VALUES (5,70005,2,'Lieferant A'),(6,70006,2,'Lieferant B');"
				+ "INSERT INTO basisartikel (BasisArtikelID,fpEKMenge,aEKEinheit,fpFaktorEKzuVK) VALUES (1,1,'St',1);"
				+ "INSERT INTO varianten (VariantenID,BasisArtikelID,fpEKP) VALUES (10,1,2.5);"
				+ "INSERT INTO einkauffaktor (EKFaktorID,fpEKMenge,aEKEinheit,fpFaktorEKzuVK) VALUES (3,1,'St',1);"
				+ "INSERT INTO lieferantenartikelstamm (VariantenID,LieferantID,aBestellnummer,fpPreis,EKFaktorID) VALUES (10,5,'A-1',9.99,3),(10,6,'B-1',9.99,3);", Datenbank.Tenant);
			katalog?.Invoke();
			Stamm2KatalogÜbernehmen(filter);
			return u.Datenbankverbindung.gettext("SELECT GROUP_CONCAT(aBestellnummer,'|',fpPreis ORDER BY aBestellnummer, LieferantID) FROM lieferantenartikelstamm");
		}

		/// <summary>The transfer run on "Auswahl" with the filter set; its log.</summary>
		private static string Stamm2KatalogÜbernehmen(Action<Stamm2Katalog> filter)
		{
			using (Stamm2Katalog s2k = new Stamm2Katalog())
			{
				((RadioButton)Feld(s2k, "rbAuswahl")).Checked = true;
				filter(s2k);
				MitAntwort(f => f.GetType().FullName.StartsWith("System.Windows.Forms.CommonDialog"), DateidialogSchließen(),
					() => Aufruf(s2k, "PreiseÜbernehmen"));
				return ((TextBox)Feld(s2k, "tbLog")).Text;
			}
		}

		[Fact]
		public void LizenzzahlenEinesKundenPrüfen()
		{
			// The licensed window is refused here; its check runs on the fields as the designer sets them.
			KundenModul.Lizenzverwaltung lv = (KundenModul.Lizenzverwaltung)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(KundenModul.Lizenzverwaltung));
			IntegerTextBox terminal = null;
			foreach (string feld in new[] { "itbHP_WaWi", "itbZM_Personal", "itbZM_CRM", "itbHP_RW", "itbZM_AlBh", "itbZM_Ctrl", "itbHP_Produktion", "itbZM_KapPlng", "itbHP_Terminal" })
			{
				IntegerTextBox tb = new IntegerTextBox();
				tb.Value = feld == "itbHP_WaWi" ? 5 : feld == "itbHP_Terminal" ? 6 : 1;
				Setze(lv, feld, tb);
				terminal = tb;
			}
			ErrorProvider ep = new ErrorProvider();
			Setze(lv, "errorProvider1", ep);
			Func<bool> prüfen = () => (bool)typeof(KundenModul.Lizenzverwaltung).GetMethod("CheckLizenzen", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lv, null);

			Assert.False(prüfen());
			Assert.Equal("Mehr Lizenzen als im WaWi-Hauptpaket.", ep.GetError(terminal));
			terminal.Value = 5;
			Assert.True(prüfen());
			Assert.Equal("", ep.GetError(terminal));
		}

		/// <summary>
		/// The licence window (made as its constructor makes it) has no edit mode: its counts checked
		/// with the Speichern button stay open for the next entry.
		/// </summary>
		[Fact]
		public void LizenzfensterBleibtNachSpeichernOffen()
		{
			using (KundenModul.Lizenzverwaltung lv = PPSRessourcenTests.Fenster<KundenModul.Lizenzverwaltung>())
			{
				Aufruf(lv, "InitializeComponent");
				typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null)
					.Invoke(lv, new[] { Feld(lv, "ucLizenzSuchPanel"), Feld(lv, "tabControl1"), false });
				Aufruf(lv, "UpdateButtons");
				((ToolBarButton)typeof(FenvitoBaseForm).GetField("buSpeichern", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(lv)).Enabled = true;
				lv.Show();
				((IntegerTextBox)Feld(lv, "itbHP_WaWi")).Value = 5;
				PPSRessourcenTests.Knopf(lv, "buSpeichern");
				Assert.False(((IntegerTextBox)Feld(lv, "itbHP_WaWi")).ReadOnly);
			}
		}

		/// <summary>
		/// The windows whose tool bar buttons lay under their controls (the forms'
		/// manager, whose designer sizes the buttons; the VAT layout and the asset settings, narrower
		/// than the buttons; the posting of payments and the foreign payments, their fields at the
		/// bar's height; the DATEV export and the VAT returns, their masks over its lower part; the
		/// single-order control centre, its mask over the bar's lower edge since the bar went to the
		/// back), made as the tests make licensed windows, their designer parts, shown: the control at
		/// each shown button's middle and at its lower edge is the tool bar, and the control at the top
		/// corner of the window's tab control and search panel is that control itself.
		/// </summary>
		[Fact]
		public void WerkzeugleisteVorDenFeldern()
		{
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			List<string> verdeckt = new List<string>();
			void Prüfen<T>(Action<T> schritte = null) where T : FenvitoBaseForm
			{
				using (T f = PPSRessourcenTests.Fenster<T>())
				{
					Aufruf(f, "InitializeComponent");
					schritte?.Invoke(f);
					f.Show();
					ToolBar leiste = (ToolBar)typeof(FenvitoBaseForm).GetField("toolBar", alle).GetValue(f);
					foreach (ToolBarButton b in leiste.Buttons)
						foreach (int y in new[] { b.Rectangle.Y + b.Rectangle.Height / 2, b.Rectangle.Bottom - 1 })
							if (b.Visible && f.GetChildAtPoint(new System.Drawing.Point(b.Rectangle.X + b.Rectangle.Width / 2, y), GetChildAtPointSkip.Invisible) != leiste)
								verdeckt.Add(typeof(T).Name + ": " + b.Text + " " + y);
					foreach (Control c in f.Controls)
						if (c.Visible && (c is TabControl || c is SuchPanel) && f.GetChildAtPoint(new System.Drawing.Point(c.Left + 10, c.Top + 10), GetChildAtPointSkip.Invisible) != c)
							verdeckt.Add(typeof(T).Name + ": " + c.GetType().Name);
				}
			}
			Prüfen<FormularModul.FormularVerwaltung>();
			Prüfen<FiBuModul.UStAufbauFormular>();
			Prüfen<Zahlungsverkehr.ZahlungVerbuchenFormular>();
			Prüfen<AnlagenBuchhaltung.AbuEinrichtung.AbuEinrichtungDialog>();
			Prüfen<Zahlungsverkehr.ZahlungsverkehrFormular>();
			Prüfen<DatevModul.DatevFormular>();
			Prüfen<PeriodenAbschluss.UStVAFormular>();
			Prüfen<PeriodenAbschluss.UStErklärungFormular>();
			// Its constructor goes on after the licence check: it joins the drawing panel to the window and
			// makes the fonts, which its mouse handlers and Dispose use, and its own buttons, which its
			// UpdateButtons sets as it loads (missing here: a NullReferenceException after the bar's place).
			System.Threading.ThreadExceptionEventHandler ohneKnöpfe = delegate { };
			Application.ThreadException += ohneKnöpfe;
			try
			{
				Prüfen<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LeitstandEinzelfertigungFormular>(f =>
				{
					object panel = Feld(f, "panelZeichenbereich");
					panel.GetType().GetField("ParentForm", alle).SetValue(panel, f);
					Setze(f, "regularFont", new System.Drawing.Font(f.Font, System.Drawing.FontStyle.Regular));
					Setze(f, "boldFont", new System.Drawing.Font(f.Font, System.Drawing.FontStyle.Bold));
				});
			}
			finally
			{
				Application.ThreadException -= ohneKnöpfe;
			}
			Assert.Empty(verdeckt);
		}
	}
}
