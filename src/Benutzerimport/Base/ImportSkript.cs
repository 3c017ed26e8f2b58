/*
 * Holds one import script of a profile: the transfer file, its format, encoding and separators,
 * the import type, function settings, and a list of field mappings that are loaded, changed and
 * saved together with the script. The base class persists the scalar settings through
 * GetSaveFields and LoadFields, while the mappings are read in the id constructor and written
 * separately by FeldZuordnungSpeichern. Mapping changes stay in memory as flags until that method
 * runs: removals are only marked, and new mappings are only added to the list. Check fills
 * Pflichtfelder with one message per required setting, and SkripteTauschen exchanges the content
 * of two script objects.
 */
using System;
using System.Collections;
using System.Data;
using Fenvito.Base;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using Schema = Fenvito.Dal.Schema;

namespace Benutzerimport.Base
{
	/// <summary>
	/// Skripte eines Import-Profiles
	/// </summary>
	public class ImportSkript : FenvitoLockableDatenklasse
	{
		private string transferdateipfad = "";
		private Dateityp format;
		private Codierung codierung;
		/// <summary>
		/// -1 marks an additional separator that has not been chosen; Check does not look at this
		/// field.
		/// </summary>
		private int sonderzeichen = -1;
		/// <summary>
		/// -1 means no separator has been chosen, and Check reports slot 2 as missing while it
		/// stays -1.
		/// </summary>
		private int trennzeichen = -1;
		private int startidx;
		private bool trimmen = true;
		private ImportTyp importtyp;
		private string kommentar = "";
		/// <summary>
		/// The three function collections are not among the saved or loaded columns; only
		/// funktionscode is persisted, so these lists live in memory and are only carried along by
		/// the copy constructor and SkripteTauschen.
		/// </summary>
		private SortedList funktion = new SortedList();
		private ArrayList funktionVorTransfer = new ArrayList();
		private ArrayList funktionNachTransfer = new ArrayList();
		private string funktionscode = "";
		private bool funktionenAktiviert = false;
		private string langTextVerzeichnis = "";
		private bool importieren = true;
		/// <summary>
		/// Not written by GetSaveFields or read by LoadFields, so it survives only in memory and
		/// through copying or swapping.
		/// </summary>
		private bool folgebelegeanlegen = false;
		private int profilID = 0;
		
		/// <summary>
		/// Holds FeldZuordnung objects, including ones marked for deletion, until
		/// FeldZuordnungSpeichern removes them.
		/// </summary>
		private ArrayList feldzuordnung = new ArrayList();
		/// <summary>
		/// Stays null until Check runs, so readers of Pflichtfelder must handle null before the
		/// first check.
		/// </summary>
		private string[] pflichtfelder = null;
	
		/// <summary>
		/// Gibt an, ob das Skript importiert wird
		/// </summary>
		public bool SkriptImportieren
		{
			get { return importieren; }
			set { importieren = value; }
		}
		
		public string LangTextVerzeichnis
		{
			get { return langTextVerzeichnis; }
			set { langTextVerzeichnis = value; }
		}
		
		public bool FunktionenAktiviert
		{
			get { return funktionenAktiviert; }
			set { funktionenAktiviert = value; }
		}
		
		public string[] Pflichtfelder
		{
			get { return pflichtfelder; }
		}
		
		public int ProfilID
		{
			get { return profilID; }
			set { profilID = value; }
		}
		
		public int SkriptID
		{
			get { return this.ID; }
		}
		
		//Transferdateipfad
		public string TransferdateiPfad
		{
			get { return this.transferdateipfad; }
			set { transferdateipfad = value; }
		}
		
		//DateiFormat
		public Dateityp Dateiformat
		{
			get { return this.format; }
			set { format = value; }
		}
		
		//Codierung
		public Codierung Codierung
		{
			get { return this.codierung; }
			set { codierung = value; }
		}
		
		//Trennzeichen
		public int Trennzeichen
		{
			get { return this.trennzeichen; }
			set { trennzeichen = value; }
		}
		
		//ZusatzTrennzeichen
		public int Zusatztrennzeichen
		{
			get { return this.sonderzeichen; }
			set { sonderzeichen = value; }
		}
		
		//Startlinie
		public int Startindex
		{
			get { return this.startidx; }
			set { startidx = value; }
		}
		
		//Trimmen
		public bool Trimmen
		{
			get { return this.trimmen; }
			set { trimmen = value; }
		}
		
		//Importtyp
		public ImportTyp Importtyp
		{
			get { return this.importtyp; }
			set { importtyp = value; }
		}
		
