namespace BelegeModul
{
	/// <summary>A purchase or sales document.</summary>
	public interface IBeleg
	{
	}
}
