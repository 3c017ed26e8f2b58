/*
 * Holds the in-house work data of one Arbeitsgang: five time values, scrap settings, and lists of
 * assigned resources, materials and assemblies. The data is loaded from the eigenleistung row that
 * belongs to the parent's ID and written back to it. Each constructor sets the parent, then calls
 * baseInit for defaults, then Load. The list properties fill lazily: each reloads from the
 * database while its list is null or Modified is true. Save updates the row in a transaction.
 * Reject deletes the assignment rows and then the row. Copy builds an instance for another
 * Arbeitsgang.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Data;
using WindowsControlLibrary;
using Benutzerverwaltung;
using Fenvito.Globalization;
using PPS.Enumerations;

namespace PPS.Planung.Arbeitsgänge
{
	[Serializable]
	public class Eigenleistung: ISerializable
	{
		/// <summary>
		/// Table and column names: TABLENAME is the target of InsertNew and Save, and
		/// EIGENLEISTUNGID is the key column read in Load.
		/// </summary>
		public const string TABLENAME							= "eigenleistung";
		public const string EIGENLEISTUNGID						= "EIGENLEISTUNGID";
		public const string RUESTZEITWERT						= "RRUESTZEITWERTID";
		public const string DURCHLAUFZEITWERT					= "DURCHLAUFZEITWERTID";
		public const string WARTEZEITWERT						= "WARTEZEITWERTID";
		public const string TRANSPORTZEITWERT					= "TRANSPORTZEITWERTID";
		public const string AUSSCHUSSFAKTORWERT					= "AUSSCHUSSFAKTORWERTID";
		public const string AUSSCHUSSFIXWERT					= "AUSSCHUSSFIXWERTID";
		public const string ZUORDNUNGID							= "EigenLeistZUOID";
		public const string EigenleistZUOResTab					= "EigenLeistungRessZuO";

		
		// Felder
		private Arbeitsgang parent; 
		/// <summary>
		/// Zero after baseInit; set by Load from the found row or by InsertNew. It is the key in
		/// every WHERE clause of Save, Reject and the assignment queries.
		/// </summary>
		private int eigenleistungID;
		private Zeitobjekt zeitobjekt;
		private AusschussObjekt ausschussObjekt;
		/// <summary>
		/// The three lists stay null until their Set*Zuordnung method first runs; after that they
		/// are rebuilt from the database on every read while Modified is true.
		/// </summary>
		private ArrayList ressourcen;
		private ArrayList material;
		private ArrayList baugruppen;

		/// <summary>
		/// True only when Load found no row. It stays true after InsertNew until SetReady clears
		/// it.
		/// </summary>
		private bool isNew;
		/// <summary>
		/// Cleared by baseInit, Load and SetReady, and set to true by Copy. While it is true, every
		/// read of Ressourcen, Materialien or Baugruppen replaces the in-memory list with a fresh
		/// database load.
		/// </summary>
		private bool isModified;

		/// <summary>
		/// Writes the five time values and the ressourcen, material and baugruppen fields under
		/// fixed keys. The ID, parent and scrap values are not written, and the lists are taken as
		/// they stand, so an unloaded list goes out as null.
		/// </summary>
		public void GetObjectData(	SerializationInfo info , StreamingContext context )
		{
			// Zeitobjekt
			info.AddValue("rüstzeit",zeitobjekt.TA);
			info.AddValue("tsLohn",zeitobjekt.TSLohn);
			info.AddValue("tsMasch",zeitobjekt.TSMasch);
			info.AddValue("wartezeit",zeitobjekt.Wartezeit);
			info.AddValue("transportzeit",zeitobjekt.Transportzeit);
			info.AddValue("ressourcen",ressourcen);
			info.AddValue("betriebsmittel",material);
			info.AddValue("baugruppen",baugruppen);
		}

		#region Eigenschaften
		public bool IsNew
		{
			get
			{
				return isNew;
			}
		}

		public bool Modified
		{
			get
			{
				return isModified;
			}
			set
			{
				isModified = value;
			}
		}
		/// <summary>
		/// Liefert die Id der Datenbank für die Eigenleistung
		/// </summary>
		public int EigenleistungID
		{
			get
			{
				return eigenleistungID;
			}
		}

		/// <summary>
		/// Liefert Zeitobjekt
		/// </summary>
		public Zeitobjekt Zeitobjekt
		{
			get
			{
				return zeitobjekt;
			}
			set
			{
				zeitobjekt = value;
			}
		}
		
		/// <summary>
		/// Liefert AusschussObjekt
		/// </summary>
		public AusschussObjekt AusschussObjekt
		{
			get
			{
				return ausschussObjekt;
			}
			set
			{
				ausschussObjekt = value;
			}
		}
		
		/// <summary>
		/// Liefert die Ressourcenzuordnung des Arbeitsgangs in einem ArrayList wenn in der Datenbank 
		/// eine zuordnung vorliegt sonst null
		/// </summary>
		public ArrayList Ressourcen
		{
			get
			{
				// Reading this property can query the database, because SetRessourcenZuordnung
				// reloads when the list is null or Modified is true.
				SetRessourcenZuordnung();
				return ressourcen;
			}
		}
		
		/// <summary>
		/// Liefert die Materialzuordnung des Arbeitsgangs in einem ArrayList wenn in der Datenbank 
		/// eine zuordnung vorliegt sonst null
		/// </summary>
		public ArrayList Materialien
		{
			get
			{
				SetMaterialZuordnung();
				return material;
			}
		}

		/// <summary>
		/// Liefert die Baugruppenzuordnung des Arbeitsgangs in einem ArrayList wenn in der Datenbank 
		/// eine zuordnung vorliegt sonst null
		/// </summary>
		public ArrayList Baugruppen
		{
			get
			{
				SetBaugruppenZuordnung();
				return baugruppen;
			}
		}

		/// <summary>
		/// Arbeitsgang dem die Eigenleistung zugeordnet ist
		/// </summary>
		public Arbeitsgang Parent
		{
			get
			{
				return parent;
			}
		}

		/// <summary>
		/// die gesamte Durchlaufzeit der Eigenleistung 
		/// (RZ + Masch TS + Wartezeit + Transport in der entsprechenden Einheit)
		/// </summary>
		public WertEinheit GesamtDurchlaufzeit
		{
			get
			{
				// TSLohn is not part of the sum. How values in different units, or the null values
				// set by baseInit, combine is up to the + operator of WertEinheit.
				return this.Zeitobjekt.TA + this.Zeitobjekt.TSMasch + this.Zeitobjekt.Transportzeit + this.Zeitobjekt.Wartezeit;
			}
		}
		#endregion
		
		#region Konstruktoren
		public Eigenleistung(Arbeitsgang parent, bool neu)
		{
			// The parent must be set first, because baseInit reads Parent.Bearbeitungsmenge and
			// Load queries by Parent.ID.
			this.parent = parent;
			// basisinit setzt die Werte für Aufwand und Kosten auf NULL
			baseInit();
			Load();
			// Wenn keine Eigenleistung vorhanden ist dann muss eine angelegt werden
			if (isNew)
			{
				// in die Datenbank schreiben
				InsertNew();
			}
		}

		
		/// <summary>
		/// This constructor only loads and never inserts, so IsNew tells the caller whether the
		/// parent already has a row.
		/// </summary>
		public Eigenleistung(Arbeitsgang parent)
		{
			// erstmal prüfen ob der Übergabeparameter Null ist
			if (parent == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Es muss ein referenziertes Arbeitsgangsobejkt übergeben werden! Sonst kann keine Eigenleistung angelegt oder gefunden werden!"));
			}
			this.parent = parent;
			// basisinit setzt die Werte für Aufwand und Kosten auf NULL
			baseInit();
			Load();
		}

		/// <summary>
		/// Inserts a row that holds only arbeitsgangID and keeps the returned ID. The in-memory
		/// values stay at the baseInit defaults until Save writes them.
		/// </summary>
		private void InsertNew()
		{
			// erst ein leerers Objekt einfügen
			eigenleistungID = User.Current.Datenbankverbindung.InsertValues_ID(TABLENAME,
				new Parameter("arbeitsgangID",parent.ID));
		}
		#endregion

		#region "Load-, Insert-, Update-, Delete-Methoden"
		/// <summary>
		/// In die Datenbank schreiben
		/// </summary>
		public void Save()
		{
			try
			{
				ArrayList parameter = new ArrayList();

				// Each time value is sent as two parameters, a value and a unit, both taken from
				// the same WertEinheit; Load reads back the same column names.
				WertParameter wpRZ = new WertParameter("fpruestzeit",this.Zeitobjekt.TA);
				parameter.Add(wpRZ);
				parameter.Add(new EinheitParameter("fpruestzeitWE",this.Zeitobjekt.TA));
				
				WertParameter wpDBZ = new WertParameter("fpdurchlaufzeit",this.Zeitobjekt.TSLohn);
				parameter.Add(wpDBZ);
				parameter.Add(new EinheitParameter("fpdurchlaufzeitWE",this.Zeitobjekt.TSLohn));

				WertParameter wpTSMasch = new WertParameter("fpDurchlaufzeitMasch",this.Zeitobjekt.TSMasch);
				parameter.Add(wpTSMasch);
				parameter.Add(new EinheitParameter("fpDurchlaufzeitMaschWE",this.Zeitobjekt.TSMasch));

				WertParameter wpWartezeit = new WertParameter("fpLiegezeit",this.Zeitobjekt.Wartezeit);
				parameter.Add(wpWartezeit);
				parameter.Add(new EinheitParameter("fpLiegezeitWE",this.Zeitobjekt.Wartezeit));

				WertParameter wpTransportZeit = new WertParameter("fptransportzeit",this.Zeitobjekt.Transportzeit);
				parameter.Add(wpTransportZeit);
				parameter.Add(new EinheitParameter("fptransportzeitWE",this.Zeitobjekt.Transportzeit));

				parameter.Add(new Parameter("faktorLohnTS",this.Zeitobjekt.FaktorLohnTS));
				// The flag is stored as 1 or 0, and Load turns it back into a bool by comparing
				// the Int16 value with 1.
				parameter.Add(new Parameter("bTsMaschNetto",(this.Zeitobjekt.TSMaschNettoEnabled ? 1: 0)));

				parameter.Add(new Parameter("fpAusschussFaktor",this.AusschussObjekt.AusschussQuote));
				// Only the number of AusschussFix is stored; Load attaches the parent's current
				// Bearbeitungsmenge unit to it again.
				parameter.Add(new Parameter("fpAusschuss", this.AusschussObjekt.AusschussFix.Wert));

				// The ratios are stored as integers scaled by 1,000,000. For example, 0.8333333
				// becomes 833333.3 and rounds to 833333, so Load reads back 0.833333.
				// decimal.Round rounds half to even by default, so 2.5 becomes 2.
				parameter.Add(new Parameter("tsmaschNettoRatioWerktag",(int)decimal.Round(this.Zeitobjekt.TSmaschNettoRatioWerktag*1000000)));
				parameter.Add(new Parameter("tsmaschNettoRatioSamstag",(int)decimal.Round(Zeitobjekt.TSmaschNettoRatioSamstag*1000000)));
				parameter.Add(new Parameter("tsmaschNettoRatioSonntag",(int)decimal.Round(Zeitobjekt.TSmaschNettoRatioSonntag*1000000)));
				parameter.Add(new Parameter("tsmaschNettoRatioFeiertag",(int)decimal.Round(Zeitobjekt.TSmaschNettoRatioFeiertag*1000000)));

				// UpdateValues takes a typed Parameter array, so the ArrayList is copied into one.
				Parameter[] parameterArray = new Parameter[parameter.Count];
				parameter.CopyTo(parameterArray);
				User.Current.Datenbankverbindung.BeginTransaction();

				// One UPDATE, keyed by eigenleistungID, writes all columns inside the transaction.
				User.Current.Datenbankverbindung.UpdateValues(TABLENAME,"EIGENLEISTUNGID = "+eigenleistungID,parameterArray);

				User.Current.Datenbankverbindung.Commit();

			}
			catch(Exception e)
			{
				// Rolls back and rethrows as an ApplicationException that carries only the
				// message; the original exception type and stack trace are dropped.
				User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(e.Message);
			}
		}

		/// <summary>
		/// Clears both flags, so the list getters return their cached lists until Modified is set
		/// again.
		/// </summary>
		public void SetReady()
		{
			isNew = false;
			isModified = false;
		}

		/// <summary>
		/// Daten aus der Datenbank laden
		/// </summary>
		private void Load()
		{
			try
			{
				// The WHERE clause on a.ARBEITSGANGID keeps only rows with a matching Arbeitsgang.
				// Only the first row the reader returns is used.
				string strSQL = "SELECT e.* FROM eigenleistung e LEFT JOIN arbeitsgang a ON e.arbeitsgangID = a.ArbeitsgangID WHERE a.ARBEITSGANGID = "+Parent.ID;
				using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(strSQL))
				{
					// With no row, the defaults stay in place and isNew is set. The constructor
					// taking neu then inserts a row.
					if(!reader.Read())
					{
						baseInit();
						isNew = true;
						return;
					}
					// The ID must be set before the three Set*Zuordnung calls below, because their
					// queries filter on it.
					eigenleistungID = reader.GetInt32(EIGENLEISTUNGID);
					Zeitobjekt.TSMasch = WE.GetWertEinheit(reader, "fpDurchlaufzeitMasch");
					Zeitobjekt.TSLohn = WE.GetWertEinheit(reader, "fpDurchlaufzeit");
					Zeitobjekt.TA = WE.GetWertEinheit(reader, "fpRuestzeit");
					Zeitobjekt.Wartezeit = WE.GetWertEinheit(reader, "fpLiegezeit");
					Zeitobjekt.Transportzeit = WE.GetWertEinheit(reader, "fpTransportzeit");
					Zeitobjekt.FaktorLohnTS = reader.GetInt32("faktorLohnTS");
					Zeitobjekt.TSMaschNettoEnabled = (reader.GetInt16("bTsMaschNetto")==1);

					// Reverses the scaling in Save: a stored 833333 becomes 0.833333.
					Zeitobjekt.TSmaschNettoRatioWerktag = ((decimal)reader.GetInt32("tsmaschNettoRatioWerktag"))/1000000;
					Zeitobjekt.TSmaschNettoRatioSamstag = ((decimal)reader.GetInt32("tsmaschNettoRatioSamstag"))/1000000;
					Zeitobjekt.TSmaschNettoRatioSonntag = ((decimal)reader.GetInt32("tsmaschNettoRatioSonntag"))/1000000;
					Zeitobjekt.TSmaschNettoRatioFeiertag = ((decimal)reader.GetInt32("tsmaschNettoRatioFeiertag"))/1000000;

					// The unit is not stored; it is the parent's current Bearbeitungsmenge unit.
					ausschussObjekt.AusschussFix = new WertEinheit(reader.GetDecimal("fpAusschuss"),Parent.Bearbeitungsmenge.AktEinheit);
					
					ausschussObjekt.AusschussQuote = reader.GetDecimal("fpAusschussfaktor");
					isNew = false;

					// The lists are loaded eagerly here. On the first load they are still null, so
					// each method queries the database.
					SetRessourcenZuordnung();
					SetMaterialZuordnung();
					SetBaugruppenZuordnung();
				}
				isModified = false;
			}
			catch (Exception e)
			{
				// On any failure the instance is reset to defaults before the message is rethrown,
				// so no partly loaded values remain.
				baseInit();
				throw new ApplicationException(e.Message);
			}
		}
		#endregion

		/// <summary>
		/// Methode setzt die Parameter immer auf NULL, bzw. Standardwerte
		/// da die Werte aus der Datenbank geholt werden
		/// </summary>
		private void baseInit()
		{
			// Needs a non-null parent because of Parent.Bearbeitungsmenge below; the one-argument
			// constructor checks this before calling.
			eigenleistungID = 0;
			// zeitobjekt instanziieren
			Zeitobjekt = new Zeitobjekt();
			// The time values start null, and Copy copies only the non-null ones.
			Zeitobjekt.TSMasch = null;
			Zeitobjekt.TSLohn = null;
			Zeitobjekt.TA = null;
			Zeitobjekt.Wartezeit = null;
			Zeitobjekt.Transportzeit = null;
			// Defaults are FaktorLohnTS 100, and a scrap quote of 0.1 and a fixed scrap of 0.1 in
			// the parent's unit.
			Zeitobjekt.FaktorLohnTS = 100;
			
			// ausschussobjekt instanziieren
			AusschussObjekt = new AusschussObjekt();
			AusschussObjekt.AusschussFix = new WertEinheit(0.1M,Parent.Bearbeitungsmenge.AktEinheit);
			AusschussObjekt.AusschussQuote = 0.1M;
			
			isNew = false;
			isModified = false;
		}


		public Eigenleistung Copy(Arbeitsgang parent)
		{
			// Copies the times, scrap values and all three assignment lists.
			return Copy(parent, true);
		}

		/// <summary>
		/// Diese Funktion wird benutzt om den Arbeitsgang in einem anderen Arbeitsplan zu kopieren
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="copyRessMatBm">Beim true werden auch Ressourcen, Materialien und Fertigungsmittel kopiert, false - nur Eigenleistungdaten</param>
		/// <returns></returns>
		public Eigenleistung Copy(Arbeitsgang parent, bool copyRessMatBm)
		{
			// Loads the target parent's existing row if there is one, and otherwise inserts one.
			// The copied values below exist only in memory until Save is called on the result.
			Eigenleistung elNew = new Eigenleistung(parent,true);
			elNew.Zeitobjekt.FaktorLohnTS = Zeitobjekt.FaktorLohnTS;
			// Each set value is rebuilt with new WertEinheit from the source value. A null source
			// leaves the target's baseInit null in place.
			if (Zeitobjekt.TA != null)
			{
				elNew.Zeitobjekt.TA = new WertEinheit(Zeitobjekt.TA);
			}
			if (Zeitobjekt.TSLohn != null)
			{
				elNew.Zeitobjekt.TSLohn = new WertEinheit(Zeitobjekt.TSLohn);
			}
			if (Zeitobjekt.TSMasch != null)
			{
				elNew.Zeitobjekt.TSMasch = new WertEinheit(Zeitobjekt.TSMasch);
			}
			if (Zeitobjekt.Wartezeit != null)
			{
				elNew.Zeitobjekt.Wartezeit = new WertEinheit(Zeitobjekt.Wartezeit);
			}
			if (Zeitobjekt.Transportzeit != null)
			{
				elNew.Zeitobjekt.Transportzeit = new WertEinheit(Zeitobjekt.Transportzeit);
			}

			if (AusschussObjekt.AusschussFix != null)
			{
				elNew.AusschussObjekt.AusschussFix = new WertEinheit(AusschussObjekt.AusschussFix);
			}
			elNew.Zeitobjekt.TSMaschNettoEnabled = Zeitobjekt.TSMaschNettoEnabled;
			elNew.Zeitobjekt.TSmaschNettoRatioWerktag = Zeitobjekt.TSmaschNettoRatioWerktag;
			elNew.Zeitobjekt.TSmaschNettoRatioSamstag = Zeitobjekt.TSmaschNettoRatioSamstag;
			elNew.Zeitobjekt.TSmaschNettoRatioSonntag = Zeitobjekt.TSmaschNettoRatioSonntag;
			elNew.Zeitobjekt.TSmaschNettoRatioFeiertag = Zeitobjekt.TSmaschNettoRatioFeiertag;
			// The quote and the net ratios are copied without null checks because they are value
			// fields.
			elNew.AusschussObjekt.AusschussQuote = AusschussObjekt.AusschussQuote;

			// Reading the properties makes sure the source lists are loaded before they are
			// iterated.
			ArrayList ernew   = Ressourcen;
			ArrayList matnew  = Materialien;
			ArrayList bgnew   = Baugruppen;

			// The target's lists are replaced with empty ones, so with copyRessMatBm false the
			// copy has no assignments.
			elNew.ressourcen = new ArrayList();
			elNew.material = new ArrayList();
			elNew.baugruppen = new ArrayList();

			if(copyRessMatBm)
			{
				foreach(EigenleistungRessourcen er in ernew)
				{
					// Each item's Copy gets the new EigenleistungID, so the copied assignments
					// point at the target row.
					elNew.ressourcen.Add(er.Copy(er, elNew.EigenleistungID));
				}

				foreach(EigenleistungMaterial er in matnew)
				{
					elNew.material.Add(er.Copy(er, elNew.EigenleistungID));
				}

				foreach(EigenleistungBaugruppe er in bgnew)
				{
					elNew.baugruppen.Add(er.Copy(er, elNew.EigenleistungID));
				}
			}

			// As long as Modified stays true, reading elNew's list properties rebuilds them from
			// the database by the new ID.
			elNew.Modified = true;

			return elNew;
		}

		/// <summary>
		/// The assignment rows are deleted before the row in eigenleistung, all inside one
		/// transaction. Every failure rolls it back.
		/// </summary>
		public void Reject()
		{
			try
			{
				// Zuordnung zu den Ressourcen löschen
				User.Current.Datenbankverbindung.BeginTransaction();

				User.Current.Datenbankverbindung.nonquery("Delete from eigenleistungRessZUO where EigenleistungID = "+eigenleistungID);
				User.Current.Datenbankverbindung.nonquery("Delete from EigenleistungBmZuO where EigenleistungID = "+eigenleistungID);
				User.Current.Datenbankverbindung.nonquery("Delete from EigenleistungbgZuO where EigenleistungID = "+eigenleistungID);
				User.Current.Datenbankverbindung.nonquery("Delete from eigenleistung where EigenleistungID ="+eigenleistungID);
				
				User.Current.Datenbankverbindung.Commit();
			}
			catch(Exception)
			{
				// Any failure in the four deletes is replaced by a fixed translated message after
				// the rollback.
				User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Die Eigenleistung konnte nicht gelöscht werden!"));
			}
		}

		#region Ressourcenzuordnung
		/// <summary>
		/// Reloads only when the list is missing or Modified is true; otherwise the cached list is
		/// kept.
		/// </summary>
		private void SetRessourcenZuordnung()
		{
			if(ressourcen != null && !this.Modified)
			{
				return;
			}
			ressourcen = new ArrayList();

			// A new list is assigned first so that AddEigenleistungRessource, which skips a null
			// list, accepts each loaded item.
			foreach(EigenleistungRessourcen er in EigenleistungRessourcen.LadeNachArbeitsgang(parent,eigenleistungID))
			{
				AddEigenleistungRessource(er);
			}
		}

		/// <summary>
		/// Prüft im Arbeitsgang, ob die Ressource einfach, oder über Gruppen bzw Pool schon vorhanden ist
		/// </summary>
		/// <param name="elr"></param>
		/// <param name="hinzufügen"></param>
		/// <returns></returns>
		public bool ValidateRessourcen(EigenleistungRessourcen  elr, bool hinzufügen)
		{
			// Returns true at once when hinzufügen is false, and false when elr or its Ressource
			// is null. Otherwise it checks against the cached ressourcen field without loading it,
			// throws ArbeitsgangRessourceExistException on a conflict, and returns true. For
			// example, a new Arbeitskraftgruppe with members {7, 9} against an existing Maschine
			// with header 9 throws.
			string exText="";
			if (!hinzufügen)
				return true;
			if (elr!=null&&elr.Ressource!=null)
				{
					if (ressourcen != null)
					foreach(EigenleistungRessourcen  el_r in ressourcen)
					{
						// A direct match on RessourcenHeaderID is checked first for every pair,
						// before any group handling.
						if (el_r.Ressource.RessourcenHeaderID==elr.Ressource.RessourcenHeaderID)
						{
							exText="Die Ressource "+elr.Ressource.Bezeichnung+" existiert bereits in diesem Arbeitsgang.";
							throw new ArbeitsgangRessourceExistException(exText);
						}
						else
						{
							if (elr.Ressource is PPS.Ressourcen.Pool.PoolBase)
							{
								if (el_r.Ressource is PPS.Ressourcen.Pool.PoolBase)
								{
									PPS.Ressourcen.Pool.PoolBase p_el_r=el_r.Ressource as PPS.Ressourcen.Pool.PoolBase;
									foreach(IRessourcenInterface  iri in p_el_r.ReferenziertePositionen)
									{
									}
								}
							}
							else
								if (elr.Ressource is PPS.Ressourcen.ArbeitskraftGruppe)
								{
									// For two groups, any member header found in both groups is a
									// conflict.
									if (el_r.Ressource is PPS.Ressourcen.ArbeitskraftGruppe)	//peinlicher Nested-Vergleich
									{
										PPS.Ressourcen.ArbeitskraftGruppe ag_el_r= el_r.Ressource as PPS.Ressourcen.ArbeitskraftGruppe;
										PPS.Ressourcen.ArbeitskraftGruppe ag_elr= elr.Ressource as PPS.Ressourcen.ArbeitskraftGruppe;
										foreach(IRessourcenInterface  iri in ag_el_r.ReferenziertePositionen)
										{
											foreach(IRessourcenInterface  ag_iri in ag_elr.ReferenziertePositionen)
											{
												if (ag_iri.RessourcenHeaderID==iri.RessourcenHeaderID)
												{
													exText="\tDie Ressource "+ag_iri.Bezeichnung+" existiert bereits in diesem Arbeitsgang (in Arbeitskraftgruppe: "+ag_el_r.Bezeichnung+")";
													throw new ArbeitsgangRessourceExistException(exText);
												}
											}
										}
									}
									else
										if (el_r.Ressource is PPS.Ressourcen.Arbeitskraft ||	
											el_r.Ressource is PPS.Ressourcen.Maschine ||			//"klassische" Fälle
											el_r.Ressource is PPS.Ressourcen.Werkzeug)
										{
											// A new group conflicts with an existing single
											// Arbeitskraft, Maschine or Werkzeug when that
											// resource is one of the group's members.
											PPS.Ressourcen.ArbeitskraftGruppe ag_elr= elr.Ressource as PPS.Ressourcen.ArbeitskraftGruppe;
											foreach(IRessourcenInterface  iri in ag_elr.ReferenziertePositionen)
											{
												if (el_r.Ressource.RessourcenHeaderID==iri.RessourcenHeaderID)
												{
													exText="Die Ressource "+iri.Bezeichnung+" existiert bereits in diesem Arbeitsgang";
													throw new ArbeitsgangRessourceExistException(exText);
												}
											}
										}
								}
								else
									if (elr.Ressource is PPS.Ressourcen.Arbeitskraft ||	
										elr.Ressource is PPS.Ressourcen.Maschine ||			//"klassische" Fälle
										elr.Ressource is PPS.Ressourcen.Werkzeug)
									{
										// A new single resource conflicts when an existing group
										// already contains it as a member.
										if (el_r.Ressource is PPS.Ressourcen.ArbeitskraftGruppe)
										{
											PPS.Ressourcen.ArbeitskraftGruppe ag_el_r= el_r.Ressource as PPS.Ressourcen.ArbeitskraftGruppe;
											foreach(IRessourcenInterface  iri in ag_el_r.ReferenziertePositionen)
											{
												if (iri.RessourcenHeaderID==elr.Ressource.RessourcenHeaderID)
												{
													exText="Die Ressource "+elr.Ressource.Bezeichnung+" existiert bereits in diesem Arbeitsgang (in Arbeitskraftgruppe: "+ag_el_r.Bezeichnung+")";
													throw new ArbeitsgangRessourceExistException(exText);
												}	
											}
										}
									}
						}
					}
				return true;
				}
			return false;
		}

		public void AddEigenleistungRessource(EigenleistungRessourcen elr)
		{
			// A null item, or a list that has not been loaded, is silently ignored.
			if(elr != null && ressourcen != null)
			{
				try
				{
					ressourcen.Add(elr);
				}
				catch(ArbeitsgangRessourceExistException exc)
				{
					throw new ApplicationException(exc.Message);
				}
				catch (ApplicationException exc2)
				{
					throw new ApplicationException(exc2.Message);
				}
			}
		}

		public void RemoveEigenleistungRessource(EigenleistungRessourcen elr)
		{
			if(elr != null && ressourcen != null)
			{
				// Delete is called on the item before it leaves the list. The material and
				// assembly removal methods only change the list.
				elr.Delete();
				ressourcen.Remove(elr);
			}
		}
		#endregion

		#region Materialzuordnung
		private void SetMaterialZuordnung()
		{
			if(material != null && !this.Modified)
			{
				return;
			}
			material = new ArrayList();
			// The supplier cache flag is forced on while rows are read, and the finally block
			// restores the previous value even when reading fails.
			bool cache = LieferantenModul.Lieferant.CacheDataFromDB_Lieferanten; 
			LieferantenModul.Lieferant.CacheDataFromDB_Lieferanten = true;
			try
			{
				using(IDataReaderEx reade = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM EigenLeistungBmZuO WHERE EIGENLEISTUNGID="+eigenleistungID))
				{
					while(reade.Read())
					{
						EigenleistungMaterial mat = new EigenleistungMaterial();
						mat.ZuordnungsID = reade.GetInt32("BetriebsmittelZuOID");
						mat.EigenleistungID = reade.GetInt32("EigenleistungID");
						mat.MengeFix = WE.GetWertEinheit(reade,"fpMengeFix");
						mat.MengeVar = WE.GetWertEinheit(reade,"fpMengeVar");
						mat.VariantenID = reade.GetInt32("VariantenID");
						mat.EigenleistungID = eigenleistungID;
						mat.Bemerkung = reade.GetString("aBemerkung");
						mat.IsOptional = reade.GetBoolean("bIsOptional");
						mat.MaterialBezug = Enumerations.MatBgBezug.GetByID(reade.GetInt32("eBezug"));

						mat.DirektArtikelBezeichnung = reade.GetString("aArtikelBezeichnung");
						// A LieferantID of 0 leaves Lieferant null.
						mat.Lieferant = reade.GetNullsafeInt("LieferantID")!=0?LieferantenModul.Lieferant.GetLieferant(reade.GetNullsafeInt("LieferantID")):null;
						mat.Lieferzeit = WE.GetWertEinheit(reade, "fpLieferzeit");
						mat.IsDirektArtikel = reade.GetBoolean("bDirektArtikel");

						mat.LagerplatzID = reade.GetNullsafeInt("lagerplatzid");

						// A database null in fpEKP becomes 0.
						if (!reade.IsDBNull("fpEKP"))
						{
							mat.EKP = reade.GetDecimal("fpEKP");
						}
						else
						{
							mat.EKP = 0;
						}

						mat.IsKundenbeistellung = (reade.GetInt16("bKundenbeistellung")==1);
						mat.MaterialFaktor = reade.GetDecimal("fpMaterialfaktor");

						AddEigenleistungMaterial(mat);
					}
				}
			}
			catch(ApplicationException exep)
			{
				throw exep;
			}
			finally
			{
				LieferantenModul.Lieferant.CacheDataFromDB_Lieferanten = cache;
			}
		}

		public void AddEigenleistungMaterial(EigenleistungMaterial ebm)
		{
			if(ebm != null && material != null)
			{
				try
				{
					material.Add(ebm);
				}
				catch(ApplicationException exe)
				{
					throw new ApplicationException(exe.Message);
				}
			}
		}

		public void RemoveEigenleistungMaterial(EigenleistungMaterial ebm)
		{
			if(ebm != null && material != null)
			{
				material.Remove(ebm);
			}
		}

		public bool ExistMaterialZuordnug(int variantenID)
		{
			// Searches the cached list, not the database; the list is filled by Load or by the
			// Materialien getter.
			foreach(EigenleistungMaterial mat in material)
			{
				if(mat.VariantenID == variantenID)
				{
					return true;
				}
			}

			return false;
		}
		#endregion

		#region Baugruppenzuordnung
		private void SetBaugruppenZuordnung()
		{
			if(baugruppen != null && !this.Modified)
			{
				return;
			}
			baugruppen = new ArrayList();

			try
			{
				// Only the IDs are read here; each EigenleistungBaugruppe constructor loads its
				// own data by ID.
				using(IDataReaderEx reade = User.Current.Datenbankverbindung.getResultReaderEx("SELECT baugruppenzuoid FROM EigenLeistungBgZuO WHERE eigenleistungID = "+eigenleistungID))
				{
					while(reade.Read())
					{
						// Dieser Konstruktor suchet die EigenleastungBaugruppe
						EigenleistungBaugruppe ebg = new EigenleistungBaugruppe(reade.GetInt32("baugruppenzuoid"));
						AddEigenleistungBaugruppe(ebg);
					}
				}
			}
			catch(ApplicationException ae)
			{
				throw ae;
			}
		}

		public void AddEigenleistungBaugruppe(EigenleistungBaugruppe ebg)
		{
			if(ebg != null && baugruppen != null)
			{
				baugruppen.Add(ebg);
			}
		}

		public void RemoveEigenleistungBaugruppe(EigenleistungBaugruppe ebg)
		{
			if(ebg != null && baugruppen != null)
			{
				baugruppen.Remove(ebg);
			}
		}

		public bool ExistBaugruppenZuordnug(int technologieID)
		{
			// An unloaded list returns false instead of querying the database.
			if (baugruppen == null)
			{
				return false;
			}
			foreach(EigenleistungBaugruppe ebg in baugruppen) 
			{
				// Matches on the Technologie ID of each assigned assembly, not on the assembly's
				// own ID.
				if(ebg.Baugruppe.Technologie.ID == technologieID)
				{
					return true;
				}
			}

			return false;
		}
		#endregion
	}


	#region ArbeitsgangRessourceExistException

	/// <summary>
	/// Proprietäre Exception tritt beim mehrfachen Einfügen einer Ressource auf
	/// </summary>

	public class ArbeitsgangRessourceExistException : System.Exception
	{
		public string ExceptionText
		{
			get{return exText;}
			set{exText=value;}
		}
		private string exText="";

		/// <summary>
		/// The message is passed to the base Exception and also kept in ExceptionText.
		/// </summary>
		public ArbeitsgangRessourceExistException(string exText):base(exText)
		{
			this.ExceptionText=exText;
		}
	}
	#endregion
}
