using System;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.IO;

using Benutzerverwaltung;
using PPS.Planung.Technologien;
using PPS.Data;
using PPS.Kalkulation;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Data;
using ArtikelModul;


using PPS.Ressourcen.Pool;
using PPS.Ressourcen;
using Fenvito.Globalization;


namespace PPS.Planung.Arbeitsgänge
{
	#region class Arbeitsgang

	/// <summary>
	/// An operation record. The public constructor inserts a database row at once to get an ID and
	/// takes the edit lock. The ID constructors load an existing row. Edits go through the property
	/// setters, which set the modified flag and record history entries, and Save writes them back
	/// under the record lock. Rows with KopieNummer 0 are master operations, and higher KopieNummer
	/// values are order copies that share the same number.
	/// </summary>
	[Serializable]
	public class Arbeitsgang : ILockableDatensatz, ITechnologiePositionInterface, IPPSKostenobjekt
	{
	
		#region statische felder

		/// <summary>
		/// String der bei der Statusanzeige im History als Bezeichnung für den Statuswert 'true' benutzt wird.
		/// </summary>
		[NonSerialized]
		public const string STATUS_TRUE = "freigeschaltet";

		/// <summary>
		/// String der bei der Statusanzeige im History als Bezeichnung für den Statuswert 'false' benutzt wird.
		/// </summary>
		[NonSerialized]
		public const string STATUS_FALSE = "gesperrt";

		/// <summary>
		/// String der bei der Statusanzeige im History als Bezeichnung für den Status 'true' benutzt wird.
		/// </summary>
		[NonSerialized]
		public const string FIXIERT_TRUE = "ja";

		/// <summary>
		/// String der bei der Statusanzeige im History als Bezeichnung für den Status 'falsch' benutzt wird.
		/// </summary>
		[NonSerialized]
		public const string FIXIERT_FALSE = "nein";

		/// <summary>
		/// String der bei der Statusanzeige im History als Bezeichnung für den Statuswert 'true' benutzt wird.
		/// </summary>
		[NonSerialized]
		public const string CAN_TRUE = "möglich";

		/// <summary>
		/// String der bei der Statusanzeige im History als Bezeichnung für den Statuswert 'false' benutzt wird.
		/// </summary>
		[NonSerialized]
		public const string CAN_FALSE = "nicht möglich";

		/// <summary>
		/// String der als Bezeichnung im History für die Eigenschaft Status benutzt wird.
		/// </summary>
		[NonSerialized]
		public const string PROPERTYNAME_STATUS = "Freigeschaltet";

		/// <summary>
		/// String der als Bezeichnung im History für die Eigenschaft Eigenallein benutzt wird.
		/// </summary>
		[NonSerialized]
		public const string PROPERTYNAME_CANEIGEN = "Eigenleistung möglich";

		/// <summary>
		/// String der als Bezeichnung im History für die Eigenschaft Fremdallein benutzt wird.
		/// </summary>
		[NonSerialized]
		public const string PROPERTYNAME_CANFREMD = "Fremdleistung möglich";

		/// <summary>
		/// String der als Bezeichnung im History für die Eigenschaft TielbarOpt benutzt wird.
		/// </summary>
		[NonSerialized]
		public const string PROPERTYNAME_CANSPLIT = "Arbeitsgang teilbar";

		/// <summary>
		/// String der als Bezeichnung im History für die Eigenschaft Bezeichnung benutzt wird.
		/// </summary>
		[NonSerialized]
		public const string PROPERTYNAME_BEZEICHNUNG = "Bezeichnung";

		/// <summary>
		/// String der als Bezeichnung im History für die Eigenschaft Bexchreibung benutzt wird.
		/// </summary>
		[NonSerialized]
		public const string PROPERTYNAME_BESCHREIBUNG = "Beschreibung";

		/// <summary>
		/// String der als Bezeichnung im History für die Eigenschaft Nummer benutzt wird.
		/// </summary>
		[NonSerialized]
		public const string PROPERTYNAME_NUMMER = "Nummer";

		/// <summary>
		/// String der als Bezeichnung im History für die Eigenschaft Nachfolger benutzt wird.
		/// </summary>
		[NonSerialized]
		public const string PROPERTYNAME_ARBEITSGANGGRUPPE = "Arbeitsganggruppe";

		/// <summary>
		/// String der als Bezeichnung im History für die Eigenschaft Nachfolger benutzt wird.
		/// </summary>
		[NonSerialized]
		public const string PROPERTYNAME_FOLGEARBEITSGANG = "Folgearbeitsgang";

		/// <summary>
		/// String der als Bezeichnung im History für die Eigenschaft Folgemengefixiert benutzt wird.
		/// </summary>
		[NonSerialized]
		public const string PROPERTYNAME_FOLGEARBEITSGANGFIX = "Folgearbeitsgangmenge fixiert";

		/// <summary>
		/// String der als Bezeichnung im History für die Eigenschaft Folgemnge benutzt wird.
		/// </summary>
		[NonSerialized]
		public const string PROPERTYNAME_FOLGEARBEITSGANGMENGE = "Folgearbeitsgangmenge";

		[NonSerialized]
		public const string PROPERTYNAME_EINHEITKATEGORIE = "Kategorie";

		/// <summary>
		/// String der bei der Statusanzeige im History als Bezeichnung für den Status 'true' benutzt wird.
		/// </summary>
		[NonSerialized]
		public const string ANGELEGT_MESSAGE = "Arbeitsgang angelegt";

		/// <summary>
		/// String der bei der Statusanzeige im History als Bezeichnung für den Status 'true' benutzt wird.
		/// </summary>
		[NonSerialized]
		public const string GEÄNDERT_MESSAGE = "Arbeitsgang geändert";

		/// <summary>
		/// Tabelle in der Datenbank in der Arbeitsgang steht.
		/// </summary>
		[NonSerialized]
		public const string TABLENAME = "arbeitsgang";

		/// <summary>
		/// Attributname in der Tabelle Arbeitsgang für die eindeutige Eigenleistungidnummer.
		/// </summary>
		[NonSerialized]
		public const string EIGENLEISTUNGID = "EIGENLEISTUNGID";

		/// <summary>
		/// Attributname in der Tabelle Arbeitsgang für die eindeutige Arbeitsgangidnummer.
		/// </summary>
		[NonSerialized]
		public const string ARBEITSGANGID = "ARBEITSGANGID";

		/// <summary>
		/// Attributname in der Tabelle Arbeitsgang für die Bezeichnung.
		/// </summary>
		[NonSerialized]
		public const string BEZEICHNUNG = "ABEZEICHNUNG";

		/// <summary>
		/// Attributname in der Tabelle Arbeitsgang für die Bezeichnung.
		/// </summary>
		[NonSerialized]
		public const string BESCHREIBUNG = "ABESCHREIBUNG";

		/// <summary>
		/// Attributname in der Tabelle Arbeitsgang für den Status.
		/// </summary>
		[NonSerialized]
		public const string STATUS = "BSTATUS";

		/// <summary>
		/// Attributname in der Tabelle Arbeitsgang für die Splitfähigkeit.
		/// </summary>
		[NonSerialized]
		public const string TEILBAR = "BTEILBAR";

		/// <summary>
		/// Attributname in der Tabelle Arbeitsgang für die Möglichkeit vollständiger Eigenleistung.
		/// </summary>
		[NonSerialized]
		public const string EIGENLEISTBAR = "BEIGENLEISTBAR";

		/// <summary>
		/// Attributname in der Tabelle Arbeitsgang für die Möglichkeit vollständiger Fremdleistung.
		/// </summary>
		[NonSerialized]
		public const string FREMDLEISTBAR = "BFREMD";

		/// <summary>
		/// Attributname in der Tabelle Arbeitsgang für die Versionsnummer.
		/// </summary>
		[NonSerialized]
		public const string VERSIONHASH = "VERSIONHASH";

		/// <summary>
		/// Attributname in der Tabelle Arbeitsgang für die Arbeitsgangnummer
		/// </summary>
		[NonSerialized]
		public const string ARBEITSGANGNUMMER = "AARBEITSGANGNUMMER";

		/// <summary>
		/// Attributname in der Tabelle Arbeitsgang für die ID der Arbeitsgangsgruppe
		/// </summary>
		[NonSerialized]
		public const string ARBEITSGANGGRUPPEID = "ARBEITSGANGGRUPPEID";

		[NonSerialized]
		public const string EINHEITKATEGORIE = "KATEGORIEID";

		[NonSerialized]
		public const string AGHASH = "AGHASH";

		[NonSerialized]
		public const string ÜBERFÜHRUNGSFLAG = "xUeberfuehrungsflag";

		[NonSerialized]
		public const string LBSBERECHNEN = "bberechnen";


		// für Commonproperties:
		public const int GESPEICHERT = 1;
		/// <summary>
		/// These are bit values (1, 2, 4, ...) so several findings can be combined in one flags
		/// word.
		/// </summary>
		public const int KEINETA = 2;
		public const int KEINETS = 4;					// 3 -> 4 !!
		public const int KEINETSMASCHINE = 8;
		public const int KEINETAARBEITSKRAFT = 16;
		public const int KEINETSARBEITSKRAFT = 32;
		public const int KEINERESSOURCEN = 64;
		public const int KEINEZEITEN = 128;

		#region Konstanten für zu erstellende ArbeitsgangHistory - nutzVORSICHT!!!

