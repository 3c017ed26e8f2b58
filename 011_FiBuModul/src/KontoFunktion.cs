using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>
	/// What an account picker offers: the accounts of one function. Only Normal (every posting
	/// account) is named.
	/// </summary>
	public class KontoFunktion : EnumWrapper
	{
		public KontoFunktion(int val, string bez) : base(val, bez)
		{
		}

		public static readonly KontoFunktion Normal = new KontoFunktion(0, "Normal");
	}
}
