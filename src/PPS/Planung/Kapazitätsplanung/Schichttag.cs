using System;

namespace PPS.Planung.Kapazitätsplanung
{
	/// <summary>
	/// One day's shift of the capacity view: its start and end on the date, from the shift's
	/// times "HH:mm" (past midnight when the end is not after the start), and its two breaks.
	/// </summary>
	public class Schichttag
	{
		public DateTime Schichtbeginn;
		public DateTime Schichtende;

		public Schichttag(DateTime datum, string von, string bis, string pVon1, string pBis1, string pVon2, string pBis2)
		{
			Schichtbeginn = datum.Date + TimeSpan.Parse(von);
			Schichtende = datum.Date + TimeSpan.Parse(bis);
			if (Schichtende <= Schichtbeginn)
				Schichtende = Schichtende.AddDays(1);
		}
	}
}
