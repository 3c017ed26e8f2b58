using System;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>The cost areas (not in the first commit: a module window whose licence check ends it).</summary>
	public class KostenbereichFormular : FenvitoBaseForm
	{
		public KostenbereichFormular(User user) : base(user, LizenzTyp.RW)
		{
			Text = "Kostenbereiche";
		}
	}
}
