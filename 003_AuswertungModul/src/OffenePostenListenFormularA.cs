using System;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace AuswertungModul
{
	/// <summary>The list of open items (not in the first commit: a module window whose licence check ends it).</summary>
	public class OffenePostenListenFormularA : FenvitoBaseForm
	{
		public OffenePostenListenFormularA(User user) : base(user, LizenzTyp.RW)
		{
			Text = "Offene Posten";
		}
	}
}
