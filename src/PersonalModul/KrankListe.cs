using System;
using System.Collections;
using System.Collections.Generic;
using WindowsControlLibrary;

namespace PersonalModul
{
	public class KrankListe
	{
		//enthält die einzelnen Krankmeldungs-Povos
		public readonly IList KListe = new ArrayList();

		//aktueller Mitarbeiter
		public readonly Personal mitarbeiter;

		/// <summary>
		/// Lädt die Krankmeldungen des übergebenen Mitarbeiters
		/// </summary>
		/// <param name="pers"></param>
		public KrankListe(Personal pers)
		{
			this.mitarbeiter = pers;

			// The IDs are read first and the full rows are then loaded through
			// KrankmeldungenLaden.
			System.Collections.IList rtsl;
			rtsl = mitarbeiter.dbConn.getSingleColumn("select KrankmeldID from Krankmeldungen where PersID="+mitarbeiter.PersID+" order by datekrankVon desc");

			if (rtsl.Count==0)
				return;

			// The sort order is applied within each loaded batch of 200 IDs.
			foreach(Krankmeldung krank in Krankmeldung.KrankmeldungenLaden(pers,null, rtsl, "order by datekrankVon desc"))
			{
				this.KListe.Add(krank);
			}
		}
		/// <summary>
		/// Lädt alle gebuchten oder nicht gebuchten Krankmelungen abhängig vom Parameter gebucht
		/// </summary>
		/// <param name="pers"></param>
		/// <param name="gebucht">Ist true oder false</param>
		public KrankListe(Personal pers, bool gebucht)
		{
			this.mitarbeiter = pers;
			System.Collections.IList rtsl;
			// The booking state is passed as a parameter rather than built into the query text.
			rtsl = mitarbeiter.dbConn.getSingleColumn("select KrankmeldID from Krankmeldungen where PersID="+mitarbeiter.PersID+" and bgebucht=? order by datekrankVon desc", new Parameter("bGebucht", gebucht));

			if (rtsl.Count==0)
				return;

			foreach(Krankmeldung krank in Krankmeldung.KrankmeldungenLaden(pers,null, rtsl, "order by datekrankVon desc"))
			{
				this.KListe.Add(krank);
			}
		}


		/// <summary>
		/// Erzeugt ein KrankmeldungsArray des gegebenen Mitarbeiters und dem dazugehörigen Datum
		/// </summary>
		/// <param name="pers"></param>
		/// <param name="datum"></param>
		public KrankListe(Personal pers, DateTime datum)
		{
			this.mitarbeiter = pers;
			IList rtsl;
			// Selects notes whose period contains the given date, with both ends included.
			rtsl = mitarbeiter.dbConn.getSingleColumn(
				"select KrankmeldID from Krankmeldungen "
				+ "where PersID="+mitarbeiter.PersID+" and '"
				+WindowsControlLibrary.DB_Connection.DateTimeToDBString(datum)
				+"'>=dateKrankVon and '"		
				+WindowsControlLibrary.DB_Connection.DateTimeToDBString(datum)
				+"'<=dateKrankBis"
				);

			if (rtsl.Count==0)
				return;

			foreach(Krankmeldung krank in Krankmeldung.KrankmeldungenLaden(pers,null, rtsl, ""))
			{
				this.KListe.Add(krank);
			}
		}

		/// <summary>
		/// Erzeugt eine KrankListe aller Krankmeldungen, in dem mindestens ein Tag im angegebenem Monat lag
		/// </summary>
		/// <param name="pers"></param>
		/// <param name="monat"></param>
		/// <param name="jahr"></param>
		public KrankListe(Personal pers, int monat, int jahr)
		{
			this.mitarbeiter = pers;
			DateTime von = new DateTime(jahr,monat,1);
			DateTime bis = new DateTime(jahr,monat,DateTime.DaysInMonth(jahr,monat));
			IList rtsl;
			// A note matches if it neither ends before the first of the month nor starts after its
			// last day. Example: a note from the 28th of one month to the 3rd of the next is
			// listed for both months.
			rtsl = mitarbeiter.dbConn.getSingleColumn(
				"select KrankmeldID from Krankmeldungen "
				+ "where PersID="+mitarbeiter.PersID
				+ " and not(dateKrankBis<'"
				+ WindowsControlLibrary.DB_Connection.DateTimeToDBString(von)
				+ "' or dateKrankVon>'"
				+ WindowsControlLibrary.DB_Connection.DateTimeToDBString(bis)
				+ "') order by dateKrankVon");

			if (rtsl.Count==0)
				return;

			foreach(Krankmeldung krank in Krankmeldung.KrankmeldungenLaden(pers,null, rtsl,"order by dateKrankVon"))
			{
				this.KListe.Add(krank);
			}
		}