		/// <summary>
		/// Name der Tabelle, die als zusätzliche Historytabelle herangezogen werden soll.
		/// </summary>
		[NonSerialized]
		public const string EXT_HISTORY_TABLENAME = "arbeitsganghistory";

		/// <summary>
		/// Spalte in der ArbeitsgangHistory die als ID für die Zuordnung verwendet wird.
		/// </summary>
		[NonSerialized]
		public const string EXT_HISTORY_REFID = "ARBEITSGANGID";



		#endregion

		#endregion

		#region PropertyHistorys

		/// <summary>
		/// HistoryEntry für die Eigenschaft Status.
		/// </summary>
		[NonSerialized]
		private PropertyHistoryEntry statusHistory;

		/// <summary>
		/// HistoryEntry für die Eigenschaft Fremdallein.
		/// </summary>
		[NonSerialized]
		private PropertyHistoryEntry canFremdHistory;

		/// <summary>
		/// HistoryEntry für die Eigenschaft Eigenallein.
		/// </summary>
		[NonSerialized]
		private PropertyHistoryEntry canEigenHistory;

		/// <summary>
		/// HistoryEntry für die Eigenschaft TielbarOpt.
		/// </summary>
		[NonSerialized]
		private PropertyHistoryEntry canSplitHistory;

		/// <summary>
		/// HistoryEntry für die Eigenschaft Bezeichnung.
		/// </summary>
		[NonSerialized]
		private PropertyHistoryEntry bezeichnungHistory;

		/// <summary>
		/// HistoryEntry für die Eigenschaft Nummer.
		/// </summary>
		[NonSerialized]
		private PropertyHistoryEntry nummerHistory;

		/// <summary>
		/// HistoryEntry für die Eigenschaft Beschreibung.
		/// </summary>
		[NonSerialized]
		private PropertyHistoryEntry beschreibungHistory;

		/// <summary>
		/// Wird nicht mehr benutzt
		/// </summary>
		[NonSerialized]
		private PropertyHistoryEntry nachfolgerHistory;

		/// <summary>
		/// Wird nicht mehr benutzt
		/// </summary>
		[NonSerialized]
		private PropertyHistoryEntry mengeHistory;

		/// <summary>
		/// Wird nicht mehr benutzt
		/// </summary>
		[NonSerialized]
		private PropertyHistoryEntry mengeFixHistory;

		/// <summary>
		/// HistoryEntry für die Eigenschaft Überarbeitung.
		/// </summary>
		[NonSerialized]
		private PropertyHistoryEntry arbeitsganggruppeHistory;

		[NonSerialized]
		private PropertyHistoryEntry einheitKategorieHistory;

		#endregion

		[NonSerialized]
		private bool isNew;
		[NonSerialized]
		private bool modified;

		private int arbeitsgangId;
		private string bezeichnung;
		[NonSerialized]
		private string beschreibung;
		[NonSerialized]
		private string agnummer;
		[NonSerialized]
		private int einheitKategorie;
		[NonSerialized]
		private DB_Connection dbconn;
		private Eigenleistung eigen;
		private int fremdleistungArtikelID;
		[NonSerialized]
		private ArtikelModul.Artikel fremdleistungArtikel;

		[NonSerialized]
		private bool status;
		private bool canFremd;
		private bool canEigen;
		private bool canSplit;
		private bool werteAusStamm;

		private WertEinheit bearbeitungsmenge;

		[NonSerialized]
		private DataRowLocker rowLocker;
		[NonSerialized]
		private Kostenobjekt kostenobjekt;

		[NonSerialized]
		private LaufnummerAlpha lfdnr = null;		// NEW Laufnummer Objekt
		[NonSerialized]
		private int kopieNummer;
		[NonSerialized]
		private string agHash;

		[NonSerialized]
		private MehrsprachenText langtext;
		[NonSerialized]
		private int langtextID;

		private decimal fixeKosten;

		private int überführungsFlag;

		public decimal FixeKosten
		{
			get
			{
				return fixeKosten;
			}
			set
			{
				fixeKosten = value;
			}
		}

		public int Kopienummer
		{
			get { return kopieNummer; }
		}

		public ArtikelModul.Artikel FremdleistungArtikel
		{
			get
			{
				if(fremdleistungArtikel == null && fremdleistungArtikelID != 0)
				{
					fremdleistungArtikel = ArtikelModul.Artikel.Load(fremdleistungArtikelID);
				}
				return fremdleistungArtikel;
			}
			set
			{
				fremdleistungArtikel = value;
				if(fremdleistungArtikel == null)
				{
					fremdleistungArtikelID = 0;
				}
				else
				{
					fremdleistungArtikelID = fremdleistungArtikel.ID;
				}
			}
		}

		public MehrsprachenText Langtext
		{
			get 
			{
				if(langtext == null && langtextID != 0)
				{
					langtext = new MehrsprachenText(User.Current, langtextID);
				}
				else if(langtext == null)
				{
					langtext = new MehrsprachenText(User.Current);
				}
				return langtext; 
			}
		}

		/// <summary>
		/// Getter und Setter für die Bearbeitungsmenge. Fall eine FixMenge für den
		/// Ausschuss definiert wurde, so wird die Einheit auch darauf gesetzt.
		/// </summary>
		public WertEinheit Bearbeitungsmenge
		{
			get
			{
				return bearbeitungsmenge;
			}
			set
			{
				bearbeitungsmenge = value;
				// The value must not be null, because its unit is read here. A fixed scrap
				// quantity is kept in the same unit as the processing quantity.
				if(Eigenleistung.AusschussObjekt != null &&
					Eigenleistung.AusschussObjekt.AusschussFix != null)
				{
					Eigenleistung.AusschussObjekt.AusschussFix.AktEinheit = value.AktEinheit;
				}
			}	
		}

		public bool WerteAusStamm
		{
			get { return werteAusStamm; }
			set { werteAusStamm = value; }
		}

		public string AGHash
		{
			get { return agHash; }
			set { agHash = value; }
		}

		/// <summary>
		/// Getter Kostenobjekt.
		/// </summary>
		public Kostenobjekt Kostenobjekt
		{
			get
			{
				// Costs are computed lazily. They are recalculated on first access or whenever
				// Modified has been set, for example by Load or by the cost updates below, and the
				// flag is then cleared so repeated reads do not recompute.
				if (kostenobjekt == null)
				{
					kostenobjekt = new Kostenobjekt();
					Kostenberechnung();
					kostenobjekt.Modified = false;
				}
				else if (kostenobjekt.Modified == true)
				{
					Kostenberechnung();
					kostenobjekt.Modified = false;
				}
				return kostenobjekt;
			}
			set
			{
				kostenobjekt = value;
			}
		}

		public int EinheitKategorie
		{
			get { return einheitKategorie; }

			set
			{
				EinheitKategorie kat = WindowsControlLibrary.EinheitKategorie.GetByID(value);
				// The category is checked before the comparison, so an unknown ID always throws,
				// even if it equals the current value.
				if(kat == null)
				{
					throw new ApplicationException(Sprachtools.Translate("Diese Einheitkategorie existiert nicht."));
				}

				if(value != einheitKategorie)
				{
					einheitKategorie = value;
					modified = true;
					einheitKategorieHistory.ChangeProperty(kat.Bezeichnung);
				}
			}
		}

		/// <summary>
		/// Getter: Liefert einen String für die Anzeige in der Systemhistory.
		/// </summary>
		public string SystemHistoryString
		{
			get
			{
				if(isNew)
				{
					return ANGELEGT_MESSAGE;
				}
				else if(Modified)
				{
					ArrayList entries = new ArrayList();

					if((nummerHistory != null) && (nummerHistory.HasMessage))
					{
						entries.Add(nummerHistory.ToString());
					}
					if((bezeichnungHistory != null) && (bezeichnungHistory.HasMessage))
					{
						entries.Add(bezeichnungHistory.ToString());
					}
					if((beschreibungHistory != null) && (beschreibungHistory.HasMessage))
					{
						entries.Add(beschreibungHistory.ToShortString());
					}
					if((statusHistory != null) && (statusHistory.HasMessage))
					{
						entries.Add(statusHistory.ToString());
					}
					if((canEigenHistory != null) && (canEigenHistory.HasMessage))
					{
						entries.Add(canEigenHistory.ToString());
					}
					if((canFremdHistory != null) && (canFremdHistory.HasMessage))
					{
						entries.Add(canFremdHistory.ToString());
					}
					if((canSplitHistory != null) && (canSplitHistory.HasMessage))
					{
						entries.Add(canSplitHistory.ToString());
					}
					if((arbeitsganggruppeHistory != null) && (arbeitsganggruppeHistory.HasMessage))
					{
						entries.Add(arbeitsganggruppeHistory.ToString());
					}
					if((einheitKategorieHistory != null) && (einheitKategorieHistory.HasMessage))
					{
						entries.Add(einheitKategorieHistory.ToString());
					}
					string[] msges = new string[entries.Count];
					entries.CopyTo(msges);
					return String.Join("\n", msges);
				}
				return "";
			}
		}

