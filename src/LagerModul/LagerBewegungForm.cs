/*
 * Stock movement form opened for a user under the WaWi licence, setting only its window caption.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace LagerModul
{
	public class LagerBewegungForm : FenvitoBaseForm
	{
		public LagerBewegungForm(User user) : base(user, LizenzTyp.WaWi)
		{
			Text = "LagerBewegungForm";
		}
	}
}
