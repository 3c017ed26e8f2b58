namespace WindowsControlLibrary
{
	/// <summary>
	/// Whether the prices of a document are gross (tax included) or net.
	/// </summary>
	public class BruttoNetto : EnumWrapper
	{
		public static readonly BruttoNetto Netto = new BruttoNetto(0, "Netto");
		public static readonly BruttoNetto Brutto = new BruttoNetto(1, "Brutto");

		private BruttoNetto(int id, string bezeichnung) : base(id, bezeichnung)
		{
		}

		public static BruttoNetto GetByID(int id)
		{
			return (BruttoNetto)GetByID(typeof(BruttoNetto), id);
		}
	}
}
