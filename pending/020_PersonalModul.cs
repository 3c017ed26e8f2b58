// Scaffold: the classes of 020_PersonalModul that joined code names, until that part joins.
using System;

namespace Unternehmensstruktur
{
	public class BereichePicker : WindowsControlLibrary.BasePicker
	{
		public BereichePicker() { throw new NotImplementedException(); }
		public override int DatensatzID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public int BereichsID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public override bool Protected { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}

	public class ArbeitsplatzPicker : WindowsControlLibrary.BasePicker
	{
		public ArbeitsplatzPicker() : base(true) { throw new NotImplementedException(); }
		public override int DatensatzID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}

namespace PersonalModul
{
	public class PersonalPicker : WindowsControlLibrary.BasePicker
	{
		public PersonalPicker() : base(true) { throw new NotImplementedException(); }
		public int PersID { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
	}
}
