/*
 * Form that hands the user and LizenzTyp.WaWi to FenvitoBaseForm and itself only sets its caption.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace ProvisionsgruppenModul
{
	public class VertreterFormular : FenvitoBaseForm
	{
		public VertreterFormular(User user, bool flag, object value) : base(user, LizenzTyp.WaWi)
		{
			Text = "VertreterFormular";
		}
	}
}
