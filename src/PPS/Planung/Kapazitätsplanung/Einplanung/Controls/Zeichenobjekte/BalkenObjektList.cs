using System.Collections;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte
{
	/// <summary>The bars the converter builds from resource bookings, in the order it adds them.</summary>
	public class BalkenObjektList : ArrayList
	{
	}
}
