using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace LieferantenModul
{
	public class LieferantenFormular : FenvitoBaseForm
	{
		public LieferantenFormular(LieferantenTyp lieferantenTyp) : base(LizenzTyp.WaWi, "")
		{
			Text = "LieferantenFormular";
		}
	}
}
