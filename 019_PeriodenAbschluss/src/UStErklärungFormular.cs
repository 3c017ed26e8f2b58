using System;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace PeriodenAbschluss
{
	/// <summary>The annual VAT return (not in the first commit: a module window whose licence check ends it).</summary>
	public class UStErklärungFormular : FenvitoBaseForm
	{
		public UStErklärungFormular(User user) : base(user, LizenzTyp.RW)
		{
			Text = "USt-Erklärung";
		}
	}
}
