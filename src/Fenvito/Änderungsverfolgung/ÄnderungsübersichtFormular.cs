/*
 * Declares a window for the WaWi licence, created for one HistoryModul, that sets a fixed caption.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Fenvito.Änderungsverfolgung
{
	public class ÄnderungsübersichtFormular : FenvitoBaseForm
	{
		/// <summary>
		/// HistoryModul offers two shared instances, Projekt and Aufgaben, which callers can pass
		/// here.
		/// </summary>
		public ÄnderungsübersichtFormular(HistoryModul modul) : base(LizenzTyp.WaWi, "")
		{
			Text = "ÄnderungsübersichtFormular";
		}
	}
}
