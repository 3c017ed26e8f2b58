using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// A placement area's row (store, outsourcer, shipper) in the control centre's drawing panel;
	/// an assignment dropped on it is placed in that area (LEFzuordnung.SetZeichenObjekt).
	/// </summary>
	public class AblageObjekt : ZeichenObjekt
	{
		private LEFablage lefAblage;

		public AblageObjekt(LEFablage lefAblage)
		{
			this.lefAblage = lefAblage;
		}

		public LEFablage LEFablage { get { return lefAblage; } }
	}
}
