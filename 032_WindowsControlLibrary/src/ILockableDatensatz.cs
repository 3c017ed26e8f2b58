namespace WindowsControlLibrary
{
	/// <summary>
	/// A record that is edited under a row lock (QueryEditmode/LeaveEditmode) and saved as a whole.
	/// </summary>
	public interface ILockableDatensatz : IDatensatz
	{
		bool IsNew { get; }
		bool Modified { get; }
		bool Deleted { get; }
		bool Editiermodus { get; }
		void SetModified();
		void Save();
		void Delete();
		void Reject();
		bool QueryEditmode();
		void LeaveEditmode();
	}
}
