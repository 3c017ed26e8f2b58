using System;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace PeriodenAbschluss
{
	/// <summary>The VAT pre-return (not in the first commit: a module window whose licence check ends it).</summary>
	public class UStVAFormular : FenvitoBaseForm
	{
		public UStVAFormular(User user) : base(user, LizenzTyp.RW)
		{
			Text = "USt-Voranmeldung";
		}
	}
}
