/*
 * A bare window under the WaWi licence whose only setting is its title.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace BankenModul
{
	public class BankenFormular : FenvitoBaseForm
	{
		public BankenFormular() : base(LizenzTyp.WaWi, "")
		{
			Text = "BankenFormular";
		}
	}
}
