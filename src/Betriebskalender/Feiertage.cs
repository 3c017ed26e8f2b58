/*
 * Decides whether a date is a holiday, and loads, links and stores user-defined holidays kept as
 * rows of the feiertage table. Feiertage.IsFeiertag checks movable holidays first, then any stored
 * row of the state with the same month and day. The loading constructor of
 * BenutzerdefinierterFeiertag reads a row, or copies it from a shared cache, and moves its date
 * into the requested year. When the row is based on another holiday, it loads that base
 * recursively and adds its day offset. A chain table passed down that recursion detects loops, and
 * a loop or a deleted base cuts the reference both in memory and in the database.
 */
using System;
using System.Collections;
using Benutzerverwaltung;
using System.Data;
using WindowsControlLibrary.Data;
#pragma warning disable 618
namespace Betriebskalender
{
	public class Feiertage
	{
		/// <summary>
		/// Only static members are used; the private constructor stops instances.
		/// </summary>
		private Feiertage()
		{
		}

		public static bool IsFeiertag(DateTime datum, int bundeslandID)
		{
			ArrayList beweglichefts = BeweglicherFeiertag.GetBeweglicheFeiertage(bundeslandID, datum);
			// Movable holidays are compared by full DateTime equality, so a date that carries a
			// time of day never matches them.
			foreach (BeweglicherFeiertag ft in beweglichefts)
				if (ft.Feiertagsdatum == datum)
					return true;
			// Stored rows match on month and day only, whatever their stored year, their yearly
			// flag or their base offset; a row dated 3 October of any year makes 3 October a
			// holiday in every year.
			System.Collections.IList nachberechneteFeiertage = User.Current.Datenbankverbindung
					.getSingleColumn_Raw("select FeiertagID from Feiertage where BlandID=" + bundeslandID +
							" and MONTH(datefeiertag) =" + datum.Month +
							" and DAY(datefeiertag) =" + datum.Day
							);
			// One matching row or several give the same result.
			return nachberechneteFeiertage.Count == 0 ? false : true;
		}

