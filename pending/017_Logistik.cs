// Scaffold: classes of 017_Logistik that joined code names, declared until 017_Logistik joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace LieferbedingungsModul
{
	public class Lieferbedingung
	{
		public bool QueryEditmode()
		{
			throw new NotImplementedException();
		}

		public void LeaveEditmode()
		{
			throw new NotImplementedException();
		}

		public Lieferbedingung(User user, int id)
		{
			throw new NotImplementedException();
		}
	}

	public class LieferbedingungsFormular : FenvitoBaseForm
	{
		public LieferbedingungsFormular(User user, bool flag, object value) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}
}

namespace Logistik
{
	public class LogistikEinrichtungFromular : FenvitoBaseForm
	{
		public LogistikEinrichtungFromular() : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}

	public class VerladungFormular : FenvitoBaseForm
	{
		public VerladungFormular(string text, bool flag) : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}
}

namespace Logistik.Fahrtenbücher
{
	public class FahrtenbuchFormular : FenvitoBaseForm
	{
		public FahrtenbuchFormular() : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}
}

namespace Logistik.Fuhrpark
{
	public class FuhrparkFormular : FenvitoBaseForm
	{
		public FuhrparkFormular() : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}
}

namespace Logistik.Intrastat
{
	public class IntrastatFormular : FenvitoBaseForm
	{
		public IntrastatFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}

	public class IntrastatWarenNrFormular : FenvitoBaseForm
	{
		public IntrastatWarenNrFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}
}

namespace Logistik.Reisen
{
	public class ReiseFormular : FenvitoBaseForm
	{
		public ReiseFormular() : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}
}

namespace Transportdienste
{
	public class TransportdienstFormular : FenvitoBaseForm
	{
		public TransportdienstFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}
}
