namespace WindowsControlLibrary
{
	/// <summary>The kinds of account an account number can name.</summary>
	public class KontoArt : EnumWrapper
	{
		private KontoArt(int id, string bezeichnung) : base(id, bezeichnung) { }

		public static readonly KontoArt Sachkonto = new KontoArt(1, "Sachkonto");
	}
}
