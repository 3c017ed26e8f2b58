namespace Benutzerverwaltung
{
	/// <summary>The kind of login: a person in the office, a shop-floor terminal, a supplier.</summary>
	public enum Benutzertyp
	{
		Standard = 0,
		Terminal = 1,
		Lieferant = 2
	}
}
