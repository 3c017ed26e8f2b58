namespace WindowsControlLibrary
{
	/// <summary>A record a mask shows and edits.</summary>
	public interface IDatensatz
	{
		bool Modified { get; }
		void SetModified();
	}
}
