// Scaffold: classes of 009_DublettenModul that joined code names, declared until 009_DublettenModul joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace DublettenModul
{
	public class DublettenFormular : FenvitoBaseForm
	{
		public DublettenFormular() : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}
}
