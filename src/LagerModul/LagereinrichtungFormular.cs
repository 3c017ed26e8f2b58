/*
 * An empty window licensed under LizenzTyp.WaWi and opened for a user; the constructor only sets
 * its caption.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace LagerModul
{
	public class LagereinrichtungFormular : FenvitoBaseForm
	{
		public LagereinrichtungFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "LagereinrichtungFormular";
		}
	}
}
