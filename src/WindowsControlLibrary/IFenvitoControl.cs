namespace WindowsControlLibrary
{
	/// <summary>Marks the program's own input controls.</summary>
	public interface IFenvitoControl
	{
	}
}
