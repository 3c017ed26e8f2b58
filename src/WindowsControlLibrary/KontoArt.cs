/*
 * Wraps account kinds as fixed instances: Kein (0), Sachkonto, Kunde and Lieferant (1 to 3).
 * GetValues and GetByID cast the results of the EnumWrapper lookups for this type.
 */
namespace WindowsControlLibrary
{
	/// <summary>
	/// Kind of ledger account: general ledger, customer or supplier.
	/// </summary>
	public class KontoArt : EnumWrapper
	{
		public static KontoArt[] GetValues()
		{
			return (KontoArt[])GetValues(typeof(KontoArt));
		}

		public static readonly KontoArt Kein = new KontoArt(0, "Kein");
		public static readonly KontoArt Sachkonto = new KontoArt(1, "Sachkonto");
		public static readonly KontoArt Kunde = new KontoArt(2, "Kunde");
		public static readonly KontoArt Lieferant = new KontoArt(3, "Lieferant");

		private KontoArt(int id, string bezeichnung) : base(id, bezeichnung)
		{
		}

		public static KontoArt GetByID(int id)
		{
			return (KontoArt)GetByID(typeof(KontoArt), id);
		}
	}
}
