/*
 * A plain data holder for a production order's ID, full number, status, target quantity including
 * extra work, and drawing number.
 */
using WindowsControlLibrary;
using PPS.Fertigungsaufträge.Enum;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung
{
	public class LEFlightWeightFertigungsauftrag
	{
		public int ID;
		public string VolleNummer;
		public FertigungsauftragStatus Status;
		public WertEinheit SollmengePlusMehrarbeit;
		public string Zeichnungsnummer = "";
	} // public class LEFlightWeightFertigungsauftrag
}
