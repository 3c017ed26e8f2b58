/*
 * A base-form window under license type Lizenzverwaltung with no controls; its constructor only
 * sets the window title.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace LicenseLibrary
{
	public class LizenzManagement : FenvitoBaseForm
	{
		public LizenzManagement(Lizenz lizenz) : base(LizenzTyp.Lizenzverwaltung, "")
		{
			Text = "LizenzManagement";
		}
	}
}
