/*
 * Collects the time accounts returned by Zeitkonto.GetZeitkonten for either a Personal or a
 * Leiharbeiter into a public list, keeping that person and their user. The year-only constructors
 * pass 0 as the month, where the other two pass the given month.
 */
using System.Collections;

namespace PersonalModul.Arbeitszeiterfassung
{
	public class ZeitkontoListe
	{
		private Personal personal;
		private Leiharbeiter leiharbeiter;
		private Benutzerverwaltung.User user;

		/// <summary>
		/// Filled only by the constructors. The field is readonly, but callers can still add to or
		/// remove from the list itself.
		/// </summary>
		public readonly IList ZeitKontoListe = new ArrayList();

		#region Konstruktoren

		public ZeitkontoListe(Personal personal, int Jahr)
		{
			this.personal=personal;
			user=personal.user;
			foreach(Zeitkonto kto in Zeitkonto.GetZeitkonten(personal, Jahr, 0))
			{
				ZeitKontoListe.Add(kto);
			}
		}

		public ZeitkontoListe(Personal personal, int Jahr, int Monat)
		{
			this.personal=personal;
			user=personal.user;
			foreach(Zeitkonto kto in Zeitkonto.GetZeitkonten(personal, Jahr, Monat))
			{
				ZeitKontoListe.Add(kto);
			}
		}

		public ZeitkontoListe(Leiharbeiter leiharbeiter, int Jahr)
		{
			this.leiharbeiter=leiharbeiter;
			user=leiharbeiter.user;
			foreach(Zeitkonto kto in Zeitkonto.GetZeitkonten(leiharbeiter, Jahr, 0))
			{
				ZeitKontoListe.Add(kto);
			}
		}

		public ZeitkontoListe(Leiharbeiter leiharbeiter, int Jahr, int Monat)
		{
			this.leiharbeiter=leiharbeiter;
			user=leiharbeiter.user;
			foreach(Zeitkonto kto in Zeitkonto.GetZeitkonten(leiharbeiter, Jahr, Monat))
			{
				ZeitKontoListe.Add(kto);
			}
		}

		#endregion


	}

}
