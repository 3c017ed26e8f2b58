namespace Fenvito.Customizing
{
	/// <summary>A record that carries the tenant's own additional fields.</summary>
	public interface ICustomizedRecord
	{
		IData Data { get; }
	}
}
