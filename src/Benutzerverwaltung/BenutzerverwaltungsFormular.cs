using System.Windows.Forms;

namespace Benutzerverwaltung
{
	/// <summary>
	/// The users of the tenant; opened for a search it returns the user picked.
	/// </summary>
	public class BenutzerverwaltungsFormular : Form
	{
		private readonly User user;
		private readonly bool suche;

		/// <summary>The window opened from the menu, not as a search.</summary>
		public BenutzerverwaltungsFormular(User user) : this(user, false)
		{
		}

		public BenutzerverwaltungsFormular(User user, bool suche)
		{
			this.user = user;
			this.suche = suche;
		}

		/// <summary>The user picked, or null.</summary>
		public User AusgewählterUser { get; set; }
	}
}
