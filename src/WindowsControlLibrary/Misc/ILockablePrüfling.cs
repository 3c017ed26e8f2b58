namespace WindowsControlLibrary.Misc
{
	/// <summary>An item under inspection that is locked while it is saved.</summary>
	public interface ILockablePrüfling : IPrüfling
	{
		bool QueryEditmode();
		void LeaveEditMode();
	}
}
