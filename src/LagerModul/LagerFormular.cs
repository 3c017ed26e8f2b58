/*
 * An empty window licensed under LizenzTyp.WaWi and opened for a user, with only its caption set.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace LagerModul
{
	public class LagerFormular : FenvitoBaseForm
	{
		public LagerFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "LagerFormular";
		}
	}
}
