using System;
using System.Collections;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace Betriebskalender.Betriebskalender
{
	/// <summary>
	/// A shift of the company calendar (table Betriebskalender): its times, its break, the
	/// weekdays it is worked on (1_Arbeitstag … 7_Arbeitstag, Monday first) and whether it is
	/// worked on holidays. The static methods find the shift a person works on a day: the
	/// person's shift-model set (SchichtModellSetID in Personal or Leiharbeiter) names the models
	/// in force (SchichtModellHistorySet, from Eintrittsdatum to Austrittsdatum, open when NULL);
	/// a model is a rota of WoAnzahl weeks (ModellAufbau: WochenNummer, WochenTag 1..7, SchichtID)
	/// that starts, on the Monday of the entry week, with the week that holds the start shift
	/// (AnfangsschichtID).
	/// </summary>
	public class Betriebskalendar
	{
		private int betriebskalenderID;
		private string bezeichnung;
		private DateTime von;
		private DateTime bis;
		private DateTime pauseVon;
		private DateTime pauseBis;
		private bool arbeitFeiertag;
		private bool modified;
		public bool[] ArbeitstageCheckboxes = new bool[7];

		/// <summary>An empty shift, filled by its caller (no row is read).</summary>
		public Betriebskalendar(bool leer)
		{
		}

		/// <summary>Loads the shift with the ID.</summary>
		public Betriebskalendar(int id)
		{
			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM Betriebskalender WHERE BetriebskalendarID=@id", new Parameter("id", id)))
			{
				if (!dr.Read())
					throw new FenvitoRecordNotFoundException(Fenvito.Globalization.Sprachtools.Translate("Die Schicht {0} wurde nicht gefunden.", id));
				betriebskalenderID = id;
				bezeichnung = dr.GetString("aBezeichnung");
				von = dr.GetDateTime("dateVon");
				bis = dr.GetDateTime("dateBis");
				pauseVon = dr.GetDateTime("datePauseVon");
				pauseBis = dr.GetDateTime("datePauseBis");
				arbeitFeiertag = dr.GetBoolean("ArbeitFeiertag");
				for (int i = 0; i < 7; i++)
					ArbeitstageCheckboxes[i] = dr.GetBoolean((i + 1) + "_Arbeitstag");
			}
		}

		public int BetriebskalenderID
		{
			get { return betriebskalenderID; }
			set { betriebskalenderID = value; }
		}

		public int ID
		{
			get { return betriebskalenderID; }
		}

		public string Bezeichnung
		{
			get { return bezeichnung; }
			set { bezeichnung = value; }
		}

		/// <summary>Start of the shift on each weekday (index 0 = Monday … 6 = Sunday) as "HH:mm".</summary>
		public string[] Von_k
		{
			get { return Tageszeiten(von); }
		}

		/// <summary>End of the shift on each weekday (index 0 = Monday … 6 = Sunday) as "HH:mm".</summary>
		public string[] Bis_k
		{
			get { return Tageszeiten(bis); }
		}

		/// <summary>Start and end of the shift's break on each weekday as "HH:mm"; the shift has one break, the second is empty (00:00–00:00).</summary>
		public string[] P_von1 { get { return Tageszeiten(pauseVon); } }
		public string[] P_bis1 { get { return Tageszeiten(pauseBis); } }
		public string[] P_von2 { get { return Tageszeiten(DateTime.MinValue); } }
		public string[] P_bis2 { get { return Tageszeiten(DateTime.MinValue); } }

		/// <summary>The structure node the shift's deviations are shown for.</summary>
		public int KnotenID;

		/// <summary>Minutes of the two breaks (times "HH:mm") that lie between von and bis.</summary>
		public int PausenzeitBerechnung(string pVon1, string pBis1, string pVon2, string pBis2, string von, string bis, bool alles)
		{
			return Überschneidung(pVon1, pBis1, von, bis) + Überschneidung(pVon2, pBis2, von, bis);
		}

		private static int Überschneidung(string aVon, string aBis, string bVon, string bBis)
		{
			double anfang = Math.Max(TimeSpan.Parse(aVon).TotalMinutes, TimeSpan.Parse(bVon).TotalMinutes);
			double ende = Math.Min(TimeSpan.Parse(aBis).TotalMinutes, TimeSpan.Parse(bBis).TotalMinutes);
			return ende > anfang ? (int)(ende - anfang) : 0;
		}

		/// <summary>Minutes the shift's time-off deviations take from the date (negative).</summary>
		public int TagSchichtenAbweichung(DateTime datum)
		{
			return -AbweichungMinuten(datum, AbweichungStatus.Frei);
		}

		/// <summary>Minutes the shift's extra-work deviations add to the date.</summary>
		public int Extra_TagSchichtenAbweichung(DateTime datum)
		{
			return AbweichungMinuten(datum, AbweichungStatus.MehrArbeit);
		}

		private int AbweichungMinuten(DateTime datum, AbweichungStatus status)
		{
			int minuten = 0;
			foreach (global::Betriebskalender.Betriebskalender.Abweichung ab in global::Betriebskalender.Betriebskalender.Abweichung.GetAbweichungenSortiert(betriebskalenderID))
				if (ab.AbweichungStatus == status && ab.BetrifftTag(datum))
					minuten += ab.BisInMinuten - ab.VonInMinuten;
			return minuten;
		}

		private static string[] Tageszeiten(DateTime zeit)
		{
			string[] ret = new string[7];
			for (int i = 0; i < 7; i++)
				ret[i] = zeit.ToString("HH:mm");
			return ret;
		}

		/// <summary>Minutes of work of the shift on the weekday (dayOfWeek as DayOfWeek counts, Sunday 0); 0 where it is not worked.</summary>
		public int TagKapazitaet(int dayOfWeek, DateTime datum)
		{
			return ArbeitstageCheckboxes[(dayOfWeek + 6) % 7] ? Arbeitsminuten : 0;
		}

		private static Hashtable cacheBetriebskalender;

		/// <summary>While true, GetBetriebskalender keeps every shift it loaded; switching it off empties the cache.</summary>
		public static bool CacheDataFromDB_GetBetriebskalender
		{
			get { return cacheBetriebskalender != null; }
			set
			{
				if (!value)
					cacheBetriebskalender = null;
				else if (cacheBetriebskalender == null)
					cacheBetriebskalender = new Hashtable();
			}
		}

		/// <summary>The shift with the ID (from the cache while it is on).</summary>
		public static Betriebskalendar GetBetriebskalender(int id)
		{
			if (cacheBetriebskalender != null && cacheBetriebskalender.ContainsKey(id))
				return (Betriebskalendar)cacheBetriebskalender[id];
			Betriebskalendar bk = new Betriebskalendar(id);
			if (cacheBetriebskalender != null)
				cacheBetriebskalender.Add(id, bk);
			return bk;
		}

		private static Hashtable cacheFeiertage = new Hashtable();

		/// <summary>The holidays (dates) from von to bis of the state, earliest first.</summary>
		public static ArrayList FeiertageList(DateTime von, DateTime bis, int bundeslandID)
		{
			ArrayList ret = new ArrayList();
			for (DateTime tag = von.Date; tag <= bis.Date; tag = tag.AddDays(1))
			{
				string key = bundeslandID + ":" + tag.ToString("yyyyMMdd");
				if (!cacheFeiertage.ContainsKey(key))
					cacheFeiertage[key] = global::Betriebskalender.Feiertage.IsFeiertag(tag, bundeslandID);
				if ((bool)cacheFeiertage[key])
					ret.Add(tag);
			}
			return ret;
		}

		/// <summary>Forgets the holidays FeiertageList looked up.</summary>
		public static void ResetFeiertagsCache()
		{
			cacheFeiertage.Clear();
		}

		/// <summary>Minutes of work of one day of this shift, its break taken off.</summary>
		private int Arbeitsminuten
		{
			get { return Dauer(von, bis) - Pausenminuten; }
		}

		private int Pausenminuten
		{
			get { return Dauer(pauseVon, pauseBis); }
		}

		/// <summary>Minutes from one time of day to another; past midnight when the end is earlier.</summary>
		private static int Dauer(DateTime anfang, DateTime ende)
		{
			int minuten = (int)(ende.TimeOfDay - anfang.TimeOfDay).TotalMinutes;
			return minuten < 0 ? minuten + 24 * 60 : minuten;
		}

		/// <summary>The calendar window's capacity view of a structure node is not in the checkout.</summary>
		public void KnotenKapazitaet(string knotenid, int dayOfWeek, bool alles)
		{
		}

		/// <summary>The calendar window's deviation view of a structure node is not in the checkout.</summary>
		public void Abweichung(string knotenid, bool alles, string kalenderid, bool knoten, int parentKnotenID)
		{
			modified = true;
		}

		public void SetModified_false()
		{
			modified = false;
		}

		public override string ToString()
		{
			return bezeichnung;
		}

		#region Schicht eines Tages

		/// <summary>
		/// The shift the person (isPersonal) or temporary worker works on the date, or null when
		/// no model is in force, the rota has no shift that day, the shift is not worked on that
		/// weekday, or the day is a holiday the shift is not worked on. lfdTag is the day's place
		/// in the rota (1 = Monday of week 1).
		/// </summary>
		private static Betriebskalendar SchichtAmTag(DateTime datum, int id, bool isPersonal, out int lfdTag)
		{
			lfdTag = 0;
			DB_Connection db = User.Current.Datenbankverbindung;
			datum = datum.Date;
			int schichtModellID = 0, anfangsschichtID = 0;
			DateTime eintritt = DateTime.MinValue;
			using (IDataReaderEx dr = db.getResultReaderEx(
				"SELECT h.SchichtModellID, h.AnfangsschichtID, h.Eintrittsdatum FROM SchichtModellHistorySet h, " +
				(isPersonal ? "Personal p WHERE p.PersID=@id" : "Leiharbeiter p WHERE p.LeihArbID=@id") +
				" AND h.SchichtModellSetID=p.SchichtModellSetID AND h.Eintrittsdatum<=@datum" +
				" AND (h.Austrittsdatum IS NULL OR h.Austrittsdatum>=@datum) ORDER BY h.Eintrittsdatum DESC LIMIT 1",
				new Parameter("id", id), new Parameter("datum", datum)))
			{
				if (!dr.Read())
					return null;
				schichtModellID = dr.GetNullsafeInt("SchichtModellID");
				anfangsschichtID = dr.GetNullsafeInt("AnfangsschichtID");
				eintritt = dr.GetDateTime("Eintrittsdatum").Date;
			}
			int woAnzahl = DB_Connection.DBToInt(db.gettext("SELECT WoAnzahl FROM SchichtModell WHERE SchichtModellID=@id",
				new Parameter("id", schichtModellID)));
			if (woAnzahl <= 0)
				woAnzahl = 1;
			int startwoche = DB_Connection.DBToInt(db.gettext(
				"SELECT WochenNummer FROM ModellAufbau WHERE SchichtModellID=@id AND SchichtID=@schicht ORDER BY WochenNummer, WochenTag LIMIT 1",
				new Parameter("id", schichtModellID), new Parameter("schicht", anfangsschichtID)));
			if (startwoche <= 0)
				startwoche = 1;
			DateTime montag = eintritt.AddDays(-(((int)eintritt.DayOfWeek + 6) % 7));
			int wochen = (int)(datum - montag).TotalDays / 7;
			int woche = (startwoche - 1 + wochen) % woAnzahl + 1;
			int tag = ((int)datum.DayOfWeek + 6) % 7 + 1;
			int schichtID = DB_Connection.DBToInt(db.gettext(
				"SELECT SchichtID FROM ModellAufbau WHERE SchichtModellID=@id AND WochenNummer=@woche AND WochenTag=@tag",
				new Parameter("id", schichtModellID), new Parameter("woche", woche), new Parameter("tag", tag)));
			if (schichtID <= 0)
				return null;
			Betriebskalendar schicht = new Betriebskalendar(schichtID);
			if (!schicht.ArbeitstageCheckboxes[tag - 1])
				return null;
			if (!schicht.arbeitFeiertag && global::Betriebskalender.Feiertage.IsFeiertag(datum))
				return null;
			lfdTag = (woche - 1) * 7 + tag;
			return schicht;
		}

		/// <summary>
		/// The times of the shift the person works on the date (von, bis on that date); false when
		/// the person works no shift that day.
		/// </summary>
		public static bool PersonalToSchicht(DateTime datum, int id, ref int lfdTag, ref DateTime von, ref DateTime bis, bool isPersonal)
		{
			Betriebskalendar schicht = SchichtAmTag(datum, id, isPersonal, out lfdTag);
			if (schicht == null)
				return false;
			von = datum.Date + schicht.von.TimeOfDay;
			bis = datum.Date + schicht.bis.TimeOfDay;
			return true;
		}

		/// <summary>
		/// The person's target minutes of work ([0], breaks taken off) and break minutes ([1]) from
		/// von to bis, both days included.
		/// </summary>
		public static int[] KapazitaetZeitraum(DateTime von, DateTime bis, int id, bool isPersonal)
		{
			int[] ergebnis = new int[2];
			int lfdTag;
			for (DateTime tag = von.Date; tag <= bis.Date; tag = tag.AddDays(1))
			{
				Betriebskalendar schicht = SchichtAmTag(tag, id, isPersonal, out lfdTag);
				if (schicht == null)
					continue;
				ergebnis[0] += schicht.Arbeitsminuten;
				ergebnis[1] += schicht.Pausenminuten;
			}
			return ergebnis;
		}

		/// <summary>
		/// The employee's working days from von to bis, both included: the days of his shifts; on a
		/// day without a shift model in force, Monday to Friday unless a holiday.
		/// </summary>
		public static int AnzahlArbeitstageImZeitraum(DateTime von, DateTime bis, int persID)
		{
			int tage = 0;
			int lfdTag;
			for (DateTime tag = von.Date; tag <= bis.Date; tag = tag.AddDays(1))
			{
				if (HatSchichtmodell(tag, persID))
				{
					if (SchichtAmTag(tag, persID, true, out lfdTag) != null)
						tage++;
				}
				else if (tag.DayOfWeek != DayOfWeek.Saturday && tag.DayOfWeek != DayOfWeek.Sunday
					&& !global::Betriebskalender.Feiertage.IsFeiertag(tag))
					tage++;
			}
			return tage;
		}

		private static bool HatSchichtmodell(DateTime datum, int persID)
		{
			return User.Current.Datenbankverbindung.gettext(
				"SELECT h.SchichtModellHistorySetID FROM SchichtModellHistorySet h, Personal p WHERE p.PersID=@id" +
				" AND h.SchichtModellSetID=p.SchichtModellSetID AND h.Eintrittsdatum<=@datum" +
				" AND (h.Austrittsdatum IS NULL OR h.Austrittsdatum>=@datum) LIMIT 1",
				new Parameter("id", persID), new Parameter("datum", datum.Date)) != null;
		}

		#endregion
	}
}
