using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using Betriebskalender.EinsatzPlanung;

namespace PPS.Planung.Technologien.Zeitplanung
{
	/// <summary>
	/// Objekt zum Abbilden der Einsatzplanung einer Arbeitskraft.
	/// </summary>
	public class Zeitmodell
	{
		#region Members
		
		/// <summary>
		/// Verbindung zur Datenbank
		/// </summary>
		private DB_Connection dbConn;
	
		/// <summary>
		/// Datensatz aus der ArbeitskraftZeitmodell Tabelle 
		/// </summary>
		private FenvitoDataRow zdr;
		
		/// <summary>
		/// Einsatzplanungskollektion zum aktuellen Zeitmodell
		/// </summary>
		private EinsatzplanungCollection epColl = null;
		
		/// <summary>
		/// AnfangsschichtID des aktuellen Zeitmodells
		/// </summary>
		private int anfangsschichtID = 0;
		
		/// <summary>
		/// Kollektion von AbwObjekten
		/// </summary>
		private ArrayList abwListe;

		/// <summary>
		/// Cachingliste für EinsatzplanungCollection-Objekte
		/// </summary>
		private static Hashtable ht_cacheEinsatzplanungCollection = null;
	
		#endregion

		#region Properties
		/// <summary>
		/// datetime Beginn gibt das Eintrittsdatum zurück.
		/// </summary>
		public DateTime Beginn
		{
			// An empty Eintrittsdatum yields DateTime(1,1,1), so IsAktuell treats the model as
			// having started.
			get
			{
				if(zdr.GetFenvitoDate("Eintrittsdatum") != null)
					return zdr.GetDateTime("Eintrittsdatum");
				else
					return new DateTime(1, 1, 1);
			}
		}
		
		/// <summary>
		/// EndetAm gibt das Austrittsdatum zurück.
		/// </summary>
		public FenvitoDate EndetAm
		{
			get
			{
				return zdr.GetFenvitoDate("Austrittsdatum");
			}
		}
		/// <summary>
		/// Int SchichtmodellID gibt die SchichtmodellID zurück.
		/// </summary>
		public int SchichtmodellID
		{
			get
			{
				// A null or 0 SchichtmodellID both yield 0.
				if(zdr.GetNullsafeInt("SchichtmodellID") != 0)
				    return zdr.GetInt32("SchichtmodellID");
				else
					return 0;
			}
		}

		/// <summary>
		/// Int WoAnzahl gibt die Anzahl der Wochen im Zeitmodell zurück.
		/// </summary>
		public int WoAnzahl
		{
			get
			{
				return zdr.GetInt32("WoAnzahl");
			}
		}

		/// <summary>
		/// Int AnfangsschichtID gibt die AnfangsschichtID des ausgewählten Zeitmodells zurück.
		/// </summary>
		public int AnfangsschichtID
		{
			// 0 means "not read yet", so a stored 0 is read again from the row on every access.
			get
			{
				if(anfangsschichtID == 0)
					anfangsschichtID =  zdr.GetInt32("AnfangsschichtID");
				
				return anfangsschichtID;
			}
		}

		/// <summary>
		/// Zeigt an, ob Datensätze aus der Einsatzplanungstabelle in einer Hashtable 
		/// abgelegt werdem für schnelleren Zugriff.
		/// </summary>
		public static bool CacheDataFromDB_EinsatzplanungCollection
		{
			// Caching is on exactly when the shared table exists. Switching it off discards all
			// cached collections, but instances keep the epColl they already hold.
			get
			{
				return ht_cacheEinsatzplanungCollection != null;
			}
			set
			{
				if (value == false && ht_cacheEinsatzplanungCollection != null)
				{
					ht_cacheEinsatzplanungCollection = null;
				}
				else if (value == true && ht_cacheEinsatzplanungCollection == null)
				{
					ht_cacheEinsatzplanungCollection = new Hashtable();
				}

			}
		}

		/// <summary>
		/// Gibt die Einsatzplanungsobjekte zurück, die aus dem Cache oder neu aus der
		/// Datenbank geladen werden.
		/// </summary>
		public EinsatzplanungCollection EinsatzplanungCollection
		{
			get
			{
				if (epColl != null)
				    return epColl;
				else if (ht_cacheEinsatzplanungCollection != null && ht_cacheEinsatzplanungCollection.ContainsKey(SchichtmodellID))
				{
				    epColl = (EinsatzplanungCollection) ht_cacheEinsatzplanungCollection[SchichtmodellID];
				    return epColl;
				}
				else
				{
				    epColl = new EinsatzplanungCollection(SchichtmodellID);
				    if(ht_cacheEinsatzplanungCollection != null)
				    ht_cacheEinsatzplanungCollection.Add(SchichtmodellID, epColl);
				    
				    return epColl;
				}
			}
		}

		#endregion
		
		/// <summary>
		/// Erzeugt ein Zeitmodell zu einem Datensatz der ArbeitskraftZeitmodell Tabelle.
		/// </summary>
		/// <param name="zdr">Datensatz aus der ArbeitskraftZeitmodell Tabelle</param>
		/// <param name="abwListe">ArrayList aller Abwesenheiten dieser Arbeitskraft</param>
		public Zeitmodell(FenvitoDataRow zdr, ArrayList abwListe)
		{
			//DB Zugriff
			this.dbConn = User.Current.Datenbankverbindung;
			this.zdr = zdr;
			// Stores this object in the row's object column, so the row links back to its
			// Zeitmodell.
			this.zdr[zdr.ObjektIndex] = this;
			this.abwListe = abwListe;
		}
		
