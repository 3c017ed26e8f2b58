namespace WindowsControlLibrary
{
	/// <summary>A record a mask shows and edits (FenvitoBaseForm.Datensatz).</summary>
	public interface IDatensatz
	{
		/// <summary>The record holds changes not saved yet.</summary>
		bool Modified { get; }
	}
}
