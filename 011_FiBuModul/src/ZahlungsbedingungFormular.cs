using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>
	/// The payment-terms window (licence RW); in search mode it returns the chosen terms.
	/// </summary>
	public class ZahlungsbedingungFormular : FenvitoBaseForm
	{
		/// <summary>The window opened from the menu, not as a search.</summary>
		public ZahlungsbedingungFormular(User user) : this(user, false, "")
		{
		}

		public ZahlungsbedingungFormular(User user, bool suche, string nummer)
			: base(user, CallaTia.LizenzTyp.RW)
		{
		}

		public Zahlungsbedingung Zahlungsbedingung { get; private set; }
	}
}
