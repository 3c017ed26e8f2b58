using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Mandanten
{
	public class FenvitoEinrichtungFormular : FenvitoBaseForm
	{
		public FenvitoEinrichtungFormular() : base(LizenzTyp.WaWi, "")
		{
			Text = "FenvitoEinrichtungFormular";
		}
	}
}
