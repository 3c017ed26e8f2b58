// Scaffold: classes of 005_Betriebskalender that joined code names, declared until 005_Betriebskalender joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Betriebskalender.Betriebskalender
{
	public class Betriebskalendarformular : FenvitoBaseForm
	{
		public Betriebskalendarformular(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}
}

namespace Betriebskalender.EinsatzPlanung
{
	public class EinsatzPlanungFormular : FenvitoBaseForm
	{
		public EinsatzPlanungFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}
}

namespace Betriebskalender.SchichtModell
{
	public class SchichtModellFormular : FenvitoBaseForm
	{
		public SchichtModellFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}
}
