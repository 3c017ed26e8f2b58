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
		public BWAaufbauFormular(User user, bool suche)
			: base(user, CallaTia.LizenzTyp.RW)
		{
		}

		public BWAposition AusgewähltePosition { get; private set; }
	}
}
