/*
 * Represents the close of one month. The public constructor loads all active staff and temporary
 * workers and makes sure a PMonatsabschluss row exists for Jahr and Monat.
 * MonatsabschlussDurchführen then closes one person: it computes the time account, books
 * attendances and advances their last closed month. The private constructor, reached through
 * LetzterMonatsabschluss, loads only the newest stored month. The static members read the current
 * user's connection.
 */
namespace PersonalModul
{
	using System;
	using System.Data;
	using System.Collections;
	using System.Windows.Forms;
	using PersonalModul.Arbeitszeiterfassung;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Data;
	using Fenvito.Globalization;

	/// <summary>
	/// Zusammenfassung für Monatsabschluss.
	/// </summary>
	public class Monatsabschluss
	{
		/// <summary>
		/// Set only when InsertNew creates a row or the private constructor loads one; if the month
		/// row already exists, the public constructor leaves it at 0.
		/// </summary>
		private int monatsabschlussID;
		public int ID
		{
			get
			{
				return monatsabschlussID;
			}
		}
		private WindowsControlLibrary.DB_Connection dbConn;
		private Benutzerverwaltung.User user;
		public int Jahr;
		public int Monat;
		/// <summary>
		/// Both lists are filled only by the public constructor and stay empty for an instance from
		/// LetzterMonatsabschluss.
		/// </summary>
		public IList personalliste = new ArrayList();		
		public IList leiharbeiterliste = new ArrayList();
		public Monatsabschluss(Benutzerverwaltung.User usr,int jahr,int monat)
		{
			user = usr;
			dbConn = user.Datenbankverbindung;
			this.Jahr = jahr;
			this.Monat = monat;

			// Selects active, non-applicant staff with PersID above 1. The foreach below casts
			// each value to string before parsing.
			IList liste = dbConn.getSingleColumn("select PersID from personal where bmitarbeiternochaktiv=1 and bBewerber = 0  and PersID>1");
			// With no active staff personalliste stays empty; the month record and temporary
			// workers are still handled below.
			foreach(string val in liste)
			{
				Personal p = new Personal(int.Parse(val));
				personalliste.Add(p);
			}

			// The month record is created between the two loads.
			InsertNew();

			// Leiharbeiter laden
			liste.Clear();
			// liste is replaced by a new result; the Clear above only empties the staff ID list.
			liste = dbConn.getSingleColumn("select LeihArbID from Leiharbeiter where bnochaktiv=1 and LeihArbID>1");
			// Returning here leaves leiharbeiterliste empty, which is the same result the loop
			// would give.
			if(liste.Count == 0)
			{
				return;
			}

			foreach(string val in liste)
			{
				Leiharbeiter l = new Leiharbeiter(int.Parse(val));
				leiharbeiterliste.Add(l);
			}
		}

