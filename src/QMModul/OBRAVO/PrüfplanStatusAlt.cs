/*
 * Declares PrüfplanStatusAlt, a class with no members.
 */
namespace QMModul.OBRAVO
{
	public class PrüfplanStatusAlt
	{
	}
}
