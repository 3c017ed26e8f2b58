using System;
using System.Collections;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Orders the positions of a production order by their position numbers, part by part as
	/// numbers ("2.10" after "2.9", "10" after "9"); a part that is no number compares as text.
	/// Gives -1, 0 or 1 (the BDE cache takes only -1 as "before"). No part of the first commit holds it.
	/// </summary>
	public class FertigungsauftragPositionComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			string[] a = (((FertigungsauftragPosition) x).PositionsNummer ?? "").Split('.');
			string[] b = (((FertigungsauftragPosition) y).PositionsNummer ?? "").Split('.');
			for (int i = 0; i < a.Length && i < b.Length; i++)
			{
				long na, nb;
				int c = long.TryParse(a[i], out na) && long.TryParse(b[i], out nb)
					? na.CompareTo(nb)
					: string.CompareOrdinal(a[i], b[i]);
				if (c != 0)
					return Math.Sign(c);
			}
			return a.Length.CompareTo(b.Length);
		}
	}
}
