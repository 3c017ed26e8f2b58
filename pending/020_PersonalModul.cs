// Scaffold: the classes of 020_PersonalModul that joined code names, until that part joins (issue 7).
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace PersonalModul
{
	public class Personal
	{
		public Personal(int PersID) { throw new NotImplementedException(); }
		public static void AusgeschiedeneMitarbeiterAlsEntlassenKennzeichnen() { throw new NotImplementedException(); }
		public string VollName { get { throw new NotImplementedException(); } }
		public int ID { get { throw new NotImplementedException(); } }
	}

	public class Leiharbeiter
	{
	}

	public class PersonalPicker : WindowsControlLibrary.BasePicker
	{
		public int PersID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public Personal Mitarbeiter { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Nachname { get { throw new NotImplementedException(); } }
		public string Vorname { get { throw new NotImplementedException(); } }
	}

}

namespace Unternehmensstruktur
{
	public class Arbeitsplatz
	{
		public Arbeitsplatz(int id) { throw new NotImplementedException(); }
		public int ID { get { throw new NotImplementedException(); } }
		public string Bezeichnung { get { throw new NotImplementedException(); } }
	}

	public class ArbeitsplatzPicker : WindowsControlLibrary.BasePicker
	{
		public Arbeitsplatz Arbeitsplatz { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string ArbeitsplatzNummer { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public override int DatensatzID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}

	public class BereichePicker : WindowsControlLibrary.BasePicker
	{
		public override int DatensatzID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int BereichsID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public override bool Protected { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}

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