		/// <summary>
		/// Getter Arbeitsgangnummer 
		/// </summary>
		public string ArbeitsgangNummer
		{
			get
			{
				return agnummer;
			}
			set
			{
				if (value.Length > 100)
				{
					throw new ApplicationException(Sprachtools.Translate("Die Arbeitsgangnummer ist zu lang. Sie darf maximal 100 Zeichen enthalten."));
				}
				if (value.Equals(agnummer) == false)
				{
					agnummer = value;
					modified = true;
					nummerHistory.ChangeProperty(value);
				}
			}
		}

		/// <summary>
		/// Getter/Setter Splitting möglich 
		/// </summary>
		public bool CanSplit
		{
			get
			{
				return canSplit;
			}
			set
			{
				if (value != canSplit)
				{
					modified = true;
					canSplit = value;
					canSplitHistory.ChangeProperty(value ? CAN_TRUE : CAN_FALSE);
				}
			}
		}

		/// <summary>
		/// Getter/Setter Fremdleistung möglich
		/// </summary>
		public bool CanFremd
		{
			get
			{
				return canFremd;
			}
			set
			{
				if (value != canFremd)
				{
					modified = true;
					canFremd = value;
					canFremdHistory.ChangeProperty(value ? CAN_TRUE : CAN_FALSE);
				}
			}
		}

		/// <summary>
		/// Getter/Setter Eigenleistung möglich
		/// </summary>
		public bool CanEigen
		{
			get
			{
				return canEigen;
			}
			set
			{
				if (value != canEigen)
				{
					modified = true;
					canEigen = value;
					canEigenHistory.ChangeProperty(value ? CAN_TRUE : CAN_FALSE);
				}
			}
		}

		/// <summary>
		/// Getter/Setter Freigabestatus 
		/// </summary>
		public bool Status
		{
			get
			{
				return status;
			}
			set
			{
				if (value != status)
				{
					modified = true;
					status = value;
					statusHistory.ChangeProperty(value ? STATUS_TRUE : STATUS_FALSE);
				}
			}
		}

		/// <summary>
		/// Getter eindeutige Arbeitsgangnummer wird automatisch vergeben
		/// </summary>
		public int ArbeitsgangId
		{
			get
			{
				return arbeitsgangId;
			}
		}

		/// <summary>
		/// Getter/Setter Bezeichnung 
		/// </summary>
		public string Bezeichnung
		{
			get
			{
				return bezeichnung;
			}
			set
			{
				if (value.Length > 100)
				{
					throw new ApplicationException(Sprachtools.Translate("Die Bezeichnung ist zu lang. Sie darf maximal 100 Zeichen enthalten."));
				}
				if (value.Equals(bezeichnung) == false)
				{
					bezeichnung = value;
					modified = true;
					bezeichnungHistory.ChangeProperty(value);
				}
			}
		}

		/// <summary>
		/// Getter/Constraint Beschreibung 
		/// passt Wert 
		/// </summary>
		public string Beschreibung
		{
			get
			{
				return beschreibung;
			}
			set
			{
				if (value.Length > 65535)
				{
					throw new ApplicationException(Sprachtools.Translate("Die Beschreibung ist zu lang. Sie darf maximal 65535 Zeichen enthalten."));
				}
				if (value.Equals(beschreibung) == false)
				{
					beschreibung = value;
					modified = true;
					beschreibungHistory.ChangeProperty(value);
				}
			}
		}

		/// <summary>
		/// Getter/Setter für das Überführungsflag
		/// </summary>
		public int ÜberführungsFlag
		{
			get
			{
				return überführungsFlag;
			}
			set
			{
				überführungsFlag = value;
			}
		}

		/// <summary>
		/// ArrayList die die zum Arbeitsgang zugehörigen Beistellobjekte enhält.
		/// </summary>
		private ArrayList Beistellartikel;

		/// <summary>
		/// Alle hinzugefügten Beistellung
		/// </summary>
		private ArrayList zulöschendeBeistellungen;

		/// <summary>
		/// Liefert bzw. setzt die Liste der zum Arbeitsgang zugehörigen Beistellartikel
		/// </summary>
		public ArrayList Beistellungen
		{
			get
			{
				if(Beistellartikel != null)
				{
					return Beistellartikel;
				}
				// While no list has been assigned, every read queries the database again and
				// nothing is kept. BeistellungenSpeichern stores the result so the save loop works
				// on one list.
				return BeistellartikelObjekt.GetBeistellartikelZuArbeitsgang(this.ID);
			}
			set
			{
				Beistellartikel = value;
			}
		}


		/// <summary>
		/// Liefert eine Array List aller zu löschenden Beistellungen.
		/// </summary>
		public ArrayList zuLöschendeBeistellungen
		{
			get { return this.zulöschendeBeistellungen;	}
			set { this.zulöschendeBeistellungen = value; }
		}

		private decimal beistellwert;

		/// <summary>
		/// Getter/Setter für den Wert der Beistellung, der genutzt wird um den 
		/// LB-Arbeitsgang an die Arbeitsvorgangsposition mittels PreisHEKBerechnen()
		/// weiterzugeben.
		/// </summary>
		public decimal Beistellwert
		{
			get { return this.beistellwert; }
			set { this.beistellwert = value; }
		}


		/// <summary>
		/// Liefert zurück oder setzt die Eigenschaft ob der Wert der Beistellung im LB-AG
		/// zur Berechnung genutzt werden soll.
		/// </summary>
		public bool LBSBerechnen
		{
			get { return this.LBSberechnen;}
			set { this.LBSberechnen = value;}
		}

		/// <summary>
		/// Flag um den LBS-Wert an die Arbeitsvorgangsposition zu übergeben. Dieser kann
		/// in der Lohenbearbeitugn für die Berechnung genutzt werden.
		/// </summary>
		private bool LBSberechnen;


		/// <summary>
		/// Liefert zurück ob es sich um einen Lohnbearbeitungs(LB)AG handelt
		/// </summary>
		public bool IsLohnbearbeitung
		{
			
			get
			{
				if(this.CanFremd == false)
				{
					return false;
				}

				// Contract processing needs both outside work enabled and at least one supplied
				// material.
				if(this.Beistellungen == null || this.Beistellungen.Count == 0)
				{
					return false;
				}
				

				return true;
			}

		}

		#region Cachebarer Bereich
		private static Hashtable ht_cacheArbeitsgänge;

		public static bool CacheDataFromDB_Arbeitsgänge
		{
			get { return (ht_cacheArbeitsgänge != null);}
			set
			{
				// Turning the cache off discards all cached instances.
				if(!value && ht_cacheArbeitsgänge != null)
				{
					ht_cacheArbeitsgänge = null;
				}
				else if(value && ht_cacheArbeitsgänge == null)
				{
					ht_cacheArbeitsgänge = new Hashtable();
				}
			}
		}

		/// <summary>
		/// Without an active cache this always loads a new instance. With the cache active, the
		/// first load is stored and the same instance is returned afterwards.
		/// </summary>
		public static Arbeitsgang GetArbeitsgangCached(int arbeitsgangID)
		{
			if(ht_cacheArbeitsgänge != null && ht_cacheArbeitsgänge.ContainsKey(arbeitsgangID))
			{
				return (Arbeitsgang) ht_cacheArbeitsgänge[arbeitsgangID];
			}
			else
			{
				Arbeitsgang agNew = new Arbeitsgang(arbeitsgangID);
				if(ht_cacheArbeitsgänge != null && !ht_cacheArbeitsgänge.ContainsKey(arbeitsgangID))
				{
					ht_cacheArbeitsgänge.Add(arbeitsgangID, agNew);
				}
				return agNew;
			}
		}

		#endregion

		#region Konstruktoren

		/// <summary>
		/// Konstruktor zum erzeugen eines leeren Datensatzes
		/// Serialisierung
		/// </summary>
		public Arbeitsgang()
		{
			InitDBConnection();
			initBase();
			isNew = true;
			kostenobjekt = new Kostenobjekt();
			modified = false;
			InitializeEmptyPropertyHistory();

			try
			{
				dbconn.BeginTransaction();

				langtext = new MehrsprachenText(User.Current);

				// Neuer Arbeitsgang übernimmt immer die werte aus dem Stamm.
				werteAusStamm = true;

				// AP 0008846: Arbeitsgang benötigt eine Kategorie 
				// und die Einheit 'Stück'.
				einheitKategorie = WindowsControlLibrary.EinheitKategorie.Menge.ID;

				// The row is created immediately so the record has an ID before any lock,
				// Eigenleistung or Beistellung refers to it. An unsaved new record therefore
				// already exists in the table, which is why Reject deletes it.
				this.arbeitsgangId = dbconn.InsertValues_ID("Arbeitsgang",
					new Parameter(EINHEITKATEGORIE, einheitKategorie),
					new Parameter("aArbeitsgangnummer", agnummer));

				dbconn.Commit();

				rowLocker = CreateDataRowLocker();
				QueryEditmode();
			}
			catch (Exception e)
			{
				dbconn.Rollback();
				throw new ApplicationException(e.Message);
			}
		}

		/// <summary>
		/// Konstruktor zum Laden eines gespeicherten Datensatzes via ID
		/// Serialisierung
		/// </summary>
		public Arbeitsgang(int id)
		{
			InitDBConnection();
			Load(id);
			InitializeFilledPropertyHistory();
		}

		/// <summary>
		/// Konstruktor zum Laden eines gespeicherten Datensatzes via Bezeichnung
		/// Serialisierung
		/// </summary>
		public Arbeitsgang(String nummer)
		{
			InitDBConnection();
			Load(nummer, 0);
			InitializeFilledPropertyHistory();
		}

