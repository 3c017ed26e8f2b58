/*
 * A bare base form opened under the WaWi licence with an empty rights code; its constructor only
 * sets the caption.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Fenvito.WaWi.Belege
{
	public class SpezialDruckForm : FenvitoBaseForm
	{
		public SpezialDruckForm(LizenzTyp lizenzTyp, string text) : base(LizenzTyp.WaWi, "")
		{
			Text = "SpezialDruckForm";
		}
	}
}
