// Scaffold: classes of 026_Stammdaten that joined code names, declared until 026_Stammdaten joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace AnredeModul
{
	public class AnredeFormular : FenvitoBaseForm
	{
		public AnredeFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}
}

namespace Stammdaten.Kontaktadressen
{
	public class KontaktadressenFormular : FenvitoBaseForm
	{
		public KontaktadressenFormular() : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}
}

namespace Stammdaten.Länder
{
	public class LänderFormular : FenvitoBaseForm
	{
		public LänderFormular() : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}
}

namespace Stammdaten.Orte
{
	public class OrteFormular : FenvitoBaseForm
	{
		public OrteFormular() : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}
}

namespace Stammdaten.Rohstoffpreise
{
	public class RohstoffpreiseForm : FenvitoBaseForm
	{
		public RohstoffpreiseForm() : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}
}
