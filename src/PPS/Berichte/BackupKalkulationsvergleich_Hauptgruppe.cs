/*
 * Builds read-only, in-memory copies of a production order and its positions straight from the
 * database, plus plain holders that add up actual and target costs for a report. The
 * LightWeightFertigungsauftrag constructor loads every position of the order in one query and
 * hands each position a back-reference, so positions reach the order's history through it.
 * Vorkalkulation and UnterAufträge load on first access and then cache their result, while a
 * position's WaWiArtikel and Fremdleistung trigger further loads. AGKostenObjekt keeps its
 * cost-center positions sorted by number and merges repeated cost centers into one entry.
 */
using System;
using System.Collections;
namespace PPS.Berichte
{
	/// <summary>
	/// Da die Relationen aus der Belegverwaltung von Auf auf Ab ohne
	/// Historie verwaltet werden, wird hier eine ObjektHierachie zum
	/// bestück aufbau nachgebildet.
	/// </summary>
	/// 
	internal class LightWeightFertigungsauftrag
	{
		// id dient jetzt als Denkstütze um die FAPs 
		// der Nebenfertigungsaufträge richtig einzuordnen
		public int VorkalkulationID=0;
		public PPS.Planung.Technologien.Technologie Technologie;
		/// <summary>
		/// Must be set by the caller before Vorkalkulation can load anything: while this is null
		/// the getter only returns the cached value, which is null until a first load.
		/// </summary>
		public LightWeightFertigungsauftragPosition AGFap;
		public LightWeightFertigungsauftragPosition Hauptposition;
		public System.DateTime Von;
		public System.DateTime Bis;
		public PPS.Planung.Arbeitsgänge.Arbeitsgang AG;
	
