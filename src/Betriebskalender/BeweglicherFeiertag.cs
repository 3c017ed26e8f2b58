using System;
using System.Collections;

namespace Betriebskalender
{
	/// <summary>
	/// A movable holiday: a fixed distance in days from Easter Sunday of the year (Gregorian
	/// calendar). User-defined holidays can be based on one of them (basiertBeweglFeiertagID).
	/// </summary>
	public class BeweglicherFeiertag
	{
		// ID, name, days from Easter Sunday, observed in every federal state
		private static readonly object[][] feiertage =
		{
			new object[] { 1, "Karfreitag", -2, true },
			new object[] { 2, "Ostersonntag", 0, true },
			new object[] { 3, "Ostermontag", 1, true },
			new object[] { 4, "Christi Himmelfahrt", 39, true },
			new object[] { 5, "Pfingstsonntag", 49, true },
			new object[] { 6, "Pfingstmontag", 50, true },
			new object[] { 7, "Fronleichnam", 60, false },
		};

		private readonly int id;
		private readonly string bezeichnung;
		private readonly DateTime feiertagsdatum;

		private BeweglicherFeiertag(object[] feiertag, int year)
		{
			id = (int)feiertag[0];
			bezeichnung = (string)feiertag[1];
			feiertagsdatum = Ostersonntag(year).AddDays((int)feiertag[2]);
		}

		public int ID
		{
			get { return id; }
		}

		public string Bezeichnung
		{
			get { return bezeichnung; }
		}

		public DateTime Feiertagsdatum
		{
			get { return feiertagsdatum; }
		}

		/// <summary>Easter Sunday of the year (Gregorian computus).</summary>
		public static DateTime Ostersonntag(int year)
		{
			int a = year % 19, b = year / 100, c = year % 100, d = b / 4, e = b % 4;
			int f = (b + 8) / 25, g = (b - f + 1) / 3, h = (19 * a + b - d - g + 15) % 30;
			int i = c / 4, k = c % 4, l = (32 + 2 * e + 2 * i - h - k) % 7, m = (a + 11 * h + 22 * l) / 451;
			int monat = (h + l - 7 * m + 114) / 31, tag = (h + l - 7 * m + 114) % 31 + 1;
			return new DateTime(year, monat, tag);
		}

		/// <summary>The movable holidays of the date's year that hold in every federal state.</summary>
		public static ArrayList GetBeweglicheFeiertage(int bundeslandID, DateTime datum)
		{
			ArrayList liste = new ArrayList();
			foreach (object[] feiertag in feiertage)
				if ((bool)feiertag[3])
					liste.Add(new BeweglicherFeiertag(feiertag, datum.Year));
			return liste;
		}

		/// <summary>The movable holiday with the ID in the year; ApplicationException for an unknown ID.</summary>
		public static BeweglicherFeiertag GetBeweglichenFeiertag(int id, int year)
		{
			foreach (object[] feiertag in feiertage)
				if ((int)feiertag[0] == id)
					return new BeweglicherFeiertag(feiertag, year);
			throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Der bewegliche Feiertag {0} ist unbekannt.", id));
		}

		public override string ToString()
		{
			return bezeichnung;
		}
	}
}
