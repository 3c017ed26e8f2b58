/*
 * Declares a window for the WaWi licence; its constructor only sets a fixed caption.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Fenvito.WaWi.Bestellobligoliste
{
	public class BestellobligoForm : FenvitoBaseForm
	{
		public BestellobligoForm() : base(LizenzTyp.WaWi, "")
		{
			Text = "BestellobligoForm";
		}
	}
}
