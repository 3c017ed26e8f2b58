// Scaffold: classes of 018_Mehrsprachigkeit that joined code names, declared until 018_Mehrsprachigkeit joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Mehrsprachigkeit
{
	public class SprachModul : FenvitoBaseForm
	{
		public SprachModul() : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}
}
