using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace KundenModul
{
	public class KundenFormular : FenvitoBaseForm
	{
		public KundenFormular() : base(LizenzTyp.WaWi, "")
		{
			Text = "KundenFormular";
		}
	}
}
