/*
 * Builds per-day capacity and booking rows (Kapazitätswerte) for one resource, either for the week
 * or for the month that contains a picked date; the month variant also hands the rows to a
 * KapazitätsDataset and prints them. A loop sets the shared fields tmpdate (the day being
 * processed) and count (its index) before it calls TagesAuslastung for each day. TagesAuslastung
 * finds the time model that applies on that day, derives the day's capacity and shift window from
 * the planning entries, and either adds a zero row or calls DBanfragen. DBanfragen runs four
 * booking queries, one for each way a booking can overlap the shift, and appends one row per
 * result to the shared tmparraylist. PauseBerechnen reads tmpdate too, so it only gives the right
 * day's pauses while that field is set.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Globalization;
using System.Data;
using System.Drawing;
using WindowsControlLibrary;
using PPS.Planung.Kapazitätsplanung;
using PPS.Planung.Technologien.Zeitplanung;
using Betriebskalender.Betriebskalender;
using CrystalDecisions.Shared;




namespace PPS.Ressourcen.Kapazitätsübersicht
{
	/// <summary>
	/// Summary description for Kapazitätressourcenauslastung.
	/// </summary>
	public class Kapazitätressourcenauslastung
	{
		/// <summary>
		/// When no user is logged on, the constructor returns early and leaves the user, the
		/// connection, the date picker and the capacity array unset, so the Init methods need a
		/// logged-on user.
		/// </summary>
		private Benutzerverwaltung.User user = null;  
		public IRessourcenInterface			tmpIressource ;
		private DB_Connection dbconn;   
		/// <summary>
		/// Holds each day's summed capacity, indexed by count. It has seven slots for a week and is
		/// resized to the number of days in the month by the month build.
		/// </summary>
		private int[] tmpGesamtKap;
		/// <summary>
		/// Cursor over the days being built. TagesAuslastung, PauseBerechnen and DBanfragen,
		/// through PauseBerechnen, all read it instead of taking a date parameter.
		/// </summary>
		private DateTime tmpdate;
		private DateTime tmpWochenbeginn;
		private DateTime tmpMonatsbeginn;
		/// <summary>
		/// Index of the current day within the week or month; TagesAuslastung uses it to write into
		/// tmpGesamtKap.
		/// </summary>
		private int count ;

		/// <summary>
		/// Result list that the day and query methods append to. Each Init call replaces it with a
		/// fresh list.
		/// </summary>
		private ArrayList tmparraylist;
		private KapazitätsDataset kapDataset;
       
	    private FenvitoDatePicker ucDatePicker;
        public Kapazitätressourcenauslastung()
        {
            if (Benutzerverwaltung.User.Current == null) { return; }
            user = Benutzerverwaltung.User.Current;
            dbconn = user.Datenbankverbindung ; 
            ucDatePicker = new FenvitoDatePicker();
            tmpGesamtKap =new int[7];
        }
       
	    public ArrayList  InitKapazitätressourcenauslastung(IRessourcenInterface ressourcenInterface,FenvitoDatePicker tmpDatePicker )
		{
			// The caller's picker replaces the one created in the constructor, and its Value
			// decides which week is built.
			ucDatePicker = tmpDatePicker;

			// A null resource yields null, and the previous list is discarded.
			if (ressourcenInterface == null) return tmparraylist = null;
			tmparraylist = null ;
			tmparraylist = new ArrayList();
			WochenAuslastungsAufbau(ressourcenInterface);
		
			return tmparraylist ;
		}
        public void InitKapazitätMonatauslastung(IRessourcenInterface ressourcenInterface,FenvitoDate tmpDate )
        {
            // The date is copied into the picker before the null check, so the picker changes even
            // when no resource is given.
            ucDatePicker.Value = tmpDate.Date;

            if (ressourcenInterface == null) return;
            tmparraylist = null ;
            tmparraylist = new ArrayList();
			 tmpIressource = ressourcenInterface;
            MonatsAuslastungsAufbau(ressourcenInterface);
        }
        /// <summary>
        /// Tagesauslastung an der DB anfordern
		/// und Einsatzplanungen für Schichtliste filtern 
		/// und in Arraylist reiengen
        /// </summary>
		/// 
		/// <param name="ressourcenInterface">
		/// enth. werkzeug ID der ausgewählten ressource</param>
		private void TagesAuslastung(IRessourcenInterface ressourcenInterface)
		{
		   

			int tagesKap =0;
			int tagesKapAbweichung=0;
            int extraTagesKap = 0;
            int extraTagesKapAbweichung = 0;
			int WeekNumber = 0;
			bool tmpbool=false; 

			// Only the first time model that applies on tmpdate is used, because the loop breaks
			// after handling it.
			ZeitmodellCollection aktZmCollection = ressourcenInterface.ZeitPlanungObjekt.ZeitmodellCollection;
			foreach(Zeitmodell aktZm in aktZmCollection) 
			{
				if(aktZm.IsAktuell(tmpdate))
				{
					tmpbool=true;
					// This loop runs one pass only, since it always breaks: the day's capacity
					// comes from the first planning entry, whatever its weekday. If that entry has
					// no shift calendar, the capacities keep their initial 0.
					foreach(EinsatzplanungObjekt eplObj in aktZm.EinsatzplanungCollection)
					{
						if(eplObj.AktSchicht != null)
						{
							// Abweichung is called on the shift calendar before any capacity is
							// read from it.
							eplObj.AktSchicht.Abweichung(eplObj.AktSchicht.KnotenID.ToString(),false,eplObj.WoTag.ToString(),false,eplObj.WoNr);
			
							tagesKap= eplObj.AktSchicht.TagKapazitaet((int)tmpdate.DayOfWeek, tmpdate);
                            tagesKapAbweichung = eplObj.AktSchicht.TagSchichtenAbweichung(tmpdate);
                            extraTagesKapAbweichung = eplObj.AktSchicht.Extra_TagSchichtenAbweichung(tmpdate);
						}
						// extraTagesKap is not assigned anywhere in this method, so it enters this
						// sum and DBanfragen as 0.
						tmpGesamtKap[count]= tagesKap + extraTagesKap + tagesKapAbweichung+extraTagesKapAbweichung;
						break;
					}
					// zeiten aus Betriebskalender holen
					Schichttag schicht= null; 
					
					foreach(EinsatzplanungObjekt eplObj in aktZm.EinsatzplanungCollection)
					{
					

						// DayOfWeek numbers Sunday as 0, so it is moved to 7 to match the Monday=1
						// to Sunday=7 numbering of WoTag; the calendar arrays are then indexed
						// with dayOfWeek - 1, so Monday reads index 0 and Sunday reads index 6.
						int dayOfWeek = (int) tmpdate.DayOfWeek;
						if (dayOfWeek == 0)
							dayOfWeek = 7;

						// Week number inside the model's cycle, derived from the number of weeks
						// between tmpdate and the model's start.
						WeekNumber=aktZm.AktWoNummer(aktZm.AbstandWochen(tmpdate,aktZm.Beginn));
				
						// The first planning entry for this weekday that has a shift calendar
						// supplies the shift start, the shift end and both pause windows for the
						// Schichttag.
						if(eplObj.WoTag==dayOfWeek && eplObj.AktSchicht != null)
						{
							Betriebskalendar aktbk = eplObj.AktSchicht;
							schicht= new Schichttag(tmpdate,aktbk.Von_k[
								dayOfWeek -1],aktbk.Bis_k[
								dayOfWeek -1],aktbk.P_von1[dayOfWeek -1],
 
							aktbk.P_bis1[dayOfWeek -1], aktbk.P_von2[dayOfWeek -1],
							aktbk.P_bis2[dayOfWeek -1]);


							break;
						}

					}
					
					// When no planning entry with a shift calendar matches this weekday, one
					// zero-capacity row is added and the method returns, so no bookings are queried
					// for that day.
					if(schicht == null)
					{
						// kapazitätswerte erzeugen
						Kapazitätswerte kapazitätswerte = new Kapazitätswerte();
						kapazitätswerte.Schichtbeginn=tmpdate;
						kapazitätswerte.Schichtende=tmpdate;
						kapazitätswerte.TagesKapa = 0;
						kapazitätswerte.ExtraKapa = 0;
						kapazitätswerte.WochenNr=WeekNumber;
						kapazitätswerte.GesamtKapa=0;
						kapazitätswerte.TeilTagesAuslastungsMinuten=0;
						//Daten nach tmpArray schreiben
						tmparraylist.Add(kapazitätswerte);
						return;
						
					}
					// The shift window from the Schichttag and the capacities from the first loop
					// go to DBanfragen, which appends the booking rows for this day.
					DBanfragen(ressourcenInterface.RessourcenHeaderID, ressourcenInterface.Bezeichnung,WindowsControlLibrary.SpecialControls.Strukturen.GetStrukturTypName(ressourcenInterface.StrukturTyp),schicht.Schichtbeginn,schicht.Schichtende,tagesKap,tagesKapAbweichung,extraTagesKap,extraTagesKapAbweichung,WeekNumber);
					break;
				}
			}
			// When no time model applies on this day, a single zero row with week number 0 is
			// added.
			if (tmpbool==false)
			{
				Kapazitätswerte kapazitätswerte = new Kapazitätswerte();
				kapazitätswerte.Schichtbeginn=tmpdate;
				kapazitätswerte.Schichtende=tmpdate;
				kapazitätswerte.TagesKapa = 0;
                kapazitätswerte.ExtraKapa = 0;
				kapazitätswerte.TagesKapa = 0;
				kapazitätswerte.WochenNr = 0;
				kapazitätswerte.GesamtKapa=0;
				kapazitätswerte.TeilTagesAuslastungsMinuten=0;
				tmparraylist.Add(kapazitätswerte);

			}
		}

        /// <summary>
        /// Wochenauslastung aufbauen 
		/// erster Tag der Woche und letzter Tag der Woche
		/// auswählen
        /// </summary>
		private void WochenAuslastungsAufbau(IRessourcenInterface ressourcenInterface)
		{
			// The week always starts on the Monday that Wochenbeginn computes from the picker
			// date, and the loop walks seven consecutive days.
			tmpdate=Wochenbeginn(ucDatePicker);
			tmpWochenbeginn=tmpdate;
			for(int i = 0; i < 7; i++ )
			{
				
			   count=i;
				TagesAuslastung(ressourcenInterface);
				tmpdate=tmpdate.AddDays((double)1.0);
			}
		}
         /// <summary>
        /// Monatsauslastung aufbauen 
		/// erster Tag des Monats auswählen 
		/// und letzter Tag des Monats auswählen
        /// </summary>
		private void MonatsAuslastungsAufbau(IRessourcenInterface ressourcenInterface)
		{
            tmpdate=ucDatePicker.Value;

			// Subtracting the day number and adding one gives the first of the month; for example,
			// the 17th of March minus 17 days is the last day of February, and one more day is the
			// 1st of March.
			tmpdate=tmpdate.AddDays(-(double)tmpdate.Day);
			tmpdate=tmpdate.AddDays((double)1.0);
			tmpMonatsbeginn=tmpdate;
			CultureInfo  myCI = CultureInfo.CurrentCulture;
			Calendar myCal = myCI.Calendar ;
						
			myCal.GetWeekOfYear(tmpdate,CalendarWeekRule.FirstFourDayWeek,DayOfWeek.Monday);
			// The capacity array is sized to the month so that count, which runs from 0 to the
			// number of days minus 1, stays in range.
			tmpGesamtKap=new int[myCal.GetDaysInMonth(tmpdate.Year , tmpdate.Month)];
		
			for(int i = 0; i <myCal.GetDaysInMonth(tmpMonatsbeginn.Year,tmpMonatsbeginn.Month); i++ )
			{
			    count=i;
			    TagesAuslastung(ressourcenInterface);
			    tmpdate=tmpdate.AddDays((double)1.0);
                
			}
            // Printing only happens when at least one row was collected.
            if(tmparraylist.Count!=0)
			{
            kapDataset= new KapazitätsDataset();
            kapDataset.KapazitätsÜbersicht(tmparraylist,tmpMonatsbeginn);
			kapDataset.Drucken();
            }

		}
        /// <summary>
        /// Wochentag des Vortages ermitteln
        /// </summary>
		/// 
        /// <param name="aktdate">
        /// enth. DateTime</param>
        /// <returns>int</returns>
		private int DayofWeekBefor(DateTime aktdate)
		{
			// Returns the DayOfWeek number of the day before the given date, with Sunday as 0; for
			// a Monday the result is 0.
			DateTime returndate=aktdate;
			
				returndate=aktdate.AddDays( (double) -1);
			
			return (int)returndate.DayOfWeek;
		}
        /// <summary>
        /// HöchstWochenKapazität aus dem Array heraussuchen 
		/// </summary>
		/// 
        /// <param name="aktarray">
        /// Array</param>
        /// <returns>int</returns>
		public int HöchstWochenKapa(ArrayList aktarray)
		{
			// Starts at 0, so an empty list, a null list or a list with only negative totals all
			// give 0.
			int höchstint = 0 ;
			try
			{ 
			if (aktarray==null)
				return 	höchstint= 0;
			
			if(aktarray.Count!=0)
			{
				for(int i=0; i<aktarray.Count;i++)
				{
					if (höchstint < ((Kapazitätswerte)aktarray[i]).GesamtKapa)
					{
						höchstint =((Kapazitätswerte)aktarray[i]).GesamtKapa;
					}
				}
			}

			}
			catch(Exception ex)
			{
				// Any failure while reading the list, such as an element that is not a
				// Kapazitätswerte, is rethrown as an ApplicationException that carries only the
				// original message.
				throw new ApplicationException (ex.Message);


			}
			return höchstint;
		}
        /// <summary>
        /// Berechnet Beginn der Woche aus eingegebenen Datum 
        /// </summary>
        /// <returns>DateTime</returns>
		public DateTime Wochenbeginn(FenvitoDatePicker tmpDatepicker)
		{
			DateTime aktdate=tmpDatepicker.Value;
			// This goes back by the weekday number, with Sunday counted as 7, and then forward one
			// day to reach Monday. For Wednesday (3) that gives Monday. For Sunday it gives the
			// Monday of the same week, so a Sunday date shows the week it ends.
			aktdate=aktdate.AddDays(-((double)(((int)aktdate.DayOfWeek+6)%7+1)));
			aktdate=aktdate.AddDays((double)1.0);
			return aktdate;
		}
        /// <summary>
        /// Berechnet die Pausenzeiten des entsprechenden Tages aus
        /// </summary>
        public double PauseBerechnen(IRessourcenInterface ressourcenInterface,
            string von,string bis)
		{
			// The weekday is taken from the tmpdate field, not from the von and bis arguments, so
			// the caller must have set tmpdate to the day in question.
			int tmpweektag=(int)(tmpdate.DayOfWeek);
			if(tmpweektag == 0)
				tmpweektag = 7;

			ZeitmodellCollection aktZmCollection = ressourcenInterface.ZeitPlanungObjekt.ZeitmodellCollection;
			foreach(Zeitmodell aktZm in aktZmCollection) 
			{
				if(aktZm.IsAktuell(tmpdate))
				{
					
					foreach(EinsatzplanungObjekt eplObj in aktZm.EinsatzplanungCollection)
					{

						if(eplObj.WoTag== tmpweektag && eplObj.AktSchicht != null)
						{
                            Betriebskalendar bk = eplObj.AktSchicht;

							// The first matching planning entry in the applicable time model
							// supplies its two pause windows. The von and bis times arrive as
							// TimeOfDay strings, and the result is 0.0 when no entry matches.
							return System.Convert .ToDouble(eplObj.AktSchicht.PausenzeitBerechnung(
                                bk.P_von1[tmpweektag-1],bk.P_bis1[tmpweektag-1], 
                                bk.P_von2[tmpweektag-1],bk.P_bis2[tmpweektag-1],von,bis,false));
                            
						}
					}
				}
			}
			return 0.0;
		}
        /// <summary>
		/// Ressourcenbelegungen der Schicht mit Komponentenbezeichung aus Arbeitsgang holen
        /// </summary>
        /// 
		/// <param name="schichtbeginn">
		/// Beginndatum der Schicht</param>
		/// <param name="schichtende">
		/// Endedatum der Schicht</param>
		/// <param name="tagesKap">
		/// Tageskapazität in Minuten</param>

		private void DBanfragen( int ressourcenHeaderID, string ressourenBezeichnung,string StrukturTyp,DateTime schichtbeginn,DateTime schichtende,int tagesKap,int tagesKapAbweichung,int extraTagesKap,int extraTagesKapAbweichung,int WoNr)
		{
		    
			// lefttime starts at the day's capacity, and each row from the four queries subtracts
			// its booked minutes from it.
			int lefttime = tagesKap; 
			


			// Bookings that cover the whole shift: they start at or before the shift start and end
			// at or after the shift end. The four queries' conditions exclude each other, so a
			// booking is counted by at most one of them.
			string query = "SELECT rb.datevon, rb.datebis,feau.aAuftragnummer, rb.Color, rb.aBezeichnung, arbg.aBezeichnung as KomponentenName " +
				"FROM (ressourcenbelegung rb, ressourcenzuordnung rz) JOIN Fertigungsauftrag feau on feau.AuftragID = rb.FEAUID join techPosition tpos on rb.posid = tpos.PositionID join Arbeitsgang arbg on arbg.ArbeitsgangID = tpos.KomponentID WHERE " +
				"rb.datevon <= '" + DB_Connection.DateTimeToDBString(schichtbeginn) + 
				"' AND rb.datebis >= '" + DB_Connection.DateTimeToDBString(schichtende) +
				"' AND rb.ressourcenbelegungsid = rz.ressourcenbelegungsid" +
				" AND rz.ressourcenheaderid = " + ressourcenHeaderID;


			using(IDataReaderEx reader = dbconn.getResultReaderEx(query))
			{
				while(reader.Read())
				{
					Kapazitätswerte kapazitätswerte= new Kapazitätswerte();
					kapazitätswerte.DateVon=reader.GetDateTime("datevon");
					kapazitätswerte.DateBis=reader.GetDateTime("datebis");
                    kapazitätswerte.Schichtbeginn = schichtbeginn;
                    kapazitätswerte.Schichtende = schichtende;
					kapazitätswerte.RessourcenHeaderID=ressourcenHeaderID;
					kapazitätswerte.WochenNr=WoNr;
					kapazitätswerte.FertigungsauftragsNr= reader.GetInt32("aAuftragnummer");
					kapazitätswerte.Farbe=reader.GetInt32("Color");
					kapazitätswerte.RessourcenBezeichung=ressourenBezeichnung;
					kapazitätswerte.RessourcenHeaderID=ressourcenHeaderID;
					kapazitätswerte.Arbeitsgangbezeichnung=reader.GetString("KomponentenName");
					kapazitätswerte.StrukturTyp=StrukturTyp;
					kapazitätswerte.TagesKapa=tagesKap;
					kapazitätswerte.TagesKapaAbweichung=tagesKapAbweichung;
                    kapazitätswerte.ExtraKapa=extraTagesKap;
                    kapazitätswerte.ExtraKapaAbweichung = extraTagesKapAbweichung;
					kapazitätswerte.GesamtKapa=tagesKap+tagesKapAbweichung+extraTagesKap+extraTagesKapAbweichung;
					if(kapazitätswerte.TagesKapa!=0)
					{
						TimeSpan tiSpan= kapazitätswerte.Schichtbeginn- kapazitätswerte.Schichtende;
						// Shift start minus shift end is negative, so negating it plus the pause
						// gives the shift length minus the pause. For a shift from 06:00 to 14:00
						// with PauseBerechnen giving 30, this is -(-480 + 30) = 450 minutes. A new
						// resource object is created from the header ID for each row.
						kapazitätswerte.TeilTagesAuslastungsMinuten= -(int)(tiSpan.TotalMinutes+this.PauseBerechnen( RessourcenFactory.CreateRessource(ressourcenHeaderID),kapazitätswerte.Schichtbeginn.TimeOfDay.ToString(),kapazitätswerte.Schichtende.TimeOfDay.ToString()));
					}
					else
					{
						kapazitätswerte.TeilTagesAuslastungsMinuten=0;
					}

					

							lefttime=lefttime-kapazitätswerte.TeilTagesAuslastungsMinuten;

							if(tagesKap!=0)
							{

								// Integer division truncates: with 450 booked minutes and a
								// capacity of 480, 45000 / 480 gives 93.
								kapazitätswerte.Prozentanteil=kapazitätswerte.TeilTagesAuslastungsMinuten*100/tagesKap;
							}
						
							else
							{

								kapazitätswerte.Prozentanteil=0;
							}

							tmparraylist.Add(kapazitätswerte);

				}
			}
			
			
			// Bookings that start before the shift and end strictly inside it; the booked part
			// runs from the shift start to the booking's end, minus the pauses in that span.
			query = "SELECT rb.datevon, rb.datebis,feau.aAuftragnummer, rb.Color, rb.aBezeichnung, arbg.aBezeichnung as KomponentenName " +
				"FROM (ressourcenbelegung rb, ressourcenzuordnung rz) JOIN Fertigungsauftrag feau on feau.AuftragID = rb.FEAUID join techPosition tpos on rb.posid = tpos.PositionID join Arbeitsgang arbg on arbg.ArbeitsgangID = tpos.KomponentID WHERE " +
				"rb.datevon < '" + DB_Connection.DateTimeToDBString(schichtbeginn) + 
				"' AND rb.datebis < '" + DB_Connection.DateTimeToDBString(schichtende) +
				"' AND rb.datebis > '" + DB_Connection.DateTimeToDBString(schichtbeginn) +
				"' AND rb.ressourcenbelegungsid = rz.ressourcenbelegungsid" +
				" AND rz.ressourcenheaderid = " + ressourcenHeaderID;



			using( IDataReaderEx reader = dbconn.getResultReaderEx(query))
			{

				while(reader.Read())
				{
					Kapazitätswerte kapazitätswerte= new Kapazitätswerte();
					kapazitätswerte.DateVon=reader.GetDateTime("datevon");
					kapazitätswerte.DateBis=reader.GetDateTime("datebis");
					kapazitätswerte.Schichtbeginn=schichtbeginn;
					kapazitätswerte.Schichtende=schichtende;
					kapazitätswerte.RessourcenHeaderID=ressourcenHeaderID;
					kapazitätswerte.WochenNr=WoNr;
					kapazitätswerte.FertigungsauftragsNr= reader.GetInt32("aAuftragnummer");
					kapazitätswerte.Farbe=reader.GetInt32("Color");
					kapazitätswerte.RessourcenBezeichung=ressourenBezeichnung;
					kapazitätswerte.RessourcenHeaderID=ressourcenHeaderID;
					kapazitätswerte.Arbeitsgangbezeichnung=reader.GetString("KomponentenName");
					kapazitätswerte.StrukturTyp=StrukturTyp;
					kapazitätswerte.TagesKapa=tagesKap;
					kapazitätswerte.TagesKapaAbweichung=tagesKapAbweichung;
                    kapazitätswerte.ExtraKapa = extraTagesKap;
                    kapazitätswerte.ExtraKapaAbweichung = extraTagesKapAbweichung;
					kapazitätswerte.GesamtKapa=tagesKap+tagesKapAbweichung+extraTagesKap+extraTagesKapAbweichung;

					if(kapazitätswerte.TagesKapa!=0)
					{
						TimeSpan tiSpan= kapazitätswerte.Schichtbeginn- kapazitätswerte.DateBis;
						kapazitätswerte.TeilTagesAuslastungsMinuten = -(int)(tiSpan.TotalMinutes+this.PauseBerechnen(RessourcenFactory.CreateRessource(ressourcenHeaderID),kapazitätswerte.Schichtbeginn.TimeOfDay.ToString(),kapazitätswerte.DateBis.TimeOfDay.ToString()));
					}
					else
					{
						kapazitätswerte.TeilTagesAuslastungsMinuten=0;
					}

					// lefttime is reduced once the minutes of this row are set.
					lefttime=lefttime-kapazitätswerte.TeilTagesAuslastungsMinuten;
				if(tagesKap!=0)
				{
					kapazitätswerte.Prozentanteil=kapazitätswerte.TeilTagesAuslastungsMinuten*100/tagesKap;
				}
				else
				{
					kapazitätswerte.Prozentanteil=0;
				}
					tmparraylist.Add(kapazitätswerte);


				}
			}
			
			
			// Bookings that start strictly inside the shift and end after it; the booked part runs
			// from the booking's start to the shift end.
			query = "SELECT rb.datevon, rb.datebis,feau.aAuftragnummer, rb.Color, rb.aBezeichnung, arbg.aBezeichnung as KomponentenName " +
				"FROM (ressourcenbelegung rb, ressourcenzuordnung rz) JOIN Fertigungsauftrag feau on feau.AuftragID = rb.FEAUID join techPosition tpos on rb.posid = tpos.PositionID join Arbeitsgang arbg on arbg.ArbeitsgangID = tpos.KomponentID WHERE " +
				"rb.datebis > '" + DB_Connection.DateTimeToDBString(schichtende) + 
				"' AND rb.datevon > '" + DB_Connection.DateTimeToDBString(schichtbeginn) +
				"' AND rb.datevon < '" + DB_Connection.DateTimeToDBString(schichtende) +
				"' AND rb.ressourcenbelegungsid = rz.ressourcenbelegungsid" +
				" AND rz.ressourcenheaderid = " + ressourcenHeaderID;

				using( IDataReaderEx reader = dbconn.getResultReaderEx(query))
				{
					while(reader.Read())
					{

						Kapazitätswerte kapazitätswerte= new Kapazitätswerte();
						kapazitätswerte.DateVon=reader.GetDateTime("datevon");
						kapazitätswerte.DateBis=reader.GetDateTime("datebis");
						kapazitätswerte.Schichtbeginn=schichtbeginn;
						kapazitätswerte.Schichtende=schichtende;
						kapazitätswerte.RessourcenHeaderID=ressourcenHeaderID;
						kapazitätswerte.WochenNr=WoNr;
						kapazitätswerte.FertigungsauftragsNr= reader.GetInt32("aAuftragnummer");
						kapazitätswerte.Farbe=reader.GetInt32("Color");
						kapazitätswerte.RessourcenBezeichung=ressourenBezeichnung;
						kapazitätswerte.RessourcenHeaderID=ressourcenHeaderID;
						kapazitätswerte.Arbeitsgangbezeichnung=reader.GetString("KomponentenName");
						kapazitätswerte.StrukturTyp=StrukturTyp;
						kapazitätswerte.TagesKapa=tagesKap;
						kapazitätswerte.TagesKapaAbweichung=tagesKapAbweichung;
                        kapazitätswerte.ExtraKapa = extraTagesKap;
                        kapazitätswerte.ExtraKapaAbweichung = extraTagesKapAbweichung;
						kapazitätswerte.GesamtKapa=tagesKap+tagesKapAbweichung+extraTagesKap+extraTagesKapAbweichung;
					
				

						if(kapazitätswerte.TagesKapa!=0)
						{
							TimeSpan tiSpan= kapazitätswerte.DateVon- kapazitätswerte.Schichtende;
							kapazitätswerte.TeilTagesAuslastungsMinuten= -(int)(tiSpan.TotalMinutes+this.PauseBerechnen(RessourcenFactory.CreateRessource(ressourcenHeaderID),kapazitätswerte.DateVon.TimeOfDay.ToString(),kapazitätswerte.Schichtende.TimeOfDay.ToString()));
						}
						else
						{
							kapazitätswerte.TeilTagesAuslastungsMinuten=0;
						}
						// The same ordering applies here: lefttime is reduced after the minutes
						// are set.
						lefttime=lefttime-kapazitätswerte.TeilTagesAuslastungsMinuten;
                        if (tagesKap != 0)
                        {
                            kapazitätswerte.Prozentanteil = kapazitätswerte.TeilTagesAuslastungsMinuten * 100 / tagesKap;
                        }
                        else
						{
							kapazitätswerte.Prozentanteil=0;
						}

						tmparraylist.Add(kapazitätswerte);


					}
				}
				
				
				// Bookings that lie within the shift, excluding one that exactly matches the shift
				// start and end, because the first query already counts that one.
				query = "SELECT rb.datevon, rb.datebis,feau.aAuftragnummer, rb.Color, rb.aBezeichnung, arbg.aBezeichnung as KomponentenName " +
					"FROM (ressourcenbelegung rb, ressourcenzuordnung rz) JOIN Fertigungsauftrag feau on feau.AuftragID = rb.FEAUID join techPosition tpos on rb.posid = tpos.PositionID join Arbeitsgang arbg on arbg.ArbeitsgangID = tpos.KomponentID WHERE " +
					"rb.datevon >= '" + DB_Connection.DateTimeToDBString(schichtbeginn) + 
					"' AND NOT (rb.datevon = '" + DB_Connection.DateTimeToDBString(schichtbeginn) +
					"' AND rb.datebis = '" + DB_Connection.DateTimeToDBString(schichtende) +
					"') AND rb.datebis <= '" + DB_Connection.DateTimeToDBString(schichtende) +
					"' AND rb.ressourcenbelegungsid = rz.ressourcenbelegungsid" +
					" AND rz.ressourcenheaderid = " + ressourcenHeaderID;


				using(IDataReaderEx reader = dbconn.getResultReaderEx(query))
				{
							while(reader.Read())
							{
								Kapazitätswerte kapazitätswerte= new Kapazitätswerte();
								kapazitätswerte.DateVon=reader.GetDateTime("datevon");
								kapazitätswerte.DateBis=reader.GetDateTime("datebis");
								kapazitätswerte.Schichtbeginn=schichtbeginn;
								kapazitätswerte.Schichtende=schichtende;
								kapazitätswerte.RessourcenHeaderID=ressourcenHeaderID;
								kapazitätswerte.WochenNr=WoNr;
								kapazitätswerte.FertigungsauftragsNr= reader.GetInt32("aAuftragnummer");
								kapazitätswerte.Farbe=reader.GetInt32("Color");
								kapazitätswerte.RessourcenBezeichung=ressourenBezeichnung;
								kapazitätswerte.RessourcenHeaderID=ressourcenHeaderID;
								kapazitätswerte.Arbeitsgangbezeichnung=reader.GetString("KomponentenName");
								kapazitätswerte.StrukturTyp=StrukturTyp;
								kapazitätswerte.TagesKapa=tagesKap;
								kapazitätswerte.TagesKapaAbweichung=tagesKapAbweichung;
                                kapazitätswerte.ExtraKapa = extraTagesKap;
                                kapazitätswerte.ExtraKapaAbweichung = extraTagesKapAbweichung;
								kapazitätswerte.GesamtKapa=tagesKap+tagesKapAbweichung+extraTagesKap+extraTagesKapAbweichung;
						

								if(kapazitätswerte.TagesKapa!=0)
								{
									// Here the booked minutes are the booking's own length minus
									// the pauses that fall between its start and end.
									TimeSpan tiSpan= kapazitätswerte.DateVon- kapazitätswerte.DateBis;
									kapazitätswerte.TeilTagesAuslastungsMinuten= -(int)(tiSpan.TotalMinutes+this.PauseBerechnen( RessourcenFactory.CreateRessource(ressourcenHeaderID),kapazitätswerte.DateVon.TimeOfDay.ToString(),kapazitätswerte.DateBis.TimeOfDay.ToString()));
								}
								else
								{
									kapazitätswerte.TeilTagesAuslastungsMinuten=0;
								}

								// The same ordering applies here: lefttime is reduced after the
								// minutes are set.
								lefttime=lefttime-kapazitätswerte.TeilTagesAuslastungsMinuten;

								if(tagesKap!=0)
								{
									kapazitätswerte.Prozentanteil=kapazitätswerte.TeilTagesAuslastungsMinuten*100/tagesKap;
								}
						
								else
								{
									kapazitätswerte.Prozentanteil=0;
								}
								tmparraylist.Add(kapazitätswerte);


							}
					}
				// Rows from every query reduce lefttime, so this empty row is only added when no
				// minutes were booked.
				if(lefttime == tagesKap) 
				{

					Kapazitätswerte kapazitätswerte= new Kapazitätswerte();
					kapazitätswerte.Schichtbeginn=schichtbeginn;
					kapazitätswerte.Schichtende=schichtende;
					kapazitätswerte.RessourcenHeaderID=ressourcenHeaderID;
					kapazitätswerte.WochenNr=WoNr;
					kapazitätswerte.RessourcenBezeichung=ressourenBezeichnung;
					kapazitätswerte.RessourcenHeaderID=ressourcenHeaderID;
					kapazitätswerte.TagesKapa=tagesKap;
					kapazitätswerte.TagesKapaAbweichung=tagesKapAbweichung;
                    kapazitätswerte.ExtraKapa = extraTagesKap;
                    kapazitätswerte.ExtraKapaAbweichung = extraTagesKapAbweichung;
					kapazitätswerte.GesamtKapa=tagesKap+tagesKapAbweichung+extraTagesKap+extraTagesKapAbweichung;
					// The placeholder row carries the day's capacities but no order, operation or
					// booking times, so the day still shows up in the list.
					kapazitätswerte.TeilTagesAuslastungsMinuten=0;

					if(tagesKap!=0)
					{
						kapazitätswerte.Prozentanteil=kapazitätswerte.TeilTagesAuslastungsMinuten*100/tagesKap;
					}
						
					else
					{
						kapazitätswerte.Prozentanteil=0;
					}
					tmparraylist.Add(kapazitätswerte);
				}

		}
	}
}
