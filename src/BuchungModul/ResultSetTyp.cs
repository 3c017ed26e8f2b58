/*
 * Enumeration with three values: Buchen, Valuta and Aufteilen, numbered 0 to 2.
 */
namespace BuchungModul
{
	public enum ResultSetTyp
	{
		Buchen,
		Valuta,
		Aufteilen
	}
}
