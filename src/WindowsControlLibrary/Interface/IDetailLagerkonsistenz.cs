namespace WindowsControlLibrary.Interface
{
	/// <summary>The main window can show the details of a stock consistency check.</summary>
	public interface IDetailLagerkonsistenz
	{
	}
}
