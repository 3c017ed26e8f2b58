using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// A machine's row in the control centre's drawing panel; an assignment dropped on it is
	/// placed on that machine (LEFzuordnung.SetZeichenObjekt).
	/// </summary>
	public class MaschinenObjekt : ZeichenObjekt
	{
		private LEFmaschine lefMaschine;

		public MaschinenObjekt(LEFmaschine lefMaschine)
		{
			this.lefMaschine = lefMaschine;
		}

		public LEFmaschine LEFMaschine { get { return lefMaschine; } }
	}
}
