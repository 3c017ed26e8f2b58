namespace WindowsControlLibrary.Interface
{
	/// <summary>A task (ProjektModul.Aufgaben.Aufgabe) as other modules hold it.</summary>
	public interface IAufgabe : IDatensatz
	{
	}
}
