namespace BelegeModul
{
	/// <summary>A window editing one document.</summary>
	public interface IBelegEditFormular
	{
		IBeleg Beleg { get; }
	}
}
