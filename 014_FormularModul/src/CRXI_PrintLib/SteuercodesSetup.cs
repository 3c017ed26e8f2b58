using System;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace CRXI_PrintLib
{
	/// <summary>The control codes of dot-matrix printers (not in the first commit: a module window whose licence check ends it).</summary>
	public class SteuercodesSetup : FenvitoBaseForm
	{
		public SteuercodesSetup(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "Steuercodes";
		}
	}
}
