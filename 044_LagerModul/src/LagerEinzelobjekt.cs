namespace LagerModul
{
	/// <summary>One stock item with its own serial or batch number.</summary>
	public class LagerEinzelobjekt
	{
	}
}
