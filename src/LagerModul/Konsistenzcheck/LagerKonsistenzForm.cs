/*
 * Stock consistency form opened for a user under the WaWi licence; its constructor only sets the
 * window caption.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace LagerModul.Konsistenzcheck
{
	public class LagerKonsistenzForm : FenvitoBaseForm
	{
		public LagerKonsistenzForm(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "LagerKonsistenzForm";
		}
	}
}
