/*
 * An empty window for the WaWi licence that builds no controls, loads nothing and shows its own
 * class name as title.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace ArtikelModul.Staffeldefinitionen
{
	public class StaffeldefinitionenFormular : FenvitoBaseForm
	{
		public StaffeldefinitionenFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "StaffeldefinitionenFormular";
		}
	}
}