		#endregion
		#region Edit

		private DataRowLocker CreateRowVersionInfo(ulong hash)
		{
			return new DataRowLocker(User.Current, "Arbeitsgang", "ArbeitsgangID", ID, hash);
		}

		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(User.Current, "Arbeitsgang", "ArbeitsgangID", ID);
		}

		/// <summary>
		/// Schaltet den Datensatz in den Editiermodus.
		/// Wirft eine Exception, wenn der Datensatz von einem anderen Benutzer im Editiermodus gesperrt ist.
		/// </summary>
		public bool QueryEditmode()
		{
			try
			{
				if (rowLocker.QueryEditmode())
				{
					// After the lock is granted the row is reloaded, so editing starts from the
					// current database state and not from a stale copy (a new record has nothing to reload).
					if (!IsNew)
						Load(arbeitsgangId);
					return true;
				}
				return false;
			}
			catch (EditmodeFailedException e)
			{
				throw new ApplicationException(Sprachtools.Translate("Der Arbeitsgang kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird", e.User.VollName));
			}
		}

		/// <summary>
		/// Liefert "true" wenn der Benutzer den Datensatz
		/// im Editiermodus bearbeitet.
		/// </summary>
		public bool Editiermodus
		{
			get
			{
				// A new record counts as editable without consulting the locker.
				if (IsNew)
				{
					return true;
				}
				else if (rowLocker == null)
				{
					return false;
				}
				else
				{
					return rowLocker.Editiermodus;
				}
			}
		}

		/// <summary>
		/// Beendet den Editiermodus für diesen Datensatz durch diesen Benutzer.
		/// </summary>
		public void LeaveEditmode()
		{
			// A new record has no lock to release.
			if (!IsNew)
			{
				rowLocker.LeaveEditmode();
			}
		}
		#endregion

		#region Anzeigeumschalter

		[NonSerialized]
		private DurchführungenArt durchführungenArt = DurchführungenArt.Beliebig;

		public DurchführungenArt DurchführungenArt
		{
			get { return this.durchführungenArt; }
			set
			{ 
				if(this.durchführungenArt == value)
				{
					return;
				}
				durchführungenArt = value; 
				modified = true;
			}
		}

		#endregion


		/// <summary>
		/// Getter/Setter ob der Datensatz neu ist
		/// </summary>
		public bool IsNew
		{
			get
			{
				return isNew;
			}
		}

		/// <summary>
		/// Getter/Setter ob der Datensatz modifiziert wurde
		/// </summary>
		public bool Modified
		{
			get
			{
				if (modified == true)
				{
					return true;
				}
				// Changes inside the Eigenleistung also count as modified.
				if (eigen==null)
				{
					return false;
				}
				return eigen.Modified;
			}
		}

		/// <summary>
		/// Datensatz als Modifiziert markieren
		/// </summary>
		public void SetModified()
		{
			modified = true;
		}

		/// <summary>
		/// Flag Modifiziert zurücksetzen
		/// </summary>
		public void SetFalseModified()
		{
			modified = false;
		}

		/// <summary>
		/// Setzt die Instanz der Klasse auf die vorhergehende Version zurück.
		/// </summary>
		public void Reject()
		{
			if(isNew)
			{
				// A new record's row was inserted by the constructor, so rejecting it removes that
				// row. The locker is dropped afterwards because the row it guarded no longer
				// exists.
				Delete();
				rowLocker = null;
				return;
			}

            LeaveEditmode();
			modified = false;
		}

		/// <summary>
		/// Löscht Datensatz aus der Datenbank
		/// </summary>
		public void Delete()
		{
			// Deleting requires the edit lock. If another user holds the lock, this throws before
			// anything is deleted.
			QueryEditmode();

			try
			{
				this.dbconn.BeginTransaction();
				this.dbconn.DeleteRow(TABLENAME, ARBEITSGANGID + "=" + this.arbeitsgangId);
				this.dbconn.Commit();
			}
			catch (Exception e)
			{
				this.dbconn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Datensatz konnte nicht gelöscht werden ({0})", e.Message));
			}
		}

		/// <summary>
		/// Prüft auf folgende Exceptionbedingungen des Arbeitsgangs:
		/// Falls dem Arbeitsgang als Ressource ein Einrichter hinzugefügt wurde aber keine Rüstzeit hinterlegt ist
		/// und umgekehrt.
		/// Falls dem Arbeitsgang als Ressource ein Bearbeiter hinzugefügt wurde aber keine Bearbeitungszeit hinterlegt ist
		/// und umgekehrt.
		/// Falls dem Arbeitsgang Maschinen als Ressource hinzugefügt wurde aber keine Rüstzeit hinterlegt ist
		/// und umgekehrt.
		/// </summary>
		/// <returns>Falls der Arbeitsgang gültig ist, wird null zurückgegeben. 
		/// Falls die Exceptionbedingungen nicht erfüllt sind, wird eine Exception mit der 
		/// Fehlermeldung zurückgegeben. </returns>
		private ArbeitsgangNotValidException ValidateArbeitsgang()
		{
			// Validation runs only when in-house work is possible. With canEigen false this method
			// always returns null.
			if(this.Eigenleistung != null && this.canEigen == true)
			{
				int machinen = 0;
				int Bearbeiter = 0;
				int Einrichter = 0;
				bool Hinweis = false;

				ArbeitsgangNotValidException agex = new ArbeitsgangNotValidException("");

				foreach(EigenleistungRessourcen elr in this.Eigenleistung.Ressourcen)
				{
					if(elr.Ressource != null)
					{
						// Machines, machine pools and tools are exempt from the setup and run time
						// checks on staff. They are counted separately below.
						if(this.Eigenleistung.Zeitobjekt.TA == null &&
							elr.Einrichter == true &&
							(!(elr.Ressource is Maschine))&&(!(elr.Ressource is Maschinenpool))&&(!(elr.Ressource is Werkzeug)))
						{
							agex.ExceptionText = "Dem Arbeitsgang wurde ein Einrichter(Rüster) zugewiesen aber keine Rüstzeit hinterlegt!\n" + 
								"Ressource: " + elr.Ressource.Bezeichnung;
							agex.Flags |= Arbeitsgang.KEINETA;
							agex.Abbruchbedingung = ArbeitsgangNotValidException.AGExceptionMöglichkeit.Abbruch;
							return agex;
						}
						else if(this.Eigenleistung.Zeitobjekt.TSLohn == null &&
							elr.Bearbeiter == true &&
							(!(elr.Ressource is Maschine))&&(!(elr.Ressource is Maschinenpool))&&(!(elr.Ressource is Werkzeug)))
						{
							agex.ExceptionText = "Dem Arbeitsgang wurde eine bearbeitende Ressource zugewiesen aber keine Bearbeitungszeit(Lohnleistung) hinterlegt!\n" +
								"Ressource: " + elr.Ressource.Bezeichnung; 
							agex.Flags |= Arbeitsgang.KEINETS;
							agex.Abbruchbedingung = ArbeitsgangNotValidException.AGExceptionMöglichkeit.Abbruch;						
							return agex;
						}
						else
						{
							if((!(elr.Ressource is Maschine))&&(!(elr.Ressource is Maschinenpool))&&(!(elr.Ressource is Werkzeug)))
							{
								if(elr.Bearbeiter == true)
								{
									Bearbeiter++;
								}

								if(elr.Einrichter == true)
								{
									Einrichter++;
								}
							}
							else
							{
								machinen++;
							}
						}
					}
				}

				if(machinen > 0 && this.Eigenleistung.Zeitobjekt.TSMasch == null)
				{
					agex.ExceptionText += "Es wurden Maschinen als Ressourcen hinterlegt, welchen keine Bearbeitungszeiten zugewiesen wurde.\n";
					agex.Flags |= Arbeitsgang.KEINETSMASCHINE;
					agex.Abbruchbedingung |= ArbeitsgangNotValidException.AGExceptionMöglichkeit.Hinweis;
					Hinweis = true;
				}

				if(Bearbeiter > 0 && this.Eigenleistung.Zeitobjekt.TSLohn == null)
				{
					agex.ExceptionText += "Es wurden bearbeitende Ressourcen (Arbeitskräfte etc.) hinterlegt, welchen keine Bearbeitungszeiten zugewiesen wurde.\n";
					agex.Flags |= Arbeitsgang.KEINETSARBEITSKRAFT;
					agex.Abbruchbedingung |= ArbeitsgangNotValidException.AGExceptionMöglichkeit.Hinweis;
					Hinweis = true;
				}

				if(Einrichter > 0 && this.Eigenleistung.Zeitobjekt.TA == null)
				{
					agex.ExceptionText += "Es wurden bearbeitende Einrichter hinterlegt, welchen keine Rüstzeiten zugewiesen wurde.\n";
					agex.Flags |= Arbeitsgang.KEINETAARBEITSKRAFT;
					agex.Abbruchbedingung |= ArbeitsgangNotValidException.AGExceptionMöglichkeit.Hinweis;
					Hinweis = true;
				}

				if(this.Eigenleistung.Ressourcen.Count == 0 )
				{
					if(this.Eigenleistung.Zeitobjekt.TSMasch != null || 
						this.Eigenleistung.Zeitobjekt.TSLohn != null || 
						this.Eigenleistung.Zeitobjekt.TA != null)
					{
						agex.ExceptionText += "Dem Arbeitsgang wurden Zeiten hinterlegt aber keine Ressourcen.\n";
						agex.Abbruchbedingung |= ArbeitsgangNotValidException.AGExceptionMöglichkeit.Hinweis;
						agex.Flags |= Arbeitsgang.KEINERESSOURCEN;
						Hinweis = true;
					}
				}

				// This is the only aggregated finding that sets Abbruch, so it blocks Save(bool).
				if(this.Eigenleistung.Ressourcen.Count > 0 &&
					this.Eigenleistung.Zeitobjekt.TSLohn == null &&
					this.Eigenleistung.Zeitobjekt.TSMasch == null &&
					this.Eigenleistung.Zeitobjekt.TA == null)
				{
					agex.ExceptionText += "Dem Arbeitsgang wurden Ressourcen hinterlegt aber keine Zeiten.\n";
					agex.Abbruchbedingung |= ArbeitsgangNotValidException.AGExceptionMöglichkeit.Abbruch;
					agex.Flags |= Arbeitsgang.KEINEZEITEN;
					Hinweis = true;
				}

				if(Hinweis)
				{
					return agex;
				}
			}
			return null;
		}

