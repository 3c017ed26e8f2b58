/*
 * Opens an empty form titled BriefeFormular for the given user, under the WaWi license type.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace PostbuchModul
{
	public class BriefeFormular : FenvitoBaseForm
	{
		public BriefeFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "BriefeFormular";
		}
	}
}
