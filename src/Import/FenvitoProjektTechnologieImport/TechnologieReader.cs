/*
 * Reads comma-separated export files in code page 850 from one folder and splits their lines into
 * field lists. VerzeichnisScanner records the folder's bare file names. It also collects the
 * clients whose field 359 in D997.ASC is "J" or "1", which MandantMitBaugruppenFertigung looks up,
 * so a scan must run before that lookup. Init loads one file's lines into DateiZeilen for
 * DateiReader to index. Long-text files, named with "HWT", are read with character 21 turned into
 * '#' and attached to technology rows whose Bemerkung they start with.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Runtime.CompilerServices;

using Fenvito.Globalization;
using Import.DataSetKlassen.PPS;

namespace Import.FenvitoProjektTechnologieImport{

	public class TechnologieReader {
		
		private const char trennzeichen = ',';
		/// <summary>
		/// A comma followed by 0x7F opens a bracketed field in which commas are kept as text, and
		/// 0x7F followed by a comma closes it.
		/// </summary>
		private const char sonderzeichen = '\u007F';

		private const string TechnologieKopfDatei = "D600.ASC";
		private const string TechnologiePositionsDatei = "D601.ASC";
		private const string KalkulationsvorgabenDatei = "D605.ASC";
		private const string ArbeitsgangDatei = "D610.ASC";
		private const string MaschinenDatei = "D620.ASC";
		private const string WerkzeugDatei = "D621.ASC";
		private const string MandantenstammDatei = "D997.ASC";
		private const string Personalstamm = "D016.ASC";


		private string dateiName = "";
		private string verzeichnis;
		private string damitKeineWarnungKommt;

		private ArrayList verzeichnisinhalt;
		private string[,] datei;
		
		private string langtextdatei;
		private string[] dateiZeilen;
		
		private ArrayList langtextdateien;
		private int anzahldateien;

		private ArrayList mandantenMitBaugruppfenfertigung;


		public TechnologieReader(string Verzeichnis){
			this.verzeichnis = Verzeichnis;
		}

		public string Verzeichnis{
			get{return verzeichnis;}
		}
		
		public ArrayList VerzeichnisInhalt{
			get{return verzeichnisinhalt;}
		}
		
		public string LangtextDatei{
			get{return langtextdatei;}
		}
		
		public ArrayList LangtextDateien{
			get{return langtextdateien;}
		}
		
		public string[,] Datei{
			get{return datei;}
		}

		public ArrayList MandantenMitBaugruppenFertigung {
			get{return this.mandantenMitBaugruppfenfertigung;}
		}

		public int AnzahlDateien{
			get{return anzahldateien;}
		}
		public string[] DateiZeilen{
			get{return this.dateiZeilen;}
		}
		/// <summary>
		/// Replaces any earlier result. If the folder is missing, the list stays empty and the
		/// count stays 0, but the client scan still runs and finds no master file.
		/// </summary>
		public void VerzeichnisScanner(){
			string aktdatei = null;
			this.verzeichnisinhalt = new ArrayList();
			this.anzahldateien = 0;
			if(VerzeichnisVorhanden() == true){
				string[] dateien = Directory.GetFiles(this.verzeichnis);
				foreach (string datei in dateien) {
					// Keeps only the file name (after the last separator of the system), so the
					// list holds bare file names that can be joined to the folder again.
					aktdatei = Path.GetFileName(datei);
					this.verzeichnisinhalt.Add(aktdatei);
					this.anzahldateien++;
				}
			}

			this.mandantenMitBaugruppfenfertigung = new ArrayList ();
			this.mandantenMitBaugruppfenfertigung = MandantenBaugruppenFertigungsScanner();

		}

		/// <summary>
		/// Counts the files first, so each file can pass the final total; with 4 files, the fourth
		/// call completes the inner bar and moves the outer bar up once.
		/// </summary>
		public void VerzeichnisScanner(Ladebalken ladebalken){
			ladebalken.Aktion = "Scanne Verzeichnis";
			string aktdatei = null;
			this.verzeichnisinhalt = new ArrayList();
			this.anzahldateien = 0;
			if(VerzeichnisVorhanden() == true){
				string[] dateien = Directory.GetFiles(this.verzeichnis);
				foreach (string datei in dateien) {
					this.damitKeineWarnungKommt = datei;
					this.anzahldateien++;
				}
				foreach (string datei in dateien) {
					ladebalken.EinzelInkrementieren(this.anzahldateien);
					aktdatei = Path.GetFileName(datei);
					this.verzeichnisinhalt.Add(aktdatei);
				}
			}

			this.mandantenMitBaugruppfenfertigung = new ArrayList ();
			this.mandantenMitBaugruppfenfertigung = MandantenBaugruppenFertigungsScanner();

		}

		/// <summary>
		/// Splits on '\n' only, so lines from CRLF files keep a trailing '\r', and a final line
		/// break leaves an empty last element.
		/// </summary>
		public void Init(string dateiName){
			this.dateiName = dateiName;
			dateiZeilen = null;
			StreamReader reader = new StreamReader(verzeichnis + "\\" + this.dateiName, Encoding.GetEncoding(850));
			string ganzeDatei = reader.ReadToEnd();
			
			reader.Close();
			//			Split an allen Plätzen wo ein "\n" auftaucht
			this.dateiZeilen = ganzeDatei.Split("\n".ToCharArray());
		}

		/// <summary>
		/// Counts lines and then reopens the stream at the start for the caller. It stops at the
		/// first empty line.
		/// </summary>
		public int Init(string dateiName, ref StreamReader sr){
			this.dateiName = dateiName;
			dateiZeilen = null;
			sr = new StreamReader(verzeichnis + "\\" + this.dateiName, Encoding.GetEncoding(850));
			int anzahlZeilen = 0;
			string zeile;
			while((zeile = sr.ReadLine()) != null && zeile != ""){
				anzahlZeilen++;
			}
			sr.Close();
			// The caller gets a fresh reader positioned at the start of the file, owns it and has
			// to close it.
			sr = new StreamReader(verzeichnis + "\\" + this.dateiName, Encoding.GetEncoding(850));
			return anzahlZeilen;
		}
		
		/// <summary>
		/// Checks that dateiname exists and passes it on, but takes the line from DateiZeilen as
		/// loaded by the last Init call; Init must therefore run first.
		/// </summary>
		public ArrayList DateiReader(string dateiname, int zeile) {
			
			ArrayList zeileAuseinandergepfriemelt;
			string dateiZeile;
			
			// 1. Datei vorhanden?
			if(DateiVorhanden(dateiname)){
				
				// 2. Zeile im Bereich?
				if(zeile < dateiZeilen.Length){
					
					// 3. Zeile auslesen und auseinanderpfriemeln
					dateiZeile = "";
					dateiZeile = dateiZeilen[zeile];
					zeileAuseinandergepfriemelt = DateiZeilenweiseAuslesen(
						dateiZeile, dateiname);
					return zeileAuseinandergepfriemelt;
					
				}else{
					throw new ApplicationException(Sprachtools.Translate(
						"Index zu groß! Zeilenanzahl geringer als Index!"));
				}
				
			}else{
				throw new ApplicationException(Sprachtools.Translate(
					"Datei {0} existiert nicht!", dateiname));
			}
		}
		
		public ArrayList DateiZeilenweiseAuslesen(
			string dateiZeile, string dateiName){
			return ZeileAuslesen(dateiZeile);
		}
		
		/// <summary>
		/// A field is added only when a comma, or the 0x7F before a bracketed field, follows it, so
		/// text after the last comma (such as a trailing '\r') is dropped. A leading empty field is
		/// skipped as well: ",x," gives just "x", while "a,,b," gives "a", "" and "b".
		/// </summary>
		public ArrayList ZeileAuslesen(string dateiZeile){
			
			bool SonderZeichenFlag = false;
			string lastToken = null;
			ArrayList ArbeitsArray = new ArrayList();
			
			for(int i = 0; i < dateiZeile.Length; i++){
				
				Application.DoEvents();
				if(TrennZeichenGefunden(dateiZeile[i])){
					// A comma as the last character (a line read with ReadLine) ends the field
					// before it. A 0x7F as the last character still throws.
					if(i + 1 < dateiZeile.Length && SonderZeichenGefunden(dateiZeile[i+1])){
						SonderZeichenFlag = true;
					}else if(SonderZeichenFlag){
						lastToken += (dateiZeile[i]);
					}else if(!SonderZeichenFlag && lastToken != null){
						ArbeitsArray.Add(lastToken);
						lastToken = "";
					}
				}else if(SonderZeichenGefunden(dateiZeile[i])){
					if(TrennZeichenGefunden(dateiZeile[i+1])){
						SonderZeichenFlag = false;
					}else if(lastToken != null){
						ArbeitsArray.Add(lastToken);
						lastToken = "";
					}
				}else{
					//					bildarbeitsarray
					lastToken += (dateiZeile[i]);
				}
			}
			return ArbeitsArray;
		}
		
		
		/// <summary>
		/// Returns null for any file that does not start with '#', including an empty file. This
		/// check runs before character 21 is converted to '#'.
		/// </summary>
		public string LangTextReader(string dateiname){
			
			
			// 1. Datei vorhanden?
			if(DateiVorhanden(dateiname)){
				
				// 2. StreamReader initialisieren
				StreamReader langtextReader = 
					new StreamReader(verzeichnis + "\\" + dateiname, Encoding.GetEncoding(850));
				
				if(langtextReader != null){
				// 3. Langtext-String auslesen
					string strEingang = null;
					char strAusgang = ' ';
					string ausgelesenerString = langtextReader.ReadToEnd();
				
					if(!ausgelesenerString.StartsWith("#")){
						// ist keine Langtext-Datei!!!
						return null;
					}
				
					foreach(char zeichen in ausgelesenerString){
			
					Application.DoEvents();
					strAusgang = zeichen;
					//wichtig bei diesem Wandel!!!
					if(zeichen == (char) 21){
						strAusgang = '#';
					}
					strEingang += strAusgang;
				}
					langtextReader.Close();
					return strEingang;
					
				}else{
					throw new ApplicationException(Sprachtools.Translate("reader nicht initialisiert"));
				}
			}else{
				throw new ApplicationException(Sprachtools.Translate("Datei nicht vorhanden!"));
			}
		}

		/// <summary>
		/// Takes the first four characters of the first row whose Bemerkung is longer than four
		/// characters: "ABCDEF" gives "ABCD". With no such row it returns "", and since every
		/// string contains "", every long text then passes the filter below.
		/// </summary>
		private string LangTextTyp(TechnologieDataSet techDS){
			
			foreach(TechnologieDataSet.TechnologieRow dr in techDS.Technologie.Rows){
				if(dr.Bemerkung.Length > 4){
					return dr.Bemerkung.Remove(4, dr.Bemerkung.Length - 4);
					
				}
			}
			return "";
		}
		
		/// <summary>
		/// Relies on an earlier VerzeichnisScanner call for verzeichnisinhalt. Long texts are
		/// gathered first, and then each row whose Bemerkung is 5 to 30 characters long gets the
		/// first remaining text that starts with it.
		/// </summary>
		public void  AlleLangtexteInsDataSetSchreiben(TechnologieDataSet techDS, Ladebalken ladebalken) {

			int charremove = 0;
			int removed = 0;
			int aktiv = techDS.Technologie.Rows.Count;

			string typ = this.LangTextTyp(techDS);
			
			try{

				/*
				 * erst mal sammeln wir alle Langtexte
				 * / 
				 */
				ArrayList langtexte = new ArrayList();

				ladebalken.Aktion = "Lade Langtextdateien";

				foreach(string datei in this.verzeichnisinhalt){
					if(datei.IndexOf("HWT") >= 0){
						// The step count is the number of files not yet known to be non-HWT. With
						// 10 files whose 3 non-HWT files come first, each of the 7 HWT files
						// passes 7, and the inner bar completes on the last one.
						ladebalken.EinzelInkrementieren(verzeichnisinhalt.Count - removed);
						string lgt = LangTextReader(datei);
						// pürfe op der Langtext auch in diese bereich gehört
						if(lgt != null && lgt.IndexOf(typ) >= 0){
							langtexte.Add(LangTextReader(datei));	
						}
						//diese Datei ist für unsere Bedürfnisse, zwar da aber nicht gebraucht!!
					}else{
						removed++;
					}
				}

				/*
				 * dann weisen wir den Datensetzen die sie interessieren die Langtexte zu
				 * / 
				 */

				ladebalken.Aktion = "Importiere Langtextdateien";
				foreach(TechnologieDataSet.TechnologieRow dr in techDS.Technologie.Rows){
					ladebalken.EinzelInkrementieren(aktiv);
					string dateiname = dr.Bemerkung;
					// der Dateiname pürfen wir auch nur wenn es diesen auch gibt!
					if(dateiname.Length >= 5 && dateiname.Length <= 30){
						for(int iouter = 0; iouter < langtexte.Count; iouter++){
							string lgt = (string)langtexte[iouter];
							if(lgt.StartsWith(dateiname)){
								// Strips the name and the one character after it, so a 5-character
								// name removes the first 6 characters. The text is then taken out
								// of the list, so it can be given to at most one row.
								dr.Bemerkung = lgt.Remove(charremove, dateiname.Length+1);
								langtexte.RemoveAt(iouter);
								break;
							}
						}
					}
				}
			}catch(Exception ex){
				// Only the message of the original exception is carried over; it is not attached
				// as the inner exception.
				throw new ApplicationException(Sprachtools.Translate("Langtextdateien konnten nicht zugewiesen werden! {0}",ex.Message));
			}
		}
		
		/// <summary>
		/// Does the same character-21 conversion as LangTextReader, without the '#' check, and
		/// closes the reader it is given.
		/// </summary>
		private string LangTextAuslesen(StreamReader Reader){
			string LangText = null;
			char Zeichen = ' ';
			char EingangsZeichen;
			string ausgelesenerString = Reader.ReadToEnd();
			for (int counter = 0; counter < ausgelesenerString.Length; counter++) {
				EingangsZeichen = ausgelesenerString[counter];
				Application.DoEvents();
				Zeichen = EingangsZeichen;
				if(EingangsZeichen == (char) 21){
					Zeichen = '#';
				}
				LangText += Zeichen; 
			}
			Reader.Close();
			return LangText;
		}

		/// <summary>
		/// Each non-empty line has to yield at least 360 fields, or reading index 359 throws; field
		/// 0 is taken as the client number. A missing master file gives an empty list.
		/// </summary>
		private ArrayList MandantenBaugruppenFertigungsScanner(){

			ArrayList tmpMandantenStamm = new ArrayList ();
			ArrayList arbeitsArray = new ArrayList ();

			if (System.IO.File.Exists(verzeichnis + "\\" + TechnologieReader.MandantenstammDatei)) {
				StreamReader reader = new StreamReader(verzeichnis + "\\" + TechnologieReader.MandantenstammDatei, Encoding.GetEncoding(850));
				string ganzeDatei = reader.ReadToEnd();
			
				reader.Close();
			//			Split an allen Plätzen wo ein "\n" auftaucht
				string[] dateiZeilen = ganzeDatei.Split ("\n".ToCharArray());
				
				foreach (string dateiZeile in dateiZeilen) {
					if (dateiZeile.Length > 0) {
						arbeitsArray = this.ZeileAuslesen(dateiZeile);
						if ((string)arbeitsArray [359] == "J" || (string)arbeitsArray [359] == "1") {
							tmpMandantenStamm.Add(arbeitsArray[0]);
						} // END if
					} // END if
				} // END foreach
			} // END if 

			return tmpMandantenStamm;
		}
		
		private bool TrennZeichenGefunden(char Zeichen){
			if(Zeichen == trennzeichen){
				return true;
			}
			
			return false;
		}
		
		private bool SonderZeichenGefunden(char Zeichen){
			if(Zeichen == sonderzeichen){
				return true;
			}
			return false;
		}
		
		public bool VerzeichnisVorhanden(){
			if(verzeichnis != null){
				DirectoryInfo tmpVerzeichnisInfo = new DirectoryInfo(verzeichnis);
				if(tmpVerzeichnisInfo.Exists){return true;}
			}
			
			return false;
		}
		
		/// <summary>
		/// Unlike the parameterless overload, this checks the given path and also rejects the empty
		/// string.
		/// </summary>
		public bool VerzeichnisVorhanden(string Verzeichnispfad){
			if((Verzeichnispfad != null) && (Verzeichnispfad != "")){
				DirectoryInfo tmpVerzeichnisInfo = new DirectoryInfo(Verzeichnispfad);
				if(tmpVerzeichnisInfo.Exists){return true;}
			}
			return false;
		}
		
		
		public bool DateiVorhanden(string dateiname){
			if(dateiname != null){
				FileInfo tmpDateiInfo = new FileInfo(verzeichnis + "\\" + dateiname);
				if(tmpDateiInfo.Exists){return true;}
			}
			return false;
		}

		public void DateiInhaltLöschen(){
			this.datei = null;
			GC.Collect();
		}

		/// <summary>
		/// Needs a VerzeichnisScanner call first, since the list is only created there. Numbers are
		/// compared as exact strings.
		/// </summary>
		public bool MandantMitBaugruppenFertigung (string mandantenNummer){
			foreach (string mandant in this.mandantenMitBaugruppfenfertigung) {
				if(mandant == mandantenNummer){
					return true;
				}
			}
			return false;
		}

		private void DatensätzeFürTechnologiePositionenAufbereiten(ArrayList dateiZeileList){
			int arrayIndex = 0;
			foreach (string dateiZeile in dateiZeileList) {
				this.damitKeineWarnungKommt = dateiZeile;
				switch (arrayIndex) {
					case 1:
					case 2:
					case 3:
					case 4:
					case 5:
					case 6:
						break;
					default:{
						// diesen Datensatz aus dem dateiZeile-Array enfernen
						dateiZeileList.RemoveAt(arrayIndex);
						break;
					}
				} // END switch
				arrayIndex ++;
			} // END foreach
		}
		
	}
}
