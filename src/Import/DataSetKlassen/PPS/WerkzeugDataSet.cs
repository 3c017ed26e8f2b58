/*
 * Holds imported tools in one table, Werkzeug, with Nummer, Bezeichnung and Notiz as strings and
 * Kosten as decimal. The DataSet builds and registers its single table in the constructor, and the
 * row class reads and writes each column by its name. A caller gets a detached row from
 * NewWerkzeugRow, fills it, and then attaches it with AddWerkzeugRow.
 */
using System.Data;
namespace Import.DataSetKlassen.PPS
{
	/// <summary>The typed DataSet WerkzeugDataSet: the tools read from the FENVITO-Projekt export (D621), one row a tool.</summary>
	public class WerkzeugDataSet : DataSet
	{
		private readonly WerkzeugDataTable tableWerkzeug;

		public WerkzeugDataSet()
		{
			DataSetName = "WerkzeugDataSet";
			// The table is added without its own Locale, so it inherits this German culture for
			// string comparison and sorting.
			Locale = new System.Globalization.CultureInfo("de-DE");
			tableWerkzeug = new WerkzeugDataTable();
			Tables.Add(tableWerkzeug);
		}

		public WerkzeugDataTable Werkzeug { get { return tableWerkzeug; } }

		public class WerkzeugDataTable : DataTable
		{
			public WerkzeugDataTable() : base("Werkzeug")
			{
				Columns.Add("Nummer", typeof(string));
				Columns.Add("Bezeichnung", typeof(string));
				Columns.Add("Kosten", typeof(decimal));
				Columns.Add("Notiz", typeof(string));
			}

			public WerkzeugRow NewWerkzeugRow() { return (WerkzeugRow)NewRow(); }

			public void AddWerkzeugRow(WerkzeugRow row) { Rows.Add(row); }

			protected override System.Type GetRowType() { return typeof(WerkzeugRow); }

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new WerkzeugRow(builder); }
		}

		public class WerkzeugRow : DataRow
		{
			internal WerkzeugRow(DataRowBuilder builder) : base(builder) { }

			/// <summary>
			/// The getters cast directly, so reading a DBNull column throws InvalidCastException.
			/// Check the matching Is...Null method first.
			/// </summary>
			public string Nummer { get { return (string)this["Nummer"]; } set { this["Nummer"] = value; } }
			public bool IsNummerNull() { return IsNull("Nummer"); }

			public string Bezeichnung { get { return (string)this["Bezeichnung"]; } set { this["Bezeichnung"] = value; } }
			public bool IsBezeichnungNull() { return IsNull("Bezeichnung"); }

			public decimal Kosten { get { return (decimal)this["Kosten"]; } set { this["Kosten"] = value; } }
			public bool IsKostenNull() { return IsNull("Kosten"); }

			public string Notiz { get { return (string)this["Notiz"]; } set { this["Notiz"] = value; } }
			public bool IsNotizNull() { return IsNull("Notiz"); }
		}
	}
}