		/// <summary>
		/// Speichert den Arbeitsgang in die Datenbank. Falls der Arbeitsgang nicht neu ist werden
		/// die entsprechenden Updates ausgeführt.
		/// Beim Speichern eines neuen Ag wurde am Ende die Fkt :InitializeFilledPropertyHistory() hinzugefügt,
		/// um weitere Speichervorgänge korrekt hinzuzufügen. Sonst wurden die Property-Werte der
		/// PropertyHistoryEntries falsch übergeben bzw. doppelt gespeichert.Der Details Text in der 
		/// Systemhistory ist somit korrekt. Ein weiterer Fehler ist in der Methode: 
		/// Arbeitsgang.SystemHistoryString aufgetreten IndexOutofBound-Exception (Behoben!)
		/// </summary>
		public ArbeitsgangNotValidException Save(bool withCheck)
		{
			ArbeitsgangNotValidException agex = this.ValidateArbeitsgang();

			if(agex != null)
			{
				agex.ExceptionText = "";
				// The record is saved only if the Abbruch bit is not set, so advisory (Hinweis)
				// findings still save. Adding 1 then sets the GESPEICHERT bit so the caller can
				// tell the save happened. ExceptionText is cleared before this check.
				if((agex.Abbruchbedingung & ArbeitsgangNotValidException.AGExceptionMöglichkeit.Abbruch) == 0)
				{
					Save();
					modified = false;
					agex.Flags+=1;
				}
				return agex;
			}
			else
			{
				Save();
			}
			return null;
		}

		public void Save()
		{
			if (!Editiermodus)
			{
				throw new InvalidOperationException(Sprachtools.Translate("Sie können diesen Datensatz nicht speichern da sie sich nicht im Editiermodus befinden."));
			}

			// A value of -1 is the "unset" marker from initBase.
			if(this.einheitKategorie < 0)
			{
				throw new ApplicationException(Sprachtools.Translate("Sie müssen eine Kategorie definieren bevor sie einen Arbeitsgang speichern können."));
			}

			if(this.bearbeitungsmenge == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Die Eigenleistung kann nicht gespeichert werden da keine Bearbeitungsmenge definiert wurde."));
			}

			try
			{
				this.dbconn.BeginTransaction();

				if (canEigen == true)
				{
					// When in-house work is enabled, an Eigenleistung that is new but was never
					// edited is treated as missing input and aborts the save.
					if (this.Eigenleistung.IsNew == true && this.Eigenleistung.Modified == false)
					{
						throw new ApplicationException(Sprachtools.Translate("Für diesen Arbeitsgang ist eine Eigenleistung möglich es wurden"
							+ " jedoch keine Eigenleistungsdaten eingegeben. Bitte geben Sie im Reiter Eigenleistung die entsprechenden Daten ein."));
					}
					eigen.Save();
				}

				if(this.langtext != null)
				{
					langtext.Save();
				}

				ArrayList paramList = new ArrayList();

				paramList.Add(new Parameter(ARBEITSGANGNUMMER, agnummer));
				paramList.Add(new Parameter(BEZEICHNUNG, bezeichnung));
				paramList.Add(new Parameter(BESCHREIBUNG, beschreibung));
				paramList.Add(new Parameter(TEILBAR, canSplit));
				paramList.Add(new Parameter(EIGENLEISTBAR,canEigen));
				paramList.Add(new Parameter(FREMDLEISTBAR, canFremd));
				paramList.Add(new Parameter(STATUS, status));
				paramList.Add(new Parameter(EINHEITKATEGORIE, this.einheitKategorie));
				paramList.Add(new Parameter("bWerteAusStamm", this.WerteAusStamm));
				paramList.Add(new Parameter("KopieNummer", this.kopieNummer));
				paramList.Add(new Parameter("AGHash", this.agHash));
				paramList.Add(new WertParameter("fpBearbeitungMenge", this.Bearbeitungsmenge));
				paramList.Add(new EinheitParameter("fpBearbeitungMengeWE", this.Bearbeitungsmenge));
				paramList.Add(new Parameter("fpFixeKosten", fixeKosten));
				paramList.Add(new Parameter("xUeberfuehrungsFlag", this.überführungsFlag));
				paramList.Add(new Parameter("eFixVariabel", this.durchführungenArt.ID));

				// An ID of 0 is stored as NULL. Load maps NULL back to 0 through GetNullsafeInt.
				if(fremdleistungArtikelID == 0)
				{
					paramList.Add(new Parameter("fremdleistungArtikelID", null));
				}
				else
				{
					paramList.Add(new Parameter("fremdleistungArtikelID", fremdleistungArtikelID));
				}

				if(this.langtext != null)
				{
					paramList.Add(new Parameter("langtextID", langtext.ID));
					langtextID = langtext.ID;
				}

				paramList.Add(new Parameter("wert",this.beistellwert));
				paramList.Add(new Parameter(LBSBERECHNEN, LBSberechnen));
				
				// Supplied materials are written on every save, even when the operation row itself
				// is unchanged.
				this.BeistellungenSpeichern();

				// The operation row is updated only when a tracked field changed.
				if(modified == true)
				{
					Parameter[] param = new Parameter[paramList.Count];
					paramList.CopyTo(param);

					if(IsNew)
					{
						// For a new record, the writes made so far (Eigenleistung, Langtext,
						// Beistellungen) are committed first, and the row update then runs in a
						// fresh transaction.
						dbconn.Commit();
						dbconn.BeginTransaction();
					}
                    dbconn.UpdateValues(TABLENAME, ARBEITSGANGID + "=" + arbeitsgangId, param);
				}
				// Only a new master operation uses up its running number. Order copies reuse the
				// master's number with a higher KopieNummer, so they must not advance the counter.
				if(isNew && kopieNummer == 0)
				{
					lfdnr.Save(agnummer);
				}
				// Rebuilds the history baselines from the values just saved, inside the
				// transaction. Without this, the next save would compare against the older
				// baseline and log changes twice.
				InitializeFilledPropertyHistory();
				dbconn.Commit();

				isNew = false;
				modified = false;

				Eigenleistung.SetReady();
			}
			catch (FenvitoDuplicateEntryException)
			{
				dbconn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Ein Datensatz mit der gleichen Nummer existiert bereits. Bitte prüfen Sie Ihre Eingabe"));
			}
			catch (ApplicationException e)
			{
				dbconn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Datensatz konnte nicht gespeichert werden! ({0})", e.Message));
			}
			catch (Exception e)
			{
				dbconn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler aufgetreten.\nWeitere Info:{0}", e.Message));
			}
			
		}

		/// <summary>
		/// Methode ermittlet den HashCode über den Arbeitsgang in einen FileStream serialisiert wird.
		/// Falls sich an dem Ag etwas ändert ändert sich der String. Er ist unique und stellt sicherlich
		/// keinen CompareKey dar.
		/// </summary>
		/// <param name="ag">Arbeitsgang-Objekt.</param>
		/// <returns>Base64String mit dem Hashcode als String.</returns>
		public static string GetHashCodeAG(Arbeitsgang ag)
		{
			// Serialisination des Arbeitsgangs in einen Memberstream
            System.Runtime.Serialization.IFormatter formatter =
				new BinaryFormatter();
			MemoryStream memoryStream = new MemoryStream();

            // The hash covers only the fields that are serialized. Fields marked NonSerialized,
            // such as beschreibung, agnummer and status, do not change it.
            formatter.Serialize(memoryStream, ag);
			
			//Verwendung des MD5CrptoServiceProviders. Cryptografischer Hashcode der
			//mit 16Byte erstellt wird. An sich nicht einzigartig aber nachdem er 34 Zeichen
			//ergibt und 2^129 Möglichkeiten hat, ist er für uns einzigartig, 
			MD5 md5 = new MD5CryptoServiceProvider();
			// MD5 gives 16 bytes, which become a 24-character Base64 string.
			byte[] hashValue = md5.ComputeHash(memoryStream.ToArray());
			
			//Hashwert in Base64 umwandeln
			string hashValueBase64 = Convert.ToBase64String(hashValue);
			memoryStream.Close();

			return hashValueBase64;
		}

