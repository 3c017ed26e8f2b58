using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Drawing.Printing;
using System.Windows.Forms;
using Benutzerverwaltung;
using CRXI_PrintLib;
using FormularModul;
using Xunit;

namespace Fenvito.Tests
{
	public class FormularModulTests
	{
		private static void Formulare(string values)
		{
			Datenbank.Sql("DELETE FROM formulare; DELETE FROM formular_pref;"
				+ (values == "" ? "" : "INSERT INTO formulare (FormularID,aName,bGesperrt,Timestamp,Version) VALUES " + values + ";"), Datenbank.Tenant);
		}

		[Fact]
		public void FormularIDKodierenUndDekodieren()
		{
			int id = Tools.EncodeID(16, 1, 1, 1);
			Assert.Equal(268502017, id);
			int modul, maske, submaske, variante;
			Tools.DecodeID(id, out modul, out maske, out submaske, out variante);
			Assert.Equal(new[] { 16, 1, 1, 1 }, new[] { modul, maske, submaske, variante });
			// The vendor half of a submask holds variants 1..511, the user's half 512..1023.
			int min, max;
			Tools.GetMinMaxVariante(ref id, false, out min, out max);
			Assert.Equal(new[] { 268502016 + 512, 268502016 + 1023 }, new[] { min, max });
		}

		[Fact]
		public void BevorzugtesFormularWählen()
		{
			User u = Datenbank.User;
			Formulare("(268502017,'B',0,NOW(),1),(268502018,'A',0,NOW(),1),(268503041,'0',0,NOW(),1)");
			// Without a preference the first unlocked form of the submask by name.
			Assert.Equal(268502018, Tools.GetPrefForm(u.Datenbankverbindung, 268502016, ""));

			Datenbank.Sql("INSERT INTO formular_pref (FormularID,UserID,aParamName) VALUES (268502017," + u.ID + ",NULL),(268502018," + u.ID + ",'Kopie');", Datenbank.Tenant);
			Assert.Equal(268502017, Tools.GetPrefForm(u.Datenbankverbindung, 268502016, ""));
			Assert.Equal(268502018, Tools.GetPrefForm(u.Datenbankverbindung, 268502016, "Kopie"));

			// A locked form is passed over even when preferred; nothing left in range gives 0.
			Datenbank.Sql("UPDATE formulare SET bGesperrt=1 WHERE FormularID=268502017;", Datenbank.Tenant);
			Assert.Equal(268502018, Tools.GetPrefForm(u.Datenbankverbindung, 268502016, ""));
			Assert.Equal(0, Tools.GetPrefForm(u.Datenbankverbindung, Tools.EncodeID(16, 1, 3), ""));
		}

		/// <summary>The search panel of the form management, with its search field reachable.</summary>
		private class Suche : FormularSuchPanel
		{
			public void Suchen(string text)
			{
				tbSuchText.Text = text;
				SucheBeginnen();
			}
		}

		[Fact]
		public void FormulareSuchen()
		{
			User u = Datenbank.User;
			int rechnung = Tools.EncodeID((int)ModulNummer.Personal, 1, 1, 1);
			Formulare("(" + rechnung + ",'Rechnung',0,'2026-01-02 10:00:00',3),(" + (rechnung + 1) + ",'Lieferschein',0,NOW(),1),(285279233,'Rechnung Kopie',1,NOW(),1)");
			using (Suche p = new Suche())
			{
				p.Init(u);
				p.Suchen("Rech");
				ListView lv = p.ActiveListView;
				Assert.Equal(2, lv.Items.Count);
				Assert.Equal(rechnung, lv.Items[0].Tag);
				Assert.Equal(new[] { "Rechnung", "1", "Personal", "1", "1", "3" }, new[] { lv.Items[0].Text, lv.Items[0].SubItems[1].Text, lv.Items[0].SubItems[2].Text,
					lv.Items[0].SubItems[3].Text, lv.Items[0].SubItems[4].Text, lv.Items[0].SubItems[6].Text });

				// Restricted to the caller's module and mask, the other module's copy drops out.
				p.SetFormularFilter(rechnung);
				p.Suchen("Rech");
				Assert.Equal(1, lv.Items.Count);
			}
		}

