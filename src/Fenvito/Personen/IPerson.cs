namespace Fenvito.Personen
{
	/// <summary>A person or company that can be contacted.</summary>
	public interface IPerson
	{
		Kontaktdaten Kontaktdaten { get; }
	}
}
