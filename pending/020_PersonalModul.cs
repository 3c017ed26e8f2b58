// Scaffold: the classes of 020_PersonalModul's files still left out (their window is not built yet) that joined code names.
using System;

using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;
namespace PersonalModul
{
	public class PersonalPicker : WindowsControlLibrary.BasePicker
	{
		public int PersID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public Personal Mitarbeiter { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Nachname { get { throw new NotImplementedException(); } }
		public string Vorname { get { throw new NotImplementedException(); } }
		public bool AllowEmpty { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}

	public class PersonalFormular : WindowsControlLibrary.FenvitoBaseForm
	{
		public PersonalFormular(Benutzerverwaltung.User user) : base(user, CallaTia.LizenzTyp.WaWi) { throw new NotImplementedException(); }
		public PersonalFormular(Benutzerverwaltung.User user, bool suche, string searchstring) : base(CallaTia.LizenzTyp.WaWi_Personal, "") { throw new NotImplementedException(); }
	}

	public class BewerberFormular : WindowsControlLibrary.FenvitoBaseForm
	{
		public BewerberFormular(Benutzerverwaltung.User user) : base(user, CallaTia.LizenzTyp.WaWi) { throw new NotImplementedException(); }
		public BewerberFormular(Benutzerverwaltung.User user, int id) : base(CallaTia.LizenzTyp.WaWi_Personal, "") { throw new NotImplementedException(); }
	}


}

namespace PersonalModul
{


}

namespace Unternehmensstruktur
{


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




	public class PersonalEinrichtungDialog : FenvitoBaseForm
	{
		public PersonalEinrichtungDialog(User user) : base(user, LizenzTyp.WaWi)
		{
			throw new NotImplementedException();
		}
	}

}

namespace Unternehmensstruktur
{

}
