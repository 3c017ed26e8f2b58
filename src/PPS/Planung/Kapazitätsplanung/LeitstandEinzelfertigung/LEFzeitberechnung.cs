/*
 * Which of span, start time or end time changes when a time is recalculated.
 */
namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	public enum LEFzeitberechnung
	{
		ÄNDERE_ZEITSPANNE = 0,
		ÄNDERE_STARTZEIT = 1,
		ÄNDERE_ENDEZEIT = 2
	}
}
