namespace LagerModul
{
	/// <summary>Where a stock movement comes from.</summary>
	public enum Bewegungsbereich
	{
		Import = 0
	}
}
