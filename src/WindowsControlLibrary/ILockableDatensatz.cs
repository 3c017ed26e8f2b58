namespace WindowsControlLibrary
{
	/// <summary>A record that is locked while it is edited.</summary>
	public interface ILockableDatensatz : IDatensatz
	{
		bool QueryEditmode();
		void LeaveEditmode();
	}
}
