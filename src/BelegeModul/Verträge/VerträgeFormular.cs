/*
 * A contract form on the WaWi licence type; its constructor only sets a fixed, untranslated window
 * title.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace BelegeModul.Verträge
{
	public class VerträgeFormular : FenvitoBaseForm
	{
		public VerträgeFormular(WaWiBereich waWiBereich) : base(LizenzTyp.WaWi, "")
		{
			Text = "VerträgeFormular";
		}
	}
}
