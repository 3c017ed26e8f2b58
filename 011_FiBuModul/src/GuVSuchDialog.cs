using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>The search window of the P&amp;L positions (licence RW); returns the chosen position.</summary>
	public class GuVSuchDialog : FenvitoBaseForm
	{
		public GuVSuchDialog(User user)
			: base(user, CallaTia.LizenzTyp.RW)
		{
		}

		public GuVPosition AusgewähltePosition { get; private set; }
	}
}
