namespace WindowsControlLibrary
{
	/// <summary>A record stored as one row of a table.</summary>
	public interface IDatabaseRow
	{
	}
}
