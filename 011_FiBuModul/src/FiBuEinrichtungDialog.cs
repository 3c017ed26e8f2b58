using System;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>The accounting settings (not in the first commit: a module window whose licence check ends it).</summary>
	public class FiBuEinrichtungDialog : FenvitoBaseForm
	{
		public FiBuEinrichtungDialog(User user) : base(user, LizenzTyp.RW)
		{
			Text = "Buchhaltungseinrichtung";
		}
	}
}
