using System;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace PersonalModul
{
	/// <summary>
	/// Stellt eine Liste von Fehlzeiten eines Personalbeschäftigten mit der notwendigen Funktionalität bereit.
	/// </summary>
	public class Fehlzeiten
	{
		private Personal personal;
		/// <summary>
		/// Feld, dass die Fehlzeiten enthaelt
		/// </summary>
		public readonly System.Collections.IList Fehlzeitenliste = new System.Collections.ArrayList();
		/// <summary>
		/// Konstruktor der Klasse Fehlzeiten
		/// </summary>
		/// <param name="pers">Der Personalbeschäftigte an den die Fehlzeiten gebunden sind</param>
		/// <param name="gebucht">Wahr laedt alle Fehlzeiten die auch gebucht sind</param>
		public Fehlzeiten(Personal pers, bool gebucht)
		{
			personal = pers;

			// IDs come sorted here, but the load query adds its own ORDER BY, because the chunks
			// are not read in order.
			System.Collections.IList IDs = personal.dbConn.getSingleColumn("select FehlzeitID from Fehlzeit where PersID=" + personal.ID + " and bgebucht=? ORDER BY dateVon desc",
				new Parameter("bGebucht", gebucht));

			if (IDs.Count == 0) return;

			foreach (Fehlzeit fz in Fehlzeit.FehlzeitenLaden(pers, null, IDs, "ORDER BY dateVon desc"))
				this.Fehlzeitenliste.Add(fz);
		}

		/// <summary>
		/// Konstruktor der Klasse Fehlzeiten
		/// </summary>
		/// <param name="pers">Der Personalbeschäftigte an den die Fehlzeiten gebunden sind</param>
		/// <param name="datum">Das Datum an welchem alle Fehlzeiten des Personalbeschäftigten geladen werden</param>
		public Fehlzeiten(Personal pers, DateTime datum)
		{
			personal = pers;
			// An absence without an end date only counts on its start day; otherwise the day must
			// lie between start and end, both included.
			System.Collections.IList IDs = personal.dbConn.getSingleColumn("select FehlzeitID from Fehlzeit where PersID=" + personal.ID
				+ " and ((dateBis is not null and '" + DB_Connection.DateTimeToDBString(datum) + "'>=dateVon and '" + DB_Connection.DateTimeToDBString(datum) + "'<=dateBis)"
				+ " OR (dateBis is null and dateVon='" + DB_Connection.DateTimeToDBString(datum) + "'))");

			if (IDs.Count == 0) return;

			foreach (Fehlzeit fz in Fehlzeit.FehlzeitenLaden(pers, null, IDs, ""))
				this.Fehlzeitenliste.Add(fz);
		}

		/// <summary>
		/// Konstruktor der Klasse Fehlzeiten
		/// </summary>
		/// <param name="pers">Der Personalbeschäftigte an den die Fehlzeiten gebunden sind</param>
		/// <param name="monat">Der Monat der geladen werden soll</param>
		/// <param name="jahr">Das Jahr</param>
		public Fehlzeiten(Personal pers, int monat, int jahr)
		{
			personal = pers;

			string m = monat.ToString();
			// The month is padded to two digits so the LIKE pattern matches the stored "yyyy-MM-"
			// form, for example "2024-03-%".
			if (m.Length == 1) m = "0" + m;

			DateTime dateVon = new DateTime(jahr, monat, 1);
			// The last day of the month comes from DaysInMonth, so February in a leap year ends on
			// the 29th.
			DateTime dateBis = new DateTime(jahr, monat, DateTime.DaysInMonth(jahr, monat));

			//Damit monatsübergreifende Fehlzeiten gefunden werden, muss der Zeitraum "monat"
			//in einem Expression-Ausdruck als Schnittmenge verwendet werden
			System.Collections.IList IDs = personal.dbConn.getSingleColumn("select FehlzeitID from Fehlzeit where PersID=" + personal.PersID +
					" and ((dateBis is null and dateVon like '" + jahr + "-" + m + "-%') OR (not(dateBis<'" + DB_Connection.DateTimeToDBString(dateVon) + "' or dateVon>'" +
					DB_Connection.DateTimeToDBString(dateBis) + "'))) order by dateVon,timeVon"
					);

			if (IDs.Count == 0) return;

			foreach (Fehlzeit fz in Fehlzeit.FehlzeitenLaden(pers, null, IDs, "order by dateVon,timeVon"))
				this.Fehlzeitenliste.Add(fz);
		}

		/// <summary>
		/// Ermittelt die Fehlzeiten an einem Datum
		/// </summary>
		/// <param name="pers">Der Personalbeschäftigte</param>
		/// <param name="datum">Das Datum</param>
		/// <returns>Liste an FehlzeitIDs</returns>
		public static System.Collections.IList FehlzeitVorhanden(Personal pers, DateTime datum)
		{
			return Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn("select FehlzeitID from Fehlzeit where PersID=" + pers.ID
				+ " and ((dateBis is null and dateVon='" + DB_Connection.DateTimeToDBString(datum)
				+ "') OR ('" + DB_Connection.DateTimeToDBString(datum) + "'>=dateVon and '" + DB_Connection.DateTimeToDBString(datum) + "'<= dateBis))");
		}

		/// <summary>
		/// Setzt alle Fehlzeiten auf gebucht. Wird für den Prüfungszeitraum des Jahresabschlusses verwendet, um die Fehlzeiten zu sperren.
		/// </summary>
		/// <param name="jahr">Das Jahr</param>
		public void FehlzeitenBuchen(int jahr)
		{
			foreach (Fehlzeit f in Fehlzeitenliste)
				if (f.Buchungsjahr == jahr) f.Gebucht = true;
		}

		/// <summary>
		/// Speichert alle Fehlzeiten dieser Liste
		/// </summary>
		public void Save()
		{
			foreach (Fehlzeit f in Fehlzeitenliste) f.Save();
		}

		public void Delete()
		{
			// This removes every absence of the employee from the database, not only those in this
			// list, and leaves the list unchanged.
			personal.dbConn.DeleteMultipleRows("Fehlzeit", "PersID=" + personal.ID);
		}
	}//Fehlzeiten
}
