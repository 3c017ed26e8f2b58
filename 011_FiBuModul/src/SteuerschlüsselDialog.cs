using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>
	/// The tax-key management window (licence RW); opened in search mode by the tax-key picker,
	/// it returns the chosen key.
	/// </summary>
	public class SteuerschlüsselDialog : FenvitoBaseForm
	{
		/// <summary>The window opened from the menu, not as a search.</summary>
		public SteuerschlüsselDialog(User user) : this(user, false, "")
		{
		}

		public SteuerschlüsselDialog(User user, bool suche, string nummer)
			: base(user, CallaTia.LizenzTyp.RW)
		{
		}

		/// <summary>The kind of key the search offers.</summary>
		public SchlüsselArt Schlüsselart { get; set; }

		/// <summary>The chosen key.</summary>
		public Steuerschlüssel Steuerschlüssel { get; private set; }
	}
}
