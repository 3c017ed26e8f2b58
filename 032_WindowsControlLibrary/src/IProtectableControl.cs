namespace WindowsControlLibrary
{
	/// <summary>A mask control that can be locked against editing.</summary>
	public interface IProtectableControl
	{
		bool Protected { get; set; }
	}
}
