using System;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace AuswertungModul
{
	/// <summary>The profit and loss report (not in the first commit: a module window whose licence check ends it).</summary>
	public class GuVFormular : FenvitoBaseForm
	{
		public GuVFormular(User user) : base(user, LizenzTyp.RW)
		{
			Text = "GuV";
		}
	}
}
