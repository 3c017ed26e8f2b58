using System.Windows.Forms;
using Benutzerverwaltung;

namespace FiBuModul
{
	/// <summary>
	/// Shows the bookings of one account (its account sheet).
	/// </summary>
	public class KontenBuchungenDialog : Form
	{
		private readonly User user;
		private readonly string kontoNr;

		public KontenBuchungenDialog(User user, string kontoNr)
		{
			this.user = user;
			this.kontoNr = kontoNr;
			Text = kontoNr;
		}
	}
}
