using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using Benutzerverwaltung;
using EDIFACT;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	public class EDIFACTTests
	{
		/// <summary>A transaction is stored with its interchange and read back whole.</summary>
		[Fact]
		public void TransaktionSpeichernUndLaden()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM edifacttransaktionen;", Datenbank.Tenant);
			byte[] interchange = Encoding.UTF8.GetBytes("<profil><name>R1</name></profil>");
			Transaktion t = new Transaktion();
			t.Nummer = "T-1";
			t.Bezeichnung = "Bestellungen März";
			t.ErstellDatum = new FenvitoDate(new System.DateTime(2024, 3, 20));
			t.Status = 'D';
			t.ProfilID = 3;
			t.KundenID = "10001";
			t.DateiName = "orders.edi";
			t.Interchange = interchange;
			t.Log = "";
			t.Save();

			Transaktion geladen = new Transaktion(t.ID);
			Assert.Equal("T-1", geladen.Nummer);
			Assert.Equal('D', geladen.Status);
			Assert.Equal(3, geladen.ProfilID);
			Assert.Equal("10001", geladen.KundenID);
			// The whole blob comes back, its closing '>' included, so it loads as XML again.
			Assert.Equal(interchange, geladen.Interchange);
		}

		/// <summary>The interface paths linked to a message type, grouped by their first path part.</summary>
		[Fact]
		public void SchnittstellenEinesNachrichtentyps()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM schnittstellendefinition; DELETE FROM edifactschnittstelle; DELETE FROM edifactmessage;"
				+ "INSERT INTO edifactmessage (aTyp,aVersion) VALUES ('ORDERS','D96A'),('INVOIC','D96A');"
				+ "INSERT INTO schnittstellendefinition (SchnittstellendefinitionID,aBezeichner,aInternebezeichnung,aBeschreibung) VALUES"
				+ " (1,'Nummer','EinkaufsBeleg\\\\BelegNummer','Belegnummer'),(2,'Datum','EinkaufsBeleg\\\\BelegDatum','Belegdatum'),(3,'Firma','Kunde\\\\Firma','');"
				+ "INSERT INTO edifactschnittstelle (SchnittstellenID,aNachrichtentyp,aNachrichtenversion) VALUES (1,'ORDERS','D96A'),(2,'ORDERS','D96A'),(3,'INVOIC','D96A');",
				Datenbank.Tenant);

			TreeListViewItem root = new EdifactSchnittstelle("ORDERS", "D96A").Elemente;

			Assert.Equal(1, root.Items.Count);
			TreeListViewItem gruppe = root.Items[0];
			Assert.Equal("EinkaufsBeleg", gruppe.SubItems[0].Text);
			Assert.Equal(2, gruppe.Items.Count);
			Assert.Equal("Nummer", gruppe.Items[0].SubItems[0].Text);
			Assert.Equal("1", gruppe.Items[0].SubItems[1].Text);
			Assert.Equal("Belegdatum", gruppe.Items[1].Tag);

			// A path of the same first part after one of another part joins its group.
			Datenbank.Sql("INSERT INTO schnittstellendefinition (SchnittstellendefinitionID,aBezeichner,aInternebezeichnung,aBeschreibung) VALUES (4,'Lieferdatum','EinkaufsBeleg\\\\Lieferdatum','');"
				+ "INSERT INTO edifactschnittstelle (SchnittstellenID,aNachrichtentyp,aNachrichtenversion) VALUES (3,'ORDERS','D96A'),(4,'ORDERS','D96A');", Datenbank.Tenant);
			root = new EdifactSchnittstelle("ORDERS", "D96A").Elemente;
			Assert.Equal(2, root.Items.Count);
			Assert.Equal(3, root.Items[0].Items.Count);
			Assert.Equal("Kunde", root.Items[1].SubItems[0].Text);
		}

		/// <summary>A date element is written in the format its qualifier code names.</summary>
		[Fact]
		public void DatumNachQualifierFormatieren()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM edifactqualifier;"
				+ "INSERT INTO edifactqualifier (aCode,aVersion,bLobqualifier) VALUES ('2379','D96A',"
				+ "'<qualifier><values><value id=\"102\">CCYYMMDD</value><value id=\"203\">CCYYMMDDHHMM</value><value id=\"610\">CCYYMM</value></values></qualifier>');",
				Datenbank.Tenant);
			EdifactFunktionen f = new EdifactFunktionen();

			Assert.Equal("202403051407", f.DatumFormatieren("2024-03-05 14:07:09", "203", "2379", "D96A"));
			// MM after the year is the month, also with no day after it.
			Assert.Equal("202403", f.DatumFormatieren("2024-03-05 14:07:09", "610", "2379", "D96A"));
			// A code the qualifier does not list falls back to CCYYMMDD.
			Assert.Equal("20240305", f.DatumFormatieren("2024-03-05 14:07:09", "999", "2379", "D96A"));
			// The mapping editor writes the date function without a field as DatumFormatieren(code, qualifier, version).
			Assert.Equal("DTM+" + System.DateTime.Now.ToString("yyyyMMdd"),
				EdifactParser.Zuordnung_Funktion(u.Datenbankverbindung, "DTM+#FS#DatumFormatieren(102, 2379, D96A)#FE#", null, null));
		}

		private static readonly TreeListViewColumnIndex Spalten = new TreeListViewColumnIndex(0, 2, 3, 4, 5, 6, 7, 1, 8);

		private static TreeListViewItem Zeile(string text, string tag, string zuordnung)
		{
			TreeListViewItem item = new TreeListViewItem(new string[9]);
			item.SubItems[Spalten.struktur].Text = text;
			item.SubItems[Spalten.Zuordnung].Text = zuordnung;
			item.Tag = tag;
			return item;
		}

		private static int ProfilSpeichern(string name, string typ, byte[] xml)
		{
			User u = Datenbank.User;
			return u.Datenbankverbindung.InsertValues_ID("edifactprofil", new Parameter("aName", name), new Parameter("aTyp", typ), new Parameter("bLobprofil", xml));
		}

		/// <summary>A profile built in the structure tree is stored as XML and read back into the tree.</summary>
		[Fact]
		public void ProfilAusStrukturUndZurück()
		{
			User u = Datenbank.User;
			TreeListViewItem wurzel = new TreeListViewItem(new string[9]);
			TreeListViewItem unb = Zeile("UNB", "segment", "");
			TreeListViewItem s001 = Zeile("S001", "composite", "");
			s001.Items.Add(Zeile("0001", "field", "UNOC"));
			s001.Items.Add(Zeile("0002", "field", "3"));
			unb.Items.Add(s001);
			unb.Items.Add(Zeile("0020", "field", "#PS#7#PE#"));
			wurzel.Items.Add(unb);

			byte[] xml = EdifactParser.XMLProfilErzeugen(u.Datenbankverbindung, "rahmen", wurzel, Spalten);
			int id = ProfilSpeichern("Rahmen", "rahmen", xml);
			XmlDocument geladen = EdifactParser.ProfilLaden(u.Datenbankverbindung, id.ToString());
			TreeListViewItem struktur = EdifactParser.EdifactStrukturAusProfil(u.Datenbankverbindung, geladen, Spalten, false, "");

			Assert.Equal("rahmen", geladen.DocumentElement.Name);
			TreeListViewItem segment = struktur.Items[0];
			Assert.Equal("UNB", segment.SubItems[Spalten.struktur].Text);
			Assert.Equal("composite", segment.Items[0].Tag);
			Assert.Equal("0002", segment.Items[0].Items[1].SubItems[Spalten.struktur].Text);
			Assert.Equal("3", segment.Items[0].Items[1].SubItems[Spalten.Zuordnung].Text);
			Assert.Equal("#PS#7#PE#", segment.Items[1].SubItems[Spalten.Zuordnung].Text);
		}

		/// <summary>
		/// A frame whose "Nachricht" segment names a message profile gives the interchange text:
		/// the message's segments spliced in, fields after '+', further composite parts after ':'.
		/// </summary>
		[Fact]
		public void InterchangeAusRahmenUndNachricht()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM edifactprofil;", Datenbank.Tenant);
			int orders = ProfilSpeichern("ORDERS", "message", Encoding.UTF8.GetBytes(
				"<message><name>ORDERS</name><version>D96A</version><structure>"
				+ "<segment tag=\"UNH\"><mapping/><occurrence>9</occurrence><field id=\"0062\"><mapping>1</mapping></field></segment>"
				+ "<segment tag=\"BGM\"><composite id=\"C002\"><field id=\"1001\"><mapping>220</mapping></field><field id=\"1000\"><mapping>X</mapping></field></composite>"
				+ "<field id=\"1004\"><mapping>4711</mapping></field></segment>"
				+ "<segment tag=\"UNT\"><field id=\"0074\"><mapping>3</mapping></field></segment>"
				+ "</structure></message>"));
			XmlDocument rahmen = new XmlDocument();
			rahmen.LoadXml("<rahmen><name/><version/><structure>"
				+ "<segment tag=\"UNB\"><field id=\"0001\"><mapping>UNOC</mapping></field></segment>"
				+ "<segment tag=\"Nachricht\"><mapping>" + orders + "</mapping><occurrence>1</occurrence></segment>"
				+ "<segment tag=\"UNZ\"><field id=\"0036\"><mapping>1</mapping></field></segment>"
				+ "</structure></rahmen>");

			TreeListViewItem struktur = EdifactParser.EdifactStrukturAusProfil(u.Datenbankverbindung, rahmen, Spalten, true, "0");
			string text = EdifactParser.EdifactNachrichtErzeugen("", struktur, Spalten, EdifactParser.Trennzeichen);

			Assert.Equal("UNB+UNOC'\nUNH+1'\nBGM+220:X+4711'\nUNT+3'\nUNZ+1'\n", text);
			// Header and trailer of the message carry the frame's message number.
			Assert.Equal("1", struktur.Items[1].SubItems[Spalten.Nummer].Text);
		}

		/// <summary>The chosen interface path is linked to the chosen message type when the dialog closes with OK.</summary>
		[Fact]
		public void SchnittstelleMitNachrichtentypVerknüpfen()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM schnittstellendefinition; DELETE FROM edifactschnittstelle; DELETE FROM edifactmessage;"
				+ "INSERT INTO edifactmessage (aTyp,aVersion) VALUES ('ORDERS','D96A');"
				+ "INSERT INTO schnittstellendefinition (SchnittstellendefinitionID,aBezeichner,aInternebezeichnung,aBeschreibung) VALUES (5,'Nummer','EinkaufsBeleg\\\\BelegNummer','');",
				Datenbank.Tenant);
			using (EdifactSchnittstellenDialog dlg = new EdifactSchnittstellenDialog())
			{
				System.Reflection.BindingFlags privat = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
				foreach (string liste in new[] { "lvSchnittstelle", "lvNachrichtenTypen" })
				{
					ListView lv = (ListView)typeof(EdifactSchnittstellenDialog).GetField(liste, privat).GetValue(dlg);
					System.IntPtr handle = lv.Handle;
					lv.Items[0].Selected = true;
				}
				dlg.DialogResult = DialogResult.OK;
				typeof(EdifactSchnittstellenDialog).GetMethod("EdifactSchnittstellenDialog_Closed", privat).Invoke(dlg, new object[] { dlg, System.EventArgs.Empty });
			}

			Assert.Equal("5 ORDERS D96A", u.Datenbankverbindung.gettext(
				"SELECT CONCAT(SchnittstellenID,' ',aNachrichtentyp,' ',aNachrichtenversion) FROM edifactschnittstelle"));
		}

		private const BindingFlags Privat = BindingFlags.NonPublic | BindingFlags.Instance;

		private static object Feld(object o, string name)
		{
			for (System.Type t = o.GetType(); ; t = t.BaseType)
				if (t.GetField(name, Privat | BindingFlags.DeclaredOnly) != null)
					return t.GetField(name, Privat | BindingFlags.DeclaredOnly).GetValue(o);
		}

		private static void Aufruf(object o, string methode, params object[] args)
		{
			o.GetType().GetMethod(methode, Privat).Invoke(o, args);
		}

		/// <summary>The D96A directory's INVOIC message (one BGM segment) and its BGM segment, as the directory files hold them.</summary>
		private const string Invoic = "<?xml version=\"1.0\" encoding=\"ISO-8859-15\"?><message><name>INVOIC</name><version>D96A</version><description>Invoice message</description><text/>"
			+ "<structure><segment tag=\"BGM\"><description>BEGINNING OF MESSAGE</description><condition>M</condition><repeatition>1</repeatition></segment></structure></message>";
		private const string Bgm = "<segment><tag>BGM</tag><name>BEGINNING OF MESSAGE</name><description/><text/><structure><field id=\"1004\"><description>Document/message number</description>"
			+ "<condition>C</condition><repeatition>1</repeatition><type>an</type><minlength>0</minlength><maxlength>35</maxlength></field></structure></segment>";

		/// <summary>
		/// The directory import (Verzeichnisse eintragen) on a folder with version D96A: the
		/// version picked in its list and OK clicked where the dialog shows it store the version's
		/// message, segment and qualifier.
		/// </summary>
		[Fact]
		public void VerzeichnisMitOkEintragen()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM edifactmessage; DELETE FROM edifactsegment; DELETE FROM edifactqualifier;", Datenbank.Tenant);
			string wurzel = Path.Combine(Path.GetTempPath(), "edifact-" + System.Guid.NewGuid().ToString("N"));
			foreach (string ordner in new[] { "messages", "segments", "qualifier" })
				Directory.CreateDirectory(Path.Combine(wurzel, "D96A", ordner));
			File.WriteAllText(Path.Combine(wurzel, "D96A", "messages", "INVOIC.xml"), Invoic);
			File.WriteAllText(Path.Combine(wurzel, "D96A", "segments", "BGM.xml"), Bgm);
			File.WriteAllText(Path.Combine(wurzel, "D96A", "qualifier", "1001.xml"), "<qualifier><values><value id=\"380\">Commercial invoice</value></values></qualifier>");
			using (EDIFACT.Tools.VerzeichnisseEintragenDialog f = PPSRessourcenTests.Fenster<EDIFACT.Tools.VerzeichnisseEintragenDialog>())
			{
				// its constructor for a folder: the designer's controls, then the folder's versions listed
				Aufruf(f, "InitializeComponent");
				f.HandBuchTyp = HandBuchTyp.EDIFACTWerkzeugkasten;
				typeof(EDIFACT.Tools.VerzeichnisseEintragenDialog).GetField("pathVerzeichnisse", Privat).SetValue(f, wurzel);
				Aufruf(f, "InitVerzeichnis");
				f.Show();
				PPSRessourcenTests.MausKlick((ListView)Feld(f, "lvNachrichtenVersionen"), 0, 20, false);
				Button ok = (Button)Feld(f, "buOK");
				// the button the mouse meets where OK shows
				Control getroffen = f.GetChildAtPoint(new System.Drawing.Point(ok.Left + ok.Width / 2, ok.Top + ok.Height / 2), GetChildAtPointSkip.Invisible);
				Assert.Same(ok, getroffen);
				PPSRessourcenTests.MausNachrichten(getroffen, new System.Drawing.Point(ok.Width / 2, ok.Height / 2), false);
			}
			Assert.Equal("INVOIC D96A", u.Datenbankverbindung.gettext("SELECT CONCAT(aTyp,' ',aVersion) FROM edifactmessage"));
			Assert.Equal("BGM D96A", u.Datenbankverbindung.gettext("SELECT CONCAT(aTag,' ',aVersion) FROM edifactsegment"));
			Assert.Equal("1001 D96A", u.Datenbankverbindung.gettext("SELECT CONCAT(aCode,' ',aVersion) FROM edifactqualifier"));
		}

		/// <summary>
		/// The mapping editor opened for a new INVOIC D96A message, to which the interface paths
		/// Rechnungsnummer and Rechnungsdatum are linked, shows the message's structure and, beside
		/// it, the linked paths under their document.
		/// </summary>
		[Fact]
		public void MappingEditorZeigtVerknüpfteSchnittstelle()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM schnittstellendefinition; DELETE FROM edifactschnittstelle; DELETE FROM edifactmessage; DELETE FROM edifactsegment;"
				+ "INSERT INTO schnittstellendefinition (SchnittstellendefinitionID,aBezeichner,aInternebezeichnung,aBeschreibung) VALUES"
				+ " (1,'Rechnungsnummer','VerkaufsBeleg\\\\BelegNummer',''),(2,'Rechnungsdatum','VerkaufsBeleg\\\\BelegDatum','');"
				+ "INSERT INTO edifactschnittstelle (SchnittstellenID,aNachrichtentyp,aNachrichtenversion) VALUES (1,'INVOIC','D96A'),(2,'INVOIC','D96A');",
				Datenbank.Tenant);
			u.Datenbankverbindung.InsertValues("edifactmessage", new Parameter("aTyp", "INVOIC"), new Parameter("aVersion", "D96A"), new Parameter("bLobmessage", (object)Encoding.UTF8.GetBytes(Invoic)));
			u.Datenbankverbindung.InsertValues("edifactsegment", new Parameter("aTag", "BGM"), new Parameter("aVersion", "D96A"), new Parameter("bLobsegment", (object)Encoding.UTF8.GetBytes(Bgm)));
			using (EdifactMappingEditor f = PPSRessourcenTests.Fenster<EdifactMappingEditor>())
			{
				// its constructor for a new message, INVOIC and D96A taken from its message type dialog
				Aufruf(f, "InitializeComponent");
				typeof(EdifactMappingEditor).GetField("bearbeitungsTyp", Privat).SetValue(f, EdifactEnums.Bearbeitungstyp.nachricht);
				foreach (string[] wert in new[] { new[] { "profilTyp", "message" }, new[] { "profilName", "Neue_Nachricht" }, new[] { "profilID", "0" },
					new[] { "msgTyp", "INVOIC" }, new[] { "msgVersion", "D" }, new[] { "msgRelease", "96A" }, new[] { "msgContrAgency", "UN" } })
					typeof(EdifactMappingEditor).GetField(wert[0], Privat).SetValue(f, wert[1]);
				Assert.Null(FenvitoTests.Hinweis(() => { Aufruf(f, "InitTVEdifactstruktur"); Aufruf(f, "InitTVDatenstruktur"); }));

				TreeListViewItem nachricht = ((TreeListView)Feld(f, "tlvEdifactStruktur")).Items[0];
				Assert.Equal("1004", nachricht.Items[0].Items[0].Text);
				TreeListView schnittstelle = (TreeListView)Feld(f, "tvDatenstruktur");
				Assert.Equal(1, schnittstelle.Items.Count);
				Assert.Equal("VerkaufsBeleg", schnittstelle.Items[0].Text);
				Assert.Equal("Rechnungsnummer", schnittstelle.Items[0].Items[0].Text);
				Assert.Equal("Rechnungsdatum", schnittstelle.Items[0].Items[1].Text);
			}
		}

		/// <summary>A segment, composite and element of a profile as the mapping editor saves them (EdifactParser.SaveNodes); a frame's message segment is an INVOIC D96A.</summary>
		private static string Segment(string tag, string zuordnung, params string[] inhalt)
		{
			return "<segment tag=\"" + tag + "\"><description>" + (tag == "Nachricht" ? "INVOIC:D96A" : "") + "</description><condition>M</condition><repeatition/><mapping>"
				+ zuordnung + "</mapping><occurrence>0</occurrence>" + string.Concat(inhalt) + "</segment>";
		}

		private static string Gruppe(string id, params string[] elemente)
		{
			return "<composite id=\"" + id + "\"><description/><condition>M</condition><repeatition/><occurrence>0</occurrence>" + string.Concat(elemente) + "</composite>";
		}

		private static string Element(string id, string zuordnung)
		{
			return "<field id=\"" + id + "\"><description/><condition>M</condition><repeatition/><type>an</type><minlength>0</minlength><maxlength>35</maxlength><mapping>"
				+ zuordnung + "</mapping><occurrence>0</occurrence></field>";
		}

		/// <summary>An INVOIC D96A message profile for invoices (Ausgangsrechnung) whose BGM carries the invoice number (interface path 1).</summary>
		private static int Nachrichtenprofil(string name)
		{
			return ProfilSpeichern(name, "message", Encoding.UTF8.GetBytes("<message><name>INVOIC</name><version>D96A</version><description/><text/><structure>"
				+ Segment("UNH", "Ausgangsrechnung", Element("0062", "1"), Gruppe("S009", Element("0065", "INVOIC"), Element("0052", "D"), Element("0054", "96A"), Element("0051", "UN")))
				+ Segment("BGM", "", Gruppe("C002", Element("1001", "380")), Element("1004", "#PS#1#PE#"))
				+ Segment("UNT", "", Element("0074", "3"), Element("0062", "1")) + "</structure></message>"));
		}

		/// <summary>
		/// The profile dialog for message profiles (the mapping editor's "Nachricht einfügen")
		/// opens with them listed and the first picked and shown; a profile picked with the mouse
		/// and OK give it to the caller.
		/// </summary>
		[Fact]
		public void ProfildialogNimmtGewähltesProfil()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM edifactprofil;", Datenbank.Tenant);
			int erstes = Nachrichtenprofil("R17 Rechnung");
			int zweites = Nachrichtenprofil("R17b Rechnung D96A");
			ProfilSpeichern("R17 Rahmen", "rahmen", Encoding.UTF8.GetBytes("<rahmen><name/><version/><structure/></rahmen>"));
			// Searched without a kind, every profile is listed, also the second time.
			EdifactProfilSuchPanel alle = new EdifactProfilSuchPanel();
			alle.User = u;
			alle.SucheBeginnen();
			alle.SucheBeginnen();
			Assert.Equal(3, alle.ActiveListView.Items.Count);
			using (EDIFACT.Dialoge.EdifactProfilDialog f = PPSRessourcenTests.Fenster<EDIFACT.Dialoge.EdifactProfilDialog>())
			{
				// its constructor for one kind of profile
				Aufruf(f, "InitializeComponent");
				EdifactProfilSuchPanel panel = (EdifactProfilSuchPanel)Feld(f, "edifactProfilSuchPanel1");
				panel.ProfilTyp = EdifactEnums.ProfilTypen.message;
				typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", Privat, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null)
					.Invoke(f, new object[] { panel, Feld(f, "tabControl2"), true });
				panel.ActiveListView.DoubleClick += (System.EventHandler)System.Delegate.CreateDelegate(typeof(System.EventHandler), f, "lvProfil_DoubleClick");
				panel.ActiveListView.SelectedIndexChanged += (System.EventHandler)System.Delegate.CreateDelegate(typeof(System.EventHandler), f, "LvProfil_SelectedIndexChanged");
				Aufruf(f, "ProfilBezeichnungenSetzen", EdifactEnums.ProfilTypen.message);
				if (panel.ActiveListView.Items.Count > 0)
					Aufruf(f, "DatenEintragen");

				Assert.Equal(2, panel.ActiveListView.Items.Count);
				Assert.Equal(erstes, f.ProfilID);
				Assert.Equal("R17 Rechnung", ((TextBox)Feld(f, "tbProfilName")).Text);
				Assert.Equal("INVOIC", ((TextBox)Feld(f, "tbNachrichtenTyp")).Text);
				// shown as the editor shows it; the second profile clicked, then OK where it shows (else the window is closed)
				bool geklickt = false;
				DialogResult antwort = DialogResult.None;
				FenvitoTests.MitAntwort(d => d == f, d =>
				{
					Button ok = (Button)Feld(f, "buOK");
					Control getroffen = f.GetChildAtPoint(new System.Drawing.Point(ok.Left + ok.Width / 2, ok.Top + ok.Height / 2), GetChildAtPointSkip.Invisible);
					if (geklickt || getroffen != ok)
					{
						f.Close();
						return;
					}
					geklickt = true;
					PPSRessourcenTests.MausKlick(panel.ActiveListView, 1, 20, false);
					PPSRessourcenTests.MausNachrichten(ok, new System.Drawing.Point(ok.Width / 2, ok.Height / 2), false);
				}, () => antwort = f.ShowDialog());
				Assert.Equal(DialogResult.OK, antwort);
				Assert.Equal(zweites, f.ProfilID);
				Assert.Equal("R17b Rechnung D96A", f.ProfilName);
				Assert.Equal(EdifactEnums.ProfilTypen.message, f.ProfilTyp);
			}
		}

		/// <summary>The transactions window as its constructor makes it.</summary>
		private static EdifactExportDialog Exportfenster()
		{
			EdifactExportDialog f = PPSRessourcenTests.Fenster<EdifactExportDialog>();
			typeof(EdifactExportDialog).GetField("tlvColInd", Privat).SetValue(f, new TreeListViewColumnIndex(0, 3, 4, 5, 6, 7, 8, 2, 1));
			typeof(EdifactExportDialog).GetField("FehlerZeichen", Privat).SetValue(f, "");
			Aufruf(f, "InitializeComponent");
			f.HandBuchTyp = HandBuchTyp.EdifactImport;
			Aufruf(f, "ButtonHinzufügen");
			((ProfilPicker)Feld(f, "profilPicker1")).ProfilTyp = "rahmen";
			typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", Privat, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool), typeof(bool) }, null)
				.Invoke(f, new object[] { Feld(f, "transaktionenSuchPanel1"), Feld(f, "tabControl1"), false, true });
			((EDIFACT.Controls.TransaktionenSuchPanel)Feld(f, "transaktionenSuchPanel1")).LvTransaktion.SelectedIndexChanged += (System.EventHandler)System.Delegate.CreateDelegate(
				typeof(System.EventHandler), f, typeof(WindowsControlLibrary.Base.FenvitoFormular).GetMethod("ActiveListView_SelectedIndexChanged", Privat));
			WindowsControlLibrary.Base.TabLoader tabLoader = (WindowsControlLibrary.Base.TabLoader)typeof(WindowsControlLibrary.Base.FenvitoFormular).GetProperty("TabLoader", Privat).GetValue(f);
			foreach (string[] tab in new[] { new[] { "tabTransaktion", "TabAllgemeinLaden" }, new[] { "tabEdifact", "TabEdifactLaden" }, new[] { "tabFehler", "TabProtokollLaden" } })
				tabLoader.Add((TabPage)Feld(f, tab[0]), (MethodInvoker)System.Delegate.CreateDelegate(typeof(MethodInvoker), f, tab[1]));
			return f;
		}

		/// <summary>The tab of the transactions window shown as its user clicks it; its preview's text.</summary>
		private static string Reiter(EdifactExportDialog f, string tab)
		{
			Assert.Null(FenvitoTests.Hinweis(() => ((TabControl)Feld(f, "tabControl1")).SelectedTab = (TabPage)Feld(f, tab)));
			return ((Control)Feld(f, "tbEdifactNachricht")).Text;
		}

		/// <summary>
		/// The transactions window (EDIFACT › Transaktionen). Neu gives a new transaction in
		/// draft, its preview empty; the frame typed into its picker lists the frame's INVOIC message,
		/// the document dialog assigns invoice R17B-0815 to it (message, invoice and Übertragen clicked,
		/// then OK); after Speichern the preview is still empty; Bearbeiten, the preview builds the
		/// interchange, and Export writes it to the file and marks the transaction exported.
		/// </summary>
		[Fact]
		public void TransaktionMitRechnungExportieren()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM edifactprofil; DELETE FROM edifacttransaktionen; DELETE FROM edifactnachrichten; DELETE FROM schnittstellendefinition;"
				+ "INSERT INTO schnittstellendefinition (SchnittstellendefinitionID,aBezeichner,aInternebezeichnung,aBeschreibung) VALUES (1,'Rechnungsnummer','VerkaufsBeleg\\\\BelegNummer','');",
				Datenbank.Tenant);
			int nachricht = Nachrichtenprofil("R17b Rechnung D96A");
			int rahmen = ProfilSpeichern("R17 Rahmen", "rahmen", Encoding.UTF8.GetBytes("<rahmen><name/><version/><description/><text/><structure>"
				+ Segment("UNB", "", Gruppe("S001", Element("0001", "UNOC"), Element("0002", "3")), Element("0020", "1")) + Segment("Nachricht", nachricht.ToString())
				+ Segment("UNZ", "", Element("0036", "1"), Element("0020", "1")) + "</structure></rahmen>"));
			BelegeModul.IBeleg rechnung = BelegeModul.Belege.BelegErzeugen(u, BelegeModul.BelegTyp.Ausgangsrechnung);
			rechnung.BelegNummer = "R17B-0815";
			rechnung.Save();
			string datei = Path.Combine(Path.GetTempPath(), "r17b-" + System.Guid.NewGuid().ToString("N") + ".edi");
			using (EdifactExportDialog f = Exportfenster())
			{
				f.Show();
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Klicken(f, "buNeu")));
				Assert.Equal("Entwurf", ((Control)Feld(f, "tbTaStatus")).Text);
				Assert.Equal("Transaktion" + ((Control)Feld(f, "tbTaID")).Text, ((Control)Feld(f, "tbTaBezeichnung")).Text);
				Assert.Equal("Es existiert noch keine Zuordnung.", Reiter(f, "tabEdifact"));
				Reiter(f, "tabTransaktion");
				((ProfilPicker)Feld(f, "profilPicker1")).TbNummer.Text = rahmen.ToString();
				ListView profildaten = (ListView)Feld(f, "lvProfildaten");
				Assert.Equal("R17b Rechnung D96A", profildaten.Items[0].SubItems[4].Text);

				// Neu in the message list opens the document dialog with its constructor's steps, on copies of the rows
				using (EDIFACT.Dialoge.BelegZuordnungDialog d = PPSRessourcenTests.Fenster<EDIFACT.Dialoge.BelegZuordnungDialog>())
				{
					typeof(EDIFACT.Dialoge.BelegZuordnungDialog).GetField("lvTemp", Privat).SetValue(d, new FenvitoListView());
					Aufruf(d, "InitializeComponent");
					EDIFACT.Controls.BelegeSuchPanel belege = (EDIFACT.Controls.BelegeSuchPanel)Feld(d, "belegeSuchPanel1");
					typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", Privat, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null)
						.Invoke(d, new object[] { belege, Feld(d, "tabControlNachrichten"), true });
					belege.ActiveListView.MultiSelect = true;
					belege.User = u;
					ListView nachrichten = (ListView)Feld(d, "lvNachrichten");
					foreach (ListViewItem zeile in profildaten.Items)
						nachrichten.Items.Add((ListViewItem)zeile.Clone());
					((Control)Feld(d, "tbProfilName")).Text = ((ProfilPicker)Feld(f, "profilPicker1")).Bezeichnung;
					((Control)Feld(d, "tbProfilNr")).Text = rahmen.ToString();
					((Control)Feld(d, "tbNachrichtenZahl")).Text = profildaten.Items.Count.ToString();
					belege.SucheBeginnen();
					Aufruf(d, "TemporäresLvFüllen");
					Aufruf(d, "UpdateButtons");
					DialogResult antwort = DialogResult.None;
					FenvitoTests.MitAntwort(x => x == d, x =>
					{
						Button ok = (Button)Feld(d, "buOK");
						Control getroffen = d.GetChildAtPoint(new System.Drawing.Point(ok.Left + ok.Width / 2, ok.Top + ok.Height / 2), GetChildAtPointSkip.Invisible);
						if (nachrichten.Items[0].SubItems[5].Text != "" || getroffen != ok)
						{
							d.Close();
							return;
						}
						PPSRessourcenTests.MausKlick(nachrichten, 0, 20, false);
						PPSRessourcenTests.MausKlick(belege.ActiveListView, 0, 60, false);
						PPSRessourcenTests.Anklicken((Control)Feld(d, "buÜbertragen"));
						PPSRessourcenTests.MausNachrichten(ok, new System.Drawing.Point(ok.Width / 2, ok.Height / 2), false);
					}, () => antwort = d.ShowDialog());
					Assert.Equal(DialogResult.OK, antwort);
					profildaten.Items.Clear();
					profildaten.Items.AddRange(d.LvNachrichten);
				}
				Assert.Equal("belegAR" + rechnung.ID, profildaten.Items[0].SubItems[5].Text);

				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Klicken(f, "buSpeichern")));
				Assert.Equal("Es existiert noch keine Zuordnung.", Reiter(f, "tabEdifact"));
				Reiter(f, "tabTransaktion");
				PPSRessourcenTests.Klicken(f, "buBearbeiten");
				Assert.Contains("BGM+380+R17B-0815'", Reiter(f, "tabEdifact"));
				// the file chosen with the file button
				((Control)Feld(f, "tbTaDateiname")).Text = datei;
				Assert.Equal("Der Exportvorgang war erfolgreich.", FenvitoTests.Hinweis(() => PPSRessourcenTests.Klicken(f, "buExport")));
			}
			Assert.Equal("UNB+UNOC:3+1'UNH+1+INVOIC:D:96A:UN'BGM+380+R17B-0815'UNT+3+1'UNZ+1+1'", File.ReadAllText(datei));
			Assert.Equal("E", u.Datenbankverbindung.gettext("SELECT aStatus FROM edifacttransaktionen"));
		}

		/// <summary>
		/// The document dialog, two invoices transferred from a message whose next row is of
		/// another profile: the second invoice gets a new row of the message's profile before it,
		/// and the other profile's row stays as it was.
		/// </summary>
		[Fact]
		public void ZweiterBelegBekommtEigeneNachricht()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM edifactprofil;", Datenbank.Tenant);
			int a = Nachrichtenprofil("R19 Rechnung A");
			int b = Nachrichtenprofil("R19 Rechnung B");
			System.Collections.Generic.List<int> rechnungen = new System.Collections.Generic.List<int>();
			foreach (string nummer in new[] { "R19-1", "R19-2" })
			{
				BelegeModul.IBeleg rechnung = BelegeModul.Belege.BelegErzeugen(u, BelegeModul.BelegTyp.Ausgangsrechnung);
				rechnung.BelegNummer = nummer;
				rechnung.Save();
				rechnungen.Add(rechnung.ID);
			}
			using (EDIFACT.Dialoge.BelegZuordnungDialog d = PPSRessourcenTests.Fenster<EDIFACT.Dialoge.BelegZuordnungDialog>())
			{
				typeof(EDIFACT.Dialoge.BelegZuordnungDialog).GetField("lvTemp", Privat).SetValue(d, new FenvitoListView());
				Aufruf(d, "InitializeComponent");
				EDIFACT.Controls.BelegeSuchPanel belege = (EDIFACT.Controls.BelegeSuchPanel)Feld(d, "belegeSuchPanel1");
				typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", Privat, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null)
					.Invoke(d, new object[] { belege, Feld(d, "tabControlNachrichten"), true });
				belege.ActiveListView.MultiSelect = true;
				belege.User = u;
				ListView nachrichten = (ListView)Feld(d, "lvNachrichten");
				nachrichten.Items.Add(new ListViewItem(new[] { "0", "0", "INVOIC", "D96A", "R19 Rechnung A", "" }) { Tag = a.ToString() });
				nachrichten.Items.Add(new ListViewItem(new[] { "0", "0", "INVOIC", "D96A", "R19 Rechnung B", "" }) { Tag = b.ToString() });
				d.Show();
				PPSRessourcenTests.MausKlick(nachrichten, 0, 20, false);
				ListViewItem[] gewählt = belege.ActiveListView.Items.Cast<ListViewItem>().Where(i => rechnungen.Contains(System.Convert.ToInt32(i.Tag))).ToArray();
				foreach (ListViewItem beleg in gewählt)
					beleg.Selected = true;
				gewählt[0].Focused = true;
				PPSRessourcenTests.Anklicken((Control)Feld(d, "buÜbertragen"));

				Assert.Equal(gewählt.Select(i => "beleg" + i.SubItems[0].Text + i.Tag).Concat(new[] { "" }), nachrichten.Items.Cast<ListViewItem>().Select(i => i.SubItems[5].Text));
				Assert.Equal(new[] { "R19 Rechnung A", "R19 Rechnung A", "R19 Rechnung B" }, nachrichten.Items.Cast<ListViewItem>().Select(i => i.SubItems[4].Text));
			}
		}

		/// <summary>
		/// The transactions window, Neu, then its Verwerfen (as the Yes to its question or the No
		/// to the save question on closing runs it): the new transaction is dropped without an error,
		/// none is stored, and the mask shows no transaction.
		/// </summary>
		[Fact]
		public void NeueTransaktionVerwerfen()
		{
			User u = Datenbank.User;
			using (EdifactExportDialog f = Exportfenster())
			{
				f.Show();
				PPSRessourcenTests.Klicken(f, "buNeu");
				string nummer = ((Control)Feld(f, "tbTaID")).Text;
				Assert.Equal("Transaktion" + nummer, ((Control)Feld(f, "tbTaBezeichnung")).Text);
				Aufruf(f, "Verwerfen");
				Assert.Null(f.TA);
				Assert.Equal("0", u.Datenbankverbindung.gettext("SELECT COUNT(*) FROM edifacttransaktionen WHERE aNummer=@n", new Parameter("n", nummer)));
			}
		}

		/// <summary>
		/// The transactions window, a stored transaction (Neu, a frame, Speichern) edited, its
		/// name changed, then its Verwerfen: the stored name is shown and kept, its lock is left and
		/// Bearbeiten opens it again.
		/// </summary>
		[Fact]
		public void GespeicherteTransaktionVerwerfen()
		{
			User u = Datenbank.User;
			using (EdifactExportDialog f = GespeicherteTransaktion())
			{
				Control name = (Control)Feld(f, "tbTaBezeichnung");
				string gespeichert = name.Text;
				PPSRessourcenTests.Klicken(f, "buBearbeiten");
				name.Text = "R19 geändert";
				Aufruf(f, "Verwerfen");
				Assert.Equal(gespeichert, name.Text);
				Assert.Equal(gespeichert, u.Datenbankverbindung.gettext("SELECT aBezeichnung FROM edifacttransaktionen WHERE EdifacttransaktionenID=@id", new Parameter("id", f.TA.ID)));
				Assert.Equal("0", u.Datenbankverbindung.gettext("SELECT COUNT(*) FROM datensatzsperre WHERE aTabelle='edifacttransaktionen' AND DatensatzID=@id", new Parameter("id", f.TA.ID)));
				PPSRessourcenTests.Klicken(f, "buBearbeiten");
				Assert.False(((TextBox)name).ReadOnly);
			}
		}

		/// <summary>The transactions window shown, Neu, the frame "R19 Rahmen" typed into its picker, Speichern: the window with the stored transaction.</summary>
		private static EdifactExportDialog GespeicherteTransaktion()
		{
			int rahmen = ProfilSpeichern("R19 Rahmen", "rahmen", Encoding.UTF8.GetBytes("<rahmen><name/><version/><description/><text/><structure>"
				+ Segment("UNB", "", Element("0020", "1")) + "</structure></rahmen>"));
			EdifactExportDialog f = Exportfenster();
			f.Show();
			PPSRessourcenTests.Klicken(f, "buNeu");
			((ProfilPicker)Feld(f, "profilPicker1")).TbNummer.Text = rahmen.ToString();
			Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Klicken(f, "buSpeichern")));
			return f;
		}

		/// <summary>
		/// A transaction stored in the transactions window (GespeicherteTransaktion): the window, opened again, lists it
		/// as it opens, to be picked again.
		/// </summary>
		[Fact]
		public void FensterListetGespeicherteTransaktionen()
		{
			string nummer;
			using (EdifactExportDialog f = GespeicherteTransaktion())
				nummer = ((Control)Feld(f, "tbTaID")).Text;
			using (EdifactExportDialog f = Exportfenster())
			{
				f.Show();
				Assert.Contains(nummer, ((EDIFACT.Controls.TransaktionenSuchPanel)Feld(f, "transaktionenSuchPanel1")).LvTransaktion.Items.Cast<ListViewItem>().Select(i => i.Text));
			}
		}

		/// <summary>A VDA 4905 record: its fields one after the other, padded with blanks to 128 characters.</summary>
		private static string VdaSatz(params string[] felder)
		{
			return string.Concat(felder).PadRight(128) + "\r\n";
		}

		private static string VdaDatei(string satz513, string anzahl513 = "0000001")
		{
			return VdaSatz("511", "01", "K1".PadRight(9), "L1".PadRight(9), "00001", "00002", "240315", "000000")
				+ VdaSatz("512", "01", "001", "000000001", "240315", "000000000", "000000", "P-1".PadRight(22), "".PadRight(22),
					"000000004711", "A1".PadRight(5), "".PadRight(4), "  ", " ", "0", "0", "S")
				+ satz513
				+ "519" + "01" + "0000001" + "0000001" + anzahl513 + "0000000" + "0000000" + "0000000" + "0000001" + "0000000";
		}

		/// <summary>A VDA 4905 call-off is read into one call-off per date under its order number.</summary>
		[Fact]
		public void VdaLieferabrufLesen()
		{
			User u = Datenbank.User;
			VDA.VDA4905 r = new VDA.VDA4905();
			string meldung = r.LoadString(VdaDatei(VdaSatz("513", "01", "000000", "00000000", "000000", "".PadLeft(12, '0'), "".PadLeft(10, '0'),
				"240320", "000000100", "000000")));

			Assert.Equal("", meldung);
			Assert.True(r.IsOK);
			System.Collections.Generic.List<VDA.IVDAabrufdatum> abrufe = r.DatenSortiertNachAuftrag[4711UL][0].Liefertermine;
			Assert.Single(abrufe);
			Assert.Equal(100, abrufe[0].Menge);
			Assert.Equal(new System.DateTime(2024, 3, 20), abrufe[0].LieferVon);

			// A period of one week (after the key 555555) runs from its Monday to its Sunday: week 11 of 2024.
			VDA.VDA4905 woche = new VDA.VDA4905();
			woche.LoadString(VdaDatei(VdaSatz("513", "01", "000000", "00000000", "000000", "".PadLeft(12, '0'), "".PadLeft(10, '0'),
				"555555", "000000000", "240011", "000000050", "000000")));
			VDA.IVDAabrufdatum zeitraum = Assert.Single(woche.DatenSortiertNachAuftrag[4711UL][0].Liefertermine);
			Assert.Equal(new System.DateTime(2024, 3, 11), zeitraum.LieferVon);
			Assert.Equal(new System.DateTime(2024, 3, 17), zeitraum.LieferBis);

			// A file in the DOS code page: the part number's umlaut is read as such.
			string datei = Path.GetTempFileName();
			File.WriteAllBytes(datei, Encoding.GetEncoding("iso-8859-1").GetBytes(VdaDatei(VdaSatz("513", "01", "000000", "00000000", "000000", "".PadLeft(12, '0'), "".PadLeft(10, '0'),
				"240320", "000000100", "000000")).Replace("P-1  ", "B\u0081gel")));
			VDA.VDA4905 dos = new VDA.VDA4905();
			Assert.Equal("", dos.LoadFile(datei));
			Assert.Equal("Bügel", dos.DatenSortiertNachAuftrag[4711UL][0].MatNr);
			File.Delete(datei);
		}

		/// <summary>A trailer counting two 513 records where the file holds one: the mismatch is reported and the file is not OK to import.</summary>
		[Fact]
		public void VdaZählerAbweichungIstNichtOK()
		{
			User u = Datenbank.User;
			VDA.VDA4905 r = new VDA.VDA4905();
			string meldung = r.LoadString(VdaDatei(VdaSatz("513", "01", "000000", "00000000", "000000", "".PadLeft(12, '0'), "".PadLeft(10, '0'),
				"240320", "000000100", "000000"), "0000002"));

			Assert.Equal("Anzahl Sätze 513 (1) weicht von Prüfwert ab (2).", meldung);
			Assert.False(r.IsOK);
		}

		/// <summary>A backlog slot (date key 333333) is kept and the slots after it are still read.</summary>
		[Fact]
		public void VdaRückstandWirdGelesen()
		{
			User u = Datenbank.User;
			VDA.VDA4905 r = new VDA.VDA4905();
			string meldung = r.LoadString(VdaDatei(VdaSatz("513", "01", "000000", "00000000", "000000", "".PadLeft(12, '0'), "".PadLeft(10, '0'),
				"333333", "000000005", "240320", "000000100", "000000")));

			Assert.Equal("", meldung);
			System.Collections.Generic.List<VDA.IVDAabrufdatum> abrufe = r.DatenSortiertNachAuftrag[4711UL][0].Liefertermine;
			Assert.Equal(2, abrufe.Count);
			Assert.Equal(VDA.VDAdatumSchlüssel.Rückstand, abrufe[0].DatumSchlüssel);
			Assert.Equal(5, abrufe[0].Menge);
			Assert.Equal(100, abrufe[1].Menge);
		}

		/// <summary>
		/// Customer 5 with plant 001 / unloading point A1 at contact 7 (address 9) and article P-1
		/// (variant 3) assigned to the customer's part number P-1; the order tables emptied.
		/// </summary>
		private static User VdaStammdaten()
		{
			// the standard sales tax key the orders take comes from the ledger set-up
			User u = BuchungModulTests.Einrichten();
			Datenbank.Sql("DELETE FROM kunden WHERE KundenID=5; DELETE FROM ansprechpartner WHERE KundenID=5 OR AnsprechpartnerID=7; DELETE FROM einkaufbeleg;"
				+ "DELETE FROM einkaufartikelpositionen; DELETE FROM bestellunglieferanschriften; DELETE FROM VDA4905artikelzuordnung; DELETE FROM VDA4905uenummer; DELETE FROM VDA4905gpzuordnung;"
				+ "DELETE FROM varianten WHERE VariantenID=3; DELETE FROM basisartikel WHERE BasisArtikelID=3;"
				+ "INSERT INTO kunden (KundenID,Nummer,eTyp,aFirm1,aFirmBez1) VALUES (5,10005,1,'Abrufer AG','Abrufer AG');"
				+ "INSERT IGNORE INTO anschrift (AnschriftID,aStrasse,aOrt) VALUES (9,'Werkstr. 1','Ulm');"
				+ "INSERT INTO ansprechpartner (AnsprechpartnerID,KundenID,AnschriftID,AnredeID,TitelID,aVName,aName,aVDAcode) VALUES (7,5,9,1,1,'Max','Lager','001A1');"
				+ "INSERT INTO basisartikel (BasisArtikelID) VALUES (3);"
				+ "INSERT INTO varianten (VariantenID,BasisArtikelID,aArtikelNummer,aBez) VALUES (3,3,'A-100','Halter');"
				+ "INSERT INTO VDA4905artikelzuordnung (variantenID,kundenID,aSachnummerKunde,dateLetzterAbruf) VALUES (3,5,'P-1','2024-01-01');",
				Datenbank.Tenant);
			return u;
		}

		private static string VdaImport(string satz513)
		{
			VDA.VDA4905 r = new VDA.VDA4905();
			Assert.Equal("", r.LoadString(VdaDatei(satz513)));
			r.ArtikelDatenLaden(5);
			return r.CreateImport().LieferabrufImport(null);
		}

		/// <summary>A VDA 4905 call-off becomes customer order 4711 with one delivery line of 100 for 2024-03-20.</summary>
		[Fact]
		public void VdaLieferabrufWirdAuftrag()
		{
			User u = VdaStammdaten();
			VdaImport(VdaSatz("513", "01", "000000", "00000000", "000000", "".PadLeft(12, '0'), "".PadLeft(10, '0'),
				"240320", "000000100", "000000"));

			VerkaufsModul.VerkaufsBeleg auftrag = VerkaufsModul.VerkaufsBeleg.LadeAuftrag("4711", 5);
			Assert.Equal(BelegeModul.BelegTyp.KundenAuftrag, auftrag.BelegTyp);
			BelegeModul.IArtikelPosition p = Assert.Single(auftrag.ArtikelPositionen);
			Assert.Equal(3, p.ArtikelID);
			Assert.Equal(100m, p.Menge);
			Assert.Equal(new System.DateTime(2024, 3, 20), p.FälligkeitsDatum.Date);
			Assert.Equal("001", p.Lieferanschrift.VDAwk);
			Assert.Equal("2", u.Datenbankverbindung.gettext("SELECT letzteNummer FROM VDA4905uenummer WHERE kundeID=5"));
		}

		/// <summary>A second call-off for the same date changes the quantity of the order's line instead of adding one.</summary>
		[Fact]
		public void VdaZweiterAbrufÄndertDiePosition()
		{
			VdaStammdaten();
			VdaImport(VdaSatz("513", "01", "000000", "00000000", "000000", "".PadLeft(12, '0'), "".PadLeft(10, '0'),
				"240320", "000000100", "000000"));
			string meldung = VdaImport(VdaSatz("513", "01", "000000", "00000000", "000000", "".PadLeft(12, '0'), "".PadLeft(10, '0'),
				"240320", "000000150", "000000"));

			BelegeModul.IArtikelPosition p = Assert.Single(VerkaufsModul.VerkaufsBeleg.LadeAuftrag("4711", 5).ArtikelPositionen);
			Assert.Equal(150m, p.Menge);
			Assert.Contains("Es wurden bestehende Auftragspositionen verändert.", meldung);
		}

		/// <summary>A line partly invoiced (40 of 100) is changed by a call-off not below what is invoiced.</summary>
		[Fact]
		public void VdaAbrufÄndertTeilberechnetePosition()
		{
			User u = VdaStammdaten();
			VdaImport(VdaSatz("513", "01", "000000", "00000000", "000000", "".PadLeft(12, '0'), "".PadLeft(10, '0'),
				"240320", "000000100", "000000"));
			BelegeModul.IArtikelPosition p = Assert.Single(VerkaufsModul.VerkaufsBeleg.LadeAuftrag("4711", 5).ArtikelPositionen);
			u.Datenbankverbindung.nonquery("INSERT INTO einkaufbeleg (BelegTyp) VALUES (@t); INSERT INTO einkaufartikelpositionen (BelegID, BestellungArtikelPositionenID, fpMenge) VALUES (LAST_INSERT_ID(), @p, 40)",
				new Parameter("t", (int)BelegeModul.BelegTyp.Ausgangsrechnung), new Parameter("p", p.ID));
			VdaImport(VdaSatz("513", "01", "000000", "00000000", "000000", "".PadLeft(12, '0'), "".PadLeft(10, '0'),
				"240320", "000000060", "000000"));

			p = Assert.Single(VerkaufsModul.VerkaufsBeleg.LadeAuftrag("4711", 5).ArtikelPositionen);
			Assert.Equal(60m, p.Menge);
		}

		/// <summary>A line whose date the next call-off no longer holds is deleted and reported.</summary>
		[Fact]
		public void VdaNichtMehrAbgerufenePositionWirdGelöscht()
		{
			VdaStammdaten();
			VdaImport(VdaSatz("513", "01", "000000", "00000000", "000000", "".PadLeft(12, '0'), "".PadLeft(10, '0'),
				"240320", "000000100", "000000"));
			string meldung = VdaImport(VdaSatz("513", "01", "000000", "00000000", "000000", "".PadLeft(12, '0'), "".PadLeft(10, '0'),
				"240327", "000000100", "000000"));

			BelegeModul.IArtikelPosition p = Assert.Single(VerkaufsModul.VerkaufsBeleg.LadeAuftrag("4711", 5).ArtikelPositionen);
			Assert.Equal(new System.DateTime(2024, 3, 27), p.FälligkeitsDatum.Date);
			Assert.Contains("'A-100'", meldung);
			Assert.Contains("gelöscht", meldung);
		}

		/// <summary>
		/// The call-off dialog takes the customer stored for the file's customer and supplier
		/// number and offers OK once each part number has its article and each unloading point its address.
		/// </summary>
		[Fact]
		public void VdaDialogFindetKundenUndGibtImportFrei()
		{
			VdaStammdaten();
			VDA.VDA4905 r = new VDA.VDA4905();
			r.LoadString(VdaDatei(VdaSatz("513", "01", "000000", "00000000", "000000", "".PadLeft(12, '0'), "".PadLeft(10, '0'),
				"240320", "000000100", "000000")));
			Datenbank.Sql("INSERT INTO VDA4905gpzuordnung (kundenID,aKundennummer,aLieferantennummer) VALUES (5,'" + r.Kundennummer + "','" + r.Lieferantennummer + "');",
				Datenbank.Tenant);

			using (VDA.VDA4905dialog d = new VDA.VDA4905dialog())
			{
				d.Initialize(r);
				Assert.Equal(5, r.KundenID);
				Assert.True(((Button)d.AcceptButton).Enabled);
			}
		}
	}
}
