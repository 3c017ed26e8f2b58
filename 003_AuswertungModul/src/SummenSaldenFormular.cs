using System;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace AuswertungModul
{
	/// <summary>The trial balance (not in the first commit: a module window whose licence check ends it).</summary>
	public class SummenSaldenFormular : FenvitoBaseForm
	{
		public SummenSaldenFormular(User user) : base(user, LizenzTyp.RW)
		{
			Text = "Summen und Salden";
		}
	}
}
