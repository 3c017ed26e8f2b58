// Classes of 020_PersonalModul that joined parts name, until 020_PersonalModul joins (issue 7).
using System;

namespace PersonalModul
{
	public class Personal
	{
		public Personal(int PersID) { throw new NotImplementedException(); }

		public int ID { get { throw new NotImplementedException(); } }
	}
}
