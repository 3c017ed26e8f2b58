namespace WindowsControlLibrary
{
	/// <summary>
	/// Reads a value with unit that a record keeps in two columns: the value in the named column,
	/// the unit's number in the column of the same name with "WE" appended (written by
	/// WertParameter and EinheitParameter).
	/// </summary>
	public static class WE
	{
		public static WertEinheit GetWertEinheit(IDataReaderEx reader, string spalte)
		{
			return WertEinheit.GetWertEinheit(reader.GetDecimal(spalte), reader.GetNullsafeInt(spalte + "WE"));
		}
	}
}
