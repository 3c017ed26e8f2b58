/*
 * The two fields are the type's only instances, since the constructor is private; GetByID and the
 * int cast convert between a stored number and its instance.
 */
namespace WindowsControlLibrary
{
	/// <summary>
	/// Kind of business partner (kunden.eTyp): 1 customer, 2 supplier.
	/// </summary>
	public class GeschäftspartnerTyp : EnumWrapper
	{
		public static readonly GeschäftspartnerTyp Kunde = new GeschäftspartnerTyp(1, "Kunde");
		public static readonly GeschäftspartnerTyp Lieferant = new GeschäftspartnerTyp(2, "Lieferant");

		private GeschäftspartnerTyp(int id, string bezeichnung) : base(id, bezeichnung)
		{
		}

		public static GeschäftspartnerTyp GetByID(int id)
		{
			return (GeschäftspartnerTyp)GetByID(typeof(GeschäftspartnerTyp), id);
		}

		public static explicit operator int(GeschäftspartnerTyp typ)
		{
			// Kunde gives 1, Lieferant 2.
			return typ.ID;
		}
	}
}