		//Kommentar
		public string Kommentar
		{
			get { return this.kommentar; }
			set { kommentar = value; }
		}
		
		//setzt Funktion vor dem Import
		public SortedList Funktion
		{
			get { return funktion; }
			set { funktion = value; }
		}
		
		//Funktionen vor dem Transfer
		public ArrayList FunktionVorTransfer
		{
			get { return funktionVorTransfer; }
			set { funktionVorTransfer = value; }
		}
		
		//Funktionen nach dem Transfer
		public ArrayList FunktionNachTransfer
		{
			get { return funktionNachTransfer; }
			set { funktionNachTransfer = value; }
		}
		
		public string FunktionsCode
		{
			get { return funktionscode; }
			set { funktionscode = value; }
		}
		
		public bool FolgeBelegeAnlegen
		{
			get { return folgebelegeanlegen; }
			set { folgebelegeanlegen = value; }
		}
		
		//Feldzuordnung
		public ArrayList Feldzuordnung
		{
			get { return feldzuordnung; }
			set { feldzuordnung = value; }
		}
		
		public ImportSkript(){}
		
		/// <summary>
		/// Kopiert Skriptdaten eines anderen Skriptes in ein neues Skript
		/// </summary>
		/// <param name="copy">Zu kopierendes Skript</param>
		/// <param name="profil_id">Profil ID</param>
		public ImportSkript(ImportSkript copy, int profil_id)
		{
			// The Funktion lists and the Pflichtfelder array are shared with the source, not
			// duplicated. Save runs before the mappings so this.ID is set.
			transferdateipfad = copy.TransferdateiPfad;
			format = copy.format;
			codierung = copy.Codierung;
			sonderzeichen = copy.sonderzeichen;
			trennzeichen = copy.Trennzeichen;
			startidx = copy.Startindex;
			trimmen = copy.Trimmen;
			importtyp = copy.Importtyp;
			kommentar = copy.Kommentar;
			funktion = copy.Funktion;
			funktionVorTransfer = copy.FunktionVorTransfer;
			funktionNachTransfer = copy.FunktionNachTransfer;
			funktionscode = copy.FunktionsCode;
			folgebelegeanlegen = copy.FolgeBelegeAnlegen;
			funktionenAktiviert = copy.FunktionenAktiviert;
			langTextVerzeichnis = copy.LangTextVerzeichnis;
			importieren = copy.SkriptImportieren;
			profilID = profil_id;
			pflichtfelder = copy.Pflichtfelder;
			this.Save();
			
			FeldZuordnung neueZuordnung;
			for (int i = 0; i < copy.feldzuordnung.Count; i++)
			{
				// Each mapping is persisted by its constructor under the new ID.
				neueZuordnung = new FeldZuordnung((FeldZuordnung) copy.feldzuordnung[i], this.ID);
				feldzuordnung.Add(neueZuordnung);
			}
		}		
	
		/// <summary>
		/// The id goes to the base constructor, and the mappings are then read by their primary
		/// keys, which are selected by this script's id; each key is loaded by the FeldZuordnung
		/// constructor. The reader is disposed in finally even if a mapping fails to load.
		/// </summary>
		public ImportSkript(int id) : base(id)
		{			
			DB_Connection dbcon = User.Current.Datenbankverbindung;
			IDataReaderEx rd = dbcon.getResultReaderEx("SELECT " + (Schema.Tables.Feldzuordnung).PrimaryKey.ColumnName + " FROM " + (Schema.Tables.Feldzuordnung).TableName +
			                                           " WHERE " + (Schema.Tables.Feldzuordnung).SkriptID.ColumnName + " =" + id);
			
			try
			{
				while (rd.Read())
				{
					FeldZuordnung neuezuordnung = new FeldZuordnung(rd.GetInt32((Schema.Tables.Feldzuordnung).PrimaryKey.ColumnName));
					feldzuordnung.Add(neuezuordnung);
				}
			}
			finally
			{
				if (rd != null) rd.Dispose();
			}
		}
		
		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle = Schema.Tables.Skripte;
			parms.EntityBezeichnung = "Skript";
			parms.EntityGeschlecht = Geschlecht.Männlich;
		}
		
