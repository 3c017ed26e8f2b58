namespace WindowsControlLibrary.Interface
{
	/// <summary>The main window can start a stocktaking.</summary>
	public interface IInventurStarter
	{
	}
}
