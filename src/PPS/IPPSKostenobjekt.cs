/*
 * Lets an object expose a settable Kostenobjekt through this one property.
 */
using PPS.Fertigungsaufträge;
using PPS.Planung.Technologien.Zeitplanung;
using PPS.Kalkulation;



namespace PPS
{
	public interface IPPSKostenobjekt 
	{
		Kostenobjekt Kostenobjekt { get; set; }
	}
}
