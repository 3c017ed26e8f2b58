/*
 * Details form for a stock consistency check, built from a list and a user; it calls the base form
 * with the WaWi licence type and a string, not the user, then sets its caption.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace LagerModul.Konsistenzcheck
{
	public class DetailsLagerkonsistenzForm : FenvitoBaseForm
	{
		public DetailsLagerkonsistenzForm(System.Collections.Generic.List<object> al, User user) : base(LizenzTyp.WaWi, "")
		{
			Text = "DetailsLagerkonsistenzForm";
		}
	}
}
