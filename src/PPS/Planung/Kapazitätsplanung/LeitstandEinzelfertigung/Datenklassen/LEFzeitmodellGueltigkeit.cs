/*
 * Keeps working-time models in the database and in memory: validity ranges that assign a named
 * model to a span of dates, per-day availability timelines, and a sorted lookup from a date to its
 * range. LEFzeitmodellGueltigkeit.LadeGültigkeiten reads the models in use for a date span,
 * filling one LEFzeitmodellTag per day type from the entry rows, and then attaches the overlapping
 * validity ranges to them. Its Save trims and splits the stored ranges around the new one before
 * inserting it. LEFzeitmodellTag is an ordered list of availability segments covering one day,
 * which Add splits and Remove merges; its entries are stored as minute-of-day rows in
 * LEFzeitmodellEintrag. All database work goes through User.Current.Datenbankverbindung.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
	/// <summary>
	/// A span of dates from von to bis, both inclusive as the overlap queries compare them,
	/// assigned to one time model by its Bezeichnung; the setters keep von &lt;= bis and mark the
	/// object modified until Save succeeds.
	/// </summary>
	internal class LEFzeitmodellGueltigkeit
	{
		/// <summary>
		/// The constructor writes these fields directly, and TryGetValueBereich reads them; unlike
		/// the properties, direct writes neither enforce von &lt;= bis nor set modified.
		/// </summary>
		internal System.DateTime von = System.DateTime.MinValue;
		internal System.DateTime bis = System.DateTime.MinValue;
		internal LEFzeitmodell lefZeitmodell;
		private bool modified = false;
		/// <summary>
		/// Moving the start past the end drags the end along, e.g. with bis on day 5, setting von
		/// to day 8 gives day 8 to day 8.
		/// </summary>
		public System.DateTime Von
		{
			get
			{
				return von;
			}
			set
			{
				if (von == value)
				{
					return;
				}
				von = value;
				if (von > bis)
				{
					bis = von;
				}
				modified = true;
			}
		}
		/// <summary>
		/// Mirror of Von: an end before the start pulls the start back to it.
		/// </summary>
		public System.DateTime Bis
		{
			get
			{
				return bis;
			}
			set
			{
				if (bis == value)
				{
					return;
				}
				bis = value;
				if (von > bis)
				{
					von = bis;
				}
				modified = true;
			}
		}
		/// <summary>
		/// A null model is ignored, and one with the same Bezeichnung as the current model is not
		/// taken over and leaves the range unmodified, since models are matched by name.
		/// </summary>
		public LEFzeitmodell LEFzeitmodell
		{
			get
			{
				return lefZeitmodell;
			}
			set
			{
				if (value == null)
				{
					return;
				}
				if (lefZeitmodell == null || lefZeitmodell.Bezeichnung != value.Bezeichnung)
				{
					lefZeitmodell = value;
					if (von > bis)
					{
						bis = von;
					}
					modified = true;
				}
			}
		}
		public string Bezeichnung
		{
			get
			{
				if (lefZeitmodell == null)
				{
					return "";
				}
				return lefZeitmodell.Bezeichnung;
			}
		}
		/// <summary>
		/// Set by the property setters and cleared by a successful Save; the setter lets callers
		/// reset it.
		/// </summary>
		public bool IsModified
		{
			get { return modified; }
			set { modified = value; }
		}

		internal LEFzeitmodellGueltigkeit(System.DateTime von, System.DateTime bis, LEFzeitmodell lefZeitmodell)
		{
			this.von = von;
			this.bis = bis;
			this.lefZeitmodell = lefZeitmodell;
		}

		/// <summary>
		/// Für GUI
		/// </summary>
		public LEFzeitmodellGueltigkeit() { }

		/// <summary>
		/// Returns the ranges overlapping von..bis ordered by start date, each linked to a model
		/// object shared by all ranges of the same Bezeichnung.
		/// </summary>
		public static IList<LEFzeitmodellGueltigkeit> LadeGültigkeiten(DateTime von, DateTime bis)
		{
			// Keyed by start date, so the result comes back sorted and a second range with the
			// same start is dropped.
			SortedList<System.DateTime, LEFzeitmodellGueltigkeit> gültigkeiten = new SortedList<DateTime, LEFzeitmodellGueltigkeit>();
			// Holds one model per Bezeichnung so the rows of each model are gathered into the same
			// object.
			SortedList<string, LEFzeitmodell> merker = new SortedList<string, LEFzeitmodell>();
			// The inner joins return only models with at least one entry row and a range
			// overlapping the span; single-day models are excluded here and are loaded by
			// LEFzeitmodellTag.LadeEinzeltage. Each row is one entry of one day type.
			string sql = "SELECT DISTINCT m.LEFzeitmodellID, m.dateTag, m.aBezeichnung, m.eTyp, e.anfangMinute, e.endeMinute, e.anzahl FROM LEFzeitmodell m JOIN LEFzeitmodellGueltigkeit g ON m.aBezeichnung = g.aLEFzeitmodellBezeichnung AND m.eTyp != "+(int)LEFzeitmodellTyp.EINZELTAG + " JOIN LEFzeitmodellEintrag e ON e.LEFzeitmodellID = m.LEFzeitmodellID WHERE g.dateBis>=" + DbTools.DateToDBValue(von) + " AND g.dateVon<= " + DbTools.DateToDBValue(bis);
			using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				while (reader.Read())
				{
					LEFzeitmodell lm;
					if (!merker.TryGetValue(reader.GetString("aBezeichnung"), out lm))
					{
						lm = new LEFzeitmodell(reader.GetString("aBezeichnung"));
						merker.Add(reader.GetString("aBezeichnung"), lm);
					}
					LEFzeitmodellTyp typ = (LEFzeitmodellTyp)reader.GetInt16("eTyp");
					// Each day type gets its LEFzeitmodellTag on its first row, starting as a
					// zero-count full day; that row and later rows of the same type are cut into
					// it by Add(int,int,int).
					if (typ == LEFzeitmodellTyp.WOCHENTAG)
					{
						if (lm.tagWochentag == null)
							lm.tagWochentag = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"), reader.GetString("aBezeichnung"), reader.GetDateTime("dateTag"), typ);
						lm.tagWochentag.Add(reader.GetInt32("anfangMinute"), reader.GetInt32("endeMinute"), reader.GetInt32("anzahl"));
					}
					else if (typ == LEFzeitmodellTyp.SAMSTAG)
					{
						if (lm.tagSamstag == null)
							lm.tagSamstag = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"), reader.GetString("aBezeichnung"), reader.GetDateTime("dateTag"), typ);
						lm.tagSamstag.Add(reader.GetInt32("anfangMinute"), reader.GetInt32("endeMinute"), reader.GetInt32("anzahl"));
					}
					else if (typ == LEFzeitmodellTyp.SONNTAG)
					{
						if (lm.tagSonntag == null)
							lm.tagSonntag = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"), reader.GetString("aBezeichnung"), reader.GetDateTime("dateTag"), typ);
						lm.tagSonntag.Add(reader.GetInt32("anfangMinute"), reader.GetInt32("endeMinute"), reader.GetInt32("anzahl"));
					}
					else if (typ == LEFzeitmodellTyp.FEIERTAG)
					{
						if (lm.tagFeiertag == null)
							lm.tagFeiertag = new LEFzeitmodellTag(reader.GetInt32("LEFzeitmodellID"), reader.GetString("aBezeichnung"), reader.GetDateTime("dateTag"), typ);
						lm.tagFeiertag.Add(reader.GetInt32("anfangMinute"), reader.GetInt32("endeMinute"), reader.GetInt32("anzahl"));
					}
				}
			}
			// Ranges are read separately; a range whose model returned no rows in the first query
			// finds nothing in merker and is skipped.
			sql = "SELECT aLEFzeitmodellBezeichnung, dateVon, dateBis FROM LEFzeitmodellGueltigkeit WHERE dateBis>="+DbTools.DateToDBValue(von)+" AND dateVon<= "+DbTools.DateToDBValue(bis);
			using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				while (reader.Read())
				{
					// The first range read with a given start date wins.
					if (!gültigkeiten.ContainsKey(reader.GetDateTime("dateVon")))
					{
						LEFzeitmodell lm;
						if (merker.TryGetValue(reader.GetString("aLEFzeitmodellBezeichnung"), out lm))
							gültigkeiten.Add(reader.GetDateTime("dateVon"), new LEFzeitmodellGueltigkeit(reader.GetDateTime("dateVon"), reader.GetDateTime("dateBis"), lm));
					}
				}
			}

			return gültigkeiten.Values;
		}

		/// <summary>
		/// Writes this range so that it replaces whatever the stored ranges held for its dates;
		/// returns false without writing on invalid values or when the model name no longer exists
		/// in LEFzeitmodell.
		/// </summary>
		public bool Save()
		{
			// Rejected: years before 1900 or after 3000, an inverted range, or a missing or blank
			// model name.
			if (von.Year < 1900 || bis.Year > 3000 || von > bis || lefZeitmodell == null || lefZeitmodell.Bezeichnung.Trim() == "")
				return false;
			string sql = "SELECT aBezeichnung FROM LEFzeitmodell WHERE aBezeichnung='" + DbTools.Escape(lefZeitmodell.Bezeichnung) + "'";
			using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				// If the model is gone, the stored row with exactly these dates is removed as
				// well, via Delete.
				if (!reader.Read())
				{
					Delete();
					return false;
				}
			}
			// A range enclosing the new one on both sides is split into a part before and a part after it.
			User.Current.Datenbankverbindung.nonquery("INSERT INTO LEFzeitmodellGueltigkeit (aLEFzeitmodellBezeichnung, dateVon, dateBis) SELECT aLEFzeitmodellBezeichnung, @nachBis, dateBis FROM LEFzeitmodellGueltigkeit WHERE dateVon< @von AND dateBis> @bis",
				new Parameter("nachBis", bis.AddDays(1).Date), new Parameter("von", von.Date), new Parameter("bis", bis.Date));
			// Worked example: a stored range from day 1 to day 30 and a new one from day 10 to day
			// 20; the INSERT above adds day 21 to day 30, and this UPDATE cuts the original to day
			// 1 to day 9.
			User.Current.Datenbankverbindung.nonquery("UPDATE LEFzeitmodellGueltigkeit SET dateBis = @vorVon WHERE dateVon< @von AND dateBis> @bis",
				new Parameter("vorVon", von.AddDays(-1).Date), new Parameter("von", von.Date), new Parameter("bis", bis.Date));
			// Alles im Zeitraum löschen
			User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFzeitmodellGueltigkeit WHERE dateVon>= " + DbTools.DateToDBValue(von) + " AND dateBis<= " + DbTools.DateToDBValue(bis));
			// Falls vorhanden: Wenn nur Schnittfehler, dann ändern
			User.Current.Datenbankverbindung.nonquery("UPDATE LEFzeitmodellGueltigkeit SET dateVon = " + DbTools.DateToDBValue(bis.AddDays(1)) + " WHERE  dateVon>= " + DbTools.DateToDBValue(von) + " AND dateVon<= " + DbTools.DateToDBValue(bis));
			// Order matters: the split pieces end at von-1 or start at bis+1, so the delete and
			// the trims no longer match them; deleting contained ranges first keeps, say, a range
			// from day 12 to day 15 from being moved to start on day 21 by the dateVon trim.
			User.Current.Datenbankverbindung.nonquery("UPDATE LEFzeitmodellGueltigkeit SET dateBis = " + DbTools.DateToDBValue(von.AddDays(-1)) + " WHERE  dateBis>= " + DbTools.DateToDBValue(von) + " AND dateBis<= " + DbTools.DateToDBValue(bis));
			// Neu eintragen
			User.Current.Datenbankverbindung.nonquery("INSERT INTO LEFzeitmodellGueltigkeit (aLEFzeitmodellBezeichnung, dateVon, dateBis) VALUES ('" + DbTools.Escape(lefZeitmodell.Bezeichnung) + "'," + DbTools.DateToDBValue(von) + "," + DbTools.DateToDBValue(bis) + ")");
			// Only a completed save clears the flag.
			modified=false;
			return true;
		}

		/// <summary>
		/// Removes every stored range with exactly this von and bis, whichever model it names.
		/// </summary>
		public void Delete()
		{
			User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFzeitmodellGueltigkeit WHERE dateVon= " + DbTools.DateToDBValue(von) + " AND dateBis= " + DbTools.DateToDBValue(bis));
		}

		/// <summary>
		/// Points all ranges of model alt at the name neu; equal names write nothing.
		/// </summary>
		public static void ChangeModellBezeichnung(string alt, string neu)
		{
			if (alt == neu) return;
			User.Current.Datenbankverbindung.nonquery("UPDATE LEFzeitmodellGueltigkeit SET aLEFzeitmodellBezeichnung = '" + DbTools.Escape(neu) + "' WHERE aLEFzeitmodellBezeichnung = '" + DbTools.Escape(alt) + "'");
		}
	}

	/// <summary>
	/// Availability over one day as ordered segments, each running from von to bis with an Anzahl;
	/// the constructors that take a date start with one zero-count segment from midnight to the
	/// next midnight, and Add(int,int,int) carves intervals into it.
	/// </summary>
	public class LEFzeitmodellTag : List<ArbeitskraftVerfügbarkeit>
	{
		/// <summary>
		/// 0 means not yet stored: Save then inserts a new model row, and Delete resets the ID to
		/// 0.
		/// </summary>
		public int LEFZeitmodellID;
		internal string Bezeichnung = "";
		public DateTime Datum = System.DateTime.MinValue.AddDays(1);
		internal LEFzeitmodellTyp Typ;


		public LEFzeitmodellTag() { }

		/// <summary>
		/// Loads a stored single-day model by ID and throws FenvitoRecordNotFoundException when no
		/// such single-day model exists.
		/// </summary>
		public LEFzeitmodellTag(int id)
		{
			string sql = "SELECT DISTINCT m.dateTag, m.aBezeichnung, m.eTyp, e.anfangMinute, e.endeMinute, e.anzahl FROM LEFzeitmodell m LEFT JOIN LEFzeitmodellEintrag e ON e.LEFzeitmodellID = m.LEFzeitmodellID WHERE m.LEFzeitmodellID=" + id + " AND m.eTyp = " + (int)LEFzeitmodellTyp.EINZELTAG;
			using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				LEFZeitmodellID = id;
				Typ = LEFzeitmodellTyp.EINZELTAG;
				bool found = false;
				while (reader.Read())
				{
					Datum = reader.GetDateTime("dateTag");
					// Only the first row adds the zero-count base segment; each row then cuts its
					// entry into it.
					if (!found)
						Add(ArbeitskraftVerfügbarkeit.Create(Datum, Datum.AddDays(1), 0, Typ));
					found = true;
					Add(reader.GetInt32("anfangMinute"), reader.GetInt32("endeMinute"), reader.GetInt32("anzahl"));
				}
				if (!found)
					throw new FenvitoRecordNotFoundException(Fenvito.Globalization.Sprachtools.Translate("LEFzeitmodellTag nicht gefunden"));
			}
		}

		/// <summary>
		/// Returns the single-day models whose date lies in von..bis, ordered by ID, with one
		/// object per model however many entry rows it has.
		/// </summary>
		public static IList<LEFzeitmodellTag> LadeEinzeltage(DateTime von, DateTime bis)
		{
			SortedList<int, LEFzeitmodellTag> tageListe = new SortedList<int, LEFzeitmodellTag>();
			LEFzeitmodellTag tag = null;
			string sql = "SELECT DISTINCT m.LEFzeitmodellID, m.dateTag, m.aBezeichnung, m.eTyp, e.anfangMinute, e.endeMinute, e.anzahl FROM LEFzeitmodell m LEFT JOIN LEFzeitmodellEintrag e ON e.LEFzeitmodellID = m.LEFzeitmodellID WHERE m.dateTag<=" + DbTools.DateToDBValue(bis) + " AND m.dateTag>=" + DbTools.DateToDBValue(von) + " AND m.eTyp = " + (int)LEFzeitmodellTyp.EINZELTAG;
			using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				while (reader.Read())
				{
					int id = reader.GetInt32("LEFzeitmodellID");
					if (!tageListe.TryGetValue(id, out tag))
					{
						tag = new LEFzeitmodellTag();
						tag.LEFZeitmodellID = id;
						tag.Datum = reader.GetDateTime("dateTag");
						tag.Typ = LEFzeitmodellTyp.EINZELTAG;
						tag.Add(ArbeitskraftVerfügbarkeit.Create(tag.Datum, tag.Datum.AddDays(1), 0, tag.Typ));
						tageListe.Add(id, tag);
					}
					tag.Add(reader.GetInt32("anfangMinute"), reader.GetInt32("endeMinute"), reader.GetInt32("anzahl"));
				}
			}
			return tageListe.Values;
		}

		/// <summary>
		/// Datum is truncated to midnight so entry minutes are measured from the start of the day.
		/// </summary>
		internal LEFzeitmodellTag(int lefZeitmodellID, string bezeichnung, System.DateTime datum, LEFzeitmodellTyp typ)
		{
			Bezeichnung = bezeichnung;
			LEFZeitmodellID = lefZeitmodellID;
			Datum = datum.Date;
			Typ = typ;
			Add(ArbeitskraftVerfügbarkeit.Create(Datum, Datum.AddDays(1), 0, Typ));
		}

		/// <summary>
		/// Hides List.Add so that null segments are dropped instead of stored.
		/// </summary>
		public void Add(ArbeitskraftVerfügbarkeit item)
		{
			if (item != null)
				base.Add(item);
		}

		/// <summary>
		/// Cuts the interval anfangMinute..endeMinute with count anzahl into the segment list,
		/// shortening, splitting or removing what it covers and merging with an equal neighbour.
		/// Example: with [0-8:0],[8-16:2],[16-24:0], Add(600, 1200, 3) finds start 1 and end 2,
		/// cuts them to [8-10:2] and [20-24:0], and inserts [10-20:3] between them.
		/// </summary>
		internal void Add(int anfangMinute, int endeMinute, int anzahl)
		{
			// End minute 0 means midnight at the end of the day, which is how Save's minute-of-day
			// encoding stores a segment ending at 24:00.
			if (endeMinute == 0)
				endeMinute = 24 * 60;
			// Intervals that are empty, reversed or outside the day, or that have a negative
			// count, are silently ignored.
			if (anfangMinute >= endeMinute || anfangMinute < 0 || endeMinute > 24 * 60 || anzahl<0)
				return;
			// An empty list first gets the full-day zero segment so there is always a segment to
			// cut into.
			if (Count == 0)
				Add(ArbeitskraftVerfügbarkeit.Create(Datum, Datum.AddDays(1), 0, Typ));
			DateTime neuVon = Datum.AddMinutes(anfangMinute);
			DateTime neuBis = Datum.AddMinutes(endeMinute);
			ArbeitskraftVerfügbarkeit ak = ArbeitskraftVerfügbarkeit.Create(neuVon, neuBis, anzahl, Typ);
			int start = 0;
			int end = 0;
			// start is the first segment ending after the new start; end is the last segment
			// beginning before the new end.
			for (int i = 0; i < Count; i++)
			{
				if (this[i].bis > neuVon)
				{
					start = i;
					break;
				}
			}
			for (int i = Count - 1; i >= 0; i--)
			{
				if (this[i].von < neuBis)
				{
					end = i;
					break;
				}
			}
			// Example on the untouched day [0-24:0]: Add(480, 960, 2) gives start = end = 0,
			// shortens that segment to [0-8:0] and inserts [8-16:2] and [16-24:0] after it; with
			// anzahl 0 it would return with no change.
			if (start == end) // neue Anzahl verbinden oder neuen Termin in einen anders geteilt
			{
				if (this[start].Anzahl == anzahl) return;
				ArbeitskraftVerfügbarkeit aktuell = ArbeitskraftVerfügbarkeit.Create(neuBis, this[end].bis, this[end].Anzahl, Typ);
				this[end].bis = neuVon;
				Insert(end + 1, aktuell);
				Insert(end + 1, ak);
			}
			else
			{
				// Segments lying wholly inside the new interval are removed; the first and last
				// are kept but shortened.
				while (start < end - 1) // alles löschen bis auf den letzten, denn den ändern wir nur ab
				{
					RemoveAt(end - 1);
					end--;
				}
				this[start].bis = neuVon;
				this[end].von = neuBis;
				Insert(end, ak);
				// Merges with the following, then the preceding, segment when its count is the
				// same, so equal neighbours are not left split.
				if (Count > end + 1 && this[end + 1].Anzahl == anzahl)
				{
					this[end].bis = this[end + 1].bis;
					RemoveAt(end + 1);
				}
				if (end > 0 && this[end - 1].Anzahl == anzahl)
				{
					this[end - 1].bis = this[end].bis;
					RemoveAt(end);
				}
			}
			// Cuts that fall exactly on a segment boundary leave zero-length segments, which are
			// removed here.
			for (int i = Count - 1; i >= 0; i--)
			{
				if (this[i].von == this[i].bis)
					RemoveAt(i);
			}
		}

		/// <summary>
		/// Removes the segment whose start has the same hour and minute as akv by widening its
		/// predecessor over it, and over the following segment too when that one has the
		/// predecessor's count. Example: [0-8:0],[8-16:2],[16-24:0] minus the 08:00 segment becomes
		/// [0-24:0].
		/// </summary>
		public bool Remove(ArbeitskraftVerfügbarkeit akv)
		{
			// A lone segment has nothing to merge into, so its count is zeroed instead and false
			// is returned.
			if (Count == 1)
			{
				this[0].Anzahl = 0;
			}
			// The search starts at the second segment, so a matched segment always has a
			// predecessor to absorb it.
			for (int i = 1; i < Count; i++)
			{
				if (this[i].von.Hour == akv.von.Hour && this[i].von.Minute == akv.von.Minute)
				{
					ArbeitskraftVerfügbarkeit ak = (i > 0) ? this[i - 1] : null;
					ArbeitskraftVerfügbarkeit ak2 = (i < Count - 1) ? this[i + 1] : null;
					if (ak == null)
						this[i].Anzahl = 0;
					else if (ak2 == null || ak2.Anzahl != ak.Anzahl)
					{
						ak.bis = akv.bis;
						RemoveAt(i);
					}
					else
					{
						ak.bis = ak2.bis;
						RemoveAt(i + 1);
						RemoveAt(i);
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Stores this single-day model and its segments in one transaction. Returns
		/// FEHLENDE_ANGABEN for invalid data or any database error, DATENSATZ_IM_WEG when another
		/// single-day model has the same date and overwrite is false, and OK otherwise.
		/// </summary>
		public LEFzeitmodellErrorLevel Save(bool overwrite)
		{
			if (Datum.Year < 1900 || Datum.Year > 3000 || Typ != LEFzeitmodellTyp.EINZELTAG || Count == 0)
				return LEFzeitmodellErrorLevel.FEHLENDE_ANGABEN;
			// Single-day models are stored with an empty Bezeichnung and are looked up by date and
			// type.
			WindowsControlLibrary.Parameter[] daten = new WindowsControlLibrary.Parameter[]
			{ 
				new WindowsControlLibrary.Parameter("aBezeichnung", ""), 
				new WindowsControlLibrary.Parameter("dateTag", Datum), 
				new WindowsControlLibrary.Parameter("eTyp", (int)Typ) 
			};
			IList merker;
			if (!overwrite)
			{
				merker = User.Current.Datenbankverbindung.getSingleRow("SELECT COUNT(*) FROM LEFzeitmodell WHERE eTYP=" + (int)LEFzeitmodellTyp.EINZELTAG + " AND dateTag = " + DbTools.DateToDBValue(Datum) + " AND LEFzeitmodellID !=" + LEFZeitmodellID);
				if (merker[0].ToString() != "0")
				{
					return LEFzeitmodellErrorLevel.DATENSATZ_IM_WEG;
				}
			}
			try
			{
				User.Current.Datenbankverbindung.BeginTransaction();
				// Any other single-day model on this date is deleted; without overwrite, the check
				// above has already found none.
				User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFzeitmodell WHERE eTYP=" + (int)LEFzeitmodellTyp.EINZELTAG + " AND dateTag = " + DbTools.DateToDBValue(Datum) + " AND LEFzeitmodellID !=" + LEFZeitmodellID);
				// A remembered ID whose row no longer exists, or whose update throws, falls back
				// to inserting a new row and taking its ID.
				if (LEFZeitmodellID > 0)
				{
					merker = User.Current.Datenbankverbindung.getSingleRow("SELECT COUNT(*) FROM LEFzeitmodell WHERE eTYP=" + (int)LEFzeitmodellTyp.EINZELTAG + " AND LEFzeitmodellID =" + LEFZeitmodellID);
					if (merker[0].ToString() == "0")
						LEFZeitmodellID = 0;
				}
				if (LEFZeitmodellID != 0)
				{
					try
					{
						User.Current.Datenbankverbindung.UpdateValues("LEFzeitmodell", "LEFzeitmodellID=" + LEFZeitmodellID, daten);
					}
					catch
					{
						LEFZeitmodellID = 0;
					}
				}
				if (LEFZeitmodellID == 0)
				{
					LEFZeitmodellID = User.Current.Datenbankverbindung.InsertValues_ID("LEFzeitmodell", daten);
				}
				// Entries are replaced as a whole: the old ones are deleted, then one row is
				// written per segment with start and end as minute of day, so a segment ending at
				// 24:00 is stored with end 0.
				User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFzeitmodellEintrag WHERE LEFzeitmodellID=" + LEFZeitmodellID);
				foreach (ArbeitskraftVerfügbarkeit ak in this)
				{
					User.Current.Datenbankverbindung.nonquery("INSERT INTO LEFzeitmodellEintrag (LEFzeitmodellID, anfangMinute, endeMinute, anzahl) VALUES (" + LEFZeitmodellID + ", " + (ak.von.Hour * 60 + ak.von.Minute) + ", " + (ak.bis.Hour * 60 + ak.bis.Minute) + ", " + ak.Anzahl + ")");
				}
				User.Current.Datenbankverbindung.Commit();
			}
			catch
			{
				// Any failure undoes all writes of this save, including the deletes.
				User.Current.Datenbankverbindung.Rollback();
				return LEFzeitmodellErrorLevel.FEHLENDE_ANGABEN;
			}
			return LEFzeitmodellErrorLevel.OK;
		}

		/// <summary>
		/// Stores this list as a new model row with the given day type and name and the fixed date
		/// Datum is reset to, followed by its segments; unlike Save, it has no transaction or
		/// duplicate check and it returns true.
		/// </summary>
		internal bool SaveIntern(string Bezeichnung, LEFzeitmodellTyp typ)
		{
			Typ = typ;
			this.Bezeichnung = Bezeichnung;
			Datum = System.DateTime.MinValue.AddDays(1);
			// On an empty list, Add(0, 1440, 0) only creates the full-day zero segment, because
			// the new interval then equals it.
			if (Count == 0)
				Add(0, 1440, 0);
			WindowsControlLibrary.Parameter[] daten = 
				new WindowsControlLibrary.Parameter[] 
                        { 
                            new WindowsControlLibrary.Parameter("aBezeichnung", this.Bezeichnung), 
                            new WindowsControlLibrary.Parameter("dateTag", Datum) , 
                            new WindowsControlLibrary.Parameter("eTyp", (int)Typ) 
                        };
			LEFZeitmodellID = User.Current.Datenbankverbindung.InsertValues_ID("LEFzeitmodell", daten);
			foreach (ArbeitskraftVerfügbarkeit ak in this)
				User.Current.Datenbankverbindung.nonquery("INSERT INTO LEFzeitmodellEintrag (LEFzeitmodellID, anfangMinute, endeMinute, anzahl) VALUES (" + LEFZeitmodellID + ", " + (ak.von.Hour * 60 + ak.von.Minute) + ", " + (ak.bis.Hour * 60 + ak.bis.Minute) + ", " + ak.Anzahl + ")");
			return true;
		}

		/// <summary>
		/// Deletes the model row and resets the ID so that a later Save inserts a new row.
		/// </summary>
		public void Delete()
		{
			User.Current.Datenbankverbindung.nonquery("DELETE FROM LEFzeitmodell WHERE LEFzeitmodellID=" + LEFZeitmodellID);
			LEFZeitmodellID = 0;
		}
	}

	/// <summary>
	/// Validity ranges keyed by start date, with a lookup of the range that contains a given date.
	/// </summary>
	internal class LEFzeitmodellGueltigkeitSortedList : SortedList<DateTime, LEFzeitmodellGueltigkeit>
	{
		/// <summary>
		/// Binary search over the start dates for key; if no start equals key, the search stops at
		/// a nearby index, and that index and the ones on either side are tested for a range whose
		/// von..bis includes key. Example: starts [1, 10, 20] and key 15 settle on index 1, then
		/// indices 0 and 2 are checked as well.
		/// </summary>
		public bool TryGetValueBereich(System.DateTime key, out LEFzeitmodellGueltigkeit value)
		{
			if (Count == 0)
			{
				value = null;
				return false;
			}
			int start = 0;
			// end starts one past the last index; (start + end) / 2 stays below it while Count is
			// at least one.
			int end = this.Keys.Count;
			int gesucht = (start + end) / 2;
			while (this.Keys[gesucht] != key)
			{
				if (gesucht == end || gesucht == start)
					break;
				if (this.Keys[gesucht] < key)
					start = gesucht;
				if (this.Keys[gesucht] > key)
					end = gesucht;
				gesucht = (start + end) / 2;
			}
			start = Math.Max(0, gesucht - 1);
			end = Math.Min(this.Keys.Count - 1, gesucht + 1);
			LEFzeitmodellGueltigkeit lmoe;

			lmoe = this[this.Keys[gesucht]];
			if (lmoe.von <= key && lmoe.bis >= key)
			{
				value = lmoe;
				return true;
			}
			if (start != gesucht)
			{
				lmoe = this[this.Keys[start]];
				if (lmoe.von <= key && lmoe.bis >= key)
				{
					value = lmoe;
					return true;
				}
			}
			if (end != gesucht)
			{
				lmoe = this[this.Keys[end]];
				if (lmoe.von <= key && lmoe.bis >= key)
				{
					value = lmoe;
					return true;
				}
			}

			value = null;
			return false;
		}
	}

	/// <summary>
	/// Base for message types that can be switched off: anzeigen starts true, subclasses implement
	/// SetAnzeigen, and GetAnzeigen reads the flag.
	/// </summary>
	public abstract class LEFfehlermeldungen
	{
		protected bool anzeigen = true;
		public abstract void SetAnzeigen(bool value);
		public bool GetAnzeigen() { return anzeigen; }
	}
}
