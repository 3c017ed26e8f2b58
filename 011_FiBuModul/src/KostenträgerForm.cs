using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>The cost-unit window: KstKtrBaseForm on the cost units.</summary>
	public class KostenträgerForm : KstKtrBaseForm
	{
		public KostenträgerForm(bool suche, string nummer)
			: base(User.Current, KstKtrTyp.Kostenträger, suche, nummer)
		{
		}
	}
}
