/*
 * Estimates the earliest time at which all resources of a work step are free for a given number of
 * minutes. VerfügbarkeitBerechnen checks single resources and each member of a worker group
 * directly with RessourcenChecker and sets pools aside. Afterwards each pool picks a member, whose
 * start is checked the same way. The latest start is kept in maxDate and the collected header IDs
 * in RessourcenIDs. RessourcenChecker reads a resource's bookings to find the first gap that is
 * long enough.
 */
using System;
using System.Collections;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using Fenvito.Globalization;
using PPS.Planung.Arbeitsgänge;
using PPS.Ressourcen;
using PPS.Ressourcen.Pool;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
	public class RessourcenVerfügbarkeitZusammenfassung
	{
		private ArrayList alleRessourcen		= new ArrayList();
		private ArrayList poolRessourcen		= new ArrayList();
		/// <summary>
		/// Latest earliest-start found so far. It starts at DateTime.MinValue, is only ever raised,
		/// and serves as the date for each pool's best-fit search.
		/// </summary>
		DateTime maxDate;
		/// <summary>
		/// Database server time at construction, handed to every RessourcenChecker.
		/// </summary>
		DateTime nowDate;
		
		private ArrayList ressourcenIDs				= new ArrayList();

		/// <summary>
		/// Static, so machines picked from pools are shared by every instance; this class only adds
		/// to it.
		/// </summary>
		public static ArrayList maschinen_aus_pools  = new ArrayList();
		public ArrayList RessourcenIDs
		{
			get
			{
				return ressourcenIDs;
			}
		}

		public RessourcenVerfügbarkeitZusammenfassung(ArrayList alleRessourcen)
		{
			this.alleRessourcen.AddRange(alleRessourcen);
			maxDate = DateTime.MinValue;
			
			nowDate = User.Current.Datenbankverbindung.GetDateTime();
		}
	
		/// <summary>
		/// Returns the later of ab and the latest start over all resources. With ab at 8:00, a
		/// machine free at 10:00 and a worker free at 9:00, the result is 10:00; with ab at 11:00
		/// it is 11:00. Pools are evaluated last so their search sees the maximum of the fixed
		/// resources.
		/// </summary>
		public DateTime VerfügbarkeitBerechnen(DateTime ab, int minuten)
		{
			DateTime startdatum = new DateTime(0);

			// Alle Ressourcen durchgehen und eventuelle Pools rausfischen...
			foreach (EigenleistungRessourcen er in alleRessourcen)
			{
				if(er.Ressource.StrukturTyp == StrukturTyp.Maschine || er.Ressource.StrukturTyp == StrukturTyp.Arbeitszentrum || er.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft)
				{
					RessourcenChecker rc = new RessourcenChecker(nowDate, er.Ressource);
					startdatum = rc.StartBestimmen(minuten);
					ressourcenIDs.Add(er.Ressource.RessourcenHeaderID);
				}
				else
				{
					// Each group member is checked on its own and raises maxDate, and continue
					// skips the shared maxDate step below.
					if(er.Ressource.StrukturTyp == StrukturTyp.ArbeitskraftGruppe)							// Gruppe ist in der Ressourcentabelle vorhanden
					{
						DateTime temp = new DateTime(0);
						foreach(Arbeitskraft a in ((ArbeitskraftGruppe)er.Ressource).ArbeitskraftListe)
						{
							RessourcenChecker rc = new RessourcenChecker(nowDate, a);
							temp = rc.StartBestimmen(minuten);

							if(temp > maxDate)
							{
								maxDate = temp;
							}
							ressourcenIDs.Add(((IRessourcenInterface)a).RessourcenHeaderID);
						}
						continue;
					}
					else
						if(er.Ressource.StrukturTyp == StrukturTyp.LohnPool)
						{
							poolRessourcen.Add(er);
						}
						else
							if(er.Ressource.StrukturTyp == StrukturTyp.MaschinenPool)
							{
								poolRessourcen.Add(er);
							}
					else
						continue;
				}

				// Pools reach this step too, but startdatum still holds an earlier value already
				// counted, so they leave maxDate unchanged here.
				if(startdatum > maxDate)
				{
					maxDate = startdatum;
				}
			}

			this.PoolsAuswerten(minuten, true);
			

			if(ab > maxDate)
			{
				return ab;
			}
			return maxDate;
		}

	

		/// <summary>
		/// Each pool's member is chosen, checked and allowed to raise maxDate in turn, so a later
		/// pool's best-fit search uses the date raised by the pools before it.
		/// </summary>
		void PoolsAuswerten(int minuten, bool vorwärts)
		{
			DateTime startdatum = new DateTime(0);
			IRessourcenInterface iri = null;

			// Für jeden Pool den Bestbesetztsten suchen
			foreach(EigenleistungRessourcen re in poolRessourcen)
			{

				bool gevonden = false;
				// A machine pool reuses a machine already in the static list when it is one of the
				// pool's members; with several matches the last one scanned wins.
				if(re.Ressource.StrukturTyp == StrukturTyp.MaschinenPool && maschinen_aus_pools.Count !=0)
				{
					
					foreach(IRessourcenInterface maschinenp in maschinen_aus_pools)
					{
						foreach(IRessourcenInterface avaiableRes in (( PPS.Ressourcen.Pool.Maschinenpool)re.Ressource).MemberList)
						{
							if(maschinenp.RessourcenHeaderID ==avaiableRes.RessourcenHeaderID)
							{
								iri = maschinenp;
								gevonden =true;
							}
						}
					}
				}
				if(!gevonden)
				{
					// The chosen member is recorded globally; a pool without one adds nothing and
					// ends in the exception below.
					iri = ((PoolBase)re.Ressource).GetBestFitMember(maxDate, minuten, vorwärts);
					if(iri != null)
						maschinen_aus_pools.Add(iri);


					
				}
				if(iri == null)
				{
					if(re.Ressource.StrukturTyp == StrukturTyp.LohnPool)
						throw new ApplicationException(Sprachtools.Translate("Personalpool '{0}' enthält keine verfügbaren Mitarbeiter", re.Ressource.Nummer + " - " + re.Ressource.Bezeichnung));
					else
						throw new ApplicationException(Sprachtools.Translate("Maschinenpool '{0}' enthält keine verfügbaren Maschinen", re.Ressource.Nummer + " - " + re.Ressource.Bezeichnung));
				}


				
				RessourcenChecker rc = new RessourcenChecker(nowDate, iri);
				startdatum = rc.StartBestimmen(minuten);
				ressourcenIDs.Add(iri.RessourcenHeaderID);
				if(startdatum > maxDate)
				{
					maxDate = startdatum;
				}

			}

		}
	}

	public class RessourcenChecker
	{
		private IRessourcenInterface iri;
		private DateTime möglicherStart;

		/// <summary>
		/// A null resource is refused with a NullReferenceException.
		/// </summary>
		public RessourcenChecker(DateTime möglicherStart, IRessourcenInterface iri)
		{
			if(iri != null)
			{
				this.möglicherStart = möglicherStart;
				this.iri = iri;
			}
			else
			{
				throw new NullReferenceException(Sprachtools.Translate("Die übergebene Ressource muss initialisiert sein"));
			}
		}

		/// <summary>
		/// Reads the bookings still running at the local clock's time, newest end first, walking
		/// backwards in time. datevon holds the start of the later booking read before, so each row
		/// measures the gap after its own end, and a gap strictly longer than minuten with an
		/// earlier end becomes dateBis2. With 60 minutes and bookings 8:00-9:00, 9:10-10:00 and
		/// 12:00-13:00, the open gap gives 13:00, the two-hour gap 10:00, and the ten-minute gap is
		/// ignored.
		/// </summary>
		public DateTime StartBestimmen(int minuten)
		{
			TimeSpan zeitSpanne = new TimeSpan(0,0,minuten,0,0);  
			string sql = "SELECT datevon,dateBis FROM ressourcenBelegung rb, ressourcenzuordnung rz WHERE rb.ressourcenBelegungsID = rz.ressourcenBelegungsID AND datebis>= '"  +  new FenvitoDate(DateTime.Now).ToString() + " " + DateTime.Now.Hour + ":" + DateTime.Now.Minute + "' AND rz.ressourcenHeaderID = " + iri.RessourcenHeaderID + " ORDER BY datebis DESC"; 
			bool start =true;
			DateTime datevon = new DateTime();
			DateTime dateBis = DateTime.MaxValue;
			DateTime dateBis2 = DateTime.MaxValue;
			IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql);
			while(dr.Read())
			{
				// Starting datevon at MaxValue makes the time after the newest booking count as an
				// open gap.
				if(start)// Nämlich der größte Wert
				{
					datevon = DateTime.MaxValue;
					start = false;
				}
				dateBis = dr.GetDateTime("datebis");

				

				if ((datevon.Ticks - dateBis.Ticks) > zeitSpanne.Ticks && dateBis < dateBis2)
				{
					dateBis2 = dateBis;
				}
					
				datevon = dr.GetDateTime("datevon");
			}

			// No bookings were read, so the resource is free now, returned as database time.
			if(dateBis == DateTime.MaxValue)
			{
				return User.Current.Datenbankverbindung.GetDateTime();
			}
			

			// After the loop datevon holds the start of the earliest booking: a gap long enough
			// before it means the resource is free now.
			if((datevon.Ticks - User.Current.Datenbankverbindung.GetDateTime().Ticks) > zeitSpanne.Ticks)
			{
				return User.Current.Datenbankverbindung.GetDateTime();
			}
			
			// A chosen gap end that lies in the past is moved up to the database time; otherwise
			// the end of the earliest large enough gap, 10:00 in the example, is the start.
			if(dateBis2 < User.Current.Datenbankverbindung.GetDateTime())
			{
				return User.Current.Datenbankverbindung.GetDateTime();
			}

			return dateBis2;
		}
		
		/// <summary>
		/// True when at least one booking of this resource covers date2check, with both bounds
		/// inclusive.
		/// </summary>
		public bool IsBelegt(DateTime date2check)
		{
			string sql = @"SELECT COUNT(*) FROM ressourcenbelegung rb , ressourcenzuordnung rz WHERE rb.ressourcenBelegungsID = rz.ressourcenBelegungsID AND rz.ressourcenHeaderID = " + this.iri.RessourcenHeaderID + " AND rb.datevon <= '" + DB_Connection.DateTimeToDBString(date2check) + "' AND rb.datebis >= '" + DB_Connection.DateTimeToDBString(date2check) + "'"; 
			if(Convert.ToInt32(User.Current.Datenbankverbindung.gettext(sql))>0)
				return true;
			else
				return false;
		}
	}
}
