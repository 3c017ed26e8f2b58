namespace LagerModul
{
	/// <summary>What a stock movement is booked for: a text, a document number, document and position IDs and the area it comes from.</summary>
	public class Bewegungsobjekt
	{
		public readonly string Bezeichnung;
		public readonly string Belegnummer;
		public readonly int BelegID;
		public readonly int PositionID;
		public readonly Bewegungsbereich Bereich;

		public Bewegungsobjekt(string bezeichnung, string belegnummer, int belegID, int positionID, Bewegungsbereich bereich)
		{
			Bezeichnung = bezeichnung;
			Belegnummer = belegnummer;
			BelegID = belegID;
			PositionID = positionID;
			Bereich = bereich;
		}
	}
}
