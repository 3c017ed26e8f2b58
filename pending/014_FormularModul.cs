// Scaffold: classes of 014_FormularModul that joined code names, declared until 014_FormularModul joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace CRXI_PrintLib
{
	public class SteuercodesSetup : FenvitoBaseForm
	{
		public SteuercodesSetup(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}
}

namespace FormularModul
{
	public class FormularVerwaltung : FenvitoBaseForm
	{
		public FormularVerwaltung(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}

		public FormularVerwaltung(sbyte s) : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}

	public class Formulartor : FenvitoBaseForm
	{
		public Formulartor() : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}

	public class SchnelldruckEinrichtung : FenvitoBaseForm
	{
		public SchnelldruckEinrichtung(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}
}
