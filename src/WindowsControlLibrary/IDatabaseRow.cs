namespace WindowsControlLibrary
{
	/// <summary>A record that stands for one row of a database table.</summary>
	public interface IDatabaseRow
	{
		/// <summary>The row's key.</summary>
		int ID { get; }
	}
}
