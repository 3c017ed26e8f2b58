using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>The cost-centre window: KstKtrBaseForm on the cost centres.</summary>
	public class KostenstelleForm : KstKtrBaseForm
	{
		/// <summary>The window opened from the menu, not as a search.</summary>
		public KostenstelleForm() : this(false, "")
		{
		}

		public KostenstelleForm(bool suche, string nummer)
			: base(User.Current, KstKtrTyp.Kostenstelle, suche, nummer)
		{
		}
	}
}
