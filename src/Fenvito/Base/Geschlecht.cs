namespace Fenvito.Base
{
	/// <summary>Grammatical gender of a record type's name, for the messages about it.</summary>
	public enum Geschlecht
	{
		Maskulin,
		Männlich = Maskulin,
		m = Maskulin,
		Weiblich,
		Feminim = Weiblich,
		f = Weiblich,
		Feminin = Weiblich,
		Sächlich,
		Neutrum = Sächlich,
		Neuter = Sächlich,
		SächlichMännlich,
		Plural,
		Kein
	}
}