		public static bool IsFeiertag(DateTime datum)
		{
			// Uses the state of the current user's Mandant address.
			return IsFeiertag(datum, User.Current.Mandant.Anschrift.BundID);
		}
	}
	/// <summary>
	/// BenutzerdefinierterFeiertag verwaltet Eigenschaften n-erst-Tag Feiertage, und
	/// die übrigen crappy Berechneten.
	/// </summary>
	public class BenutzerdefinierterFeiertag
	{
		/// <summary>
		/// Builds an empty holder that GetBenutzerdefinierterFeiertage fills straight from a
		/// reader; user and dbConn stay null, so such an instance only serves as a cache entry that
		/// the loading constructor copies.
		/// </summary>
		private BenutzerdefinierterFeiertag()
		{
			ht_dates = new Hashtable();
			ht_verweiskette = new Hashtable();
		}
		/// <summary>
		/// cache, when not null, maps IDs to loaded instances and is shared across a whole chain;
		/// htRingverweisErkennung collects every ID loaded along one chain of bases.
		/// </summary>
		private BenutzerdefinierterFeiertag(User user, int ID, int year, Hashtable cache, Hashtable htRingverweisErkennung)
		{
			ht_dates = new Hashtable();
			ht_verweiskette = htRingverweisErkennung;
			this.user = user;
			dbConn = user.Datenbankverbindung;
			FeiertagID = ID;
			try
			{
			// Adding an ID that is already in the chain throws, and the final catch turns that
			// into an ApplicationException that the level above treats as a loop.
			htRingverweisErkennung.Add(ID, this);
			if(cache == null || !(cache.ContainsKey(ID)))
			{
				// On a cache miss the row is read from the database; if there is no row, the code
				// ends in the generic load error.
				using(WindowsControlLibrary.IDataReaderEx dr = dbConn.getResultReaderEx("select * from feiertage p where FeiertagID=" + FeiertagID))
				{
					if (!dr.Read())
						throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
					Bezeichnung = (string)dr["aFeiertage"];
					Datum = dr.GetDateTime("dateFeiertag");
					Tage = dr.GetInt32("Tage");
					BLandID = dr.GetInt32("BLandID");
					Benutzerdef = dr.GetBoolean("bbenutzerdef");
					Basiertauf = dr.GetBoolean("bbasiertauf");
					Jährlich = dr.GetBoolean("bJaehrlich");
					BasiertFeiertagID = dr.GetInt32("basiertFeiertagID");
					BasiertBeweglFeiertagID = dr.GetInt32("basiertBeweglFeiertagID");
					// Only month and day are kept for the requested year; a 29 February in a
					// non-leap year can't be built and also ends in the load error.
					if (Datum.Year != year){
						Datum = new DateTime(year, Datum.Month, Datum.Day);
					}
				}
				// The row just read goes into the cache, so a later load of the same ID copies it
				// instead of querying again.
				if(cache != null)
					cache.Add(ID, this);
			}
			else
			{
				// On a cache hit the fields are copied; the cached instance itself is not returned
				// or changed.
				BenutzerdefinierterFeiertag tag = (BenutzerdefinierterFeiertag)cache[ID];
				Bezeichnung = tag.Bezeichnung;
				Datum = tag.Datum;
				if (Datum.Year != year)
					Datum = new DateTime(year, Datum.Month, Datum.Day);
				Tage = tag.Tage;
				BLandID = tag.BLandID;
				Benutzerdef = tag.Benutzerdef;
				Basiertauf = tag.Basiertauf;
				Jährlich = tag.Jährlich;
				BasiertFeiertagID = tag.BasiertFeiertagID;
				BasiertBeweglFeiertagID = tag.BasiertBeweglFeiertagID;
			}
	
			if (Basiertauf)
			{
				bool ringverweis = false;
				// Example: date 2 January with Tage 5 puts the base on 28 December of the prior
				// year; Tage becomes 2 January minus 28 December of the same year, -360 in a
				// non-leap year, and the next load no longer crosses the year.
				if (Datum.Year != Datum.AddDays(-Tage).Year) // im Vorjahr gibt es keine korrektheit
				{
					DateTime datum = this.Datum.AddDays(-Tage);
					Tage = this.Datum.Subtract(new DateTime(this.Datum.Year, datum.Month, datum.Day)).Days;

					dbConn.nonquery("UPDATE feiertage SET Tage=" + Tage + " WHERE FeiertagID=" + FeiertagID);
				}
					
				try
				{
					// A movable base takes precedence when both base IDs are set.
					if (BasiertBeweglFeiertagID > 0)
					{
						BeweglicherFeiertag btag =
							BeweglicherFeiertag.GetBeweglichenFeiertag(BasiertBeweglFeiertagID, year);
						this.Datum = btag.Feiertagsdatum.AddDays(Tage);
					}
					else if (BasiertFeiertagID > 0)
					{
						// Checked before the nested load: if the base is already in the chain,
						// that load will throw, and this flag tells the catch below to cut the
						// reference.
						ringverweis = htRingverweisErkennung.ContainsKey(BasiertFeiertagID);
						BenutzerdefinierterFeiertag tag = new BenutzerdefinierterFeiertag(user, BasiertFeiertagID, year, cache, htRingverweisErkennung);
						this.Datum = tag.Datum.AddDays(Tage);
					}
					// The offset can push the result into a neighbouring year; then only month and
					// day are kept for the requested year.
					if (Datum.Year != year)
						Datum = new DateTime(year, Datum.Month, Datum.Day);
				}
				catch (ApplicationException) // Es wurde eine Abhängigkeit gefunden
				{
					// Only a loop or a base holiday that was deleted cuts the reference; other errors are passed on.
					if (!ringverweis && (BasiertFeiertagID == 0 || dbConn.gettext("SELECT COUNT(*) FROM feiertage WHERE FeiertagID=@id",
						new WindowsControlLibrary.Parameter("id", BasiertFeiertagID)) != "0"))
						throw;
					// For A based on B based on A, loading A makes B's nested load of A fail, so
					// the cut lands on B, which keeps its own stored date while A is still
					// computed from B.
					BasiertFeiertagID = 0;
					dbConn.nonquery("UPDATE feiertage SET basiertFeiertagID=0, basiertBeweglFeiertagID=0, bbasiertauf=0 WHERE FeiertagID=" + FeiertagID);
				}
			}
			isnew = false;
			modified = true;
			}
            catch (Exception)
			{
				// Every failure, the duplicate chain entry included, leaves as the same generic
				// ApplicationException, which the catch for dependencies relies on.
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Fehler beim Laden der Feiertage aufgetreten."));
			}
		}

