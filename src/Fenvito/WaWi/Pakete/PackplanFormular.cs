/*
 * Declares a window for the WaWi licence that, when constructed, sets only a fixed caption.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Fenvito.WaWi.Pakete
{
	public class PackplanFormular : FenvitoBaseForm
	{
		public PackplanFormular(string text, bool flag) : base(LizenzTyp.WaWi, "")
		{
			Text = "PackplanFormular";
		}
	}
}
