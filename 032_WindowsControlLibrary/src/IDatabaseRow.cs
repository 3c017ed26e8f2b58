namespace WindowsControlLibrary
{
	/// <summary>A record that stands for one row of a database table.</summary>
	public interface IDatabaseRow
	{
	}
}
