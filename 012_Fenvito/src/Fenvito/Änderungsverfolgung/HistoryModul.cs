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

	}
}
