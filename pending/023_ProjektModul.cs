// Scaffold: classes of 023_ProjektModul that joined code names, declared until 023_ProjektModul joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace ProjektModul
{
	public class ProjektFormular : FenvitoBaseForm
	{
		public ProjektFormular() : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}
}

namespace ProjektModul.Aufgaben
{
	public class AufgabenFormular : FenvitoBaseForm
	{
		public AufgabenFormular() : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}
}
