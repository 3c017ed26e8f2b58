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

		/// <summary>The whole settings dialog (not only the dunning part).</summary>
		public FiBuEinrichtungDialog(User user) : this(user, false)
		{
		}

		public FiBuEinrichtungDialog(User user, bool nurMahnwesen)
		{
			this.user = user;
			this.nurMahnwesen = nurMahnwesen;
		}
	}
}
