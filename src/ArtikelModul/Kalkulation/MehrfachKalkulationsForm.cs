/*
 * A window on the shared base form, tied to the WaWi licence type, with only its caption set.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace ArtikelModul.Kalkulation
{
	public class MehrfachKalkulationsForm : FenvitoBaseForm
	{
		public MehrfachKalkulationsForm() : base(LizenzTyp.WaWi, "")
		{
			Text = "MehrfachKalkulationsForm";
		}
	}
}
