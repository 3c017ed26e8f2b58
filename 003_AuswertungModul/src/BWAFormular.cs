using System;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace AuswertungModul
{
	/// <summary>The business analysis report (not in the first commit: a module window whose licence check ends it).</summary>
	public class BWAFormular : FenvitoBaseForm
	{
		public BWAFormular(User user) : base(user, LizenzTyp.RW)
		{
			Text = "BWA";
		}
	}
}
