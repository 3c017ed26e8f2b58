// Scaffold: the classes of 020_PersonalModul's files still left out (their window is not built yet) that joined code names.
using System;

namespace PersonalModul
{
	public class PersonalPicker : WindowsControlLibrary.BasePicker
	{
		public int PersID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public Personal Mitarbeiter { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Nachname { get { throw new NotImplementedException(); } }
		public string Vorname { get { throw new NotImplementedException(); } }
	}
}
