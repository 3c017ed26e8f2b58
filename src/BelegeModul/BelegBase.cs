namespace BelegeModul
{
	/// <summary>
	/// Base of the sales and purchase documents; the interface editor lists its members by
	/// reflection (it names none).
	/// </summary>
	public abstract class BelegBase
	{
	}
}
