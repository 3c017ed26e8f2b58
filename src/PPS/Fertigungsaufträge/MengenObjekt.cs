using WindowsControlLibrary;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// The actual quantities, times and costs of one order position as FertigungsauftragPosition
	/// loads them from fertigungsauftragsposition (LoadMengen), keyed by PositionID.
	/// No part of the first commit holds it.
	/// </summary>
	public class MengenObjekt
	{
		public int PositionID;
		public int Status;
		public WertEinheit IstMenge;
		public WertEinheit Nacharbeit;
		public WertEinheit Mehrarbeit;
		public WertEinheit Ausschuss;
		public WertEinheit IstZeit;
		public WertEinheit IstZeitMaschine;
		public WertEinheit RüstzeitIst;
		public decimal IstKosten;
	}
}
