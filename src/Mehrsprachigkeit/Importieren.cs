using System;
using System.Collections;
using System.Data;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;
using Fenvito.Dal;
using Fenvito.Dal.Schema;

namespace Mehrsprachigkeit
{
	public class Importieren
	{
		public String eigenesprache;		// Eigene Importierte Sprache
		public String standardsprache;		// Standardsprache Deutsch
		public int mandid;					// Selektierte MandantenspracheID
			
		//Get bzw. Set Methoden

		private String Eigenesprache
		{
			get { return eigenesprache; }
			set { eigenesprache = value; }
		}

		private String Standardsprache
		{
			get { return standardsprache; }
			set { standardsprache = value; }
		}

		private int MandID
		{
			get { return mandid; }
			set { mandid = value; }
		}
				
		
		//Konstruktor

		public Importieren()
		{
				
		}

		public void Import (String Datei)		// Importieren der Datei mit dem aktuelleln Datum
		{
			ArrayList werte = new ArrayList();			// Hier liegen die Werte der Datei

			eigenesprache ="";
			standardsprache ="";
			mandid = 0;
			
			String StringKey="";						// Allererste Spalte von MS-Access
			String Hdehnung="";							// Zweite Spalte von MS-Access
			String Text_1="";							// Dritte Spalte von MS-Access
			String dateiname="";						// in der Datei stehende DB
			String aSprache="";							// enthält die vom User ausgewählte Sprache
			int dbid =0;								// ID der Datei--> kommt aus Transkriptions-DBen ->nur für normale sprache
			int intMandId=0;							// enthält die MandantenSpracheID der selektierten Sprache
			int intSprachID=0;							// enthält die SprachID der selektierten Sprache
			int CounterAllesi=0;
			int CounterAlleSprachen=0;

			
			String cls = Path.Combine(Application.StartupPath, Datei);
	
			XmlTextReader textReader=null;

			try
			{
				textReader = new XmlTextReader(cls);
				textReader.XmlResolver = null;
			}
			catch(Exception EingabeFehler)
			{
				MessageBox.Show(Sprachtools.Translate("Fehler beim Einlesen der XML-Datei '{0}': {1}", cls, EingabeFehler.Message), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			
			try
			{
				while(textReader.Read())					// alle Daten in der Datei per schrittweise lesen einlesen-->xml	
				{
					if (textReader.NodeType==XmlNodeType.Element)	// übergebener Knotentyp einelesen
					{
						if (textReader.Name == "aSprache")
						{
							aSprache = textReader.ReadString (); 			// übergebenen Text des aktuellen Knotens lesen
						}else if (textReader.Name == "aBezeichnung")
						{
							dateiname = textReader.ReadString ();
						}else if (textReader.Name == "Schlüssel")
						{
							StringKey = textReader.GetAttribute("aKey");	// Attribute durch ,getattribute auslesen
							StringKey = StringKey.Replace("&apos;n","\n");	// Die Zeilenumbrüche wiederherstellen (Backslash n)
							StringKey = StringKey.Replace("&apos;r","\r");	// Die Zeilenumbrüche wiederherstellen (Backslash r)
							StringKey = StringKey.Replace("&apos;\"","\"");	
							StringKey = StringKey.Replace("&apos;'","'");	
							werte.Add (StringKey);							// Den Schlüssel/Key zu den anderen Werten im Array übergeben
						}else if (textReader.Name == "MaxPixel"){
							if (textReader.MoveToContent() != XmlNodeType.None)
								werte.Add (textReader.ReadString());
						}else if (textReader.Name == "Text" && textReader.MoveToContent () != XmlNodeType.None)
						{
							Text_1 = textReader.ReadString ();
			                Text_1 = Text_1.Replace("&apos;n","\n");	
							Text_1 = Text_1.Replace("&apos;r","\r");	
							Text_1 = Text_1.Replace("&apos;\"","\"");	
							Text_1 = Text_1.Replace("&apos;'","'");	
							werte.Add (Text_1); 						// Den aktuellen Text/Wert zu den anderen Werten im Array übergeben
						}
					}
				}
			}
			catch(Exception EingabeFehler)
			{
				MessageBox.Show(Sprachtools.Translate("Fehler beim Einlesen der XML-Datei '{0}': {1}", cls, EingabeFehler.Message), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				textReader.Close();
				return;
			}
			textReader.Close();
			
			DataReaderEx datenreaderDatei = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("Select * from Mandantensprache")	; // Abfrage der MandantenspracheID aus der Mandantensprache wo die aBezeichnung in der Datei übereinstimmt 
			while(datenreaderDatei.Read() == true)
			{
				if (datenreaderDatei.GetString("aBezeichnung") == dateiname)
				{
					intMandId = datenreaderDatei.GetInt32("MandantenspracheID");
				}
			}

			DataReaderEx datenreaderspr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("Select * from Sprache")	; // Abfrage der SprachID aus der Sprache wo die aSprache in der Datei übereinstimmt 
			while(datenreaderspr.Read() == true)
			{
				if (datenreaderspr.GetString("aSprache") == aSprache)
				{
					intSprachID = datenreaderspr.GetInt32("glSprachID");
				}
			}
	
			for (CounterAllesi = 0; CounterAllesi < werte.Count; CounterAllesi += 3) 	// Matrize des aktuellen Feldes wird festgesetzt	
			{
				StringKey = werte[CounterAllesi].ToString();							// aktueller Schlüssel wird gesetzt
				Hdehnung = werte[CounterAllesi+1].ToString();							// aktuelle Höhendehnung wird gesetzt
				Text_1 = werte[CounterAllesi+2].ToString();								// aktueller Text 1 wird gesetzt
				bool weiter1=true; 
				bool weiter2=true; 	

				dbid=0;
				DataReaderEx datenreaderIDExist = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM stringkey")	; 
				while(datenreaderIDExist.Read() == true && weiter1 != false)
				{
					if (StringKey == datenreaderIDExist.GetString("aKey"))					// der SpracheString (2Feld) wird selektiert
					{
						int dbValue = 0;
						dbid = datenreaderIDExist.GetInt32("StringKeyID");					// SprStringID wird gesetzt
						dbValue = datenreaderIDExist.GetInt32("MaxPixelBreite");			// MaxPixeldehnung wird gesetzt	
						
						if (Convert.ToInt32(Hdehnung) < dbValue)
						{
							Parameter MaxPixeldehnung = new Parameter("MaxPixelBreite", Convert.ToInt32(Hdehnung));	// in die gleiche Tabelle schreiben in der auch die Selektionen 
							Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("StringKey", "StringKeyID = " + dbid, MaxPixeldehnung);
						}
						
						weiter1 = false;													//while-Schleife verlassen
					}
				}
				
				// The main language's row is created at the file's first key, whether that key is
				// already in the database or new.
				if (intMandId == 0 && CounterAlleSprachen == 0) {						// neuen Mandanten in die Mandantensprache hineinschreiben
					Parameter sprachID = new Parameter("SprachID", intSprachID);	// Tabellenwerte aus der Datei
					Parameter aBezeich = new Parameter("aBezeichnung", dateiname);
					Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues("MandantenSprache", sprachID, aBezeich);
					
					DataReaderEx NewMandantID = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("Select * from Mandantensprache")	; // Übergeben werden soll die MandantenspracheID 
					while(NewMandantID.Read() == true)
					{
						if (NewMandantID.GetString("aBezeichnung") == dateiname)
						{
							CounterAlleSprachen = NewMandantID.GetInt32("MandantenspracheID");	 
						}
					}
				}

				if (dbid > 0) 																// wenn der Key bereits in der DB existiert dann von der Hauptsprache (Deutsch) weiter kopieren		
				{	
					if (intMandId ==0){														// Bedingung für die Hauptsprache--> Masterbeziehungen schreiben muss 						
						Parameter Daten1 = new Parameter("MandantenspracheID", CounterAlleSprachen);		// Tabellenwerte aus der Datei
						Parameter Daten2 = new Parameter("StringKeyID", dbid);
						Parameter Daten3 = new Parameter("aText", Text_1);

						Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues("SprachString", Daten1, Daten2, Daten3);
					}else{
						bool aTextUpdate=false;
						DataReaderEx UpdateString = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("Select aTextupdate From Sprachstring where StringKeyID = " + dbid + " and MandantenspracheID = " + intMandId)	; 
						while(UpdateString.Read() == true)
						{
							if (UpdateString.GetInt32("aTextupdate") == 1)
							{
								aTextUpdate = true; 
							}							
						}
						if (aTextUpdate == false)													// nur wenn der Text vom User noch nicht verändert wurde 
						{
							Parameter aText = new Parameter("aText", Text_1);		// Tabellen in der Datei der Objekte
							Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("SprachString", "StringKeyID = " + dbid + " and MandantenspracheID = " + intMandId, aText);
						}
					}
				}else	if (dbid == 0) {
							Parameter Key = new Parameter("aKey", StringKey);				// den Key aus der Datei in die DB schreiben
							Parameter Version = new Parameter("Version", 1);
							Parameter Pixel = new Parameter("MaxPixelBreite", Convert.ToInt32(Hdehnung));
							Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues("StringKey", Key, Version, Pixel);

							DataReaderEx StringID = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("Select * From StringKey"); 
							while(StringID.Read() == true )
							{
								if (StringID.GetString("aKey") == StringKey)
								{
									dbid = StringID.GetInt32("StringKeyID");							// den aktuellen Schlüssel aus der DB holen				
								}
							}
							
							weiter2 = false; 
						}	
				if (weiter2 == false)				// connect MandantenSpracheID and StringKeyID from StringKey 
				{
					DataReaderEx MandID = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("Select * From MandantenSprache")	; 
					
					while(MandID.Read() == true)
					{
						if (MandID.GetString("aBezeichnung") == dateiname)
						{
							int ID = MandID.GetInt32("MandantenSpracheID");
							Parameter Mandid = new Parameter ("MandantenspracheID", ID);	// den  aktuellen Schlüssel aus der DB holen				
							Parameter Stringid = new Parameter ("StringKeyID", dbid);
							Parameter AText = new Parameter ("aText", Text_1);	
							Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues("SprachString", Mandid, Stringid, AText);
						} 
						else 
						{
							int ID = MandID.GetInt32("MandantenSpracheID");
							Parameter Mandid = new Parameter ("MandantenspracheID", ID);	// den  aktuellen Schlüssel aus der DB holen				
							Parameter Stringid = new Parameter ("StringKeyID", dbid);
							Parameter AText = new Parameter ("aText", "");								// nur ein leerer String wird geschrieben	
							Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues("SprachString", Mandid, Stringid, AText);
						}
					}
					dbid =0; 
				}
			}
	
				if (intMandId == 0)			// Variablen initialisieren zur Rückgabe
				{	
					mandid = CounterAlleSprachen;
					eigenesprache = dateiname;
					standardsprache = aSprache;
				}

			// Check ob in der aktuell bearbeiteten Sprache das Wort vorkommt, wenn nicht dann löschen
			ArrayList TextCodes = new ArrayList();

			DataReaderEx dtCodeTxt = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("Select * from StringKey");
			while (dtCodeTxt.Read() == true)
			{
				bool hatInXmlFile = false;
				String CodeTxt = dtCodeTxt.GetString("aKey");
				for (int CounterAlleIds = 0; CounterAlleIds < werte.Count; CounterAlleIds += 3) 	
				{
					if (CodeTxt == werte[CounterAlleIds].ToString())
					{
						hatInXmlFile = true;
					}
				}
				if (hatInXmlFile == false)
				{
					TextCodes.Add (dtCodeTxt.GetInt32("StringKeyID"));
				}
			}
			for (int i = 0; i < TextCodes.Count; i++)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.DeleteMultipleRows("StringKey", "StringKeyID = " + (int)TextCodes[i]);
			}
		}
	}

	public class Auswertung
	{
		DataSet ds;							// DataSet
		DataTable dtk;						// DataTable Für die Gefundenen Keys
		int stringkeyID;					// Holt sich die stringkeyID für die nächste Abfrage
		int mandantenspracheID;				// Holt sich die mandantenspracheID für die nächste Abfrage
		String suchbegriff;					// Der Suchbegriff in der Textbox
		String auswahl;						// Wo man sucht
		String aktivesprache;				// Die zu sortierende Sprache
		String version;						// Zeigt die Alte Version der Xml Datei
		String leerefelder;					// Zeigt die unausgefüllten Felder
		String nichtgeändert;  				// Zeigt nur die Felder die in der Auszulagernden Sprache nicht verändert wurden
		int deutschid;						// Brauche ich um sicherzustellen das es immer eine deutsche Sprache gibt
		Fenvito.Dal.Schema.StringkeyTable strktab = Tables.Stringkey;
		Fenvito.Dal.Schema.SprachstringTable sprstrtab = Tables.Sprachstring;
		Fenvito.Dal.Schema.MandantenspracheTable mandtab = Tables.Mandantensprache;
		DB_Connection dbConn;				// Datenbankverbindung wird den anderen Variablen übergeben
		

		public int StringKeyID 
		{
			get {return stringkeyID;}
			set {stringkeyID = value;}
		}
		public String Version 
		{
			get {return version;}
			set {version = value;}
		}
		public String LeereFelder 
		{
			get {return leerefelder;}
			set {leerefelder = value;}
		}

		public int MandantenSpracheID 
		{
			get {return mandantenspracheID;}
			set {mandantenspracheID = value;}
		}
				
		public String Suchbegriff 
		{
			get {return suchbegriff;}
			set {suchbegriff = value;}
		}

		public String Aktivesprache 
		{
			get {return aktivesprache;}
			set {aktivesprache = value;}
		}

		public String Auswahl 
		{
			get {return auswahl;}
			set {auswahl = value;}
		}
				
		public int DeutschID 
		{
			get {return deutschid;}
			set {deutschid = value;}
		}

		public String Nichgeändert 
		{
			get {return nichtgeändert;}
			set {nichtgeändert = value;}
		}
		
		public DataSet Daten 
		{
			get {return ds;}
		}
		
		// Konstruktor
		public Auswertung()
		{
			dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
		}

		public void FillDataSet()		// Für die Auswertung der Suchanfrage befüllen
		{			
			ds = new DataSet("Sprachen");
			dtk = new DataTable("Liste");

			dtk.Columns.Add("ID", typeof(int));
			dtk.Columns.Add("Schlüssel", typeof(String));
			dtk.Columns.Add("Deutsch", typeof(String));
			dtk.Columns.Add("Ausgewählte Sprache", typeof(String));

			if (suchbegriff == "") {suchbegriff = "*";}
			
			String Sfehler = "SELECT k.aKey, k.Version, s.aText, s.SprachStringID, k.StringKeyID, v.aText, v.SprachStringID ";
			String Suchgrammatik = "FROM StringKey k left join SprachString s on k.StringKeyID=s.StringKeyID left join SprachString v on k.StringKeyID=v.StringKeyID WHERE s.MandantenSpracheID = " + deutschid + " and v.MandantenSpracheID = " + mandantenspracheID + version + leerefelder + nichtgeändert + " and ";

			switch (auswahl)
			{ 
				
				case "Schlüssel":  Suchgrammatik += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "k.aKey" }, suchbegriff);
					break;
				case "Deutsch":  Suchgrammatik += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "s.aText" }, suchbegriff);
					break;
				case "Ausgewählte Sprache":  Suchgrammatik += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "v.aText" }, suchbegriff);
					break;
				case "Alle Felder": Suchgrammatik += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "s.aText", "k.aKey", "v.aText" }, suchbegriff);
					break;		
			}

			int zaehler = 1;
			
			DataReaderEx datenreader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx (Sfehler+Suchgrammatik); 
			
			while(datenreader.Read() == true)
			{
				String aktText = datenreader.GetString("aKey");
				String aktText2 = datenreader.GetString("aText");
				int aktText3 = datenreader.GetInt32("StringKeyID");
				
				String aktText4 = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("Select aText from SprachString where StringKeyID = " + aktText3 + " and MandantenspracheID = " + mandantenspracheID);			
				
				dtk.Rows.Add (new Object[] {zaehler , aktText, aktText2, aktText4});
				zaehler = zaehler + 1;
			}         
			ds.Tables.Add(dtk);					// DataTable in den DataSet reintuen
		}
	}
}
