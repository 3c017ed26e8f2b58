using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Fenvito.SpezialBerichte
{
	public class SpezialBerichteFormular : FenvitoBaseForm
	{
		public SpezialBerichteFormular(CallaTia.LizenzTyp lizenzTyp, string text) : base(LizenzTyp.WaWi, "")
		{
			Text = "SpezialBerichteFormular";
		}
	}
}
