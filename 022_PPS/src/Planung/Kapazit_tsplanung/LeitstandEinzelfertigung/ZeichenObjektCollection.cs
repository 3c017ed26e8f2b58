using System.Collections.Generic;
using System.Drawing;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// The rows of the control centre's drawing panel (machines, placement areas, headings, the
	/// workers' overview) in their display order, and the row colours of the kinds of row.
	/// </summary>
	public partial class ZeichenObjektCollection : List<ZeichenObjekt>
	{
		/// <summary>Background of the even rows of stores, outsourcers and shippers.</summary>
		public static readonly Color colorEvenLager = Color.FromArgb(235, 245, 225);
		public static readonly Color colorEvenFL = Color.FromArgb(245, 235, 225);
		public static readonly Color colorEvenSped = Color.FromArgb(225, 235, 245);
	}
}