		protected override Parameter[] GetSaveFields()
		{		
			// Every column written here must also be read back in LoadFields; the enum values go
			// in as enums and come back through GetInt16 and a cast.
			Parameter[] prms = new Parameter[]
			{
				new Parameter(Schema.Tables.Skripte.aTransferpfad, this.transferdateipfad),
				new Parameter(Schema.Tables.Skripte.aArt,this.importtyp),
				new Parameter(Schema.Tables.Skripte.aCodierung,this.codierung),
				new Parameter(Schema.Tables.Skripte.aDateityp, this.format),
				new Parameter(Schema.Tables.Skripte.aFunktionen, this.funktionscode),
				new Parameter(Schema.Tables.Skripte.aKommentar, this.kommentar),
				new Parameter(Schema.Tables.Skripte.Startindex, this.startidx),
				new Parameter(Schema.Tables.Skripte.Trennzeichen, this.trennzeichen),
				new Parameter(Schema.Tables.Skripte.Zusatztrennzeichen, this.sonderzeichen),
				new Parameter(Schema.Tables.Skripte.ProfilID, this.profilID),
				new Parameter(Schema.Tables.Skripte.bFunktionAktiviert, this.funktionenAktiviert),
				new Parameter(Schema.Tables.Skripte.aLangtextpfad, this.langTextVerzeichnis),
				new Parameter(Schema.Tables.Skripte.bSkriptImportieren, this.importieren),
				new Parameter(Schema.Tables.Skripte.bTrimmen, this.trimmen)
			};
			
			return prms;	
		}
		
		/// <summary>
		/// Column order does not matter because every value is read by column name; a NULL in any
		/// of these columns would make the typed getter fail.
		/// </summary>
		protected override void LoadFields(IDataReaderEx rd)
		{
			transferdateipfad = rd.GetString(Schema.Tables.Skripte.aTransferpfad.ColumnName);
			importtyp = (ImportTyp) rd.GetInt16(Schema.Tables.Skripte.aArt.ColumnName);
			codierung = (Codierung) rd.GetInt16(Schema.Tables.Skripte.aCodierung.ColumnName);
			format = (Dateityp) rd.GetInt16(Schema.Tables.Skripte.aDateityp.ColumnName);
			funktionscode = rd.GetString(Schema.Tables.Skripte.aFunktionen.ColumnName);
			kommentar = rd.GetString(Schema.Tables.Skripte.aKommentar.ColumnName);
			startidx = rd.GetInt32(Schema.Tables.Skripte.Startindex.ColumnName);
			trennzeichen = rd.GetInt32(Schema.Tables.Skripte.Trennzeichen.ColumnName);
			sonderzeichen = rd.GetInt32(Schema.Tables.Skripte.Zusatztrennzeichen.ColumnName);
			langTextVerzeichnis = rd.GetString(Schema.Tables.Skripte.aLangtextpfad.ColumnName);
			funktionenAktiviert = rd.GetBoolean(Schema.Tables.Skripte.bFunktionAktiviert.ColumnName);
			importieren = rd.GetBoolean(Schema.Tables.Skripte.bSkriptImportieren.ColumnName);
			trimmen = rd.GetBoolean(Schema.Tables.Skripte.bTrimmen.ColumnName);
			profilID = rd.GetInt32(Schema.Tables.Skripte.ProfilID.ColumnName);
		}
		
		//Methode checkt Pflichtfelder
		public void Check()
		{
			// A new array is made on each call, so old messages never remain; each of the five
			// slots ends up holding either "OK" or a message. Example: importtyp NONE, empty path,
			// trennzeichen 5, codierung NONE and one unmarked mapping give message, message, OK,
			// message, OK.
			pflichtfelder = new string[5];
			
			if (importtyp == ImportTyp.NONE)
			{
				pflichtfelder[0] = "Keine Art ausgewählt.";
			}
			else
			{
				pflichtfelder[0] = "OK";
			}
			
            // Only the empty string counts as missing here; a path made of spaces passes.
            if (transferdateipfad == "")
			{
				pflichtfelder[1] = "Keine Transferdatei ausgewählt.";
			}
			else
			{
				pflichtfelder[1] = "OK";
			}
			
			if (trennzeichen == -1)
			{
				pflichtfelder[2] = "Kein Trennungszeichen ausgewählt.";
			}
			else
			{
				pflichtfelder[2] = "OK";
			}
			
			if (codierung == Codierung.NONE)
			{
				pflichtfelder[3] = "Keine Codierung ausgewählt.";
			}
			else
			{
				pflichtfelder[3] = "OK";
			}
			
			// Slot 4 is "OK" as soon as one mapping in the list is not marked for deletion.
			if (feldzuordnung.Count != 0)
			{
				// The else branch only writes the message for marked entries seen before an
				// unmarked one; if every entry is marked, the message is what remains at the end.
				foreach (FeldZuordnung tmpFeldZ in feldzuordnung)
				{
					if (!tmpFeldZ.ZumLöschenMarkiert)
					{
						pflichtfelder[4] = "OK";
						break;
					}
					else
					{
						pflichtfelder[4] = "Keine Feldzuordnung vorhanden.";
					}
				}
			}
			else
			{
				pflichtfelder[4] = "Keine Feldzuordnung vorhanden.";
			}
		}
		
