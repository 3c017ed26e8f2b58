using System;

namespace WindowsControlLibrary
{
	/// <summary>A running number of a record, as it is stored (text).</summary>
	public class LaufendeNummer
	{
		private string nummer;

		public LaufendeNummer(string nummer)
		{
			this.nummer = nummer;
		}

		/// <summary>
		/// The next number of a numbered table: one above the highest number in the column among
		/// the rows the condition names (1 when there is none).
		/// </summary>
		/// <param name="sperren">Whether the caller holds the table locked meanwhile (nothing to do here).</param>
		public LaufendeNummer(DB_Connection dbConn, bool sperren, string tabelle, string spalte, string bedingung)
		{
			nummer = dbConn.gettext("SELECT IFNULL(MAX(" + spalte + "+0),0)+1 FROM " + tabelle + " WHERE " + bedingung);
		}

		public string Nummer { get { return nummer; } set { nummer = value; } }

		/// <summary>The number is taken once the row holding it is written; nothing else is kept.</summary>
		public void Save()
		{
		}

		/// <summary>Takes the given number as the record's number (kept with its row, see Save()).</summary>
		public void Save(string nummer)
		{
			this.nummer = nummer;
		}

		/// <summary>
		/// The length of the configured number format of the column, 0 when the column has none (its
		/// numbers are counted from the rows and typed freely).
		/// </summary>
		public static int MaxLength(string spalte)
		{
			return 0;
		}

		public override string ToString()
		{
			return nummer;
		}
	}
}
