using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>
	/// The general-ledger account window (licence RW); in search mode it returns the chosen
	/// account.
	/// </summary>
	public class SachKontoFormular : FenvitoBaseForm
	{
		/// <summary>The window opened from the menu, not as a search.</summary>
		public SachKontoFormular(User user) : this(user, false, "")
		{
		}

		public SachKontoFormular(User user, bool suche, string nummer)
			: base(user, CallaTia.LizenzTyp.RW)
		{
		}

		public SachKonto AusgewähltesSachKonto { get; private set; }
	}
}
