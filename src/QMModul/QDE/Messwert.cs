/*
 * Models one measured value stored as a row in the "messwert" table, holding either a numeric or a
 * text actual value, a result code and the ID of the sample it belongs to. Constructors either
 * create an unsaved value, with isNew and modified set, or load an existing row by ID at once.
 * Every constructor takes its database connection from the current user. Save inserts on its first
 * call and keeps the returned key, and later calls update the row by that key. The properties only
 * read and write fields, and no setter marks the value as modified.
 */
using System.Text;
using System.Data;
using WindowsControlLibrary;
using Benutzerverwaltung;

namespace QMModul.QDE
{
	public class Messwert
	{
		private const string TABLE = "messwert";
		private const string ID_COL = "messwertID";
		private const string NUMMER_COL = "aNummer";
		private const string ISTVAR_COL = "fpIstVar";
		private const string ISTATTR_COL = "aIstAttr";
		private const string ERGEBNIS_COL = "eErgebnis";
		private const string STICHPR_ID_COL = "stichprobenID";
		#region Variablen

		private int id;

		private int nummer;

		private decimal istwertVariabel;

		private string istwertAttributiv;

		private StichprobenErgebnis ergebnis;

		private DB_Connection dbConn;

		private int stichprobenID;

		private string teileSeriennummer;

		private bool attributiv;

		private bool isNew;

		private bool modified;
		#endregion

		#region Konstruktoren
		/// <summary>
		/// Creates an empty unsaved value; until the properties are set, Save would write nummer 0,
		/// result code 0 and stichprobenID 0.
		/// </summary>
		public Messwert()
		{
			this.isNew = true;
			this.modified = true;

			this.dbConn = User.Current.Datenbankverbindung;
		}

		/// <summary>
		/// Loads the row immediately; if no row matches, every field except id keeps its default
		/// and isNew stays false, so a later Save would run an update for this id.
		/// </summary>
		public Messwert(int id)
		{
			this.dbConn = User.Current.Datenbankverbindung;

			this.id = id;
			this.Load();
		}

		/// <summary>
		/// Numeric measurement: attributiv is false, and the text column is written as whatever
		/// istwertAttributiv holds.
		/// </summary>
		public Messwert(int nummer, decimal istwert)
		{
			this.isNew = true;
			this.modified = true;
			this.dbConn = User.Current.Datenbankverbindung;

			this.nummer = nummer;
			this.istwertVariabel = istwert;
			this.attributiv = false;
		}

		public Messwert(int nummer, string istwert)
		{
			this.isNew = true;
			this.modified = true;
			this.dbConn = User.Current.Datenbankverbindung;

			this.nummer = nummer;
			this.IstWertAttributiv = istwert;
			this.attributiv = true;
		}
		#endregion

		#region Methoden
		public void Save()
		{
			Parameter[] para =
			{
				new Parameter(NUMMER_COL, nummer),
				new Parameter(ISTVAR_COL, istwertVariabel),
				new Parameter(ISTATTR_COL, istwertAttributiv),
				new Parameter(ERGEBNIS_COL, (int)ergebnis),
				new Parameter(STICHPR_ID_COL, stichprobenID)
			};

			if (isNew)
			{
				// The key returned by the insert becomes id, so later Save and Delete calls
				// address this row.
				id = dbConn.InsertValues_ID(TABLE, para);
				isNew = false;
			}
			else
			{
				// The condition is built from the key, for example "messwertID=42".
				dbConn.UpdateValues(TABLE, ID_COL + "=" + id, para);
			}
			// Both branches clear modified; the property setters never set it again, only the
			// constructors do.
			modified = false;
		}

		private void Load()
		{
			using (DataReaderEx Reader = dbConn.getResultReaderEx("SELECT * FROM messwert WHERE messwertID=" + this.id))
			{
				if (Reader.Read())
				{
					this.nummer = Reader.GetInt32(NUMMER_COL);

					// Only the text column is null-checked; the numeric, result and sample columns
					// are read directly, so they must not be null.
					if (!Reader.IsDBNull(ISTATTR_COL))
						this.istwertAttributiv = Reader.GetString(ISTATTR_COL);

					this.istwertVariabel = Reader.GetDecimal(ISTVAR_COL);

					// The stored integer is cast to the enum without a range check.
					this.ergebnis = (StichprobenErgebnis)Reader.GetInt32(ERGEBNIS_COL);

					this.stichprobenID = Reader.GetInt32(STICHPR_ID_COL);
				}
			}
		}

		/// <summary>
		/// Delete leaves isNew unchanged; for a value that was never saved, id is 0 and the
		/// condition becomes "messwertID=0".
		/// </summary>
		public void Delete()
		{
			dbConn.DeleteRow(TABLE, ID_COL + "=" + this.id);
		}



		#endregion

		#region Eigenschaften

        public int ID
        {
            get { return this.id; }
        }

        public bool IsNew
        {
            get { return this.isNew; }
        }

        public bool Modified
        {
            get { return this.modified; }
        }

		public bool Attributiv
		{
			get { return attributiv; }
		}

		public int Nummer
		{
			get
			{
				return this.nummer;
			}
			set
			{
				this.nummer = value;
			}
		}

		public decimal IstWertVariabel
		{
			get
			{
				return this.istwertVariabel;
			}
			set
			{
				this.istwertVariabel = value;
			}
		}

		public string IstWertAttributiv
		{
			get
			{
				return this.istwertAttributiv;
			}
			set
			{
				this.istwertAttributiv = value;
			}
		}

		public StichprobenErgebnis Ergebnis
		{
			get
			{
				return this.ergebnis;
			}
			set
			{
				this.ergebnis = value;
			}
		}

		public int StichprobenID
		{
			get
			{
				return this.stichprobenID;
			}
			set
			{
				this.stichprobenID = value;
			}
		}

		public string TeileSeriennummer
		{
			get { return teileSeriennummer; }
			set { teileSeriennummer = value; }
		}
		#endregion
	}
}
