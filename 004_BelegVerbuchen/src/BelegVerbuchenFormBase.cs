using Benutzerverwaltung;
using WindowsControlLibrary;

namespace BelegVerbuchen
{
	/// <summary>
	/// The screen that posts the finished documents of one trade area (purchase or sales) into
	/// the ledger.
	/// </summary>
	public class BelegVerbuchenFormBase : FenvitoBaseForm
	{
		protected readonly WaWiBereich bereich;

		public BelegVerbuchenFormBase(User user, WaWiBereich bereich)
			: base(user, CallaTia.LizenzTyp.RW)
		{
			this.bereich = bereich;
		}

		/// <summary>Puts the focus into the screen's first field.</summary>
		public void FocusSetzen()
		{
			SelectNextControl(this, true, true, true, true);
		}
	}
}
