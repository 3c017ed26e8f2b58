using System;
using System.Collections;
using WindowsControlLibrary;

namespace PersonalModul
{
	/// <summary>
	/// The attendance entries of an employee or temporary worker in one month; the month-end
	/// closing books them (bGebucht).
	/// </summary>
	public class AnwesenheitListe
	{
		private readonly ArrayList anwListe = new ArrayList();

		public AnwesenheitListe(Personal personal, int monat, int jahr)
		{
			DateTime von = new DateTime(jahr, monat, 1);
			anwListe.AddRange(Anwesenheit.GetAnwesenheiten(personal, von, von.AddMonths(1).AddDays(-1)));
		}

		public AnwesenheitListe(Leiharbeiter leiharbeiter, int monat, int jahr)
		{
			DateTime von = new DateTime(jahr, monat, 1);
			foreach (string id in Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn(
				"SELECT AnwesenheitID FROM anwesenheit WHERE LeihArbID=@id AND dateDatum>=@von AND dateDatum<=@bis ORDER BY dateDatum",
				new Parameter("id", leiharbeiter.ID), new Parameter("von", von), new Parameter("bis", von.AddMonths(1).AddDays(-1))))
				anwListe.Add(new Anwesenheit(leiharbeiter, int.Parse(id)));
		}

		/// <summary>The entries (Anwesenheit) of the month.</summary>
		public ArrayList AnwListe
		{
			get { return anwListe; }
		}

		/// <summary>Marks the entries of the month as booked.</summary>
		public void AnwesenheitenBuchen(int monat, int jahr)
		{
			foreach (Anwesenheit a in anwListe)
				if (a.Datum != null && a.Datum.Date.Month == monat && a.Datum.Date.Year == jahr)
					a.Gebucht = true;
		}

		public void Save()
		{
			foreach (Anwesenheit a in anwListe)
				a.Save();
		}

		/// <summary>The IDs (as text) of the employee's attendance entries on the day.</summary>
		public static IList AnwesenheitVorhanden(DateTime datum, Personal personal)
		{
			return Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn(
				"SELECT AnwesenheitID FROM anwesenheit WHERE PersID=@id AND dateDatum=@datum",
				new Parameter("id", personal.ID), new Parameter("datum", datum.Date));
		}

		/// <summary>The IDs (as text) of the temporary worker's attendance entries on the day.</summary>
		public static IList AnwesenheitVorhanden(DateTime datum, Leiharbeiter leiharbeiter)
		{
			return Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn(
				"SELECT AnwesenheitID FROM anwesenheit WHERE LeihArbID=@id AND dateDatum=@datum",
				new Parameter("id", leiharbeiter.ID), new Parameter("datum", datum.Date));
		}
	}
}