		public WindowsControlLibrary.DB_Connection dbConn;

		public string AndererFeiertag;

		/// <summary>
		/// Day offset from the base holiday; a negative value lies before it.
		/// </summary>
		public int Tage;
		
		public string Bezeichnung;

		public int FeiertagID;

		public int BLandID;

		private DateTime datum;
		/// <summary>
		/// Setting the date discards GetDatum's per-year results, which are derived from it.
		/// </summary>
		public DateTime Datum 
		{
			get { return datum; }
			set { datum = value; ht_dates = new Hashtable(); }
		}

		public bool Benutzerdef;
		public bool Basiertauf;
		public int BasiertFeiertagID;
		public int BasiertBeweglFeiertagID;
		/// <summary>
		/// When false, GetDatum gives no date for years other than the stored one.
		/// </summary>
		public bool Jährlich = true;

		#region Cribs für die Abhängigkeiten
		
		/// <summary>
		/// Loads without a cache, so every base in the chain is read from the database.
		/// </summary>
		public static BenutzerdefinierterFeiertag GetBenutzerdefinierterFeiertag(int ID, int year)
		{
			return new BenutzerdefinierterFeiertag(User.Current, ID, year, null, new Hashtable());
		}

		public static ArrayList GetBenutzerdefinierterFeiertage(int year)
		{
			return GetBenutzerdefinierterFeiertage(year, 0);
		}

		/// <summary>
		/// A bundeslandid of 0 or less reads every state. The first pass turns each row into a
		/// holder in the cache; the second resolves each ID through the loading constructor with a
		/// fresh chain table, so bases are copied from the cache.
		/// </summary>
		public static ArrayList GetBenutzerdefinierterFeiertage(int year, int bundeslandid)
		{
			Hashtable cache = new Hashtable();
			ArrayList returnValues = new ArrayList();
			using(WindowsControlLibrary.IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM feiertage p"
				+ (bundeslandid > 0 ? " WHERE BLandID=" + bundeslandid : "") ))
			{
				while (dr.Read())
				{
					BenutzerdefinierterFeiertag tag = new BenutzerdefinierterFeiertag();
					tag.FeiertagID = dr.GetInt32("FeiertagID");
					tag.Bezeichnung = (string)dr["aFeiertage"];
					tag.Datum = dr.GetDateTime("dateFeiertag");
					tag.Tage = dr.GetInt32("Tage");
					tag.BLandID = dr.GetInt32("BLandID");
					tag.Benutzerdef = dr.GetBoolean("bbenutzerdef");
					tag.Basiertauf = dr.GetBoolean("bbasiertauf");
					tag.Jährlich = dr.GetBoolean("bJaehrlich");
					tag.BasiertFeiertagID = dr.GetInt32("basiertFeiertagID");
					tag.BasiertBeweglFeiertagID = dr.GetInt32("basiertBeweglFeiertagID");
					tag.Datum = new DateTime(year, tag.Datum.Month, tag.Datum.Day);
					cache.Add(tag.FeiertagID, tag);
				}
			}
			foreach (DictionaryEntry dse in cache)
			{
				try
				{
					// A holiday that fails to load is left out of the result without notice.
					returnValues.Add(new BenutzerdefinierterFeiertag(User.Current, (int)dse.Key, year, cache, new Hashtable()));
				}
				catch
				{
				}
			}
			return returnValues;
		}