		/// <summary>
		/// Set only in the constructor and used as the AuftragID filter and as the root filter for
		/// sub-orders.
		/// </summary>
		int id;
		/// <summary>
		/// Loaded once in the constructor; every position returns this same list through its own
		/// History property.
		/// </summary>
		System.Collections.ArrayList history;
		System.Collections.ArrayList positionen;
		System.Collections.ArrayList unterAufträge;
		public int ID
		{
			get
			{
				return id;
			}
		}
		public System.Collections.ArrayList History
		{
			get
			{
				return history;
			}
		}
		/// <summary>
		/// Returns the list instance filled by the constructor, not a copy, so callers that change
		/// it change this order's positions.
		/// </summary>
		public System.Collections.ArrayList GetAllePositionen()
		{
			return positionen;
		}
		/// <summary>
		/// Cache for the costing; stays null until a load and a calculation succeed or a staffel is
		/// missing.
		/// </summary>
		PPS.Planung.Technologien.Kalkulation.Kalkulation vorkalkulation=null;
		public PPS.Planung.Technologien.Kalkulation.Kalkulation Vorkalkulation
		{
			get
			{
				if (vorkalkulation!=null || AGFap==null)
				{
					return vorkalkulation;
				}
				else if (vorkalkulation == null && VorkalkulationID!=0)
				{
					// If loading fails, the ID is reset to 0, so later calls return null without
					// trying the load again.
					try
					{
						vorkalkulation=
							new PPS.Planung.Technologien.Kalkulation.Kalkulation(VorkalkulationID);
					}
					catch
					{
						vorkalkulation=null;
						VorkalkulationID=0;
						return null;
					}
					// wir versuchen eine Staffel zu finden,
					PPS.Planung.Technologien.Kalkulation.KalkMengenStaffel MStaffel=null;
					// Takes the first staffel whose MengeAb reaches Hauptposition.SollMenge, or
					// the last one if none does: with MengeAb 10, 50 and 100, a SollMenge of 40
					// picks 50 and a SollMenge of 200 picks 100. Hauptposition must be set
					// whenever the collection has entries.
					foreach(PPS.Planung.Technologien.Kalkulation.KalkMengenStaffel mstaffel in 
						vorkalkulation.KalkulationCollection)
					{
						MStaffel=mstaffel;
						if (mstaffel.MengeAb>=Hauptposition.SollMenge){break;}
					}
					// With an empty collection this call returns null, but the loaded object stays
					// cached, so later calls return it through the first branch without a
					// calculation.
					if (MStaffel!=null)
					{
						PPS.Planung.Technologien.Kalkulation2.Kalkulator.KalkulierenOptional(
							MStaffel,vorkalkulation,false,null,null,true);
					}
					else { return null; }
					return vorkalkulation;
				}
				else
				{
					return null;
				}
			}
		}
		/// <summary>
		/// The cost and label fields below start at zero or empty and are only filled by callers.
		/// </summary>
		public decimal Kosten=0;
		public decimal KostenSoll=0;
		public string Kürzel="";
		public string Nummer="";
		public decimal KostenstellenKosten=0;
		public decimal KostenstellenKostenSoll=0;
		public LightWeightFertigungsauftrag(int ID)
		{
			id=ID;
			history=PPS.Fertigungsaufträge.FertigungsauftragHistory.GetHistory(id);
			// Daten laden....
			positionen=new System.Collections.ArrayList();
			// The LEFT JOIN keeps positions that have no Fremdleistung row; their FLID is null,
			// and FremdleistungID only builds a LightWeightFremdleistung for a nonzero ID.
			string query="SELECT fap.*, f.FLID FROM fertigungsauftragsposition fap "+
				"LEFT JOIN Fremdleistung f ON fap.PositionID = f.FAPID "+
				"WHERE fap.AuftragID = "+id.ToString();
			using(WindowsControlLibrary.IDataReaderEx reader=
					  Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query,null))
			{
				while(reader.Read())
				{
					LightWeightFertigungsauftragPosition pos=new
						LightWeightFertigungsauftragPosition(this);
					pos.ID=reader.GetInt32("PositionID");
					pos.Typ=PPS.Planung.Technologien.PositionsTyp.GetByID(reader.GetInt32("eTyp"));
					pos.IstMenge=WindowsControlLibrary.WE.GetWertEinheit(reader,"fpIstMenge");
					pos.SollMenge=WindowsControlLibrary.WE.GetWertEinheit(reader,"fpSollMenge");
					pos.Nacharbeit=WindowsControlLibrary.WE.GetWertEinheit(reader,"fpNacharbeit");
					pos.Mehrarbeit=WindowsControlLibrary.WE.GetWertEinheit(reader,"fpMehrarbeit");
					pos.Ausschuss=WindowsControlLibrary.WE.GetWertEinheit(reader,"fpAusschuss");
					pos.KomponentenID=reader.GetInt32("KomponentenID");
					pos.MengeAGSoll=reader.GetDecimal("fpMengeAGSoll");
					pos.PositionsNummer=reader.GetString("aPositionsNummer");

					// ID für TechnologiepositionsMaterialZuordnung
					pos.TechPosMatZuordnungID=reader.GetInt32("TechPosMatID");
					// Each nonzero ID runs another query here, one per outsourced position.
					pos.FremdleistungID = reader.GetNullsafeInt("FLID");

					// A row without OberPositionID is the main position; if several rows qualify,
					// the last one read becomes Hauptposition, and the main position keeps
					// TechPosID 0.
					if (reader.IsDBNull("OberPositionID"))
					{ //--> Hauptposition
						pos.IstHauptPosition=true;
						Hauptposition=pos;
					}
					else
					{
						// Sub-positions take TechPosID only when the column is set; otherwise the
						// constructor's 0 stays.
						if(! reader.IsDBNull("TechPosID")) 
						{
							pos.TechPosID=reader.GetInt32("TechPosID");
						}
					}
	
					positionen.Add(pos);
				}
			}
		}
		/// <summary>
		/// Finds the non-main material or technology position whose TechPosID and article variant
		/// match mp. Positions whose WaWiArtikel is null are skipped, and any exception during the
		/// search is swallowed. A failed search and an exception both end in the ApplicationException, so this
		/// method never returns null.
		/// </summary>
		public static LightWeightFertigungsauftragPosition FindMatBgFapByMatPos(
			PPS.Planung.Technologien.MatZuordnungBase mp,
			System.Collections.ArrayList positionen)
		{
			try
			{
				foreach(LightWeightFertigungsauftragPosition lwfap in positionen)
				{
					if (lwfap.Typ==PPS.Planung.Technologien.PositionsTyp.Material ||
						lwfap.Typ==PPS.Planung.Technologien.PositionsTyp.Technologie)
					{
						// The first position that matches is returned; reading WaWiArtikel can
						// load material or technology data for each candidate checked.
						if (!lwfap.IstHauptPosition && lwfap.TechPosID==
							mp.TechPosID && lwfap.WaWiArtikel!=null && lwfap.WaWiArtikel.ID==mp.VariantenID)
						{
							return lwfap;
						}
					}
				}
			}
			catch
			{
			}
			throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate(
				"Es wurde keine Fertigungsauftragposition zu dem übergebenen MatZuordnungsBase - Objekt gefunden!"));
		}

		/// <summary>
		/// Returns the KomponentenID of the position with fapID only if that position is an
		/// Arbeitsgang; an unknown ID or a position of another type gives 0.
		/// </summary>
		public int GetArbeitsgangID(int fapID)
		{
			foreach(LightWeightFertigungsauftragPosition lwfap in positionen)
			{
				if(lwfap.ID==fapID)
				{
					if(lwfap.Typ!=PPS.Planung.Technologien.PositionsTyp.Arbeitsgang)
					{
						break;
					}
					else
					{
						return lwfap.KomponentenID;
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// The list is rebuilt whenever it is null or empty, so an order without sub-orders runs
		/// the query again on every access.
		/// </summary>
		public System.Collections.ArrayList UnterAufträge
		{
			get
			{
				if (unterAufträge==null || unterAufträge.Count==0)
				{
					unterAufträge=new System.Collections.ArrayList();
					// Sub-orders are found by their root column pointing at this order's ID.
					string query="SELECT ParentFAPID, aAuftragNummer FROM Fertigungsauftrag WHERE root="+this.ID;
					using(WindowsControlLibrary.IDataReaderEx reader=Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query))
					{		
						while(reader.Read())
						{
							LightWeightUnterauftrag unterauftrag=new LightWeightUnterauftrag();
							unterauftrag.ParentFAPID=reader.GetInt32("ParentFAPID");
							unterauftrag.AuftragNummer=reader.GetString("aAuftragNummer");
							unterAufträge.Add(unterauftrag);
						}
					}
				}
				return unterAufträge;
			}
		}
	}
	/// <summary>
	/// ParentFAPID ties a sub-order to a position of the root order.
	/// </summary>
	internal class LightWeightUnterauftrag
	{
		public int ParentFAPID;
		public string AuftragNummer;
		public LightWeightUnterauftrag()
		{}
	}

	internal class LightWeightFertigungsauftragPosition
	{
		public int ID;
		
		public WindowsControlLibrary.WertEinheit IstMenge;// --> pap.fpIstMenge
		public WindowsControlLibrary.WertEinheit SollMenge;//--> Wert
		public WindowsControlLibrary.WertEinheit Nacharbeit;//--> pap.fpNacharbeit
		public WindowsControlLibrary.WertEinheit Mehrarbeit;//--> pap.fpMehrarbeit
		public WindowsControlLibrary.WertEinheit Ausschuss;//--> pap.fpAusschuss
		public decimal MengeAGSoll=0;//--> fpMengeAGSoll
		public int KomponentenID;//--> KomponentenID
		public string PositionsNummer;//--> Nummer, d1.aTMNummer as TMNummer

		public bool IstHauptPosition=false;
		public int TechPosID=0;//--> TechnologiepositionsmaterialZuordnung, muß für ArbeitsgaänAusführung = 0 sein
		public int TechPosMatZuordnungID=0;
		public PPS.Planung.Technologien.PositionsTyp Typ;//--> pap.eTyp
		public LightWeightFremdleistung Fremdleistung;
		

		ArtikelModul.Artikel wawiArtikel=null;
		/// <summary>
		/// Resolves the article on first use: material positions through the Material master data,
		/// technology positions through the default variant of the base article. Any other type
		/// stays null, and a null result is not cached, so the lookup is repeated on the next
		/// access.
		/// </summary>
		public ArtikelModul.Artikel WaWiArtikel
		{
			get
			{
				if(wawiArtikel==null)
				{
					// ob Material oder Technologie löst wawiArtikel aus
					if(Typ==PPS.Planung.Technologien.PositionsTyp.Material)
					{
						PPS.Stammdaten.Material matArtikel=new PPS.Stammdaten.Material(KomponentenID);
						wawiArtikel=matArtikel.WaWiArtikel;
					}
					else if(Typ==PPS.Planung.Technologien.PositionsTyp.Technologie)
					{
						// z.B. kein DefaultArtikel gesetzt
						try
						{
							// Any failure, for example a technology without a default article,
							// ends in null instead of an exception.
							wawiArtikel= PPS.Planung.Produktionsartikel.LoadBasisArtikelByTech(
								new PPS.Planung.Technologien.Technologie(KomponentenID)).DefaultVariante;
						}
						catch(System.Exception)
						{
							wawiArtikel=null;
						}
					}
				}
				return wawiArtikel;
			}
		}
		LightWeightFertigungsauftrag lwfa;
		/// <summary>
		/// The back-reference is what History reads, so a position cannot exist without its order.
		/// </summary>
		public LightWeightFertigungsauftragPosition(LightWeightFertigungsauftrag auftrag)
		{
			lwfa=auftrag;
			IstHauptPosition=false;
			TechPosID=0;
		}
		public System.Collections.ArrayList History
		{
			get
			{
				return lwfa.History;
			}
		}

		int fremdleistungID;

		public int FremdleistungID
		{
			get
			{
				return fremdleistungID;
			}
			// Setting a nonzero ID loads the Fremdleistung row at once; setting 0 leaves any
			// Fremdleistung object already assigned in place.
			set
			{
				fremdleistungID=value;
				if (fremdleistungID!=0) Fremdleistung=new LightWeightFremdleistung(fremdleistungID);
			}
		}
	}



	/// <summary>
	/// Hilfsklasse um die benötigten Informationen zu Fremdleistungen zu erhalten
	/// </summary>
	internal class LightWeightFremdleistung
	{
		int fapID;
		int bestellBelegID;
		int bestellArtikelPositionID;
		int bestellTextPositionID;
		/// <summary>
		/// Reads the row for the given FLID; if no row is found the IDs stay 0, and if several are
		/// found the last one wins.
		/// </summary>
		public LightWeightFremdleistung(int ID)
		{
			string query="SELECT * FROM fremdleistung fap WHERE FLID = "+ID;
			using(WindowsControlLibrary.IDataReaderEx reader=
					  Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query))		
			{
				while(reader.Read())
				{
					fapID=reader.GetInt32("FAPID");
					bestellBelegID=reader.GetInt32("BestellBelegID");
					bestellArtikelPositionID=reader.GetInt32("BAPID");
					bestellTextPositionID=reader.GetInt32("BTPID");
				}
			}
		}

		public BelegeModul.IBeleg BestellBeleg
		{
			// Loads the document anew on every access, and BestellArtikelPosition loads it again
			// on each call.
			get{return BelegeModul.Belege.BelegLaden(Benutzerverwaltung.User.Current,bestellBelegID);}
		}

		public BelegeModul.BasisArtikelPosition BestellArtikelPosition
		{
			get
			{
				// The `as` cast yields null when the found position is not a BasisArtikelPosition.
				return BestellBeleg.GetArtikelPositionByID(bestellArtikelPositionID) as 
					BelegeModul.BasisArtikelPosition;
			}
		}

	}



	/// <summary>
	/// Holds actual and target costs per worker side by side; the flags are set by callers to
	/// record whether setup and fixed costs have already been added.
	/// </summary>
	internal class ArbeitskraftWrapper
	{
		public decimal Kosten;
		public decimal FixKosten;

		public decimal KostenSoll;
		public decimal FixKostenSoll;

		public PPS.Ressourcen.Arbeitskraft Arbeitskraft;
		public int KostenStellenID;
		public int KostenStellenNummer;
		public string KostenStellenBez=""; 

		public bool RüstkostenGesetzt;
		public bool RüstkostenSollGesetzt;
		public bool FixkostenSollGesetzt;

		public ArbeitskraftWrapper(PPS.Ressourcen.Arbeitskraft arbeitskraft)
		{
			Arbeitskraft=arbeitskraft;
			Kosten=0;
			KostenSoll=0;
			FixKosten=0;
			FixKostenSoll=0;
		}
	}

	/// <summary>
	/// Same pattern as ArbeitskraftWrapper, per machine and without cost-center data.
	/// </summary>
	internal class MaschinenWrapper
	{
		public decimal Kosten;
		public decimal FixKosten;

		public decimal KostenSoll;
		public decimal FixKostenSoll;

		public PPS.Ressourcen.Maschine Maschine;

		public bool RüstkostenGesetzt;
		public bool RüstkostenSollGesetzt;
		public bool FixkostenSollGesetzt;

		public MaschinenWrapper(PPS.Ressourcen.Maschine maschine)
		{
			Maschine=maschine;
			Kosten=0;
			KostenSoll=0;
			FixKosten=0;
			FixKostenSoll=0;
		}
	}

	/// <summary>
	/// Collects actual and target costs of one operation by category; the cost-center positions add
	/// to both totals.
	/// </summary>
	internal class AGKostenObjekt
	{
		public PPS.Planung.Arbeitsgänge.Arbeitsgang Arbeitsgang;
		public decimal Fixkosten=0;
		public decimal FixkostenSoll=0;
		public decimal Werkzeuge=0;
		public decimal WerkzeugeSoll=0;
		public decimal Material=0;
		public decimal MaterialSoll=0;
		public decimal Unteraufträge=0;
		public decimal UnteraufträgeSoll=0;
		public decimal Fremdleistung=0;
		public decimal FremdleistungSoll=0;
		public decimal Maschinen=0;
		public decimal MaschinenSoll=0;
		public int AnzahlDurchführungen;

		public System.Collections.ArrayList KostenStellenPositionen
		{
			get{ return kostenStellenPositionen;}
		}

		System.Collections.ArrayList kostenStellenPositionen=
			new System.Collections.ArrayList();

		public decimal GesamtAG
		{
			get
			{
				// Adds all categories and then every cost-center amount, for example Material 100,
				// Maschinen 50 and cost centers 20 and 30 give 200.
				decimal res=Werkzeuge+Material+Unteraufträge+Fremdleistung+Maschinen+Fixkosten;
				foreach (KostenStellenPosition pos in kostenStellenPositionen)
				{
					res+=pos.Betrag;
				}
				return res;
			}
		}

		public decimal GesamtAGSoll
		{
			get
			{
				decimal res=WerkzeugeSoll+MaterialSoll+UnteraufträgeSoll+FremdleistungSoll+MaschinenSoll+FixkostenSoll;

				foreach (KostenStellenPosition pos in kostenStellenPositionen)
				{
					res+=pos.BetragSoll;
				}

				return res;
			}
		}

		/// <summary>
		/// fügt eine neue KS - Position hinzu oder addiert Betrag und Sollbetrag
		/// alle Positionen werden sortiert hinzugefügt (nach KstNummer)
		/// </summary>
		/// <param name="kostenStellenID"></param>
		/// <param name="kstNummer"></param>
		/// <param name="bez">bezeichnung der Ks</param>
		/// <param name="betrag"></param>
		/// <param name="betragSoll"></param>
		public void AddKostenStellenPosition(int kostenStellenID,int kstNummer,string bez,
			decimal betrag, decimal betragSoll)
		{
			// ist die KS noch nicht in der Liste
			foreach(KostenStellenPosition pos in kostenStellenPositionen)
			{
				// Cost centers are matched by ID, not by number, and a repeated ID adds to the
				// amounts of the existing entry instead of adding a second one.
				if (pos.KostenStellenID==kostenStellenID)
				{
					pos.Betrag+=betrag;
					pos.BetragSoll+=betragSoll;
					return;
				}
			}
			// Inserts before the first entry with a larger number, so equal numbers go after
			// existing ones. With numbers 10 and 30, inserting 20 gives index 1 and inserting 40
			// gives index 2, the end.
			int i=0;
			// nach KstNummer sortiert einfügen
			for(i=0;i<kostenStellenPositionen.Count;i++)
			{
				if(((KostenStellenPosition)kostenStellenPositionen[i]).KstNummer>kstNummer)
				{
					break;
				}
			}
			kostenStellenPositionen.Insert(i,
				new KostenStellenPosition(kostenStellenID,kstNummer,bez,betrag,betragSoll));
		}

		/// <summary>
		/// löscht alle Elemente, deren  Betrag und Sollbetrag = 0 ist
		/// </summary>
		public void KostenStellenPositionenAufräumen()
		{
			// alle positionen anschauen
			for(int i=kostenStellenPositionen.Count-1;i>-1;i--)
			{
				// Walks backwards so that RemoveAt does not shift entries that have not been
				// checked yet.
				if(((KostenStellenPosition)kostenStellenPositionen[i]).Betrag==0 &&
						((KostenStellenPosition)kostenStellenPositionen[i]).BetragSoll==0)
				{
					kostenStellenPositionen.RemoveAt(i);
				}
			}
		}
	}

	/// <summary>
	/// Mutable accumulator whose amounts AddKostenStellenPosition increases.
	/// </summary>
	internal class KostenStellenPosition
	{
		public decimal Betrag;
		public decimal BetragSoll;
		public int KstNummer;
		public int KostenStellenID;
		public string Bezeichnung;

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="kostenStellenID">ID der KS</param>
		/// <param name="kstNummer">Nummer der KS</param>
		/// <param name="bez">Bezeichnung der KS</param>
		/// <param name="betrag">Kosten</param>
		/// <param name="betragSoll">SollKosten</param>
		public KostenStellenPosition(int kostenStellenID, int kstNummer, string bez,
			decimal betrag,decimal betragSoll)
		{
			Betrag=betrag;
			BetragSoll=betragSoll;
			KstNummer=kstNummer;
			KostenStellenID=kostenStellenID;
			Bezeichnung=bez;
		}
	}
}
