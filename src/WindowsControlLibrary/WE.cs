namespace WindowsControlLibrary
{
	/// <summary>
	/// Reads a value with unit that a record keeps in two columns: the value in the named column,
	/// the unit's number in the column of the same name with "WE" appended (written by
	/// WertParameter and EinheitParameter); a value column that is NULL (no value) gives null.
	/// </summary>
	public static class WE
	{
		public static WertEinheit GetWertEinheit(IDataReaderEx reader, string spalte)
		{
			if (reader.IsDBNull(spalte))
				return null;
			return WertEinheit.GetWertEinheit(reader.GetDecimal(spalte), reader.GetNullsafeInt(spalte + "WE"));
		}

		/// <summary>The same from the reader itself (it is both a reader and a record).</summary>
		public static WertEinheit GetWertEinheit(DataReaderEx reader, string spalte)
		{
			return GetWertEinheit((IDataReaderEx)reader, spalte);
		}

		/// <summary>The same from the current row of a table.</summary>
		public static WertEinheit GetWertEinheit(WindowsControlLibrary.Data.FenvitoDataTable table, string spalte)
		{
			if (table.IsDBNull(spalte))
				return null;
			return WertEinheit.GetWertEinheit(table.GetDecimal(spalte), table.GetNullsafeInt(spalte + "WE"));
		}

		/// <summary>The same from a row of a table already read.</summary>
		public static WertEinheit GetWertEinheit(WindowsControlLibrary.Data.DataRecordEx row, string spalte)
		{
			if (row.IsDBNull(spalte))
				return null;
			object einheit = row.GetValue(spalte + "WE");
			return WertEinheit.GetWertEinheit(row.GetDecimal(spalte), einheit is System.DBNull ? 0 : System.Convert.ToInt32(einheit));
		}
	}
}
