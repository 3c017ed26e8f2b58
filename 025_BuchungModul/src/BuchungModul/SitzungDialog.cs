using System.Windows.Forms;
using Benutzerverwaltung;

namespace BuchungModul
{
	/// <summary>
	/// Lists the posting sessions to pick one (the SitzungPicker's search).
	/// </summary>
	public class SitzungDialog : Form
	{
		private readonly User user;
		private readonly bool suche;

		/// <summary>The window opened from the menu, not as a search.</summary>
		public SitzungDialog(User user) : this(user, false)
		{
		}

		public SitzungDialog(User user, bool suche)
		{
			this.user = user;
			this.suche = suche;
		}

		/// <summary>The session picked, or null.</summary>
		public Sitzung GewählteSitzung { get; set; }
	}
}
