using System;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace AuswertungModul
{
	/// <summary>The cost-centre account sheets (not in the first commit: a module window whose licence check ends it).</summary>
	public class KstKontenblätterFormular : FenvitoBaseForm
	{
		public KstKontenblätterFormular(User user) : base(user, LizenzTyp.RW)
		{
			Text = "Kostenstellen-Kontenblätter";
		}
	}
}
