using System;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace AuswertungModul
{
	/// <summary>The balance sheet report (not in the first commit: a module window whose licence check ends it).</summary>
	public class BilanzStartFormular : FenvitoBaseForm
	{
		public BilanzStartFormular(User user, bool flag) : base(user, LizenzTyp.RW)
		{
			Text = "Bilanz";
		}
	}
}
