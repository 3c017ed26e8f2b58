using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>
	/// The window that edits the BWA structure (licence RW); in search mode it returns the chosen
	/// position.
	/// </summary>
	public class BWAaufbauFormular : FenvitoBaseForm
	{
		/// <summary>The window opened from the menu, not as a search.</summary>
		public BWAaufbauFormular(User user) : this(user, false)
		{
		}

		public BWAaufbauFormular(User user, bool suche)
			: base(user, CallaTia.LizenzTyp.RW)
		{
		}

		public BWAposition AusgewähltePosition { get; private set; }
	}
}
