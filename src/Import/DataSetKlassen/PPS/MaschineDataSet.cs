/*
 * Defines a typed DataSet that holds one table of machines with five columns: a number, a name and
 * three decimal cost values. Rows come from NewMaschineRow, are filled through the typed
 * properties and are added to the table with AddMaschineRow.
 */
using System.Data;
namespace Import.DataSetKlassen.PPS
{
	/// <summary>The typed DataSet MaschineDataSet: the machines read from the FENVITO-Projekt export (D620), one row a machine.</summary>
	public class MaschineDataSet : DataSet
	{
		private readonly MaschineDataTable tableMaschine;

		public MaschineDataSet()
		{
			DataSetName = "MaschineDataSet";
			// Sets the German culture for string comparison and sorting in the table.
			Locale = new System.Globalization.CultureInfo("de-DE");
			tableMaschine = new MaschineDataTable();
			Tables.Add(tableMaschine);
		}

		public MaschineDataTable Maschine { get { return tableMaschine; } }

		public class MaschineDataTable : DataTable
		{
			public MaschineDataTable() : base("Maschine")
			{
				// MaschineRow looks up columns by these names, so both places must change
				// together; no column is a key, so a machine number may appear twice.
				Columns.Add("Nummer", typeof(string));
				Columns.Add("Bezeichnung", typeof(string));
				Columns.Add("KostenTAmin", typeof(decimal));
				Columns.Add("KostenTSmin", typeof(decimal));
				Columns.Add("KostenFix", typeof(decimal));
			}

			public MaschineRow NewMaschineRow() { return (MaschineRow)NewRow(); }

			public void AddMaschineRow(MaschineRow row) { Rows.Add(row); }

			protected override System.Type GetRowType() { return typeof(MaschineRow); }

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new MaschineRow(builder); }
		}

		public class MaschineRow : DataRow
		{
			internal MaschineRow(DataRowBuilder builder) : base(builder) { }

			public string Nummer { get { return (string)this["Nummer"]; } set { this["Nummer"] = value; } }
			public bool IsNummerNull() { return IsNull("Nummer"); }

			public string Bezeichnung { get { return (string)this["Bezeichnung"]; } set { this["Bezeichnung"] = value; } }
			public bool IsBezeichnungNull() { return IsNull("Bezeichnung"); }

			/// <summary>
			/// Reading a cost that holds DBNull throws InvalidCastException from the cast; test
			/// IsKostenTAminNull and the other Is...Null methods first.
			/// </summary>
			public decimal KostenTAmin { get { return (decimal)this["KostenTAmin"]; } set { this["KostenTAmin"] = value; } }
			public bool IsKostenTAminNull() { return IsNull("KostenTAmin"); }

			public decimal KostenTSmin { get { return (decimal)this["KostenTSmin"]; } set { this["KostenTSmin"] = value; } }
			public bool IsKostenTSminNull() { return IsNull("KostenTSmin"); }

			public decimal KostenFix { get { return (decimal)this["KostenFix"]; } set { this["KostenFix"] = value; } }
			public bool IsKostenFixNull() { return IsNull("KostenFix"); }
		}
	}
}