		/// <summary>
		/// Prüft, ob der Mitarbeiter am gegebenen Datum krank geschrieben ist
		/// Wenn ja, wird das Ende der Krankmeldung zurückgegeben, sonst DateTime.MinValue
		/// </summary>
		/// <param name="pers">Der zu testende Mitarbeiter</param>
		/// <param name="date">Das zu testende Datum</param>
		/// <returns></returns>
		public static DateTime KStatus (Personal pers, DateTime date)
		{
			DateTime returnDateTime = DateTime.MinValue;
			// Only the first matching row is read; if notes overlap, their order decides which end
			// date is returned.
			using (IDataReaderEx pReader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
				"select * from Krankmeldungen where "
			+"PersID=" + pers.ID.ToString()
			+" and '"	
			+WindowsControlLibrary.DB_Connection.DateTimeToDBString(date)
			+"'>=dateKrankVon and '"
			+WindowsControlLibrary.DB_Connection.DateTimeToDBString(date)
			+"' <= dateKrankBis"
			))
			{
				if (pReader.Read())
				{
					returnDateTime = pReader.GetDateTime("dateKrankBis");
				}
			}
			return returnDateTime;
		}



		/// <summary>
		/// Berechnet die Anzahl der Krankheitstage der gefundenen Krankmeldungen
		/// </summary>
		/// <returns></returns>
		public int[] TageAkt()
        {
            // Index 0 sums notes of year AktAbschlussJahr+1 and index 1 sums notes of year
            // AktAbschlussJahr+2. Notes of any other year are left out.
            int[] Tage = new int[2];

            foreach (Krankmeldung k in KListe)
            {
                if (k.KrankJahr == mitarbeiter.AktAbschlussJahr + 1)
                    Tage[0] = Tage[0] + k.KrankenTage(k.KrankVon.Date, k.KrankBis.Date);
                else if (k.KrankJahr == mitarbeiter.AktAbschlussJahr + 2)
                    Tage[1] = Tage[1] + k.KrankenTage(k.KrankVon.Date, k.KrankBis.Date);
            }

            return Tage;
        }
		/// <summary>
		/// Berechnet Anzahl der Krankheitstage, die im Vorjahr NICHT gebucht wurden.
		/// </summary>
		/// <returns></returns>
		public int TageVJ()
		{
			int Tage=0;
			foreach (Krankmeldung k in KListe)
			{
				Tage = Tage + k.KrankenTage(k.KrankVon.Date, k.KrankBis.Date);	
			}
			// The total minus both current-year sums leaves the days of notes in any other year.
			// Example: total 12, current sums 5 and 3 give 4.
			return Tage - TageAkt()[0] - TageAkt()[1];
		}


		/// <summary>
		/// Mark Krankmeldungen als gebucht
		/// </summary>
		/// <param name="jahr"></param>
		public void KrankmeldungenBuchen(int jahr)
		{
			foreach (Krankmeldung krank in this.KListe)
			{
				if (krank.KrankJahr == jahr)
				{
					// This only changes the objects in memory; Save writes the flag to the
					// database.
					krank.Gebucht = true;
				}
			}
		}		

		/// <summary>
		/// Speichert die einzelnen Krankmeldungen 
		/// </summary>
		public void Save()
		{
			foreach (Krankmeldung krank in this.KListe)
			{
				krank.Save();
			}
		}

		public void Delete()
		{
			// Removes every note row of the employee, while KListe keeps its loaded objects.
			this.mitarbeiter.dbConn.nonquery("delete from Krankmeldungen where PersID=" + this.mitarbeiter.PersID);
		}
	}//Ende Class KrankListe
}//End Namespace
