namespace Fenvito.Personen
{
	/// <summary>The contact data of a person (see IPerson).</summary>
	public abstract class Kontaktdaten
	{
	}
}
