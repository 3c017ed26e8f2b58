/*
 * Opens an empty form titled EmailDialog for the given user, under the WaWi license type.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace PostbuchModul
{
	public class EmailDialog : FenvitoBaseForm
	{
		public EmailDialog(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "EmailDialog";
		}
	}
}
