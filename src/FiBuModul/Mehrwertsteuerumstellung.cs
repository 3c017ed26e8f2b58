using System;

namespace FiBuModul
{
	/// <summary>The change of the German standard VAT rate from 16 % to 19 %.</summary>
	public static class Mehrwertsteuerumstellung
	{
		/// <summary>The day the new rates apply from.</summary>
		public static readonly DateTime Umstellungsdatum = new DateTime(2007, 1, 1);
	}
}
