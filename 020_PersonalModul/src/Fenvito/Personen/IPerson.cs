namespace Fenvito.Personen
{
	/// <summary>A person whose contact data others read (employee, temporary worker, …).</summary>
	public interface IPerson
	{
		Kontaktdaten Kontaktdaten { get; }
	}
}