		private Hashtable ht_dates;
		/// <summary>
		/// The stored date is returned for its own year. A holiday that isn't yearly gives
		/// DateTime.MinValue for other years, and other results are kept in ht_dates until Datum
		/// changes.
		/// </summary>
		public DateTime GetDatum(int year)
		{
			if (this.datum.Year == year)
				return this.datum;
			if (!Jährlich)
				return new DateTime();
			if (ht_dates.ContainsKey(year))
				return (DateTime)ht_dates[year];
			DateTime returnValue;
            if (BasiertBeweglFeiertagID > 0)
            {
                BeweglicherFeiertag btag =
                    BeweglicherFeiertag.GetBeweglichenFeiertag(BasiertBeweglFeiertagID, year);
                returnValue = btag.Feiertagsdatum.AddDays(Tage);
            }
            else if (BasiertFeiertagID > 0)
            {
                // The chain table gathered at load time serves as the cache here, so holidays
                // already loaded along this chain are copied, while a fresh table detects loops
                // again.
                BenutzerdefinierterFeiertag tag = new BenutzerdefinierterFeiertag(user, BasiertFeiertagID, year, ht_verweiskette, new Hashtable());
                returnValue = tag.Datum.AddDays(Tage);
            }
			else
				returnValue = new DateTime(year, datum.Month, datum.Day);
			if (!ht_dates.ContainsKey(year))
				ht_dates.Add(year, returnValue);
			return returnValue;
		}
		#endregion

        public User user;

