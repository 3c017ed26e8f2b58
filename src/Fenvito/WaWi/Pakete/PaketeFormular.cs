/*
 * Declares a window for the WaWi licence, titled Pakete, that records in a public field whether it
 * has been closed.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Fenvito.WaWi.Pakete
{
	public class PaketeFormular : FenvitoBaseForm
	{
		public PaketeFormular() : base(LizenzTyp.WaWi, "")
		{
			Text = "Pakete";
			// The flag becomes true when FormClosed fires, and nothing here resets it, so callers
			// can poll it instead of subscribing.
			FormClosed += delegate { isClosed = true; };
		}

		/// <summary>The window has been closed.</summary>
		public bool isClosed;
	}
}
