using System;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace BuchungModul
{
	/// <summary>The opening-balance postings (not in the first commit: a module window whose licence check ends it).</summary>
	public class VortragsbuchungFormular : FenvitoBaseForm
	{
		public VortragsbuchungFormular() : base(LizenzTyp.RW, "")
		{
			Text = "Vortragsbuchung";
		}

		/// <summary>Puts the focus on the first field.</summary>
		public void FocusSetzen()
		{
			SelectNextControl(this, true, true, true, true);
		}
	}
}
