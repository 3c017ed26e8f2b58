using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>The cost-unit window: KstKtrBaseForm on the cost units.</summary>
	public class KostenträgerForm : KstKtrBaseForm
	{
		/// <summary>The window opened from the menu, not as a search.</summary>
		public KostenträgerForm() : this(false, "")
		{
		}

		public KostenträgerForm(bool suche, string nummer)
			: base(User.Current, KstKtrTyp.Kostenträger, suche, nummer)
		{
		}
	}
}
