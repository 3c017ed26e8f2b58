using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace VerkaufsModul
{
	public class VerkaufsBelegeFormular : FenvitoBaseForm
	{
		public VerkaufsBelegeFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "VerkaufsBelegeFormular";
		}
	}
}
