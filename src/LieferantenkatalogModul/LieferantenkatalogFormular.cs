/*
 * A base-form window for the given user under license type WaWi that adds no controls and only
 * sets its title.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace LieferantenkatalogModul
{
	public class LieferantenkatalogFormular : FenvitoBaseForm
	{
		public LieferantenkatalogFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "LieferantenkatalogFormular";
		}
	}
}
