namespace WindowsControlLibrary
{
	/// <summary>A record a mask shows and edits, with its numeric key (the row's key, IDatabaseRow).</summary>
	public interface IDatensatz : IDatabaseRow
	{
		bool Modified { get; }
		bool IsNew { get; }
		void SetModified();
		void Save();
	}
}
