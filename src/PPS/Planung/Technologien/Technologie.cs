/*
 * Models one production technology row in the technologie table, together with its positions,
 * descriptions, lot size, scrap strategy, status and row lock. Constructors either insert a
 * placeholder row at once (InitBase and the article constructor) or fill the fields through Load,
 * by ID or by number plus copy number. Setters raise the modified flag, and Save writes every
 * column inside a transaction; Save needs Editiermodus, which holds for new objects and otherwise
 * comes from QueryEditmode. Copies share a technology number with their master row, which has
 * Kopienummer 0. Static helpers walk techposmatzuordnung upward to find embedding technologies,
 * paths and master IDs, and all database work goes through the current user's connection.
 */
using System;
using WindowsControlLibrary;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary.Data;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente;
using Fenvito.Globalization;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Works as one lockable record. Load fills the private fields below and Save writes them back,
	/// while isNew, modified and isDeleted decide which path Save, Reject and Delete take.
	/// </summary>
	public class Technologie : ILockableDatensatz, ITechnologiePositionInterface
	{
		/// <summary>
		/// Each entry snapshots one field. InitializeFilledPropertyHistory or
		/// InitializeEmptyPropertyHistory sets them, and SystemHistoryString reads those with
		/// HasMessage set. endproduktHistory is created only by the empty initializer, so after a
		/// load by number it stays null.
		/// </summary>
		private PropertyHistoryEntry technologienummerHistory;
		private PropertyHistoryEntry bezeichnungHistory;
		private PropertyHistoryEntry suchbegriffHistory;
		private PropertyHistoryEntry beschreibungHistory;
		private PropertyHistoryEntry endproduktHistory;
		private PropertyHistoryEntry statusHistory;
		private PropertyHistoryEntry losgrößeHistory;

		/// <summary>
		/// isNew stays true from creation until a Save commits, and Reject uses it to delete the
		/// row inserted by the constructor instead of only releasing the lock.
		/// </summary>
		private bool isNew;
		private bool isDeleted;
		/// <summary>
		/// Set by the validating setters only when a value really changes; Save, Load and Reject
		/// clear it again.
		/// </summary>
		private bool modified;
		/// <summary>
		/// In-memory copy of the bGehoertZuFA column. Load never reads it, so every loaded object
		/// starts with false here.
		/// </summary>
		private bool bGehörtZuFa;
		/// <summary>
		/// bArchiv is what Save and SaveArchiviertFlag write. bArchivVorSpeichern is the value from
		/// the last SaveArchiviertFlag call and starts as false.
		/// </summary>
		private bool bArchiv;
		private bool bArchivVorSpeichern;
		private int technologieid;
		private string technologienummer = "";
		/// <summary>
		/// 0 marks the master row (Stammtechnologie). Further rows with the same technologienummer
		/// are copies numbered 1, 2, … by GetNextKopieNummer.
		/// </summary>
		private int kopienummer;
		private string bezeichnung = "";
		private string suchbegriff = "";
		/// <summary>
		/// Starts as an empty RTF document. Save replaces it with the current language's short text
		/// when one exists, and it is written to ABESCHREIBUNG.
		/// </summary>
		private string beschreibung = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1031{\\fonttbl{\\f0\\fnil\\fcharset0 Microsoft Sans Serif;}} \\viewkind4\\uc1\\pard\\tx720\\tx1440\\tx2160\\tx2880\\tx3600\\tx4320\\tx5040\\tx5760\\tx6480\\tx7200\\tx7920\\tx8640\\tx9360\\tx10080\\tx10800\\tx11520\\tx12240\\tx12960\\tx13680\\tx14400\\tx15120\\f0\\fs17\\par }";
		private DateTime angelegtAm;
		private DateTime geändertAm;
		private FenvitoDate gültigBis;
		private FenvitoDate gültigVon;
		private PPS.Enumerations.TechnologieStatus techStatus;
		private bool statusVonStammtechnologieÜbernehmen;
		/// <summary>
		/// Four strategies combine Simple or Absolute with TopDown or BottomUp; the bool helper
		/// properties below each switch one of these two axes.
		/// </summary>
		private AusschussStrategie ausschuss_strategie = AusschussStrategie.SimpleBottomUp;
		private Benutzerverwaltung.User bearbeiter;
		public DateTime aktDatum;
		/// <summary>
		/// Each read runs a database date query and also stores the result in the public aktDatum
		/// field, so that field holds the value of the latest read.
		/// </summary>
		public DateTime AktDatum
		{
			get {
				return aktDatum = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();
			}
		}
		/// <summary>
		/// Cached base article. BasisArtikel loads it lazily, and constructors or copies may preset
		/// it. updateBasisartikel is set to false where the caller handles the article itself, so
		/// that Save and Delete leave the article alone.
		/// </summary>
		private ArtikelModul.BasisArtikel ba;
		private bool updateBasisartikel = true;
		private int version;
		/// <summary>
		/// Built lazily by Positioncollection. Load and KomplettSynchronisation reset it to null so
		/// the next access reloads it from the database.
		/// </summary>
		private TechnologiepositionCollection techposCollection;
		private PPS.Planung.Technologien.Kalkulation.Kalkulation aktKalk;
		private WertEinheit losgröße;
		/// <summary>
		/// Created lazily by RowLocker, or by InitBase once the inserted row has an ID.
		/// </summary>
		private DataRowLocker rowLocker;
		private int langtextID;
		private MehrsprachenText langBeschr;
		private int kurztextID;
		private MehrsprachenText kurzBeschr;
		private bool mengeTeilbar;
		/// <summary>
		/// For new technologies this comes from the TechPrintOptions setting; Save writes it to
		/// xDruckOption.
		/// </summary>
		private int druckoption;
		/// <summary>
		/// Cache for GetStammtechnologieID. It is filled only when a copy finds its master row, so
		/// 0 means not yet looked up.
		/// </summary>
		private int stammtechnologieID;
		public bool MengeTeilbar
		{
			get {
				return mengeTeilbar;
			}
			set {
				mengeTeilbar = value;
			}
		}

		public int Druckoptionen 
		{
			get{ return druckoption;}
			set{ druckoption = value;}
		}
		private int überführungsFlag;
		/// <summary>
		/// Bit flags that Überführen tests against TechÜberführungsOptions. Save writes them, and
		/// SaveÜberführungsFlag writes them alone.
		/// </summary>
		public int ÜberführungsFlag
		{
			get{ return überführungsFlag;}
			set{ überführungsFlag = value;}
		}

		private VerantwortungsBereichCollection verantwortBereiche;

		private WindowsControlLibrary.WertEinheit bearbeitungsmenge;
		/// <summary>
		/// Stored by InitBase. Save also creates or aligns the base article when this is true, even
		/// if updateBasisartikel is false.
		/// </summary>
		private bool createBasisArtikel;
		// cacheStammtechnologieID: Hashtable, keys: technologieIDs (int), values: stammtechnologieIDs
		private static Hashtable ht_cacheStammtechnologieID = null;

		/// <summary>
		/// Lazily builds the calculation for saved technologies. If the normal constructor throws
		/// an ApplicationException, it falls back to the overload with the extra true argument.
		/// Unsaved technologies get null unless a constructor already set aktKalk.
		/// </summary>
		public Kalkulation.Kalkulation AktKalkulation
		{
			get
			{
				if (aktKalk != null)
					return aktKalk;
				if (!isNew)
				{
					try
					{
						return  aktKalk = new PPS.Planung.Technologien.Kalkulation.Kalkulation(this);
					}
					catch (ApplicationException)
					{
						return aktKalk = new Kalkulation.Kalkulation(this, true);
					}
				}
				return null;
			}
			set
			{
				aktKalk = value;
			}
		}

		/// <summary>
		/// Unsaved objects have ID 0 and get null; each call builds a fresh history object.
		/// </summary>
		public WindowsControlLibrary.Logging.HistoryObjekt HistoryObjekt
		{
			get
			{
				if (ID != 0)
					return new WindowsControlLibrary.Logging.HistoryObjekt(this, WindowsControlLibrary.Logging.HistoryTables.Technologie);
				return null;
			}
		}

		/// <summary>
		/// The first matching state wins: new, then modified, then deleted, otherwise an empty
		/// string. In the modified case one line is emitted per history entry that reports a
		/// message, joined with \n. For example, a changed Bezeichnung and Suchbegriff give two
		/// lines.
		/// </summary>
		public string SystemHistoryString
		{
			get
			{
				if (isNew)
				{
					return "Technologie angelegt";
				}
				if (Modified)
				{
					ArrayList messageArrayList = new ArrayList();
					if (this.technologienummerHistory != null && this.technologienummerHistory.HasMessage)
					{
						messageArrayList.Add(this.technologienummerHistory.ToString());
					}
					if (this.bezeichnungHistory != null && this.bezeichnungHistory.HasMessage)
					{
						messageArrayList.Add(this.bezeichnungHistory.ToString());
					}
					if (this.suchbegriffHistory != null && this.suchbegriffHistory.HasMessage)
					{
						messageArrayList.Add(this.suchbegriffHistory.ToString());
					}
					if (this.beschreibungHistory != null && this.beschreibungHistory.HasMessage)
					{
						messageArrayList.Add(this.beschreibungHistory.ToString());
					}
					if (this.endproduktHistory != null && this.endproduktHistory.HasMessage)
					{
						messageArrayList.Add(this.endproduktHistory.ToString());
					}
					if (this.statusHistory != null && this.statusHistory.HasMessage)
					{
						messageArrayList.Add(this.statusHistory.ToString());
					}
					if (this.losgrößeHistory != null && this.losgrößeHistory.HasMessage)
					{
						messageArrayList.Add(this.losgrößeHistory.ToString());
					}
					
					string[] messages = new string[messageArrayList.Count];
					messageArrayList.CopyTo(messages);
					return string.Join("\n", messages);
				}
				if (IsDeleted)
				{
					return "Technologie gelöscht";
				}
				return "";
			}
		}

		public int Version
		{
			get { return version; }
			set { version = value; }
		}

		public bool IsDeleted
		{
			get { return isDeleted; }
		}

		/// <summary>
		/// Creates the locker on first use, bound to the current technologieid.
		/// </summary>
		public DataRowLocker RowLocker
		{
			get
			{
				if (this.rowLocker == null)
				{
					rowLocker = CreateDataRowLocker();
				}
				return rowLocker;
			}
		}

		/// <summary>
		/// The setter rejects more than 100 characters and sets modified only when the text really
		/// differs. The Nummer property writes the same field without either check.
		/// </summary>
		public string TechnologieNummer
		{
			get
			{
				return technologienummer;
			}
			set
			{
				if (value.Length > 100)
					throw new ApplicationException(Sprachtools.Translate("Die Technologienummer ist zu lang. Sie darf maximal 100 Zeichen beinhalten."));
				if (!value.Equals(this.technologienummer))
				{
					this.technologienummer = value;
					this.modified = true;
				}
			}
		}

		public int KopieNummer
		{
			get
			{
				return kopienummer;
			}
			set
			{
				kopienummer = value;
			}
		}

		/// <summary>
		/// Joins the number and the copy number, e.g. "T100" with copy 2 gives "T100-2".
		/// </summary>
		public string VolleNummer
		{
			get
			{
				return TechnologieNummer + "-" + KopieNummer;
			}
		}

		public string Bezeichnung
		{
			get
			{
				return bezeichnung;
			}
			set
			{
				if (value.Length > 100)
					throw new ApplicationException(Sprachtools.Translate("Die Bezeichnung ist zu lang. Sie darf maximal 100 Zeichen beinhalten."));
				if (!value.Equals(this.bezeichnung))
				{
					this.bezeichnung = value;
					this.modified = true;
				}
			}
		}

		public string Beschreibung
		{
			get
			{
				return beschreibung;
			}
			set
			{
				if (value.Length > 65535)
					throw new ApplicationException(Sprachtools.Translate("Die Beschreibung ist zu lang. Sie darf maximal 65535 Zeichen enthalten."));
				if (!value.Equals(this.beschreibung))
				{
					this.beschreibung = value;
					this.modified = true;
				}
			}
		}

		public string Suchbegriff
		{
			get
			{
				return suchbegriff;
			}
			set
			{
				if (value.Length > 100)
					throw new ApplicationException(Sprachtools.Translate("Der Suchbegriff ist zu lang. Er darf maximal 100 Zeichen enthalten."));
				if (!value.Equals(this.suchbegriff))
				{
					this.suchbegriff = value;
					this.modified = true;
				}
			}
		}

		/// <summary>
		/// Returns the cached article when there is one. Otherwise it loads the article only when
		/// Produktionsartikel reports variants for this technology. A null result is not cached, so
		/// the next read queries again.
		/// </summary>
		public ArtikelModul.BasisArtikel BasisArtikel
		{
			get
			{
				if (ba != null) 
					return ba;
				if (!Produktionsartikel.HasTechVariantenZuO(this))
					return null;
				return  ba = Produktionsartikel.LoadBasisArtikelByTech(this);
			}
		}

		/// <summary>
		/// The getter returns the stored object itself, so changing its unit (as
		/// UpdateTechnologieFromBasisArtikel does) edits the lot size in place.
		/// </summary>
		public WindowsControlLibrary.WertEinheit Losgröße
		{
			get
			{
				return losgröße;
			}
			set
			{
				// Null, a value without a unit and negative values are refused. Zero passes here
				// but is rejected later by Save, which needs Wert > 0.
				if (value == null || value.AktEinheit == null)
					throw new ApplicationException(Sprachtools.Translate("Geben Sie bitte eine Losgröße ein."));
				if (value.Wert < 0)
					throw new ApplicationException(Sprachtools.Translate("Es sind keine negativen Mengen erlaubt."));
				if (losgröße == null || value != losgröße)
				{
					// Stores a new WertEinheit built from the value and unit, so later changes to
					// the caller's object do not reach this technology.
					losgröße = new WertEinheit(value.Wert, value.AktEinheit);
					modified = true;
				}
			}
		}

		public AusschussStrategie AusschussStrategie
		{
			get
			{
				return ausschuss_strategie;
			}
			set
			{
				ausschuss_strategie = value;
			}
		}

		/// <summary>
		/// This is a helper field because some GUIs do not know all of the AusschussStrategies, but need
		/// these information to provide a basic editing feature.
		/// </summary>
		public bool AusschussNachProduktionsmenge
		{
			// True for both Absolute strategies.
			get
			{
				return 
					AusschussStrategie == AusschussStrategie.AbsoluteTopDown 
					||
					AusschussStrategie == AusschussStrategie.AbsoluteBottomUp;
			}
			// Keeps the direction and switches only between Simple and Absolute. For example,
			// SimpleTopDown with true becomes AbsoluteTopDown, and a strategy already on the
			// requested side is left unchanged.
			set
			{
				if (value)
				{
					if (AusschussStrategie == AusschussStrategie.SimpleTopDown)
						AusschussStrategie = AusschussStrategie.AbsoluteTopDown;
					else if (AusschussStrategie == AusschussStrategie.SimpleBottomUp)
						AusschussStrategie = AusschussStrategie.AbsoluteBottomUp;
				}
				else
				{
					if (AusschussStrategie == AusschussStrategie.AbsoluteTopDown)
						AusschussStrategie = AusschussStrategie.SimpleTopDown;
					else if (AusschussStrategie == AusschussStrategie.AbsoluteBottomUp)
						AusschussStrategie = AusschussStrategie.SimpleBottomUp;
				}
			}
		}

		/// <summary>
		/// This is a helper field because some GUIs do not know all of the AusschussStrategies, but need
		/// these information to provide a basic editing feature.
		/// </summary>
		public bool TopDown
		{
			// True for both TopDown strategies.
			get
			{
				return 
					AusschussStrategie == AusschussStrategie.SimpleTopDown 
					||
					AusschussStrategie == AusschussStrategie.AbsoluteTopDown;
			}
			// Keeps Simple or Absolute and switches only the direction. For example,
			// AbsoluteBottomUp with true becomes AbsoluteTopDown.
			set
			{
				if (value)
				{
					if (AusschussStrategie == AusschussStrategie.SimpleBottomUp)
						AusschussStrategie = AusschussStrategie.SimpleTopDown;
					else if (AusschussStrategie == AusschussStrategie.AbsoluteBottomUp)
						AusschussStrategie = AusschussStrategie.AbsoluteTopDown;
				}
				else
				{
					if (AusschussStrategie == AusschussStrategie.SimpleTopDown)
						AusschussStrategie = AusschussStrategie.SimpleBottomUp;
					else if (AusschussStrategie == AusschussStrategie.AbsoluteTopDown)
						AusschussStrategie = AusschussStrategie.AbsoluteBottomUp;
				}
			}
		}

		/// <summary>
		/// This is a helper field because some GUIs do not know all of the AusschussStrategies, but need
		/// these information to provide a basic editing feature.
		/// </summary>
		public bool BottomUp
		{
			// True for both BottomUp strategies, so it is always the opposite of TopDown.
			get
			{
				return 
					AusschussStrategie == AusschussStrategie.SimpleBottomUp 
					||
					AusschussStrategie == AusschussStrategie.AbsoluteBottomUp;
			}
			// Mirror of TopDown: setting BottomUp to false has the same effect as setting TopDown
			// to true.
			set
			{
				if (value)
				{
					if (AusschussStrategie == AusschussStrategie.SimpleTopDown)
						AusschussStrategie = AusschussStrategie.SimpleBottomUp;
					else if (AusschussStrategie == AusschussStrategie.AbsoluteTopDown)
						AusschussStrategie = AusschussStrategie.AbsoluteBottomUp;
				}
				else
				{
					if (AusschussStrategie == AusschussStrategie.SimpleBottomUp)
						AusschussStrategie = AusschussStrategie.SimpleTopDown;
					else if (AusschussStrategie == AusschussStrategie.AbsoluteBottomUp)
						AusschussStrategie = AusschussStrategie.AbsoluteTopDown;
				}
			}
		}

		public WindowsControlLibrary.WertEinheit Bearbeitungsmenge
		{
			get
			{
				// On first read it falls back to the Losgröße object itself. A later Losgröße
				// assignment stores a new object, so this property keeps the old lot size until it
				// is set again.
				if (this.bearbeitungsmenge == null)
				{
					bearbeitungsmenge = this.Losgröße;
				}
				return this.bearbeitungsmenge;
			}
			set
			{
				this.bearbeitungsmenge = value;
			}
		}

		public FenvitoDate GültigAb
		{
			get
			{
				return gültigVon;
			}
			set
			{
				gültigVon = value;
			}
		}

		/// <summary>
		/// null is always accepted. Otherwise the end date is taken only when GültigAb is unset or
		/// compares earlier than it; in any other case a notification is shown and the old value
		/// stays, without an exception.
		/// </summary>
		public FenvitoDate GültigBis
		{
			get
			{
				return gültigBis;
			}
			set
			{
				if (value != null)
				{	
					if (GültigAb != null)
					{
						if (GültigAb.Date < value)
						{
							gültigBis = value;
						}
						else
						{
							FenvitoEvents.Notification(Sprachtools.Translate("Das Datum liegt vor dem Anfangsdatum bitte prüfen Sie Ihre Eingabe!"));
						}
					}
					else
					{
						gültigBis = value;
					}
				}
				else
				{
					gültigBis = value;
				}
			}
		}

		public DateTime AngelegtAm
		{
			get
			{
				return angelegtAm;
			}
		}

		public DateTime GeändertAm
		{
			get
			{
				return geändertAm;
			}
		}

		public PPS.Enumerations.TechnologieStatus Status
		{
			get
			{
				return techStatus;
			}
			// Unlike the text setters, this does not set modified.
			set
			{
				this.techStatus = value;
			}
		}

		public bool StatusVonStammtechnologieÜbernehmen
		{
			get { return statusVonStammtechnologieÜbernehmen; }
		}

		/// <summary>
		/// übernimmt den Status von der Stammtechnologie. Sobald eine andere Technologienkopie
		/// am den Status ändert, wird dieser automatisch in alle anderen Kopien übernommen.
		/// </summary>
		/// <param name="übernehmen"></param>
		public void SetStatusVonStammtechnologieÜbernehmen(bool übernehmen)
		{
			if (technologieid == 0 || übernehmen == statusVonStammtechnologieÜbernehmen)
				return;
			statusVonStammtechnologieÜbernehmen = übernehmen;
			if (kopienummer == 0)
				return;
			LoadStatus();
		}

		public void UpdateKostenEigenleistungRessourcen()
		{
			// The resource caches are switched on so that many positions looking up the same
			// resources hit the database once. The finally block restores their earlier settings even
			// when an update throws.
			bool bakRessCache = PPS.Ressourcen.RessourcenFactory.CacheDataFromDB;
			bool bakPersCache = PPS.Ressourcen.Arbeitskraft.CacheDataFromDB;
			bool bakMaschinenCache = PPS.Ressourcen.Maschine.CacheDataFromDB;
			bool bakPoolCache = PPS.Stammdaten.Werkbereich.CacheDataFromDB;
			bool bakCacheInDBCachedLieferanten = LieferantenModul.Lieferant.CacheDataFromDB_Lieferanten;
			PPS.Ressourcen.RessourcenFactory.CacheDataFromDB = true;
			PPS.Ressourcen.Arbeitskraft.CacheDataFromDB = true;
			PPS.Ressourcen.Maschine.CacheDataFromDB = true;
			PPS.Stammdaten.Werkbereich.CacheDataFromDB = true;
			LieferantenModul.Lieferant.CacheDataFromDB_Lieferanten = true;
			try
			{
				// Only positions whose work step takes its values from the master (WerteAusStamm)
				// get their costs recalculated; the others keep their own figures.
				foreach (TechnologiePosition tp in this.Positioncollection)
					if (tp.Arbeitsgang != null && tp.Arbeitsgang.WerteAusStamm)
						tp.Arbeitsgang.UpdateKostenEigenleistungRessourcen();
			}
			finally
			{
				PPS.Ressourcen.RessourcenFactory.CacheDataFromDB = bakRessCache;
				PPS.Ressourcen.Arbeitskraft.CacheDataFromDB = bakPersCache;
				PPS.Ressourcen.Maschine.CacheDataFromDB = bakMaschinenCache;
				PPS.Stammdaten.Werkbereich.CacheDataFromDB = bakPoolCache;
				LieferantenModul.Lieferant.CacheDataFromDB_Lieferanten = bakCacheInDBCachedLieferanten;
			}
		}

		public bool EinheitenkonfliktLosgrößeLetzterAG()
		{
			// With no positions there is nothing to compare, so the result is false.
			TechnologiepositionCollection col = Positioncollection;
			if (col.Count == 0)
				return false;
			// Picks the position with the highest PositionsNummer, not the last one in the list.
			TechnologiePosition aktpos = col[0];
			// determine highest existing tech pos id
			for (int i = 1; i < col.Count; i++)
				if (col[i].PositionsNummer > aktpos.PositionsNummer)
					aktpos = col[i];
			int posnum = col.Count - 1;
			if (posnum == -1 || this.Losgröße == null || aktpos.Arbeitsgang == null || aktpos.Arbeitsgang.Bearbeitungsmenge == null)
				return false;
			// Returns true only when the lot size and that step's Bearbeitungsmenge use units of
			// different categories, e.g. a lot size in pieces against a last step measured in
			// kilograms.
			if (aktpos.Arbeitsgang.Bearbeitungsmenge.AktEinheit.Kategorie == Losgröße.AktEinheit.Kategorie)
				return false;
			return true;
		}

		public TechnologiepositionCollection Positioncollection
		{
			// Built on first access. Assigning null makes the next read load a fresh collection
			// from the database.
			get
			{
				if (this.techposCollection != null)
					return this.techposCollection;
				return this.techposCollection = new TechnologiepositionCollection(this);
			}
			set
			{
				this.techposCollection = value;
			}
		}

		public Benutzerverwaltung.User Bearbeiter
		{
			get
			{
				return bearbeiter;
			}
			// Save reads bearbeiter.ID, so null is refused here.
			set
			{
				if (value == null)
					throw new ApplicationException(Sprachtools.Translate("Geben Sie bitte einen Bearbeiter ein."));
				this.bearbeiter = value;
			}
		}

		public VerantwortungsBereichCollection VerantwortBereiche
		{
			get
			{
				// Loaded by ID on first read. Save writes it back for masters only, and Reject and
				// Load drop it.
				if (this.verantwortBereiche == null)
				{
					verantwortBereiche = VerantwortungsBereichCollection.getVerantwortungsbereiche(ID);
				}
				return this.verantwortBereiche;
			}
			set
			{
				this.verantwortBereiche = value;
			}
		}

		public bool IstArchiviert
		{	
			get
			{
				return bArchiv;
			}
			// Ignored for unsaved rows and unchanged values. Otherwise the flag is set in memory
			// and passed down recursively to every embedded Baugruppen technology. Save or
			// SaveArchiviertFlag write only this object's own row.
			set
			{
				if (ID == 0)
				{
					return;
				}
				if(this.bArchiv == value)
				{
					return;
				}
				this.bArchiv = value;
				foreach (TechnologiePosition tp in this.Positioncollection)
				{
					foreach (BaugruppenPosition bgp in tp.BaugruppenCollection)
					{
						bgp.Technologie.IstArchiviert = bArchiv;
					}
				}
			}
		}

		/// <summary>
		/// Erzeugt ein neues meinstens leeres Technologieobjekt mit dem aktuellen Datum als Anlagedatum.
		/// </summary>
		public Technologie(bool createBasisArtikel) : this(createBasisArtikel, "")
		{
		}

		public Technologie(bool createBasisArtikel, string quellTechNummer)
		{
			// Technologienummer generieren
			int maxDemoTech = 100;
			string tableName = "Technologien";
			string condition = "Kopienummer = 0";
			string maxNumbers = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("SELECT COUNT(*) FROM Technologie WHERE " + condition, new Parameter[] { } );
			Trace.WriteLine(maxNumbers, "Neue Technologie");
			if ( maxNumbers != null && System.Convert.ToInt32(maxNumbers) >= maxDemoTech)
			{
				string text = "Sie können in der Demo-Version nur {0}{1} verwalten.";
				object[] args = {maxDemoTech, tableName};
				System.Windows.Forms.MessageBox.Show( Sprachtools.Translate(text, args),
					Sprachtools.Translate(" Fenvito Avenue Demo"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				return;
			}
			// Inserts the row and its creation history inside InitBase's own transaction.
			this.InitBase(createBasisArtikel, quellTechNummer);
			langBeschr = new MehrsprachenText(Benutzerverwaltung.User.Current);
			kurzBeschr = new MehrsprachenText(Benutzerverwaltung.User.Current);
			this.Druckoptionen = (int)PPSEinrichtung.GetEinrichtung().TechPrintOptions;
			// The default strategy is SimpleBottomUp, so a true setting here turns it into
			// AbsoluteBottomUp.
			AusschussNachProduktionsmenge = PPSEinrichtung.GetEinrichtung().AusschussNachProduktionsmenge;

			// No edits are pending yet, so modified is false. The empty history keeps
			// SystemHistoryString from listing the initial values as changes.
			isNew = true;
			modified = false;
			isDeleted = false;
			mengeTeilbar = true;
			bArchiv = false;
			InitializeEmptyPropertyHistory();
		}

		/// <summary>
		/// Erzeugt ein neues meistens leeres Technologieobjekt mit dem Datum des Artikels als Anlagedatum.
		/// </summary>
		public Technologie(ArtikelModul.Artikel artikel)
		{
			// Builds a technology for an article: it inserts a row, copies the article's number,
			// name, validity and match code, logs creation, creates a calculation and saves at
			// once. Save is allowed because IsNew counts as edit mode. Finally the new ID is
			// stored on the article. updateBasisartikel is false, so Save neither creates nor
			// aligns a base article.
			updateBasisartikel = false;
			this.angelegtAm = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
			this.geändertAm = this.angelegtAm;
			this.Druckoptionen = (int)PPSEinrichtung.GetEinrichtung().TechPrintOptions;
			AusschussNachProduktionsmenge = PPSEinrichtung.GetEinrichtung().AusschussNachProduktionsmenge;
			// The row starts with a fresh Guid as technologienummer; the Save call below
			// overwrites it with the article number.
			this.technologieid = Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues_ID("Technologie", new WindowsControlLibrary.Parameter[] {new Parameter("aTechnologienummer", Guid.NewGuid()), new Parameter("dateVeraendertAm", geändertAm), new Parameter("dateAngelegtAm", angelegtAm)});
			ba = artikel.BasisArtikel;
			this.bezeichnung = artikel.Bezeichnung;
			this.Nummer = artikel.Artikelnummer;
			this.gültigVon = artikel.GültigAb;
			this.gültigBis = artikel.GültigBis;
			
			// The short text is taken only when the base article has one and the setting for
			// taking it over automatically is enabled. The current language's text also becomes
			// Beschreibung.
			if (ba.KurzBeschreibung != null && PPSEinrichtung.GetEinrichtung().KurztextAutomatischÜbernehmen)
			{
				this.Beschreibung = artikel.BasisArtikel.KurzBeschreibung[Benutzerverwaltung.User.Current.Mandant.SprachID];
				kurzBeschr = new MehrsprachenText(artikel.BasisArtikel.KurzBeschreibung);
				kurztextID = kurzBeschr.ID;
			}

			this.technologienummer = artikel.Artikelnummer;
			this.suchbegriff = artikel.BasisArtikel.Matchcode;
			this.Bearbeiter = Benutzerverwaltung.User.Current;
			this.Status = PPSEinrichtung.GetEinrichtung().TechnologieStartStatus;
			// A lot size of 1 in the article's PPS unit satisfies Save's check that it is greater
			// than 0.
			this.Losgröße = new WertEinheit(1, artikel.BasisArtikel.PPSEinheit);
			isNew = true;
			modified = true;
			isDeleted = false;
			bArchiv = false;
			WindowsControlLibrary.Logging.HistoryObjekt history = new WindowsControlLibrary.Logging.HistoryObjekt(this, WindowsControlLibrary.Logging.HistoryTables.Technologie);
			history.LogReason = WindowsControlLibrary.Logging.LogReason.wurdeAngelegt;
			history.SaveNrBez = false;
			history.Save();
			this.aktKalk = new Kalkulation.Kalkulation(this, Benutzerverwaltung.User.Current);
			aktKalk.AusschussNachProduktionsmenge = AusschussNachProduktionsmenge;
			this.Save();
			artikel.SaveTechnologieID(ID);
		}

		/// <summary>
		/// Objekt anhand der ID laden
		/// </summary>
		/// <param name="id"></param>
		public Technologie(int id)
		{
			// Unlike the number-based constructors, this one does not initialize property history.
			// The history fields stay null, and SystemHistoryString skips them through its null
			// checks.
			Load(id);
			isNew = false;
			modified = false;
			isDeleted = false;
		}

		public Technologie(int id, ArtikelModul.BasisArtikel basisartikel)
		{
			// Presetting ba before Load means BasisArtikel will not query for the article.
			ba = basisartikel;
			Load(id);
			isNew = false;
			modified = false;
			isDeleted = false;
		}

		/// <summary>
		/// Objekt anhand nummer und gültigVon load. "kopienummer" = 0
		/// </summary>
		/// <param name="nummer"></param>
		public Technologie(string nummer)
		{
			// Copy number 0 selects the master row for this number.
			Load(nummer, 0);
			isNew = false;
			modified = false;
			isDeleted = false;
			InitializeFilledPropertyHistory();
		}

		public Technologie(string nummer, int kopienummer)
		{
			Load(nummer, kopienummer);
			this.isNew = false;
			this.modified = false;
			this.isDeleted = false;
			this.InitializeFilledPropertyHistory();
		}

		/// <summary>
		/// The transaction covers the row insert, an optional base article, the field defaults, the
		/// lock and the creation history. Any failure rolls it back and is rethrown as an
		/// ApplicationException with the same message.
		/// </summary>
		private void InitBase(bool createBasisArtikel, string quellTechNummer)
		{
			this.isNew = true;
			this.modified = true;

			try
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
				this.angelegtAm = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
				this.geändertAm = this.angelegtAm;
				this.technologieid = Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues_ID("Technologie", new WindowsControlLibrary.Parameter[] {new Parameter("aTechnologienummer", Guid.NewGuid()), new Parameter("dateVeraendertAm", geändertAm), new Parameter("dateAngelegtAm", angelegtAm)});
				this.createBasisArtikel = createBasisArtikel;
				if (createBasisArtikel)
				{
					this.ba = Produktionsartikel.BasisArtikelAnlegen(this);
				}
				this.bezeichnung = "";
				this.suchbegriff = "";
				this.beschreibung = Converter.ConvertTextToRtf("");
				this.Status = PPSEinrichtung.GetEinrichtung().TechnologieStartStatus;
				// With no lot size, Save will refuse this object until Losgröße is assigned.
				this.losgröße = null;
				this.isDeleted = false;
				this.modified = false;
				this.isNew = true;
				// Created only now because the locker binds to technologieid, which the insert
				// above has just assigned.
				this.rowLocker = CreateDataRowLocker();
				this.aktKalk = new Kalkulation.Kalkulation(this, Benutzerverwaltung.User.Current);
				WindowsControlLibrary.Logging.HistoryObjekt history = new WindowsControlLibrary.Logging.HistoryObjekt(this, WindowsControlLibrary.Logging.HistoryTables.Technologie);
				history.LogReason = WindowsControlLibrary.Logging.LogReason.wurdeAngelegt;
				history.SaveNrBez = false;
				// Records the source technology number for a copy; it is empty for a plain new
				// technology.
				history.CopyFrom = quellTechNummer;
				history.Save();
				Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
			}
			catch (Exception ex)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Instanziert eine Kopie dieser Technologie
		/// </summary>
		/// <returns>Eine Kopie dieser Technologie</returns>
		private Technologie Copy(bool createNewBasisArtikel)
		{
			WindowsControlLibrary.WertEinheit wertEinheit;
			Technologie copytech = null;

			wertEinheit = new WindowsControlLibrary.WertEinheit(0,null);
			
			// Used by the static Copy for articles. It creates an independent technology with a
			// Guid number and a "Kopie von " name, saves it first so that its ID exists, copies
			// the positions into it, and then relinks the conditions, all in one transaction.
			try
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
				copytech = new Technologie(createNewBasisArtikel);
				copytech.gültigVon = gültigVon;
				copytech.gültigBis = gültigBis;
				copytech.losgröße = losgröße;
				copytech.suchbegriff = suchbegriff;
				copytech.Status = PPSEinrichtung.GetEinrichtung().TechnologieStartStatus;
				copytech.beschreibung = beschreibung;
				copytech.Losgröße = Losgröße;
				copytech.MengeTeilbar = mengeTeilbar;
				copytech.ÜberführungsFlag = überführungsFlag;
				copytech.LangBeschreibung.Reset();
				copytech.AusschussStrategie = AusschussStrategie;
				// Rebuilds the long text from each of this object's language texts after Reset has
				// cleared the target.
				for (int i = 0; i < LangBeschreibung.Texte.Count; i++)
				{
					new SprachText(copytech.LangBeschreibung, (SprachText)(LangBeschreibung.Texte[i]));
				}
				copytech.Bezeichnung = "Kopie von " + bezeichnung;
				copytech.angelegtAm = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
				copytech.bearbeiter = Benutzerverwaltung.User.Current;
				copytech.TechnologieNummer = System.Guid.NewGuid().ToString();
				copytech.Positioncollection = new TechnologiepositionCollection(copytech);
				copytech.updateBasisartikel = false;
				copytech.Save();
				foreach (TechnologiePosition tpos in this.Positioncollection)
				{
					tpos.Copy(tpos, copytech.Positioncollection, copytech, false);
				}
				#region Die Bedingungen fehlen noch
				// tpos.Copy fills two maps: BedingungIDsTable from old to new conditions, and
				// TechPOsIDCopyTable from old to new position IDs. Each new condition is pointed
				// at the copied position ID.
				ArrayList parents = new ArrayList();
				foreach (BedingungPosition bp in copytech.Positioncollection.BedingungIDsTable.Keys)
				{
					BedingungPosition newbp = ((BedingungPosition)(copytech.Positioncollection.BedingungIDsTable[bp]));
					newbp.PositionID = (int)copytech.Positioncollection.TechPOsIDCopyTable[bp.PositionID];
					parents.Add(newbp);
				}
				// A remapped condition is written with SaveUpdateZuordnung only when it is found
				// in some copied position's BedingungCollection.
				foreach (BedingungPosition bp in parents)
				{
					foreach (TechnologiePosition tp in copytech.Positioncollection)
					{
						foreach (BedingungPosition bpos in tp.BedingungCollection)
						{
							if (bpos.ID == bp.ID)
							{
								bp.SaveUpdateZuordnung();
							}
						}
					}
				}
				#endregion
				// Marks the copy as new and modified, so a later Reject on it deletes the row
				// instead of only releasing the lock.
				copytech.modified = true;
				copytech.isNew = true;
				Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
				return copytech;
			}
			catch(Exception ex)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Kopieren der Technologie fehlgeschlagen! {0}", new object[]{ex.Message}));
			}
		}

		public Technologie Copy(bool stammArtikelNichtAnlegen, bool fürAuftrag, WindowsControlLibrary.ProgressDialog3 pd, string neueNummer)
		{
			// Switches the supplier and article caches on for the many lookups during copying. The
			// finally block restores the earlier settings on success and on failure.
			bool newcacheval = LieferantenModul.Lieferant.CacheDataFromDB_Lieferanten;
			bool artcache = ArtikelModul.Artikel.CacheDataFromDB;
			LieferantenModul.Lieferant.CacheDataFromDB_Lieferanten = true;
			ArtikelModul.Artikel.CacheDataFromDB = true;
			WindowsControlLibrary.WertEinheit wertEinheit;

			wertEinheit = new WindowsControlLibrary.WertEinheit(0,null);
			
			try
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
				// A new base article is created only when stammArtikelNichtAnlegen is false. The
				// default variant's article number is logged as the copy source.
				Technologie copytech = new Technologie(!stammArtikelNichtAnlegen, this.BasisArtikel.DefaultVariante.Artikelnummer);
				this.TechnologieKopierenNach(copytech, stammArtikelNichtAnlegen, pd, neueNummer, fürAuftrag);
				Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
				return copytech;
			}
			catch(Exception ex)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Kopieren der Technologie fehlgeschlagen! {0}", new object[]{ex.Message}));
			}
			finally
			{
				LieferantenModul.Lieferant.CacheDataFromDB_Lieferanten = newcacheval; 
				ArtikelModul.Artikel.CacheDataFromDB = artcache;
			}
		}

		/// <summary>
		/// Überschreibt alle Einstellungen der technologie mit den Einstellungen der übergebene technologie
		/// </summary>
		/// <param name="tech"></param>
		public void CopyFrom(Technologie tech)
		{
			// first delete all positions, than copy dataTable to this one
			for (int i = this.Positioncollection.Count - 1; i >= 0; --i)
				this.Positioncollection.Remove(this.Positioncollection[i]);
			// Update writes the removals before the copy adds positions. The for loop above
			// removes positions from the end so the remaining indexes stay valid. With
			// stammArtikelNichtAnlegen true, the neueNummer argument is not used: this object
			// takes tech's number and the next free copy number under it.
			this.Positioncollection.Update();
			tech.TechnologieKopierenNach(this, true, null, Nummer, false);
		}

		public void TechnologieKopierenNach(Technologie technologieKopie)
		{
			// Copies into an existing object as another copy under this number, then replaces its
			// short texts with this object's texts.
			TechnologieKopierenNach(technologieKopie, true, null, technologieKopie.technologienummer, false);
			technologieKopie.KurzBeschreibung.Reset();
			for (int i = 0; i < KurzBeschreibung.Texte.Count; i++)
			{
				new SprachText(technologieKopie.KurzBeschreibung, (SprachText)(KurzBeschreibung.Texte[i]));
			}
		}

		/// <summary>
		/// Shared by all instances. It gathers messages across order copies until
		/// MessagesFürAuftragKopierenReset clears it.
		/// </summary>
		private static string messagesFürAuftragKopieren = "";
		public static string MessagesFürAuftragKopieren
		{
			get { return messagesFürAuftragKopieren; }
		}

		public static void MessagesFürAuftragKopierenReset()
		{
			messagesFürAuftragKopieren = "";
		}

		/// <summary>
		/// Copies header fields, status and long text, sets the numbering according to
		/// stammArtikelNichtAnlegen, saves the target, copies every position and relinks the
		/// conditions. For order copies it also removes unusable resources. Save requires the
		/// target to be new or in edit mode.
		/// </summary>
		private void TechnologieKopierenNach(
			Technologie technologieKopie, 
			bool stammArtikelNichtAnlegen,
			WindowsControlLibrary.ProgressDialog3 pd,
			string neueNummer,
			bool fürAuftrag)
		{
			technologieKopie.gültigVon = gültigVon;
			technologieKopie.gültigBis = gültigBis;
			technologieKopie.gültigVon = gültigVon;
			technologieKopie.losgröße = losgröße;
			technologieKopie.suchbegriff = suchbegriff;
			technologieKopie.beschreibung = beschreibung;
			technologieKopie.Losgröße = Losgröße;
			technologieKopie.MengeTeilbar = mengeTeilbar;
			technologieKopie.ÜberführungsFlag = überführungsFlag;
			technologieKopie.AusschussStrategie = AusschussStrategie;
			// A master passes on its own status. A copy passes on the status of the master row
			// with the same number, or its own status when no master row exists.
			if (kopienummer == 0)
				technologieKopie.Status = Status;
			else
			{
				string query = @"SELECT t2.eStatus FROM technologie t JOIN technologie t2 ON t2.aTechnologienummer = t.aTechnologienummer AND t2.kopienummer = 0 WHERE t.technologieID = " + technologieid;
				using (IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query))
				{
					if (dr.Read())
					{
						technologieKopie.Status = PPS.Enumerations.TechnologieStatus.GetByID(dr.GetInt32("eStatus"));
					}
					else
					{
						technologieKopie.Status = Status;
					}
				}
			}
			technologieKopie.LangBeschreibung.Reset();
			for (int i = 0; i < LangBeschreibung.Texte.Count; i++)
			{
				new SprachText(technologieKopie.LangBeschreibung, (SprachText)(LangBeschreibung.Texte[i]));
			}
			
			// true makes the target another copy under the same number, keeping the name, creation
			// date and editor. For example, with copies 0 to 2 present, the target gets copy
			// number 3. false makes it an independent technology with a "Kopie von " name, the
			// current date, user and start status, and the given number, or a Guid when both the
			// given number and the target's number are empty.
			if (stammArtikelNichtAnlegen)
			{
				technologieKopie.Bezeichnung = bezeichnung;
				technologieKopie.angelegtAm = angelegtAm;
				technologieKopie.Nummer = Nummer;
				technologieKopie.TechnologieNummer = TechnologieNummer;
				technologieKopie.KopieNummer = GetNextKopieNummer();
				technologieKopie.bearbeiter = bearbeiter;
			}
			else
			{
				technologieKopie.Bezeichnung = "Kopie von " + bezeichnung;
				technologieKopie.angelegtAm = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
				technologieKopie.bearbeiter = Benutzerverwaltung.User.Current;
				technologieKopie.Status = PPSEinrichtung.GetEinrichtung().TechnologieStartStatus;
				if (neueNummer == "")
				{
					if (technologieKopie.Nummer == "")
						technologieKopie.Nummer = System.Guid.NewGuid().ToString();
				}
				else
				{
					technologieKopie.Nummer = neueNummer;
				}
			}
			// A fresh collection makes the copied positions go into an empty list. Save runs
			// before the positions are copied so the target row holds the new header first.
			technologieKopie.Positioncollection = new TechnologiepositionCollection(technologieKopie);
			technologieKopie.Save();

			// The progress bar advances one step per source position.
			if (pd != null)
			{
				pd.SetMinimum(0);
				pd.SetMaximum(this.Positioncollection.Count);
				pd.SetStep(1);
			}

			foreach (TechnologiePosition tpos in this.Positioncollection)
			{
				tpos.Copy(tpos, technologieKopie.Positioncollection, technologieKopie, fürAuftrag);
				if (pd != null)
					pd.PerformStep();
			}

			#region die Bedingungen sind noch zu kopieren!
			ArrayList parents = new ArrayList();
			foreach (BedingungPosition bp in technologieKopie.Positioncollection.BedingungIDsTable.Keys)
			{
				BedingungPosition newbp = ((BedingungPosition)(technologieKopie.Positioncollection.BedingungIDsTable[bp]));
				newbp.PositionID = (int)technologieKopie.Positioncollection.TechPOsIDCopyTable[bp.PositionID];
				parents.Add(newbp);
			}
			// Order copies lose Eigenleistung resources that cannot be scheduled, with a message
			// appended for each. These are workers found in the sorted list of retired workers,
			// which BinSearchContains requires, and machine pools that contain decommissioned
			// machines. Both checks, the pool one included, run only when that list is non-empty.
			if (fürAuftrag)
			{
				// auf unbestimmte Zeit ausgeschiedene AK von den Arbeitsgängen löschen
				// (wird hier gemacht damit auch direkt ganze Technologien kopiert werden können,
				// und nicht nur neues Anlegen von einem Arbeitsauftrag aus (Was der Grund für diese Änderung ist))
				int[] astids = PPS.Ressourcen.Arbeitskraft.GetAusgeschiedeneArbeitskräfteIDsSortiert();
				if (astids.Length > 0)
				{
					foreach (TechnologiePosition tp in technologieKopie.Positioncollection)
					{
						if (!tp.CanEigenleistung) continue;
						for (int i = 0; i < tp.Arbeitsgang.Eigenleistung.Ressourcen.Count; ++i)
						{
							PPS.Planung.Arbeitsgänge.EigenleistungRessourcen er = 
								(PPS.Planung.Arbeitsgänge.EigenleistungRessourcen)tp.Arbeitsgang.Eigenleistung.Ressourcen[i];
							if (er.Ressource.StrukturTyp == WindowsControlLibrary.SpecialControls.StrukturTyp.Arbeitskraft 
								&& BinSearchContains(astids, ((IDatabaseRow)er.Ressource).ID))
							{
								messagesFürAuftragKopieren += Sprachtools.Translate(
									"Ausgeschiedener Mitarbeiter {0} kann nicht in Arbeitsgang '{1}' (Tech. {2}, Pos. {3}) verplant werden.\r\n",
									new object[]{er.Ressource.Bezeichnung, tp.Arbeitsgang.Bezeichnung, Nummer, tp.PositionsNummer});
								// Stepping i back after a removal makes the loop look again at the
								// entry that moved into this index.
								tp.Arbeitsgang.Eigenleistung.RemoveEigenleistungRessource(er); --i;
							}
							if (er.Ressource.StrukturTyp == WindowsControlLibrary.SpecialControls.StrukturTyp.Maschinenpool 
								&& ((PPS.Ressourcen.Pool.Maschinenpool)er.Ressource).HatStillgelegteMaschinen())
							{
								messagesFürAuftragKopieren += Sprachtools.Translate(
									"Maschinenpool {0} kann nicht in Arbeitsgang '{1}' (Tech. {2}, Pos. {3}) verplant werden, da er stillgelegte Maschinen enthält.\r\n",
									new object[]{er.Ressource.Bezeichnung, tp.Arbeitsgang.Bezeichnung, Nummer, tp.PositionsNummer});
								tp.Arbeitsgang.Eigenleistung.RemoveEigenleistungRessource(er); --i;
							}
						}
					}
				}
			}
			
			foreach (BedingungPosition bp in parents)
			{
				foreach (TechnologiePosition tp in technologieKopie.Positioncollection)
				{
					foreach (BedingungPosition bpos in tp.BedingungCollection)
					{
						if (bpos.ID == bp.ID)
						{
							bp.SaveUpdateZuordnung();
						}
					}
				}
			}

			#endregion
			// Only independent copies are marked new and modified afterwards. Same-number copies
			// keep the clean state left by Save.
			if (!stammArtikelNichtAnlegen)
			{
				technologieKopie.modified = true;
				technologieKopie.isNew = true;
			}
		}

		/// <summary>
		/// assumes sorted aray
		/// </summary>
		/// <param name="array"></param>
		/// <param name="search"></param>
		/// <returns></returns>
		private bool BinSearchContains(int[] array, int search)
		{
			// Example with {3,7,9} and 9: middle 1 holds 7 < 9, so left becomes 2; the loop stops
			// with left == right == 2, and array[2] equals 9, giving true. For 4, right becomes 0
			// and array[0] is 3, giving false. An empty array gives right = -1, so the result is
			// false.
			if (array == null)
				return false;
			int left = 0, right = array.Length - 1;
			while (left < right)
			{
				int middle = (left + right) / 2, mid_elem = array[middle];
				if (mid_elem == search)
					return true;
				if (mid_elem < search)
					left = middle + 1;
				else
					right = middle - 1;
			}
			return left == right && array[left] == search;
		}

		public Technologie Copy(string neueNummer)
		{
			// Independent copy with a new base article, without order filtering.
			return this.Copy(false, false, null, neueNummer);
		}

		public Technologie CopyForAuftrag()
		{
			// Makes a same-number copy with order filtering and releases the new copy's row and
			// base article locks before the outer commit. Any failure rolls back and is reported
			// with its details.
			try
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
				Technologie newTech = this.Copy(true, true, null, "");
				newTech.TechnologieNummer = this.TechnologieNummer;
				newTech.LeaveEditmode();
				Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
				return newTech;
			}
			catch(Exception ex)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Kopieren der Technologie!\nDetails: {0}", new object[]{ex.Message}));
			}
		}

		public Technologie CopyForTechnologie(bool fürAuftrag)
		{
			try
			{
				// Same-number copy without its own transaction. Failures are replaced by a generic
				// message that drops the original details.
				Technologie newTech = this.Copy(true, fürAuftrag, null, "");
				newTech.TechnologieNummer = this.TechnologieNummer;
				return newTech;
			}
			catch(Exception)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Kopieren der Technologie!"));
			}
		}
		/// <summary>
		/// Kopiert technologieten von der der Quelle in den Ziel-Artikel
		/// </summary>
		/// <param name="source">Artikel dessen Technologie kopiert werden soll</param>
		/// <param name="destination">Artikel an dem die Technologie kopiert werden soll</param>
		public static int Copy(ArtikelModul.Artikel source, ArtikelModul.Artikel destination)
		{
			// Loads the source article's technology, copies it without creating a base article,
			// then overwrites name, validity, match code, base article and a lot size of 1 from
			// the destination. It saves without base article sync, releases the lock and returns
			// the new ID. Errors show a message box and are rethrown.
			try
			{
				Technologie sourcetech = new Technologie(source.TechnologieID);
				Technologie newtech= sourcetech.Copy(false);
				newtech.Bezeichnung = destination.Bezeichnung;
				newtech.GültigAb = destination.GültigAb;
				newtech.GültigBis = destination.GültigBis;
				newtech.Suchbegriff = destination.BasisArtikel.Matchcode;
				newtech.ba = destination.BasisArtikel;
				newtech.Losgröße = new WertEinheit(1, destination.BasisArtikel.PPSEinheit);
				newtech.updateBasisartikel = false;
				newtech.Save();
				newtech.LeaveEditmode();
				return newtech.ID;
			}
			catch (Exception ex)
			{
				MessageBox.Show(Sprachtools.Translate("Fehler beim Kopieren der zugehörigen Technologie! {0}", new object[] {ex.Message}));
				throw ex;
			}

		}

		public static bool ExistsTechNummer(string techNummer)
		{
			// Counts rows of every copy number with this number; getSingleColumn returns text, so
			// any result other than "0" means the number is taken.
			IList techNummerCount = Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn("SELECT COUNT(technologieid) FROM technologie WHERE atechnologienummer = '" + WindowsControlLibrary.DbTools.Escape(techNummer) + "'", null);
			return (string)techNummerCount[0] != "0";		
		}

		/// <summary>
		/// Does nothing for ID 0. Otherwise it locks the technology and renames every row with the
		/// old number, all copies included, to the default variant's article number; when rows with
		/// the new number already exist, the user must confirm first. Then it writes name, number,
		/// match code and lot size unit straight to this row by SQL, bypassing Save, so version,
		/// date and history stay unchanged. The lock is released on success and on error, and
		/// errors are shown and rethrown.
		/// </summary>
		public static void UpdateTechnologieFromBasisArtikel(int technologieID, ArtikelModul.BasisArtikel ba)
		{
			Technologie tech = null;
			try
			{
				if (technologieID == 0)
					return;
				tech = new Technologie(technologieID);
				tech.RowLocker.QueryEditmode();
				string techNr = tech.technologienummer;
				if (ba.DefaultVariante.Artikelnummer != techNr)
				{
					using (IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT aTechnologieNummer FROM technologie WHERE aTechnologieNummer = '" + WindowsControlLibrary.DbTools.Escape(ba.DefaultVariante.Artikelnummer) + "'"))
					{
						if (dr.Read() && MessageBox.Show(Sprachtools.Translate("Es existieren bereits Kopien von Technologien mit der Artikelnummer " + ba.DefaultVariante.Artikelnummer + "\nMöchten Sie die Umbenennung dennoch durchführen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
						{
							throw new Exception(Sprachtools.Translate("Es existieren bereits Kopien von Technologien mit der Artikelnummer " + ba.DefaultVariante.Artikelnummer));
						}
						Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE technologie SET aTechnologieNummer = '" + WindowsControlLibrary.DbTools.Escape(ba.DefaultVariante.Artikelnummer) + "' WHERE aTechnologieNummer = '" + WindowsControlLibrary.DbTools.Escape(techNr) + "'");
					}
				}
				tech.Bezeichnung = ba.DefaultVariante.Bezeichnung;
				tech.technologienummer = ba.DefaultVariante.Artikelnummer;
				tech.Suchbegriff = ba.Matchcode;
				tech.Losgröße.AktEinheit = ba.PPSEinheit;
				tech.updateBasisartikel = false;
				string sql = "UPDATE technologie SET abezeichnung = '" + WindowsControlLibrary.DbTools.Escape(tech.Bezeichnung) + "', atechnologienummer = '" + WindowsControlLibrary.DbTools.Escape(tech.technologienummer) + "', asuchbegriff = '" + WindowsControlLibrary.DbTools.Escape(tech.Suchbegriff) + "', fplosgroessewe = " + tech.Losgröße.AktEinheit.ID + " WHERE technologieid = " + tech.ID;
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(sql);
				tech.RowLocker.LeaveEditmode();
			}
			catch (Exception ex)
			{
				if (tech != null)
					tech.RowLocker.LeaveEditmode();
				MessageBox.Show(Sprachtools.Translate("Fehler beim Aktualisieren der zum Basisartikel gehörigen Technologie! {0}", new object[] {ex.Message}));
				throw ex;
			}
		}

		public static void DeleteTechnologieFromBasisArtikel(int technologieID)
		{
			// Takes the lock and sets updateBasisartikel to false, so Delete does not go on to
			// delete the base article.
			Technologie tech = new Technologie(technologieID);
			tech.QueryEditmode();
			tech.updateBasisartikel = false;
			tech.Delete();
		}

		/// <summary>
		/// Reads one row by ID and throws when it is missing. Then it reloads the long text, clears
		/// the state flags and drops the cached positions and responsibility areas.
		/// </summary>
		private void Load(int id)
		{
			using (IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung
			           .getResultReaderEx("SELECT "
			                              + " t.ATECHNOLOGIENUMMER, "
			                              + " t.ASUCHBEGRIFF, "
			                              + " t.FPLOSGROESSE, "
			                              + " t.FPLOSGROESSEWE, "
			                              + " t.ABESCHREIBUNG,"
			                              + " t.ABEZEICHNUNG,"
			                              + " t.eSTATUS, "
			                              + " t.LangtextID, "
			                              + " t.xDruckOption, "
			                              + " t.xUeberfuehrungsFlag, "
			                              + " t.Version, "
			                              + " t.bArchiv, "
			                              + " t.kurztextID, "
			                              + " t.Bearbeiter,"
			                              + " t.dateGueltigAb,"
			                              + " t.dateGueltigBis,"
			                              + " t.dateAngelegtAm,"
			                              + " t.KopieNummer, t.bMengeTeilbar," +
			                              "t.eAusschussStrategie,"+
			                              "t.dateVeraendertAm " +
			                              "FROM technologie AS t WHERE t.TECHNOLOGIEID=" + id)) {
				
				if (dr.Read())
				{
					this.technologieid=id;
					// The archive flag is stored as a small integer, and only 1 counts as
					// archived.
					this.bArchiv = dr.GetInt16("bArchiv") == 1 ? true : false;
					this.technologienummer = dr.GetString("ATECHNOLOGIENUMMER");
					this.suchbegriff = dr.GetString("ASUCHBEGRIFF");
					this.losgröße = WindowsControlLibrary.WE.GetWertEinheit(dr, "FPLOSGROESSE");
					this.beschreibung = dr.GetString("ABESCHREIBUNG");
					this.kurztextID = dr.GetInt32("kurztextID");
					// Non-RTF descriptions are converted here. When a short text exists, the
					// current language's text replaces the description and is written back to
					// ABESCHREIBUNG at once. Without a text in that language, the old value is
					// only converted.
					if(!Converter.IsRichText(beschreibung))
					{
						if (kurztextID == 0)
							beschreibung = Converter.ConvertTextToRtf(beschreibung);
						else
						{
							using (IDataReaderEx textsDR = Benutzerverwaltung.User.Current.Datenbankverbindung.
							       getResultReaderEx("SELECT aText FROM sprachtext WHERE texteid = " + kurztextID + " AND sprachid = " + Benutzerverwaltung.User.Current.Mandant.SprachID))
							{
								if (textsDR.Read())
								{
									beschreibung = Converter.ConvertToRtfIfNot(textsDR.GetNullsafeString("aText"));
									Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE technologie SET ABESCHREIBUNG = '" + DbTools.Escape(beschreibung)+ "' WHERE TECHNOLOGIEID=" + id);
								}
								else
								{
									beschreibung = Converter.ConvertTextToRtf(beschreibung);
								}
							}
						}
					}
					this.bezeichnung = dr.GetString("ABEZEICHNUNG");
					this.version = dr.GetInt32("Version");
					this.angelegtAm = dr.GetDateTime("dateAngelegtAm");
					this.geändertAm = dr.GetDateTime("dateVeraendertAm");
					this.gültigVon = dr.GetFenvitoDate("dateGueltigAb");
					this.gültigBis = dr.GetFenvitoDate("dateGueltigBis");
					this.Status = PPS.Enumerations.TechnologieStatus.GetByID(dr.GetInt32("eStatus"));
					this.bearbeiter = new Benutzerverwaltung.User(Benutzerverwaltung.User.Current, dr.GetInt32("Bearbeiter"));
					this.kopienummer = dr.GetInt32("KopieNummer");
					this.langtextID = dr.GetNullsafeInt("LangtextID");
					this.mengeTeilbar = dr.GetBoolean("bMengeTeilbar");
					this.Druckoptionen = dr.GetInt32("xDruckOption");
					this.überführungsFlag = dr.GetInt32("xUeberfuehrungsFlag");
					this.ausschuss_strategie = AusschussStrategie.GetByID(dr.GetInt32("eAusschussStrategie"));
				}
				else
				{
					throw new ApplicationException(Sprachtools.Translate("Die angegebene Technologie konnte nicht gefunden werden."));
				}
			}
			langBeschr = new MehrsprachenText(Benutzerverwaltung.User.Current, langtextID);
			modified = false;
			isNew = false;
			isDeleted = false;
			verantwortBereiche = null;
			this.techposCollection = null;
			if (statusVonStammtechnologieÜbernehmen)
				LoadStatus();
		}

		/// <summary>
		/// Reads the row matching number and copy number and throws when none exists.
		/// </summary>
		private void Load(string nummer, int kopienummer)
		{
			using (IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung
			           .getResultReaderEx(
				           "SELECT "
				           + " t.TECHNOLOGIEID,"
				           + " t.ASUCHBEGRIFF,"
				           + " t.FPLOSGROESSE,"
				           + " t.FPLOSGROESSEWE,"
				           + " t.ABESCHREIBUNG,"
				           + " t.ABEZEICHNUNG,"
				           + " t.eSTATUS,"
				           + " t.xDruckOption,"
				           + " t.xUeberfuehrungsFlag,"
				           + " t.Version,"
				           + " t.bArchiv,"
				           + " t.LangtextID,"
				           + " t.Bearbeiter,"
				           + " t.kurztextID,"
				           + " t.dateGueltigAb,"
				           + " t.dateGueltigBis,"
				           + " t.dateAngelegtAm,"
				           + " t.KopieNummer, t.bMengeTeilbar,"+
				           "t.eAusschussStrategie,"+
				           "t.dateVeraendertAm "+
				           "FROM technologie AS t WHERE t.ATECHNOLOGIENUMMER='" + DbTools.Escape(nummer) + "' AND t.KopieNummer=" + kopienummer))
			{
				if (dr.Read())
				{
					this.technologieid = dr.GetInt32("TECHNOLOGIEID");
					this.technologienummer = nummer;
					this.suchbegriff = dr.GetString("ASUCHBEGRIFF");
					this.losgröße = WindowsControlLibrary.WE.GetWertEinheit(dr, "FPLOSGROESSE");
					this.beschreibung = dr.GetString("ABESCHREIBUNG");
					this.bezeichnung = dr.GetString("ABEZEICHNUNG");
					this.version = dr.GetInt32("Version");
					this.angelegtAm = dr.GetDateTime("dateAngelegtAm");
					this.geändertAm = dr.GetDateTime("dateVeraendertAm");
					this.gültigVon = dr.GetFenvitoDate("dateGueltigAb");
					this.gültigBis = dr.GetFenvitoDate("dateGueltigBis");
					this.Status = PPS.Enumerations.TechnologieStatus.GetByID(dr.GetInt32("eStatus"));
					this.bearbeiter = new Benutzerverwaltung.User(Benutzerverwaltung.User.Current, dr.GetInt32("Bearbeiter"));
					this.kopienummer = dr.GetInt32("KopieNummer");
					this.kurztextID = dr.GetInt32("kurztextID");
					this.langtextID = dr.GetNullsafeInt("LangtextID");
					this.mengeTeilbar = dr.GetBoolean("bMengeTeilbar");
					this.Druckoptionen = dr.GetInt32("xDruckOption");
					this.überführungsFlag = dr.GetInt32("xUeberfuehrungsFlag");
					this.ausschuss_strategie = AusschussStrategie.GetByID(dr.GetInt32("eAusschussStrategie"));
					// The archive flag is read here as in the load by ID.
					this.bArchiv = dr.GetInt16("bArchiv") == 1 ? true : false;
				}
				else
				{
					throw new ApplicationException(Sprachtools.Translate("Die angegebene Technologie konnte nicht gefunden werden."));
				}
			}
			
			// With a short text, the description becomes the current language's text. The setter
			// may set modified, but modified is reset just below; any error while reading the text
			// is ignored.
			if (kurztextID != 0)
			{
				try
				{
					Beschreibung = KurzBeschreibung[Benutzerverwaltung.User.Current.Mandant.SprachID];
				}
				catch {}
			}
			langBeschr = new MehrsprachenText(Benutzerverwaltung.User.Current, langtextID);
			modified = false;
			isNew = false;
			isDeleted = false;
			verantwortBereiche = null;
			this.techposCollection = null;
			if (statusVonStammtechnologieÜbernehmen)
				LoadStatus();
		}

		/// <summary>
		/// Masters keep their loaded status. For a copy, the flag chooses between the master's
		/// status through a self-join and its own row's status. When no row is found the status
		/// stays unchanged.
		/// </summary>
		private void LoadStatus()
		{
			if (kopienummer == 0)
				return;
			string query = statusVonStammtechnologieÜbernehmen ?
				"SELECT t2.eStatus FROM technologie t JOIN technologie t2 ON t2.aTechnologienummer = t.aTechnologienummer AND t2.kopienummer = 0 WHERE t.technologieID = " + technologieid
				: "SELECT eStatus FROM technologie t WHERE technologieID = " + technologieid;
			using (IDataReaderEx dr = 
			       Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query))
			{
				if (dr.Read())
				{
					Status = PPS.Enumerations.TechnologieStatus.GetByID(dr.GetInt32("eStatus"));
				}
			}
		}
		
		/// <summary>
		/// Takes the current values as the starting point of each entry, using the form without a
		/// value for null fields. Status must be set, because its ToString is called
		/// unconditionally.
		/// </summary>
		private void InitializeFilledPropertyHistory()
		{
			if(this.technologienummer == null)
				this.technologienummerHistory = new PropertyHistoryEntry("Technologienummer");
			else
				this.technologienummerHistory = new PropertyHistoryEntry("Technologienummer", this.technologienummer);
			
			if(this.bezeichnung == null)
				this.bezeichnungHistory = new PropertyHistoryEntry("Bezeichnung");
			else
				this.bezeichnungHistory = new PropertyHistoryEntry("Bezeichnung", this.bezeichnung);
			
			
			if(this.suchbegriff == null)
				this.suchbegriffHistory = new PropertyHistoryEntry("Suchbegriff");
			else
				this.suchbegriffHistory = new PropertyHistoryEntry("Suchbegriff", this.suchbegriff);
				
			if(this.beschreibung == null)
				this.beschreibungHistory = new PropertyHistoryEntry("Beschreibung");
			else
				this.beschreibungHistory = new PropertyHistoryEntry("Beschreibung", this.beschreibung);
			this.statusHistory = new PropertyHistoryEntry("Technologiestatus", this.Status.ToString());
			
			if(this.losgröße == null)
			{
				this.losgrößeHistory = new PropertyHistoryEntry("Losgröße");
			}
			else
			{
				this.losgrößeHistory = new PropertyHistoryEntry("Losgröße", this.losgröße.ToString());
			}
		
		}
		
		private void InitializeEmptyPropertyHistory()
		{
			// All seven entries start without a value, so nothing counts as unchanged.
			this.technologienummerHistory = new PropertyHistoryEntry("Technologienummer");
			this.bezeichnungHistory = new PropertyHistoryEntry("Bezeichnung");
			this.suchbegriffHistory = new PropertyHistoryEntry("Suchbegriff");
			this.beschreibungHistory = new PropertyHistoryEntry("Beschreibung");
			this.endproduktHistory = new PropertyHistoryEntry("Baugruppennummer");
			this.statusHistory = new PropertyHistoryEntry("Technologiestatus");
			this.losgrößeHistory = new PropertyHistoryEntry("Losgröße");
			
		}

		/// <summary>
		/// nächsthöhere Nummer für Kopien der aktuellen Technologien
		/// </summary>
		/// <returns></returns>
		private int GetNextKopieNummer()
		{
			// Takes MAX+1 over all rows with this number, and COALESCE gives 0 when there are
			// none. Copies 0, 1 and 2 give 3; a master alone gives 1, which Delete treats as
			// having no copies.
			string sql = "SELECT COALESCE(MAX(KopieNummer)+1, 0) FROM Technologie WHERE aTechnologienummer='" + DbTools.Escape(TechnologieNummer) + "'";
			IList ids = Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn(sql);
			return Int32.Parse((string)ids[0]);
		}

		public void UpdatePositionen()
		{
			// Removes, from each position, conditions that refer to a later position, then writes
			// the whole collection.
			foreach (TechnologiePosition pos in Positioncollection)
				UpdateBedingungen(pos);
			Positioncollection.Update();
		}

		/// <summary>
		/// Werden bereits einige Posten geladen, ist jedoch eine Sortierung der virtuellen 
		/// Datensätze notwendig, so prüft UpdateVirtual() nicht mehr, ob eine bestimmte 
		/// Bedingung logisch gesehen zu einer Position gehört, sondern nur aufgrund der PosIDs,
		/// die es bereits kennt.
		/// Dies hat jede Arbeit mit Bedingungen in Frage gestellt. Die einzige
		/// Lösung ist, hier die Caches der betreffenden Positionen gleich
		/// nachträglich durchzuforsten (vielleicht sind Teile dennoch folgerichtig
		/// vorhanden, die anderen werden im UpdateVirtual() einsortiert werden).
		/// </summary>
		/// <param name="tp"></param>
		private void UpdateBedingungen(TechnologiePosition tp)
		{
			// Collects first and removes afterwards, so the collection is not changed while it is
			// being enumerated. For example, position 20 holding a condition that points to
			// position 30 loses it.
			ArrayList toRemove = new ArrayList();
			TechnologiePosition refPos;
			foreach (BedingungPosition bp in tp.BedingungCollection)
			{
				refPos = Positioncollection.PositionByID(bp.PositionID);
				if (refPos.PositionsNummer > tp.PositionsNummer)
					toRemove.Add(bp);
			}
			foreach (BedingungPosition bp in toRemove)
			{
				tp.BedingungCollection.RemoveVirtual(bp);
				tp.BedingungCollection.SaveVirtual(null, false);
			}
		}

		/// <summary>
		/// Prüft, ob der übergebenen String einen Guid enthält
		/// </summary>
		/// <param name="strGUID">Der zu prüfende String</param>
		/// <returns>True, wenn der String eine Guid ist</returns>
		public static bool IsGUID(string strGUID)
		{
			try
			{
				// Upper-cases the input and looks for an 8-4-4-4-12 block of letters and digits
				// anywhere in it, since the pattern is not anchored. A null input throws inside
				// the try and gives false.
				System.Text.RegularExpressions.Regex r;
				r = new System.Text.RegularExpressions.Regex("[A-Z0-9]{8}-[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{12}");
				return r.IsMatch(strGUID.ToUpper());
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Ermittlung des Pfades vom Endprodukt aus bis zur aktuellen Technologie
		/// Der Pfad sieht wie folgt aus:
		/// /Tech:1/AG:10/Tech:12/AG:35/Tech:78/AG:1/Tech:12/AG:25
		/// </summary>
		/// <param name="techid">ID der aktuellen Technologie</param>
		/// <param name="TechnologiePfadEntries">Gibt die Pfadeinträge zurück</param>
		/// <returns>Ist der Pfad abschließend, so wird True zurückgegeben, sonst False</returns>
		public static bool GetPfad(int techid, ref ArrayList TechnologiePfadEntries)
		{
			// Climbs from child to parent through techposmatzuordnung and inserts each entry at
			// the front, so the list runs from the top down. Example: copy 5 in copy 3 in master 1
			// gives entries [1, 3] and false. With no parent row it returns true after at least
			// one step; on the first step it checks whether the technology itself is a copy.
			// Guid-named parents or more than 100 steps throw.
			TechnologiePfadEntries = new ArrayList();

			int ct = 0;
			while(techid != 0)
			{
				// The inner joins to varianten and arbeitsgang mean that a parent without a
				// matching article number or work step yields no row. Only the first row per level
				// is read.
				using(IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT tpmz.obertechnologieid, tp.posnummer, t.aTechnologienummer, t.abezeichnung AS tbezeichnung, t.kopienummer, v.aartikelnummer2, a.abeschreibung, a.abezeichnung, a.aarbeitsgangnummer FROM techposmatzuordnung tpmz LEFT JOIN techposition tp ON tpmz.techposid = tp.positionId LEFT JOIN technologie t ON t.technologieid = tpmz.obertechnologieid JOIN varianten v ON v.aartikelnummer = t.atechnologienummer JOIN arbeitsgang a ON a.arbeitsgangid = tp.komponentid WHERE tpmz.technologieid = " + techid))
				{
					if (dr.Read())
					{
						if (IsGUID(dr.GetString("aTechnologienummer")))
							throw new ApplicationException("Ungültiger Technologiename (GUID)");
						TechnologiePfadEntry t = new TechnologiePfadEntry();
						TechnologiePfadEntries.Insert(0, t);
						t.AGNummer = dr.GetString("aarbeitsgangnummer");
						t.AGBezeichnung1 = dr.GetString("abezeichnung");
						t.AGBezeichnung2 = dr.GetString("abeschreibung");
						t.Position = dr.GetString("posnummer");
						t.TechnologieBezeichnung1 = dr.GetString("tbezeichnung");
						t.TechnologieBezeichnung2 = dr.GetString("aartikelnummer2");
						t.TechnologieID = dr.GetInt32("obertechnologieid");
						t.TechnologieNummer = dr.GetString("aTechnologienummer");
						techid = dr.GetInt32("obertechnologieid");
						if(dr.GetInt32("kopienummer") == 0)
						{
							return false;
						}
					}
					else	// kein Datensatz gefunden
					{
						// wenn bereits min. 1 Schleifendurchlauf stattgefunden hat, heißt es, das techid = ?
						if(ct > 0)
							return true;
						using (IDataReaderEx dr2 = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT kopienummer FROM technologie WHERE technologieid = " + techid))
						{
							if (dr2.Read())
							{
								return(dr2.GetInt32("kopienummer") != 0);
							}
							throw new ApplicationException("Technologie existiert nicht");
						}
					}
				}
				ct++;
				if (ct > 100) 
					throw new ApplicationException("Zirkuläre Abhängigkeit");
			}
			return false;
		}

		/// <summary>
		/// Finds master technologies that contain the material somewhere below them. It starts from
		/// technologies that use the material directly and have no production order, then lifts
		/// each entry one embedding level per round until its parent is a master. Example: 12 in
		/// copy 8 at position 20 of "B", and 8 in master 3 at position 10 of "A", gives [3] with
		/// the path "Tech. A, Pos. 10 / Tech. B, Pos. 20". Rounds stop after 500, when nothing
		/// changed, or when no entries remain.
		/// </summary>
		public static int[] GetStammtechnologieIDsRekursivMaterial(int variantenID)
		{
			ArrayList already = new ArrayList(); // contains techposmatzuordnungids AND latest embedding techids (=baugruppentechnologieentry)
			ArrayList fertigtechs = new ArrayList(); // all matching technologies that are either in work or are a master copy
			ArrayList matchings = new ArrayList(); // all technologies that use the material directly
			// first find all techs that use material variantenID
			using (IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT t.technologieid,t.dateVeraendertAm,t.kopienummer,f.estatus,tpmz.techposmatzuordnungid FROM techposmatzuordnung tpmz JOIN technologie t ON tpmz.obertechnologieid = t.technologieid LEFT JOIN fertigungsauftrag f ON f.technologieid = t.technologieid WHERE tpmz.variantenid = " + variantenID + " ORDER BY tpmz.obertechnologieid"))
				while (dr.Read())
					if (dr.IsDBNull("estatus"))
					{
						if (!already.Contains(dr.GetInt32("techposmatzuordnungid")))
							already.Add(dr.GetInt32("techposmatzuordnungid"));
						matchings.Add(new BaugruppenTechnologieEntry(dr.GetInt32("technologieid"), dr.GetDateTime("dateVeraendertAm")));
					}
			if (matchings.Count == 0)
				return new int[0];
			
			bool changemade = true;
			for (int i = 0; i < 500; ++i) // "endless"-for-loop
			{
				changemade = false;
				// find all techpositions that use matchings (those technologies (only the latest embedding ids!) are using the searched material)
				using (IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT tpmz.obertechnologieid, tp.posnummer, t.aTechnologienummer, t.kopienummer, tpmz.technologieid FROM techposmatzuordnung tpmz JOIN technologie t on t.technologieid = tpmz.obertechnologieid AND t.barchiv = 0 AND tpmz.technologieid IN " + LetzteEinbettendeTechnologien(matchings) + "JOIN techposition tp on tpmz.techposid = tp.positionId ORDER BY tpmz.technologieid"))
				{
					int q = 0;
					while (dr.Read() && q < matchings.Count)
					{
						int technologieid = dr.GetInt32("technologieid");
						while (technologieid > ((BaugruppenTechnologieEntry)matchings[q]).LetzteEinbettendeTechnologie)
						{
							matchings.RemoveAt(q);
							if (q >= matchings.Count)
								break;
						}
						if (q >= matchings.Count)
							break;
						BaugruppenTechnologieEntry bte = (BaugruppenTechnologieEntry)matchings[q];
						if (technologieid >= bte.LetzteEinbettendeTechnologie)
						{
							string pfadneu = "Tech. " + dr.GetString("aTechnologienummer") + ", Pos. " + dr.GetString("posnummer");
							if (bte.Pfad == "")
								bte.Pfad = pfadneu;
							else
								bte.Pfad = pfadneu + " / " + bte.Pfad;
							bte.LetzteEinbettendeTechnologie = dr.GetInt32("obertechnologieid");
							if (dr.GetInt32("kopienummer") == 0)
							{	// done here, enough searching
								fertigtechs.Add(bte);
								matchings.RemoveAt(q);
							}
							else
								q++;
							changemade = true;
						}
					}
				}
				if (!changemade || matchings.Count == 0)
					break;
				// Sorting by the new embedding IDs keeps the next round's merge walk in step with
				// the query's ORDER BY.
				matchings.Sort(BaugruppenTechnologieEntry.ComparerEinbettendeTechnologie);
			}
			
			int[] ids = new int [fertigtechs.Count];
			for (int i = 0; i < fertigtechs.Count; ++i)
				ids[i] = ((BaugruppenTechnologieEntry)fertigtechs[i]).LetzteEinbettendeTechnologie;
			return ids;
		}

		/// <summary>
		/// Builds "Tech. X, Pos. Y / …" from the top down, in front of whatever Pfad already holds.
		/// The first query starts from the technology itself, so a technology that is not embedded
		/// anywhere returns whether it is a copy. The walk returns false when it reaches a master
		/// parent and true when the chain ends at a copy. A missing technology or more than 100
		/// steps throw.
		/// </summary>
		public static bool GetPfad(int techid, ref string Pfad)
		{
			int ct = 0;
			string q0 = "SELECT tpmz.obertechnologieid, tp.posnummer, t.aTechnologienummer, t.kopienummer, t1.kopienummer AS thiskopienummer FROM technologie t1 LEFT JOIN techposmatzuordnung tpmz ON tpmz.technologieid = t1.technologieid LEFT JOIN techposition tp on tpmz.techposid = tp.positionId LEFT JOIN technologie t on t.technologieid = tpmz.obertechnologieid WHERE t1.technologieid = ";
			string q1 = "SELECT tpmz.obertechnologieid, tp.posnummer, t.aTechnologienummer, t.kopienummer FROM techposmatzuordnung tpmz LEFT JOIN techposition tp on tpmz.techposid = tp.positionId LEFT JOIN technologie t on t.technologieid = tpmz.obertechnologieid WHERE tpmz.technologieid = ";
			while(techid != 0)
			{
				using(IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx((ct == 0 ? q0 : q1) + techid))
				{
					if (dr.Read())
					{
						if (ct == 0 && dr.IsDBNull("aTechnologienummer"))
						{	// only one entry for technologieid in relation
							return dr.GetInt32("thiskopienummer") != 0;
						}
						if (IsGUID(dr.GetString("aTechnologienummer")))
							throw new ApplicationException("Ungültiger Technologiename (GUID)");
						string s = "Tech. " + dr.GetString("aTechnologienummer") + ", Pos. " + dr.GetString("posnummer");
						if (Pfad == "")
							Pfad = s;
						else
							Pfad = s + " / " + Pfad;
						techid = dr.GetInt32("obertechnologieid");
						if(dr.GetInt32("kopienummer") == 0)
						{
							return false;
						}
					}
					else	// no record found
					{
						// if at least one loop has already passed, techid = ?
						if (ct > 0)
							return true;
						throw new ApplicationException("Technologie existiert nicht");
					}
				}
				ct++;
				if (ct > 100) 
					throw new ApplicationException("Zirkuläre Abhängigkeit");
			}
			return false;
		}

		internal bool FertigungsaufträgeOffen
		{
			get 
			{
				// Counts production orders that were created from this number's master and have a
				// status below 6.
				using (IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT count(auftragid) AS cnt FROM fertigungsauftrag WHERE originaltechnologieid = " + GetStammtechnologieID() + " AND eStatus < 6"))
				{
					dr.Read();
					return dr.GetInt32("cnt") > 0;
				}
			}
		}

		/// <summary>
		/// gibt eine Liste von Baugruppen zurück, die diese Baugruppe einbetten
		/// </summary>
		public ArrayList GetVerwandeBaugruppen()
		{
			// Starts from this number's copies that are not archived and not used by any
			// production order. It climbs their embeddings as in
			// GetStammtechnologieIDsRekursivMaterial, for at most 50 rounds, and returns the
			// reached master entries sorted with BaugruppenTechnologieEntry.Comparer. New objects
			// get an empty list.
			ArrayList fertigtechs = new ArrayList(); // contains all embedding master copies
			if (IsNew)
				return fertigtechs;
			ArrayList matchings = new ArrayList(); // contains all embedding work copies
			// find all technologieids that are not yet in fertigungsauftraegen:
			using (IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT technologieid,dateVeraendertAm FROM technologie WHERE atechnologienummer = '" + DbTools.EscapeFullText(TechnologieNummer) + "' AND technologieid NOT IN (SELECT technologieid FROM fertigungsauftrag) AND kopienummer > 0 AND barchiv = 0 ORDER BY technologieid"))
				while (dr.Read())
					matchings.Add(new BaugruppenTechnologieEntry(dr.GetInt32("technologieid"), dr.GetDateTime("dateVeraendertAm")));
			if (matchings.Count == 0)
				return matchings;
			bool changemade = true;
			for (int i = 0; i < 50; ++i) // "endless"-for-loop
			{
				changemade = false;
				// find all techpositions that use matchings (those technologies (only the latest embedding ids!) are using the searched material)
				using (IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT tpmz.obertechnologieid, tp.posnummer, t.aTechnologienummer, t.kopienummer, tpmz.technologieid FROM techposmatzuordnung tpmz JOIN technologie t on t.technologieid = tpmz.obertechnologieid AND t.barchiv = 0 AND tpmz.technologieid IN " + LetzteEinbettendeTechnologien(matchings) + "JOIN techposition tp on tpmz.techposid = tp.positionId ORDER BY tpmz.technologieid"))
				{
					int q = 0;
					while (dr.Read() && q < matchings.Count)
					{
						int technologieid = dr.GetInt32("technologieid");
						while (technologieid > ((BaugruppenTechnologieEntry)matchings[q]).LetzteEinbettendeTechnologie)
						{
							matchings.RemoveAt(q);
							if (q >= matchings.Count)
								break;
						}
						if (q >= matchings.Count)
							break;
						BaugruppenTechnologieEntry bte = (BaugruppenTechnologieEntry)matchings[q];
						if (technologieid >= bte.LetzteEinbettendeTechnologie)
						{
							string pfadneu = "Tech. " + dr.GetString("aTechnologienummer") + ", Pos. " + dr.GetString("posnummer");
							if (bte.Pfad == "")
								bte.Pfad = pfadneu;
							else
								bte.Pfad = pfadneu + " / " + bte.Pfad;
							bte.LetzteEinbettendeTechnologie = dr.GetInt32("obertechnologieid");
							if (dr.GetInt32("kopienummer") == 0)
							{	// done here, enough searching
								fertigtechs.Add(bte);
								matchings.RemoveAt(q);
							}
							else
								q++;
							changemade = true;
						}
					}
				}
				if (!changemade || matchings.Count == 0)
					break;
				// sort here (we need sorting anyway when adding to fertigtechs), but now sort by LetzteEinbettendeTechnologien:
				// added sorting of materiallist ascending by (LetztEinbettendeTech, technologieid)
				// -> so for a given technologieid, dr shows first records of techs using it directly, then records of techs using it lvl2-directly, and so on (sorted ascending by letzteEinbettendeTech-id)
				matchings.Sort(BaugruppenTechnologieEntry.ComparerEinbettendeTechnologie);
			}
			fertigtechs.Sort(BaugruppenTechnologieEntry.Comparer);
			return fertigtechs;
		}

		/// <summary>
		/// Builds an SQL IN list, e.g. entries 12 and 8 give "(12,8)". An empty or null list gives
		/// "(0)", so the query stays valid.
		/// </summary>
		private static string LetzteEinbettendeTechnologien(ArrayList bgtes)
		{
			if (bgtes == null || bgtes.Count == 0)
				return "(0)";
			string s = "(" + ((BaugruppenTechnologieEntry)bgtes[0]).LetzteEinbettendeTechnologie;
			for (int i = 1; i < bgtes.Count; ++i)
				s += "," + ((BaugruppenTechnologieEntry)bgtes[i]).LetzteEinbettendeTechnologie;
			return s + ")";
		}

		public Technologie GetParentTech(out string Pfad)
		{
			Pfad = "";
			// Follows techposmatzuordnung upward with string IDs until no row comes back. Example:
			// 12 used at step "A10" in technology "B" with ID 8, and 8 used nowhere, gives the
			// Pfad "Tech:B/AG:A10" and a loaded technology 8. With no parent at all it returns
			// this object.
			int privid = ID;
			string t = privid.ToString();
			Technologie p;
			try
			{
				while(t != null)
				{
					// With exceptions enabled, a query returning more than one row throws. The
					// catch below recognises that case by its message prefix, shows the query and
					// an inconsistency warning, and returns null; any other error is rethrown.
					Benutzerverwaltung.User.Current.Datenbankverbindung.EnableExceptions();
					IList results = Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleRow("select tpmz.obertechnologieid, a.aarbeitsgangnummer, t.aTechnologienummer from techposmatzuordnung tpmz left join techposition tp on tpmz.techposid = tp.positionId left join arbeitsgang a on a.arbeitsgangid = tp.komponentid left join technologie t on t.technologieid = tp.technologieid where tpmz.technologieid = " + t);
					if(results == null)
						break;
					t = results[0].ToString();
					Pfad = "/Tech:" + (string)results[2] + "/AG:" + (string)results[1] + Pfad;
				}
				if(Pfad.Length > 0)
				{
					// Strips the leading slash left by the first "/Tech:" segment.
					Pfad = Pfad.Remove(0,1);
				}
				if (t == ID.ToString())
					p = this;
				else
					p = new Technologie(Int32.Parse(t));
			}
			catch (Exception x)
			{
				if (x.Message.StartsWith("Es wurde mehr als ein"))
				{
					// record has been found twice!
					ErrorDialog ed = new ErrorDialog(x, "select tpmz.obertechnologieid, a.aarbeitsgangnummer, t.aTechnologienummer from techposmatzuordnung tpmz left join techposition tp on tpmz.techposid = tp.positionId left join arbeitsgang a on a.arbeitsgangid = tp.komponentid left join technologie t on t.technologieid = tp.technologieid where tpmz.technologieid = " + t);
					ed.ExitOnButtonClick = false;
					ed.ShowDialog();
					IList results = Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleRow("select atechnologienummer, abezeichnung from technologie where technologieid = " + t);
					MessageBox.Show(Sprachtools.Translate("Es wurde eine Inkonsistenz in der Datenbank festgestellt. Es wird empfohlen die Unterbaugruppe \n'" + (string)results[0] + " - " + results[1] + "'\naus der aktuell bearbeiteten Technologie zu löschen und neu einzufügen, um den Konflikt aufzulösen."), Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return null;
				}
				else
					// sonstige Nachricht, deshalb die Exception wieder raus zur Behandlung auslösen.
					throw x;
			}
			return p;
		}

		public Technologie GetStammtechnologie()
		{
			// A master returns itself. A copy loads its master by ID, and null comes back when the
			// master's ID is unknown, for instance for an unsaved object.
			if (kopienummer == 0)
				return this;
			if (GetStammtechnologieID() > 0)
				return new Technologie(GetStammtechnologieID());
			return null;
		}

		/// <summary>
		/// Ermittelt die ID der Stammtechnologie. Ist bereits bekannt, dass diese Technologie eine Stammtechnologie ist, dann wird initial schon diese ID zurück geliefert.
		/// </summary>
		public int GetStammtechnologieID()
		{
			// Copies look the master up once and cache it. Masters return their own ID without
			// caching, and new objects or copies without a master return 0.
			if (stammtechnologieID > 0)
				return stammtechnologieID;
			if (isNew)
				return 0;
			if (kopienummer == 0)
				return ID;
			using (IDataReaderEx ddr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT TechnologieID FROM technologie WHERE kopienummer = 0 AND aTechnologienummer = '" + DbTools.EscapeFullText(TechnologieNummer) + "'"))
			{
				if (ddr.Read())
					return stammtechnologieID = ddr.GetInt32("TechnologieID");
				return 0;
			}
		}

		/// <summary>
		/// Ermittelt die GeändertAm der Stammtechnologie.
		/// </summary>
		public DateTime GetStammtechnologieGeändertAm()
		{
			// DateTime.MinValue stands for unsaved objects and for copies without a master row.
			if (isNew)
				return DateTime.MinValue;
			if (kopienummer == 0)
				return geändertAm;
			using (IDataReaderEx ddr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT dateVeraendertAm FROM technologie WHERE kopienummer = 0 AND aTechnologienummer = '" + DbTools.EscapeFullText(TechnologieNummer) + "'"))
			{
				if (ddr.Read())
					return ddr.GetDateTime("dateVeraendertAm");
				return DateTime.MinValue;
			}
		}

		public bool CheckTechaufKBS()
		{
			// Searches depth-first through the positions, reading each position's materials fresh
			// from the database and recursing into embedded technologies. It stops at the first
			// material marked as customer supplied.
			foreach (TechnologiePosition tp in this.Positioncollection)
			{
				TechPosMaterialCollection mptpc = new TechPosMaterialCollection(tp);
				foreach (MaterialPosition mp in mptpc)
				{
					if (mp.IsKundenbeistellung)
					{
						return true;
					}
				}
				if (tp.BaugruppenCollection.Count > 0)
				{
					foreach (BaugruppenPosition bgp in tp.BaugruppenCollection)
					{
						if (bgp.Technologie.CheckTechaufKBS())
						{
							return true;
						}
					}
				}
			}
			return false;
		}
		
		public static bool CacheDataFromDB_StammtechnologieID
		{
			get { return ht_cacheStammtechnologieID != null; }
			// Switching on creates an empty table only if none exists, so repeated on-switches
			// keep the entries; switching off discards everything.
			set {
				if ((!value) && (ht_cacheStammtechnologieID != null))
					ht_cacheStammtechnologieID = null;
				else if (value && (ht_cacheStammtechnologieID == null))
					ht_cacheStammtechnologieID = new Hashtable();
			}
		}
		
		/// <summary>
		/// Verwendet die Benutzerverwaltung.User.Current Datenbankverbindung, um die Stammtechnologie-ID zu ermitteln, und zwischenzuspeichern.
		/// </summary>
		/// <param name="technologieID"></param>
		/// <returns>die Stammtechnologie-ID</returns>
		public static int StammtechnologieID_DBCached(int technologieID)
		{
			// Answers from the cache when it is on. A master matches itself in the self-join and
			// returns its own ID. A miss returns 0, and that 0 is cached as well, so it is not
			// queried again while caching stays on.
			if (ht_cacheStammtechnologieID != null && ht_cacheStammtechnologieID.ContainsKey(technologieID))
				return (int)ht_cacheStammtechnologieID[technologieID];
			string query = @"SELECT s.technologieID FROM technologie s JOIN technologie t WHERE s.aTechnologienummer = t.aTechnologienummer AND s.kopienummer = 0 AND t.technologieID = " + technologieID;
			int ret = 0;
			using (IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query))
				if (dr.Read())
					ret = dr.GetInt32("technologieID");
			if (ht_cacheStammtechnologieID != null && !ht_cacheStammtechnologieID.ContainsKey(technologieID))
				ht_cacheStammtechnologieID.Add(technologieID, ret);
			return ret;
		}

		/// <summary>
		/// Erzeugt und gibt einen DataRowLocker für dieses Objekt zurück.
		/// Die Methode wird beim Erstellen des RowLockers und
		/// vom RowLocker aufgerufen, sobald bei der bestehenden
		/// Instanz ein Überschreiben der Daten registriert wird.
		/// </summary>
		/// <returns>Betroffener DataRowLocker als Instanz erstellt.</returns>
		public DataRowLocker CreateDataRowLocker()
		{
			// Binds the locker to the current technologieid, which is why InitBase creates it only
			// after the insert.
			return new DataRowLocker(Benutzerverwaltung.User.Current, "technologie", "TECHNOLOGIEID", this.technologieid);
		}	

	
		/// <summary>
		/// Schaltet die Bearbeitung frei.
		/// </summary>
		/// <returns>Bearbeitung erlaubt?</returns>
		public bool QueryEditmode()
		{
			try
			{
				// Locks the row, and for a master also the base article; the results are combined
				// with OR. A lock held by someone else becomes a message naming that user. Any
				// other ApplicationException releases the row lock before it is rethrown.
				bool retval = RowLocker.QueryEditmode();
				if (kopienummer == 0 && BasisArtikel != null)
					retval |= BasisArtikel.QueryEditmode();
				return retval;
			}
			catch (EditmodeFailedException ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Die Technologie '{0}' kann nicht bearbeitet werden da sie bereits von {1} bearbeitet wird.", new object[] { technologienummer + " - " + bezeichnung, ex.User.VollName }));
			}
			catch (ApplicationException)
			{
				RowLocker.LeaveEditmode();
				throw;
			}
		}

		public string[] BaugruppenInEditMode(bool checkSelf, params int[] techPosIDs)
		{
			ArrayList ret = new ArrayList();
			// Probes locks without keeping them: each technology is locked and released at once,
			// and every failure adds a message with its path from GetPfad.
			if (checkSelf)
			{
				try 
				{
					RowLocker.QueryEditmode();
				} 
				catch (WindowsControlLibrary.EditmodeFailedException ex)
				{
					string path = "";
					GetPfad(ID, ref path);
					ret.Add(Sprachtools.Translate("Technologie '{0}': ({1}) wird bereits von {2} bearbeitet.", new object[] { technologienummer + " - " + bezeichnung, path, ex.User.VollName }));
				}
				RowLocker.LeaveEditmode();
			}
			foreach (TechnologiePosition tpos in this.Positioncollection)
			{
				// An empty ID list checks the embedded technologies of every position; otherwise
				// only the listed positions are checked.
				if (techPosIDs.Length > 0)
				{
					bool isincldpos = false;
					foreach (int posbgtech in techPosIDs)
					{
						if (posbgtech == tpos.ID)
						{
							isincldpos = true;
							break;
						}
					}
					if (!isincldpos)
						continue;
				}
				foreach (BaugruppenPosition bgpos in tpos.BaugruppenCollection)
				{
					Technologie tech = bgpos.Technologie;
					try
					{
						tech.RowLocker.QueryEditmode();
					}
					catch (WindowsControlLibrary.EditmodeFailedException ex)
					{
						string path = "";
						GetPfad(tech.ID, ref path);
						ret.Add(Sprachtools.Translate("Technologie '{0}': ({1}) wird bereits von {2} bearbeitet.", new object[] { tech.technologienummer + " - " + tech.bezeichnung, path, ex.User.VollName }));
					}
					tech.RowLocker.LeaveEditmode();
				}
			}
			return (string[])ret.ToArray(typeof(string));
		}
		/// <summary>
		/// Gibt an, ob dieser Datensatz zur Bearbeitung gesperrt wurde.
		/// </summary>
		public bool Editiermodus
		{
			get
			{
				// New objects count as editable without a lock. Without a locker, the result is
				// false and no locker is created.
				if (this.IsNew)
					return true;				
				if (rowLocker == null)
					return false;
				return RowLocker.Editiermodus;
			}
		}
		/// <summary>
		/// Sperrung des Datensatzes aufheben.
		/// ACHTUNG: Änderungen gehen verloren, wenn SAVE nicht aufgerufen wird.
		/// Es gibt dazu auch Methode REJECT.
		/// </summary>
		public void LeaveEditmode()
		{
			LeaveEditmode(true);
		}
		/// <summary>
		/// Sperrung des Datensatzes aufheben.
		/// ACHTUNG: Änderungen gehen verloren, wenn SAVE nicht aufgerufen wird.
		/// Es gibt dazu auch Methode REJECT.
		/// </summary>
		public void LeaveEditmode(bool basisartikelLeaveEditmode)
		{
			// Releases the row lock only when a locker exists. The base article lock is released
			// when asked for and an article is present.
			if (rowLocker != null)
				RowLocker.LeaveEditmode();
			if (basisartikelLeaveEditmode && BasisArtikel != null)
				BasisArtikel.LeaveEditmode();
		}

		public string Nummer
		{
			get
			{
				return technologienummer;
			}
			// Unlike TechnologieNummer, this setter checks no length and does not set modified.
			set
			{
				technologienummer = value;
			}
		}

		/// <summary>
		/// Funktion zum Synchronisieren der Technologiepositionen
		/// </summary>
		public void KomplettSynchronisation(int[] techPosIDs)
		{
			// Runs every selected position inside one transaction. For each one it deletes the
			// material and Baugruppen positions and the Eigenleistung entries, checks that a
			// master work step with this number exists (skipping the position with a message if
			// not), replaces the step with a fresh copy of the master and rebuilds the positions
			// from it. Errors roll back, close the progress bar, show a message and return without
			// throwing.
			Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

			bool updated = false;
			int posnum = 0;
			bool updateReady = false;
			
			try
			{
				#region Arbeitsgang löschen
				foreach (TechnologiePosition tp in Positioncollection)
				{
					bool toSync = false;
					foreach (int synthechpos in techPosIDs)
						if (synthechpos == tp.ID)
						{
							toSync = true;
							break;
						}
					if (!toSync)
						continue;
					posnum++;
					// posnum counts matching positions only. With techPosIDs {5, 9}, the second
					// match sets updateReady, which is then passed as the reload argument.
					if (posnum == techPosIDs.Length)
						updateReady = true;
					// alten Arbeitsgang löschen
					// The Eigenleistung Materialien die nicht mehr benötigt werden löschen
					for (int i = tp.MaterialCollection.Count - 1; i >= 0; --i)
					{
						tp.MaterialCollection.Remove(tp.MaterialCollection[i], true);
					}
	
					// The Eigenleistung Baugruppen die nicht mehr benötigt werden löschen
					for (int i = tp.BaugruppenCollection.Count - 1; i >= 0; --i)
					{
						tp.BaugruppenCollection.Remove(tp.BaugruppenCollection[i], true);
					}

					for (int i = tp.Arbeitsgang.Eigenleistung.Materialien.Count - 1; i >= 0; --i)
					{
						 EigenleistungMaterial em = (EigenleistungMaterial)tp.Arbeitsgang.Eigenleistung.Materialien[i];
						tp.Arbeitsgang.Eigenleistung.RemoveEigenleistungMaterial(em);
						em.Delete();
					}
							
					for (int i= tp.Arbeitsgang.Eigenleistung.Baugruppen.Count - 1; i >= 0; --i)
					{
						EigenleistungBaugruppe eb = (EigenleistungBaugruppe)tp.Arbeitsgang.Eigenleistung.Baugruppen[i];
						tp.Arbeitsgang.Eigenleistung.RemoveEigenleistungBaugruppe(eb);
						eb.Delete();
					}
					#endregion

					#region Auf Synchronisation Prüfen
					// Den AgNummer dieses AG's zwischenspeichern
					Arbeitsgang aktAG = tp.Arbeitsgang;
					// Prüfen auf Syncronisation
					System.Text.StringBuilder sbSQL = new System.Text.StringBuilder();
					sbSQL.Append("SELECT aghash ");
					sbSQL.Append("FROM arbeitsgang ");
					sbSQL.Append("WHERE kopienummer = 0 ");
					sbSQL.Append("AND aarbeitsgangnummer = '" + DbTools.Escape(aktAG.Nummer) + "'");
					// gettext returns null when no master work step (copy number 0) has this
					// number.
					string gelesener = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(sbSQL.ToString(), new Parameter[]{});
					if (gelesener == null)
					{
						MessageBox.Show(Sprachtools.Translate("Zur Technologieposition {0} konnte der zugehörige Stammarbeitsgang nicht gefunden werden! Somit besteht keine Möglichkeit eine Synchronisation durchzuführen!", new object[]{tp.PositionsNummer}),Sprachtools.Translate("Achtung!"),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
						continue;
					}
					#endregion
					
					#region Synchronisieren
					TechPosKomplettSynchronisieren(tp, updateReady);
#region Neue EigenleistungMaterial Datensätze anlegen
					// Creates and writes one material position per Eigenleistung material of the
					// new work step.
					for (int i = 0; i < tp.Arbeitsgang.Eigenleistung.Materialien.Count; ++i)
					{
						EigenleistungMaterial em = (EigenleistungMaterial)tp.Arbeitsgang.Eigenleistung.Materialien[i];
						MaterialPosition mp = new MaterialPosition(tp, em);
						mp.Update();
					}
#endregion	
#region Neue EigenleistungBaugruppen Datensätze anlegen

					for (int i = tp.Arbeitsgang.Eigenleistung.Baugruppen.Count - 1; i >= 0; --i)
					{
						EigenleistungBaugruppe eb =  (EigenleistungBaugruppe)tp.Arbeitsgang.Eigenleistung.Baugruppen[i];
						BaugruppenPosition pos = new BaugruppenPosition(tp, eb);
					}
					// Writes the Baugruppen positions built in the loop above for this position.
					tp.BaugruppenCollection.Update(tp.ID, false);
#endregion
					#endregion
					updated = true;
				}
				// Drops the cached positions so the next access reads the synchronised state.
				Positioncollection = null;
			}
			catch (Exception ex)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				WindowsControlLibrary.ProgressDialogAsync.DisposeProgressbar();
				MessageBox.Show(Sprachtools.Translate("Es ist ein Fehler bei der Synchronisation aufgetreten!\r\n{0}", new object[]{ex.Message}), Sprachtools.Translate("Fehler!"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();

			// A history entry is written only when at least one position was synchronised.
			if (updated)
			{
				WindowsControlLibrary.Logging.History.SaveLogInfo(Sprachtools.Translate("Synchronisation der Ressourcen wurde ausgeführt."), this, WindowsControlLibrary.Logging.HistoryTables.Technologie);
			}
		}

		private void TechPosKomplettSynchronisieren(TechnologiePosition tp, bool reload)
		{	// Technologieposition synchronisieren
			// The old work step ID is kept so it can be deleted once the position points to its
			// replacement.
			int alterArbeitsgangID = tp.KomponentID; // KomponentID ist ArbeitsgangID
			// Loads the master work step by number and makes an order copy of it, which becomes
			// the position's new work step.
			Arbeitsgang a = new Arbeitsgang(tp.Arbeitsgang.Nummer).CopyForAuftrag();
			tp.KomponentID = a.ID;
			tp.Arbeitsgang = a;
			tp.CanEigenleistung = a.CanEigen;
			tp.CanFremdleistung = a.CanFremd;
			// Wenn wir die Fremdleistungsposition überhaupt noch nicht gesehen haben, dann lieber jetzt einmal neu
			// anlegen, bevor das Programm abstürzt, wenn diese jetzt benötigt wird.
			if (tp.CanFremdleistung && tp.FLTechPos == null)
			{
				tp.FLTechPos = new FremdleistungTechPos(this);
				if (tp.Arbeitsgang.FremdleistungArtikel != null)
				{
					tp.FLTechPos.ArtikelNummer = tp.Arbeitsgang.FremdleistungArtikel.Artikelnummer;
					tp.FLTechPos.ArtikelBezeichnung = tp.Arbeitsgang.FremdleistungArtikel.Bezeichnung;
				}
			}
			// The TechPos Arbeitsgang berücksichtigen
			Positioncollection.UpdateSinglePosition(tp, reload);
			
			// Der alte Arbeitsgang ist alleine auf die Technologie bezogen (bei Arbeitsgängen von Auftragstechnologien)
			// und wird deshalb im nachhinein gelöscht.
			new Arbeitsgang(alterArbeitsgangID).Delete();
		}

		public string Überführen()
		{
			string ueberfuehren = "";
			
			// When the extended-feature check for feature 2 passes, the text follows the
			// technology's and each position's transfer bits; otherwise it holds only the work
			// step names. Example: only TechKurzText set, with no position bits, gives
			// "Kurztext:\n…\nPositionen:\n".
			if(CallaTia.Lizenzen.CheckExtendedFeature(2))
			{
				if ((this.überführungsFlag & (int)PPS.Planung.Technologien.Druckoptionen.TechÜberführungsOptionen.TechKurzText) != 0)
				{
					ueberfuehren += "Kurztext:\n" + Converter.ConvertRtfToText(beschreibung) + "\n";
				}			
				if ((this.überführungsFlag & (int)PPS.Planung.Technologien.Druckoptionen.TechÜberführungsOptionen.TechLangText) != 0)
				{
					ueberfuehren += "Langtext:\n" + Converter.ConvertRtfToText(LangBeschreibung[Benutzerverwaltung.User.Current.Mandant.SprachID]) + "\n";
				}
				
				ueberfuehren += "Positionen:\n";
				foreach (TechnologiePosition technologiePosition in this.Positioncollection)
				{
					if ((technologiePosition.Überführungsflag & (int)PPS.Planung.Technologien.Druckoptionen.TechPosÜberführungsOptionen.TechPosBez) != 0)
					{
						ueberfuehren += technologiePosition.Arbeitsgang.Bezeichnung + "\n";
					}
					if ((technologiePosition.Überführungsflag & (int)PPS.Planung.Technologien.Druckoptionen.TechPosÜberführungsOptionen.TechPosKurzText) != 0)
					{
						ueberfuehren += "Kurztext:\n" + Converter.ConvertToTextIfNot(technologiePosition.Bemerkung) + "\n";
					}
					if ((technologiePosition.Überführungsflag & (int)PPS.Planung.Technologien.Druckoptionen.TechPosÜberführungsOptionen.TechPosLangText) != 0)
					{
						ueberfuehren += "Langtext:\n" + Converter.ConvertRtfToText(technologiePosition.Langtext) + "\n";
					}
					if ((technologiePosition.Überführungsflag & (int)PPS.Planung.Technologien.Druckoptionen.TechPosÜberführungsOptionen.MatPosition) != 0)
					{
						ueberfuehren += "Materialien:\n";
						foreach (MaterialPosition mp in technologiePosition.MaterialCollection)
						{
							ueberfuehren += mp.Bezeichnung + "\n";

							// Material short texts appear only when the material bit above is also
							// set.
							if ((technologiePosition.Überführungsflag & (int)PPS.Planung.Technologien.Druckoptionen.TechPosÜberführungsOptionen.MatPositionKurzText) != 0)
							{
								ueberfuehren += " Kurztext:\n" + mp.Bemerkung + "\n";
							}
						}
					}
				}
			}
			else
			{
				foreach (TechnologiePosition technologiePosition in this.Positioncollection)
				{
					ueberfuehren += technologiePosition.Arbeitsgang.Bezeichnung + "\n";
				}
			}

			return ueberfuehren;
		}

		public string AGNamen()
		{
			// Newline-terminated work step names in position order, or an empty string when there
			// are no positions.
			string rueckgabe = "";
			foreach(TechnologiePosition ftp in this.Positioncollection)
			{
				rueckgabe = rueckgabe + ftp.Arbeitsgang.Bezeichnung + "\n";
			}
			return rueckgabe;
		}


		#region Deklaration von ILockableDatensatz

		public bool IsNew
		{
			get{return this.isNew;}
			set{ this.isNew = value;}
		}

		public bool Modified
		{
			get{return this.modified;}
		}

		public void SetModified()
		{
			this.modified = true;
		}

		public void SetModifiedFalse()
		{
			this.modified = false;
		}

		public void Reject()
		{
			// A new object's row already exists from construction, so Reject deletes it. For saved
			// objects only the locks, modified and the responsibility cache are reset; edited
			// field values stay in memory.
			if (this.IsDeleted)
				throw new InvalidOperationException(Sprachtools.Translate("Ein bereits gelöschter Datensatz kann nicht wieder hergestellt werden."));

			if (this.isNew)
			{
				this.Delete();
				this.rowLocker = null;
				return;
			}
			LeaveEditmode();
			this.modified = false;
			this.verantwortBereiche = null;
		}

		public int[] DeleteFromFertigungsauftrag()
		{
			ArrayList retarr = new System.Collections.ArrayList();
			// Collects the IDs of links that embed this technology. It deletes itself only when it
			// is embedded nowhere, and otherwise leaves the links to the caller.
			using (IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT techposmatzuordnungid FROM techposmatzuordnung WHERE technologieid = " + ID))
			{
				bool delable = false;
				while (dr.Read())
				{
					retarr.Add(dr.GetInt32("techposmatzuordnungid"));
					delable = true;
				}
				if (!delable)
					Delete();
			}
			return (int[])retarr.ToArray(typeof(int));
		}

		public static void DeleteFromTechnologiebaum(ArrayList ids)
		{
			if (ids == null || ids.Count == 0)
				return;
			// Builds a comma list, e.g. ids 4 and 7 give "4,7". Only copies (KopieNummer > 0) from
			// the list that no production order uses are deleted.
			string idstr = ids[0].ToString();
			for (int i = 1; i < ids.Count; ++i)
				idstr += "," + ids[i];
			using (IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT t.technologieid FROM technologie t LEFT JOIN techposition p ON p.technologieid = t.technologieid WHERE t.technologieid IN (" + idstr + ") AND t.KopieNummer > 0 AND t.technologieid NOT IN (SELECT technologieid FROM fertigungsauftrag WHERE technologieid IN (" + idstr + "))"))
				while (dr.Read())
				{
					Technologie t = new Technologie(dr.GetInt32("technologieid"));
					t.Delete();
				}
		}

		public void Delete()
		{
			try
			{
				// A master with at least one copy is refused, since GetNextKopieNummer then
				// returns more than 1.
				if (this.GetNextKopieNummer() > 1 && kopienummer==0)
				{
					throw new System.ApplicationException(Sprachtools.Translate("Die Technologie kann nicht gelöscht werden da sie noch als Baugruppe oder in einem Fertigungsauftrag verwendet wird!"));
				}
				System.Collections.ArrayList ArrNeeded = new System.Collections.ArrayList();
				System.Collections.ArrayList other = new System.Collections.ArrayList();
				// Before the transaction starts, it collects the work step IDs of all positions
				// and the embedded technologies that no production order uses.
				foreach (TechnologiePosition tp in this.Positioncollection)
				{
					ArrNeeded.Add(tp.KomponentID);
					foreach (BaugruppenPosition bgp in tp.BaugruppenCollection)
					{
						IList ilist = Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn("SELECT COUNT(t.technologieid) FROM technologie t JOIN fertigungsauftrag f ON f.technologieid = t.technologieid WHERE t.technologieid = " + bgp.Technologie.ID);
						if (Int32.Parse((string)ilist[0]) == 0)
						{
							other.Add(bgp.Technologie);
						}
					}
				}
				Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
				if (kopienummer == 0 && updateBasisartikel)
					DeleteBasisArtikel();
				// Inside the transaction it deletes the base article (masters with
				// updateBasisartikel only), then the row, then the work steps in batches of 200
				// IDs. For example, 450 IDs give statements covering indexes 0–199, 200–399 and
				// 400–449. Embedded technologies are then deleted recursively, followed by the
				// text records.
				Benutzerverwaltung.User.Current.Datenbankverbindung.DeleteRow("technologie", "TECHNOLOGIEID=" + technologieid);
				if (ArrNeeded.Count > 0)
				{
					string sqlString;
					int pointer = 200;
					int zaehler = 0;
					do
					{
						sqlString = "DELETE FROM arbeitsgang WHERE arbeitsgangid IN (" + ArrNeeded[zaehler];
						for (int i = zaehler + 1; i <= ArrNeeded.Count - 1 && i <= zaehler + pointer - 1; i++)
						{
							sqlString = sqlString + "," + ArrNeeded[i].ToString();
						}
						Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(sqlString + ")", new WindowsControlLibrary.Parameter[]{});
						zaehler = zaehler + pointer;
					} while (zaehler < ArrNeeded.Count);
					foreach (Technologie t in other)
						t.Delete();
				}
				if(this.langBeschr != null)
					langBeschr.Delete();
				if(this.kurzBeschr != null)
					kurzBeschr.Delete();
				Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
				isNew = false;
				isDeleted = true;
				modified = false;
			}
			catch(FenvitoConstraintException)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				throw new System.ApplicationException(Sprachtools.Translate("Die Technologie kann nicht gelöscht werden da sie noch verwendet wird!"));
			}
			catch(Exception ex)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}

		private void DeleteBasisArtikel()
		{	//die Methode Delete löscht auch den Basisartikel
			// Takes the article lock only if it was not already held, and turns off the article's
			// UpdateTechnologie before deleting it. On failure a lock taken here is released again
			// and the error is rethrown.
			if (BasisArtikel != null)
			{
				bool activeEdit = this.ba.Editiermodus;
				if (!activeEdit)
					this.ba.QueryEditmode();
				try
				{
					this.BasisArtikel.QueryEditmode();
					ba.UpdateTechnologie = false;
					this.BasisArtikel.Delete();
				}
				catch (Exception)
				{
					if (!activeEdit)
						this.ba.LeaveEditmode();
					throw;
				}
			}
		}

		//wird aufgerufen wenn sich die Positionsnummer der TechnologiePosition ändert.
		//die versch. Positionen werden neu sortiert
		private void PositionNummerGeändert(object sender, TechnologiePosition pos)
		{
			// null is ignored; otherwise the single position is reloaded into its new place.
			if(pos != null)
				Positioncollection.UpdateSinglePosition(pos, true);
		}

		public void SaveKurztext()
		{
			// Takes the current language's short text into beschreibung.
			if (KurzBeschreibung != null)
				foreach (SprachText text in kurzBeschr.Texte)
				{
					if (text.SprachID == Benutzerverwaltung.User.Current.Mandant.SprachID)
					{
						beschreibung = text.Rtf;
						break;
					}
				}

			// Narrow update without a transaction or edit mode check: it writes only number, name,
			// kurztextid and a version raised by one, e.g. 4 becomes 5.
			System.Collections.ArrayList sqlUpdateParams = new System.Collections.ArrayList();
			sqlUpdateParams.Add(new Parameter("ATECHNOLOGIENUMMER", technologienummer));
			sqlUpdateParams.Add(new Parameter("ABEZEICHNUNG", bezeichnung));
			sqlUpdateParams.Add(new Parameter("Version", ++version));
			sqlUpdateParams.Add(new Parameter("kurztextid", kurztextID));
			
			WindowsControlLibrary.Parameter[] paramSQLUpate =(WindowsControlLibrary.Parameter[])(sqlUpdateParams.ToArray(typeof(WindowsControlLibrary.Parameter)));
			Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("technologie", "TECHNOLOGIEID = " + technologieid, paramSQLUpate);
		}

		public void Save()
		{
			// The default message depends on whether the object is new.
			Save(null, false);
		}

		/// <summary>
		/// Speichert nur das UeberführungsFlag für diese Technologie
		/// </summary>
		public void SaveÜberführungsFlag()
		{
			// Writes only the transfer flag, and only for saved rows that are not deleted.
			if(!this.isNew && !this.isDeleted)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE technologie SET xUeberfuehrungsFlag="+this.überführungsFlag+" WHERE technologieid="+this.ID);
			}
		}

		public void Save(string message, bool schnellSpeichern)
		{
			if (message == null || message.Equals(""))
			{
				if (IsNew) 
					message = "Technologie angelegt";
				else 
					message = "Technologie geändert";
			}
			// Checks run in order: not deleted, in edit mode, lot size set, and lot size greater
			// than 0.
			if (this.IsDeleted) 
				throw new ApplicationException(Sprachtools.Translate("Schwerer Fehler: Diese Technologie wurde bereits gelöscht. Diese Aktion ist demzufolge nicht möglich"));
			if (!Editiermodus)
				throw new InvalidOperationException(Sprachtools.Translate("Sie können die Technologie nicht speichern da sie sich nicht im Editiermodus befinden."));
			if (losgröße == null)
				throw new ApplicationException(Sprachtools.Translate("Sie müssen eine Losgröße festlegen bevor sie die Technologie speichern können."));
			if (losgröße.Wert <= 0)
				throw new ApplicationException(Sprachtools.Translate("Die Losgröße muss größer als '0' sein!"));

			try
			{				
				Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
				string messageSaveLogInfo = message + "\n\n" + this.SystemHistoryString;
				System.DateTime aktDatum = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
				
				{
					// The long text is saved first so that its ID can be written below. The
					// current language's short text replaces beschreibung.
					if (langBeschr != null)
						langBeschr.Save();
					if (KurzBeschreibung != null)
						foreach (SprachText text in kurzBeschr.Texte)
						{
							if (text.SprachID == Benutzerverwaltung.User.Current.Mandant.SprachID)
							{
								beschreibung = text.Rtf;
								break;
							}
						}
					
					System.Collections.Generic.List<Parameter> sqlInsertParams = new System.Collections.Generic.List<Parameter>(20);
					sqlInsertParams.Add(new Parameter("ATECHNOLOGIENUMMER", technologienummer));
					sqlInsertParams.Add(new Parameter("ASUCHBEGRIFF", suchbegriff));
					sqlInsertParams.Add(new Parameter("ABESCHREIBUNG", beschreibung));
					sqlInsertParams.Add(new Parameter("ABEZEICHNUNG", bezeichnung));
					sqlInsertParams.Add(new Parameter("FPLOSGROESSE", losgröße));
					sqlInsertParams.Add(new Parameter("fpLosgroesseWE", losgröße.AktEinheit));
					// version is raised in memory before the write. The change date comes from the
					// database clock and is copied into geändertAm only after the commit.
					sqlInsertParams.Add(new Parameter("Version", ++version));
					sqlInsertParams.Add(new Parameter("dateGueltigAb", gültigVon));
					sqlInsertParams.Add(new Parameter("dateGueltigBis", gültigBis));
					sqlInsertParams.Add(new Parameter("eStatus", Status.ID));
					sqlInsertParams.Add(new Parameter("bMengeTeilbar", mengeTeilbar));
					sqlInsertParams.Add(new Parameter("bearbeiter", bearbeiter.ID));
					sqlInsertParams.Add(new Parameter("kurztextid", kurztextID));
					sqlInsertParams.Add(new Parameter("kopienummer", kopienummer));
					sqlInsertParams.Add(new Parameter("xDruckOption", this.Druckoptionen));
					sqlInsertParams.Add(new Parameter("dateAngelegtAm", angelegtAm));
					sqlInsertParams.Add(new Parameter("dateVeraendertAm", aktDatum));
					sqlInsertParams.Add(new Parameter("bArchiv", this.bArchiv ? "1" : "0"));
					sqlInsertParams.Add(new Parameter("xUeberfuehrungsFlag", this.überführungsFlag));
					sqlInsertParams.Add(new Parameter("eAusschussStrategie", ausschuss_strategie.ID));
					if (langBeschr != null)
						sqlInsertParams.Add(new Parameter("langTextID", langBeschr.ID));
				
					WindowsControlLibrary.Parameter[] paramSQL = sqlInsertParams.ToArray();
					
					Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("technologie", "TECHNOLOGIEID = " + technologieid, paramSQL);
					// Pushes a copy's status to its master row when the flag is on.
					if (statusVonStammtechnologieÜbernehmen)
						SaveStatus();
					if (!schnellSpeichern)
					{
						// Skipped by quick saves. A master without a base article gets one; a
						// master with a non-empty number has its article aligned. Responsibility
						// areas are written for masters only.
						if ((this.createBasisArtikel || this.updateBasisartikel))
						{
							if (kopienummer == 0 && this.BasisArtikel == null)
							{
								this.ba = Produktionsartikel.BasisArtikelAnlegen(this);
							}
							else if (kopienummer == 0 && this.TechnologieNummer != "")
							{
								Produktionsartikel.BasisArtikelMitTechAbgleichen(this.BasisArtikel, this);
							}
						}
						if (kopienummer == 0)
							this.VerantwortBereiche.UpdateDB(this.ID);
					}
					if(!IsNew)
					{
						RowLocker.Modify();
					}
					Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
					// After the commit the object counts as saved and clean, and the history
					// snapshot restarts from the stored values.
					isNew = false;
					modified = false;
					
					InitializeFilledPropertyHistory();
					geändertAm = aktDatum;
				}
			}
			catch(WindowsControlLibrary.FenvitoDuplicateEntryException)
			{
				// A duplicate key is reported with the technology number; other errors are wrapped
				// with their message.
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				throw new System.ApplicationException(Sprachtools.Translate("Es existiert bereits eine Technologie bzw. ein Warenartikel mit der Nummer '{0}'.", new object[]{this.Nummer}));
			}
			catch(Exception ex)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				throw new System.ApplicationException(Sprachtools.Translate("Datensatz konnte nicht gespeichert werden ({0})", new object[]{ex.Message}));
			}
		}

		private void SaveStatus()
		{
			// Only a copy with the flag set whose status differs from the master's updates the
			// master row and logs the change under the master's ID.
			if (!statusVonStammtechnologieÜbernehmen) 
				return;
			if (kopienummer == 0)
				return;
			string query = @"SELECT t2.eStatus, t2.technologieID FROM technologie t JOIN technologie t2 ON t2.aTechnologienummer = t.aTechnologienummer AND t2.kopienummer = 0 WHERE t.technologieID = " + technologieid;
			using (IDataReaderEx dr = 
			       Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query))
			{
				if (dr.Read())
				{
					int fromStatus = dr.GetInt32("eStatus");
					int stammtechid = dr.GetInt32("technologieID");
					if (fromStatus == Status.ID)
						return;
					PPS.Enumerations.TechnologieStatus fromStatusObj = PPS.Enumerations.TechnologieStatus.GetByID(fromStatus);
					Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE technologie SET eStatus = " + Status.ID + " WHERE technologieID = " + stammtechid);
					WindowsControlLibrary.Logging.History.SaveLogInfo(Sprachtools.Translate("Technologiestatus von \"{0}\" in \"{1}\" geändert", new object[] {fromStatusObj.Bezeichnung, Status.Bezeichnung}), stammtechid, WindowsControlLibrary.Logging.HistoryTables.Technologie);
				}
			}
		}

		#endregion

		public void SaveArchiviertFlag()
		{
			// Writes only when the flag changed since the last call. The snapshot starts as false,
			// so the first call after loading an archived technology writes 1 again. Unsaved rows
			// are not written, but the snapshot is still updated.
			if (bArchiv != bArchivVorSpeichern)
			{	//zunächst das ArchiviertFlag an sich speichern
				if (!isNew && ID > 0 )
				{
					
					Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE technologie SET bArchiv = " +(bArchiv ? "1" : "0")+ " WHERE technologieID = " + ID);
				}
			}
			bArchivVorSpeichern = bArchiv;
		}

		public bool GehörtZuFertigungsauftrag() 
		{
			// Returns the in-memory flag; Load never reads it from the database.
			return bGehörtZuFa;
		}

		public void SaveGehörtZuFertigungsauftrag(bool gehörtZuFertigungsauftrag)
		{
			// Ignored for ID 0 and unchanged values. The own row is written only when not new,
			// while the flag is still set and passed down recursively to every embedded
			// technology.
			if (ID == 0)
				return;
			if(this.bGehörtZuFa == gehörtZuFertigungsauftrag)
			{
				return;
			}
			if (!isNew && ID > 0 )
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE technologie SET bGehoertZuFA = " +(gehörtZuFertigungsauftrag ? "1" : "0")+ " WHERE technologieID = " + ID);
			}
			bGehörtZuFa = gehörtZuFertigungsauftrag;
			foreach (TechnologiePosition tp in this.Positioncollection)
			{
				foreach (BaugruppenPosition bgp in tp.BaugruppenCollection)
				{
					bgp.Technologie.SaveGehörtZuFertigungsauftrag(this.bGehörtZuFa);
				}
			}
		}

		public MehrsprachenText LangBeschreibung
		{
			get
			{
				// Loaded on first read when an ID is known, so the result may be null.
				if (langBeschr == null && langtextID != 0) 
					langBeschr = new MehrsprachenText(Benutzerverwaltung.User.Current, langtextID);
				return langBeschr;
			}
			set
			{
				// A replaced or removed text is deleted after the column has been set to NULL. An
				// unsaved new text is saved to get its ID, and the column receives that ID, or
				// NULL for none.
				if (LangBeschreibung != null)
				{
					if ((value != null && value.ID != this.langBeschr.ID) || value == null)
					{
						Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE technologie SET langtextID = NULL WHERE technologieid = " + this.ID);
						this.langBeschr.Delete();
					}
				}
				this.langBeschr = value;
				if (langBeschr == null)
				{
					langtextID = 0;
				}
				else
				{
					if (langBeschr.ID == 0) langBeschr.Save();
					langtextID = langBeschr.ID;
				}
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE technologie SET langtextID = " + ((langtextID == 0)?"NULL":("" + langtextID)) + " WHERE technologieid = " + this.ID);
			}
		}

		public MehrsprachenText KurzBeschreibung
		{
			get
			{
				// With no short text ID, each read builds a new text from beschreibung, converting
				// it to RTF if needed, adds the current language when missing, saves it and writes
				// kurztextid. So the first read has database effects, and later reads use the
				// cached object.
				if (kurzBeschr == null && kurztextID != 0) 
					kurzBeschr = new MehrsprachenText(Benutzerverwaltung.User.Current, kurztextID);
				else if (kurztextID == 0)
				{
					this.kurzBeschr = new MehrsprachenText(Benutzerverwaltung.User.Current);
					bool vorhanden = false;
					foreach(WindowsControlLibrary.SprachText text in kurzBeschr.Texte)
					{
						if(text.SprachID == Benutzerverwaltung.User.Current.Mandant.SprachID)
						{
							vorhanden = true;
							break;
						}
					}
					if(!vorhanden)
					{
						new SprachText(kurzBeschr, Benutzerverwaltung.User.Current.Mandant.SprachID);
					}
					if(!this.beschreibung.StartsWith("{\\rtf"))
					{
						this.beschreibung = Converter.ConvertTextToRtf(this.beschreibung);
					}
					kurzBeschr[Benutzerverwaltung.User.Current.Mandant.SprachID] = this.beschreibung;
					kurzBeschr.Save();
					this.kurztextID = kurzBeschr.ID;
					Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE technologie SET kurztextid = " +kurztextID + " WHERE technologieid = " + this.ID);
				}
				return kurzBeschr;
			}
			set
			{
				// A replaced or removed text is deleted; the column then receives the new ID, or 0
				// when there is none.
				if (KurzBeschreibung != null) {
					if ((value != null && value.ID != this.kurzBeschr.ID) || value == null)
						this.kurzBeschr.Delete();
				}
				this.kurzBeschr = value;
				kurztextID = (kurzBeschr == null) ? 0 : kurzBeschr.ID;
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE technologie SET kurztextid = " + kurztextID + " WHERE technologieid = " + this.ID);
			}
		}

		public int ID
		{
			get { return technologieid; }
		}
		
		// die veraltete Kalkulation der Zuschlagsgrundlagen
		public void GetZuschlagsgrundlagenSEK(PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.KalkulationK kalkulation)
		{
			// Only the multi-stage full-cost calculation does any work, through its control class.
			// The other listed types return at once, and unlisted types fall through without
			// effect.
			if (kalkulation == null)
				throw new ApplicationException(Sprachtools.Translate("Das Kalkulationsobjekt ist nicht korrekt instanziert"));
			
			#region Einstufige Kalk als Vollkostenkalkulation
			
			if (kalkulation is EinstufigeZuschlagskalkulationVK)
			{
				// Hier erfolgt kein Datenzugriff oder Sortierung
				return;
			}
			#endregion
			#region Einstufige Kalk als Teilkostenkalkulation
			else if (kalkulation is EinstufigeZuschlagskalkulationTK)
			{
				
				return;
			}
			#endregion	
			#region Mehrstufige Kalk als Vollkostenkalkulation
			else if (kalkulation is MehrstufigeZuschlagskalkulationVK)
			{
				PPS.Planung.Technologien.Kalkulation2.Controlklassen.ControlMehrstufigeZuschlagskalkulationVK ctrl = 
					new PPS.Planung.Technologien.Kalkulation2.Controlklassen.ControlMehrstufigeZuschlagskalkulationVK();
				ctrl.GetZuschlagsgrundlagenSEK((MehrstufigeZuschlagskalkulationVK)kalkulation, this);
				return;
			}
			#endregion
			#region Mehrstufige Kalk als Teilkostenkalkulation
			else if (kalkulation is MehrstufigeZuschlagskalkulationTK)
			{
				return;
			}
			#endregion
			#region Differenzierte Zuschlagskalk als Vollkostenkalkulation
			else if (kalkulation is DifferenzierteZuschlagskalkulationVK)
			{
				return;
			}
			#endregion
			#region Differenzierte Zuschlagskalk als Teilkostenkalkulation
			else if (kalkulation is DifferenzierteZuschlagskalkulationTK)
			{
				return;
			}
			#endregion
			
			#region Maschinenstundensatzrechnung als Vollkostenkalkulation
			else if (kalkulation is MaschinenstundensatzrechnungVK)
			{
				// Hier erfolgt kein Datenzugriff oder Sortierung!
			}
			#endregion
		}
	}
}
