using System;

namespace WindowsControlLibrary
{
	/// <summary>A value with its unit (2 m, 150 min).</summary>
	public class WertEinheit
	{
		private readonly decimal wert;
		private readonly Einheit aktEinheit;

		public WertEinheit(decimal wert, Einheit einheit)
		{
			this.wert = wert;
			aktEinheit = einheit;
		}

		public decimal Wert
		{
			get { return wert; }
		}

		public Einheit AktEinheit
		{
			get { return aktEinheit; }
		}

		/// <summary>The same quantity in another unit of the same kind: 2 m in cm gives 200 cm.</summary>
		public WertEinheit GetConverted(Einheit ziel)
		{
			if (aktEinheit == null || ziel == null || aktEinheit.Kategorie != ziel.Kategorie)
				throw new ArgumentException("Die Einheiten lassen sich nicht umrechnen.");
			return new WertEinheit(wert * aktEinheit.Faktor / ziel.Faktor, ziel);
		}
	}
}
