// Scaffold: classes of 019_PeriodenAbschluss that joined code names, declared until 019_PeriodenAbschluss joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace PeriodenAbschluss
{
	public class JahresabschlussFormular : FenvitoBaseForm
	{
		public JahresabschlussFormular(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}

	public class PeriodenabschlussFormular : FenvitoBaseForm
	{
		public PeriodenabschlussFormular(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}

	public class UStErklärungFormular : FenvitoBaseForm
	{
		public UStErklärungFormular(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}

	public class UStVAFormular : FenvitoBaseForm
	{
		public UStVAFormular(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}

	public class ZMeldungFormular : FenvitoBaseForm
	{
		public ZMeldungFormular(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}
}
