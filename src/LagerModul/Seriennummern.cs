namespace LagerModul
{
	/// <summary>Counting serial numbers on: the trailing digits of a number are its counter.</summary>
	public static class Seriennummern
	{
		/// <summary>
		/// The next serial number: the trailing digits count up by one, keeping their width
		/// ("SN009" → "SN010", "99" → "100"); a number without trailing digits stays as it is.
		/// </summary>
		public static string Increment(string nummer)
		{
			if (nummer == null)
				return "";
			int ende = nummer.Length;
			int start = ende;
			while (start > 0 && char.IsDigit(nummer[start - 1]))
				start--;
			if (start == ende)
				return nummer;
			char[] ziffern = nummer.Substring(start).ToCharArray();
			int i = ziffern.Length - 1;
			while (i >= 0 && ziffern[i] == '9')
			{
				ziffern[i] = '0';
				i--;
			}
			string rest = new string(ziffern);
			if (i < 0)
				rest = "1" + rest;
			else
				rest = rest.Substring(0, i) + (char)(ziffern[i] + 1) + rest.Substring(i + 1);
			return nummer.Substring(0, start) + rest;
		}
	}
}
