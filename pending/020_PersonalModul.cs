// Scaffold: the classes of 020_PersonalModul that joined code names, until that part joins (issue 7).
using System;

namespace PersonalModul
{
	public class Personal
	{
		public Personal(int PersID) { throw new NotImplementedException(); }
		public string VollName { get { throw new NotImplementedException(); } }
		public int ID { get { throw new NotImplementedException(); } }
	}

	public class Leiharbeiter
	{
	}

	public class Quali
	{
		public Quali(Personal personal) { throw new NotImplementedException(); }
		public Quali(Leiharbeiter leiharbeiter) { throw new NotImplementedException(); }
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
