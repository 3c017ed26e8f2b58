/*
 * Opens an empty form titled BriefeEinrichtungFormular for the given user, under the WaWi license
 * type.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace PostbuchModul
{
	public class BriefeEinrichtungFormular : FenvitoBaseForm
	{
		public BriefeEinrichtungFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "BriefeEinrichtungFormular";
		}
	}
}