		/// <summary>
		/// Getter arbeitsgangId
		/// </summary>
		public int ID
		{
			get
			{
				return arbeitsgangId;
			}
		}

		/// <summary>
		/// Setzt die Datenbankverbindung des aktuellen Benutzers.
		/// </summary>
		private void InitDBConnection()
		{
			dbconn = User.Current.Datenbankverbindung;
		}

		/// <summary>
		/// Lädt Daten aus der Datenbank
		/// Kopienummer wird in der SQlstr nicht verwendet, da diese Methode für 
		/// die Stammarbeitsgänge benötigt wird und die Kopienummer immer 0 ist. 
		/// </summary>
		private void Load(String nummer, int KopieNummer)
		{
			kostenobjekt = new Kostenobjekt();
			if (IsNew)
			{
				throw new ApplicationException(Sprachtools.Translate("Ein noch nicht gespeicherter Datensatz kann nicht aus der Datenbank geladen werden."));
			}

			if(dbconn != null)
			{
				// If no row matches, the parse fails and is ignored, and the object stays
				// unloaded.
				String n = dbconn.gettext("SELECT ARBEITSGANGID FROM arbeitsgang WHERE AARBEITSGANGNUMMER='" + DbTools.EscapeFullText(nummer ?? "") + "' and KopieNummer =" + KopieNummer);
				try
				{
					int id = Int32.Parse(n);
					this.Load(id);
				}
				catch (FormatException)
				{
				}
			}
		}

		/// <summary>
		/// Lädt Daten aus der Datenbank
		/// </summary>
		private void Load(int id)
		{
			kostenobjekt = new Kostenobjekt();
			if (IsNew)
			{
				throw new ApplicationException(Sprachtools.Translate("Ein noch nicht gespeicherter Datensatz kann nicht aus der Datenbank geladen werden."));
			}
			isNew = false;
			modified = false;
			eigen = null;
			ulong RowVersion = 0;
			try
			{
				using (IDataReaderEx reader = dbconn.getResultReaderEx(
					  "SELECT ARBEITSGANGID, AARBEITSGANGNUMMER, ABESCHREIBUNG, ABEZEICHNUNG, BTEILBAR, BEIGENLEISTBAR,"
					 +" BFREMD, BSTATUS, KATEGORIEID, AGHASH, xUeberfuehrungsflag, VERSIONHASH AS agversionhash, kopieNummer,"
					 +" eFixVariabel, bWerteAusStamm, fpBearbeitungMenge, fpBearbeitungMengeWE, LangtextID, fremdleistungArtikelID, fpFixeKosten,"
					 +" wert, bberechnen"
					 +" FROM arbeitsgang WHERE ARBEITSGANGID = "
					 + id))
				{
					if (!reader.Read())
					{
						throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Die ArbeitsgangID wurde nicht gefunden"));
					}
					arbeitsgangId	= reader.GetInt32(ARBEITSGANGID);
					agnummer		= reader.GetString(ARBEITSGANGNUMMER);
					kopieNummer		= reader.GetInt32("kopieNummer");
					beschreibung	= reader.GetString(BESCHREIBUNG);
					bezeichnung		= reader.GetString(BEZEICHNUNG);
				
					canSplit		= reader.GetBoolean(TEILBAR);
					canEigen		= reader.GetBoolean(EIGENLEISTBAR);
					canFremd		= reader.GetBoolean(FREMDLEISTBAR);
					status			= reader.GetBoolean(STATUS);
					werteAusStamm	= reader.GetBoolean("bWerteAusStamm");
					
					einheitKategorie = reader.GetInt32(EINHEITKATEGORIE);
					agHash = reader.GetString(AGHASH);

					this.bearbeitungsmenge = WE.GetWertEinheit(reader, "fpBearbeitungMenge");

					langtextID = reader.GetNullsafeInt("LangtextID");

                    fixeKosten = reader.GetDecimal("fpFixeKosten");

					fremdleistungArtikelID = reader.GetNullsafeInt("fremdleistungArtikelID");

					überführungsFlag = reader.GetInt32(ÜBERFÜHRUNGSFLAG);

                    // Für den LB-AG, Beistellung
                    beistellwert = reader.GetDecimal("wert");

                    LBSberechnen = reader.GetBoolean(LBSBERECHNEN);

					this.durchführungenArt = DurchführungenArt.GetByID(reader.GetInt16("eFixVariabel"));
					RowVersion		= (ulong)reader.GetInt64("agversionhash");
				}
				// The version hash read with the row is handed to the locker so a later lock
				// request can detect a row changed by someone else.
				rowLocker = CreateRowVersionInfo(RowVersion);
				if (kostenobjekt != null)
				{
					// Forces the next read of Kostenobjekt to recompute from the freshly loaded
					// resources.
					kostenobjekt.Modified = true;
				}
			}
			catch (Exception e)
			{
				throw new ApplicationException(Sprachtools.Translate("Arbeitsgang konnte nicht geladen werden. ({0})",e.Message));
			}
		}

		/// <summary>
		/// Inits base variables to zero/false/empty string
		/// </summary>
		private void initBase()
		{
			// isNew is reset here, and the constructor sets it to true again afterwards.
			isNew = false;
			modified = false;
			fremdleistungArtikelID = 0;
			eigen = null;
			lfdnr = new LaufnummerAlpha(NummerTyp.Arbeitsgang, "Arbeitsgang", "aArbeitsgangNummer");
			agnummer = lfdnr.Nummer;
			langtext = null;
			bezeichnung = "";
			beschreibung = "";
			canSplit = false;
			canEigen = true; //AP 0008853: Vorbelegung auf "Ja"
			canFremd = false;
			status = false; //AP 0008853: Vorbelegung auf "Nein"

			// AP 0008846: Arbeitsgang benötigt eine Kategorie und die Einheit 'Stück'. 
			// Kann nur deshalb auf Stück gesetzt werden, da man auf dem 'falschen' Weg zu einem 
            // Arbeitsgang kommt. Ansonsten müsste bzw. kann es (wenn bereit gesetzt) zur 
			// Initialisierung der Kategorie immer auf die gewünschte Kategorie gesetzt werden.
			// -> siehe Konstruktoren -> Zusatzstatement neuen Arbeitsgang anlegen.
			this.einheitKategorie = -1;
			// The default processing quantity is 1.
			this.bearbeitungsmenge = new WertEinheit(1.0M, Einheiten.GetEinheitByID(Arbeitsgang.KEINETSARBEITSKRAFT));

			// Für den LB-AG... wird in der Löser-Maske beim Hinzufügen gesetzt.
			überführungsFlag = 0;
		}

		public Arbeitsgang Copy()
		{
			return Copy(true);
		}

		public Arbeitsgang Copy(bool copyRessMatBm)
		{
			if(IsNew)
			{
				throw new ApplicationException(Sprachtools.Translate("Ein noch nicht gespeicherter Arbeitsgang kann nicht kopiert werden."));
			}

			Arbeitsgang nArbeitsgang = new Arbeitsgang();

			nArbeitsgang.bezeichnung	= bezeichnung;
			nArbeitsgang.beschreibung	= beschreibung;			
			// A copy always draws a fresh running number. CopyForAuftrag then replaces it with the
			// source's number.
			nArbeitsgang.agnummer		= new LaufnummerAlpha(WindowsControlLibrary.NummerTyp.Arbeitsgang, "Arbeitsgang", "aArbeitsgangNummer").Nummer;
			nArbeitsgang.status			= status;
			nArbeitsgang.canSplit		= canSplit;
			nArbeitsgang.canEigen		= canEigen;
			nArbeitsgang.canFremd		= canFremd;
			nArbeitsgang.einheitKategorie = einheitKategorie;

			nArbeitsgang.WerteAusStamm = werteAusStamm;

			// The quantity object is shared with the source, not duplicated.
			nArbeitsgang.bearbeitungsmenge = bearbeitungsmenge;

			nArbeitsgang.langtext = new MehrsprachenText(this.Langtext);
			nArbeitsgang.fremdleistungArtikelID = fremdleistungArtikelID;


			nArbeitsgang.eigen = this.Eigenleistung.Copy(nArbeitsgang, copyRessMatBm);

			nArbeitsgang.agHash			= agHash;

			nArbeitsgang.fixeKosten = fixeKosten;

			nArbeitsgang.überführungsFlag = überführungsFlag;

			// Beistellungen
			nArbeitsgang.beistellwert = this.beistellwert;
			nArbeitsgang.LBSberechnen = this.LBSberechnen;

			// Beistellungen mit einhängen
			// jetzt wird auf Wunsch bei Save diese Liste genutzt
			nArbeitsgang.Beistellartikel = this.Beistellungen;

			nArbeitsgang.SetModified();

			return nArbeitsgang;
		}

		public Arbeitsgang CopyForAuftrag()
		{
			return CopyForAuftrag(true);
		}

		/// <summary>
		/// Diese Funktion kopiert nur für Aufträge! Verwenden Sie nicht diese Funktion
		/// für das Anlegen von normalen Arbeitsgängen!
		/// </summary>
		public Arbeitsgang CopyForAuftrag(bool copyRessMatBm)
		{
			try
			{
				User.Current.Datenbankverbindung.BeginTransaction();
				Arbeitsgang copy = this.Copy(copyRessMatBm);
				// An order copy keeps the master's number and is told apart only by its
				// KopieNummer. The copy, save and lock release run in one transaction, so a
				// failure leaves no partial copy.
				copy.Nummer = this.Nummer;
				copy.kopieNummer = this.GetNextKopieNummer();
				// This marks the copied Eigenleistung as entered, so Save does not reject it as
				// empty.
				copy.Eigenleistung.Modified = true;
				copy.Save();
				copy.LeaveEditmode();
				User.Current.Datenbankverbindung.Commit();
				return copy;
			}
			catch(Exception ex)
			{
				User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Kopieren des Arbeitsgangs!{0}", ex.Message));
			}
		}

