/*
 * A window under the RW license whose constructor only sets the window title to the class name.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace WaWiVerbuchen
{
	public class AuftragslistenFormular : FenvitoBaseForm
	{
		public AuftragslistenFormular(User user, bool flag) : base(user, LizenzTyp.RW)
		{
			Text = "AuftragslistenFormular";
		}
	}
}
