// Scaffold: classes of 025_BuchungModul that joined code names, declared until 025_BuchungModul joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace BelegeModul.Kasse
{
	public class KassenbelegErstellung
	{
		public void Start()
		{
			throw new NotImplementedException();
		}

		public KassenbelegErstellung(BuchungModul.Kassenblatt sitzung)
		{
			throw new NotImplementedException();
		}
	}

	public class KassensitzungEröffnenDlg : FenvitoBaseForm
	{
		public BuchungModul.Kassenblatt Kassensitzung
		{
			get { throw new NotImplementedException(); }
		}

		public KassensitzungEröffnenDlg() : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}
}

namespace BuchungModul
{
	public class Kassenblatt
	{
	}

	public class KassenblattFormular : FenvitoBaseForm
	{
		public KassenblattFormular(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}

	public class KassenbuchFormular : FenvitoBaseForm
	{
		public KassenbuchFormular(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}

	public class SitzungDialog : FenvitoBaseForm
	{
		public SitzungDialog(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}

	public class StandardbuchungDialog1 : FenvitoBaseForm
	{
		public void FocusSetzen()
		{
			throw new NotImplementedException();
		}

		public StandardbuchungDialog1(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}

		public StandardbuchungDialog1(User user, Herkunft herkunft, object value) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}

	public class VortragsbuchungFormular : FenvitoBaseForm
	{
		public void FocusSetzen()
		{
			throw new NotImplementedException();
		}

		public VortragsbuchungFormular() : base(LizenzTyp.RW, "")
		{
			throw new NotImplementedException();
		}
	}
}

namespace MahnwesenModul
{
	public class KundenMahnwesenFormular : FenvitoBaseForm
	{
		public KundenMahnwesenFormular() : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}

	public class LieferantenMahnwesenFormular : FenvitoBaseForm
	{
		public LieferantenMahnwesenFormular() : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}
}
