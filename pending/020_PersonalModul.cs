// Scaffold: classes of 020_PersonalModul that joined code names, declared until 020_PersonalModul joins (then this file is deleted).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace AusstattungsModul
{
	public class AusstattungsFormular : FenvitoBaseForm
	{
		public AusstattungsFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}
}

namespace PersonalModul
{
	public class ArbeitszeitFormular : FenvitoBaseForm
	{
		public ArbeitszeitFormular() : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}

	public class BewerberFormular : FenvitoBaseForm
	{
		public BewerberFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}

	public class LeiharbeiterFormular : FenvitoBaseForm
	{
		public LeiharbeiterFormular() : base(LizenzTyp.WaWi, "")
		{
			throw new NotImplementedException();
		}
	}

	public class Personal
	{
		public static void AusgeschiedeneMitarbeiterAlsEntlassenKennzeichnen()
		{
			throw new NotImplementedException();
		}


	}

	public class PersonalEinrichtungDialog : FenvitoBaseForm
	{
		public PersonalEinrichtungDialog(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}

	public class PersonalFormular : FenvitoBaseForm
	{
		public PersonalFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}
}

namespace Unternehmensstruktur
{
	public class ArbeitsplatzFormular : FenvitoBaseForm
	{
		public ArbeitsplatzFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}

	public class UnternehmensstrukturFormular : FenvitoBaseForm
	{
		public UnternehmensstrukturFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}
}
