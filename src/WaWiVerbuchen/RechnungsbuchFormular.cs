/*
 * A window under the RW license taking a posting type; its constructor only sets the window title
 * to the class name.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace WaWiVerbuchen
{
	public class RechnungsbuchFormular : FenvitoBaseForm
	{
		public RechnungsbuchFormular(User user, WaWiVerbuchen.VerbuchungsTyp verbuchungsTyp) : base(user, LizenzTyp.RW)
		{
			Text = "RechnungsbuchFormular";
		}
	}
}
