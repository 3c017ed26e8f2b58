/*
 * Models a Prüfplan record stored in the pruefplan table, together with its ordered list of
 * Prüfanweisung children. PrüfBase holds the shared header fields, the isNew and modified flags,
 * and edit mode. Edit mode comes from a DataRowLocker that is created lazily through the subclass.
 * Prüfplan either builds a new plan (drawing a running number or copying another plan) or loads
 * one by id with its instructions. Save needs edit mode, which a new plan has and a stored plan
 * gets through QueryEditmode. Save writes the header, saves the instructions, deletes stored
 * instructions that were removed, and then requests the row lock again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using WindowsControlLibrary;
using System.Linq;
using System.Text;
using Fenvito.Globalization;

namespace QMModul.OBRAVO
{
	/// <summary>
	/// Holds the header fields and lock state shared by plan-like records; subclasses supply
	/// persistence and the locker.
	/// </summary>
	public abstract class PrüfBase : ILockableDatensatz
	{
		/// <summary>
		/// isNew means no database row exists yet, so Prüfplan.Save inserts rather than updates and
		/// clears the flag afterwards.
		/// </summary>
		protected bool isNew = false;
		protected bool isDeleted = false;
		protected bool modified = false;
	    /// <summary>
	    /// Stays null until RowLocker or Prüfplan.Load creates it; while null, a stored record
	    /// reports Editiermodus as false.
	    /// </summary>
	    protected DataRowLocker rowLocker = null;
		protected int id;
		protected string nummer;
		protected string bezeichnung;
		protected string zeichnungsNummer;
        protected DateTime angelegtAm;
        protected DateTime geändertAm;
        protected FenvitoDate gültigVon;
        protected FenvitoDate gültigBis;
        protected Benutzerverwaltung.User bearbeiter;
		protected int version;
		protected DB_Connection dbConn;

		public abstract void Save();
		public abstract void Delete();
		protected abstract void Load();
		public abstract void Reject();

		public void SetModified()
		{
			modified = true;
		}

		/// <summary>
		/// A record with id 0 or less has never been stored, so it has no row lock to release.
		/// </summary>
		public void LeaveEditmode()
		{
			if (id > 0)
				RowLocker.LeaveEditmode();
		}

		public abstract DataRowLocker CreateDataRowLocker();
		public abstract bool QueryEditmode();

		public int ID { get { return id; } }
		public bool Modified { get { return modified; } }

		public bool IsNew { get { return isNew; } set { isNew = value; } }
		public bool IsDeleted { get { return isDeleted; } set { isDeleted = value; } }

		/// <summary>
		/// New records are always editable; stored ones are editable only while their locker holds
		/// edit mode.
		/// </summary>
		public bool Editiermodus
		{
			get
			{
				if (isNew)
					return true;
                if (rowLocker == null)
					return false;
			    return rowLocker.Editiermodus;
			}
		}

		public string Nummer { 
			get{ return nummer; }
			set{ nummer = value; }
		}

		public string Bezeichnung { 
			get{ return bezeichnung; }
			set{ bezeichnung = value; }
		}

        public virtual int Version {
            get{ return version; }
            set{ version = value; }
        }

        public Benutzerverwaltung.User Bearbeiter { 
            get{ return bearbeiter; }
            set{ bearbeiter = value; }
        }

        public DateTime AngelegtAm { 
            get{ return angelegtAm; }
            set{ angelegtAm = value; }
        }

        public DateTime GeändertAm { 
            get{ return geändertAm; }
            set{ geändertAm = value; }
        }

        public FenvitoDate GültigVon {
            get{ return gültigVon; }
            set{ gültigVon = value; }
        }

        public FenvitoDate GültigBis { 
            get{ return gültigBis; }
            set{ gültigBis = value; }
        }

		public string Zeichnungsnummer
		{
		    get { return zeichnungsNummer; }
		    set { zeichnungsNummer = value; }
		}

		/// <summary>
		/// The locker is built from the current id, so after a first Save, QueryEditmode creates it
		/// here with the id the insert returned.
		/// </summary>
		public DataRowLocker RowLocker
		{
			get
			{
				if (rowLocker == null)
				    rowLocker = CreateDataRowLocker();
				return rowLocker;
			}
		}

	}

	/// <summary>
	/// Persists a plan header and owns its instructions, keeping removed ones until the next Save.
	/// </summary>
	public class Prüfplan : PrüfBase
	{
	    private List<Prüfanweisung> anweisungen;
		/// <summary>
		/// Collects instructions taken out by RemoveAnweisung so that Save can delete those that
		/// already have database rows.
		/// </summary>
		private List<Prüfanweisung> anweisungsTrash;
		private PrüfplanStatus status;
		private int ppmRate;
		private int kopienNummer;
        private bool isAuftragsIntern;
        /// <summary>
        /// Highest position handed out by AddAnweisung; positions run 1, 2, 3 in the order
        /// instructions are added.
        /// </summary>
        private int maxAnwPosNummer;

		/// <summary>
		/// Order-internal plans get an empty number and copy number 1; other plans draw the next
		/// running number and pass it to the counter's Save before this plan is stored.
		/// </summary>
		public Prüfplan(bool auftragsIntern)
		{
			Init();
			isNew = true;
			modified = true;
            isAuftragsIntern = auftragsIntern;
			
			if (auftragsIntern)
			{
				nummer = "";
				kopienNummer = 1;
			}
			else
			{
				GetLaufendeNummer();
				kopienNummer = 0;
			}
			// Both timestamps start from the connection's time and are equal on creation.
			angelegtAm = dbConn.GetDateTime();
			geändertAm = angelegtAm;
			bearbeiter = Benutzerverwaltung.User.Current;
			status = PrüfplanStatus.Neu;
			version = 0;
		}

		/// <summary>
		/// Takes number, status, texts and ppm rate from orig with a copy number chosen by the
		/// caller; unlike Copy, it copies no instructions.
		/// </summary>
		public Prüfplan(Prüfplan orig, int kopienNummer)
		{
			Init();
			isNew = true;
			modified = true;
			angelegtAm = dbConn.GetDateTime();
			geändertAm = angelegtAm;
			bearbeiter = Benutzerverwaltung.User.Current;
			bezeichnung = orig.Bezeichnung;
			zeichnungsNummer = orig.Zeichnungsnummer;
			version = 0;
			status = orig.status;
			ppmRate = orig.PpmRate;
			nummer = orig.Nummer;
            this.kopienNummer = kopienNummer;
		}

		/// <summary>
		/// Load throws FenvitoRecordNotFoundException when no row has this id.
		/// </summary>
		public Prüfplan(int id)
		{
			Init();
			this.id = id;
			Load();
		}

		/// <summary>
		/// Reads number and description without building a plan; both stay empty strings when no
		/// row matches.
		/// </summary>
		public static void GetNrUndBezAusDB(int id, out string nr, out string bez)
		{
			nr = "";
			bez = "";
			using (DataReaderEx reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT aPruefplanNummer, aBezeichnung FROM pruefplan WHERE pruefplanID=" + id))
			    while (reader.Read())
			    {
			        nr = reader.GetString("aPruefplanNummer");
			        bez = reader.GetString("aBezeichnung");
			    }
		}

		/// <summary>
		/// Runs first in every constructor because it binds the current user's connection, which
		/// the later timestamp and lookup steps use.
		/// </summary>
		private void Init()
		{
			dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			anweisungen = new List<Prüfanweisung>();
			anweisungsTrash = new List<Prüfanweisung>();
			maxAnwPosNummer = 0;

		}

		/// <summary>
		/// Rows are read in posnummer order, and AddAnweisung then renumbers them, so their Nummer
		/// becomes 1, 2, 3 whatever was stored.
		/// </summary>
		private void LoadAnweisungen()
		{
			IList ids = dbConn.getSingleColumn("SELECT pruefAnwID FROM pruefanweisung WHERE pruefplanID=" + id + " ORDER BY posnummer");
			Prüfanweisung anw;
			foreach (string anwID in ids)
			{
				anw = new Prüfanweisung(int.Parse(anwID), this);
				AddAnweisung(anw);
			}
		}

		private void GetLaufendeNummer()
		{
			LaufnummerAlpha lNr = new LaufnummerAlpha("Pruefplan", "pruefplan", "aPruefplanNummer");
			lNr.SetAllowAlpha("Pruefplan", true);
			nummer = lNr.Nummer;
			lNr.Save(nummer);
		}

		/// <summary>
		/// The database row is deleted only on the next Save; maxAnwPosNummer is not lowered, so
		/// later additions continue after the highest number used.
		/// </summary>
		public void RemoveAnweisung(Prüfanweisung anw)
		{
			anweisungsTrash.Add(anw);
			anweisungen.Remove(anw);
		}

		protected override void Load()
		{
			// The locker is created before reading so that it carries the id the constructor set.
			rowLocker = CreateDataRowLocker();

			using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT * from Pruefplan WHERE pruefplanID=" + id))
			{
				if (!reader.Read())
					throw new FenvitoRecordNotFoundException("Der Prüfplan wurde nicht gefunden!".Translate());
				nummer = reader.GetString("aPruefplanNummer");
				bezeichnung = reader.GetString("aBezeichnung");
				// The stored integer is cast directly to PrüfplanStatus.
				status = (PrüfplanStatus)reader.GetInt32("eStatus");
				bearbeiter = Benutzerverwaltung.User.UserLaden(reader.GetInt32("bearbeiter").ToString());
				angelegtAm = reader.GetDateTime("dateAngelegtAm");
				geändertAm = reader.GetDateTime("dateGeaendertAm");
				gültigVon = reader.GetFenvitoDate("dateGueltigVon");
				gültigBis = reader.GetFenvitoDate("dateGueltigBis");
				version = reader.GetInt32("vers");
				ppmRate = reader.GetInt32("fpPpmRate");
				kopienNummer = reader.GetInt32("kopienNummer");
			}
			// Instructions load after the header, and each one is constructed with this plan as
			// its owner.
			LoadAnweisungen();

		}
		/// <summary>
		/// Finds the original plan (kopiennummer 0) by number; null or empty input is searched as
		/// "0", and a result that doesn't parse as an int throws FenvitoRecordNotFoundException.
		/// </summary>
		public static Prüfplan Load(string nummer)
		{
			nummer = (nummer == "") || (nummer == null) ? "0" : nummer;
			string id = ("SELECT pruefplanID FROM pruefplan WHERE aPruefplanNummer=@nummer AND kopiennummer=0");

			int planID;
			if (int.TryParse(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(id, new Parameter("@nummer", nummer)), out planID))
				return new Prüfplan(planID);
			throw new FenvitoRecordNotFoundException();
		}

		/// <summary>
		/// Each copy is a new instruction owned by target, filled by anw.Copy and numbered by
		/// target's AddAnweisung.
		/// </summary>
		private void CopyPrüfanweisungen(Prüfplan target)
		{
			Prüfanweisung newAnw;
			foreach (Prüfanweisung anw in anweisungen)
			{
				newAnw = new Prüfanweisung(target);
				anw.Copy(newAnw);
				target.AddAnweisung(newAnw);
			}
		}

		/// <summary>
		/// Alle hier gehörenden Prüfanweisungen löschen.
		/// </summary>
		public void DeletePrüfanweisungen()
		{
			// Removes the stored rows by plan id and leaves the in-memory lists unchanged.
			dbConn.DeleteMultipleRows("pruefanweisung", "pruefplanID=" + id);
		}

		/// <summary>
		/// Turns a lock conflict into an ApplicationException naming the plan as "nummer -
		/// bezeichnung" and the user who holds it.
		/// </summary>
		public override bool QueryEditmode()
		{
			try
			{
			    return RowLocker.QueryEditmode();
			}
			catch (EditmodeFailedException e)
			{
				throw new System.ApplicationException(("Der Prüfplan '{0}' kann nicht bearbeitet werden da er bereits von {1} bearbeitet wird.".Translate(new object[]{nummer + " - " + bezeichnung, e.User.VollName})));
			}
		}

		public override void Save()
		{
			// An unmodified plan returns before any other check, so for it nothing happens even if
			// it is deleted or not in edit mode.
			if (!Modified)
				return;
			if (IsDeleted)
				throw new ApplicationException("Schwerer Fehler: Dieser Prüfplan wurde bereits gelöscht. Diese Aktion ist demzufolge nicht möglich.".Translate());
			if (!Editiermodus)
				throw new InvalidOperationException("Sie können den Prüfplan nicht speichern, da Sie sich nicht im Editiermodus befinden.".Translate());

			// version is pre-incremented here: a plan loaded with vers 4 is written with 5 and
			// keeps 5 in memory.
			Parameter[] values ={ new Parameter("aPruefplanNummer", nummer),
			        new Parameter("aBezeichnung", bezeichnung),
			        new Parameter("dateAngelegtAm", angelegtAm),
			        new Parameter("dateGeaendertAm", geändertAm),
			        new Parameter("dateGueltigVon", gültigVon),
			        new Parameter("dateGueltigBis", gültigBis),
			        new Parameter("eStatus", (int) status),
			        new Parameter("vers", ++version),
			        new Parameter("bearbeiter", bearbeiter.ID),
			        new Parameter("kopienNummer", kopienNummer),
			        new Parameter("fpPpmRate", ppmRate) };

            try
            {

                // A new plan gets its id from the insert; an update runs in a transaction together
                // with RowLocker.Modify.
                if (isNew)
                    id = dbConn.InsertValues_ID("Pruefplan", values);
                else
                {
                    dbConn.BeginTransaction();
                    dbConn.UpdateValues("Pruefplan", "pruefplanID=" + id, values);
                    RowLocker.Modify();

                    dbConn.Commit();
                }

                //Prüfanweisungen die im Trash gelandet sind aber nicht isNew sind
                //löschen, die anderen spülen und die neuen speichern.
                foreach (Prüfanweisung anw in anweisungen)
                    anw.Save();
                // Removed instructions that were never stored are simply dropped.
                foreach (Prüfanweisung anw in anweisungsTrash)
                    if (!anw.IsNew)
                        anw.Delete();

                // After isNew is cleared, Editiermodus depends on the locker, so the lock is
                // requested again.
                isNew = false;
                QueryEditmode();
            }
			catch (FenvitoDuplicateEntryException)
			{
				// A duplicate number is rolled back and reported with the plan's number.
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException("Es existiert bereits ein Prüfplan mit der Nummer '{0}'.".Translate(new object[] { Nummer }));
			}
			catch (Exception e)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException("Datensatz konnte nicht gespeichert werden ({0})".Translate(new object[] { e.Message }));
			}
			finally
			{
				// modified is cleared whether the save succeeds or throws.
				modified = false;
			}
		}

		public override void Delete()
		{
			try
			{
				// Deletes only the Pruefplan row; any failure is rethrown as an
				// ApplicationException carrying the full exception text.
				dbConn.DeleteRow("Pruefplan", "pruefplanID=" + id);
			}
			catch (Exception e)
			{
				throw new System.ApplicationException(e.ToString());
			}
		}

		public override void Reject()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Erzeugt einen rowLocker und liefert ihn zurück.
		/// </summary>
		/// <returns>Den rowLocker.</returns>
		public override DataRowLocker CreateDataRowLocker()
		{
			// Locks this plan's row by pruefplanID for the current user.
			return new DataRowLocker(Benutzerverwaltung.User.Current, "Pruefplan", "pruefplanID", id);
		}

		/// <summary>
		/// Fills an existing target; unlike the copy constructor, it also assigns the next copy
		/// number and copies the instructions.
		/// </summary>
		public void Copy(Prüfplan target)
		{
			target.AngelegtAm = dbConn.GetDateTime();
			target.GeändertAm = target.AngelegtAm;
			target.Bearbeiter = Benutzerverwaltung.User.Current;
			target.Bezeichnung = Bezeichnung;
			target.Zeichnungsnummer = Zeichnungsnummer;
			target.Version = 0;
			target.Status = status;
			target.PpmRate = PpmRate;
			target.Nummer = Nummer;
			// The copy number is read from the database at call time, so it counts only saved
			// rows.
			target.KopienNummer = GetNextKopieNummer();
			CopyPrüfanweisungen(target);
		}

		/// <summary>
		/// Liefert die nächste gültige Kopiennummer für diesen Prüfplan.
		/// </summary>
		/// <returns>die Kopiennummer</returns>
		public int GetNextKopieNummer()
		{
			// Copies keep the plan's number: returns MAX + 1 over the plan (copy 0) and its copies,
			// e.g. copies 0 and 1 give 2.
			string sql = "SELECT COALESCE(MAX(kopienNummer)+1, 0) FROM pruefplan WHERE aPruefplanNummer=@nummer";
			// When no row has this number, MAX is null and COALESCE yields 0.
			string result = dbConn.gettext(sql, new Parameter("nummer", nummer));
			return int.Parse(result);
		}

		/// <summary>
		/// Each instruction gets the next position: after three are loaded, the next one added gets
		/// 4.
		/// </summary>
		public void AddAnweisung(Prüfanweisung anw)
		{
			anw.Nummer = ++maxAnwPosNummer;
			anweisungen.Add(anw);
		}

		/// <summary>
		/// Adds copies owned by this plan, not the given objects.
		/// </summary>
		public void AddAnweisungen(List<Prüfanweisung> anwList)
		{
			Prüfanweisung newAnw;
			foreach (Prüfanweisung anw in anwList)
			{
				newAnw = new Prüfanweisung(this);
				anw.Copy(newAnw);
				AddAnweisung(newAnw);
		    }
		}

        /// <summary>
        /// Appends one string[] of type label, number and description for each matching pruefmittel
        /// or varianten row; entries already in treffer also count toward the result.
        /// </summary>
        public bool IsInVerwendung(ref IList treffer)
        {
            DataReaderEx reader =
                dbConn.getResultReaderEx(
                    "SELECT aNummer, aBez, 'Prüfmittel' as typ FROM pruefmittel WHERE pruefplanID=" + ID +
                    " UNION SELECT aArtikelNummer, aBez, 'Artikel' as typ FROM varianten WHERE pruefplanID=" + ID);

            while (reader.Read())
                treffer.Add(new string[] {reader.GetString("typ"), reader.GetString("aNummer"), reader.GetString("aBez")});
            
            return treffer.Count > 0;
        }

        public PrüfplanStatus Status
        {
            get { return status; }
            set { status = value; }
        }

        public int PpmRate
        {
            get { return ppmRate; }
            set { ppmRate = value; }
        }

        public int KopienNummer
        {
            get { return kopienNummer; }
            set { kopienNummer = value; }
        }

		/// <summary>
		/// Returns the live list, so adding to it directly skips position numbering.
		/// </summary>
		public List<Prüfanweisung> Anweisungen
		{
			get { return anweisungen; }
		}

        /// <summary>
        /// Set only by the first constructor; Load and Save neither read nor write it.
        /// </summary>
        public bool IsAuftragsIntern
        {
            get { return isAuftragsIntern; }
            set { isAuftragsIntern = value; }
        }

	}
}
