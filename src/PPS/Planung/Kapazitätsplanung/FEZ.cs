/*
 * Computes an order's earliest finish by forward scheduling from a start date, and its latest
 * start by backward scheduling from an end date, deleting each temporary rough plan after reading
 * it.
 */
namespace PPS.Planung.Kapazitätsplanung
{
	using PPS.Fertigungsaufträge;
	using System;

	public class FEZ
	{
		public static DateTime FEZ_Berechnen(Fertigungsauftrag fa, DateTime startdatum)
		{
			Grobplanung gp = new Grobplanung(fa.ID, Planungstyp.vorwärts);
			Vorwärtsterminierung vt = new Vorwärtsterminierung(fa, startdatum, gp);
			gp = vt.Planung;
			gp.Delete();
			// With Ende still at DateTime.MinValue, the given start date is returned.
			if (gp.Ende != DateTime.MinValue)
				return gp.Ende;
			return startdatum;
		}

		public static DateTime SAZ_Berechnen(Fertigungsauftrag fa, DateTime enddatum)
		{
			Grobplanung gp = new Grobplanung(fa.ID, Planungstyp.rückwärts);
			Rückwärtsterminierung rt = new Rückwärtsterminierung(fa, enddatum, gp);
			gp = rt.Planung;
			gp.Delete();
			if (gp.Start != DateTime.MaxValue)
				return gp.Start;
			return enddatum;
		}
	}
}