		/// <summary>
		/// Copying a template stores it under the first free variant of the user's half of its
		/// submask, unlocked, named "Kopie von ...". The window is licensed and cannot be opened
		/// here, so its copy runs on the search panel and form row its constructor would set up.
		/// </summary>
		[Fact]
		public void FormularInFreieVarianteKopieren()
		{
			User u = Datenbank.User;
			int basis = Tools.EncodeID(16, 1, 1);
			Formulare("(" + (basis + 1) + ",'Rechnung',1,NOW(),4),(" + (basis + 512) + ",'Eigene',0,NOW(),1),(" + (basis + 514) + ",'Eigene 3',0,NOW(),1)");
			FormularVerwaltung fv = (FormularVerwaltung)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(FormularVerwaltung));
			System.Reflection.BindingFlags privat = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			typeof(WindowsControlLibrary.FenvitoBaseForm).GetField("dbConn", privat).SetValue(fv, u.Datenbankverbindung);
			typeof(FormularVerwaltung).GetField("zdtFormular", privat).SetValue(fv, new WindowsControlLibrary.Data.FenvitoDataTable(u.Datenbankverbindung, "formulare",
				"SELECT * FROM formulare WHERE FormularID=" + (basis + 1), null, true, new string[] { "FormularID" }));
			typeof(FormularVerwaltung).GetMethod("InitIndices", privat).Invoke(fv, null);
			using (Form fenster = new Form())
			using (Suche p = new Suche())
			{
				fenster.Controls.Add(p);
				fenster.Show();
				p.Init(u);
				p.Suchen("Rechnung");
				p.ActiveListView.Items[0].Selected = true;
				typeof(FormularVerwaltung).GetField("formularSuchPanel1", privat).SetValue(fv, p);
				typeof(FormularVerwaltung).GetMethod("Kopieren", privat).Invoke(fv, null);
			}
			Assert.Equal("Kopie von Rechnung|0|1", u.Datenbankverbindung.gettext("SELECT CONCAT(aName,'|',bGesperrt,'|',Version IS NULL) FROM formulare WHERE FormularID=" + (basis + 513)));
			Assert.Equal("4", u.Datenbankverbindung.gettext("SELECT COUNT(*) FROM formulare"));
		}

