using System;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Logistik
{
	/// <summary>The loading of deliveries (not in the first commit: a module window whose licence check ends it).</summary>
	public class VerladungFormular : FenvitoBaseForm
	{
		public VerladungFormular(string text, bool flag) : base(LizenzTyp.WaWi_Logistik, "")
		{
			Text = "Verladung";
		}
	}
}