		/// <summary>
		/// Feldzuordnung wird gelöscht
		/// </summary>
		/// <param name="feldname"> Feldname des zu löschenden Feldes</param>
		public void FeldZuordnungEntfernen(string feldname)
		{
			foreach (FeldZuordnung tmpFeldZuordnung in feldzuordnung)
			{
				if (tmpFeldZuordnung.Zielfeldnamen == feldname)
				{
					tmpFeldZuordnung.ZumLöschenMarkiert = true;
					break;
				}
			}
		}
		
		/// <summary>
		/// Feldzuordnung wird gelöscht
		/// </summary>
		/// <param name="feldindex">Index des zu löschenden Feldes</param>
		public void FeldZuordnungEntfernen(int feldindex)
		{
			foreach (FeldZuordnung tmpFeldZuordnung in feldzuordnung)
			{
				if (tmpFeldZuordnung.Zielfeldindex == feldindex)
				{
					tmpFeldZuordnung.ZumLöschenMarkiert = true;
					break;
				}
			}
		}
		
		/// <summary>
		/// Speichert die Feldzuordnungen: zum Löschen markierte Feldzuordnungen 
		/// werden in der DB gelöscht und aus der ArrayList entfernt, alle anderen werden gespeichert
		/// </summary>
		public void FeldZuordnungSpeichern()
		{
			// RemoveAt shifts the later items down by one, so x is stepped back to avoid skipping
			// an item. Example: with a marked A and an unmarked B, A at 0 is deleted and removed,
			// x goes to -1 and then 0, and B is saved. SkriptID is set again before each save, so
			// mappings that came from another script through SkripteTauschen, or that were created
			// before this script had an ID, are stored under the current ID.
			for (int x = 0; x < feldzuordnung.Count; x++)
			{
				FeldZuordnung zuordnung = (FeldZuordnung) feldzuordnung[x];
				
				if (zuordnung.ZumLöschenMarkiert)
				{
					zuordnung.Delete();
					feldzuordnung.RemoveAt(x);
					x--;
				}
				else
				{
					zuordnung.SkriptID = this.SkriptID;
					zuordnung.Save();
				}
			}
		}
		
		public void NeueFeldzuordnung(int quellfeldindex, string quellfeld, int zielfeldindex, string zielfeld)
		{
			bool feldzuordnung_neu = true;
			
			FeldZuordnung feldzuordnung = null;
			
			// An existing mapping with the same target name is reused and overwritten (and kept if
			// it was marked for removal); if several match, the last one wins. Otherwise a new one
			// is added.
			foreach (FeldZuordnung feldz in this.feldzuordnung)
			{
				if (feldz.Zielfeldnamen == zielfeld)
				{
					feldzuordnung = feldz;
					feldzuordnung_neu = false;
				}
			}
			
			if (feldzuordnung_neu) feldzuordnung = new FeldZuordnung();
			
			feldzuordnung.Quellfeldindex 	= quellfeldindex;
			feldzuordnung.Quellfeldnamen 	= quellfeld;
			feldzuordnung.Zielfeldindex 	= zielfeldindex;
			feldzuordnung.Zielfeldnamen 	= zielfeld;
			feldzuordnung.SkriptID 			= this.ID;
			feldzuordnung.ZumLöschenMarkiert = false;
			
			if (feldzuordnung_neu) this.feldzuordnung.Add(feldzuordnung);
		}

		/// <summary>
		/// Always adds a new mapping, with no check for an existing target, and sets no field
		/// names; the flag variable is always true here.
		/// </summary>
		public void NeueFeldzuordnung(int quellfeldindex, int zielfeldindex)
		{
			bool feldzuordnung_neu = true;

			FeldZuordnung feldzuordnung = null;
			
			if (feldzuordnung_neu) feldzuordnung = new FeldZuordnung();
			
			feldzuordnung.Quellfeldindex 	= quellfeldindex;
			feldzuordnung.Zielfeldindex 	= zielfeldindex;
			feldzuordnung.SkriptID 			= this.ID;
			
			if (feldzuordnung_neu) this.feldzuordnung.Add(feldzuordnung);
		}
		