		/// <summary>
		/// The form management, made as the tests make licensed windows, then its constructor's
		/// steps but the report kernel's (it refuses this host), shown: the user's own form "Eigene"
		/// picked, Bearbeiten, renamed and saved while another user holds its row (his transaction
		/// changed it): once the server's lock wait (1 s here) runs out, the save ends in the
		/// server's error, as saving a new form does, not in a message and a save reported done.
		/// </summary>
		[Fact]
		public void BearbeitetesFormularSpeichernWährendEinAndererEsHält()
		{
			User u = Datenbank.User;
			int eigene = Tools.EncodeID((int)ModulNummer.Personal, 1, 1, 512);
			Formulare("(" + eigene + ",'Eigene',0,NOW(),1)");
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			using (FormularVerwaltung f = PPSRessourcenTests.Fenster<FormularVerwaltung>())
			{
				Func<string, object> feld = n => typeof(FormularVerwaltung).GetField(n, alle).GetValue(f);
				Action<string, object> setze = (n, wert) => typeof(FormularVerwaltung).GetField(n, alle).SetValue(f, wert);
				Action<string, object[]> aufruf = (n, args) => typeof(FormularVerwaltung).GetMethod(n, alle | System.Reflection.BindingFlags.DeclaredOnly).Invoke(f, args);
				aufruf("InitializeComponent", null);
				typeof(WindowsControlLibrary.FenvitoBaseForm).GetProperty("SecurityLevel", alle).SetValue(f, 2);
				FormularSuchPanel panel = (FormularSuchPanel)feld("formularSuchPanel1");
				typeof(WindowsControlLibrary.FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(WindowsControlLibrary.SuchPanel), typeof(TabControl), typeof(bool) }, null)
					.Invoke(f, new object[] { panel, feld("tcDummy"), false });
				aufruf("SwitchButtons", new object[] { 0 });
				setze("datensatz", new Datensatz());
				foreach (ModulNummer mnr in Enum.GetValues(typeof(ModulNummer)))
					((ComboBox)feld("zcbModules")).Items.Add(mnr);
				WindowsControlLibrary.Data.FenvitoDataTable zdt = new WindowsControlLibrary.Data.FenvitoDataTable(u.Datenbankverbindung, "formulare", "SELECT * FROM formulare WHERE FALSE", null, true, new string[] { "FormularID" });
				zdt.AutoInc = false;
				setze("zdtFormular", zdt);
				aufruf("InitIndices", null);
				f.ChangedHandlerInstallieren((Control)feld("panel1"));
				panel.Init(u);
				f.Show();
				panel.ActiveListView.Items[0].Selected = true;
				PPSRessourcenTests.Knopf(f, "buBearbeiten");
				FenvitoTests.Eintippen((Control)feld("ztbName"), "Eigene neu", DialogResult.OK);
				WindowsControlLibrary.DB_Connection fremd = new WindowsControlLibrary.DB_Connection("MySQL_Direct", Datenbank.Tenant, Datenbank.Server, Datenbank.Port, Datenbank.Login, Datenbank.Password);
				try
				{
					fremd.BeginTransaction();
					fremd.nonquery("UPDATE formulare SET aMatchcode='fremd' WHERE FormularID=" + eigene);
					u.Datenbankverbindung.nonquery("SET SESSION innodb_lock_wait_timeout=1");
					Assert.Null(FenvitoTests.Hinweis(() => Assert.ThrowsAny<System.Data.Common.DbException>(() => f.SaveFormular())));
					Assert.Equal("Eigene", panel.ActiveListView.Items[0].Text);
				}
				finally
				{
					u.Datenbankverbindung.nonquery("SET SESSION innodb_lock_wait_timeout=DEFAULT");
					fremd.Close();
				}
			}
		}

		/// <summary>
		/// Loading, printing, previewing and exporting a stored form end at the report kernels,
		/// which refuse a host that is not the vendor's signed program (like the licence).
		/// </summary>
		[Fact]
		public void DruckenEndetAnDerHostprüfungDesKernels()
		{
			User u = Datenbank.User;
			Formulare("(268502017,'Rechnung',0,NOW(),1)");
			DateTime ts;
			Assert.Throws<TypeInitializationException>(() => ReportLoader.LoadReport(268502017, out ts));
			Assert.Throws<TypeInitializationException>(() => KernelBase.CreateKernel(u));
			// The Formulartor's kernel on the subreports.
			Assert.Throws<TypeInitializationException>(() => new Kernel(u, true));

			DataSet ds = new DataSet("Rechnung");
			ArrayList parms = new ArrayList { new FormParam("Titel", "Rechnung") };
			Assert.Throws<TypeInitializationException>(() => new PreviewForm(u, 16, 1, 1, 0, parms, ds));
		}

		/// <summary>
		/// The per-form printer settings are read for the form's own rows only, and a row naming the
		/// installed printer (tests/run.sh installs one) gives its copies and its margins, stored in
		/// tenths of a millimetre, in hundredths of an inch.
		/// </summary>
		[Fact]
		public void DruckereinstellungEinesFormulars()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM DruckerParam;"
				+ "INSERT INTO DruckerParam (FormularID,UserID,aDruckerName,aPapierName,Kopien) VALUES (268502017," + u.ID + ",'Meiner','A4',2),(268502018,NULL,'Alle','A4',1);"
				+ "INSERT INTO DruckerParam (FormularID,UserID,aDruckerName,aPapierName,Kopien,RandLinks) VALUES (268502020," + u.ID + ",'Testdrucker','A4',300,254);", Datenbank.Tenant);
