namespace Fenvito.Interfaces
{
	/// <summary>A hook of a plugin: run with the record of the mask that calls it.</summary>
	public interface ISynapse
	{
		void Execute(object record);
	}
}