		private int GetNextKopieNummer()
		{
			// For a number with copies 0, 1 and 2, MAX+1 gives 3. For a number with no rows, MAX
			// is NULL, so COALESCE gives 0.
			string sql = "SELECT COALESCE(MAX(KopieNummer) + 1, 0) FROM Arbeitsgang WHERE aArbeitsgangnummer = '" + DbTools.EscapeFullText(agnummer) + "'";
			IList liste = dbconn.getSingleColumn(sql);
			return int.Parse(((string)liste[0]));
		}

		/// <summary>
		/// Ermittelt die Arbeitsgang-ID des Stamm-Arbeitsganges für den gegebenen Verkaufs-Arbeitsgang.
		/// </summary>
		/// <param name="agID">ID des Verkaufs-Arbeitsganges, für welchen der Stamm ermittelt werden soll.</param>
		/// <returns>Gefundene Stamm-ID bzw. 0, falls nicht gefunden.</returns>
		public static int GetStammArbeitsgangID(int agID)
		{
			// The master row is the one with the same number and KopieNummer 0. If there is no
			// match, this returns 0.
			string sql = "SELECT stamm.arbeitsgangid FROM arbeitsgang stamm " +
				"JOIN arbeitsgang ag ON ag.aarbeitsgangnummer = stamm.aarbeitsgangnummer AND stamm.kopienummer = 0 AND ag.arbeitsgangid = " + agID;
			System.Collections.IList list = User.Current.Datenbankverbindung.getSingleColumn(sql);
			if(list.Count == 0)
			{
				return 0;
			}
			return int.Parse((string)list[0]);
		}

		#region PropertyHistory

		/// <summary>
		/// Initialisiert die PropertyHistoryEntries mit notwendigen Werten
		/// </summary>
		private void InitializeEmptyPropertyHistory()
		{
			statusHistory			= new PropertyHistoryEntry(PROPERTYNAME_STATUS);
			canEigenHistory			= new PropertyHistoryEntry(PROPERTYNAME_CANEIGEN);
			canFremdHistory			= new PropertyHistoryEntry(PROPERTYNAME_CANFREMD); 
			canSplitHistory			= new PropertyHistoryEntry(PROPERTYNAME_CANSPLIT);
			bezeichnungHistory		= new PropertyHistoryEntry(PROPERTYNAME_BEZEICHNUNG);
			beschreibungHistory		= new PropertyHistoryEntry(PROPERTYNAME_BESCHREIBUNG);
			nummerHistory			= new PropertyHistoryEntry(PROPERTYNAME_NUMMER);
			arbeitsganggruppeHistory = new PropertyHistoryEntry(PROPERTYNAME_ARBEITSGANGGRUPPE);
			nachfolgerHistory		= new PropertyHistoryEntry(PROPERTYNAME_FOLGEARBEITSGANG);
			mengeHistory			= new PropertyHistoryEntry(PROPERTYNAME_FOLGEARBEITSGANGMENGE);
			mengeFixHistory			= new PropertyHistoryEntry(PROPERTYNAME_FOLGEARBEITSGANGFIX);
			einheitKategorieHistory	= new PropertyHistoryEntry(PROPERTYNAME_EINHEITKATEGORIE);
		}

		/// <summary>
		/// Initialisiert die PropertyHistoryEntries mit notwendigen Werten
		/// </summary>
		private void InitializeFilledPropertyHistory()
		{
            statusHistory = new PropertyHistoryEntry(PROPERTYNAME_STATUS, status ? STATUS_TRUE : STATUS_FALSE);
			canEigenHistory = new PropertyHistoryEntry(PROPERTYNAME_CANEIGEN, canEigen ? CAN_TRUE : CAN_FALSE);
			canFremdHistory = new PropertyHistoryEntry(PROPERTYNAME_CANFREMD, canFremd ? CAN_TRUE : CAN_FALSE);
			canSplitHistory = new PropertyHistoryEntry(PROPERTYNAME_CANSPLIT, canSplit ? CAN_TRUE : CAN_FALSE);

			EinheitKategorie kat = WindowsControlLibrary.EinheitKategorie.GetByID(einheitKategorie);
			if(kat != null)
			{
				einheitKategorieHistory	= new PropertyHistoryEntry(PROPERTYNAME_EINHEITKATEGORIE, kat.Bezeichnung);
			}
			else
			{
				einheitKategorieHistory	= new PropertyHistoryEntry(PROPERTYNAME_EINHEITKATEGORIE);
			}

			if (bezeichnung == null)
			{
				bezeichnungHistory = new PropertyHistoryEntry(PROPERTYNAME_BEZEICHNUNG);
			}
			else
			{
				bezeichnungHistory = new PropertyHistoryEntry(PROPERTYNAME_BEZEICHNUNG, bezeichnung);
			}

			if (beschreibung == null)
			{
				beschreibungHistory = new PropertyHistoryEntry(PROPERTYNAME_BESCHREIBUNG);
			}
			else
			{
				beschreibungHistory = new PropertyHistoryEntry(PROPERTYNAME_BESCHREIBUNG, beschreibung);
			}
			if (agnummer == null)
			{
				nummerHistory = new PropertyHistoryEntry(PROPERTYNAME_NUMMER);
			}
			else
			{
				nummerHistory = new PropertyHistoryEntry(PROPERTYNAME_NUMMER, agnummer);
			}
		}

		#endregion
		#region Technolo Strukturatur

		/// <summary>
		/// Private Methode BeistellungenSpeichern
		/// Hier werden nur die Beistellungen gespeichert und die zu löschenden Beistellungen entfernt.
		/// </summary>
		private void BeistellungenSpeichern()
		{
			//Wenn noch nicht initialisiert wurde:
			if(this.Beistellartikel == null)
			{
				// Diese liste wird eventuell durch die property befüllt und initialisiert.
				this.Beistellartikel = this.Beistellungen;
			}


			foreach(BeistellartikelObjekt objekt in this.Beistellartikel)
			{
				//id des Objektes ermitteln
				objekt.Save(ID, kopieNummer, isNew);
			}

			//Nun alle Beistellungen die in diesem Arbeitsgang gelöscht worden sind entfernen. Diese
			//stehen in "zulöschendeBeistellungen".
			if(this.zulöschendeBeistellungen != null)
			{
				foreach(BeistellartikelObjekt objekt in this.zulöschendeBeistellungen)
				{
					objekt.Delete();
				}
			}
		}


		/// <summary>
		/// Rechnet den Wert der Beistellungen aus.
		/// Falls der Wert für diesen Vorgang gewünscht ist. Dieser wird im LBS-Wert abgelegt.
		/// Dann wird er auf die Arbeitsvorgangsposition gelegt.
		/// </summary>
		public void WertBeistellungenInitialize()
		{
			if(this.Beistellungen == null)
			{
				return;
			}

			decimal wert = 0;

			foreach(BeistellartikelObjekt objekt in this.Beistellungen)
			{
				// Results (Zuschlgaeinheit)
				//0	Euro		
				//1	Prozent		
				switch(objekt.ZuschlagEinheit)
				{
					case 0 :
						// A fixed surcharge is added per unit. For example, EP 10, Zuschlag 2 and
						// Menge 3 give (10+2)*3 = 36.
						wert += (objekt.Artikel.EP + objekt.Zuschlag) * objekt.Menge; 
						break;
					case 1 :
						// A percentage surcharge scales the price. For example, EP 10, Zuschlag 20
						// and Menge 3 give 10*1.2*3 = 36. Any other unit code adds nothing.
						wert += objekt.Artikel.EP * ((objekt.Zuschlag/100)+1) * objekt.Menge;
						break;
					default :
						break;
				}

			}

			this.beistellwert = wert;
		}

		#endregion
		#region ITechnologiePositionInterface-Implementierung

		/// <summary>
		/// Nummer des Arbeitsgangs
		/// </summary>
		public string Nummer
		{
			get { return this.agnummer;	}
			set { this.agnummer = value; }
		}

		public string Bemerkung
		{
			get { return this.beschreibung;	}
			set { this.beschreibung = value; }
		}


		/// <summary>
		/// Wird aufgrufen wenn ein Arbeitsgang zu Technologie hinzugefügt wurde, etc.
		/// In Arbeitsgang wird sind keine Referenzen zu Technologien hinterlegt. Der Arbeitsgang
		/// befindet sich nicht in der Tabelle der Positionen bzw. dient als Stamm zur Technologie.
		/// </summary>
		/// <param name="technologiePosID">ID der ZwischentabelleTechnolog-Position</param>
		public void ZuordnungAufheben(int technologiePosID)
		{
		}

		#endregion

		#region Ressourcen / Kosten