		/// <summary>
		/// Drops only mappings for which IsNew holds, which undoes additions made since the last
		/// save; marked deletions of saved mappings are not reset here. The i-- keeps the loop from
		/// skipping the item that moves into the freed slot.
		/// </summary>
		public void FeldZurodnungVerwerfen()
		{
			for (int i = 0; i < feldzuordnung.Count; i++)
			{
				var zuordnung = (FeldZuordnung) feldzuordnung[i];

				if (zuordnung.IsNew)
				{
				    zuordnung.Delete();
				    feldzuordnung.RemoveAt(i);
				    i--;
				}
			}
		}
		
		//Skript speichern
		public void Speichern()
		{
			this.Save();
		}
		
		/// <summary>
		/// Ein Skript wird an die DB übergeben 
		/// und in der DB wird das Delete-Flag für das Skript und für alle Feldzuordnungen auf 1 gesetzt
		/// </summary>
		public void Löschen()
		{
			foreach (FeldZuordnung zuordnung in Feldzuordnung)
			{
				zuordnung.Delete();
			}
			
			if (!Deleted)
			{
				this.Delete();
			}
		}
		
		/// <summary>
		/// Tauscht die Skriptdaten des Skriptes x mit dem Skript x+-i
		/// </summary>
		/// <param name="skript">Skript, mit dem getauscht wird</param>
		public void SkripteTauschen(ImportSkript skript)
		{		
			// Swaps the settings and the mappings. ID, profilID and pflichtfelder stay with each
			// object. Neither script is saved here.
			string tmpFilePath = this.transferdateipfad;
			Dateityp tmpDat = this.format;
			Codierung tmpCod = this.codierung;
			int tmpSonderTren = this.sonderzeichen;
			int tmpTren = this.trennzeichen;
			int tmpStartIdx = this.startidx;
			ImportTyp tmpImp = this.importtyp;
			string tmpKomment = this.kommentar;
			SortedList tmpFunkt = this.funktion;
			ArrayList tmpFunktVorTransfer = this.funktionVorTransfer;
			ArrayList tmpFunktNachTransfer = this.funktionNachTransfer;
			string tmpFunktCode = this.funktionscode;
			bool tmpFolgeBelege = this.folgebelegeanlegen;
			string tmpLangTextVerzeichnis = this.langTextVerzeichnis;
			bool tmpFunktActive = this.funktionenAktiviert;
			bool tmpDoImport = this.importieren;
			bool tmpTrimmen = this.trimmen;
			ArrayList tmpFeldzuordnung = this.feldzuordnung;
			
			this.transferdateipfad = skript.transferdateipfad;
			skript.transferdateipfad = tmpFilePath;
			this.format = skript.format;
			skript.format = tmpDat;
			this.codierung = skript.codierung;
			skript.codierung = tmpCod;
			this.sonderzeichen = skript.sonderzeichen;
			skript.sonderzeichen = tmpSonderTren;
			this.trennzeichen = skript.trennzeichen;
			skript.trennzeichen = tmpTren;
			this.startidx = skript.Startindex;
			skript.startidx = tmpStartIdx;		
			this.importtyp = skript.importtyp;
			skript.importtyp = tmpImp;
			this.kommentar = skript.kommentar;
			skript.kommentar = tmpKomment;
			this.funktion = skript.funktion;
			skript.funktion = tmpFunkt;
			this.funktionVorTransfer = skript.FunktionVorTransfer;
			skript.FunktionVorTransfer = tmpFunktVorTransfer;
			this.funktionNachTransfer = skript.FunktionNachTransfer;
			skript.FunktionNachTransfer = tmpFunktNachTransfer;
			this.funktionscode = skript.FunktionsCode;
			skript.FunktionsCode = tmpFunktCode;
			this.folgebelegeanlegen = skript.FolgeBelegeAnlegen;
			skript.FolgeBelegeAnlegen = tmpFolgeBelege;
			this.langTextVerzeichnis = skript.langTextVerzeichnis;
			skript.langTextVerzeichnis = tmpLangTextVerzeichnis;
			this.funktionenAktiviert = skript.funktionenAktiviert;
			skript.funktionenAktiviert = tmpFunktActive;
			this.importieren = skript.importieren;
			skript.importieren = tmpDoImport;
			this.trimmen = skript.trimmen;
			skript.trimmen = tmpTrimmen;
			this.feldzuordnung = skript.feldzuordnung;
			skript.feldzuordnung = tmpFeldzuordnung;
			
		}
	}
}
