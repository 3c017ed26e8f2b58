using System;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Commercial rounding of amounts.
	/// </summary>
	public static class FMath
	{
		/// <summary>Rounds to cents, halves away from zero.</summary>
		public static decimal Round(decimal wert)
		{
			return Math.Round(wert, 2, MidpointRounding.AwayFromZero);
		}
	}
}
