/*
 * A form built on FenvitoBaseForm with the given user and LizenzTyp.WaWi, captioned with its class
 * name.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Benutzerverwaltung
{
	public class GruppenverwaltungsFormular : FenvitoBaseForm
	{
		public GruppenverwaltungsFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "GruppenverwaltungsFormular";
		}
	}
}
