/*
 * Opens an empty form titled PostEinrichtungFormular for the given user, under the WaWi license
 * type.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace PostbuchModul
{
	public class PostEinrichtungFormular : FenvitoBaseForm
	{
		public PostEinrichtungFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "PostEinrichtungFormular";
		}
	}
}