		/// <summary>
		/// Create von neuen Feiertagen.
		/// </summary>
		public BenutzerdefinierterFeiertag(Benutzerverwaltung.User user, string BLand)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			BLandID = new WindowsControlLibrary.DataTableMap("Bundesland", "BundID", "aBundName").GetID(BLand);
			Datum = dbConn.GetDate();
		}
		#region Status

		private bool isnew;
		public bool IsNew
		{
			get { return isnew; }
		}
		
		private bool modified;
		public bool Modified
		{
			get { return modified; }
		}

		private bool deleted;
		public bool Deleted
		{
			get { return deleted; }
		}
		#endregion
		public void Reject()
		{
			// A row inserted through InsertNew and not yet saved is deleted again.
			if (isnew)
				this.Delete();
			modified = false;
		}
		
		public void Delete()
		{
			// Only this row is removed; holidays based on it lose that reference when next loaded,
			// through the existence check in the loading constructor.
			dbConn.nonquery("delete from feiertage where feiertagID="
				+ FeiertagID);
			deleted = true;
		}

		public void Save()
		{
			// Rows are matched by FeiertagID; bBenutzerdef is written as true and BLandID is not
			// written.
			dbConn.UpdateValues("Feiertage", "FeiertagID="+FeiertagID,
				new WindowsControlLibrary.Parameter("aFeiertage", Bezeichnung),
				new WindowsControlLibrary.Parameter("Tage", Tage),
				new WindowsControlLibrary.Parameter("dateFeiertag", Datum),
				new WindowsControlLibrary.Parameter("bBenutzerdef", true),
				new WindowsControlLibrary.Parameter("bbasiertauf", Basiertauf),
				new WindowsControlLibrary.Parameter("basiertFeiertagID", BasiertFeiertagID),
				new WindowsControlLibrary.Parameter("basiertBeweglFeiertagID", BasiertBeweglFeiertagID),
				new WindowsControlLibrary.Parameter("bJaehrlich", Jährlich)
				);
			isnew = false;
			modified = false;
		}

		public void InsertNew()
		{
			// ID allocation and insert share one transaction, so a failure rolls both back and
			// rethrows; isnew lets Reject delete the row later.
			dbConn.BeginTransaction();
			try
			{
			this.FeiertagID = dbConn.NextAvailableID("Feiertage", "FeiertagID");
			dbConn.InsertValues("Feiertage",
				new WindowsControlLibrary.Parameter("FeiertagID", FeiertagID),
				new WindowsControlLibrary.Parameter("BLandID", this.BLandID),
				new WindowsControlLibrary.Parameter("aFeiertage", this.Bezeichnung),
				new WindowsControlLibrary.Parameter("Tage", this.Tage),
				new WindowsControlLibrary.Parameter("dateFeiertag", this.Datum),
				new WindowsControlLibrary.Parameter("bBenutzerdef", this.Benutzerdef),
				new WindowsControlLibrary.Parameter("bbasiertauf", this.Basiertauf),
				new WindowsControlLibrary.Parameter("basiertFeiertagID", this.BasiertFeiertagID),
				new WindowsControlLibrary.Parameter("basiertBeweglFeiertagID", this.BasiertBeweglFeiertagID),
				new WindowsControlLibrary.Parameter("bJaehrlich", this.Jährlich)
				);
			modified = true;
			isnew = true;
			dbConn.Commit();
			}
			catch
			{
				dbConn.Rollback();
				throw;
			}
		}
		public override string ToString()
		{
			return Bezeichnung;
		}
		public void SetModified()
		{
			modified = true;
		}

		private Hashtable ht_verweiskette;

		public bool SetzeBezug(BenutzerdefinierterFeiertag tag, int abstand)
		{
			// Loading the target collects its chain of bases; if it, directly or indirectly, refers
			// back here, the method returns false and nothing is changed.
			Hashtable ht_verweiskettekopie = new Hashtable();
			try
			{
				// The target is reloaded for its own year without a cache, so its chain reflects
				// the database; any load failure, including a loop in its own chain, returns
				// false.
				tag = new BenutzerdefinierterFeiertag(user, tag.FeiertagID, tag.Datum.Year, null,
					ht_verweiskettekopie);
			}
			catch
			{
				return false;
			}
			// An ID of 0 is not inserted yet, so nothing can refer to it.
			if (this.FeiertagID != 0 && ht_verweiskettekopie.ContainsKey(this.FeiertagID))
				return false;

			this.BasiertBeweglFeiertagID = 0;
			this.BasiertFeiertagID = tag.FeiertagID;
			this.Tage = abstand;
			this.Datum = tag.Datum.AddDays(abstand);
			// Example: base 20 December with abstand 15 gives 4 January of the next year; it
			// becomes 4 January of the base's year and Tage turns into -350 in a non-leap year.
			if (tag.Datum.Year != this.Datum.Year) {
				this.Datum = new DateTime(tag.Datum.Year, this.Datum.Month, this.Datum.Day);
				TimeSpan delta = this.Datum.Subtract(tag.Datum);
				this.Tage = delta.Days;
			}
			this.SetModified();
			return true;
		}

		/// <summary>
		/// A movable base refers to no other holiday, so there is no loop check and the result is
		/// true.
		/// </summary>
		public bool SetzeBezug(BeweglicherFeiertag tag, int abstand)
		{
			BasiertBeweglFeiertagID = tag.ID;
			this.BasiertFeiertagID = 0;
			this.Tage = abstand;
			this.Datum = tag.Feiertagsdatum.AddDays(abstand);
			if (tag.Feiertagsdatum.Year != this.Datum.Year) {
				this.Datum = new DateTime(tag.Feiertagsdatum.Year, this.Datum.Month, this.Datum.Day);
				TimeSpan delta = this.Datum.Subtract(tag.Feiertagsdatum);
				this.Tage = delta.Days;
			}
			this.SetModified();
			return true;
		}
	}
}