		/// <summary>
		/// PRUEFT: Liegt das betreffende Datum innerhalt des Zeitmodells?
		/// </summary>
		/// <param name="datumAb">Datum ab das letzte Zeitmodell aktiv ist</param>
		/// <returns>true wenn ja</returns>
		public bool IsAktuell(DateTime datumAb)
		{
			// A null EndetAm means no end date. Only the date parts are compared, so the last day
			// counts as current.
			return Beginn.Date <= datumAb.Date && (EndetAm == null || (EndetAm != null && EndetAm.Date >= datumAb.Date));
		}
		
		/// <summary>
		/// ErmittleAnzahlMin gibt die Kapazität einer Arbeitskraft in Min zurück
		/// </summary>
		/// <param name="aktDatum">DateTime</param>
		/// <returns>int</returns>
		public int ErmittleAnzahlMin(DateTime aktDatum)
		{
			int anzMin = 0;
			// DayOfWeek is Sunday = 0. It is remapped to 7 so WoTag uses Monday = 1 to Sunday = 7.
			int wochenTag = (int)aktDatum.DayOfWeek; 
			
			if(wochenTag == 0)
				wochenTag = 7;

				// Example: abstand 2, start week 3, WoAnzahl 4 gives week 1 of the rotation.
				int aktWoche = AktWoNummer(AbstandWochen(aktDatum, Beginn));
			
				// Returns 0 minutes when no entry matches the rotation week and weekday.
				foreach(EinsatzplanungObjekt epo in EinsatzplanungCollection)
				{
					if(epo.WoNr == aktWoche && epo.WoTag == wochenTag)
					{
						// TagKapazitaet gets the raw DayOfWeek (Sunday = 0), not the remapped
						// wochenTag.
						if(epo.AktSchicht != null)
							anzMin = epo.AktSchicht.TagKapazitaet((int)aktDatum.DayOfWeek, aktDatum);
						break;
					}
				}
			
			return anzMin;
		}

		/// <summary>
		/// IsAbwesenheit überprüft, ob die Arbeitskraft an dem angegebenen Datum abwesend ist.
		/// </summary>
		/// <param name="aktDatum">DateTime </param>
		/// <returns>int</returns>
		private int IsAbwesenheit(DateTime aktDatum)
		{
			foreach(AbwesenheitObj anAbw in abwListe)
			{
				if(aktDatum >= anAbw.AbwesenheitVon && aktDatum <= anAbw.AbwesenheitBis)
					return 0; //Status abwesend
			}

			return 0; //Arbeitsstatus
		}
		/// <summary>
		/// AbstandWochen gibt die Anzahl der Wochen zwischen aktDatum und schichtBeginn zurück.
		/// </summary>
		/// <param name="aktDatum">DateTime</param>
		/// <param name="schichtDatum">DateTime</param>
		/// <returns>int</returns>
		public int AbstandWochen(DateTime aktDatum, DateTime schichtDatum)
		{
			int abstand = 0;
			DateTime tmpSchichtDatum = new DateTime();
			DateTime tmpAktDatum = new DateTime(); 
			int wochenTag = 0;

			wochenTag = (int)aktDatum.DayOfWeek;
			
			if(wochenTag == 0)
				wochenTag = 7;
			
			// Moves to the Monday of aktDatum's week. Example: a Sunday becomes 7 - 1 = 6 days
			// earlier.
			tmpAktDatum = aktDatum.AddDays(-wochenTag + 1);

			wochenTag = (int)schichtDatum.DayOfWeek;
			
			if(wochenTag == 0)
				wochenTag = 7;
			
			tmpSchichtDatum = schichtDatum.AddDays(-wochenTag + 1);

			// Example: start on a Wednesday and aktDatum the Monday 12 days later. Both Mondays
			// are 14 days apart, so the result is 2.
			while(tmpAktDatum.Date.CompareTo(tmpSchichtDatum.Date) > 0)
			{
				tmpSchichtDatum = tmpSchichtDatum.AddDays(7);
				abstand++;
			}
			return abstand;
		}

		/// <summary>
		/// AktWoNummer gibt die ermittelte WochenNr zurück
		/// </summary>
		/// <param name="abstand">int</param>
		/// <returns>int</returns>
		public int AktWoNummer(int abstand)
		{
			int woNummer = 0;
			int anfangsWoNummer = 0; 

			// If no entry has the start shift, the offset stays 0 and counting starts at week 0.
			foreach(EinsatzplanungObjekt epo in EinsatzplanungCollection)
			{
				if(AnfangsschichtID == epo.SchichtID)
				{
					anfangsWoNummer = epo.WoNr;
					break;
				}
			}

			woNummer = abstand + anfangsWoNummer;

			// Models with fewer than two weeks always use week 1; this also prevents a modulo by
			// zero below.
			if(WoAnzahl < 2)
				return 1;

			woNummer = woNummer % WoAnzahl;
			
			// A remainder of 0 maps to the last week. Example: 4 % 4 = 0 gives week 4.
			return woNummer == 0 ? WoAnzahl : woNummer;
		}
		
	}
}
