using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Fenvito.Änderungsverfolgung
{
	public class HistoryModul
	{
		/// <summary>The modules whose records keep a change history.</summary>
		public static readonly HistoryModul Projekt = new HistoryModul();
		public static readonly HistoryModul Aufgaben = new HistoryModul();
	}
}
