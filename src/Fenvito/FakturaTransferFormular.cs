using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Fenvito
{
	public class FakturaTransferFormular : FenvitoBaseForm
	{
		/// <summary>
		/// Passes the user and LizenzTyp.WaWi to FenvitoBaseForm, then sets only the caption.
		/// </summary>
		public FakturaTransferFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "FakturaTransferFormular";
		}
	}
}
