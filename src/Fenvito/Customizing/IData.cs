namespace Fenvito.Customizing
{
	/// <summary>The tenant's own additional fields of a record.</summary>
	public interface IData
	{
	}
}
