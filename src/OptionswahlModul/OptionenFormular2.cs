/*
 * A form under the WaWi license for the given user; its code sets only the title.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace OptionswahlModul
{
	public class OptionenFormular2 : FenvitoBaseForm
	{
		public OptionenFormular2(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "OptionenFormular2";
		}
	}
}
