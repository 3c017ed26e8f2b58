namespace WindowsControlLibrary
{
	/// <summary>A record a data class loads and saves.</summary>
	public interface IDatensatz
	{
	}
}
