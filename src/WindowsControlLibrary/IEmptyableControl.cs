namespace WindowsControlLibrary
{
	/// <summary>A control that clears its own content when a mask is emptied.</summary>
	public interface IEmptyableControl
	{
		void Empty();
	}
}
