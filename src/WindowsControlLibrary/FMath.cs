using System;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Commercial rounding of amounts.
	/// </summary>
	public static class FMath
	{
		/// <summary>The value cut to 10 decimal places, so the noise of repeated unit conversions compares as 0.</summary>
		public static decimal TruncateLastDigits(decimal wert)
		{
			return decimal.Truncate(wert * 10000000000m) / 10000000000m;
		}

		/// <summary>Rounds to cents, halves away from zero.</summary>
		public static decimal Round(decimal wert)
		{
			return Math.Round(wert, 2, MidpointRounding.AwayFromZero);
		}

		/// <summary>Rounds to the given decimal places, halves away from zero.</summary>
		public static decimal Round(decimal wert, int stellen)
		{
			return Math.Round(wert, stellen, MidpointRounding.AwayFromZero);
		}

		/// <summary>How Round treats halves.</summary>
		public enum RoundMode
		{
			/// <summary>Commercial: halves away from zero (12.5 becomes 13).</summary>
			Kaufmännisch
		}

		/// <summary>Rounds to the given decimal places in the mode given.</summary>
		public static decimal Round(decimal wert, int stellen, RoundMode modus)
		{
			return Math.Round(wert, stellen, MidpointRounding.AwayFromZero);
		}

		/// <summary>The gross of a net amount at the rate in percent (unrounded).</summary>
		public static decimal NettoSteuernAufschlagen(decimal netto, decimal steuersatz)
		{
			return netto * (100 + steuersatz) / 100;
		}

		/// <summary>The net of a gross amount at the rate in percent (unrounded).</summary>
		public static decimal BruttoSteuernAbschlagen(decimal brutto, decimal steuersatz)
		{
			return brutto * 100 / (100 + steuersatz);
		}

		/// <summary>The amount less the percentage (unrounded): 1000 less 2 % gives 980.</summary>
		public static decimal ProzentAbschlagen(decimal wert, decimal prozent)
		{
			return wert * (100 - prozent) / 100;
		}
	}
}
