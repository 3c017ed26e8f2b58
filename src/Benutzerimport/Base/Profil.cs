/*
 * Represents an import profile: its name, date, description and the import scripts that belong to
 * it, along with counters and a log file for an import run. Loading a profile reads its scripts
 * from the database, filtered by import type according to Modus. Copying saves the new profile
 * first so that its ID can be given to the copied scripts. Deleting goes down from the profile to
 * the scripts and their field mappings. A log run starts with LogEintragAnlegen, which opens the
 * file on its first call, and goes on with LogEintragHinzu, LogSchreiben and finally LogSchließen.
 */
using System;
using System.Collections;
using Fenvito.Base;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using System.Windows.Forms;
using Benutzerimport.Log;
using Benutzerverwaltung;
using Schema = Fenvito.Dal.Schema;

namespace Benutzerimport.Base
{
	/// <summary>
	/// Profil eines Importes mit Loginformation und Skripte
	/// </summary>
	public class Profil : FenvitoLockableDatenklasse
	{
		private ImportSkript aktskript;
		/// <summary>
		/// fehler and erfolgreich count the results of the current run; LogEintragHinzu copies them
		/// into the entry and FortschrittReset sets both back to zero.
		/// </summary>
		private int fehler = 0;
		private int erfolgreich = 0;
		/// <summary>
		/// Set to 1, together with fehlermeldung, when loading or saving throws; nothing in this
		/// class sets it back to 0.
		/// </summary>
		private int fehlercode = 0;
		/// <summary>
		/// Only the (int, ImportModus) constructor sets this; LoadSkripte filters by it, so on
		/// other instances the query looks for ProfilID 0.
		/// </summary>
		private int id = 0;
		private LogFile logfile;
		private LogEintrag eintrag;
		private bool profilAusProfilDatei = false;
		
		public ImportModus Modus;
		
		public bool ProfilAusProfildatei
		{
			get { return profilAusProfilDatei; }
			set { profilAusProfilDatei = value; }
		}
		
		public string Beschreibung
		{
			get { return this.beschreibung; }
			set { beschreibung = value; }
		}
		
		
		public LogEintrag AktuellerLogEintrag
		{
			get { return this.eintrag; }
		}
		
		//Pfad der Protokolldatei
		public string LogPfad
		{
			get { return this.logpfad; }
			set { logpfad = value; }
		}
		
		//Methode gibt die ID des Profils zurück
		public int ProfilID
		{
			get { return ID; }
		}
		
		public int AnzahlFehler
		{
			get { return fehler; }
			set { fehler = value; }
		}
		
		public int AnzahlErfolgreich
		{
			get { return erfolgreich; }
			set { erfolgreich = value; }
		}
		
		//Methode gibt den aufgetretenen Fehlercode zurück
		public int GetFehlerCode 
		{
			get { return fehlercode; }
		}
		
		//Methode gibt den aufgetretenen Fehler zurück
		public string GetFehlerMeldung 
		{
			get { return fehlermeldung; }
		}
		
		//Profilname
		public string Name
		{
			get { return this.name; }
			set { name = value; }
		}
		
		//Datum
		public WindowsControlLibrary.FenvitoDate Erstellungsdatum
		{
			get { return this.erstellt; }
			set { erstellt = value; }
		}
		
		//Skripte
		public ArrayList Skripte
		{
			get
			{
				if (skripte == null)
				{
					LoadSkripte();
				}
				
				return this.skripte;
			}
		}
		
		/// <summary>
		/// Anzahl fehlgeschlagener Importe wird zurückgesetzt
		/// </summary>
		public void FortschrittReset()
		{
			fehler = 0;
			erfolgreich = 0;
		}
		
		//Skript
		public ImportSkript AktuellesSkript
		{
			get
			{
				return this.aktskript;
			}
			set
			{
				aktskript = value;
			}
		}
		
		//Methode gibt die Anzahl der derzeitigen Skripten zurück
		public int AnzahlImportSkripte
		{
			get
			{
				// Reads the list directly, without the lazy load that Skripte performs.
				return skripte.Count;
			}
		}
		
		private FenvitoDate erstellt = (FenvitoDate) DateTime.MinValue;
		private string name = "";
		private ArrayList skripte = new ArrayList();
		private string logpfad = "";
		private string beschreibung = "";
		
		private string fehlermeldung = "";
		
