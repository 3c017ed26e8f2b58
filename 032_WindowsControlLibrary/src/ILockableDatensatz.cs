namespace WindowsControlLibrary
{
	/// <summary>A record that is locked while one user edits it.</summary>
	public interface ILockableDatensatz
	{
	}
}
