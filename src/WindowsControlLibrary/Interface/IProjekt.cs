namespace WindowsControlLibrary.Interface
{
	/// <summary>A project (ProjektModul.Projekt) as other modules hold it.</summary>
	public interface IProjekt : IDatensatz
	{
	}
}
