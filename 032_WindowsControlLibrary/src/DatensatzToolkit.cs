namespace WindowsControlLibrary
{
	/// <summary>
	/// Helpers for record keys: a key above 0 names a record.
	/// </summary>
	public static class DatensatzToolkit
	{
		public static bool IsValidID(int id)
		{
			return id > 0;
		}
	}
}
