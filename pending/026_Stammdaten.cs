// Scaffold: the classes of 026_Stammdaten that joined code names, until that part joins.
using System;

namespace Stammdaten.Länder
{
	public class Land
	{
		public Land(int landID) { throw new NotImplementedException(); }
		public string KurzZeichen;
	}
}
