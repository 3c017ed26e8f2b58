/*
 * A window tied to licence type WaWi that only sets its caption to its class name and adds no
 * controls.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace ArtikelModul.Auswertung
{
	public class ABCAnalyseFormular : FenvitoBaseForm
	{
		public ABCAnalyseFormular() : base(LizenzTyp.WaWi, "")
		{
			Text = "ABCAnalyseFormular";
		}
	}
}
