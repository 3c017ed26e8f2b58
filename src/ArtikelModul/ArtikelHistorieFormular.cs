/*
 * A base-form window under the WaWi license, with an empty code and its class name as title.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace ArtikelModul
{
	public class ArtikelHistorieFormular : FenvitoBaseForm
	{
		public ArtikelHistorieFormular() : base(LizenzTyp.WaWi, "")
		{
			Text = "ArtikelHistorieFormular";
		}
	}
}
