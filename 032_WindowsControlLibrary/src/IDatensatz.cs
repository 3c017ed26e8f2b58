namespace WindowsControlLibrary
{
	/// <summary>
	/// A record with a numeric key.
	/// </summary>
	public interface IDatensatz
	{
		int ID { get; }
	}
}
