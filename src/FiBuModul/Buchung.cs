using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>Kinds of bookings the VAT positions leave out (column buchung.eHerkunft).</summary>
	public class Buchung
	{
		public enum eBuchungsart
		{
			/// <summary>The carry-forward bookings of the year-end close (Herkunft.SV).</summary>
			Abschluß = Herkunft.SV
		}
	}
}
