/*
 * Sets up a base-form window under the WaWi license, with an empty code and its class name as
 * title.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace ArtikelModul.AbcAnalyse
{
	public class ArtikelAbcAnalyseForm : FenvitoBaseForm
	{
		public ArtikelAbcAnalyseForm(WaWiBereich waWiBereich) : base(LizenzTyp.WaWi, "")
		{
			Text = "ArtikelAbcAnalyseForm";
		}
	}
}
