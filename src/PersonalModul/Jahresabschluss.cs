/*
 * Runs the personnel year-end closing for one year, recorded as a row in the UJahresabschluss
 * table. The constructor makes sure that row exists and loads the active staff and temporary
 * workers. Each of those people is then closed through one of the JahresabschlussDurchführen
 * overloads: the time account is calculated first, then for staff the vacation, sick-leave and
 * absence bookings and the carried-over vacation. Static helpers read the closing table and the
 * monthly-closing table so callers can check whether a year can be closed or has already been
 * closed.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;
using System.Data.OleDb;
using Benutzerverwaltung;
using PersonalModul.Arbeitszeiterfassung;


namespace PersonalModul
{

	/// <summary>
	/// Echter Jahresabschluss.
	/// Berechnen.
	/// </summary>
	/// 

	public class Jahresabschluss
	{
		/// <summary>
		/// Taken from the user's connection in the constructor; every instance query and
		/// transaction here runs on it.
		/// </summary>
		public readonly DB_Connection dbConn;

		/// <summary>
		/// Set only when InsertNew actually inserts a row; it stays 0 if the row for the year
		/// already existed.
		/// </summary>
		private int uJahresabschlussID; //Primary Key
		/// <summary>
		/// Only set, to true, by RestansprücheVerfallenLassen, and then written to bVerfallen.
		/// </summary>
		private bool verfallen;
		/// <summary>
		/// The year used in every instance query and compared with each person's stored closing
		/// year.
		/// </summary>
		public int aktAbschlussJahr;

		private User user;
		
		public IList personalliste=new ArrayList() ;
		public IList leiharbeiterliste=new ArrayList() ;

		
		/// <summary>
		/// Jahresabschluss erstellen.
		/// </summary>
		public Jahresabschluss( User usr,   int Jahr)
		{
			
			user=usr;
			dbConn=user.Datenbankverbindung;
			aktAbschlussJahr=Jahr;
			// Runs before the lists are loaded, so a failed insert throws out of the constructor
			// and no lists are built.
			InsertNew();
			
			// Staff are loaded only with the active flag set, the applicant flag cleared and
			// PersID above 1; contract workers below use the same ID cutoff.
			IList ids=dbConn.getSingleColumn("select PersID from Personal where bmitarbeiternochaktiv=1  and bBewerber = 0 and PersID>1");
			if (ids.Count!=0)
			{
				foreach (string personalid in ids)
				{
					Personal p=new Personal(int.Parse(personalid));
					personalliste.Add(p);
				}
			}
			ids=dbConn.getSingleColumn("select LeihArbID from Leiharbeiter where bnochaktiv=1 and LeihArbID>1");
			if (ids.Count!=0)
			{
				foreach (string leiharbeiterid in ids)
				{
					Leiharbeiter l=new Leiharbeiter(int.Parse(leiharbeiterid));
					leiharbeiterliste.Add(l);
				}
			}

		}

		
		/// <summary>
		/// jahresabschlussdurchführen
		/// </summary>

		public bool JahresabschlussDurchführen(Leiharbeiter leiharbeiter)
		{
			try
			{
				// A person already closed for this year counts as success and is left unchanged,
				// so a repeated run reports true.
				if (leiharbeiter.JabJahr==aktAbschlussJahr)
				//wenn bereits abschluss für das Jahr schon durchgeführt - --> nichts machen
				{
					MessageBox.Show(Sprachtools.Translate("Für Fremdmitarbeiter {0} wurde bereits ein Abschluss für das Jahr {1} durchgeführt.",leiharbeiter.VollName,aktAbschlussJahr),  Sprachtools.Translate("Hinweis"),MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
					return true;
				}

				Zeitkonto zk=new Zeitkonto(leiharbeiter);
				bool jabBerechnungErfolgreich=zk.Jahresabschlussberechnen(leiharbeiter,aktAbschlussJahr);
				if (jabBerechnungErfolgreich)
				{
					zk.Save();
				}
				else
				{
					// On a failed calculation the time account is discarded and JabJahr stays
					// unchanged, so this worker is not marked closed and a later run will try
					// again.
					zk.Delete();
					return false;
				}
				
				leiharbeiter.JabJahr=aktAbschlussJahr;
				leiharbeiter.Save();

				return true;
			}
			catch (Exception ex)
			{
			
				FenvitoEvents.Notification(ex,Sprachtools.Translate("Fehler beim Speichern"));
				return false;
			}

		}


		
		
		

		/// <summary>
		/// jahresabschlussdurchführen
		/// </summary>

		public bool JahresabschlussDurchführen(Personal mitarbeiter)
		{
			try
			{
				if (mitarbeiter.jabJahr==aktAbschlussJahr)
					//wenn bereits abschluss für das Jahr schon durchgeführt - --> nichts machen
				{
					MessageBox.Show(Sprachtools.Translate("Für Mitarbeiter {0} wurde bereits ein Abschluss für das Jahr {1} durchgeführt.",mitarbeiter.VollName,aktAbschlussJahr),  Sprachtools.Translate("Hinweis"),MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
					return true;
				}


				// The time account goes first; if it fails, nothing after it (vacation, sick
				// leave, absences, carried-over vacation) is booked for this person.
				Zeitkonto zk=new Zeitkonto(mitarbeiter);
				bool jabBerechnungErfolgreich=zk.Jahresabschlussberechnen(mitarbeiter,aktAbschlussJahr);
				if (jabBerechnungErfolgreich)
				{
					zk.Save();
				}
				else
				{
					zk.Delete();
					return false;
				}
				Urlaubsliste ul=new Urlaubsliste(mitarbeiter,false);
				ul.UrlaubeBuchen(aktAbschlussJahr);
				ul.Save();

				KrankListe kl=new  KrankListe(mitarbeiter,false);
				kl.KrankmeldungenBuchen(aktAbschlussJahr);
				kl.Save() ;

				Fehlzeiten fz=new Fehlzeiten(mitarbeiter,false);
				fz.FehlzeitenBuchen(aktAbschlussJahr);
				fz.Save();


				PersonalEinrichtung personaleinrichtung=PersonalEinrichtung.GetPersonalEinrichtung();
				// When remaining entitlements can expire and the expiry date is on or before the
				// database's current date, the carried-over days become 0. Otherwise the unused
				// days from the vacation list carry over, but only if the person joined in or
				// before the closing year; a later entry year leaves RestVJ as it was.
				if (personaleinrichtung.RestansprücheVerfallen==true)
				{
					if (personaleinrichtung.dateVerfall<=dbConn.GetDate())
					{
						mitarbeiter.RestVJ=new decimal(0);
					}
					else
					{
						if (mitarbeiter.EintrittsDatum.Date.Year <=aktAbschlussJahr)
						{
							mitarbeiter.RestVJ=ul.Resttage;
						}
					}
				}
				else
				{
					if (mitarbeiter.EintrittsDatum.Date.Year <=aktAbschlussJahr)
					{
						mitarbeiter.RestVJ=ul.Resttage;
					}
				}
				mitarbeiter.jabJahr=aktAbschlussJahr;
				// Additional vacation is cleared and the closing year stamped in the same save, so
				// both take effect together.
				mitarbeiter.Zusatzurlaub=0;
				mitarbeiter.Save();
				
				return true;
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification(ex,Sprachtools.Translate("Fehler beim Speichern"));
				return false ;
			}
		}

		

		/// <summary>
		/// eine Zeile mit den bestehenden Angaben in die Datenbank schreiben
		/// </summary>
		public void InsertNew()
		{
			// Returns early if a row for the year already exists, so building a second instance
			// for the same year adds no duplicate row.
			string jab=dbConn.gettext("select UJahresabschlussID from UJahresabschluss where Jahr="+aktAbschlussJahr);
			if (jab!=null) return;
			try
			{
				dbConn.BeginTransaction();
				uJahresabschlussID=dbConn.NextAvailableID("UJahresabschluss", "UJahresabschlussID");
				dbConn.nonquery("insert into UJahresabschluss (UjahresabschlussID,Jahr) values ("+uJahresabschlussID+","+aktAbschlussJahr+");");
				dbConn.Commit();
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification(ex,Sprachtools.Translate("Fehler beim Erstellen"));
				dbConn.Rollback();
				// Rethrows after rollback, so a failed insert also fails the constructor.
				throw ex;
			}
		}



		/// <summary>
		/// Löscht die Datensätze der Jahresabschlüsse
		/// 
		/// </summary>
		public void Delete()
		{
			try
			{
				dbConn.BeginTransaction();
				// Removes every row with this year, not just the one with uJahresabschlussID.
				dbConn.nonquery("delete from UJahresabschluss where Jahr="+aktAbschlussJahr);
				dbConn.Commit();
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification(ex,Sprachtools.Translate("Löschen"));
				dbConn.Rollback();
				throw ex;
			}
		}


		/// <summary>
		/// Verfallene Urlaubsansprüche berechnen (aus dem vorherigen Jahresabschluss)
		/// 
		/// </summary>
		
		public void RestansprücheVerfallenLassen()
		{
			try
			{
				foreach (Personal pers in personalliste)
				{
					Urlaubsliste ur=new Urlaubsliste(pers,false);
					// Example: 5 carried-over days with 3 in Genommen[1] stores 2 as lapsed.
					pers.verfallenerUrl=pers.RestVJ-ur.Genommen[1];
					pers.Save();
				}
				// The flag is written only after every person has been saved; an exception rolls
				// back the flag update, but person records already saved stay saved.
				verfallen=true;
				dbConn.BeginTransaction();
				dbConn.UpdateValues("UJahresabschluss","Jahr="+aktAbschlussJahr,new Parameter("bVerfallen",verfallen));
				dbConn.Commit();
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification(ex,Sprachtools.Translate("Fehler beim Speichern"));
				dbConn.Rollback();
			}

		}


		/// <summary>
		/// welches ist der letzte abgeschlossene jahresabschluss
		/// </summary>

		public static int LetzterJahresabschluss()
		{
			// Unlike AlleAbschlüsse, this query does not exclude the row with ID 0.
			return int.Parse( User.Current.Datenbankverbindung.gettext("select max(jahr) from UJahresabschluss") );
		}


		public static bool ErstabschlussFestlegen
		{
			get
			{
				// The row with ID 0 is a marker: true when its year is 0.
				return (int.Parse( User.Current.Datenbankverbindung.gettext("select jahr from UJahresabschluss where UJahresabschlussID=0") ) == 0);
			}


		}

		public static int[] AlleAbschlüsse()
		{
			IList jahre=User.Current.Datenbankverbindung.getSingleColumn("select jahr from UJahresabschluss where UJahresabschlussID>0 order by jahr asc");
			if (jahre.Count==0)
			{
				// Returns null rather than an empty array when no closings exist, so callers must
				// check for null.
				return null;
			}
			int counter=0 ;
			int[] Abschlüsse=new int[jahre.Count];
			foreach (string year in jahre)
			{
				Abschlüsse[counter]=int.Parse(year);
				counter++;
			}
			return Abschlüsse;

		}
		/// <summary>
		/// prüft ob alle Monatsabschlüsse des Jahres vorhanden sind
		/// </summary>
		public static bool JahresabschlussMöglich(int jahr)
		{
			// The row with ID 0 in PMonatsabschluss holds the year and month of the latest monthly
			// closing.
			int aktuellesMonatsabschlussjahr=int.Parse(User.Current.Datenbankverbindung.gettext("select jahr from PMonatsabschluss where PMonatsabschlussID=0") );

			
			if (aktuellesMonatsabschlussjahr==jahr)
				//letzter Monatsabschluss im aktuellen Jahr
			{
				int letzterMonatsabschluss=int.Parse(  User.Current.Datenbankverbindung.gettext("select monat from PMonatsabschluss where PMonatsabschlussID=0") );

				IList monatsList=User.Current.Datenbankverbindung.getSingleColumn("select monat from PMonatsabschluss where jahr="+jahr+" order by monat asc");
				// For the latest closing year, months from that stored month up to 12 must all be
				// present. Example: month 4 needs exactly 9 rows, 4 through 12, checked in order.
				if (monatsList.Count!=13-letzterMonatsabschluss)
					return false;
			
				for (int monat=0;monat<13-letzterMonatsabschluss ;monat++)
				{
					if (int.Parse( (string) monatsList[monat]) != monat+letzterMonatsabschluss) 
					{
						return false;
					}
				}
				return true;
			}
			else
				//letzter Monatsabschluss im Jahr veangen
			{
				IList monatsList=User.Current.Datenbankverbindung.getSingleColumn("select monat from PMonatsabschluss where jahr="+jahr+" order by monat asc");
				
				// Any other year needs exactly the months 1 to 12, each once, in ascending order.
				if (monatsList.Count!=12)
					return false;
			
				for (int monat=0;monat<12;monat++)
				{
					if (int.Parse( (string) monatsList[monat]) != monat+1) 
					{
						return false;
					}
				}
				return true;
			}
		}

		public static bool Verfallen(int jahr)
		{
			// A missing row or a stored 0 means not lapsed; any other number means lapsed.
			string verfallen=User.Current.Datenbankverbindung.gettext("select bVerfallen from UJahresabschluss where Jahr="+jahr);
			if (verfallen!=null)
			{
				int verfallenWert=int.Parse(verfallen);
				if (verfallenWert==0)return false;
				else return true;
			}
			return false;
		}
	}
}
