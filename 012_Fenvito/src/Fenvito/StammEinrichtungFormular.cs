using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Fenvito
{
	public class StammEinrichtungFormular : FenvitoBaseForm
	{
		public StammEinrichtungFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "StammEinrichtungFormular";
		}
	}
}
