/*
 * Wraps whether a supplier record is a supplier (0), a manufacturer (1) or both (2). GetByID casts
 * what the EnumWrapper lookup returns for this type.
 */
namespace WindowsControlLibrary
{
	/// <summary>A supplier or a manufacturer (kunden.eLieferantenTyp).</summary>
	public class LieferantenTyp : EnumWrapper
	{
		public static readonly LieferantenTyp Lieferant = new LieferantenTyp(0, "Lieferant");
		public static readonly LieferantenTyp Hersteller = new LieferantenTyp(1, "Hersteller");
		/// <summary>
		/// Beides is a value of its own, not a combination of the other two IDs.
		/// </summary>
		public static readonly LieferantenTyp Beides = new LieferantenTyp(2, "Hersteller und Lieferant");

		private LieferantenTyp(int id, string bezeichnung) : base(id, bezeichnung)
		{
		}

		public static LieferantenTyp GetByID(int id)
		{
			return (LieferantenTyp)GetByID(typeof(LieferantenTyp), id);
		}
	}
}
