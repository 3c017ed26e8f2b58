using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace VerkaufsModul
{
	public class VerkaufsBelegEditFormular : FenvitoBaseForm
	{
		public VerkaufsBelegEditFormular() : base(LizenzTyp.WaWi, "")
		{
			Text = "VerkaufsBelegEditFormular";
		}
	}
}
