using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Benutzerverwaltung
{
	public class BenutzerverwaltungsFormular : FenvitoBaseForm
	{
		public BenutzerverwaltungsFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "BenutzerverwaltungsFormular";
		}
	}
}
