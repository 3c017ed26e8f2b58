using Benutzerverwaltung;
using WindowsControlLibrary;

namespace BuchungModul
{
	/// <summary>
	/// The window of the cash sheets (Kassenblatt), opened from the main menu and by the closing
	/// windows to close the open sheets before a month or year close.
	/// </summary>
	public class KassenblattFormular : FenvitoBaseForm
	{
		public KassenblattFormular(User user) : this(user, false)
		{
		}

		public KassenblattFormular(User user, bool suche)
			: base(user, CallaTia.LizenzTyp.RW, "2A")
		{
			Text = "Kassenblätter";
		}
	}
}
