using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>
	/// The window that edits the balance-sheet structure of one side (licence RW); in search mode
	/// it returns the chosen position.
	/// </summary>
	public class BilanzaufbauFormular : FenvitoBaseForm
	{
		/// <summary>The window opened from the menu, not as a search.</summary>
		public BilanzaufbauFormular(User user) : this(user, false, BilanzSeite.Aktiva)
		{
		}

		public BilanzaufbauFormular(User user, bool suche, BilanzSeite seite)
			: base(user, CallaTia.LizenzTyp.RW)
		{
		}

		public Bilanzposition AusgewähltePosition { get; private set; }
	}
}
