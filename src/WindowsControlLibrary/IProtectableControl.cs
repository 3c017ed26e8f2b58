namespace WindowsControlLibrary
{
	/// <summary>A control whose input can be locked: a protected control can't be changed.</summary>
	public interface IProtectableControl
	{
		bool Protected { get; set; }
	}
}