#pragma warning disable 612, 618
			Assert.Null(SchnelldruckEinrichtung.InitPrinter(268502019, null));
			PrinterSettings ps = SchnelldruckEinrichtung.InitPrinter(268502020, null);
#pragma warning restore 612, 618
			Assert.Equal(300, ps.Copies);
			Assert.Equal(100, ps.DefaultPageSettings.Margins.Left);
		}

		/// <summary>
		/// The per-form printer settings saved as the settings dialog saves them (no printer is
		/// installed here, so the printer name stays empty), then as the quick-print setting, which
		/// the quick-print list shows.
		/// </summary>
		[Fact]
		public void DruckereinstellungSpeichernUndSchnelldruck()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM DruckerParam;", Datenbank.Tenant);
			PRINTER_PARAMS2 pp = new PRINTER_PARAMS2();
			pp.Kopien = 3;
			pp.RandOben = 125;
			pp.Querformat = true;
			System.Reflection.MethodInfo speichern = typeof(FormularEinrichtung).GetMethod("btSave_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			using (FormularEinrichtung fe = new FormularEinrichtung(pp, 268502020, null, ""))
			{
				speichern.Invoke(fe, new object[] { null, EventArgs.Empty });
				Assert.Equal("3|125|1|0", u.Datenbankverbindung.gettext("SELECT CONCAT(Kopien,'|',RandOben,'|',bQuerformat,'|',bQuick) FROM DruckerParam WHERE FormularID=268502020 AND UserID=" + u.ID));
				((CheckBox)typeof(FormularEinrichtung).GetField("ckbQuick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(fe)).Checked = true;
				speichern.Invoke(fe, new object[] { null, EventArgs.Empty });
			}
			Assert.Equal("1|1", u.Datenbankverbindung.gettext("SELECT CONCAT(COUNT(*),'|',MAX(bQuick)) FROM DruckerParam"));
			SchnelldruckSuchPanel liste = new SchnelldruckSuchPanel();
			liste.Init(u);
			Assert.Single(liste.fenvitoListView1.Items);
			Assert.Equal(Datenbank.Login, liste.fenvitoListView1.Items[0].SubItems[3].Text);
		}

		/// <summary>
		/// OK in the form's printer settings takes them over (ApplyData): a custom format's margins,
		/// kept in tenths of a millimetre, reach the printer's page settings in hundredths of an inch.
		/// </summary>
		[Fact]
		public void DruckereinstellungÜbernehmen()
		{
			User u = Datenbank.User;
			PRINTER_PARAMS2 pp = new PRINTER_PARAMS2();
			pp.Druckername = "Testdrucker";
			pp.Papiername = "A4";
			pp.Papierquelle = "Tray 1";
			pp.Benutzerdef = true;
			pp.RandLinks = 254;
			System.Reflection.BindingFlags privat = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			using (FormularEinrichtung fe = new FormularEinrichtung(pp, 268502020, null, ""))
			{
				Assert.True((bool)typeof(FormularEinrichtung).GetMethod("ApplyData", privat).Invoke(fe, null));
				PrinterSettings ps = (PrinterSettings)typeof(FormularEinrichtung).GetField("currPS", privat).GetValue(fe);
				Assert.Equal(100, ps.DefaultPageSettings.Margins.Left);
			}
		}

		/// <summary>
		/// The quick-print setup (SchnelldruckEinrichtung), made as the tests make licensed windows,
		/// then its constructor's steps, shown, for a user who holds the forms right (45), which sets
		/// entries for any user or for all: Neu, a form picked in the form picker's list, the login as
		/// user and the first installed printer (tests/run.sh installs one), Speichern: the saved
		/// entry is shown and Bearbeiten opens it with no message; Neu, another form with no user,
		/// Speichern: stored for all users, listed with no user name.
		/// </summary>
		[Fact]
		public void SchnelldruckImFensterEinrichten()
		{
			User u = Datenbank.User;
			Formulare("(268502017,'Rechnung',0,NOW(),1),(268503041,'Lieferschein',0,NOW(),1)");
			Datenbank.Sql("DELETE FROM DruckerParam; REPLACE INTO UserRecht (UserID,aRecht,eZugriff) VALUES (" + u.ID + ",'45'," + (int)CallaTia.RoleAccess.Full + ");", Datenbank.Tenant);
			System.Reflection.BindingFlags alle = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			using (SchnelldruckEinrichtung f = PPSRessourcenTests.Fenster<SchnelldruckEinrichtung>())
			{
				Func<string, object> feld = n => typeof(SchnelldruckEinrichtung).GetField(n, alle).GetValue(f);
				Action<string, object> setze = (n, wert) => typeof(SchnelldruckEinrichtung).GetField(n, alle).SetValue(f, wert);
				Func<string, object[], object> aufruf = (n, args) => typeof(SchnelldruckEinrichtung).GetMethod(n, alle | System.Reflection.BindingFlags.DeclaredOnly).Invoke(f, args);
				aufruf("InitializeComponent", null);
				typeof(WindowsControlLibrary.FenvitoBaseForm).GetProperty("SecurityLevel", alle).SetValue(f, 2);
				SchnelldruckSuchPanel panel = (SchnelldruckSuchPanel)feld("ucSchnellDruck");
				typeof(WindowsControlLibrary.FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(WindowsControlLibrary.SuchPanel) }, null).Invoke(f, new object[] { panel });
				panel.Init(u);
				setze("datensatz", new Datensatz());
				panel.fenvitoListView1.ItemActivate += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, "ucSchnellDruck_ItemActivate");
				panel.fenvitoListView1.SelectedIndexChanged += (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, "ucSchnellDruck_SelectedIndexChanged");
				setze("currPS", new PrinterSettings());
				ComboBox drucker = (ComboBox)feld("cbPrinters");
				foreach (string d in PrinterSettings.InstalledPrinters)
					drucker.Items.Add(d);
				foreach (Duplex d in new[] { Duplex.Simplex, Duplex.Vertical, Duplex.Horizontal })
					((ComboBox)feld("zcbDuplex")).Items.Add(d);
				aufruf("LeereMaskeLaden", new object[] { true });
				aufruf("SwitchButtons", new object[] { 0 });
				f.ChangedHandlerInstallieren((Control)feld("gbMain"));
				setze("bAdmin", u.IsInRole("45"));
				setze("zdt", new WindowsControlLibrary.Data.FenvitoDataTable(u.Datenbankverbindung, "DruckerParam", "SELECT * FROM DruckerParam WHERE FALSE", null, false, "DruckerParamID"));
				f.Show();
				FormularPicker formular = (FormularPicker)feld("formularPicker");
				ComboBox formulare = formular.Controls.OfType<ComboBox>().Single();
				PPSRessourcenTests.Knopf(f, "buNeu");
				formulare.SelectedIndex = formulare.FindStringExact("Rechnung");
				((UserPicker)feld("userPicker")).Nummer = Datenbank.Login;
				drucker.SelectedIndex = 0;
				((ComboBox)feld("zcbDuplex")).SelectedItem = Duplex.Vertical;
				PPSRessourcenTests.Knopf(f, "buSpeichern");
				Assert.Equal("Rechnung", formular.Bezeichnung);
				Assert.Equal("2", u.Datenbankverbindung.gettext("SELECT eDuplex FROM DruckerParam WHERE FormularID=268502017"));
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Knopf(f, "buBearbeiten")));
				PPSRessourcenTests.Knopf(f, "buNeu");
				formulare.SelectedIndex = formulare.FindStringExact("Lieferschein");
				drucker.SelectedIndex = 0;
				PPSRessourcenTests.Knopf(f, "buSpeichern");
				Assert.Equal("NULL", u.Datenbankverbindung.gettext("SELECT IFNULL(UserID,'NULL') FROM DruckerParam WHERE FormularID=268503041"));
				Assert.Equal("Lieferschein|", panel.fenvitoListView1.SelectedItems[0].Text + "|" + panel.fenvitoListView1.SelectedItems[0].SubItems[3].Text);
			}
		}

		[Fact]
		public void SteuercodesSpeichernUndLaden()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM Steuerbefehle;", Datenbank.Tenant);
			CC_Custom neu = new CC_Custom("Etiketten", false);
			neu.BaseCC = new CC_ESC_P2();
			neu.Bold_On = "27 69 1";
			neu.Font1_Scale = 1.5f;
			neu.OffsetX = 12;
			neu.Prolog = "27 64";
			neu.Comment = "Etikettendrucker";
			neu.AsgPrinter = "Nadel1\nNadel2";
			neu.CP850 = true;
			neu.SaveConfig();
			Assert.False(neu.IsNew);

			CC_Custom cc = new CC_Custom("Etiketten", true);
			Assert.Equal("Etiketten", cc.Name);
			// Named as "entry;base", as a report's DruckerCode may name it, the entry is found too.
			Assert.Equal("Etikettendrucker", new CC_Custom("Etiketten;ESC/P2", true).Comment);
			Assert.Equal("ESC/P2", cc.BaseCC.Name);
			Assert.Equal("27 69 1", cc.Bold_On);
			Assert.Equal(1.5f, cc.Font1_Scale);
			Assert.Equal(12, cc.OffsetX);
			Assert.Equal("27 64", cc.Prolog);
			Assert.Equal("Etikettendrucker", cc.Comment);
			Assert.Equal("Nadel1\nNadel2", cc.AsgPrinter);
			Assert.True(cc.CP850);
			// Codes not stored come from the base set.
			Assert.Equal(new CC_ESC_P2().Italic_On, cc.Italic_On);
			Assert.Equal(new byte[] { 27, 36, 44, 1 }, cc.MoveAbs_X(300));
		}

		[Fact]
		public void SteuercodesLeereUndUngültigeWerte()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM Steuerbefehle;"
				+ "INSERT INTO Steuerbefehle (aName,aBaseCC,Codepage,tCodes) VALUES ('Rechnung','pcl iii',8859,'F1 \\nC1 12\\nC2 x\\nOX 1.5\\nZZ 7\\nOY 4'),"
				+ "('Alt','Typenrad',8859,'');", Datenbank.Tenant);
			CC_Custom cc = new CC_Custom("Rechnung", true);
			// The base name matches in any case; an empty value keeps the base set's code.
			Assert.Equal("PCL III", cc.BaseCC.Name);
			Assert.Equal(new CC_PCL_III().Bold_On, cc.Bold_On);
			// A scale is held to -10..10 and unreadable text gives 3; an unreadable number gives 0.
			Assert.Equal(10f, cc.Font1_Scale);
			Assert.Equal(3f, cc.Font2_Scale);
			Assert.Equal(0, cc.OffsetX);
			Assert.Equal(4, cc.OffsetY);
			Assert.False(cc.CP850);

			Assert.Throws<Exception>(() => new CC_Custom("Alt", true));
			Assert.Throws<Exception>(() => new CC_Custom("Fehlt", true));
		}

		[Fact]
		public void SteuercodesEinrichten()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM Steuerbefehle;", Datenbank.Tenant);
			// A new set stores every code of its base set.
			CC_Custom cc = SteuercodesSetup.Anlegen("Lieferschein", new CC_Epson_FX_LX());
			Assert.Equal(new[] { "Lieferschein" }, SteuercodesSetup.Namen());
			Assert.Equal("EPSON FX/LX", cc.BaseCC.Name);
			Assert.Equal(60, cc.DpiX);
			Assert.Equal("27 69", cc.Bold_On);

			SteuercodesSetup.Speichern(cc, new Hashtable { { "Bold_On", "27 71" }, { "OffsetX", "5" }, { "Font1_Scale", "2" } });
			CC_Custom geladen = new CC_Custom("Lieferschein", true);
			Assert.Equal("27 71", geladen.Bold_On);
			Assert.Equal(5, geladen.OffsetX);
			Assert.Equal(2f, geladen.Font1_Scale);
			Assert.Equal("27 70", geladen.Bold_Off);

			SteuercodesSetup.Löschen("Lieferschein");
			Assert.Empty(SteuercodesSetup.Namen());
		}

		/// <summary>The address list driven through its keys, as a user picks a recipient.</summary>
		private class Adressliste : EMailListenDialog
		{
			public void Taste(Keys taste)
			{
				Message m = new Message();
				ProcessCmdKey(ref m, taste);
			}
		}

		[Fact]
		public void MailempfängerAusKontaktenWählen()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM ansprechpartner; DELETE FROM kunden WHERE KundenID>2; DELETE FROM personal WHERE aEmail<>'' OR Nummer IN (9011,9012); DELETE FROM leiharbeiter WHERE LeihArbID>1;"
				+ "INSERT INTO ansprechpartner (KundenID,aVName,aName,aFirmBez1,aEMail) VALUES (3,'Hans','Meier','Meier GmbH','hans@meier.de');"
				+ "INSERT INTO kunden (KundenID,Nummer,eTyp,aFirm1,aEmail) VALUES (3,10001,1,'Meier GmbH','info@meier.de'),(4,10002,1,'Ohne Mail','');"
				+ "INSERT INTO personal (Nummer,aVName,aName,aEmail,bMitarbeiternochaktiv) VALUES (9011,'Eva','Aktiv','eva@firma.de',1),(9012,'Ex','Weg','ex@firma.de',0);"
				+ "INSERT INTO leiharbeiter (Nummer,aVName,aName,aEmail,bNochaktiv) VALUES (9011,'Leo','Leih','leo@firma.de',1);", Datenbank.Tenant);

			using (Adressliste dlg = new Adressliste())
			{
				// Everyone with an address, staff only while still active.
				ListView lv = (ListView)dlg.Controls.Find("lvEmail", true)[0];
				Assert.Equal(4, lv.Items.Count);

				dlg.tbSuche.Text = "info*";
				Assert.Equal(1, lv.Items.Count);
				Assert.Equal("Geschäftspartner", lv.Items[0].SubItems[3].Text);
				// F8 takes the first entry, Enter hands it on as name and address.
				dlg.Show();
				dlg.Taste(Keys.F8);
				dlg.Taste(Keys.Return);
				Assert.Equal(DialogResult.OK, dlg.DialogResult);
				Assert.Equal("Meier GmbH <info@meier.de>", dlg.EMail);
			}
		}

		// A contact person imported (the import the import windows run) is listed
		// in the address list with his name and found by it.
		[Fact]
		public void ImportierterAnsprechpartnerMitNamenInDerAdressliste()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM ansprechpartner WHERE aEMail='hauke@fisch.de'; DELETE FROM kunden WHERE Nummer=10401;"
				+ "INSERT INTO kunden (Nummer,eTyp,aFirm1) VALUES (10401,1,'Fischhandel Nord');", Datenbank.Tenant);
			Import.DataSetKlassen.WaWi.WaWiDataSet ds = new Import.DataSetKlassen.WaWi.WaWiDataSet();
			var r = ds.Ansprechpartner.NewAnsprechpartnerRow();
			r.Firmenbezeichnung1 = "Fischhandel Nord";
			r.Vorname = "Hauke";
			r.Name = "Petersen";
			r.EMail = "hauke@fisch.de";
			ds.Ansprechpartner.Rows.Add(r);
			Import.ImportFactorys.WaWi.WaWiImport.ImportAnsprechpartner(ds);

			using (Adressliste dlg = new Adressliste())
			{
				dlg.tbSuche.Text = "Petersen";
				ListViewItem zeile = ((ListView)dlg.Controls.Find("lvEmail", true)[0]).Items.Cast<ListViewItem>().Single();
				Assert.Equal(new[] { "Hauke Petersen", "hauke@fisch.de" }, new[] { zeile.SubItems[0].Text, zeile.SubItems[2].Text });
			}
		}
	}
}
