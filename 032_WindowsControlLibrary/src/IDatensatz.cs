namespace WindowsControlLibrary
{
	/// <summary>A record a module window shows and edits.</summary>
	public interface IDatensatz
	{
	}
}