		private Monatsabschluss()
		{
			try
			{
                // Sorting by jahr and then monat, both descending, makes the single row returned
                // the latest month. An empty table or any read error ends in the load-error
                // exception.
                using (IDataReaderEx reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM PMonatsabschluss order by jahr desc, monat desc limit 1"))
                {
                    if (!reader.Read())
                        throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
                    Monat = reader.GetInt32("monat");
                    Jahr = reader.GetInt32("jahr");
                    monatsabschlussID = reader.GetInt32("PMonatsabschlussID");
                }
			}
			catch (Exception)
			{
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Einrichtung aufgetreten."));
			}
		}

		/// <summary>
		/// Runs without a transaction, and its errors are only notified, so the constructor
		/// continues loading temporary workers.
		/// </summary>
		private void InsertNew()
		{			
			string DbMonatsabschluss = dbConn.gettext("select PMonatsabschlussID from PMonatsabschluss where Jahr=" + Jahr + " and Monat=" + Monat);
			if (DbMonatsabschluss != null)
				return;
			
			try
			{
				monatsabschlussID = dbConn.NextAvailableID("PMonatsabschluss", "PMonatsabschlussID");
				dbConn.InsertValues("PMonatsabschluss", new Parameter("PMonatsabschlussID", monatsabschlussID),new Parameter("Jahr",Jahr), new Parameter("Monat",Monat));
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification(ex, Sprachtools.Translate("Fehler beim Erstellen"));
			}
		}
		/// <summary>
		/// Deletes by Jahr and Monat rather than by ID, so it also works when monatsabschlussID
		/// stayed 0; errors are notified and rolled back, not thrown.
		/// </summary>
		public void Delete()
		{
			try
			{
				dbConn.BeginTransaction();
				dbConn.nonquery("delete from PMonatsabschluss where Jahr=" + Jahr + " and Monat=" + Monat);
				dbConn.Commit();				
			}
			catch(Exception ex)
			{
				FenvitoEvents.Notification(ex,Sprachtools.Translate("Löschen"));
				dbConn.Rollback();
			}
		}
		/// <summary>
		/// Step order matters: the already-closed check first, then the time account, and
		/// attendance booking only if the account calculation succeeded. None of these steps runs
		/// in a shared transaction here, and any exception gives false.
		/// </summary>
		public bool MonatsabschlussDurchführen(Personal personal)
		{
			try
			{
				if(personal.dtAbschlussmonat.Year == Jahr && personal.dtAbschlussmonat.Month == Monat)
				{
					MessageBox.Show(Sprachtools.Translate("Für Mitarbeiter {0} wurde bereits ein Abschluss für den Monat {1}/{2} durchgeführt.",personal.VollName,Monat,Jahr),
									Sprachtools.Translate("Hinweis"),MessageBoxButtons.OK,MessageBoxIcon.Information);
					// An already closed month counts as success, so callers get true without any
					// recalculation.
					return true;
				}
				Zeitkonto z = new Zeitkonto(personal);
				if(z.Arbeitszeitkontoberechnen(personal, Monat, Jahr))
					z.Save();
				else
				{
					// A failed calculation deletes the time account and returns before attendances
					// or dtAbschlussmonat are touched.
					z.Delete();
					return false;
				}

				AnwesenheitListe liste = new AnwesenheitListe(personal,Monat, Jahr);
				liste.AnwesenheitenBuchen(Monat, Jahr);
				liste.Save();

				// December 1 of the previous year plus Monat months gives the first of the closed
				// month; Monat 3 yields March 1 of Jahr, and Monat 12 yields December 1 of Jahr.
				personal.dtAbschlussmonat = new DateTime(Jahr-1, 12, 1).AddMonths(Monat);
				personal.Save();

				return true;
			}
			catch(Exception ex)
			{
				FenvitoEvents.Notification(ex,Sprachtools.Translate("Fehler beim Speichern"));
				return false;
			}
		}

		/// <summary>
		/// Same sequence as the staff overload, applied to a temporary worker.
		/// </summary>
		public bool MonatsabschlussDurchführen(Leiharbeiter leiharbeiter)
		{
			try
			{
				if(leiharbeiter.dtAbschlussmonat.Year == Jahr && leiharbeiter.dtAbschlussmonat.Month== Monat)
				{
					MessageBox.Show(Sprachtools.Translate("Für Fremdmitarbeiter {0} wurde bereits ein Abschluss für den Monat {1}/{2} durchgeführt.",leiharbeiter.VollName,Monat,Jahr),
									Sprachtools.Translate("Hinweis"),MessageBoxButtons.OK,MessageBoxIcon.Information);
					return true;
				}
				Zeitkonto z = new Zeitkonto(leiharbeiter);
				if(z.Arbeitszeitkontoberechnen(leiharbeiter, Monat, Jahr))
					z.Save();
				else
				{
					z.Delete();
					return false;
				}

				AnwesenheitListe liste = new AnwesenheitListe(leiharbeiter,Monat, Jahr);
				liste.AnwesenheitenBuchen(Monat, Jahr);
				liste.Save();

				leiharbeiter.dtAbschlussmonat = new DateTime(Jahr-1, 12, 1).AddMonths(Monat);
				leiharbeiter.Save();

				return true;
			}
			catch(Exception ex)
			{
				FenvitoEvents.Notification(ex,Sprachtools.Translate("Fehler beim Speichern"));
				return false;
			}
		}
		/// <summary>
		/// Always reads through the current user's connection, not through a given user.
		/// </summary>
		public static Monatsabschluss LetzterMonatsabschluss()
		{
			return new PersonalModul.Monatsabschluss();
		}
		public static bool ErstabschlussFestlegen
		{
			get
			{
				// True when the row with ID 0 has jahr plus monat equal to 0; if that query yields
				// no text, int.Parse throws.
				return int.Parse(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select jahr+monat from PMonatsabschluss where PMonatsabschlussID=0")) == 0;
			}
		}
        public static int[] AlleAbschlüsseDesJahres(int jahr)
        {
            IList result = Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn("SELECT monat FROM PMonatsabschluss WHERE jahr=" + jahr + " and PMonatsabschlussID>0 order by monat asc");
            // No closes for the year gives null, not an empty array.
            if (result.Count == 0)
                return null;
            int[] months = new int[result.Count];
            int i = 0;
            // Rows 1 and 3 for the year give [1, 3]; the row with ID 0 is excluded by the query.
            foreach (string month in result)
            {
                months[i] = int.Parse(month);
                i++;
            }
            return months;
        }
    }
}
