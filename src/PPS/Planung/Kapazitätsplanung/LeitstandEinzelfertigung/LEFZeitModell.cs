/*
 * Turns named working-time models from the database into concrete, dated availability periods, and
 * converts minutes to pixels for the planning display. Anzeigemodus supplies a scale factor and
 * step width for each zoom level. LEFzeitmodell keeps one day slot per day type (weekday,
 * Saturday, Sunday, holiday) under a model name, and it loads, saves and deletes those rows.
 * LadeEinträge merges models, their validity periods, single-day overrides and a holiday list into
 * runs of consecutive days that have availability. All database access goes through
 * User.Current.Datenbankverbindung.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Windows.Forms;

using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// Zoom levels of the planning display and the arithmetic that maps time to screen width.
	/// </summary>
	public class Anzeigemodus
	{
		/// <summary>
		/// 60 * 24 / 1440 is 1, so each value equals its leading number: 1, 2, 4, 8, 36, 120 and
		/// 240. MinutenZuPixel divides by 120, so the value is the number of pixels per 120
		/// minutes.
		/// </summary>
		public enum Art
		{
			Woche_klein = 60 * 24 / 1440,
			Woche_mittel = 2 * 60 * 24 / 1440,
			Woche_groß = 4 * 60 * 24 / 1440,
			Tag_klein = 8 * 60 * 24 / 1440,
			Tag_groß = 36 * 60 * 24 / 1440,
			Stunde_klein = 120 * 60 * 24 / 1440,
			Stunde_groß = 240 * 60 * 24 / 1440
		}

		/// <summary>
		/// Returns 120 for both hour modes, 108 for Tag_groß and 96 for Tag_klein. Any other value,
		/// including all three week modes, falls through to 84.
		/// </summary>
		public static int Schrittweite(Anzeigemodus.Art art)
		{
			if (art == Anzeigemodus.Art.Stunde_groß)
			{
				return 240 / 2;
			}
			else if (art == Anzeigemodus.Art.Stunde_klein)
			{
				return 240 / 2;
			}
			else if (art == Anzeigemodus.Art.Tag_groß)
			{
				return 216 / 2;
			}
			else if (art == Anzeigemodus.Art.Tag_klein)
			{
				return 192 / 2;
			}
			return 168 / 2;
		}

		/// <summary>
		/// Built once and then shared, so every call returns the same array instance and a change
		/// made by one caller is seen by later callers.
		/// </summary>
		private static object[] array = null;
		public static object[] GetAnzeigeModi()
		{
			if (array == null)
			{
				// Ordered from the finest zoom to the coarsest.
				array = new object[7] {
					Anzeigemodus.Art.Stunde_groß, 
					Anzeigemodus.Art.Stunde_klein, 
					Anzeigemodus.Art.Tag_groß, 
					Anzeigemodus.Art.Tag_klein, 
					Anzeigemodus.Art.Woche_groß, 
					Anzeigemodus.Art.Woche_mittel, 
					Anzeigemodus.Art.Woche_klein
				};
			}
			return array;
		}

		public static int MinutenZuPixel(double minuten, Anzeigemodus.Art art)
		{
			// The result is minutes times the factor divided by 120, rounded with Math.Round's
			// default to-even rule. For example, 90 minutes at Tag_groß gives 90 * 36 / 120 = 27
			// pixels, and a full day of 1440 minutes at Woche_klein gives 12 pixels.
			return (int)System.Math.Round(minuten * (int)art * (double)1 / 120);
		}
	}
}

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
	/// <summary>
	/// A named working-time model that holds one LEFzeitmodellTag for each recurring day type. All
	/// database rows that share a Bezeichnung belong to one model.
	/// </summary>
	public class LEFzeitmodell
	{
		public string Bezeichnung = "";
		/// <summary>
		/// Holds the time ranges for Monday to Friday. The other three slots hold them for
		/// Saturday, Sunday and holidays.
		/// </summary>
		internal LEFzeitmodellTag tagWochentag;
		internal LEFzeitmodellTag tagSamstag;
		internal LEFzeitmodellTag tagSonntag;
		internal LEFzeitmodellTag tagFeiertag;

		/// <summary>
		/// Fills all four slots with an empty day, each tagged with its type and this model's name.
		/// </summary>
		internal LEFzeitmodell(string bezeichnung)
		{
			this.Bezeichnung = bezeichnung;

			tagWochentag = new LEFzeitmodellTag();
			tagWochentag.Typ = LEFzeitmodellTyp.WOCHENTAG;
			tagWochentag.Bezeichnung = bezeichnung;

			tagSamstag = new LEFzeitmodellTag();
			tagSamstag.Typ = LEFzeitmodellTyp.SAMSTAG;
			tagSamstag.Bezeichnung = bezeichnung;

			tagSonntag = new LEFzeitmodellTag();
			tagSonntag.Typ = LEFzeitmodellTyp.SONNTAG;
			tagSonntag.Bezeichnung = bezeichnung;

			tagFeiertag = new LEFzeitmodellTag();
			tagFeiertag.Typ = LEFzeitmodellTyp.FEIERTAG;
			tagFeiertag.Bezeichnung = bezeichnung;
		}

		/// <summary>
		/// Reads only the model header rows without their time entries, and skips single-day rows.
		/// Keying the SortedList by name merges the rows of one model into one object and returns
		/// the models sorted by name.
		/// </summary>
		public static IList<LEFzeitmodell> LadeModellNamen()
		{
			string sql = "SELECT DISTINCT m.LEFzeitmodellID, m.aBezeichnung, m.eTyp, m.dateTag " +
				"FROM LEFzeitmodell m " +
				"WHERE m.eTyp != " + (int)LEFzeitmodellTyp.EINZELTAG + " " +
				"ORDER BY m.aBezeichnung";

			SortedList<string, LEFzeitmodell> list = new SortedList<string, LEFzeitmodell>();
			using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				while (reader.Read())
				{
					LEFzeitmodell m;
					// A model has one row per day type, so a name that is already in the list
					// reuses its object.
					if (!list.TryGetValue(reader.GetString("aBezeichnung"), out m))
					{
						m = new LEFzeitmodell(reader.GetString("aBezeichnung"));
						list.Add(reader.GetString("aBezeichnung"), m);
					}
					LEFzeitmodellTyp typ = (LEFzeitmodellTyp)(reader.GetInt16("eTyp"));
					if (typ == LEFzeitmodellTyp.WOCHENTAG)
					{
						if (m.tagWochentag == null)
						{
							m.tagWochentag = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"), reader.GetString("aBezeichnung"),
								reader.GetDateTime("dateTag"), typ);
						}
					}
					else if (typ == LEFzeitmodellTyp.SAMSTAG)
					{
						if (m.tagSamstag == null)
						{
							m.tagSamstag = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"), reader.GetString("aBezeichnung"),
								reader.GetDateTime("dateTag"), typ);
						}
					}
					else if (typ == LEFzeitmodellTyp.SONNTAG)
					{
						if (m.tagSonntag == null)
						{
							m.tagSonntag = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"), reader.GetString("aBezeichnung"),
								reader.GetDateTime("dateTag"), typ);
						}
					}
					else if (typ == LEFzeitmodellTyp.FEIERTAG)
					{
						if (m.tagFeiertag == null)
						{
							m.tagFeiertag = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"), reader.GetString("aBezeichnung"),
								reader.GetDateTime("dateTag"), typ);
						}
					}
				}
			}
			return list.Values;//Liste von LEFZeitmodell
		}

		/// <summary>
		/// Builds the availability for each day from von to bis inclusive and returns it split into
		/// runs of consecutive days. A day with no applicable model or single-day entry ends the
		/// current run.
		/// </summary>
		public static List<List<ArbeitskraftVerfügbarkeit>> LadeEinträge(DateTime von, DateTime bis, ArrayList feiertage)
		{
			// Cutting off the time of day makes the loop's day values match the dateTag keys and
			// the holiday dates.
			von = von.Date;
			bis = bis.Date;

			List<List<ArbeitskraftVerfügbarkeit>> result = new List<List<ArbeitskraftVerfügbarkeit>>();

			// A reversed range yields an empty list.
			if (von > bis)
				return result;

			LEFzeitmodellGueltigkeitSortedList gültigkeiten = new LEFzeitmodellGueltigkeitSortedList();
			SortedList<DateTime, LEFzeitmodellTag> tage = new SortedList<DateTime, LEFzeitmodellTag>();
			SortedList<string, LEFzeitmodell> modelle = new SortedList<string, LEFzeitmodell>();
			// The first half selects entries of models whose validity period overlaps the range.
			// The second half selects single-day entries dated inside it. Ordering by anfangMinute
			// adds each day's ranges in order of their start.
			string sql = "SELECT DISTINCT m.LEFzeitmodellID, m.dateTag, m.aBezeichnung, m.eTyp, e.anfangMinute, e.endeMinute, e.anzahl " +
				"FROM LEFzeitmodell m " +
				"JOIN LEFzeitmodellGueltigkeit g ON m.aBezeichnung = g.aLEFzeitmodellBezeichnung AND m.eTyp != " + (int)LEFzeitmodellTyp.EINZELTAG + " " +
				"JOIN LEFzeitmodellEintrag e ON e.LEFzeitmodellID = m.LEFzeitmodellID " +
				"WHERE g.dateBis>=" + DbTools.DateToDBValue(von) + " AND g.dateVon<= " + DbTools.DateToDBValue(bis) + " " +
				"UNION " +
				"SELECT DISTINCT m.LEFzeitmodellID, m.dateTag, m.aBezeichnung, m.eTyp, e.anfangMinute, e.endeMinute, e.anzahl " +
				"FROM LEFzeitmodell m " +
				"JOIN LEFzeitmodellEintrag e ON e.LEFzeitmodellID = m.LEFzeitmodellID AND m.eTyp = " + (int)LEFzeitmodellTyp.EINZELTAG + " " +
				"AND m.dateTag>= " + DbTools.DateToDBValue(von) + " AND m.dateTag<= " + DbTools.DateToDBValue(bis) + " " +
				"ORDER BY anfangMinute";

			using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				while (reader.Read())
				{
					LEFzeitmodellTag t;
					// Single-day rows are grouped by their date. All other rows are grouped by
					// model name and appended to the slot for their day type.
					if (reader.GetInt16("eTyp") == (int)LEFzeitmodellTyp.EINZELTAG)
					{
						if (!tage.TryGetValue(reader.GetDateTime("dateTag"), out t))
						{
							t = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"), reader.GetString("aBezeichnung"), 
								reader.GetDateTime("dateTag"), LEFzeitmodellTyp.EINZELTAG);
							tage.Add(reader.GetDateTime("dateTag"), t);
						}

						t.Add(reader.GetInt32("anfangMinute"), reader.GetInt32("endeMinute"), reader.GetInt32("anzahl"));

					}
					else
					{
						LEFzeitmodell m;
						if (!modelle.TryGetValue(reader.GetString("aBezeichnung"), out m))
						{
							m = new LEFzeitmodell(reader.GetString("aBezeichnung"));
							modelle.Add(reader.GetString("aBezeichnung"), m);
						}

						LEFzeitmodellTyp typ = (LEFzeitmodellTyp)(reader.GetInt16("eTyp"));
						if (typ == LEFzeitmodellTyp.WOCHENTAG)
						{
							t = m.tagWochentag;
							if (t == null)
							{
								m.tagWochentag = t = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"), reader.GetString("aBezeichnung"), 
									reader.GetDateTime("dateTag"), typ);
							}

							m.tagWochentag.Add(reader.GetInt32("anfangMinute"), reader.GetInt32("endeMinute"), reader.GetInt32("anzahl"));
						}

						else if (typ == LEFzeitmodellTyp.SAMSTAG)
						{
							t = m.tagSamstag;
							if (t == null)
							{
								m.tagSamstag = t = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"), reader.GetString("aBezeichnung"), 
									reader.GetDateTime("dateTag"), typ);
							}

							m.tagSamstag.Add(reader.GetInt32("anfangMinute"), reader.GetInt32("endeMinute"), reader.GetInt32("anzahl"));
						}

						else if (typ == LEFzeitmodellTyp.SONNTAG)
						{
							t = m.tagSonntag;
							if (t == null)
							{
								m.tagSonntag = t = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"), reader.GetString("aBezeichnung"), 
									reader.GetDateTime("dateTag"), typ);
							}

							m.tagSonntag.Add(reader.GetInt32("anfangMinute"), reader.GetInt32("endeMinute"), reader.GetInt32("anzahl"));
						}

						else if (typ == LEFzeitmodellTyp.FEIERTAG)
						{
							t = m.tagFeiertag;
							if (t == null)
							{
								m.tagFeiertag = t = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"), reader.GetString("aBezeichnung"), 
									reader.GetDateTime("dateTag"), typ);
							}

							m.tagFeiertag.Add(reader.GetInt32("anfangMinute"), reader.GetInt32("endeMinute"), reader.GetInt32("anzahl"));
						}
					}
				}
			}

			// Loads the validity periods that overlap the range and links each one to its model.
			sql = "SELECT aLEFzeitmodellBezeichnung, dateVon, dateBis " +
				"FROM LEFzeitmodellGueltigkeit " +
				"WHERE dateBis>=" + DbTools.DateToDBValue(von) + " AND dateVon<= " + DbTools.DateToDBValue(bis);

			using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				while (reader.Read())
				{
					// Periods are keyed by start date, so a second period with the same start date
					// is ignored. A period whose model returned no entry rows above is also
					// dropped, because modelle does not contain it.
					if (!gültigkeiten.ContainsKey(reader.GetDateTime("dateVon")))
					{
						LEFzeitmodell m;
						if (modelle.TryGetValue(reader.GetString("aLEFzeitmodellBezeichnung"), out m))
						{
							gültigkeiten.Add(reader.GetDateTime("dateVon"), new LEFzeitmodellGueltigkeit(
								reader.GetDateTime("dateVon"), reader.GetDateTime("dateBis"), m));
						}
					}
				}
			}

			//Von ArbeitskraftVerfügbarkeiten für jeden einzelnen Tag
			//den tatsächlichen Dienstplan erzeugen
			List<ArbeitskraftVerfügbarkeit> aktuelleVorgaben = aktuelleVorgaben = new List<ArbeitskraftVerfügbarkeit>();
			// The first run is added up front. It stays empty if the range starts with a gap and
			// is removed at the end.
			result.Add(aktuelleVorgaben);
			// Set after a day that produced nothing, so the next productive day opens a new run.
			bool neueVorgabenErzeugen = false;
			bool istFeiertag = false;
			// The index only moves forward. This works because the days ascend, but only if
			// feiertage is sorted ascending.
			int feiertagIndex = 0;
			for (DateTime tag = von; tag <= bis; tag = tag.AddDays(1))
			{
				LEFzeitmodellTag einzelTag;
				// A single-day entry for this date replaces whatever the model would give.
				if (tage.TryGetValue(tag, out einzelTag))
				{
					if (neueVorgabenErzeugen)
					{
						aktuelleVorgaben = aktuelleVorgaben = new List<ArbeitskraftVerfügbarkeit>();
						result.Add(aktuelleVorgaben);
					}

					// These ranges are added as stored, not shifted onto the current day.
					aktuelleVorgaben.AddRange(einzelTag);

					neueVorgabenErzeugen = false;
				}
				else
				{
					LEFzeitmodellGueltigkeit gültigkeit;
					if (gültigkeiten.TryGetValueBereich(tag, out gültigkeit))
					{
						if (feiertage.Count > 0)
						{
							// Advancing stops at the last element, so the read below stays in
							// range. With holidays [1 May, 25 Dec] and tag = 3 May, the index
							// moves to 25 Dec, which does not equal 3 May, so the day is not a
							// holiday.
							while (feiertagIndex < feiertage.Count - 1 && (DateTime)feiertage[feiertagIndex] < tag)
								feiertagIndex++;

							// This needs exact equality, so a holiday value with a time part never
							// matches.
							istFeiertag = (DateTime)feiertage[feiertagIndex] == tag;
						}
						else
							istFeiertag = false;

						LEFzeitmodellTag txt;
						// A holiday overrides the weekday. DayOfWeek runs from Sunday = 0 to
						// Saturday = 6, so the range test selects Monday to Friday.
						if (istFeiertag)
							txt = gültigkeit.lefZeitmodell.tagFeiertag;
						else if (tag.DayOfWeek > DayOfWeek.Sunday && tag.DayOfWeek < DayOfWeek.Saturday)
							txt = gültigkeit.lefZeitmodell.tagWochentag;
						else if (tag.DayOfWeek == DayOfWeek.Saturday)
							txt = gültigkeit.lefZeitmodell.tagSamstag;
						else
							txt = gültigkeit.lefZeitmodell.tagSonntag;

						if (txt == null)
						{
							neueVorgabenErzeugen = true;
						}
						else
						{
							if (neueVorgabenErzeugen)
							{
								aktuelleVorgaben = aktuelleVorgaben = new List<ArbeitskraftVerfügbarkeit>();
								result.Add(aktuelleVorgaben);
							}

							foreach (ArbeitskraftVerfügbarkeit a in txt)
							{
								// Reads the end time of day. 00:00 becomes 1440, so a range ending
								// at midnight ends at the start of the next day. For example,
								// 22:00–00:00 on 2 May becomes 2 May 22:00 to 3 May 00:00.
								int AnfangMinute = a.bis.Hour * 60 + a.bis.Minute;
								if (AnfangMinute == 0)
									AnfangMinute = 1440;

								// Only the time of day of the stored range is used, laid onto the
								// current day.
								aktuelleVorgaben.Add(ArbeitskraftVerfügbarkeit.Create(tag.AddMinutes(a.von.Hour * 60 + a.von.Minute),
									tag.AddMinutes(AnfangMinute), a.Anzahl, a.Typ));
							}

							neueVorgabenErzeugen = false;
						}
					}
					else
					{
						neueVorgabenErzeugen = true;
					}
				}
			}

			// Walking backwards keeps RemoveAt from shifting entries that have not been visited
			// yet.
			for (int i = result.Count - 1; i >= 0; i--)
			{
				if (result[i].Count == 0)
					result.RemoveAt(i);
				else
				{
					for (int j = 0; j < result[i].Count; j++)
					{
						// Converting both ends to UTC before subtracting counts the real elapsed
						// minutes for local times that span a daylight-saving change.
						TimeSpan dauer = result[i][j].bis.ToUniversalTime() - result[i][j].von.ToUniversalTime();
						result[i][j].dauerInMin = (int)dauer.TotalMinutes;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Counts rows of non-single-day type with this name. Any count other than "0" means the
		/// name is taken.
		/// </summary>
		public static bool BezeichnungVorhanden(string bezeichnung)
		{
			DB_Connection dbCon = User.Current.Datenbankverbindung;
			IList result = dbCon.getSingleRow("SELECT COUNT(*) FROM LEFzeitmodell WHERE eTYP !=" + (int)LEFzeitmodellTyp.EINZELTAG + " AND aBezeichnung= " + "'" + DbTools.Escape(bezeichnung) + "'");
			return result[0].ToString() != "0";
		}

		/// <summary>
		/// Replaces every stored row for this name with the four current day slots, inside one
		/// transaction. It returns false for a blank name or any failure.
		/// </summary>
		public bool Save()
		{
			if (Bezeichnung.Trim() == "")
				return false;
			try
			{
				User.Current.Datenbankverbindung.BeginTransaction();

				// This delete has no type filter, so it removes rows of every type with this name,
				// including single-day rows. Validity periods are not touched.
				User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFzeitmodell WHERE aBezeichnung= " + "'" + DbTools.Escape(Bezeichnung) + "'");

				// Guarantees that all four day types are written.
				if(tagWochentag == null)
					tagWochentag = new LEFzeitmodellTag();

				if(tagSamstag == null)
					tagSamstag = new LEFzeitmodellTag();

				if(tagSonntag == null)
					tagSonntag = new LEFzeitmodellTag();

				if(tagFeiertag == null)
					tagFeiertag = new LEFzeitmodellTag();

				//Jedes Model speichern.
				tagWochentag.SaveIntern(Bezeichnung, LEFzeitmodellTyp.WOCHENTAG);
				tagSamstag.SaveIntern(Bezeichnung, LEFzeitmodellTyp.SAMSTAG);
				tagSonntag.SaveIntern(Bezeichnung, LEFzeitmodellTyp.SONNTAG);
				tagFeiertag.SaveIntern(Bezeichnung, LEFzeitmodellTyp.FEIERTAG);

				User.Current.Datenbankverbindung.Commit();
			}
			catch
			{
				// The exception is swallowed, so the caller only learns of the failure through the
				// false result.
				User.Current.Datenbankverbindung.Rollback();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Always hands back a model, and returns true only if at least one time entry was read for
		/// one of the four day types.
		/// </summary>
		public static bool GetLEFzeitmodell(string bezeichnung, out LEFzeitmodell modell)
		{
			modell = new LEFzeitmodell(bezeichnung);
			bool result = false;
			string sql = "SELECT DISTINCT m.LEFzeitmodellID, m.dateTag, m.aBezeichnung, m.eTyp, e.anfangMinute, e.endeMinute, e.anzahl " +
				"FROM LEFzeitmodell m " +
				"JOIN LEFzeitmodellEintrag e ON e.LEFzeitmodellID = m.LEFzeitmodellID AND m.eTyp != " + (int)LEFzeitmodellTyp.EINZELTAG + " " +
				"WHERE m.aBezeichnung = '" + DbTools.Escape(modell.Bezeichnung) + "'";
			
			using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				while (reader.Read())
				{
					LEFzeitmodellTyp typ = (LEFzeitmodellTyp)(reader.GetInt16("eTyp"));

					if (typ == LEFzeitmodellTyp.WOCHENTAG)
					{
						if (modell.tagWochentag == null)
							modell.tagWochentag = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"), reader.GetString("aBezeichnung"),
								reader.GetDateTime("dateTag"), typ);
						result = true;
						modell.tagWochentag.Add(reader.GetInt32("anfangMinute"), reader.GetInt32("endeMinute"), reader.GetInt32("anzahl"));
					}

					else if (typ == LEFzeitmodellTyp.SAMSTAG)
					{
						if (modell.tagSamstag == null)
							modell.tagSamstag = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"), reader.GetString("aBezeichnung"),
								reader.GetDateTime("dateTag"), typ);
						result = true;
						modell.tagSamstag.Add(reader.GetInt32("anfangMinute"), reader.GetInt32("endeMinute"), reader.GetInt32("anzahl"));
					}

					else if (typ == LEFzeitmodellTyp.SONNTAG)
					{
						if (modell.tagSonntag == null)
							modell.tagSonntag = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"), reader.GetString("aBezeichnung"),
								reader.GetDateTime("dateTag"), typ);
						result = true;
						modell.tagSonntag.Add(reader.GetInt32("anfangMinute"), reader.GetInt32("endeMinute"), reader.GetInt32("anzahl"));
					}

					else if (typ == LEFzeitmodellTyp.FEIERTAG)
					{
						if (modell.tagFeiertag == null)
							modell.tagFeiertag = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"), reader.GetString("aBezeichnung"),
								reader.GetDateTime("dateTag"), typ);
						result = true;
						modell.tagFeiertag.Add(reader.GetInt32("anfangMinute"), reader.GetInt32("endeMinute"), reader.GetInt32("anzahl"));
					}
				}
			}
			// A slot still missing after reading becomes an empty day, so callers can use all four
			// slots.
			if (modell.tagWochentag == null)
			{
				modell.tagWochentag = new LEFzeitmodellTag();
				modell.tagWochentag.Bezeichnung = bezeichnung;
			}
			if (modell.tagSamstag == null)
			{
				modell.tagSamstag = new LEFzeitmodellTag();
				modell.tagWochentag.Bezeichnung = bezeichnung;
			}
			if (modell.tagSonntag == null)
			{
				modell.tagSonntag = new LEFzeitmodellTag();
				modell.tagWochentag.Bezeichnung = bezeichnung;
			}
			if (modell.tagFeiertag == null)
			{
				modell.tagFeiertag = new LEFzeitmodellTag();
				modell.tagWochentag.Bezeichnung = bezeichnung;
			}

			return result;
		}

		/// <summary>
		/// Runs without a transaction. If gültigkeitenLöschen is false, validity rows for this name
		/// remain, and LadeEinträge then skips them because their model no longer has rows.
		/// </summary>
		public void Delete(bool gültigkeitenLöschen)
		{
			if (Bezeichnung == "")
				return;

			User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFzeitmodell WHERE aBezeichnung= " + "'" + DbTools.Escape(Bezeichnung) + "'");
			if (gültigkeitenLöschen)
				User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFzeitmodellGueltigkeit WHERE aLEFzeitmodellBezeichnung= " + "'" + DbTools.Escape(Bezeichnung) + "'");
		}

		/// <summary>
		/// The name is the display text wherever ToString is used, such as in a WinForms list
		/// control.
		/// </summary>
		public override string ToString()
		{
			return Bezeichnung;
		}
	}
}
