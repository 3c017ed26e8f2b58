// Scaffold: classes of 004_BelegVerbuchen that joined code names, declared until 004_BelegVerbuchen joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace BelegVerbuchen
{
	public class EinkaufbelegverbuchenForm : FenvitoBaseForm
	{
		public void FocusSetzen()
		{
			throw new NotImplementedException();
		}

		public EinkaufbelegverbuchenForm() : base(LizenzTyp.RW, "")
		{
			throw new NotImplementedException();
		}
	}

	public class VerkaufbelegverbuchenForm : FenvitoBaseForm
	{
		public void FocusSetzen()
		{
			throw new NotImplementedException();
		}

		public VerkaufbelegverbuchenForm() : base(LizenzTyp.RW, "")
		{
			throw new NotImplementedException();
		}
	}
}
