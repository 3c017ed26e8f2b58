/*
 * KalkulierteBaugruppe and Fertigung are aliases of Eigenfertigung (value 0); Lagerentnahme is 1.
 */
using PPS.Planung.Technologien.Kalkulation;

namespace PPS.Planung.Technologien.Kalkulation2.Datenklassen
{
	public enum BaugruppenBezugsArt{Eigenfertigung,Lagerentnahme,KalkulierteBaugruppe = Eigenfertigung,Fertigung = Eigenfertigung}
}