		/// <summary>
		/// Aktualisiert alle Kosten für Ressourcen innerhalb des Arbeitsgangs. Arbeitskräfte, die
		/// nicht mehr aktiv sind, werden in der zurückgegebenen Liste gesammelt.
		/// </summary>
		/// <returns>Liste mit allen Ressourcen, die von nun an nicht mehr aktiv sind.</returns>
		public ArrayList UpdateKostenEigenleistungRessourcen()
		{
			ArrayList NichtAktiveRessourcen = new ArrayList();
			foreach (EigenleistungRessourcen elr in this.Eigenleistung.Ressourcen)
			{
				// Stored costs are refreshed only in master-value mode. The cost object is still
				// flagged so the totals are recomputed either way.
				if (WerteAusStamm)
				{
					elr.UpdateKosten();
				}
				this.Kostenobjekt.Modified = true;
				if (elr.Ressource is Arbeitskraft)
				{
					if (!((Arbeitskraft)elr.Ressource).AktivLautDatum || !((Arbeitskraft)elr.Ressource).NochAktiv)
					{
						NichtAktiveRessourcen.Add(elr);
						continue;
					}
				}
			}
			return NichtAktiveRessourcen;
		}

		/// <summary>
		/// Aktualisiert alle Kosten für Ressourcen innerhalb der Eigenleistung. Ressourcen, die
		/// nicht mehr aktiv sind, werden entfernt und in den Meldungen aufgeführt.
		/// </summary>
		public void UpdateKostenEigenleistungRessourcen(bool nichtMehrAktiveLöschen, ref string messages)
		{
			bool arbeitsgangKopfgezeigt = false;

			// The loop runs backwards because entries are removed from Ressourcen inside it, so
			// the indexes still to visit stay valid.
			for (int i = this.Eigenleistung.Ressourcen.Count - 1; i >= 0; i--)
			{
				EigenleistungRessourcen elr = (EigenleistungRessourcen)this.Eigenleistung.Ressourcen[i];

				// Löschen der Ressource wenn die Arbeitskraft nicht mehr lohnaktiv ist.
				if (nichtMehrAktiveLöschen && elr.Ressource is Arbeitskraft &&
					(!((Arbeitskraft)elr.Ressource).AktivLautDatum || !((Arbeitskraft)elr.Ressource).NochAktiv))
				{
					// The operation header is written once, before the first removed resource, and
					// only if something is removed.
					if (!arbeitsgangKopfgezeigt)
					{
						messages += Sprachtools.Translate("Arbeitsgang: {0} - {1}", this.Nummer, this.Bezeichnung) + "\r\n";
						arbeitsgangKopfgezeigt = true;
					}

					messages += "\t" + Sprachtools.Translate("{0}; {1} ({2})", elr.Ressource.Nummer, elr.Ressource.Bezeichnung, Sprachtools.Translate(WindowsControlLibrary.SpecialControls.Strukturen.GetStrukturTypName(elr.Ressource.StrukturTyp))) + "\r\n";
					this.Eigenleistung.RemoveEigenleistungRessource(elr);
				}
				// Löschen der Ressource wenn der ausgewählte Maschinenpool keine verfügbaren Maschinen mehr enthält.
				else if (nichtMehrAktiveLöschen && elr.Ressource is Maschinenpool && ((Maschinenpool)elr.Ressource).EnthaeltStillglMaschinen().Count != 0)
				{
					// Hinweis 1213: Maschinenpool erfüllt nicht mehr die Anforderungen :: fehlende Maschinen
					messages += Sprachtools.Translate("Maschinenpool: {0} - {1}", ((Maschinenpool)elr.Ressource).Nummer, ((Maschinenpool)elr.Ressource).Bezeichnung) + "\r\n";
					this.Eigenleistung.RemoveEigenleistungRessource(elr);
				}
				else
				{
					elr.UpdateKosten();
					this.Kostenobjekt.Modified = true;
				}
			}
		}

		/// <summary>
		/// Berechnet die Grunddaten der Kosten: Summe KostenTSLohn,KostenTSMaschine und KostenTA.
		/// Diese Funktion wird während der Updates der Kosten aufgerufen und muss innerhalb zur getter-Fkt
		/// verwendet werden. Die Kosten registrieren sich selbst am Kostenobjekt ohne Referenzbindung
		/// an den darüber liegenden Arbeitsgang. Sie müssten ein isCommitable(bool)-modified Flag setzen
		/// um die Modified-Syncronization sicher zu stellen.
		/// Achtung Endloser Rekursionsfehler wegen der Modified-Ausgabe von EP und EKP.-Funktion mittels der 
		/// Property. Behoben durch direkten Zugriff auf die private variabel...
		/// </summary>
		private void Kostenberechnung()
		{
			// All four sums are reset before accumulating so the getter can call this repeatedly.
			// Resources that are not IPPSKostenobjekt add nothing.
			kostenobjekt.KostenTSLohn = 0;
			kostenobjekt.KostenTSMasch = 0;
			kostenobjekt.KostenTA = 0;
			kostenobjekt.KostenFix = 0;
			foreach (EigenleistungRessourcen elr in Eigenleistung.Ressourcen)
			{
				if (elr.Ressource is IPPSKostenobjekt)
				{
					// With werteAusStamm false, the costs come from each resource's own cost
					// object. With werteAusStamm true, they come from the per-assignment values on
					// the Eigenleistung resource row.
					if(this.werteAusStamm == false)
					{
						kostenobjekt.KostenTSMasch += ((IPPSKostenobjekt)elr.Ressource).Kostenobjekt.KostenTSMasch;	
						kostenobjekt.KostenTSLohn += ((IPPSKostenobjekt)elr.Ressource).Kostenobjekt.KostenTSLohn;
						kostenobjekt.KostenTA += ((IPPSKostenobjekt)elr.Ressource).Kostenobjekt.KostenTA;
						kostenobjekt.KostenFix += ((IPPSKostenobjekt)elr.Ressource).Kostenobjekt.KostenFix;
					}
					else
					{
						kostenobjekt.KostenTSLohn += elr.KostenTSminLohn;	
						kostenobjekt.KostenTSMasch += elr.KostenTSminMasch;
						kostenobjekt.KostenTA += elr.KostenTAmin;
						kostenobjekt.KostenFix += elr.KostenFix;						
					}
				}
			}
		}

		#endregion

		#region Eigenleistung

		/// <summary>
		/// Getter Referenz auf den Eigenleistungsteil des Arbeitsgangs.
		/// </summary>
		public Eigenleistung Eigenleistung
		{
			get
			{
				if (eigen== null)
				{
					eigen = new Eigenleistung(this, IsNew);
				}
				return eigen;
			}
		}

		public bool ArbeitsgangValidateRessource(EigenleistungRessourcen elr, bool hinzufügen)
		{
			try
			{
				if(this.Eigenleistung.ValidateRessourcen(elr, hinzufügen))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (ArbeitsgangRessourceExistException ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}
		/// <summary>
		/// Fügt der Eigenleistung eine Ressource hinzu.
		/// </summary>
		/// <param name="elr">EigenleistungRessourcenobjekt das hinzugefügt werden soll.</param>
		public void AddEigenleistungRessource(EigenleistungRessourcen elr)
		{
			if(this.Eigenleistung == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Es existiert keine Eigenleistung!"));
			}

			try
			{
				this.Eigenleistung.AddEigenleistungRessource(elr);
			}
			catch (ApplicationException aex)
			{
				throw new ApplicationException(aex.Message);
			}
		}

		#endregion

		#region ITechnologiePositionInterface-Implementierung

		/// <summary>
		/// Prüft, ob der Arbeitsgang in einer Technologie verwendet wird.
		/// </summary>
		/// <returns>Liste mit den Technologie-Nummern, wo der Technologie-AG gefunden wird.</returns>
		internal ArrayList VerwendetInTechnologieEntries()
		{
            // An unsaved record or one without a number cannot be used in any technology.
            if (ID == 0 || isNew || agnummer == "")
            {
                return new ArrayList();
            }
			ArrayList entries = new ArrayList();
			string sql = "SELECT DISTINCT t.technologieid, t.atechnologienummer, t.abezeichnung AS tbezeichnung, f.auftragid, tp.posnummer FROM technologie t " +
				"JOIN techposition tp ON tp.technologieid = t.technologieid " +
				"JOIN arbeitsgang ag ON ag.arbeitsgangid = tp.komponentid " +
				"LEFT JOIN Fertigungsauftrag f ON f.technologieid = t.technologieid " +
                "WHERE ag.aarbeitsgangnummer = '" + DbTools.EscapeFullText(agnummer) + "'";
			sql += " ORDER BY t.technologieid";
			using(IDataReaderEx rdr = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				while(rdr.Read())
				{
					// Fertigungsaufträge und Stammtechnologies rausfiltern. #543 Ticket
					if(rdr.IsDBNull("auftragid") &&
						!Technologie.IsGUID(rdr.GetString("atechnologienummer")))
					{
						VerwendetInTechnologieEntry entry = new VerwendetInTechnologieEntry();
				
						entry.TechnologieID = rdr.GetInt32("technologieid");
						entry.LetzteOberTechnologieID = entry.TechnologieID;
						entry.TechnologieNummer = rdr.GetString("atechnologienummer");
						entry.TechnologieBezeichnung = rdr.GetString("tbezeichnung");
						entry.Position = rdr.GetString("posnummer");
				
						entries.Add(entry);
					}
				}
			}
			return entries;
		}


		#endregion
	}

	#endregion
}
