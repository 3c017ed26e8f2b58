/*
 * A tenant-management window whose code passes the user and the WaWi licence type to its base form
 * and sets its title.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Mandanten
{
	public class Mandantenverwaltung : FenvitoBaseForm
	{
		public Mandantenverwaltung(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "Mandantenverwaltung";
		}
	}
}
