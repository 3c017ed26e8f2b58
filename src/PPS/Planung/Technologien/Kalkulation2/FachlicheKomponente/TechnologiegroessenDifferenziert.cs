/*
 * Declares a class whose only member is an empty parameterless constructor.
 */
using PPS.Planung.Technologien.Kalkulation2.Datenklassen;
using WindowsControlLibrary.Data;

namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
	public class TechnologiegrößenDifferenziert
	{
		public TechnologiegrößenDifferenziert()
		{
		}
	}
}
