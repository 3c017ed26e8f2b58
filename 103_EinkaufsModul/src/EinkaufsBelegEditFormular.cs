using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace EinkaufsModul
{
	public class EinkaufsBelegEditFormular : FenvitoBaseForm
	{
		public EinkaufsBelegEditFormular() : base(LizenzTyp.WaWi, "")
		{
			Text = "EinkaufsBelegEditFormular";
		}
	}
}
