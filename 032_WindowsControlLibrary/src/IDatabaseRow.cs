namespace WindowsControlLibrary
{
	/// <summary>A data class that stands for one row of a table.</summary>
	public interface IDatabaseRow
	{
	}
}
