// Scaffold: classes of 001_AnlagenBuchhaltung that joined code names, declared until 001_AnlagenBuchhaltung joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace AnlagenBuchhaltung
{
	public class AnlagenGutForm : FenvitoBaseForm
	{
		public AnlagenGutForm(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}
}

namespace AnlagenBuchhaltung.AbuEinrichtung
{
	public class AbuEinrichtungDialog : FenvitoBaseForm
	{
		public AbuEinrichtungDialog(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}
}

namespace AnlagenBuchhaltung.Berichte
{
	public class VerschrottungslisteDruckDialog : FenvitoBaseForm
	{
		public VerschrottungslisteDruckDialog() : base(LizenzTyp.RW, "")
		{
			throw new NotImplementedException();
		}
	}

	public class VerschrottungsprotokollDruckDialog : FenvitoBaseForm
	{
		public VerschrottungsprotokollDruckDialog() : base(LizenzTyp.RW, "")
		{
			throw new NotImplementedException();
		}
	}
}

namespace AnlagenBuchhaltung.Kategorien
{
	public class KategorienForm : FenvitoBaseForm
	{
		public KategorienForm(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}
}
