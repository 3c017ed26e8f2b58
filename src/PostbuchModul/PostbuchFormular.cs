/*
 * Opens an empty form titled PostbuchFormular for the given user, under the WaWi license type.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace PostbuchModul
{
	public class PostbuchFormular : FenvitoBaseForm
	{
		public PostbuchFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "PostbuchFormular";
		}
	}
}
