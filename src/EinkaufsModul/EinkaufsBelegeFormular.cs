/*
 * Form for purchase documents, opened for a user under the WaWi licence type passed to
 * FenvitoBaseForm; the constructor sets only the caption.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace EinkaufsModul
{
	public class EinkaufsBelegeFormular : FenvitoBaseForm
	{
		public EinkaufsBelegeFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "EinkaufsBelegeFormular";
		}
	}
}
