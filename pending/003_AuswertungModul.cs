// Scaffold: classes of 003_AuswertungModul that joined code names, declared until 003_AuswertungModul joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace AuswertungModul
{
	public class AuswertungEinrichtungFormular : FenvitoBaseForm
	{
		public AuswertungEinrichtungFormular(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}

	public class BWAFormular : FenvitoBaseForm
	{
		public BWAFormular(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}

	public class BilanzStartFormular : FenvitoBaseForm
	{
		public BilanzStartFormular(User user, bool flag) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}

	public class BuchungsjournalFormular : FenvitoBaseForm
	{
		public BuchungsjournalFormular(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}

	public class GuVFormular : FenvitoBaseForm
	{
		public GuVFormular(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}

	public class KennzahlenFormular : FenvitoBaseForm
	{
		public KennzahlenFormular(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}

	public class KontenblätterFormular : FenvitoBaseForm
	{
		public KontenblätterFormular(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}

	public class KstKontenblätterFormular : FenvitoBaseForm
	{
		public KstKontenblätterFormular(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}

	public class OffenePostenListenFormularA : FenvitoBaseForm
	{
		public OffenePostenListenFormularA(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}

	public class SummenSaldenFormular : FenvitoBaseForm
	{
		public SummenSaldenFormular(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}
}