		public Profil(){}
		/// <summary>
		/// A failure while loading the scripts is not thrown; it is stored in fehlermeldung and
		/// fehlercode, and the scripts read before the failure stay in the list.
		/// </summary>
		public Profil(int id, ImportModus modus) : base(id)
		{
			Modus = modus;
			
			this.id = id;
			
			try
			{
				LoadSkripte();
			}
			catch (Exception ex)
			{
				this.fehlermeldung = ex.Message;
				fehlercode = 1;
			}	
		}
		/// <summary>
		/// Saves first so that this.ID exists before each copied script is created, since every
		/// script copy saves itself under that profile ID. The creation date becomes today, and
		/// profilAusProfilDatei is not copied.
		/// </summary>
		public Profil(Profil copy)
		{
			name = copy.Name;
			erstellt = new FenvitoDate(DateTime.Now.Date);
			beschreibung = copy.Beschreibung;
			
			this.Save();
			this.LeaveEditmode();
			
			ImportSkript kopierSkript;
			for (int i = 0; i < copy.Skripte.Count; i++)
			{
				kopierSkript = new ImportSkript((ImportSkript) copy.Skripte[i], this.ID);
				kopierSkript.LeaveEditmode();
				skripte.Add(kopierSkript);
			}
		}
		
		/// <summary>
		/// Each flagged profile is loaded with ImportModus.NONE, so all of its scripts are loaded
		/// and deleted whatever their type before the profile is deleted.
		/// </summary>
		public static void ProfileAusProfildateienAusDBLöschen()
		{
			Profil tmpProfil = null;
			System.Collections.IList tmpProfilliste = null;
			DB_Connection dbcon = User.Current.Datenbankverbindung;
			tmpProfilliste = dbcon.getSingleColumn_Raw("Select PROFILID from profile where bAusProfildatei = 1");
				
				foreach (object tmpprofilID in tmpProfilliste)
				{
					tmpProfil = new Profil(Int32.Parse(tmpprofilID.ToString()), ImportModus.NONE);
					tmpProfil.Löschen();
				}

		}
		
		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle = Schema.Tables.Profile;
			parms.EntityBezeichnung = "Profil";
			parms.EntityGeschlecht = Geschlecht.Männlich;	
		}
		
		/// <summary>
		/// Returns null when building the parameters throws, with the error kept in fehlermeldung;
		/// the editor column always gets the current user.
		/// </summary>
		protected override Parameter[] GetSaveFields()
		{
			try
			{
				
				return new Parameter[5]{
					new Parameter(Schema.Tables.Profile.aName, this.name),
					new Parameter(Schema.Tables.Profile.dateDatum,this.erstellt),
					new Parameter(Schema.Tables.Profile.aBeschreibung,this.beschreibung),
					new Parameter(Schema.Tables.Profile.aBearbeiter,User.Current.Username),
					new Parameter(Schema.Tables.Profile.bAusProfildatei, this.profilAusProfilDatei)
				};
				
			}
			catch (Exception ex)
			{
				this.fehlermeldung = ex.Message;
				fehlercode = 1;
			}	
			return null;
		}
		
		protected override void LoadFields(IDataReaderEx rd)
		{
			try
			{
				name = rd.GetString(Schema.Tables.Profile.aName.ColumnName);
				erstellt = (FenvitoDate) rd.GetFenvitoDate(Schema.Tables.Profile.dateDatum.ColumnName).Date;
				beschreibung = rd.GetString(Schema.Tables.Profile.aBeschreibung.ColumnName);
				profilAusProfilDatei = rd.GetBoolean(Schema.Tables.Profile.bAusProfildatei.ColumnName);
			}
			catch (Exception ex)
			{
				this.fehlermeldung = ex.Message;
				fehlercode = 1;
			}	
		}
		
		//Methode erstellt einen neuen LogEintrag
		public void LogEintragAnlegen()
		{
			// The file is created only once per profile object, until LogSchließen clears it; each
			// call starts a new entry stamped with the start time.
			if (logfile == null) 
			{
				logfile = new LogFile();
				LogPfad = logfile.NeuesLogFile(name);
			}
			
			eintrag = new LogEintrag();
			eintrag.Mandant = User.Current.Mandant.Datenbank;
			
			eintrag.Startzeit = DateTime.Now.ToString();
		}
		
		//Methode speichert Infos zum LogEintrag andhängt diesen an die Protokolldatei
		public void LogEintragHinzu()
		{
			// Needs an earlier LogEintragAnlegen and a current script; otherwise eintrag,
			// aktskript or logfile is null.
			eintrag.Fehler = fehler;
			eintrag.Erfolgreich = erfolgreich;
			eintrag.Transferdatei = aktskript.TransferdateiPfad;
			eintrag.Importtyp = aktskript.Importtyp.ToString();
			logfile.LogEinträge.Add(eintrag);
		}
		
