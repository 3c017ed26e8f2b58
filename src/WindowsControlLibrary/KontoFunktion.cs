/*
 * Wraps what an account does in postings, stored in column sachkonto.eFunktion, as seven fixed
 * instances with IDs 0 to 6, with Normal as 0. GetByID maps a stored column value back to its
 * instance, and GetValues returns them all. Both cast the EnumWrapper lookups for this type.
 */
namespace WindowsControlLibrary
{
	/// <summary>What an account does in postings (column sachkonto.eFunktion).</summary>
	public class KontoFunktion : EnumWrapper
	{
		/// <summary>
		/// The IDs are the values kept in the column, so existing values must keep their numbers.
		/// </summary>
		public static readonly KontoFunktion Normal = new KontoFunktion(0, "Normal");
		public static readonly KontoFunktion Mehrwertst = new KontoFunktion(1, "Mehrwertst");
		public static readonly KontoFunktion Vorst = new KontoFunktion(2, "Vorst");
		public static readonly KontoFunktion Geldkonto = new KontoFunktion(3, "Geldkonto");
		public static readonly KontoFunktion Sammelkonto = new KontoFunktion(4, "Sammelkonto");
		public static readonly KontoFunktion Personkonto = new KontoFunktion(5, "Personkonto");
		public static readonly KontoFunktion KeineUmsatzbuchung = new KontoFunktion(6, "KeineUmsatzbuchung");

		private KontoFunktion(int id, string bezeichnung) : base(id, bezeichnung)
		{
		}

		public static KontoFunktion GetByID(int id)
		{
			return (KontoFunktion)GetByID(typeof(KontoFunktion), id);
		}

		public static KontoFunktion[] GetValues()
		{
			return (KontoFunktion[])GetValues(typeof(KontoFunktion));
		}
	}
}
