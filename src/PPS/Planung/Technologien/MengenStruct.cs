using WindowsControlLibrary;

namespace PPS.Planung.Technologien
{
	/// <summary>One row of an order's quantity list: a material article or sub-assembly with its summed quantities.</summary>
	public struct MengenStruct
	{
		public PositionsTyp PosTyp;
		public string Nummer;
		public string Bezeichnung;
		public string Bezeichnung2;
		public string ZeichnungsNr;
		/// <summary>The quantity without the planned scrap.</summary>
		public WertEinheit varMenge;
		/// <summary>The fixed quantity of the material assignment.</summary>
		public WertEinheit geplantFix;
		/// <summary>The expected scrap.</summary>
		public WertEinheit erwAusschuss;
		/// <summary>The planned quantity of the positions.</summary>
		public WertEinheit weFapSollMenge;
	}
}
