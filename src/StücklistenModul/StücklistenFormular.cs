/*
 * A window opened for a user under the WaWi licence type; it sets nothing but its caption.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace StücklistenModul
{
	public class StücklistenFormular : FenvitoBaseForm
	{
		public StücklistenFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "StücklistenFormular";
		}
	}
}
