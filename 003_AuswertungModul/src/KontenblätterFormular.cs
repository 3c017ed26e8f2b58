using System;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace AuswertungModul
{
	/// <summary>The account sheets (not in the first commit: a module window whose licence check ends it).</summary>
	public class KontenblätterFormular : FenvitoBaseForm
	{
		public KontenblätterFormular(User user) : base(user, LizenzTyp.RW)
		{
			Text = "Kontenblätter";
		}
	}
}
