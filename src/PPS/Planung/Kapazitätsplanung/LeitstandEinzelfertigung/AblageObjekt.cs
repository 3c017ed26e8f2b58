using System.Drawing;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// A placement area's row (store, outsourcer, shipper) in the control centre's drawing panel;
	/// an assignment dropped on it is placed in that area (LEFzuordnung.SetZeichenObjekt).
	/// </summary>
	public class AblageObjekt : ZuordnungenObjekt
	{
		private LEFablage lefAblage;

		public AblageObjekt(LEFablage lefAblage)
			: this(lefAblage, Color.White, null)
		{
		}

		public AblageObjekt(LEFablage lefAblage, Color bgColor, ZeichenPanel panel)
			: base(lefAblage == null ? "" : lefAblage.Bezeichnung, lefAblage == null ? "" : lefAblage.Kommentar, bgColor, panel)
		{
			this.lefAblage = lefAblage;
		}

		public LEFablage LEFablage { get { return lefAblage; } }

		/// <summary>The kind of area (store, outsourcer, shipper).</summary>
		public LEFablageTyp LEFablageTyp { get { return lefAblage.LEFablageTyp; } }
	}
}
