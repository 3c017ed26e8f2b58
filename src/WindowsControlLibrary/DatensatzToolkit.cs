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

		/// <summary>Both name the same row (or both none).</summary>
		public static bool Vergleich(IDatabaseRow a, IDatabaseRow b)
		{
			if (a == null || b == null)
				return a == null && b == null;
			return a.ID == b.ID;
		}

		/// <summary>The record's key, or 0 without a record.</summary>
		public static int GetNullSafeID(IDatabaseRow datensatz)
		{
			return datensatz == null ? 0 : datensatz.ID;
		}
	}
}
