/*
 * Memoizes per-worker actual hours, target hours and absence figures from Zeitkonto in
 * caller-owned lists, so repeated requests for the same worker, date range and flag skip
 * recomputation. Each Get scans its list linearly and returns the stored result on a hit. A hit
 * needs both dates, the flag, the worker ID and the worker type to match. On a miss it adds a new
 * entry before computing, then picks the Zeitkonto overload by the worker's runtime type. Nothing
 * is ever removed, so a cache lives as long as the list passed in.
 */
using System;
using System.Collections;

namespace PersonalModul
{
	#region IstStundenbCache
	internal class IststundenCache
	{

		DateTime Von;
		DateTime Bis;
		IMitarbeiter Mitarbeiter;
		bool KomplettesJahr;

		private IststundenCache(IMitarbeiter mitarbeiter, DateTime von, DateTime bis, bool komplettesJahr)
		{
			Von = von;
			Bis = bis;
			Mitarbeiter = mitarbeiter;
			KomplettesJahr = komplettesJahr;
		}

		private float ergebnis;


		/// <summary>
		/// ID and MitarbeiterTyp are compared together, so entries for a staff member and a
		/// temporary worker with the same ID stay apart.
		/// </summary>
		public static float Get(IMitarbeiter mitarbeiter, DateTime von, DateTime bis, bool komplettesJahr, IststundenCacheArrayList cache)
		{
			foreach (IststundenCache item in cache)
			{
				if (von == item.Von
					&& bis == item.Bis
					&& komplettesJahr == item.KomplettesJahr
					&& mitarbeiter.ID == item.Mitarbeiter.ID
					&& mitarbeiter.MitarbeiterTyp == item.Mitarbeiter.MitarbeiterTyp)
				{
					return item.ergebnis;
				}
			}

			// Because the entry is added before its result is computed, an exception from
			// Zeitkonto leaves an entry holding 0, and later calls with the same key return that
			// 0. A worker of any other type also gets 0 cached.
			IststundenCache newitem = new IststundenCache(mitarbeiter, von, bis, komplettesJahr);
			cache.Add(newitem);


			if (mitarbeiter is Personal)
				newitem.ergebnis = Arbeitszeiterfassung.Zeitkonto.Iststunden((Personal) mitarbeiter, von, bis, komplettesJahr);
			else if (mitarbeiter is Leiharbeiter)
				newitem.ergebnis = Arbeitszeiterfassung.Zeitkonto.Iststunden((Leiharbeiter) mitarbeiter, von, bis, komplettesJahr);

			return newitem.ergebnis;
		}
	}

	/// <summary>
	/// A typed subclass with no members, so each Get accepts only its own kind of list.
	/// </summary>
	internal class IststundenCacheArrayList : ArrayList
	{

	}
	#endregion
	#region SollStundenCache
	internal class SollstundenCache
	{

		DateTime Von;
		DateTime Bis;
		IMitarbeiter Mitarbeiter;

		private SollstundenCache(IMitarbeiter mitarbeiter, DateTime von, DateTime bis)
		{
			Von = von;
			Bis = bis;
			Mitarbeiter = mitarbeiter;
		}

		private decimal ergebnis;


		public static decimal Get(IMitarbeiter mitarbeiter, DateTime von, DateTime bis, SollstundenCacheArrayList cache)
		{
			foreach (SollstundenCache item in cache)
			{
				if (von == item.Von
					&& bis == item.Bis
					&& mitarbeiter.ID == item.Mitarbeiter.ID
					&& mitarbeiter.MitarbeiterTyp == item.Mitarbeiter.MitarbeiterTyp)
				{
					return item.ergebnis;
				}
			}

			SollstundenCache newitem = new SollstundenCache(mitarbeiter, von, bis);
			cache.Add(newitem);


			if (mitarbeiter is Personal)
				newitem.ergebnis = Arbeitszeiterfassung.Zeitkonto.Sollstunden((Personal) mitarbeiter, von, bis);
			else if (mitarbeiter is Leiharbeiter)
				newitem.ergebnis = Arbeitszeiterfassung.Zeitkonto.Sollstunden((Leiharbeiter) mitarbeiter, von, bis);

			return newitem.ergebnis;
		}
	}

	internal class SollstundenCacheArrayList : ArrayList
	{
	}
	#endregion
	#region FehlzeitenCache
	internal class FehlzeitenCache
	{

		DateTime Von;
		DateTime Bis;
		IMitarbeiter Mitarbeiter;
		bool MitÜberstunden;
		private FehlzeitenCache(IMitarbeiter mitarbeiter, DateTime von, DateTime bis, bool mitÜberstunden)
		{
			Von = von;
			Bis = bis;
			Mitarbeiter = mitarbeiter;
			MitÜberstunden = mitÜberstunden;
		}

		private float ergebnis;

		public static float Get(IMitarbeiter mitarbeiter, DateTime von, DateTime bis, bool mitÜberstunden, FehlzeitenCacheArrayList cache)
		{
			foreach (FehlzeitenCache item in cache)
			{
				if (von == item.Von
					&& bis == item.Bis
					&& mitÜberstunden == item.MitÜberstunden
					&& mitarbeiter.ID == item.Mitarbeiter.ID
					&& mitarbeiter.MitarbeiterTyp == item.Mitarbeiter.MitarbeiterTyp)
				{
					return item.ergebnis;
				}
			}

			FehlzeitenCache newitem = new FehlzeitenCache(mitarbeiter, von, bis, mitÜberstunden);
			cache.Add(newitem);


			// Only staff records are computed; any other worker type is cached and returned as 0.
			if (mitarbeiter is Personal)
				newitem.ergebnis = Arbeitszeiterfassung.Zeitkonto.Fehlzeiten((Personal) mitarbeiter, von, bis, mitÜberstunden);

			return newitem.ergebnis;
		}
	}

	internal class FehlzeitenCacheArrayList : ArrayList
	{
	}
	#endregion
}
