using System.Windows.Forms;
using Benutzerverwaltung;

namespace FiBuModul
{
	/// <summary>
	/// The ledger set-up (FiBuParameter), also opened to set the dunning parameters.
	/// </summary>
	public class FiBuEinrichtungDialog : Form
	{
		private readonly User user;
		private readonly bool nurMahnwesen;

		public FiBuEinrichtungDialog(User user, bool nurMahnwesen)
		{
			this.user = user;
			this.nurMahnwesen = nurMahnwesen;
		}
	}
}
