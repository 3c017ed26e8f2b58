/*
 * A setup form on the WaWi licence type for the given user; its constructor only sets a fixed
 * window title.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace BelegeModul
{
	public class WaWiEinrichtungFormular : FenvitoBaseForm
	{
		public WaWiEinrichtungFormular(User user, BelegeModul.EinkaufVerkauf einkaufVerkauf) : base(user, LizenzTyp.WaWi)
		{
			Text = "WaWiEinrichtungFormular";
		}
	}
}
