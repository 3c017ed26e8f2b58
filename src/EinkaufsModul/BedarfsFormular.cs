/*
 * A form that passes the user and the WaWi licence type to its base and only sets its title.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace EinkaufsModul
{
	public class BedarfsFormular : FenvitoBaseForm
	{
		public BedarfsFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "BedarfsFormular";
		}
	}
}
