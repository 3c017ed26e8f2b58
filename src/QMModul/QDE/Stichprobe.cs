/*
 * Models one sample in the "stichprobe" table that belongs to a Prüfanweisung and owns a list of
 * Messwert objects. A new sample gets its number from the instruction's current sample count and
 * its date from the database. A loaded sample reads its number, its date and an optional tester,
 * then loads its values by stichprobenID. Add and remove work on in-memory lists and set modified.
 * Save writes the sample row, pushes a newly inserted key into each value, saves every listed
 * value, then deletes the removed ones. Statistik is built lazily or rebuilt through
 * RefreshStatistik.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WindowsControlLibrary;
using WindowsControlLibrary.Misc;
using QMModul.OBRAVO;
using Benutzerverwaltung;
using PersonalModul;

namespace QMModul.QDE
{
	public class Stichprobe : IDatensatz, IDatabaseRow
	{
		private const string TABLE = "stichprobe";

		private const string ID_COL = "stichprobenID";

		private const string NUMMER_COL = "aNummer";

		private const string DATUM_COL = "dateDatum";

		private const string ANW_ID_COL = "anweisungID";

		private const string PRÜFER_ID_COL = "prueferID";

		#region Variablen

		private int id;

		private int nummer;

		private List<Messwert> messwerte;

		/// <summary>
		/// Values taken out by RemoveMesswert; their rows are deleted during Save.
		/// </summary>
		private List<Messwert> trashMesswerte;

		private DateTime datum;

		private DB_Connection dbConn;

		private IPrüfling prüfling;

		private Prüfanweisung anweisung;

		private Personal prüfer;

		private Statistik statistik;

		private bool isNew;

		private bool modified;
		#endregion

		#region Konstruktoren
		public Stichprobe(IPrüfling prüfling, Prüfanweisung anweisung)
		{

			isNew = true;
			modified = true;

			this.dbConn = User.Current.Datenbankverbindung;

			this.prüfling = prüfling;
			this.anweisung = anweisung;

			// If the instruction already lists 3 samples, this one becomes number 4; the sample
			// does not add itself to that list here.
			this.nummer = this.anweisung.Stichproben.Count + 1;
			this.messwerte = new List<Messwert>();
			this.trashMesswerte = new List<Messwert>();

			this.datum = dbConn.GetDateTime();
		}

		/// <summary>
		/// The loading constructor leaves prüfling null, so Menge returns 0 for loaded samples.
		/// </summary>
		public Stichprobe(int id, Prüfanweisung anweisung)
		{
			this.id = id;
			this.dbConn = User.Current.Datenbankverbindung;

			this.messwerte = new List<Messwert>();
			this.trashMesswerte = new List<Messwert>();

			this.anweisung = anweisung;
			this.Load();
		}

		#endregion

		#region Methoden

		public void AddMesswert(Messwert mw)
		{
			// For a sample that has not been saved yet, id is still 0 here; Save overwrites
			// StichprobenID with the inserted key before the values are saved.
			mw.StichprobenID = this.id;
			modified = true;
			messwerte.Add(mw);
		}

		public void RemoveMesswert(Messwert mw)
		{
			messwerte.Remove(mw);
			modified = true;
			trashMesswerte.Add(mw);
		}

		public void Save()
		{
			// Nothing is written unless this flag is set, including the values, so changing only a
			// Messwert's properties needs SetModified to reach the database.
			if (!modified)
				return;

			// A missing tester is sent as 0; Load only creates a Personal for values above 0.
			int prüferID = prüfer?.ID ?? 0;

			Parameter[] para =
			{
				new Parameter(NUMMER_COL, nummer),
				new Parameter(DATUM_COL, datum),
				new Parameter(ANW_ID_COL, anweisung.ID),
				new Parameter(PRÜFER_ID_COL, DB_Connection.NullsafeInt(prüferID))
			};

			if(isNew)
			{
				id = dbConn.InsertValues_ID(TABLE, para);
				// Values added before the first save carry StichprobenID 0, so they must take the
				// new key before SaveMesswerte inserts them.
				foreach (Messwert item in messwerte)
				{
					item.StichprobenID = id;
				}

				isNew = false;

			}
			else
			{
				dbConn.UpdateValues(TABLE, ID_COL + "=" + id, para);
			}
			// The sample row is written first so that the values and the deletions refer to an
			// existing id.
			SaveMesswerte();
			DeleteTrashMesswerte();
			modified = false;
		}

		private void SaveMesswerte()
		{
			foreach (Messwert item in messwerte)
			{
				item.Save();
			}
		}

		private void DeleteTrashMesswerte()
		{
			foreach (Messwert item in trashMesswerte)
			{
				item.Delete();
			}
		}

		private void Load()
		{
			using (DataReaderEx Reader = dbConn.getResultReaderEx("SELECT * FROM " + TABLE + " WHERE " + ID_COL + "=" + this.id))
			{
				if (Reader.Read())
				{
					nummer = Reader.GetInt32(NUMMER_COL);
					datum = Reader.GetDateTime(DATUM_COL);

					// GetNullsafeInt is used only for the check; the tester is then read with
					// GetInt32 once the value is known to be positive.
					if (Reader.GetNullsafeInt(PRÜFER_ID_COL) > 0)
						prüfer = new Personal(Reader.GetInt32(PRÜFER_ID_COL));
				}
			}
			LoadMesswerte();
		}

		public void Delete()
		{
			// Only the stichprobe row is removed here; Messwert rows with this stichprobenID are
			// not touched by this method.
			dbConn.DeleteRow(TABLE, ID_COL + "=" + this.id);
		}

		/// <summary>
		/// Only the flag is cleared; the value lists and the trash list keep their current
		/// contents.
		/// </summary>
		public void Reject()
		{
			modified = false;
		}

		public void SetModified()
		{
			modified = true;
		}
		private void LoadMesswerte()
		{
			var cmd = "SELECT messwertID FROM messwert WHERE stichprobenID=" + id;
			var result = dbConn.getSingleColumn(cmd);
			// IDs that do not parse or are not positive are skipped; each valid ID creates a
			// Messwert, which runs its own query.
			foreach (string mwID in result)
			{
				if (int.TryParse(mwID, out var messwertID) && messwertID > 0)
				{
					messwerte.Add(new Messwert(messwertID));
				}
			}
		}

		public void RefreshStatistik()
		{
			// With no values, the parameterless Statistik is used instead of one built from this
			// sample.
			if (messwerte.Count == 0)
            {
				statistik = new Statistik();
			} else
            {
				statistik = new Statistik(this);
			}
			
		}

		/// <summary>
		/// The array follows the order of the Messwerte list.
		/// </summary>
		public decimal[] GetVariableIstwerte()
		{
			var result = new decimal[messwerte.Count];

			for (int i = 0; i < messwerte.Count; i++)
			{
				result[i] = messwerte[i].IstWertVariabel;
			}

			return result;
		}

		public int GetFehlerAnzahl()
		{
			int fehler = 0;
			foreach (var mw in messwerte)
			{
				if (mw.Ergebnis == StichprobenErgebnis.Fehler)
					fehler += 1;
			}
			return fehler;
		}

		#endregion

		#region Eigenschaften

		public int ID
		{
			get { return id; }
		}

		public bool IsNew
		{
			get { return isNew; }
		}

		public bool Modified
		{
			get { return modified; }
		}

		public int Nummer
		{
			get
			{
				return this.nummer;
			}
		}

		public List<Messwert> Messwerte
		{
			get
			{
				return messwerte;
			}
			set
			{
				messwerte = value;
			}
		}

		public DateTime Datum
		{
			get
			{
				return datum;
			}
		}

		public IPrüfling Prüfling
		{
			get
			{
				return prüfling;
			}
		}

		public Prüfanweisung Anweisung
		{
			get
			{
				return anweisung;
			}
		}

		/// <summary>
		/// Example: with 5 values in the list, the next number is 6.
		/// </summary>
		public int NextMesswertNummer
		{
			get
			{
				return this.messwerte.Count + 1;
			}
		}

		public int Menge
		{
			get
			{
				if (prüfling != null)
				{
					// Example: 250 units in the test store with SpUmfang 3 gives 250 * 3 / 100 =
					// 7.5, rounded up to 8.
					return (int)Math.Ceiling(prüfling.GetMengeInLager(QmEinrichtung.GetEinrichtung().PrüflagerID) * anweisung.SpUmfang / 100m);
				}
				else
				{
					return 0;
				}
			}
		}

		public Statistik Statistik
		{
			get
			{
				// Built once on first access, even when there are no values, and kept until
				// RefreshStatistik replaces it.
				if (statistik == null)
				{
					statistik = new Statistik(this);
				}
				return statistik;
			}
		}

		public Personal Prüfer
		{
			get { return prüfer; }
			set { prüfer = value; }
		}
		#endregion
	}
}
