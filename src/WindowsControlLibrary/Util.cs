namespace WindowsControlLibrary
{
	/// <summary>Small helpers for values that may be missing.</summary>
	public static class Util
	{
		/// <summary>The first date that is set, or null.</summary>
		public static FenvitoDate Coalesce(FenvitoDate[] werte)
		{
			foreach (FenvitoDate wert in werte)
				if (wert != null)
					return wert;
			return null;
		}
	}
}
