/*
 * Shows an otherwise empty base form for currencies under the WaWi license, captioned with its
 * class name.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace WährungsModul
{
	public class WährungsFormular : FenvitoBaseForm
	{
		public WährungsFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "WährungsFormular";
		}
	}
}