		//Methode schreibt den LogEintrag aber hängt ihn nicht mehr an
		public void LogSchreiben()
		{
			logfile.LogSchreiben();
		}
		
		public void LogSchließen()
		{
			if (logfile != null)
			{
			     logfile.Schließen();
			}
			
			// Clearing the field makes the next LogEintragAnlegen start a new log file.
			logfile = null;
		}
		

		//Profil speichern
		public void Speichern()
		{
			base.Save();
		}
		
		//lädt einzelnes Skript
		public void AktuellesSkriptNeuLadenDB(int id)
		{
			aktskript = new ImportSkript(id);
		}
		
		//lädt Skripte des Profils
		private void LoadSkripte()
		{
			// NONE adds no filter; STANDARDIMPORT keeps only KUNDE scripts and PROFILIMPORT only
			// TABELLENIMPORT scripts, with the enum number compared as a quoted value. Found
			// scripts are added to the existing list without clearing it first.
			string sqlbedingung = "";
			
			if (Modus != ImportModus.NONE)
			{
				if (Modus == ImportModus.STANDARDIMPORT)
				{
					sqlbedingung = " AND aart = '" + (int) ImportTyp.KUNDE +"'";
				}
				else if (Modus == ImportModus.PROFILIMPORT)
				{
					sqlbedingung = " AND aart = '" + (int) ImportTyp.TABELLENIMPORT +"'";
				}
			}

			DB_Connection dbcon = User.Current.Datenbankverbindung;
			IDataReaderEx rd = dbcon.getResultReaderEx("SELECT " + Schema.Tables.Skripte.SkriptID + " FROM " + Schema.Tables.Skripte.TableName + " WHERE " + Schema.Tables.Skripte.ProfilID.ColumnName + "=" + id + sqlbedingung);
			try
			{
				ImportSkript skript;
				
				while (rd.Read())
				{
					skript = new ImportSkript(rd.GetInt32(Schema.Tables.Skripte.SkriptID.ColumnName));
					skript.ProfilID = id;
					
					skripte.Add(skript);
				}
			}
			finally
			{
				if (rd != null)
					rd.Dispose();
			}
		}
		
		//Methode lädt ein einz. Skript
		public void EinzelSkriptLaden(int id)
		{
			aktskript = new ImportSkript(id);
			aktskript.ProfilID = this.ID;
		}
		
		/// <summary>
		/// The argument is a position in Skripte, not a database ID; the return value is always 0.
		/// </summary>
		public int EinzelSkriptLaden_(int id)
		{
			//Skript
			aktskript = (ImportSkript) Skripte[id];
			return 0;
		}
		
		//Methode für Anlegen neuesSkript
		public void NeuesSkript()
		{
			// The new script is not saved here; it is added to the list and becomes the current
			// script.
			ImportSkript skript = new ImportSkript();
			skript.ProfilID = this.ID;
			skripte.Add(skript);
			aktskript = (ImportSkript) skripte[skripte.Count - 1];
		}
		
		//Methode löscht ein angewähltes Skript
		public void SkriptLöschen(ImportSkript löschen)
		{
			// Looks for the list entry by ID, deletes it and takes it out of the list, then
			// deletes the passed object too and sets its type to -1; the current script is cleared
			// in every case where the argument is not null.
			if (löschen != null)
			{
				for (int i = skripte.Count - 1; i >= 0; i--)
				{
					if (((ImportSkript) skripte[i]).ID == löschen.ID)
					{
						((ImportSkript) skripte[i]).Löschen();
						((ImportSkript) skripte[i]).Importtyp = (ImportTyp) Int32.Parse("-1");
						
						skripte.RemoveAt(i);
						
						break;
					}
				}
				
				löschen.Löschen();
				löschen.Importtyp = (Benutzerimport.Base.ImportTyp) Int32.Parse("-1");
				aktskript = null;
			}
		}
		
		/// <summary>
		/// Methode löscht das gesamte Profil mit allen untergeordneten Skripten (Trigger in DB beachten!)
		/// </summary>
		public void Löschen()
		{
			for (int i = 0; i < skripte.Count; i++)
			{
				ImportSkript skript = (ImportSkript) skripte[i];
				skript.Löschen();
			}
			
			base.Delete();
		}
	}
}
