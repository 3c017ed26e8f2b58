namespace Fenvito.Base
{
	/// <summary>Grammatical gender of a record type's name, for the messages about it.</summary>
	public enum Geschlecht
	{
		Maskulin,
		Männlich = Maskulin,
		Weiblich,
		Feminim = Weiblich,
		Sächlich,
		SächlichMännlich,
		Plural,
		Kein
	}
}
