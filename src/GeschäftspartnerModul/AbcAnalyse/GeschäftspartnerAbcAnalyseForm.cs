/*
 * A form on the WaWi license that, as shown, only sets its window caption.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace GeschäftspartnerModul.AbcAnalyse
{
	public class GeschäftspartnerAbcAnalyseForm : FenvitoBaseForm
	{
		public GeschäftspartnerAbcAnalyseForm(GeschäftspartnerTyp geschäftspartnerTyp) : base(LizenzTyp.WaWi, "")
		{
			Text = "GeschäftspartnerAbcAnalyseForm";
		}
	}
}
