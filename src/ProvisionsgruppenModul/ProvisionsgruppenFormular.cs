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
	public class ProvisionsgruppenFormular : FenvitoBaseForm
	{
		public ProvisionsgruppenFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "ProvisionsgruppenFormular";
		}
	}
}
