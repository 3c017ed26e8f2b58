namespace WindowsControlLibrary
{
	/// <summary>A record a mask shows and edits.</summary>
	public interface IDatensatz
	{
		int ID { get; }
		bool Modified { get; }
		void SetModified();
	}
}
