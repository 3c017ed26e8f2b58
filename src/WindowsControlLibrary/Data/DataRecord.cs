namespace WindowsControlLibrary.Data
{
	/// <summary>A record whose columns are read and written by position.</summary>
	public abstract class DataRecord
	{
		public abstract object this[int column] { get; set; }
	}
}
