/*
 * Both constructors build the same base window: WaWi license, empty code and the class name as
 * title. Neither constructor adds any controls.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;
using ArtikelModul.Suche;

namespace ArtikelModul
{
	public class ArtikelFormular : FenvitoBaseForm
	{
		public ArtikelFormular() : base(LizenzTyp.WaWi, "")
		{
			Text = "ArtikelFormular";
		}

		public ArtikelFormular(SuchePPSinWaWi suchePPSinWaWi, bool flag, string text) : base(LizenzTyp.WaWi, "")
		{
			Text = "ArtikelFormular";
		}
	}
}
