/*
 * Declares BGKalkschema with the values 0 to 2; ManuellerPreis is a second name for EKPManuell, so
 * both equal 0.
 */
using PPS.Fertigungsaufträge;
using PPS.Planung.Technologien.Zeitplanung;
using WindowsControlLibrary;
using WindowsControlLibrary.Logging;
using PPS.Ressourcen;
using PPS.Ressourcen.Pool;

namespace PPS
{
	public enum BGKalkschema
		{
			EKPManuell = 0,
			EKPEingestellt = 1 ,
			EKPKalkuliert = 2,
			ManuellerPreis = EKPManuell
		}
}
