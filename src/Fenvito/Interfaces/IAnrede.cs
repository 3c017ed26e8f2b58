namespace Fenvito.Interfaces
{
	/// <summary>A salutation (the record behind a person's form of address).</summary>
	public interface IAnrede
	{
	}
}
