namespace WindowsControlLibrary.Interface
{
	/// <summary>The main window can search serial numbers for a module.</summary>
	public interface ISerienSuche
	{
	}
}
