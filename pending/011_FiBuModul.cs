// Scaffold: classes of 011_FiBuModul that joined code names, declared until 011_FiBuModul joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace FiBuModul
{
	public class FormFailedException : ApplicationException
	{
		public FormFailedException(User user)
		{
			throw new NotImplementedException();
		}
	}

	public class FiBuParameter
	{
		public static FiBuParameter GetFibuParameter()
		{
			throw new NotImplementedException();
		}

		public Steuerschlüssel SteuerschlüsselVerkauf
		{
			get { throw new NotImplementedException(); }
		}

		public Steuerschlüssel SteuerschlüsselEinkauf
		{
			get { throw new NotImplementedException(); }
		}
	}

	public class Steuerschlüssel
	{
		public decimal Steuersatz
		{
			get { throw new NotImplementedException(); }
		}
	}

	public class Mehrwertsteuerumstellung
	{
		public static DateTime Umstellungsdatum
		{
			get { throw new NotImplementedException(); }
		}
	}

	public class BWAaufbauFormular : FenvitoBaseForm
	{
		public BWAaufbauFormular(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}

	public class BilanzaufbauFormular : FenvitoBaseForm
	{
		public BilanzaufbauFormular(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}

	public class FiBuEinrichtungDialog : FenvitoBaseForm
	{
		public FiBuEinrichtungDialog(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}

	public class KategorienFormular : FenvitoBaseForm
	{
		public KategorienFormular(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}

	public class KostenbereichFormular : FenvitoBaseForm
	{
		public KostenbereichFormular(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}

	public class KostenstelleForm : FenvitoBaseForm
	{
		public KostenstelleForm() : base(LizenzTyp.RW, "")
		{
			throw new NotImplementedException();
		}
	}

	public class KostenträgerForm : FenvitoBaseForm
	{
		public KostenträgerForm() : base(LizenzTyp.RW, "")
		{
			throw new NotImplementedException();
		}
	}

	public class MahnStufe
	{
		public MahnStufe(User user, int id)
		{
			throw new NotImplementedException();
		}
	}

	public class SachKontoFormular : FenvitoBaseForm
	{
		public SachKontoFormular(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}

	public class SteuerschlüsselDialog : FenvitoBaseForm
	{
		public SteuerschlüsselDialog(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}

	public class UStAufbauFormular : FenvitoBaseForm
	{
		public UStAufbauFormular(User user, UStVoranmeldungArt uStVoranmeldungArt) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}

	public class Zahlungsbedingung
	{
		public bool QueryEditmode()
		{
			throw new NotImplementedException();
		}

		public void LeaveEditmode()
		{
			throw new NotImplementedException();
		}

		public Zahlungsbedingung(User user, int id)
		{
			throw new NotImplementedException();
		}
	}

	public class ZahlungsbedingungFormular : FenvitoBaseForm
	{
		public ZahlungsbedingungFormular(User user) : base(user, LizenzTyp.RW)
		{
			throw new NotImplementedException();
		}
	}
}


namespace WindowsControlLibrary
{
	// The first commit's Herkunft (011_FiBuModul) has no member Manuell, which 012 names.
	public enum Herkunft
	{
		SB, OP, EK, VK, SV, ZV, KB, Manuell
	}
}
