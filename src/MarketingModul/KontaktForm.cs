/*
 * A form under the WaWi_Marketing license for the given user; its code sets only the title.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace MarketingModul
{
	public class KontaktForm : FenvitoBaseForm
	{
		public KontaktForm(User user) : base(user, LizenzTyp.WaWi_Marketing)
		{
			Text = "KontaktForm";
		}
	}
}
