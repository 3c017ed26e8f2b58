// Scaffold: the classes of 005_Betriebskalender that joined code names, until that part joins (issue 7).
using System;


namespace Betriebskalender.EinsatzPlanung
{
	public class AbwesenheitObj
	{
		public WindowsControlLibrary.FenvitoDate AbwesenheitVon;
		public WindowsControlLibrary.FenvitoDate AbwesenheitBis;
		public DateTime AbwZeitVon;
		public DateTime AbwZeitBis;
	}
}
