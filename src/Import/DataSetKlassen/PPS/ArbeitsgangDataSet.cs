/*
 * Defines a typed DataSet that holds one table of operations, with twelve columns of string and
 * decimal values addressed by name. Callers take the table from the Arbeitsgang property, create
 * rows with NewArbeitsgangRow, fill the typed properties and then add the rows with
 * AddArbeitsgangRow. The row type is wired in through the table's row-factory overrides, so NewRow
 * yields ArbeitsgangRow.
 */
using System.Data;
namespace Import.DataSetKlassen.PPS
{
	/// <summary>The typed DataSet ArbeitsgangDataSet: the operations read from the FENVITO-Projekt export (D610), one row an operation.</summary>
	public class ArbeitsgangDataSet : DataSet
	{
		private readonly ArbeitsgangDataTable tableArbeitsgang;

		public ArbeitsgangDataSet()
		{
			DataSetName = "ArbeitsgangDataSet";
			// The German culture governs string comparison and sorting in the set's tables, which
			// take the set's Locale unless given their own.
			Locale = new System.Globalization.CultureInfo("de-DE");
			tableArbeitsgang = new ArbeitsgangDataTable();
			Tables.Add(tableArbeitsgang);
		}

		public ArbeitsgangDataTable Arbeitsgang { get { return tableArbeitsgang; } }

		public class ArbeitsgangDataTable : DataTable
		{
			public ArbeitsgangDataTable() : base("Arbeitsgang")
			{
				// The row properties look up columns by these names, so a name changed here but
				// not in ArbeitsgangRow makes that property throw on access. No column is a key or
				// non-null, so duplicate or missing Nummer values are accepted.
				Columns.Add("Nummer", typeof(string));
				Columns.Add("Bezeichnung", typeof(string));
				Columns.Add("TA", typeof(decimal));
				Columns.Add("TSLohn", typeof(decimal));
				Columns.Add("TSMasch", typeof(decimal));
				Columns.Add("AusbringEinheit", typeof(string));
				Columns.Add("MaschinenNummer", typeof(string));
				Columns.Add("MaschinenkostenTAMin", typeof(decimal));
				Columns.Add("MaschinenkostenTSMin", typeof(decimal));
				Columns.Add("MaschinenkostenFix", typeof(decimal));
				Columns.Add("PersonalNummer", typeof(string));
				Columns.Add("LohnkostenMin", typeof(decimal));
			}

			public ArbeitsgangRow NewArbeitsgangRow() { return (ArbeitsgangRow)NewRow(); }

			public void AddArbeitsgangRow(ArbeitsgangRow row) { Rows.Add(row); }

			protected override System.Type GetRowType() { return typeof(ArbeitsgangRow); }

			/// <summary>
			/// Makes NewRow build an ArbeitsgangRow; without it the cast in NewArbeitsgangRow would
			/// fail with an InvalidCastException.
			/// </summary>
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ArbeitsgangRow(builder); }
		}

		/// <summary>
		/// This row type is separate from PPSDataSet.ArbeitsgangRow, whose columns are named
		/// differently (TSMaschine, Lohnkosten pro Minute), so the two row types cannot be swapped.
		/// </summary>
		public class ArbeitsgangRow : DataRow
		{
			internal ArbeitsgangRow(DataRowBuilder builder) : base(builder) { }

			/// <summary>
			/// Each getter casts the stored object, so reading a column that holds DBNull throws
			/// InvalidCastException; check the matching Is...Null method first.
			/// </summary>
			public string Nummer { get { return (string)this["Nummer"]; } set { this["Nummer"] = value; } }
			public bool IsNummerNull() { return IsNull("Nummer"); }

			public string Bezeichnung { get { return (string)this["Bezeichnung"]; } set { this["Bezeichnung"] = value; } }
			public bool IsBezeichnungNull() { return IsNull("Bezeichnung"); }

			public decimal TA { get { return (decimal)this["TA"]; } set { this["TA"] = value; } }
			public bool IsTANull() { return IsNull("TA"); }

			public decimal TSLohn { get { return (decimal)this["TSLohn"]; } set { this["TSLohn"] = value; } }
			public bool IsTSLohnNull() { return IsNull("TSLohn"); }

			public decimal TSMasch { get { return (decimal)this["TSMasch"]; } set { this["TSMasch"] = value; } }
			public bool IsTSMaschNull() { return IsNull("TSMasch"); }

			public string AusbringEinheit { get { return (string)this["AusbringEinheit"]; } set { this["AusbringEinheit"] = value; } }
			public bool IsAusbringEinheitNull() { return IsNull("AusbringEinheit"); }

			public string MaschinenNummer { get { return (string)this["MaschinenNummer"]; } set { this["MaschinenNummer"] = value; } }
			public bool IsMaschinenNummerNull() { return IsNull("MaschinenNummer"); }

			public decimal MaschinenkostenTAMin { get { return (decimal)this["MaschinenkostenTAMin"]; } set { this["MaschinenkostenTAMin"] = value; } }
			public bool IsMaschinenkostenTAMinNull() { return IsNull("MaschinenkostenTAMin"); }

			public decimal MaschinenkostenTSMin { get { return (decimal)this["MaschinenkostenTSMin"]; } set { this["MaschinenkostenTSMin"] = value; } }
			public bool IsMaschinenkostenTSMinNull() { return IsNull("MaschinenkostenTSMin"); }

			public decimal MaschinenkostenFix { get { return (decimal)this["MaschinenkostenFix"]; } set { this["MaschinenkostenFix"] = value; } }
			public bool IsMaschinenkostenFixNull() { return IsNull("MaschinenkostenFix"); }

			public string PersonalNummer { get { return (string)this["PersonalNummer"]; } set { this["PersonalNummer"] = value; } }
			public bool IsPersonalNummerNull() { return IsNull("PersonalNummer"); }

			public decimal LohnkostenMin { get { return (decimal)this["LohnkostenMin"]; } set { this["LohnkostenMin"] = value; } }
			public bool IsLohnkostenMinNull() { return IsNull("LohnkostenMin"); }
		}
	}
}
