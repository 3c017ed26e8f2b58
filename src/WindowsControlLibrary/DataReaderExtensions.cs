namespace WindowsControlLibrary
{
	/// <summary>Values read from a reader's row by column name.</summary>
	public static class DataReaderExtensions
	{
		/// <summary>The value of the column with its unit from the column + "WE" (as WE.GetWertEinheit).</summary>
		public static WertEinheit GetWertEinheit(this IDataReaderEx reader, string spalte)
		{
			return WE.GetWertEinheit(reader, spalte);
		}
	}
}
