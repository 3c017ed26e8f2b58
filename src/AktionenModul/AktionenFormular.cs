/*
 * A window with no controls of its own, built on the base form under licence type WaWi.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace AktionenModul
{
	public class AktionenFormular : FenvitoBaseForm
	{
		public AktionenFormular() : base(LizenzTyp.WaWi, "")
		{
			Text = "AktionenFormular";
		}
	}
}
