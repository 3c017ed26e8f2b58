/*
 * Shows a form opened for a user under the WaWi licence type, with nothing set on it beyond its
 * window caption.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace KundenModul.VerkaufsgebieteModul
{
	public class VerkaufsgebieteFormular : FenvitoBaseForm
	{
		public VerkaufsgebieteFormular(User user, bool flag) : base(user, LizenzTyp.WaWi)
		{
			// The caption is just the class name.
			Text = "VerkaufsgebieteFormular";
		}
	}
}
