namespace GeschäftspartnerModul
{
	/// <summary>A customer or supplier (table kunden).</summary>
	public class Geschäftspartner
	{
	}
}
