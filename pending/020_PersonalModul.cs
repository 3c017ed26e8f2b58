// Scaffold: the classes of 020_PersonalModul's files still left out (their form is not built yet) that joined code names.
using System;

namespace PersonalModul
{
	public class PersonalPicker : WindowsControlLibrary.BasePicker
	{
		public Personal Mitarbeiter { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}
