namespace WindowsControlLibrary
{
	/// <summary>
	/// Helpers for record keys: a key above 0 names a record.
	/// </summary>
	public static class DatensatzToolkit
	{
		public static bool IsValidID(this int id)
		{
			return id > 0;
		}

		/// <summary>Two records are the same when both are missing or both have the same key.</summary>
		public static bool Vergleich(IDatabaseRow a, IDatabaseRow b)
		{
			if (a == null || b == null)
				return a == null && b == null;
			return a.ID == b.ID;
		}

		/// <summary>The record's key, or 0 without a record.</summary>
		public static int GetNullSafeID(IDatensatz datensatz)
		{
			return datensatz == null ? 0 : datensatz.ID;
		}
	}
}
