// Scaffold: classes of 027_Terminal that joined code names, declared until 027_Terminal joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Terminal
{
	public class TerminalOptionenForm : FenvitoBaseForm
	{
		public TerminalOptionenForm() : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}

		public TerminalOptionenForm(bool flag) : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}
}
