using System.Collections;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Orders position numbers ("10", "10.20", "10.20.5") by their parts as numbers, so "10.9"
	/// comes before "10.10".
	/// </summary>
	public class PositionsnummernComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			string[] a = (x == null ? "" : x.ToString()).Split('.');
			string[] b = (y == null ? "" : y.ToString()).Split('.');
			for (int i = 0; i < a.Length && i < b.Length; i++)
			{
				int diff = VergleicheTeil(a[i], b[i]);
				if (diff != 0)
				{
					return diff;
				}
			}
			return a.Length - b.Length;
		}

		/// <summary>Compares only the last parts of two position numbers.</summary>
		public static int CompareLetzteNummer(string nummer1, string nummer2)
		{
			string[] a = (nummer1 ?? "").Split('.');
			string[] b = (nummer2 ?? "").Split('.');
			return VergleicheTeil(a[a.Length - 1], b[b.Length - 1]);
		}

		private static int VergleicheTeil(string a, string b)
		{
			long na, nb;
			if (long.TryParse(a, out na) && long.TryParse(b, out nb))
			{
				return na.CompareTo(nb);
			}
			return string.CompareOrdinal(a, b);
		}
	}
}
