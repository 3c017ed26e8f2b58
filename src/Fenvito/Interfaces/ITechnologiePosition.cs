namespace Fenvito.Interfaces
{
	/// <summary>A position of a technology (routing).</summary>
	public interface ITechnologiePosition
	{
	}
}
