namespace WindowsControlLibrary
{
	/// <summary>A customer or a supplier.</summary>
	public enum GeschäftspartnerTyp
	{
		Kunde,
		Lieferant
	}
}
