namespace WindowsControlLibrary
{
	/// <summary>A record a mask shows and edits, with its numeric key.</summary>
	public interface IDatensatz
	{
		int ID { get; }
		bool Modified { get; }
		void SetModified();
	}
}
